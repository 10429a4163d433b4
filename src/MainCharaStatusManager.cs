/*
 * Holds the main character's level, experience, HP and combat stats as reactive properties and
 * keeps them in step with save data, base status, equipment and the clock. Start loads the
 * starting values from new-game defaults or the current save, then subscribes to several sources.
 * Base-status or equipment changes recompute max HP, attack, defense and speed as base plus
 * equipment. Experience changes look up the level and the remaining experience in the base status
 * table, and a level change refills HP ten frames later. Each clock tick spent at home regenerates
 * a percentage of max HP.
 */
using UnityEngine;
using UniRx;
using System;
using System.Linq;
using Constants;

// メインキャラクターのすべてのデータを管理する
public class MainCharaStatusManager : MonoBehaviour
{
    [SerializeField] private DateTimeManager dateTimeManager;
    [SerializeField] private BaseStatusManager baseStatusManager;
    [SerializeField] private DungeonManager dungeonManager;

    /// <summary>
    /// Field initializers can use initLevel and initExp because they are constants, even though
    /// they are declared further down.
    /// </summary>
    private ReactiveProperty<int> rpLevel = new ReactiveProperty<int>(initLevel);
    private ReactiveProperty<int> rpExp = new ReactiveProperty<int>(initExp);
    private ReactiveProperty<int> rpNeedLevelUpExp = new ReactiveProperty<int>(initExp);
    /// <summary>
    /// HP and the combat stats stay at zero until Start and the subscriptions fill them in.
    /// </summary>
    private ReactiveProperty<int> rpHp = new ReactiveProperty<int>(0);
    private ReactiveProperty<int> rpMaxHp = new ReactiveProperty<int>(0);
    private ReactiveProperty<int> rpAttack = new ReactiveProperty<int>(0);
    private ReactiveProperty<int> rpDefense = new ReactiveProperty<int>(0);
    private ReactiveProperty<int> rpSpeed = new ReactiveProperty<int>(0);

    public IReadOnlyReactiveProperty<int> RPLevel 
    { 
        get { return rpLevel; }
    }
    public IReadOnlyReactiveProperty<int> RPExp 
    { 
        get { return rpExp; }
    }
    public IReadOnlyReactiveProperty<int> RPNeedLevelUpExp 
    { 
        get { return rpNeedLevelUpExp;}
    }
    public IReadOnlyReactiveProperty<int> RPHp
    { 
        get { return rpHp; }
    }
    public IReadOnlyReactiveProperty<int> RPMaxHp 
    { 
        get { return rpMaxHp; }
    }
    public IReadOnlyReactiveProperty<int> RPAttack 
    { 
        get { return rpAttack; }
    }
    public IReadOnlyReactiveProperty<int> RPDefense 
    { 
        get { return rpDefense; }
    }
    public IReadOnlyReactiveProperty<int> RPSpeed 
    { 
        get { return rpSpeed; }
    }

    // 初期値
    private const int initLevel = 1;
    private const int initExp = 0;

    private CommonConfig commonConfig;

    public void SetLevel(int level)
    {
        rpLevel.Value = level;
    }

    public void SetExp(int exp)
    {
        rpExp.Value = exp;
    }

    public void SetRPNeedLevelUpExp(int exp)
    {
        rpNeedLevelUpExp.Value = exp;
    }

    /// <summary>
    /// Negative HP is clamped to zero. There is no upper clamp here, so callers cap at max HP
    /// themselves, as the home regeneration below does.
    /// </summary>
    public void SetHP(int hp)
    {
        if(hp < 0)
        {
            rpHp.Value = 0;
        }
        else
        {
            rpHp.Value = hp;
        }
    }

    public void SetMaxHp(int maxHp)
    {
        rpMaxHp.Value = maxHp;
    }

    public void SetAttack(int attack)
    {
        rpAttack.Value = attack;
    }

    public void SetDefense(int defense)
    {
        rpDefense.Value = defense;
    }

    public void SetSpeed(int speed)
    {
        rpSpeed.Value = speed;
    }

