/*
 * Describes the remote call named signOff in the mainGroup group, whose only parameter is the
 * authentication data. The reply is POS status, result and failure reason, read in that order into
 * an IfcSignOffReturn kept in Returned and written back out from it in the same order.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class SignOffMethod : BasicMethod
	{
		private IfcAuthenticationData authenticationData;
		
		public SignOffMethod()
		{
		}
		
		public SignOffMethod(IfcAuthenticationData authenticationData)
		{
			this.authenticationData = authenticationData;
		}
		public IfcAuthenticationData AuthenticationData
		{
			get { return this.authenticationData; }
			set { this.authenticationData = value; }
		}
		
		public override string MethodName()
		{
			return "signOff";
		}
		
		public override void WriteParametersTo( DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
		}
		
		/// <summary>
		/// Replaces any authentication data set earlier with the value read from the stream.
		/// </summary>
		public override void ReadParametersFrom( DataInput input)
		{
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
		}
		
		/// <summary>
		/// Returned must hold an IfcSignOffReturn before this runs; a null value or another type
		/// throws on the first line.
		/// </summary>
		public override void WriteReturnTo( DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(SignOffReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(SignOffReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(SignOffReturn().FailureReason, output);
		}
		
		public override void ReadReturnFrom( DataInput input)
		{
			IfcSignOffReturn ret = new IfcSignOffReturn();
			ret.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			ret.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = ret;
		}
		
		public IfcSignOffReturn SignOffReturn()
		{
			return (IfcSignOffReturn)Returned;
		}
		
		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
