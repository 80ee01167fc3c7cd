/*
 * Keeps purchase receipts for the in-app store in two places at once: an in-memory list of
 * RSReceipt objects and one BinaryFormatter file per receipt under PROCESS_DIR, named by OrderID.
 * A receipt whose TryCount has dropped to zero or below is moved to DONE_DIR and removed from the
 * list; a file that fails to load or move goes to DONE_DIR with an "e_" prefix. Native Android
 * calls through AndroidJavaClass start, buy, confirm, query and release purchases. For retrying,
 * PurchaseReqQuery resets the pointer and step, then repeated WorkRetryReceipt calls move
 * mRetryPurchaseStep through Start, Doing and End, and at End set mPurchaseProcess to DoneQuery.
 */
using UnityEngine;
using XMLPackage;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace StoreModule
{
    /// <summary>
    /// 
    /// iOS 및 Android 스토어 결제 담담 및 영수증 관리
    /// 
    /// </summary>
    public class RSShopMgr
    {
        ///
        /// CStoreKitMgr와 연동 함수.
        ///
        private const string DELITETER_STRING = "/";

        /// <summary>
        /// Builds a receipt from a single transaction id, which fills Data, OrderID and Signature
        /// alike. A null or empty tid returns false and leaves both the list and the disk
        /// untouched. The receipt is added to the list before SaveReceipt runs, so it stays in
        /// memory even if SaveReceipt rejects the path made from the tid.
        /// </summary>
        public bool SetReceiptByData(string tid, string billingCode, string receipt)
        {
            bool bRet = false;
            if (tid != null && tid.Length > 0)
            {
                RSReceipt receiptObj = new RSReceipt();
                receiptObj.UserID = KartOptions.Instance.DefaultUserName;
                receiptObj.Data = tid;
                receiptObj.PurchaseTime = iOSUtil.ConvertToTimestamp();
                receiptObj.OrderID = tid;
                receiptObj.Signature = tid;
                receiptObj.BillingCode = billingCode;
                // The billing code is mapped to the game's own product id through the shop asset
                // definitions.
                receiptObj.ProductID = ShopAssetDefinitionManager.Instance.GetProductID(receiptObj.BillingCode);
                mReceipt.Add(receiptObj);                //!< 메모리에 RSReceipt 객체를 저장
                SaveReceipt(receiptObj);
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Both strings must be non-empty. Only the top-level keys purchaseTime, orderId, productId
        /// and purchaseState are read; any other key is ignored. For example,
        /// {"orderId":"A1","productId":"c1","purchaseState":0} gives OrderID A1 and BillingCode c1,
        /// passes the Result check and is saved as proc/A1. The same JSON with purchaseState 1 is
        /// logged and returns false, and nothing is stored.
        /// </summary>
        public bool SetReceiptByJson(string receiptData, string receiptSignature)
        {
            bool bRet = false;
            if (receiptData != null && receiptData.Length > 0 && receiptSignature != null && receiptSignature.Length > 0)
            {
                RSReceipt receiptObj = new RSReceipt();
                receiptObj.UserID = KartOptions.Instance.DefaultUserName;
                receiptObj.Data = receiptData;

                JSONObject jsonObj = new JSONObject(receiptData);
                for (int i = 0; i < jsonObj.list.Count; i++)
                {
                    string key = jsonObj.keys[i] as string;

                    if (key.Equals("purchaseTime"))
                    {
                        receiptObj.PurchaseTime = Convert.ToInt64((jsonObj.list[i] as JSONObject).n);
                    }
                    else if (key.Equals("orderId"))
                    {
                        receiptObj.OrderID = (jsonObj.list[i] as JSONObject).str;
                    }
                    //!< 영수증에 전송되는 ProductID는 BILLING CODE
                    else if (key.Equals("productId"))
                    {
                        // The store's productId is the billing code, so it fills BillingCode, and
                        // the game product id is derived from it.
                        receiptObj.BillingCode = (jsonObj.list[i] as JSONObject).str;
                        receiptObj.ProductID = ShopAssetDefinitionManager.Instance.GetProductID(receiptObj.BillingCode);
                    }
                    else if (key.Equals("purchaseState"))
                    {
                        receiptObj.Result = Convert.ToInt32((jsonObj.list[i] as JSONObject).n);
                    }
                }

                // The signature is kept as it came in, separate from the JSON that is stored in
                // Data.
                receiptObj.Signature = receiptSignature;
                // Only purchaseState 0 is treated as a completed purchase worth keeping and
                // retrying.
                if (receiptObj.Result == 0)
                {
                    mReceipt.Add(receiptObj);   //!< 메모리에 RSReceipt 객체를 저장
                    SaveReceipt(receiptObj);    //!< CACHE 파일에 Entity를 바이너리 화 하여 저장

                    bRet = true;
                }
                else
                {
                    Debug.LogError("_____# [RSShopMgr - SetReceiptByJson] Error : Purchase");
                }
            }

            return bRet;
        }

        /// <summary>
        /// The constructor always creates the list, so the null branch only guards against a later
        /// reassignment.
        /// </summary>
        public int GetReceiptCount()
        {
            if (mReceipt != null)
            {
                return mReceipt.Count;
            }

            return 0;
        }

        /// <summary>
        /// Scans the list in order and returns the first receipt with that billing code, or null if
        /// none matches.
        /// </summary>
        public RSReceipt GetReceipt(string billingCode)
        {
            var receipt = from recept in mReceipt
                          where recept.BillingCode.Equals(billingCode)
                          select recept;

            return receipt.Count() > 0 ? receipt.First() : null;
        }

        /// <summary>
        /// Clears mIsPurchase first, even when the save is then rejected. FileMode.Create
        /// overwrites, so saving a receipt again replaces its file in proc. If the receipt has used
        /// up its tries (TryCount &lt;= 0), the file just written is moved to done and the receipt
        /// leaves the list.
        /// </summary>
        public void SaveReceipt(RSReceipt receipt)
        {
            mIsPurchase = false;

            string strDir = PROCESS_DIR;
            string strSaveFile = strDir + receipt.OrderID;

            // The OrderID comes from store data, so it is checked to resolve inside proc. "../x"
            // resolves outside and is refused; an empty OrderID gives the directory itself and is
            // refused by the length test.
            if (!IsPathInDir(strDir, strSaveFile))
            {
                Debug.LogError("_____# [RSShopMgr - SaveReceipt] Invalid OrderID : " + receipt.OrderID);
                return;
            }

            // The stream is opened outside the try, so both the success path and the catch close
            // it.
            FileStream fs = new FileStream(strSaveFile, FileMode.Create);

            try
            {
                //!< 해당게임의 특성을 반영하여 BinaryFormatter 객체를 생성
                BinaryFormatter bf = new BinaryFormatter();
                //!< Player를 바이너리로 직렬화 시킴. 
                bf.Serialize(fs, receipt);
                //!< 스트림 닫음.
                fs.Close();

                // !< 영수증이 다 처리된 것은 done으로 이동시킨다
                if (receipt.TryCount <= 0)
                {
                    MoveReceiptFile(receipt, strSaveFile);
                }
            }
            catch(Exception e)
            {
                Debug.LogError("_____# [RSShopMgr - SaveReceipt] : " + e.ToString());
                fs.Close();
            }
        }

        /// <summary>
        /// Both paths go through GetFullPath, and the directory gets a trailing separator so that
        /// ".../proc2/x" cannot pass as being under ".../proc". The path must be strictly longer
        /// than the directory. ".../proc/../done/x" becomes ".../done/x" and fails. The comparison
        /// is ordinal and so case-sensitive.
        /// </summary>
        private static bool IsPathInDir(string dir, string path)
        {
            string fullDir = Path.GetFullPath(dir);
            if (!fullDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullDir += Path.DirectorySeparatorChar;
            }

            string fullPath = Path.GetFullPath(path);
            return fullPath.Length > fullDir.Length && fullPath.StartsWith(fullDir, StringComparison.Ordinal);
        }

        /// <summary>
        /// Rewrites the file of every receipt held in memory, each through SaveReceipt with its
        /// TryCount rule.
        /// </summary>
        public void SaveAllReceipt()
        {
            foreach (RSReceipt recept in mReceipt)
            {
                SaveReceipt(recept);
            }
        }

        /// <summary>
        /// Only the file name of filePath is used, joined again to PROCESS_DIR and DONE_DIR. If
        /// done already holds that name, the proc copy is deleted so the earlier done file wins.
        /// Any failure goes to MoveErrorFile, which tries the "e_" name instead.
        /// </summary>
        public void MoveReceiptFile(RSReceipt receipt, string filePath)
        {
            string fileName = TelvimexUtil.GetFileName(filePath);

            try
            {
                string strFromPath = PROCESS_DIR + fileName;
                string strToPath = DONE_DIR + fileName;

                if (!File.Exists(strToPath))
                {
                    File.Move(strFromPath, strToPath);
                }
                else
                {
                    File.Delete(strFromPath);
                }

                if (mReceipt.Contains(receipt))
                {
                    mReceipt.Remove(receipt);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("_____# [RSShopMgr - MoveReceiptFile] ERROR : " + e.ToString());
                MoveErrorFile(receipt, filePath);
            }
        }

        /// <summary>
        /// Moves the proc file to done as "e_" plus its name, or deletes it if that name already
        /// exists. If that fails, filePath itself is deleted; an exception from that delete leaves
        /// this method. The finally block drops the receipt from memory in every case. A null
        /// receipt, as LoadReceipt passes after a failed read, removes nothing unless the list
        /// holds a null.
        /// </summary>
        public void MoveErrorFile(RSReceipt receipt, string filePath)
        {
            string fileName = TelvimexUtil.GetFileName(filePath);
            string strToPath = DONE_DIR + "e_" + fileName;
            string strFromPath = PROCESS_DIR + fileName;

            try
            {
                if (!File.Exists(strToPath))
                {
                    File.Move(strFromPath, strToPath);
                }
                else
                {
                    File.Delete(strFromPath);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("_____# [RSShopMgr - MoveReceiptFile] ERROR : " + e.ToString());
                File.Delete(filePath);
            }
            finally
            {
                if (mReceipt.Contains(receipt))
                {
                    mReceipt.Remove(receipt);
                }
            }
        }

        /// <summary>
        /// Appends every receipt found in proc to mReceipt, except one already held (by OrderID),
        /// such as a receipt the store's query has just handed over.
        /// </summary>
        public void LoadReceipt()
        {
            // Without a proc directory nothing is loaded. The constructor creates it but does not
            // call this method.
            string strDir = PROCESS_DIR;
            if(Directory.Exists(strDir))
            {
                //!< 해당 디렉토리 하위의 파일 리스트를 배열 형태로 저장
                string[] cSaveFiles = Directory.GetFiles(strDir);

                try
                {
                    foreach(string filePath in cSaveFiles)
                    {
                        RSReceipt receipt = null;
                        FileStream fs = null;
                        
                        // Each file has its own try, so one unreadable file goes to done with the
                        // "e_" prefix and the loop carries on with the rest.
                        try
                        {

                            //!< 파일을 바이트열로 가져와서 다시 Entity로 변환
                            fs = new FileStream(filePath, FileMode.Open);
                            //!< 해당게임의 특성을 반영하여 BinaryFormatter 객체를 생성
                            BinaryFormatter bf = new BinaryFormatter();
                            //!< Player를 바이너리로 직렬화 시킴. 
                            receipt = bf.Deserialize(fs) as RSReceipt;

                            if (!mReceipt.Exists(r => r.OrderID == receipt.OrderID))
                                mReceipt.Add(receipt);

                            //!< 다 사용한 파일 객체는 닫아준다.
                            fs.Close();

                            // Receipts with no tries left are moved to done right after loading
                            // instead of waiting to be retried.
                            if (receipt != null && receipt.TryCount <= 0)
                            {
                                MoveReceiptFile(receipt, filePath);
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("_____# [RSShopMgr - LoadReceipt] : " + e.ToString());
                            if (fs != null)
                                fs.Close();
                            MoveErrorFile(receipt, filePath);
                        }
                    }
                }
                catch(Exception)
                {
                    foreach(string filePath in cSaveFiles)
                    {
                        Debug.LogError("_____# [RSShopMgr - LoadReceipt] : " + filePath);
                    }
                }
            }
        }

        // 가장 처음 실패한 영수증을 처리하기 위함
        public RSReceipt GetLastReceipt()
        {
            // Returns the most recently appended entry, or null when the list is empty.
            if (mReceipt != null && mReceipt.Count > 0)
            {
                return mReceipt.Last();
            }
            else
            {
                return null;
            }
        }

        // 특정 영수증을 처리한 다음에는 다음 영수증을 처리해줘야함.
        public RSReceipt GetNextReceipt()
        {
            // Returns the entry at the pointer and then advances it, so two receipts give [0], [1]
            // and then null. The pointer is reset only by PurchaseReqQuery and SetProcessDone, and
            // stepped back by SetProcess.
            if (mReceipt != null && mReceipt.Count > 0 && mReceipt.Count > mReceiptPtrIndex)
            {
                return mReceipt[mReceiptPtrIndex++];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// TryCount must be zeroed before SaveReceipt so that the save moves the file to done and
        /// drops the receipt from the list. Setting End makes the next WorkRetryReceipt finish the
        /// query phase.
        /// </summary>
        public void SetProcessDone(RSReceipt receipt)
        {
            mReceiptPtrIndex = 0;
            receipt.TryCount = 0;
            SaveReceipt(receipt);
            mRetryPurchaseStep = ProcStep.ProcStep_End;
        }

        /// <summary>
        /// A null receipt means GetNextReceipt ran past the end, so retrying ends.
        /// </summary>
        public void SetProcess(RSReceipt receipt)
        {   
            if (receipt != null)
            {
                // Each timeout costs one try. When TryCount reaches 0, SaveReceipt moves the file
                // to done and removes it from mReceipt, which shrinks the count checked next; the
                // pointer steps back onto the receipt that took its place.
                receipt.TryCount--;
                SaveReceipt(receipt);
                if (!mReceipt.Contains(receipt))
                    mReceiptPtrIndex--;

                // With [A, B] where A has one try left, GetNextReceipt returns A and the pointer
                // becomes 1. The save moves A out, so the pointer goes back to 0; 0 < 1 gives
                // Start, and the next cycle sends again and then picks B. If A had 3 tries it
                // drops to 2 and stays, and 1 < 2 also gives Start.
                if (mReceiptPtrIndex >= mReceipt.Count)
                {
                    mRetryPurchaseStep = ProcStep.ProcStep_End;
                }
                else
                {
                    mRetryPurchaseStep = ProcStep.ProcStep_Start;
                }
            }
            else
            {
                mRetryPurchaseStep = ProcStep.ProcStep_End;
            }
        }


        // 기존에 실패한 아이템 구매 처리
        public void ReTryPurchase()
        {
            // With receipts pending, a two-int message carrying the payment process type and the
            // retry result code goes to the RushService direction as a request event. No receipt
            // is passed with it. An empty list ends retrying at once.
            if (mReceipt.Count > 0)
            {
                MonoBehaviourMessage2Param<int, int> param = (MonoBehaviourMessage2Param<int, int>)
                                                             MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);

                param.Initialize((int)ProcessType.PROCESS_TYPE_PAYMENT, (int)RushStatus.RESCODE_TYPE_ML_PURCHASE_RETRY);
                MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourExDirectionID.MessageDirectionID_RushService,
                                                           (int)RSMessageDefine.EVT_MSG_REQUESTED,
                                                           param);

            }
            else
            {
                mRetryPurchaseStep = ProcStep.ProcStep_End;
            }
        }

        public void WorkRetryReceipt()
        {
            // The step is read through Inst but written on this object, which only matches when
            // the method is called on the singleton.
            switch (Inst.mRetryPurchaseStep)
            {
                case RSShopMgr.ProcStep.ProcStep_None:
                case RSShopMgr.ProcStep.ProcStep_Start:
                    {
                        // Doing is set before ReTryPurchase, so the End that ReTryPurchase sets
                        // for an empty list overrides it and is not lost.
                        mRetryPurchaseStep = ProcStep.ProcStep_Doing;
                        mfRequestStartTime = Time.time;
                        Inst.ReTryPurchase();
                        break;
                    }
                case RSShopMgr.ProcStep.ProcStep_Doing:
                    {
                        // Each request gets three seconds. Stamped at 10.0, nothing happens at
                        // 12.9, and at 13.0 the next receipt is taken and charged a try.
                        if (IsTimeout(3.0f))
                        {
                            RSReceipt receipt = Inst.GetNextReceipt();
                            Inst.SetProcess(receipt);
                        }
                        break;
                    }

                case RSShopMgr.ProcStep.ProcStep_End:
                    {
                        // Within this class only ReqQuery, in PurchaseReqQuery, and DoneQuery,
                        // here, are assigned to mPurchaseProcess.
                        mPurchaseProcess = PurchaseProcess.DoneQuery;
                        break;
                    }

                default:
                    break;
            }
        }

        private bool IsTimeout(float fLimitTime)
        {
            // Elapsed game time in seconds since the last request stamp; true once it reaches the
            // limit.
            return fLimitTime <= Time.time - mfRequestStartTime;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////

        //!< 구매 처리 결과 열거형 변수
        public enum ProcResult
        {
            ProcResult_None = 0,
            /// <summary>
            /// Implicit numbering makes Hold 1, Fail 3 and Cancel 4.
            /// </summary>
            ProcResult_Hold,
            ProcResult_Success = 2,
            ProcResult_Fail,
            ProcResult_Cancel
        }

        //!< 결재 처리 단계
        public enum ProcStep
        {
            ProcStep_None = 0,
            ProcStep_Start = 1,
            ProcStep_Doing = 2,
            ProcStep_End = 3
        }

        public enum PurchaseProcess
        {
            None                 = 0,
            ReqQuery            = 1,
            ResQuery            = 2,
            DoneQuery           = 3,
            ReqOther            = 4,
            ResOther            = 5,
            DoneOther           = 6,
            /// <summary>
            /// Max takes the next value, 7.
            /// </summary>
            Max
        }

        #region Singleton

        private static RSShopMgr _instance = null;

        /// <summary>
        /// Created on first access. The constructor is public, so other instances with their own
        /// lists and paths can still exist.
        /// </summary>
        public static RSShopMgr Inst
        {
          get 
          {
              if (_instance == null)
              {
                  _instance = new RSShopMgr();
              }

              return _instance;
          }
        }

        #endregion

        /// <summary>
        /// mReceipt is always null here, so the list is always created. The PROCESS_DIR and
        /// DONE_DIR field initializers run before this body, so both paths are set when the
        /// directories are created.
        /// </summary>
        public RSShopMgr()
        {
            //!< 구매 내역을 담을 객체 생성
            if (mReceipt == null)
            {
                mReceipt = new List<RSReceipt>();
            }
            
            //!< 폴더 생성 및 정상 유무 파악

            //!< iOS Path : /var/mobile/Applications/##############/Documents/proc/.
            //!< Android Path : /data/data/<패키지명>/files/proc/.
            // 필요할 때마다 Application.persistentDataPath를 연산을 할 필요는 없으나
            // 감이 잡히지 않아 초기화 시, 연산을 해서 저장해 둔다.

            //!< 진행중 폴더가 없으면 생성
            if (!Directory.Exists(PROCESS_DIR))
            {
                Directory.CreateDirectory(PROCESS_DIR);
            }

            //!< 완료폴더가 없으면 생성
            if (!Directory.Exists(DONE_DIR))
            {
                Directory.CreateDirectory(DONE_DIR);
            }
        }

        
        public bool IsInitialize()
        {
            return mIsInit;
        }

        /// <summary>
        /// Runs once until PurchaseReqRelease clears mIsInit. Products are included that match the
        /// current store type, are for sale and have a billing code other than "0"; each code is
        /// followed by "/", so c1 and c2 give "c1/c2/". mIsInit is set before the native call, so a
        /// failure there still counts as initialized.
        /// </summary>
        public void InitializePurchase()
        {
            if(!mIsInit)
            {
                mIsInit = true;
                Dictionary<int, RushProduct> product = shopManager.Instance.pDict;
                string billingCodeList = string.Empty;

                foreach (int key in product.Keys)
                {
                    RushProduct rushProduct = product[key];
                    //!< To check condition that StoreID is same with iOSUtil.STORE_TYPE
                    if ((int)rushProduct.storeID == iOSUtil.STORE_TYPE && rushProduct.ForSale && !rushProduct.BillingCode.Equals("0"))
                    {
                        billingCodeList += rushProduct.BillingCode + DELITETER_STRING;
                    }
                }
                
                // Types 13 and 1 share one key. Type 0 or any unlisted type keeps the field's
                // previous value, which starts as an empty string.
                switch (iOSUtil.STORE_TYPE)
                {
                    case 13:
                    case 1:
                        {
                            base64EncodedPublicKey = "YOUR_BILLING_PUBLIC_KEY";
                            break;
                        }
                    case 10:
                        {
                            base64EncodedPublicKey = "YOUR_KT_APP_ID";
                            break;
                        }
                    case 12:
                        {
                            base64EncodedPublicKey = "YOUR_KT2_APP_ID";
                            break;
                        }
                    case 11:
                        {
                            base64EncodedPublicKey = "YOUR_LGU_APP_ID";
                            break;
                        }
                    case 0:
                        {
                            break;
                        }
                }
                
                AndroidJavaClass jc = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
                jc.CallStatic("InitializePurchase", base64EncodedPublicKey, billingCodeList);
            }
        }

        /// <summary>
        /// Runs once per instance because bIsInit is never cleared. Non-empty JSON fills mProducts
        /// from the store response. Otherwise the array is sized to every asset definition and only
        /// matching rows are filled, leaving null slots that GetPrice skips. A non-numeric Storeid
        /// or Price makes int.Parse throw before bIsInit is set, so a later call tries again.
        /// </summary>
        public void SetProdInfoByJson(string jsonValue)
        {
            if(!bIsInit)
            {
                if(jsonValue != null && jsonValue.Length > 0)
                {
                    _ProcessJsonForStore(jsonValue);
                }
                else
                {
                    List<AssetDefinition> xmlDatas = ShopAssetDefinitionManager.Instance.GetAssetDefinitionList();
                    int count = xmlDatas.Count;
                    
                    mProducts = new RSShop[count];

                    for (int row = 0; row < count; ++row)
                    {
                        ShopAssetDefinition xmlData = (ShopAssetDefinition)xmlDatas[row];
                        
                        if (iOSUtil.STORE_TYPE == int.Parse(xmlData.GetXmlData("Storeid"))
                            && xmlData.GetXmlData("Sale").Equals("Y"))
                        {
                            //!< 상품에 대한 정보는 figher_prebuild_ios 에 StoreKit.txt에 따른다.
                            if(!xmlData.GetXmlData("Billingcode").Equals("0"))
                            {
                                mProducts[row] = new RSShop();
                                mProducts[row].title = xmlData.GetXmlData("Asset");
                                // The backslash is a literal character in the composite format, so
                                // Price "1200" gives "\1,200" and "0" gives "\0".
                                mProducts[row].price = string.Format("\\{0:###,##0}", int.Parse(xmlData.GetXmlData("Price")));   //!< 통화 단위를 고려하지 않음.
                                mProducts[row].billingcode = xmlData.GetXmlData("Billingcode"); //!< API를 호출하기 위한 PurchaseKey 값
                            }
                        }
                    }
                }

                this.bIsInit = true;
            }
        }

        /// <summary>
        /// Expects a JSON array of objects. Every entry gets an RSShop even without the known keys,
        /// so slots are non-null but fields may stay null. Values are read through .str. The log
        /// runs after every key, so earlier lines show half-filled products.
        /// </summary>
        private void _ProcessJsonForStore(string jsonValue)
        {
            Debug.Log("_____# [RSShopMgr - SetProdInfoByJson] " + jsonValue);

            JSONObject jsonObj = new JSONObject(jsonValue);

            int iCount = jsonObj.list.Count;
            this.mProducts = new RSShop[iCount];

            for (int i = 0; i < iCount; i++)
            {
                this.mProducts[i] = new RSShop();

                JSONObject jsonObjProduct = jsonObj.list[i] as JSONObject;

                for (int j = 0; j < jsonObjProduct.list.Count; j++)
                {
                    string key = jsonObjProduct.keys[j] as string;
                    string value = (jsonObjProduct.list[j] as JSONObject).str;

                    if (key.Equals("title"))
                    {
                        this.mProducts[i].title = value;
                    }
                    else if (key.Equals("price"))
                    {
                        this.mProducts[i].price = value;
                    }
                    else if (key.Equals("billingcode"))
                    {
                        this.mProducts[i].billingcode = value;
                    }

                    Debug.Log("_____# [RSShopMgr - SetProdInfoByJson] Title : "
                    + this.mProducts[i].title + ", Price : "
                    + this.mProducts[i].price + ", BillingCode : "
                    + this.mProducts[i].billingcode);
                }
            }

        }

        /// <summary>
        /// Fills mProducts the same way as _ProcessJsonForStore, replacing any earlier array,
        /// without logging.
        /// </summary>
        private void _ProcessJsonForGooglePlay(string jsonValue)
        {
            JSONObject jsonObj = new JSONObject(jsonValue);

            int iCount = jsonObj.list.Count;
            this.mProducts = new RSShop[iCount];

            for(int i = 0; i < iCount; i++)
            {
                this.mProducts[i] = new RSShop();

                JSONObject jsonObjProduct = jsonObj.list[i] as JSONObject;

                for (int j = 0; j < jsonObjProduct.list.Count; j++)
                {
                    string key = jsonObjProduct.keys[j] as string;
                    string value = (jsonObjProduct.list[j] as JSONObject).str;

                    if (key.Equals("title"))
                    {
                        this.mProducts[i].title = value;
                    }
                    else if (key.Equals("price"))
                    {
                        this.mProducts[i].price = value;
                    }
                    else if (key.Equals("billingcode"))
                    {
                        this.mProducts[i].billingcode = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same parsing as _ProcessJsonForGooglePlay, one RSShop per array entry.
        /// </summary>
        private void _ProcessJsonForTStore(string jsonValue)
        {
            JSONObject jsonObj = new JSONObject(jsonValue);

            int iCount = jsonObj.list.Count;
            this.mProducts = new RSShop[iCount];

            for (int i = 0; i < iCount; i++)
            {
                this.mProducts[i] = new RSShop();

                JSONObject jsonObjProduct = jsonObj.list[i] as JSONObject;

                for (int j = 0; j < jsonObjProduct.list.Count; j++)
                {
                    string key = jsonObjProduct.keys[j] as string;
                    string value = (jsonObjProduct.list[j] as JSONObject).str;

                    if (key.Equals("title"))
                    {
                        this.mProducts[i].title = value;
                    }
                    else if (key.Equals("price"))
                    {
                        this.mProducts[i].price = value;
                    }
                    else if (key.Equals("billingcode"))
                    {
                        this.mProducts[i].billingcode = value;
                    }
                }
            }
        }

        /// <summary>
        /// Fail, Cancel and unknown results share the same text key, while Hold and Success each
        /// have their own. Every object tagged "Shop" is told ShopItemPurchased with true whatever
        /// the result. The purchase popup is removed before the message box is shown.
        /// </summary>
        public void PurchaseMessage(ProcResult result)
        {
            string strMessage = string.Empty;

            switch(result)
            {
                case ProcResult.ProcResult_Fail:
                    {
                        strMessage = SysTextManager.Inst.GetText("SHOP_STORE_FAILED_POPUP");
                        break;
                    }
                case ProcResult.ProcResult_Success:
                    {
                        strMessage = SysTextManager.Inst.GetText("MAIN_PURCHASE_COMPLETE");
                        break;
                    }
                case ProcResult.ProcResult_Hold:  //!< 결제 수단 문제
                    {
                        strMessage = SysTextManager.Inst.GetText("SHOP_FAILED_PUR");
                        break;
                    }
                case ProcResult.ProcResult_Cancel:
                    {
                        strMessage = SysTextManager.Inst.GetText("SHOP_STORE_FAILED_POPUP");
                        break;
                    }

                default:
                    {
                        strMessage = SysTextManager.Inst.GetText("SHOP_STORE_FAILED_POPUP");
                        break;
                    }
            }

            GameObject[] gameObjList = GameObject.FindGameObjectsWithTag("Shop");
            foreach(GameObject gameObj in gameObjList)
            {
                gameObj.SendMessage("ShopItemPurchased", true);
            }
            //!< 메시지박스의 부재로 강제 파괴
            MENUScript.removePrefab("popupShopPurchase");

            if (strMessage != null && strMessage.Length > 0)
            {
                popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, strMessage);
            }
        }

        public string GetPrice(string billingcode)
        {
            string productPrice = string.Empty;
            // Returns an empty string until SetProdInfoByJson has run. Otherwise the first entry
            // with that billing code wins, skipping null slots and entries without a code, and its
            // price is returned as stored.
            if (bIsInit)
            {
                var product = from prod in mProducts
                              where prod != null && prod.billingcode != null && prod.billingcode.Equals(billingcode)
                              select prod;

                productPrice = product.Count() > 0 ? product.First().price : string.Empty;
            }

            return productPrice;
        }


        /// <summary>
        /// 결제 요청 하기
        /// </summary>
        /// <param name="billingcode"></param>
        public void PurchaseReqByPID(string billingcode)
        {
            // Stays true from this request until the next SaveReceipt, which clears it.
            mIsPurchase = true;

            AndroidJavaClass jc = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
            jc.CallStatic("PurchaseReqBuy", billingcode);
        }

        /// <summary>
        /// 컨펌에 대한 결과 값이 나와야 끝난 결제 정보를 요청할 수 있다.
        /// 컨펌 결과를 받고 확인 하기
        /// </summary>
        /// <param name="billingcode"></param>
        public void PurchaseReqConfirm(string billingcode)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
            jc.CallStatic("PurchaseReqConfirm", billingcode);
        }


        // 상태 값 반환이 중요함, 실패 하면 전 시점으로 망가지므로 상태 값을 기억해 뒀다가 쏴야함
        public PurchaseProcess mPurchaseProcess { get; set; }

        /// <summary>
        /// 미완료 건을 위한 결제 진행 요청
        /// </summary>
        public void PurchaseReqQuery()
        {
            // The pointer and step are reset before the native query, so the next WorkRetryReceipt
            // starts from the first receipt and sends a retry at once.
            mReceiptPtrIndex = 0;
            mRetryPurchaseStep = ProcStep.ProcStep_None;
            mPurchaseProcess = PurchaseProcess.ReqQuery;


            AndroidJavaClass jc = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
            jc.CallStatic("PurchaseReqQuery");
        }

        //!< 7.0. 결제 처리를 위한 상품 정보 요청
        //!< Server로부터 주고받은 모든 상품 정보를 조회
        public void PurchaseReqInfomation()
        {
            List<string> _billingCodeList = new List<string>();
            Dictionary<int, RushProduct> product = shopManager.Instance.pDict;

            foreach (int key in product.Keys)
            {
                RushProduct rushProduct = product[key];

                //!< To check condition that StoreID is same with iOSUtil.STORE_TYPE
                if ((int)rushProduct.storeID == iOSUtil.STORE_TYPE)
                {
                    _billingCodeList.Add(rushProduct.BillingCode);
                }
            }

            AndroidJavaClass jc = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
            jc.CallStatic("PurchaseReqInfomation");
        }


        public void PurchaseReqRelease()
        {
			// Clearing mIsInit lets InitializePurchase run its native setup again after a release.
			if( mIsInit == true ) {
	            mIsInit = false;
	            
	            AndroidJavaClass jc = new AndroidJavaClass("com.cyletix.kartriderrush.core.natives");
	            jc.CallStatic("PurchaseReqRelease");
			}
        }

        /// <summary>
        /// 저장 ByPass 방식으로 구현
        /// </summary>
        public int mReceiptPtrIndex;                        //!< for문에 처리하면 응답시간 때문에 에러가 발생함.
        public ProcStep mLoadingStep;                       //!< 진행중인 결제 복구를 결제하는 상태 값
        /// <summary>
        /// Set by PurchaseReqQuery, WorkRetryReceipt, ReTryPurchase, SetProcess and SetProcessDone;
        /// it drives the switch in WorkRetryReceipt.
        /// </summary>
        public ProcStep mRetryPurchaseStep;                 //!< 미반영 결제 복구를 결제하는 상태 값

        #region Variable Group

        /// <summary>
        /// Insertion order, from loading or from new purchases, is the order GetNextReceipt walks.
        /// Removing an entry shifts later ones down, which SetProcess makes up for.
        /// </summary>
        private List<RSReceipt> mReceipt;               //!< 진행 중
        /// <summary>
        /// Null until SetProdInfoByJson runs; the XML path can leave null slots.
        /// </summary>
        private RSShop[] mProducts;                     //!< 매장 판매 현황 아이템 목록
        private bool mIsInit = false;                   //!< 초기화
        /// <summary>
        /// Guards the product list only; mIsInit guards native purchase setup.
        /// </summary>
        private bool bIsInit = false;

        /// <summary>
        /// Stamped when a retry request is sent and read only by IsTimeout.
        /// </summary>
        private float mfRequestStartTime;
        private string base64EncodedPublicKey = string.Empty;               //!< 스토어에서 할당받은 키

        public bool mIsPurchase;
        #endregion

        #region Path
        public int nBuyProductID;

        /// <summary>
        /// File paths are built by appending to this string, so it must keep its trailing slash.
        /// Changing it after construction skips the directory creation.
        /// </summary>
        public string PROCESS_DIR = Application.persistentDataPath + "/proc/";
        public string DONE_DIR = Application.persistentDataPath + "/done/";
        #endregion
    }
}
