/// <summary>
/// Stage-side network contract: handle a packet from a sender, or report a failed connection.
/// </summary>
public interface NetStage
{
	bool ProcessPacket( Packet packet, string senderID );
	void ConnectionFailed( string serverID );
}
