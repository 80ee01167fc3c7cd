using UnityEngine;

/// <summary>
/// Base of the scripts that take part in the message framework: they register under an id with
/// MonoBehaviourExCenter and get the messages sent to that id through ReceiveMessage.
/// </summary>
public class MonoBehaviourEx : MonoBehaviour
{
    protected virtual void Start()
    {
    }

    /// <summary>
    /// Called by MonoBehaviourExCenter for a message sent to an id this object is registered
    /// under. senderId is the first argument of SendMessage (the sender's category or group).
    /// </summary>
    public virtual void ReceiveMessage(int senderId, MonoBehaviourMessage msg)
    {
    }

    /// <summary>
    /// Called by popupManager when the popup opened on this object's behalf closes.
    /// </summary>
    public virtual void ClosePopupDelegate()
    {
    }

    /// <summary>
    /// Registers this object under id; a later registration under the same id replaces it.
    /// </summary>
    public void RegistMonoBehaviour(int id)
    {
        MonoBehaviourExCenter.Instance.RegistMonoBehaviour(id, this);
    }

    public void RegistMonoBehaviour(MonoBehaviourMessage.MESSAGE_TYPE id)
    {
        RegistMonoBehaviour((int)id);
    }
}
