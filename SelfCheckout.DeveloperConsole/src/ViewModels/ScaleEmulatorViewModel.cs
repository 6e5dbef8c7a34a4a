/*
 * Lets a developer drive an emulated scale from the console. The typed DeltaWeight is parsed and
 * added or subtracted through the adapter, then Weight is re-announced so the view re-reads it.
 * The error code lives only in the adapter: the constructor resets it to the enum's zero value,
 * and later selections are forwarded only when they differ.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using CashRegister.Base.Interfaces;
using Core.Types;
using SelfCheckout.DeveloperConsole.Entities;

namespace SelfCheckout.DeveloperConsole.ViewModels
{
    internal class ScaleEmulatorViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Fields

        private readonly string scaleId;
        private readonly ScaleEmulatorAdapter scaleEmulator;

        #endregion

        #region Properties

        [UsedImplicitly]
        public string ScaleId => scaleId + " Emulator";

        /// <summary>
        /// Queries the adapter on every read, so it only refreshes on screen when Weight change
        /// notifications are raised after a weight change.
        /// </summary>
        public string Weight => $"Weight: {scaleEmulator.GetWeight()}";

        /// <summary>
        /// Raises no notification. The text is only parsed when a button method runs.
        /// </summary>
        public string DeltaWeight { get; set; }

        #endregion

        #region Constructor

        public ScaleEmulatorViewModel(string scaleId, ScaleEmulatorAdapter scaleEmulator)
        {
            this.scaleId = scaleId;
            this.scaleEmulator = scaleEmulator;
            
            // populate error code list
            AvailableErrorCodes = new ObservableCollection<ScaleErrorCode>(Enum.GetValues(typeof(ScaleErrorCode)).Cast<ScaleErrorCode>());
            // Goes through the setter, so the adapter's current code is replaced with the enum's
            // zero value at construction.
            SelectedErrorCode = default(ScaleErrorCode);
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Methods

        [UsedImplicitly]
        public void IncreaseWeight()
        {
            // Null, empty or non-numeric text counts as 0. For example, "250" adds 250.
            int weight;
            int.TryParse(DeltaWeight, out weight);
            scaleEmulator.IncrementWeight(weight);

            OnPropertyChanged(nameof(Weight));
        }

        [UsedImplicitly]
        public void DecreaseWeight()
        {
            int weight;
            int.TryParse(DeltaWeight, out weight);
            // The parsed value is negated, so "250" calls IncrementWeight(-250).
            scaleEmulator.IncrementWeight(-weight);

            OnPropertyChanged(nameof(Weight));
        }

        public ObservableCollection<ScaleErrorCode> AvailableErrorCodes { get; }

        public ScaleErrorCode SelectedErrorCode
        {
            // Reads straight from the adapter instead of keeping a local copy. No PropertyChanged
            // is raised when the code changes.
            get { return scaleEmulator.GetErrorCode(); }
            set
            {
                // Skips the adapter call when the selected code is already active.
                if (scaleEmulator.GetErrorCode() != value)
                {
                    scaleEmulator.SetErrorCode(value);
                }
            }
        }

        #endregion
    }
}
