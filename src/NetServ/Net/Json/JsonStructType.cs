using System;

namespace NetServ.Net.Json
{
	/// <summary>
	/// JSON container kinds: none, array or object.
	/// </summary>
	[Serializable]
	public enum JsonStructType
	{
		None,
		Array,
		Object
	}
}
