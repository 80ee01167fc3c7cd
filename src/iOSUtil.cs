using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.XPath;

public static class iOSUtil
{
	static public bool bLatestVersion = false;
	static public bool bIsCheckSum = true;

	static public bool bIsLocalLoad = false;
	static public bool bIsShownLte = false;
	static public bool bIsLTEService = false;
	static public bool bIsLogin = false;
	static public bool bIgnoreOhg = false;
	static public bool bUseCyletixID = true;

	static private string HttpAssetUrl;
	static public string LocalAssetPath;
	static public string LocalAssetDir;
	static public string LocalXmlDir;
	private const string DEFAULT_LOCALE = "kr";
	static public string[] SUPPORTED_LOCALE = { "en", "kr", "zh_CN","ja"};
	static private string locale_ = null;
	private const string DEFAULT_LANGUAGE = "ko";
	static public string[] SUPPORTED_LANGUAGE = { "ko" };
	static private string language_ = null;
	static public int STORE_TYPE = (int)EDEVICE_PLATFORM.PLATFORM_OZSTORE;

    static public int nXmlParsingStep = 0;

    public enum XmlDef
    {
        XML_MENU = 0,
        XML_KART,
        XML_ITEM,
        XML_TRACK,
        XML_CHARACTER,
        XML_MISSION,
        XML_PRODUCT,
        XML_TEXT_DEF,
        XML_SIZE,
    };

    static public string sKartVersion = "1.0";
    static public string cEulaVersion = null;
    static public string cNoticeVersion = null;
    static public string cLteNoticeVersion = null;
    static public string cLteAdsChance = null;
    static public string cKartNotice = null;
    static public string sKartAdDesc = null;
    static private float cReviewVersion = 2.9f;

    static public string RushServerName = "login.game.example";
    static public int RushServerPort = 30001;

    static public string HttpServerName = "https://cdn.game.example/KartRider/";
    static public string HttpServerName_LTE = "https://cdn.game.example:8080/KartRider/";

    static public WWW wwwCheatURL = null;
    static public WWW wwwKartVerURL = null;
    static public WWW wwwCheckAssetListURL = null;
    static public WWW wwwAssetListURL = null;
    static public WWW[] wwwXmlListURL = null;

    static string[] sXmlName = 
            {
                "/MenuDefinition.xml",
                "/KartDefinition.xml",
                "/ItemDefinition.xml",
                "/TrackDefinition.xml",
                "/CharacterDefinition.xml",
                "/MissionDefinition.xml",
                "/ProductDefinition.xml",
                "/TextDefinition.xml"
                };

    static public int MaxAssetDownCount = 0;
    static public int PrevAssetDownCount = 0;

    static public List<string> assetDownList = new List<string>();
    static public int nGetMd5Step = 0;
    static public Dictionary<string, string> dict_md5 = new Dictionary<string, string>();
    static public Dictionary<string, string> myMD5File = new Dictionary<string, string>();
    static public List<string> newAssetList = new List<string>();
    static public bool isDownloading = false;
    static string cheat_list = string.Empty;

    static public int nXmlFileCount = 0;

    //========================= Timestamp ===========================
    static public Int64 ConvertToTimestamp()
    {
        DateTime d1 = DateTime.Now;
        DateTime d2 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return Convert.ToInt64((d1 - d2).TotalMilliseconds);
    }
    //================================================================
    
    static public string Language()
    {
        string sLanguage = null;

        if (language_ == null || language_.Length <= 0) {
            AndroidJavaClass nativesClass = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
            sLanguage = nativesClass.CallStatic<string>("getLanguage");

            foreach (string lang in SUPPORTED_LANGUAGE) {
                if (lang == sLanguage) {
                    language_ = sLanguage;
                }
            }
            if (language_ == null)
                language_ = DEFAULT_LANGUAGE;
        }
        language_ = DEFAULT_LANGUAGE;
        return language_;
    }

