// Stands in for the OneStore in-app purchase plug-in's manager. Purchases answer unpaid: the store
// holds no unconsumed purchase, so fetching finds none. It keeps the receipts the game caches until
// their consume.
using System.Collections.Generic;

public class OneStoreIapManager
{
    public static readonly OneStoreIapManager Instance = new OneStoreIapManager();

    private readonly Dictionary<string, string> m_dictReceipts = new Dictionary<string, string>();

    public void CachePayData(string txid, string receipt)
    {
        if (!string.IsNullOrEmpty(txid))
        {
            m_dictReceipts[txid] = receipt;
        }
    }

    /// <summary>Asks the store for purchases not yet consumed; the stand-in's store has none.</summary>
    public void FetchUnConsumeData()
    {
    }

    /// <summary>Consumes the purchase: its cached receipts are dropped.</summary>
    public void OnConsume(string productId)
    {
        m_dictReceipts.Clear();
    }
}
