/// <summary>
/// Sender groups passed as the first argument of MonoBehaviourExCenter.SendMessage.
/// </summary>
public enum MonoBehaviourExGroup
{
    NETWORK = 1024
}
