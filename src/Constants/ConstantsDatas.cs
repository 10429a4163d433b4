/*
 * Groups the game's shared enums inside the Constants namespace: element kinds, asset bundle
 * names, column positions for dungeon, appearance, alchemy, base status and common config data,
 * equipment slots, and animation states for effects and signs. Apart from CAttribute, every enum
 * leaves its values implicit, so each member's number is its zero-based position, and inserting or
 * reordering members changes the number of every member after it.
 */
namespace Constants
{
  /// <summary>
  /// ゲーム内で使う属性
  /// </summary>
  public enum CAttribute
  {
    /// <summary>
    /// Values here are written out, so None stays 0 and Water stays 3 even if the members are
    /// reordered.
    /// </summary>
    None = 0,
    Fire = 1,
    Grass = 2,
    Water = 3
  }



  #region AssetBundle

  /// <summary>
  /// アセットバンドル名の定数
  /// </summary>
  public enum CAssetBundleName
  {
    /// <summary>
    /// Members are numbered implicitly from 0, so Items is 0 and CustomerTweets, the twenty-fourth
    /// member, is 23.
    /// </summary>
    Items,
    Monsters,
    DungeonBackgrounds,
    AlchemyList,
    BaseStatusList,
    DungeonAppearanceList,
    DungeonList,
    ItemList,
    MonsterList,
    CommonConfig,
    UiCommonWords,
    IntroSerifs,
    DungeonClearSerifs1,
    DungeonClearSerifs2,
    DungeonClearSerifs3,
    DungeonClearSerifs4,
    DungeonClearSerifs5,
    DungeonClearSerifs6,
    GameClearSerifs,
    GameOverSerifs,
    SisterEventTweets,
    CustomerSpeechBubbleEvents,
    CharaNames,
    CustomerTweets
  }

  #endregion



  #region Dungeon

  /// <summary>
  /// ダンジョンエントランスマスターのインデックス定数
  /// </summary>
  public enum CDungeonArrayIndex
  {
    /// <summary>
    /// Each member is the position of a column in a data row: Id is 0 and RequiredGold is 10, so
    /// adding a member mid-list shifts every later column.
    /// </summary>
    Id,
    FileName,
    NameJa,
    NameEn,
    NameChs,
    RoundCount,
    DescriptionJa,
    DescriptionEn,
    DescriptionChs,
    ReleaseCondition,
    RequiredGold
  }

  /// <summary>
  /// ダンジョン出現マスターのインデックス定数
  /// </summary>
  public enum CDungeonAppearanceArrayIndex
  {
    /// <summary>
    /// DROP_ITEM_ID resolves to 5, and the trailing comma after it adds no member.
    /// </summary>
    ID,
    DUNGEON_ID,
    IS_BOSS,
    ENCOUNTER_RATE,
    MONSTER_ID,
    DROP_ITEM_ID,
  }

  #endregion



  #region Item 

  /// <summary>
  /// 主人公の装備部位定数
  /// </summary>
  public enum CEquipmentLocation
  {
    OTHER,
    HEAD,
    TORSO,
    ARM
  }

  #endregion



  #region Alchemy

  /// <summary>
  /// アイテム合成マスターのインデックス定数
  /// </summary>
  public enum CAlchemyArrayIndex
  {
    /// <summary>
    /// The two item columns sit at 1 and 2, and ALCHEMIZED_ITEM_ID is the last column, at 3.
    /// </summary>
    ID,
    A_ITEM_ID,
    B_ITEM_ID,
    ALCHEMIZED_ITEM_ID
  }

  #endregion



  #region BaseStatus

  /// <summary>
  /// 主人公のステータスのインデックス定数
  /// </summary>
  public enum CBaseStatusArrayIndex
  {
    LEVEL,
    TOTAL_EXP,
    HP,
    ATTACK,
    DEFENSE,
    SPEED
  }

  #endregion



  #region CommonConfig

  /// <summary>
  /// 共通コンフィグのインデックス定数
  /// </summary>
  public enum CCommonConfigArrayIndex
  {
    /// <summary>
    /// Counting the 35 members from zero gives generatePercent 2 and capitalLimit 34, and each
    /// value comes only from its place in this list.
    /// </summary>
    initCapital,
    clearCapital,
    generatePercent,
    customer01Percent,
    customer02Percent,
    customer03Percent,
    customer04Percent,
    customer05Percent,
    routeAPercent,
    routeBPercent,
    routeCPercent,
    decreaseSlope,
    decreaseBase,
    decreaseThresholdDay,
    decreaseRise,
    decreaseMax,
    alhecmiseEffectSpeed,
    dominance,
    inferior,
    randomDamageLowerLimit,
    randomDamageUpperLimit,
    recoveryPercent,
    mapEventInterval,
    mapEventDispalyTime,
    moneyMapEventPercent,
    trashMapEventPercent,
    itemMapEventPercent,
    customerVisitAdditionRate,
    customerVisitUpSustainedInterval,
    itemRarityDPercent,
    itemRarityCPercent,
    itemRarityBPercent,
    itemRarityAPercent,
    itemRaritySPercent,
    capitalLimit,
  }
  #endregion



  #region Animations

  /// <summary>
  /// 主人公が攻撃したときのエフェクトアニメーション
  /// </summary>
  public enum CAttackEffectAnimation
  {
    OtherAttack,
    SwordAttack,
    SpearAttack,
    ArrowAttack,
    ShieldAttack,
    StickAttack,
    AxeAttack,
    GunAttack,
    HandAttack,
    EnemyAttack
  }

  /// <summary>
  /// アイテム合成時のエフェクトのアニメーション
  /// </summary>
  public enum CAlchemiseEffectAnimation
  {
    /// <summary>
    /// The numbers run from RarityS at 0 down to RarityD at 4.
    /// </summary>
    RarityS,
    RarityA,
    RarityB,
    RarityC,
    RarityD
  }

  /// <summary>
  /// 装備破壊時のエフェクトのアニメーション
  /// </summary>
  public enum CEquipmentDestructionEffectAnimation
  {
    /// <summary>
    /// With a single member, Destruction is 0.
    /// </summary>
    Destruction
  }

  /// <summary>
  /// アメイズ店主コスチューム
  /// </summary>
  public enum CCaroCostume
  {
    Original,
    DLC
  }

  /// <summary>
  /// 店舗看板を開いた時の看板アニメーション定数
  /// </summary>
  public enum CCounterKanbanAnimation
  {
    Open,
    Close
  }

  /// <summary>
  /// ボスマップイベント時のアニメーション
  /// </summary>
  public enum CBossAlertAnimation
  {
    Alert,
    Idle
  }
  #endregion
}
