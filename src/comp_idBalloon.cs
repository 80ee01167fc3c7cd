/*
 * Fills the player ID balloon once at start. It puts the rush-point glove texture on the sprite
 * named my_glove_img and writes localized labels, the default user name and the multiplayer win
 * and loss counts into named SpriteText children of the parent. The texture path comes from
 * KartManager.GetMyGloveImagePath rather than a local table. Each label first has its font
 * switched for MENUScript.LANGUAGE. Values are written only in Start, so they do not follow later
 * changes.
 */
using UnityEngine;

public class comp_idBalloon : MonoBehaviour {

	
	#region Member
	
	SpriteText stUserName;
	SpriteText stMultiWin;
	SpriteText stMultiLose;
	AutoSprite gloveImg;	//글로브 이미지
	
	int myRP;
	
	#region UNITY_FUNC
	// Use this for initialization
	void Start () 
	{
		#region InitGlove
		myRP = KartOptions.Instance.RushPoint;
		GameObject go = transform.parent.gameObject;
		Component[] spriteArray = go.GetComponentsInChildren( typeof(AutoSprite), true );
		for ( int i = 0; i < spriteArray.Length; i++ )
		{
			if ( spriteArray[i].name == "my_glove_img" )
			{
				gloveImg = (AutoSprite)spriteArray[i];
				
				var path = KartManager.GetMyGloveImagePath(myRP);
				Texture2D texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				gloveImg.renderer.material.SetTexture("_MainTex", texture);
			}
		}
		#endregion
		
		Component[] spriteTextArray;
		spriteTextArray = go.GetComponentsInChildren( typeof(SpriteText), true );
		for ( int i = 0; i < spriteTextArray.Length; i++ )
		{
			if ( spriteTextArray[i].name == "id_text" )
			{
				SpriteText st = (SpriteText)spriteTextArray[i];
				
				// changeFont returns the SpriteText to use, so its result is reassigned before
				// Text is set.
				st = fontManager.changeFont(st, MENUScript.LANGUAGE, "normal");

				st.Text = MenuTextManager.Inst.GetText("MAIN_MYID"); 
			}
			else if ( spriteTextArray[i].name == "user_text" )
			{
				stUserName = (SpriteText)spriteTextArray[i];
				
				stUserName = fontManager.changeFont(stUserName, MENUScript.LANGUAGE, "normal");

				stUserName.Text = KartOptions.Instance.DefaultUserName; 
			}
			else if ( spriteTextArray[i].name == "record_text" )
			{
				SpriteText st = (SpriteText)spriteTextArray[i];
				
				st = fontManager.changeFont(st, MENUScript.LANGUAGE, "normal");

				st.Text = MenuTextManager.Inst.GetText("MAIN_MULTI_RECORD"); 
			}
			else if ( spriteTextArray[i].name == "win_text" )
			{
				stMultiWin = (SpriteText)spriteTextArray[i];
				
				stMultiWin = fontManager.changeFont(stMultiWin, MENUScript.LANGUAGE, "normal");

				// The count and the localized suffix are joined with no space between them.
				stMultiWin.Text = KartOptions.Instance.MultiWin.ToString() + MenuTextManager.Inst.GetText("MULTI_WIN"); 
			}
			else if ( spriteTextArray[i].name == "lose_text" )
			{
				stMultiLose = (SpriteText)spriteTextArray[i];
				
				stMultiLose = fontManager.changeFont(stMultiLose, MENUScript.LANGUAGE, "normal");

				stMultiLose.Text = KartOptions.Instance.MultiLose.ToString() + MenuTextManager.Inst.GetText("MULTI_LOSE"); 
			}
		}
	}
	
	/// <summary>
	/// This and the following handlers have empty bodies, so messages with these names do nothing
	/// on this component.
	/// </summary>
	void RefreshList()
	{
	}
	
	void GameTrackChanged()
	{
	}
	
	void GameModeChanged()
	{
	}

	void GameUserChanged()
	{
	}
	
	void ReadyStatusChanged()
	{
	}

	void BecameHost()
	{
	}
	#endregion
	#endregion
}
