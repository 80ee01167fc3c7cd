/// <summary>
/// Receiver ids of network messages: LOCAL1024 is the game-server client
/// (MonoBehaviourSortOrder.RUSH_CLIENT), NETWORK1025 the receiver of RUSHSERVER_MESSAGE.
/// </summary>
public enum MonoBehaviourMessageCategory
{
    LOCAL1024 = 1024,
    NETWORK1025 = 1025
}
