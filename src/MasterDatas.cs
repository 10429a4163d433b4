/*
 * Defines column positions for rows of master data tables, each member's value being its
 * zero-based declaration order.
 */
using Constants;

/// <summary>
/// モンスターマスタのインデックス定数
/// </summary>
public enum CMonsterArrayIndex
{
    ID,
    FILE_NAME,
    MONSTER_NAME_JA,
    MONSTER_NAME_EN,
    MONSTER_NAME_CHS,
    HP,
    ATTACK,
    DEFENSE,
    SPEED,
    ATTRIBUTE,
    /// <summary>
    /// EXP is the eleventh member, so its value is 10.
    /// </summary>
    EXP
}

/// <summary>
/// キャラ名（正式名称）マスタのインデックス定数
/// </summary>
public enum CCharaNamesArrayIndex
{
    Id,
    NameJa,
    NameEn,
    NameChs
}

/// <summary>
/// アメイズ店主のつぶやきマスタのインデックス定数
/// </summary>
public enum CCustomerTweetsArrayIndex
{
    Id,
    CharaKind,
    Attribute,
    ContentJA,
    ContentEN,
    ContentCHS
}

/// <summary>
/// 看板娘のつぶやきマスタのインデックス定数
/// </summary>
public enum CSisterEventTweetArrayIndex
{
    Id,
    ContentJa,
    ContentEn,
    ContentChs
}

/// <summary>
/// アメイズ来客セリフマスタのインデックス定数
/// </summary>
public enum CCustomerSpeechBubbleEventArrayIndex
{
    Id,
    Chara,
    Attribute,
    ContentJa,
    ContentEn,
    ContentChs
}

/// <summary>
/// セリフマスタのインデックス定数
/// </summary>
public enum CSerifArrayIndex
{
    Id,
    Speaker,
    ContentJa,
    ContentEn,
    /// <summary>
    /// Like the other tables here, the language variants Ja, En and Chs are kept as adjacent,
    /// consecutive members.
    /// </summary>
    ContentChs
}
