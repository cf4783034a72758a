using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Program = Creatures.Host.Program;
using Response = creatures.Response;

namespace Creatures.Tests
{
	// E3-E7 (and C6's result, Q4's special quest): the event banners and their rewards, the packages, the roulette, the attendance rewards,
	// the big and CP gamble directions, the selection ticket and the ticket direction, from the lobby as a player reaches them
	public class EventsTests
	{
		const string Popups = "UI Root/PopupUIInitializer/";
		const string Views = "UI Root/LayoutRoot/3_ContentView/";
		const string Main = Views + "1_MainUIView/";
		const string Left = Main + "21_LeftBtns/";
		const string SystemPopup = "UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)";
		const string Reward = Popups + "20_PortraitSmallPopup";
		const string EventPopup = Popups + "403_PurchaseEventPopup";
		const string EventRows = EventPopup + "/999_SimpleInfoParent/PurchaseEventRewardSimpleInfo(Clone)";
		const string Shop = Popups + "61_ShopPopup";
		const string ShopRows = Shop + "/999_SimpleInfoParent";
		const string Roulette = Popups + "300_BonusRoulettePopup";

		// a fresh guest in the lobby, every tutorial done, the account first changed by the test
		static Game ToLobby(Action<Account> change = null, params string[] settings)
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
			GameObject go = Program.Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UILabel>().text;
		}

		static string Sprite(string path)
		{
			GameObject go = Program.Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UISprite>().spriteName;
		}

		static bool Enabled(string path)
		{
			return Program.Find(path).GetComponent<UIButton>().isEnabled;
		}

		// how many children of the object at path are active
		static int ActiveChildren(string path)
		{
			Transform parent = Program.Find(path).transform;
			int count = 0;
			for (int i = 0; i < parent.childCount; i++)
			{
				count += parent.GetChild(i).gameObject.activeSelf ? 1 : 0;
			}
			return count;
		}

		// E4: the event list of the lobby's event button: the rank rewards first, then a banner for each event on now; the
		// accumulated-purchase event refuses its 1000-ruby step (not reached) and gives its 500-ruby step once; the event
		// attendance opens from its own lobby button once its banner is loaded; the gem payback lists its days and pays back
		// 10% of the rubies used (up to each day's 200) on its last day
		[Fact]
		public void E4_EventBannersOpenTheirEventsAndAReachedStepIsReceivedOnce()
		{
			using (Game game = ToLobby())
			{
				Response.MyInfo info = game.Server.Account.MyInfo;
				int gem = info.gem;
				int ap = info.action_point;
				game.Do("click " + Main + "13_BtnEvent");
				string list = Views + "82_PurchaseEventListViewer/999_SimpleInfoParent";
				Assert.True(game.WaitFor(list + "/PurchaseEventSimpleInfo(Clone)"));
				Assert.True(Program.Find(list + "/PurchaseEventSimpleInfo(Clone)#1/3_RankAchievement") != null);
				Assert.True(game.WaitUntil(() => Program.Find(list + "/PurchaseEventSimpleInfo(Clone)#2/2_Texture_ItemBg").GetComponent<UITexture>().mainTexture != null, 60f));

				game.Do("click " + list + "/PurchaseEventSimpleInfo(Clone)#2");
				Assert.True(game.WaitFor(EventRows, 60f));
				Assert.Equal(Localization.Get("Title_PurchaseEventChargeRuby"), Label(EventPopup + "/1_Label_Title"));
				Assert.Equal("650 / 1000", Label(EventPopup + "/11_BaseEventGroup/3_Label_GaugeCount"));
				string step500 = EventRows + "#1";
				string step1000 = EventRows + "#2";
				string step100 = EventRows + "#3";
				Assert.Equal("500", Label(step500 + "/1_StandardGemCount"));
				Assert.Equal(Localization.Get("GetRewardComplete"), Label(step100 + "/6_Button_Receive/0_Label"));

				// the mistake: the 1000-ruby step is not reached; its button takes no click
				Assert.False(Enabled(step1000 + "/6_Button_Receive"));
				game.Do("click " + step1000 + "/6_Button_Receive");
				game.Do("wait 1");
				Assert.Null(GameObject.Find(Reward));

				game.Do("click " + step500 + "/6_Button_Receive");
				Assert.True(game.WaitFor(Reward + "/3_Portrait/1_Slot"));
				Assert.Equal("50", Label(Reward + "/3_Portrait/0_Slot/SlotSprite(Clone)/2_Value"));
				Assert.Equal("icon_ap", Sprite(Reward + "/3_Portrait/1_Slot/SlotSprite(Clone)/1_Icon"));
				game.Do("click " + Reward + "/4_DoneButton");
				Assert.True(game.WaitUntil(() => Label(EventRows + "#1/6_Button_Receive/0_Label") == Localization.Get("GetRewardComplete")));
				Assert.Equal("500", Label(EventRows + "#1/1_StandardGemCount"));
				Assert.False(Enabled(EventRows + "#1/6_Button_Receive"));
				Assert.Equal(gem + 50, info.gem);
				Assert.Equal(ap + 30, info.action_point);
				Assert.Equal(gem + 50, StorageUser.instance.gem);

				// opened again, the step received is listed after those to receive, and stays received
				game.Do("click " + EventPopup + "/99_Cancel");
				game.Do("click " + list + "/PurchaseEventSimpleInfo(Clone)#2");
				Assert.True(game.WaitUntil(() => Program.Find(EventRows + "#1") != null && Label(EventRows + "#1/1_StandardGemCount") == "1000"));
				Assert.Equal("500", Label(EventRows + "#3/1_StandardGemCount"));
				Assert.Equal(Localization.Get("GetRewardComplete"), Label(EventRows + "#3/6_Button_Receive/0_Label"));
				game.Do("click " + EventPopup + "/99_Cancel");

				string days = EventPopup + "/999_SimpleInfoParent/GemPayBackEventSimpleInfo(Clone)";
				// the gem payback's is the 9th banner of 10, below the 8 rows the list makes: a drag to the list's end shows it in
				// the first row
				game.Do("drag " + list + " 0 600");
				string payback = list + "/PurchaseEventSimpleInfo(Clone)#1";
				Assert.True(game.WaitUntil(() => Program.Find(payback).GetComponent<PurchaseEventSimpleInfo>().category == NM_CATEGORY.EVENT_PAYBACK_GEM));
				game.Do("click " + payback);
				Assert.True(game.WaitUntil(() => Program.Find(days + "#3") != null), game.Show(EventPopup));
				Assert.Equal("200/200 20", Label(days + "#2/4_Progress/1_Count") + " " + Label(days + "#2/3_RewardGemValue"));
				Assert.Equal("430 43", Label(EventPopup + "/31_GemPayBackEventGroup/2_Label_Now_Value") + " " + Label(EventPopup + "/31_GemPayBackEventGroup/3_Label_Reward_Value"));
				game.Do("click " + EventPopup + "/31_GemPayBackEventGroup/4_Btn_Reward");
				Assert.True(game.WaitFor(Reward + "/3_Portrait/0_Slot"));
				Assert.Equal(gem + 50 + 43, info.gem);
				game.Do("click " + Reward + "/4_DoneButton");
				Assert.True(game.WaitFor(EventPopup + "/31_GemPayBackEventGroup/4_Btn_Reward/2_CheckMark"));
				game.Do("click " + EventPopup + "/99_Cancel");

				game.Do("click UI Root/LayoutRoot/2_TabView/1_Home");
				Assert.True(game.WaitFor(Left + "14_BtnEventDayReward"));
				game.Do("click " + Left + "14_BtnEventDayReward");
				Assert.True(game.WaitFor(EventRows), game.Show(Main.TrimEnd('/')));
				Assert.Equal(Localization.Get("Title_AchieveEventAttendance"), Label(EventPopup + "/1_Label_Title"));
				Assert.Equal(Label(EventPopup + "/1_Label_Title"), Label(Left + "14_BtnEventDayReward/Label_Title"));
				Assert.NotNull(GameObject.Find(EventPopup + "/2_SimpleInfo/2_Texture_ItemBg"));
				Assert.Equal("3 / 5", Label(EventPopup + "/11_BaseEventGroup/3_Label_GaugeCount"));
			}
		}

