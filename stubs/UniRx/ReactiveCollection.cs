// Stand-in for UniRx's ReactiveCollection: a Collection<T> that reports adds, replaces and count changes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Subjects;
using RxLinq = System.Reactive.Linq.Observable;

namespace UniRx
{
    /// <summary>
    /// Only the value is kept here; UniRx's add event also carries the index the item was inserted
    /// at.
    /// </summary>
    public readonly struct CollectionAddEvent<T>
    {
        internal CollectionAddEvent(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    /// <summary>
    /// Unlike UniRx's replace event, this one has no index of the replaced slot.
    /// </summary>
    public readonly struct CollectionReplaceEvent<T>
    {
        internal CollectionReplaceEvent(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }

    public interface IReadOnlyReactiveCollection<T> : IEnumerable<T>
    {
        int Count { get; }

        T this[int index] { get; }

        IObservable<CollectionAddEvent<T>> ObserveAdd();

        IObservable<CollectionReplaceEvent<T>> ObserveReplace();

        IObservable<int> ObserveCountChanged(bool notifyCurrentCount = false);
    }

    public class ReactiveCollection<T> : Collection<T>, IReadOnlyReactiveCollection<T>
    {
        private readonly Subject<CollectionAddEvent<T>> added = new Subject<CollectionAddEvent<T>>();
        private readonly Subject<CollectionReplaceEvent<T>> replaced = new Subject<CollectionReplaceEvent<T>>();
        private readonly Subject<int> countChanged = new Subject<int>();

        public IObservable<CollectionAddEvent<T>> ObserveAdd()
        {
            return added;
        }

        public IObservable<CollectionReplaceEvent<T>> ObserveReplace()
        {
            return replaced;
        }

        public IObservable<int> ObserveCountChanged(bool notifyCurrentCount = false)
        {
            if (!notifyCurrentCount)
            {
                return countChanged;
            }
            return RxLinq.Create<int>(observer =>
            {
                observer.OnNext(Count);
                return countChanged.Subscribe(observer);
            });
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            added.OnNext(new CollectionAddEvent<T>(item));
            countChanged.OnNext(Count);
        }

        /// <summary>
        /// Removal sends only the new count here; UniRx's collection also raises a remove event
        /// with the index and value.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            countChanged.OnNext(Count);
        }

        protected override void SetItem(int index, T item)
        {
            T oldItem = this[index];
            base.SetItem(index, item);
            replaced.OnNext(new CollectionReplaceEvent<T>(oldItem, item));
        }

        protected override void ClearItems()
        {
            int countBefore = Count;
            base.ClearItems();
            // Clearing an empty collection changes no count.
            if (countBefore > 0)
            {
                countChanged.OnNext(Count);
            }
        }
    }
}
