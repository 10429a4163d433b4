/*
 * Checks that each text table loads in every language and that the chosen language is kept.
 * Managers gives every test a reset engine, its own temporary save folder and a fresh pair of
 * AssetBundleManager and LanguageSetting objects. A test switches language through LanguageSetting
 * and then calls the LoadCSVUtils loaders again, so each load reflects the language set just
 * before it. The assembly attribute turns off parallel test runs because Host and the engine state
 * it drives are static and shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Constants;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tables come through AssetBundleManager in the language LanguageSetting holds; the managers
/// stand alone here, as the Title scene holds them.
/// </summary>
public class DataTests
{
    private static void Managers()
    {
        Host.Reset();
        // A new GUID folder on every call keeps a language saved by one test from being read back
        // in the next.
        Host.SetPersistentDataPath(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString()));
        new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
        new GameObject("LanguageSetting").AddComponent<LanguageSetting>();
    }

    private static void Language(CLanguage language) => LanguageSetting.Instance.SetRPCLanguage(language);

    /// <summary>
    /// Each row pairs a table name with a loader that flattens the table's rows into strings. For
    /// example, "items" joins name and description, and "clear" gathers the clear lines of dungeon
    /// ids 1 through 6.
    /// </summary>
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
        // The table name is the assertion message, so a failure reports which table has an empty
        // or null string.
        Assert.All(ja.Concat(en).Concat(chs), text => Assert.False(string.IsNullOrEmpty(text), table));
        Assert.Equal(ja.Count, en.Count);
        // Only Japanese against English and English against Chinese are compared, and only the
        // lists as a whole must differ.
        Assert.NotEqual(ja, en);
        Assert.NotEqual(en, chs);
        // At least one English string must have every character below U+3000, which rules out kana
        // and CJK ideographs.
        Assert.Contains(en, text => text.All(c => c < 0x3000));
    }

    [Fact]
    public void LanguageIsSavedAndReadBack()
    {
        Managers();
        Language(CLanguage.CHS);
        // Destroying the object and creating a new LanguageSetting means CHS can only come back if
        // the choice outlived the first instance.
        UnityEngine.Object.Destroy(LanguageSetting.Instance.gameObject);
        new GameObject("LanguageSetting").AddComponent<LanguageSetting>();

        Assert.Equal(CLanguage.CHS, LanguageSetting.Instance.RPCLanguage.Value);
    }
}
