// Stand-in for UnityEngine.Analytics.Analytics: records the purchases reported; nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>The transactions reported, oldest first.</summary>
        public static readonly List<(string productId, decimal amount, string currency)> Transactions = new List<(string productId, decimal amount, string currency)>();

        public static void Transaction(string productId, decimal amount, string currency) { Transactions.Add((productId, amount, currency)); }
    }
}
