/*
 * Runs the battle as a state machine driven by BattleManager's battle state, with the dungeon
 * state turning battles on and off. Each turn calls DamageCalculator, changes HP through the
 * managers, awaits the attack animation, then returns the next state. The state handler applies it
 * only after CanBattle holds and the state is still the one it handled. Turn alternates between 0
 * and 1; at turn 0 equipment wears and the speed order is rebuilt. A win hands experience and
 * drops to DungeonManager and ends in Walk or Clear; a loss discards the haul and ends in
 * Suspension.
 */
using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using UniRx;
using UnityEngine;

public class BattleController : MonoBehaviour
{
    [SerializeField] DungeonManager dungeonManager;
    [SerializeField] BattleManager battleManager;
    [SerializeField] BattleAttackUIController battleAttackUIController;
    [SerializeField] MainCharaStatusManager mainCharaStatusManager;
    [SerializeField] ItemManager itemManager;
    [SerializeField] Dungeons.AnimConfig animConfig;
    DamageCalculator damageCalculator;
    System.Collections.Generic.List<Item> itemList;
    /// <summary>
    /// Built once and reused for every speed comparison.
    /// </summary>
    AgilityComparer agilityComparer = new AgilityComparer();
    /// <summary>
    /// Speed order for the current round, rebuilt by CompareSpeed at each turn 0; indexed by
    /// BattleManager.Turn, so it must exist before GetTurnFastSpeedChar reads it.
    /// </summary>
    System.Collections.Generic.List<int> orderList;
    void Start()
    {
        itemList = LoadCSVUtils.LoadItemList();
        var commonConfig = LoadCSVUtils.LoadCommonConfig();
        this.damageCalculator = new DamageCalculator(
            commonConfig
            );
        // Entering the Battle dungeon state starts a battle. Any other dungeon state forces None,
        // which also stops a running battle at its next state check.
        dungeonManager.RPDungeonState.ObserveEveryValueChanged(a => a.Value)
            .Subscribe(value =>
            {
                if (value == CDungeonState.Battle)
                {
                    battleManager.SetBattleState(CBattleState.Start);
                }
                else
                {
                    battleManager.SetBattleState(CBattleState.None);
                }
            }
            )
            .AddTo(gameObject);

        battleManager.RPBattleState.ObserveEveryValueChanged(a => a.Value)
          .Subscribe(async value =>
          {
              switch (value)
              {
                  case CBattleState.Start:
                      // BattleStartTime is in seconds and UniTask.Delay takes milliseconds, so 1.5
                      // becomes 1500.
                      await UniTask.Delay((int)(animConfig.BattleStartTime * 1000));
                      // Turn 0 makes GetTurnFastSpeedChar wear equipment and compute the speed
                      // order before the first attacker is chosen.
                      this.battleManager.SetTurn(0);
                      CBattleState nextBattleState = GetTurnFastSpeedChar();
                      await UniTask.WaitUntil(() => this.dungeonManager.CanBattle);
                      // The state may have changed during the awaits, for example to None when the
                      // dungeon ends. Re-checking keeps a stale handler from overwriting it.
                      if (this.battleManager.RPBattleState.Value == CBattleState.Start)
                      {
                          this.battleManager.SetBattleState(nextBattleState);
                      }
                      break;

                  case CBattleState.AllyTurn:
                      CBattleState battleStateAfterAlly = await this.StartAllyTurn();
                      await UniTask.WaitUntil(() => this.dungeonManager.CanBattle);
                      if (this.battleManager.RPBattleState.Value == CBattleState.AllyTurn)
                      {
                          // The state is observed by value, so AllyTurn followed by AllyTurn would
                          // not emit again. Passing through Wait for one frame makes the next
                          // state a visible change.
                          this.battleManager.SetBattleState(CBattleState.Wait);
                          await UniTask.DelayFrame(1);
                          this.battleManager.SetBattleState(battleStateAfterAlly);
                      }
                      break;

                  case CBattleState.EnemyTurn:
                      CBattleState battleStateAfterEnemy = await this.StartEnemyTurn();
                      await UniTask.WaitUntil(() => this.dungeonManager.CanBattle);

                      if (this.battleManager.RPBattleState.Value == CBattleState.EnemyTurn)
                      {
                          // Same Wait step as the ally branch, so a repeated EnemyTurn still fires
                          // the handler.
                          this.battleManager.SetBattleState(CBattleState.Wait);
                          await UniTask.DelayFrame(1);
                          this.battleManager.SetBattleState(battleStateAfterEnemy);
                      }
                      break;

                  case CBattleState.Won:
                      CDungeonState nextDungeonState = await GoNextRound();
                      await UniTask.WaitUntil(() => this.dungeonManager.CanBattle);
                      // Besides CanBattle, this waits for running animations to end before the
                      // dungeon moves on to Walk or Clear.
                      await UniTask.WaitUntil(() => !this.dungeonManager.IsAnimation);
                      if (this.battleManager.RPBattleState.Value == CBattleState.Won)
                      {
                          dungeonManager.SetDungeonState(nextDungeonState);
                      }
                      break;

                  case CBattleState.Loss:
                      // The haul is discarded at once, before the wait; only the dungeon state
                      // change is deferred and guarded.
                      CDungeonState dungeonStateAfterLoss = WithdrawDungeon();
                      await UniTask.WaitUntil(() => this.dungeonManager.CanBattle);
                      if (this.battleManager.RPBattleState.Value == CBattleState.Loss)
                      {
                          dungeonManager.SetDungeonState(dungeonStateAfterLoss);
                      }
                      break;

              }
          }
          )
          .AddTo(gameObject);
    }

