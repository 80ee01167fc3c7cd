/// <summary>
/// The process a RUSHCLIENT_MESSAGE comes from, passed as its first parameter.
/// </summary>
public enum ProcessType
{
	/// <summary>The store module's payment process (no popup of its own on the reply).</summary>
	PROCESS_TYPE_PAYMENT = 1
}
