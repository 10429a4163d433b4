/*
 * Plays the shop through the Game scene: clock ticks and speed, midnight rent, game over and game
 * clear, shop toggling, customer sales, map event balloons and the daily double-price attribute.
 * Time moves only through Host, by frames, seconds, key presses or RunUntil. Where a test checks
 * the clock to the frame, it first aligns to a tick with NextTick. TickFrom sets the clock to
 * 23:45 so that the next 15-minute tick crosses midnight and runs the day change.
 */
using System;
using System.Linq;
using Constants;
using KanKikuchi.AudioManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A day in the shop, through the Game scene as the start builds it.
/// </summary>
public class ShopTests
{
    // A normal tick every 0.625 s is 38 frames (the leftover is dropped), a fast one 19.
    private const int NormalTick = 38;
    /// <summary>
    /// High speed ticks twice as often, so a tick takes half the frames. Four ticks of 15 minutes
    /// make the hour the clock test expects.
    /// </summary>
    private const int FastTick = 19;

    private static DateTime Now(GameScene game) => game.DateTimeManager.RPDateTime.Value;

    private static void NextTick(GameScene game)
    {
        var now = Now(game);
        // Waits up to 5 for the clock to move, then two more frames so labels that follow the
        // clock have caught up.
        Assert.True(Host.RunUntil(() => Now(game) != now, 5));
        Host.RunFrames(2);
    }

    /// <summary>Sets the clock (as DateTimeController does) and waits for the next tick.</summary>
    private static void TickFrom(GameScene game, DateTime time)
    {
        game.DateTimeController.SetDateTimeValue(time);
        NextTick(game);
    }

    /// <summary>
    /// Reads the text of every balloon under the talk canvas, which is where the sister's balloons
    /// hang.
    /// </summary>
    private static string[] SisterSays(GameScene game) =>
        game.TalkCanvas.GetComponentsInChildren<BalloonController>().Select(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text).ToArray();

    private static bool Played(string se) => SEManager.Instance.Played.Contains(se);

    [Fact]
    public void ClockTicksFifteenMinutesFasterAtHighSpeedAndStopsWhileBlocked()
    {
        Play.Fresh();
        var game = Play.Shop();
        NextTick(game);
        var start = Now(game);
        // Counting from just after a tick, these frames cover four more ticks: 4 × 15 minutes is
        // one hour.
        Host.RunFrames(NormalTick * 4 - 1);
        Assert.Equal(start.AddHours(1), Now(game));
        // Outside Japanese, the label uses the en-US pattern with AM/PM.
        Assert.Equal(Now(game).ToString("dd/MM/yy hh:mm tt", new System.Globalization.CultureInfo("en-US")), game.DateLabel.text);

        game.GameManager.SetGameSpeedValue(CGameSpeed.HIGH);
        NextTick(game);
        start = Now(game);
        Host.RunFrames(FastTick * 4 - 1);
        Assert.Equal(start.AddHours(1), Now(game));

        game.GameManager.AddGameStates(CGameState.System);
        // While the System state is on, five seconds pass without a single tick.
        Host.RunSeconds(5);
        Assert.Equal(start.AddHours(1), Now(game));
        game.GameManager.RemoveGameStates(CGameState.System);

        LanguageSetting.Instance.SetRPCLanguage(CLanguage.JA);
        TickFrom(game, new DateTime(2000, 1, 1, 23, 45, 0));
        // 23:45 plus one tick is midnight of 2 January, shown in the Japanese pattern. It is also
        // the first day counted since the new game.
        Assert.Equal("00年01月02日 00:00", game.DateLabel.text);
        Assert.Equal(1, game.DateTimeManager.RPDateCountFromNewGame.Value);
    }

