/*
 * Sets up one product slot of the shop list. Start picks the asset folder and asset type from the
 * current shop menu, takes the slot's RushProduct by list Index, and fills the title, product
 * image, currency icon and button target. RefreshList then paints the selection highlight and,
 * through RefreshSoldout, the price and owned text, while a purchase repaints only the price and
 * owned text.
 */
using UnityEngine;

public class list_shop_menu_front : MonoBehaviour {

	private bool bIsInitialized = false;
	
	private Texture2D texture;
	
	private IUIListObject newItem;

	private AutoSprite itemSprite;
	private AutoSprite selectSprite;
	private SpriteText titleText;
	private AutoSprite lucciIcon;
	
	private RushProduct productDisplay;
	private AssetType curAssetType;

	private string language;
	private string typeName = string.Empty;
	
	// Use this for initialization
	void Start () 
	{
		GameObject go = transform.parent.gameObject;
		newItem = (IUIListObject)go.GetComponent(typeof(IUIListObject));

		Component[] btnArray = go.GetComponentsInChildren(typeof(UIButton), true);
		Component[] spriteArray = go.GetComponentsInChildren(typeof(AutoSprite), true);
		Component[] spriteTextArray = go.GetComponentsInChildren(typeof(SpriteText), true);

		language = MENUScript.LANGUAGE;

		// A menu position outside the three shop tabs leaves typeName empty and curAssetType at
		// its default value, and that pair still drives the product lookup.
		switch (MENUScript.currentMenuPos)
		{
		case (int)MenuPos.MENU_SHOP_CHARACTOR:
				typeName = "character";
				curAssetType =  AssetType.CHARACTER;
				break;
			case (int)MenuPos.MENU_SHOP_KART:
				typeName = "kart";
				curAssetType = AssetType.KART;
				break;
			case (int)MenuPos.MENU_SHOP_ITEM:
				typeName = "gearitem";
				curAssetType = AssetType.ITEM;
				break;
			default:				
				break;
		}

		// Products are grouped by asset type, then indexed by the slot's list Index.
		productDisplay = shopManager.Instance.productDisplayDict[curAssetType][newItem.Index];

		for(int i=0;i<spriteTextArray.Length;i++)
		{
			if(spriteTextArray[i].name == "Title")
			{
				titleText = (SpriteText)spriteTextArray[i];
				titleText = fontManager.changeFont(titleText, language, "shadow");

				if(productDisplay.Currency == RushCurrencyType.CURRENCY_LUCCI)
				{
					// Lucci-priced products get a yellow title, matching the lucci icon chosen
					// below.
					titleText.SetColor(Color.yellow);
				}
			}
		}

		for(int i = 0 ; i < spriteArray.Length ; i++)
		{
			if(spriteArray[i].name == "itemImg") 
			{ 
				itemSprite = (AutoSprite)spriteArray[i];

				string path = string.Format("image/{0}/{1}", typeName, productDisplay.Asset);
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				
				// A missing texture for the asset falls back to the gearitem error image, whatever
				// the shop tab.
				if(texture == null)
				{
					
					texture = (Texture2D)Resources.Load("image/gearitem/image_error", typeof(Texture2D));
				}
				
				itemSprite.renderer.material.SetTexture("_MainTex", texture);
				
			}
			else if(spriteArray[i].name == "lucci_icon")
			{
				
				lucciIcon = (AutoSprite)spriteArray[i];

				if(productDisplay.Currency == RushCurrencyType.CURRENCY_LUCCI)
				{
					lucciIcon.renderer.material.SetTexture("_MainTex",(Texture2D)Resources.Load("image/common/lucci_img", typeof(Texture2D)));
				}
				else
				{
					lucciIcon.renderer.material.SetTexture("_MainTex",(Texture2D)Resources.Load("image/common/money", typeof(Texture2D)));
				}
			}
			else if(spriteArray[i].name == "selectImg") 
			{
				selectSprite = (AutoSprite)spriteArray[i];
			}
		}
		
		for(int i = 0 ; i < btnArray.Length ; i++)
		{
			if(btnArray[i].name == "touchArea")
			{	
				UIButton Btn = (UIButton)btnArray[i];
				Btn.scriptWithMethodToInvoke = this;
				break;
			}
		}

		// The name is looked up with the product Id as a string, and titleText must have been
		// found under the name Title above.
		titleText.Text = TextManager.Instance.getValue((int)curAssetType, ""+productDisplay.Id, "Name");	

		// This is set only after every child is wired, so RefreshList and RefreshSoldout do
		// nothing until then.
		bIsInitialized = true;
		
		RefreshList();
	}
	
	private void ShopMenuChanged()
	{
	}
	
	private void ShopItemPurchased()
	{
		RefreshSoldout();
	}
	
	/// <summary>Shows the price with its currency, and "owned" once the player has the product for good.</summary>
	private void RefreshSoldout()
	{
		if (!bIsInitialized)
			return;
		// Children are searched again on each call rather than cached. Both texts come from
		// comp_explain_shop, and soldOut stays empty unless the product counts as sold out.
		foreach (SpriteText st in transform.parent.gameObject.GetComponentsInChildren(typeof(SpriteText), true))
		{
			if (st.name == "Price")
				st.Text = comp_explain_shop.PriceText(productDisplay);
			else if (st.name == "soldOut")
				st.Text = comp_explain_shop.IsSoldOut(productDisplay) ? MenuTextManager.Inst.GetText("SHOP_SOLD_OUT") : string.Empty;
		}
	}
	
	private void RefreshList()
	{
		if(bIsInitialized)
		{
			string path = string.Empty;
			
			// The slot is highlighted when its Index equals the menu's current list index; all
			// others get the alpha image.
			if(newItem.Index == MENUScript.getListIndex())
			{
				
				path="image/common/slot_select_bg";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selectSprite.renderer.material.SetTexture("_MainTex", texture);
				
			}
			else
			{
				path="image/common/alpha";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selectSprite.renderer.material.SetTexture("_MainTex", texture);
			}
			
			RefreshSoldout();
		}
	}
	
	private void touchArea()
	{		
		// Only this slot repaints here; the code leaves the other slots' highlight untouched.
		MENUScript.list.ScrollToItem(newItem.Index, 1.0f);
		RefreshList();
	}
}
