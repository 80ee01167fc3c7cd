/*
 * Runs an HTTP GET as a coroutine that appends escaped fields to the URL, waits for the WWW to
 * finish or ten seconds to pass, then passes it to SetState.
 */
using System.Collections;
using UnityEngine;

public class GetRequest : Request {
	public GetRequest(string url) : base(url) {}

	public override IEnumerator Run() {
		State = StartableState.RUNNING;

		string url = url_;
		if (fields_ != null) {
			// Each field is prefixed with '&', so a URL "x" with field a=1 becomes "x?&a=1".
			if (url.IndexOf('?') < 0) {
				url += "?";
			}
			foreach (var kvp in fields_) {
				string escval = WWW.EscapeURL(kvp.Value);
				escval = escval.Replace("|", "%7C"); // workaround for important character in an item code.
				url += string.Format("&{0}={1}", kvp.Key, escval);
			}
		}

		if (Debug.isDebugBuild) {
			Debug.Log(url);
		}
		
		www_ = new WWW(url);
		
		float timeout = Time.time + 10.0f;
		while (timeout > Time.time) {
			if (www_.isDone) {
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
		
		SetState(www_);
	}
}
