/*
 * Shows the sister's speech balloons at random spots on a canvas. Each change in the count of days
 * since the new game looks up a weekly sale tweet and shows it for 10 seconds. GenerateBalloon
 * takes a balloon from the pool, waits for its timeout and then returns it to the pool.
 */
using System.Linq;
using UnityEngine;
using UniRx;
using Cysharp.Threading.Tasks;
using Lean.Pool;

public class SisterTalkController : MonoBehaviour
{
    [SerializeField] private DateTimeManager dateTimeManager;

    [SerializeField] private BalloonController Prefab_Balloon;
    [SerializeField] private Canvas Canvas_TalkCanvas;

    [SerializeField] private Vector2 maxPos;
    [SerializeField] private Vector2 minPos;

    private void Start()
    {
        dateTimeManager.RPDateCountFromNewGame.ObserveEveryValueChanged(property => property.Value)
            .Subscribe(_ =>
        {
            // The day value taken mod 7 picks the tweet: results 1 to 4 map to Ids 4 to 7. For
            // example, day 15 gives 1 and tweet Id 4, while day 14 gives 0 and no balloon.
            var (hasTweet, tweet) = GetItemSaleTweet(dateTimeManager.RPDateTime.Value.Day);
            // Sale tweets stay up for 10000 ms rather than the default 3000.
            if (hasTweet) GenerateBalloon(tweet, 10000);
        })
        .AddTo(gameObject);
    }

    private (bool, string) GetItemSaleTweet(int day)
    {
        switch (day % 7)
        {
            case 1:
                return (true, LoadCSVUtils.LoadSisterEventTweets().FirstOrDefault(eventTweet => eventTweet.Id == 4).Content);
            case 2:
                return (true, LoadCSVUtils.LoadSisterEventTweets().FirstOrDefault(eventTweet => eventTweet.Id == 5).Content);
            case 3:
                return (true, LoadCSVUtils.LoadSisterEventTweets().FirstOrDefault(eventTweet => eventTweet.Id == 6).Content);
            case 4:
                return (true, LoadCSVUtils.LoadSisterEventTweets().FirstOrDefault(eventTweet => eventTweet.Id == 7).Content);
            default:
                return (false, "");
        }
    }

    public async void GenerateBalloon(string talk, int duration = 3000)
    {
        BalloonController balloon = LeanPool.Spawn(Prefab_Balloon);
        balloon.transform.SetParent(Canvas_TalkCanvas.transform, false);

        RectTransform rectTransform = balloon.GetComponent<RectTransform>();
        // The position is drawn between minPos and maxPos on each axis, in the canvas's local
        // space.
        float posX = Random.Range(minPos.x, maxPos.x);
        float posY = Random.Range(minPos.y, maxPos.y);
        rectTransform.localPosition = new Vector3(posX, posY, 0);

        balloon.SetTalk(talk);

        await balloon.TimeoutBalloon(duration);

        // The balloon goes back to the pool once its timeout has finished.
        LeanPool.Despawn(balloon);
    }
}
