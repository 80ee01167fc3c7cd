/*
 * Turns string messages from the native login and request layers into typed results: login tokens
 * are pulled out with regexes into a LoginPortalResponse, and request replies are sorted by their
 * request_type and passed to MPNetwork with a success flag.
 */
using UnityEngine;
using System.Text.RegularExpressions;

namespace MobilePlatform
{
	public class MPCallback : MonoBehaviour {
		private void LoginSuccess (string accessToken) {
			Debug.Log("callback: LoginSuccess");
			LoginPortalResponse response = new LoginPortalResponse ();
			// For "oauth_token=ab&oauth_token_secret=cd" this yields "ab"; a missing key gives an
			// empty string rather than an exception.
			response.Token = Regex.Match (accessToken, @"oauth_token=([^&]+)").Groups [1].Value;
			response.TokenSecret = Regex.Match (accessToken, @"oauth_token_secret=([^&]+)").Groups [1].Value;
			response.Error.Code = ERRORCODE.SUCCESS;
			MPNetwork.OnLoginPortalCallback(response);
		}

		private void LoginFailure (string msg) {
			MPNetwork.OnLoginPortalCallback (new LoginPortalResponse() { Error = { Code = ERRORCODE.FAIL, Message = msg } });
		}

		private void LogoutSuccess (string msg) {
		}


		private void RequestSuccess (string msg) {
			string strReqType = Regex.Match (msg, @"request_type=([^&]+)").Groups[1].Value;
			// Captures everything after "&request_data=" up to a newline, so the data may itself
			// contain '&'; request_data must come after another parameter because of the leading
			// '&'.
			string strReqData = Regex.Match (msg, @"&request_data=([^\n]+)").Groups[1].Value;
			// Any request type other than Profile or ProfileJson is ignored without a callback.
			if( MPDATA_TYPE.Profile.ToString() == strReqType )	MPNetwork.CallbackMPDataFormat(MPDATA_TYPE.Profile, strReqData, true );
            else if (MPDATA_TYPE.ProfileJson.ToString() == strReqType) MPNetwork.CallbackJsonFormat(MPDATA_TYPE.ProfileJson, strReqData, true);
		}
		
		private void RequestFailure (string msg) {
            Debug.Log("RequestFailure : " + msg);

			string strReqType = Regex.Match (msg, @"request_type=([^&]+)").Groups[1].Value;
			string strReqData = Regex.Match (msg, @"&request_data=([^\n]+)").Groups[1].Value;
			if( MPDATA_TYPE.Profile.ToString() == strReqType )	MPNetwork.CallbackMPDataFormat(MPDATA_TYPE.Profile, strReqData, false );
            else if (MPDATA_TYPE.ProfileJson.ToString() == strReqType)	MPNetwork.CallbackJsonFormat(MPDATA_TYPE.ProfileJson, strReqData, false );
        }
	}
}