	static public string Locale()
	{
        string sLocale = null;

        if (locale_ == null || locale_.Length <= 0) {
            AndroidJavaClass nativesClass = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
            sLocale = nativesClass.CallStatic<string>("getLocale");

            foreach (string lang in SUPPORTED_LOCALE) {
                if (lang == sLocale) {
                    locale_ = sLocale;
                }
            }
            if (locale_ == null)
                locale_ = DEFAULT_LOCALE;
        }
        locale_ = DEFAULT_LOCALE;
        return locale_;
	}

    static public void SetLanguage()
    {
        string sLanguage = KartOptions.Instance.DefaultLanguage;
        if (sLanguage == null || sLanguage == string.Empty)
        {
            KartOptions.Instance.DefaultLanguage = Language();
            PlayerPrefs.SetString("SELECTED_LANGUAGE", KartOptions.Instance.DefaultLanguage);
        }
    }

    static public void SetStoreType()
    {
        AndroidJavaClass nativesClass = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
        iOSUtil.STORE_TYPE = nativesClass.CallStatic<int>("getCarrier");

        wwwXmlListURL = new WWW[(int)XmlDef.XML_SIZE];
    }

    static public void GoStore()
    {
        switch (iOSUtil.STORE_TYPE)
        {
            case (int)EDEVICE_PLATFORM.PLATFORM_GOOGLEMARKET:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.cyletix.kartriderrushplus&feature=more_from_developer#?t=W251bGwsMSwxLDEwMiwiY29tLm5leG9uLmthcnRyaWRlcnJ1c2hwbHVzIl0.");
                break;
            case (int)EDEVICE_PLATFORM.PLATFORM_TSTORE:
                Application.OpenURL("http://mobile.game.example/MoreGames/Down.aspx?idx=77");
                break;
            case (int)EDEVICE_PLATFORM.PLATFORM_OZSTORE:
                Application.OpenURL("http://adp.uplus.co.kr:8002/web/appraisal/appraisal_main.dn?pid=Q02010136490&mid=&shop=&hpEziCon=nologin&query=%25EB%259F%25AC%25EC%2589%25AC&depth=A=27||B=8||C=0||D=0");
                break;
            case (int)EDEVICE_PLATFORM.PLATFORM_OLLEH:
                Application.OpenURL("http://market.olleh.com/appDetail?ptype=C&pid=51200008736690");
                break;
            case (int)EDEVICE_PLATFORM.PLATFORM_APPSTORE:
                Application.OpenURL("https://itunes.apple.com/kr/app/kateulaideo-leoswi+-2.0/id537949309?mt=8");
                break;
            default:
                break;
        }
    }

    static public bool CheckProductId(int productid)
    {
        bool ret = false;
        switch (iOSUtil.STORE_TYPE)
        {
            case (int)EDEVICE_PLATFORM.PLATFORM_APPSTORE:
                ret = ((productid >= 0 && productid < 1000) || (productid >= 10000)) ? true : false;
                break;
            case (int)EDEVICE_PLATFORM.PLATFORM_GOOGLEMARKET:
                ret = ((productid >= 1000 && productid < 2000) || (productid >= 10000)) ? true : false;
                break;
            case (int)EDEVICE_PLATFORM.PLATFORM_TSTORE:
                ret = ((productid >= 2000 && productid < 3000) || (productid >= 10000)) ? true : false;
                break;
            case (int)EDEVICE_PLATFORM.PLATFORM_OLLEH:
                ret = ((productid >= 3000 && productid < 4000) || (productid >= 10000)) ? true : false;
                break;
            case (int)EDEVICE_PLATFORM.PLATFORM_OZSTORE:
                ret = ((productid >= 4000 && productid < 5000) || (productid >= 10000)) ? true : false;
                break;
            case (int)EDEVICE_PLATFORM.PLATFORM_NSTORE:
                ret = ((productid >= 5000 && productid < 6000) || (productid >= 10000)) ? true : false;
                break;
            default:
                ret = false;
                break;
        }
        return ret;
    }

    static public int IsLteUse()
    {
        int isLTE = 0;

        AndroidJavaClass nativesClass = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
        isLTE = nativesClass.CallStatic<int>("IsLTEDevice");
        return isLTE;
    }

