using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which tracks the player has opened. Missions are played in order, and a track opens with the
/// first mission raced on it: once every mission before that one is cleared
/// (KartOptions.TotalClearedMission). A track that no mission uses is open from the start.
/// </summary>
public class Statistics
{
	static Statistics instance_;

	public static Statistics Instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new Statistics();
			return instance_;
		}
	}

	/// <summary>Track index to the index of the first mission raced on it.</summary>
	Dictionary<int, int> firstMission_;

	/// <summary>Reads the mission list; the definitions must be loaded first.</summary>
	public void Initialize()
	{
		firstMission_ = new Dictionary<int, int>();
		int count = MissionAssetDefinitionManager.Instance.GetAssetCount();
		for (int i = 0; i < count; i++)
		{
			string asset = MissionAssetDefinitionManager.Instance.GetXmlData("Asset", i);
			if (string.IsNullOrEmpty(asset))
				continue;
			int track = TrackAssetDefinitionManager.Instance.GetAssetIndex(asset);
			if (!firstMission_.ContainsKey(track))
				firstMission_.Add(track, i);
		}
	}

	public bool IsTrackOpened(int track)
	{
		if (firstMission_ == null)
			Initialize();
		int mission;
		if (!firstMission_.TryGetValue(track, out mission))
			return true;
		return mission <= KartOptions.Instance.TotalClearedMission;
	}
}
