using UnityEngine;
using StoreModule;

/// <summary>
/// The shop's explain panel (prefab comp_explain_shop, this script on its "_script" child). It
/// fills the menu's list with one row (the menu's ListPrefabFront) per product on sale for the tab
/// (14 drivers, 15 karts, 16 items), in display order, shows the selected one's name, price and
/// whether the player owns it, and its button opens the purchase popup (popupShopPurchase) for it.
/// </summary>
public class comp_explain_shop : MonoBehaviour
{
	private SpriteText nameText;
	private SpriteText priceText;
	private UIButton buyBtn;
	private AssetType curAssetType = AssetType.CHARACTER;

	void Start()
	{
		GameObject go = transform.parent.gameObject;
		foreach (SpriteText st in go.GetComponentsInChildren(typeof(SpriteText), true))
		{
			if (st.name == "explainName")
				nameText = st;
			else if (st.name == "explainPrice")
				priceText = st;
		}
		foreach (UIButton btn in go.GetComponentsInChildren(typeof(UIButton), true))
		{
			if (btn.name == "buyBtn")
			{
				buyBtn = btn;
				buyBtn.scriptWithMethodToInvoke = this;
			}
		}

		switch (MENUScript.currentMenuPos)
		{
		case (int)MenuPos.MENU_SHOP_KART: curAssetType = AssetType.KART; break;
		case (int)MenuPos.MENU_SHOP_ITEM: curAssetType = AssetType.ITEM; break;
		default: curAssetType = AssetType.CHARACTER; break;
		}

		FillList();
		RefreshList();
	}

	/// <summary>One row per display slot; the rows read their product by their index.</summary>
	void FillList()
	{
		int count = 0;
		while (shopManager.Instance.productDisplayDict[curAssetType].ContainsKey(count))
			count++;
		MENUScript.FillRows(null, count, "shop_row");
	}

	RushProduct Selected()
	{
		RushProduct product;
		shopManager.Instance.productDisplayDict[curAssetType].TryGetValue(MENUScript.getListIndex(), out product);
		return product;
	}

	/// <summary>
	/// A product the player has for good (a permanent asset in the garage) cannot be bought again.
	/// </summary>
	public static bool IsSoldOut(RushProduct product)
	{
		if (product.ItemType != RushItemUseType.USE_PERMANENT)
			return false;
		return GarageManager.Instance.GetGarageItem(product.assetType, product.Id) != null;
	}

	/// <summary>
	/// The price with its currency: Lucci, or for cash the store's own price (from the product
	/// information it sent), the definition's price in the local currency until it has.
	/// </summary>
	public static string PriceText(RushProduct product)
	{
		if (product.Currency == RushCurrencyType.CURRENCY_LUCCI)
			return product.Price + " " + MenuTextManager.Inst.GetText("SHOP_LUCCI");
		string price = RSShopMgr.Inst.GetPrice(product.BillingCode);
		return price.Length > 0 ? price : product.Price + " " + shopManager.Instance.GetCurrency();
	}

	void RefreshList()
	{
		RushProduct product = Selected();
		bool soldOut = product != null && IsSoldOut(product);
		if (nameText != null)
			nameText.Text = product == null ? string.Empty : TextManager.Instance.getValue((int)curAssetType, product.Id.ToString(), "Name");
		if (priceText != null)
			priceText.Text = product == null ? string.Empty : PriceText(product);
		if (buyBtn != null)
		{
			buyBtn.Text = MenuTextManager.Inst.GetText(soldOut ? "SHOP_SOLD_OUT" : "SHOP_BUY");
			buyBtn.controlIsEnabled = product != null && !soldOut;
		}
	}

	/// <summary>A purchase ended (RSShopMgr.PurchaseMessage): the selected product may be owned now.</summary>
	void ShopItemPurchased()
	{
		RefreshList();
	}

	/// <summary>Another tab was chosen: the menu puts that tab's own panel up in place of this one.</summary>
	void ShopMenuChanged()
	{
	}

	/// <summary>Opens the purchase popup for the selected product.</summary>
	void buyBtnClicked()
	{
		RushProduct product = Selected();
		if (product == null || IsSoldOut(product))
			return;
		RushItemInfo item = shopManager.Instance.itemToBuy;
		item.productId_ = product.ProductId;
		item.assetType_ = product.assetType;
		item.assetId_ = product.Id;
		item.asset_ = product.Asset;
		item.useType_ = product.ItemType;
		item.price_ = product.Price;
		MENUScript.removePrefab("popupShopPurchase");
		MENUScript.playPrefab("popupShopPurchase");
	}
}
