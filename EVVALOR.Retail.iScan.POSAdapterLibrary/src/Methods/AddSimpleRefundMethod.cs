/*
 * Describes the addSimpleRefund method, whose parameters are authentication data, a refund id and
 * an entry method, and whose reply is an IfcAddSimpleRefundReturn with error details, POS status
 * and result. WriteParametersTo and ReadParametersFrom move the three parameters in one fixed
 * order, and WriteReturnTo and ReadReturnFrom do the same for the three return values.
 * ReadReturnFrom stores its object in the inherited Returned field, which AddSimpleRefundReturn
 * casts back, so WriteReturnTo needs Returned to hold that type first.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	using StreamIO = EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using IfcAbstractObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcAbstractObject;
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	using IfcAuthenticationData = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcAuthenticationData;
	using IfcErrorDetails = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcErrorDetails;
	using IfcPOSStatus = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcPOSStatus;
	using IfcResult = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcResult;
	using IfcAddSimpleRefundReturn = EVVALOR.Retail.iScan.POSAdapterLibrary.Results.IfcAddSimpleRefundReturn;
	
	public class AddSimpleRefundMethod: BasicMethod
	{
		private IfcAuthenticationData authenticationData;
		private string refundId;
		private string entryMethod;
		
		public AddSimpleRefundMethod(): base()
		{
		}
		
		/// <summary>
		/// The parameterless constructor leaves all three fields null until they are set through
		/// the properties or filled by ReadParametersFrom.
		/// </summary>
		public AddSimpleRefundMethod(IfcAuthenticationData authenticationData, string refundId, string entryMethod): base()
		{
			this.authenticationData = authenticationData;
			this.refundId = refundId;
			this.entryMethod = entryMethod;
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
		
		public string RefundId
		{
			get
			{
				return this.refundId;
			}
			set
			{
				this.refundId = value;
			}
		}
		
		public string EntryMethod
		{
			get
			{
				return this.entryMethod;
			}
			set
			{
				this.entryMethod = value;
			}
		}
		
		public override string MethodName()
		{
			return "addSimpleRefund";
		}
		
		public override void WriteParametersTo(StreamIO.DataOutput output)
		{
			// Writes the fields directly rather than through the properties; this order is the
			// parameter layout and must match ReadParametersFrom.
			IfcAbstractObject.AppendIfcObjectTo(this.authenticationData, output);
			IfcAbstractObject.AppendStringTo(this.refundId, output);
			IfcAbstractObject.AppendStringTo(this.entryMethod, output);
		}
		
		public override void ReadParametersFrom(StreamIO.DataInput input)
		{
			this.authenticationData = ((IfcAuthenticationData) IfcAbstractObject.ReadIfcObjectFrom(input));
			this.refundId = IfcAbstractObject.ReadStringFrom(input);
			this.entryMethod = IfcAbstractObject.ReadStringFrom(input);
		}
		
		public override void WriteReturnTo(StreamIO.DataOutput output)
		{
			// Each line calls AddSimpleRefundReturn again; if Returned is null the member access
			// throws NullReferenceException, and if it holds another return type the cast throws
			// InvalidCastException.
			IfcAbstractObject.AppendIfcObjectTo(this.AddSimpleRefundReturn().ErrorDetails, output);
			IfcAbstractObject.AppendIfcObjectTo(this.AddSimpleRefundReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(this.AddSimpleRefundReturn().Result, output);
		}
		
		public override void ReadReturnFrom(StreamIO.DataInput input)
		{
			IfcAddSimpleRefundReturn ret;
			ret = new IfcAddSimpleRefundReturn();
			ret.ErrorDetails = ((IfcErrorDetails) IfcAbstractObject.ReadIfcObjectFrom(input));
			ret.PosStatus = ((IfcPOSStatus) IfcAbstractObject.ReadIfcObjectFrom(input));
			ret.Result = ((IfcResult) IfcAbstractObject.ReadIfcObjectFrom(input));
			// A new return object replaces whatever Returned held before, so each call of this
			// method discards any earlier reply.
			this.Returned = ret;
		}
		
		public IfcAddSimpleRefundReturn AddSimpleRefundReturn()
		{
			return ((IfcAddSimpleRefundReturn) this.Returned);
		}
		
		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
