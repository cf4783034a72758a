// Stands in for Stan's Assets Ultimate Mobile billing (UM_InAppPurchaseManager, UM_BillingConnectionResult,
// UM_PurchaseResult) as UMGooglePurchase uses it: Connect() reaches the store (see StoreStandIn) and answers
// OnServiceConnected with success. TestSetPaid is the test hook that marks a product paid.
using System;

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_PurchaseResult
{
}

public class UM_InAppPurchaseManager
{
	private static readonly UM_InAppPurchaseManager _client = new UM_InAppPurchaseManager();

	public static UM_InAppPurchaseManager Client { get { return _client; } }

	public event Action<UM_BillingConnectionResult> OnServiceConnected;

	public bool IsConnected { get; private set; }

	public void Connect()
	{
		IsConnected = true;
		AndroidInAppPurchaseManager.Client.SetConnected();
		if (OnServiceConnected != null)
		{
			OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
		}
	}

	// 테스트 전용: 그 상품의 구매를 결제된 것으로 (isPaid false 면 다시 미결제로) 만든다. 게임과 host 는 부르지 않는다.
	public static void TestSetPaid(string productId, bool isPaid = true)
	{
		StoreStandIn.SetPaid(productId, isPaid);
	}
}
