using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// File and list helpers.
/// </summary>
public static class TelvimexUtil
{
	/// <summary>The writable folder for the player's records.</summary>
	public static string recordPath
	{
		get { return Application.persistentDataPath; }
	}

	/// <summary>The name and extension of a path, without its folders.</summary>
	public static string GetFileName(string path)
	{
		return Path.GetFileName(path);
	}

	/// <summary>Every number from min to max inclusive, in random order.</summary>
	public static void GetRandomList(int min, int max, out List<int> list)
	{
		list = new List<int>();
		for (int i = min; i <= max; i++)
			list.Add(i);
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			int t = list[i];
			list[i] = list[j];
			list[j] = t;
		}
	}
}