    static public int IsLteService()
    {
        int isLTEService = 0;

        AndroidJavaClass nativesClass = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
        isLTEService = nativesClass.CallStatic<int>("IsLTEService");
        return isLTEService;
    }

    static public void joinLteService(bool isJoin)
    {
        try {
            if (isJoin && !HttpServerName.Equals(HttpServerName_LTE)) {
                HttpServerName = HttpServerName_LTE;
            }
        } catch (System.Exception e) {
            Debug.LogError("ERROR : " + e.ToString());
        }
    }

    static public int UserAgreement(string Url)
    {
        int ret = 1;

        WebViewObject webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
        webViewObject.Init(null, false, true, false);
        webViewObject.LoadURL(Url);
        webViewObject.SetVisibility(true);

        ret = 1;
        return ret;
    }

    static public int SetDebugMode(int isDebug)
    {
        int ret = 1;
        AndroidJavaClass nativesClass = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
        ret = nativesClass.CallStatic<int>("SetDebugMode", new object[] { isDebug });
        return ret;
    }

    /// <summary>
    ///  ipod를 틀어놨을 때 처리
    /// </summary>
    /// <returns></returns>
    static public bool IsIPodPlaying()
    {
        bool isiPodMusicPlayingYesOrNo = false;
        return isiPodMusicPlayingYesOrNo;
    }

    static public void SetDownloadLocalAssetPath()
    {
        HttpAssetUrl = HttpServerName + "assetbundles/" + Application.unityVersion + "/android/";
        LocalXmlDir = Application.dataPath + "/../xml/android/";
        LocalAssetDir = Application.dataPath + "/../assetbundles/android/";
        LocalAssetPath = "file://" + LocalAssetDir;
    }

