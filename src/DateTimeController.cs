/*
 * Advances the in-game clock by 15 minutes on a real-time countdown. Start copies the game speed
 * and start flag from GameManager into fields, and per-frame Update filters read those fields. At
 * normal speed a step fires every 0.625 s and at high speed every 0.3125 s. The new time is
 * written through DateTimeManager.
 */
using System;
using Cysharp.Threading.Tasks;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public class DateTimeController : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private DateTimeManager dateTimeManager;
    
    private Constants.CGameSpeed gameSpeed;

    private DateTime dateTime;
    
    private bool canStartTime = false;
    private float interval;

    private const float NormalInterval = 0.625f;
    private const float HighSpeedInterval = 0.3125f;

    private async void Start()
    {
        gameManager.RPCGameSpeed
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(value =>
            {
                this.gameSpeed = value;
            })
            .AddTo(this.gameObject);

        gameManager.RPCanStartTime
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(value =>
            {
                this.canStartTime = value;
            })
            .AddTo(this.gameObject);
        
        // The per-frame subscriptions begin only after a 500 ms wait, so the clock stays still for
        // that first half second.
        await UniTask.Delay(500);
        
        // At most one of the two filters passes in a frame, since gameSpeed holds a single value;
        // any other speed, or a false start flag, freezes the clock.
        this.UpdateAsObservable()
            .Where(_ => gameSpeed == Constants.CGameSpeed.NORMAL && canStartTime)
            .Subscribe(_ =>
            {
                UpdateDateTime(Constants.CGameSpeed.NORMAL);
            });
        
        this.UpdateAsObservable()
            .Where(_ => gameSpeed == Constants.CGameSpeed.HIGH && canStartTime)
            .Subscribe(_ =>
            {
                UpdateDateTime(Constants.CGameSpeed.HIGH);
            });
    }

    private void UpdateDateTime(Constants.CGameSpeed gameSpeed)
    {
        interval -= Time.deltaTime;
            
        // interval starts at 0, so the first passing frame fires a step at once; on reset, any
        // overshoot below zero is dropped, not carried over.
        if (interval < 0)
        {
            if (gameSpeed == Constants.CGameSpeed.NORMAL)
            {
                interval = NormalInterval;
            }
            else if (gameSpeed == Constants.CGameSpeed.HIGH)
            {
                interval = HighSpeedInterval;
            }
                
            SetDateTimeValue(dateTimeManager.RPDateTime.Value.AddMinutes(15d));
        }
    }

    public void SetDateTimeValue(DateTime value)
    {
        dateTimeManager.SetDateTimeValue(value);
    }
}
