/*
 * Spawns customers from a pool at random. On each new in-game time value, a roll against the
 * configured percentage decides whether one appears. A weighted pick then chooses the customer
 * prefab, and a second weighted pick chooses its route. The route weights sit in a dictionary
 * whose key 0 entry, the route A weight, exists only while the shop is open, so customers who
 * enter the store appear only during opening hours. Routes B and C pass by with a speech balloon.
 */
using Lean.Pool;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

public class CustomerManager : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private DateTimeManager dateTimeManager;
    [SerializeField] private List<GameObject> customers;
    [SerializeField] private List<GameObject> routeAPhase01;
    [SerializeField] private List<GameObject> routeAPhase02;
    [SerializeField] private List<GameObject> routeB;
    [SerializeField] private List<GameObject> routeC;

    private Dictionary<int, float> customerRandomDict;
    private Dictionary<int, float> customerRouteRandomDict;
    private float generatePercent;

    void Start()
    {
        //客の出現確率を読み込む
        SetCustomerGeneratePercent(LoadCSVUtils.LoadCommonConfig().GeneratePercent);

        //各客の出現確率を設定する
        customerRandomDict = new Dictionary<int, float>();
        // Keys are used as indexes into customers, so these five entries need at least five
        // prefabs in that list.
        customerRandomDict.Add(0, LoadCSVUtils.LoadCommonConfig().Customer01Percent);
        customerRandomDict.Add(1, LoadCSVUtils.LoadCommonConfig().Customer02Percent);
        customerRandomDict.Add(2, LoadCSVUtils.LoadCommonConfig().Customer03Percent);
        customerRandomDict.Add(3, LoadCSVUtils.LoadCommonConfig().Customer04Percent);
        customerRandomDict.Add(4, LoadCSVUtils.LoadCommonConfig().Customer05Percent);

        //各ルートの出現確率を設定する
        customerRouteRandomDict = new Dictionary<int, float>();
        // Route keys are turned into CCustomerRoute by numeric value in GenerateCustomer; key 0 is
        // added and removed with the shop state below.
        customerRouteRandomDict.Add(1, LoadCSVUtils.LoadCommonConfig().RouteBPercent);
        customerRouteRandomDict.Add(2, LoadCSVUtils.LoadCommonConfig().RouteCPercent);

        //営業中状態を購読する
        gameManager.RPIsOpeningShop
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(isOpeningShop => {
                // Values arrive only on change, so true and false alternate and Add never meets an
                // existing key 0; a first value of false makes Remove a no-op.
                if (isOpeningShop)
                {
                    customerRouteRandomDict.Add(0, LoadCSVUtils.LoadCommonConfig().RouteAPercent);
                    return;
                }

                customerRouteRandomDict.Remove(0);
            })
            .AddTo(gameObject);

        //時間更新を購読する
        dateTimeManager.RPDateTime
            .ObserveEveryValueChanged(date => date.Value)
            .Subscribe(value => {
                //出現確率で生成する
                bool hasGenerate = RandomUtils.RandomWithPercent(generatePercent);

                if (hasGenerate)
                {
                    GenerateCustomer();
                }
            })
            .AddTo(gameObject);
    }

    private void GenerateCustomer()
    {
        //お客を確率で生成する
        int customerIndex = RandomUtils.RandomWithWeight(customerRandomDict);

        //指定したお客オブジェクトを生成する。
        GameObject customer = LeanPool.Spawn(customers[customerIndex], new Vector2(0, 0), Quaternion.identity, null);

        //お客移動処理に登録する。
        CustomerMovement customerMovement = customer.GetComponent<CustomerMovement>();

        //お客の動きルートを確率で生成する。
        Constants.CCustomerRoute cCustomerRoute = (Constants.CCustomerRoute)System.Enum.ToObject(
            typeof(Constants.CCustomerRoute),
            RandomUtils.RandomWithWeight(customerRouteRandomDict));

        // Route A gets two target phases and enters the store; routes B and C get one target list,
        // show a balloon and pass through.
        switch (cCustomerRoute)
        {
            case Constants.CCustomerRoute.ROUTE_A:
                customerMovement.SetTargetsPhase01(routeAPhase01);
                customerMovement.SetTargetsPhase02(routeAPhase02);
                customerMovement.SetCustomerRoutes(cCustomerRoute);
                customerMovement.EnterStore();
                break;
            case Constants.CCustomerRoute.ROUTE_B:
                //吹き出し表示
                customer.GetComponent<CharaTalkController>().GenerateBalloon();
                customerMovement.SetTargets(routeB);
                customerMovement.SetCustomerRoutes(cCustomerRoute);
                customerMovement.PassThroughStore(cCustomerRoute);
                break;
            case Constants.CCustomerRoute.ROUTE_C:
                //吹き出し表示
                customer.GetComponent<CharaTalkController>().GenerateBalloon();
                customerMovement.SetTargets(routeC);
                customerMovement.SetCustomerRoutes(cCustomerRoute);
                customerMovement.PassThroughStore(cCustomerRoute);
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Public so the spawn chance can change after Start; the value is read again on every time
    /// tick.
    /// </summary>
    public void SetCustomerGeneratePercent(float value)
    {
        generatePercent = value;
    }
}
