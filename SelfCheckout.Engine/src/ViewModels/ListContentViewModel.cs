using System.Text.RegularExpressions;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// View model which represents selection item.
	/// </summary>
	public class ListContentViewModel : ISelectionContentViewModel
	{
		public ListContentViewModel( string displayText, DataNeededType type, string additionalData = null )
		{
			this.DisplayText = Regex.Replace( displayText, @"\s+", " " );
			this.AdditionalData = additionalData;
			this.Type = type.ToString();
		}

		/// <summary>
		/// Text to display as DisplayText item in CashRegisterSelectionLayout.
		/// </summary>
		public string DisplayText { get; }

		/// <summary>
		/// Text representing Type of list content item.
		/// </summary>
		public string Type { get; }

		/// <summary>
		/// Additional data attached to the list content item.
		/// </summary>
		public object AdditionalData { get; set; }

		/// <summary>
		/// Specifies whether item can be selected.
		/// </summary>
		public bool CanSelect => true;

		/// <summary>
		/// Gets text summary.
		/// </summary>
		public string ContentSummary => $"{Type} {DisplayText} {AdditionalData}";
	}
}
