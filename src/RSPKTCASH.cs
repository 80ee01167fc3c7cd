/// <summary>
/// Cash-server requests, sent to the network controller as RUSHCLIENT_MESSAGE commands.
/// </summary>
public class RSPKTCASH
{
	public enum cmdValue
	{
		/// <summary>After the store's unfinished purchases are settled: fetches the owned items again.</summary>
		CHECK_CASH = CMDMESSAGE.GARAGE_ITEM
	}
}
