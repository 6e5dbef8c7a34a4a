/*
 * Talks to one device's driver on the diagnostics screen: a command typed in is sent to the driver
 * when it allows direct communication, and every line the driver reports is listed with its time.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Caliburn.Micro;
using CashRegister.Base.Interfaces;
using Core.Types;
using DeviceCommunication.Helpers;
using SelfCheckout.Devices.Interfaces;

namespace DeviceCommunication.ViewModels
{
    internal class DeviceCommunicationViewModel : INotifyPropertyChanged, IObserver<string>
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; }

        /// <summary>
        /// This is null when the driver does not implement IAllowDirectCommunication, and then Send
        /// only logs.
        /// </summary>
        public IAllowDirectCommunication Device { get; }

        public IAllowMonitoring Monitoring { get; set; }

        public IDisposable MonitoringSubscription { get; set; }

        public ObservableCollection<Response> ResponseList { get; set; } = new ObservableCollection<Response>();

        public DeviceCommunicationViewModel(IDevice device, IDriver driver)
        {
            Name = device.ToString();
            Device = driver as IAllowDirectCommunication;
            Monitoring = driver as IAllowMonitoring;
            // Subscribing in the constructor means OnNext can be called as soon as the object
            // exists, on whatever thread the driver reports from. A driver without
            // IAllowMonitoring leaves this null.
            MonitoringSubscription = Monitoring?.Subscribe(this);
        }

        [UsedImplicitly]
        public void Send(string param)
        {
            if (param == null)
                return;

            // Only the part of Name after its last dot is logged, e.g. "A.B.Scanner" gives
            // "Scanner". With no dot, LastIndexOf returns -1 and the whole name is kept.
            DeviceCommunicationLoggingHelper.GetLogger().Info("Sending command to \t" + Name.Substring(Name.LastIndexOf('.') + 1) + ": " + param);
            Device?.SendCommand(param);
        }

        public void OnNext(string value)
        {
            DeviceCommunicationLoggingHelper.GetLogger().Info("Received response by \t" + Name.Substring(Name.LastIndexOf('.') + 1) + ": " + value);
            // ObservableCollection changes notify WPF bindings, which must happen on the UI
            // thread, so the add is marshalled there.
            Execute.OnUIThread(() =>
            {
                ResponseList.Add(new Response { Time = DateTime.Now.ToLongTimeString(), Text = value });
                OnPropertyChanged("ResponseList");
            });
        }

        public void OnError(Exception error)
        {
            // Driver errors appear in the list as ordinary response lines that start with
            // "Exception".
            OnNext("Exception " + error.Message);
        }

        public void OnCompleted()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
