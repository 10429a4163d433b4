/*
 * Font choices, with explicit values 0 to 5 fixing each member's integer.
 */
namespace Constants
{
    public enum CFont
    {
        Mediume = 0,
        Mediume_Outline01 = 1,
        Mediume_Outline02 = 2,
        Mediume_Outline03 = 3,
        Regular = 4,
        Bold = 5,
    }
}
