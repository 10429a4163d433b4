/*
 * Tracks the set of active game states and derives two flags from it. Time may run only while no
 * time-stopping state is in the set, and the shop counts as open only while OpeningShop is in it.
 * Start seeds the flags and the shop state from save data before subscribing, and each later add,
 * remove or clear of a state recomputes both flags. Speed, refining and story flags are plain
 * settable properties.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Constants;
using System.Linq;

public class GameManager : MonoBehaviour
{
    // ゲームが開始されているか
    private ReactiveProperty<bool> rpCanStartTime = new ReactiveProperty<bool>(true);
    // ショップを開店中か
    private ReactiveProperty<bool> rpIsOpeningShop = new ReactiveProperty<bool>(true);
    // 削導中か
    private ReactiveProperty<bool> rpIsRefining = new ReactiveProperty<bool>(false);
    // ゲームのスピード
    private ReactiveProperty<CGameSpeed> rpCGameSpeed = new ReactiveProperty<CGameSpeed>(CGameSpeed.NORMAL);
    // 追加一周目のストーリーを読んだか
    private ReactiveProperty<bool> rpHasReadAddedFirstStory = new ReactiveProperty<bool>(false);
    // ゲームの状態
    private ReactiveCollection<CGameState> rpCGameStates = new ReactiveCollection<CGameState>();
    // 時間を止める状態
    private List<CGameState> timeStopGameStates = new List<CGameState>
    {
        CGameState.Introducing,
        CGameState.GameOver,
        CGameState.GameClear,
        CGameState.DragingItem,
        CGameState.Refining,
        CGameState.SelectingDungeon,
        CGameState.System,
        CGameState.DungeonClearSerif,
        CGameState.Help,
    };
    // 開店状態
    private List<CGameState> openingShopGameStates = new List<CGameState>
    {
        CGameState.OpeningShop,
    };

    public IReadOnlyReactiveProperty<bool> RPCanStartTime => rpCanStartTime;

    public IReadOnlyReactiveProperty<bool> RPIsRefining => rpIsRefining;

    public IReadOnlyReactiveProperty<CGameSpeed> RPCGameSpeed => rpCGameSpeed;

    public IReadOnlyReactiveProperty<bool> RPIsOpeningShop => rpIsOpeningShop;

    public IReadOnlyReactiveProperty<bool> RPHasReadAddedFirstStory => rpHasReadAddedFirstStory;

    public IReadOnlyReactiveCollection<CGameState> RPCGameStates => rpCGameStates;

    // Start is called before the first frame update
    void Start()
    {
        SetCanStartTimeValue(false);
        // With a loaded game the value goes from true to false and back to true, so any subscriber
        // attached by then sees both changes. With a new game it ends false.
        SetCanStartTimeValue(!SaveDataLoadingManager.Instance.isNewGame);
        // OpeningShop is added below before the count subscriptions exist, and ObserveCountChanged
        // does not replay the current count. That is why the flag is set here directly instead of
        // being derived from the set.
        SetIsOpeningShop(GetInitIsOpeningShop(SaveDataLoadingManager.Instance.isNewGame));
        if (GetInitIsOpeningShop(SaveDataLoadingManager.Instance.isNewGame))
        {
            AddGameStates(CGameState.OpeningShop);
        }
        SetHasReadAddedFirstStory(GetInitHasReadAddedFirstStory(SaveDataLoadingManager.Instance.isNewGame));

        RPCGameStates.ObserveCountChanged()
        .Subscribe(_ =>
        {
            // Recomputed on each count change. For example, the states {OpeningShop, Help} contain
            // Help, so time stops; removing Help leaves {OpeningShop}, and time may run again.
            bool hasNoTimeStopState = RPCGameStates.Where(c => timeStopGameStates.Contains(c)).Count() == 0;
            SetCanStartTimeValue(hasNoTimeStopState);
        })
        .AddTo(this.gameObject);

        RPCGameStates.ObserveCountChanged()
        .Subscribe(_ => {
            // Only the presence of OpeningShop matters; the other states in the set have no effect
            // on this flag.
            bool isOpeningShopTarget = RPCGameStates.Where(c => openingShopGameStates.Contains(c)).Count() != 0;
            SetIsOpeningShop(isOpeningShopTarget);
        })
        .AddTo(gameObject);
    }

    /// <summary>
    /// A new game starts with the shop open, and a loaded game restores the saved flag.
    /// </summary>
    private bool GetInitIsOpeningShop(bool isNewGame)
    {
        if (isNewGame)
        {
            return true;
        }
        else
        {
            return SaveDataLoadingManager.Instance.GetCurrentSaveData().IsOpeningShop;
        }
    }

    private bool GetInitHasReadAddedFirstStory(bool isNewGame)
    {
        if (isNewGame)
        {
            return false;
        }
        else
        {
            return SaveDataLoadingManager.Instance.GetCurrentSaveData().HasReadAddedFirstStory;
        }
    }

    public void SetGameSpeedValue(CGameSpeed gameSpeed)
    {
        this.rpCGameSpeed.Value = gameSpeed;
    }
    
    public void SetCanStartTimeValue(bool canStartTime)
    {
        this.rpCanStartTime.Value = canStartTime;
    }

    public void SetRPIsRefining(bool isRefining)
    {
        this.rpIsRefining.Value = isRefining;
    }

    public void SetIsOpeningShop(bool isOpeningShop)
    {
        this.rpIsOpeningShop.Value = isOpeningShop;
    }

    public void SetHasReadAddedFirstStory(bool hasReadAddedFirstStory)
    {
        this.rpHasReadAddedFirstStory.Value = hasReadAddedFirstStory;
    }

    // ゲーム状態の追加
    public void AddGameStates(CGameState value)
    {
        // 重複確認
        if (rpCGameStates.Where(a => a == value).Count() == 0)
        {
            // Each state is kept at most once. A single RemoveGameStates call therefore removes it
            // fully, and adding a state that is already present triggers no recomputation.
            rpCGameStates.Add(value);
        }
    }

    public void RemoveGameStates(CGameState value)
    {
        // 削除確認
        if (rpCGameStates.Where(a => a == value).Count() != 0)
        {
            // A state that is not present is skipped, so no count change and no recomputation
            // follows.
            rpCGameStates.Remove(value);
        }
    }

    // ゲームの状態の初期化
    public void InitializeGameState()
    {
        // Cleared in place, so the subscriptions made in Start see the change.
        this.rpCGameStates.Clear();
    }
}
