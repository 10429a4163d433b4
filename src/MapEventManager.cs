/*
 * Opens a randomly chosen map event balloon every configured number of clock ticks, closing the
 * previously opened one first. Start builds a weight table of event types from the common config.
 * Each clock change advances a counter; when it reaches MapEventInterval, the counter resets, a
 * type is drawn by weight, and the matching controller supplies a balloon. The last opened balloon
 * is kept so the next round can close it. A trash-event flag is also exposed and is set from
 * outside.
 */
using UnityEngine;
using System.Linq;
using Constants;
using Lean.Pool;
using System.Collections.Generic;
using TMPro;
using UniRx;
using Cysharp.Threading.Tasks;
using System;

public class MapEventManager : MonoBehaviour
{
    [SerializeField] private DateTimeManager dateTimeManager;
    [SerializeField] private MoneyMapEventController moneyMapEventController;
    [SerializeField] private TrashMapEventController trashMapEventController;
    [SerializeField] private ItemMapEventController itemMapEventController;

    private ReactiveProperty<bool> rpEnabledTrashMapEvent = new ReactiveProperty<bool>(false);
    public IReadOnlyReactiveProperty<bool> RPEnabledTrashMapEvent { get { return rpEnabledTrashMapEvent; }}
    private int interval = 0;
    /// <summary>
    /// Keys are CMapEvent values cast to int, so the weighted draw's result can be turned back into
    /// the enum.
    /// </summary>
    private Dictionary<int, float> mapEventRandomDict;
    private MapEventBalloonController prevMapEventBalloon;

    private void Start()
    {
        // 種類の分だけ建てるマップイベントのランダム値を設定する
        mapEventRandomDict = new Dictionary<int, float>();
        mapEventRandomDict.Add((int)CMapEvent.Money, LoadCSVUtils.LoadCommonConfig().MoneyMapEventPercent);
        mapEventRandomDict.Add((int)CMapEvent.Trash, LoadCSVUtils.LoadCommonConfig().TrashMapEventPercent);
        mapEventRandomDict.Add((int)CMapEvent.Item, LoadCSVUtils.LoadCommonConfig().ItemMapEventPercent);

        dateTimeManager.RPDateTime
            .ObserveEveryValueChanged(a => a.Value)
            .Skip(1)
            .Subscribe(
                value =>
                {
                    // Skip(1) ignores the initial clock value. With MapEventInterval 3, events
                    // fire on the 3rd, 6th and later multiples of 3 ticks; the config is reloaded
                    // on every tick.
                    interval += 1;
                    
                    if (interval >= LoadCSVUtils.LoadCommonConfig().MapEventInterval)
                    {
                        interval = 0;
                        
                        // 今から建てるマップイベント
                        var mapEventType = GetMapEventRandom();

                        // 前のマップイベントを閉じる
                        if(prevMapEventBalloon != null)
                        {
                            // The old balloon is closed even when no new one opens below; in that
                            // case prevMapEventBalloon still points to the closed one.
                            prevMapEventBalloon.CloseBalloon(0.2f);
                        }
                        
                        // 今から建てるマップイベント
                        var mapEventBalloon = GetMapEventBalloonRandom(mapEventType);

                        // 全てのマップイベントが建てられてる場合はnullになる
                        if(mapEventBalloon == null)
                        {
                            return;
                        }

                        // マップイベント開始
                        mapEventBalloon.OpenBalloon(0.2f);

                        prevMapEventBalloon = mapEventBalloon;
                    }
                }
            ).AddTo(this.gameObject);
    }

    private CMapEvent GetMapEventRandom()
    {
        // RandomWithWeight picks one of the dictionary's int keys, which is converted back to
        // CMapEvent.
        return (CMapEvent)System.Enum.ToObject(typeof(CMapEvent), RandomUtils.RandomWithWeight(mapEventRandomDict));
    }

    private MapEventBalloonController GetMapEventBalloonRandom(CMapEvent cMapEvent)
    {
        switch (cMapEvent)
        {
            case CMapEvent.Money :
                return moneyMapEventController.GetBallonRandom();
            case CMapEvent.Trash :
                return trashMapEventController.GetBallonRandom();
            case CMapEvent.Item :
                return itemMapEventController.GetBallonRandom();
            // Any other type yields null, which the caller handles the same way as having no free
            // balloon.
            default :
                return null;
        }
    }

    public void SetRPEnabledTrashMapEvent(bool value)
    {
        rpEnabledTrashMapEvent.Value = value;
    }
}
