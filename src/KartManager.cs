using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The race's manager, kept for the whole run. The menus fill parameter_ for the next race and
/// read the menu flags here; while a race runs (GameStage) it holds the course, the player's kart,
/// the item slots and the race clock, which PAUSE stops and RESUME lets go on.
/// </summary>
public class KartManager
{
	/// <summary>
	/// The race parameters the menus set before the stage changes to the race.
	/// </summary>
	public class GameParameter
	{
		/// <summary>The current stage; StageController writes it on each stage change.</summary>
		public StageType Stage = StageType.NONE;
		public GameType gameType_ = GameType.SINGLE;
		public GameMode gameMode_ = GameMode.ITEM_MODE;
		public byte track_;
		public int maxLap_ = 1;
		public DriveOption driveOption_ = DriveOption.DEFAULT;
		/// <summary>Grid position of each kart slot; slot i starts at startPositions_[i].</summary>
		public List<int> startPositions_ = new List<int>();
		/// <summary>One entry a kart slot; a null slot has no kart.</summary>
		public KartParameter[] kart_ = new KartParameter[Mathf.Max(PLAYER_MAX_KART, MAX_MULTIKART)];
	}

	public const int PLAYER_MAX_KART = 6;
	/// <summary>Seats of a multiplayer room (the waiting room shows p1 to p6).</summary>
	public const int MAX_MULTIKART = 6;
	/// <summary>AI drivers are rows 1 to AI_MAX_KART - 1 of text table "103".</summary>
	public const int AI_MAX_KART = 15;
	/// <summary>Slots the single race fills; singleManager sets it before each race.</summary>
	public static int MAX_KART = PLAYER_MAX_KART;
	/// <summary>The player's slot in parameter_.kart_.</summary>
	public static int PLAYER_KART_IDX = 0;

	/// <summary>Made at once, so the menus may read instance_ before anyone reads Instance.</summary>
	public static KartManager instance_ = new KartManager();