    void Start()
    {
        // The config is loaded once here and reused by the clock handler for RecoveryPercent.
        commonConfig = LoadCSVUtils.LoadCommonConfig();
        var isNewGame = SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.isNewGame;

        SetLevel(GetInitLevel(isNewGame));
        SetExp(GetInitExp(isNewGame));
        // For a loaded game, max HP is rebuilt from the saved level plus saved equipment HP, while
        // HP itself comes straight from the save.
        SetMaxHp(GetInitMaxHp(isNewGame));
        SetHP(GetInitHp(isNewGame));

        // 基本ステータス変更時、装備品と合わせたステータスを更新する
        baseStatusManager.RPBaseStatus
            .ObserveEveryValueChanged(a => a.Value)
            .Skip(1)
            .Subscribe(
                value => 
                {
                    // Skip(1) drops the initial value, so only real base-status changes recompute;
                    // equipment values are read as they stand at that moment. Example: base hp 30
                    // plus equipment hp 5 gives max HP 35.
                    SetMaxHp(value.hp + EquipmentItemList.rpHP.Value);
                    SetAttack(value.attack + EquipmentItemList.rpAttack.Value);
                    SetDefense(value.defense + EquipmentItemList.rpDefense.Value);
                    SetSpeed(value.speed + EquipmentItemList.rpSpeed.Value);
                }
            ).AddTo(gameObject);

        // 合成ステータスを計算する
        Observable.CombineLatest(
            EquipmentItemList.rpHP, 
            EquipmentItemList.rpAttack, 
            EquipmentItemList.rpDefense, 
            EquipmentItemList.rpSpeed, 
            (hp, attack, defense, speed) => (hp, attack, defense, speed))
                .Subscribe(
                    value => 
                    {
                        // Item1 to Item4 follow the tuple order hp, attack, defense, speed; the
                        // base part is read from whatever base status is current.
                        SetMaxHp(value.Item1 + baseStatusManager.RPBaseStatus.Value.hp);
                        SetAttack(value.Item2 + baseStatusManager.RPBaseStatus.Value.attack);
                        SetDefense(value.Item3 + baseStatusManager.RPBaseStatus.Value.defense);
                        SetSpeed(value.Item4 + baseStatusManager.RPBaseStatus.Value.speed);
                    }
                ).AddTo(gameObject);
        
        // 経験値獲得時,レベルアップ時の経験値,レベルを更新
        rpExp
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(
                value =>
                {
                    // Runs on the initial value too, since there is no Skip, and reloads the table
                    // on every call. In list order, the level comes from the last row whose
                    // totalExp is at or below the experience. With rows at totalExp 0, 10 and 25
                    // and exp 12, the row at 10 is chosen. The first row above 12 is the one at
                    // 25, so needLevelUpExp is 25 - 12 = 13.
                    var level = LoadCSVUtils.LoadBaseStatusList()
                                                .LastOrDefault(a => value >= a.totalExp).level;

                    SetLevel(level);
                    
                    var needLevelUpExp = LoadCSVUtils.LoadBaseStatusList()
                                                .FirstOrDefault(a => value < a.totalExp).totalExp - value;

                    SetRPNeedLevelUpExp(needLevelUpExp);
                }
            ).AddTo(gameObject);

        // レベルアップ時、HPを全快する
        rpLevel
            .ObserveEveryValueChanged(a => a.Value)
            .Skip(1)
            .DelayFrame(10)
            .Subscribe(
                value => 
                {
                    // Skip(1) ignores the starting level. Full HP is base hp plus equipment hp,
                    // read after the ten-frame delay, so it uses the base status current at that
                    // time.
                    SetHP(baseStatusManager.RPBaseStatus.Value.hp + EquipmentItemList.rpHP.Value);
                }
            ).AddTo(gameObject);

        dateTimeManager.RPDateTime
            .ObserveEveryValueChanged(a => a.Value)
            .Skip(1)
            .Subscribe(
                value =>
                {
                    // Regeneration happens only while the dungeon state is None and HP is below
                    // max.
                    if(dungeonManager.RPDungeonState.Value == CDungeonState.None && RPHp.Value < rpMaxHp.Value)
                    {
                        var recoveryPercent = commonConfig.RecoveryPercent / 100f;
                        // Example: RecoveryPercent 5 and max HP 30 give 30 * 0.05 = 1.5, rounded
                        // up to 2; HP 29 would become 31 and is then capped to 30.
                        var recoveryHp = Mathf.CeilToInt(rpMaxHp.Value * recoveryPercent);
                        
                        // 最低でも1回復する
                        recoveryHp = recoveryHp >= 1 ? recoveryHp : 1;

                        // 拠点にいる時、時間ごとに設定の割合だけHPを回復する(小数点切り上げ)
                        var hp = RPHp.Value + recoveryHp;

                        // 回復してHPが最大値超える時、最大値にする
                        hp = hp <= rpMaxHp.Value ? hp : rpMaxHp.Value;

                        SetHP(hp);
                    }
                }
            ).AddTo(this.gameObject);
    }

    private int GetInitLevel(bool isNewGame)
    {
        if (isNewGame)
        {
            return initLevel;
        }
        else 
        {
            // A loaded game reads level, HP and experience from the current save, while a new game
            // uses the constants or the level-1 table row.
            return SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentSaveData().Level;
        }
    }

    private int GetInitHp(bool isNewGame)
    {
        if (isNewGame)
        {
            var baseStatusMaster = LoadCSVUtils.LoadBaseStatusList();
            // A new game starts at full HP: both HP and max HP are the level-1 row's hp, with no
            // equipment added.
            return baseStatusMaster.Find(i => i.level == initLevel).hp;
        } else 
        {
            return SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentSaveData().Hp;
        }
    }

    private int GetInitMaxHp(bool isNewGame)
    {
        if (isNewGame)
        {
            var baseStatusMaster = LoadCSVUtils.LoadBaseStatusList();
            return baseStatusMaster.Find(i => i.level == initLevel).hp;
        } else 
        {
            int recordedMaxHp = 0;
            // セーブデータの装備品のHPを加算
            SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentSaveData().EquipmentItems.ToList().ForEach(a =>{
                // Empty equipment slots are null in the save and add nothing.
                if (a != null)
                {
                    recordedMaxHp += a.hp;
                }
            });
            
            // セーブデータのレベルに応じてステータスを取得し、HPを加算
            var baseStatusMaster = LoadCSVUtils.LoadBaseStatusList();
            var recordedLevel = SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentSaveData().Level;
            // The saved level must have a row in the table, because the found row's hp is read
            // directly.
            recordedMaxHp += baseStatusMaster.Find(i => i.level == recordedLevel).hp;

            return recordedMaxHp;
        }
    }
    
    private int GetInitExp(bool isNewGame)
    {
        if (isNewGame)
        {
            return initExp;
        } else 
        {
            return SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentSaveData().Exp;
        }
    }
}
