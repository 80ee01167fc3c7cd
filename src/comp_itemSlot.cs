/*
 * Drives the in-race item slot panel. It shows icons for the two held items, turns a tap on the
 * background into an item-use request, and in mission mode offers a slot changer button with a
 * remaining count. Start collects components from the parent and wires both button delegates. It
 * also caches the panel, the count label and the two icon sprites, then calls RefreshItems, which
 * needs all of these already found. The changer delegate swaps the slots on a tap and redraws on
 * any other pointer event.
 */
using UnityEngine;

public class comp_itemSlot : MonoBehaviour {

	
	#region Member
	
	GameObject go;
	Component[] spriteArray;
	Component[] spriteTextArray;
	Component[] btnArray;
	Component[] aniArray;
	
	public UIButton Btn;
	public UIButton changerBtn;
	
	AutoSprite item1;
	AutoSprite item2;
	
	UIInteractivePanel panel;
	
	/// <summary>
	/// 슬롯체인지권 ID
	/// </summary>
	static int SLOTCHANGE_ID = 12;
	
	SpriteText st;
	
	Texture2D texture;
	string path;
	
	#region UNITY_FUNC
	
	// Use this for initialization
	void Start () 
	{
		go = transform.parent.gameObject;
		spriteArray = go.GetComponentsInChildren( typeof(AutoSprite), true );
		spriteTextArray = go.GetComponentsInChildren( typeof(SpriteText), true );
		btnArray = go.GetComponentsInChildren( typeof(UIButton), true);
		aniArray = go.GetComponentsInChildren( typeof(UIInteractivePanel), true );
		
		for ( int i = 0; i < aniArray.Length; i++ )
		{
			// Matching either name finds the panel whether or not it was instantiated as a clone.
			if ( aniArray[i].name == "comp_itemSlot(Clone)" || aniArray[i].name == "comp_itemSlot" )
			{
				panel = (UIInteractivePanel)aniArray[i];
			}
		}
		
		for ( int i = 0; i < btnArray.Length; i++ )
		{
			if ( btnArray[i].name == "comp_itemSlot_background")
			{
				Btn = (UIButton)btnArray[i];
				Btn.AddInputDelegate(itemSlotDelegate);	
			}		
			if ( btnArray[i].name == "comp_slotChanger_Btn")
			{
				changerBtn = (UIButton)btnArray[i];
				changerBtn.AddInputDelegate(slotChangerDelegate);	
				
				if(KartManager.Instance.parameter_.gameMode_ != GameMode.MISSION_MODE)
				{
					// Outside mission mode the changer button is shrunk to zero size, which hides
					// it while its delegate stays attached.
					changerBtn.SetSize(0, 0);
				}
			}		
		}
		
		for ( int i = 0; i < spriteTextArray.Length; i++ )
		{
			if ( spriteTextArray[i].name == "comp_slotChanger_text")
			{
				st = (SpriteText)spriteTextArray[i];
				
				st = fontManager.changeFont(st, "ko", "shadow");
				
				if(KartManager.Instance.parameter_.gameMode_ != GameMode.MISSION_MODE)
				{
					st.Text = string.Empty;
				}
				else
				{
					int _nHad = GarageManager.Instance.HasGarageItemRemain(AssetType.ITEM, SLOTCHANGE_ID);
					st.Text = _nHad.ToString();
				}
				
				// Only the first label with this name is used.
				break;
			}		
		}
		
		for ( int i = 0; i < spriteArray.Length; i++ )
		{
			if ( spriteArray[i].name == "itemImg1")
				item1 = (AutoSprite)spriteArray[i];
		
			if ( spriteArray[i].name == "itemImg2")
				item2 = (AutoSprite)spriteArray[i];
		}		
		
		RefreshItems();
	}
	
	void itemSlot_click()
	{
		Debug.Log("itemSlot_click");
	}
	
	//아이템 슬롯 시전 델리게이트
	void itemSlotDelegate (ref POINTER_INFO ptr)
	{
		Debug.Log("itemSlotDelegate");
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			// A tap only sets a flag on InputController; the item is used wherever that flag is
			// read.
			InputController.Instance.ItemSlot = true;
		}
	}
	
	//슬롯체인지 사용
	void slotChangerDelegate(ref POINTER_INFO ptr)
	{
		// Non-tap events go to the else branch, which redraws the icons and count, so the view
		// catches up after a swap on a later pointer event.
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			int _nSlot1 = KartManager.Instance.gameInterface_.GetFirstItemSlot();
			int _nSlot2 = KartManager.Instance.gameInterface_.GetSecondItemSlot();
			
			// A swap needs at least one slot change item left and both slot values other than -1.
			if(GarageManager.Instance.HasGarageItemRemain(AssetType.ITEM, SLOTCHANGE_ID) > 0 && _nSlot1 != -1 && _nSlot2 != -1 )
			{
				//ani 실행
				panel.animation.CrossFade("itemflip");
				
				KartManager.Instance.gameInterface_.ChangeSlotItems();
			}
		}
		else
			RefreshItems();
	}
	
	void RefreshItems()
	{		
		int _nSlot1 = KartManager.Instance.gameInterface_.GetFirstItemSlot();
		int _nSlot2 = KartManager.Instance.gameInterface_.GetSecondItemSlot();
		
		// Any negative slot is clamped to -1, so image/item/icon-1 is loaded for it; slot 3, for
		// example, loads image/item/icon3.
		if( _nSlot1 < 0 )
			_nSlot1 = -1;
		
		path = string.Format("image/item/icon{0}", _nSlot1);
		texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
        item1.renderer.material.SetTexture("_MainTex", texture);
		
		if( _nSlot2 < 0 )
			_nSlot2 = -1;
		
		path = string.Format("image/item/icon{0}", _nSlot2);
		texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
        item2.renderer.material.SetTexture("_MainTex", texture);
		
		// The count label is refreshed with the icons, so it shows the remaining slot change items
		// after each swap.
		if(KartManager.Instance.parameter_.gameMode_ != GameMode.MISSION_MODE)
		{
			st.Text = string.Empty;
		}
		else
		{
			int _nHad = GarageManager.Instance.HasGarageItemRemain(AssetType.ITEM, SLOTCHANGE_ID);
			st.Text = _nHad.ToString();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	#endregion
	#endregion
}
