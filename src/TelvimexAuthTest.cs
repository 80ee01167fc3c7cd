/*
 * On wake-up, starts a coroutine that fetches an auth token with a mock Facebook user's ID and
 * access token, then logs the token or the exception in debug builds.
 */
using UnityEngine;
using System;

public class TelvimexAuthTest : MonoBehaviour {
	public void Awake() {
		Facebook fb = MockFacebook.Inst;
		TelvimexCoroutine coro = new TelvimexCoroutine(TelvimexAuth.FetchAuthToken(fb.FBID, fb.AccessToken),
		                                     new OnSuccess(FetchSuccess), new OnFailure(FetchFailure));
		StartCoroutine(coro);
	}

	public void FetchSuccess() {
		if (Debug.isDebugBuild) {
			Debug.Log("success " + TelvimexAuth.AuthToken);
		}
	}
	
	public void FetchFailure(Exception ex) {
		if (Debug.isDebugBuild) {
			Debug.Log(ex);
		}
	}
}
