/*
 * Runs an HTTP POST as a coroutine that sends text fields and binary parts as one WWWForm, polls
 * every 0.1 seconds for up to ten seconds, then passes the WWW to SetState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PostRequest : Request {
	public PostRequest(string url) : base(url) {}

	public override IEnumerator Run() {
		WWWForm form = new WWWForm();
		if (fields_ != null) {
			foreach (var kvp in fields_) {
				form.AddField(kvp.Key, kvp.Value);
			}
		}
		if (data_ != null) {
			foreach (var kvp in data_) {
				form.AddBinaryData(kvp.Key, kvp.Value);
			}
		}
		www_ = new WWW(url_, form);
		
		float timeout = Time.time + 10.0f;
		while (timeout > Time.time) {
			if (www_.isDone) {
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}

		SetState(www_);
	}

	/// **********************************************
	/// XMLから生成
	/// **********************************************
	/// <summary>
	/// XMLから生成
	/// </summary>
	public static PostRequest FromXML(XMLElement xml) {
		// リクエストURL
		PostRequest ret = new PostRequest((string)xml.getAttribute("action"));
		// フィールド値
		foreach (XMLElement e in xml.getChildren())
		{
			// The request URL comes from the element's action attribute, and each child element
			// becomes a field named by its tag with its text as value.
			ret.AddField(e.getName(), e.getContent());
		}
		return ret;
	}
}
