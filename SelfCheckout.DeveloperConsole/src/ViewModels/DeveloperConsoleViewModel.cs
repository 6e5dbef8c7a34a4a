/*
 * Builds the console's main screen from its child view models and wires them to the running
 * terminal. The constructor mirrors the conductor's screen list. It adds scale panels for the
 * emulated scales found in the global device registry. It uses reflection to build a sensor panel
 * for each sensor whose driver exposes a state manipulator, and it mirrors the alert service's
 * active alerts. It then loads a profile and copies its credentials and codes into the attendant
 * and scanner panels. LoadPredefinedProfile repeats that copy for a file the user picks, so the
 * single profile object is the shared state that LoadProfileContent always reads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using Caliburn.Micro;
using CashRegister.Base.Interfaces;
using Core.Types;
using Microsoft.Win32;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces.Sensors;
using SelfCheckout.DeveloperConsole.Entities;
using SelfCheckout.DeveloperConsole.Views.Controls;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.DeveloperConsole.ViewModels {
  internal class DeveloperConsoleViewModel : Screen {
    /// <summary>
    /// One profile instance serves both the startup load and every later file load.
    /// </summary>
    private readonly DeveloperConsoleProfile developerConsoleProfile = new DeveloperConsoleProfile();

    public DeveloperConsoleAttendantViewModel AttendantViewModel { get; }

    public ScannerEmulatorViewModel ScannerEmulator { get; }

    public ObservableCollection<ScaleEmulatorViewModel> ScaleEmulators { get; }

    public ObservableCollection<object> SensorEmulators { get; }

    public DeveloperConsoleBeamPatternDescriptionViewModel BeamPatternDescriptionViewModel { get; }

    public ObservableCollection<object> ActiveViewModelStack { get; set; }

    public ObservableCollection<Alert> CurrentAlerts { get; set; }

    public DeveloperConsoleViewModel(Conductor<IScreen>.Collection.OneActive conductor,
        DeveloperConsoleAttendantViewModel attendantViewModel, ScannerEmulatorViewModel scannerEmulator,
        DeveloperConsoleBeamPatternDescriptionViewModel beamPatternDescriptionViewModel,
        IEnumerable<IDevice> devices, IAlertService alertService) {
      AttendantViewModel = attendantViewModel;
      ScannerEmulator = scannerEmulator;

      ScaleEmulators = new ObservableCollection<ScaleEmulatorViewModel>();
      SensorEmulators = new ObservableCollection<object>();

      BeamPatternDescriptionViewModel = beamPatternDescriptionViewModel;

      // Each add or remove in the conductor's list replaces ActiveViewModelStack with a fresh
      // snapshot rather than editing it, so the view rebinds. It stays null until the first
      // change.
      Observable.FromEventPattern<System.Collections.Specialized.NotifyCollectionChangedEventHandler, System.Collections.Specialized.NotifyCollectionChangedEventArgs>(
          handler => conductor.Items.CollectionChanged += handler,
          handler => conductor.Items.CollectionChanged -= handler)
          .Select(_ => conductor.Items)
          .Subscribe(items => {
            ActiveViewModelStack = new ObservableCollection<object>(items);
            NotifyOfPropertyChange(() => ActiveViewModelStack);
          });

      // The type pattern matches only an emulator instance, so a null or non-emulator registry
      // entry adds no panel.
      if (global::CashRegister.Engine.Devices.Devices.Instance["CustomerScale"] is ScaleEmulator customerScale) {
        ScaleEmulators.Add(new ScaleEmulatorViewModel("CustomerScale", new CustomerScaleEmulatorAdapter(customerScale)));
      }
      if (global::CashRegister.Engine.Devices.Devices.Instance["SecurityScale"] is SecurityScaleEmulator securityScale) {
        ScaleEmulators.Add(new ScaleEmulatorViewModel("SecurityScale", new SecurityScaleEmulatorAdapter(securityScale)));
      }

      // Sensors
      devices
          .Where(s => s.GetType().GetInterfaces().Any(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(ISensor<>)) &&
                      s.GetType().GetProperty("Driver")?.GetValue(s, null) != null)
          .Select(s => new { SensorId = s.GetType().Name, Driver = s.GetType().GetProperty("Driver")?.GetValue(s, null) })
          .Where(a => a.Driver.GetType().GetInterfaces().Any(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(ISensorDriverStateManipulator<>)))
          .ToList()
          .ForEach(a => {
            // The chain above keeps devices that implement some ISensor<T> and have a non-null
            // Driver property, then keeps drivers that implement some
            // ISensorDriverStateManipulator<T>. Here the first such interface is found again to
            // read its T.
            var type = a.Driver.GetType().GetInterfaces().First(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(ISensorDriverStateManipulator<>));
            // For example, a driver implementing ISensorDriverStateManipulator<bool> yields
            // SensorEmulatorViewModel<bool>. It is built from the device's type name and the
            // driver, and Activator throws if no constructor accepts those two arguments.
            var resultType = typeof(SensorEmulatorViewModel<>).MakeGenericType(type.GetGenericArguments()[0]);
            SensorEmulators.Add(Activator.CreateInstance(resultType, a.SensorId, a.Driver));
          });

      // Every notification replaces the list with a snapshot of the currently active alerts.
      alertService.Subscribe(change => {
        CurrentAlerts = new ObservableCollection<Alert>(change.ActiveAlerts.ToList());
        NotifyOfPropertyChange(() => CurrentAlerts);
      });

      // This runs after all child panels are assigned, because LoadProfileContent writes into
      // AttendantViewModel and ScannerEmulator.
      developerConsoleProfile.FindAndLoadProfile();
      LoadProfileContent();
    }

    [UsedImplicitly]
    public void Explore(object view) {
      // A null target from the binding is ignored rather than opening an empty explorer.
      if (view == null) {
        return;
      }

      var explorer = new ObjectExplorer();
      explorer.DisplayObjectGraph(view);

      // A new non-modal window opens per call, so several objects can be explored side by side.
      var window = new Window { Content = explorer };
      window.Show();
    }


    [UsedImplicitly]
    public void LoadPredefinedProfile() {
      // The dialog starts in the application's base folder and shows only .profile files.
      var openFileDialog = new OpenFileDialog
      {
        InitialDirectory = AppDomain.CurrentDomain.BaseDirectory,
        Filter = "Pliki profilu|*.profile"
      };

      // ShowDialog returns bool?, and only true loads. A cancelled or closed dialog leaves the
      // current values untouched.
      if (openFileDialog.ShowDialog() == true) {
        developerConsoleProfile.LoadProfile(openFileDialog.FileName);
        LoadProfileContent();
      }
    }

    private void LoadProfileContent() {
      AttendantViewModel.Login = developerConsoleProfile.Login;
      AttendantViewModel.Password = developerConsoleProfile.Password;
      AttendantViewModel.BarcodeLoginId = developerConsoleProfile.BarcodeLoginId;
      // The scanner's list is replaced with a new collection copied from the profile's codes,
      // which raises Commands' change notification.
      ScannerEmulator.Commands = new ObservableCollection<string>(developerConsoleProfile.PluCodes);
    }
  }
}
