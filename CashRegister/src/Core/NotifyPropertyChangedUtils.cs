/*
 * Base class for bindable objects that raises PropertyChanged only when a field's value actually
 * changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CashRegister.Core
{
    public class NotifyPropertyChangedUtils : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetField<T>(ref T field, T value, [CallerMemberName]string propertyName = "")
        {
            // An equal value leaves the field alone, raises nothing and returns false, so callers
            // can skip dependent work. The property name comes from CallerMemberName when it is
            // called inside a setter.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;   
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }

        /// <summary>
        /// The nullable overload compares with the Nullable comparer, so null to null counts as no
        /// change and null to 0 counts as a change.
        /// </summary>
        protected bool SetField<T>(ref T? field, T? value, [CallerMemberName]string propertyName = "") where T : struct
        {
            if (EqualityComparer<T?>.Default.Equals(field, value)) return false;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
