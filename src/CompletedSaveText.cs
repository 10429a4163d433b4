/*
 * Shows a translated "saving completed" message with the save slot number filled in. It can also
 * blank that message.
 */
using System.Collections.Generic;
using TMPro;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class CompletedSaveText : MonoBehaviour
{
	private TextMeshProUGUI Text_Description;

	/// <summary>
	/// The text component is only cached here, so Initialize and SetText work only after Start has
	/// run.
	/// </summary>
	private void Start()
	{
		Text_Description = GetComponent<TextMeshProUGUI>();
	}

	public void Initialize()
	{
		Text_Description.text = "";
	}

	public void SetText(int saveDataId)
	{
		string translationUICommonWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.SavingCompleted);
		// The slot id is passed as the only entry of the parameter list used to fill the
		// translated template.
		Text_Description.text = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationWordWithParamList(translationUICommonWord, new List<string> { $"{saveDataId}" });
	}
}
