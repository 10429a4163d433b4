using KanKikuchi.AudioManager;
using UnityEngine;

/// <summary>
/// One method per sound effect; each path must match a clip the audio manager can load.
/// </summary>
public static class SEController
{
    /// <summary>
    /// Each call starts a new playback; repeated calls may overlap.
    /// </summary>
    public static void ClickApplyButton()
    {
        SEManager.Instance.Play("SE/click_apply_button");
    }

    public static void ClickCancelButton()
    {
        SEManager.Instance.Play("SE/click_cancel_button");
    }

    public static void TouchMenu()
    {
        SEManager.Instance.Play("SE/touch_menu");
    }

    public static void DragItem()
    {
        SEManager.Instance.Play("SE/drag_item");
    }

    public static void DropItem()
    {
        SEManager.Instance.Play("SE/drop_item");
    }

    public static void GoDungeon()
    {
        SEManager.Instance.Play("SE/go_dungeon");
    }

    public static void PlayerAttack()
    {
        SEManager.Instance.Play("SE/player_attack");
    }

    public static void EnemyAttack()
    {
        SEManager.Instance.Play("SE/enemy_attack");
    }

    public static void EnemyDown()
    {
        SEManager.Instance.Play("SE/enemy_down");
    }

    public static void GoNextRound()
    {
        SEManager.Instance.Play("SE/go_next_round");
    }

    public static void BossRound()
    {
        SEManager.Instance.Play("SE/boss_round");
    }

    public static void SelledItem()
    {
        SEManager.Instance.Play("SE/selled_item");
    }

    public static void DeductCapital()
    {
        SEManager.Instance.Play("SE/deduct_capital");
    }

    public static void GameClear()
    {
        SEManager.Instance.Play("SE/game_clear");
    }

    public static void GameOver()
    {
        SEManager.Instance.Play("SE/game_over");
    }

    public static void SAVE()
    {
        SEManager.Instance.Play("SE/save");
    }

    public static void PutItemEquipmentList()
    {
        SEManager.Instance.Play("SE/put_item_equipment_list");
    }

    public static void PutItemPendingitem()
    {
        SEManager.Instance.Play("SE/put_item_pending_item");
    }

    public static void PutItemSellList()
    {
        SEManager.Instance.Play("SE/put_item_sell_list");
    }

    /// <summary>
    /// Rarity cues are split by rank so callers pick the one for the crafted item.
    /// </summary>
    public static void AlchemiseRarityS()
    {
        SEManager.Instance.Play("SE/alchemise_rarity_s");
    }

    public static void AlchemiseRarityA()
    {
        SEManager.Instance.Play("SE/alchemise_rarity_a");
    }

    public static void AlchemiseRarityB()
    {
        SEManager.Instance.Play("SE/alchemise_rarity_b");
    }

    public static void AlchemiseRarityC()
    {
        SEManager.Instance.Play("SE/alchemise_rarity_c");
    }

    public static void AlchemiseRarityD()
    {
        SEManager.Instance.Play("SE/alchemise_rarity_d");
    }

    public static void EquipmentBroke()
    {
        SEManager.Instance.Play("SE/equipment_broke");
    }

    public static void SelledItemMissing()
    {
        SEManager.Instance.Play("SE/selled_item_missing");
    }

    public static void ObtainMoney()
    {
        SEManager.Instance.Play("SE/obtain_money");
    }

    public static void ObtainExp()
    {
        SEManager.Instance.Play("SE/obtain_exp");
    }

    public static void DirectItemSales()
    {
        SEManager.Instance.Play("SE/direct_item_sales");
    }

    public static void PickUpTrash()
    {
        SEManager.Instance.Play("SE/pick_up_trash");
    }

    public static void PickUpItem()
    {
        SEManager.Instance.Play("SE/pick_up_item");
    }

    public static void DungeonClearJingle()
    {
        SEManager.Instance.Play("SE/dungeon_clear_jingle");
    }

    public static void OpenShop()
    {
        SEManager.Instance.Play("SE/open_shop");
    }

    public static void CloseShop()
    {
        SEManager.Instance.Play("SE/close_shop");
    }

    public static void LevelUp()
    {
        SEManager.Instance.Play("SE/level_up");
    }

    /// <summary>
    /// Attack sounds are split by weapon type.
    /// </summary>
    public static void SwordAttack()
    {
        SEManager.Instance.Play("SE/sword_attack");
    }

    public static void SpearAttack()
    {
        SEManager.Instance.Play("SE/spear_attack");
    }

    public static void ArrowAttack()
    {
        SEManager.Instance.Play("SE/arrow_attack");
    }

    public static void ShieldAttack()
    {
        SEManager.Instance.Play("SE/shield_attack");
    }

    public static void StickAttack()
    {
        SEManager.Instance.Play("SE/stick_attack");
    }

    public static void AxeAttack()
    {
        SEManager.Instance.Play("SE/axe_attack");
    }

    public static void GunAttack()
    {
        SEManager.Instance.Play("SE/gun_attack");
    }

    /// <summary>
    /// Changes the base volume for all sound effects.
    /// </summary>
    public static void SetSEVolume(float seVolume)
    {
        SEManager.Instance.ChangeBaseVolume(seVolume);
    }
}
