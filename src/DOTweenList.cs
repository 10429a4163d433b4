/*
 * Lets a caller await several tweens as one: each added tween raises a shared counter from its
 * onComplete, and the await polls until the counter reaches the list size or cond returns true.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;

/// <summary>
/// 複数の Tween をまとめて await できるリスト。
/// await は全ての Tween が完了したとき、または cond が true を返したとき（残りを完了させて）に終わる。
/// </summary>
public class DOTweenList
{
    private readonly List<Tween> tweens = new List<Tween>();
    private int completedCount;

    public Func<bool> cond;

    public DOTweenList(Tween[] tweens)
    {
        foreach (Tween tween in tweens)
        {
            Add(tween);
        }
    }

    public void Add(Tween tween)
    {
        tweens.Add(tween);
        tween.onComplete += () => completedCount++;
    }

    public UniTask.Awaiter GetAwaiter()
    {
        return WaitForCompletion().GetAwaiter();
    }

    private async UniTask WaitForCompletion()
    {
        // A tween killed without completing never raises onComplete, so then only cond can end the
        // wait.
        await UniTask.WaitUntil(() => completedCount >= tweens.Count || (cond != null && cond()));
        if (completedCount < tweens.Count)
        {
            // Kill(true) completes each tween first, so targets end at their final values.
            tweens.ForEach(tween => tween.Kill(true));
        }
    }
}
