// Stands in for the Android native bridge AndroidProxy.Call(method, args...), which MJPurchase ("MJ_Payment") and
// BackButtonController ("MJ_Exit") call. This device has no MJ (China) SDK: the call is taken and logged, no payment is
// made and nothing answers back.
using UnityEngine;

public static class AndroidProxy
{
	public static void Call(string method, params string[] args)
	{
		Debug.Log("AndroidProxy.Call " + method + "(" + string.Join(", ", args) + "): no native SDK on this device");
	}
}
