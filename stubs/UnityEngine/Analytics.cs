// Stand-in for UnityEngine.Analytics: transactions are recorded in memory.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static readonly List<string> Transactions = new List<string>();

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            Transactions.Add(productId + " " + amount + " " + currency);
            return AnalyticsResult.Ok;
        }
    }
}
