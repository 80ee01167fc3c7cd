// Stand-in for the app store's billing service on the phone: the natives calls InitializePurchase,
// PurchaseReqInfomation, PurchaseReqBuy, PurchaseReqQuery, PurchaseReqConfirm and
// PurchaseReqRelease, answered through Device as the phone's billing plugin does, by the
// NativeHelper callbacks ResPurchaseInit, ResPurchaseInfo, ResPurchaseBuy, ResPurchaseFail,
// ResPurchaseQuery and ResPurchaseConfirm. Nothing is paid here: every purchase ends in
// ResPurchaseFail, unless a test sets Billing.Pays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Linq;
using UnityEngine;

public static class Billing
{
    /// <summary>The "payment not taken" result (the game's ProcResult_Hold).</summary>
    public const string NotPaid = "1";
    /// <summary>Only a test sets this: then the store takes the payment and hands out a receipt.</summary>
    public static bool Pays;
    /// <summary>The store's products by billing code: title and price as the store shows them.</summary>
    public static readonly Dictionary<string, string[]> Catalogue = new Dictionary<string, string[]>();
    /// <summary>Paid receipts the game has not confirmed yet, by billing code.</summary>
    public static readonly Dictionary<string, string> Pending = new Dictionary<string, string>();
    static readonly List<string> offered = new List<string>();

    [ModuleInitializer]
    internal static void Register()
    {
        Device.Answers["InitializePurchase"] = a =>
        {
            offered.Clear();
            offered.AddRange(((string)a[1]).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            Reply("ResPurchaseInit", "");
            return null;
        };
        Device.Answers["PurchaseReqInfomation"] = a => { Reply("ResPurchaseInfo", Info()); return null; };
        Device.Answers["PurchaseReqBuy"] = a => { Buy((string)a[0]); return null; };
        Device.Answers["PurchaseReqQuery"] = a => { Reply("ResPurchaseQuery", string.Join(";", Pending.Values)); return null; };
        Device.Answers["PurchaseReqConfirm"] = a =>
        {
            if (Pending.Remove((string)a[0])) Reply("ResPurchaseConfirm", (string)a[0]);
            return null;
        };
        Device.Answers["PurchaseReqRelease"] = a => { offered.Clear(); return null; };
    }

    /// <summary>Fills the catalogue with the cash products of a product definition file (Currency 0).</summary>
    public static void Load(string productFile)
    {
        if (!File.Exists(productFile)) return;
        foreach (XElement e in XDocument.Load(productFile).Descendants("Product"))
        {
            string code = (string)e.Element("Billingcode");
            int price;
            if ((string)e.Element("Currency") == "0" && code != "0" && int.TryParse((string)e.Element("Price"), out price))
                Catalogue[code] = new[] { (string)e.Element("Asset"), "₩" + price.ToString("#,##0", CultureInfo.InvariantCulture) };
        }
    }

    /// <summary>The plugin answers after the call has returned, on a later frame.</summary>
    static void Reply(string method, string arg) { Engine.Post(() => Device.Send("NativeHelper", method, arg)); }

    static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

    /// <summary>The products offered at InitializePurchase that the store sells, as Base64 JSON.</summary>
    static string Info()
    {
        IEnumerable<string> items = offered.Where(Catalogue.ContainsKey).Distinct().Select(c =>
            "{\"title\":\"" + Catalogue[c][0] + "\",\"price\":\"" + Catalogue[c][1] + "\",\"billingcode\":\"" + c + "\"}");
        return B64("[" + string.Join(",", items) + "]");
    }

    /// <summary>
    /// Unpaid: ResPurchaseFail. Paid (a test's Pays): a receipt "data/signature[/billing code]" in
    /// the form of the phone's store (the App Store's JSON for store 0, an order id otherwise).
    /// </summary>
    static void Buy(string code)
    {
        if (!Pays || !Catalogue.ContainsKey(code))
        {
            Reply("ResPurchaseFail", NotPaid);
            return;
        }
        string order = "GPA." + Guid.NewGuid().ToString("N");
        string receipt = Device.Carrier == 0
            ? B64("{\"orderId\":\"" + order + "\",\"productId\":\"" + code + "\",\"purchaseTime\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ",\"purchaseState\":0}") + "/" + B64("sign-" + order)
            : B64(order) + "/" + B64("sign-" + order) + "/" + B64(code);
        Pending[code] = receipt;
        Reply("ResPurchaseBuy", receipt);
    }
}
