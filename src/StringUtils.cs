/*
 * Puts a hyphen inside each lowercase-uppercase pair, then lowercases everything: "ItemList" gives
 * "item-list".
 */
using System.Text.RegularExpressions;

public class StringUtils
{
    /// <summary>
    /// cameCaseをkebab-caseに変換
    /// </summary>
    public static string GetKebabLowerCase(string str)
    {
        return new Regex("[a-z][A-Z]").Replace(str, s => $"{s.Groups[0].Value[0]}-{s.Groups[0].Value[1]}").ToLower();
    }
}
