using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;

/// <summary>
/// Static loaders that turn each CSV table into model objects, picking the text columns that match
/// the current language.
/// </summary>
public class LoadCSVUtils
{

    /// <summary>
    /// Returns every data row of the named table as string fields; the first line is treated as a
    /// header and always dropped.
    /// </summary>
    public static List<string[]> LoadCSV(string key)
    {
        List<string[]> resultStrList = new List<string[]>();
        StringReader reader;

        // In debug mode the table is read from StreamingAssets as key + ".csv"; otherwise it comes
        // from the asset bundle registered under the same key, as a TextAsset also named key.
        if (DebugConfig.Instantiate().debugMode)
        {
            reader = new StringReader(File.ReadAllText(UnityEngine.Application.streamingAssetsPath + "/" + key + ".csv"));
        }
        else
        {
            var kebabKey = StringUtils.GetKebabLowerCase(key);
            reader = new StringReader(AssetBundleManager.Instance.GetAssetBundle(key).LoadAsset<UnityEngine.TextAsset>(key).text);
        }


        var isFirst = true;
        // Peek returns -1 only at end of input, so every line is read, including empty ones, which
        // become a single empty field.
        while (reader.Peek() != -1)
        {
            string lineStr = reader.ReadLine();

            if (isFirst)
            {
                isFirst = false;
            }
            else
            {
                // A literal backslash-n in a cell becomes a real line break, so multi-line text
                // can be stored on one CSV line.
                lineStr = lineStr.Replace("\\n", "\n");
                // Splits only on commas followed by an even number of quotes, i.e. commas outside
                // a quoted cell. Example: a,"b,c",d gives a / "b,c" / d.
                string[] values = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)").Split(lineStr);
                for (int i = 0; i < values.Length; i++)
                {
                    // Only the surrounding quotes are trimmed; doubled quotes inside a cell are
                    // left as they are.
                    values[i] = values[i].Trim('"');
                }
                resultStrList.Add(values);
            }
        }

