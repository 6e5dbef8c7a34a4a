namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public abstract class IfcActivateActionCodes
	{
		/// <summary>The String value <code>initiateopen</code>.</summary>
		/// <remarks>Generated</remarks>
		public const string INITIATE_OPEN = "initiateopen";

		/// <summary>The String value <code>initiateclose</code>.</summary>
		/// <remarks>Generated</remarks>
		public const string INITIATE_CLOSE = "initiateclose";

		/// <summary>The String value <code>initiatereboot</code>.</summary>
		/// <remarks>Generated</remarks>
		public const string INITIATE_REBOOT = "initiatereboot";

		/// <summary>The String value <code>leavescanning</code>.</summary>
		/// <remarks>Generated</remarks>
		public const string LEAVE_SCANNING = "leavescanning";
	}
}
