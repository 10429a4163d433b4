/*
 * Converts between strings and the game's rarity, attribute, equipment-location, character and
 * item-type enum values, with each direction a separate switch. The string-to-enum methods take
 * fixed keys: letters, single Japanese characters or lowercase English words. They map anything
 * unmatched, null included, to a fallback value. Attribute and equipment-location names are not
 * fixed text: they come from the translation controller for the language currently held by the
 * language setting, so those calls need both singletons present when they run.
 */
using UnityEngine;

/// <summary>
/// Enum系の変換ユーティリティ
/// </summary>
public class EnumUtils
{
    #region レアリティ
    /// <summary>
    /// リアリティの列挙型の値を文字列に変換する
    /// </summary>
    public static string RarityToStr(Constants.CRarity cRarity)
    {
        // Each rarity letter maps to the same one-letter string, so RarityToStr and StrToRarity
        // undo each other for S through D.
        switch(cRarity)
        {
            case Constants.CRarity.S:
                return "S";

            case Constants.CRarity.A:
                return "A";

            case Constants.CRarity.B:
                return "B";

            case Constants.CRarity.C:
                return "C";

            case Constants.CRarity.D:
                return "D";

            // Any value outside the five cases, such as an integer cast to the enum, is written as
            // D.
            default:
                return "D";
        }
    }

    /// <summary>
    /// リアリティの文字列を列挙型の値に変換する
    /// </summary>
    public static Constants.CRarity StrToRarity(string str)
    {
        // Matching is exact and case-sensitive: "s" or " S" fall through to D, as does null,
        // because a string switch sends null to default.
        switch(str)
        {
            case "S":
                return Constants.CRarity.S;

            case "A":
                return Constants.CRarity.A;

            case "B":
                return Constants.CRarity.B;

            case "C":
                return Constants.CRarity.C;

            case "D":
                return Constants.CRarity.D;

            // The default returns the same D as the "D" case, so an unknown string cannot be told
            // apart from a real D.
            default:
                return Constants.CRarity.D;
        }
    }
    #endregion

    #region 属性
    /// <summary>
    /// 属性の列挙型の値を文字列に変換する
    /// </summary>
    public static string AttributeToStr(Constants.CAttribute cAttribute)
    {
        // Each case asks the translation controller for the word under a UI key in the language
        // currently held by the language setting, so the result changes with that setting.
        switch(cAttribute)
        {
            // None, Fire, Grass and Water each read the UI key of the same name.
            case Constants.CAttribute.None:
                return SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>
                            .Instance
                            .RPCLanguage
                            .Value,
                        Translation.UICommonWordsKey.None
                    );

            case Constants.CAttribute.Fire:
                return SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>
                            .Instance
                            .RPCLanguage
                            .Value,
                        Translation.UICommonWordsKey.Fire
                    );

