/*
 * Describes the "signOn" method call, whose parameters are authentication data, a name, a password
 * and a training mode flag, and whose outcome is an IfcSignOnReturn. WriteParametersTo and
 * ReadParametersFrom move the four parameters in the same fixed order. WriteReturnTo and
 * ReadReturnFrom do the same for status, result and failure reason. Writing the return reads
 * Returned through SignOnReturn, so Returned must already hold an IfcSignOnReturn; reading the
 * return replaces Returned with a new one.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class SignOnMethod : BasicMethod {
		private IfcAuthenticationData authenticationData;
		private string name;
		private string password;
		private bool trainingMode;

		public IfcAuthenticationData AuthenticationData {
			get { return authenticationData; }
			set { authenticationData = value; }
		}

		public string Name {
			get { return name; }
			set { name = value; }
		}

		public string Password {
			get { return password; }
			set { password = value; }
		}

		public bool TrainingMode {
			get { return trainingMode; }
			set { trainingMode = value; }
		}
		public SignOnMethod():base(){}

		public override string MethodName(){
			return "signOn";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			// Name and password are both untagged strings, so swapping these two lines on only one
			// side would exchange the two values without any error.
			IfcAbstractObject.AppendStringTo(name, output);
			IfcAbstractObject.AppendStringTo(password, output);
			// A flag that was never set goes out as false, the default of a bool field.
			IfcAbstractObject.AppendBoolTo(trainingMode, output);
		}

		public override void ReadParametersFrom(DataInput input){
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			name = IfcAbstractObject.ReadStringFrom(input);
			password = IfcAbstractObject.ReadStringFrom(input);
			trainingMode = IfcAbstractObject.ReadBoolFrom(input);
		}

		public override void WriteReturnTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(SignOnReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(SignOnReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(SignOnReturn().FailureReason, output);
		}

		public override void ReadReturnFrom(DataInput input){
			IfcSignOnReturn aReturned = new IfcSignOnReturn();
			aReturned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		public IfcSignOnReturn SignOnReturn(){
			return (IfcSignOnReturn)Returned;
		}

		public override string GroupId() {
			return "mainGroup";
		}
	}
}