    [Fact]
    public void EachMidnightChargesTheRentAndTheLabelShowsTomorrows()
    {
        Play.Fresh();
        var game = Play.Shop();
        Assert.Equal("1,000 G", game.CapitalLabel.text);
        Assert.Equal("Rent 110 G/day", game.RentLabel.text);

        TickFrom(game, new DateTime(2000, 1, 1, 23, 45, 0));
        Assert.Equal("02/01/00 12:00 AM", game.DateLabel.text);
        // 1000 minus the first day's rent of 110 leaves 890, and tomorrow's rent rises by 10.
        Assert.Equal("890 G", game.CapitalLabel.text);
        Assert.Equal("Rent 120 G/day", game.RentLabel.text);
        Assert.True(Played("SE/deduct_capital"));

        // The rent of each week's days rises by a steeper slope: day 7 costs (10 * 2) * 7 + 100.
        for (int day = 2; day <= 6; day++)
        {
            TickFrom(game, new DateTime(2000, 1, day, 23, 45, 0));
        }
        // The midnights after days 2 to 6 charge 120, 130, 140, 150 and 160, so 890 − 700 = 190.
        // Day 7 then moves to the slope of 20.
        Assert.Equal("190 G", game.CapitalLabel.text);
        Assert.Equal("Rent 240 G/day", game.RentLabel.text);

        // The capital stops at its limit.
        game.CapitalManager.IncreaseCapital(20000000);
        Host.RunFrames(2);
        // Adding 20,000,000 to 190 stops at 9,999,999.
        Assert.Equal("9,999,999 G", game.CapitalLabel.text);
    }

    [Fact]
    public void RentBelowZeroEndsTheGameAndReachingTheClearAmountClearsIt()
    {
        Play.Fresh();
        var game = Play.Shop();
        game.CapitalManager.DecreaseCapital(900);
        // 1000 − 900 leaves 100, and the 110 rent at midnight takes it to −10.
        TickFrom(game, new DateTime(2000, 1, 1, 23, 45, 0));
        Host.RunSeconds(1);

        Assert.Equal("GAME OVER...", game.ResultLabel.text);
        Assert.Equal("-10 G", game.ResultCapitalLabel.text);
        Assert.Equal("02/01/00 12:00 AM", game.ResultDateLabel.text);
        Assert.Equal(1, game.ResultPanel.GetComponent<CanvasGroup>().alpha);
        Assert.True(game.GameOverComment.enabled && game.GameOverImage.enabled);
        Assert.False(game.GameClearComment.enabled);
        Assert.True(game.BackToTitleButton.gameObject.activeSelf);
        Assert.False(game.ResultContinueButton.gameObject.activeSelf);
        Assert.True(Played("SE/game_over"));
        Assert.Equal("We ran out of money...", game.ContentLabel.text);
        Assert.Equal(1, game.SerifGroup.alpha);
        var stopped = Now(game);
        Host.PressKey(KeyCode.Space);
        Host.RunFrames(2);
        Assert.Equal("Let's start over again.", game.ContentLabel.text);
        // After the game over, pressing Space moves the dialogue on but the clock stays where it
        // stopped.
        Assert.Equal(stopped, Now(game));

        Play.Fresh();
        game = Play.Shop();
        // 1000 + 99000 reaches 100,000, which clears the game at once without waiting for
        // midnight.
        game.CapitalManager.IncreaseCapital(99000);
        Host.RunSeconds(1);
        Assert.Equal("GAME CLEAR!!", game.ResultLabel.text);
        Assert.Equal("100,000 G", game.ResultCapitalLabel.text);
        Assert.True(game.GameClearComment.enabled && game.ResultContinueButton.gameObject.activeSelf);
        Assert.False(game.BackToTitleButton.gameObject.activeSelf);
        Assert.Equal("We saved up so much money!", game.ContentLabel.text);
        Assert.True(game.GameResultManager.RPHasGameCleard.Value);
    }

