using System.IO;

/// <summary>
/// Binary serialization contract: write to or read from a stream.
/// </summary>
public interface Serializable
{	    
    void WriteTo(BinaryWriter writer);
    void ReadFrom(BinaryReader reader);
}
