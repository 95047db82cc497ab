/*
 * Parses a purchase result string, sends its receipt to the server and keeps a copy in PlayerPrefs
 * until it is removed. A result has the form order<order>receipt, with an optional third
 * <order>transaction part. sendAndSaveReceipt splits the result. sendReceipt sends the receipt in
 * 250-byte UTF-8 pieces and then asks for a balance refresh. saveReceipt appends the record to one
 * stored string whose records end with <span>, and removeReceipt rebuilds that string without the
 * matching records.
 */
using UnityEngine;
using System.Text;

public class IAPHelper
{
    const string SPLIT_PARAM = "<span>";
    /// <summary>
    /// Split takes separators as a string array, so they are also kept in array form.
    /// </summary>
    static string[] SPLIT_PARAM_ARR = new string[] {"<span>"};
    const string ORDER_PARAM = "<order>";
    public static string[] ORDER_PARAM_ARR = new string[] { "<order>" };
    const string TRANSACTION_PARAM = "<tid>";
    const string RECEIPTS_KEY = "receipts";
    /// <summary>
    /// Order id from the latest sendAndSaveReceipt call; null until one has run.
    /// </summary>
    private string m_recentOrderId;
    private static IAPHelper m_instance;
    public static IAPHelper Ins
    {
        get
        {
            if (m_instance == null)
                m_instance = new IAPHelper();
            return m_instance;
        }
    }
    
    public string recentOrderId
    {
        get
        {
            return m_recentOrderId;
        }
    }

    public void sendAndSaveReceipt(string receipt)
    {        
        // The input needs at least one <order> separator, because index 1 is read unconditionally.
        // Example: "A<order>B<order>T" gives order A, receipt B and transaction T, while
        // "A<order>B" leaves the transaction empty.
        string[] strArr = receipt.Split(ORDER_PARAM_ARR, System.StringSplitOptions.None);
		m_recentOrderId = strArr[0];
        string productId = strArr[1];		
        string transactionId = string.Empty;
        if (strArr.Length >= 3)
            transactionId = strArr[2];

        // The stored copy stays until removeReceipt matches it by order id or transaction id.
        sendReceipt(productId, transactionId);
        saveReceipt(productId, m_recentOrderId, transactionId);
    }

    private void saveReceipt(string receipt, string orderId, string transactionId)
    {
        string receiptsStr = PlayerPrefs.GetString(RECEIPTS_KEY);
        if (receiptsStr == null)
            receiptsStr = string.Empty;
        // Each record is order<order>receipt, plus <order>transaction when one is given, and
        // always ends with <span>, so the stored string ends with a separator.
        if (string.IsNullOrEmpty(transactionId))
            receiptsStr = receiptsStr + orderId + ORDER_PARAM + receipt + SPLIT_PARAM;
        else
            receiptsStr = receiptsStr + orderId + ORDER_PARAM + receipt + ORDER_PARAM + transactionId + SPLIT_PARAM;

        PlayerPrefs.SetString(RECEIPTS_KEY, receiptsStr);
    }

    public void cleanSavedReceipt()
    {       
        PlayerPrefs.SetString(RECEIPTS_KEY, string.Empty);
    }

    private string[] getUnsentReceipts()
    {
        string receiptsStr = PlayerPrefs.GetString(RECEIPTS_KEY);
        if (!string.IsNullOrEmpty(receiptsStr))
        {
            // Because every record ends with <span>, the last element here is an empty string;
            // null is returned when nothing is stored.
            string[] receiptsArr = receiptsStr.Split(SPLIT_PARAM_ARR, System.StringSplitOptions.None);
            return receiptsArr;
        }
        return null;
    }

    public void checkUnsentReceipt()
    {
    }

