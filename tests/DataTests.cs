using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Constants;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tables come through AssetBundleManager in the language LanguageSetting holds, and
/// TranslationController gives its words; the managers stand alone here, as the Title scene holds them.
/// </summary>
public class DataTests
{
    private static void Managers()
    {
        Host.Reset();
        Host.SetPersistentDataPath(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString()));
        new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
        new GameObject("LanguageSetting").AddComponent<LanguageSetting>();
        new GameObject("TranslationController").AddComponent<TranslationController>();
    }

    private static void Language(CLanguage language) => LanguageSetting.Instance.SetRPCLanguage(language);

    public static IEnumerable<object[]> TextLoaders() => new (string, Func<IEnumerable<string>>)[]
    {
        ("items", () => LoadCSVUtils.LoadItemList().Select(a => a.ItemName + a.Description)),
        ("dungeons", () => LoadCSVUtils.LoadDungeonList().Select(a => a.Name + a.Description)),
        ("monsters", () => LoadCSVUtils.LoadMonsterList().Select(a => a.monsterName)),
        ("intro", () => LoadCSVUtils.LoadIntroSerifs().Select(a => a.Content)),
        ("clear", () => Enumerable.Range(1, 6).SelectMany(id => LoadCSVUtils.LoadDungeonClearSerifs(id)).Select(a => a.Content)),
        ("game clear", () => LoadCSVUtils.LoadGameClearSerifs().Select(a => a.Content)),
        ("game over", () => LoadCSVUtils.LoadGameOverSerifs().Select(a => a.Content)),
        ("sister", () => LoadCSVUtils.LoadSisterEventTweets().Select(a => a.Content)),
        ("bubbles", () => LoadCSVUtils.LoadCustomerSpeechBubbleEvents().Select(a => a.Content)),
        ("names", () => LoadCSVUtils.LoadCharaNames().Select(a => a.Name)),
        ("customers", () => LoadCSVUtils.LoadCustomerTweets().Select(a => a.Content)),
    }.Select(a => new object[] { a.Item1, a.Item2 });

    [Theory]
    [MemberData(nameof(TextLoaders))]
    public void EachTextTableFollowsTheLanguage(string table, Func<IEnumerable<string>> load)
    {
        Managers();
        Language(CLanguage.JA);
        var ja = load().ToList();
        Language(CLanguage.EN);
        var en = load().ToList();
        Language(CLanguage.CHS);
        var chs = load().ToList();

        Assert.NotEmpty(ja);
        Assert.All(ja.Concat(en).Concat(chs), text => Assert.False(string.IsNullOrEmpty(text), table));
        Assert.Equal(ja.Count, en.Count);
        Assert.NotEqual(ja, en);
        Assert.NotEqual(en, chs);
        Assert.Contains(en, text => text.All(c => c < 0x3000));
    }

    [Fact]
    public void TablesWithoutTextAreRead()
    {
        Managers();
        var items = LoadCSVUtils.LoadItemList();
        var alchemies = LoadCSVUtils.LoadAlchemyList();
        var levels = LoadCSVUtils.LoadBaseStatusList();

        Assert.NotEmpty(alchemies);
        Assert.NotEmpty(LoadCSVUtils.LoadDungeonAppearanceList());
        Assert.True(LoadCSVUtils.LoadCommonConfig() != null);
        Assert.True(levels.Count > 1);
        Assert.All(items, item => Assert.NotNull(LoadSpriteUtils.GetItemSprite(item.fileName)));
    }

    [Fact]
    public void TranslationGivesWordsInEachLanguageAndFillsParameters()
    {
        Managers();
        var translation = TranslationController.Instance;
        var ja = translation.GetTranslationUICommonWord(CLanguage.JA, Translation.UICommonWordsKey.Attack);
        var en = translation.GetTranslationUICommonWord(CLanguage.EN, Translation.UICommonWordsKey.Attack);
        var chs = translation.GetTranslationUICommonWord(CLanguage.CHS, Translation.UICommonWordsKey.Attack);

        Assert.Equal("Attack", en);
        Assert.NotEqual(ja, en);
        Assert.NotEqual(chs, en);
        foreach (Translation.UICommonWordsKey key in Enum.GetValues(typeof(Translation.UICommonWordsKey)))
        {
            Assert.NotNull(translation.GetTranslationUICommonWord(CLanguage.EN, key));
        }
        Assert.Equal("300G for 2", translation.GetTranslationWordWithParamList("{0}G for {1}", new List<string> { "300", "2" }));
    }

    [Fact]
    public void LanguageIsSavedAndReadBack()
    {
        Managers();
        Language(CLanguage.CHS);
        UnityEngine.Object.Destroy(LanguageSetting.Instance.gameObject);
        new GameObject("LanguageSetting").AddComponent<LanguageSetting>();

        Assert.Equal(CLanguage.CHS, LanguageSetting.Instance.RPCLanguage.Value);
    }
}
