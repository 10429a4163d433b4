using System.Collections.Generic;
using Constants;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Key = Translation.UICommonWordsKey;

/// <summary>
/// The shop's day: the open/close button and the two signs, the sale-day label,
/// the customers with their routes, and the map-event balloons. The clock, capital, result panel
/// and the sister with her talk canvas are the core's (Scenes.Game.cs).
/// </summary>
public partial class GameScene
{
    // Shop open/close
    public OpenShopButton ShopButton;
    public Image ShopButtonImage;
    public TextMeshProUGUI ShopLabel;
    public Sprite ShopOpenSprite;
    public Sprite ShopClosedSprite;
    public Animator KanbanAnimator;
    public Animator CounterKanbanAnimator;

    // Customers
    public CustomerManager CustomerManager;
    public List<CustomerMovement> CustomerPrefabs = new List<CustomerMovement>();
    public List<GameObject> RouteAPhase01;
    public List<GameObject> RouteAPhase02;
    public List<GameObject> RouteB;
    public List<GameObject> RouteC;
    public TextMeshProUGUI SaleItemLabel;

    // Map events
    public MapEventManager MapEventManager;
    public MoneyMapEventController MoneyEvents;
    public TrashMapEventController TrashEvents;
    public ItemMapEventController ItemEvents;
    public List<MapEventBalloonController> MoneyBalloons = new List<MapEventBalloonController>();
    public List<MapEventBalloonController> TrashBalloons = new List<MapEventBalloonController>();
    public List<MapEventBalloonController> ItemBalloons = new List<MapEventBalloonController>();
    public PanelController CustomerRateUpLabel;
}

public static partial class Scenes
{
    static partial void BuildShop(GameScene s)
    {
        // The town map (signs, waypoints) is a root woken after the canvas; customers walk on it.
        var map = Root("Map");
        s.UiRoots.Add(map);

        BuildShopSign(s, map);
        BuildCustomers(s, map);
        BuildMapEvents(s);

        s.SaleItemLabel = Label(s.Canvas, "Text_SaleItem");
        var saleItemText = s.SaleItemLabel.gameObject.AddComponent<SaleItemText>();
        Set(saleItemText, "dateTimeManager", s.DateTimeManager);
        Set(saleItemText, "Text_SaleItem", s.SaleItemLabel);
    }

    /// <summary>
    /// The open/close button (it adds its own click listener) and the shop's two signs.
    /// </summary>
    private static void BuildShopSign(GameScene s, GameObject map)
    {
        var button = NewButton(s.Canvas, "Button_OpenShop");
        s.ShopButtonImage = button.GetComponent<Image>();
        s.ShopLabel = Label(button.gameObject, "Text_Label");
        s.ShopOpenSprite = NewSprite("button_open");
        s.ShopClosedSprite = NewSprite("button_close");
        s.ShopButton = button.gameObject.AddComponent<OpenShopButton>();
        Set(s.ShopButton, "gameManager", s.GameManager);
        Set(s.ShopButton, "Text_Label", s.ShopLabel);
        Set(s.ShopButton, "Image_Open", s.ShopOpenSprite);
        Set(s.ShopButton, "Image_Close", s.ShopClosedSprite);

        s.KanbanAnimator = Sign<KanbanController>(s, map, "Kanban");
        s.CounterKanbanAnimator = Sign<CounterKanbanController>(s, map, "CounterKanban");
    }

    /// <summary>
    /// A sign on the map with the controller (T) that turns it with the shop's state.
    /// </summary>
    private static Animator Sign<T>(GameScene s, GameObject map, string name) where T : Component
    {
        var sign = Child(map, name);
        sign.AddComponent<SpriteRenderer>();
        var animator = sign.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController { name = name };
        var controller = sign.AddComponent<T>();
        Set(controller, "gameManager", s.GameManager);
        Set(controller, "animator", animator);
        return animator;
    }

    /// <summary>
    /// Five customer prefabs and the waypoints of the three routes: A goes in at the door to the
    /// counter (phase 1) and back out (phase 2); B and C pass along the road.
    /// </summary>
    private static void BuildCustomers(GameScene s, GameObject map)
    {
        s.CustomerManager = Manager<CustomerManager>(s, CGameObjectTag.CustomerManager);
        for (int i = 1; i <= 5; i++)
        {
            var customer = Root("Customer0" + i);
            customer.AddComponent<SpriteRenderer>();
            customer.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "Customer0" + i };
            customer.AddComponent<CustomerMovement>();
            Set(customer.AddComponent<CharaTalkController>(), "Prefab_Balloon", s.BalloonPrefab);
            s.CustomerPrefabs.Add(Prefab<CustomerMovement>(customer));
        }

