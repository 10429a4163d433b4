using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// UI共通ワードとフォントを言語ごとに引く。
/// </summary>
public class TranslationController : SingletonMonoBehaviour<TranslationController>
{
    protected override bool dontDestroyOnLoad => true;

    /// <summary>
    /// 言語ごとのフォント。添字は Constants.CFont の値。
    /// </summary>
    [SerializeField] private TMP_FontAsset[] jaFonts = new TMP_FontAsset[6];
    [SerializeField] private TMP_FontAsset[] enFonts = new TMP_FontAsset[6];
    [SerializeField] private TMP_FontAsset[] chsFonts = new TMP_FontAsset[6];

    private List<UICommonWord> uiCommonWords;

    /// <summary>
    /// The word whose Key column is the key's name, or null when the table has no such row.
    /// </summary>
    public string GetTranslationUICommonWord(Constants.CLanguage cLanguage, Translation.UICommonWordsKey key)
    {
        // The table holds all three languages, so it is loaded once.
        if (uiCommonWords == null)
        {
            uiCommonWords = LoadCSVUtils.LoadUICommonWords();
        }

        UICommonWord word = uiCommonWords.Find(a => a.Key == key.ToString());
        if (word == null)
        {
            return null;
        }

        switch (cLanguage)
        {
            case Constants.CLanguage.EN:
                return word.ENWord;
            case Constants.CLanguage.CHS:
                return word.CHSWord;
            default:
                return word.JAWord;
        }
    }

    /// <summary>
    /// {0}, {1}, ... の位置にパラメータを順に入れる。例: "{0}G" と ["300"] で "300G"。
    /// </summary>
    public string GetTranslationWordWithParamList(string word, List<string> paramList)
    {
        for (int i = 0; i < paramList.Count; i++)
        {
            word = word.Replace("{" + i + "}", paramList[i]);
        }
        return word;
    }

    public TMP_FontAsset GetTranslationFont(Constants.CLanguage cLanguage, Constants.CFont cFont)
    {
        switch (cLanguage)
        {
            case Constants.CLanguage.EN:
                return enFonts[(int)cFont];
            case Constants.CLanguage.CHS:
                return chsFonts[(int)cFont];
            default:
                return jaFonts[(int)cFont];
        }
    }
}
