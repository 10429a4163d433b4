// Stand-in for UniRx's AddTo: disposes a subscription when its GameObject is destroyed.
using System;
using UnityEngine;

namespace UniRx
{
    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, GameObject gameObject)
            where T : IDisposable
        {
            // Disposes at once if the object is already destroyed.
            gameObject.OnDestroyed(disposable.Dispose);
            return disposable;
        }

        public static T AddTo<T>(this T disposable, Component gameObjectComponent)
            where T : IDisposable
        {
            return AddTo(disposable, gameObjectComponent.gameObject);
        }
    }
}
