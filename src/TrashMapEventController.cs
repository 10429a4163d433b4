/*
 * Runs a timed boost to customer generation. Clicking a trash balloon sets the trash flag in
 * MapEventManager. A subscription on that flag either raises the generate percent and shows a
 * label, or restores the base percent and hides it. A second subscription counts date-time changes
 * while the flag is on and clears the flag after the configured number, which ends the boost.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class TrashMapEventController : MonoBehaviour
{
    [SerializeField] private MapEventManager mapEventManager;
    [SerializeField] private CustomerManager customerManager;
    [SerializeField] private DateTimeManager dateTimeManager;
    [SerializeField] private List<MapEventBalloonController> trashList;
    [SerializeField] private PanelController customerGenerateUpLabel;

    private int interval;

    private void Start()
    {
        trashList.ForEach(a =>
        {
            a.SetButtonEvent(() =>
            {
                ClickEvent(a);
            });
        });

        mapEventManager.RPEnabledTrashMapEvent
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(enabled =>
            {
                // The flag's current value is also handled when subscribing, so one of these
                // branches runs during Start.
                if (enabled)
                {
                    // お客さん生成率上昇アチーブメント
                    var raisedGeneratePercent = LoadCSVUtils.LoadCommonConfig().GeneratePercent
                                                + LoadCSVUtils.LoadCommonConfig().CustomerVisitAdditionRate;
                
                    customerManager.SetCustomerGeneratePercent(raisedGeneratePercent);
                    customerGenerateUpLabel.OpenPanel(0.2f);
                }
                else
                {
                    customerManager.SetCustomerGeneratePercent(LoadCSVUtils.LoadCommonConfig().GeneratePercent);
                    customerGenerateUpLabel.ClosePanel(0.2f);
                }
            })
            .AddTo(gameObject);

        dateTimeManager.RPDateTime
            .ObserveEveryValueChanged(a => a.Value)
            .Skip(1)
            .Where(_ => mapEventManager.RPEnabledTrashMapEvent.Value)
            .Subscribe(value =>
            {
                this.interval++;
                if (this.interval >= LoadCSVUtils.LoadCommonConfig()
                    .CustomerVisitUpSustainedInterval)
                {
                    this.interval = 0;

                    // アチーブメントフラグを戻す。
                    mapEventManager.SetRPEnabledTrashMapEvent(false);
                }
            })
            .AddTo(gameObject);
    }

    public void ClickEvent(MapEventBalloonController mapEventBalloon)
    {
        SEController.PickUpTrash();
        mapEventBalloon.CloseBalloon(0);

        // Clicking while the boost is already on leaves the flag unchanged, so nothing is
        // re-emitted; resetting the counter below still extends the boost.
        mapEventManager.SetRPEnabledTrashMapEvent(true);

        // 起動事に時間を清掃に変更
        interval = 0;
    }

    public MapEventBalloonController GetBallonRandom()
    {
        return RandomUtils.GetRandom(trashList);
    }
}
