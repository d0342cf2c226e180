/*
 * Reward locations; StartGame aliases MainView as 0, and GameView is 1.
 */
namespace com.bribevex.Context.Game.Idiom
{
    public enum RandomRewardTransLocation
    {
        MainView,
        StartGame = MainView,
        GameView,
    }
}
