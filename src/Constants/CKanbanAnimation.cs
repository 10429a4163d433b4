/*
 * Two animation names, with Open as 0 and Close as 1.
 */
namespace Constants
{
    public enum CKanbanAnimation
    {
        Open,
        Close
    }
}
