/*
 * Keeps this text showing the translated word for its serialized key in the current language.
 * ObserveEveryValueChanged checks the value each frame and emits the first value at once, so the
 * text is set at Start and after each language change. AddTo ends the watch with the GameObject.
 */
using UnityEngine;
using TMPro;
using UniRx;

[RequireComponent(typeof(TextMeshProUGUI))]
public class TranslationText : MonoBehaviour
{
    [SerializeField]
    private Translation.UICommonWordsKey uiCommonWordsKey;

    private void Start()
    {
        SingletonMonoBehaviour<LanguageSetting>
            .Instance
            .RPCLanguage
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(value =>
            {
                GetComponent<TextMeshProUGUI>().text = SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationUICommonWord(
                        value,
                        this.uiCommonWordsKey
                    );
            })
            .AddTo(this.gameObject);
    }
}