    /// <summary>
    /// remove iap receipt
    /// </summary>
    /// <param name="orderId"></param>
    /// <param name="transactionId">ios内购传 transaction_id 安卓GP传purchaseToken，其他渠道不传</param>
    public void removeReceipt(string orderId, string transactionId)
    {        
        if (string.IsNullOrEmpty(orderId))
        {
            Logger.Log("removeReceipt orderId is empty:" + orderId);
            return;
        }

        string receiptsStr = PlayerPrefs.GetString(RECEIPTS_KEY);
        if (receiptsStr == null)
        {
            Logger.Log("removeReceipt no receipt data exist");
            return;
        }
        // Kept records are written back in the same format; the empty element after the final
        // <span> is skipped.
        string[] receiptsArr = receiptsStr.Split(SPLIT_PARAM_ARR, System.StringSplitOptions.None);
        string receipt = null;
        string tmpOrderId = null;
        string tmpTransactionId = null;
        string element = null;
        string newReceiptsStr = string.Empty;
        for (int i = 0; i < receiptsArr.Length; i++)
        {
            element = receiptsArr[i];
            if (string.IsNullOrEmpty(element))
                continue;

            string[] productInfo = element.Split(ORDER_PARAM_ARR, System.StringSplitOptions.None);
            if (productInfo.Length > 0)
            {
                tmpOrderId = productInfo[0];
                receipt = productInfo[1];

                // A record with a transaction id is removed only when that id equals
                // transactionId, and its order id is not compared; a record without one is removed
                // only when its order id equals orderId.
                if (productInfo.Length >= 3)
                {
                    tmpTransactionId = productInfo[2];
                    if (tmpTransactionId == transactionId) {
						Logger.Log("remove iap order:" + tmpOrderId + "\n tid:" + tmpTransactionId + "\n receipt:" + receipt);
                        continue;
                    }    
						                    
					newReceiptsStr = newReceiptsStr + tmpOrderId + ORDER_PARAM + receipt + ORDER_PARAM + tmpTransactionId + SPLIT_PARAM;
                }
                else if (tmpOrderId == orderId)
                {
                    Logger.Log("remove iap order:" + tmpOrderId + "\n receipt:" + receipt);
                }
                else
                {                    
                    newReceiptsStr = newReceiptsStr + tmpOrderId + ORDER_PARAM + receipt + SPLIT_PARAM;
                }

            }
        }
        // The rebuilt string replaces the stored one even when no record matched.
        PlayerPrefs.SetString(RECEIPTS_KEY, newReceiptsStr);

        Logger.Log("removed iap order end");
    }

    private void sendReceipt(string receipt, string transactionId)
    {
		byte[] bytesFromString = Encoding.UTF8.GetBytes(receipt);
		int bytesLength = bytesFromString.Length;
        Logger.Log("[iap] sendReceipt byteslen:" + bytesLength);
        // Example: 600 bytes gives sep 2 and remainder 100, so sep becomes 3 and the pieces are
        // 250, 250 and 100; 500 bytes gives sep 2 and remainder 0, so the last piece is a full
        // 250.
        if ( bytesLength <= 250)
        {
            CGAppStorePayReceipt msg = new CGAppStorePayReceipt();
            msg.receipt = receipt;
            NetworkProxy.SendMsg(msg, false, true);
        }
        else
        {
            int sep = bytesLength / 250;
            int remainder = bytesLength % 250;
            if (remainder != 0) sep++;
            else remainder = 250;
            for (int i = 0; i < sep; i++)
            {
                if (i == sep - 1)
                {
                    byte[] copys = new byte[remainder];
                    System.Array.Copy(bytesFromString, i * 250, copys, 0, remainder);
                    string str = Encoding.UTF8.GetString(copys);
                    CGAppStorePayReceipt msg = new CGAppStorePayReceipt();
                    msg.receipt = str;
                    NetworkProxy.SendMsg(msg, false, true);
                }
                else
                {
                    byte[] copys = new byte[250];
					System.Array.Copy(bytesFromString, i * 250, copys, 0, 250);                    
                    string str = Encoding.UTF8.GetString(copys);
                    CGAppStorePayReceipt msg = new CGAppStorePayReceipt();
                    msg.receipt = str;
                    NetworkProxy.SendMsg(msg, false, true);
                }   
            }
        }
        
        // The refresh request goes out once after all receipt pieces, carrying the transaction id
        // as its order id.
        sendRefreshMsg(transactionId);
    }

    private static void sendRefreshMsg(string transactionId)
    {
        CGRefreshBalanceReq refreshBalanceReq = new CGRefreshBalanceReq();
        refreshBalanceReq.orderID = transactionId;
        refreshBalanceReq.paymentType = string.Empty;
        refreshBalanceReq.nonce = string.Empty;
        refreshBalanceReq.paymentSeq = string.Empty;
        refreshBalanceReq.signData = string.Empty;
        refreshBalanceReq.signature = string.Empty;
        NetworkProxy.SendMsg(refreshBalanceReq, true, false);
    }

}
