// Plain stand-in for the app store's billing service. No store is reachable, so every purchase comes back
// unpaid; only a test's own call to PayNextPurchaseForTest makes the next one come back paid.
using System;

namespace UnityEngine.Purchasing
{
	public static class Store
	{
		static bool payNext;

		public static void PayNextPurchaseForTest() { payNext = true; }

		/// <summary>Asks the store for the product; true only when it was paid for.</summary>
		public static bool Buy(string productId)
		{
			bool paid = payNext;
			payNext = false;
			Console.WriteLine("[store] " + productId + ": " + (paid ? "paid" : "not paid"));
			return paid;
		}
	}
}
