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
    /// A customer buys the first item on sale and one passes by, the money and trash
    /// balloons of the map, the sister's remark on the next sale day.
    /// </summary>
    public static void PlayShop(GameScene game)
    {
        Console.WriteLine($"[Customers] on sale: {string.Join(", ", game.ItemManager.RPSellItemList.Select(a => $"{a.ItemName} ({a.cAttribute}, {a.salePrice} G)"))}");
        int onSale = game.ItemManager.RPSellItemList.Count;
        string item = game.ItemManager.RPSellItemList[0].ItemName;
        Host.RunUntil(() => game.ItemManager.RPSellItemList.Count < onSale);
        Host.RunFrames(1);
        Console.WriteLine($"[Customers] {game.DateLabel.text} a customer bought {item}: capital {game.CapitalLabel.text}; sister: \"{SisterSays(game)}\" ({game.SisterAnimator.CurrentState})");
        BalloonController bubble = null;
        Host.RunUntil(() => (bubble = UnityEngine.Object.FindObjectOfType<BalloonController>()) != null && bubble.GetComponentInParent<CustomerMovement>() != null);
        var passer = bubble.GetComponentInParent<CustomerMovement>();
        Console.WriteLine($"[Customers] {passer.name} on {passer.CCustomerRoute} says \"{bubble.GetComponentInChildren<TextMeshProUGUI>().text}\"");

        // The other map events: wait for a balloon of each kind and click it.
        ClickMapEvent(game, "money", game.MoneyBalloons);
        ClickMapEvent(game, "trash", game.TrashBalloons);
        Console.WriteLine($"[Map] \"{game.CustomerRateUpLabel.GetComponentInChildren<TextMeshProUGUI>().text}\" shown (alpha {game.CustomerRateUpLabel.GetComponent<CanvasGroup>().alpha}), customer rate {Scenes.Get<float>(game.CustomerManager, "generatePercent")} %");
        Host.RunSeconds(5.5f);
        Console.WriteLine($"[Map] {game.DateLabel.text} customer rate back to {Scenes.Get<float>(game.CustomerManager, "generatePercent")} % (label alpha {game.CustomerRateUpLabel.GetComponent<CanvasGroup>().alpha})");

        // The next day's remark, if it is a sale day (the day of the month % 7 is 1 to 4), and its rent.
        int day = game.DateTimeManager.RPDateCountFromNewGame.Value;
        string capital = game.CapitalLabel.text;
        Host.RunUntil(() => game.DateTimeManager.RPDateCountFromNewGame.Value != day, 70);
        Host.RunFrames(2);
        Console.WriteLine($"[Sister] {game.DateLabel.text}: \"{SisterSays(game)}\"; sale: \"{game.SaleItemLabel.text}\"; capital {game.CapitalLabel.text} (was {capital})  {game.RentLabel.text}");
    }

    /// <summary>
    /// The days pass until the rent takes the money below 0; the result panel opens
    /// and the game-over lines play. The game stops here, so this runs last.
    /// </summary>
    public static void PlayGameOver(GameScene game)
    {
        // No player action reaches the game speed (nothing in the game calls SetGameSpeedValue), so
        // the host sets it: a day passes in 30 s instead of 60.
        game.GameManager.SetGameSpeedValue(CGameSpeed.HIGH);
        float start = Time.time;
        int day = game.DateTimeManager.RPDateCountFromNewGame.Value;
        Host.RunUntil(() => game.CapitalManager.RPCapital.Value < 0, 600);
        Host.RunFrames(2);
        Console.WriteLine($"[Rent] high speed, {game.DateTimeManager.RPDateCountFromNewGame.Value - day} days in {Time.time - start:0} s: {game.DateLabel.text}  capital {game.CapitalLabel.text}  {game.RentLabel.text}");
        Host.RunSeconds(1f);
        Console.WriteLine($"[Result] {game.ResultLabel.text}  {game.ResultCapitalLabel.text}  {game.ResultDateLabel.text}  \"{game.GameOverComment.text}\"  back to title shown: {game.BackToTitleButton.gameObject.activeSelf}");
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
        string date = game.DateLabel.text;
        balloon.GetComponentInChildren<Button>().onClick.Invoke();
        Host.RunSeconds(0.5f);
        string label = balloon.GetComponentsInChildren<TextMeshProUGUI>().Last().text;
        Console.WriteLine($"[Map] {date} click the {kind} balloon: {(label == "" ? "" : $"\"{label}\"  ")}sound {Scenes.Se.Played.Last()}, capital {capital} -> {game.CapitalManager.RPCapital.Value}, on sale {onSale} -> {game.ItemManager.RPSellItemList.Count}");
    }
}
