using UnityEngine;

/// <summary>
/// A message of the MonoBehaviourEx framework. type_ tells the receiver what it is; the typed
/// parameters live in MonoBehaviourMessage1Param / MonoBehaviourMessage2Param. Messages are made
/// by MonoBehaviourMessageFactory.
/// </summary>
public class MonoBehaviourMessage
{
    /// <summary>
    /// Registration ids named after the messages their receiver takes. Kept apart from the
    /// values of MonoBehaviourSortOrder so the ids do not meet.
    /// </summary>
    public enum MESSAGE_TYPE
    {
        MESSAGE_TO_TUTORIAL = 100
    }

    public MonoBehaviourMessageType type_;

    public MonoBehaviourMessage(MonoBehaviourMessageType type)
    {
        type_ = type;
    }
}
