/*
 * Scenes numbered Title 0, Game 1 and Ending 2.
 */
namespace Constants
{        
    public enum CScene{
        Title,
        Game,
        Ending
    }
}
