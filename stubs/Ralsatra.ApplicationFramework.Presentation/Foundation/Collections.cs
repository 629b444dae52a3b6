// Stand-in for the host framework's observable collections and its AddRange extension of collections.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Ralsatra.ApplicationFramework.Foundation.Utility.Collections
{
    public interface IRalsatraObservableList<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        void AddRange(IEnumerable<T> items);

        void RemoveRange(IEnumerable<T> items);

        void Sort(Comparison<T> comparison);
    }

    /// <summary>An observable collection that can add, remove and sort many items at once.</summary>
    [Serializable]
    public class RalsatraObservableCollection<T> : ObservableCollection<T>
    {
        public RalsatraObservableCollection()
        {
        }

        public RalsatraObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                this.Items.Add(item);
            }

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                this.Items.Remove(item);
            }

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Sort(Comparison<T> comparison)
        {
            var sorted = this.Items.ToList();
            sorted.Sort(comparison);
            this.Items.Clear();
            foreach (var item in sorted)
            {
                this.Items.Add(item);
            }

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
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
