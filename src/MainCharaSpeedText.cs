/*
 * Shows the main character's speed with a translated label and refreshes it whenever the speed
 * changes.
 */
using TMPro;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class MainCharaSpeedText : MonoBehaviour
{
	[SerializeField]
	private MainCharaStatusManager mainCharaStatusManager;

	private TextMeshProUGUI Text_speed;

	/// <summary>
	/// The component is cached in Awake so it is ready before Start subscribes.
	/// </summary>
	private void Awake()
	{
		Text_speed = GetComponent<TextMeshProUGUI>();
	}

	private void Start()
	{
		// The label is translated once, so a later language change is not reflected.
		string translationUICommonWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Speed);
		mainCharaStatusManager.RPSpeed.ObserveEveryValueChanged(a => a.Value).Subscribe(speed =>
		{
			Text_speed.text = $"{translationUICommonWord}: {speed}";
		}).AddTo(gameObject);
	}
}
