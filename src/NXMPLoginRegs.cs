/*
 * Drives a MonoBehaviour's account flow through the mobile platform SDK: token validation,
 * password login or guest play, a push-token request, then user registration. StartCyletixLogin
 * validates the saved access token; on an SDK error it opens the login screen, whose buttons reach
 * LoginProcess, and either success callback or the guest button leads on to RegistDevicePush,
 * RegistDevicePushFinish and RegistNXMP. The SDK answers through the IMPListener callbacks, and
 * enCurState records which request is in flight so OnError can tell a failed validation, login or
 * registration apart. Callers poll IsFinishLoginReg and IsGameServerLogin, each of which returns
 * true once and resets the state to NONE. KartOptions and PlayerPrefs carry the user kind, name,
 * SN, token and push ID between the steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MobilePlatform;

public class NXMPLoginRegs : MonoBehaviour, IMPListener {
    private const string CONSUMER_KEY =    "YOUR_CONSUMER_KEY";
    private const string CONSUMER_SECRET = "YOUR_CONSUMER_SECRET";
    private const string SERVICE_ID =      "YOUR_SERVICE_ID";

    //Game Server Code
    private const string SERVER_CODE = "1";

    // NXMP Register Link Type
    // 0701 - CYLETIX User
    // 07FF - Non CYLETIX User
    private const string REGISTER_LINK_TYPE_CYLETIX_USER = "0701";
    private const string REGISTER_LINK_TYPE_NON_CYLETIX_USER = "07FF";

    /// <summary>
    /// Set once registration has ended, by success or by error; while true, RegistDevicePush and
    /// RegistNXMP skip straight to the finished state. Only Init clears it.
    /// </summary>
    private bool bRegist = false;
    /// <summary>
    /// Login screen instance created by ShowCyletixLogin; it is null whenever no screen is open.
    /// </summary>
    private GameObject goLogin;
    private LoginDelegate kpLoginDelegate;
    private NXMobilePlatform kpNXMP;
    private MPUserInfo kpUserInf = null;
    /// <summary>
    /// Which SDK request or step is pending; OnError branches on it, and the two polling methods
    /// consume the finished and game-server states.
    /// </summary>
    private NXMPLoginRegStatus enCurState;

    /// <summary>
    /// PlayerPrefs keys. This class writes the access-token and push-ID entries and only reads the
    /// other three.
    /// </summary>
    public static String LOGRES_KEY_REGIST_USER_NXID = "RegisterUser_CyletixID";
    public static String LOGRES_KEY_REGIST_USER_TEMP = "RegisterUser_TempRider";
    public static String LOGRES_KEY_PUSH_REGIST_ID = "PushRegistrationID";
    public static String LOGRES_KEY_PUSH_REGIST_ACCEPT = "PushRegisAccept";
    public static String LOGRES_KEY_ACCESS_TOKEN = "User_AccessToken";

    /// <summary>
    /// States of the flow. Each one is set just before the matching SDK call or step, so an error
    /// callback is read against the last request made.
    /// </summary>
    public enum NXMPLoginRegStatus {
        GAME_NXMP_LOGIN_REGIST_NONE = 0,
        GAME_SERVER_LOGIN = 1,
        NXMP_VALIDATE_ACCESSTOKEN = 3,
        NXMP_LOGIN = 4,
        NXMP_REGIST_USER = 5,
        NXMP_LOGIN_REGIST_FINISH = 6,
        ANDROID_REGIST_PUSH_DEVICE = 7
    };

    /// <summary>
    /// Values compared with MPError.code in the login branch of OnError, where each code, or each
    /// group of codes, picks the text key shown in the message box.
    /// </summary>
    public enum LOGIN_ERROR_CODE {
        DEFAULT_USER_WRONG = 1,                       // 동일한 포워드 인증 아이디 (특정차단, 테스트용 계정 등)
        UNREGISTER_ILLEGAL = 2,                       // 불건전 게임회원
        OLD_BLOCKED_USER_BY_ADMIN = 3,                // 관리자 차단(기존)
        OLD_TEMPORARY_USE_BLOCKED = 4,                // 일시적 차단(기존)
        OLD_BLOCKED_IP = 5,                           // IP 차단(기존)
        ETC_ERROR = 6,                                // 기타 에러(기존)
        OLD_CONVERTED_CYLETIX_MEMBERS = 7,              // 전환된 게임 회원(기존)
// 새로추가.
        MODULE_INTERNAL_ERROR = 20000,                // 세션 모듈 등록 정보 에러 
        AUTH_SERVICE_INSPECT = 20002,                 // 서비스 점검 중 
        DB_ERROR = 20004,                             // DB Connection 얻기 실패 
        SP_ERROR = 20005,                             // SP 수행 중 오류 발생 
        BLOCKED_IP = 20007,                           // 차단된 IP에서 로그인 요청 
        TEMPORARY_USE_BLOCKED = 20008,                // 일시적 이용 차단 상태 
        BLOCKED_USER_BY_ADMIN = 20010,                // 관리자에 의해 차단된 아이디 
        SN_IS_ZERO = 20012,                           // SN이 0인 아이디
        SESSION_DATA_NOT_EXISTS = 20013,              // 세션 테이블에 세션 데이터가 없음 
        PASSPORT_MISMATCHED = 20014,                  // 세션 테이블의 패스포트 값이 다름 
        SESSION_VALIDATION_FAILED = 20015,            // 세션 유효성 검사 실패 
        IP_SESSIONKEY_MISMATCHED = 20018,             // IP 주소 및 SessionKey 값이 다름 
        SOAP_CALL_FAILED = 20023,                     // 서버에서 SOAP Call 에러 발생 
        WRONG_ARGUMENT = 20024,                       // 잘못된 Argument가 들어옴 
        INVALID_ID = 20025,                           // 틀린 ID와 비밀번호를 입력 
        NOT_MATCH_PW = 20026,                         // 틀린 ID와 비밀번호를 입력
        NOT_PERSON_CONFIRM = 20031,                   // 본인확인 미신청중인 아이디 
        LONGER_NOT_LOGIN = 20036,                     // 장기 미접속 이용제한 
        COMPULSION_CHANGE_PW = 20047,                 // 비밀번호 강제변경 조치대상자 
        PASSPORT_LEVEL_LOW = 20048,                   // 여권의 인증 레벨이 낮은 경우 
        MISMATCH_CALLER_GAMECODE = 20049,             // GameCode 불일치 
        INVALID_CHANNEL_CODE = 20056,                 // 세션 생성시 ChannelCode가 잘못 됨 
        SAFE_LOGIN_SERVICE = 20058,                   // 안전 로그인 서비스에 의한 차단된 아이디 
        CONVERTED_CYLETIX_MEMBERS = 20061,              // 전환된 게임 회원 
        FINISH_EXPERIENCE_ID = 20063,                 // 만료된 체험 아이디 
    };

    public MPUserInfo CurrentUserInf {
        get { return kpUserInf; }
    }

    public string GetServiceID {
        get { return SERVICE_ID; }
    }

    public string GetServerCode {
        get { return SERVER_CODE;}
    }

    void Start() {
        Init();
    }

    void Update() {
    }

    public void Init() {
        bRegist = false;
        enCurState = NXMPLoginRegStatus.GAME_NXMP_LOGIN_REGIST_NONE;
        // The consumer key and secret are saved to PlayerPrefs under the SDK's own keys before the
        // SDK instance is fetched.
        PlayerPrefs.SetString(NXMobilePlatform.PLAYER_PREFS_CONSUMERKEY_KEY, CONSUMER_KEY);
        PlayerPrefs.SetString(NXMobilePlatform.PLAYER_PREFS_CONSUMERSECRET_KEY, CONSUMER_SECRET);
        PlayerPrefs.Save();

        // The SDK singleton is fetched lazily; GetPrevUserInf and SaveUserInf repeat this guard,
        // while StartCyletixLogin, Login, RegistNXMP and CyletixLogout use kpNXMP as it is, so
        // they depend on Init having run first, as Start does.
        if (kpNXMP == null) {
            kpNXMP = NXMobilePlatform.Instance;
        }

        if (null == kpUserInf) {
            // An existing object is reused and reset field by field below.
            kpUserInf = new MPUserInfo();
        }

        // "-9" marks "no session"; StartCyletixLogin also reads it as the default when no token was
        // saved.
        kpUserInf.accessToken = "-9";
        kpUserInf.accessTokenSecret = string.Empty;
        kpUserInf.legalAge = 0;
        kpUserInf.cyletixId = string.Empty;
        kpUserInf.cyletixNickname = string.Empty;
        kpUserInf.cyletixSN = 0;
        kpUserInf.authLevel = 0;
        kpUserInf.subAuthLevel = 0;
        kpUserInf.memberShip = 0;
        kpUserInf.writeStatusCode = 0;
        kpUserInf.sex = 0;
    }

    public void GetPrevUserInf() {
        if (kpNXMP == null) {
            kpNXMP = NXMobilePlatform.Instance;
        }
        // Replaces the local user info with whatever the SDK currently holds, discarding the
        // defaults set by Init.
        kpUserInf = kpNXMP.GetUserInfo();
    }

    /// <summary>
    /// Reloads user info from the SDK and saves its token, so IsCyletixUser must already be set
    /// before this is called.
    /// </summary>
    public void SaveUserInf() {
        if (kpNXMP == null) {
            kpNXMP = NXMobilePlatform.Instance;
        }

        // kpUserInf is replaced by the SDK's object, so any earlier reset by Init is lost here;
        // for a guest (IsCyletixUser 0) the token is then forced to "-9" before it is saved.
        kpUserInf = kpNXMP.GetUserInfo();

        if (KartOptions.Instance.IsCyletixUser == 0) {
            kpUserInf.accessToken = "-9";
        }

        PlayerPrefs.SetString(LOGRES_KEY_ACCESS_TOKEN, kpUserInf.accessToken);
        PlayerPrefs.Save();
    }

    public void StartGameServerLogin() {
        // Only marks the state; IsGameServerLogin reports it once to the poller and then clears
        // it.
        enCurState = NXMPLoginRegStatus.GAME_SERVER_LOGIN;
    }

    public void StartCyletixLogin() {
        Debug.Log(@"_____@ [NXMPLoginRegs.cs] StartCyletixLogin");
        // The token saved by SaveUserInf or CyletixLogout is validated; the reply arrives in
        // OnValidateSuccess or OnError.
        String strAccessToken = PlayerPrefs.GetString(LOGRES_KEY_ACCESS_TOKEN, "-9");

        try {
            Debug.Log(@"_____@ [NXMPLoginRegs.cs] StartCyletixLogin-> IsLogin");
            // The state is set before the call so that an error callback lands in the validation
            // branch of OnError and opens the login screen.
            enCurState = NXMPLoginRegStatus.NXMP_VALIDATE_ACCESSTOKEN;
            kpNXMP.IsLogin(strAccessToken, this);
        } catch (Exception) {
            enCurState = NXMPLoginRegStatus.GAME_NXMP_LOGIN_REGIST_NONE;
            ShowCyletixLogin();            
        }
    }

    private void ShowCyletixLogin() {
        Debug.Log(@"_____@ [NXMPLoginRegs.cs] ShowCyletixLogin");

        if (goLogin == null) {
            // Reuses an open screen instead of instancing the prefab a second time.
            goLogin = MENUScript.playPrefab("ui_login_cyletix");
        }

        // The null delegate check binds LoginProcess only once per screen; FinishCyletixLogin clears
        // both fields so the next screen is bound again.
        if (goLogin != null && kpLoginDelegate == null) {
            // Only direct children are searched, and the first one named "_Script" ends the loop
            // whether or not it carries a LoginDelegate.
            for (int i = 0; i < goLogin.transform.GetChildCount(); i++)
            {
                if (goLogin.transform.GetChild(i).name == "_Script") {
                    kpLoginDelegate = goLogin.transform.GetChild(i).gameObject.GetComponent<LoginDelegate>();

                    if (kpLoginDelegate != null) {
                        kpLoginDelegate.DelegateButtonPress = new LoginDelegate.BtnPressDelegate(LoginProcess);
                    }
                    break;
                }
            }
        }
    }

    private void Login(string strID, string strPW) {
        Debug.Log(@"_____@ [NXMPLoginRegs.cs] Login");
        // Set before the call so that OnError maps the error code to a login message and removes
        // the wait prefab opened by LoginProcess.
        enCurState = NXMPLoginRegStatus.NXMP_LOGIN;
        kpNXMP.Login(strID, strPW, this);
    }

    public void FinishCyletixLogin() {
        Debug.Log(@"_____@ [NXMPLoginRegs.cs] FinishCyletixLogin");

        if (goLogin != null) {
            // The screen is removed by its prefab name, not through the goLogin reference.
            MENUScript.removePrefab("ui_login_cyletix");
        }
        goLogin = null;
        kpLoginDelegate = null;
    }

    public void RegistDevicePush() {
        Debug.Log(@"_____@ [NXMPLoginRegs.cs] RegistDevicePush");

        // Registration already ended in this session, so the push request is skipped and pollers
        // see the flow as finished.
        if (bRegist) {
            enCurState = NXMPLoginRegStatus.NXMP_LOGIN_REGIST_FINISH;
            return;
        }
        enCurState = NXMPLoginRegStatus.ANDROID_REGIST_PUSH_DEVICE;

        // The wait prefab stays up until IsFinishLoginReg removes it.
        MENUScript.playPrefab("ui_login_wait");
       int iReservedAlarmKey = PlayerPrefs.GetInt(LOGRES_KEY_PUSH_REGIST_ACCEPT, 0);
       string strPushRegistID = PlayerPrefs.GetString(LOGRES_KEY_PUSH_REGIST_ID, string.Empty);        
       Debug.Log(@"_____@ [NXMPLoginRegs.cs] RegistDevicePush : " + strPushRegistID);
       // The saved accept flag, 0 if it was never stored, goes to the push-token request; the
       // chain resumes when RegistDevicePushFinish is called with the token.
       iOSEvent.RequestPushToken(iReservedAlarmKey);
    }

    public void RegistDevicePushFinish(string strPushRegistID) {
        Debug.Log(@"_____@ [NXMPLoginRegs.cs] RegistDevicePushFinish : " + strPushRegistID);
        // Saved first because RegistNXMP reads the push ID back from PlayerPrefs rather than
        // taking it as an argument.
        PlayerPrefs.SetString(LOGRES_KEY_PUSH_REGIST_ID, strPushRegistID);
        PlayerPrefs.Save();

        RegistNXMP();
    }

    public void RegistNXMP() {
        Debug.Log(@"_____@ [NXMPLoginRegs.cs] RegistNXMP");

        // Same short-circuit as in RegistDevicePush, needed because this method is public and can
        // be reached without going through it.
        if (bRegist) {
            enCurState = NXMPLoginRegStatus.NXMP_LOGIN_REGIST_FINISH;
            return;
        }

        string strUserKey = string.Empty;
        string strRegistLinkType = string.Empty;
        string strPushRegistID = string.Empty; 
        string lcsUserID = string.Empty;

        // This is an empty string if no push ID has been saved, and it is still passed to
        // RegisterUser.
        strPushRegistID = PlayerPrefs.GetString(LOGRES_KEY_PUSH_REGIST_ID, string.Empty);

        if (KartOptions.Instance.IsCyletixUser == 1) {
            lcsUserID = PlayerPrefs.GetString(LOGRES_KEY_REGIST_USER_NXID, string.Empty);
        } else {
            lcsUserID = PlayerPrefs.GetString(LOGRES_KEY_REGIST_USER_TEMP, string.Empty);
        }

        // Signed-in users register with their cyletixSN and the 0701 link type; guests use
        // DefaultUserSN, which LoginProcess sets to the device identifier, with 07FF.
        if (KartOptions.Instance.IsCyletixUser == 1) { //넥슨 관련 코드
            strUserKey = kpUserInf.cyletixSN.ToString();
            strRegistLinkType = REGISTER_LINK_TYPE_CYLETIX_USER;
            Debug.Log(@"_____@ [NXMPLoginRegs.cs] RegistNXMP()_Cyletix User Key : " + strUserKey);
        }
        else {
            strUserKey = KartOptions.Instance.DefaultUserSN;
            strRegistLinkType = REGISTER_LINK_TYPE_NON_CYLETIX_USER;
            Debug.Log(@"_____@ [NXMPLoginRegs.cs] RegistNXMP()_Rider User Key : " + strUserKey);
        }
        Debug.Log(@"_____@  [NXMPLoginRegs.cs-281] RegistNXMP()___Service ID : " + SERVICE_ID + " // Link Type : " + strRegistLinkType + " // Push Regist ID : " + strPushRegistID + " // User Key : " + strUserKey);

        // Set before the call so that a failure reaches the registration branch of OnError, which
        // also ends the flow.
        enCurState = NXMPLoginRegStatus.NXMP_REGIST_USER;
        kpNXMP.RegisterUser(SERVICE_ID/*service ID*/, strUserKey, strRegistLinkType, strPushRegistID, this);
    }

    public void CyletixLogout() {
        kpNXMP.Logout();
        // Init resets the token to "-9", clears bRegist and the state, and rewrites the consumer
        // prefs; saving the token afterwards makes the next StartCyletixLogin validate "-9"
        // instead of the old token.
        Init();
        PlayerPrefs.SetString(LOGRES_KEY_ACCESS_TOKEN, kpUserInf.accessToken);
        PlayerPrefs.Save();
    }

    public void OnError(MPError error) {
        string strError = String.Empty;

        Debug.Log(@"_____@  [NXMP_Login, Regist] OnError : " + error.code + " -> " + error.message);
        // The error is interpreted by the pending request; in any state other than the three below
        // it is only logged.
        switch (enCurState) {
            case NXMPLoginRegStatus.NXMP_VALIDATE_ACCESSTOKEN:
                strError = "Validate Access Token";
                // The state stays NXMP_VALIDATE_ACCESSTOKEN until a button on the login screen
                // starts the next step.
                ShowCyletixLogin();
                break;

            case NXMPLoginRegStatus.NXMP_LOGIN: {
                MENUScript.removePrefab("ui_login_wait");
                strError = "Login Failed.";

                // Example: error.code 20026 (NOT_MATCH_PW) shares a branch with 20025 and 1 and
                // shows the id/password mismatch text; codes not listed go to the default branch.
                switch (error.code) {
                    case (int)LOGIN_ERROR_CODE.INVALID_ID:  
                    case (int)LOGIN_ERROR_CODE.NOT_MATCH_PW: 
                    case (int)LOGIN_ERROR_CODE.DEFAULT_USER_WRONG:    
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_MISMATCH_ID_PW"));
                        break;
                    case (int)LOGIN_ERROR_CODE.UNREGISTER_ILLEGAL: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_UNREGISTER_ILLEGAL"));
                        break;
                    case (int)LOGIN_ERROR_CODE.BLOCKED_USER_BY_ADMIN: 
                    case (int)LOGIN_ERROR_CODE.OLD_BLOCKED_USER_BY_ADMIN: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_BLOCKED_BY_ADMIN"));
                        break;
                    case (int)LOGIN_ERROR_CODE.TEMPORARY_USE_BLOCKED: 
                    case (int)LOGIN_ERROR_CODE.OLD_TEMPORARY_USE_BLOCKED: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_TEMP_BLOCKED"));
                        break;
                    case (int)LOGIN_ERROR_CODE.OLD_BLOCKED_IP: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_BLOCKED_IP"));
                        break;
                    case (int)LOGIN_ERROR_CODE.ETC_ERROR: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_DEFAULT"));
                        break;
                    case (int)LOGIN_ERROR_CODE.CONVERTED_CYLETIX_MEMBERS: 
                    case (int)LOGIN_ERROR_CODE.OLD_CONVERTED_CYLETIX_MEMBERS: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_CONVERT_NX_MEMBERS"));
                        break;
                    case (int)LOGIN_ERROR_CODE.AUTH_SERVICE_INSPECT: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_AUTH_SERVICE_PAUSE"));
                        break;
                    case (int)LOGIN_ERROR_CODE.BLOCKED_IP: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_OLD_BLOCKED_IP"));
                        break;
                    case (int)LOGIN_ERROR_CODE.NOT_PERSON_CONFIRM: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_NOT_PERSON_COMFIRM"));
                        break;
                    case (int)LOGIN_ERROR_CODE.LONGER_NOT_LOGIN: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_LOGER_NOT_LOGIN")); 
                        break;
                    case (int)LOGIN_ERROR_CODE.COMPULSION_CHANGE_PW: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_COMPULSION_CHANGE_PW")); 
                        break;
                    case (int)LOGIN_ERROR_CODE.SAFE_LOGIN_SERVICE: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_SAFE_LOGIN_BLOCKED")); 
                        break;
                    case (int)LOGIN_ERROR_CODE.FINISH_EXPERIENCE_ID: 
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_FINISH_EXPERIENCE_ID")); 
                        break;
                    case (int)LOGIN_ERROR_CODE.MODULE_INTERNAL_ERROR:
                    case (int)LOGIN_ERROR_CODE.DB_ERROR:
                    case (int)LOGIN_ERROR_CODE.SP_ERROR:
                    case (int)LOGIN_ERROR_CODE.SN_IS_ZERO:
                    case (int)LOGIN_ERROR_CODE.SESSION_DATA_NOT_EXISTS:
                    case (int)LOGIN_ERROR_CODE.PASSPORT_MISMATCHED:
                    case (int)LOGIN_ERROR_CODE.SESSION_VALIDATION_FAILED:
                    case (int)LOGIN_ERROR_CODE.IP_SESSIONKEY_MISMATCHED:
                    case (int)LOGIN_ERROR_CODE.SOAP_CALL_FAILED:
                    case (int)LOGIN_ERROR_CODE.WRONG_ARGUMENT:
                    case (int)LOGIN_ERROR_CODE.PASSPORT_LEVEL_LOW:
                    case (int)LOGIN_ERROR_CODE.MISMATCH_CALLER_GAMECODE:
                    case (int)LOGIN_ERROR_CODE.INVALID_CHANNEL_CODE:
                        popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_DEFAULT"));
                        break;
                    default: {
                            // Negative codes, none of which appear in LOGIN_ERROR_CODE, also set
                            // NXMPStatus to 1 before their message; for example -1 takes this
                            // path, while 20001 takes the else branch.
                            if (error.code < 0) {
                                KartOptions.Instance.NXMPStatus = 1;
                                popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_MINUS"));
                            }
                            else {
                                popupManager.Instance.ShowNXMPMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("ERROR_NXLOGIN_DEFAULT"));                                
                            }
                        }
                        break;
                }                
                break;
            }

            case NXMPLoginRegStatus.NXMP_REGIST_USER: {
                // A registration error ends the flow just as a success does: bRegist is set so
                // later calls skip registration, and IsFinishLoginReg will report completion.
                enCurState = NXMPLoginRegStatus.NXMP_LOGIN_REGIST_FINISH;
                strError = "Regist User Error";
                bRegist = true;
                Debug.Log(@"_____@ [NXMPLoginRegs.cs] Error Regist Error");
                break;
            }
        }
    }

    /// <summary>
    /// IsCyletixUser is set to 1 before SaveUserInf so the real token is saved instead of "-9".
    /// </summary>
    public void OnLoginSuccess(MPUserInfo userinfo) {
        Debug.Log(@"_____@  [NXMPLoginRegs.cs] OnLoginSuccess(MPUserInfo)");

        KartOptions.Instance.IsCyletixUser = 1;
        SaveUserInf();
        // The name and SN are read after SaveUserInf because that call reloads kpUserInf from the
        // SDK.
        KartOptions.Instance.DefaultUserName = kpUserInf.cyletixNickname;
        KartOptions.Instance.DefaultUserSN = kpUserInf.cyletixSN.ToString();
        KartOptions.Instance.SaveRegistry();

        MENUScript.removePrefab("ui_login_wait");


        // Closes the login screen and clears the delegate so that a later ShowCyletixLogin binds
        // afresh, then moves on to push registration.
        FinishCyletixLogin();
        RegistDevicePush();
    }

    public void OnRegistSuccess() {
        Debug.Log(@"_____@  [NXMPLoginRegs.cs-410] OnRegistSuccess() : " + kpNXMP.GetUserInfo().ToString());
        // Reloads and saves the token again after registration; the IsCyletixUser value set
        // earlier decides whether the real token or "-9" is stored.
        SaveUserInf();
        enCurState = NXMPLoginRegStatus.NXMP_LOGIN_REGIST_FINISH;
        // These two assignments let IsFinishLoginReg succeed once and make any further RegistNXMP
        // call return early.
        bRegist = true;
    }

    public void OnValidateSuccess(MPUserInfo userinfo) {
        Debug.Log(@"_____@  [NXMPLoginRegs.cs-433] OnValidateSuccess(MPUserInfo)");

        // Same as OnLoginSuccess without the screen handling, since this path follows the silent
        // token check, where no login screen was opened.
        KartOptions.Instance.IsCyletixUser = 1;
        SaveUserInf();
        KartOptions.Instance.DefaultUserName = kpUserInf.cyletixNickname;
        KartOptions.Instance.DefaultUserSN = kpUserInf.cyletixSN.ToString();
        KartOptions.Instance.SaveRegistry();
        RegistDevicePush();
    }

    public void OnAddFriendSuccess() { }
    public void OnApproveFriendSuccess() { }
    public void OnBlockFriendSuccess() { }
    public void OnFriendListBlockedSuccess(List<MPFriendInfo> arrList, int pageIndex, int totalCount) { }
    public void OnFriendListPendedSuccess(List<MPFriendInfo> arrList, int pageIndex, int totalCount) { }
    public void OnFriendListRecommendedSuccess(List<MPRecommendedFriendInfo> arrList, int pageIndex, int totalCount) { }
    public void OnFriendListRequestedSuccess(List<MPFriendInfo> arrList, int pageIndex, int totalCount) { }
    public void OnFriendListSuccess(List<MPFriendInfo> arrList, int pageIndex, int totalCount) { }
    public void OnIgnoreFriendRequestSuccess() { }
    public void OnOneWayFriendListSuccess(List<MPFriendInfo> arrList, int pageIndex, int totalCount) { }
    public void OnRemoveFriendRecommendedSuccess() { }
    public void OnRemoveFriendRequestSuccess() { }
    public void OnRemoveFriendSuccess() { }
    public void OnRemoveOneWayFriendSuccess() { }
    public void OnUnblockFriendSuccess() { }

    public bool CurrentIsLogin() {
        // All three must hold: the signed-in flag, a nickname that is not empty and an SN other
        // than 0; a guest returns false even when kpUserInf still holds old values.
        if (KartOptions.Instance.IsCyletixUser == 1 
           && kpUserInf.cyletixNickname != string.Empty 
           && kpUserInf.cyletixSN != 0) {
            return true;
        }
        return false;
    }

    public bool IsGameServerLogin() {
        if (enCurState != NXMPLoginRegStatus.GAME_SERVER_LOGIN) {
            return false;
        }
        // Reading the state consumes it, so a second call without a new StartGameServerLogin
        // returns false.
        enCurState = NXMPLoginRegStatus.GAME_NXMP_LOGIN_REGIST_NONE;
        return true;
    }

    public bool IsFinishLoginReg() {
        if (enCurState != NXMPLoginRegStatus.NXMP_LOGIN_REGIST_FINISH) {
            return false;
        }

        // The wait prefab opened by RegistDevicePush or LoginProcess is removed here and the state
        // is reset, so completion is reported only once.
        MENUScript.removePrefab("ui_login_wait");
        enCurState = NXMPLoginRegStatus.GAME_NXMP_LOGIN_REGIST_NONE;
        return true;
    }

    public void LoginProcess(string[] strParam) {
        // strParam[0] is the button title; Login expects the id and password at indexes 1 and 2,
        // Find and Join expect a URL at 1, and any other title is ignored.
        string strButtonTitle = strParam[0];

        if (strButtonTitle.Equals("Close")) {
            // Guest path: a fixed name, the device identifier as SN, and cleared win/lose counts,
            // all saved before SaveUserInf runs.
            KartOptions.Instance.DefaultUserName = "RUSH";
            KartOptions.Instance.DefaultUserSN = SystemInfo.deviceUniqueIdentifier;
            Debug.Log(@"_____@ [NXMPLoginRegs.cs] LoginProcess(string[]) DefaultUserSN : " + KartOptions.Instance.DefaultUserSN);
            KartOptions.Instance.IsCyletixUser = 0;
            KartOptions.Instance.MultiWin = 0;
            KartOptions.Instance.MultiLose = 0;
            KartOptions.Instance.SaveRegistry();

            // IsCyletixUser is already 0 here, so SaveUserInf stores "-9" as the token.
            SaveUserInf();
            FinishCyletixLogin();
            RegistDevicePush();
        }
        else if (strButtonTitle.Equals("Login")) {
            MENUScript.playPrefab("ui_login_wait");
            // The wait prefab is removed either by OnLoginSuccess or by the login branch of
            // OnError.
            Login(strParam[1], strParam[2]);
        }
        else if (strButtonTitle.Equals("Find") || strButtonTitle.Equals("Join")) {
            Application.OpenURL(strParam[1]);
        }
    }
}
