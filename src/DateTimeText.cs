using System;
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
		((IObservable<DateTime>)((IReadOnlyReactiveProperty<DateTime>)dateTimeManager.RPDateTime).ObserveEveryValueChanged((IReadOnlyReactiveProperty<DateTime> a) => a.Value)).Subscribe((Action<DateTime>)delegate(DateTime value)
		{
			switch (SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value)
			{
			case Constants.CLanguage.JA:
			{
				// Japanese and Chinese use year, month and day order with the 24-hour clock, for
				// example "24年03月05日 14:30".
				CultureInfo provider4 = new CultureInfo("ja-JP");
				((TMP_Text)Text_DateTime).text = value.ToString("yy年MM月dd日 HH:mm", provider4);
				break;
			}
			case Constants.CLanguage.EN:
			{
				CultureInfo provider3 = new CultureInfo("en-US");
				((TMP_Text)Text_DateTime).text = value.ToString("dd/MM/yy hh:mm tt", provider3);
				break;
			}
			case Constants.CLanguage.CHS:
			{
				CultureInfo provider2 = new CultureInfo("zh-CHS");
				((TMP_Text)Text_DateTime).text = value.ToString("yy年MM月dd日 HH:mm", provider2);
				break;
			}
			default:
				((TMP_Text)Text_DateTime).text = value.ToString("yy年MM月dd日 HH:mm");
				break;
			}
		}).AddTo(((Component)this).gameObject);
	}
}
