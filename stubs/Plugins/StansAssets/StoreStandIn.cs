// Part of the stand-in for Stan's Assets billing (Ultimate Mobile, Android Native, IOS Native): the one store behind
// them. It is reachable and knows every product the game registers, but no purchase is paid: a purchase answers
// unpaid unless a test has marked that product paid through UM_InAppPurchaseManager.TestSetPaid (nothing in the game
// or the host calls it).
using System.Collections.Generic;

internal static class StoreStandIn
{
	private static readonly HashSet<string> _paidProducts = new HashSet<string>();
	private static int _lastTransactionNo;

	internal static void SetPaid(string productId, bool isPaid)
	{
		if (isPaid)
		{
			_paidProducts.Add(productId);
		}
		else
		{
			_paidProducts.Remove(productId);
		}
	}

	internal static bool IsPaid(string productId)
	{
		return productId != null && _paidProducts.Contains(productId);
	}

	internal static string NextTransactionId()
	{
		_lastTransactionNo++;
		return "STANDIN." + _lastTransactionNo.ToString("D8");
	}
}
