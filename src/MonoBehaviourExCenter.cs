using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delivers MonoBehaviourMessages between scripts by id. It lives for the whole run, across
/// scene loads.
/// <para>Registration contract: a receiver derives from MonoBehaviourEx, overrides ReceiveMessage
/// and registers itself under its id when it starts, with RegistMonoBehaviour(id) from its own
/// Start (or MonoBehaviourExCenter.Instance.RegistMonoBehaviour(id, obj)). One object per id; a
/// later registration under the same id replaces the earlier one, and a destroyed object is
/// dropped. An object may register under several ids.</para>
/// <para>SendMessage(category, id, msg) calls ReceiveMessage(category, msg) of the object
/// registered under id, at once (on the caller's frame); the receiver decides by msg.type_ what
/// to do. With nobody under id the message is dropped with a warning.</para>
/// <para>Ids in use: the game-server client (RushNetworkController) registers under
/// MonoBehaviourSortOrder.RUSH_CLIENT, which is 1024 = MonoBehaviourMessageCategory.LOCAL1024:
/// every RUSHCLIENT_MESSAGE (a MonoBehaviourMessage2Param&lt;int, int&gt;) is sent there, except the
/// purchase retry of RSShopMgr, sent to (int)RSMessageDefine.EVT_MSG_REQUESTED (the client
/// registers under that id too, or that value is 1024). RUSHSERVER_MESSAGE goes to
/// MonoBehaviourMessageCategory.NETWORK1025, GAMESTAGE_COMMAND to MonoBehaviourSortOrder.GAME_STAGE,
/// the menu scene registers under MAIN_GUI.</para>
/// </summary>
public class MonoBehaviourExCenter
{
    static MonoBehaviourExCenter instance_;

    public static MonoBehaviourExCenter Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new MonoBehaviourExCenter();
            return instance_;
        }
    }

    readonly Dictionary<int, MonoBehaviourEx> receivers_ = new Dictionary<int, MonoBehaviourEx>();

    /// <summary>
    /// Registers obj under id, replacing whoever was there. A null obj is ignored.
    /// </summary>
    public void RegistMonoBehaviour(int id, MonoBehaviourEx obj)
    {
        if (obj == null)
        {
            Debug.LogWarning("MonoBehaviourExCenter: nothing to register under " + id);
            return;
        }
        receivers_[id] = obj;
    }

    /// <summary>
    /// Hands msg to the object registered under id; category reaches it as the sender id.
    /// </summary>
    public void SendMessage(int category, int id, MonoBehaviourMessage msg)
    {
        if (msg == null)
            return;

        MonoBehaviourEx receiver;
        if (receivers_.TryGetValue(id, out receiver) && receiver == null)
        {
            receivers_.Remove(id);
            receiver = null;
        }
        if (receiver == null)
        {
            Debug.LogWarning("MonoBehaviourExCenter: no receiver under " + id + " for " + msg.type_);
            return;
        }
        receiver.ReceiveMessage(category, msg);
    }
}
