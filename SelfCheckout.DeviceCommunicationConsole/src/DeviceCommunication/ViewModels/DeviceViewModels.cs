/*
 * Specialised communication view models for scales and indicator lights, built on
 * DeviceCommunicationViewModel. The Shekel and beam models drop the subscription set up by the
 * base constructor and subscribe themselves as observers of the driver, with a fresh response
 * list. The S373 model replaces it with a handler that filters repeated and weight replies, logs
 * the rest and appends them on the UI thread, keeping the last five. Scale commands are logged and
 * then sent on background threads so the screen stays responsive.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using CashRegister.Base.Interfaces;
using Core.Types;
using DeviceCommunication.Helpers;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Beams;
using SelfCheckout.Drivers.Scales.ShekelSecurityScale;

namespace DeviceCommunication.ViewModels
{
    internal class ShekelSecurityScaleCommunicationViewModel : DeviceCommunicationViewModel
    {
        public IShekelScaleCommunication Shekel { get; set; }

        public ShekelSecurityScaleCommunicationViewModel(IDevice device, IDriver driver) : base(device, driver)
        {
            // DeviceViewModel creates this type only for drivers implementing
            // IShekelScaleCommunication, so Shekel is not null here.
            Shekel = driver as IShekelScaleCommunication;

            // Disposing the subscription left by the base constructor first means replies do not
            // arrive through two subscriptions.
            MonitoringSubscription?.Dispose();
            Monitoring = Shekel as IAllowMonitoring;
            ResponseList = new ObservableCollection<Response>();
            // The view model itself is passed as the observer, so replies go through the observer
            // methods it inherits.
            MonitoringSubscription = Monitoring?.Subscribe(this);
        }

        public void GetWeight()
        {
            // Only the text after the last dot is logged, so "A.B.Scale" gives "Scale"; with no
            // dot LastIndexOf returns -1 and the whole Name is kept.
            var name = Name.Substring(Name.LastIndexOf('.') + 1);
            // A background thread keeps a slow driver call off the UI thread and does not keep the
            // process alive at exit.
            new Thread(() =>
            {
                DeviceCommunicationLoggingHelper.GetLogger().Info("Sending command to \t" + name + ": GetWeight");
                Shekel.GetWeight();
            })
                { IsBackground = true }.Start();
        }

        public void Tare()
        {
            var name = Name.Substring(Name.LastIndexOf('.') + 1);
            new Thread(() =>
            {
                DeviceCommunicationLoggingHelper.GetLogger().Info("Sending command to \t" + name + ": Tare");
                Shekel.Tare();
            })
                { IsBackground = true }.Start();
        }

        public void ReadAllData()
        {
            var name = Name.Substring(Name.LastIndexOf('.') + 1);
            new Thread(() =>
            {
                DeviceCommunicationLoggingHelper.GetLogger().Info("Sending command to \t" + name + ": Read all data");
                Shekel.ReadAllData();
            })
                { IsBackground = true }.Start();
        }

        public void Version()
        {
            var name = Name.Substring(Name.LastIndexOf('.') + 1);
            new Thread(() =>
            {
                DeviceCommunicationLoggingHelper.GetLogger().Info("Sending command to \t" + name + ": Version");
                Shekel.GetVersion();
            })
                { IsBackground = true }.Start();
        }

        public void Reboot()
        {
            // Unlike the other commands, Reboot runs on the calling thread.
            Shekel.Reboot();
        }
    }

    internal class ScaleS373CommunicationViewModel : DeviceCommunicationViewModel
    {
        /// <summary>
        /// Last reply that got past the filters, used to drop repeats.
        /// </summary>
        private string lastResponse;

        public bool InterceptWeightReadResponses { get; set; }
        public bool InterceptRepeatResponses { get; set; }

        public ScaleS373CommunicationViewModel(IDevice device, IDriver driver) : base(device, driver)
        {
            MonitoringSubscription?.Dispose();
            // With InterceptRepeatResponses off only repeats are dropped: "A", "A", "B" shows "A"
            // and "B". With it on, repeats pass, but replies containing "WGT" are dropped unless
            // InterceptWeightReadResponses is on.
            MonitoringSubscription = Monitoring?.Subscribe(value =>
            {
                try
                {
                    if (!InterceptRepeatResponses)
                    {
                        // Nie wypisuj duplikatów żeby nie zapchać konsoli, skoro odpowiedź się nie zmieniła.
                        if (value == lastResponse)
                            return;
                    }
                    else if (!InterceptWeightReadResponses && value.Contains("WGT"))
                    {
                        return;
                    }

                    var name = Name.Substring(Name.LastIndexOf('.') + 1);
                    DeviceCommunicationLoggingHelper.GetLogger().Info("Received response by \t" + name + ": " + value);

                    // The bound collection must change on the dispatcher thread; Invoke blocks the
                    // monitoring thread until that is done.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        ResponseList.Add(new Response { Time = DateTime.Now.ToLongTimeString(), Text = value });
                        OnPropertyChanged("ResponseList");
                        // Adding first and trimming afterwards keeps at most the five newest
                        // replies.
                        if (ResponseList.Count > 5)
                            ResponseList.RemoveAt(0);
                    });
                }
                catch (Exception ex)
                {
                    DeviceCommunicationLoggingHelper.GetLogger().Info(string.Format("Exception {0}", ex));
                }
                // The returns above leave the lambda, so this runs only for replies that were
                // shown or threw; a dropped "WGT" reply does not become the last response.
                lastResponse = value;
            });
        }

        [UsedImplicitly]
        public void Send(string param)
        {
            // A null command is ignored, and send failures are logged rather than rethrown.
            if (param == null)
                return;

            try
            {
                var name = Name.Substring(Name.LastIndexOf('.') + 1);
                DeviceCommunicationLoggingHelper.GetLogger().Info("Sending command to \t" + name + ": " + param);
                Device?.SendCommand(param);
            }
            catch (Exception ex)
            {
                DeviceCommunicationLoggingHelper.GetLogger().Info(string.Format("Exception {0}", ex));
            } 

        }
    }

    internal class BeamCommunicationViewModel : DeviceCommunicationViewModel
    {
        public IBeamDriver BeamDriver { get; set; }

        public BeamCommunicationViewModel(IDevice device, IDriver driver) : base(device, driver)
        {
            // As with the Shekel model, the base subscription is replaced by one on the driver,
            // with this view model as observer.
            BeamDriver = driver as IBeamDriver;
            MonitoringSubscription?.Dispose();
            Monitoring = driver as IAllowMonitoring;
            ResponseList = new ObservableCollection<Response>();
            MonitoringSubscription = Monitoring?.Subscribe(this);
        }

        /// <summary>
        /// Each light method is one driver call on the calling thread; DeviceViewModel creates this
        /// type only for IBeamDriver drivers, so BeamDriver is set.
        /// </summary>
        public void GreenOn()
        {
            BeamDriver.TurnOn(BeamColor.Green);
        }

        public void GreenBlinkOn()
        {
            // All blink methods pass the same 500 to Blink.
            BeamDriver.Blink(BeamColor.Green, 500);
        }

        public void GreenOff()
        {
            BeamDriver.TurnOff(BeamColor.Green);
        }

        public void RedOn()
        {
            BeamDriver.TurnOn(BeamColor.Red);
        }
        
        public void RedBlinkOn()
        {
            BeamDriver.Blink(BeamColor.Red, 500);
        }
        
        public void RedOff()
        {
            BeamDriver.TurnOff(BeamColor.Red);
        }

        public void OrangeOn()
        {
            BeamDriver.TurnOn(BeamColor.Orange);
        }
        
        public void OrangeBlinkOn()
        {
            BeamDriver.Blink(BeamColor.Orange, 500);
        }
        
        public void OrangeOff()
        {
            BeamDriver.TurnOff(BeamColor.Orange);
        }

        public void AllOn()
        {
            BeamDriver.TurnOn(BeamColor.All);
        }
        
        public void AllBlinkOn()
        {
            BeamDriver.Blink(BeamColor.All, 500);
        }
        
        public void AllOff()
        {
            BeamDriver.TurnOff(BeamColor.All);
        }
    }
}
