/*
 * Builds the confirmation text for a save slot, and the wording depends on the active scene. In
 * the Game scene it asks about overwriting the slot. In the Title scene it asks about loading it.
 * Callers store the slot with SetSaveDataId and then call SetDescription.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(TextMeshProUGUI))]
public class ConfirmDescriptionText : MonoBehaviour
{
	private TextMeshProUGUI Text_Description;

	/// <summary>
	/// Defaults to 0 until SetSaveDataId is called, so SetDescription called first would show slot
	/// 0.
	/// </summary>
	public int saveDataId { get; private set; }

	public void SetSaveDataId(int value)
	{
		saveDataId = value;
	}

	private void Start()
	{
		Text_Description = GetComponent<TextMeshProUGUI>();
	}

	/// <summary>
	/// The branch is chosen by comparing the active scene's name with the enum names. In any other
	/// scene the text is left as it was. This also needs Start to have cached the component.
	/// </summary>
	public void SetDescription()
	{
		if (SceneManager.GetActiveScene().name == Constants.CScene.Game.ToString())
		{
			string translationUICommonWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.OverwriteSaveData);
			Text_Description.text = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationWordWithParamList(translationUICommonWord, new List<string> { string.Format("{0}", saveDataId) });
		}
		else if (SceneManager.GetActiveScene().name == Constants.CScene.Title.ToString())
		{
			string translationUICommonWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.LoadSaveData);
			Text_Description.text = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationWordWithParamList(translationUICommonWord, new List<string> { string.Format("{0}", saveDataId) });
		}
	}
}
