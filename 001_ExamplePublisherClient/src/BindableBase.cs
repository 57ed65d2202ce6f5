/*
 * Implements property change notification for bindable types. Derived setters call SetProperty,
 * which compares the old and new values with the type's default equality comparer, stores the new
 * value, runs an optional callback and then raises PropertyChanged with the caller's property
 * name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ExamplePublisherClient
{
    /// <summary>
    /// INotifyPropertyChangedインターフェイスを実装します。
    /// </summary>
    public class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return SetProperty(ref field, value, null, propertyName);
        }

        protected virtual bool SetProperty<T>(ref T field, T value, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            // Equal values return false and raise no event, so assigning the same value again
            // notifies no one.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            // The callback runs after the field already holds the new value but before listeners
            // are told of the change.
            if (onChanged != null)
                onChanged();
            this.OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
