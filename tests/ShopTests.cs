/*
 * Checks the shop two ways. One test runs the start program through three buy attempts and then
 * the garage; the other two call the receipt classes directly, with Application.DataRoot set to a
 * fresh folder. The run seeds 2500 Lucci, so the 500 left after the first buy cannot cover the
 * 3000 Lucci kart, and the cash buy is expected to fail at the store. In the direct tests,
 * RSShopMgr keeps pending receipts as files in PROCESS_DIR, and the asserts expect finished ones
 * in DONE_DIR.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using StoreModule;
using UnityEngine;
using Xunit;

/// <summary>The shop from the main menu: Lucci buys through the game server, cash buys through the store; receipts kept.</summary>
public class ShopTests
{
    const string ToMenu = "wait 4; tap; wait 2; native NativeHelper UserAgreeResult true; wait 4; press okBtn; wait 1; press btn_close; wait 3; ";
    /// <summary>
    /// Each buy confirms the purchase popup, waits, shows the result and dismisses it with okBtn.
    /// Every Buy therefore adds exactly one show block.
    /// </summary>
    const string Buy = "press buyBtn; wait 0.2; press popupShopPurchase(Clone)/yesBtn; wait 2; show; press okBtn; ";

    [Fact]
    public void LucciBuyTakesThePriceTooLittleLucciAndUnpaidCashAreRefused()
    {
        string dir = HostRun.NewDataDir();
        string users = Path.Combine(dir, "gameserver-users.json");
        File.WriteAllText(users, "{ \"NextChar\": 2, \"Users\": [ { \"Id\": \"device-0001\", \"Name\": \"RUSH\", \"CharId\": 1, \"Lucci\": 2500 } ] }");
        string output = HostRun.Run(dir, ToMenu + "press main_shop/touchArea; wait 1; " + Buy
            + "press shop_row1/touchArea; " + Buy + "press selectType1; wait 0.5; " + Buy
            + "press menuBack_Btn; wait 0.5; press main_garage/touchArea; wait 1; show");
        string[] shows = Regex.Matches(output, @"scene: [\s\S]*?popups: [^\n]*").Select(m => m.Value).ToArray();

        Assert.Equal(4, shows.Length);
        Assert.Contains("message  SpriteText  \"Thank you! Your purchase is complete.\"", shows[0]);
        // The seeded 2500 dropping to 500 means the first product cost 2000 Lucci.
        Assert.Contains("myLucci_title  SpriteText  \"500\"", shows[0]);
        Assert.Contains("shop_row0/soldOut  SpriteText  \"Owned\"", shows[0]);
        Assert.Contains("buyBtn  UIButton  \"Owned\"  disabled", shows[0]);
        Assert.Contains("\"ProductId\": 1003", File.ReadAllText(users));
        // Cash: the store is not paid.
        Assert.Contains("[phone] PurchaseReqBuy(rush.char.tess)", output);
        Assert.Contains("ResPurchaseFail, 1)", output);
        Assert.Contains("explainPrice  SpriteText  \"₩1,100\"", shows[1]);
        Assert.Contains("message  SpriteText  \"The purchase did not go through.\"", shows[1]);
        Assert.Contains("shop_row1/soldOut  SpriteText  \"\"", shows[1]);
        // The kart costs 3000: the server refuses it, nothing is taken.
        Assert.Contains("explainPrice  SpriteText  \"3000 Lucci\"", shows[2]);
        Assert.Contains("message  SpriteText  \"The purchase did not go through.\"", shows[2]);
        Assert.Contains("myLucci_title  SpriteText  \"500\"", shows[2]);
        Assert.Contains("garage_row1/Title  SpriteText  \"Rolo\"", shows[3]);
    }

    [Fact]
    public void ReceiptsAreSavedReadBackAndRetiredWhenConfirmed()
    {
        // These tests use the game's classes inside the test process, so DataRoot alone decides
        // where their files go.
        Application.DataRoot = HostRun.NewDataDir();
        RushItemInfo item = shopManager.Instance.itemToBuy;
        item.productId_ = 1004;
        item.assetType_ = AssetType.CHARACTER;
        item.asset_ = "char_tess";
        ReceiptManager.Instance.AddReceiptInfo("order-1");
        ReceiptManager.Instance.LoadRegistry();
        ReceiptData read = ReceiptManager.Instance.LastReceiptItem();
        Assert.Equal(1, ReceiptManager.Instance.RecoverCount);
        Assert.Equal((1004, "order-1", AssetType.CHARACTER, "char_tess"), (read._pid, read._tid, read._type, read._asset));

        RSShopMgr shop = new RSShopMgr();
        shop.SaveReceipt(new RSReceipt(1004, "RUSH", "order-1", 1, "sign", 3, "data") { BillingCode = "rush.char.tess" });
        RSShopMgr later = new RSShopMgr();
        // LoadReceipt is called twice. A count of 1 afterwards shows that a second load does not
        // add the same receipt again.
        later.LoadReceipt();
        later.LoadReceipt();
        Assert.Equal(1, later.GetReceiptCount());
        RSReceipt kept = later.GetReceipt("rush.char.tess");
        Assert.Equal(("order-1", 1004, 3), (kept.OrderID, kept.ProductID, kept.TryCount));
        later.SetProcessDone(kept);
        Assert.False(File.Exists(later.PROCESS_DIR + "order-1"));
        Assert.True(File.Exists(later.DONE_DIR + "order-1"));
        Assert.Null(later.GetLastReceipt());
    }

    /// <summary>A retry pass goes on to the next receipt when one runs out of tries; a receipt file that cannot be opened is set aside.</summary>
    [Fact]
    public void RetryPassReachesEachReceiptAndAnUnopenableFileIsSetAside()
    {
        Application.DataRoot = HostRun.NewDataDir();
        RSShopMgr shop = new RSShopMgr();
        foreach (string order in new[] { "order-a", "order-b", "order-c" })
            shop.SetReceiptByData(order, "code-" + order, null);
        // With a TryCount of 1, one SetProcess on the first receipt uses its last try. The asserts
        // expect order-a in DONE_DIR and the next receipt to be order-b.
        shop.GetReceipt("code-order-a").TryCount = 1;
        shop.SetProcess(shop.GetNextReceipt());
        Assert.True(File.Exists(shop.DONE_DIR + "order-a"));
        Assert.Equal("order-b", shop.GetNextReceipt().OrderID);

        File.WriteAllText(shop.PROCESS_DIR + "order-d", "");
        // FileShare.None keeps order-d open exclusively while LoadReceipt runs, so the load cannot
        // open it. The test expects the file moved to DONE_DIR under an "e_" prefix.
        using (new FileStream(shop.PROCESS_DIR + "order-d", FileMode.Open, FileAccess.Read, FileShare.None))
            shop.LoadReceipt();
        Assert.True(File.Exists(shop.DONE_DIR + "e_order-d"));
    }
}
