// Stands in for the Oblerex (Vietnam) native SDK bridge OblerexNativeProxy, which OblerexPurchase (Zalo wallet),
// InviteSNSFriendsListPopup (Zalo/Facebook invites) and OptionSettingView (customer support) call. This device has
// neither the Oblerex SDK nor an SNS account: each call is taken and logged, nothing opens, no payment is made and
// nothing answers back.
using UnityEngine;

public static class OblerexNativeProxy
{
	public static void ShowWallet(string snsId, int amount, string productId, string transId, string description)
	{
		NoService("ShowWallet " + productId + " " + amount + " " + transId);
	}

	public static void ShowWalletDirectSMS(string snsId, int amount, string productId, string transId, string description)
	{
		NoService("ShowWalletDirectSMS " + productId + " " + amount + " " + transId);
	}

	public static void ShowCustomerSupport()
	{
		NoService("ShowCustomerSupport");
	}

	public static void InitializeOpenInviteFriendsPopup()
	{
		NoService("InitializeOpenInviteFriendsPopup");
	}

	public static void InviteFriendsFacebook()
	{
		NoService("InviteFriendsFacebook");
	}

	public static void InviteFriendsZalo()
	{
		NoService("InviteFriendsZalo");
	}

	private static void NoService(string call)
	{
		Debug.Log("OblerexNativeProxy." + call + ": no Oblerex SDK on this device");
	}
}
