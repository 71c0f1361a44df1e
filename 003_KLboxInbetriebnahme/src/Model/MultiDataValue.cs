/*
 * Holds a pair of values, an independent one and a dependent one, for data binding. Each setter
 * stores the value and then raises PropertyChanged with the property's name, so a bound view
 * refreshes.
 */
using System;
using System.ComponentModel;

// A Model class for the DataSet
namespace KLboxInbetriebnahme.Model
{
    public class MultiDataValue : INotifyPropertyChanged
    {
        private Object _independentValue;
        public Object IndependentValue
        {
            get
            {
                return _independentValue;
            }
            set
            {
                // There is no equality check, so assigning the same object again still raises a
                // notification.
                _independentValue = value;

                // raise the notification event
                // pass in the property's name that's changed
                InvokePropertyChanged("IndependentValue");
            }
        }

        private Object _dependentValue;
        public Object DependentValue
        {
            get
            {
                return _dependentValue;
            }
            set
            {
                _dependentValue = value;

                // raise the notification event
                // pass in the property's name that's changed
                InvokePropertyChanged("DependentValue");
            }
        }


        // Helper method for property changed notifications
        private void InvokePropertyChanged(string propertyName)
        {

            // ensure the event handler is valid
            PropertyChangedEventHandler handler = PropertyChanged;
            // The event is copied into a local first, so a handler removed between the null check
            // and the call cannot leave a null delegate to invoke.
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // event used to trigger notifications in the binding system
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
