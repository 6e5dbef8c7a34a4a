/*
 * Describes the remote call named computePrice in the mainGroup group, sending authentication data
 * followed by an IfcComputePriceInfo. The reply mixes plain values and objects: a long final
 * price, the result object, a bool saying whether the POS status changed, and the failure reason.
 * ReadReturnFrom collects them into an IfcComputePriceReturn in Returned, which WriteReturnTo and
 * ComputePriceReturn read back.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class ComputePriceMethod : BasicMethod
	{
		private IfcAuthenticationData authenticationData;
		private IfcComputePriceInfo info;
		
		public ComputePriceMethod()
		{
		}
		
		public ComputePriceMethod(IfcAuthenticationData authenticationData, IfcComputePriceInfo info)
		{
			this.authenticationData = authenticationData;
			this.info = info;
		}
		public IfcAuthenticationData AuthenticationData
		{
			get { return this.authenticationData; }
			set { this.authenticationData = value; }
		}
		
		public IfcComputePriceInfo Info
		{
			get { return this.info; }
			set { this.info = value; }
		}
		
		public override string MethodName()
		{
			return "computePrice";
		}
		
		public override void WriteParametersTo( DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendIfcObjectTo(info, output);
		}
		
		public override void ReadParametersFrom( DataInput input)
		{
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			// The cast throws InvalidCastException if the second object read is a non-null object
			// that is not an IfcComputePriceInfo; null passes through.
			info = (IfcComputePriceInfo)IfcAbstractObject.ReadIfcObjectFrom(input);
		}
		
		/// <summary>
		/// FinalPrice and PosStatusChanged are written as a raw long and bool rather than as
		/// objects, so ReadReturnFrom must use the matching primitive reads at the same positions.
		/// </summary>
		public override void WriteReturnTo( DataOutput output)
		{
			IfcAbstractObject.AppendLongTo(ComputePriceReturn().FinalPrice, output);
			IfcAbstractObject.AppendIfcObjectTo(ComputePriceReturn().Result, output);
			IfcAbstractObject.AppendBoolTo(ComputePriceReturn().PosStatusChanged, output);
			IfcAbstractObject.AppendIfcObjectTo(ComputePriceReturn().FailureReason, output);
		}
		
		public override void ReadReturnFrom( DataInput input)
		{
			IfcComputePriceReturn ret = new IfcComputePriceReturn();
			ret.FinalPrice = IfcAbstractObject.ReadLongFrom(input);
			ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			ret.PosStatusChanged = IfcAbstractObject.ReadBoolFrom(input);
			ret.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = ret;
		}
		
		public IfcComputePriceReturn ComputePriceReturn()
		{
			return (IfcComputePriceReturn)Returned;
		}
		
		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
