// Stands in for Stan's Assets IOS Native (IOSInAppPurchaseManager, IOSProductTemplate, IOSStoreKitResult,
// InAppPurchaseState, ISN_Security, ISN_LocalReceiptResult, GameCenterManager, GK_Player) as UMIosPurchase and
// OptionSettingView use it. LoadStore answers that the store is loaded with every registered product available;
// BuyProduct answers Failed with StoreKit's "payment not allowed" (code 4) unless a test marked the product paid
// (see StoreStandIn), and then Purchased, the transaction going into the local receipt. No Game Center player is signed in.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using SA.Common.Models;
using SA.Common.Pattern;

public enum InAppPurchaseState
{
	Purchased,
	Restored,
	Deferred,
	Failed,
}

public class IOSProductTemplate
{
	public bool IsAvaliable { get; private set; }

	public IOSProductTemplate(bool isAvaliable)
	{
		IsAvaliable = isAvaliable;
	}
}

public class IOSStoreKitResult : Result
{
	public string ProductIdentifier { get; private set; }
	public InAppPurchaseState State { get; private set; }
	public string TransactionIdentifier { get; private set; }

	public IOSStoreKitResult(string productIdentifier, InAppPurchaseState state, string transactionIdentifier)
	{
		ProductIdentifier = productIdentifier;
		State = state;
		TransactionIdentifier = transactionIdentifier;
	}

	public IOSStoreKitResult(string productIdentifier, Error error) : base(error)
	{
		ProductIdentifier = productIdentifier;
		State = InAppPurchaseState.Failed;
	}
}

public class IOSInAppPurchaseManager : Singleton<IOSInAppPurchaseManager>
{
	// StoreKit 오류 번호
	private const int ERROR_UNKNOWN = 0;
	private const int ERROR_PAYMENT_NOT_ALLOWED = 4;

	public static event Action<Result> OnStoreKitInitComplete;
	public static event Action<IOSStoreKitResult> OnTransactionComplete;

	private readonly List<string> _productIds = new List<string>();
	private readonly List<IOSProductTemplate> _products = new List<IOSProductTemplate>();
	private readonly List<IOSStoreKitResult> _paidTransactions = new List<IOSStoreKitResult>();

	public bool IsStoreLoaded { get; private set; }
	public List<IOSProductTemplate> Products { get { return _products; } }

	// 영수증에 들어갈 결제된 거래
	internal List<IOSStoreKitResult> PaidTransactions { get { return _paidTransactions; } }

	public void AddProductId(string productId)
	{
		if (!_productIds.Contains(productId))
		{
			_productIds.Add(productId);
		}
	}

	public void LoadStore(bool forceLoad)
	{
		_products.Clear();
		foreach (string id in _productIds)
		{
			_products.Add(new IOSProductTemplate(true));
		}
		IsStoreLoaded = true;
		if (OnStoreKitInitComplete != null)
		{
			OnStoreKitInitComplete(new Result());
		}
	}

	public void BuyProduct(string productId)
	{
		IOSStoreKitResult result;
		if (!IsStoreLoaded || !_productIds.Contains(productId))
		{
			result = new IOSStoreKitResult(productId, new Error(ERROR_UNKNOWN, "Product is not available: " + productId));
		}
		else if (StoreStandIn.IsPaid(productId))
		{
			result = new IOSStoreKitResult(productId, InAppPurchaseState.Purchased, StoreStandIn.NextTransactionId());
			_paidTransactions.Add(result);
		}
		else
		{
			result = new IOSStoreKitResult(productId, new Error(ERROR_PAYMENT_NOT_ALLOWED, "Payment is not allowed on this device"));
		}
		if (OnTransactionComplete != null)
		{
			OnTransactionComplete(result);
		}
	}
}

public class ISN_LocalReceiptResult
{
	public byte[] Receipt { get; private set; }
	public string ReceiptString { get; private set; }

	public ISN_LocalReceiptResult(byte[] receipt)
	{
		Receipt = receipt;
		ReceiptString = (receipt == null) ? null : Convert.ToBase64String(receipt);
	}
}

public class ISN_Security : Singleton<ISN_Security>
{
	private const int ERROR_NO_RECEIPT = 0;

	public static event Action<ISN_LocalReceiptResult> OnReceiptLoaded;
	public static event Action<Result> OnReceiptRefreshComplete;

	// 결제된 거래가 없으면 영수증도 없다 (null)
	public void RetrieveLocalReceipt()
	{
		if (OnReceiptLoaded != null)
		{
			OnReceiptLoaded(new ISN_LocalReceiptResult(BuildReceipt()));
		}
	}

	public void StartReceiptRefreshRequest()
	{
		Result result = (BuildReceipt() != null) ? new Result() : new Result(new Error(ERROR_NO_RECEIPT, "No receipt on this device"));
		if (OnReceiptRefreshComplete != null)
		{
			OnReceiptRefreshComplete(result);
		}
	}

	// 영수증: 결제된 거래 목록의 JSON
	private static byte[] BuildReceipt()
	{
		List<IOSStoreKitResult> paid = IOSInAppPurchaseManager.Instance.PaidTransactions;
		if (paid.Count == 0)
		{
			return null;
		}
		List<Dictionary<string, string>> inApp = new List<Dictionary<string, string>>();
		foreach (IOSStoreKitResult transaction in paid)
		{
			inApp.Add(new Dictionary<string, string>
			{
				{ "product_id", transaction.ProductIdentifier },
				{ "transaction_id", transaction.TransactionIdentifier },
			});
		}
		string json = JsonConvert.SerializeObject(new Dictionary<string, object> { { "in_app", inApp } });
		return Encoding.UTF8.GetBytes(json);
	}
}

public class GK_Player
{
	public string Id { get; private set; }
}

public static class GameCenterManager
{
	public static bool IsPlayerAuthenticated { get { return false; } }
	public static GK_Player Player { get { return null; } }
}
