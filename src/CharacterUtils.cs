/*
 * Looks up a character's display name by mapping a CCharacter value to a row ID in the list from
 * LoadCSVUtils.LoadCharaNames, which is called again on each lookup.
 */
using System.Linq;

/// <summary>
/// キャラの表示関係utils
/// </summary>
public static class CharacterUtils
{
    /// <summary>
    /// キャラ名を取得する
    /// </summary>
    /// <param name="cCharacter"></param>
    /// <returns></returns>
    public static string GetCharaName(Constants.CCharacter cCharacter)
    {
        switch (cCharacter)
        {
            case Constants.CCharacter.MAIN:
                // MAIN maps to ID 1.
                return LoadCSVUtils.LoadCharaNames().FirstOrDefault(chara => chara.Id == 1).Name;

            case Constants.CCharacter.SISTER:
                // SISTER maps to ID 2.
                return LoadCSVUtils.LoadCharaNames().FirstOrDefault(chara => chara.Id == 2).Name;

            default:
                // Any other enum value falls back to the same ID 1 row as MAIN.
                return LoadCSVUtils.LoadCharaNames().FirstOrDefault(chara => chara.Id == 1).Name;
        }
    }
}
