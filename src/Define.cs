/// <summary>
/// Sound identifiers MusicManager maps to clips, and game states that drive UI and gameplay.
/// </summary>
public enum Sounds
{
    BOOM,
    HIT,
    MUSIC,
    STEAL,
    WIN,
    PICKUP,
    MAGNET,
    INVI,
    GULP,
    JUMP,
    CLICK,
    WINBONUS
}

public enum GameStates
{
    START,
    SHOP,
    PAUSE,
    EASTERBUNNY,
    INGAME,
    GAMEOVER,
    RESULTS
}
