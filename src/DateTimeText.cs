/*
 * Shows the in-game date and time, formatted by the current language setting, and refreshes it
 * whenever the date value changes.
 */
using System.Globalization;
using TMPro;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class DateTimeText : MonoBehaviour
{
	[SerializeField]
	private DateTimeManager dateTimeManager;

	private TextMeshProUGUI Text_DateTime;

	private void Start()
	{
		Text_DateTime = GetComponent<TextMeshProUGUI>();
		dateTimeManager.RPDateTime.ObserveEveryValueChanged(a => a.Value).Subscribe(value =>
		{
			// The language is read on each emission, so a language switch shows only at the next
			// date change. JA, CHS and unknown languages use a two-digit year/month/day pattern
			// with kanji and a 24-hour clock. EN puts the day first with a 12-hour clock and
			// AM/PM.
			switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
			{
			case Constants.CLanguage.JA:
			{
				CultureInfo culture = new CultureInfo("ja-JP");
				Text_DateTime.text = value.ToString("yy年MM月dd日 HH:mm", culture);
				break;
			}
			case Constants.CLanguage.EN:
			{
				CultureInfo culture = new CultureInfo("en-US");
				Text_DateTime.text = value.ToString("dd/MM/yy hh:mm tt", culture);
				break;
			}
			case Constants.CLanguage.CHS:
			{
				CultureInfo culture = new CultureInfo("zh-CHS");
				Text_DateTime.text = value.ToString("yy年MM月dd日 HH:mm", culture);
				break;
			}
			default:
				Text_DateTime.text = value.ToString("yy年MM月dd日 HH:mm");
				break;
			}
		}).AddTo(gameObject);
	}
}
