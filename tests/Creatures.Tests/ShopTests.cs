using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;
using Response = creatures.Response;

namespace Creatures.Tests
{
	// E1-E8: the shop, the in-app purchase, the gachas and the event popups, from the lobby as a player reaches them
	public class ShopTests
	{
		const string ShopView = "UI Root/LayoutRoot/3_ContentView/83_ShopItemView";
		const string Shop = "UI Root/PopupUIInitializer/61_ShopPopup";
		const string Rows = Shop + "/999_SimpleInfoParent";
		const string SystemPopup = "UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)";
		const string TopUserInfo = "UI Root/LayoutRoot/1_TopUserInfo";

		// a fresh guest in the lobby (KOR: the terms first), every tutorial done so that the shop shows its own lists
		static Game ToLobby(params string[] settings)
		{
			return ToLobby(null, settings);
		}

		// the same, the account first changed by the test (its VIP grade ...)
		static Game ToLobby(System.Action<Account> change, params string[] settings)
		{
			StandInServer server = new StandInServer();
			if (change != null)
			{
				change(server.Account);
			}
			Response.MyInfo info = server.Account.MyInfo;
			info.clear_tutorial = new List<bool>();
			for (int i = 0; i < (int)TutorialNo.Count; i++)
			{
				info.clear_tutorial.Add(true);
			}
			Game game = Game.StartServer(server, settings);
			game.WaitFor("UI Root/TouchToStart");
			game.Do("click UI Root/TouchToStart");
			if (game.WaitFor("UI Root/TermsPopup", 2f))
			{
				game.Do("click UI Root/TermsPopup/0_Service");
				game.Do("click UI Root/TermsPopup/1_Personal");
				game.Do("click UI Root/TermsPopup/2_Agree");
			}
			game.EnterLobby();
			return game;
		}

		static string Label(string path)
		{
			GameObject go = GameObject.Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UILabel>().text;
		}

		// a row's name in the Korean localized table (TableDataLocalize/<table>_Korean)
		static string KoreanName(string table, int no)
		{
			string path = System.IO.Path.Combine(Folders.TableData, "..", "TableDataLocalize", table + "_Korean.txt");
			string[] lines = System.IO.File.ReadAllLines(path);
			int column = System.Array.IndexOf(lines[0].Split('\t'), "name");
			foreach (string line in lines)
			{
				string[] cells = line.Split('\t');
				if (cells[0] == no.ToString())
				{
					return cells[column];
				}
			}
			return null;
		}

		// the shop tab, then a shop of the shop view, until that row is listed
		static void OpenShop(Game game, string button, string row)
		{
			game.Do("click UI Root/LayoutRoot/2_TabView/83_Shop");
			Assert.True(game.WaitFor(ShopView));
			game.Do("click " + ShopView + "/" + button);
			Assert.True(game.WaitFor(Rows + "/" + row), game.Show(Shop));
		}

		// E1: gold bought with gems; the 11-creature gacha refused for want of gems, and the charge shop offered instead;
		// the shops whose lists the server adds to: the story shop's box refused for want of tokens, the advent GM tool
		// shop's product (the seed's) bought with advent points, the guild master's gift bought from the guild's gold
		[Fact]
		public void ShopSellsGoldForGemsAndSendsTheShortToTheChargeShop()
		{
			using (Game game = ToLobby(account => { account.MyInfo.token = 50; account.MyInfo.advent_point = 300; account.MyInfo.gem = 200; }))
			{
				OpenShop(game, "2_GambleShopButton", "521100002");
				Assert.Equal("영웅 11연 뽑기", Label(Rows + "/521100002/1_ItemName"));
				Assert.Equal("300", Label(Rows + "/521100002/3_Price"));
				game.Do("click " + Rows + "/521100002");
				Assert.Contains(Localization.Get("Cont_NotEnoughGem"), Label(SystemPopup + "/2_Message"));
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitFor(Rows + "/521200001"));
				Assert.Equal(Localization.Get("Title_PremiumShop"), Label(Shop + "/1_TitleLabel"));
				Assert.Equal(200, game.Server.Account.MyInfo.gem);

				game.Do("click " + Shop + "/0_HomeButton");
				game.Do("click " + ShopView + "/4_EventShopButton");
				Assert.True(game.WaitFor(Shop + "/8_NoData"));    // no special box on sale
				game.Do("click " + Shop + "/7_Tab4List/2_Tab");
				Assert.True(game.WaitFor(Rows + "/521100005"));
				Assert.Equal("골드 10000", Label(Rows + "/521100005/1_FirstTitle"));
				Assert.Equal("100", Label(Rows + "/521100005/2_Price"));
				game.Do("click " + Rows + "/521100005");
				Assert.Equal("100", Label(SystemPopup + "/98_CostValue"));
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitUntil(() => Label(TopUserInfo + "/3_Gold") == "15,000"), game.Show(TopUserInfo));
				Assert.Equal("100", Label(TopUserInfo + "/4_Gem"));
				Assert.Equal("15,000", Label(Shop + "/3_Value_1"));
				Assert.Equal(100, game.Server.Account.MyInfo.gem);

