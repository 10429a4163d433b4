/*
 * Swaps this text's font whenever the current language changes, using the font chosen for the
 * serialized font kind. The watch polls each frame, fires once at start, and ends when the
 * GameObject is destroyed.
 */
using UnityEngine;
using TMPro;
using UniRx;

[RequireComponent(typeof(TextMeshProUGUI))]
public class TranslationFont : MonoBehaviour
{
    [SerializeField]
    private Constants.CFont cFont;

    private void Start()
    {
        SingletonMonoBehaviour<LanguageSetting>
            .Instance
            .RPCLanguage
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(value =>
            {
                GetComponent<TextMeshProUGUI>().font = SingletonMonoBehaviour<TranslationController>
                    .Instance
                    .GetTranslationFont(
                        value,
                        this.cFont
                    );
            })
            .AddTo(this.gameObject);
    }
}
