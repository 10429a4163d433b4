using System;
using TMPro;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class MainCharaDefenseText : MonoBehaviour
{
	[SerializeField]
	private MainCharaStatusManager mainCharaStatusManager;

	private TextMeshProUGUI Text_defense;

	private void Awake()
	{
		Text_defense = GetComponent<TextMeshProUGUI>();
	}

	private void Start()
	{
		// The label is read once, so a later language change is not shown.
		string translationUICommonWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Defense);
		((IObservable<int>)((IReadOnlyReactiveProperty<int>)mainCharaStatusManager.RPDefense).ObserveEveryValueChanged((IReadOnlyReactiveProperty<int> a) => a.Value)).Subscribe((Action<int>)delegate(int defense)
		{
			((TMP_Text)Text_defense).text = $"{translationUICommonWord}: {defense}";
		}).AddTo(((Component)this).gameObject);
	}
}
