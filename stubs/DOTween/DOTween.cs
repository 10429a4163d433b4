// Stand-in for DOTween's DOTween class and its DOTweenComponent: creating sequences, capacity (no-op), the instance.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static DOTweenComponent instance = new DOTweenComponent();

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            TweenLoop.Add(sequence);
            return sequence;
        }

        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
        }
    }

    /// <summary>The object that runs the tweens; here TweenLoop does, so it only marks that DOTween is alive.</summary>
    public sealed class DOTweenComponent
    {
    }
}
