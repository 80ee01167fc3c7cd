using System;
using UnityEngine;

/// <summary>
/// Makes a new message for each request, of the class its type's senders cast to:
/// GAMESTAGE_COMMAND is a MonoBehaviourMessage1Param&lt;GameStageCommand&gt;, RUSHCLIENT_MESSAGE and
/// RUSHSERVER_MESSAGE are MonoBehaviourMessage2Param&lt;int, int&gt;, every other type a plain
/// MonoBehaviourMessage.
/// </summary>
public class MonoBehaviourMessageFactory
{
    static MonoBehaviourMessageFactory instance_;

    public static MonoBehaviourMessageFactory Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new MonoBehaviourMessageFactory();
            return instance_;
        }
    }

    Func<MonoBehaviourMessageType, MonoBehaviourMessage>[] makers_;

    /// <summary>
    /// Builds the table of message classes by type. GetMessage calls it when it has not run yet.
    /// </summary>
    public void Initialize()
    {
        makers_ = new Func<MonoBehaviourMessageType, MonoBehaviourMessage>[(int)MonoBehaviourMessageType.SIZE];
        for (int i = 0; i < makers_.Length; ++i)
            makers_[i] = t => new MonoBehaviourMessage(t);

        makers_[(int)MonoBehaviourMessageType.GAMESTAGE_COMMAND] = t => new MonoBehaviourMessage1Param<GameStageCommand>(t);
        makers_[(int)MonoBehaviourMessageType.RUSHCLIENT_MESSAGE] = t => new MonoBehaviourMessage2Param<int, int>(t);
        makers_[(int)MonoBehaviourMessageType.RUSHSERVER_MESSAGE] = t => new MonoBehaviourMessage2Param<int, int>(t);
    }

    /// <summary>
    /// A new message of the type, or null (with an error logged) for a value outside the enum.
    /// </summary>
    public MonoBehaviourMessage GetMessage(MonoBehaviourMessageType type)
    {
        if (makers_ == null)
            Initialize();

        if (type < 0 || type >= MonoBehaviourMessageType.SIZE)
        {
            Debug.LogError("MonoBehaviourMessageFactory: no message type " + (int)type);
            return null;
        }
        return makers_[(int)type](type);
    }
}
