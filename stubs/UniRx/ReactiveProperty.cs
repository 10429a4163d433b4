// Stand-in for UniRx's ReactiveProperty: a value that tells subscribers its current value on subscribe and each change.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace UniRx
{
    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
    }

    public class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>
    {
        private readonly BehaviorSubject<T> subject;

        public ReactiveProperty()
            : this(default(T))
        {
        }

        public ReactiveProperty(T initialValue)
        {
            subject = new BehaviorSubject<T>(initialValue);
        }

        public T Value
        {
            get { return subject.Value; }
            set
            {
                // Setting an equal value tells no one.
                if (!EqualityComparer<T>.Default.Equals(subject.Value, value))
                {
                    subject.OnNext(value);
                }
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return subject.Subscribe(observer);
        }

        public override string ToString()
        {
            return Value?.ToString();
        }
    }
}
