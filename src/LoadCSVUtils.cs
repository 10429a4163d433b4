/*
 * Turns header-led CSV tables into game data objects. LoadCSV reads a table by key, from
 * StreamingAssets in debug mode or from an asset bundle otherwise, drops the first line and splits
 * each remaining line into trimmed cells. Each Load method calls it once, picks the cell index for
 * the current language where text is localized, and maps every row to one object. Empty numeric
 * cells read as 0, and int.Parse or float.Parse throw on any other non-numeric text.
 * LoadCommonConfig is the exception: it reads one setting per row instead of one object per row.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Constants;

public class LoadCSVUtils
{

    /// <summary>
    /// Returns one string array per data line, in file order. The header line is read and thrown
    /// away, so a file with only a header yields an empty list. Each physical line is one record,
    /// so a quoted cell cannot span lines; a literal backslash-n in the text stands for a line
    /// break instead.
    /// </summary>
    public static List<string[]> LoadCSV(string key)
    {
        List<string[]> resultStrList = new List<string[]>();
        StringReader reader;

        if (DebugConfig.Instantiate().debugMode)
        {
            reader = new StringReader(File.ReadAllText(UnityEngine.Application.streamingAssetsPath + "/" + key + ".csv"));
        }
        else
        {
            var kebabKey = StringUtils.GetKebabLowerCase(key);
            // Both the bundle request and the TextAsset name use key unchanged, so each table
            // needs an asset under exactly that name.
            reader = new StringReader(AssetBundleManager.Instance.GetAssetBundle(key).LoadAsset<UnityEngine.TextAsset>(key).text);
        }


        // Marks the first line as the header to skip. The flag is cleared after that line, so
        // every later line gets parsed.
        var isFirst = true;
        // Peek returns -1 only once the text is used up, so the loop stops right after the final
        // line.
        while (reader.Peek() != -1)
        {
            string lineStr = reader.ReadLine();

            if (isFirst)
            {
                isFirst = false;
            }
            else
            {
                // Turns the two-character sequence backslash plus n into a real newline. This is
                // how multi-line text is stored when each record sits on one line.
                lineStr = lineStr.Replace("\\n", "\n");
                // Splits only on commas followed by an even number of double quotes up to the line
                // end, that is, commas outside quoted cells. For example, 1,"a,b",c gives three
                // cells: 1, "a,b" with its quotes still attached, and c. A blank line yields a
                // single empty cell.
                string[] values = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)").Split(lineStr);
                for (int i = 0; i < values.Length; i++)
                {
                    // Trim strips every leading and trailing double quote, so "a,b" becomes a,b.
                    // Quote characters at a cell's edges that are part of the value are stripped
                    // as well.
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
        // Starts with the Japanese columns, so a language value that matches none of the three
        // cases below falls back to Japanese.
        var itemNameIndex = (int)CItemArrayIndex.ITEM_NAME_JA;
        var descriptionIndex = (int)CItemArrayIndex.DESCRIPTION_JA;
        // The language is read once per call. Objects already built keep their text, and a
        // language change only affects tables loaded after it.
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                itemNameIndex = (int)CItemArrayIndex.ITEM_NAME_JA;
                descriptionIndex = (int)CItemArrayIndex.DESCRIPTION_JA;
                break;
            case Constants.CLanguage.EN:
                itemNameIndex = (int)CItemArrayIndex.ITEM_NAME_EN;
                descriptionIndex = (int)CItemArrayIndex.DESCRIPTION_EN;
                break;
            case Constants.CLanguage.CHS:
                itemNameIndex = (int)CItemArrayIndex.ITEM_NAME_CHS;
                descriptionIndex = (int)CItemArrayIndex.DESCRIPTION_CHS;
                break;
        }
        userStrList.ForEach(e =>
        {
            // An empty cell maps to 0. Any other text must be an integer that int.Parse accepts;
            // otherwise the exception escapes ForEach and no list is returned.
            int id = e[(int)CItemArrayIndex.ID] == "" ? 0 : int.Parse(e[(int)CItemArrayIndex.ID]);
            // Rarity, attribute, equipment location and type name are enum columns converted from
            // their cell text by EnumUtils.
            var rarity = EnumUtils.StrToRarity(e[(int)CItemArrayIndex.RARITY]);
            var fileName = e[(int)CItemArrayIndex.FILE_NAME];
            // itemName and description come from the columns chosen by the language switch; every
            // other column is language-neutral.
            var itemName = e[itemNameIndex];
            int salePrice = e[(int)CItemArrayIndex.SALE_PRICE] == "" ? 0 : int.Parse(e[(int)CItemArrayIndex.SALE_PRICE]);
            int hp = e[(int)CItemArrayIndex.HP] == "" ? 0 : int.Parse(e[(int)CItemArrayIndex.HP]);
            int attack = e[(int)CItemArrayIndex.ATTACK] == "" ? 0 : int.Parse(e[(int)CItemArrayIndex.ATTACK]);
            int defense = e[(int)CItemArrayIndex.DEFENSE] == "" ? 0 : int.Parse(e[(int)CItemArrayIndex.DEFENSE]);
            int speed = e[(int)CItemArrayIndex.SPEED] == "" ? 0 : int.Parse(e[(int)CItemArrayIndex.SPEED]);
            var attribute = EnumUtils.StrToAttribute(e[(int)CItemArrayIndex.ATTRIBUTE]);
            var equipmentLocation = EnumUtils.StrToEquipmentLocation(e[(int)CItemArrayIndex.EQUIPMENT_LOCATION]);
            int availableCount = e[(int)CItemArrayIndex.AVAILABLE_COUNT] == "" ? 0 : int.Parse(e[(int)CItemArrayIndex.AVAILABLE_COUNT]);
            var typeName = EnumUtils.StrToTypeName(e[(int)CItemArrayIndex.TypeName]);
            var description = e[descriptionIndex];

            // The constructor takes description before typeName, the reverse of the order in which
            // the cells are read above.
            Item tmp = new Item(id, rarity, fileName, itemName, salePrice, hp, attack, defense, speed, attribute, equipmentLocation, availableCount, description, typeName);
            itemList.Add(tmp);
        });
        return itemList;
    }

    /// <summary>
    /// Each row becomes an Alchemy holding its own id, the A and B item ids and the alchemized item
    /// id; blank cells become 0. The ids are taken as written, with no lookup against ItemList
    /// here.
    /// </summary>
    public static List<Alchemy> LoadAlchemyList()
    {
        List<Alchemy> alchemyList = new List<Alchemy>();
        List<string[]> userStrList = LoadCSV("AlchemyList");
        userStrList.ForEach(e =>
        {
            int id = e[(int)CAlchemyArrayIndex.ID] == "" ? 0 : int.Parse(e[(int)CAlchemyArrayIndex.ID]);
            int aItemId = e[(int)CAlchemyArrayIndex.A_ITEM_ID] == "" ? 0 : int.Parse(e[(int)CAlchemyArrayIndex.A_ITEM_ID]);
            int bItemId = e[(int)CAlchemyArrayIndex.B_ITEM_ID] == "" ? 0 : int.Parse(e[(int)CAlchemyArrayIndex.B_ITEM_ID]);
            int alchemizedItemId = e[(int)CAlchemyArrayIndex.ALCHEMIZED_ITEM_ID] == "" ? 0 : int.Parse(e[(int)CAlchemyArrayIndex.ALCHEMIZED_ITEM_ID]);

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
        // Name and description columns follow the language, with the same Japanese fallback as
        // LoadItemList.
        var nameIndex = (int)CDungeonArrayIndex.NameJa;
        var descriptionIndex = (int)CDungeonArrayIndex.DescriptionJa;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                nameIndex = (int)CDungeonArrayIndex.NameJa;
                descriptionIndex = (int)CDungeonArrayIndex.DescriptionJa;
                break;
            case Constants.CLanguage.EN:
                nameIndex = (int)CDungeonArrayIndex.NameEn;
                descriptionIndex = (int)CDungeonArrayIndex.DescriptionEn;
                break;
            case Constants.CLanguage.CHS:
                nameIndex = (int)CDungeonArrayIndex.NameChs;
                descriptionIndex = (int)CDungeonArrayIndex.DescriptionChs;
                break;
        }
        userStrList.ForEach(e =>
        {
            int id = e[(int)CDungeonArrayIndex.Id] == "" ? 0 : int.Parse(e[(int)CDungeonArrayIndex.Id]);
            string fileName = e[(int)CDungeonArrayIndex.FileName];
            string name = e[nameIndex];
            int roundCount = e[(int)CDungeonArrayIndex.RoundCount] == "" ? 0 : int.Parse(e[(int)CDungeonArrayIndex.RoundCount]);
            string description = e[descriptionIndex];
            // ReleaseCondition is stored as a number and cast to the enum. The cast accepts any
            // integer, and a blank cell gives the enum's 0 value.
            Dungeons.CReleaseCondition releaseCondition = (Dungeons.CReleaseCondition)(e[(int)CDungeonArrayIndex.ReleaseCondition] == "" ? 0 : int.Parse(e[(int)CDungeonArrayIndex.ReleaseCondition]));
            // RequiredGold is a plain integer; blank means 0.
            int requiredGold = e[(int)CDungeonArrayIndex.RequiredGold] == "" ? 0 : int.Parse(e[(int)CDungeonArrayIndex.RequiredGold]);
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
        // Unlike the other text tables, this one has no localized columns, so no language switch
        // is needed.
        List<string[]> userStrList = LoadCSV("DungeonAppearanceList");
        userStrList.ForEach(e =>
        {
            int id = e[(int)CDungeonAppearanceArrayIndex.ID] == "" ? 0 : int.Parse(e[(int)CDungeonAppearanceArrayIndex.ID]);
            int dungeonId = e[(int)CDungeonAppearanceArrayIndex.DUNGEON_ID] == "" ? 0 : int.Parse(e[(int)CDungeonAppearanceArrayIndex.DUNGEON_ID]);
            // IsBoss is true only when the cell parses to exactly 1. A blank, 0 or 2 give false,
            // and non-numeric text throws.
            bool isBoss = e[(int)CDungeonAppearanceArrayIndex.IS_BOSS] == "" ? false : int.Parse(e[(int)CDungeonAppearanceArrayIndex.IS_BOSS]) == 1;
            // The rate goes through int.Parse before widening to float, so the cell must hold a
            // whole number: 25 loads as 25.0, while 12.5 throws a FormatException.
            float encounterRate = e[(int)CDungeonAppearanceArrayIndex.ENCOUNTER_RATE] == "" ? 0.0f : int.Parse(e[(int)CDungeonAppearanceArrayIndex.ENCOUNTER_RATE]);
            int monsterId = e[(int)CDungeonAppearanceArrayIndex.MONSTER_ID] == "" ? 0 : int.Parse(e[(int)CDungeonAppearanceArrayIndex.MONSTER_ID]);
            int dropItemId = e[(int)CDungeonAppearanceArrayIndex.DROP_ITEM_ID] == "" ? 0 : int.Parse(e[(int)CDungeonAppearanceArrayIndex.DROP_ITEM_ID]);

            // dungeonId, monsterId and dropItemId are kept as raw numbers; nothing here checks
            // them against the other tables.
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
        // fileNameIndex is fixed; only the name column depends on language, with Japanese as the
        // fallback.
        var fileNameIndex = (int)CMonsterArrayIndex.FILE_NAME;
        var monsterNameIndex = (int)CMonsterArrayIndex.MONSTER_NAME_JA;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                monsterNameIndex = (int)CMonsterArrayIndex.MONSTER_NAME_JA;
                break;
            case Constants.CLanguage.EN:
                monsterNameIndex = (int)CMonsterArrayIndex.MONSTER_NAME_EN;
                break;
            case Constants.CLanguage.CHS:
                monsterNameIndex = (int)CMonsterArrayIndex.MONSTER_NAME_CHS;
                break;
        }
        userStrList.ForEach(e =>
        {
            int id = e[(int)CMonsterArrayIndex.ID] == "" ? 0 : int.Parse(e[(int)CMonsterArrayIndex.ID]);
            string fileName = e[fileNameIndex];
            string monsterName = e[monsterNameIndex];
            int hp = e[(int)CMonsterArrayIndex.HP] == "" ? 0 : int.Parse(e[(int)CMonsterArrayIndex.HP]);
            int attack = e[(int)CMonsterArrayIndex.ATTACK] == "" ? 0 : int.Parse(e[(int)CMonsterArrayIndex.ATTACK]);
            int defense = e[(int)CMonsterArrayIndex.DEFENSE] == "" ? 0 : int.Parse(e[(int)CMonsterArrayIndex.DEFENSE]);
            int speed = e[(int)CMonsterArrayIndex.SPEED] == "" ? 0 : int.Parse(e[(int)CMonsterArrayIndex.SPEED]);
            // Attribute text is converted by the same EnumUtils.StrToAttribute used for items.
            Constants.CAttribute attribute = EnumUtils.StrToAttribute(e[(int)CMonsterArrayIndex.ATTRIBUTE]);
            // EXP is an integer cell; blank means 0.
            int exp = e[(int)CMonsterArrayIndex.EXP] == "" ? 0 : int.Parse(e[(int)CMonsterArrayIndex.EXP]);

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
        // Rows are added in file order, so a position in the returned list is a row position, not
        // the value of the Level cell.
        List<string[]> userStrList = LoadCSV("BaseStatusList");
        userStrList.ForEach(e =>
        {
            int level = e[(int)CBaseStatusArrayIndex.LEVEL] == "" ? 0 : int.Parse(e[(int)CBaseStatusArrayIndex.LEVEL]);
            int totalExp = e[(int)CBaseStatusArrayIndex.TOTAL_EXP] == "" ? 0 : int.Parse(e[(int)CBaseStatusArrayIndex.TOTAL_EXP]);
            int hp = e[(int)CBaseStatusArrayIndex.HP] == "" ? 0 : int.Parse(e[(int)CBaseStatusArrayIndex.HP]);
            int attack = e[(int)CBaseStatusArrayIndex.ATTACK] == "" ? 0 : int.Parse(e[(int)CBaseStatusArrayIndex.ATTACK]);
            int defense = e[(int)CBaseStatusArrayIndex.DEFENSE] == "" ? 0 : int.Parse(e[(int)CBaseStatusArrayIndex.DEFENSE]);
            int speed = e[(int)CBaseStatusArrayIndex.SPEED] == "" ? 0 : int.Parse(e[(int)CBaseStatusArrayIndex.SPEED]);

            // Each row carries a level, its total EXP and the four stats, all integers with blank
            // read as 0.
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

        // Unlike the other tables, this one is read as a key-value sheet. Each
        // CCommonConfigArrayIndex value picks a data row, counted from 0 after the header, and the
        // setting is that row's second cell. Rows must therefore stay in the enum's order;
        // inserting a row shifts every later setting.
        List<string[]> userStrList = LoadCSV("CommonConfig");
        // For example, if initCapital has the value 0, its setting is in the first data row, cell
        // [1]. A blank cell gives 0, and a missing row throws ArgumentOutOfRangeException.
        int initCapital = userStrList[(int)CCommonConfigArrayIndex.initCapital][1] == "" ? 0 : int.Parse(userStrList[(int)CCommonConfigArrayIndex.initCapital][1]);
        int clearCapital = userStrList[(int)CCommonConfigArrayIndex.clearCapital][1] == "" ? 0 : int.Parse(userStrList[(int)CCommonConfigArrayIndex.clearCapital][1]);
        // float.Parse accepts fractional text such as 0.5, unlike the int.Parse rows; blanks
        // become 0.0.
        float generatePercent = userStrList[(int)CCommonConfigArrayIndex.generatePercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.generatePercent][1]);
        float customer01Percent = userStrList[(int)CCommonConfigArrayIndex.customer01Percent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.customer01Percent][1]);
        float customer02Percent = userStrList[(int)CCommonConfigArrayIndex.customer02Percent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.customer02Percent][1]);
        float customer03Percent = userStrList[(int)CCommonConfigArrayIndex.customer03Percent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.customer03Percent][1]);
        float customer04Percent = userStrList[(int)CCommonConfigArrayIndex.customer04Percent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.customer04Percent][1]);
        float customer05Percent = userStrList[(int)CCommonConfigArrayIndex.customer05Percent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.customer05Percent][1]);
        float routeAPercent = userStrList[(int)CCommonConfigArrayIndex.routeAPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.routeAPercent][1]);
        float routeBPercent = userStrList[(int)CCommonConfigArrayIndex.routeBPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.routeBPercent][1]);
        float routeCPercent = userStrList[(int)CCommonConfigArrayIndex.routeCPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.routeCPercent][1]);
        // The decrease settings mix types: slope, base, threshold day and max must be whole
        // numbers, while rise may be fractional.
        int decreaseSlope = userStrList[(int)CCommonConfigArrayIndex.decreaseSlope][1] == "" ? 0 : int.Parse(userStrList[(int)CCommonConfigArrayIndex.decreaseSlope][1]);
        int decreaseBase = userStrList[(int)CCommonConfigArrayIndex.decreaseBase][1] == "" ? 0 : int.Parse(userStrList[(int)CCommonConfigArrayIndex.decreaseBase][1]);
        int decreaseThresholdDay = userStrList[(int)CCommonConfigArrayIndex.decreaseThresholdDay][1] == "" ? 0 : int.Parse(userStrList[(int)CCommonConfigArrayIndex.decreaseThresholdDay][1]);
        float decreaseRise = userStrList[(int)CCommonConfigArrayIndex.decreaseRise][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.decreaseRise][1]);
        int decreaseMax = userStrList[(int)CCommonConfigArrayIndex.decreaseMax][1] == "" ? 0 : int.Parse(userStrList[(int)CCommonConfigArrayIndex.decreaseMax][1]);
        float alhecmiseEffectSpeed = userStrList[(int)CCommonConfigArrayIndex.alhecmiseEffectSpeed][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.alhecmiseEffectSpeed][1]);
        float dominance = userStrList[(int)CCommonConfigArrayIndex.dominance][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.dominance][1]);
        float inferior = userStrList[(int)CCommonConfigArrayIndex.inferior][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.inferior][1]);
        // Both random damage limits are integers and are passed on as written; no ordering between
        // them is checked here.
        int randomDamageLowerLimit = userStrList[(int)CCommonConfigArrayIndex.randomDamageLowerLimit][1] == "" ? 0 : int.Parse(userStrList[(int)CCommonConfigArrayIndex.randomDamageLowerLimit][1]);
        int randomDamageUpperLimit = userStrList[(int)CCommonConfigArrayIndex.randomDamageUpperLimit][1] == "" ? 0 : int.Parse(userStrList[(int)CCommonConfigArrayIndex.randomDamageUpperLimit][1]);
        float recoveryPercent = userStrList[(int)CCommonConfigArrayIndex.recoveryPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.recoveryPercent][1]);
        float mapEventInterval = userStrList[(int)CCommonConfigArrayIndex.mapEventInterval][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.mapEventInterval][1]);
        float mapEventDispalyTime = userStrList[(int)CCommonConfigArrayIndex.mapEventDispalyTime][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.mapEventDispalyTime][1]);
        float moneyMapEventPercent = userStrList[(int)CCommonConfigArrayIndex.moneyMapEventPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.moneyMapEventPercent][1]);
        float trashMapEventPercent = userStrList[(int)CCommonConfigArrayIndex.trashMapEventPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.trashMapEventPercent][1]);
        float itemMapEventPercent = userStrList[(int)CCommonConfigArrayIndex.itemMapEventPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.itemMapEventPercent][1]);
        float customerVisitAdditionRate = userStrList[(int)CCommonConfigArrayIndex.customerVisitAdditionRate][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.customerVisitAdditionRate][1]);
        float customerVisitUpSustainedInterval = userStrList[(int)CCommonConfigArrayIndex.customerVisitUpSustainedInterval][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.customerVisitUpSustainedInterval][1]);
        float itemRarityDPercent = userStrList[(int)CCommonConfigArrayIndex.itemRarityDPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.itemRarityDPercent][1]);
        float itemRarityCPercent = userStrList[(int)CCommonConfigArrayIndex.itemRarityCPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.itemRarityCPercent][1]);
        float itemRarityBPercent = userStrList[(int)CCommonConfigArrayIndex.itemRarityBPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.itemRarityBPercent][1]);
        float itemRarityAPercent = userStrList[(int)CCommonConfigArrayIndex.itemRarityAPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.itemRarityAPercent][1]);
        float itemRaritySPercent = userStrList[(int)CCommonConfigArrayIndex.itemRaritySPercent][1] == "" ? 0.0f : float.Parse(userStrList[(int)CCommonConfigArrayIndex.itemRaritySPercent][1]);
        int capitalLimit = userStrList[(int)CCommonConfigArrayIndex.capitalLimit][1] == "" ? 0 : int.Parse(userStrList[(int)CCommonConfigArrayIndex.capitalLimit][1]);
        // Arguments are positional and many share a type, so their order must match the
        // CommonConfig constructor exactly; a swapped pair would still compile.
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
        // Unlike the other localized loaders, this keeps all three language columns for each word,
        // so the language is chosen when a UICommonWord is read rather than at load time.
        var jaWordIndex = (int)CUICommonWordArrayIndex.WordJa;
        var enWordIndex = (int)CUICommonWordArrayIndex.WordEn;
        var chsWordIndex = (int)CUICommonWordArrayIndex.WordChs;
        userStrList.ForEach(e =>
        {
            // The Key cell is stored as plain text next to the numeric id.
            int id = e[(int)CUICommonWordArrayIndex.Id] == "" ? 0 : int.Parse(e[(int)CUICommonWordArrayIndex.Id]);
            var key = e[(int)CUICommonWordArrayIndex.Key];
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
        // The Japanese default again covers any language value that the switch does not match.
        var wordIndex = (int)CSerifArrayIndex.ContentJa;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = (int)CSerifArrayIndex.ContentJa;
                break;
            case Constants.CLanguage.EN:
                wordIndex = (int)CSerifArrayIndex.ContentEn;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = (int)CSerifArrayIndex.ContentChs;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[(int)CSerifArrayIndex.Id] == "" ? 0 : int.Parse(str[(int)CSerifArrayIndex.Id]);
            // The speaker cell is converted by EnumUtils.StrToCharacter. Together with the id and
            // the chosen content cell, it forms each Serif.
            var cCharacter = EnumUtils.StrToCharacter(str[(int)CSerifArrayIndex.Speaker]);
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
        // The table key is built by appending the id, so dungeonId 3 loads DungeonClearSerifs3.
        // Each dungeon needs its own table under that name.
        List<string[]> userStrList = LoadCSV("DungeonClearSerifs" + dungeonId);
        var wordIndex = (int)CSerifArrayIndex.ContentJa;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = (int)CSerifArrayIndex.ContentJa;
                break;
            case Constants.CLanguage.EN:
                wordIndex = (int)CSerifArrayIndex.ContentEn;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = (int)CSerifArrayIndex.ContentChs;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[(int)CSerifArrayIndex.Id] == "" ? 0 : int.Parse(str[(int)CSerifArrayIndex.Id]);
            var cCharacter = EnumUtils.StrToCharacter(str[(int)CSerifArrayIndex.Speaker]);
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
        // Same row layout and language handling as LoadIntroSerifs; only the table key differs.
        List<string[]> userStrList = LoadCSV("GameClearSerifs");
        var wordIndex = (int)CSerifArrayIndex.ContentJa;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = (int)CSerifArrayIndex.ContentJa;
                break;
            case Constants.CLanguage.EN:
                wordIndex = (int)CSerifArrayIndex.ContentEn;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = (int)CSerifArrayIndex.ContentChs;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[(int)CSerifArrayIndex.Id] == "" ? 0 : int.Parse(str[(int)CSerifArrayIndex.Id]);
            var cCharacter = EnumUtils.StrToCharacter(str[(int)CSerifArrayIndex.Speaker]);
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
        // Same layout as the other dialogue tables, read from the GameOverSerifs key.
        List<string[]> userStrList = LoadCSV("GameOverSerifs");
        var wordIndex = (int)CSerifArrayIndex.ContentJa;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = (int)CSerifArrayIndex.ContentJa;
                break;
            case Constants.CLanguage.EN:
                wordIndex = (int)CSerifArrayIndex.ContentEn;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = (int)CSerifArrayIndex.ContentChs;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[(int)CSerifArrayIndex.Id] == "" ? 0 : int.Parse(str[(int)CSerifArrayIndex.Id]);
            var cCharacter = EnumUtils.StrToCharacter(str[(int)CSerifArrayIndex.Speaker]);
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
        // These rows hold only an id and localized text; no speaker column is read.
        var wordIndex = (int)CSisterEventTweetArrayIndex.ContentJa;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = (int)CSisterEventTweetArrayIndex.ContentJa;
                break;
            case Constants.CLanguage.EN:
                wordIndex = (int)CSisterEventTweetArrayIndex.ContentEn;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = (int)CSisterEventTweetArrayIndex.ContentChs;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[(int)CSisterEventTweetArrayIndex.Id] == "" ? 0 : int.Parse(str[(int)CSisterEventTweetArrayIndex.Id]);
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
        // Same id-plus-text layout as LoadSisterEventTweets, with its own column enum.
        var wordIndex = (int)CCustomerSpeechBubbleEventArrayIndex.ContentJa;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = (int)CCustomerSpeechBubbleEventArrayIndex.ContentJa;
                break;
            case Constants.CLanguage.EN:
                wordIndex = (int)CCustomerSpeechBubbleEventArrayIndex.ContentEn;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = (int)CCustomerSpeechBubbleEventArrayIndex.ContentChs;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[(int)CCustomerSpeechBubbleEventArrayIndex.Id] == "" ? 0 : int.Parse(str[(int)CCustomerSpeechBubbleEventArrayIndex.Id]);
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
        // Names use the same id-plus-text layout; the language picks the NameJa, NameEn or NameChs
        // column.
        var wordIndex = (int)CCharaNamesArrayIndex.NameJa;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = (int)CCharaNamesArrayIndex.NameJa;
                break;
            case Constants.CLanguage.EN:
                wordIndex = (int)CCharaNamesArrayIndex.NameEn;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = (int)CCharaNamesArrayIndex.NameChs;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[(int)CCharaNamesArrayIndex.Id] == "" ? 0 : int.Parse(str[(int)CCharaNamesArrayIndex.Id]);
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
        // Customer tweets also use the id-plus-text layout, with Japanese as the fallback column.
        var wordIndex = (int)CCustomerTweetsArrayIndex.ContentJA;
        switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
        {
            case Constants.CLanguage.JA:
                wordIndex = (int)CCustomerTweetsArrayIndex.ContentJA;
                break;
            case Constants.CLanguage.EN:
                wordIndex = (int)CCustomerTweetsArrayIndex.ContentEN;
                break;
            case Constants.CLanguage.CHS:
                wordIndex = (int)CCustomerTweetsArrayIndex.ContentCHS;
                break;
        }
        userStrList.ForEach(str =>
        {
            var id = str[(int)CCustomerTweetsArrayIndex.Id] == "" ? 0 : int.Parse(str[(int)CCustomerTweetsArrayIndex.Id]);
            var word = str[wordIndex];
            CustomerTweet customerTweet = new CustomerTweet(id, word);
            customerTweets.Add(customerTweet);
        });
        return customerTweets;
    }
}
