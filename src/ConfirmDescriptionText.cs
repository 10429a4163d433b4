using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Asks for confirmation of an action on a save slot; the wording depends on the active scene.
/// </summary>
[RequireComponent(typeof(TextMeshProUGUI))]
public class ConfirmDescriptionText : MonoBehaviour
{
	private TextMeshProUGUI Text_Description;

	public int saveDataId { get; private set; }

	/// <summary>
	/// Set the slot before calling SetDescription, since the id is read only when the text is
	/// built.
	/// </summary>
	public void SetSaveDataId(int value)
	{
		saveDataId = value;
	}

	private void Start()
	{
		Text_Description = GetComponent<TextMeshProUGUI>();
	}

	public void SetDescription()
	{
		// In the game scene, picking a slot overwrites it, so the overwrite prompt is shown.
		if (SceneManager.GetActiveScene().name == Constants.CScene.Game.ToString())
		{
			string translationUICommonWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.OverwriteSaveData);
			TranslationController instance = SingletonMonoBehaviour<TranslationController>.Instance;
			string translationWord = translationUICommonWord;
			string[] obj = new string[1] { string.Format("{0}", (object)saveDataId) };
			List<string> paramList = new List<string>();
			paramList.AddRange(obj);
			string translationWordWithParamList = instance.GetTranslationWordWithParamList(translationWord, paramList);
			((TMP_Text)Text_Description).text = translationWordWithParamList;
		}
		else if (SceneManager.GetActiveScene().name == Constants.CScene.Title.ToString())
		{
			string translationUICommonWord2 = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.LoadSaveData);
			TranslationController instance2 = SingletonMonoBehaviour<TranslationController>.Instance;
			string translationWord2 = translationUICommonWord2;
			string[] obj2 = new string[1] { string.Format("{0}", (object)saveDataId) };
			List<string> paramList2 = new List<string>();
			paramList2.AddRange(obj2);
			string translationWordWithParamList2 = instance2.GetTranslationWordWithParamList(translationWord2, paramList2);
			((TMP_Text)Text_Description).text = translationWordWithParamList2;
		}
	}
}
