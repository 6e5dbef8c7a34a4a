/*
 * Emulates a barcode scanner and the customer banner by publishing events through the event
 * aggregator. Text in PluCodes is either split on whitespace and published as one scanned barcode
 * per token, with any add-on stripped, or sent whole as a banner message. A dummy scanner device
 * pushes its on/off state into ScannerIsOn.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Caliburn.Micro;
using CashRegister.Entities;
using Core.Types;
using SelfCheckout.DeveloperConsole.Devices;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Utils;

namespace SelfCheckout.DeveloperConsole.ViewModels {
  internal class ScannerEmulatorViewModel : Screen {
    private readonly IEventAggregator eventAggregator;

    private bool scannerIsOn;
    private ObservableCollection<string> commands;

    public bool ScannerIsOn {
      get => scannerIsOn;
      private set {
        scannerIsOn = value;
        // The notification is posted to the UI thread, so the setter can be called from the
        // scanner's subscription whatever thread that runs on.
        Execute.BeginOnUIThread(() => NotifyOfPropertyChange(() => ScannerIsOn));
      }
    }

    public string PluCodes { get; set; }

    public ObservableCollection<string> Commands {
      get => commands;
      set {
        commands = value;
        NotifyOfPropertyChange(() => Commands);
      }
    }

    [UsedImplicitly]
    public void ScanCodes() {
      if (string.IsNullOrWhiteSpace(PluCodes)) {
        return;
      }

      // For example, "123  456\n789" gives three codes. Leading whitespace yields an empty first
      // token, which ScanCode skips.
      foreach (var barcode in Regex.Split(PluCodes, @"\s+").ToArray()) {
        // Only the cleaned barcode is used, and the extracted add-on is dropped.
        BarcodeAddOnHelper.ExtractAddOnFromBarcode(barcode, out string cleanBarcode, out _);
        ScanCode(cleanBarcode);
      }
    }

    [UsedImplicitly]
    public void SendBannerText() {
      if (string.IsNullOrWhiteSpace(PluCodes)) {
        return;
      }

      eventAggregator.BeginPublishOnUIThread(new ShowCustomerMessageRequestedEvent(PluCodes));
    }

    [UsedImplicitly]
    public void ScanCode(string barcode) {
      if (string.IsNullOrWhiteSpace(barcode)) {
        return;
      }

      // The code is marked as scanner input, so downstream handlers treat it as read by a scanner
      // rather than typed.
      eventAggregator.BeginPublishOnUIThread(new BarcodeEnteredEvent(new Base.Interfaces.Entities.Barcode(barcode, PluInputMode.Scanner)));
    }

    public ScannerEmulatorViewModel(IEventAggregator eventAggregator, DummyBarCodeScanner scannerEmulator) {
      this.eventAggregator = eventAggregator;

      scannerEmulator.Subscribe(x => {
        ScannerIsOn = x;
      });
    }
  }
}
