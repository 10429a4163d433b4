/*
 * Sound effect paths held as const strings, each formed from the prefix SE/ followed by the
 * constant's own name in lowercase. Because they are const, the text is copied into every caller
 * at compile time, so a changed path reaches other assemblies only when those are rebuilt.
 */
namespace KanKikuchi.AudioManager
{
	/// <summary>
	/// SEのオーディオパス
	/// </summary>
	public static class SEPath
	{
		/// <summary>
		/// The alchemise group has one general sound plus five whose suffixes match the CRarity
		/// member names S, A, B, C and D.
		/// </summary>
		public const string ALCHEMISE_ITEM = "SE/alchemise_item";
		public const string ALCHEMISE_RARITY_A = "SE/alchemise_rarity_a";
		public const string ALCHEMISE_RARITY_B = "SE/alchemise_rarity_b";
		public const string ALCHEMISE_RARITY_C = "SE/alchemise_rarity_c";
		public const string ALCHEMISE_RARITY_D = "SE/alchemise_rarity_d";
		public const string ALCHEMISE_RARITY_S = "SE/alchemise_rarity_s";
		/// <summary>
		/// Weapon attack sounds whose name parts match the CTypeName members Arrow, Axe, Gun,
		/// Shield, Spear, Stick and Sword; Other and Hand have no entry here.
		/// </summary>
		public const string ARROW_ATTACK = "SE/arrow_attack";
		public const string AXE_ATTACK = "SE/axe_attack";
		public const string BOSS_ROUND = "SE/boss_round";
		public const string CLICK_APPLY_BUTTON = "SE/click_apply_button";
		public const string CLICK_CANCEL_BUTTON = "SE/click_cancel_button";
		public const string CLOSE_SHOP = "SE/close_shop";
		public const string DEDUCT_CAPITAL = "SE/deduct_capital";
		public const string DIRECT_ITEM_SALES = "SE/direct_item_sales";
		public const string DRAG_ITEM = "SE/drag_item";
		public const string DROP_ITEM = "SE/drop_item";
		public const string DUNGEON_CLEAR_JINGLE = "SE/dungeon_clear_jingle";
		public const string ENEMY_ATTACK = "SE/enemy_attack";
		public const string ENEMY_DOWN = "SE/enemy_down";
		public const string EQUIPMENT_BROKE = "SE/equipment_broke";
		public const string GAME_CLEAR = "SE/game_clear";
		public const string GAME_OVER = "SE/game_over";
		public const string GO_DUNGEON = "SE/go_dungeon";
		public const string GO_NEXT_ROUND = "SE/go_next_round";
		public const string GUN_ATTACK = "SE/gun_attack";
		public const string LEVEL_UP = "SE/level_up";
		public const string OBTAIN_EXP = "SE/obtain_exp";
		public const string OBTAIN_MONEY = "SE/obtain_money";
		public const string OPEN_SHOP = "SE/open_shop";
		public const string PICK_UP_ITEM = "SE/pick_up_item";
		public const string PICK_UP_TRASH = "SE/pick_up_trash";
		public const string PLAYER_ATTACK = "SE/player_attack";
		/// <summary>
		/// Three put sounds, one for each CItemSlot kind: equipment, pending and sell.
		/// </summary>
		public const string PUT_ITEM_EQUIPMENT_LIST = "SE/put_item_equipment_list";
		public const string PUT_ITEM_PENDING_ITEM = "SE/put_item_pending_item";
		public const string PUT_ITEM_SELL_LIST = "SE/put_item_sell_list";
		public const string SAVE = "SE/save";
		public const string SELLED_ITEM = "SE/selled_item";
		public const string SELLED_ITEM_MISSING = "SE/selled_item_missing";
		public const string SHIELD_ATTACK = "SE/shield_attack";
		public const string SPEAR_ATTACK = "SE/spear_attack";
		public const string STICK_ATTACK = "SE/stick_attack";
		public const string SWORD_ATTACK = "SE/sword_attack";
		public const string TOUCH_MENU = "SE/touch_menu";
	}
}
