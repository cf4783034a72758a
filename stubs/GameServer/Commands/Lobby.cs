// Stand-in servers, commands of the lobby's own screens: the coupon box of the options (COUPON_CHECK). The coupons the
// server accepts are the server data "coupons" (Data/lobby.json); one the account has used ("used_coupons") is refused.
using System.Collections.Generic;

namespace GameServer
{
	using creatures;

	static class LobbyCommands
	{
		[Command(ServerKind.Game, C2S_Command.COUPON_CHECK)]
		static void CouponCheck(Call call)
		{
			string code = call.Request.coupon_code;
			if (string.IsNullOrEmpty(code))
			{
				call.Fail(ErrorCode.kEmptyCouponCode);
				return;
			}
			if (!call.Account.Get("coupons", new List<string>()).Contains(code))
			{
				call.Fail(ErrorCode.kInvalidCouponCode);
				return;
			}
			List<string> used = call.Account.Get("used_coupons", new List<string>());
			if (used.Contains(code))
			{
				call.Fail(ErrorCode.kUsedCouponCode);
				return;
			}
			used.Add(code);
			call.Account.Set("used_coupons", used);
		}
	}
}
