using System;
using System.IO;

/// <summary>
/// Base of every game-server packet. Its header opens each packet on the wire: the packet's whole
/// length as an Int32 (little-endian, counting itself), then the command id (a CMDMESSAGE value)
/// as an Int32. WriteTo writes the header with a length of 0; ToBytes fills in the real length.
/// </summary>
public class RushPacket
{
	public const int HEADER_SIZE = 8;

	public int Size;
	public int Command;

	public virtual void WriteTo( BinaryWriter writer )
	{
		writer.Write( Size );
		writer.Write( Command );
	}

	public virtual void ReadFrom( BinaryReader reader )
	{
		Size = reader.ReadInt32();
		Command = reader.ReadInt32();
	}

	/// <summary>
	/// The packet as it goes on the wire: WriteTo, with the length written into the header.
	/// </summary>
	public byte[] ToBytes()
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter( stream );
		WriteTo( writer );
		writer.Flush();
		byte[] bytes = stream.ToArray();
		Size = bytes.Length;
		BitConverter.GetBytes( Size ).CopyTo( bytes, 0 );
		return bytes;
	}
}
