/// <summary>
/// Packet handler contract: raw or parsed packets, termination and connection failure.
/// </summary>
public interface PacketHandler
{	
	bool ProcessPacket( byte[] packet, string senderID );
	bool ProcessPacket( Packet packet, string senderID );
	void TerminationEvent();
	void ConnectionFailed( string serverID );
}
