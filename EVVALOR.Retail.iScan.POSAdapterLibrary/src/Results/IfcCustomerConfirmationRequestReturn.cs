/*
 * Plain holder for a confirmation reply made of authentication data, a response string and a
 * result.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	/// <summary>
	/// Response is a raw string with no checks; the other two properties are object references
	/// stored as given.
	/// </summary>
	public class IfcCustomerConfirmationRequestReturn: BasicReturn
	{
		private IfcAuthenticationData authenticationData;

		private string response;

		private IfcResult result;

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

		public string Response
		{
			get
			{
				return this.response;
			}
			set
			{
				this.response = value;
			}
		}

		public IfcResult Result
		{
			get
			{
				return this.result;
			}
			set
			{
				this.result = value;
			}
		}
	}
}