    private CBattleState GetTurnFastSpeedChar()
    {
        // Turn 0 marks the start of a round, reached at battle start and again each time the turn
        // wraps from 1 back to 0.
        if (this.battleManager.Turn == 0)
        {
            var equipments = this.itemManager.RPEquipmentItemList.ToList();
            //バトル開始時にアイテムの所持数を一つ消費
            for (var i = 0; i < equipments.Count; i++)
            {
                if (equipments[i] == null) continue;
                // 使用回数が尽きた装備品は壊れて外れる
                if (equipments[i].availableCount <= 0)
                {
                    SEController.EquipmentBroke();
                    equipments[i] = null;
                }
                else
                {
                    equipments[i].availableCount--;
                }
                // Every non-null slot is written back, whether it was decremented or set to null.
                itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, equipments[i], i);
            }
            this.CompareSpeed();
        }
        // The ally was added first in CompareSpeed, so an order entry of 0 means the ally acts on
        // this turn. With an order of [1, 0], turn 0 is the enemy's and turn 1 the ally's.
        return orderList[battleManager.Turn] == 0 ? CBattleState.AllyTurn : CBattleState.EnemyTurn;
    }

    /// <summary>
    /// Speeds are read fresh each round, so speed changes during a battle take effect at the next
    /// turn 0.
    /// </summary>
    private void CompareSpeed()
    {
        int allyAgility = this.mainCharaStatusManager.RPSpeed.Value;
        int enemyAgility = this.dungeonManager.RPMonster.Value.speed;
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        list.Add(allyAgility);
        list.Add(enemyAgility);
        this.orderList = this.agilityComparer.Compare(list);
    }

    async UniTask<CBattleState> StartAllyTurn()
    {
        var equipments = this.itemManager.RPEquipmentItemList.ToList();
        int damage = this.damageCalculator.CalcDamageWithAllyAttack(this.mainCharaStatusManager, equipments, this.dungeonManager.RPMonster.Value);
        // HP is lowered before the animation. The win check then reads the already lowered value.
        this.dungeonManager.DecreaseMonsterHp(damage);
        await this.battleAttackUIController.AttackOfAlly(damage, equipments);
        // A win ends the battle here, without advancing the turn.
        if (IsWon())
        {
            return CBattleState.Won;
        }
        int nextTurn = this.battleManager.Turn + 1;
        // Wraps 1 + 1 = 2 back to 0, so the next GetTurnFastSpeedChar starts a new round with wear
        // and a new order.
        this.battleManager.SetTurn(nextTurn < 2 ? nextTurn : 0);
        return GetTurnFastSpeedChar();
    }

    async UniTask<CBattleState> StartEnemyTurn()
    {
        var equipments = this.itemManager.RPEquipmentItemList.ToList();
        int damage = this.damageCalculator.CalcDamageWithEnemyAttack(this.mainCharaStatusManager, equipments, this.dungeonManager.RPMonster.Value);
        // The result is not clamped here; a negative HP is left to SetHP and counts as a loss in
        // IsLoss.
        int newMainCharaStatusHp = this.mainCharaStatusManager.RPHp.Value - damage;
        this.mainCharaStatusManager.SetHP(newMainCharaStatusHp);
        await this.battleAttackUIController.AttackOfEnemy(damage);
        if (IsLoss())
        {
            return CBattleState.Loss;
        }
        var nextTurn = this.battleManager.Turn + 1;
        this.battleManager.SetTurn(nextTurn < 2 ? nextTurn : 0);
        return GetTurnFastSpeedChar();
    }

    async UniTask<CDungeonState> GoNextRound()
    {
        await this.battleAttackUIController.EnemyDown();

        var dungeonAppearance = dungeonManager.RPDungeonAppearance.Value;
        // The drop item is looked up before the branch so boss and normal enemies use the same
        // drop.
        var item = itemList.Find(i => i.id == dungeonAppearance.dropItemId);

        // Experience is granted before branching, so both boss and normal kills give it.
        AddExperience();
        if (dungeonAppearance.isBoss)
        {
            dungeonManager.AddObtainedItem(item);
            // A boss win records the dungeon as cleared. The round is not advanced, so it stays at
            // the boss round.
            dungeonManager.AddCleardDungeonId(dungeonManager.RPDungeon.Value.Id);
            dungeonManager.SetDungeonAppearance(null);
            return CDungeonState.Clear;
        }
        else
        {
            // The count is drawn once, so it is uniform over 1 to 3.
            int dropCount = UnityEngine.Random.Range(1, 4);
            for (int i = 0; i < dropCount; i++)
            {
                dungeonManager.AddObtainedItem(item);
            }
            // The appearance is cleared before the round is raised, because the encounter
            // controller only rolls a new encounter while no appearance is set.
            dungeonManager.SetDungeonAppearance(null);
            dungeonManager.SetRound(dungeonManager.RPRound.Value + 1);
            return CDungeonState.Walk;
        }
    }

    private CDungeonState WithdrawDungeon()
    {
        dungeonManager.ResetObtainedItems();
        dungeonManager.SetDungeonAppearance(null);
        return CDungeonState.Suspension;
    }
    private bool IsWon()
    {
        // Zero or less counts as defeated, so overkill damage also wins.
        return this.dungeonManager.RPMonsterHp.Value <= 0;
    }
    private bool IsLoss()
    {
        return this.mainCharaStatusManager.RPHp.Value <= 0;
    }

    private void AddExperience()
    {
        var monster = dungeonManager.RPMonster.Value;
        // Adds the defeated monster's exp to the current total; nothing here checks for level-ups.
        var experience = mainCharaStatusManager.RPExp.Value + monster.exp;
        mainCharaStatusManager.SetExp(experience);
    }
}
