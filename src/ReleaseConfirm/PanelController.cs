/*
 * Drives a confirmation panel for unlocking a dungeon. Start loads the dungeon list, sets the
 * speaker name and hides the panel; DisplayModal then picks a dungeon by id, fills in a translated
 * prompt with its name and required gold, and shows the action and cancel buttons.
 * SuccessfulRelease and FailedToRelease replace the text, hide the buttons, show the cursor and
 * wait for input before ReturnDungeonSelect reopens the dungeon menu and deactivates this object.
 * The dungeon field carries the selection from DisplayModal to SuccessfulRelease, so DisplayModal
 * has to run first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace ReleaseConfirm{
    public class PanelController : MonoBehaviour
    {
        [SerializeField]
        private DungeonMenuManager dungeonMenuManager;

        [SerializeField]
        private DungeonManager dungeonManager;

        [SerializeField]
        private TextMeshProUGUI Text_Talker;

        [SerializeField]
        private TextMeshProUGUI Text_TalkContent;

        [SerializeField]
        private Image Image_Cursor;

        [SerializeField]
        private DungeonButton dungeonButton;

        [SerializeField]
        private ActionButton actionButton;

        [SerializeField]
        private CancelButton cancelButton;
        private CanvasGroup canvasGroup;

        private List<Dungeon> dungeonList;

        private Dungeon dungeon;

        private void Awake()
        {
            // Fetched in Awake so that SetPanelEnabled, called from Start, already has the
            // CanvasGroup on this same object.
            canvasGroup = GetComponent<CanvasGroup>();
        }

        private void Start()
        {
            dungeonList = LoadCSVUtils.LoadDungeonList();

            //話者設定
            Text_Talker.text = CharacterUtils.GetCharaName(Constants.CCharacter.SISTER);

            //初期化
            SetPanelEnabled(true);
            // Alpha is set to 1 before deactivating, so the panel is fully visible whenever the
            // object is activated again; visibility is then controlled only by SetActive.
            SetActive(false);
        }

        /// <summary>
        /// 解放の確認モーダルを表示
        /// </summary>
        /// <param name="dungeonId"></param>
        public void DisplayModal(int dungeonId)
        {
            //解放予定のダンジョンをセット
            SetDungeon(dungeonId);

            //初期条件
            SetCursorEnabled(false);
            SetButtonsEnabled(true);

            // An id missing from dungeonList leaves dungeon null, so the buttons are hidden and
            // the text and required gold keep their previous values.
            if (dungeon == null)
            {
                SetButtonsEnabled(false);
                return;
            }

            // The sister event tweet with Id 12 is a template; its parameters are the dungeon name
            // (empty string if null) and the required gold as text, e.g. 500 becomes "500".
            string textContent = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationWordWithParamList(LoadCSVUtils.LoadSisterEventTweets().FirstOrDefault(a => a.Id == 12).Content, new List<string>(){ dungeon.Name ?? "", $"{dungeon.RequiredGold}" });

            SetTextContent(textContent);

            actionButton.SetRequiredGold(dungeon.RequiredGold);
        }

        /// <summary>
        /// 解放成功
        /// </summary>
        public async void SuccessfulRelease()
        {
            string textContent = LoadCSVUtils.LoadSisterEventTweets().FirstOrDefault(a => a.Id == 13).Content;

            SetTextContent(textContent);

            SetCursorEnabled(true);
            SetButtonsEnabled(false);

            // Only a successful release records the dungeon id with the dungeon manager.
            dungeonManager.AddReleasedDungeonId(dungeon.Id);

            // Polled on each Update; a space, enter or left-click press in any frame continues to
            // the return step.
            await UniTask.WaitUntil(() => Keyboard.current.spaceKey.wasPressedThisFrame || Keyboard.current.enterKey.wasPressedThisFrame || Mouse.current.leftButton.wasPressedThisFrame, PlayerLoopTiming.Update);

            ReturnDungeonSelect();
        }

        /// <summary>
        /// 解放失敗
        /// </summary>
        public async void FailedToRelease()
        {
            string textContent = LoadCSVUtils.LoadSisterEventTweets().FirstOrDefault(a => a.Id == 14).Content;

            SetTextContent(textContent);

            SetCursorEnabled(true);
            SetButtonsEnabled(false);

            await UniTask.WaitUntil(() => Keyboard.current.spaceKey.wasPressedThisFrame || Keyboard.current.enterKey.wasPressedThisFrame || Mouse.current.leftButton.wasPressedThisFrame, PlayerLoopTiming.Update);

            ReturnDungeonSelect();
        }

        /// <summary>
        /// ダンジョン選択に戻る
        /// </summary>
        public void ReturnDungeonSelect()
        {
            dungeonButton.OpenDungeonMenu();
            SetActive(false);
        }

        public void SetTextContent(string text)
        {
            Text_TalkContent.text = text;
        }

        public void SetPanelEnabled(bool enabled)
        {
            // Convert.ToInt32 maps true to 1 and false to 0, so the panel is either fully opaque
            // or fully transparent, with no fade.
            canvasGroup.alpha = Convert.ToInt32(enabled);
        }

        public void SetCursorEnabled(bool enabled)
        {
            Image_Cursor.enabled = enabled;
        }

        public void SetButtonsEnabled(bool enabled)
        {
            actionButton.SetEnabled(enabled);
            cancelButton.SetEnabled(enabled);
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        public void SetDungeon(int dungeonId)
        {
            // List.Find returns the first dungeon whose Id matches, or null when none does.
            dungeon = dungeonList.Find(a => a.Id == dungeonId);
        }
    }
}
