/// <summary>
/// Stage-side contract for handling Rush packets, with or without a sender ID.
/// </summary>
public interface RushNetStage
{
    bool ProcessPacket(RushPacket packet);
	bool ProcessPacket( RushPacket packet, string senderID );
}
