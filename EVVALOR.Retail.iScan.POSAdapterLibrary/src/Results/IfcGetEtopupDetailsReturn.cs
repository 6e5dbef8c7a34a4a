/*
 * Holds the outcome of a get-etopup-details call: a list of descriptors, a provider description,
 * the result, error details and a status-changed flag, all plain settable properties.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	using System.Collections;
	
	using IfcErrorDetails = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcErrorDetails;
	using IfcResult = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcResult;
	
	public class IfcGetEtopupDetailsReturn: BasicReturn
	{
		/// <summary>
		/// An untyped IList; its element type is decided by whoever fills it, and it stays null
		/// until then.
		/// </summary>
		private IList etopupDescriptors;
		private string providerDescription;
		private IfcResult result;
		private IfcErrorDetails errorDetails;
		/// <summary>
		/// Defaults to false, so a return that never sets it reports no status change.
		/// </summary>
		private bool posStatusChanged;
		
		public IList EtopupDescriptors
		{
			get
			{
				return this.etopupDescriptors;
			}
			set
			{
				this.etopupDescriptors = value;
			}
		}
		
		public string ProviderDescription
		{
			get
			{
				return this.providerDescription;
			}
			set
			{
				this.providerDescription = value;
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
		
		public IfcErrorDetails ErrorDetails
		{
			get
			{
				return this.errorDetails;
			}
			set
			{
				this.errorDetails = value;
			}
		}
		
		public bool PosStatusChanged
		{
			get
			{
				return this.posStatusChanged;
			}
			set
			{
				this.posStatusChanged = value;
			}
		}
	}
}
