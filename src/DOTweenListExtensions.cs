/*
 * Extension helpers for DOTweenList. AddTo registers a tween and returns it for chaining,
 * Skippable stores a condition on the list, and Forget awaits the list without returning a task.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;

public static class DOTweenListExtensions
{
    public static Tween AddTo(this Tween self, DOTweenList dotweenList)
    {
        if (self == null)
        {
            throw new ArgumentNullException("tween");
        }
        if (dotweenList == null)
        {
            throw new ArgumentNullException("dotweenList");
        }
        dotweenList.Add(self);
        return self;
    }

    public static DOTweenList Skippable(this DOTweenList self, Func<bool> cond)
    {
        self.cond = cond;
        return self;
    }

    public static async void Forget(this DOTweenList self)
    {
        await self;
    }
}
