/*
 * Runs the main menu info panel. It keeps the player's name, currency, rush points and multiplayer
 * win/loss text current every frame and shows the rush-point glove. It also rotates a more-games
 * button through a built-in texture plus downloaded ad icons. Start finds the labels, glove sprite
 * and button, then builds textureAd with slot 0 as the built-in texture and starts one GetAds
 * download per bottom ad into slots 1 and up. Update cycles currentAd through those slots, and
 * moregameBtn opens a fixed page for slot 0 or the matching ad's link otherwise.
 */
using UnityEngine;
using System.Collections;

public class comp_mainmenu_myInfo : MonoBehaviour {

	#region MEMBER
	
	SpriteText stUserName;
	SpriteText stLucci;
	SpriteText stRushPoint;
	SpriteText stMultiWin;
	SpriteText stMultiLose;
	AutoSprite glove;	//글로브 이미지
	
	UIButton	Btn;
	
	MeshRenderer 		mr;
	
	/// <summary>
	/// Slot 0 holds the built-in texture, and slot n holds the icon of ad n-1 once its download
	/// ends; until then that slot is null.
	/// </summary>
	Texture2D[] 		textureAd;
	
	int					frameCount;
	
	int					currentAd;
	/// <summary>
	/// Number of slots in use in textureAd, used as the modulus when rotating currentAd.
	/// </summary>
	int					adCount;
	
	#region UNITY_FUNC
	
