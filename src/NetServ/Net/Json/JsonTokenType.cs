using System;

namespace NetServ.Net.Json
{
	/// <summary>
	/// JSON token kinds met while reading or writing a document.
	/// </summary>
	[Serializable]
	public enum JsonTokenType
	{
		None,
		BeginArray,
		EndArray,
		BeginObject,
		EndObject,
		Name,
		Value
	}
}
