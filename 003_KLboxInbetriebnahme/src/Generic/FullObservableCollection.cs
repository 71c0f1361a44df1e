/*
 * An ObservableCollection that also reports changes inside its items. It hooks the PropertyChanged
 * event of each added item. When an item changes, it raises a Replace event for that item at its
 * index, so bound views refresh that row.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace KLboxInbetriebnahme.Generic
{
    public sealed class FullObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        public  FullObservableCollection()
        {
            // Items are hooked only through CollectionChanged, so this handler must be attached
            // before anything is added.
            CollectionChanged += FullObservableCollectionCollectionChanged;
        }

        // API
        private void FullObservableCollectionCollectionChanged(object sender,NotifyCollectionChangedEventArgs e)
        {
            if(e.NewItems != null)
            {
                foreach(Object o in e.NewItems)
                {
                    ((INotifyPropertyChanged) o).PropertyChanged += ItemPropertyChanged;
                }
            }

            // Removed items are unhooked, so they no longer raise events on this collection.
            if(e.OldItems != null)
            {
                foreach(object o in e.OldItems)
                {
                    ((INotifyPropertyChanged) o).PropertyChanged -= ItemPropertyChanged;
                }
            }
        }

        // Clear raises a Reset without OldItems, so its items are unhooked here first.
        protected override void ClearItems()
        {
            foreach(T o in this)
            {
                o.PropertyChanged -= ItemPropertyChanged;
            }
            base.ClearItems();
        }

        private void ItemPropertyChanged(object sender,PropertyChangedEventArgs e)
        {
           // Old and new item are the same object. IndexOf finds the first occurrence, so an item
           // held twice always reports the lower index.
           NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace,sender,sender,IndexOf((T) sender));
           OnCollectionChanged(args);
        }
    }
}
