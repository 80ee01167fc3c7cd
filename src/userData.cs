/*
 * Keeps multiplayer lobby state in one lazily created shared instance: a fixed table of ten room
 * slots, the members of the room being entered, and per-track ranking tables. Initialize must run
 * first, because the room-filling and ranking methods use dictionary keys that only it creates. To
 * set up a race with computer opponents, AIRoomCreate fills empty room slots with generated rooms.
 * AIRoom then copies the selected room into mWaitRoomData and builds the player plus the
 * opponents. Finally, LoadResources turns those members into kart parameters, requests every
 * needed asset bundle and switches to the game stage. RankingData, MultiRoomData and MultiUserData
 * are the records these steps read and write.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class userData
{
    /// <summary>
    /// Number of room slots that Initialize creates (keys 0 to 9); it is also the key stride of the
    /// ranking table, so each track gets its own block of ten keys.
    /// </summary>
    const int MAX_MULTIROOM = 10;
    /// <summary>
    /// Key of the local player in mUserDataDict when AIRoom builds the members; AIRoom also sets
    /// PLAYER_KART_IDX to 0 to match.
    /// </summary>
    const int AI_MYINFO_INDEX = 0;
    /// <summary>
    /// Key into mRoomDataDict that AIRoom copies from; after Initialize it must be 0 to 9, or the
    /// lookup throws KeyNotFoundException.
    /// </summary>
    public int selectedMultiRoomIndex = 0;
    private int rewardRP = 0;
    private int rewardLucci = 0;
    /// <summary>
    /// Room slots keyed 0 to MAX_MULTIROOM-1. Initialize recreates all ten, so other methods edit
    /// rooms in place rather than adding them.
    /// </summary>
    public Dictionary<int, MultiRoomData> mRoomDataDict = new Dictionary<int, MultiRoomData>();
    /// <summary>
    /// Race members keyed by slot, with slot 0 holding the local player when AIRoom fills it;
    /// LoadResources reads keys 0 to MAX_MULTIKART-1 and skips any that are missing.
    /// </summary>
    public Dictionary<int, MultiUserData> mUserDataDict = new Dictionary<int, MultiUserData>();
    /// <summary>
    /// Ranking records keyed by track index times MAX_MULTIROOM, plus 0 or 1; see Initialize.
    /// </summary>
    public Dictionary<int, RankingData> mRankingDataDict = new Dictionary<int, RankingData>();
    /// <summary>
    /// The room being entered: AIRoom copies mode, track and room number into it, and LoadResources
    /// reads them back.
    /// </summary>
    public MultiRoomData mWaitRoomData = new MultiRoomData();

    /// <summary>
    /// Created on the first read of Instance and reused afterwards; several methods reach the
    /// dictionaries through instance_ as well as through this.
    /// </summary>
    public static userData instance_ = null;
    public static userData Instance 
    {
        get
        {
            if (instance_ == null)
                instance_ = new userData();
            return instance_;
        }
    }

    /// <summary>
    /// Clears all three tables and refills the rooms and rankings, so calling it again discards any
    /// room, member or ranking data set earlier.
    /// </summary>
    public void Initialize()
    {
        mUserDataDict.Clear();

        mRoomDataDict.Clear();
        for (int i = 0; i < MAX_MULTIROOM; i++)
            mRoomDataDict.Add(i, new MultiRoomData());

        mRankingDataDict.Clear();

        // Creates two empty rankings per track index i, keyed i*10 and i*10+1, for i from 0 to
        // GetAssetCount()-2. For example, with four tracks i runs 0 to 2 and the keys are 0, 1,
        // 10, 11, 20 and 21.
        for (int i = 0; i < TrackAssetDefinitionManager.Instance.GetAssetCount()-1; i++)
        {
            // Each placeholder row has 0 for every rank and record and "------" for every name,
            // replacing the "--" defaults of RankingData.
            mRankingDataDict.Add(i * MAX_MULTIROOM, new RankingData(0, 0, "------", 0, "------", 0, "------", 0, "------", 0, "------", 0));
            mRankingDataDict.Add(i * MAX_MULTIROOM + 1, new RankingData(0, 0, "------", 0, "------", 0, "------", 0, "------", 0, "------", 0));
        }
    }

    /// <summary>
    /// Fills room slots from CurRoomListCount to 9 with generated rooms and leaves lower slots as
    /// they are; a count of 10 or more changes nothing. Each slot must already exist, so Initialize
    /// has to run first.
    /// </summary>
    public void AIRoomCreate(int CurRoomListCount)
    {
        for (int i = CurRoomListCount; i < MAX_MULTIROOM; i++)
        {
            // Unity's integer Random.Range excludes its upper bound, so the creator ID and the
            // name's text row each fall in 1 to AI_MAX_KART-1. They are drawn separately, so they
            // need not match.
            mRoomDataDict[i].CreatorID = UnityEngine.Random.Range(1, KartManager.AI_MAX_KART).ToString();
            mRoomDataDict[i].RoomNumber = 0;
            mRoomDataDict[i].Name = TextManager.Instance.getValue("103", UnityEngine.Random.Range(1, KartManager.AI_MAX_KART).ToString(),"Name");
            mRoomDataDict[i].RushPoint = 100;
            // Track falls in 0 to GetAssetCount()-2 and GameMode is 0 or 1, again because the
            // upper bound is excluded.
            mRoomDataDict[i].TrackNumber = UnityEngine.Random.Range(0, TrackAssetDefinitionManager.Instance.GetAssetCount()-1);
            mRoomDataDict[i].GameMode = UnityEngine.Random.Range(0, 2);
            mRoomDataDict[i].UserCount = KartManager.MAX_MULTIKART - 1;
            // Empties any friend entries left in this slot from before.
            instance_.mRoomDataDict[i].Friend.Clear();
        }
    }

    public void AIRoom()
    {
        // opponentRows holds one text-table row number per computer opponent, in the range 1 to 14. The
        // loop below redraws a number when it matches an earlier one, so opponents are meant to
        // differ.
        int[] opponentRows = new int[KartManager.MAX_MULTIKART - 1];

        for (int i = 0; i < KartManager.MAX_MULTIKART - 1; i++)
        {
            // Range(1, 15) yields 1 to 14, so the redraw loop can only finish when there are at
            // most 14 opponents.
            opponentRows[i] = UnityEngine.Random.Range(1, 15);
            for (int j = 0; j < i; j++)
            {
                if (opponentRows[j] == opponentRows[i])
                {
                    opponentRows[i] = UnityEngine.Random.Range(1, 15);
                    // Setting j to -1 makes the next j++ start at 0, so the fresh draw is compared
                    // against every earlier entry again, not only the ones after j.
                    j = -1;
                }
            }
        }
        
        // Copies mode, track and room number from the chosen slot; LoadResources later reads these
        // from mWaitRoomData rather than from the room table.
        mWaitRoomData.GameMode = mRoomDataDict[selectedMultiRoomIndex].GameMode;
        mWaitRoomData.TrackNumber = mRoomDataDict[selectedMultiRoomIndex].TrackNumber;
        mWaitRoomData.RoomNumber = mRoomDataDict[selectedMultiRoomIndex].RoomNumber;
        UnityEngine.Debug.Log("_______trackNumber::" + mWaitRoomData.TrackNumber);
        // Drops the members of any previous room before the new list is built.
        instance_.mUserDataDict.Clear();
        // The local player's ID is the SN that LoadResources chooses (CyletixUserSN when set, else
        // DefaultUserSN). It marks a slot as the player only when its UserID equals that SN.
        instance_.mUserDataDict.Add(AI_MYINFO_INDEX, new MultiUserData(false,
                                                                    KartOptions.Instance.CyletixUserSN != 0 ? KartOptions.Instance.CyletixUserSN.ToString() : KartOptions.Instance.DefaultUserSN,
                                                                   KartOptions.Instance.DefaultUserName,
                                                                    KartOptions.Instance.Character,
                                                                    KartOptions.Instance.Kart,
                                                                    KartOptions.Instance.ItemHand,
                                                                    KartOptions.Instance.ItemHead,
                                                                    KartOptions.Instance.ItemKart,
                                                                    KartOptions.Instance.ItemFace,
                                                                    0,
                                                                    KartOptions.Instance.RushPoint,
                                                                    0,
                                                 0,
                                                 KartOptions.Instance.Lucci));
        // Slot i uses opponentRows[i - 1], because opponentRows has no entry for slot 0.
        for (int i = 1; i < KartManager.MAX_MULTIKART; i++)
        {
            // Each opponent gets the Id and Name from its text-table row, a random character and
            // kart across the full asset ranges, no items, ready and rush point of 1, and its
            // dictionary key as slot.
            instance_.mUserDataDict.Add(i, new MultiUserData(true,
                TextManager.Instance.getValue("103", opponentRows[i - 1], "Id"),
                TextManager.Instance.getValue("103", opponentRows[i - 1], "Name"),
                UnityEngine.Random.Range(0, CharacterAssetDefinitionManager.Instance.GetAssetCount()),
                UnityEngine.Random.Range(0, KartAssetDefinitionManager.Instance.GetAssetCount()),
                KartOptions.NO_ITEM,
                KartOptions.NO_ITEM,
                KartOptions.NO_ITEM,
                KartOptions.NO_ITEM, 1, 1, i,0,0));
        }
        // Marks slot 0 as the player's kart and sets the race type. LoadResources later recomputes
        // the player index from UserID and changes the type to MULTI.
        KartManager.PLAYER_KART_IDX = 0;
        KartManager.Instance.parameter_.gameType_ = GameType.MULTI_SINGLE;
    }

    /// <summary>
    /// Turns mUserDataDict and mWaitRoomData into the race parameters held by KartManager. It
    /// gathers asset names for the track, karts, characters and items, requests each bundle, and
    /// then changes to the game stage.
    /// </summary>
    public void LoadResources()
    {
        KartManager.Instance.parameter_.track_ = (byte)mWaitRoomData.TrackNumber;
        string sn = string.Empty;

        // A non-zero CyletixUserSN takes priority over DefaultUserSN when deciding which member
        // is the local player.
        if (KartOptions.Instance.CyletixUserSN != 0)
            sn = KartOptions.Instance.CyletixUserSN.ToString();
        else
            sn = KartOptions.Instance.DefaultUserSN;
        // Empties all MAX_KART slots first, so no kart from an earlier race remains in a slot that
        // has no member now.
        for (int i = 0; i < KartManager.MAX_KART; i++)
        {
            KartManager.Instance.parameter_.kart_[i] = null;
        }
        for (int i = 0; i < KartManager.MAX_MULTIKART; i++)
        {
            // A slot is used only if its key exists and its UserID is not null; otherwise its kart
            // stays null and the later loops skip it.
            if (instance_.mUserDataDict.ContainsKey(i))
            {
                if (mUserDataDict[i].UserID == null) continue;
            }
            else
                continue;

            // The comparison is exact and case-sensitive. A member whose UserID equals sn becomes
            // PLAYER and its slot becomes PLAYER_KART_IDX; every other member is AI. If two
            // members match, the later slot sets the index.
            PlayerType type = mUserDataDict[i].UserID.Equals(sn) ? PlayerType.PLAYER : PlayerType.AI;
            string user = string.Empty;
            if (type == PlayerType.NET) user = string.Empty;
            if(type == PlayerType.PLAYER)
                KartManager.PLAYER_KART_IDX = i;

            byte shadow = 0; 
            // The kart's Shadow value in the asset XML must be an integer string, because
            // int.Parse throws FormatException otherwise; the result is then narrowed to a byte.
            shadow = (byte)int.Parse(KartAssetDefinitionManager.Instance.GetXmlDataById("Shadow",instance_.mUserDataDict[i].Kart));

            KartManager.Instance.parameter_.kart_[i] = new KartParameter(
                 (byte)mUserDataDict[i].Kart,
                 shadow, 
                 (byte)mUserDataDict[i].Character,
                 mUserDataDict[i].Name,
                 type,
                 user,
                 (byte)mUserDataDict[i].ItemHand,
                 (byte)mUserDataDict[i].ItemHead,
                 (byte)mUserDataDict[i].ItemFace,
                 (byte)mUserDataDict[i].ItemKart,
                 mUserDataDict[i].UserID
                 );
        }

        
        // Mode 0 selects item mode; any other value, not only 1, selects speed mode.
        KartManager.Instance.parameter_.gameMode_ = mWaitRoomData.GameMode == 0 ? GameMode.ITEM_MODE : GameMode.SPEED_MODE;

        KartManager.Instance.parameter_.driveOption_ = DriveOption.DEVICE;


        // Start positions are simply 0, 1, ... MAX_MULTIKART-1 in order, with no shuffling.
        List<int> startPositions = new List<int>(); 

        for (int i = 0; i < KartManager.MAX_MULTIKART; ++i)
            startPositions.Add(i);

        KartManager.Instance.parameter_.startPositions_ = startPositions;

        bool raceStart = true;
      
          
        if (raceStart)
        {
            TrackAssetDefinition tad = (TrackAssetDefinition)TrackAssetDefinitionManager.Instance.GetAssetDefinition(KartManager.Instance.parameter_.track_);
            // The lap count comes from the selected track's asset definition and is narrowed to a
            // byte.
            KartManager.Instance.parameter_.maxLap_ = (byte)(tad.MaxLap);
        }


        for(int i=0; i<KartManager.MAX_MULTIKART; i++)
        {
            if (KartManager.Instance.parameter_.kart_[i] != null)
            {
                Debug.Log("kart_body_: = " + KartManager.Instance.parameter_.kart_[i].body_);
                Debug.Log("kart_character_: = " + KartManager.Instance.parameter_.kart_[i].character_);
            }
        }

        List<string> assets = new List<string>();
        // One shared list is passed by ref to each manager in turn: the track first, then each
        // kart's body, character and items.
        TrackAssetDefinitionManager.Instance.GetAssets(KartManager.Instance.parameter_.track_, ref assets);

        for (int i = 0; i < KartManager.MAX_MULTIKART; ++i)
        {
            KartParameter kart = KartManager.Instance.parameter_.kart_[i];
            if (kart != null)
            {
                // body_ holds the kart ID from the member data; it is converted to an asset index
                // and stored in index_ before that kart's assets are looked up.
                KartManager.Instance.parameter_.kart_[i].index_ = (byte)KartAssetDefinitionManager.Instance.GetAssetIndexById(KartManager.Instance.parameter_.kart_[i].body_);
                KartAssetDefinitionManager.Instance.GetAssets(KartManager.Instance.parameter_.kart_[i].index_, ref assets);
                CharacterAssetDefinitionManager.Instance.GetAssets(kart.character_, ref assets);
                // Hand, head and face items are loaded only when they are above 0 and not NO_ITEM,
                // while the kart item also accepts 0; so 0 on the other three slots counts as no
                // item.
                if (kart.itemHand_ > 0 && kart.itemHand_ != KartOptions.NO_ITEM) ItemAssetDefinitionManager.Instance.GetAssets(kart.itemHand_, ref assets);
                if (kart.itemHead_ > 0 && kart.itemHead_ != KartOptions.NO_ITEM) ItemAssetDefinitionManager.Instance.GetAssets(kart.itemHead_, ref assets);
                if (kart.itemFace_ > 0 && kart.itemFace_ != KartOptions.NO_ITEM) ItemAssetDefinitionManager.Instance.GetAssets(kart.itemFace_, ref assets);
                if (kart.itemKart_ >= 0 && kart.itemKart_ != KartOptions.NO_ITEM) ItemAssetDefinitionManager.Instance.GetAssets(kart.itemKart_, ref assets);
            }
        }

        // Stores the track in KartOptions as the last one used for the matching mode.
        if (mWaitRoomData.GameMode == 0)
            KartOptions.Instance.SelectItemTrack = mWaitRoomData.TrackNumber;
        else
            KartOptions.Instance.SelectSpeedTrack = mWaitRoomData.TrackNumber;

        string requestedAssets = string.Empty;
        // Requests each collected name in list order, and also gathers the names one per line in
        // requestedAssets.
        foreach (string asset in assets)
        {
            ResourceLoader.Instance.RequestAssetBundle(asset);
            requestedAssets += asset + "\n";
        }

        // Switches the race type from MULTI_SINGLE to MULTI just before the stage change.
        KartManager.Instance.parameter_.gameType_ = GameType.MULTI;
        StageController.Instance.ChangeStage(StageType.GAME_WIFI);
    }

    public void WaitRoomInit()
    {
        
    }

    /// <summary>
    /// Writes the local player's rank and record for a ranking key. The key must exist, such as 0,
    /// 1, 10 or 11 from Initialize, or the indexer throws KeyNotFoundException.
    /// </summary>
    public void setMyRanking(int key, int myRanking_, int myRecord_ )
    {
        mRankingDataDict[key].myRanking = myRanking_;
        mRankingDataDict[key].myRecord = myRecord_;
    }

    /// <summary>
    /// rank is 1-based: rank 1 writes index 0 and rank 5 writes index 4. Ranks above 5 are logged
    /// and ignored, a missing key is logged too, and a rank of 0 or less indexes below 0 and
    /// throws.
    /// </summary>
    public void setTopRanking(int key, int rank, string User_, int UserRecord_)
    {
        if (mRankingDataDict.ContainsKey(key))
        {
            if (rank > 5)
            {
                Debug.Log("Wrong Ranking Information");
            }
            else
            {
                mRankingDataDict[key].UserName[rank - 1] = User_;
                mRankingDataDict[key].UserRecord[rank - 1] = UserRecord_;
            }
        }
        else
            Debug.Log("setTopRanking err");
    }

    /// <summary>
    /// Plain stores for reward amounts, both starting at 0.
    /// </summary>
    public int RewardRP
    {
        get { return rewardRP; }
        set { this.rewardRP = value; }
    }
    public int RewardLucci
    {
        get { return rewardLucci; }
        set { this.rewardLucci = value; }
    }
}

/// <summary>
/// One ranking board: the local player's rank and record plus five top names and records, where
/// index 0 holds rank 1.
/// </summary>
public class RankingData
{
    static int rKey;
    public int myRanking = -1;
    public int myRecord = -1;
    /// <summary>
    /// Five fixed slots. The only constructor overwrites every name and record, so the "--"
    /// defaults never survive construction.
    /// </summary>
    public string[] UserName = new string[5] { "--", "--", "--", "--", "--" };
    public int[] UserRecord = new int[5];

    public RankingData (int myRanking_, int myRecord_, string User1_, int User1Record_, string User2_, int User2Record_, string User3_, int User3Record_, string User4_, int User4Record_, string User5_, int User5Record_)
    {
        myRanking = myRanking_;
        myRecord = myRecord_;
        UserName[0] = User1_;
        UserName[1] = User2_;
        UserName[2] = User3_;
        UserName[3] = User4_;
        UserName[4] = User5_;
        UserRecord[0] = User1Record_;
        UserRecord[1] = User2Record_;
        UserRecord[2] = User3Record_;
        UserRecord[3] = User4Record_;
        UserRecord[4] = User5Record_;
    }
}

/// <summary>
/// One room entry in the lobby list. Every property is a plain get/set pair with no checks, and the
/// parameterless constructor leaves the creator ID and name null.
/// </summary>
public class MultiRoomData
{
    public List<RoomListPacket.User> Friend = new List<RoomListPacket.User>();

    private string creatorID;
    private string name;

    private long roomNumber = 0;
    private long roomTicket = 0;
    private int rushPoint = 0;
    private int trackNumber = 0;
    private int gameMode = 0;
    private int myLocation = 0;
    private int userCount = 0;
    private int userWin = 0;
    private int userLose = 0;

    public bool bInGame = false;

    public MultiRoomData() { }
    /// <summary>
    /// Sets only the listed fields, widening roomno_ to long; ticket, user count, wins and losses
    /// stay 0.
    /// </summary>
    public MultiRoomData(string creatorid_, string name_,int roomno_, int rp_, int trackno_, int gamemode_, int myLocation_)
    {
        this.creatorID = creatorid_;
        this.name = name_;
        this.roomNumber = roomno_;
        this.rushPoint = rp_;
        this.trackNumber = trackno_;
        this.gameMode = gamemode_;
        this.myLocation = myLocation_;
    }

    public string CreatorID
    {
        get { return creatorID; }
        set { this.creatorID = value; }
    }

    public long RoomNumber
    {
        get { return roomNumber; }
        set { this.roomNumber = value; }
    }

    public long RoomTicket
    {
        get { return roomTicket; }
        set { this.roomTicket = value; }
    }

    public string Name
    {
        get { return name; }
        set { this.name = value; }
    }

    public int RushPoint
    {
        get { return rushPoint; }
        set { this.rushPoint = value; }
    }

    public int TrackNumber
    {
        get { return trackNumber; }
        set { this.trackNumber = value; }
    }

    public int GameMode
    {
        get { return gameMode; }
        set { this.gameMode = value; }
    }

    public int MyLocation
    {
        get { return myLocation; }
        set { this.myLocation = value; }
    }

    public int UserCount
    {
        get { return userCount; }
        set { this.userCount = value; }
    }

    public int UserWin
    {
        get { return userWin; }
        set { this.userWin = value; }
    }

    public int UserLose
    {
        get { return userLose; }
        set { this.userLose = value; }
    }
}

/// <summary>
/// One race member, either a person or a computer opponent as IsAIPlayer says; LoadResources reads
/// its UserID, Name, Character, Kart and the four item slots.
/// </summary>
public class MultiUserData
{
    private bool isAIPlayer;
    private bool isDisconnect = false;
    private string userID;
    private string name;
    private int character = 0;
    private int kart = 0;
    private int itemHand;
    private int itemHead;
    private int itemKart;
    private int itemFace;
    private int ready = 0;
    private int rushPoint = 0;
    private int moderators = 0;
    private int lucci = 0;

    private int slot = 0;
    /// <summary>
    /// Rank and RaceTime are set by neither constructor, so they start at 0.
    /// </summary>
    private int rank = 0;
    private float raceTime = 0;

    public MultiUserData() {

    }
    /// <summary>
    /// Short form for members without items: all four item slots become NO_ITEM, and moderators and
    /// lucci become 0.
    /// </summary>
    public MultiUserData(bool isAIPlayer_, string userid_, string name_, int character_, int kart_, int ready_, int rp_,int slot_)
    {
        this.isAIPlayer = isAIPlayer_;
        this.userID = userid_;
        this.name = name_;
        this.character = character_;
        this.kart = kart_;
        this.itemHand = KartOptions.NO_ITEM;
        this.itemHead = KartOptions.NO_ITEM;
        this.itemKart = KartOptions.NO_ITEM ;
        this.itemFace = KartOptions.NO_ITEM;
        this.ready = ready_;
        this.rushPoint = rp_;
        this.slot = slot_;
        this.moderators = 0;
        this.lucci = 0;
       
    }

    /// <summary>
    /// Full form, used by AIRoom, that takes every item slot and the moderators and lucci values
    /// directly.
    /// </summary>
    public MultiUserData(bool isAIPlayer_, string userid_, string name_, int character_, int kart_, int itemHand_, int itemHead_, int itemKart_, int itemFace_, int ready_, int rp_, int slot_, int moderators_,int lucci_)
    {
        this.isAIPlayer = isAIPlayer_;
        this.userID = userid_;
        this.name = name_;
        this.character = character_;
        this.kart = kart_;
        this.itemHand = itemHand_;
        this.itemHead = itemHead_;
        this.itemKart = itemKart_;
        this.itemFace = itemFace_;
        this.ready = ready_;
        this.rushPoint = rp_;
        this.slot = slot_;
        this.moderators = moderators_;
        this.lucci = lucci_;
    }

    public bool IsAIPlayer
    {
        get { return isAIPlayer; }
        set { this.isAIPlayer = value; }
    }

    public bool IsDisconnect
    {
        get { return isDisconnect; }
        set { this.isDisconnect = value; }
    }
    public string UserID
    {
        get { return userID; }
        set { this.userID = value; }
    }

    public string Name
    {
        get { return name; }
        set { this.name = value; }
    }

    public int Character
    {
        get { return character; }
        set { this.character = value; }
    }

    public int Kart
    {
        get { return kart; }
        set { this.kart = value; }
    }

    public int ItemHand
    {
        get { return itemHand; }
        set { this.itemHand = value; }
    }

    public int ItemHead
    {
        get { return itemHead; }
        set { this.itemHead = value; }
    }

    public int ItemKart
    {
        get { return itemKart; }
        set { this.itemKart = value; }
    }

    public int ItemFace
    {
        get { return itemFace; }
        set { this.itemFace = value; }
    }

    public int Ready
    {
        get { return ready; }
        set { this.ready = value; }
    }

    public int RushPoint
    {
        get { return rushPoint; }
        set { this.rushPoint = value; }
    }

    public int Lucci
    {
        get { return lucci; }
        set { this.lucci = value; }
    }

    public int Slot
    {
        get { return slot; }
        set { this.slot = value; }
    }

    public int Moderators
    {
        get { return moderators; }
        set { this.moderators = value; }
    }

    public int Rank
    {
        get { return rank; }
        set { this.rank = value; }
    }

    public float RaceTime
    {
        get { return raceTime; }
        set { this.raceTime = value; }
    }
}
