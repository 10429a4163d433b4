/*
 * Shows which item attribute sells at double price today. Translated words are cached at Start,
 * and the line is rebuilt each time the count of days since a new game changes.
 */
using TMPro;
using UniRx;
using UnityEngine;

public class SaleItemText : MonoBehaviour
{
	[SerializeField]
	private DateTimeManager dateTimeManager;

	[SerializeField]
	private TextMeshProUGUI Text_SaleItem;

	private string sellingTwiceWord;

	private string noneWord;

	private string fireWord;

	private string waterWord;

	private string grassWord;

	private string attributeWord;

	private void Start()
	{
		// Each lookup falls back to an empty string, so a missing translation leaves a gap in the
		// text instead of failing.
		sellingTwiceWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.SellingTwice) ?? "";
		noneWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.None) ?? "";
		fireWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Fire) ?? "";
		waterWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Water) ?? "";
		grassWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Grass) ?? "";
		attributeWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Attribute) ?? "";
		// The count of days drives the refresh, but the text is chosen from the day of the month
		// of the current date.
		dateTimeManager.RPDateCountFromNewGame.ObserveEveryValueChanged(a => a.Value).Subscribe(_ =>
		{
			SetSaleItem(GetSaleItem(dateTimeManager.RPDateTime.Value.Day));
		}).AddTo(gameObject);
	}

	private void SetSaleItem(string saleItem)
	{
		Text_SaleItem.text = saleItem;
	}

	/// <summary>
	/// The day of the month modulo 7 picks the attribute: 1 none, 2 grass, 3 water, 4 fire.
	/// Remainders 0, 5 and 6 give an empty string, so no sale shows. For example, day 15 gives 1
	/// (no attribute), day 18 gives 4 (fire), and day 14 gives 0 (nothing).
	/// </summary>
	private string GetSaleItem(int day)
	{
		return (day % 7) switch
		{
			1 => sellingTwiceWord + ": " + attributeWord + " " + noneWord, 
			2 => sellingTwiceWord + ": " + attributeWord + " " + grassWord, 
			3 => sellingTwiceWord + ": " + attributeWord + " " + waterWord, 
			4 => sellingTwiceWord + ": " + attributeWord + " " + fireWord, 
			_ => "", 
		};
	}
}
