/*
 * Describes the remote call named addRefund in the mainGroup group, sending the authentication
 * data and then the refund info. Its reply is read as error details, POS status and result, in
 * that order, into an IfcAddRefundReturn kept in Returned. This order differs from the blanket
 * discount reply, so the two must not be copied from each other.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class AddRefundMethod : BasicMethod
	{
		private IfcAuthenticationData authenticationData;
		private IfcRefundInfo info;
		
		public AddRefundMethod()
		{
		}
		
		/// <summary>
		/// Stores the given references as they are, with no copying or checks.
		/// </summary>
		public AddRefundMethod(IfcAuthenticationData authenticationData, IfcRefundInfo info)
		{
			this.authenticationData = authenticationData;
			this.info = info;
		}
		public IfcAuthenticationData AuthenticationData
		{
			get { return this.authenticationData; }
			set { this.authenticationData = value; }
		}
		
		public IfcRefundInfo Info
		{
			get { return this.info; }
			set { this.info = value; }
		}
		
		public override string MethodName()
		{
			return "addRefund";
		}
		
		public override void WriteParametersTo( DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendIfcObjectTo(info, output);
		}
		
		public override void ReadParametersFrom( DataInput input)
		{
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			info = (IfcRefundInfo)IfcAbstractObject.ReadIfcObjectFrom(input);
		}
		
		/// <summary>
		/// Writes in the same order that ReadReturnFrom reads. Returned must already hold an
		/// IfcAddRefundReturn, or the cast or the member access throws.
		/// </summary>
		public override void WriteReturnTo( DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(AddRefundReturn().ErrorDetails, output);
			IfcAbstractObject.AppendIfcObjectTo(AddRefundReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(AddRefundReturn().Result, output);
		}
		
		public override void ReadReturnFrom( DataInput input)
		{
			IfcAddRefundReturn ret = new IfcAddRefundReturn();
			ret.ErrorDetails = (IfcErrorDetails)IfcAbstractObject.ReadIfcObjectFrom(input);
			ret.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = ret;
		}
		
		public IfcAddRefundReturn AddRefundReturn()
		{
			return (IfcAddRefundReturn)Returned;
		}
		
		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
