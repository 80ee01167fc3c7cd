/// <summary>
/// Rush packet handler contract: raw or parsed packets, plus termination.
/// </summary>
public interface RushPacketHandler
{	
	bool ProcessPacket(byte[] pbyte, string senderID);
	bool ProcessPacket(RushPacket packet, string senderID);
	void TerminationEvent();
}
