/*
 * Raises PropertyChanged for an object that passes in its own event delegate, because C# allows an
 * event to be invoked only inside its declaring class. A null delegate, meaning no subscribers,
 * raises nothing.
 */
using System.ComponentModel;

namespace IXNETEC.Business {
    public static class PropertyChangedExtensions {
        public static void RaisePropertyChanged(
            this INotifyPropertyChanged obj, string propertyName,
            PropertyChangedEventHandler propertyChanged) {
            var args = new PropertyChangedEventArgs(propertyName);
            if (propertyChanged != null) {
                propertyChanged(obj, args);
            }
        }
    }
}
