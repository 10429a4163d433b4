/*
 * Shows the main character's defense with a translated label and refreshes it whenever the defense
 * value changes.
 */
using TMPro;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class MainCharaDefenseText : MonoBehaviour
{
	[SerializeField]
	private MainCharaStatusManager mainCharaStatusManager;

	private TextMeshProUGUI Text_defense;

	/// <summary>
	/// The component is cached in Awake so it is ready before Start subscribes.
	/// </summary>
	private void Awake()
	{
		Text_defense = GetComponent<TextMeshProUGUI>();
	}

	private void Start()
	{
		// The label is translated once, so a later language change is not reflected.
		string translationUICommonWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Defense);
		mainCharaStatusManager.RPDefense.ObserveEveryValueChanged(a => a.Value).Subscribe(defense =>
		{
			Text_defense.text = $"{translationUICommonWord}: {defense}";
		}).AddTo(gameObject);
	}
}
