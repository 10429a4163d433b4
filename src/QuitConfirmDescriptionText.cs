/*
 * Fills the quit confirmation with two translated lines, the quit question and the unsaved-data
 * warning, once at Start.
 */
using TMPro;
using UnityEngine;

public class QuitConfirmDescriptionText : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI description;

	private void Start()
	{
		string quitQuestion = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.DoseQuitGame);
		string unsavedDataWarning = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.UnsavedData);
		// The question comes first and the warning goes on the second line.
		description.text = quitQuestion + "\n" + unsavedDataWarning;
	}
}