		// E4: the other counted events from their banners (ruby use, rank, gacha, daily top-up, daily spending): each shows its
		// progress, gives its reached first step once (listed last when opened again), and its second step is not reached; the
		// rank event counts the player's rank (15), the daily ones each day's rubies
		[Fact]
		public void E4_EachCountedEventShowsItsProgressAndGivesItsReachedStep()
		{
			using (Game game = ToLobby())
			{
				Response.MyInfo info = game.Server.Account.MyInfo;
				game.Do("click " + Main + "13_BtnEvent");
				string list = Views + "82_PurchaseEventListViewer/999_SimpleInfoParent/PurchaseEventSimpleInfo(Clone)#";
				Assert.True(game.WaitUntil(() => Program.Find(list + "8") != null));
				// banner, title, progress, the first step, the rubies it gives
				var events = new[]
				{
					new { banner = 3, title = "Title_PurchaseEventConsumeRuby", progress = "320 / 1000", step = "300", gem = 20 },
					new { banner = 4, title = "Title_AchieveEventRank", progress = (string)null, step = "10", gem = 40 },
					new { banner = 6, title = "Title_AchieveEventGacha", progress = "12 / 30", step = "10", gem = 30 },
					new { banner = 7, title = "Title_DailyGemChargeEvent", progress = "60 / 100", step = "1단계: 100개 사용", gem = 10 },
					new { banner = 8, title = "Title_DailyGemConsumeEvent", progress = "40 / 50", step = "1단계: 50개 사용", gem = 5 },
				};
				foreach (var e in events)
				{
					int gem = info.gem;
					game.Do("click " + list + e.banner);
					// its rows replace the last event's, whose first step was received
					Assert.True(game.WaitUntil(() => Program.Find(EventRows + "#1") != null && Enabled(EventRows + "#1/6_Button_Receive"), 60f), e.title);
					Assert.Equal(Localization.Get(e.title), Label(EventPopup + "/1_Label_Title"));
					if (e.progress != null)
					{
						Assert.Equal(e.progress, Label(EventPopup + "/11_BaseEventGroup/3_Label_GaugeCount"));
					}
					Assert.Equal(e.step, Label(EventRows + "#1/1_StandardGemCount"));
					Assert.False(Enabled(EventRows + "#2/6_Button_Receive"));
					game.Do("click " + EventRows + "#1/6_Button_Receive");
					Assert.True(game.WaitFor(Reward + "/4_DoneButton"), e.title);
					game.Do("click " + Reward + "/4_DoneButton");
					Assert.True(game.WaitUntil(() => Label(EventRows + "#1/6_Button_Receive/0_Label") == Localization.Get("GetRewardComplete")), e.title);
					Assert.False(Enabled(EventRows + "#1/6_Button_Receive"));
					Assert.Equal(gem + e.gem, info.gem);
					game.Do("click " + EventPopup + "/99_Cancel");
				}

				// the mistake: the rank event's rank 20 step, not reached, takes no click
				game.Do("click " + list + "4");
				Assert.True(game.WaitUntil(() => Program.Find(EventRows + "#1") != null && Label(EventRows + "#1/1_StandardGemCount") == "20"));
				game.Do("click " + EventRows + "#1/6_Button_Receive");
				game.Do("wait 1");
				Assert.Null(GameObject.Find(Reward));
			}
		}

