/*
 * Item type names; NotSet is 0, so an unassigned field of this type reads as NotSet.
 */
namespace Constants
{
    public enum CTypeName
    {
        NotSet,
        Other,
        Sword,
        Spear,
        Arrow,
        Shield,
        Stick,
        Axe,
        Gun,
        Hand,
    }
}
