// Stands in for Stan's Assets Android Native billing (AndroidInAppPurchaseManager, AndroidInventory, GoogleProductTemplate,
// GooglePurchaseTemplate, BillingResult, AndroidNativeSettings) as UMGooglePurchase uses it. Once connected (through
// UM_InAppPurchaseManager.Connect) the store lists the registered products; Purchase answers unpaid (IsSuccess false)
// unless a test marked the product paid (see StoreStandIn), and then the purchase stays in the inventory until consumed.
using System;
using System.Collections.Generic;

public class AndroidNativeSettings
{
	private static readonly AndroidNativeSettings _instance = new AndroidNativeSettings();

	public static AndroidNativeSettings Instance { get { return _instance; } }

	public string base64EncodedPublicKey;
}

public class GoogleProductTemplate
{
	public string SKU { get; set; }
}

public class GooglePurchaseTemplate
{
	public string OrderId;
	public string SKU;
	public string Token;
}

public class BillingResult
{
	public bool IsSuccess { get; private set; }
	public GooglePurchaseTemplate Purchase { get; private set; }

	public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase)
	{
		IsSuccess = isSuccess;
		Purchase = purchase;
	}
}

public class AndroidInventory
{
	private readonly List<GoogleProductTemplate> _products = new List<GoogleProductTemplate>();
	private readonly List<GooglePurchaseTemplate> _purchases = new List<GooglePurchaseTemplate>();

	public List<GoogleProductTemplate> Products { get { return _products; } }
	public List<GooglePurchaseTemplate> Purchases { get { return _purchases; } }

	public bool IsProductPurchased(string SKU)
	{
		return _purchases.Exists(p => p.SKU == SKU);
	}
}

public class AndroidInAppPurchaseManager
{
	private static readonly AndroidInAppPurchaseManager _client = new AndroidInAppPurchaseManager();

	public static AndroidInAppPurchaseManager Client { get { return _client; } }

	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;

	private readonly List<string> _productIds = new List<string>();
	private readonly AndroidInventory _inventory = new AndroidInventory();
	private bool _isConnected;

	public AndroidInventory Inventory { get { return _inventory; } }

	internal void SetConnected()
	{
		_isConnected = true;
	}

	public void AddProduct(string SKU)
	{
		if (!_productIds.Contains(SKU))
		{
			_productIds.Add(SKU);
		}
	}

	// 연결 전이면 실패로 답한다
	public void RetrieveProducDetails()
	{
		if (_isConnected)
		{
			_inventory.Products.Clear();
			foreach (string sku in _productIds)
			{
				_inventory.Products.Add(new GoogleProductTemplate { SKU = sku });
			}
		}
		if (ActionRetrieveProducsFinished != null)
		{
			ActionRetrieveProducsFinished(new BillingResult(_isConnected, null));
		}
	}

	public void Purchase(string SKU)
	{
		BillingResult result;
		if (_isConnected && StoreStandIn.IsPaid(SKU))
		{
			GooglePurchaseTemplate purchase = new GooglePurchaseTemplate
			{
				OrderId = StoreStandIn.NextTransactionId(),
				SKU = SKU,
				Token = Guid.NewGuid().ToString("N"),
			};
			_inventory.Purchases.Add(purchase);
			result = new BillingResult(true, purchase);
		}
		else
		{
			result = new BillingResult(false, null);
		}
		if (ActionProductPurchased != null)
		{
			ActionProductPurchased(result);
		}
	}

	public void Consume(string SKU)
	{
		_inventory.Purchases.RemoveAll(p => p.SKU == SKU);
	}
}
