using UnityEngine;
using StoreModule;

/// <summary>
/// The purchase-confirm popup (prefab popupShopPurchase, this script on its root) for the product
/// in shopManager.itemToBuy: its name and price with currency. "yesBtn" buys it: a Lucci product
/// from the game server (LUCCI_ITEM_BUY), a cash product from the store (RSShopMgr.PurchaseReqByPID
/// with its billing code); "noBtn" closes the popup. The answer comes back through
/// RSShopMgr.PurchaseMessage, which takes this popup off and shows the result.
/// </summary>
public class popupShopPurchase : MonoBehaviour
{
	private RushProduct product;
	private bool asked;

	void Start()
	{
		shopManager.Instance.pDict.TryGetValue(shopManager.Instance.itemToBuy.productId_, out product);
		foreach (SpriteText st in GetComponentsInChildren<SpriteText>(true))
		{
			if (product == null)
				break;
			if (st.name == "name")
				st.Text = TextManager.Instance.getValue((int)product.assetType, product.Id.ToString(), "Name");
			else if (st.name == "price")
				st.Text = comp_explain_shop.PriceText(product);
		}
		foreach (UIButton btn in GetComponentsInChildren<UIButton>(true))
		{
			if (btn.name == "yesBtn" || btn.name == "noBtn")
				btn.scriptWithMethodToInvoke = this;
		}
	}

	void yesBtn()
	{
		if (product == null || asked)
			return;
		asked = true;
		if (product.Currency == RushCurrencyType.CURRENCY_LUCCI)
		{
			MonoBehaviourMessage2Param<int, int> msg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
			msg.Initialize(product.ProductId, CMDMESSAGE.LUCCI_ITEM_BUY);
			MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, msg);
		}
		else
		{
			RSShopMgr.Inst.nBuyProductID = product.ProductId;
			RSShopMgr.Inst.PurchaseReqByPID(product.BillingCode);
		}
	}

	void noBtn()
	{
		MENUScript.removePrefab("popupShopPurchase");
	}
}
