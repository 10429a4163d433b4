/*
 * Central store for a dungeon run: its state, current dungeon, round, monster and monster HP,
 * obtained items, and released and cleared dungeon ids. Each is exposed read-only as a reactive
 * property or collection that other components observe, and writes go only through the setter
 * methods. It also mirrors the game manager's start-time flag into CanBattle. IsAnimation is the
 * busy flag that the UI controllers set around their animations.
 */
using UnityEngine;
using UniRx;
using System.Collections.Generic;

public class DungeonManager : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    private ReactiveProperty<CDungeonState> rpDungeonState = new ReactiveProperty<CDungeonState>(CDungeonState.None);
    private ReactiveProperty<Dungeon> rpDungeon = new ReactiveProperty<Dungeon>();
    private ReactiveProperty<int> rpRound = new ReactiveProperty<int>(0); 
    private ReactiveProperty<DungeonAppearance> rpDungeonAppearance = new ReactiveProperty<DungeonAppearance>();
    private ReactiveProperty<Monster> rpMonster = new ReactiveProperty<Monster>();
    private ReactiveProperty<int> rpMonsterHp = new ReactiveProperty<int>(0);
    private ReactiveCollection<Item> rpObtainedItems = new ReactiveCollection<Item>();
    private ReactiveCollection<int> rpClearedDungeonIds = new ReactiveCollection<int>();
    private ReactiveCollection<int> rpReleasedDungeonIds = new ReactiveCollection<int>();
    public IReadOnlyReactiveProperty<CDungeonState> RPDungeonState { get { return rpDungeonState; } }
    public IReadOnlyReactiveProperty<Dungeon> RPDungeon { get { return rpDungeon; } }
    public IReadOnlyReactiveProperty<int> RPRound { get { return rpRound; } }
    public IReadOnlyReactiveProperty<DungeonAppearance> RPDungeonAppearance { get { return rpDungeonAppearance; } }
    public IReadOnlyReactiveProperty<Monster> RPMonster { get { return rpMonster; } }
    public IReadOnlyReactiveProperty<int> RPMonsterHp { get { return rpMonsterHp; } }
    public IReadOnlyReactiveCollection<Item> RPObtainedItems { get { return rpObtainedItems; } }
    public IReadOnlyReactiveCollection<int> RPClearedDungeonIds { get { return rpClearedDungeonIds; } }
    public IReadOnlyReactiveCollection<int> RPReleasedDungeonIds { get { return rpReleasedDungeonIds; } }
    public bool CanBattle { get; private set; }
    public bool IsAnimation { get; private set; }

    private void Start()
    {
        // ObserveEveryValueChanged polls the property every frame. AddTo ends the subscription
        // when this game object is destroyed.
        gameManager.RPCanStartTime.ObserveEveryValueChanged(a => a.Value)
            .Subscribe(value =>
            {
                CanBattle = value;
            }).AddTo(gameObject);
    }

    /// <summary>
    /// A ReactiveProperty notifies observers only when the new value differs from the current one,
    /// so setting the same state again raises nothing.
    /// </summary>
    public void SetDungeonState(CDungeonState dungeonState)
    {
        rpDungeonState.Value = dungeonState;
    }

    public void SetDungeon(Dungeon dungeon)
    {
        rpDungeon.Value = dungeon;
    }

    public void SetRound(int round)
    {
        rpRound.Value = round;
    }

    public void SetDungeonAppearance(DungeonAppearance dungeonAppearance)
    {
        rpDungeonAppearance.Value = dungeonAppearance;
    }

    public void SetMonster(Monster monster)
    {
        rpMonster.Value = monster;
    }

    public void ResetObtainedItems()
    {
        rpObtainedItems.Clear();
    }

    public void AddObtainedItem(Item item)
    {
        rpObtainedItems.Add(item);
    }

    public void SetIsAnimation(bool isAnimation)
    {
        IsAnimation = isAnimation;
    }

    public void SetMonsterHp(int hp)
    {
        rpMonsterHp.Value = hp;
    }

    /// <summary>
    /// HP is clamped at zero: HP 5 and damage 8 give -3, which is stored as 0. A negative damage
    /// raises HP.
    /// </summary>
    public void DecreaseMonsterHp(int damage)
    {
        var hp = rpMonsterHp.Value - damage;
        rpMonsterHp.Value = hp >= 0 ? hp : 0;
    }

    /// <summary>
    /// Appends every id as given. It does not clear the collection or skip duplicates, and it
    /// raises one add event per id.
    /// </summary>
    public void SetReleasedDungeonIds(List<int> releasedDungeonIds)
    {
        foreach (var releasedDungeonId in releasedDungeonIds)
        {
            rpReleasedDungeonIds.Add(releasedDungeonId);
        }
    }

    /// <summary>
    /// Ids already present are skipped, so this path adds and announces each id at most once.
    /// </summary>
    public void AddReleasedDungeonId(int releasedDungeonId)
    {
        if (!rpReleasedDungeonIds.Contains(releasedDungeonId))
        {
            rpReleasedDungeonIds.Add(releasedDungeonId);
        }
    }

    /// <summary>
    /// Works like SetReleasedDungeonIds: it appends all ids, with no clear and no duplicate check.
    /// </summary>
    public void SetClearedDungeonIds(List<int> cleardDungeonIds)
    {
        foreach (var cleardDungeonId in cleardDungeonIds)
        {
            rpClearedDungeonIds.Add(cleardDungeonId);
        }
    }

    public void AddCleardDungeonId(int cleardDungonId)
    {
        if (!rpClearedDungeonIds.Contains(cleardDungonId))
        {
            rpClearedDungeonIds.Add(cleardDungonId);
        }
    }
}
