// Stand-in for the app store's billing service: every real-money purchase answers unpaid; only a test's own call to SetAnswerPaid makes it answer paid.
using System;
using UnityEngine;

namespace Billing
{
	public static class StoreBilling
	{
		static bool s_AnswerPaid;

		public static void SetAnswerPaid(bool paid)
		{
			s_AnswerPaid = paid;
		}

		public static void Purchase(string productId, Action<string, bool> onResult)
		{
			Debug.Log("StoreBilling.Purchase " + productId + (s_AnswerPaid ? ": paid" : ": unpaid"));
			onResult(productId, s_AnswerPaid);
		}
	}
}
