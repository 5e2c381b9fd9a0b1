/*
 * Gives bindable classes change notification. Properties store their values through SetProperty,
 * which raises PropertyChanged only when the value really differs.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyrofen.MyDVDApp.Utility
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values, including two nulls, skip both the assignment and the event, and the
            // method returns false.
            if (object.Equals(storage, value)) return false;

            storage = value;

            OnPropertyChanged(propertyName);

            return true;
        }

        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Copying the handler to a local keeps the null check and the call on the same
            // delegate, even if a subscriber detaches in between.
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