	public static KartManager Instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new KartManager();
			return instance_;
		}
	}

	public GameParameter parameter_ = new GameParameter();

	/// <summary>Set for a user caught cheating: the shop's cash check is then skipped.</summary>
	public bool bIsHackUser;
	/// <summary>Warnings the waiting room has given the player.</summary>
	public int WarningCount;
	/// <summary>True while a network request is under way: the menus then hold back.</summary>
	public bool isNetworkProcessing;

	/// <summary>The running race's course, player kart and item slots; null out of a race.</summary>
	public GoCourse goCourse_;
	public GoPlayKart goPlayKart_;
	public GameInterface gameInterface_;

	/// <summary>The player's rank from 1 at the goal of the last race; 0 before it.</summary>
	public int finishRank_;

	float playTime_;
	bool paused_;

	/// <summary>
	/// Upper bounds, inclusive, of the glove steps by rush point: five steps a tier, from step 5
	/// up to step 1, tiers y, g, b, r, d and m (the same table as comp_glove).
	/// </summary>
	static readonly int[] RP_LIST = {
		69, 149, 259, 409, 599,
		899, 1409, 1929, 2499, 3199,
		3899, 4599, 5999, 7799, 9899,
		11899, 13199, 14499, 15799, 20099,
		25699, 29699, 34399, 39399, 44799,
		50999, 57499, 63999, 69999 };

	/// <summary>
	/// The glove image of a rush point, e.g. 30000 gives "image/glove/glove_d3"; above the
	/// table's last bound it is "m1".
	/// </summary>
	public static string GetMyGloveImagePath(int rushPoint)
	{
		int step = 0;
		while (step < RP_LIST.Length && rushPoint > RP_LIST[step])
			++step;
		return string.Format("image/glove/glove_{0}{1}", "ygbrdm"[step / 5], 5 - step % 5);
	}

	public bool GetNetworkProc()
	{
		return isNetworkProcessing;
	}

	public void SetNetworkProc(bool processing)
	{
		isNetworkProcessing = processing;
	}

	/// <summary>
	/// Makes sure the folder for the player's race records exists.
	/// </summary>
	public void CheckDirectory()
	{
		string path = TelvimexUtil.recordPath;
		if (!Directory.Exists(path))
			Directory.CreateDirectory(path);
	}

	/// <summary>
	/// Seconds the player has raced: the clock runs from the start until the player's goal, and
	/// not while paused.
	/// </summary>
	public float GetPlayTime()
	{
		return playTime_;
	}

	/// <summary>
	/// Starts a race from parameter_: a kart under stage for each filled slot (the player's slot
	/// always), placed on the grid by startPositions_, with the controls reset to accelerating. A
	/// computer kart's pace follows its body (AIController.SetBody).
	/// </summary>
	public void BeginRace(Transform stage)
	{
		InputController input = InputController.Instance;
		input.Left = 0;
		input.Right = 0;
		input.Accel = true;
		input.Break = false;
		input.Drift = false;
		input.ItemSlot = false;

		goCourse_ = new GoCourse(parameter_.maxLap_);
		goPlayKart_ = null;
		gameInterface_ = new GameInterface();
		playTime_ = 0f;
		paused_ = false;
		finishRank_ = 0;

		KartParameter[] karts = parameter_.kart_;
		for (int i = 0; i < karts.Length; ++i)
		{
			bool isPlayer = (i == PLAYER_KART_IDX);
			if (karts[i] == null && !isPlayer)
				continue;

			GameObject go = new GameObject("kart" + i);
			go.transform.parent = stage;
			go.AddComponent<Rigidbody>();
			KartBasicController kart;
			if (isPlayer)
			{
				kart = go.AddComponent<KartBasicController>();
				goPlayKart_ = new GoPlayKart();
				kart.SetGoKart(goPlayKart_);
			}
			else
			{
				AIController ai = go.AddComponent<AIController>();
				ai.SetBody(karts[i].body_);
				kart = ai;
			}
			kart.index_ = i;

			List<int> grid = parameter_.startPositions_;
			goCourse_.AddKart(kart, (grid != null && i < grid.Count) ? grid[i] : i);
		}
	}

	/// <summary>
	/// One frame of the race: the player's item use, the clock and the karts; nothing moves while
	/// paused.
	/// </summary>
	public void UpdateRace(float deltaTime)
	{
		if (goCourse_ == null || paused_)
			return;

		if (InputController.Instance.ItemSlot)
		{
			InputController.Instance.ItemSlot = false;
			gameInterface_.UseItem();
		}

		if (goCourse_.GetKartState(PLAYER_KART_IDX) != KartState.GOAL_IN)
			playTime_ += deltaTime;
		goCourse_.Advance(deltaTime);
	}

	/// <summary>
	/// The player has reached the goal: its rank is kept and the race's end goes to the game
	/// server by command id, a room race (against computer karts) with AIGameEndPacket and the
	/// rank, a single race or mission with GSingleEndPacket and RecordUpdatePacket of the time in
	/// milliseconds. The replies update the records (RushNetworkController).
	/// </summary>
	public void ReportGoal()
	{
		finishRank_ = 1 + goCourse_.GetMyRank();
		if (parameter_.gameType_ == GameType.MULTI || parameter_.gameType_ == GameType.MULTI_SINGLE)
		{
			SendToServer(CMDMESSAGE.AI_GAME_END, finishRank_);
		}
		else
		{
			SendToServer(CMDMESSAGE.GAME_END, 0);
			SendToServer(CMDMESSAGE.RECORD_UPDATE, (int)(playTime_ * 1000f));
		}
	}

	static void SendToServer(int command, int arg)
	{
		MonoBehaviourMessage2Param<int, int> msg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
		msg.Initialize(arg, command);
		MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.GAME_STAGE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, msg);
	}

	/// <summary>
	/// Stops the race clock and the karts; a kart keeps its speed for RESUME.
	/// </summary>
	public void Pause()
	{
		if (goCourse_ == null)
			return;
		paused_ = true;
		goCourse_.Halt();
	}

	public void Resume()
	{
		paused_ = false;
	}

	/// <summary>
	/// The race's scene is gone: nothing is left racing.
	/// </summary>
	public void EndRace()
	{
		goCourse_ = null;
		goPlayKart_ = null;
		gameInterface_ = null;
		paused_ = false;
	}
}