		// E4: a gacha event whose steps are not out yet opens with no progress
		[Fact]
		public void E4_AnEventWithNoStepsOpensWithNoProgress()
		{
			using (Game game = ToLobby(account => account.Set("gacha_event", null)))
			{
				game.Do("click " + Main + "13_BtnEvent");
				string banner = Views + "82_PurchaseEventListViewer/999_SimpleInfoParent/PurchaseEventSimpleInfo(Clone)#6";
				Assert.True(game.WaitUntil(() => Program.Find(banner) != null));
				game.Do("click " + banner);
				string count = EventPopup + "/11_BaseEventGroup/3_Label_GaugeCount";
				Assert.True(game.WaitUntil(() => Program.Find(count) != null && Label(count) == "0 / 0"), game.Show(EventPopup));
				Assert.Equal(Localization.Get("Title_AchieveEventGacha"), Label(EventPopup + "/1_Label_Title"));
			}
		}

		// the rank achievement rewards (198_AchieveRank) follow the player's rank: a rank 15 player may take the rank 10
		// reward, once, and not the rank 20 and 30 ones (GODLIKE's event popup too)
		[Theory]
		[InlineData("KOR")]
		[InlineData("GODLIKE")]
		public void RankAchievementRewardsFollowThePlayersRankAndAreTakenOnce(string nation)
		{
			using (Game game = ToLobby(null, "CREATURES_SERVICE_NATION", nation))
			{
				Assert.Equal(15, StorageUser.instance.rank);
				int gem = game.Server.Account.MyInfo.gem;
				game.Do("click " + Left + "7_BtnAcheiveRank");
				Assert.True(game.WaitFor(EventRows));
				Assert.Equal(Localization.Get("Title_AchieveRank"), Label(EventPopup + "/1_Label_Title"));
				string[] rows = Enumerable.Range(1, 3).Select(n => EventRows + "#" + n).ToArray();
				Assert.Equal(new[] { "1단계 보상", "2단계 보상", "3단계 보상" }, rows.Select(r => Label(r + "/1_StandardGemCount")));
				Assert.Equal(new[] { true, false, false }, rows.Select(r => Enabled(r + "/6_Button_Receive")));

				game.Do("click " + rows[0] + "/6_Button_Receive");
				Assert.True(game.WaitFor(Reward + "/4_DoneButton"));
				Assert.Equal("30", Label(Reward + "/3_Portrait/0_Slot/SlotSprite(Clone)/2_Value"));
				game.Do("click " + Reward + "/4_DoneButton");
				Assert.True(game.WaitUntil(() => Label(rows[0] + "/6_Button_Receive/0_Label") == Localization.Get("GetRewardComplete")));
				Assert.False(Enabled(rows[0] + "/6_Button_Receive"));
				Assert.Equal(gem + 30, game.Server.Account.MyInfo.gem);

				// opened again, the reward taken is listed last
				game.Do("click " + EventPopup + "/99_Cancel");
				game.Do("click " + Left + "7_BtnAcheiveRank");
				Assert.True(game.WaitUntil(() => GameObject.Find(EventRows) != null && Label(EventRows + "/1_StandardGemCount") == "2단계 보상"));
				string received = EventRows + "#3";
				Assert.Equal("1단계 보상", Label(received + "/1_StandardGemCount"));
				Assert.False(Enabled(received + "/6_Button_Receive"));
				Assert.Equal(Localization.Get("GetRewardComplete"), Label(received + "/6_Button_Receive/0_Label"));
			}
		}

		// E4: the ruby box and the packages from their lobby buttons: the ruby box sends to the package shop, where its cash
		// product is listed; the bought adventure package gives its 9-star step once and not its 18-star one; the
		// growth package, not bought, shows its cash price
		[Fact]
		public void E4_RubyBoxAndPackagesLeadToTheirProductsAndAPackageStepIsReceived()
		{
			const string package = Popups + "620_AttainmentPackagePopup";
			const string steps = package + "/999_SimpleInfoParent";
			using (Game game = ToLobby())
			{
				Response.MyInfo info = game.Server.Account.MyInfo;
				int gem = info.gem;
				int gold = info.gold;
				game.Do("click " + Left + "8_BtnDailyGem");
				Assert.True(game.WaitFor(Popups + "610_RubyBoxPopup/1_BuyButton"));
				Assert.Equal("바로 루비 300개, 30일 동안 매일 루비 30개를 받습니다.", Label(Popups + "610_RubyBoxPopup/3_Info"));
				game.Do("click " + Popups + "610_RubyBoxPopup/1_BuyButton");
				Assert.True(game.WaitFor(ShopRows + "/521500005"));
				Assert.Null(GameObject.Find(Popups + "610_RubyBoxPopup"));
				Assert.Equal("1,200", Label(ShopRows + "/521500005/2_Price"));
				game.Do("click " + Shop + "/99_Cancel");

				game.Do("click " + Left + "6_BtnAdventure");
				Assert.True(game.WaitFor(steps + "/AttainmentPackageSimpleInfo(Clone)"));
				Assert.Equal(Localization.Get("BuyOut"), Label(package + "/1_BuyButton/0_Price"));
				string nine = steps + "/AttainmentPackageSimpleInfo(Clone)#1";
				string eighteen = steps + "/AttainmentPackageSimpleInfo(Clone)#2";
				Assert.Equal(" x9", Label(nine + "/2_AdventureValue"));
				Assert.False(Enabled(eighteen + "/5_GetButton"));
				game.Do("click " + nine + "/5_GetButton");
				Assert.True(game.WaitFor(Reward + "/4_DoneButton"));
				game.Do("click " + Reward + "/4_DoneButton");
				Assert.True(game.WaitUntil(() => Label(nine + "/5_GetButton/0_Label") == Localization.Get("GetRewardComplete")));
				Assert.False(Enabled(nine + "/5_GetButton"));
				Assert.Equal(gem + 300, info.gem);
				Assert.Equal(gold + 15000, info.gold);
				game.Do("click " + package + "/99_Cancel");

				game.Do("click " + Left + "5_BtnRankUp");
				Assert.True(game.WaitUntil(() => GameObject.Find(package + "/10_RankUpGroup") != null));
				Assert.Equal("KRW 5,900", Label(package + "/1_BuyButton/0_Price"));
				Assert.Equal(Localization.Get("Rank") + " 5", Label(steps + "/AttainmentPackageSimpleInfo(Clone)/1_RankValue"));
				game.Do("click " + package + "/1_BuyButton");
				Assert.True(game.WaitFor(ShopRows + "/521200014"));
			}
		}

