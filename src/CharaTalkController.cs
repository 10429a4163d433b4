using System.Collections.Generic;
using Lean.Pool;
using UnityEngine;

/// <summary>
/// お客の頭上に、客会話イベントからランダムな一言の吹き出しを出す。
/// </summary>
public class CharaTalkController : MonoBehaviour
{
    [SerializeField] private BalloonController Prefab_Balloon;

    /// <summary>
    /// 吹き出しの表示時間（ミリ秒）
    /// </summary>
    private const int duration = 3000;

    public async void GenerateBalloon()
    {
        List<CustomerSpeechBubbleEvent> events = LoadCSVUtils.LoadCustomerSpeechBubbleEvents();

        // Spawned as a child, keeping the prefab's local offset, so it follows the customer.
        BalloonController balloon = LeanPool.Spawn(Prefab_Balloon, transform);
        balloon.SetTalk(events[Random.Range(0, events.Count)].Content);

        await balloon.TimeoutBalloon(duration);

        LeanPool.Despawn(balloon);
    }
}
