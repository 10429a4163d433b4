/*
 * Fills the dungeon selection page. The tagged DungeonNameButton children form one page, and each
 * button shows the dungeon at its slot plus the page offset. A released dungeon shows its name in
 * the default color, and a locked one shows the translated not-released word in the locked color.
 * Slots past the end of the list are hidden. The page redraws when the menu page changes or when
 * an id is added to the released set.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class DungeonNameListController : MonoBehaviour
{
    [SerializeField] private Color defaultTextColor;
    [SerializeField] private Color lockedTextColor;
    [SerializeField] private DungeonManager dungeonManager;
    [SerializeField] private DungeonMenuManager dungeonMenuManager;
    private List<Dungeon> dungeonList;
    private List<DungeonNameButton> dungeonNameButtons;
    private int dungeonMenuCount;

    void Start()
    {
        dungeonList = LoadCSVUtils.LoadDungeonList();

        dungeonNameButtons = transform.EnumChildren()
            .Where(a => a.tag == Constants.CGameObjectTag.DungeonNameButton.ToString())
            .Select(a => a.GetComponent<DungeonNameButton>())
            .ToList();
        // The button count is the page size. It must be set before the first DisplayDungeonName
        // call, which uses it for both the loop and the page offset.
        dungeonMenuCount = dungeonNameButtons.Count;
        dungeonMenuManager.SetDungeonMenuLine(dungeonMenuCount);

        DisplayDungeonName();

        dungeonMenuManager.RPDungeonMenuPage.ObserveEveryValueChanged(a => a.Value)
            .Subscribe(dungeonMenuPage =>
            {
                DisplayDungeonName(dungeonMenuPage);
            }).AddTo(gameObject);

        dungeonManager.RPReleasedDungeonIds.ObserveAdd()
            .Subscribe(_ =>
            {
                DisplayDungeonName(dungeonMenuManager.RPDungeonMenuPage.Value);
            }).AddTo(gameObject);
    }

    /// <summary>
    /// Slot i shows list index i + page * dungeonMenuCount. For example, with 5 buttons, page 2 and
    /// 12 dungeons, slots 0 and 1 show indices 10 and 11, and slots 2 to 4 are disabled.
    /// </summary>
    private void DisplayDungeonName(int page = 0)
    {
        for (var i = 0; i < dungeonMenuCount; i++)
        {
            if (i + page * dungeonMenuCount >= dungeonList.Count)
            {
                dungeonNameButtons[i].SetEnabled(false);
            }
            else
            {
                dungeonNameButtons[i].SetEnabled(true);
                if (HasConditionsAchieved(i + page * dungeonMenuCount))
                {
                    var dungeonName = GetDungeonName(i + page * dungeonMenuCount);
                    dungeonNameButtons[i].SetDungeonName(dungeonName);
                    dungeonNameButtons[i].SetDungeonNameTextColor(defaultTextColor);
                    dungeonNameButtons[i].SetIsReleased(true);
                }
                else
                {
                    // Locked entries show the NotReleased word for the current language instead of
                    // the dungeon's name.
                    var dungeonName = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(
                        SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value,
                        Translation.UICommonWordsKey.NotReleased);
                    GetDungeonName(i + page * dungeonMenuCount);
                    dungeonNameButtons[i].SetDungeonName(dungeonName);
                    dungeonNameButtons[i].SetDungeonNameTextColor(lockedTextColor);
                    dungeonNameButtons[i].SetIsReleased(false);
                }
            }
        }
    }

    private string GetDungeonName(int index)
    {
        return dungeonList[index].Name;
    }

    /// <summary>
    /// A dungeon with no condition is always open. A PaymentGold dungeon counts as released when id
    /// index + 1 is in the released set, so index 0 checks id 1. Any other condition stays locked.
    /// </summary>
    private bool HasConditionsAchieved(int index)
    {
        switch (dungeonList[index].ReleaseCondition)
        {
            case Dungeons.CReleaseCondition.None:
                return true;

            case Dungeons.CReleaseCondition.PaymentGold:
                if (dungeonManager.RPReleasedDungeonIds.Contains(index + 1)) return true;
                return false;

            default:
                return false;
        }
    }
}
