/*
 * Drives the main menu scene. Start sets up music, the kart viewer and the network client, and on
 * a fresh launch shows notice banners. It also replaces or re-equips subscription and consumable
 * items that have run out, then refreshes the kart preview. The static status field is a small
 * state machine polled by Update: the checking state starts the publisher login, and the
 * login-wait state polls NXMPLoginRegs until it finishes, then sends LOG_IN or RELOGIN_REQUEST to
 * the network client. Network messages restart that login check or load resources before a scene
 * change. Popup OK handlers named in ShowMessageBox calls, button handlers and friend requests
 * feed the same status and message path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuScene : MonoBehaviourStage
{
    /// <summary>
    /// Update handles only the checking, login-wait, popup and normal values. MENU_NONE and
    /// MENU_RECOVER have no case, so the machine idles in them until a handler sets another status.
    /// </summary>
    public enum MENUSCENE_STATUS
    {
        MENU_NONE,
        MENU_CHECKING_NEXONID,
        MENU_CHECKING_NEXONLOGIN,
        MENU_SHOWING_POPUP,
        MENU_NORMAL_UPDATE,
        MENU_RECOVER
    }

    /// <summary>
    /// Static, so every MenuScene shares it and it keeps its value when the scene is loaded again.
    /// It starts at the login check, so the first Update begins the publisher login unless Start
    /// moves it to MENU_NORMAL_UPDATE or MENU_NONE.
    /// </summary>
    public static MenuScene.MENUSCENE_STATUS currentStatus = MenuScene.MENUSCENE_STATUS.MENU_CHECKING_NEXONID;

    private int updating_;
    /// <summary>
    /// Each value is a distinct bit, so several can be combined in one int with |.
    /// </summary>
    private enum UpdatingFlag : int
    {
         RANKING = 1
        ,DEFAULT_NAME_SETTING = 2
        ,LOG_IN = 4
        ,LOG_OUT = 8
    }

    /// <summary>
    /// Bit set of MPUpdatingFlag values; MPLogin ORs LOG_IN into it.
    /// </summary>
    private int mpUpdating_;
    private enum MPUpdatingFlag : int
    {
        RANKING = 1
       ,DEFAULT_NAME_SETTING = 2
       ,LOG_IN = 4
       ,LOG_OUT = 8
       ,FRIEND_LIST = 16
       ,FRIEND_ADD = 32
       ,FRIEND_INVITE = 64
    }

    private bool isSendReadyToSceneMessage = false;
    /// <summary>
    /// Set in Start to Time.realtimeSinceStartup, the real seconds since app launch.
    /// </summary>
    private double lastInterval = 0;
    /// <summary>
    /// Public, so it can also come from the Inspector. Start looks it up by name only when
    /// bIgnoreOhg is false; otherwise nxmpLoginRegist may stay null, which most callers check for.
    /// </summary>
    public GameObject goLoginRegist;
    public NXMPLoginRegs nxmpLoginRegist;

    protected override void Start()
    {
        GC.Collect();   // 강제 가비지 컬렉팅

        base.Start();
        
        // This scene registers under MAIN_GUI. The network client below registers under
        // RUSH_CLIENT, the receiver id that every login and friend message in this class is sent
        // to.
        RegistMonoBehaviour((int)MonoBehaviourSortOrder.MAIN_GUI);
        StageController.Instance.SetBgm(StageType.MAIN);
        StageController.Instance.BeginStage();
        MonoBehaviourExCenter.Instance.RegistMonoBehaviour((int)MonoBehaviourSortOrder.RUSH_CLIENT, RushNetworkController.Instance);
        lastInterval = Time.realtimeSinceStartup;

        // Precondition when the publisher login is in use: a GameObject named NXMPManager must
        // exist. Find returns null otherwise, and the GetComponent call would throw.
        if(!iOSUtil.bIgnoreOhg)
        {
            goLoginRegist = GameObject.Find("NXMPManager");
            nxmpLoginRegist = goLoginRegist.GetComponent<NXMPLoginRegs>();
        }

        // On devices, background music is turned off while iOSUtil reports iPod playback, and the
        // loading indicator is hidden. Desktop builds always turn music on.
        if(!Env.IsDesktop)
        {
            KartOptions.Instance.Bgm = !iOSUtil.IsIPodPlaying();
            iOSEvent.HideIndicator();
        }
        else
        {
            KartOptions.Instance.Bgm = true;
        }

        // A prevStage_ of NONE means the menu is the first stage since launch: only then do
        // banners run, and only with a connection. Coming back from another stage restores the
        // previous user info and jumps to MENU_NORMAL_UPDATE, skipping the login check.
        if(GameLoadingStageStaticVariable.prevStage_ == StageType.NONE)
        {
            if(Env.IsConnectedToInternet)
            {
                // An empty stored notice version is seeded with "1.0" before the banners run.
                if(KartOptions.Instance.NoticeVersion == string.Empty)
                {
                    KartOptions.Instance.NoticeVersion = "1.0";
                }

                ShowBanner();
            }
        }
        else
        {
            if(nxmpLoginRegist != null)
            {
                nxmpLoginRegist.GetPrevUserInf();
            }
            currentStatus = MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
            Debug.Log("Previous Stage was not none");
        }

        // Expired subscription items are replaced by the item stored under key 0 of the same
        // dictionary, so key 0 must exist. Slot 0 of ChangeKartCharacter is the character and slot
        // 1 is the kart. A subscription's remains_ is the seconds it had left at purchasedTime_
        // (when the garage got it), so it has run out once that many seconds have passed.
        foreach(KeyValuePair<int, RushItemInfo> p in GarageManager.Instance.myItems[AssetType.CHARACTER])
        {
            if(p.Value.useType_ == RushItemUseType.USE_SUBSCRIPTION)
            {
                // Example: a purchasedTime_ two hours ago gives a userTime of 7200, so a remains_
                // of 3600 has expired and the key-0 character is put back.
                double userTime = (System.DateTime.Now - p.Value.purchasedTime_).TotalSeconds;
                
                if(p.Value.remains_ <= userTime)
                {
                    int defaultStuffItemId = GarageManager.Instance.myItems[AssetType.CHARACTER][0].assetId_;
                    MENUScript.ChangeKartCharacter(0, defaultStuffItemId);
                }
            }
        }

        foreach(KeyValuePair<int, RushItemInfo> p in GarageManager.Instance.myItems[AssetType.KART])
        {
            if(p.Value.useType_ == RushItemUseType.USE_SUBSCRIPTION)
            {
                // Same elapsed-seconds test as for characters; an expired kart is replaced by the
                // kart under key 0 through slot 1.
                double userTime = (System.DateTime.Now - p.Value.purchasedTime_).TotalSeconds;
                
                if(p.Value.remains_ <= userTime)
                {
                    int defaultStuffItemId = GarageManager.Instance.myItems[AssetType.KART][0].assetId_;
                    MENUScript.ChangeKartCharacter(1, defaultStuffItemId);
                }
            }
        }

        // Consumables expire by count rather than time: a remains_ of 0 or less qualifies.
        // Subscriptions use the elapsed-seconds test. Either case goes to WearItem on the
        // equipped-item slot with false, and no key-0 replacement is involved.
        foreach(KeyValuePair<int, RushItemInfo> p in GarageManager.Instance.myItems[AssetType.ITEM])
        {
            if(p.Value.useType_ == RushItemUseType.USE_CONSUMABLE)
            {
                if(p.Value.remains_ <= 0)
                {
                    MENUScript.WearItem(EquipedItemSlotType.EquipedItem_SLOT, p.Value.assetId_, false);
                }
            }     
            else if(p.Value.useType_ == RushItemUseType.USE_SUBSCRIPTION) 
            {
                double userTime = (System.DateTime.Now - p.Value.purchasedTime_).TotalSeconds;
                
                if(p.Value.remains_ <= userTime)
                {
                    MENUScript.WearItem(EquipedItemSlotType.EquipedItem_SLOT, p.Value.assetId_, false);
                }
            }
        }

        // Options are saved after every change above. The viewer is then rebuilt from the current
        // KartOptions values.
        KartOptions.Instance.SaveRegistry();
        RefreshKartCharacter();

        // GetInt returns 0 for a missing key, so with the publisher ID enabled this notice shows
        // on the first run only. The status goes to MENU_NONE, so Update waits until the OK
        // handler MPNotice restarts the login check.
        bool isMPShowed = Convert.ToBoolean(PlayerPrefs.GetInt("IsShowMP"));
        if(iOSUtil.bUseCyletixID && !isMPShowed)
        {
            PlayerPrefs.SetInt("IsShowMP", 1);
            currentStatus = MENUSCENE_STATUS.MENU_NONE;
            popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, string.Empty, SysTextManager.Inst.GetText("MAIN_CYLETIX_LOGIN_POPUP"), "MPNotice");
        }
    }

    /// <summary>
    /// CheckItem runs before the values are read. Each option is cast to byte, so the viewer
    /// receives ids in 0–255.
    /// </summary>
    public void RefreshKartCharacter()
    {
        KartOptions.Instance.CheckItem();
        GUIKartViewer.Instance.ChangeKartCharacter((byte)KartOptions.Instance.Kart, (byte)KartOptions.Instance.Character
            , (byte)KartOptions.Instance.ItemHand, (byte)KartOptions.Instance.ItemHead, (byte)KartOptions.Instance.ItemFace, (byte)KartOptions.Instance.ItemKart);
        GUIKartViewer.Instance.Show();
    }

    /// <summary>
    /// Runs once per frame. The checking state moves to login-wait before calling MPLogin, so the
    /// login starts only once per pass.
    /// </summary>
    private void Update()
    {
        switch(currentStatus)
        {
        case MENUSCENE_STATUS.MENU_CHECKING_NEXONID:
            currentStatus = MENUSCENE_STATUS.MENU_CHECKING_NEXONLOGIN;
            MPLogin();
            break;

        // Repeats every frame until IsFinishLoginReg is true. With no login component, or with the
        // publisher login ignored, this case never changes the status.
        case MENUSCENE_STATUS.MENU_CHECKING_NEXONLOGIN:
            if (nxmpLoginRegist != null)
            {
                if (iOSUtil.bIgnoreOhg == false)
                {
                    if(nxmpLoginRegist.IsFinishLoginReg())
                    {
                        Debug.Log("_____@[MenuScene.cs] Update : NEXONLOGIN, Login Finish!");
                        currentStatus = MENUSCENE_STATUS.MENU_NORMAL_UPDATE;

                        // An open game connection gets RELOGIN_REQUEST with 0; otherwise a fresh
                        // LOG_IN is sent.
                        if(RushServer.Inst.IsGameConn() == true)
                        {
                            Debug.Log("_____@[MenuScene.cs] Update : ReLogin");
                            MonoBehaviourMessage2Param<int, int> sMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
                            sMsg.Initialize(0, CMDMESSAGE.RELOGIN_REQUEST);
                            MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, sMsg);
                        }
                        else
                        {
                            Debug.Log("_____@[MenuScene.cs] Update : Login");
                            MonoBehaviourMessage2Param<int, int> sMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
                            // The first parameter is IsCyletixUser only when the publisher ID is
                            // in use, otherwise it is 0.
                            sMsg.Initialize(iOSUtil.bUseCyletixID == true?KartOptions.Instance.IsCyletixUser:0, CMDMESSAGE.LOG_IN);
                            MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, sMsg);
                        }
                        
                    }
                }
            }
            break;

        // The popup state lasts a single frame before returning to normal update.
        case MENUSCENE_STATUS.MENU_SHOWING_POPUP:
            currentStatus = MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
            if (!iOSUtil.bIsLogin)
            {
                currentStatus = MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
            }
            break;

        case MENUSCENE_STATUS.MENU_NORMAL_UPDATE:
            break;
        };
    }

    /// <summary>
    /// An MPNETWORK_MESSAGE restarts the whole login sequence on the next frame. For CHANGE_SCENE,
    /// menu positions not listed load nothing here, but ReadyToChangeScene still runs.
    /// </summary>
    public override void ReceiveMessage(int senderId, MonoBehaviourMessage msg)
    {
        base.ReceiveMessage(senderId, msg);

        if(msg.type_ == MonoBehaviourMessageType.MPNETWORK_MESSAGE)
        {
            currentStatus = MENUSCENE_STATUS.MENU_CHECKING_NEXONID;
        }
        else if(msg.type_ == MonoBehaviourMessageType.CHANGE_SCENE)
        {
            // Which resources load depends on the menu the scene change started from. For
            // multiplayer trial or ranking, userData loads them. The speed and item menus start
            // single races.
            if(MENUScript.currentMenuPos == MENUScript.MENU_POS_GARAGE || 
               MENUScript.currentMenuPos == MENUScript.MENU_POS_RANKING ||
               MENUScript.currentMenuPos == MENUScript.MENU_POS_SHOP ||
               MENUScript.currentMenuPos == (int)MENUScript.MENU_TYPE.SPEED ||
               MENUScript.currentMenuPos == (int)MENUScript.MENU_TYPE.ITEM
               )
            {
                singleManager.Instance.LoadResources();
                isSendReadyToSceneMessage = false;
            }
            else if(MENUScript.currentMenuPos == MENUScript.MENU_POS_TRIAL ||
                    MENUScript.currentMenuPos == MENUScript.MENU_POS_MY_RANKING)
            {
                if(KartManager.Instance.parameter_.gameType_ == GameType.MULTI)
                {
                    userData.Instance.LoadResources();
                }
                else
                {
                    singleManager.Instance.LoadResources();
                }
            }

            Debug.Log( "<MenuScene> CHANGE_SCENE Received");
            ReadyToChangeScene();
        }
    }

    /// <summary>
    /// Closes all server connections and resets the session before switching accounts. A guest
    /// (IsCyletixUser 0) starts the publisher login and waits in login-wait. A publisher user is
    /// logged out and logged in again as a guest at once.
    /// </summary>
    private void CyletixButtonClicked()
    {
        RushServer.Inst.AllClose();
        RushServerInfo.serverInfo.ResetSession();
        if(Convert.ToBoolean(KartOptions.Instance.IsCyletixUser) == false)
        {
            currentStatus = MENUSCENE_STATUS.MENU_CHECKING_NEXONLOGIN;
            MPLogin();
        }
        else
        {
            currentStatus = MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
            MPLogout();
            GuestLogin();
        }
    }

    /// <summary>
    /// Checks run in order: the publisher login must be in use; the game connection and game
    /// session must be up, or else an error box whose OK calls TryReconnect; and NXMPStatus must be
    /// 0.
    /// </summary>
    private void FriendButtonClicked()
    {
        if (iOSUtil.bIgnoreOhg)
            return;

        if(RushServer.Inst.IsGameConn() == false || RushServerInfo.serverInfo.IsGetSession(RushServerType.TYPE_GAME) == false)
        {
            popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, string.Empty, SysTextManager.Inst.GetText("COMMON_ERROR_NETWORK"), "TryReconnect");
            return;
        }

        if(KartOptions.Instance.NXMPStatus != 0)
        {
            popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK,SysTextManager.Inst.GetText("ERROR_NXMP"));
            return;
        }

        string szCharacterID = KartOptions.Instance.CharID.ToString();

        // The friend list opens through a static Java method. A result of 1 sets and saves the
        // ShowFriendList pref.
        AndroidJavaClass pClass = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives"); 
        if(pClass != null) 
        {
            int nResult = pClass.CallStatic<int>("NXMPFriendListLaunch",szCharacterID);
            Debug.Log("_____@ [MenuScene.cs-586 ] Call-Result : NXMPFriendListLaunch(String 5)___" + nResult);

            if(nResult == 1)
            {
                PlayerPrefs.SetInt("ShowFriendList",1);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// LOG_IN is marked even when the login is skipped. Completion is not returned here: Update
    /// polls IsFinishLoginReg while in login-wait.
    /// </summary>
    public void MPLogin()
    {
        mpUpdating_ |= (int)MPUpdatingFlag.LOG_IN;

        if (iOSUtil.bIgnoreOhg == false)
        {
            Debug.Log("_____@ [MenuScene.cs-762] Call- MPLogin()");
            if (nxmpLoginRegist != null)
            {
                Debug.Log("_____@ [MenuScene.cs-765] MPLogin()__StartCyletixLogin()");
                nxmpLoginRegist.StartCyletixLogin();
            }
        }
    }

    /// <summary>
    /// The status returns to normal update whether or not a logout call was made.
    /// </summary>
    public void MPLogout()
    {
        if (iOSUtil.bIgnoreOhg == false)
        {
            Debug.Log("_____@ [MenuScene.cs-789] Call- MPLogout()");
            if (nxmpLoginRegist != null)
            {
                Debug.Log("_____@ [MenuScene.cs-792] MPLogout()__CyletixLogout()");
                nxmpLoginRegist.CyletixLogout();
            }
        }
        currentStatus = MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
    }

    private int _CyletixSocialLaunch(string strType, string strAccessToken, string strCharacterID, string strServiceID, string strServerCode)
    {
        int nResult = 1;
        return nResult;
    }

    public int CyletixSocialLaunch(string strType, string strAccessToken, string strCharacterID, string strServiceID, string strServerCode)
    {
        int nResult = 0;
        return nResult;
    }



    #region Banner
    /// <summary>
    /// Random.Range with int bounds excludes the upper one, so Per is 0 to 98. Each ad covers
    /// [nChanceStart, nChanceEnd), and the first ad that holds Per wins. With ranges 0–30 and
    /// 30–100, a Per of 42 picks the second. No match, or an empty url, shows nothing.
    /// </summary>
    private void ShowMainBanner()
    {
        if (CAdMgr.Inst.isExistAd("Main"))
        {
            int Per = UnityEngine.Random.Range(0, 99);
            string url = null;
            foreach (CAdInfo cAdInfo in CAdMgr.Inst.GetAd("Main"))
            {
                if (Per >= cAdInfo.nChanceStart && Per < cAdInfo.nChanceEnd)
                {
                    url = cAdInfo.GetUrl();
                    break;
                }
            }
            if (url != null && url.Length > 0)
            {
                if (UnityEngine.Debug.isDebugBuild)
                {
                    UnityEngine.Debug.LogWarning("ShowBanner : " + url);
                }
                iOSEvent.ShowNotice(url);
            }
        }
    }

    /// <summary>
    /// Same pick as the main banner, from the "Option" list and without the debug log.
    /// </summary>
    private void ShowOptionBanner()
    {
        if (CAdMgr.Inst.isExistAd("Option"))
        {
            int Per = UnityEngine.Random.Range(0, 99);
            string url = null;
            foreach (CAdInfo cAdInfo in CAdMgr.Inst.GetAd("Option"))
            {
                if (Per >= cAdInfo.nChanceStart && Per < cAdInfo.nChanceEnd)
                {
                    url = cAdInfo.GetUrl();
                    break;
                }
            }
            if (url != null && url.Length > 0)
            {
                iOSEvent.ShowNotice(url);
            }
        }
    }
    /// <summary>
    /// Opens only when IsLteService returns 1 and bIsShownLte is false. The flag is set before the
    /// page opens, so a second call while it stays true shows nothing.
    /// </summary>
    private void ShowLTEAdBanner()
    {
        if (iOSUtil.IsLteService() == 1 && !iOSUtil.bIsShownLte)
        {
            iOSUtil.bIsShownLte = true;

            string Uri = string.Format(iOSUtil.HttpServerName + "config/notice/lte-notice-" + iOSUtil.cLteNoticeVersion + "-" + KartOptions.Instance.DefaultLanguage + ".html");
            iOSEvent.ShowNotice(Uri);
        }
    }

    /// <summary>
    /// For LTE use without the LTE service. cLteAdsChance must convert to an int. Per runs 0 to 98
    /// and the page opens when Per &lt;= chance: a chance of 20 opens for 21 of the 99 values, and
    /// a chance of 0 or less never opens.
    /// </summary>
    private void ShowLTEBanner()
    {
        if (iOSUtil.IsLteUse() == 1
            && iOSUtil.IsLteService() == 0
            && iOSUtil.cLteAdsChance != null)
        {
            int lteAdsChance = System.Convert.ToInt32(iOSUtil.cLteAdsChance);
            int Per = UnityEngine.Random.Range(0, 99);
            if (lteAdsChance > 0 && Per <= lteAdsChance)
            {
                string Uri = string.Format(iOSUtil.HttpServerName + "config/notice/lte-ads-" + KartOptions.Instance.DefaultLanguage + ".html");
                iOSEvent.ShowNotice(Uri);
            }
        }
    }

    /// <summary>
    /// GetFloat gives 0 when MyNoticeVersion is absent. A differing server version opens its page
    /// and is stored in both KartOptions and prefs, so each version opens once.
    /// </summary>
    private void ShowNotice()
    {
        float fVersion = PlayerPrefs.GetFloat("MyNoticeVersion");
        if (System.Convert.ToSingle(iOSUtil.cNoticeVersion) != fVersion)
        {
            string Uri = string.Format(iOSUtil.HttpServerName + "config/notice/notice-" + iOSUtil.cNoticeVersion + "-" + KartOptions.Instance.DefaultLanguage + ".html");

            iOSEvent.ShowNotice(Uri);
            KartOptions.Instance.NoticeVersion = iOSUtil.cNoticeVersion;
            PlayerPrefs.SetFloat("MyNoticeVersion", System.Convert.ToSingle(iOSUtil.cNoticeVersion));
        }
    }

    /// <summary>
    /// Runs the four banner checks in order; each one can open its own notice page.
    /// </summary>
    private void ShowBanner()
    {
        Debug.Log("_____@ [MenuScene.cs] Call- ShowBanner()");
        ShowMainBanner();
        ShowOptionBanner();
        ShowLTEBanner();
        ShowLTEAdBanner();
    }
    #endregion

    /// <summary>
    /// Resets the identity to a guest named RUSH keyed by the device id, clears the multiplayer win
    /// and loss counts, and saves them. It then sends a relogin or login exactly as Update does
    /// after the publisher login.
    /// </summary>
    void GuestLogin()
    {
        KartOptions.Instance.DefaultUserName = "RUSH";
        KartOptions.Instance.DefaultUserSN = SystemInfo.deviceUniqueIdentifier;
        KartOptions.Instance.IsCyletixUser = 0;
        KartOptions.Instance.MultiWin = 0;
        KartOptions.Instance.MultiLose = 0;
        KartOptions.Instance.SaveRegistry();
        if(RushServer.Inst.IsGameConn() == true)
        {
            MonoBehaviourMessage2Param<int, int> sMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
            sMsg.Initialize(0, CMDMESSAGE.RELOGIN_REQUEST);
            MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, sMsg);
        }
        else
        {
            MonoBehaviourMessage2Param<int, int> sMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
            // IsCyletixUser was set to 0 above, so a guest login always sends 0 here.
            sMsg.Initialize(iOSUtil.bUseCyletixID == true?KartOptions.Instance.IsCyletixUser:0, CMDMESSAGE.LOG_IN);
            MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, sMsg);
        }
    }

    public void RequestFriendProcess(string strParam)
    {
        Debug.Log("_____@ [MenuScene.cs] Call- Friend Process(string) : "+strParam);

        int messageType = 0;
        // Splits at the first underscore: "Add_A_B" gives the command "Add" and the id "A_B". The
        // string must contain an underscore, or IndexOf returns -1 and Substring throws
        // ArgumentOutOfRangeException.
        int index = strParam.IndexOf("_");
        string szCommand = strParam.Substring(0, index);
        string szCharID = strParam.Substring(index + 1);

        if(szCommand.Equals("Add"))
        {
            PlayerPrefs.SetString("Add_CharName",szCharID);
            messageType = CMDMESSAGE.FRIEND_ADD;
        }
        else if(szCommand.Equals("Delete"))
        {
            PlayerPrefs.SetString("Delete_CharID",szCharID);
            messageType = CMDMESSAGE.FRIEND_DELETE;
        }
        else if(szCommand.Equals("Block"))
        {
            PlayerPrefs.SetString("Block_CharID",szCharID);
        }
        else if(szCommand.Equals("Accept"))
        {
            PlayerPrefs.SetString("Accept_CharID",szCharID);
        }
        else if(szCommand.Equals("Reject"))
        {
            PlayerPrefs.SetString("Reject_CharID",szCharID);
        }

        // messageType stays 0 for Block, Accept, Reject and unknown commands, so only Add and
        // Delete send a request.
        if(messageType != 0)
        {
            MonoBehaviourMessage2Param<int, int> sMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
            sMsg.Initialize(0, messageType);
            MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, sMsg);
        }
    }

    /// <summary>
    /// Only "Current" maps to a request (FRIEND_LIST); any other string sends nothing.
    /// </summary>
    public void RequestFriendList(string strParam)
    {
        int messageType = 0;

        if(strParam.Equals("Current"))
        {
            messageType = CMDMESSAGE.FRIEND_LIST;
        }

        if(messageType != 0)
        {
            MonoBehaviourMessage2Param<int, int> sMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
            sMsg.Initialize(0, messageType);
            MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, sMsg);
        }
    }

    /// <summary>
    /// Passes the push registration id to the login component; with no component the id is dropped.
    /// </summary>
    public void OnRegistPush(string strRegistrationID)
    {
        Debug.Log("____@ [MenuScene.cs] OnRegistPush(string, bool)___Registration ID : " + strRegistrationID);

        if (nxmpLoginRegist != null)
        {
            nxmpLoginRegist.RegistDevicePushFinish(strRegistrationID);
        }
    }

    /// <summary>
    /// OK of the first-run sign-in notice opened in Start ("MPNotice"): the login check that
    /// waited in MENU_NONE starts on the next Update.
    /// </summary>
    private void MPNotice()
    {
        currentStatus = MENUSCENE_STATUS.MENU_CHECKING_NEXONID;
    }

    /// <summary>
    /// OK of the network error box ("TryReconnect", also opened by the main menu's list): the
    /// game-server login is sent again, a relogin while the game connection is still open.
    /// </summary>
    private void TryReconnect()
    {
        bool relogin = RushServer.Inst.IsGameConn();
        MonoBehaviourMessage2Param<int, int> sMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
        // Like Update, LOG_IN carries IsCyletixUser only when the publisher ID is in use, and 0
        // otherwise.
        sMsg.Initialize(!relogin && iOSUtil.bUseCyletixID ? KartOptions.Instance.IsCyletixUser : 0, relogin ? CMDMESSAGE.RELOGIN_REQUEST : CMDMESSAGE.LOG_IN);
        MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, sMsg);
    }

    /// <summary>
    /// Only a count of exactly 1 restarts the publisher login and puts Update back into login-wait.
    /// nxmpLoginRegist must be non-null for that path.
    /// </summary>
    public void ServerLoginFinish(int nCount)
    {
        if (nCount == 1)
        {
            currentStatus = MENUSCENE_STATUS.MENU_CHECKING_NEXONLOGIN;
            nxmpLoginRegist.StartCyletixLogin();
        }
    }
}
