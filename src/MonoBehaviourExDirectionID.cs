/// <summary>
/// Sender ids of the store module, passed as the first argument of
/// MonoBehaviourExCenter.SendMessage.
/// </summary>
public enum MonoBehaviourExDirectionID
{
    MessageDirectionID_RushService = 1024
}
