/*
 * Supported languages, numbered JA 0, EN 1 and CHS 2 by declaration order.
 */
namespace Constants
{
    public enum CLanguage
    {
        JA,
        EN,
        CHS
    }
}
