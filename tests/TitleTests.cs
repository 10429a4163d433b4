/*
 * Drives the title scene through a test host and checks saved settings, language, the quit prompt,
 * the costume add-on and the start of a new game. Each test calls Play.Fresh first so settings and
 * slots from earlier tests don't carry over. Settings a test needs are written before Play.Title,
 * so the scene reads them when it loads. Host.RunFrames and Host.RunSeconds advance time so
 * handlers and fades finish before the asserts.
 */
using Constants;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The Title scene and the start of a game.</summary>
public class TitleTests
{
    [Fact]
    public void TitlePlaysItsMusicAtTheSavedVolumesAndWindow()
    {
        Play.Fresh();
        // Values are saved before the scene loads, so the asserts check what the title applies at
        // start rather than what a change handler does.
        SettingSaveUtils.SetBGMVolume(0.3f);
        SettingSaveUtils.SetSEVolume(0.7f);
        SettingSaveUtils.SetWindowSize(CWindowSize.Size_1920_1080);
        SettingSaveUtils.SetWindowMode(CWindowMode.FULL);
        var title = Play.Title();

        Assert.Equal(KanKikuchi.AudioManager.BGMPath.NATSUYASUMINOTANKEN, Scenes.Bgm.CurrentPath);
        Assert.Equal(0.3f, Scenes.Bgm.BaseVolume);
        Assert.Equal(0.7f, Scenes.Se.BaseVolume);
        Assert.Equal(1920, Screen.width);
        Assert.True(Screen.fullScreen);
        Assert.Contains(Application.version, title.VersionLabel.text);
        // A fresh profile holds no saved run, so Continue is expected to be disabled.
        Assert.False(title.ContinueButton.interactable);
    }

    [Fact]
    public void LanguageChangeRelabelsSwapsFontsAndIsSaved()
    {
        Play.Fresh();
        var title = Play.Title();
        title.LanguageDropdown.value = (int)CLanguage.JA;
        // Two frames give the dropdown's change handler time to relabel the title and swap fonts.
        Host.RunFrames(2);

        Assert.Equal("ふたりの道具屋", title.TitleLabel.text);
        Assert.StartsWith("JA", title.TitleLabel.font.name);
        Assert.Equal(CLanguage.JA, SettingSaveUtils.GetLanguage());
        // Only non-emptiness is checked here, since the description text differs per language.
        Assert.False(string.IsNullOrEmpty(title.QuitDescription.text));

        title.LanguageDropdown.value = (int)CLanguage.CHS;
        Host.RunFrames(2);
        Assert.Equal("姐妹道具店", title.TitleLabel.text);
        Assert.Equal("CHS Bold", title.TitleLabel.font.name);
    }

    [Fact]
    public void VolumeSlidersSaveApplyAndShowTheValue()
    {
        Play.Fresh();
        SettingSaveUtils.SetBGMVolume(0);
        var title = Play.Title();
        // BGM was saved as 0, so it shows 0/100. SE was not set after Fresh, so 50/100 is its
        // expected default.
        Assert.Equal("0/100", title.BgmValueLabel.text);
        Assert.Equal("50/100", title.SeValueLabel.text);

        title.BgmSlider.value = 0.456f;
        title.SeSlider.value = 0.2f;
        Host.RunFrames(2);

        // 0.456 shows as 45.6 rounded to 46, while the saved and applied volume keeps the full
        // 0.456.
        Assert.Equal("46/100", title.BgmValueLabel.text);
        Assert.Equal("20/100", title.SeValueLabel.text);
        Assert.Equal(0.456f, SettingSaveUtils.GetBGMVolume());
        Assert.Equal(0.456f, Scenes.Bgm.BaseVolume);
        Assert.Equal(0.2f, Scenes.Se.BaseVolume);
    }

