/*
 * A Stack that raises collection-change events on Push, Pop and Clear, so UI bindings can follow
 * it. The three methods hide the base methods rather than override them. Only calls made through
 * an ObservableStack reference raise events.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;


namespace KLboxInbetriebnahme.Generic
{
    public class ObservableStack<T> : Stack<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// constructor
        /// </summary>
        public ObservableStack()
            : base()
        {
        }

        /// <summary>
        /// Items are pushed in enumeration order, so the last item ends up on top. No event is
        /// raised, because base.Push is used.
        /// </summary>
        public ObservableStack(IEnumerable<T> collection)
        {
            foreach (T item in collection)
                base.Push(item);        // da es ein stack ist push'en mit base 
        }

        /// <summary>
        /// Same behavior as the IEnumerable constructor; a List argument binds to this overload.
        /// </summary>
        public ObservableStack(List<T> list)
        {
            foreach (T item in list)
                base.Push(item);
        }

        public virtual new void Clear()
        {
            base.Clear();
            // Reset tells listeners to reread the whole stack.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public virtual new T Pop()
        {
            T item = base.Pop();
            // Raised after the item is removed, without an index. On an empty stack, base.Pop
            // throws before any event is raised.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));

            return item;
        }

        public virtual new void Push(T item)
        {
            base.Push(item);
            // Add is raised after the push, also without an index.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));            
        }

        // API für CollectionChanged-Event
        public virtual event NotifyCollectionChangedEventHandler CollectionChanged;

        // API für das OnCollectionChanged-Event
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            RaiseCollectionChanged(e);
        }


        // API für OnPropertyChanged-Event
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e);
        }

        // API
        protected virtual event PropertyChangedEventHandler PropertyChanged;

        // API
        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The null check skips raising when there are no subscribers, which would otherwise
            // throw NullReferenceException.
            if (CollectionChanged != null)
                CollectionChanged(this, e);
        }

        // API
        private void RaisePropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        // Target Interface Implementation for PropertyChanged
        event PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            // The interface event forwards to the protected event, so outside subscribers land on
            // the same handler list that RaisePropertyChanged invokes.
            add { PropertyChanged += value; }
            remove { PropertyChanged -= value; }
        }
    }
}
