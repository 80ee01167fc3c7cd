/// <summary>
/// Receiver ids of the store module's messages.
/// </summary>
public enum RSMessageDefine
{
	/// <summary>Requests to the game server: the network controller's id (MonoBehaviourSortOrder.RUSH_CLIENT).</summary>
	EVT_MSG_REQUESTED = (int)MonoBehaviourSortOrder.RUSH_CLIENT
}
