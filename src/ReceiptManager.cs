/*
 * Keeps purchase receipts that still need processing and persists them as one string under the
 * "PurchasedReceipt" PlayerPrefs key. AddReceiptInfo, CheckReceiptInfo and RemoveReceiptItem each
 * rewrite the whole key after changing the list, and LoadRegistry rebuilds the list from that key.
 * Recovery walks the list from newest to oldest: ResetIndex sets the cursor, then NextReceiptItem
 * hands out entries until it returns null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class ReceiptManager 
{
    private List<ReceiptData> purchasedReciptList_ = null;
    private List<ReceiptData> temp_purchasedReciptList_ = null;

    private static ReceiptManager instance_ = null;

    /// <summary>
    /// Created lazily on first access and reused afterwards.
    /// </summary>
    public static ReceiptManager Instance
    {
        get{ 
            if(instance_ == null)
                instance_ = new ReceiptManager ();
            
            return instance_;
        }
    }

    /// <summary>
    /// Never returns null, because a null backing list is replaced with an empty one on read.
    /// </summary>
    public List<ReceiptData> RushReceiptList
    {
        get {
            if(purchasedReciptList_ == null)
                purchasedReciptList_ = new List<ReceiptData> ();

            return purchasedReciptList_;
        }
        set { purchasedReciptList_ = value; }
    }

    private void SaveRegistry(){
        string str = null;

        foreach (ReceiptData item in RushReceiptList)
        {
            str += item.ToString();
        }

        PlayerPrefs.SetString("PurchasedReceipt", str);

        Debug.Log("##### SaveRegistery : " + PlayerPrefs.GetString("PurchasedReceipt"));
    }

    public int RecoverCount
    {
        get{ return RushReceiptList.Count; }
    }

    public bool bIsRecovery = false;

    public int nCheckIndex = 0;
    public int nCheckCount = 0;

    public void ResetIndex()
    {
        nCheckIndex = RushReceiptList.Count - 1;
    }

    public void LoadRegistry()
    {
        RushReceiptList.Clear ();
        // Entries are separated by ';' and fields by '/', read in the order pid, receipt,
        // yyyyMMddHHmmss timestamp, asset type, asset; empty segments, such as one after a
        // trailing ';', are skipped.
        string[] tmpArrayListPurchased = PlayerPrefs.GetString("PurchasedReceipt").Split(';');
        try
        {
            foreach (var item in tmpArrayListPurchased)
            {
                Debug.Log("##### RushReceiptList loadregistry : " + item); 

                if(item.Length > 0)
                {
                    string[] tempString = item.Split ('/');
                    ReceiptData tmpData = new ReceiptData(Convert.ToInt32 (tempString [0]),
                        tempString [1],
                        DateTime.ParseExact (tempString [2], "yyyyMMddHHmmss", DateTimeFormatInfo.InvariantInfo),
                        Convert.ToInt32 (tempString [3]),
                        tempString [4]);
                    
                    RushReceiptList.Add (tmpData);
                }
            }
        }
        catch (Exception e)
        {
            // A parse failure in any entry deletes the saved key, while entries parsed before the
            // failure stay in the list.
            Debug.Log("##### RushReceiptList loadregistry failed : " + e.ToString());
            PlayerPrefs.DeleteKey("PurchasedReceipt");
        }
    }

    public void CheckReceiptInfo(int pid)
    {
        // Searches from the end, so only the most recently added receipt with that pid is removed;
        // the key is saved even when nothing matched.
        for (int i = RushReceiptList.Count - 1; i >= 0; i--) {
            if(RushReceiptList[i]._pid.Equals(pid))
            {
                RushReceiptList.RemoveAt (i);
                break;
            }
        }

        SaveRegistry ();
    }

    public void AddReceiptInfo(string receipt)
    {
        // Product id, asset type and asset are read from shopManager's current itemToBuy, tying
        // the receipt to whatever item is being bought at the time of the call.
        RushReceiptList.Add(new ReceiptData(shopManager.Instance.itemToBuy.productId_, 
            receipt,
            DateTime.Now,
            (int)shopManager.Instance.itemToBuy.assetType_,
            shopManager.Instance.itemToBuy.asset_));

        SaveRegistry();
    }

    public ReceiptData NextReceiptItem()
    {

        if (nCheckIndex >= 0)
        {

            // Post-decrement walks backward: with three receipts, ResetIndex sets 2 and successive
            // calls return indexes 2, 1, 0, then null.
            return RushReceiptList[nCheckIndex--];
        }

        return null;

    }

    public ReceiptData LastReceiptItem()
    {
        if(RushReceiptList.Count > 0)
            return RushReceiptList [RushReceiptList.Count - 1];

        return null;
    }

    public void RemoveReceiptItem(ReceiptData receipt)
    {
        if (receipt != null && RushReceiptList.Contains(receipt))
        {
            RushReceiptList.Remove(receipt);

            SaveRegistry();
        }
    }

    public bool isCanRecoverReceipt()
    {
        // Recovery needs at least one stored receipt and no receipt currently being processed.
        return RushReceiptList.Count > 0 && bIsNotReceiptProcessing;
    }

    public bool bIsNotReceiptProcessing = true;
}
