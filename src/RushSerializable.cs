using System.IO;

/// <summary>
/// Rush binary serialization contract: write to or read from a stream.
/// </summary>
public interface RushSerializable
{	    
    void WriteTo(BinaryWriter writer);
    void ReadFrom(BinaryReader reader);
}
