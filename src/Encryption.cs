using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// File checksums for the downloaded asset bundles.
/// </summary>
public static class Encryption
{
	/// <summary>The MD5 of the file's bytes as 32 lowercase hex digits.</summary>
	public static string GetMD5OfFile(string path)
	{
		byte[] hash;
		using (MD5 md5 = MD5.Create())
		using (FileStream stream = File.OpenRead(path))
			hash = md5.ComputeHash(stream);
		StringBuilder sb = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}
