/*
 * Drives one slot in a paged dungeon menu. The slot's dungeon number is page * DungeonMenuLine +
 * buttonNum + 1; for example, page 2, DungeonMenuLine 5 and slot 3 give 14. Reactive subscriptions
 * keep the cursor and the clear label in step with the selected slot, newly cleared dungeons and
 * page changes. A click either starts exploring a released dungeon or opens the release
 * confirmation modal, and in both cases closes the menu.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniRx;
using System.Linq;

public class DungeonNameButton : ButtonBase, IPointerEnterHandler
{
    [SerializeField] DungeonManager dungeonManager;
    [SerializeField] DungeonController dungeonController;
    [SerializeField] ReleaseConfirm.PanelController releaseConfirmPanel;
    [SerializeField] int buttonNum;
    [SerializeField] DungeonMenuManager dungeonMenuManager;
    [SerializeField] PanelController dungeonMenuPanel;
    [SerializeField] TextMeshProUGUI Text_DungeonName;
    [SerializeField] Image cursor;
    [SerializeField] TextMeshProUGUI Text_ClaerText;

    /// <summary>
    /// Stays false until SetIsReleased is called, so a click opens the confirmation modal by
    /// default.
    /// </summary>
    private bool isReleased;

    private void Start()
    {
        SetClearTextEnabled(false);

        // ObserveEveryValueChanged checks the value every frame. Each button compares the shared
        // selected index with its own, so exactly the matching slot shows the cursor.
        dungeonMenuManager.RPDungeonMenuButtonNum.ObserveEveryValueChanged(a => a.Value).
            Subscribe(
                selectedButtonNum =>
                {
                    cursor.enabled = selectedButtonNum == buttonNum;
                }).AddTo(gameObject);

        // Only newly added cleared ids are seen here. An id marks this slot only if it maps to
        // this slot on the page showing at that moment.
        dungeonManager.RPClearedDungeonIds.ObserveAdd().
            Subscribe(addEvent =>
            {
                if (addEvent.Value == this.buttonNum +
                dungeonMenuManager.RPDungeonMenuPage.Value * dungeonMenuManager.DungeonMenuLine + 1)
                    SetClearTextEnabled(true);
            }).AddTo(gameObject);

        //既にクリア済みのダンジョンの場合
        dungeonManager.RPClearedDungeonIds.ToList().ForEach(cleardDungeonId =>
        {
            if (cleardDungeonId == this.buttonNum + 1) SetClearTextEnabled(true);
        });

        //ページ変更時
        dungeonMenuManager.RPDungeonMenuPage.ObserveEveryValueChanged(a => a.Value).
                        Subscribe(dungeonMenuPage =>
                        {
                            // The label is recomputed from the cleared list on every page change,
                            // so a slot reused on another page does not keep the previous
                            // dungeon's label.
                            var actualDungeonNum = this.buttonNum + dungeonMenuManager.RPDungeonMenuPage.Value * dungeonMenuManager.DungeonMenuLine + 1;
                            if (dungeonManager.RPClearedDungeonIds.Contains(actualDungeonNum))
                            {
                                SetClearTextEnabled(true);
                            }
                            else
                            {
                                SetClearTextEnabled(false);
                            }
                        }).AddTo(gameObject);
    }

    /// <summary>
    /// Both branches close the menu over 0.2 seconds once their action has been started.
    /// </summary>
    public override void OnClick()
    {
        if (isReleased)
        {
            // The game state is switched to dungeon before exploration starts.
            dungeonMenuManager.GameStatesSetToDungeon();
            var dungeonNum = dungeonMenuManager.RPDungeonMenuPage.Value * dungeonMenuManager.DungeonMenuLine + buttonNum + 1;
            dungeonController.StartDungeonExploration(dungeonNum);
            dungeonMenuPanel.ClosePanel(0.2f);
        }
        else
        {
            var dungeonNum = dungeonMenuManager.RPDungeonMenuPage.Value * dungeonMenuManager.DungeonMenuLine + buttonNum + 1;
            releaseConfirmPanel.SetActive(true);
            releaseConfirmPanel.DisplayModal(dungeonNum);
            dungeonMenuPanel.ClosePanel(0.2f);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        SEController.TouchMenu();
        // Updating the shared selection index moves the cursor to this slot and removes it from
        // every other button through their subscriptions.
        dungeonMenuManager.SetDungeonMenuButtonNum(buttonNum);
    }

    public void SetDungeonName(string dungeonName)
    {
        Text_DungeonName.text = dungeonName;
    }

    public void SetIsReleased(bool isReleased)
    {
        this.isReleased = isReleased;
    }

    public void SetDungeonNameTextColor(Color color)
    {
        Text_DungeonName.color = color;
    }

    public void SetClearTextEnabled(bool enabled)
    {
        Text_ClaerText.enabled = enabled;
    }

    /// <summary>
    /// This toggles only the name text; the cursor and clear label are left as they are.
    /// </summary>
    public void SetEnabled(bool isEnabled)
    {
        Text_DungeonName.enabled = isEnabled;
    }
}
