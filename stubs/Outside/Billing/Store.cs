// Stand-in for the billing store under the game's IAP.InAppManager: answers unpaid unless a test sets AnswerPaid.
using System;

namespace Billing
{
    public static class Store
    {
        public static bool AnswerPaid = false;

        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            Console.WriteLine("Billing: " + productId + (AnswerPaid ? " paid" : " unpaid"));
            onResult(productId, AnswerPaid);
        }

        public static void Reset() { AnswerPaid = false; }
    }
}
