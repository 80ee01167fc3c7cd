/*
 * Record of one peer: id and name fixed at construction, ready flag and packet set by callers.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class Peer
{
    public string id_;
    public string name_;
    public bool ready_;

    public PlayerPacket packet_;

    public Peer(string id, string name)
    {
        id_ = id;
        name_ = name;
    }
}
