/*
 * Gives a cash reward on balloon clicks. Each click adds 1 to 3 percent of the current capital and
 * shows the amount on the balloon for three seconds. The CapitalManager is found by tag in Awake.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class MoneyMapEventController : MonoBehaviour
{
    private List<MapEventBalloonController> moneyList;
    private CapitalManager capitalManager;

    void Awake()
    {
        capitalManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.CapitalManager.ToString())
            .GetComponent<CapitalManager>();
    }

    private void Start()
    {
        moneyList = transform.EnumChildren().Select(a => a.GetComponent<MapEventBalloonController>()).ToList();

        moneyList.ForEach(a =>
        {
            a.SetButtonEvent(() =>
            {
                ClickEventAsync(a);
            });
        });
    }

    public async void ClickEventAsync(MapEventBalloonController mapEventBalloon)
    {
        SEController.ObtainMoney();
        mapEventBalloon.CloseBalloon(0);
        // Range(1, 4) on ints excludes 4, so the roll is 1, 2 or 3; the long cast applies before
        // the multiply, and the division truncates, e.g. capital 1250 with roll 3 gives 3750 / 100
        // = 37.
        var moneyAdd = (long) capitalManager.RPCapital.Value 
                       * Random.Range(1, 4) 
                       / 100L;
        
        capitalManager.IncreaseCapital(moneyAdd);
        
        await mapEventBalloon.TimeoutLabel(3000, $"{moneyAdd}G GET");
    }

    public MapEventBalloonController GetBallonRandom()
    {
        return RandomUtils.GetRandom(moneyList);
    }
}
