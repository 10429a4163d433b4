/*
 * Declares customer-related enums for characters, movement routes and animation states; none set
 * values, so members count up from zero, for example ReceiveItem is 8.
 */
using UnityEngine;
using Constants;

namespace Constants
{
    /// <summary>
    /// 来客のキャラ
    /// </summary>
    public enum CCharacter
    {
        MAIN,
        SISTER
    }

    /// <summary>
    /// 来客が動くルートの定数
    /// </summary>
    public enum CCustomerRoute
    {
        ROUTE_A,
        ROUTE_B,
        ROUTE_C
    }

    /// <summary>
    /// 来客アニメーション定数
    /// </summary>
    public enum CCustomerAnimation
    {
        WalkBottomLeft,
        WalkBottomRight,
        WalkTopLeft,
        WalkTopRight,
        IdleBottomLeft,
        IdleBottomRight,
        IdleTopLeft,
        IdleTopRight,
        ReceiveItem
    }
}
