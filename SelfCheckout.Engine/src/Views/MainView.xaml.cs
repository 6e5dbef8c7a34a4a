/*
 * Assembles scanner keystrokes into whole codes and publishes each one as a BarcodeEnteredEvent.
 * Text input reaches the Observable subject only while the scanner manager reports the scanner as
 * enabled. Closing the window shuts the application down.
 */
#region

using System;
using System.Reactive.Linq;

using System.Windows.Input;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.Base.Interfaces.Entities;
using CashRegister.Entities;
using SelfCheckout.Devices;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Utils;

#endregion

namespace SelfCheckout.Engine.Views {
    public partial class MainView {
        public System.Reactive.Subjects.Subject<string> Observable = new System.Reactive.Subjects.Subject<string>();

        public MainView() {
            InitializeComponent();
            Closed += (o, args) => { ShutdownHelper.ShutdownApplication(); };

            // Scan appends each chunk until the accumulated text ends in a carriage return, and
            // the next chunk then starts afresh. Input "1", "2", "\r", "4" gives "1", "12",
            // "12\r", "4", and only "12\r" passes the filter.
            Observable
                .Scan((c, y) => c.EndsWith("\r") == false ? c + y : y)
                .Where(x => x.EndsWith("\r"))
                .Subscribe(
                    (code) => {
                        string barcode;
                        string addonCode;
                        BarcodeAddOnHelper.ExtractAddOnFromBarcode(code, out barcode, out addonCode);
                        // The event goes out on a background thread, not on the UI thread.
                        IoC.Get<IEventAggregator>().PublishOnBackgroundThread(
                            new BarcodeEnteredEvent(new Barcode(barcode, addonCode, PluInputMode.BarcodePluInput)));
                    });
        }

                        
        private void MainView_OnTextInput(object sender, TextCompositionEventArgs e)
        {	  
            if(Singleton<BarcodeScannerManager>.Instance.IsScannerEnabled())
            {
                Observable.OnNext(e.Text);
            }
        }

        /// <summary>
        /// Marking this handled keeps WPF from shifting the window when a touch manipulation
        /// reaches its boundary.
        /// </summary>
        protected override void OnManipulationBoundaryFeedback(ManipulationBoundaryFeedbackEventArgs e) {
            e.Handled = true;
        }
    }
}
