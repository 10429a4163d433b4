// Stand-in for UniTask's completion sources and async method builders: what `async UniTask` methods and the waits complete.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Cysharp.Threading.Tasks
{
    // Completes once; continuations run at once on completion (on the loop thread), or at once
    // when added after it. Any number of awaiters may wait on it.
    internal class UniTaskSource
    {
        private List<Action> continuations;
        /// <summary>
        /// An error that no awaiter reads is simply dropped here; UniTask reports such unobserved
        /// errors through UniTaskScheduler.
        /// </summary>
        private ExceptionDispatchInfo error;
        private Action moveNext;

        internal bool IsCompleted { get; private set; }

        internal void TrySetResult()
        {
            Complete(null);
        }

        internal void TrySetException(Exception exception)
        {
            Complete(ExceptionDispatchInfo.Capture(exception));
        }

        internal void ThrowIfFaulted()
        {
            error?.Throw();
        }

        internal void OnCompleted(Action continuation)
        {
            if (IsCompleted)
            {
                continuation();
                return;
            }
            if (continuations == null)
            {
                continuations = new List<Action>();
            }
            // UniTask's own completion core holds a single continuation and throws when a second
            // await registers; this list lets any number wait.
            continuations.Add(continuation);
        }

        // The async method's MoveNext, on one boxed copy of its state machine shared by all its awaits.
        internal Action MoveNextOf<TStateMachine>(ref TStateMachine stateMachine)
            where TStateMachine : IAsyncStateMachine
        {
            if (moveNext == null)
            {
                IAsyncStateMachine boxed = stateMachine;
                moveNext = boxed.MoveNext;
            }
            return moveNext;
        }

        protected void Complete(ExceptionDispatchInfo exception)
        {
            if (IsCompleted)
            {
                return;
            }
            IsCompleted = true;
            error = exception;
            moveNext = null;
            List<Action> waiting = continuations;
            continuations = null;
            if (waiting != null)
            {
                foreach (Action continuation in waiting)
                {
                    continuation();
                }
            }
        }
    }

    internal sealed class UniTaskSource<T> : UniTaskSource
    {
        internal T Result { get; private set; }

        internal void TrySetResult(T result)
        {
            if (!IsCompleted)
            {
                Result = result;
                Complete(null);
            }
        }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        private UniTaskSource source;

        public static AsyncUniTaskMethodBuilder Create()
        {
            return new AsyncUniTaskMethodBuilder { source = new UniTaskSource() };
        }

        public UniTask Task
        {
            get { return new UniTask(source); }
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine)
            where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }

        public void SetResult()
        {
            source.TrySetResult();
        }

        public void SetException(Exception exception)
        {
            source.TrySetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            awaiter.OnCompleted(source.MoveNextOf(ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            awaiter.UnsafeOnCompleted(source.MoveNextOf(ref stateMachine));
        }
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        private UniTaskSource<T> source;

        public static AsyncUniTaskMethodBuilder<T> Create()
        {
            return new AsyncUniTaskMethodBuilder<T> { source = new UniTaskSource<T>() };
        }

        public UniTask<T> Task
        {
            get { return new UniTask<T>(source); }
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine)
            where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }

        public void SetResult(T result)
        {
            source.TrySetResult(result);
        }

        public void SetException(Exception exception)
        {
            source.TrySetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            awaiter.OnCompleted(source.MoveNextOf(ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            awaiter.UnsafeOnCompleted(source.MoveNextOf(ref stateMachine));
        }
    }
}
