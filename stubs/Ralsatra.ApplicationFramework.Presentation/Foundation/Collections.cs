// Stand-in for the host framework's observable collections and its AddRange extension of collections. A collection
// that is watched changes on the UI thread (UIThread), so that lists filled by tasks and workers reach the views bound
// to them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;

namespace Ralsatra.ApplicationFramework.Foundation.Utility.Collections
{
    public interface IRalsatraObservableList<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        void AddRange(IEnumerable<T> items);

        void RemoveRange(IEnumerable<T> items);

        void Sort(Comparison<T> comparison);
    }

    /// <summary>An observable collection that can add, remove and sort many items at once; watched (bound to a view), it changes on the UI thread.</summary>
    [Serializable]
    public class RalsatraObservableCollection<T> : ObservableCollection<T>
    {
        [NonSerialized]
        private int listeners;

        public RalsatraObservableCollection()
        {
        }

        public RalsatraObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            var added = items.ToList();
            this.Change(() =>
            {
                foreach (var item in added)
                {
                    this.Items.Add(item);
                }

                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            });
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            var removed = items.ToList();
            this.Change(() =>
            {
                foreach (var item in removed)
                {
                    this.Items.Remove(item);
                }

                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            });
        }

        public void Sort(Comparison<T> comparison)
        {
            this.Change(() =>
            {
                var sorted = this.Items.ToList();
                sorted.Sort(comparison);
                this.Items.Clear();
                foreach (var item in sorted)
                {
                    this.Items.Add(item);
                }

                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            });
        }

        public override event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                base.CollectionChanged += value;
                this.listeners++;
            }

            remove
            {
                base.CollectionChanged -= value;
                this.listeners--;
            }
        }

        protected override void InsertItem(int index, T item)
        {
            this.Change(() => base.InsertItem(index, item));
        }

        protected override void SetItem(int index, T item)
        {
            this.Change(() => base.SetItem(index, item));
        }

        protected override void RemoveItem(int index)
        {
            this.Change(() => base.RemoveItem(index));
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            this.Change(() => base.MoveItem(oldIndex, newIndex));
        }

        protected override void ClearItems()
        {
            this.Change(() => base.ClearItems());
        }

        private void Change(Action change)
        {
            if (this.listeners == 0)
            {
                change();
            }
            else
            {
                UIThread.Invoke(change);
            }
        }
    }

    [Serializable]
    public class RalsatraObservableList<T> : RalsatraObservableCollection<T>, IRalsatraObservableList<T>
    {
        public RalsatraObservableList()
        {
        }

        public RalsatraObservableList(IEnumerable<T> items)
            : base(items)
        {
        }
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Utility
{
    /// <summary>Adds many items to any collection (e.g. an ObservableCollection), one by one.</summary>
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                collection.Add(item);
            }
        }
    }
}