    [Fact]
    public void BackToTitleAfterAGameOverLetsANewGameStartFresh()
    {
        Play.Fresh();
        var game = Play.Shop();
        // Money falls to −1 with no midnight needed, so the game ends right away.
        game.CapitalManager.DecreaseCapital(1001);
        Host.RunSeconds(1);
        game.BackToTitleButton.onClick.Invoke();
        // Leaving clears the game's states, and the shop's flag follows them.
        Assert.False(game.GameManager.RPIsOpeningShop.Value);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == nameof(CScene.Title), 5));
        Host.RunFrames(5);

        Scenes.Title.NewGameButton.onClick.Invoke();
        game = Play.WaitForGame();
        Assert.Equal("1,000 G", game.CapitalLabel.text);
        Assert.Equal(0, game.ResultPanel.GetComponent<CanvasGroup>().alpha);
        // A new game starts with the shop open and the introduction running, and with no state
        // left over from the ended game.
        Assert.Equal(new[] { CGameState.OpeningShop, CGameState.Introducing }, game.GameManager.RPCGameStates);
    }

    [Fact]
    public void KeepGoingAfterAClearClosesTheResultAndTheClockRunsOn()
    {
        Play.Fresh();
        var game = Play.Shop();
        game.CapitalManager.IncreaseCapital(99000);
        Host.RunSeconds(1);
        // Space is pressed until the clear dialogue has faded, so the result can be closed.
        while (game.SerifGroup.alpha > 0)
        {
            Host.PressKey(KeyCode.Space);
            Host.RunSeconds(0.5f);
        }
        game.ResultContinueButton.onClick.Invoke();
        Host.RunSeconds(0.5f);
        Assert.Equal(0, game.ResultPanel.GetComponent<CanvasGroup>().alpha);
        NextTick(game);

        game.CapitalManager.IncreaseCapital(1000);
        Host.RunSeconds(1);
        // Passing the clear amount again does not clear the game a second time or reopen the
        // result.
        Assert.DoesNotContain(CGameState.GameClear, game.GameManager.RPCGameStates);
        Assert.Equal(0, game.ResultPanel.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void TheDKeyAndTheButtonToggleTheShopAndItsSigns()
    {
        Play.Fresh();
        var game = Play.Shop();
        var button = game.ShopButton.GetComponent<Button>();
        Assert.Equal("Open", game.ShopLabel.text);
        Assert.Equal(game.ShopOpenSprite, game.ShopButtonImage.sprite);

        Host.PressKey(KeyCode.D);
        Host.RunFrames(2);
        Assert.False(game.GameManager.RPIsOpeningShop.Value);
        Assert.Equal("Closed", game.ShopLabel.text);
        Assert.Equal(game.ShopClosedSprite, game.ShopButtonImage.sprite);
        Assert.Equal("Close", game.KanbanAnimator.CurrentState);
        Assert.Equal("Close", game.CounterKanbanAnimator.CurrentState);
        Assert.True(Played("SE/close_shop"));

        // A second click within 500 ms is dropped.
        button.onClick.Invoke();
        Host.RunSeconds(0.45f);
        button.onClick.Invoke();
        Host.RunFrames(2);
        Assert.Equal("Open", game.ShopLabel.text);
        Assert.Equal("Open", game.KanbanAnimator.CurrentState);
        Assert.Equal("Open", game.CounterKanbanAnimator.CurrentState);
        Assert.True(Played("SE/open_shop"));

        // While a blocking state is on, the D key does nothing; the button still works, and takes a
        // click just past 500 ms from the last one it took.
        game.GameManager.AddGameStates(CGameState.System);
        Host.PressKey(KeyCode.D);
        Host.RunFrames(2);
        Assert.True(game.GameManager.RPIsOpeningShop.Value);
        button.onClick.Invoke();
        Host.RunFrames(2);
        Assert.Equal("Closed", game.ShopLabel.text);
    }

    [Fact]
    public void CustomersOnRouteABuyTheFirstSaleItemAtTheDayPriceAndOthersPassTalking()
    {
        Play.Fresh(8);
        var game = Play.Shop();
        var items = LoadCSVUtils.LoadItemList();
        // Day 1 is a Monday (1 % 7): attribute None sells double, Grass does not.
        game.ItemManager.AddItem(CItemSlot.SELL, items.First(i => i.id == 1));
        game.ItemManager.AddItem(CItemSlot.SELL, items.First(i => i.id == 4));

        // A closed shop sells nothing.
        Host.PressKey(KeyCode.D);
        Host.RunSeconds(10);
        Assert.Equal(1000, game.CapitalManager.RPCapital.Value);
        Host.PressKey(KeyCode.D);

        Assert.True(Host.RunUntil(() => game.CapitalManager.RPCapital.Value != 1000, 60));
        // One frame more lets the sister's balloon show its text.
        Host.RunFrames(1);
        Assert.Equal(1100, game.CapitalManager.RPCapital.Value);
        Assert.Contains("Sold for 100 G!", SisterSays(game));
        Assert.Equal("GiveItem", game.SisterAnimator.CurrentState);
        // The first item in the sell list goes first, leaving the Grass item.
        Assert.Equal(4, game.ItemManager.RPSellItemList.Single().id);
        Assert.True(Played("SE/selled_item"));

        Assert.True(Host.RunUntil(() => game.CapitalManager.RPCapital.Value != 1100, 60));
        Host.RunFrames(1);
        Assert.Equal(1120, game.CapitalManager.RPCapital.Value);
        Assert.Contains("Sold for 20 G!", SisterSays(game));
        Assert.Empty(game.ItemManager.RPSellItemList);
        // With the list empty, a later customer finds nothing to buy. The count is taken first so
        // only a new sound passes the wait.
        int missing = SEManager.Instance.Played.Count(se => se == "SE/selled_item_missing");
        Assert.True(Host.RunUntil(() => SEManager.Instance.Played.Count(se => se == "SE/selled_item_missing") > missing, 60));

        // Balloons share one pool: the sister's hang under the talk canvas, a customer's under the customer.
        BalloonController bubble = null;
        // The balloon is kept by assignment inside the condition, and only one hanging under a
        // customer ends the wait.
        Assert.True(Host.RunUntil(() => (bubble = UnityEngine.Object.FindObjectOfType<BalloonController>()) != null && bubble.GetComponentInParent<CustomerMovement>() != null, 60));
        var customer = bubble.GetComponentInParent<CustomerMovement>();
        // Customers not on route A pass by, and their lines come from the speech bubble events
        // list.
        Assert.NotEqual(CCustomerRoute.ROUTE_A, customer.CCustomerRoute);
        Assert.Contains(bubble.GetComponentInChildren<TMPro.TextMeshProUGUI>().text, LoadCSVUtils.LoadCustomerSpeechBubbleEvents().Select(e => e.Content));
        // The bubble goes away after its 3 s.
        Host.RunSeconds(2.9f);
        // At 2.9 s the same balloon still hangs under the same customer; 0.2 s later it has been
        // put away.
        Assert.Same(customer, bubble.GetComponentInParent<CustomerMovement>());
        Host.RunSeconds(0.2f);
        Assert.False(bubble.gameObject.activeSelf);
    }

    [Fact]
    public void MapEventBalloonsOpenOnTheIntervalAndGiveMoneyCustomersOrAnItem()
    {
        Play.Fresh(3);
        var game = Play.Shop();
        // A balloon counts as open while its button blocks raycasts, meaning it can be clicked.
        Func<MapEventBalloonController, bool> open = b => b.GetComponentInChildren<Button>().GetComponent<CanvasGroup>().blocksRaycasts;
        var clicked = DateTime.MinValue;
        // Wait records the clock at the click, which the trash balloon's timing is measured from.
        MapEventBalloonController Wait(System.Collections.Generic.List<MapEventBalloonController> kind)
        {
            Assert.True(Host.RunUntil(() => kind.Any(open), 120));
            var balloon = kind.First(open);
            clicked = Now(game);
            balloon.GetComponentInChildren<Button>().onClick.Invoke();
            Host.RunSeconds(0.5f);
            return balloon;
        }
        string Label(MapEventBalloonController b) => b.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Last().text;
        float LabelY(MapEventBalloonController b) => b.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Last().transform.position.y;

        int before = game.CapitalManager.RPCapital.Value;
        var money = Wait(game.MoneyBalloons);
        float risen = LabelY(money);
        int gain = game.CapitalManager.RPCapital.Value - before;
        // The gain is 1, 2 or 3 % of the money before the click: 10, 20 or 30 of 1000.
        Assert.Contains(gain, new[] { before / 100, before * 2 / 100, before * 3 / 100 });
        Assert.Equal(gain + "G GET", Label(money));
        Assert.False(open(money));

        var item = Wait(game.ItemBalloons);
        // The picked-up item is added at the end of the sell list.
        var got = game.ItemManager.RPSellItemList.Last();
        Assert.Equal(got.ItemName + " GET", Label(item));
        Assert.True(Played("SE/pick_up_item"));

        Wait(game.TrashBalloons);
        // Reads the customer manager's private generatePercent field.
        Func<float> rate = () => Scenes.Get<float>(game.CustomerManager, "generatePercent");
        // The trash balloon doubles the customer rate from 20 to 40.
        Assert.Equal(40, rate());
        Assert.Equal(1, game.CustomerRateUpLabel.GetComponent<CanvasGroup>().alpha);
        // At 7 ticks, 105 minutes after the click, the rate is still doubled. It drops back to 20
        // on the tick after that.
        Host.RunUntil(() => Now(game) == clicked.AddMinutes(15 * 7));
        Host.RunFrames(2);
        Assert.Equal(40, rate());
        NextTick(game);
        Host.RunSeconds(0.5f);
        Assert.Equal(20, rate());
        Assert.Equal(0, game.CustomerRateUpLabel.GetComponent<CanvasGroup>().alpha);

        // Clicked again later, the same balloon's label rises from the same place.
        Assert.True(Host.RunUntil(() => open(money), 300));
        money.GetComponentInChildren<Button>().onClick.Invoke();
        Host.RunSeconds(0.5f);
        Assert.Equal(risen, LabelY(money));
    }

    [Fact]
    public void EachAttributeSellsDoubleOnItsDayAsTheSisterAndTheLabelSay()
    {
        Play.Fresh();
        var game = Play.NewGame();
        // Day 1 is the None day, and that balloon is gone ten seconds later.
        Assert.Equal(new[] { "Today None items sell for double!" }, SisterSays(game));
        Host.RunSeconds(10);
        Assert.Empty(SisterSays(game));

        Play.ReadIntro(game);
        game.HelpCloseButton.onClick.Invoke();
        // An item of each attribute, and the attribute each day of the month sells double (by day % 7).
        var items = new[] { 1, 4, 5, 6 }.Select(id => LoadCSVUtils.LoadItemList().Find(i => i.id == id)).ToList();
        // Indexed by day % 7, so day 7 (0) and days 5 and 6 have no sale attribute. The loop over
        // days 2 to 8 reaches every index once.
        string[] sale = { null, "None", "Grass", "Water", "Fire", null, null };
        for (int day = 2; day <= 8; day++)
        {
            // Ticks from 23:45 of the day before into midnight of this day.
            TickFrom(game, new DateTime(2000, 1, day - 1, 23, 45, 0));
            var attribute = sale[day % 7];
            Assert.Equal(attribute == null ? new string[0] : new[] { $"Today {attribute} items sell for double!" }, SisterSays(game));
            Assert.Equal(attribute == null ? "" : $"Sells Double: Attribute {attribute}", game.SaleItemLabel.text);
            foreach (var item in items)
            {
                int capital = game.CapitalManager.RPCapital.Value;
                game.ItemManager.AddItem(CItemSlot.SELL, item);
                game.ItemManager.BuyItem(item, 0);
                // Each sale raises capital by the item's sale price, doubled only when its
                // attribute is today's.
                Assert.Equal(capital + item.salePrice * (item.cAttribute.ToString() == attribute ? 2 : 1), game.CapitalManager.RPCapital.Value);
            }
            // Ten seconds let the day's announcement balloon go before the next day's check.
            Host.RunSeconds(10);
        }
    }
}
