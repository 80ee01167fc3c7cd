/*
 * Wraps a byte array as a ScriptableObject, keeping the array reference it is given.
 */
using UnityEngine;

public class BinaryAsset : ScriptableObject
{
    public BinaryAsset(byte[] content)
    {
        content_ = content;
    }

	public byte[] content_;
}