        return resultStrList;
    }

    /// <summary>
    /// アイテムデータベースのロード
    /// </summary>
    /// <returns>アイテムデータ</returns>
    public static List<Item> LoadItemList()
    {
        List<Item> itemList = new List<Item>();
        List<string[]> userStrList = LoadCSV("ItemList");
        // Defaults are the Japanese columns, so a language not listed in the switch falls back to
        // Japanese text.
        var itemNameIndex = 3;
        var descriptionIndex = 15;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                itemNameIndex = 3;
                descriptionIndex = 15;
                break;
            case Constants.CLanguage.EN:
                itemNameIndex = 4;
                descriptionIndex = 16;
                break;
            case Constants.CLanguage.CHS:
                itemNameIndex = 5;
                descriptionIndex = 17;
                break;
        }
        userStrList.ForEach(e =>
        {
            // An empty numeric cell reads as 0; any other non-integer text makes int.Parse throw
            // and stops the whole load.
            int id = e[0] == "" ? 0 : int.Parse(e[0]);
            var rarity = EnumUtils.StrToRarity(e[1]);
            var fileName = e[2];
            // Columns 3 to 5 hold the name and 15 to 17 the description, in Japanese, English and
            // Chinese order; adding a language shifts every later index.
            var itemName = e[itemNameIndex];
            int salePrice = e[6] == "" ? 0 : int.Parse(e[6]);
            int hp = e[7] == "" ? 0 : int.Parse(e[7]);
            int attack = e[8] == "" ? 0 : int.Parse(e[8]);
            int defense = e[9] == "" ? 0 : int.Parse(e[9]);
            int speed = e[10] == "" ? 0 : int.Parse(e[10]);
            var attribute = EnumUtils.StrToAttribute(e[11]);
            var equipmentLocation = EnumUtils.StrToEquipmentLocation(e[12]);
            int availableCount = e[13] == "" ? 0 : int.Parse(e[13]);
            var typeName = EnumUtils.StrToTypeName(e[14]);
            var description = e[descriptionIndex];

            Item tmp = new Item(id, rarity, fileName, itemName, salePrice, hp, attack, defense, speed, attribute, equipmentLocation, availableCount, description, typeName);
            itemList.Add(tmp);
        });
        return itemList;
    }

    public static List<Alchemy> LoadAlchemyList()
    {
        List<Alchemy> alchemyList = new List<Alchemy>();
        List<string[]> userStrList = LoadCSV("AlchemyList");
        userStrList.ForEach(e =>
        {
            int id = e[0] == "" ? 0 : int.Parse(e[0]);
            int aItemId = e[1] == "" ? 0 : int.Parse(e[1]);
            int bItemId = e[2] == "" ? 0 : int.Parse(e[2]);
            int alchemizedItemId = e[3] == "" ? 0 : int.Parse(e[3]);

            Alchemy tmp = new Alchemy(id, aItemId, bItemId, alchemizedItemId);
            alchemyList.Add(tmp);
        });
        return alchemyList;
    }

    /// <summary>
    /// ダンジョンデータのロード
    /// </summary>
    /// <returns></returns>
    public static List<Dungeon> LoadDungeonList()
    {
        List<Dungeon> dungeonList = new List<Dungeon>();
        List<string[]> userStrList = LoadCSV("DungeonList");
        var nameIndex = 2;
        var descriptionIndex = 6;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                nameIndex = 2;
                descriptionIndex = 6;
                break;
            case Constants.CLanguage.EN:
                nameIndex = 3;
                descriptionIndex = 7;
                break;
            case Constants.CLanguage.CHS:
                nameIndex = 4;
                descriptionIndex = 8;
                break;
        }
        userStrList.ForEach(e =>
        {
            int id = e[0] == "" ? 0 : int.Parse(e[0]);
            string fileName = e[1];
            string name = e[nameIndex];
            int roundCount = e[5] == "" ? 0 : int.Parse(e[5]);
            string description = e[descriptionIndex];
            // The release condition is stored as its integer value and cast to the enum, so the
            // CSV numbers must match the enum's declaration order.
            Dungeons.CReleaseCondition releaseCondition = (Dungeons.CReleaseCondition)(e[9] == "" ? 0 : int.Parse(e[9]));
            int requiredGold = e[10] == "" ? 0 : int.Parse(e[10]);
            Dungeon tmp = new Dungeon(id, fileName, name, roundCount, description, releaseCondition, requiredGold);
            dungeonList.Add(tmp);
        });
        return dungeonList;
    }

    /// <summary>
    /// ダンジョンのモンスター出現パターンデータのロード
    /// </summary>
    /// <returns></returns>
    public static List<DungeonAppearance> LoadDungeonAppearanceList()
    {
        List<DungeonAppearance> dungeonAppearanceList = new List<DungeonAppearance>();
        List<string[]> userStrList = LoadCSV("DungeonAppearanceList");
        userStrList.ForEach(e =>
        {
            int id = e[0] == "" ? 0 : int.Parse(e[0]);
            int dungeonId = e[1] == "" ? 0 : int.Parse(e[1]);
            bool isBoss = e[2] == "" ? false : int.Parse(e[2]) == 1;
            // The percentage is parsed as an integer and widened to float, so a decimal such as
            // 12.5 in the table makes the load throw.
            float encounterRate = e[3] == "" ? 0.0f : int.Parse(e[3]);
            int monsterId = e[4] == "" ? 0 : int.Parse(e[4]);
            int dropItemId = e[5] == "" ? 0 : int.Parse(e[5]);

            DungeonAppearance tmp = new DungeonAppearance(id, dungeonId, isBoss, encounterRate, monsterId, dropItemId);
            dungeonAppearanceList.Add(tmp);
        });
        return dungeonAppearanceList;
    }

    /// <summary>
    /// モンスター図鑑テーブルデータのロード
    /// </summary>
    /// <returns></returns>
    public static List<Monster> LoadMonsterList()
    {
        List<Monster> monsterList = new List<Monster>();
        List<string[]> userStrList = LoadCSV("MonsterList");
        // The file name column is the same for every language; only the display name column
        // changes.
        var fileNameIndex = 1;
        var monsterNameIndex = 2;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                monsterNameIndex = 2;
                break;
            case Constants.CLanguage.EN:
                monsterNameIndex = 3;
                break;
            case Constants.CLanguage.CHS:
                monsterNameIndex = 4;
                break;
        }
        userStrList.ForEach(e =>
        {
            int id = e[0] == "" ? 0 : int.Parse(e[0]);
            string fileName = e[fileNameIndex];
            string monsterName = e[monsterNameIndex];
            int hp = e[5] == "" ? 0 : int.Parse(e[5]);
            int attack = e[6] == "" ? 0 : int.Parse(e[6]);
            int defense = e[7] == "" ? 0 : int.Parse(e[7]);
            int speed = e[8] == "" ? 0 : int.Parse(e[8]);
            Constants.CAttribute attribute = EnumUtils.StrToAttribute(e[9]);
            int exp = e[10] == "" ? 0 : int.Parse(e[10]);

            Monster tmp = new Monster(id, fileName, monsterName, hp, attack, defense, speed, attribute, exp);
            monsterList.Add(tmp);
        });
        return monsterList;
    }

    /// <summary>
    /// 基本ステータス強化テーブルデータのロード
    /// </summary>
    /// <returns></returns>
    public static List<BaseStatus> LoadBaseStatusList()
    {
        List<BaseStatus> baseStatusList = new List<BaseStatus>();
        List<string[]> userStrList = LoadCSV("BaseStatusList");
        userStrList.ForEach(e =>
        {
            int level = e[0] == "" ? 0 : int.Parse(e[0]);
            int totalExp = e[1] == "" ? 0 : int.Parse(e[1]);
            int hp = e[2] == "" ? 0 : int.Parse(e[2]);
            int attack = e[3] == "" ? 0 : int.Parse(e[3]);
            int defense = e[4] == "" ? 0 : int.Parse(e[4]);
            int speed = e[5] == "" ? 0 : int.Parse(e[5]);

            BaseStatus tmp = new BaseStatus(level, totalExp, hp, attack, defense, speed);
            baseStatusList.Add(tmp);
        });
        return baseStatusList;
    }

    /// <summary>
    /// 共通設定テーブルデータのロード
    /// </summary>
    /// <returns></returns>
    public static CommonConfig LoadCommonConfig()
    {

        // Settings are read by row position, not by key: row N of the data (after the header) must
        // be the Nth setting below, and the value is always in column 1. Inserting or reordering a
        // row shifts every later setting.
        List<string[]> userStrList = LoadCSV("CommonConfig");
        int initCapital = userStrList[0][1] == "" ? 0 : int.Parse(userStrList[0][1]);
        int clearCapital = userStrList[1][1] == "" ? 0 : int.Parse(userStrList[1][1]);
        // float.Parse uses the current culture, so the decimal separator in the table must match
        // it.
        float generatePercent = userStrList[2][1] == "" ? 0.0f : float.Parse(userStrList[2][1]);
        float customer01Percent = userStrList[3][1] == "" ? 0.0f : float.Parse(userStrList[3][1]);
        float customer02Percent = userStrList[4][1] == "" ? 0.0f : float.Parse(userStrList[4][1]);
        float customer03Percent = userStrList[5][1] == "" ? 0.0f : float.Parse(userStrList[5][1]);
        float customer04Percent = userStrList[6][1] == "" ? 0.0f : float.Parse(userStrList[6][1]);
        float customer05Percent = userStrList[7][1] == "" ? 0.0f : float.Parse(userStrList[7][1]);
        float routeAPercent = userStrList[8][1] == "" ? 0.0f : float.Parse(userStrList[8][1]);
        float routeBPercent = userStrList[9][1] == "" ? 0.0f : float.Parse(userStrList[9][1]);
        float routeCPercent = userStrList[10][1] == "" ? 0.0f : float.Parse(userStrList[10][1]);
        int decreaseSlope = userStrList[11][1] == "" ? 0 : int.Parse(userStrList[11][1]);
        int decreaseBase = userStrList[12][1] == "" ? 0 : int.Parse(userStrList[12][1]);
        int decreaseThresholdDay = userStrList[13][1] == "" ? 0 : int.Parse(userStrList[13][1]);
        float decreaseRise = userStrList[14][1] == "" ? 0.0f : float.Parse(userStrList[14][1]);
        int decreaseMax = userStrList[15][1] == "" ? 0 : int.Parse(userStrList[15][1]);
        float alhecmiseEffectSpeed = userStrList[16][1] == "" ? 0.0f : float.Parse(userStrList[16][1]);
        float dominance = userStrList[17][1] == "" ? 0.0f : float.Parse(userStrList[17][1]);
        float inferior = userStrList[18][1] == "" ? 0.0f : float.Parse(userStrList[18][1]);
        int randomDamageLowerLimit = userStrList[19][1] == "" ? 0 : int.Parse(userStrList[19][1]);
        int randomDamageUpperLimit = userStrList[20][1] == "" ? 0 : int.Parse(userStrList[20][1]);
        float recoveryPercent = userStrList[21][1] == "" ? 0.0f : float.Parse(userStrList[21][1]);
        float mapEventInterval = userStrList[22][1] == "" ? 0.0f : float.Parse(userStrList[22][1]);
        float mapEventDispalyTime = userStrList[23][1] == "" ? 0.0f : float.Parse(userStrList[23][1]);
        float moneyMapEventPercent = userStrList[24][1] == "" ? 0.0f : float.Parse(userStrList[24][1]);
        float trashMapEventPercent = userStrList[25][1] == "" ? 0.0f : float.Parse(userStrList[25][1]);
        float itemMapEventPercent = userStrList[26][1] == "" ? 0.0f : float.Parse(userStrList[26][1]);
        float customerVisitAdditionRate = userStrList[27][1] == "" ? 0.0f : float.Parse(userStrList[27][1]);
        float customerVisitUpSustainedInterval = userStrList[28][1] == "" ? 0.0f : float.Parse(userStrList[28][1]);
        float itemRarityDPercent = userStrList[29][1] == "" ? 0.0f : float.Parse(userStrList[29][1]);
        float itemRarityCPercent = userStrList[30][1] == "" ? 0.0f : float.Parse(userStrList[30][1]);
        float itemRarityBPercent = userStrList[31][1] == "" ? 0.0f : float.Parse(userStrList[31][1]);
        float itemRarityAPercent = userStrList[32][1] == "" ? 0.0f : float.Parse(userStrList[32][1]);
        float itemRaritySPercent = userStrList[33][1] == "" ? 0.0f : float.Parse(userStrList[33][1]);
        int capitalLimit = userStrList[34][1] == "" ? 0 : int.Parse(userStrList[34][1]);
        CommonConfig commonConfig = new CommonConfig(
            initCapital,
            clearCapital,
            generatePercent,
            customer01Percent,
            customer02Percent,
            customer03Percent,
            customer04Percent,
            customer05Percent,
            routeAPercent,
            routeBPercent,
            routeCPercent,
            decreaseSlope,
            decreaseBase,
            decreaseThresholdDay,
            decreaseRise,
            decreaseMax,
            alhecmiseEffectSpeed,
            dominance,
            inferior,
            randomDamageLowerLimit,
            randomDamageUpperLimit,
            recoveryPercent,
            mapEventInterval,
            mapEventDispalyTime,
            moneyMapEventPercent,
            trashMapEventPercent,
            itemMapEventPercent,
            customerVisitAdditionRate,
            customerVisitUpSustainedInterval,
            itemRarityDPercent,
            itemRarityCPercent,
            itemRarityBPercent,
            itemRarityAPercent,
            itemRaritySPercent,
            capitalLimit
            );

        return commonConfig;
    }

    /// <summary>
    /// UI共通ワードデータのロード
    /// </summary>
    /// <returns></returns>
    public static List<UICommonWord> LoadUICommonWords()
    {
        var uiCommonWords = new List<UICommonWord>();
        List<string[]> userStrList = LoadCSV("UICommonWords");
        // All three language columns are kept, so the word can be switched at run time without
        // reloading.
        var jaWordIndex = 2;
        var enWordIndex = 3;
        var chsWordIndex = 4;
        userStrList.ForEach(e =>
        {
            int id = e[0] == "" ? 0 : int.Parse(e[0]);
            var key = e[1];
            var jaWord = e[jaWordIndex];
            var enWord = e[enWordIndex];
            var chsWord = e[chsWordIndex];

            UICommonWord uiCommonWord = new UICommonWord(id, key, jaWord, enWord, chsWord);
            uiCommonWords.Add(uiCommonWord);
        });

        return uiCommonWords;
    }

    /// <summary>
    /// イントロセリフのロード
    /// </summary>
    /// <returns></returns>
    public static List<Serif> LoadIntroSerifs()
    {
        var introSerifs = new List<Serif>();
        List<string[]> userStrList = LoadCSV("IntroSerifs");
        // Dialogue rows are id, character, then the Japanese, English and Chinese text in columns
        // 2 to 4.
        var wordIndex = 2;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = 2;
                break;
            case Constants.CLanguage.EN:
                wordIndex = 3;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = 4;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[0] == "" ? 0 : int.Parse(str[0]);
            var cCharacter = EnumUtils.StrToCharacter(str[1]);
            var word = str[wordIndex];
            Serif serif = new Serif(id, cCharacter, word);
            introSerifs.Add(serif);
        });
        return introSerifs;
    }

    /// <summary>
    /// ダンジョンクリアセリフのロード
    /// </summary>
    /// <returns></returns>
    public static List<Serif> LoadDungeonClearSerifs(int dungeonId)
    {
        var dungeonClearSerifs = new List<Serif>();
        // Each dungeon has its own table, named DungeonClearSerifs followed by the dungeon id.
        List<string[]> userStrList = LoadCSV("DungeonClearSerifs" + dungeonId);
        var wordIndex = 2;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = 2;
                break;
            case Constants.CLanguage.EN:
                wordIndex = 3;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = 4;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[0] == "" ? 0 : int.Parse(str[0]);
            var cCharacter = EnumUtils.StrToCharacter(str[1]);
            var word = str[wordIndex];
            Serif serif = new Serif(id, cCharacter, word);
            dungeonClearSerifs.Add(serif);
        });
        return dungeonClearSerifs;
    }

    /// <summary>
    /// ゲームクリアセリフのロード
    /// </summary>
    /// <returns></returns>
    public static List<Serif> LoadGameClearSerifs()
    {
        var gameCleraSerifs = new List<Serif>();
        List<string[]> userStrList = LoadCSV("GameClearSerifs");
        var wordIndex = 2;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = 2;
                break;
            case Constants.CLanguage.EN:
                wordIndex = 3;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = 4;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[0] == "" ? 0 : int.Parse(str[0]);
            var cCharacter = EnumUtils.StrToCharacter(str[1]);
            var word = str[wordIndex];
            Serif serif = new Serif(id, cCharacter, word);
            gameCleraSerifs.Add(serif);
        });
        return gameCleraSerifs;
    }

    /// <summary>
    /// ゲームオーバーセリフのロード
    /// </summary>
    /// <returns></returns>
    public static List<Serif> LoadGameOverSerifs()
    {
        var gameOverSerifs = new List<Serif>();
        List<string[]> userStrList = LoadCSV("GameOverSerifs");
        var wordIndex = 2;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = 2;
                break;
            case Constants.CLanguage.EN:
                wordIndex = 3;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = 4;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[0] == "" ? 0 : int.Parse(str[0]);
            var cCharacter = EnumUtils.StrToCharacter(str[1]);
            var word = str[wordIndex];
            Serif serif = new Serif(id, cCharacter, word);
            gameOverSerifs.Add(serif);
        });
        return gameOverSerifs;
    }
    /// <summary>
    /// 妹イベントのロード
    /// </summary>
    public static List<SisterEventTweet> LoadSisterEventTweets()
    {
        var sisterEventTweets = new List<SisterEventTweet>();
        List<string[]> userStrList = LoadCSV("SisterEventTweets");
        // This table has no character column, so the text starts at column 1.
        var wordIndex = 1;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = 1;
                break;
            case Constants.CLanguage.EN:
                wordIndex = 2;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = 3;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[0] == "" ? 0 : int.Parse(str[0]);
            var word = str[wordIndex];
            SisterEventTweet sisterEventTweet = new SisterEventTweet(id, word);
            sisterEventTweets.Add(sisterEventTweet);
        });
        return sisterEventTweets;
    }

    /// <summary>
    /// 客会話イベントのロード
    /// </summary>
    public static List<CustomerSpeechBubbleEvent> LoadCustomerSpeechBubbleEvents()
    {
        var customerSpeechBubbleEvents = new List<CustomerSpeechBubbleEvent>();
        List<string[]> userStrList = LoadCSV("CustomerSpeechBubbleEvents");
        // Text starts at column 3 here, so columns 1 and 2 are skipped.
        var wordIndex = 3;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = 3;
                break;
            case Constants.CLanguage.EN:
                wordIndex = 4;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = 5;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[0] == "" ? 0 : int.Parse(str[0]);
            var word = str[wordIndex];
            CustomerSpeechBubbleEvent customerSpeechBubbleEvent = new CustomerSpeechBubbleEvent(id, word);
            customerSpeechBubbleEvents.Add(customerSpeechBubbleEvent);
        });
        return customerSpeechBubbleEvents;
    }

    /// <summary>
    /// 名前のロード
    /// </summary>
    public static List<CharaName> LoadCharaNames()
    {
        var charaNames = new List<CharaName>();
        List<string[]> userStrList = LoadCSV("CharaNames");
        var wordIndex = 1;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = 1;
                break;
            case Constants.CLanguage.EN:
                wordIndex = 2;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = 3;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[0] == "" ? 0 : int.Parse(str[0]);
            var word = str[wordIndex];
            CharaName charaName = new CharaName(id, word);
            charaNames.Add(charaName);
        });
        return charaNames;
    }

    /// <summary>
    /// 客募集のロード
    /// </summary>
    public static List<CustomerTweet> LoadCustomerTweets()
    {
        var customerTweets = new List<CustomerTweet>();
        List<string[]> userStrList = LoadCSV("CustomerTweets");
        var wordIndex = 3;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = 3;
                break;
            case Constants.CLanguage.EN:
                wordIndex = 4;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = 5;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[0] == "" ? 0 : int.Parse(str[0]);
            var word = str[wordIndex];
            CustomerTweet customerTweet = new CustomerTweet(id, word);
            customerTweets.Add(customerTweet);
        });
        return customerTweets;
    }
}
