using UnityEngine;

/// <summary>
/// The message box script (prefabs msgBox, msgBox2, msgBox_nxmp, popup_vs). setMsg stores what
/// the next box shows; a box takes the stored values when it is made. It shows the title and
/// message in the SpriteTexts "title" and "message" and the buttons of its POPUP_TYPE: "yesBtn"
/// and "noBtn" for YESORNO, none for AUTO with a time, "okBtn" for the others. A box with a time
/// closes by itself after that many seconds, as if OK were pressed. Closing goes through
/// popupManager.close; then OK/YES calls the method named cback1 and NO the one named cback2, by
/// SendMessage on the object that asked or, when none was given, on every object in the scene.
/// </summary>
public class msgBox : MonoBehaviour
{
	static int type_;
	static Object obj_;
	static string title_;
	static string msg_;
	static float time_;
	static string cback1_;
	static string cback2_;

	int type;
	Object obj;
	string title;
	string msg;
	float time;
	string cback1;
	string cback2;
	bool closed;

	public static void setMsg(int type, Object obj, string title, string msg, float time, string cback1, string cback2)
	{
		type_ = type;
		obj_ = obj;
		title_ = title;
		msg_ = msg;
		time_ = time;
		cback1_ = cback1;
		cback2_ = cback2;
	}

	void Awake()
	{
		type = type_;
		obj = obj_;
		title = title_ ?? string.Empty;
		msg = msg_ ?? string.Empty;
		time = time_;
		cback1 = cback1_;
		cback2 = cback2_;
	}

	void Start()
	{
		bool yesNo = type == (int)POPUP_TYPE.YESORNO;
		bool noButton = type == (int)POPUP_TYPE.AUTO && time > 0.0f;

		foreach (SpriteText st in GetComponentsInChildren<SpriteText>(true))
		{
			if (st.name == "title")
				st.Text = title;
			else if (st.name == "message")
				st.Text = msg;
		}
		foreach (UIButton btn in GetComponentsInChildren<UIButton>(true))
		{
			bool shown;
			if (btn.name == "okBtn")
				shown = !yesNo && !noButton;
			else if (btn.name == "yesBtn" || btn.name == "noBtn")
				shown = yesNo;
			else
				continue;
			btn.scriptWithMethodToInvoke = this;
			btn.methodToInvoke = btn.name;
			btn.gameObject.SetActive(shown);
		}

		if (time > 0.0f)
			Invoke("okBtn", time);
	}

	void okBtn()
	{
		Close(cback1);
	}

	void yesBtn()
	{
		Close(cback1);
	}

	void noBtn()
	{
		Close(cback2);
	}

	void Close(string callback)
	{
		if (closed)
			return;
		closed = true;
		CancelInvoke();
		popupManager.Instance.close(type);
		Destroy(gameObject);

		if (string.IsNullOrEmpty(callback))
			return;
		GameObject target = obj as GameObject;
		if (target == null && obj is Component)
			target = ((Component)obj).gameObject;
		if (target != null)
		{
			target.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
			return;
		}
		foreach (GameObject go in FindObjectsOfType<GameObject>())
		{
			if (go.transform.parent == null)
				go.BroadcastMessage(callback, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
