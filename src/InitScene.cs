/*
 * Runs the startup sequence as a state machine advanced once per frame in Update, then waits for a
 * touch to load the "track_eula" scene. It stays idle until joinLteService receives a result, then
 * fetches cheat data. After that it either loads the definition XMLs from Resources for local
 * loads or walks the remote sequence: version XML, version gate, asset list, optional checksum
 * data and the definition XMLs. The remote sequence's position lives in iOSUtil.nXmlParsingStep,
 * which this class advances only at steps 1, 3, 6 and 7. Meanwhile the PushMe text is toggled
 * every half second through InvokeRepeating.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;

public class InitScene : MonoBehaviour
{
    public SpriteText PushMe;
    public AutoSprite background;

    /// <summary>
    /// Set when the server version is newer, and cleared again in CHECKING_UPDATE.
    /// </summary>
    private bool isUpdateRequired = false;
    /// <summary>
    /// Starts false, so PushMe is hidden until the first TextUpdate toggles it on.
    /// </summary>
    private bool bVisibleText = false;
    enum INITSCENE_CHECK_STATUS
    {
        CHECKING_INTERNET = 0,
        CHECKING_VERSION = 1,
        CHECKING_XML = 2,
        CHECKING_UPDATE = 3,
        CHECKING_COMPLETE = 4,

        CHECKING_LTE_JOIN = 5,			// LTE 모뎀 검사.
        CHEKING_CHEAT = 6				// 치트 검사
    }
    /// <summary>
    /// Update does nothing in this state; only joinLteService moves the sequence on.
    /// </summary>
    private INITSCENE_CHECK_STATUS currentStatus = INITSCENE_CHECK_STATUS.CHECKING_LTE_JOIN;   // 치트 체킹 및 LTE 겸사 추가.
    

    void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Searches every loaded AutoSprite and SpriteText by name; background ends up as the last
    /// "backImg" found, since that loop never breaks, while PushMe takes the first "PushMe".
    /// </summary>
    void Init()
    {
        UnityEngine.Object[] objects = UnityEngine.Object.FindObjectsOfType(typeof(AutoSprite));
        for (int i = 0; i < objects.Length; i++)
        {
            if (objects[i].name == "backImg")
            {
                background = (AutoSprite)objects[i];
            }
        }

        objects = UnityEngine.Object.FindObjectsOfType(typeof(SpriteText));
        for (int i = 0; i < objects.Length; i++)
        {
            if (objects[i].name == "PushMe")
            {
                PushMe = (SpriteText)objects[i];
                // changeFont returns the SpriteText to use, so PushMe is reassigned from its
                // result.
                PushMe = fontManager.changeFont(PushMe, iOSUtil.Language(), "normal");
                PushMe.Text = SysTextManager.Inst.GetText("INIT_WAIT_FORAMOMENT");
                PushMe.gameObject.SetActiveRecursively(bVisibleText);
                break;
            }
        }
    }

    IEnumerator startTextUpdate()
    {
        // With no delay and a 0.5 s period, TextUpdate flips visibility every half second; nothing
        // in this class cancels it.
        InvokeRepeating("TextUpdate", 0f, 0.5f);
        yield return null;
    }

    void TextUpdate()
    {
        // Guards the case where Init found no object named PushMe.
        if (PushMe != null)
        {
            bVisibleText = !bVisibleText;
            PushMe.gameObject.SetActiveRecursively(bVisibleText);
        }
    }

    // Use this for initialization
    void Start()
    {
        Init();

		// On a first run the SOUND preference is stored as 1 and written out at once.
		if (KartOptions.Instance.IsFirstRun ()) {
			PlayerPrefs.SetInt ("SOUND", 1);
			PlayerPrefs.Save ();
		}

        iOSUtil.SetLanguage();
        iOSUtil.SetStoreType();
        iOSUtil.SetDownloadAssetPath();

        StartCoroutine(startTextUpdate());
        StageController.Instance.SetBgm(StageType.NONE);
        StageController.Instance.BeginStage();
    }

    void joinLteService(string result)
    {
        try
        {
            // Only the exact, case-sensitive string "yes" counts as joined; a null result throws
            // here and takes the catch path, which moves on the same way.
            bool bIsJoinedSuccess = result.Equals("yes");

            iOSUtil.joinLteService(bIsJoinedSuccess);

			currentStatus = INITSCENE_CHECK_STATUS.CHEKING_CHEAT;
        }
        catch (Exception ex)
        {
            Debug.LogError("ERROR : " + ex.ToString());

            // 고장나더라도 그냥 접속은 완료 되도록...
            currentStatus = INITSCENE_CHECK_STATUS.CHEKING_CHEAT;
        }
    }
    // Update is called once per frame
    void Update()
    {
        switch (currentStatus)
        {
            case INITSCENE_CHECK_STATUS.CHECKING_LTE_JOIN:
                break;
            case INITSCENE_CHECK_STATUS.CHEKING_CHEAT:

				// The state changes before the coroutine starts so the cheat request is sent only
				// once.
				currentStatus = INITSCENE_CHECK_STATUS.CHECKING_INTERNET;

                StartCoroutine(iOSUtil.GetCheatXml()); 

                break;
            case INITSCENE_CHECK_STATUS.CHECKING_INTERNET:
                // Polled each frame; once the request is done the cheat data is applied, and the
                // version XML is requested unless this is a local load.
                if (iOSUtil.wwwCheatURL.isDone)
                {
                    iOSUtil.SetCheatXml();
                    iOSUtil.CheckCheat();

                    currentStatus = INITSCENE_CHECK_STATUS.CHECKING_XML;

                    if (iOSUtil.bIsLocalLoad == false)
                    {
                        StartCoroutine(iOSUtil.GetKartplusXml());
                    }
                }
                break;
            case INITSCENE_CHECK_STATUS.CHECKING_XML:                
                if (iOSUtil.bIsLocalLoad) // 로컬에서 테스트 할때.
                {
                    // Local loads read every definition from Resources/Xml and go straight to
                    // CHECKING_COMPLETE, skipping the version check and all asset-list work.
                    MenuAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/MenuDefinition"));
                    KartAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/Kartdefinition"));
					ItemAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/ItemDefinition"));
                    TrackAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/Trackdefinition"));
                    CharacterAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/CharacterDefinition"));
                    MissionAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/MissionDefinition"));
                    ShopAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/Productdefinition"));
                    TextManager.Instance.Initialize();

                    currentStatus = INITSCENE_CHECK_STATUS.CHECKING_COMPLETE;
                }
                else
                {                                        
                    switch (iOSUtil.nXmlParsingStep)
                    {
                        case 0:
                            // An empty response is not parsed: the request is sent again and
                            // the step is retried on later frames.
                            if ( iOSUtil.wwwKartVerURL.isDone && iOSUtil.wwwKartVerURL.text.Length > 0 )
                            {                            
                                iOSUtil.SetKartXmlData();                            
                            }
                            else if ( iOSUtil.wwwKartVerURL.isDone )
                            {
                                StartCoroutine(iOSUtil.GetKartplusXml());
                            }
                            break;
                        case 1:
                            // While the client is out of date the step never advances: the popup
                            // is requested again on every frame and any key press calls GoStore.
                            if (iOSUtil.bLatestVersion) // 클라이언트로 실행 하도록.
                            {                                
                                // The step is set before the request starts so the asset list is
                                // fetched once; this class does not change the step at 0, 2, 4 or
                                // 5.
                                iOSUtil.nXmlParsingStep = 2; // 다음 스탭으로.
                                StartCoroutine(iOSUtil.GetAssetList());                                
                            }
                            else
                            {
                                popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("VERSION_ERROR_POPUP"));
                                if (Input.anyKeyDown)
                                {
                                    iOSUtil.GoStore();
                                }
                            }
                            break;
                        case 2:                            
                            if (iOSUtil.wwwAssetListURL.isDone)                            
                                iOSUtil.SetAssetList();                            
                            break;
                        case 3:
                            // With checksums the checksum list is requested and the step set to 4;
                            // without them steps 4 and 5 are skipped.
                            if (iOSUtil.bIsCheckSum) // checksum 기능 사용 여부를 판단하여, 기능을 사용할지 않을지 판단 합니다.
                            {                                
                                iOSUtil.nXmlParsingStep= 4;
                                StartCoroutine(iOSUtil.GetCheckAssetListData());                            
                            }
                            else
                            {                                
                                iOSUtil.nXmlParsingStep = 6;                            
                            }
                            break;
                        case 4:                            
                            if (iOSUtil.wwwCheckAssetListURL.isDone)
                            {                                
                                iOSUtil.SetCheckAssetList();
                                iOSUtil.SetMD5MyFile();
                                
                            }
                            break;
                        case 5:                            
                            iOSUtil.CheckNewBundle();
                            break;

                        // 서버단일 경우... 사용하여야합니다.                        
                        case 6:                            
                            // Set to 7 first so the requests are launched in a single frame and
                            // only once, one coroutine per XmlDef index from 0 to XML_SIZE - 1.
                            iOSUtil.nXmlParsingStep = 7;                        
                            for (int i = 0; i < (int)iOSUtil.XmlDef.XML_SIZE; ++i)                            
                                StartCoroutine(iOSUtil.GetXmlData(i));                                                        
                            break;
                        case 7:
                            // Waits until nXmlFileCount reaches XML_SIZE; the count is not changed
                            // in this class.
                            if ( iOSUtil.nXmlFileCount >= (int)iOSUtil.XmlDef.XML_SIZE )
                                iOSUtil.nXmlParsingStep= 8;                            
                            break;
                        case 8:                            
                            currentStatus = INITSCENE_CHECK_STATUS.CHECKING_VERSION;
                            break;
                    }
                }

                break;
            case INITSCENE_CHECK_STATUS.CHECKING_VERSION:
                // Both versions are parsed with the invariant culture so a dot separator works on
                // any device locale. An empty stored version counts as 1.0: server "1.2" then
                // gives 1.2 > 1.0, the stored version becomes "1.2" and the state goes to
                // CHECKING_UPDATE, while server "1.0" gives no update and goes to
                // CHECKING_COMPLETE.
                float fVer = Convert.ToSingle( iOSUtil.sKartVersion, CultureInfo.InvariantCulture );
                string strCurrentKartVersion = KartOptions.Instance.KartVersion;
                float fCurrentVer = (strCurrentKartVersion.Length > 0) ? Convert.ToSingle(KartOptions.Instance.KartVersion, CultureInfo.InvariantCulture)
                                                                        : 1.0f;                
                if ( fVer > fCurrentVer ) 
                {            
					KartOptions.Instance.KartVersion = iOSUtil.sKartVersion;
                    currentStatus = INITSCENE_CHECK_STATUS.CHECKING_UPDATE;
                    isUpdateRequired = true;
                }
                else
                {
                    currentStatus = INITSCENE_CHECK_STATUS.CHECKING_COMPLETE;
                }

                // Shown whenever asset bundles are pending, whatever the version result;
                // EULAScene's download step works through the same newAssetList.
                if ( iOSUtil.newAssetList.Count > 0 )
                {
                    popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("INIT_ASSETBUNDLE_DOWNLOAD"));
                }
                break;
            case INITSCENE_CHECK_STATUS.CHECKING_UPDATE:
                // Both branches lead to CHECKING_COMPLETE; the only difference is that the flag is
                // cleared.
                if (isUpdateRequired)
                {
                    isUpdateRequired = false;
                    currentStatus = INITSCENE_CHECK_STATUS.CHECKING_COMPLETE;
                }
                else
                {
                    currentStatus = INITSCENE_CHECK_STATUS.CHECKING_COMPLETE;
                }
                break;
            case INITSCENE_CHECK_STATUS.CHECKING_COMPLETE:                
                // The text is reassigned every frame while waiting and keeps blinking.
                PushMe.Text = SysTextManager.Inst.GetText("INIT_TOUCH_SCREEN");            
                if (Input.anyKeyDown)
                {
					// The stage parameter is reset to NONE before the "track_eula" scene is
					// loaded.
					KartManager.Instance.parameter_.Stage = StageType.NONE;
                    Application.LoadLevel("track_eula");
                }
                break;
        }
    }
}
