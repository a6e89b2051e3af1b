/// <summary>
/// Tracks the game's current state; SetGameState only overwrites the single shared value.
/// </summary>
public enum GameState
{
    GAME_STATE_ROLE_CREATE = 1
}

public class GameStatusManager : Singleton<GameStatusManager>
{
    public GameState M_GameState;

    public void SetGameState(GameState state)
    {
        M_GameState = state;
    }
}