	/// <summary>
	/// Downloads an ad icon into slot i; if no texture comes back, the built-in texture goes there
	/// instead, so the slot is not left null once the download finishes.
	/// </summary>
	IEnumerator GetAds(int i, string url)
	{
		WWW www = new WWW(url);
		yield return www;
		
		if(www.texture != null)
		{
			textureAd[i] = www.texture;
		}
		else
		{
			textureAd[i] = (Texture2D)Resources.Load("image/controller/cyletix_bt_on", typeof(Texture2D));
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		//moregames효과
		GameObject moregamesFx = GameObject.Find("comp_mainmenu_myInfo(Clone)/_cbPos/comp_copyright");
		// The path fixes the hierarchy: the panel must exist as comp_mainmenu_myInfo(Clone) with a
		// _cbPos/comp_copyright child.
		moregamesFx.animation.Stop();
		
		GameObject go = transform.parent.gameObject;
		Component[] spriteArray = go.GetComponentsInChildren( typeof(AutoSprite), true );
		// Sprite
		for ( int i = 0; i < spriteArray.Length; i++ )
		{
			if ( spriteArray[i].name == "glove_img" )
			{
				glove = (AutoSprite)spriteArray[i];
			}
		}	
		
		Component[] buttonArray;
		buttonArray = go.GetComponentsInChildren( typeof(UIButton), true );
		//Button
		for ( int i = 0; i < buttonArray.Length; i++ )
		{
			if ( buttonArray[i].name == "comp_moregameBtn" )
			{
				Btn = (UIButton)buttonArray[i];
				
				// This component becomes the button's invoke target, so the button's configured
				// method is called here.
				Btn.scriptWithMethodToInvoke = this;
				
				// Update retextures this renderer of the button itself with the rotating ad
				// images.
				mr = (MeshRenderer)Btn.GetComponent(typeof(MeshRenderer));
				
				break;
			}
		}
		
		if(CAdMgr.Inst.isExistAd("Bottom"))
		{
			int nCount = CAdMgr.Inst.CountAd("Bottom");
			
			// With 3 ads, for example, the array has 4 slots; the loop starts downloads for slots
			// 1, 2 and 3 and leaves adCount at 4.
			textureAd = new Texture2D[nCount + 1];
			
			textureAd[0] = (Texture2D)Resources.Load("image/controller/cyletix_bt_on", typeof(Texture2D));
			
			adCount = 1;
			
			foreach(CAdInfo info in CAdMgr.Inst.GetAd("Bottom"))
			{
				// adCount is passed by value, so each coroutine keeps the slot number it had at
				// this call.
				StartCoroutine(GetAds(adCount, info.GetIcon()));
				
				adCount++;
			}
		}
		else
		{
			textureAd = new Texture2D[1];
			
			textureAd[0] = (Texture2D)Resources.Load("image/controller/cyletix_bt_on", typeof(Texture2D));
			
			adCount = 1;
		}
		
		Component[] spriteTextArray;
		spriteTextArray = go.GetComponentsInChildren( typeof(SpriteText), true );
		// Load情報
		for ( int i = 0; i < spriteTextArray.Length; i++ )
		{
			if ( spriteTextArray[i].name == "mainmenu_myInfo_myId_text" )
			{
				stUserName = (SpriteText)spriteTextArray[i];
				
				stUserName = fontManager.changeFont(stUserName, MENUScript.LANGUAGE, "normal");
			}	
			else if ( spriteTextArray[i].name == "mainmenu_myInfo_myLucci_text" )
			{
				stLucci = (SpriteText)spriteTextArray[i];
				
				stLucci = fontManager.changeFont(stLucci, MENUScript.LANGUAGE, "normal");
			}
			else if ( spriteTextArray[i].name == "mainmenu_myInfo_myRp_text" )
			{
				stRushPoint = (SpriteText)spriteTextArray[i];
				
				stRushPoint = fontManager.changeFont(stRushPoint, MENUScript.LANGUAGE, "normal");
			}
			else if ( spriteTextArray[i].name == "mainmenu_myInfo_win" )
			{
				stMultiWin = (SpriteText)spriteTextArray[i];
				
				stMultiWin = fontManager.changeFont(stMultiWin, MENUScript.LANGUAGE, "normal");
			}			
			else if ( spriteTextArray[i].name == "mainmenu_myInfo_lose" )
			{
				stMultiLose = (SpriteText)spriteTextArray[i];
				
				stMultiLose = fontManager.changeFont(stMultiLose, MENUScript.LANGUAGE, "normal");
			}
		}
		
		// The glove texture path is built from the current rush points.
		Texture2D texture = (Texture2D)Resources.Load(KartManager.GetMyGloveImagePath(KartOptions.Instance.RushPoint), typeof(Texture2D));
		glove.renderer.material.SetTexture("_MainTex", texture);
	}
	
	void RefreshMyInfo()
	{
		// Reloads the glove so it follows rush point changes made after Start.
		Texture2D texture = (Texture2D)Resources.Load(KartManager.GetMyGloveImagePath(KartOptions.Instance.RushPoint), typeof(Texture2D));
		glove.renderer.material.SetTexture("_MainTex", texture);
	}
	
	// Update is called once per frame
	void Update () 
	{
		stUserName.Text = KartOptions.Instance.DefaultUserName;
		stLucci.Text = KartOptions.Instance.Lucci.ToString();
		stRushPoint.Text = KartOptions.Instance.RushPoint.ToString();
		
		stMultiWin.Text = KartOptions.Instance.MultiWin.ToString() + MenuTextManager.Inst.GetText("MULTI_WIN");
		stMultiLose.Text = KartOptions.Instance.MultiLose.ToString() + MenuTextManager.Inst.GetText("MULTI_LOSE");
		
		// The check passes when frameCount reaches 101, so after the first switch the image
		// changes every 101 frames.
		if(frameCount > 100)
		{
			frameCount = 0;
			
			currentAd++;
			currentAd %= adCount;
			
			// Slots still downloading are null, and textures 8 pixels wide or less are also
			// skipped. currentAd still advances, so the button keeps its old image while
			// moregameBtn acts on the new index.
			if(textureAd[currentAd] != null && textureAd[currentAd].width > 8)
			{
				if(mr != null)
				{
					mr.material.mainTexture = textureAd[currentAd];
				}
			}
		}
		
		frameCount++;
	}
	
	//moregameBtn
	void moregameBtn()
	{
		// Without an internet connection the tap does nothing.
		if(!Env.IsConnectedToInternet)
			return;
		
		switch(currentAd)
		{
		case 0:
			{
				// Slot 0 opens a fixed page whose query depends on STORE_TYPE, with a default page
				// for any other value.
				if(iOSUtil.STORE_TYPE == 10)
				{
					iOSEvent.ShowNotice("http://smart.publisher.example/MoreGames/Global.aspx?Country=2&Type=2");
				}
				else if(iOSUtil.STORE_TYPE == 11)
				{
					iOSEvent.ShowNotice("http://smart.publisher.example/MoreGames/Global.aspx?Country=2&Type=3");
				}
				else if(iOSUtil.STORE_TYPE == 12)
				{
					iOSEvent.ShowNotice("http://smart.publisher.example/MoreGames/Global.aspx?Country=2&Type=4");
				}
				else
				{
					iOSEvent.ShowNotice("http://smart.publisher.example/MoreGames/Global.aspx?Country=1&Type=1");
				}
			}
			break;
		default:
			{
				if(adCount > currentAd && currentAd > 0)
				{
					// Ad slots start at 1, so slot n maps to entry n-1 of the bottom ad list.
					iOSEvent.ShowNotice(CAdMgr.Inst.GetAd("Bottom")[currentAd - 1].GetUrl());
				}
			}
			break;
		}
	}
	
	#endregion // UNITY_FUNC
	
	#endregion // MEMBER
}
