/*
 * Enumerates five kinds of game part, from start screen to end screen.
 */
namespace Zalletix.API.Interfaces.Enums
{
    public enum GamePartTypes
    {
        Adventure,
        BattleScene,
        EndScreen,
        Field2D,
        StartScreen
    }
}
