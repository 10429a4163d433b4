using System;
using TMPro;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class CapitalText : MonoBehaviour
{
	[SerializeField]
	private CapitalManager capitalManager;

	private TextMeshProUGUI Text_Capital;

	private void Start()
	{
		Text_Capital = GetComponent<TextMeshProUGUI>();
		((IObservable<int>)((IReadOnlyReactiveProperty<int>)capitalManager.RPCapital).ObserveEveryValueChanged((IReadOnlyReactiveProperty<int> a) => a.Value)).Subscribe((Action<int>)delegate(int value)
		{
			((TMP_Text)Text_Capital).text = value.ToString("N0") + " G";
		}).AddTo(((Component)this).gameObject);
	}
}
