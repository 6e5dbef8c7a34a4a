/*
 * Describes the remote call named addBlanketDiscount in the mainGroup group. Its parameters are
 * the authentication data followed by the blanket discount info, written and read in that order.
 * The reply is three objects: POS status, result and failure reason. ReadReturnFrom gathers them
 * into an IfcAddBlanketDiscountReturn stored in Returned, and AddBlanketDiscountReturn casts it
 * back out.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class AddBlanketDiscountMethod : BasicMethod
	{
		private IfcAuthenticationData authenticationData;
		private IfcBlanketDiscountInfo info;
		
		/// <summary>
		/// Leaves both parameters null until the properties or ReadParametersFrom set them.
		/// </summary>
		public AddBlanketDiscountMethod()
		{
		}
		
		public AddBlanketDiscountMethod(IfcAuthenticationData authenticationData, IfcBlanketDiscountInfo info)
		{
			this.authenticationData = authenticationData;
			this.info = info;
		}
		public IfcAuthenticationData AuthenticationData
		{
			get { return this.authenticationData; }
			set { this.authenticationData = value; }
		}
		
		public IfcBlanketDiscountInfo Info
		{
			get { return this.info; }
			set { this.info = value; }
		}
		
		public override string MethodName()
		{
			return "addBlanketDiscount";
		}
		
		public override void WriteParametersTo( DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendIfcObjectTo(info, output);
		}
		
		public override void ReadParametersFrom( DataInput input)
		{
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			info = (IfcBlanketDiscountInfo)IfcAbstractObject.ReadIfcObjectFrom(input);
		}
		
		/// <summary>
		/// Returned must already hold an IfcAddBlanketDiscountReturn: a null value makes the
		/// property access throw NullReferenceException, and another type makes the cast throw
		/// InvalidCastException. The write order must match ReadReturnFrom.
		/// </summary>
		public override void WriteReturnTo( DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(AddBlanketDiscountReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(AddBlanketDiscountReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(AddBlanketDiscountReturn().FailureReason, output);
		}
		
		public override void ReadReturnFrom( DataInput input)
		{
			IfcAddBlanketDiscountReturn ret = new IfcAddBlanketDiscountReturn();
			ret.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			ret.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = ret;
		}
		
		public IfcAddBlanketDiscountReturn AddBlanketDiscountReturn()
		{
			return (IfcAddBlanketDiscountReturn)Returned;
		}
		
		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
