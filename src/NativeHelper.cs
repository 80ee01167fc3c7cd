/*
 * MonoBehaviour whose public string-argument methods react to app lifecycle, locale, keyboard,
 * EULA, push and store purchase events by updating PlayerPrefs, KartOptions and RSShopMgr.
 * Purchase results arrive as Base64 strings: SetReceiptData decodes them and hands them to
 * RSShopMgr according to the store type, and ResPurchaseQuery and ResPurchaseBuy build on it. The
 * static Instance points at the component that ran Start, which DontDestroyOnLoad keeps alive
 * across scene loads.
 */
using UnityEngine;
using System;
using StoreModule;


public class NativeHelper : MonoBehaviour
{
	protected static NativeHelper _instance;	

	// Use this for initialization
	private void Start ()
	{
		DontDestroyOnLoad ( this);
		// Instance stays null until this Start runs, and a copy that starts later replaces the
		// stored reference.
		_instance = this;
	}

	public NativeHelper ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}

    public static NativeHelper Instance {
        get {
            return _instance;
        }
    }
	
	public void OnStart( string msg) {
		UnityEngine.Debug.Log ("-----__unity > NativeHelper > OnStart() : 1");
		BackgroundNotifier.DidBecomeActive();
	}
	
	public void OnStop( string msg) {
		UnityEngine.Debug.Log ("-----__unity > NativeHelper > OnStop() : 1");
		BackgroundNotifier.DidEnterBackground();
	}

    /// <summary>
    /// This is static, so the value does not depend on an instance, and it stays "en" until
    /// currentLocale is called.
    /// </summary>
    private static string locale = "en";
    public void currentLocale(string msg)
    {
        locale = msg;
    }

    public void hideInput(string msg) {
      if ( iPhoneKeyboard.hideInput ) {
         iPhoneKeyboard.hideInput = false;	
      }     
    }
    
    public string getLocale()
    {
        Debug.Log("__unity > NativeHelper > getLocale() :" + locale );
        return locale;
    }
	
    public void WifiBluetoothOff() 
    {
        Debug.Log ("WifiBluetoothOff called");
        iOSEvent.Alert(SysTextManager.Inst.GetText("FAILED_CONNECTION__MULTIPLAY"));
    }
	
	public void UserAgreeResult(string result)
    {
		Debug.Log("-----NativeHelper > UserAgreeResult");
		// Only the exact strings "true" and "false" change the agreement, and either one records
		// the current EULA version. Any other value still saves the unchanged options.
		if ( result.Equals("true") ) {
			Debug.Log("-----NativeHelper > UserAgreeResult : true");
			KartOptions.Instance.EulaAgreed = 1;
            KartOptions.Instance.EulaVersion = iOSUtil.cEulaVersion;
        } else if ( result.Equals("false") ) {
			Debug.Log("-----NativeHelper > UserAgreeResult : false");
			KartOptions.Instance.EulaAgreed = 0;
            KartOptions.Instance.EulaVersion = iOSUtil.cEulaVersion;
        }
		KartOptions.Instance.SaveRegistry();
	}
	
	public void OnKeyDown( string msg)
    {
		Debug.Log("-----NativeHelper > OnkeyDown :" );
		
		// "MPback" only returns the menu to normal update, and every other key shows the exit
		// popup.
		if ( msg.Equals("MPback") ) {
			MenuScene.currentStatus = MenuScene.MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
			return;
		}
		
        iOSEvent.ShowExitPopup();
	}

    public void InformerNXMPFriendListClose(string strMsg)
    {
        PlayerPrefs.SetInt("ShowFriendList", 0);
        PlayerPrefs.Save();
    }

    public void SavePushAccept(string strPushAccept)
    {
        Debug.Log("_____@ [NativeHelper.cs] SavePushAccept : " + strPushAccept);

        // Only exactly "1" stores acceptance, and any other string, including "true", stores 0.
        // Save writes PlayerPrefs to disk at once.
        if (strPushAccept.Equals("1"))
        {
            PlayerPrefs.SetInt(NXMPLoginRegs.LOGRES_KEY_PUSH_REGIST_ACCEPT, 1);
        }
        else
        {
            PlayerPrefs.SetInt(NXMPLoginRegs.LOGRES_KEY_PUSH_REGIST_ACCEPT, 0);
        }
        PlayerPrefs.Save();
    }

    #region [-- StoreModule --]
    public void ResPurchaseFail(string ResultCode)
    {
        // ResultCode must be a decimal integer, because Convert.ToInt32 throws otherwise, before
        // the message is shown or the indicator hidden.
        RSShopMgr.ProcResult ProcResult = (RSShopMgr.ProcResult)Convert.ToInt32(ResultCode);
        
        RSShopMgr.Inst.PurchaseMessage(ProcResult);
        iOSEvent.HideIndicator();
    }

    public void ResPurchaseQuery(string jsonReceipt)
    {
        if (jsonReceipt.Length > 0)
        {
            string[] delim = { ";" };
            // Receipts are separated by ';', so "a/b; ;c/d" yields "a/b" and "c/d", and the blank
            // entry is dropped after Trim.
            string[] split = jsonReceipt.Split(delim, StringSplitOptions.RemoveEmptyEntries);
            foreach (string decData in split)
            {
                string itemData = decData.Trim();
                if (itemData.Length > 0)
                {
                    SetReceiptData(itemData);
                }
            }
        }
        // This runs even when the input is empty or every receipt fails, so the process always
        // moves to ResQuery.
        RSShopMgr.Inst.LoadReceipt();
        RSShopMgr.Inst.mPurchaseProcess = RSShopMgr.PurchaseProcess.ResQuery;
    }
    
    public void ResPurchaseInfo(string jsonProductInfo)
    {
        string productinfo = string.Empty;
        if ( jsonProductInfo != null && jsonProductInfo.Length > 0 )
        {
            // The input is Base64 of UTF-8 text, and a null or empty input passes string.Empty on.
            byte[] toDecodeByte = System.Convert.FromBase64String(jsonProductInfo);
            productinfo = System.Text.Encoding.UTF8.GetString(toDecodeByte);
        }
        RSShopMgr.Inst.SetProdInfoByJson(productinfo);
    }
    
    public void ResPurchaseBuy(string jsonReceipt)
    {
        // Only an accepted receipt triggers the request. The factory's message is cast to a
        // two-int message, set to (0, GetBasicData) and sent to the NETWORK group.
        if (SetReceiptData(jsonReceipt))
        {
            MonoBehaviourMessage2Param<int, int> msg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
            msg.Initialize( 0, (int)ServerAPI.MSG_TYPE.GetBasicData);
            MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourExGroup.NETWORK,
                                                       1024, msg);
        }
    }
    
    public void ResPurchaseConfirm(string billingCode)
    {
        // Null or empty codes are ignored; otherwise the receipt with that code is looked up and
        // marked done.
        if (billingCode != null && billingCode.Length > 0)
        {
            RSReceipt receipt = RSShopMgr.Inst.GetReceipt(billingCode);
            RSShopMgr.Inst.SetProcessDone(receipt);
        }
    }
    
    public void ResPurchaseInit()
    {
        RSShopMgr.Inst.PurchaseReqInfomation();
    }
    
    public bool SetReceiptData(string data)
    {
        bool bResult = false;
        if (data == null || data.Length <= 0)
        {
            return bResult;
        }
        
        string encData = string.Empty;
        string encSignature = string.Empty;
        string encPriv = string.Empty;
        string decData = string.Empty;
        string decSignature = string.Empty;
        string decPriv = string.Empty;
        
        // Expects "data/signature" with an optional third "/private" part, each Base64 of UTF-8.
        // split[1] is read without a length check, so at least one '/' is required.
        string[] split = data.Split('/');
        encData = (split[0] != null && split[0].Length > 0 ) ? split[0] : string.Empty;
        encSignature = (split[1] != null && split[1].Length > 0 ) ? split[1] : string.Empty;
        encPriv = (split.Length > 2 && split[2] != null && split[2].Length > 0 ) ? split[2] : string.Empty;

        if (encData.Length > 0)
        {
            byte[] toDecodeByte = System.Convert.FromBase64String(encData);
            decData = System.Text.Encoding.UTF8.GetString(toDecodeByte);
        }
        if (encSignature.Length > 0)
        {
            byte[] toDecodeByte = System.Convert.FromBase64String(encSignature);
            decSignature = System.Text.Encoding.UTF8.GetString(toDecodeByte);
        }
        if (encPriv.Length > 0)
        {
            byte[] toDecodeByte = System.Convert.FromBase64String(encPriv);
            decPriv = System.Text.Encoding.UTF8.GetString(toDecodeByte);
        }
        
        // type_apple and type_vn validate with the data and signature only, while type_amazon,
        // type_samsung, type_heytell and type_google also pass the private part. Any other store
        // type logs and returns false.
        switch ( iOSUtil.STORE_TYPE )
        {
            case (int)CONST.type_apple:
            case (int)CONST.type_vn:
                if ( RSShopMgr.Inst.SetReceiptByJson(decData, decSignature) )
                {
                    bResult = true;
                }
                else
                {
                    UnityEngine.Debug.LogError("_____# [NativeHelper - SetReceiptData] - SetReceiptByJson Error : " + decData);
                }
                break;
            case (int)CONST.type_amazon:
            case (int)CONST.type_samsung:
            case (int)CONST.type_heytell:
            case (int)CONST.type_google:
                if (RSShopMgr.Inst.SetReceiptByData(decData, decPriv, decSignature))
                {
                    bResult = true;
                }
                else
                {
                    UnityEngine.Debug.LogError("_____# [NativeHelper - SetReceiptData] - SetReceiptByData Error : " + data);
                }
                break;
            default:
                UnityEngine.Debug.LogError("_____# [NativeHelper - SetReceiptData] - Not Found Store Type : " + iOSUtil.STORE_TYPE);
                break;
        }

        return bResult;
    }

    #endregion	
}
