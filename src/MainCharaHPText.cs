/*
 * Shows the main character's hit points as current over maximum, and updates when either value
 * changes.
 */
using TMPro;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class MainCharaHPText : MonoBehaviour
{
	[SerializeField]
	private MainCharaStatusManager mainCharaStatusManager;

	private TextMeshProUGUI Text_hp;

	private void Awake()
	{
		Text_hp = GetComponent<TextMeshProUGUI>();
	}

	private void Start()
	{
		// Two subscriptions rewrite the same line. A change to current HP or to maximum HP each
		// redraws the whole "HP: x / y" text, whichever changed last.
		mainCharaStatusManager.RPHp.ObserveEveryValueChanged(a => a.Value).Subscribe(hp =>
		{
			Text_hp.text = $"HP: {hp} / {mainCharaStatusManager.RPMaxHp}";
		}).AddTo(gameObject);
		mainCharaStatusManager.RPMaxHp.ObserveEveryValueChanged(a => a.Value).Subscribe(maxHp =>
		{
			Text_hp.text = $"HP: {mainCharaStatusManager.RPHp} / {maxHp}";
		}).AddTo(gameObject);
	}
}
