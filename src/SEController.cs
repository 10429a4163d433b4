/*
 * Static facade that plays each named sound effect through the audio manager singleton and sets
 * the base effect volume. Every play method takes no arguments and forwards one SEPath constant.
 * Adding a sound means adding a matching constant and one more method.
 */
using KanKikuchi.AudioManager;
using UnityEngine;

public static class SEController
{
    /// <summary>
    /// UI button feedback; confirm and cancel each have their own sound.
    /// </summary>
    public static void ClickApplyButton()
    {
        SEManager.Instance.Play(SEPath.CLICK_APPLY_BUTTON);
    }

    public static void ClickCancelButton()
    {
        SEManager.Instance.Play(SEPath.CLICK_CANCEL_BUTTON);
    }

    /// <summary>
    /// Played when a menu is touched.
    /// </summary>
    public static void TouchMenu()
    {
        SEManager.Instance.Play(SEPath.TOUCH_MENU);
    }

    /// <summary>
    /// Drag and drop form a pair for moving items, and each has its own sound.
    /// </summary>
    public static void DragItem()
    {
        SEManager.Instance.Play(SEPath.DRAG_ITEM);
    }

    public static void DropItem()
    {
        SEManager.Instance.Play(SEPath.DROP_ITEM);
    }

    /// <summary>
    /// Dungeon flow sounds for entering, for advancing to the next round and for the boss round.
    /// </summary>
    public static void GoDungeon()
    {
        SEManager.Instance.Play(SEPath.GO_DUNGEON);
    }

    /// <summary>
    /// Generic battle sounds for attacks from both sides and for a defeated enemy; the
    /// weapon-specific attacks further down are separate methods.
    /// </summary>
    public static void PlayerAttack()
    {
        SEManager.Instance.Play(SEPath.PLAYER_ATTACK);
    }

    public static void EnemyAttack()
    {
        SEManager.Instance.Play(SEPath.ENEMY_ATTACK);
    }

    public static void EnemyDown()
    {
        SEManager.Instance.Play(SEPath.ENEMY_DOWN);
    }

    public static void GoNextRound()
    {
        SEManager.Instance.Play(SEPath.GO_NEXT_ROUND);
    }

    public static void BossRound()
    {
        SEManager.Instance.Play(SEPath.BOSS_ROUND);
    }

    /// <summary>
    /// Shop and money sounds for a sold item, deducted capital and obtained money.
    /// </summary>
    public static void SelledItem()
    {
        SEManager.Instance.Play(SEPath.SELLED_ITEM);
    }

    public static void DeductCapital()
    {
        SEManager.Instance.Play(SEPath.DEDUCT_CAPITAL);
    }

    /// <summary>
    /// End-of-game sounds, one for clearing and one for failing.
    /// </summary>
    public static void GameClear()
    {
        SEManager.Instance.Play(SEPath.GAME_CLEAR);
    }

    public static void GameOver()
    {
        SEManager.Instance.Play(SEPath.GAME_OVER);
    }

    public static void SAVE()
    {
        SEManager.Instance.Play(SEPath.SAVE);
    }

    /// <summary>
    /// Item placement sounds, one for each destination: equipment list, pending items and sell
    /// list.
    /// </summary>
    public static void PutItemEquipmentList()
    {
        SEManager.Instance.Play(SEPath.PUT_ITEM_EQUIPMENT_LIST);
    }

    public static void PutItemPendingitem()
    {
        SEManager.Instance.Play(SEPath.PUT_ITEM_PENDING_ITEM);
    }

    public static void PutItemSellList()
    {
        SEManager.Instance.Play(SEPath.PUT_ITEM_SELL_LIST);
    }

    /// <summary>
    /// One alchemy sound per rarity from S down to D; the caller chooses the method that matches
    /// the result's rarity.
    /// </summary>
    public static void AlchemiseRarityS()
    {
        SEManager.Instance.Play(SEPath.ALCHEMISE_RARITY_S);
    }

    public static void AlchemiseRarityA()
    {
        SEManager.Instance.Play(SEPath.ALCHEMISE_RARITY_A);
    }

    public static void AlchemiseRarityB()
    {
        SEManager.Instance.Play(SEPath.ALCHEMISE_RARITY_B);
    }

    public static void AlchemiseRarityC()
    {
        SEManager.Instance.Play(SEPath.ALCHEMISE_RARITY_C);
    }

    public static void AlchemiseRarityD()
    {
        SEManager.Instance.Play(SEPath.ALCHEMISE_RARITY_D);
    }

    /// <summary>
    /// Played when a piece of equipment breaks.
    /// </summary>
    public static void EquipmentBroke()
    {
        SEManager.Instance.Play(SEPath.EQUIPMENT_BROKE);
    }

    /// <summary>
    /// A separate sound for when a sold item goes missing.
    /// </summary>
    public static void SelledItemMissing()
    {
        SEManager.Instance.Play(SEPath.SELLED_ITEM_MISSING);
    }

    public static void ObtainMoney()
    {
        SEManager.Instance.Play(SEPath.OBTAIN_MONEY);
    }

    public static void ObtainExp()
    {
        SEManager.Instance.Play(SEPath.OBTAIN_EXP);
    }

    public static void DirectItemSales()
    {
        SEManager.Instance.Play(SEPath.DIRECT_ITEM_SALES);
    }

    /// <summary>
    /// Map pickups; trash and items each have their own sound.
    /// </summary>
    public static void PickUpTrash()
    {
        SEManager.Instance.Play(SEPath.PICK_UP_TRASH);
    }

    public static void PickUpItem()
    {
        SEManager.Instance.Play(SEPath.PICK_UP_ITEM);
    }

    /// <summary>
    /// Jingle for clearing a single dungeon, separate from the GameClear sound.
    /// </summary>
    public static void DungeonClearJingle()
    {
        SEManager.Instance.Play(SEPath.DUNGEON_CLEAR_JINGLE);
    }

    /// <summary>
    /// The shop's open and close sounds form a pair.
    /// </summary>
    public static void OpenShop()
    {
        SEManager.Instance.Play(SEPath.OPEN_SHOP);
    }

    public static void CloseShop()
    {
        SEManager.Instance.Play(SEPath.CLOSE_SHOP);
    }

    public static void LevelUp()
    {
        SEManager.Instance.Play(SEPath.LEVEL_UP);
    }

    /// <summary>
    /// Weapon-specific attack sounds, seven types from sword to gun, separate from the generic
    /// PlayerAttack.
    /// </summary>
    public static void SwordAttack()
    {
        SEManager.Instance.Play(SEPath.SWORD_ATTACK);
    }

    public static void SpearAttack()
    {
        SEManager.Instance.Play(SEPath.SPEAR_ATTACK);
    }

    public static void ArrowAttack()
    {
        SEManager.Instance.Play(SEPath.ARROW_ATTACK);
    }

    public static void ShieldAttack()
    {
        SEManager.Instance.Play(SEPath.SHIELD_ATTACK);
    }

    public static void StickAttack()
    {
        SEManager.Instance.Play(SEPath.STICK_ATTACK);
    }

    public static void AxeAttack()
    {
        SEManager.Instance.Play(SEPath.AXE_ATTACK);
    }

    public static void GunAttack()
    {
        SEManager.Instance.Play(SEPath.GUN_ATTACK);
    }

    /// <summary>
    /// Changes the base volume for all effects; SoundSettingController calls this together with
    /// saving the value.
    /// </summary>
    public static void SetSEVolume(float seVolume)
    {
        SEManager.Instance.ChangeBaseVolume(seVolume);
    }
}
