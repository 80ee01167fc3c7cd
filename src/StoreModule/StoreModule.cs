/*
 * Holds plain data for store items and purchase receipts. RSShop carries a title, price and
 * billing code as strings, and RSReceipt carries the fields of one purchase, with "None" or -1
 * placeholders until they are filled. Both types only store values and format them as text for
 * logging.
 */
using System;

namespace StoreModule
{
    public class RSShop
    {
        public string title = string.Empty;
        public string price = string.Empty;
        public string billingcode = string.Empty;

        public RSShop() { }

        public override string ToString()
        {
            return string.Format("[RSShop] : {0}, {1}, {2}", title, price, billingcode);
        }
    }

    [System.Serializable]
    public class RSReceipt
    {
        /// <summary>
        /// Result
        /// </summary>
        public int Result;

        public string BillingCode; // 빌링코드

        public string OrderID; // 주문번호   

        public string Signature; // 서명

        public int TryCount; // 시도횟수

        public long PurchaseTime; // 구매시각

        public string Data; // 구매코드

        public string UserID; // 유저ID

        public int ProductID; // 제품ID

        /// <summary>
        /// Sets every field to a placeholder so that no string field starts out null: text fields
        /// become "None", Result and PurchaseTime become -1, ProductID becomes 0 and TryCount
        /// becomes 3.
        /// </summary>
        public RSReceipt()
        {
            ProductID = 0;
            BillingCode = "None";
            Result = (int)-1;
            UserID = "None";
            OrderID = "None";
            Signature = "None";
            TryCount = 3;
            PurchaseTime = -1;
            Data = "None";
        }

        /// <summary>
        /// Chains to the default constructor first, so BillingCode, Result and ProductID keep their
        /// placeholders ("None", -1 and 0) while the six given values replace the rest.
        /// </summary>
        public RSReceipt(string userid, string orderid, long purchasetime,
            string signature, int trycount, string data)
            : this()
        {
            UserID = userid;
            OrderID = orderid;
            Signature = signature;
            TryCount = trycount;
            PurchaseTime = purchasetime;
            Data = data;
        }

        /// <summary>
        /// Works like the six-argument constructor but also sets ProductID; BillingCode and Result
        /// still keep "None" and -1.
        /// </summary>
        public RSReceipt(int productid, string userid, string orderid, long purchasetime,
           string signature, int trycount, string data)
           : this()
        {
            ProductID = productid;
            UserID = userid;
            OrderID = orderid;
            Signature = signature;
            TryCount = trycount;
            PurchaseTime = purchasetime;
            Data = data;
        }

        /// <summary>
        /// Calls ToString on every string field, so a field that is set to null after construction
        /// makes this throw NullReferenceException.
        /// </summary>
        public override string ToString()
        {
            return String.Format(string.Empty
                + "Result : {0}, BillingCode : {1}, OrderID : {2}, Signature : {3}, "
                + "TryCount : {4}, PurchaseTime : {5}, Data : {6}, UserID : {7}, "
                + "ProductID : {8}",
                Result.ToString(), BillingCode.ToString(), OrderID.ToString(), Signature.ToString(),
                TryCount.ToString(), PurchaseTime.ToString(), Data.ToString(), UserID.ToString(),
                ProductID.ToString());
        }
    }
}