        s.RouteAPhase01 = Route(map, "RouteA_Phase01", new Vector2(-8, -3), new Vector2(-2, -1), new Vector2(0, 0));
        s.RouteAPhase02 = Route(map, "RouteA_Phase02", new Vector2(-1, -0.5f), new Vector2(-2, -1), new Vector2(8, -3));
        s.RouteB = Route(map, "RouteB", new Vector2(-8, -3), new Vector2(8, -3));
        s.RouteC = Route(map, "RouteC", new Vector2(8, -4), new Vector2(-8, -4));

        var manager = s.CustomerManager;
        Set(manager, "gameManager", s.GameManager);
        Set(manager, "dateTimeManager", s.DateTimeManager);
        Set(manager, "customers", s.CustomerPrefabs.ConvertAll(c => c.gameObject));
        Set(manager, "routeAPhase01", s.RouteAPhase01);
        Set(manager, "routeAPhase02", s.RouteAPhase02);
        Set(manager, "routeB", s.RouteB);
        Set(manager, "routeC", s.RouteC);
    }

    private static List<GameObject> Route(GameObject map, string name, params Vector2[] points)
    {
        var route = Child(map, name);
        var waypoints = new List<GameObject>();
        for (int i = 0; i < points.Length; i++)
        {
            var point = Child(route, "Point" + i);
            point.transform.position = points[i];
            waypoints.Add(point);
        }
        return waypoints;
    }

    /// <summary>
    /// The map-event balloons, two of each kind, under their controllers (money and item take their
    /// children; trash takes its list), and the "customer rate up" label trash shows.
    /// </summary>
    private static void BuildMapEvents(GameScene s)
    {
        s.MapEventManager = Manager<MapEventManager>(s);

        var events = Child(s.Canvas, "MapEvents");
        s.MoneyEvents = Child(events, "MoneyMapEvents").AddComponent<MoneyMapEventController>();
        s.TrashEvents = Child(events, "TrashMapEvents").AddComponent<TrashMapEventController>();
        s.ItemEvents = Child(events, "ItemMapEvents").AddComponent<ItemMapEventController>();
        for (int i = 1; i <= 2; i++)
        {
            s.MoneyBalloons.Add(MapBalloon(s.MoneyEvents.gameObject, "Balloon_Money" + i));
            s.TrashBalloons.Add(MapBalloon(s.TrashEvents.gameObject, "Balloon_Trash" + i));
            s.ItemBalloons.Add(MapBalloon(s.ItemEvents.gameObject, "Balloon_Item" + i));
        }

        s.CustomerRateUpLabel = Panel(s.Canvas, "Label_CustomerRateUp");
        Word(s.CustomerRateUpLabel.gameObject, "Text", Key.CustomerAppearanceRate);

        Set(s.MapEventManager, "dateTimeManager", s.DateTimeManager);
        Set(s.MapEventManager, "moneyMapEventController", s.MoneyEvents);
        Set(s.MapEventManager, "trashMapEventController", s.TrashEvents);
        Set(s.MapEventManager, "itemMapEventController", s.ItemEvents);
        Set(s.TrashEvents, "mapEventManager", s.MapEventManager);
        Set(s.TrashEvents, "customerManager", s.CustomerManager);
        Set(s.TrashEvents, "dateTimeManager", s.DateTimeManager);
        Set(s.TrashEvents, "trashList", s.TrashBalloons);
        Set(s.TrashEvents, "customerGenerateUpLabel", s.CustomerRateUpLabel);
        Set(s.ItemEvents, "itemManager", s.ItemManager);
    }

    /// <summary>
    /// One balloon: a button that fades in when the event opens and a label that shows the reward.
    /// </summary>
    private static MapEventBalloonController MapBalloon(GameObject parent, string name)
    {
        var balloon = Ui<MapEventBalloonController>(parent, name);
        var button = NewButton(balloon.gameObject, "Button");
        var label = Ui<CanvasGroup>(balloon.gameObject, "Label");
        Set(balloon, "CanvasGroup_Button", button.gameObject.AddComponent<CanvasGroup>());
        Set(balloon, "button", button);
        Set(balloon, "CanvasGroup_Label", label);
        Set(balloon, "Text_Label", Label(label.gameObject, "Text_Label"));
        return balloon;
    }
}
