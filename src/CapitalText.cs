/*
 * Shows the player's capital as a number with grouping separators and a " G" suffix, and updates
 * it whenever the value changes.
 */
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
		capitalManager.RPCapital.ObserveEveryValueChanged(a => a.Value).Subscribe(value =>
		{
			// "N0" uses the current culture with no decimals, so 1234567 shows as "1,234,567 G"
			// under en-US.
			Text_Capital.text = value.ToString("N0") + " G";
		}).AddTo(gameObject);
	}
}
