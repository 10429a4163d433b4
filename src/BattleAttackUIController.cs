/*
 * Plays the visible attack exchange of a battle. An ally attack picks its sound and effect from
 * the first arm equipment and runs the swing and the effect together. It then shows the damage
 * number while the enemy recoils. The enemy attack mirrors this with opposite x values. Both
 * attack methods set DungeonManager.IsAnimation to true at the start and false only after every
 * awaited step finishes, so other code can read it as a busy flag. Damage is only displayed here;
 * no HP value is changed.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

public class BattleAttackUIController : MonoBehaviour
{
    [SerializeField] private DungeonManager dungeonManager;
    [SerializeField] private Dungeons.AllyCharacter allyCharacter;
    [SerializeField] private Dungeons.EnemyCharacter enemyCharacter;
    [SerializeField] private Dungeons.AnimConfig animConfig;
    [SerializeField] private DamageText damageText;
    [SerializeField] private AttackEffect allyAttackEffect;
    [SerializeField] private AttackEffect enemyAttackEffect;

    /// <summary>
    /// equipments must not be null. An empty list, or one with no arm item, falls back to the
    /// bare-hand sound and effect.
    /// </summary>
    public async UniTask AttackOfAlly(int damage, List<Item> equipments)
    {
        dungeonManager.SetIsAnimation(true);

        var typeName = GetArmEquipmentItemType(equipments);
        PlaySEByType(typeName);
        var attackEffect = ConvertCTypeNameToCAttackEffectAnimation(typeName);

        // The ally swing and the weapon effect start together, and the damage number appears only
        // after both finish.
        await UniTask.WhenAll(
            allyCharacter.Attack(-1.8f, animConfig.AttackTime),
            allyAttackEffect.StartAnimation(attackEffect));

        // One DamageText object serves both sides, so it is repositioned before each use and
        // hidden after. For an ally hit it starts at x 2.0 and drifts to x 3.0, on the enemy's
        // side.
        damageText.SetText(string.Format("{0}", damage));
        damageText.SetPosition(new Vector2(2.0f, -0.7f));
        damageText.SetEnabled(true);
        await UniTask.WhenAll(
            enemyCharacter.BeAttacked(2.1f, animConfig.BeAttackedTime),
            damageText.MoveText(new Vector2(3.0f, -1.0f), animConfig.DamageTextTime));
        // If an awaited animation throws, this step and the flag reset below are skipped.
        damageText.SetEnabled(false);

        dungeonManager.SetIsAnimation(false);
    }

    public async UniTask AttackOfEnemy(int damage)
    {
        dungeonManager.SetIsAnimation(true);

        SEController.EnemyAttack();
        await UniTask.WhenAll(
            enemyCharacter.Attack(1.8f, animConfig.AttackTime),
            enemyAttackEffect.StartAnimation(Constants.CAttackEffectAnimation.EnemyAttack));

        // Mirror of the ally case: the number starts at x -2.0 and drifts to -3.0, on the ally's
        // side.
        damageText.SetText(string.Format("{0}", damage));
        damageText.SetPosition(new Vector2(-2.0f, -0.7f));
        damageText.SetEnabled(true);
        await UniTask.WhenAll(
            allyCharacter.BeAttacked(-2.1f, animConfig.BeAttackedTime),
            damageText.MoveText(new Vector2(-3.0f, -1.0f), animConfig.DamageTextTime));
        damageText.SetEnabled(false);

        dungeonManager.SetIsAnimation(false);
    }

    /// <summary>
    /// Unlike the attack methods, this does not touch the IsAnimation flag.
    /// </summary>
    public async UniTask EnemyDown()
    {
        SEController.EnemyDown();
        await enemyCharacter.Down(animConfig.EnemyDownTime);
    }

    /// <summary>
    /// Returns the TypeName of the first non-null item whose location is ARM. Null entries are
    /// skipped, and any later arm items are ignored. With no match it returns Hand.
    /// </summary>
    private Constants.CTypeName GetArmEquipmentItemType(List<Item> equipments)
    {
        foreach (var equipment in equipments)
        {
            if (equipment != null && equipment.cEquipmentLocation == Constants.CEquipmentLocation.ARM)
            {
                return equipment.TypeName;
            }
        }
        return Constants.CTypeName.Hand;
    }

    /// <summary>
    /// Other, Hand and any unlisted type all play the generic player attack sound.
    /// </summary>
    private void PlaySEByType(Constants.CTypeName typeName)
    {
        switch (typeName)
        {
            case Constants.CTypeName.Other:
                SEController.PlayerAttack();
                break;

            case Constants.CTypeName.Sword:
                SEController.SwordAttack();
                break;

            case Constants.CTypeName.Spear:
                SEController.SpearAttack();
                break;

            case Constants.CTypeName.Arrow:
                SEController.ArrowAttack();
                break;

            case Constants.CTypeName.Shield:
                SEController.ShieldAttack();
                break;

            case Constants.CTypeName.Stick:
                SEController.StickAttack();
                break;

            case Constants.CTypeName.Axe:
                SEController.AxeAttack();
                break;

            case Constants.CTypeName.Gun:
                SEController.GunAttack();
                break;

            case Constants.CTypeName.Hand:
                SEController.PlayerAttack();
                break;

            default:
                SEController.PlayerAttack();
                break;
        }
    }

    /// <summary>
    /// Hand and unlisted types map to HandAttack. Other gets its own OtherAttack effect, even
    /// though PlaySEByType gives it the generic sound.
    /// </summary>
    private Constants.CAttackEffectAnimation ConvertCTypeNameToCAttackEffectAnimation(Constants.CTypeName typeName)
    {
        switch (typeName)
        {
            case Constants.CTypeName.Other:
                return Constants.CAttackEffectAnimation.OtherAttack;
            case Constants.CTypeName.Sword:
                return Constants.CAttackEffectAnimation.SwordAttack;
            case Constants.CTypeName.Spear:
                return Constants.CAttackEffectAnimation.SpearAttack;
            case Constants.CTypeName.Arrow:
                return Constants.CAttackEffectAnimation.ArrowAttack;
            case Constants.CTypeName.Shield:
                return Constants.CAttackEffectAnimation.ShieldAttack;
            case Constants.CTypeName.Stick:
                return Constants.CAttackEffectAnimation.StickAttack;
            case Constants.CTypeName.Axe:
                return Constants.CAttackEffectAnimation.AxeAttack;
            case Constants.CTypeName.Gun:
                return Constants.CAttackEffectAnimation.GunAttack;
            case Constants.CTypeName.Hand:
                return Constants.CAttackEffectAnimation.HandAttack;
            default:
                return Constants.CAttackEffectAnimation.HandAttack;
        }
    }
}
