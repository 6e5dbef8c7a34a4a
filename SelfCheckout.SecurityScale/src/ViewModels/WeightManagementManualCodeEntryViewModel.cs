/*
 * Lets the attendant type a numeric code and publishes it as a manually entered barcode when
 * submitted; Return just closes the screen.
 */
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.ViewModels.Tools;
using System.Linq;

namespace SelfCheckout.SecurityScale.ViewModels
{
    [NavigationTarget(SecurityScaleNavigationTargets.WeightManagementManualCodeEntry)]
    internal class WeightManagementManualCodeEntryViewModel : Screen
    {
        private const int MaxCodeLength = 40;

        private readonly IEventAggregator eventAggregator;
        private string internalCode = string.Empty;
        
        public WeightManagementManualCodeEntryViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public string Code
        {
            get => internalCode;
            set
            {
                if (value == internalCode)
                {
                    return;
                }

                // Rejected input is dropped silently and the previous code stays, so "12a" or a
                // 41-digit string leaves the code unchanged. An empty string passes the digit
                // check and clears the code.
                if (value == null || value.Length > MaxCodeLength || !value.All(char.IsDigit))
                {
                    return;
                }

                internalCode = value;
                NotifyOfPropertyChange();
            }
        }

        public void PublishScan()
        {
            // The screen closes before publishing, and an empty code closes it without publishing
            // anything. The event is queued to the UI thread rather than published synchronously.
            TryClose();

            if (!string.IsNullOrEmpty(internalCode))
            {
                eventAggregator.BeginPublishOnUIThread(new BarcodeEnteredEvent(new Barcode(internalCode, global::CashRegister.Entities.PluInputMode.Manually)));
            }
        }

        public void Return()
        {
            TryClose();
        }
    }
}