    [Fact]
    public void QuitInThePromptAsksToQuitAndCancelClosesItWithout()
    {
        Play.Fresh();
        var title = Play.Title();
        title.QuitButton.onClick.Invoke();
        // Half a second lets the panel fade reach full alpha before it is read.
        Host.RunSeconds(0.5f);
        Assert.Equal(1f, title.QuitPanel.GetComponent<CanvasGroup>().alpha);
        title.QuitCancelButton.onClick.Invoke();
        Host.RunSeconds(0.5f);
        Assert.Equal(0f, title.QuitPanel.GetComponent<CanvasGroup>().alpha);
        // Cancel must close the prompt without asking to quit. QuitAsked is expected to turn true
        // only after Confirm.
        Assert.False(Host.QuitAsked);

        title.QuitButton.onClick.Invoke();
        Host.RunSeconds(0.5f);
        title.QuitConfirmButton.onClick.Invoke();
        Assert.True(Host.QuitAsked);
    }

    [Fact]
    public void NewGameReachesTheGameSceneAsANewGame()
    {
        Play.Fresh();
        // After a Continue of a slot that holds an unfinished run, New Game starts afresh.
        var game = Play.Shop();
        game.CapitalManager.IncreaseCapital(234);
        SaveTests.SaveTo(game, 2);
        SaveTests.Continue(2);
        // Dungeon data goes into slot 2 after the Continue, so a New Game that kept any of that
        // slot would fail the checks below.
        PlayingSaveUtils.SetDungeonSaveData(new Dungeons.SaveData { DungeonId = 2 }, 2);
        game = Play.NewGame();

        Assert.Equal(nameof(CScene.Game), SceneManager.GetActiveScene().name);
        Assert.True(SaveDataLoadingManager.Instance.isNewGame);
        Assert.Contains(CGameState.Introducing, game.GameManager.RPCGameStates);
        // 1000 is expected, not a total that includes the 234 saved earlier, which shows the
        // continued slot was not used.
        Assert.Equal(1000, game.CapitalManager.RPCapital.Value);
        var hero = Scenes.Get<MainCharaMovement>(game.MainCharaMovementManager, "mainCharaMovement");
        Assert.Equal(game.HeroRoute[0].transform.position, hero.transform.position);
    }

    [Fact]
    public void CostumePanelShowsOnlyWhenOwnedAndTheChoiceReachesTheSister()
    {
        Play.Fresh();
        Assert.Equal(0f, Play.Title().DlcPanel.alpha);

        // This add-on is marked owned only inside the try and cleared in finally, so later tests
        // see it unowned.
        var addOn = new AppId_t(2222230);
        SteamApps.SetDlcOwnedForTests(addOn, true);
        try
        {
            // Fresh runs again so the title is rebuilt with the add-on owned.
            Play.Fresh();
            var title = Play.Title();
            Assert.Equal(1f, title.DlcPanel.alpha);
            title.DlcCostumeButton.onClick.Invoke();
            var game = Play.NewGame();

            // The costume chosen on the title must reach the Game scene as the sister's controller
            // and sprite.
            Assert.Same(game.SisterDlcController, game.SisterAnimator.runtimeAnimatorController);
            Assert.Same(game.SisterDlcSprite, game.SisterImage.sprite);
        }
        finally
        {
            SteamApps.SetDlcOwnedForTests(addOn, false);
        }
    }

    [Fact]
    public void TimeWaitsForTheLastIntroLineAndTheHelp()
    {
        Play.Fresh();
        var game = Play.NewGame();
        string start = game.DateLabel.text;
        Host.RunSeconds(5);
        // The date must not advance while the intro is playing.
        Assert.Equal(start, game.DateLabel.text);
        string first = game.ContentLabel.text;
        // A click and then the Return key are each expected to move the intro to a new line.
        Host.Click();
        Host.RunSeconds(1);
        Assert.NotEqual(first, game.ContentLabel.text);
        string second = game.ContentLabel.text;
        Host.PressKey(KeyCode.Return);
        Host.RunSeconds(1);
        Assert.NotEqual(second, game.ContentLabel.text);

        Play.ReadIntro(game);
        Assert.Contains(CGameState.Help, game.GameManager.RPCGameStates);
        Host.RunSeconds(5);
        // While Help is open the date still holds. It should only advance after Help is closed.
        Assert.Equal(start, game.DateLabel.text);

        game.HelpCloseButton.onClick.Invoke();
        Host.RunSeconds(5);
        Assert.NotEqual(start, game.DateLabel.text);
    }
}
