using System;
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
		((IObservable<int>)((IReadOnlyReactiveProperty<int>)mainCharaStatusManager.RPHp).ObserveEveryValueChanged((IReadOnlyReactiveProperty<int> a) => a.Value)).Subscribe((Action<int>)delegate(int hp)
		{
			((TMP_Text)Text_hp).text = $"HP: {hp} / {mainCharaStatusManager.RPMaxHp}";
		}).AddTo(((Component)this).gameObject);
		((IObservable<int>)((IReadOnlyReactiveProperty<int>)mainCharaStatusManager.RPMaxHp).ObserveEveryValueChanged((IReadOnlyReactiveProperty<int> a) => a.Value)).Subscribe((Action<int>)delegate(int maxHp)
		{
			((TMP_Text)Text_hp).text = $"HP: {mainCharaStatusManager.RPHp} / {maxHp}";
		}).AddTo(((Component)this).gameObject);
	}
}
