/*
 * Describes the tillReport method, whose only parameter is authentication data and whose reply is
 * an IfcTillReportReturn carrying POS status, result and a failure reason message. Parameters and
 * return values each travel in a fixed order between the matching write and read methods, and the
 * reply is kept in the inherited Returned field that TillReportReturn casts back. GroupId gives it
 * the same group name as AddSimpleRefundMethod.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	using StreamIO = EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using IfcAbstractObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcAbstractObject;
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	using IfcAuthenticationData = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcAuthenticationData;
	using IfcMessage = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcMessage;
	using IfcPOSStatus = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcPOSStatus;
	using IfcResult = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcResult;
	using IfcTillReportReturn = EVVALOR.Retail.iScan.POSAdapterLibrary.Results.IfcTillReportReturn;
	
	public class TillReportMethod: BasicMethod
	{
		private IfcAuthenticationData authenticationData;
		
		public TillReportMethod(): base()
		{
		}
		
		public TillReportMethod(IfcAuthenticationData authenticationData): base()
		{
			this.authenticationData = authenticationData;
		}
		
		public IfcAuthenticationData AuthenticationData
		{
			get
			{
				return this.authenticationData;
			}
			set
			{
				this.authenticationData = value;
			}
		}
		
		public override string MethodName()
		{
			return "tillReport";
		}
		
		public override void WriteParametersTo(StreamIO.DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(this.authenticationData, output);
		}
		
		public override void ReadParametersFrom(StreamIO.DataInput input)
		{
			this.authenticationData = ((IfcAuthenticationData) IfcAbstractObject.ReadIfcObjectFrom(input));
		}
		
		public override void WriteReturnTo(StreamIO.DataOutput output)
		{
			// The return order here is status, result, failure reason, unlike
			// AddSimpleRefundMethod, which begins with error details; only this class's writer and
			// reader have to agree with each other.
			IfcAbstractObject.AppendIfcObjectTo(this.TillReportReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(this.TillReportReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(this.TillReportReturn().FailureReason, output);
		}
		
		public override void ReadReturnFrom(StreamIO.DataInput input)
		{
			IfcTillReportReturn ret;
			ret = new IfcTillReportReturn();
			ret.PosStatus = ((IfcPOSStatus) IfcAbstractObject.ReadIfcObjectFrom(input));
			ret.Result = ((IfcResult) IfcAbstractObject.ReadIfcObjectFrom(input));
			ret.FailureReason = ((IfcMessage) IfcAbstractObject.ReadIfcObjectFrom(input));
			this.Returned = ret;
		}
		
		/// <summary>
		/// Yields null when Returned is null, since casting null to a class type gives null rather
		/// than throwing.
		/// </summary>
		public IfcTillReportReturn TillReportReturn()
		{
			return ((IfcTillReportReturn) this.Returned);
		}
		
		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
