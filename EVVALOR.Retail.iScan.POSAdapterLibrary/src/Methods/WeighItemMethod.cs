/*
 * Describes the "weighItem" call in "mainGroup". Its parameters are the authentication data and
 * the weigh-item info. Its return has four objects: the weighed item, the POS status, the result
 * and a failure message. Writing and reading use the same order on both sides. ReadReturnFrom
 * stores the decoded return in Returned, and WriteReturnTo needs Returned to already hold an
 * IfcWeighItemReturn.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class WeighItemMethod : BasicMethod
	{
		private IfcAuthenticationData authenticationData;
		private IfcWeighItemInfo info;
		
		/// <summary>
		/// Leaves both parameters null so that ReadParametersFrom can fill them.
		/// </summary>
		public WeighItemMethod()
		{}
		public WeighItemMethod(IfcAuthenticationData authenticationData,
			IfcWeighItemInfo info)
		{
			this.authenticationData = authenticationData;
			this.info = info;
		}

		public IfcAuthenticationData AuthenticationData
		{
			get { return authenticationData; }
			set { this.authenticationData = value; }
		}

		public IfcWeighItemInfo Info
		{
			get { return info; }
			set { this.info = value; }
		}

        public override string MethodName()
        {
            return "weighItem";
        }

		public override void WriteParametersTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendIfcObjectTo(info, output);
		}		

		/// <summary>
		/// Reads the two objects in the order WriteParametersTo wrote them. Either cast throws
		/// InvalidCastException if the stream holds another object type at that position.
		/// </summary>
		public override void ReadParametersFrom(DataInput input)
		{
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			info = (IfcWeighItemInfo)IfcAbstractObject.ReadIfcObjectFrom(input);
		}		

		/// <summary>
		/// The weighed item comes first here, ahead of the status, and ReadReturnFrom must read it
		/// first too. Each line casts Returned, so a null throws NullReferenceException and another
		/// return type throws InvalidCastException.
		/// </summary>
		public override void WriteReturnTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(WeighItemReturn().WeighedItem, output);
			IfcAbstractObject.AppendIfcObjectTo(WeighItemReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(WeighItemReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(WeighItemReturn().FailureReason, output);
		}

		public override void ReadReturnFrom(DataInput input)
		{
			IfcWeighItemReturn r = new IfcWeighItemReturn();
			r.WeighedItem = (IfcWeighedItem) IfcAbstractObject.ReadIfcObjectFrom(input);
			r.PosStatus = (IfcPOSStatus) IfcAbstractObject.ReadIfcObjectFrom(input);
			r.Result = (IfcResult) IfcAbstractObject.ReadIfcObjectFrom(input);
			r.FailureReason = (IfcMessage) IfcAbstractObject.ReadIfcObjectFrom(input);			
			Returned = r;
		}

		/// <summary>
		/// Casts the shared Returned value. It is null until ReadReturnFrom or other code sets it.
		/// </summary>
		public IfcWeighItemReturn WeighItemReturn()
		{
			return (IfcWeighItemReturn)Returned;
		}


        public override string GroupId()
        {
            return "mainGroup";
        }
	}
}
