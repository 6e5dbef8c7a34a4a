/*
 * Holds the display state of one indicator bulb, its colour and whether it is lit, and raises
 * PropertyChanged on every assignment so bound views refresh. Blinker only stores an IDisposable
 * handed in by callers; nothing here creates or disposes it.
 */
#region

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;

#endregion

namespace SelfCheckout.DeveloperConsole.ViewModels
{
    public class BeamBulbDescriptionViewModel : INotifyPropertyChanged
    {
        #region Fields

        private Color color;
        private bool isOn;

        #endregion

        #region Properties

        public Color Color
        {
            get { return color; }
            // Setters raise the notification even when the value is unchanged, so every assignment
            // reaches listeners.
            set
            {
                color = value;
                OnPropertyChanged();
            }
        }

        public bool IsOn
        {
            get { return isOn; }
            set
            {
                isOn = value;
                OnPropertyChanged();
            }
        }

        public IDisposable Blinker { get; set; }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so Color and IsOn pass no
        /// argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
