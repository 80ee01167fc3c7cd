using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's options and profile. Stored values are CustomRegistry values under fixed
/// PlayerPrefs keys, each read on first use (or by LoadRegistry) and written by SaveRegistry
/// only when changed. Lucci, RushPoint, counts and the chosen kart, character and items are
/// what the login reply and the garage put here; the rest (Bgm, SelectedMenu, NXMPStatus,
/// CharID, CyletixUserSN, CheckHeartTime) last for the session only.
/// </summary>
public class KartOptions
{
	static KartOptions instance_;

	public static KartOptions Instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new KartOptions();
			return instance_;
		}
	}

	/// <summary>Empty item slot, as the race parameters and the kart viewer take it.</summary>
	public const int NO_ITEM = 255;

	readonly Dictionary<string, RegistryValue> values_ = new Dictionary<string, RegistryValue>();
	int firstRun_ = -1;

	KartOptions()
	{
		foreach (string key in new string[] { "SELECTED_LANGUAGE", "KART_VERSION", "EULA_VERSION",
			"NOTICE_VERSION", "USER_NAME", "USER_SN" })
			values_.Add(key, new RegistryString());
		Add("FIRST_RUN", 1); Add("EULA_AGREED", 0); Add("CONTROLLER", -1);
		Add("CYLETIX_USER", 0); Add("MULTI_WIN", 0); Add("MULTI_LOSE", 0);
		Add("LUCCI", 0); Add("RUSH_POINT", 0); Add("CLEARED_MISSION", 0);
		Add("KART", 0); Add("CHARACTER", 0);
		Add("ITEM_HAND", NO_ITEM); Add("ITEM_HEAD", NO_ITEM); Add("ITEM_FACE", NO_ITEM); Add("ITEM_KART", NO_ITEM);
		Add("SELECT_ITEM_TRACK", 0); Add("SELECT_SPEED_TRACK", 0); Add("SELECT_MISSION_TRACK", 0);
	}

	void Add(string key, int defaultValue)
	{
		values_.Add(key, new RegistryInt(defaultValue));
	}

	T Get<T>(string key) where T : RegistryValue
	{
		RegistryValue v = values_[key];
		if (!v.isReadRegistry_)
			v.ReadRegistry(key);
		return (T)v;
	}

	RegistryInt Int(string key) { return Get<RegistryInt>(key); }
	RegistryString Str(string key) { return Get<RegistryString>(key); }

	/// <summary>Per-track values are made on first use, then kept with the others.</summary>
	RegistryInt TrackInt(string name, int track, int mode)
	{
		string key = string.Format("{0}_{1}_{2}", name, track, mode);
		if (!values_.ContainsKey(key))
			Add(key, 0);
		return Int(key);
	}

	/// <summary>
	/// Reads every value not read yet; a value already read or changed keeps what it holds.
	/// </summary>
	public void LoadRegistry()
	{
		foreach (KeyValuePair<string, RegistryValue> p in values_)
			if (!p.Value.isReadRegistry_)
				p.Value.ReadRegistry(p.Key);
	}

	/// <summary>Writes the values changed since they were read or last saved.</summary>
	public void SaveRegistry()
	{
		foreach (KeyValuePair<string, RegistryValue> p in values_)
			p.Value.SaveRegistry(p.Key);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// True for the whole first session of the install: the answer is fixed on the first call,
	/// and the stored flag is cleared by the next SaveRegistry.
	/// </summary>
	public bool IsFirstRun()
	{
		if (firstRun_ < 0)
		{
			firstRun_ = Int("FIRST_RUN").Value;
			if (firstRun_ != 0)
				Int("FIRST_RUN").Value = 0;
		}
		return firstRun_ != 0;
	}

	public string PROGRAM_VERSION { get { return "1.0.0"; } }
	public string ProgramVersion { get { return PROGRAM_VERSION; } }
	/// <summary>The package name the login server knows the game by.</summary>
	public string ApplicationID { get { return "com.cyletix.kartriderrushplus"; } }

	/// <summary>Stored under the key iOSUtil.SetLanguage also writes.</summary>
	public string DefaultLanguage { get { return Str("SELECTED_LANGUAGE").Value; } set { Str("SELECTED_LANGUAGE").Value = value; } }
	public string KartVersion { get { return Str("KART_VERSION").Value; } set { Str("KART_VERSION").Value = value; } }
	public string EulaVersion { get { return Str("EULA_VERSION").Value; } set { Str("EULA_VERSION").Value = value; } }
	public string NoticeVersion { get { return Str("NOTICE_VERSION").Value; } set { Str("NOTICE_VERSION").Value = value; } }
	public string DefaultUserName { get { return Str("USER_NAME").Value; } set { Str("USER_NAME").Value = value; } }
	public string DefaultUserSN { get { return Str("USER_SN").Value; } set { Str("USER_SN").Value = value; } }

	public bool IsDefaultUserNameSet()
	{
		return !string.IsNullOrEmpty(DefaultUserName);
	}

	/// <summary>1 once the terms are accepted, 0 otherwise.</summary>
	public int EulaAgreed { get { return Int("EULA_AGREED").Value; } set { Int("EULA_AGREED").Value = value; } }
	/// <summary>An InputControllerType; -1 until one is chosen.</summary>
	public int Controller { get { return Int("CONTROLLER").Value; } set { Int("CONTROLLER").Value = value; } }
	/// <summary>1 for a signed-in publisher account, 0 for a guest.</summary>
	public int IsCyletixUser { get { return Int("CYLETIX_USER").Value; } set { Int("CYLETIX_USER").Value = value; } }
	public int MultiWin { get { return Int("MULTI_WIN").Value; } set { Int("MULTI_WIN").Value = value; } }
	public int MultiLose { get { return Int("MULTI_LOSE").Value; } set { Int("MULTI_LOSE").Value = value; } }
	public int Lucci { get { return Int("LUCCI").Value; } set { Int("LUCCI").Value = value; } }
	public int RushPoint { get { return Int("RUSH_POINT").Value; } set { Int("RUSH_POINT").Value = value; } }
	public int TotalClearedMission { get { return Int("CLEARED_MISSION").Value; } set { Int("CLEARED_MISSION").Value = value; } }

	/// <summary>Asset ids of the chosen kart and character; items are 255 when the slot is empty.</summary>
	public int Kart { get { return Int("KART").Value; } set { Int("KART").Value = value; } }
	public int Character { get { return Int("CHARACTER").Value; } set { Int("CHARACTER").Value = value; } }
	public int ItemHand { get { return Int("ITEM_HAND").Value; } set { Int("ITEM_HAND").Value = value; } }
	public int ItemHead { get { return Int("ITEM_HEAD").Value; } set { Int("ITEM_HEAD").Value = value; } }
	public int ItemFace { get { return Int("ITEM_FACE").Value; } set { Int("ITEM_FACE").Value = value; } }
	public int ItemKart { get { return Int("ITEM_KART").Value; } set { Int("ITEM_KART").Value = value; } }

	/// <summary>The track last chosen for each mode, by track index.</summary>
	public int SelectItemTrack { get { return Int("SELECT_ITEM_TRACK").Value; } set { Int("SELECT_ITEM_TRACK").Value = value; } }
	public int SelectSpeedTrack { get { return Int("SELECT_SPEED_TRACK").Value; } set { Int("SELECT_SPEED_TRACK").Value = value; } }
	public int SelectMissionTrack { get { return Int("SELECT_MISSION_TRACK").Value; } set { Int("SELECT_MISSION_TRACK").Value = value; } }

	public bool Bgm = true;
	public MENUScript.MENU_TYPE SelectedMenu;
	/// <summary>Non-zero after a failed publisher sign-in.</summary>
	public int NXMPStatus;
	public long CharID;
	/// <summary>0 unless set; a non-zero value identifies the player in a multiplayer room.</summary>
	public long CyletixUserSN;
	/// <summary>Seconds between heartbeats to the game server (HEART_BEAT values).</summary>
	public int CheckHeartTime = (int)HEART_BEAT.HEART_NORMAL;

	/// <summary>Best finish time in seconds on a track in a GameMode; 0 when none is stored.</summary>
	public float GetBestTime(int track, int mode)
	{
		return TrackInt("BEST_TIME", track, mode).Value / 1000.0f;
	}

	/// <summary>Stores a finish time in seconds as the best of a track in a mode when it beats the stored one.</summary>
	public void SetBestTime(int track, int mode, float seconds)
	{
		RegistryInt best = TrackInt("BEST_TIME", track, mode);
		int ms = Mathf.RoundToInt(seconds * 1000f);
		if (ms > 0 && (best.Value <= 0 || ms < best.Value))
			best.Value = ms;
	}

	/// <summary>Counts a win on a track in a GameMode (the trophies of the track lists).</summary>
	public void AddWin(int track, int mode)
	{
		TrackInt("WIN_COUNTER", track, mode).Value++;
	}

	/// <summary>The best run on a track in a mode, or null when none is stored.</summary>
	public GhostFilenameInfo GetBestInfo(int track, int mode)
	{
		float time = GetBestTime(track, mode);
		if (time <= 0)
			return null;
		GhostFilenameInfo info = new GhostFilenameInfo();
		info.finishTime_ = time;
		return info;
	}

	/// <summary>The stored win count of a track, one entry per GameMode.</summary>
	public int[] GetWinCounter(int track)
	{
		int[] counts = new int[(int)GameMode.SIZE];
		for (int mode = 0; mode < counts.Length; mode++)
			counts[mode] = TrackInt("WIN_COUNTER", track, mode).Value;
		return counts;
	}

	/// <summary>
	/// Puts back the default of any chosen kart, character or item that the garage holds with
	/// nothing left (used up or run out). Assets the garage does not list yet (purchases come
	/// with the login reply) are kept.
	/// </summary>
	public void CheckItem()
	{
		if (UsedUp(AssetType.CHARACTER, Character)) Character = 0;
		if (UsedUp(AssetType.KART, Kart)) Kart = 0;
		if (UsedUp(AssetType.ITEM, ItemHand)) ItemHand = NO_ITEM;
		if (UsedUp(AssetType.ITEM, ItemHead)) ItemHead = NO_ITEM;
		if (UsedUp(AssetType.ITEM, ItemFace)) ItemFace = NO_ITEM;
		if (UsedUp(AssetType.ITEM, ItemKart)) ItemKart = NO_ITEM;
	}

	static bool UsedUp(AssetType type, int assetId)
	{
		GarageManager garage = GarageManager.Instance;
		if (!garage.myItems.ContainsKey(type) || garage.GetGarageItem(type, assetId) == null)
			return false;
		return garage.HasGarageItemRemain(type, assetId) <= 0;
	}
}
