/*
 * Wires a login panel's child buttons and text fields to this script and reports presses through
 * one callback as a string array whose first element names the action. Start finds the widgets
 * under the parent object by name, sets this script as each one's scriptWithMethodToInvoke, then
 * scales the parent horizontally to the screen aspect. Each button handler does nothing when no
 * callback has been supplied through Init or DelegateButtonPress.
 */
using UnityEngine;

public class LoginDelegate : MonoBehaviour
{
	// delegate
	private BtnPressDelegate delegBtnPress = null;
	public BtnPressDelegate DelegateButtonPress{ set{ delegBtnPress = value; } }
	
	private string strUserID = string.Empty;
	private string strPassword = string.Empty;
	
	/// <summary>
	/// Slot order is fixed: 0 close, 1 login, 2 join, 3 find; a slot stays null if no child has
	/// that name.
	/// </summary>
	UIButton[] buttons = new UIButton[4];				// close login join find
	UITextField[] textFields = new UITextField[2];		// id pass
	void Start () 
	{
		strUserID = string.Empty;
		strPassword = string.Empty;
		
		int index = 0;
		
		GameObject parentObj = transform.parent.gameObject;
		
		// Passing true also collects inactive children, so hidden widgets are wired too.
		Component[] objComponents = parentObj.GetComponentsInChildren(typeof(UIButton), true);
		
		// button
		for(index = 0; index < objComponents.Length; index++)
		{
			// Names must match exactly; if two children share a name, the later one found
			// overwrites the slot.
			if(objComponents[index].name == "btn_close")
			{
				buttons[0] = (UIButton)objComponents[index];
				buttons[0].scriptWithMethodToInvoke = this;
			}
			if(objComponents[index].name == "btn_login")
			{
				buttons[1] = (UIButton)objComponents[index];
				buttons[1].scriptWithMethodToInvoke = this;
			}
			if(objComponents[index].name == "btn_join")
			{
				buttons[2] = (UIButton)objComponents[index];
				buttons[2].scriptWithMethodToInvoke = this;
			}
			if(objComponents[index].name == "btn_find")
			{
				buttons[3] = (UIButton)objComponents[index];
				buttons[3].scriptWithMethodToInvoke = this;
			}
		}
		
		objComponents = parentObj.GetComponentsInChildren(typeof(UITextField), true);
		
		// textfield
		for(index = 0; index < objComponents.Length; index++)
		{
			if(objComponents[index].name == "textfield_id")
			{
				textFields[0] = (UITextField)objComponents[index];
				textFields[0].scriptWithMethodToInvoke = this;
			}
			else if(objComponents[index].name == "textfield_password")
			{
				textFields[1] = (UITextField)objComponents[index];
				textFields[1].scriptWithMethodToInvoke = this;
			}
		}
		
		// An aspect of 1.665 gives scale 1; at 1920x1080 the aspect is about 1.778, so x scale is
		// about 1.068.
		float scale = ((float)Screen.width / (float)Screen.height) / 1.665f;
		
		parentObj.transform.localScale = new Vector3(scale, 1, 1);
	}
	
	public void Init(BtnPressDelegate pressMethod)
	{
		delegBtnPress = pressMethod;
	}
	
	void Update() 
	{
	}
	
	// 닫기
	void buttonClose()
	{
		if(delegBtnPress != null)
		{
			string[] strParam = {"Close"};
			delegBtnPress(strParam);
		}
	}
	
	// 로그인
	void buttonLogin()
	{
		strUserID = textFields[0].text;
		strPassword = textFields[1].text;
		// Login is sent only when both fields are non-empty; reading them needs both text fields
		// found in Start.
		if(strUserID == string.Empty || strPassword == string.Empty)
			return;
		
		if(delegBtnPress != null)
		{
			string[] strParam = {"Login", strUserID, strPassword};
			delegBtnPress(strParam);
		}
	}
	
	// 회원가입
	void buttonJoin()
	{
		if(delegBtnPress != null)
		{
			// The second element is an address for the receiver to use.
			string[] strParam = {"Join", "https://member.portal.example/mobile/join/join.aspx"};
			delegBtnPress(strParam);
		}
	}
	
	// 찾기
	void buttonFind()
	{
		if(delegBtnPress != null)
		{
			string[] strParam = {"Find", "https://member.portal.example/find/findid.aspx?codeRegSite=1&ST=portal&PS=main_login&BN=id"};
			delegBtnPress(strParam);
		}
	}
	
	// TF ID
	void textfieldID()
	{
		strUserID = textFields[0].text;
	}
	
	// TF Pass
	void textfieldPassword()
	{
		strPassword = textFields[1].text;
	}
	
	public delegate void BtnPressDelegate(string[] strParam);
}
