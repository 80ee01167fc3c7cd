/*
 * Token-level JSON output: array and object brackets, names and string values.
 */
namespace NetServ.Net.Json
{
	public interface IJsonWriter
	{
		void WriteBeginArray();
		void WriteEndArray();
		void WriteBeginObject();
		void WriteEndObject();
		void WriteName( string value );
		void WriteValue( string value );
	}
}
