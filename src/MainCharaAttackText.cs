/*
 * Shows the main character's attack with a translated label and refreshes it whenever the attack
 * value changes.
 */
using TMPro;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class MainCharaAttackText : MonoBehaviour
{
	[SerializeField]
	private MainCharaStatusManager mainCharaStatusManager;

	private TextMeshProUGUI Text_attack;

	/// <summary>
	/// The component is cached in Awake so it is ready before Start subscribes.
	/// </summary>
	private void Awake()
	{
		Text_attack = GetComponent<TextMeshProUGUI>();
	}

	private void Start()
	{
		// The label is translated once, so a later language change is not reflected.
		string translationUICommonWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Attack);
		mainCharaStatusManager.RPAttack.ObserveEveryValueChanged(a => a.Value).Subscribe(attack =>
		{
			Text_attack.text = $"{translationUICommonWord}: {attack}";
		}).AddTo(gameObject);
	}
}
