/*
 * Lets code await a DOTween Tween: GetAwaiter adds a one-shot onComplete handler that completes a
 * task with the tween.
 */
using DG.Tweening;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

/// <summary>
/// Tweenをawaitできる拡張メソッドを有効にします。。
/// </summary>
public static class TweenExtension
{
	public static TaskAwaiter<Tween> GetAwaiter(this Tween self)
	{
		TaskCompletionSource<Tween> source = new TaskCompletionSource<Tween>();
		// Tweenが終了した時に呼ばれるコールバック
		TweenCallback onComplete = null;
		// The handler unsubscribes itself before setting the result, so it runs once; the await
		// resumes only when onComplete fires.
		onComplete = () =>
		{
			self.onComplete -= onComplete;
			source.SetResult(self);
		};
		self.onComplete += onComplete;
		return source.Task.GetAwaiter();
	}
}
