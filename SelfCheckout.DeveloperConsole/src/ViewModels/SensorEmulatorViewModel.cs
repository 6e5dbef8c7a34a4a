/*
 * Exposes every value of the enum T as a selectable sensor state and pushes each selection
 * straight to the sensor driver. The chosen value is also kept locally, so the getter returns what
 * was last set rather than querying the driver.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SelfCheckout.Devices.Interfaces.Sensors;
using Core.Types;

#endregion

namespace SelfCheckout.DeveloperConsole.ViewModels
{
	public class SensorEmulatorViewModel<T> : INotifyPropertyChanged
	{
		#region Fields
		private readonly string sensorId;

        private T currentState;
        private readonly ISensorDriverStateManipulator<T> sensorDriver;

        #endregion

        #region Properties

        [UsedImplicitly]
        public string SensorId => sensorId + " Emulator";

	    public ObservableCollection<T> AvailableStates { get; }

	    /// <summary>
	    /// The setter always calls SetState, even when the value repeats, and never raises
	    /// PropertyChanged.
	    /// </summary>
	    public T SelectedState
	    {
	        get { return currentState; }

	        set
	        {
	            currentState = value;
	            sensorDriver.SetState(value);
	        }
	    }

	    #endregion

		#region Constructor

		public SensorEmulatorViewModel(string sensorId, ISensorDriverStateManipulator<T> sensorDriver)
		{
			this.sensorId = sensorId;
		    this.sensorDriver = sensorDriver;
		    // T has no constraint, so a non-enum T makes Enum.GetValues throw an ArgumentException
		    // here.
		    AvailableStates = new ObservableCollection<T>(Enum.GetValues(typeof (T)).Cast<T>());
		    // Because this goes through the setter, the driver is put into T's zero value as soon
		    // as the view model is built.
		    SelectedState = default(T);
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
