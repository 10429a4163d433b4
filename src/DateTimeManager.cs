/*
 * Holds the in-game clock and a running count of days since the new-game start point, and seeds
 * both from save data in Start. Other code moves the clock through SetDateTimeValue. A
 * subscription here adds one to the day count each time the clock lands exactly on midnight.
 */
using System;
using UniRx;
using UnityEngine;
using Constants;

public class DateTimeManager : MonoBehaviour
{
    private ReactiveProperty<DateTime> rpDateTime = new ReactiveProperty<DateTime>();
    private ReactiveProperty<int> rpDateCountFromNewGame = new ReactiveProperty<int>();
    private DateTime initDateTimeOfNewGame = new DateTime(2000, 1, 1, 0, 0, 0);

    public IReadOnlyReactiveProperty<DateTime> RPDateTime => rpDateTime;

    public IReadOnlyReactiveProperty<int> RPDateCountFromNewGame => rpDateCountFromNewGame;

    // Start is called before the first frame update
    private void Start()
    {
        bool isNewGame = SaveDataLoadingManager.Instance.isNewGame;
        rpDateTime.Value = GetInitDateTime(isNewGame);
        rpDateCountFromNewGame.Value = GetInitDateCountFromNewGame(isNewGame);
        // The property is sampled once per frame, and Skip(1) drops the first sample, so the value
        // just loaded from the save does not count as a new day. A clock step that jumps past
        // midnight without landing on 00:00:00 is not counted.
        RPDateTime
            .ObserveEveryValueChanged(a => a.Value)
            .Skip(1)
            .Subscribe(value => {
                TimeSpan timeOfDay = initDateTimeOfNewGame.TimeOfDay;
                if (RPDateTime.Value.TimeOfDay == timeOfDay)
                {
                    IncreaseDateCount();
                }
            })
            .AddTo(gameObject);
    }

    private DateTime GetInitDateTime(bool isNewGame)
    {
        if (isNewGame)
        {
            return initDateTimeOfNewGame;
        }
        else
        {
            return DateTime.Parse(SaveDataLoadingManager.Instance.GetCurrentSaveData().DateTime);
        }
    }

    private int GetInitDateCountFromNewGame(bool isNewGame)
    {
        if (isNewGame)
        {
            return 0;
        }
        else
        {
            // TimeSpan.Days drops any partial day, so a saved "2000-01-15 08:00" gives 14.
            return (DateTime.Parse(SaveDataLoadingManager.Instance.GetCurrentSaveData().DateTime) - initDateTimeOfNewGame).Days;
        }
    }

    public void SetDateTimeValue(DateTime value)
    {
        this.rpDateTime.Value = value;
    }

    public void IncreaseDateCount()
    {
        this.rpDateCountFromNewGame.Value++;
    }
}
