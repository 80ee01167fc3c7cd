using UnityEngine;

/// <summary>
/// A message carrying two values, set by Initialize. For RUSHCLIENT_MESSAGE / RUSHSERVER_MESSAGE
/// param1_ is the argument (e.g. the Cyletix user flag or a ProcessType) and param2_ the command
/// (a CMDMESSAGE, ServerAPI.MSG_TYPE, RushStatus or packet id).
/// </summary>
public class MonoBehaviourMessage2Param<T1, T2> : MonoBehaviourMessage
{
    public T1 param1_;
    public T2 param2_;

    public MonoBehaviourMessage2Param(MonoBehaviourMessageType type) : base(type)
    {
    }

    public MonoBehaviourMessage2Param<T1, T2> Initialize(T1 param1, T2 param2)
    {
        param1_ = param1;
        param2_ = param2;
        return this;
    }
}
