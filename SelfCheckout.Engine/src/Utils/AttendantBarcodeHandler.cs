/*
 * Detects scans of the configured attendant barcode and switches the screen to the attendant view.
 * It reports whether the scan was consumed.
 */
using System;
using log4net;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.Utils
{
    public class AttendantBarcodeHandler
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(AttendantBarcodeHandler));

        private readonly INavigationService navigationService;
        private readonly string attendantBarcode;

        public AttendantBarcodeHandler(INavigationService navigationService)
        {
            this.navigationService = navigationService;
            // Read once at construction, so a configuration change needs a new instance.
            this.attendantBarcode = Core.Configuration.Config.Root["AttendantBarcode"].GetString();
        }

        /// <summary>
        /// Returns true when the barcode was the attendant code and navigation was started, so the
        /// caller should not treat it as an article.
        /// </summary>
        public bool HandleBarcode(BarcodeEnteredEvent barcodeEvent, Action setBusyAction, Action setIdleAction)
        {
            if (ChechIfBarcodeIsAttendantBarcode(barcodeEvent.Barcode.Code))
            {
                logger.Debug("Attendant barcode used");
                // When the awaiting-attendant screen is current, it navigates itself; otherwise
                // the navigation service opens the Attendant view.
                if (navigationService.CurrentItem is AwaitingForAttendantViewModel vm)
                {
                    vm.Navigate("Attendant");
                }
                else
                {
                    navigationService.NavigateTo("Attendant");
                }

                return true;
            }

            return false;
        }

        private bool ChechIfBarcodeIsAttendantBarcode(string barcode)
        {
            // An empty configured code disables matching, so even an empty scan never counts as
            // the attendant barcode.
            if (string.IsNullOrEmpty(this.attendantBarcode))
            {
                return false;
            }

            // Exact, case-sensitive string comparison.
            return barcode == this.attendantBarcode;
        }
    }
}
