/*
 * Shows the current monster's attack value as a translated label followed by a colon and the
 * number, rewriting the text whenever the dungeon manager's monster changes. The translated word
 * is looked up once, in Start, for the language selected at that moment.
 */
using UnityEngine;
using TMPro;
using UniRx;
using UniRx.Triggers;
using EnemyInfo;
using Translation;
using Translation.Dungeon;

namespace EnemyInfo
{
    public class AttackText : TextBase
    {
        private void Awake()
        {
            InitGetComponent();
        }

        /// <summary>
        /// ObserveEveryValueChanged checks the monster every frame. A null monster is skipped, so
        /// the last text stays. The subscription is disposed with this GameObject.
        /// </summary>
        private void Start()
        {
            // get ui word
            string uiWord = SingletonMonoBehaviour<TranslationController>.Instance.
                GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, UICommonWordsKey.Attack);

            dungeonManager.RPMonster
                .ObserveEveryValueChanged(a => a.Value)
                .Where(a => a != null)
                .Subscribe(value =>
                {
                    SetText($"{uiWord}: {value.attack}");
                })
                .AddTo(this.gameObject);
        }
    }
}
