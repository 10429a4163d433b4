using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;

/// <summary>
/// セリフの吹き出し。LeanPool で出し入れし、出ている間が表示中。
/// </summary>
public class BalloonController : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI Text_Talk;

    public void SetTalk(string talk)
    {
        Text_Talk.text = talk;
    }

    /// <summary>
    /// Waits the given milliseconds of game time; the caller despawns the balloon afterwards.
    /// </summary>
    public async UniTask TimeoutBalloon(int duration = 3000)
    {
        await UniTask.Delay(duration);
    }
}
