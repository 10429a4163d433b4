/*
 * Keeps the current BaseStatus in step with the main character's level. Each level value is looked
 * up in the base-status CSV table and published through RPBaseStatus, and a second subscription to
 * the same level plays the level-up sound effect.
 */
using System.Linq;
using UniRx;
using UnityEngine;

public class BaseStatusManager : MonoBehaviour
{
    [SerializeField] private MainCharaStatusManager mainCharaStatusManager;

    public IReadOnlyReactiveProperty<BaseStatus> RPBaseStatus
    {
        get { return rpBaseStatus; }
    }

    private ReactiveProperty<BaseStatus> rpBaseStatus = new ReactiveProperty<BaseStatus>(null);

    void Start()
    {
        //レベル取得
        mainCharaStatusManager.RPLevel
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(value => {
                // Rereads the table on every level change; a level with no matching row publishes
                // null.
                BaseStatus baseStatus = LoadCSVUtils.LoadBaseStatusList().FirstOrDefault(a => a.level == value);
                SetBaseStatus(baseStatus);
            })
            .AddTo(gameObject);

        //レベルアップ時にSEを鳴らす（ニューゲームなら1回、ロード時は2回の通知をスキップ）
        int skipCount = SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.isNewGame ? 1 : 2;
        // ObserveEveryValueChanged also emits the level current at subscription, so Skip(1) drops
        // that value; for a loaded game the next change is dropped as well.
        mainCharaStatusManager.RPLevel
            .ObserveEveryValueChanged(a => a.Value)
            .Skip(skipCount)
            .Subscribe(value => {
                SEController.LevelUp();
            })
            .AddTo(gameObject);
    }

    /// <summary>
    /// 基礎ステータスセット
    /// </summary>
    /// <param name="baseStatus">ステータス</param>
    public void SetBaseStatus(BaseStatus baseStatus)
    {
        rpBaseStatus.Value = baseStatus;
    }
}