				game.Do("click " + Shop + "/0_HomeButton");
				game.Do("click " + ShopView + "/5_StoryShopButton");
				Assert.True(game.WaitFor(Rows + "/521100012"));
				game.Do("click " + Rows + "/521100012");
				Assert.Contains(Localization.Get("kInsufficientToken"), Label(SystemPopup + "/2_Message"));
				game.Do("click " + SystemPopup + "/3_DoneButton");

				game.Do("click " + Shop + "/0_HomeButton");
				game.Do("click " + ShopView + "/6_AdventShopButton");
				Assert.True(game.WaitFor(Rows + "/521100013"));
				game.Do("click " + Shop + "/6_Tab3List/2_Tab");
				Assert.True(game.WaitFor(Rows + "/521100022"), game.Show(Shop));
				game.Do("click " + Rows + "/521100022");
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitUntil(() => Label(Shop + "/3_Value_1") == "0"), game.Show(Shop));
				Assert.Equal(1009, game.Server.Account.State.creature_list[game.Server.Account.State.creature_list.Count - 1].creature_data_id);

				game.Do("click " + Shop + "/99_Cancel");
				game.Do("click UI Root/LayoutRoot/2_TabView/50_Guild");
				game.Do("click UI Root/LayoutRoot/3_ContentView/50_GuildMain/15_BtnGuildShop");
				Assert.True(game.WaitFor(Rows + "/521300006"), game.Show(Shop));
				game.Do("click " + Shop + "/6_Tab3List/3_Tab");
				Assert.True(game.WaitFor(Rows + "/521300005/12_LeftTime"), game.Show(Shop));
				Assert.Equal("남은 구매 2회", Label(Rows + "/521300005/12_LeftTime"));
				game.Do("click " + Rows + "/521300005");
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitUntil(() => GameObject.Find(SystemPopup + "/1_Title") != null && Label(SystemPopup + "/1_Title") == Localization.Get("Title_PurchasedItem")), game.Show());
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitUntil(() => Label(Rows + "/521300005/12_LeftTime") == "남은 구매 1회"), game.Show(Shop));
				Assert.Equal("15,000", Label(Shop + "/3_Value_1"));
				Assert.Equal(15000, game.Server.Account.State.my_guild_info.gold);
				Assert.Equal(new List<int> { 50 }, game.Server.Account.State.mails[game.Server.Account.State.mails.Count - 1].item_value);
			}
		}

		// E2: a ruby product of the charge shop goes to the store through PurchaseManager; the store answers unpaid; paid,
		// its receipt check decides;
		// E1: on the way, a package row's question button shows the package (the server's name and contents, the row's
		// price), and its buy button does what the row does
		[Fact]
		public void ChargeShopPurchaseGetsATransactionAndEndsUnpaidAtTheStore()
		{
			const string info = "UI Root/PopupUIInitializer/62_PackageInfoPopup";
			using (Game game = ToLobby())
			{
				OpenShop(game, "3_ChargeShopButton", "521100014");
				game.Do("click " + Rows + "/521200016/13_QuestionButton");
				Assert.Equal("겨울 한정 패키지", Label(info + "/1_PackageName"));
				Assert.Equal("500", Label(info + "/5_Portrait/0_Slot/SlotSprite(Clone)/2_Value"));
				Assert.Equal("ui_icon_1009", GameObject.Find(info + "/5_Portrait/1_Slot/Portrait(Clone)/1_SlotSprite").GetComponent<UISprite>().spriteName);
				Assert.Equal("5,900", Label(info + "/3_BuyBtn/0_Price"));
				game.Do("click " + info + "/3_BuyBtn");
				Assert.Equal("겨울 한정 패키지", Label(SystemPopup + "/1_Title"));
				game.Do("click " + SystemPopup + "/99_Cancel");
				// a package of the table: what its sheet row gives, or the case package's contents the server keeps
				game.Do("click " + Rows + "/521100014/13_QuestionButton");
				Assert.Equal("50,000", Label(info + "/5_Portrait/0_Slot/SlotSprite(Clone)/2_Value"));
				game.Do("click " + info + "/99_Cancel");
				game.Do("click " + Rows + "/521200013/13_QuestionButton");
				Assert.True(game.WaitFor(info + "/5_Portrait/2_Slot/SlotSprite(Clone)/2_Value", 60f), game.Show(info));
				Assert.Equal("ui_icon_1009", GameObject.Find(info + "/5_Portrait/1_Slot/Portrait(Clone)/1_SlotSprite").GetComponent<UISprite>().spriteName);
				game.Do("click " + info + "/99_Cancel");
				game.Do("click " + Shop + "/6_Tab3List/2_Tab");
				Assert.True(game.WaitFor(Rows + "/521200001"));
				Assert.Equal("1,200", Label(Rows + "/521200001/2_Price"));
				Assert.Equal("KRW", Label(Rows + "/521200001/3_Currency"));
				Assert.Equal("5,900", Label(Rows + "/521200002/2_Price"));
				game.Do("click " + Rows + "/521200001");
				game.Do("click " + SystemPopup + "/3_DoneButton");

				Assert.True(game.WaitUntil(() => UMGooglePurchase._server_seq == "1"));
				game.Do("wait 1");
				Assert.Empty(AndroidInAppPurchaseManager.Client.Inventory.Purchases);
				Assert.Equal(300, game.Server.Account.MyInfo.gem);
				Assert.Equal("300", Label(TopUserInfo + "/4_Gem"));

				// paid at the store (the test's own call), the receipt check (the stand-in's web side) answers unpaid and
				// nothing is given; once the test marks its receipt paid, the server gives it and the shop shows it
				UM_InAppPurchaseManager.TestSetPaid("com.creatures.ruby_100");
				try
				{
					game.Do("click " + Rows + "/521200001");
					game.Do("click " + SystemPopup + "/3_DoneButton");
					Assert.True(game.WaitUntil(() => AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count == 1, 60f));
					game.Do("wait 5");
					Assert.Equal(300, game.Server.Account.MyInfo.gem);
					game.Server.TestSetReceiptPaid("com.creatures.ruby_100");
					game.Do("click " + Rows + "/521200001");
					game.Do("click " + SystemPopup + "/3_DoneButton");
					Assert.True(game.WaitUntil(() => StorageUser.instance.gem == 400, 60f), game.Show(SystemPopup));
					Assert.Equal(Localization.Get("Title_PurchasedItem"), Label(SystemPopup + "/1_Title"));
					Assert.Equal(400, game.Server.Account.MyInfo.gem);
				}
				finally
				{
					UM_InAppPurchaseManager.TestSetPaid("com.creatures.ruby_100", false);
				}
			}
		}

		// E2: the other stores, chosen by the market setting, run a charge product to their unpaid end: iOS's StoreKit refuses
		// the payment; the Oblerex wallet is handed the transaction the server gave (this device has no wallet); GODLIKE's
		// iOS store loads its own products (storeType ChargeGL) and its charge shop lists its own rows
		[Theory]
		[InlineData("IOS", "Payment is not allowed", "KOR", "521200001")]
		[InlineData("OBLEREX", "OblerexNativeProxy.ShowWallet", "KOR", "521200001")]
		[InlineData("IOS", "Payment is not allowed", "GODLIKE", "521200007")]
		public void OtherStoresRunToTheirUnpaidEnd(string market, string end, string nation, string row)
		{
			// StoreKit as an app start finds it: not the products an earlier case loaded
			typeof(SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			List<string> log = new List<string>();
			Application.LogCallback record = (condition, stack, type) => log.Add((type == LogType.Exception ? "[Exception] " : "") + condition);
			Application.logMessageReceived += record;
			try
			{
				using (Game game = ToLobby("CREATURES_MARKET_PLATFORM", market, "CREATURES_SERVICE_NATION", nation))
				{
					OpenShop(game, "3_ChargeShopButton", "521100014");
					game.Do("click " + Shop + "/6_Tab3List/2_Tab");
					Assert.True(game.WaitFor(Rows + "/" + row));
					game.Do("click " + Rows + "/" + row);
					game.Do("click " + SystemPopup + "/3_DoneButton");
					Assert.True(game.WaitUntil(() => log.Exists(line => line.Contains(end))), string.Join("\n", log));
					Assert.DoesNotContain(log, line => line.StartsWith("[Exception]"));
					Assert.Null(GameObject.Find(SystemPopup));
					Assert.Equal(300, game.Server.Account.MyInfo.gem);
				}
			}
			finally
			{
				Application.logMessageReceived -= record;
			}
		}

		// E3: the free creature gacha and the free item gacha, each through its direction to the creature or item it gave
		[Fact]
		public void CreatureAndItemGamblesRunToTheirResult()
		{
			const string creatureDirection = "UI Root/PopupUIInitializer/101_GambleDirectionPopup";
			const string itemDirection = "UI Root/PopupUIInitializer/153_ItemGambleDirectionPopup";
			const string stage = "/2_Stage/0_CreatureList/0_Creature";
			using (Game game = ToLobby())
			{
				OpenShop(game, "2_GambleShopButton", "521100001");
				Assert.Equal("Free", Label(Rows + "/521100001/3_Price"));
				game.Do("click " + Rows + "/521100001");
				Assert.Equal("Free", Label(SystemPopup + "/98_CostValue"));
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitFor(creatureDirection + "/5_SkipButton"));
				game.Do("click " + creatureDirection + "/5_SkipButton");
				Assert.True(game.WaitFor(creatureDirection + "/4_Done"));

				creatures.Creature got = game.Server.Account.State.creature_list[game.Server.Account.State.creature_list.Count - 1];
				Assert.Contains(KoreanName("110_Creature", got.creature_data_id), Label(creatureDirection + "/3_Direction/creaturebg_001" + stage + "/3_Illust/1_Name"));
				Assert.NotNull(StorageUser.instance.GetCreatureDataAsNo(got.creature_id));
				Assert.Equal(300, game.Server.Account.MyInfo.gem);
				game.Do("click " + creatureDirection + "/4_Done");
				Assert.True(game.WaitUntil(() => GameObject.Find(creatureDirection) == null && GameObject.Find(Rows + "/521100001") != null));

				game.Do("click " + Shop + "/6_Tab3List/2_Tab");
				Assert.True(game.WaitFor(Rows + "/521100003"));
				game.Do("click " + Rows + "/521100003");
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitFor(itemDirection + "/5_SkipButton"));
				game.Do("click " + itemDirection + "/5_SkipButton");
				Assert.True(game.WaitFor(itemDirection + "/4_Done"));
				creatures.Item item = game.Server.Account.State.item_list[game.Server.Account.State.item_list.Count - 1];
				Assert.Equal(Tables.Rows("160_CreatureItem")[item.item_data_id]["itemIllustName"], GameObject.Find(itemDirection + "/3_Direction/creatureitembg_001" + stage + "/1_Portrait/1_Icon").GetComponent<UISprite>().spriteName);
				Assert.Equal("Lv. 1", Label(itemDirection + "/3_Direction/creatureitembg_001" + stage + "/1_Portrait/2_Level"));
			}
		}

		// E7: the lunch/dinner reward (the dinner one refused before its time) and a play-time reward, from the lobby's left buttons
		[Fact]
		public void AttendanceRewardsAreClaimedOnceTheirTimeHasCome()
		{
			const string left = "UI Root/LayoutRoot/3_ContentView/1_MainUIView/21_LeftBtns";
			const string retention = "UI Root/PopupUIInitializer/684_DailyRetentionRewardPopup";
			const string playTime = "UI Root/PopupUIInitializer/630_PlayTimeRewardPopup";
			using (Game game = ToLobby())
			{
				game.Do("click " + left + "/2_BtnDailyRetentionReward");
				Assert.True(game.WaitFor(retention + "/3_RewardBtn01"));
				Assert.Equal("x30", Label(retention + "/3_RewardBtn01/0_Value"));
				Assert.Equal("저녁 보상", Label(retention + "/4_RewardBtn02/3_Time"));
				game.Do("click " + retention + "/4_RewardBtn02");
				Assert.Equal(Localization.Get("kNotTimeForReward"), Label(SystemPopup + "/2_Message"));
				game.Do("click " + SystemPopup + "/3_DoneButton");
				game.Do("click " + retention + "/3_RewardBtn01");
				Assert.True(game.WaitFor(retention + "/3_RewardBtn01/4_Check"));
				Assert.Equal(32 + 30, game.Server.Account.MyInfo.action_point);
				Assert.StartsWith("62/", Label(TopUserInfo + "/1_Ap"));
				game.Do("click " + retention + "/99_Cancel");

				game.Do("click " + left + "/3_BtnPlayTimeReward");
				Assert.True(game.WaitFor(playTime + "/10_RewardButton01"));
				Assert.Equal("x10", Label(playTime + "/10_RewardButton01/0_Value"));
				game.Do("click " + playTime + "/11_RewardButton02");
				Assert.Equal(Localization.Get("Cont_NotEnoughPlayTime"), Label(SystemPopup + "/2_Message"));
				game.Do("click " + SystemPopup + "/3_DoneButton");
				game.Do("click " + playTime + "/10_RewardButton01");
				Assert.True(game.WaitFor(playTime + "/10_RewardButton01/5_CheckIcon"));
				Assert.Equal(300 + 10, game.Server.Account.MyInfo.gem);
			}
		}

		// E8: the invite popup of the menu box (MainUIView hides its button, "not used for now": the test calls the button's
		// own handler, which also checks the server's option_view): Korea has the Facebook button alone, and it hands nothing to the native side;
		// Vietnam has Facebook and Zalo, and each hands its invite to the Oblerex stand-in
		[Fact]
		public void InvitePopupShowsTheNationsButtonsAndHandsTheInviteOn()
		{
			const string menu = "UI Root/LayoutRoot/3_ContentView/1_MainUIView";
			const string invite = "UI Root/PopupUIInitializer/402_InviteSNSFriendsListPopup";
			List<string> native = new List<string>();
			Application.LogCallback record = (condition, stack, type) =>
			{
				if (condition.StartsWith("OblerexNativeProxy."))
				{
					native.Add(condition.Substring("OblerexNativeProxy.".Length, condition.IndexOf(':') - "OblerexNativeProxy.".Length));
				}
			};
			Application.logMessageReceived += record;
			try
			{
				using (Game game = ToLobby())
				{
					game.Do("click " + menu + "/11_BtnMenu");
					Assert.Null(GameObject.Find(menu + "/15_MenuBox/1_Buttons/5_BtnSNS"));
					ContentsViewBase.GetView<MainUIView>(ViewNo.MainUIView).OpenSnsView();
					Assert.True(game.WaitFor(invite + "/0_Btn_Facebook"));
					Assert.Null(GameObject.Find(invite + "/1_Btn_Zalo"));
					game.Do("click " + invite + "/0_Btn_Facebook");
					Assert.Empty(native);
				}
				using (Game game = ToLobby("CREATURES_SERVICE_NATION", "VNM"))
				{
					ContentsViewBase.GetView<MainUIView>(ViewNo.MainUIView).OpenSnsView();
					Assert.True(game.WaitFor(invite + "/1_Btn_Zalo"));
					game.Do("click " + invite + "/0_Btn_Facebook");
					game.Do("click " + invite + "/1_Btn_Zalo");
					Assert.Equal(new[] { "InitializeOpenInviteFriendsPopup", "InviteFriendsFacebook", "InviteFriendsZalo" }, native);
				}
			}
			finally
			{
				Application.logMessageReceived -= record;
			}
		}

		// E5: the Ruby King event from its lobby button: the top 3 buyers, the ranking (the player has bought none) and the rewards
		[Fact]
		public void RubyKingEventShowsTopBuyersRankingAndRewards()
		{
			const string popup = "UI Root/PopupUIInitializer/681_RubyKingEventPopup";
			using (Game game = ToLobby())
			{
				game.Do("click UI Root/LayoutRoot/3_ContentView/1_MainUIView/21_LeftBtns/11_BtnRubyKing");
				Assert.True(game.WaitUntil(() => GameObject.Find(popup + "/4_Top3/0_Top1User/3_UserName") != null && Label(popup + "/4_Top3/0_Top1User/3_UserName") == "루비왕"), game.Show(popup));
				Assert.Equal("5500", Label(popup + "/4_Top3/0_Top1User/1_Ruby"));
				Assert.Equal("보석상", Label(popup + "/4_Top3/1_Top2User/3_UserName"));
				Assert.Equal(Localization.Get("Cont_RubyKing_NoRank"), Label(popup + "/4_Top3/2_Top3User/3_UserName"));
				Assert.Equal("20%", Label(popup + "/4_Top3/2_Top3User/6_PayBackRate"));

				game.Do("click " + popup + "/2_TabRanking");
				Assert.True(game.WaitFor(popup + "/5_RankingBg/1_MyInfo/1_MyRanking"));
				Assert.Equal("-", Label(popup + "/5_RankingBg/1_MyInfo/1_MyRanking"));
				Assert.True(game.WaitFor(popup + "/999_SimpleInfoParent/RubyKingRankingSimpleInfo(Clone)/4_Nick"));
				Assert.Equal(2, GameObject.Find(popup + "/999_SimpleInfoParent").transform.childCount);
			}
		}

		// E6: recommend-a-friend from the menu box: an unknown nickname is refused, a known one is taken once (the basic reward
		// by mail)
		[Fact]
		public void RecommendEventTakesAKnownNicknameOnce()
		{
			const string menu = "UI Root/LayoutRoot/3_ContentView/1_MainUIView";
			const string popup = "UI Root/PopupUIInitializer/401_RecommendEventPopup";
			using (Game game = ToLobby())
			{
				game.Do("click " + menu + "/11_BtnMenu");
				game.Do("click " + menu + "/15_MenuBox/1_Buttons/6_BtnRecommend");
				Assert.True(game.WaitFor(popup + "/2_Input"), game.Show("UI Root"));
				Assert.Equal("x50", Label(popup + "/5_BasicRewardGemValue"));
				Assert.Equal("x1000", Label(popup + "/6_BasicRewardGoldValue"));
				Assert.Equal("x500", Label(popup + "/11_RewardItem_05/02_Label_GemValue"));

				game.Do("type " + popup + "/2_Input 없는사람");
				game.Do("click " + popup + "/3_SendButton");
				Assert.True(game.WaitFor(SystemPopup + "/2_Message"));
				Assert.Equal(Localization.Get("kNotExistUser"), Label(SystemPopup + "/2_Message"));
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.False(game.Server.Account.MyInfo.is_recommended);

				game.Do("type " + popup + "/2_Input 숲의 친구");    // a user of the seed (Data/social.json)
				game.Do("click " + popup + "/3_SendButton");
				Assert.True(game.WaitUntil(() => GameObject.Find(SystemPopup + "/1_Title") != null && Label(SystemPopup + "/1_Title") == Localization.Get("Title_RecommendResult")));
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(StorageUser.instance.isDoRecommend);
				Assert.True(game.Server.Account.MyInfo.is_recommended);
				Assert.Equal(300, game.Server.Account.MyInfo.gem);     // the reward comes by mail
				Assert.Contains(game.Server.Account.State.mails, m => m.type == 40 && m.item_value.Contains(50) && m.item_value.Contains(1000));
			}
		}

		// E4: the gacha payback event (its rubies worked out from the 11-gacha's price), the first-purchase event (to the
		// charge shop) and the substance package (its rewards, its cash price, to the package shop), from their lobby buttons
		[Fact]
		public void PaybackFirstPurchaseAndPackageEventsOpenWithTheirData()
		{
			const string left = "UI Root/LayoutRoot/3_ContentView/1_MainUIView/21_LeftBtns";
			const string payback = "UI Root/PopupUIInitializer/682_GachaPayBackEventPopup";
			const string first = "UI Root/PopupUIInitializer/306_FirstPurchaseEventPopup";
			const string substance = "UI Root/PopupUIInitializer/680_SubstancePackagePopup";
			using (Game game = ToLobby())
			{
				game.Do("click " + left + "/12_BtnPayBack");
				Assert.True(game.WaitFor(payback + "/2_CreaturePayBack/4_RewardRuby"), game.Show(payback));
				Assert.Equal("3", Label(payback + "/2_CreaturePayBack/2_NowGacha"));
				Assert.Equal("10", Label(payback + "/2_CreaturePayBack/3_MaxGacha"));
				Assert.Equal("90", Label(payback + "/2_CreaturePayBack/4_RewardRuby"));    // 300 x 3 x 10%
				Assert.NotNull(GameObject.Find(payback + "/3_ItemPayBack/6_NoEvent"));
				game.Do("click " + payback + "/99_Cancel");

				game.Do("click " + left + "/17_BtnFirstPurchaseEvent");
				Assert.True(game.WaitFor(first + "/1_GetShopButton"), game.Show(left));
				game.Do("click " + first + "/1_GetShopButton");
				Assert.True(game.WaitFor(Rows + "/521200001"));
				Assert.Null(GameObject.Find(first));
				game.Do("click " + Shop + "/99_Cancel");

				game.Do("click " + left + "/15_BtnSubstancePackage");
				Assert.True(game.WaitFor(substance + "/3_BuyButton"), game.Show(left));
				Assert.Equal("KRW 5,900", Label(substance + "/3_BuyButton/0_Price"));
				Assert.Equal("1,000", Label(substance + "/2_RewardList/0_Reward/SlotSprite(Clone)/2_Value"));
				Assert.Equal("ui_icon_1009", GameObject.Find(substance + "/2_RewardList/1_Reward/Portrait(Clone)/1_SlotSprite").GetComponent<UISprite>().spriteName);
				game.Do("click " + substance + "/3_BuyButton");
				Assert.True(game.WaitFor(Rows + "/521100014"));
			}
		}

		// E6: the VIP benefits of a VIP 1 player from the lobby's VIP button: its grade, points and benefits, and the VIP 1
		// creature received once
		[Fact]
		public void VipBenefitsShowTheGradeAndGiveItsCreatureOnce()
		{
			const string popup = "UI Root/PopupUIInitializer/40_BenefitPopup";
			using (Game game = ToLobby(account => { account.MyInfo.vip_grade = 1; account.MyInfo.vip_point = 150; }))
			{
				int creatures = game.Server.Account.State.creature_list.Count;
				game.Do("click UI Root/LayoutRoot/3_ContentView/1_MainUIView/7_VipButton");
				Assert.True(game.WaitFor(popup + "/21_RewardCreature01/2_RewardOn"), game.Show(popup));
				Assert.Equal("1", Label(popup + "/3_CurrentVIP"));
				Assert.Equal("VIP 2", Label(popup + "/4_NextVIP"));
				Assert.Equal("150/500", Label(popup + "/6_NeedPointPerTargetPoint"));
				Assert.Equal("VIP 1 혜택 2", Label(popup + "/2_ListParent/2_Benefit"));
				Assert.Null(GameObject.Find(popup + "/22_RewardCreature02/2_RewardOn"));    // VIP 3's, not reached

				game.Do("click " + popup + "/21_RewardCreature01/2_RewardOn");
				Assert.True(game.WaitFor(popup + "/21_RewardCreature01/3_CheckIcon"));
				Assert.Null(GameObject.Find(popup + "/21_RewardCreature01/2_RewardOn"));
				Assert.Equal(creatures + 1, game.Server.Account.State.creature_list.Count);
				Assert.Equal(1005, game.Server.Account.State.creature_list[creatures].creature_data_id);
			}
		}

		// the shop's rules on its tables: the products listed by 520_ShopMain exist; a cash product's store-info row (its
		// storeTableId, and its buyCostAmount, which the rows show the price by) names a "TierN" whose 525_TierPrice row is N;
		// the InitCost/InitData fields the shop and the gachas use as product numbers are products; each gamble list has the
		// free product second (ShopPopup marks the free one as list row 1), the tutorial's lists (21-23) their pull second too
		[Fact]
		public void ShopTablesAgreeWithTheirCallers()
		{
			Dictionary<int, Dictionary<string, string>> shop = Tables.Rows("521_Shop");
			List<string> faults = new List<string>();
			foreach (KeyValuePair<int, Dictionary<string, string>> main in Tables.Rows("520_ShopMain"))
			{
				for (int i = 1; main.Value.ContainsKey("productNoList" + i); i++)
				{
					int no = int.Parse(main.Value["productNoList" + i]);
					if (no > 0 && !shop.ContainsKey(no))
					{
						faults.Add("520 row " + main.Key + " lists " + no);
					}
				}
			}
			foreach (KeyValuePair<int, Dictionary<string, string>> row in shop)
			{
				if (row.Value["buyCostType"] != ((int)ItemType.Cash).ToString())
				{
					continue;
				}
				foreach (string column in new[] { "storeTableId", "buyCostAmount" })
				{
					int store = int.Parse(row.Value[column]);
					string tier = Tables.Rows("524_StoreInfo").ContainsKey(store) ? Tables.Rows("524_StoreInfo")[store]["priceTier"] : null;
					if (tier == null || Tables.Int("524_StoreInfo", store, "priceTierNo") != int.Parse(tier.Substring(4))
						|| Tables.Rows("525_TierPrice")[int.Parse(tier.Substring(4))]["tier"] != tier)
					{
						faults.Add("521 row " + row.Key + " " + column + " " + store + " has no price tier");
					}
				}
			}
			foreach (string field in new[] { "continueGachaGem", "continueItemGachaGem", "vipRefreshGem", "cpStreakGachaItemNo", "cpStreakCreatureGachaItemNo",
				"creature11GachaStreakIndex", "creatureItem11GachaStreakIndex", "smsPurchaseItemNo", "luckyRubyFestivalItemFirstIndex" })
			{
				if (!shop.ContainsKey(Tables.Int("103_InitCost", 1, field)))
				{
					faults.Add("103 " + field + " is no product");
				}
			}
			string[] free = { "freeGemCreatureGachaIndex", "freeGemItemGachaIndex", "freeCpGachaIndex" };
			for (int category = 1; category <= 3; category++)
			{
				if (Tables.Int("520_ShopMain", category, "productNoList2") != Tables.Int("102_InitData", 1, free[category - 1]))
				{
					faults.Add("the free product of gamble list " + category + " is not its second");
				}
				if (Tables.Int("520_ShopMain", category + 20, "productNoList2") <= 0)
				{
					faults.Add("the tutorial's gamble list " + (category + 20) + " has no second row");
				}
			}
			Assert.True(faults.Count == 0, string.Join("\n", faults));
		}

		// PurchaseManager: a product the player cannot pay is refused before anything is sent (the shop then offers the
		// linked shop); a cash price is the tier's price in the market's own currency
		[Fact]
		public void ProductBuyRefusesWhatThePlayerLacksAndPricesCashInTheMarketCurrency()
		{
			using (Game game = ToLobby())
			{
				StorageUser.instance.gem = 299;
				Assert.False(PurchaseManager.instance.ProductBuy(521100002, msg => { }));    // 300 gems
				StorageUser.instance.gold = 499;
				Assert.False(PurchaseManager.instance.ProductBuy(521100011, msg => { }));    // 500 gold
				game.Do("wait 1");
				Assert.Equal(300, game.Server.Account.MyInfo.gem);
				Assert.Equal(5000, game.Server.Account.MyInfo.gold);

				Assert.Equal(1200f, PurchaseManager.instance.GetMarketCurrencyPrice(1));
				Assert.Equal(5900f, PurchaseManager.instance.GetMarketCurrencyPrice(5));
				Assert.Equal("5,900", PurchaseManager.instance.GetNumberWithQ(5900f));
				CreaturesConfig.marketCurrencyCode = "USD";
				Assert.Equal(4.99f, PurchaseManager.instance.GetMarketCurrencyPrice(5));
				CreaturesConfig.marketCurrencyCode = "USD_KORIOS";
				Assert.Equal(0.99f, PurchaseManager.instance.GetMarketCurrencyPrice(1));
				Assert.Equal("USD", PurchaseManager.instance.GetMarketCurrencyText());
			}
		}

		// E6: the hot-time popup of a lobby with a creature upgrade event: the seed's hell region event (its hours and bonuses;
		// not reachable by a new player), the creature tab with the event's time and multipliers, the item tab without event
		[Fact]
		public void HotTimeShowsTheUpgradeEventOfItsKind()
		{
			const string popup = "UI Root/PopupUIInitializer/602_HotTimePopup";
			Response.UpgradePlusBonusEvent upgrade = new Response.UpgradePlusBonusEvent
			{
				event_type = Response.UpgradePlusBonusEvent.EventType.ALL_CREATURE,
				upgrade_chance_bonus = 150,
				fail_bonus = 200,
				start_time = 1765324800,
				end_time = 1765929600,
			};
			using (Game game = ToLobby(account => account.State.upgrade_plus_bonus_event_list = new List<Response.UpgradePlusBonusEvent> { upgrade }))
			{
				game.Do("click UI Root/LayoutRoot/3_ContentView/1_MainUIView/21_LeftBtns/13_BtnHotTime");
				string row = popup + "/999_SimpleInfoParent/HotTimeRegionEventSimpleInfo(Clone)";
				Assert.True(game.WaitFor(row), game.Show(popup));
				Assert.Null(GameObject.Find(popup + "/0_RegionEvent/7_NoData"));
				Assert.Equal("지옥의 화산", Label(row + "/4_RegionName"));
				Assert.Equal(Localization.Get("HellMode") + " 12:00 ~ 14:00", Label(row + "/2_RegionState") + " " + Label(row + "/1_EventTime"));
				Assert.Equal("+100% +50%", Label(row + "/10_Event1st/1_Value") + " " + Label(row + "/11_Event2nd/1_Value"));
				Assert.False(GameObject.Find(row + "/20_MoveButton").GetComponent<UIButton>().isEnabled);
				game.Do("click " + popup + "/4_CreatureBtn");
				Assert.True(game.WaitFor(popup + "/1_CreatureEvent/6_EventList/0_All/2_Check"), game.Show(popup));
				Assert.Equal(Localization.Get("Cont_EnforceEventAllCreature"), Label(popup + "/1_CreatureEvent/2_Option_01"));
				Assert.StartsWith("2025.12.", Label(popup + "/1_CreatureEvent/1_EventTime"));
				game.Do("click " + popup + "/5_ItemBtn");
				Assert.True(game.WaitFor(popup + "/2_ItemEvent/7_NoData"));
			}
		}

		// E6: the lucky ruby festival from its lobby button: one try of a VIP 0 player (100 rubies for 50% to 200% back,
		// counted out on the wheel and handed over by the reward popup), a second try refused for the VIP grade
		[Fact]
		public void LuckyRubyTakesOneTryOfAVip0Player()
		{
			const string popup = "UI Root/PopupUIInitializer/650_LuckyRubyFestivalPopup";
			const string reward = "UI Root/PopupUIInitializer/20_PortraitSmallPopup";
			using (Game game = ToLobby())
			{
				game.Do("click UI Root/LayoutRoot/3_ContentView/1_MainUIView/21_LeftBtns/16_BtnLuckySlotMachine");
				Assert.True(game.WaitFor(popup + "/4_DoneButton"), game.Show("UI Root/LayoutRoot/3_ContentView/1_MainUIView/21_LeftBtns"));
				Assert.Equal("100", Label(popup + "/4_DoneButton/0_Cost"));
				Assert.Equal("10000", Label(popup + "/1_RewardRuby"));
				Assert.Equal("300", Label(popup + "/3_MyRuby"));
				game.Do("click " + popup + "/4_DoneButton");
				game.Do("click " + SystemPopup + "/3_DoneButton");
				// the lobby's "11-gacha" guide comes up on the way (gems ran over its mark) and stops the clock until read
				Assert.True(game.WaitUntil(() =>
				{
					game.CloseDialog();
					return GameObject.Find(reward) != null;
				}, 20f), game.Show(popup));
				int back = game.Server.Account.MyInfo.gem - 200;
				Assert.InRange(back, 50, 200);
				Assert.Equal("200", Label(popup + "/3_MyRuby"));
				Assert.Equal("luckyruby_festival_num_0" + (back % 10), GameObject.Find(popup + "/2_NumList/0_Num").GetComponent<UISprite>().spriteName);
				game.Do("click " + reward + "/4_DoneButton");
				Assert.True(game.WaitUntil(() => StorageUser.instance.gem == 200 + back));
				Assert.True(game.WaitUntil(() => Label(popup + "/4_DoneButton/0_Cost") == "200"));    // the next try of the chain

				game.Do("click " + popup + "/4_DoneButton");
				Assert.Equal(Localization.Get("Cont_NotEnoughVipGrade"), Label(SystemPopup + "/2_Message"));
			}
		}
	}
}
