/*
 * Describes the remote call named "addEtopup". Its parameters are authentication data, card info
 * and a top-up identifier, and its result is an IfcAddEtopupReturn. WriteParametersTo and
 * ReadParametersFrom handle the three parameters in one fixed order, and WriteReturnTo and
 * ReadReturnFrom do the same for the status, result and error details. ReadReturnFrom stores the
 * object it builds in Returned, and AddEtopupReturn casts it back. WriteReturnTo reads through
 * that cast, so Returned must already hold an IfcAddEtopupReturn.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	/// <summary>
	/// Methode die wordt gebruikt om een eTopup op een vast telefoonnummer aan te maken
	/// </summary>
	public class AddEtopupMethod:BasicMethod
	{
	
		private IfcAuthenticationData authenticationData;
		private IfcCardInfo info;
		private string etopupId;
		public AddEtopupMethod()
		{
		}

		public AddEtopupMethod(IfcAuthenticationData authenticationData,IfcCardInfo info,string etopupId)
		{
			this.authenticationData = authenticationData;
			this.info = info;
			this.etopupId = etopupId;
		}

		
		/// <summary>
		/// De gebruikersnaam en wachtwoord (hash)
		/// </summary>
		public IfcAuthenticationData AuthenticationData
		{
			get { return this.authenticationData; }
			set { this.authenticationData = value ;}
		}
		
		public IfcCardInfo Info
		{
			get { return this.info; }
			set { this.info = value ;}
		}
		
		/// <summary>
		/// Id van de topup record die in het backoffice systeem is aangemaakt.
		/// </summary>
		public string EtopupId
		{
			get { return this.etopupId; }
			set { this.etopupId = value ;}
		}
		
		public override string MethodName()
		{
			return "addEtopup" ;
		}
		
		public override void WriteParametersTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(this.authenticationData, output);
			IfcAbstractObject.AppendIfcObjectTo(this.info, output);
			IfcAbstractObject.AppendStringTo(this.etopupId, output);
		}
		
		public override void ReadParametersFrom(DataInput input)
		{
			// Each object is read back as an IfcObject and then cast, so a different type at this
			// stream position throws InvalidCastException. The read order must mirror
			// WriteParametersTo.
			this.authenticationData = (IfcAuthenticationData) IfcAbstractObject.ReadIfcObjectFrom(input);
			this.info = (IfcCardInfo) IfcAbstractObject.ReadIfcObjectFrom(input);
			this.etopupId = IfcAbstractObject.ReadStringFrom(input);
		}

		public override void WriteReturnTo(DataOutput output)
		{
      			// AddEtopupReturn is called once for each field. If Returned is null, the cast
      			// yields null and this property access throws NullReferenceException.
      			IfcAbstractObject.AppendIfcObjectTo(this.AddEtopupReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(this.AddEtopupReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(this.AddEtopupReturn().ErrorDetails, output);
			
		}

		public override void ReadReturnFrom(DataInput input)
		{
      			IfcAddEtopupReturn result = new IfcAddEtopupReturn() ;
      			result.PosStatus = (IfcPOSStatus) IfcAbstractObject.ReadIfcObjectFrom(input);
			result.Result = (IfcResult) IfcAbstractObject.ReadIfcObjectFrom(input);
			result.ErrorDetails = (IfcErrorDetails) IfcAbstractObject.ReadIfcObjectFrom(input);
			this.Returned = result ;
		}

		public IfcAddEtopupReturn AddEtopupReturn()
		{
			return (IfcAddEtopupReturn) this.Returned;
		}

		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
