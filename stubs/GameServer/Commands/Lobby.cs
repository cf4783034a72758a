// Stand-in servers, commands of the lobby's own screens: the coupon box of the options (COUPON_CHECK). The coupons the
// server accepts are the server data "coupons" (Data/lobby.json: the code and the items its mail brings); one the
// account has used ("used_coupons") is refused.
using System.Collections.Generic;

namespace GameServer
{
	using creatures;

	/// <summary> a coupon the server accepts: its code and the items of its reward mail </summary>
	public sealed class Coupon
	{
		public string code;
		public List<int> item_type = new List<int>();
		public List<int> item_value = new List<int>();
	}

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
			Coupon coupon = call.Account.Get("coupons", new List<Coupon>()).Find(c => c.code == code);
			if (coupon == null)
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

			// its reward by mail, as the game tells the player
			Response.Mail mail = new Response.Mail();
			mail.type = 27;     // CouponReward
			mail.title = string.Empty;
			mail.content = string.Empty;
			mail.item_type = coupon.item_type;
			mail.item_value = coupon.item_value;
			GuildCommands.SendMail(call.Account, mail);
		}
	}
}
