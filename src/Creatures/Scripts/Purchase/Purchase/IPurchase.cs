using System;
using creatures;

#if UNITY_IPHONE
#endif

public abstract class IPurchase 
{
	public abstract bool IsInitializedPurchase { get; }

	public abstract void InitializePurchase();
	public abstract void PurchaseGood(int storeTableId, int eventId);

	public IPurchase()
	{
		Util.LOG.DebugUI(" IPurchase.cs> IPurchase() : Purchase Module Create : " + this.ToString());
		
		// purchase module 생성
		InitializePurchase();
	}

	protected static string readIOSReceipt(string originalReceiptUrl)
	{
		string base64Receipt = string.Empty;

		if (originalReceiptUrl.StartsWith("file://"))
		{
			base64Receipt = originalReceiptUrl.Substring("file://".Length);
		}
		else
		{
			base64Receipt = originalReceiptUrl;
		}

		return Convert.ToBase64String(System.IO.File.ReadAllBytes(base64Receipt));
	}	   
}
