/*
 * Read-only JSON boolean, number and string values. Each exposes its .NET Value and is equatable
 * both with its own kind and with the plain .NET value. Number and string are also comparable, and
 * number is formattable too.
 */
using System;

namespace NetServ.Net.Json
{
	public interface IJsonBoolean : IEquatable<IJsonBoolean>, IEquatable<bool>, IJsonType
	{
		bool Value { get; }
	}

	public interface IJsonNumber : IComparable<IJsonNumber>, IEquatable<IJsonNumber>, IComparable<double>, IEquatable<double>, IFormattable, IJsonType
	{
		double Value { get; }
	}

	public interface IJsonString : IEquatable<IJsonString>, IEquatable<String>, IComparable<IJsonString>, IComparable<String>, IJsonType
	{
		String Value { get; }
	}
}
