/*
 * Shows the main character's level with a translated label and refreshes it whenever the level
 * changes.
 */
using TMPro;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class MainCharaLevelText : MonoBehaviour
{
	[SerializeField]
	private MainCharaStatusManager mainCharaStatusManager;

	private TextMeshProUGUI Text_level;

	/// <summary>
	/// The component is cached in Awake so it is ready before Start subscribes.
	/// </summary>
	private void Awake()
	{
		Text_level = GetComponent<TextMeshProUGUI>();
	}

	private void Start()
	{
		// The label is translated once, so a later language change is not reflected.
		string translationUICommonWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Level);
		mainCharaStatusManager.RPLevel.ObserveEveryValueChanged(a => a.Value).Subscribe(level =>
		{
			Text_level.text = $"{translationUICommonWord}: {level}";
		}).AddTo(gameObject);
	}
}
