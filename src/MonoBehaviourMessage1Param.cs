using UnityEngine;

/// <summary>
/// A message carrying one value, set by Initialize (which returns the message so it can be sent
/// in the same expression).
/// </summary>
public class MonoBehaviourMessage1Param<T> : MonoBehaviourMessage
{
    public T param1_;

    public MonoBehaviourMessage1Param(MonoBehaviourMessageType type) : base(type)
    {
    }

    public MonoBehaviourMessage1Param<T> Initialize(T param1)
    {
        param1_ = param1;
        return this;
    }
}
