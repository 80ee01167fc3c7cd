/// <summary>
/// Requests of the payment process (the argument of the message is ProcessType.PROCESS_TYPE_PAYMENT);
/// each value is the command the network controller sends for it.
/// </summary>
public enum RushStatus
{
	/// <summary>Sends the oldest unsettled store receipt to the server again.</summary>
	RESCODE_TYPE_ML_PURCHASE_RETRY = CMDMESSAGE.PURCHASE_ITEM
}
