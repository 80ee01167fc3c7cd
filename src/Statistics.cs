using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which tracks the player has opened. Missions are played in order, and a track opens with the
/// first mission raced on it: once every mission before that one is cleared
/// (KartOptions.TotalClearedMission). A track that no mission uses is open from the start. It also
/// counts the player's finished races into KartOptions (best times, wins, cleared missions).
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

	/// <summary>
	/// Counts a finished race of the player (rank from 1, time in seconds): the best time of the
	/// track and mode, a win for first place and, for a mission won in first place, the next
	/// mission cleared when it is the chosen one (RushProtectData.encSelList).
	/// </summary>
	public void RaceFinished(int track, GameMode mode, GameType type, int rank, float seconds)
	{
		KartOptions options = KartOptions.Instance;
		options.SetBestTime(track, (int)mode, seconds);
		if (rank == 1)
		{
			options.AddWin(track, (int)mode);
			int mission;
			if (type == GameType.MISSION && int.TryParse(RushProtectData.Instance.encSelList, out mission)
				&& mission == options.TotalClearedMission)
				options.TotalClearedMission = mission + 1;
		}
		options.SaveRegistry();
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