		// E6: the day's free spin of the bonus roulette: the wheel stops on the piece the server drew (its light on, the
		// arrow within that piece), whose reward the account got; then the paid spin (gold) takes the free one's place;
		// after each spin the client holds the account's totals (gold, gems, AP, CP)
		[Fact]
		public void E6_TheRouletteStopsOnThePieceTheServerDrew()
		{
			Func<int[]> totals = () => new[] { (int)StorageUser.instance.gold, StorageUser.instance.gem, StorageUser.instance.actionPoint, StorageUser.instance.creaturePoint };
			const string basic = Roulette + "/0_BasicRouletteGroup";
			using (Game game = ToLobby())
			{
				Response.MyInfo info = game.Server.Account.MyInfo;
				int[] before = { info.gold, info.gem, info.action_point, info.creature_point };
				game.Do("click " + Left + "4_BtnRoulette");
				Assert.True(game.WaitFor(basic + "/2_FreeStartButton"));
				Assert.Null(GameObject.Find(basic + "/3_StartButton"));
				Assert.Equal(new[] { "x1000", "x10", "x20", "x100" }, Enumerable.Range(0, 4).Select(i => Label(basic + "/1_TurnTableGroup/" + i + "_Piece/10_Value")));
				game.Do("click " + basic + "/2_FreeStartButton");
				Assert.True(game.WaitFor(Reward + "/4_DoneButton", 15f));

				int[] after = { info.gold, info.gem, info.action_point, info.creature_point };
				int piece = Enumerable.Range(0, 10).Single(i => GameObject.Find(basic + "/1_TurnTableGroup/" + i + "_Piece/11_Background") != null);
				int[] amounts = { 1000, 10, 20, 100 };
				Assert.Equal(amounts[piece], after[piece] - before[piece]);
				Assert.Equal(3, Enumerable.Range(0, 4).Count(i => after[i] == before[i]));
				Assert.Equal(amounts[piece].ToString(), Label(Reward + "/3_Portrait/0_Slot/SlotSprite(Clone)/2_Value").Replace(",", ""));
				float angle = GameObject.Find(basic + "/1_TurnTableGroup").transform.rotation.eulerAngles.z;
				float off = Math.Abs(((angle - piece * 36f) % 360f + 540f) % 360f - 180f);
				Assert.True(off < 18f, "the wheel stopped at " + angle + " for piece " + piece);

				Assert.Equal(after, totals());
				game.Do("click " + Reward + "/4_DoneButton");
				Assert.True(game.WaitFor(basic + "/3_StartButton"));
				Assert.Equal("x1000", Label(basic + "/3_StartButton/1_Cost"));
				Assert.False(info.daily_roulette);

				game.Do("click " + basic + "/3_StartButton");
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitFor(Reward + "/4_DoneButton", 15f));
				Assert.Equal(new[] { info.gold, info.gem, info.action_point, info.creature_point }, totals());
			}
		}

		// the special roulette's points: the prize (a fire dragon for 100 points) is refused below them (the player's
		// mistake); a spin adds its piece's points (5 to 20), and the prize is given for its points
		[Fact]
		public void SpecialRoulettePointsBuyItsPrize()
		{
			const string special = Roulette + "/1_SpecialRouletteGroup";
			const string points = special + "/8_SpecialRewardGroup/0_SpecialPoint";
			using (Game game = ToLobby(account => account.Set("special_roulette", new SpecialRoulette { index = 1, start_date = 1765324800, end_date = 1765929600, remain_time = 518400, point = 95 })))
			{
				game.Do("click " + Left + "4_BtnRoulette");
				Assert.True(game.WaitFor(Roulette + "/3_SpecialRouletteButton"));
				game.Do("click " + Roulette + "/3_SpecialRouletteButton");
				Assert.True(game.WaitFor(points));
				Assert.Equal("95/100P", Label(points));
				Assert.Equal("x100", Label(special + "/3_StartButton/1_Cost"));
				game.Do("click " + special + "/8_SpecialRewardGroup/3_RewardButton");
				Assert.Equal(Localization.Get("kInsufficientRoulettePoint"), Label(SystemPopup + "/2_Message"));
				game.Do("click " + SystemPopup + "/3_DoneButton");

				int gem = game.Server.Account.MyInfo.gem;
				game.Do("click " + special + "/3_StartButton");
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitFor(Reward + "/4_DoneButton", 15f));
				int piece = Enumerable.Range(0, 10).Single(i => GameObject.Find(special + "/1_TurnTableGroup/" + i + "_Piece/11_Background") != null);
				int piecePoints = int.Parse(Label(special + "/1_TurnTableGroup/" + piece + "_Piece/12_SpecialPoint").TrimEnd('P'));
				Assert.True(game.WaitUntil(() => Label(points) == (95 + piecePoints) + "/100P", 30f));
				Assert.Equal(gem - 100 + (piece == 1 ? 10 : 0), game.Server.Account.MyInfo.gem);
				game.Do("click " + Reward + "/4_DoneButton");

				int dragons = game.Server.Account.State.creature_list.Count(c => c.creature_data_id == 1010);
				game.Do("click " + special + "/8_SpecialRewardGroup/3_RewardButton");
				Assert.True(game.WaitFor(Reward + "/3_Portrait/0_Slot/Portrait(Clone)"));
				Assert.Equal("ui_icon_1010", Sprite(Reward + "/3_Portrait/0_Slot/Portrait(Clone)/1_SlotSprite"));
				Assert.Equal((95 + piecePoints - 100) + "/100P", Label(points));
				Assert.Equal(dragons + 1, game.Server.Account.State.creature_list.Count(c => c.creature_data_id == 1010));
			}
		}

		// E7: the attendance reward of the day's first login: the grid of 505_DailyReward opens by itself with today (day 3)
		// checked, its done shows today's reward twice for a VIP 2 player; opened again from the lobby it gives nothing more
		[Fact]
		public void E7_TheDailyRewardIsShownOnTheDaysFirstLoginOnly()
		{
			const string daily = Popups + "70_DailyRewardPopup";
			using (Game game = ToLobby(account =>
			{
				account.MyInfo.today_first_login = true;
				account.MyInfo.vip_grade = 2;
			}))
			{
				Assert.True(game.WaitFor(daily + "/1_Portrait/2_Day/2_Check"));
				Assert.Null(GameObject.Find(daily + "/1_Portrait/3_Day/2_Check"));
				Assert.Equal("30", Label(daily + "/1_Portrait/2_Day/SlotSprite(Clone)/2_Value"));
				Assert.Equal("icon_ap", Sprite(daily + "/1_Portrait/2_Day/SlotSprite(Clone)/1_Icon"));
				Assert.Equal("7", Label(daily + "/1_Portrait/6_Day/10_Number"));
				game.Do("click " + daily + "/3_DoneButton");
				Assert.True(game.WaitFor(Reward + "/3_Portrait/1_Slot/SlotSprite(Clone)"));
				Assert.Equal(string.Format(Localization.Get("Title_AttendanceReward"), 3), Label(Reward + "/1_PopupTitle"));
				Assert.Equal("30", Label(Reward + "/3_Portrait/1_Slot/SlotSprite(Clone)/2_Value"));
				game.Do("click " + Reward + "/4_DoneButton");
				Assert.True(game.WaitUntil(() => GameObject.Find(daily) == null && GameObject.Find(Reward) == null));
				Assert.False(StorageUser.instance.isTodayFirstLogin);

				// (the welcome rewards come next on the day's first login)
				Assert.True(game.WaitFor(Popups + "404_NewUserDailyRewardpopup/99_Cancel"));
				game.Do("click " + Popups + "404_NewUserDailyRewardpopup/99_Cancel");
				game.Do("click " + Left + "0_BtnDayReward");
				Assert.True(game.WaitFor(daily + "/3_DoneButton"));
				game.Do("click " + daily + "/3_DoneButton");
				game.Do("wait 1");
				Assert.Null(GameObject.Find(daily));
				Assert.Null(GameObject.Find(Reward));
			}
		}

		// E7: the new player's welcome rewards (518_WelcomeReward): on day 2, day 1's four rewards are received once, day 3's
		// can't be yet (the player's mistake)
		[Fact]
		public void E7_WelcomeRewardsAreReceivedDayByDay()
		{
			const string welcome = Popups + "404_NewUserDailyRewardpopup/1_Days";
			using (Game game = ToLobby())
			{
				Response.MyInfo info = game.Server.Account.MyInfo;
				int gem = info.gem;
				int cp = info.creature_point;
				game.Do("click " + Left + "10_BtnNewUserDayReward");
				Assert.True(game.WaitFor(welcome + "/2_Day3/5_Receive"));
				Assert.Equal("복귀 1일차 보상", Label(welcome + "/0_Day1/0_Head/0_Name"));
				Assert.Equal("ui_icon_1004", Sprite(welcome + "/2_Day3/4_Reward/Portrait(Clone)/1_SlotSprite"));
				Assert.Equal(new[] { true, true, false }, new[] { "0_Day1", "1_Day2", "2_Day3" }.Select(d => Enabled(welcome + "/" + d + "/5_Receive")));
				game.Do("click " + welcome + "/2_Day3/5_Receive");
				game.Do("wait 1");
				Assert.Null(GameObject.Find(Reward));

				game.Do("click " + welcome + "/0_Day1/5_Receive");
				Assert.True(game.WaitFor(Reward + "/3_Portrait/3_Slot"));
				Assert.Equal("50", Label(Reward + "/3_Portrait/3_Slot/SlotSprite(Clone)/2_Value"));
				game.Do("click " + Reward + "/4_DoneButton");
				Assert.True(game.WaitFor(welcome + "/0_Day1/4_Reward/2_Check"));
				Assert.False(Enabled(welcome + "/0_Day1/5_Receive"));
				Assert.Equal(gem + 20, info.gem);
				Assert.Equal(cp + 50, info.creature_point);
				Assert.Equal(new List<bool> { true, false, false }, game.Server.Account.State.received_welcome_rewards);
			}
		}

		// E3: the 11-creature and the 11-item gambles: their directions show, after the skip, each creature (item) the
		// server gave, in order
		[Fact]
		public void E3_BigGamblesShowEachCreatureAndItemTheServerGave()
		{
			const string big = Popups + "104_BigGambleDirectionPopup";
			const string bigItems = Popups + "154_ItemBigGambleDirectionPopup";
			using (Game game = ToLobby(account => account.MyInfo.gem = 2300))
			{
				creatures.Creature[] had = game.Server.Account.State.creature_list.ToArray();
				game.Do("click UI Root/LayoutRoot/2_TabView/83_Shop");
				Assert.True(game.WaitFor(Views + "83_ShopItemView"));
				game.Do("click " + Views + "83_ShopItemView/2_GambleShopButton");
				Assert.True(game.WaitFor(ShopRows + "/521100002"));
				game.Do("click " + ShopRows + "/521100002");
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitFor(big + "/5_SkipButton"));
				game.Do("click " + big + "/5_SkipButton");
				Assert.True(game.WaitFor(big + "/4_Done", 15f));
				List<creatures.Creature> got = game.Server.Account.State.creature_list.Except(had).ToList();
				Assert.Equal(11, got.Count);
				string list = big + "/3_Direction/creaturebg_001/2_Stage/0_CreatureList";
				for (int i = 0; i < 11; i++)
				{
					Assert.Equal("ui_portrait_" + Tables.Rows("110_Creature")[got[i].creature_data_id]["creatureResourceNo"], Sprite(list + "/BigGambleSlot#" + (i + 1) + "/1_Portrait/1_Icon"));
				}
				Assert.Equal(2000, game.Server.Account.MyInfo.gem);
				game.Do("click " + big + "/4_Done");
				Assert.True(game.WaitUntil(() => GameObject.Find(big) == null));

				creatures.Item[] hadItems = game.Server.Account.State.item_list.ToArray();
				game.Do("click " + Shop + "/6_Tab3List/2_Tab");
				Assert.True(game.WaitFor(ShopRows + "/521100018"));
				game.Do("click " + ShopRows + "/521100018");
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitFor(bigItems + "/5_SkipButton"));
				game.Do("click " + bigItems + "/5_SkipButton");
				Assert.True(game.WaitFor(bigItems + "/4_Done", 15f));
				List<creatures.Item> gotItems = game.Server.Account.State.item_list.Except(hadItems).ToList();
				string itemList = bigItems + "/3_Direction/creatureitembg_001/2_Stage/0_CreatureList";
				for (int i = 0; i < 11; i++)
				{
					Assert.Equal(Tables.Rows("160_CreatureItem")[gotItems[i].item_data_id]["itemIllustName"],
						Sprite(itemList + "/BigGambleSlot#" + (i + 1) + "/1_Portrait/1_Icon"));
				}
				Assert.Equal(0, game.Server.Account.MyInfo.gem);
			}
		}

		// E3: the CP gamble goes through its choice of one or ten: ten for 1000 CP (its direction shows the ten creatures),
		// refused a second time for want of CP (the player's mistake), then the day's free one (its direction shows the one)
		[Fact]
		public void E3_CpGamblesGoThroughTheirChoiceToTheirDirections()
		{
			const string choice = Popups + "611_CpGachaSelectPopup";
			const string ten = Popups + "108_BigCpGambleDirectionPopup";
			const string one = Popups + "105_CpGambleDirectionPopup";
			using (Game game = ToLobby(account => account.MyInfo.creature_point = 1100))
			{
				creatures.Creature[] had = game.Server.Account.State.creature_list.ToArray();
				game.Do("click UI Root/LayoutRoot/2_TabView/83_Shop");
				Assert.True(game.WaitFor(Views + "83_ShopItemView"));
				game.Do("click " + Views + "83_ShopItemView/2_GambleShopButton");
				Assert.True(game.WaitFor(Shop + "/6_Tab3List/3_Tab"));
				game.Do("click " + Shop + "/6_Tab3List/3_Tab");
				Assert.True(game.WaitFor(ShopRows + "/521100004"));
				game.Do("click " + ShopRows + "/521100004");
				Assert.True(game.WaitFor(choice + "/4_TenButton"));
				Assert.Equal("CP 뽑기", Label(choice + "/1_Title"));
				Assert.Equal("Free", Label(choice + "/3_OneButton/1_CostValue"));
				Assert.Equal("1000", Label(choice + "/4_TenButton/1_CostValue"));
				game.Do("click " + choice + "/4_TenButton");
				Assert.True(game.WaitFor(ten + "/5_SkipButton"));
				game.Do("click " + ten + "/5_SkipButton");
				Assert.True(game.WaitFor(ten + "/4_Done", 15f));
				List<creatures.Creature> got = game.Server.Account.State.creature_list.Except(had).ToList();
				Assert.Equal(10, got.Count);
				string slots = ten + "/3_Direction/CpGambleBg(Clone)/2_Stage/0_RewardList";
				for (int i = 0; i < 10; i++)
				{
					Assert.Equal("ui_icon_" + Tables.Rows("110_Creature")[got[i].creature_data_id]["creatureResourceNo"], Sprite(slots + "/RewardSlot#" + (i + 1) + "/1_ItemIcon/1_TypeCreature/0_Portrait"));
				}
				Assert.Equal(100, game.Server.Account.MyInfo.creature_point);
				game.Do("click " + ten + "/4_Done");
				Assert.True(game.WaitUntil(() => GameObject.Find(ten) == null && GameObject.Find(ShopRows + "/521100004") != null));

				game.Do("click " + ShopRows + "/521100004");
				game.Do("click " + choice + "/4_TenButton");
				Assert.Equal(Localization.Get("kInsufficientCp"), Label(SystemPopup + "/2_Message"));
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.Equal(100, game.Server.Account.MyInfo.creature_point);

				had = game.Server.Account.State.creature_list.ToArray();
				game.Do("click " + ShopRows + "/521100004");
				game.Do("click " + choice + "/3_OneButton");
				game.Do("click " + SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitFor(one + "/5_SkipButton"));
				game.Do("click " + one + "/5_SkipButton");
				Assert.True(game.WaitFor(one + "/4_Done", 15f));
				creatures.Creature free = game.Server.Account.State.creature_list.Except(had).Single();
				string first = one + "/3_Direction/CpGambleBg(Clone)/2_Stage/0_RewardList/RewardSlot";
				Assert.Equal("ui_icon_" + Tables.Rows("110_Creature")[free.creature_data_id]["creatureResourceNo"], Sprite(first + "/1_ItemIcon/1_TypeCreature/0_Portrait"));
				Assert.Equal(1, ActiveChildren(one + "/3_Direction/CpGambleBg(Clone)/2_Stage/0_RewardList"));
				Assert.Equal(100, game.Server.Account.MyInfo.creature_point);
			}
		}

		// E3: an item selection ticket from the mail: the candidates of 542_SelectTicketItem; nothing picked, the done takes
		// no click (the player's mistake); the picked ring is the item received, and the mail is gone
		[Fact]
		public void E3_AnItemSelectionTicketGivesThePickedItem()
		{
			const string ticket = Popups + "24_SelectTicketPopup";
			using (Game game = ToLobby(account => account.State.mails = new List<Response.Mail>
			{
				new Response.Mail { mail_id = 6001, type = 1, title = "운영자|장비 선택권", content = "원하는 장비 하나를 고르세요.", date = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 60,
					item_type = new List<int> { (int)ItemType.SelectTicketItem }, item_value = new List<int> { 521400002 } },
			}))
			{
				int rings = game.Server.Account.State.item_list.Count(i => i.item_data_id == 4005);
				game.Do("click " + Main + "11_BtnMenu");
				game.Do("click " + Main + "15_MenuBox/1_Buttons/2_BtnMail");
				Assert.True(game.WaitFor(Views + "80_Mail/999_SimpleInfoParent/MailSimpleInfo(Clone)"));
				game.Do("click " + Views + "80_Mail/999_SimpleInfoParent/MailSimpleInfo(Clone)");
				Assert.True(game.WaitFor(Popups + "22_PortraitMailPopup/4_DoneButton"));
				game.Do("click " + Popups + "22_PortraitMailPopup/4_DoneButton");
				Assert.True(game.WaitFor(ticket + "/888_PortraitParent/itemportrait_03"));
				Assert.Equal(Localization.Get("Title_SelectTicketItem"), Label(ticket + "/1_LabelTitle"));
				Assert.Equal(new[] { "item_icon_4001", "item_icon_4003", "item_icon_4005", "item_icon_4006" },
					Enumerable.Range(0, 4).Select(i => Sprite(ticket + "/888_PortraitParent/itemportrait_0" + i + "/1_SlotSprite")));
				Assert.Null(GameObject.Find(ticket + "/888_PortraitParent/itemportrait_04"));

				game.Do("click " + ticket + "/4_BtnDone");
				Assert.Null(GameObject.Find(Reward));

				game.Do("click " + ticket + "/888_PortraitParent/itemportrait_02");
				Assert.Equal("행운의 반지", Label(ticket + "/3_ItemInfo/1_Name"));
				game.Do("click " + ticket + "/4_BtnDone");
				Assert.True(game.WaitFor(Reward + "/4_DoneButton"));
				Assert.Equal("item_icon_4005", Sprite(Reward + "/3_Portrait/0_Slot/ItemPortrait(Clone)/1_SlotSprite"));
				game.Do("click " + Reward + "/4_DoneButton");
				Assert.True(game.WaitUntil(() => GameObject.Find(SystemPopup + "/2_Message") != null));
				Assert.Equal(Localization.Get("Cont_SelectTicket_Done"), Label(SystemPopup + "/2_Message"));
				Assert.Equal(rings + 1, game.Server.Account.State.item_list.Count(i => i.item_data_id == 4005));
				Assert.Empty(game.Server.Account.State.mails);
			}
		}

		// Q4: the special quest from its lobby button (running since the day before: the stand-in dates its seed from its
		// clock): tier 1's missions are done (1 of 2 tiers), its 100 rubies are taken once;
		// tier 2's reward (not reached) and the event's own reward (not every tier done) take no click (the player's mistake)
		[Fact]
		public void Q4_TheSpecialQuestShowsItsProgressAndAReachedTierIsRewardedOnce()
		{
			const string group = EventPopup + "/41_SpecialQuestGroup";
			const string tiers = EventPopup + "/999_SimpleInfoParent/SpecialQuestSimpleInfo(Clone)";
			using (Game game = ToLobby())
			{
				int gem = game.Server.Account.MyInfo.gem;
				game.Do("click " + Left + "9_BtnSpecialQuest");
				Assert.True(game.WaitUntil(() => Program.Find(tiers + "#2/10_RewardBtn") != null));
				Assert.Equal(Localization.Get("Title_SpecialQuest"), Label(EventPopup + "/1_Label_Title"));
				Assert.Equal("1 / 2", Label(group + "/3_Label_GaugeCount"));
				Assert.StartsWith(DateTime.Now.AddDays(-1).ToString("yyyy.MM.dd"), Label(group + "/1_Label_Event_Day"));    // the seed's day before
				Assert.Equal("300", Label(group + "/4_RewardPos/SlotSprite(Clone)/2_Value"));
				Assert.Equal("강림 던전을 클리어하세요", Label(tiers + "#1/3_Mission_02"));
				Assert.Equal("1/1", Label(tiers + "#1/3_Mission_02/0_Progress/2_Count"));
				Assert.Equal("0/1", Label(tiers + "#2/2_Mission_01/0_Progress/2_Count"));
				Assert.Equal("ui_icon_1010", Sprite(tiers + "#2/6_Reward_01/1_PortraitPos/Portrait(Clone)/1_SlotSprite"));

				Assert.False(Enabled(tiers + "#2/10_RewardBtn"));
				game.Do("click " + tiers + "#2/10_RewardBtn");
				Assert.False(Enabled(group + "/5_Btn_Reward"));
				game.Do("click " + group + "/5_Btn_Reward");
				game.Do("wait 1");
				Assert.Null(GameObject.Find(Reward));

				game.Do("click " + tiers + "#1/10_RewardBtn");
				Assert.True(game.WaitFor(Reward + "/3_Portrait/0_Slot/SlotSprite(Clone)"));
				Assert.Equal("100", Label(Reward + "/3_Portrait/0_Slot/SlotSprite(Clone)/2_Value"));
				game.Do("click " + Reward + "/4_DoneButton");
				Assert.False(Enabled(tiers + "#1/10_RewardBtn"));
				Assert.Equal(gem + 100, game.Server.Account.MyInfo.gem);
				Assert.Equal(gem + 100, StorageUser.instance.gem);

				// opened again, tier 1 stays received
				game.Do("click " + EventPopup + "/99_Cancel");
				game.Do("click " + Left + "9_BtnSpecialQuest");
				Assert.True(game.WaitUntil(() => Program.Find(tiers + "#1/6_Reward_01/2_Mark") != null));
				Assert.False(Enabled(tiers + "#1/10_RewardBtn"));
				Assert.True(game.Server.Account.State.special_achieve_event_info.tier_list[0].receive_reward);
			}
		}

		// Q4: the world map's star box: world 1's 6 stars reach its first star reward (5000 gold), given once; the next one
		// (9 stars) is not reached, and the box shows the world's star rewards instead (the player's mistake)
		[Fact]
		public void Q4_TheWorldMapsStarBoxGivesAReachedStarRewardOnce()
		{
			const string box = Views + "2_WorldMapView/8_StarBox";
			using (Game game = ToLobby(account => { account.MyInfo.star_dungeon_ids = new List<int> { 10101, 10102 }; account.MyInfo.star_count = new List<int> { 3, 3 }; }))
			{
				game.Do("click " + Main + "31_StoryDungeonButton");
				game.Do("click " + Popups + "320_StoryModeSelectPopup/0_NormalButton");
				Assert.True(game.WaitFor(box));
				Assert.Equal("6/18", Label(box + "/0_StarCount"));
				game.Do("click " + box);
				Assert.True(game.WaitFor(Reward + "/3_Portrait/0_Slot/SlotSprite(Clone)"));
				Assert.Equal("5,000", Label(Reward + "/3_Portrait/0_Slot/SlotSprite(Clone)/2_Value"));
				Assert.Equal(10000, game.Server.Account.MyInfo.gold);
				game.Do("click " + Reward + "/4_DoneButton");

				game.Do("click " + box);
				Assert.True(game.WaitFor(Popups + "303_StarRewardPopup/1_Reward/10_StarCount"));
				Assert.Equal("9", Label(Popups + "303_StarRewardPopup/1_Reward/10_StarCount"));
				Assert.Equal(10000, game.Server.Account.MyInfo.gold);
			}
		}

		// C6: a special mix ends in the ticket direction, which shows the creature made
		[Fact]
		public void C6_ASpecialMixEndsInTheTicketDirectionOfTheCreatureMade()
		{
			const string direction = Popups + "110_GachaTicketDirectionPopup";
			using (Game game = ToLobby())
			{
				game.Do("click " + Main + "12_BtnSpecial");
				game.Do("click " + Main + "16_SpecialBox/1_Buttons/1_BtnSpecialMix");
				Assert.True(game.WaitFor(Views + "18_SpecialMixListView/999_SimpleInfoParent/SpecialMixBannerSimpleInfo(Clone)"));
				game.Do("click " + Views + "18_SpecialMixListView/999_SimpleInfoParent/SpecialMixBannerSimpleInfo(Clone)#1");
				Assert.True(game.WaitFor(Popups + "120_SpecialMixPopup/999_SimpleInfoParent/SpecialMixFixedSimpleInfo(Clone)"));
				game.Do("click " + Popups + "120_SpecialMixPopup/999_SimpleInfoParent/SpecialMixFixedSimpleInfo(Clone)#1");
				game.Do("click " + Popups + "21_PortraitLargePopup/4_DoneButton");
				Assert.True(game.WaitFor(direction + "/2_Done", 15f));
				string slot = direction + "/1_Direction/GachaTicketBg(Clone)/1_RewardList/RewardSlot";
				Assert.Equal("ui_icon_1010", Sprite(slot + "/1_ItemIcon/1_TypeCreature/0_Portrait"));
				Assert.Equal("icon_creature_stone_legend_01", Sprite(slot + "/0_Stone"));
				Assert.Equal(1, ActiveChildren(direction + "/1_Direction/GachaTicketBg(Clone)/1_RewardList"));
				game.Do("click " + direction + "/2_Done");
				Assert.True(game.WaitUntil(() => GameObject.Find(direction) == null));
			}
		}
	}
}
