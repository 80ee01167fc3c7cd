/*
 * JSON value kinds, plus the base contract every JSON value meets: report its kind and write
 * itself.
 */
using System;

namespace NetServ.Net.Json
{
	[Serializable]
	public enum JsonTypeCode
	{
		String,
		Number,
		Boolean,
		Null,
		Object,
		Array
	}

	public interface IJsonType
	{
		JsonTypeCode JsonTypeCode { get; }

		void Write(IJsonWriter writer);
	}
}