            case Constants.CAttribute.Grass:
                return SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>
                            .Instance
                            .RPCLanguage
                            .Value,
                        Translation.UICommonWordsKey.Grass
                    );

            case Constants.CAttribute.Water:
                return SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>
                            .Instance
                            .RPCLanguage
                            .Value,
                        Translation.UICommonWordsKey.Water
                    );

            // Values outside None, Fire, Grass and Water read as the None word.
            default:
                return SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>
                            .Instance
                            .RPCLanguage
                            .Value,
                        Translation.UICommonWordsKey.None
                    );
        }
    }

    /// <summary>
    /// 属性の文字列を列挙型の値に変換する
    /// </summary>
    public static Constants.CAttribute StrToAttribute(string str)
    {
        // Keys are single Japanese characters, not the translated words AttributeToStr returns, so
        // the two form a round trip only where the translation uses these same characters.
        switch(str)
        {
            case "無":
                return Constants.CAttribute.None;

            case "炎":
                return Constants.CAttribute.Fire;

            case "草":
                return Constants.CAttribute.Grass;

            case "水":
                return Constants.CAttribute.Water;

            // Any other string, empty or null included, becomes None.
            default:
                return Constants.CAttribute.None;
        }
    }
    #endregion
    #region 装備部位
    /// <summary>
    /// 装備部位の列挙型の値を文字列に変換する
    /// </summary>
    public static string EquipmentLocationToStr(Constants.CEquipmentLocation cEquipmentLocation)
    {
        // The enum names and UI keys differ: OTHER uses the Accessory word, TORSO the Chest word
        // and ARM the Arms word.
        switch(cEquipmentLocation)
        {
            case Constants.CEquipmentLocation.OTHER:
                return SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>
                            .Instance
                            .RPCLanguage
                            .Value,
                        Translation.UICommonWordsKey.Accessory
                    );

            case Constants.CEquipmentLocation.HEAD:
                return SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>
                            .Instance
                            .RPCLanguage
                            .Value,
                        Translation.UICommonWordsKey.Head
                    );

            case Constants.CEquipmentLocation.TORSO:
                return SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>
                            .Instance
                            .RPCLanguage
                            .Value,
                        Translation.UICommonWordsKey.Chest
                    );

            case Constants.CEquipmentLocation.ARM:
                return SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>
                            .Instance
                            .RPCLanguage
                            .Value,
                        Translation.UICommonWordsKey.Arms
                    );

            // Unlisted values share OTHER's Accessory word.
            default:
                return SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>
                            .Instance
                            .RPCLanguage
                            .Value,
                        Translation.UICommonWordsKey.Accessory
                    );
        }
    }

    /// <summary>
    /// 装備場所の文字列を列挙型の値に変換する
    /// </summary>
    public static Constants.CEquipmentLocation StrToEquipmentLocation(string str)
    {
        // Reads one Japanese character per location; an unmatched string, null included, falls
        // back to OTHER.
        switch(str)
        {
            case "他":
                return Constants.CEquipmentLocation.OTHER;

            case "頭":
                return Constants.CEquipmentLocation.HEAD;

            case "胴":
                return Constants.CEquipmentLocation.TORSO;

            case "腕":
                return Constants.CEquipmentLocation.ARM;

            default:
                return Constants.CEquipmentLocation.OTHER;
        }
    }
    #endregion
    #region キャラの ID
    /// <summary>
    /// キャラ名の文字列を列挙型の値に変換する
    /// </summary>
    public static Constants.CCharacter StrToCharacter(string str)
    {
        // Only two character names are recognized; any other name, including a misspelling,
        // becomes MAIN.
        switch(str)
        {
            case "エマ":
                return Constants.CCharacter.MAIN;

            case "キャロ":
                return Constants.CCharacter.SISTER;

            // The fallback is the same MAIN as the first case, so a failed lookup looks like a
            // valid one.
            default:
                return Constants.CCharacter.MAIN;
        }
    }
    #endregion

    #region アイテム TypeName
    /// <summary>
    /// アイテム TypeName の文字列を列挙型の値に変換する
    /// </summary>
    public static Constants.CTypeName StrToTypeName(string str)
    {
        // Keys are lowercase English words and matching is case-sensitive, so "Sword" does not
        // match.
        switch(str)
        {
            case "other":
                return Constants.CTypeName.Other;

            case "sword":
                return Constants.CTypeName.Sword;

            case "spear":
                return Constants.CTypeName.Spear;

            case "arrow":
                return Constants.CTypeName.Arrow;

            case "shield":
                return Constants.CTypeName.Shield;

            case "stick":
                return Constants.CTypeName.Stick;

            case "axe":
                return Constants.CTypeName.Axe;

            case "gun":
                return Constants.CTypeName.Gun;

            case "hand":
                return Constants.CTypeName.Hand;

            // Unlike the other parsers, an unmatched type falls back to NotSet rather than a real
            // member, which leaves it distinguishable from a real type.
            default:
                return Constants.CTypeName.NotSet;
        }
    }
    #endregion
}
