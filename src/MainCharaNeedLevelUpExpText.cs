/*
 * Shows the experience still needed to level up, with a translated label, and refreshes it
 * whenever that amount changes.
 */
using TMPro;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class MainCharaNeedLevelUpExpText : MonoBehaviour
{
	[SerializeField]
	private MainCharaStatusManager mainCharaStatusManager;

	private TextMeshProUGUI Text_Exp;

	/// <summary>
	/// The component is cached in Awake so it is ready before Start subscribes.
	/// </summary>
	private void Awake()
	{
		Text_Exp = GetComponent<TextMeshProUGUI>();
	}

	private void Start()
	{
		// The label is translated once, so a later language change is not reflected.
		string translationUICommonWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.LevelUp);
		mainCharaStatusManager.RPNeedLevelUpExp.ObserveEveryValueChanged(a => a.Value).Subscribe(exp =>
		{
			Text_Exp.text = $"{translationUICommonWord}: {exp}";
		}).AddTo(gameObject);
	}
}
