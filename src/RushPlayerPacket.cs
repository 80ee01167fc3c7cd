using UnityEngine;

/// <summary>
/// A player's packet in a network race (RushServer.packet_ holds the last one); its header is the
/// common RushPacket header.
/// </summary>
public class RushPlayerPacket : RushPacket
{
}
