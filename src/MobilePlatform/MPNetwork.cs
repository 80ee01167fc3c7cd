/*
 * Connects a Unity game to a mobile platform service through three channels. A native Android
 * plugin handles initialization and portal login, coroutines send JSON POSTs to a platform server
 * for login and friend operations, and OAuth GET calls fetch profiles. Creating the lazy singleton
 * loads the saved user and tokens from PlayerPrefs and initializes the plugin. A successful portal
 * login stores the token pair in the static _loginInfo. LoginMPServer then sends that pair and, on
 * success, replaces and saves mUser, whose CyletixSN the friend requests use. Results come back
 * through callbacks, either as parsed response objects or as raw JSON text, and profile callbacks
 * are held in static fields, so a newer request replaces an older callback.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using NetServ.Net.Json;

namespace MobilePlatform
{
	/// <summary>
	/// Holds all state in static fields, so every instance shares the same user, tokens and
	/// callbacks, and Inst only controls when the constructor first runs.
	/// </summary>
	public class MPNetwork
	{
		/// <summary>
		/// Passed to the native plugin in Init, and the key is also set on each OAuth profile call.
		/// </summary>
		const string CONSUMER_KEY = "YOUR_CONSUMER_KEY";
		const string CONSUMER_SECRET = "YOUR_CONSUMER_SECRET";
		
		/// <summary>
		/// PlayerPrefs keys: SaveMobilePlatformUserInfo writes them, LoadMobilePlatformInfo reads
		/// them and Logout deletes all four. The nickname goes through PlayerPrefsSerializer rather
		/// than SetString, so it must be read back the same way.
		/// </summary>
		const string PLAYER_PREFS_CYLETIX_USER_SN = "CyletixUserSN";
		const string PLAYER_PREFS_CYLETIX_USER_NICKNAME = "CyletixUserNickName";
		const string PLAYER_PREFS_CYLETIX_USER_TOKEN = "CyletixUserToken";
		const string PLAYER_PREFS_CYLETIX_USER_TOKEN_SECRET = "CyletixUserTokenSecret";
		
		/// <summary>
		/// Current user: filled from PlayerPrefs at construction and replaced as a whole on a
		/// successful LoginMPServer. The friend requests read its CyletixSN, and isLogin tests it.
		/// </summary>
		public static UserInfo mUser { get; private set; }

		/// <summary>
		/// Root for the POST endpoints; each request appends "/" and a path such as
		/// "friend/FriendList".
		/// </summary>
		private static string MP_BASE_URL = "https://platform-api.example:20002";
		private static string PORTAL_BASE_URL = "https://openapi.example";
		/// <summary>
		/// Profile image URLs are built as PHOTO_BASE_URL + integer key + PHOTO_END_URL, so a
		/// ProfileImageKey of 42 yields the base followed by "42&amp;Size=130".
		/// </summary>
		public static string PHOTO_BASE_URL = "http://photo.example/ShowUserThumbnail.nhs?Key=";
		public static string PHOTO_END_URL = "&Size=130";
		
		/// <summary>
		/// Portal token and secret, created in LoadMobilePlatformInfo during construction. The
		/// static OnLoginPortalCallback writes into it, so Inst must have been created before that
		/// callback runs.
		/// </summary>
		private static LoginPortalResponse _loginInfo;
		
		/// <summary>
		/// Kept in a field because profile results arrive later through the static
		/// CallbackJsonFormat; each RequestProfileJson call overwrites it.
		/// </summary>
		private static JsonCallback _jsonCallback = null;
		public delegate void JsonCallback (MPDATA_TYPE type, string json);
		/// <summary>
		/// Profile callback used by CallbackMPDataFormat; the last RequestProfile or
		/// RequestProfileMe call decides who receives the result.
		/// </summary>
		private static MPDataCallback _mpdataCallback = null;
		/// <summary>
		/// Set by LoginPortal and invoked by OnLoginPortalCallback, which has no other way to reach
		/// the caller.
		/// </summary>
		private static MPDataCallback _loginPortalCallback = null;
		public delegate void MPDataCallback (MPDATA_TYPE type, MPResponse response);
		
		/// <summary>
		/// Holds the GameObject created by EnrollMPCallback.
		/// </summary>
		private static GameObject objCallback;

		private static MPNetwork mp_;
		/// <summary>
		/// The first access runs the constructor, which reads PlayerPrefs and calls the native
		/// init.
		/// </summary>
		public static MPNetwork Inst {
			get {
				if(mp_ == null)
				{	
					mp_ = new MPNetwork();
				}
				return mp_;
			}
		}
		
		/// <summary>
		/// mUser must exist before LoadMobilePlatformInfo writes its fields, so this order matters.
		/// </summary>
		public MPNetwork()
		{
			mUser = new UserInfo();
			LoadMobilePlatformInfo();
			Init (CONSUMER_KEY, CONSUMER_SECRET);
		}
		
		/// <summary>
		/// On Android it gets the current activity from UnityPlayer and passes it, with the key and
		/// secret, to the plugin's static _MPInit. The using blocks release each JNI reference.
		/// Other platforms only log.
		/// </summary>
		private void Init (string consumerKey, string consumerSecret)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						using (AndroidJavaClass mpunity = new AndroidJavaClass("com.unity3d.Plugins.MPUnity")) {
							Debug.Log("call _MPInit");
							mpunity.CallStatic("_MPInit", jo, consumerKey, consumerSecret);
						}
					}
				}
			}
			else 
			{
				Debug.Log("MPNetwork _MPInit native code is not implements");
			}
		}

		/// <summary>
		/// Makes sure the callback GameObject exists, then starts the native login and keeps the
		/// callback for OnLoginPortalCallback. On other platforms only the callback is stored, so
		/// nothing here ever invokes it.
		/// </summary>
		public void LoginPortal(MPDataCallback callback)
		{
			EnrollMPCallback();
			
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass mpunity = new AndroidJavaClass("com.unity3d.Plugins.MPUnity")) {
					mpunity.CallStatic("_MPLogin");
				}			
				_loginPortalCallback = callback;
			}
			else 
			{
				Debug.Log("MPNetwork _MPLogin native code is not implements");
				_loginPortalCallback = callback;
			}
		}

		/// <summary>
		/// Clears the in-memory user and tokens and removes all four saved keys. A later
		/// construction therefore loads a CyletixSN of 0, and isLogin reports false.
		/// </summary>
		public void Logout()
		{
			mUser.clean ();
			_loginInfo.clean ();
			
			PlayerPrefs.DeleteKey(PLAYER_PREFS_CYLETIX_USER_SN);
			PlayerPrefs.DeleteKey(PLAYER_PREFS_CYLETIX_USER_NICKNAME);
			PlayerPrefs.DeleteKey(PLAYER_PREFS_CYLETIX_USER_TOKEN);
			PlayerPrefs.DeleteKey(PLAYER_PREFS_CYLETIX_USER_TOKEN_SECRET);
		}
		
		public bool isLogin()
		{
			// Both conditions are needed: a nonzero serial number and a nickname that is not the
			// empty string.
			if(mUser.CyletixSN != 0 &&
			   mUser.NickName != string.Empty)
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Forwards the size to the plugin on Android; elsewhere it only logs.
		/// </summary>
		public void SetLoginDialogSize(int width, int height)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass mpunity = new AndroidJavaClass("com.unity3d.Plugins.MPUnity")) {
					mpunity.CallStatic("_MPSetLoginDialogSize", width, height);
				}
			}
			else 
			{
				Debug.Log("MPNetwork _MPSetLoginDialogSize native code is not implements");
			}
		}
		
		/// <summary>
		/// Coroutine that the caller must drive, for example with StartCoroutine. It posts the
		/// portal token pair and reports a LoginResponse. A transport error gives FAIL with the WWW
		/// error text. ResultCode 0 fills the user, sets mUser and persists it. Any other code
		/// gives FAIL with the server's Message.
		/// </summary>
		public IEnumerator LoginMPServer(MPDataCallback callback)
		{
			string funcName = "account/Login";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("AccessToken", _loginInfo.Token);
			parameters.Add ("AccessTokenSecret", _loginInfo.TokenSecret);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			// Suspends until the WWW download finishes; request.error and request.text are read
			// only after this point.
			yield return request;
			
			if (request.error != null) {
				LoginResponse _res = new LoginResponse ();			
				_res.Error.Code = ERRORCODE.FAIL;
				_res.Error.Message = request.error;				
				callback (MPDATA_TYPE.LoginMPServer, _res);
			} else {		
				string json = request.text;
				Debug.Log (json);
				JsonObject login;
				using (JsonParser parser = new JsonParser (new StringReader (json), true)) {
					login = parser.ParseObject ();
				}
				
				// The friend endpoints also use ResultCode; the profile path in
				// CallbackMPDataFormat reads ErrorCode instead.
				JsonNumber resultCode = (JsonNumber)login ["ResultCode"];
				
				LoginResponse _res = new LoginResponse ();
				if (resultCode == (JsonNumber)0) {
					// The numeric JSON value is cast to int before it is stored as the serial
					// number.
					_res.User.CyletixSN = (int)((JsonNumber)login ["CyletixSN"]).Value;
					_res.User.NickName = ((JsonString)login ["NickName"]).Value;
					_res.User.ProfileImageUrl = PHOTO_BASE_URL + (int)((JsonNumber)login ["ProfileImageKey"]).Value + PHOTO_END_URL;
					_res.Error.Code = ERRORCODE.SUCCESS;
					// mUser is replaced before saving. SaveMobilePlatformUserInfo also stores the
					// tokens currently in _loginInfo, so the saved tokens are the ones this login
					// used.
					mUser = _res.User;
					SaveMobilePlatformUserInfo(_res.User);
				}
				else {
					_res.Error.Code = ERRORCODE.FAIL;
					_res.Error.Message = ((JsonString)login ["Message"]).Value;
				}
				callback (MPDATA_TYPE.LoginMPServer, _res);
			}
			// Runs after both branches, so the request is released once the callback returns.
			request.Dispose ();
		}
		
		/// <summary>
		/// Same request and parse pattern as LoginMPServer. It sends the current user's CyletixSN
		/// and turns each FindFriendInfoList entry, keyed CyletixSN, NickName and ProfileImageKey,
		/// into a UserInfo.
		/// </summary>
		public IEnumerator RequestFindFriendList(MPDataCallback callback)
		{
			string funcName = "friend/FindFriendList";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("CyletixSN", mUser.CyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				FindFriendListResponse _res = new FindFriendListResponse ();			
				_res.Error.Code = ERRORCODE.FAIL;
				_res.Error.Message = request.error;				
				callback (MPDATA_TYPE.FindFriendList, _res);
			} else {		
				string json = request.text;
				JsonObject findFriendList;
				using (JsonParser parser = new JsonParser (new StringReader (json), true)) {
					findFriendList = parser.ParseObject ();
				}
				
				JsonNumber resultCode = (JsonNumber)findFriendList ["ResultCode"];
				
				FindFriendListResponse _res = new FindFriendListResponse ();
				// Starts the list empty, so a FAIL result reaches the callback with no entries.
				_res.FindFriendList.Clear ();
				if (resultCode == (JsonNumber)0) {
					foreach (JsonObject lists in (JsonArray)findFriendList ["FindFriendInfoList"]) {
						UserInfo findFriend = new UserInfo ();
						findFriend.CyletixSN = (int)((JsonNumber)lists ["CyletixSN"]).Value;
						findFriend.NickName = ((JsonString)lists ["NickName"]).Value;
						findFriend.ProfileImageUrl = PHOTO_BASE_URL + (int)((JsonNumber)lists ["ProfileImageKey"]).Value + PHOTO_END_URL;					
						_res.FindFriendList.Add (findFriend);
					}
					
					_res.Error.Code = ERRORCODE.SUCCESS;
				} else {
					_res.Error.Code = ERRORCODE.FAIL;
					_res.Error.Message = ((JsonString)findFriendList ["Message"]).Value;
				}
				callback (MPDATA_TYPE.FindFriendList, _res);
			}
			request.Dispose ();
		}		
		
		/// <summary>
		/// Raw variant: the callback gets either the error text or the response body under the same
		/// MPDATA_TYPE, so the caller has to tell them apart from the string itself.
		/// </summary>
		public IEnumerator RequestFindFriendListJson(JsonCallback callback)
		{
			string funcName = "friend/FindFriendList";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("CyletixSN", mUser.CyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				callback (MPDATA_TYPE.FindFriendList, request.error);
			} else {
				callback (MPDATA_TYPE.FindFriendList, request.text);
			}
			request.Dispose ();
		}

		/// <summary>
		/// The current CyletixSN is read when this method is called, not when the returned iterator
		/// first runs, because it is passed as an argument.
		/// </summary>
		public IEnumerator RequestFriendList(MPDataCallback callback)
		{
			return RequestFriendList(mUser.CyletixSN, callback);
		}
		
		public IEnumerator RequestFriendListJson(JsonCallback callback)
		{
			return RequestFriendListJson(mUser.CyletixSN, callback);
		}
		
		/// <summary>
		/// Entries come from FriendInfoList and use the keys FriendCyletixSN and FriendNickName,
		/// unlike FindFriendList's CyletixSN and NickName; ProfileImageKey is shared.
		/// </summary>
		public IEnumerator RequestFriendList(int cyletixSN, MPDataCallback callback)
		{
			string funcName = "friend/FriendList";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("CyletixSN", cyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				FriendListResponse _res = new FriendListResponse ();			
				_res.Error.Code = ERRORCODE.FAIL;
				_res.Error.Message = request.error;				
				callback (MPDATA_TYPE.FriendList, _res);
			} else {		
				string json = request.text;
				JsonObject friendList;
				using (JsonParser parser = new JsonParser (new StringReader (json), true)) {
					friendList = parser.ParseObject ();
				}
				
				JsonNumber resultCode = (JsonNumber)friendList ["ResultCode"];
				
				FriendListResponse _res = new FriendListResponse ();
				_res.FriendList.Clear ();
				if (resultCode == (JsonNumber)0) {
					foreach (JsonObject lists in (JsonArray)friendList ["FriendInfoList"]) {
						UserInfo friend = new UserInfo ();
						friend.CyletixSN = (int)((JsonNumber)lists ["FriendCyletixSN"]).Value;
						friend.NickName = ((JsonString)lists ["FriendNickName"]).Value;
						friend.ProfileImageUrl = PHOTO_BASE_URL + (int)((JsonNumber)lists ["ProfileImageKey"]).Value + PHOTO_END_URL;					
						_res.FriendList.Add (friend);
					}
					
					_res.Error.Code = ERRORCODE.SUCCESS;
				} else {
					_res.Error.Code = ERRORCODE.FAIL;
					_res.Error.Message = ((JsonString)friendList ["Message"]).Value;
				}
				callback (MPDATA_TYPE.FriendList, _res);
			}
			request.Dispose ();
		}		
		
		/// <summary>
		/// Raw variant of RequestFriendList for any serial number; see RequestFindFriendListJson
		/// for how errors and bodies arrive.
		/// </summary>
		public IEnumerator RequestFriendListJson(int cyletixSN, JsonCallback callback)
		{
			string funcName = "friend/FriendList";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("CyletixSN", cyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				callback (MPDATA_TYPE.FriendList, request.error);
			} else {
				callback (MPDATA_TYPE.FriendList, request.text);
			}
			request.Dispose ();
		}

		/// <summary>
		/// Sends both the current user's and the friend's serial numbers; the response carries only
		/// a status, so success leaves Message unset.
		/// </summary>
		public IEnumerator RequestFriendInvite(int friendCyletixSN, MPDataCallback callback)
		{
			string funcName = "friend/FriendInvite";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("MyCyletixSN", mUser.CyletixSN);
			parameters.Add ("FriendCyletixSN", friendCyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				FriendInviteResponse _res = new FriendInviteResponse ();			
				_res.Error.Code = ERRORCODE.FAIL;
				_res.Error.Message = request.error;				
				callback (MPDATA_TYPE.FriendInvite, _res);
			} else {		
				string json = request.text;
				JsonObject friendInvite;
				using (JsonParser parser = new JsonParser (new StringReader (json), true)) {
					friendInvite = parser.ParseObject ();
				}
				
				JsonNumber resultCode = (JsonNumber)friendInvite ["ResultCode"];
				
				FriendInviteResponse _res = new FriendInviteResponse ();
				if (resultCode == (JsonNumber)0) {								
					_res.Error.Code = ERRORCODE.SUCCESS;
				} else {
					_res.Error.Code = ERRORCODE.FAIL;
					_res.Error.Message = ((JsonString)friendInvite ["Message"]).Value;
				}
				callback (MPDATA_TYPE.FriendInvite, _res);
			}
			request.Dispose ();
		}

		/// <summary>
		/// Raw variant of RequestFriendInvite with the same two parameters.
		/// </summary>
		public IEnumerator RequestFriendInviteJson(int friendCyletixSN, JsonCallback callback)
		{
			string funcName = "friend/FriendInvite";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("MyCyletixSN", mUser.CyletixSN);
			parameters.Add ("FriendCyletixSN", friendCyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				callback (MPDATA_TYPE.FriendInvite, request.error);
			} else {
				callback (MPDATA_TYPE.FriendInvite, request.text);
			}
			request.Dispose ();
		}
		
		/// <summary>
		/// Same body and status-only parsing as RequestFriendInvite, sent to the confirm endpoint.
		/// </summary>
		public IEnumerator RequestFriendInviteConfirm(int friendCyletixSN, MPDataCallback callback)
		{
			string funcName = "friend/FriendInviteConfirm";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("MyCyletixSN", mUser.CyletixSN);
			parameters.Add ("FriendCyletixSN", friendCyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				FriendInviteConfirmResponse _res = new FriendInviteConfirmResponse ();			
				_res.Error.Code = ERRORCODE.FAIL;
				_res.Error.Message = request.error;				
				callback (MPDATA_TYPE.FriendInviteConfirm, _res);
			} else {		
				string json = request.text;
				JsonObject friendInvite;
				using (JsonParser parser = new JsonParser (new StringReader (json), true)) {
					friendInvite = parser.ParseObject ();
				}
				
				JsonNumber resultCode = (JsonNumber)friendInvite ["ResultCode"];
				
				FriendInviteConfirmResponse _res = new FriendInviteConfirmResponse ();
				if (resultCode == (JsonNumber)0) {								
					_res.Error.Code = ERRORCODE.SUCCESS;
				} else {
					_res.Error.Code = ERRORCODE.FAIL;
					_res.Error.Message = ((JsonString)friendInvite ["Message"]).Value;
				}
				callback (MPDATA_TYPE.FriendInviteConfirm, _res);
			}
			request.Dispose ();
		}
		
		/// <summary>
		/// Raw variant of RequestFriendInviteConfirm.
		/// </summary>
		public IEnumerator RequestFriendInviteConfirmJson(int friendCyletixSN, JsonCallback callback)
		{
			string funcName = "friend/FriendInviteConfirm";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("MyCyletixSN", mUser.CyletixSN);
			parameters.Add ("FriendCyletixSN", friendCyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				callback (MPDATA_TYPE.FriendInviteConfirm, request.error);
			} else {
				callback (MPDATA_TYPE.FriendInviteConfirm, request.text);
			}
			request.Dispose ();
		}

		/// <summary>
		/// Reads the InviteInfoList array and maps FriendCyletixSN, FriendNickName and
		/// ProfileImageKey into each UserInfo.
		/// </summary>
		public IEnumerator RequestFriendInviteList(MPDataCallback callback)
		{
			string funcName = "friend/FriendInviteList";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("CyletixSN", mUser.CyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				FriendInviteListResponse _res = new FriendInviteListResponse ();			
				_res.Error.Code = ERRORCODE.FAIL;
				_res.Error.Message = request.error;				
				callback (MPDATA_TYPE.FriendInviteList, _res);
			} else {		
				string json = request.text;
				JsonObject friendInviteList;
				using (JsonParser parser = new JsonParser (new StringReader (json), true)) {
					friendInviteList = parser.ParseObject ();
				}
				
				JsonNumber resultCode = (JsonNumber)friendInviteList ["ResultCode"];
				
				FriendInviteListResponse _res = new FriendInviteListResponse ();
				_res.FriendInviteList.Clear ();
				if (resultCode == (JsonNumber)0) {
					foreach (JsonObject lists in (JsonArray)friendInviteList ["InviteInfoList"]) {
						UserInfo invite = new UserInfo ();
						invite.CyletixSN = (int)((JsonNumber)lists ["FriendCyletixSN"]).Value;
						invite.NickName = ((JsonString)lists ["FriendNickName"]).Value;
						invite.ProfileImageUrl = PHOTO_BASE_URL + (int)((JsonNumber)lists ["ProfileImageKey"]).Value + PHOTO_END_URL;					
						_res.FriendInviteList.Add (invite);
					}					
					_res.Error.Code = ERRORCODE.SUCCESS;
				} else {
					_res.Error.Code = ERRORCODE.FAIL;
					_res.Error.Message = ((JsonString)friendInviteList ["Message"]).Value;
				}
				callback (MPDATA_TYPE.FriendInviteList, _res);
			}
			request.Dispose ();
		}
		
		/// <summary>
		/// Raw variant of RequestFriendInviteList.
		/// </summary>
		public IEnumerator RequestFriendInviteListJson(JsonCallback callback)
		{
			string funcName = "friend/FriendInviteList";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("CyletixSN", mUser.CyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				callback (MPDATA_TYPE.FriendInviteList, request.error);
			} else {
				callback (MPDATA_TYPE.FriendInviteList, request.text);
			}
			request.Dispose ();
		}		

		/// <summary>
		/// Uses the same InviteInfoList key and entry layout as RequestFriendInviteList, but a
		/// different endpoint.
		/// </summary>
		public IEnumerator RequestFriendInviteToMeList(MPDataCallback callback)
		{
			string funcName = "friend/FriendInviteToMeList";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("CyletixSN", mUser.CyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				FriendInviteToMeListResponse _res = new FriendInviteToMeListResponse ();			
				_res.Error.Code = ERRORCODE.FAIL;
				_res.Error.Message = request.error;				
				callback (MPDATA_TYPE.FriendInviteToMeList, _res);
			} else {		
				string json = request.text;
				JsonObject friendInviteToMeList;
				using (JsonParser parser = new JsonParser (new StringReader (json), true)) {
					friendInviteToMeList = parser.ParseObject ();
				}
				
				JsonNumber resultCode = (JsonNumber)friendInviteToMeList ["ResultCode"];
				
				FriendInviteToMeListResponse _res = new FriendInviteToMeListResponse ();
				_res.FriendInviteToMeList.Clear ();
				if (resultCode == (JsonNumber)0) {
					foreach (JsonObject lists in (JsonArray)friendInviteToMeList ["InviteInfoList"]) {
						UserInfo friend = new UserInfo ();
						friend.CyletixSN = (int)((JsonNumber)lists ["FriendCyletixSN"]).Value;
						friend.NickName = ((JsonString)lists ["FriendNickName"]).Value;
						friend.ProfileImageUrl = PHOTO_BASE_URL + (int)((JsonNumber)lists ["ProfileImageKey"]).Value + PHOTO_END_URL;					
						_res.FriendInviteToMeList.Add (friend);
					}					
					_res.Error.Code = ERRORCODE.SUCCESS;
				} else {
					_res.Error.Code = ERRORCODE.FAIL;
					_res.Error.Message = ((JsonString)friendInviteToMeList ["Message"]).Value;
				}
				callback (MPDATA_TYPE.FriendInviteToMeList, _res);
			}
			request.Dispose ();
		}
		
		/// <summary>
		/// Raw variant of RequestFriendInviteToMeList.
		/// </summary>
		public IEnumerator RequestFriendInviteToMeListJson(JsonCallback callback)
		{
			string funcName = "friend/FriendInviteToMeList";
			string uri = MP_BASE_URL + "/" + funcName;
			
			JsonObject parameters = new JsonObject ();
			parameters.Add ("CyletixSN", mUser.CyletixSN);
			
			WWW request = MPNetwork.PostSubmit (uri, parameters);
			
			yield return request;
			
			if (request.error != null) {
				callback (MPDATA_TYPE.FriendInviteToMeList, request.error);
			} else {
				callback (MPDATA_TYPE.FriendInviteToMeList, request.text);
			}
			request.Dispose ();
		}
		
		/// <summary>
		/// Stores the callback and issues the OAuth call, but does not use the string
		/// RequestProfileFunc returns. The callback fires only when CallbackMPDataFormat is later
		/// invoked with type Profile.
		/// </summary>
		public void RequestProfile (int cyletixSN, MPDataCallback callback)
		{
			_mpdataCallback = callback;
			
			RequestProfileFunc (MPDATA_TYPE.Profile, cyletixSN);		
		}
		
		/// <summary>
		/// Runs synchronously, because GetResult returns the JSON and it goes straight to
		/// CallbackMPDataFormat marked as success. An empty result makes that method return early,
		/// so the callback is not called.
		/// </summary>
		public void RequestProfileMe (MPDataCallback callback)
		{
			_mpdataCallback = callback;			
			string json = RequestProfileMeFunc (MPDATA_TYPE.Profile);			
			CallbackMPDataFormat (MPDATA_TYPE.Profile, json, true);
		}

		/// <summary>
		/// Builds a signed GET for the caller's own profile and also puts the access token in the
		/// query string.
		/// </summary>
		private string RequestProfileMeFunc (MPDATA_TYPE type)
		{	
			EnrollMPCallback ();
			
			MPOAuthUrlCall call = new MPOAuthUrlCall (PORTAL_BASE_URL);
			call.ConsumerKey = CONSUMER_KEY;
			call.AccessToken = _loginInfo.Token;
			call.AccessTokenSecret = _loginInfo.TokenSecret;		
			call.BaseUrl = "/home2/me/profile.json?access_token=" + _loginInfo.Token;
			call.HttpMethod = "GET";			
				
			return call.GetResult (type);
		}
		
		/// <summary>
		/// Stores the callback for CallbackJsonFormat; like RequestProfile, it ignores the string
		/// RequestProfileFunc returns.
		/// </summary>
		public void RequestProfileJson (int cyletixSN, JsonCallback callback)
		{
			_jsonCallback = callback;
			
			RequestProfileFunc (MPDATA_TYPE.ProfileJson, cyletixSN);			
		}		
		
		/// <summary>
		/// The path embeds the serial number after "_": a CyletixSN of 1234 gives
		/// "/home2/_1234/profile.json". The token pair must already be in _loginInfo.
		/// </summary>
		private string RequestProfileFunc (MPDATA_TYPE type, int cyletixSN)
		{	
			EnrollMPCallback ();
			
			MPOAuthUrlCall call = new MPOAuthUrlCall (PORTAL_BASE_URL);
			call.ConsumerKey = CONSUMER_KEY;
			call.AccessToken = _loginInfo.Token;
			call.AccessTokenSecret = _loginInfo.TokenSecret;		
			call.BaseUrl = "/home2/_" + cyletixSN + "/profile.json";
			call.HttpMethod = "GET";			
				
			return call.GetResult (type);
		}
		
		/// <summary>
		/// On success it copies the new token pair into _loginInfo and reports a LoginResponse with
		/// only the status set. Otherwise it forwards the error message. LoginPortal must run
		/// first, because invoking a null _loginPortalCallback throws NullReferenceException.
		/// </summary>
		public static void OnLoginPortalCallback (LoginPortalResponse response)
		{
			if (response.Error.Code == ERRORCODE.SUCCESS) {
				Debug.Log ("OnLoginPortalCallback - succeeded");
				
				_loginInfo.Token = response.Token;
				_loginInfo.TokenSecret = response.TokenSecret;
				
				LoginResponse _res = new LoginResponse ();
				_res.Error.Code = ERRORCODE.SUCCESS;
				_loginPortalCallback (MPDATA_TYPE.LoginPortal, _res);
			} else {
				LoginResponse _res = new LoginResponse ();
				_res.Error.Code = ERRORCODE.FAIL;
				_res.Error.Message = response.Error.Message;
				_loginPortalCallback (MPDATA_TYPE.LoginPortal, _res);
			}
		}
		
		/// <summary>
		/// Only the Profile type is handled; any other type returns without invoking a callback. On
		/// success it parses ErrorCode and the nested "result" object. On failure the json text
		/// itself becomes the error message.
		/// </summary>
		public static void CallbackMPDataFormat (MPDATA_TYPE type, string json, bool isSuccess)
		{			
			// An empty string stops here, so no callback fires for it.
			if(json.Length < 1)
				return;
			
			if(isSuccess) {				
				if (type == MPDATA_TYPE.Profile) {					
					JsonObject profile;
					
					using (JsonParser parser = new JsonParser (new StringReader (json), true)) {
						profile = parser.ParseObject ();
					}				
					
					JsonNumber errorCode = (JsonNumber)profile ["ErrorCode"];
					
					ProfileResponse _res = new ProfileResponse ();
					
					if (errorCode == (JsonNumber)0) {
						JsonObject result = (JsonObject)profile ["result"];
						
						_res.User.CyletixSN = (int)((JsonNumber)result ["CyletixSN"]).Value;
						_res.User.NickName = ((JsonString)result ["NickName"]).Value;
						// Unlike the server endpoints, this response carries a full image URL, so
						// it is stored as is rather than built from a key.
						_res.User.ProfileImageUrl = ((JsonString)result ["ProfileImageUrl"]).Value;
						_res.Age = ((JsonString)result ["Age"]).Value;
						_res.Birthday = ((JsonString)result ["Birthday"]).Value;
						_res.BloodType = ((JsonString)result ["BloodType"]).Value;
						_res.Name = ((JsonString)result ["Name"]).Value;
						_res.Sex = ((JsonString)result ["Sex"]).Value;
						_res.Error.Code = ERRORCODE.SUCCESS;
					}
					else {
						_res.Error.Code = ERRORCODE.FAIL;
						_res.Error.Message = ((JsonString)profile ["ErrorMessage"]).Value;
					}					
					_mpdataCallback (MPDATA_TYPE.Profile, _res);
				}
			}
			else {
				if (type == MPDATA_TYPE.Profile) {
					ProfileResponse _res = new ProfileResponse ();			
					_res.Error.Code = ERRORCODE.FAIL;
					_res.Error.Message = json;				
					_mpdataCallback (MPDATA_TYPE.Profile, _res);
				}
			}
		}
		
		/// <summary>
		/// Ignores type and isSuccess and always reports ProfileJson, so the callback receives
		/// error text and response bodies the same way.
		/// </summary>
		public static void CallbackJsonFormat (MPDATA_TYPE type, string json, bool isSuccess)
		{
			_jsonCallback (MPDATA_TYPE.ProfileJson, json);
		}

		/// <summary>
		/// Serializes the parameters to JSON and sends the UTF-8 bytes as the body. Passing a body
		/// makes WWW issue a POST with the given headers.
		/// </summary>
		private static WWW PostSubmit (string uri, JsonObject parameters)
		{
			IJsonWriter writer = new JsonWriter ();
			parameters.Write (writer);
			byte[] stream = new System.Text.UTF8Encoding ().GetBytes (writer.ToString ());	
			
			Hashtable headers = new Hashtable ();
			headers.Add ("Content-Type", "text/json");
			headers.Add ("Content-Length", writer.ToString ().Length);
			return new WWW (uri, stream, headers);
		}
		
		/// <summary>
		/// Looks the object up by name before creating it, so repeated calls do not add duplicates.
		/// GameObject.Find only sees active objects, so an inactive one with this name would lead
		/// to a second one. DontDestroyOnLoad keeps the MPCallback component alive across scene
		/// loads.
		/// </summary>
		private void EnrollMPCallback()
		{
			if(GameObject.Find("mp_callback") == null)
			{
				objCallback = new GameObject("mp_callback",typeof(MPCallback));
				GameObject.DontDestroyOnLoad(objCallback);
			}
		}
		
		/// <summary>
		/// The tokens come from _loginInfo rather than from the user argument, so they must already
		/// hold the values from the portal login.
		/// </summary>
		private static void SaveMobilePlatformUserInfo(UserInfo user)
		{
			PlayerPrefs.SetInt (PLAYER_PREFS_CYLETIX_USER_SN, user.CyletixSN);
			PlayerPrefsSerializer.Save (PLAYER_PREFS_CYLETIX_USER_NICKNAME, user.NickName);

			PlayerPrefs.SetString (PLAYER_PREFS_CYLETIX_USER_TOKEN, _loginInfo.Token);
			PlayerPrefs.SetString (PLAYER_PREFS_CYLETIX_USER_TOKEN_SECRET, _loginInfo.TokenSecret);
		}
		
		/// <summary>
		/// On first run the missing keys return 0 from GetInt and an empty string from GetString,
		/// so isLogin reports false until a login succeeds.
		/// </summary>
		void LoadMobilePlatformInfo()
		{
			_loginInfo = new LoginPortalResponse ();

			mUser.CyletixSN = PlayerPrefs.GetInt (PLAYER_PREFS_CYLETIX_USER_SN);
			mUser.NickName = (string)PlayerPrefsSerializer.Load (PLAYER_PREFS_CYLETIX_USER_NICKNAME);
			
			_loginInfo.Token = PlayerPrefs.GetString (PLAYER_PREFS_CYLETIX_USER_TOKEN);
			_loginInfo.TokenSecret = PlayerPrefs.GetString (PLAYER_PREFS_CYLETIX_USER_TOKEN_SECRET);
		}
	}
}
