/*
 * Carries a lookup keyed by an item code and a code type, sent along with authentication data. The
 * strings use AppendStringTo and ReadStringFrom. The reply mixes a collection of crate
 * descriptors, two objects and a bool flag, each with its own helper. Both directions write and
 * read in one fixed order, so a change to one side must be mirrored on the other. The reply is
 * kept in the inherited Returned and must be an IfcGetCrateInfoReturn before WriteReturnTo is
 * called.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class GetCrateInfoMethod : BasicMethod {
		private IfcAuthenticationData authenticationData;
		private string itemCode;
		/// <summary>
		/// Both strings pass through unchanged; nothing here checks their content.
		/// </summary>
		private string codeType;

		public GetCrateInfoMethod():base(){}

		public GetCrateInfoMethod(IfcAuthenticationData authenticationData, string itemCode, string codeType) : base() {
			this.authenticationData = authenticationData;
			this.itemCode = itemCode;
			this.codeType = codeType;
		}

		public IfcAuthenticationData AuthenticationData {
			get { return authenticationData; }
			set { authenticationData = value; }
		}

		public string ItemCode {
			get { return itemCode; }
			set { itemCode = value; }
		}

		public string CodeType {
			get { return codeType; }
			set { codeType = value; }
		}

		public override string MethodName(){
			return "getCrateInfo";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendStringTo(itemCode, output);
			IfcAbstractObject.AppendStringTo(codeType, output);
		}

		public override void ReadParametersFrom(DataInput input){
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			itemCode = IfcAbstractObject.ReadStringFrom(input);
			// codeType is read second because itemCode was appended first. Swapping these two
			// reads would silently exchange the values, since both are strings.
			codeType = IfcAbstractObject.ReadStringFrom(input);
		}

		public override void WriteReturnTo(DataOutput output){
			// The order is descriptors collection, Result, FailureReason, then PosStatusChanged.
			// ReadReturnFrom reads in exactly this order.
			IfcAbstractObject.AppendIfcObjectCollectionTo(GetCrateInfoReturn().CrateDescriptors, output);
			IfcAbstractObject.AppendIfcObjectTo(GetCrateInfoReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(GetCrateInfoReturn().FailureReason, output);
			// PosStatusChanged is a bool rather than an object, so it uses AppendBoolTo and is
			// read back with ReadBoolFrom.
			IfcAbstractObject.AppendBoolTo(GetCrateInfoReturn().PosStatusChanged, output);
		}

		public override void ReadReturnFrom(DataInput input){
			IfcGetCrateInfoReturn aReturned = new IfcGetCrateInfoReturn();
			aReturned.CrateDescriptors = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.PosStatusChanged = IfcAbstractObject.ReadBoolFrom(input);
			Returned = aReturned;
		}

		/// <summary>
		/// Re-casts Returned on every call. It throws InvalidCastException for another return type
		/// and yields null when nothing is set.
		/// </summary>
		public IfcGetCrateInfoReturn GetCrateInfoReturn(){
			return (IfcGetCrateInfoReturn)Returned;
		}

		public override string GroupId() {
			return "mainGroup";
		}
	}
}
