/// <summary>
/// Ids the MonoBehaviourEx objects register under and send from (see MonoBehaviourExCenter).
/// </summary>
public enum MonoBehaviourSortOrder
{
    MENU_SCENE = 1,
    /// <summary>The race's stage; the pause buttons send GAMESTAGE_COMMAND to it.</summary>
    GAME_STAGE = 2,
    MAIN_GUI = 3,
    /// <summary>The game-server client; the same value as MonoBehaviourMessageCategory.LOCAL1024.</summary>
    RUSH_CLIENT = 1024
}
