/// <summary>
/// Requests of the purchase flow, sent to the network controller as RUSHCLIENT_MESSAGE commands.
/// </summary>
public class ServerAPI
{
	public enum MSG_TYPE
	{
		/// <summary>After the store accepted a receipt: sends it to the server, which adds the item.</summary>
		GetBasicData = CMDMESSAGE.PURCHASE_ITEM
	}
}