	static public void SetDownloadAssetPath()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            HttpAssetUrl = HttpServerName + "assetbundles/" + Application.unityVersion + "/android/";
            if (iOSUtil.bIsLocalLoad)
            {
                LocalXmlDir = Application.dataPath + "!/xml/android/";
                LocalAssetDir = Application.dataPath + "!/assets/android/";
                LocalAssetPath = "jar:file://" + LocalAssetDir;
            }
            else
            {
                LocalXmlDir = Application.persistentDataPath + "/xml/";
                LocalAssetDir = Application.persistentDataPath + "/assetbundles/";
                LocalAssetPath = "file://" + LocalAssetDir;
            }
        }
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HttpAssetUrl = HttpServerName+"assetbundles/"+Application.unityVersion+"/iphone/";
			if(iOSUtil.bIsLocalLoad)
			{
				LocalXmlDir = Application.dataPath+"/../xml/iphone/";
				LocalAssetDir = Application.dataPath+"/../assetbundles/iphone/";
				LocalAssetPath = "file://"+LocalAssetDir;
			}
			else
			{
				LocalXmlDir = Application.temporaryCachePath+"/xml/iphone/";
				LocalAssetDir = Application.temporaryCachePath+"/assetbundles/iphone/";
				LocalAssetPath = "file://"+LocalAssetDir;
			}
        }
        else {//etc
            HttpAssetUrl = HttpServerName + "assetbundles/" + Application.unityVersion + "/android/";

            LocalXmlDir = Application.dataPath + "/../xml/android/";
            LocalAssetDir = Application.dataPath + "/../assetbundles/android/";
            LocalAssetPath = "file://" + LocalAssetDir;
        }
	}

    static public IEnumerator GetCheckAssetListData()
    {
        if (iOSUtil.wwwCheckAssetListURL == null) {
            iOSUtil.wwwCheckAssetListURL = new WWW(HttpAssetUrl + "CheckList.xml");
            yield return iOSUtil.wwwCheckAssetListURL;
        }
    }

    static public bool IsOKMD5Asset(string asset)
    {
        bool isOK = false;

        try {
            if (iOSUtil.dict_md5 != null) {
                string listMD5 = iOSUtil.dict_md5[asset];
                string fileMD5 = Encryption.GetMD5OfFile(iOSUtil.LocalAssetDir + "/" + asset + ".assetbundle");
                isOK = fileMD5.Equals(listMD5);
            }
        } catch (System.Exception e) {
            Debug.LogError("[iOSUtil.cs - IsOKMD5Asset] - " + asset);
        }
        return isOK;
    }

    static public void SetMD5MyFile()
    {
        foreach (string asset in assetDownList)
        {
            try {
                    string fileMD5 = Encryption.GetMD5OfFile(LocalAssetDir + "/" + asset + ".assetbundle");
                    if (!myMD5File.ContainsKey(asset))
                        myMD5File.Add(asset, fileMD5);
                } catch(Exception e) {
                Debug.LogError("ERROR : [MD5 Check] - " + asset);
            }
        }
    }

    static public void SetCheckAssetList()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(iOSUtil.wwwCheckAssetListURL.text);

        XmlNodeList list = doc.GetElementsByTagName("asset");

        foreach (XmlNode node in list) {
            XmlNode nameNode = node.SelectSingleNode("name");
            XmlNode md5Node = node.SelectSingleNode("md5");

            if (!dict_md5.ContainsKey(nameNode.InnerText)) {
                dict_md5.Add(nameNode.InnerText, md5Node.InnerText);
            }
        }
        iOSUtil.nXmlParsingStep = 5;
    }

    static public void CheckNewBundle()
    {
        string fileMD5 = null;
        string listMD5 = null;

        try {
            DirectoryInfo assetDir = new DirectoryInfo(iOSUtil.LocalAssetDir);
            if (!assetDir.Exists)
                assetDir.Create();

            foreach (string asset in iOSUtil.assetDownList) {
                iOSUtil.myMD5File.TryGetValue(asset, out fileMD5);
                if (fileMD5 == null) {
                    iOSUtil.newAssetList.Add(asset);
                } else {
                    try {
                        listMD5 = iOSUtil.dict_md5[asset];
                    } catch (System.Exception e) {
                        listMD5 = null;
                    }
                    if (listMD5 == null || fileMD5 != listMD5)
                        iOSUtil.newAssetList.Add(asset);
                }
            }
        } catch (Exception e) {
            return;
        } finally {
            iOSUtil.MaxAssetDownCount = newAssetList.Count; //다운로드 해야되는 .assetbundle 파일의 개수
            int cnt = 1;
            foreach (string asset in iOSUtil.newAssetList) {
                Debug.Log("New Asset Bundle " + cnt++ + " : " + asset);
            }
            iOSUtil.nXmlParsingStep = 6;
        }

    }
    static public IEnumerator GetCheatXml()
    {
        wwwCheatURL = new WWW(HttpServerName + "CheatDefinition.xml");
        yield return wwwCheatURL;
    }
    static public void SetCheatXml()
    {
        XmlDocument doc = new XmlDocument();
        if (wwwCheatURL.text.Length > 0) {
            doc.LoadXml(wwwCheatURL.text);

            XmlNodeList list = doc.GetElementsByTagName("packlist");
            foreach (XmlNode node in list) {
                foreach (XmlNode child in node.ChildNodes) {
                    cheat_list = cheat_list + child.InnerText + "/";
                }
            }
        } else {
            Debug.LogError("_____# CheatXml Is Null");
        }
    }

    static public void CheckCheat()
    {
        if (wwwCheatURL != null && wwwCheatURL.isDone && cheat_list.Length > 0) {
            AndroidJavaClass nativesClass = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
            nativesClass.CallStatic<int>("CheckCheat", new object[] { cheat_list });
        }
    }

    static public IEnumerator GetKartplusXml()
    {
        wwwKartVerURL = new WWW(HttpServerName + "KartRiderRush.xml");
        yield return wwwKartVerURL;
    }
    public static string GetStore()
    {
        string szStoreKey = null;
        if (iOSUtil.STORE_TYPE == (int)EDEVICE_PLATFORM.PLATFORM_GOOGLEMARKET) {
            szStoreKey = "googleplay";
        } else if (iOSUtil.STORE_TYPE == (int)EDEVICE_PLATFORM.PLATFORM_APPSTORE) {
            szStoreKey = "ios";
        } else if (iOSUtil.STORE_TYPE == (int)EDEVICE_PLATFORM.PLATFORM_TSTORE) {
            szStoreKey = "tstore";
        } else if (iOSUtil.STORE_TYPE == (int)EDEVICE_PLATFORM.PLATFORM_OLLEH) {
            szStoreKey = "olleh";
        } else if (iOSUtil.STORE_TYPE == (int)EDEVICE_PLATFORM.PLATFORM_OZSTORE) {
            szStoreKey = "oz";
        } else if (iOSUtil.STORE_TYPE == (int)EDEVICE_PLATFORM.PLATFORM_NSTORE) {
            szStoreKey = "nstore";
        }
        return szStoreKey;
    }

    static public void SetKartXmlData()
    {
        string sVersion = "1.3";

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(iOSUtil.wwwKartVerURL.text);

        XmlNodeList list = doc.GetElementsByTagName("kartplus");
        if (Debug.isDebugBuild)
            Debug.LogWarning("_____# [iOSUtil - SetKartXmlData] : " + iOSUtil.wwwKartVerURL.text);

        foreach (XmlNode node in list)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == "kartVersion") {
                    sKartVersion = child.InnerText;
                } else if (child.Name == "eulaVersion") {
                    cEulaVersion = child.InnerText;
                } else if (child.Name == "noticeVersion") {
                    cNoticeVersion = child.InnerText;
                } else if (child.Name == "lteNoticeVersion") {
                    cLteNoticeVersion = child.InnerText;
                } else if (child.Name == "lteAdsChance") {
                    cLteAdsChance = child.InnerText;
                } else if (child.Name == "KartNotice") {
                    cKartNotice = child.InnerText;

                } else if (child.Name == "UpdateVersion") {
                    foreach (XmlNode versioncheck in child.ChildNodes) {
                        XmlNode store_type = versioncheck.SelectSingleNode("Store");
                        if (store_type.InnerText == GetStore()) {
                            string[] strMax = versioncheck.SelectSingleNode("Max").InnerText.Split('.');
                            int imaxVer = int.Parse(string.Format("{0}{1:00}{2:00}", int.Parse(strMax[0]), int.Parse(strMax[1]), int.Parse(strMax[2])));

                            string[] strMin = versioncheck.SelectSingleNode("Min").InnerText.Split('.');
                            int iminVer = int.Parse(string.Format("{0}{1:00}{2:00}", int.Parse(strMin[0]), int.Parse(strMin[1]), int.Parse(strMin[2])));

                            string[] strMyVer = KartOptions.Instance.PROGRAM_VERSION.Split('.');
                            int imyVer = int.Parse(string.Format("{0:00}{1:00}{2:00}", int.Parse(strMyVer[0]), int.Parse(strMyVer[1]), int.Parse(strMyVer[2])));

                            if (imyVer >= iminVer && imyVer <= imaxVer) {
                                bLatestVersion = true;
                            } else {
                                bLatestVersion = false;
                            }
                        }
                    }
                } else if (child.Name == "ReviewList") {
                    switch (STORE_TYPE) {
                        case (int)EDEVICE_PLATFORM.PLATFORM_OLLEH:           //KTOLLEH
                            sVersion = child.SelectSingleNode("olleh").InnerText;
                            break;
                        case (int)EDEVICE_PLATFORM.PLATFORM_OZSTORE:         //OZSTORE
                            sVersion = child.SelectSingleNode("oz").InnerText;
                            break;
                        case (int)EDEVICE_PLATFORM.PLATFORM_TSTORE:          //TSTORE
                            sVersion = child.SelectSingleNode("tstore").InnerText;
                            break;
                        default:
                            sVersion = child.SelectSingleNode("etc").InnerText;  //ETC
                            break;
                    }
                } else if (child.Name == "KartAdList") {  //광고항목 설정
                    int nMainStart = 0;
                    int nOptionStart = 0;
                    foreach (XmlNode type in child.ChildNodes) {
                        if (nMainStart >= 100)
                            nMainStart = 0;
                        if (nOptionStart >= 100)
                            nOptionStart = 0;

                        CAdInfo info = new CAdInfo(GetStore());

                        XmlNode typenode = type.SelectSingleNode("Type");
                        info.sType = typenode.InnerText;

                        XmlNode namenode = type.SelectSingleNode("Name");
                        info.sName = namenode.InnerText;

                        XmlNode storenode = type.SelectSingleNode("Store");
                        if (storenode != null)
                            info.sStores = storenode.InnerText;

                        if (info.sType == "Main") {
                            XmlNode chancenode = type.SelectSingleNode("Chance");
                            info.nChanceStart = nMainStart;
                            info.nChanceEnd = info.nChanceStart + Convert.ToInt32(chancenode.InnerText);
                            nMainStart = info.nChanceEnd;
                        } else if (info.sType == "Bottom") {
                            XmlNode iconnode = type.SelectSingleNode("icon");
                            info.sIcon = iconnode.InnerText;
                        } else if (info.sType == "Option"){
                            XmlNode chancenode = type.SelectSingleNode("Chance");
                            info.nChanceStart = nOptionStart;
                            info.nChanceEnd = info.nChanceStart + Convert.ToInt32(chancenode.InnerText);
                            nOptionStart = info.nChanceEnd;
                        }
                        if (info.IsShowStore())
                        {
                            CAdMgr.Inst.AddInfo(info);
                        }
                    }

                }

            }
        }



        if (cReviewVersion == Convert.ToSingle(sVersion, System.Globalization.CultureInfo.InvariantCulture)) { 
            sKartVersion = sVersion;
        }

        if (Debug.isDebugBuild)
            Debug.Log("_____# [iOSUtil - SetKartXmlData] : v" + sKartVersion);
        nXmlParsingStep = 1;
    }
                

    static public IEnumerator GetAssetList()
    {
        string url = HttpServerName + iOSUtil.sKartVersion + "/AssetList.xml";
        iOSUtil.wwwAssetListURL = new WWW(url);
        yield return iOSUtil.wwwAssetListURL;
    }

    static public IEnumerator GetXmlData(int def)
    {
        if (iOSUtil.bIsLocalLoad) {
            switch (def) {
                case (int)XmlDef.XML_MENU:
                    MenuAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/MenuDefinition"));
                    break;
                case (int)XmlDef.XML_KART:
                    KartAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/kartdefinition"));
                    break;
                case (int)XmlDef.XML_ITEM:
                    ItemAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/ItemDefinition"));
                    break;
                case (int)XmlDef.XML_TRACK:
                    TrackAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/trackdefinition"));
                    break;
                case (int)XmlDef.XML_CHARACTER:
                    CharacterAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/CharacterDefinition"));
                    break;
                case (int)XmlDef.XML_MISSION:
                    MissionAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/MissionDefinition"));
                    break;
                case (int)XmlDef.XML_PRODUCT:
                    ShopAssetDefinitionManager.Instance.Initialize((TextAsset)Resources.Load("Xml/productdefinition"));
                    break;
            }
        } else {
            string url = null;
            if (def == (int)XmlDef.XML_TEXT_DEF) {
                url = HttpServerName + sKartVersion + "/" + MENUScript.LANGUAGE + sXmlName[def];
            } else {
                url = HttpServerName + sKartVersion + sXmlName[def];
            }
            iOSUtil.wwwXmlListURL[def] = new WWW(url);
            yield return iOSUtil.wwwXmlListURL[def];

            MemoryStream ms = new MemoryStream(iOSUtil.wwwXmlListURL[def].bytes);
            switch (def) {
                case (int)XmlDef.XML_MENU:
#if UNITY_EDITOR
                    MenuAssetDefinitionManager.Instance.Initialize(url);
#else
					MenuAssetDefinitionManager.Instance.InitializeMemory(ms);
#endif
                    break;
                case (int)XmlDef.XML_KART:
#if UNITY_EDITOR
                    KartAssetDefinitionManager.Instance.Initialize(url);
#else
					KartAssetDefinitionManager.Instance.InitializeMemory(ms);
#endif
                    break;
                case (int)XmlDef.XML_ITEM:
#if UNITY_EDITOR
                    ItemAssetDefinitionManager.Instance.Initialize(url);
#else
					ItemAssetDefinitionManager.Instance.InitializeMemory(ms);
#endif
                    break;
                case (int)XmlDef.XML_TRACK:
#if UNITY_EDITOR
                    TrackAssetDefinitionManager.Instance.Initialize(url);
#else
					TrackAssetDefinitionManager.Instance.InitializeMemory(ms);
#endif
                    break;
                case (int)XmlDef.XML_CHARACTER:
#if UNITY_EDITOR
                    CharacterAssetDefinitionManager.Instance.Initialize(url);
#else
					CharacterAssetDefinitionManager.Instance.InitializeMemory(ms);
#endif
                    break;
                case (int)XmlDef.XML_MISSION:
#if UNITY_EDITOR
                    MissionAssetDefinitionManager.Instance.Initialize(url);
#else
					MissionAssetDefinitionManager.Instance.InitializeMemory(ms);
#endif
                    break;
                case (int)XmlDef.XML_PRODUCT:
#if UNITY_EDITOR
                    ShopAssetDefinitionManager.Instance.Initialize(url);
#else
					ShopAssetDefinitionManager.Instance.InitializeMemory(ms);
#endif
                    break;
                case (int)XmlDef.XML_TEXT_DEF:
#if UNITY_EDITOR
                    TextManager.Instance.Initialize(url);
#else
					TextManager.Instance.InitializeMemory(ms);
#endif
                    break;
            }
            nXmlFileCount++;
        }
    }

    static public void SetAssetList()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(iOSUtil.wwwAssetListURL.text);

        XmlNode assetNode = doc.GetElementsByTagName("assetlist")[0];
        foreach (XmlNode node in assetNode.ChildNodes)
        {
            if (node.Name == "name")
            {
                assetDownList.Add(node.InnerText);
            }
        }
        nXmlParsingStep = 3;
    }

    static public IEnumerator DownloadAssetBundle(string FileName)
    {
        string contentsPath = iOSUtil.LocalAssetDir + FileName + ".assetbundle";
        if (!IsPathInsideDir(iOSUtil.LocalAssetDir, contentsPath)) {
            Debug.LogError("ERROR : [DownloadAssetBundle] - " + FileName);
            iOSUtil.newAssetList.Remove(FileName);
            iOSUtil.isDownloading = false;
            yield break;
        }

        string strURL = iOSUtil.HttpAssetUrl + FileName + ".assetbundle";
        WWW www = new WWW(strURL);

        yield return www;
        // A failed download writes nothing and stays in the list, so it is fetched again.
        try {
            if (www.error == null) {
                using (FileStream fs = new FileStream(contentsPath, FileMode.Create)) {
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Write(www.bytes, 0, www.bytes.Length);
                }
                iOSUtil.newAssetList.Remove(FileName);
            }
        } finally {
            iOSUtil.isDownloading = false;
        }
    }

    private static bool IsPathInsideDir(string baseDir, string path)
    {
        try {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        } catch (Exception) {
            return false;
        }
    }

    static public string FileToString(string fileName)
    {
        using (FileStream fileStream = new FileStream(LocalXmlDir + fileName, FileMode.Open))
        {
            Byte[] bytes = new Byte[fileStream.Length];
            fileStream.Read(bytes, 0, (int)fileStream.Length);

            return UTF8Encoding.UTF8.GetString(bytes);
        }
    }

    static public string cvtNum(int _number)
    {
        string number = Convert.ToString(_number);
        // 천단위 구분자 삽입
        string value = string.Empty;
        int cnt = 0;
        for (int i = number.Length - 1; i >= 0; i--) {
            char c = number[i];
            if (cnt % 3 == 0 && cnt != 0) {
                value = value.Insert(0, ",");
            }
            value = value.Insert(0, c.ToString());
            cnt++;
        }
        return value;
    }

    /// <summary>
    /// Device Unique Identifier
    /// </summary>
    static public string GetUniqueIdentifier()
    {
		#if UNITY_EDITOR
        return "98:00:2f:df";
		#elif UNITY_ANDROID
        return SystemInfo.deviceUniqueIdentifier;
		#else
		return SystemInfo.deviceUniqueIdentifier;
		#endif
    }
}
