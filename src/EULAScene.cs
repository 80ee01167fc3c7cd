/*
 * Runs a one-step-per-frame state machine that checks the user agreement, downloads pending asset
 * bundles, initializes the game's singletons and then switches to the main stage. Start picks the
 * first state: CHECKING_EULA, or CHECKING_RESOURCE for local loads, which skips the agreement and
 * download steps. Update reads and advances currentStatus. In CHECKING_RESOURCE it shares
 * nResourceInitStep with the InitializeResources coroutine, which sets the value to 2 when its
 * work is done so that Update can change stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class EULAScene : MonoBehaviourStage
{
    float cEulaVersion;
    enum EULASCENE_CHECK_STATUS
    {
        CHECKING_NONE = 0,
        CHECKING_EULA = 1,
        CHECKING_DIRECTORY = 2,
        CHECKING_DOWNLOAD = 3,
        CHECKING_FILES = 4,
        CHECKING_RESOURCE = 5,
        CHECKING_COMPLETE = 6,
    }
    /// <summary>
    /// Start overwrites this initial value before the first Update, so the sequence always begins
    /// at CHECKING_EULA or CHECKING_RESOURCE.
    /// </summary>
    EULASCENE_CHECK_STATUS currentStatus = EULASCENE_CHECK_STATUS.CHECKING_DIRECTORY;
    /// <summary>
    /// Sub-step of CHECKING_RESOURCE: 0 starts the coroutine, 1 waits while it runs, and 2 means it
    /// has finished and the stage may change.
    /// </summary>
    int nResourceInitStep = 0;
    int prevDownIndex = -1;
    GameObject loadingBar_;
    SpriteText text_;
    double lastInterval;

    void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }

    // Use this for initialization
    protected override void Start()
    {
        loadingBar_ = MENUScript.playPrefab("comp_loading_bar");
        text_ = (SpriteText)GameObject.Find("_text").GetComponent("SpriteText");

        lastInterval = Time.realtimeSinceStartup;

        currentStatus = EULASCENE_CHECK_STATUS.CHECKING_EULA;

        if (iOSUtil.bIsLocalLoad) // 로컬에서 테스트 할때.
            currentStatus = EULASCENE_CHECK_STATUS.CHECKING_RESOURCE;

        KartOptions.Instance.LoadRegistry();
    }

    public override void ReceiveMessage(int senderId, MonoBehaviourMessage msg)
    {
        base.ReceiveMessage(senderId, msg);

        if (msg.type_ == MonoBehaviourMessageType.CHANGE_SCENE)
        {
            ReadyToChangeScene();
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentStatus)
        {
            case EULASCENE_CHECK_STATUS.CHECKING_EULA:
                // An empty stored version is saved back as "0.0" so Convert.ToSingle has a number
                // to parse; on a first run with server version "1.0", 1.0 > 0.0 and the agreement
                // page is opened.
                if (KartOptions.Instance.EulaVersion == string.Empty)
                    KartOptions.Instance.EulaVersion = "0.0";
                float nCurrentEnaulaVer = Convert.ToSingle(KartOptions.Instance.EulaVersion);
                float nNewEnaulaVer = Convert.ToSingle(iOSUtil.cEulaVersion);
                
                if (nNewEnaulaVer > nCurrentEnaulaVer)
                {
                    // The page address is the server name followed by
                    // config/eula/eula-<version>-<language>.html, built from the server's version
                    // string and the default language.
                    string strEulaURL = string.Format(iOSUtil.HttpServerName + "config/eula/eula-" + iOSUtil.cEulaVersion + "-" + KartOptions.Instance.DefaultLanguage + ".html");
                    iOSUtil.UserAgreement(strEulaURL);
                }
                currentStatus = EULASCENE_CHECK_STATUS.CHECKING_DIRECTORY;
                break;
            case EULASCENE_CHECK_STATUS.CHECKING_DIRECTORY:
                // This compares the two strings, not the parsed numbers, and stays in this state
                // on every frame until they are equal.
                if (KartOptions.Instance.EulaVersion == iOSUtil.cEulaVersion)
                {
                    currentStatus = EULASCENE_CHECK_STATUS.CHECKING_DOWNLOAD;
                }
                break;
            case EULASCENE_CHECK_STATUS.CHECKING_DOWNLOAD:
                // Progress shows files done over total: with MaxAssetDownCount 10 and 3 names
                // still listed, the text reads 7 of 10.
                text_.Text = string.Format(SysTextManager.Inst.GetText("INIT_ASSETBUNDLE_DOWNLOADING"), iOSUtil.MaxAssetDownCount - iOSUtil.newAssetList.Count, iOSUtil.MaxAssetDownCount);
                if (iOSUtil.newAssetList.Count > 0)
                {
                    // Setting the flag before starting the coroutine keeps downloads to one at a
                    // time; this class never clears the flag or shortens newAssetList, it only
                    // waits on both.
                    if (iOSUtil.isDownloading == false)
                    {
                        iOSUtil.isDownloading = true;
                        string filename = iOSUtil.newAssetList[0];
                        StartCoroutine(iOSUtil.DownloadAssetBundle(filename));
                    }
                }
                else
                {
                    currentStatus = EULASCENE_CHECK_STATUS.CHECKING_FILES;
                }
                break;
            case EULASCENE_CHECK_STATUS.CHECKING_FILES:
                currentStatus = EULASCENE_CHECK_STATUS.CHECKING_RESOURCE;
                text_.Text = string.Format(SysTextManager.Inst.GetText("INIT_WAIT_FORAMOMENT"));
                break;
            case EULASCENE_CHECK_STATUS.CHECKING_RESOURCE:
                switch (nResourceInitStep)
                {
                    case 0:
                        ++nResourceInitStep;
                        // The base class Start is deferred to this point, after the agreement and
                        // downloads, and the step is bumped first so this block runs once.
                        base.Start();
                        
                        RegistMonoBehaviour(MonoBehaviourMessage.MESSAGE_TYPE.MESSAGE_TO_TUTORIAL);

                        // StartCoroutine runs InitializeResources up to its only yield before
                        // returning, so the step is already 2 when this frame ends and the stage
                        // changes on the next frame.
                        StartCoroutine(InitializeResources());
                        break;
                    case 1:
                        break; 
                    case 2:
                        StageController.Instance.ChangeStage(StageType.MAIN);
                        StageController.Instance.PlaySound(StageController.FxType.CLICK);
                        currentStatus = EULASCENE_CHECK_STATUS.CHECKING_COMPLETE;
                        break;
                }
                break;
            case EULASCENE_CHECK_STATUS.CHECKING_COMPLETE:
                // Purchase setup runs one frame after the stage change, and CHECKING_NONE then
                // leaves Update idle for the life of this object.
                StoreModule.RSShopMgr.Inst.InitializePurchase();
                MENUScript.removePrefab("comp_loading_bar");
                currentStatus = EULASCENE_CHECK_STATUS.CHECKING_NONE;
                break;
            case EULASCENE_CHECK_STATUS.CHECKING_NONE:
                break;
        }
    }

    IEnumerator InitializeResources()
    {
        if(!Env.IsDesktop) { // iOS일 때.
	        iPhoneKeyboard.autorotateToPortrait = false;
	        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
	        iPhoneKeyboard.autorotateToLandscapeRight = true;
	        iPhoneKeyboard.autorotateToLandscapeLeft = true;
        }
        StageController.Instance.BeginStage();

        KartOptions.Instance.LoadRegistry();
        KartOptions.Instance.SelectedMenu = 0;

        Statistics.Instance.Initialize();
        shopManager.Instance.InitializeStore();
        GarageManager.Instance.Initialize();
        MaterialManager.Instance.Initialize();
        userData.Instance.Initialize();

        MonoBehaviourMessageFactory.Instance.Initialize();

        // -1 marks an unset controller; any other stored value is cast straight to
        // InputControllerType.
        if (KartOptions.Instance.Controller == -1)
            KartOptions.Instance.Controller = 1;   // DEFAULT GYRO
        InputController.Instance.Type = (InputControllerType)KartOptions.Instance.Controller;

        if (!KartOptions.Instance.IsDefaultUserNameSet())
            KartOptions.Instance.DefaultUserName = "RUSH";

        if (KartOptions.Instance.DefaultUserSN == String.Empty || KartOptions.Instance.DefaultUserSN == String.Empty)
            KartOptions.Instance.DefaultUserSN = SystemInfo.deviceUniqueIdentifier;

        nResourceInitStep = 2;
        yield return null;
    }
}
