using System;
using System.Collections.Generic;
using System.Linq;
using Constants;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    /// <summary>
    /// Jobs 7, 8, 10, 11, 22, 23: the clock at high speed, the shop closed and opened with D and the
    /// button, customers buying and passing by, the sister's remarks, the map-event balloons.
    /// </summary>
    public static void PlayShop(GameScene game)
    {
        Console.WriteLine($"[Shop] {game.DateLabel.text}  capital {game.CapitalLabel.text}  {game.RentLabel.text}  sale: \"{game.SaleItemLabel.text}\"");
        game.GameManager.SetGameSpeedValue(CGameSpeed.HIGH);
        Host.RunSeconds(2.5f);
        Console.WriteLine($"[Clock] high speed, 2.5 s later: {game.DateLabel.text}");
        game.GameManager.SetGameSpeedValue(CGameSpeed.NORMAL);

        Console.WriteLine("[Shop] press D");
        Host.PressKey(KeyCode.D);
        Host.RunFrames(2);
        PrintShopSign(game);
        Console.WriteLine($"[Shop] click \"{game.ShopLabel.text}\"");
        game.ShopButton.GetComponent<Button>().onClick.Invoke();
        Host.RunFrames(2);
        PrintShopSign(game);

        // Two items on the sale list; customers on route A buy the first one.
        PutOnSale(game, 4, 1);
        Console.WriteLine($"[Customers] on sale: {string.Join(", ", game.ItemManager.RPSellItemList.Select(a => $"{a.ItemName} ({a.cAttribute}, {a.salePrice} G)"))}");
        for (int sold = 0; sold < 2; sold++)
        {
            int capital = game.CapitalManager.RPCapital.Value;
            string item = game.ItemManager.RPSellItemList[0].ItemName;
            Host.RunUntil(() => game.CapitalManager.RPCapital.Value != capital);
            Host.RunFrames(1);
            Console.WriteLine($"[Customers] {game.DateLabel.text} a customer bought {item}: capital {game.CapitalLabel.text}; sister: \"{SisterSays(game)}\" ({game.SisterAnimator.CurrentState})");
        }
        BalloonController bubble = null;
        Host.RunUntil(() => (bubble = UnityEngine.Object.FindObjectOfType<BalloonController>()) != null && bubble.GetComponentInParent<CustomerMovement>() != null);
        var passer = bubble.GetComponentInParent<CustomerMovement>();
        Console.WriteLine($"[Customers] {passer.name} on {passer.CCustomerRoute} says \"{bubble.GetComponentInChildren<TextMeshProUGUI>().text}\"");

        // The map events: wait for a balloon of each kind and click it.
        ClickMapEvent(game, "money", game.MoneyBalloons);
        ClickMapEvent(game, "item", game.ItemBalloons);
        ClickMapEvent(game, "trash", game.TrashBalloons);
        Console.WriteLine($"[Map] \"{game.CustomerRateUpLabel.GetComponentInChildren<TextMeshProUGUI>().text}\" shown (alpha {game.CustomerRateUpLabel.GetComponent<CanvasGroup>().alpha}), customer rate {Scenes.Get<float>(game.CustomerManager, "generatePercent")} %");
        Host.RunSeconds(5.5f);
        Console.WriteLine($"[Map] {game.DateLabel.text} customer rate back to {Scenes.Get<float>(game.CustomerManager, "generatePercent")} % (label alpha {game.CustomerRateUpLabel.GetComponent<CanvasGroup>().alpha})");

        // The next day's remark, if it is a sale day (the day of the month % 7 is 1 to 4).
        int day = game.DateTimeManager.RPDateCountFromNewGame.Value;
        Host.RunUntil(() => game.DateTimeManager.RPDateCountFromNewGame.Value != day, 70);
        Host.RunFrames(2);
        Console.WriteLine($"[Sister] {game.DateLabel.text}: \"{SisterSays(game)}\"; sale: \"{game.SaleItemLabel.text}\"; capital {game.CapitalLabel.text}  {game.RentLabel.text}");
    }

    /// <summary>
    /// Job 9: the money runs out. The clock is moved to 23:45 each day so the rent comes due at
    /// once; below 0 the result panel opens and the game-over lines play. The game stops here, so
    /// this runs last.
    /// </summary>
    public static void PlayGameOver(GameScene game)
    {
        while (game.CapitalManager.RPCapital.Value >= 0)
        {
            var now = game.DateTimeManager.RPDateTime.Value;
            game.DateTimeController.SetDateTimeValue(now.Date.AddHours(23.75));
            Host.RunUntil(() => game.DateTimeManager.RPDateTime.Value.Hour == 0);
            Host.RunFrames(2);
            Console.WriteLine($"[Rent] {game.DateLabel.text}  capital {game.CapitalLabel.text}  {game.RentLabel.text}");
        }
        Host.RunSeconds(1f);
        Console.WriteLine($"[Result] {game.ResultLabel.text}  {game.ResultCapitalLabel.text}  \"{game.GameOverComment.text}\"  back to title shown: {game.BackToTitleButton.gameObject.activeSelf}");
        while (game.SerifGroup.alpha > 0)
        {
            Console.WriteLine($"[Result] {game.SpeakerLabel.text}: {game.ContentLabel.text}");
            Host.PressKey(KeyCode.Space);
            Host.RunSeconds(0.5f);
        }
        Host.RunSeconds(2f);
        Console.WriteLine($"[Result] clock stopped at {game.DateLabel.text}");
    }

    private static void PrintShopSign(GameScene game)
    {
        Console.WriteLine($"[Shop] button \"{game.ShopLabel.text}\" ({game.ShopButtonImage.sprite.name}), signs {game.KanbanAnimator.CurrentState}/{game.CounterKanbanAnimator.CurrentState}, sound {Scenes.Se.Played.Last()}");
    }

    private static string SisterSays(GameScene game)
    {
        return string.Join(" / ", game.TalkCanvas.GetComponentsInChildren<BalloonController>().Select(a => a.GetComponentInChildren<TextMeshProUGUI>().text));
    }

    private static void ClickMapEvent(GameScene game, string kind, List<MapEventBalloonController> balloons)
    {
        Func<MapEventBalloonController, bool> open = a => a.GetComponentInChildren<Button>().GetComponent<CanvasGroup>().blocksRaycasts;
        Host.RunUntil(() => balloons.Any(open), 120);
        var balloon = balloons.First(open);
        int capital = game.CapitalManager.RPCapital.Value;
        int onSale = game.ItemManager.RPSellItemList.Count;
        Console.WriteLine($"[Map] {game.DateLabel.text} {kind} balloon open: {balloon.name}; click");
        balloon.GetComponentInChildren<Button>().onClick.Invoke();
        Host.RunSeconds(0.5f);
        string label = balloon.GetComponentsInChildren<TextMeshProUGUI>().Last().text;
        Console.WriteLine($"[Map] {(label == "" ? "" : $"\"{label}\"  ")}sound {Scenes.Se.Played.Last()}, capital {capital} -> {game.CapitalManager.RPCapital.Value}, on sale {onSale} -> {game.ItemManager.RPSellItemList.Count}");
    }
}
