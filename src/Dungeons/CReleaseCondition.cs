/*
 * Release conditions numbered from 1, so the default value 0 matches neither member.
 */
namespace Dungeons
{
    public enum CReleaseCondition
    {
        None = 1,
        PaymentGold = 2,
    }
}
