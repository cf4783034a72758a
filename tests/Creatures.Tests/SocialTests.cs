using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Response = creatures.Response;

namespace Creatures.Tests
{
	// G1-G6 (the guild) and Q1-Q4 (mail, friends, achievements, quests): each from the program's start, a fresh guest in
	// the lobby with the stand-in servers seeded from stubs/GameServer/Data (social.json: the guild "새싹길드" of which the
	// guest is master, its members and the other guilds, friends and requests, mails, achievements and quests), through
	// typed clicks; each once with a harmless mistake its code checks for. Then the rules these screens rest on.
	public class SocialTests
	{
		const string Lobby = "UI Root/LayoutRoot/";
		const string View = Lobby + "3_ContentView/";
		const string Popup = "UI Root/PopupUIInitializer/";
		const string SystemPopup = "UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)/";
		const string GuildTab = Lobby + "7_ContentsFrame/3_TopTab/5_Tab5ButtonGroup/";
		const string FriendTab = Lobby + "7_ContentsFrame/3_TopTab/4_Tab4ButtonGroup/";
		const string Main = View + "1_MainUIView/";

		// a fresh guest in the lobby with every tutorial done (the guild screens then show their own contents);
		// seed: a change of the stand-in's account before the start
		static Game ToLobby(Action<Account> seed = null)
		{
			StandInServer server = new StandInServer();
			Response.MyInfo info = server.Account.MyInfo;
			info.clear_tutorial = new List<bool>();
			for (int i = 0; i < (int)TutorialNo.Count; i++)
			{
				info.clear_tutorial.Add(true);
			}
			if (seed != null)
			{
				seed(server.Account);
			}
			Game game = Game.StartServer(server);
			game.WaitFor("UI Root/TouchToStart");
			game.Do("click UI Root/TouchToStart");
			game.WaitFor("UI Root/TermsPopup");
			game.Do("click UI Root/TermsPopup/0_Service");
			game.Do("click UI Root/TermsPopup/1_Personal");
			game.Do("click UI Root/TermsPopup/2_Agree");
			game.EnterLobby();
			// the lobby's dialog (the gems' shop hint) holds the game's time until it is clicked through
			game.WaitFor(Game.DialogNext, 2f);
			game.CloseDialog();
			return game;
		}

		// a typed click (and the frames after it) on an object that must be there
		static void Click(Game game, string path, float wait = 0.5f)
		{
			string output = game.Do("click " + path);
			Assert.True(output.Length == 0, output + game.Show());
			game.Do("wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		static string Show(Game game, string path)
		{
			string shown = game.Show(path);
			Assert.DoesNotContain("no active object", shown);
			return shown;
		}

		// what the object at path shows once it shows that text (the server's answer can take some frames)
		static string ShowWhen(Game game, string path, string text, float seconds = 5f)
		{
			game.WaitUntil(() => game.Show(path).Contains(text), seconds);
			string shown = Show(game, path);
			Assert.Contains(text, shown);
			return shown;
		}

		// frames until the object at path is there, then a click on it
		static void ClickWhen(Game game, string path, float wait = 0.5f)
		{
			Assert.True(game.WaitUntil(() => Host.Program.Find(path) != null, 5f), "no " + path + "\n" + game.Show());
			Click(game, path, wait);
		}

		static void OpenMenu(Game game, string button)
		{
			Click(game, Main + "11_BtnMenu");
			Click(game, Main + "15_MenuBox/1_Buttons/" + button, 1f);
		}

		static Response.GuildInfo MyGuild(Game game)
		{
			return game.Server.Account.State.my_guild_info;
		}

		// ------------------------------------------------------------ G1 guild main, notice, attendance

		[Fact]
		public void G1_GuildMainShowsTheGuildTakesANoticeAndAttendanceWhoseRewardComesByMail()
		{
			using (Game game = ToLobby())
			{
				Click(game, Lobby + "2_TabView/50_Guild", 1f);
				string main = ShowWhen(game, View + "50_GuildMain", "1_GuildName \"새싹길드\"");
				Assert.Contains("2_GuildMasterName \"Tester\"", main);
				Assert.Contains("4_MemberCount \"4/20\"", main);
				Assert.Contains("11_TodayCheckCount \"2/20\"", main);
				Assert.Contains("22_GuildGold \"20,000\"", main);
				Assert.Contains("31_AbilityName_1st \"LV.2 길드 공격 강화\"", main);

				Click(game, View + "50_GuildMain/9_EnterNoticeButton");
				game.Do("type " + Popup + "30_InputSmallPopup/2_InputGroup/Input1 모두 환영합니다");
				Click(game, Popup + "30_InputSmallPopup/3_DoneButton", 1f);
				ShowWhen(game, View + "50_GuildMain/10_GuildNotice", "\"모두 환영합니다\"");
				Assert.Equal("모두 환영합니다", MyGuild(game).notice);

				// yesterday 3 attended: the 310_GuildAttendance reward of 3 (500 gold, 10 GP) comes by mail
				int mails = game.Server.Account.State.mails.Count;
				Click(game, View + "50_GuildMain/13_CheckButton", 1f);
				ShowWhen(game, "UI Root/GlobalSystemPopup", Localization.Get("Cont_GuildAttendance"));
				Click(game, SystemPopup + "3_DoneButton");
				Assert.Contains("11_TodayCheckCount \"3/20\"", game.Show(View + "50_GuildMain"));
				Assert.Contains("13_CheckButton (disabled)", game.Show(View + "50_GuildMain"));
				Response.Mail reward = game.Server.Account.State.mails.Last();
				Assert.Equal(mails + 1, game.Server.Account.State.mails.Count);
				Assert.Equal(new[] { 5, 6 }, reward.item_type);
				Assert.Equal(new[] { 500, 10 }, reward.item_value);

				// the mistake: a second attendance; the button takes no click and nothing is sent
				game.Do("click " + View + "50_GuildMain/13_CheckButton");
				game.Do("wait 0.5");
				Assert.Equal(3, MyGuild(game).attendance_count);

				Click(game, View + "50_GuildMain/42_AttendanceRewardButton");
				string table = ShowWhen(game, Popup + "54_GuildAttendanceRewardPopup", "2_Value \"1,500\"");
				Assert.Equal(3, table.Split('\n').Count(l => l.Contains("ChallengeArenaRewardSimpleInfo(Clone)")));
				Assert.Contains("2_Value \"1,500\"", table);
			}
		}

		// ------------------------------------------------------------ G2 search, join, create

		[Fact]
		public void G2_AGuildIsSearchedJoinedAndAnotherCreatedAfterItsNameIsRefused()
		{
			using (Game game = ToLobby())
			{
				// the creation's 10,000 gold: the mail of the guild's attendance reward
				OpenMenu(game, "2_BtnMail");
				ClickWhen(game, View + "80_Mail/999_SimpleInfoParent/MailSimpleInfo(Clone)#4");
				Click(game, Popup + "22_PortraitMailPopup/4_DoneButton", 1f);
				Assert.True(game.WaitUntil(() => game.Server.Account.State.mails.Count == 4));

				// the master hands the guild over (the master cannot leave), then leaves
				Click(game, Lobby + "2_TabView/50_Guild", 1f);
				Click(game, GuildTab + "4_Tab", 1f);
				ClickWhen(game, View + "52_GuildMemberListViewer/999_SimpleInfoParent/GuildMemberSimpleInfo(Clone)#2", 1f);
				ClickWhen(game, View + "65_VisitUIView/21_GuildManage/2_Entrust");
				Click(game, SystemPopup + "3_DoneButton", 1f);
				ShowWhen(game, View + "50_GuildMain", "2_GuildMasterName \"숲의 친구\"");
				Click(game, View + "50_GuildMain/8_LeaveButton");
				Click(game, SystemPopup + "3_DoneButton", 1f);

				string list = ShowWhen(game, View + "51_GuildListViewer/999_SimpleInfoParent", "\"불꽃길드\"");
				Assert.Null(MyGuild(game));
				Assert.Contains("\"새싹길드\"", list);

				// the mistake: a guild of rank 20 and more; the client refuses
				game.Do("type " + View + "51_GuildListViewer/6_SearchInput 기사");
				Click(game, View + "51_GuildListViewer/7_SearchButton", 1f);
				game.WaitUntil(() => !game.Show(View + "51_GuildListViewer").Contains("불꽃길드"));
				list = ShowWhen(game, View + "51_GuildListViewer/999_SimpleInfoParent", "\"빛의기사\"");
				Assert.DoesNotContain("\"불꽃길드\"", list);
				Click(game, View + "51_GuildListViewer/999_SimpleInfoParent/GuildSimpleInfo(Clone)#1");
				Click(game, Popup + "1_SystemSmallPopup/3_DoneButton", 1f);
				Assert.Null(MyGuild(game));

				// a public guild takes the guest at once: the server's push brings its main screen
				game.Do("type " + View + "51_GuildListViewer/6_SearchInput 불꽃");
				Click(game, View + "51_GuildListViewer/7_SearchButton", 1f);
				game.WaitUntil(() => !game.Show(View + "51_GuildListViewer").Contains("빛의기사"));
				ClickWhen(game, View + "51_GuildListViewer/999_SimpleInfoParent/GuildSimpleInfo(Clone)#1");
				Click(game, Popup + "1_SystemSmallPopup/3_DoneButton", 2f);
				string main = ShowWhen(game, View + "50_GuildMain", "1_GuildName \"불꽃길드\"");
				Assert.Contains("4_MemberCount \"3/25\"", main);
				Assert.Equal(502, game.Server.Account.MyInfo.guild_id);

				Click(game, View + "50_GuildMain/8_LeaveButton");
				Click(game, SystemPopup + "3_DoneButton", 1f);

				// the name of a guild that exists: the server refuses it
				Click(game, View + "51_GuildListViewer/8_CreateGuild");
				game.Do("type " + Popup + "30_InputSmallPopup/2_InputGroup/Input1 불꽃길드");
				Click(game, Popup + "30_InputSmallPopup/3_DoneButton", 1f);
				ShowWhen(game, "UI Root/GlobalSystemPopup", Localization.Get("kDuplicatdGuildName"));
				Click(game, SystemPopup + "3_DoneButton");
				Assert.Null(MyGuild(game));

				Click(game, View + "51_GuildListViewer/8_CreateGuild");
				game.Do("type " + Popup + "30_InputSmallPopup/2_InputGroup/Input1 새벽");
				Click(game, Popup + "30_InputSmallPopup/3_DoneButton", 2f);
				main = ShowWhen(game, View + "50_GuildMain", "1_GuildName \"새벽\"");
				Assert.Contains("2_GuildMasterName \"Tester\"", main);
				Assert.Contains("4_MemberCount \"1/15\"", main);
				Assert.Contains("3_Gold \"5,000\"", game.Show(Lobby + "1_TopUserInfo"));
				Assert.Equal(5000, game.Server.Account.MyInfo.gold);
			}
		}

		// ------------------------------------------------------------ G3 members and their levels

		[Fact]
		public void G3_MembersAreListedAndAMemberIsPromoted()
		{
			using (Game game = ToLobby())
			{
				Click(game, Lobby + "2_TabView/50_Guild", 1f);
				Click(game, GuildTab + "4_Tab", 1f);
				string list = ShowWhen(game, View + "52_GuildMemberListViewer/999_SimpleInfoParent", "\"늪지 사냥꾼\"");
				Assert.Equal(4, list.Split('\n').Count(l => l.Contains("GuildMemberSimpleInfo(Clone)")));
				Assert.Contains("icon_guild_member_class_master", list);
				Assert.Contains("4_Donation \"300\"", list);

				// the mistake: the guest's own row; his visit screen offers no management of himself
				Click(game, View + "52_GuildMemberListViewer/999_SimpleInfoParent/GuildMemberSimpleInfo(Clone)#1", 1f);
				Assert.DoesNotContain("21_GuildManage", ShowWhen(game, View + "65_VisitUIView", "2_NickName \"Tester\""));
				Click(game, View + "65_VisitUIView/3_BackButton", 1f);

				Click(game, GuildTab + "4_Tab", 1f);
				ClickWhen(game, View + "52_GuildMemberListViewer/999_SimpleInfoParent/GuildMemberSimpleInfo(Clone)#3", 1f);
				string visit = ShowWhen(game, View + "65_VisitUIView", "2_NickName \"초보 모험가\"");
				Assert.Contains("3_Promote", visit);
				Click(game, View + "65_VisitUIView/21_GuildManage/3_Promote", 1f);

				list = ShowWhen(game, View + "52_GuildMemberListViewer/999_SimpleInfoParent", "\"늪지 사냥꾼\"");
				Assert.Equal(Guilds.Officer, Users.Find(game.Server.Account, 31002).guild_member_level);
				Assert.Equal(2, list.Split('\n').Count(l => l.Contains("icon_guild_member_class_officer")));
			}
		}

		// ------------------------------------------------------------ G4 upgrade requests and support

		// the portrait of that creature in a creature inventory popup's grid, as its row path (name#n)
		static string PortraitOf(string grid, int creatureId)
		{
			GameObject parent = GameObject.Find(grid);
			int n = 0;
			for (int i = 0; i < parent.transform.childCount; i++)
			{
				GameObject child = parent.transform.GetChild(i).gameObject;
				if (!child.activeSelf || child.name != "Portrait(Clone)")
				{
					continue;
				}
				n++;
				if (child.GetComponent<IconPortrait>().creatureId == creatureId)
				{
					return grid + "/Portrait(Clone)#" + n;
				}
			}
			throw new InvalidOperationException("no portrait of creature " + creatureId);
		}

		[Fact]
		public void G4_AMembersRequestIsSupportedAndAnUpgradeRequestMadeAndCancelled()
		{
			using (Game game = ToLobby())
			{
				const string RequestView = View + "55_GuildRequestUpgradeView/";
				const string Support = Popup + "311_LevelUpSupportPopup/";
				Click(game, Lobby + "2_TabView/50_Guild", 1f);
				Click(game, GuildTab + "5_Tab", 1f);
				string rows = ShowWhen(game, RequestView + "999_SimpleInfoParent", "3_UserName \"초보 모험가\"");
				Assert.Contains("7_DonationCount \"1/3\"", rows);

				Click(game, RequestView + "999_SimpleInfoParent/RequestSimpleInfo(Clone)/9_RequestButton", 1f);
				// the mistake: nothing chosen yet; the send button is off
				Assert.Contains("5_SendButton [btn_base_disable] (disabled)", Show(game, Support.TrimEnd('/')));
				Click(game, PortraitOf(Support + "0_InventoryPosition/CreatureInventoryPopup(Clone)/3_BagGrid", 9102));
				Click(game, Support + "5_SendButton");
				Assert.Contains("1_PopupTitle \"영웅 지원\"", Show(game, Popup + "21_PortraitLargePopup"));
				Click(game, Popup + "21_PortraitLargePopup/4_DoneButton", 1f);
				ShowWhen(game, RequestView + "999_SimpleInfoParent", "7_DonationCount \"2/3\"");
				Assert.DoesNotContain(game.Server.Account.State.creature_list, c => c.creature_id == 9102);

				// the guest's own request, with a message
				Click(game, RequestView + "1_CreatureSelectGroup/2_CreatureSelectButton", 1f);
				Click(game, PortraitOf(Popup + "310_LevelUpRequestPopup/0_InventoryPosition/CreatureInventoryPopup(Clone)/3_BagGrid", 9103));
				game.Do("type " + Popup + "310_LevelUpRequestPopup/2_Input 도와줘요");
				Click(game, Popup + "310_LevelUpRequestPopup/3_SendButton", 1f);
				string view = ShowWhen(game, RequestView.TrimEnd('/'), "0_Label \"" + Localization.Get("Request_Cancel") + "\"");
				Assert.Contains("5_Message \"도와줘요\"", view);
				Assert.Equal(9103, game.Server.Account.MyInfo.requested_creature_id);

				// taken back while nobody answered: the next request waits for the cooldown
				Click(game, RequestView + "2_ReceivedGroup/3_LevelUpButton");
				Click(game, SystemPopup + "3_DoneButton", 1f);
				view = ShowWhen(game, RequestView.TrimEnd('/'), "1_CoolTimeLabel");
				Assert.Equal(0, game.Server.Account.MyInfo.requested_creature_id);
				Assert.DoesNotContain("2_ReceivedGroup", view);
			}
		}

		// ------------------------------------------------------------ G5 abilities

		[Fact]
		public void G5_AnAbilityIsLearnedAndEquippedInTheSecondSlot()
		{
			using (Game game = ToLobby())
			{
				const string Ability = View + "53_GuildAbilityView/";
				Click(game, Lobby + "2_TabView/50_Guild", 1f);
				Click(game, View + "50_GuildMain/36_OpenAbilityView", 1f);

				// the mistake: an ability that opens at guild level 3; it cannot be learned
				Click(game, Ability + "30_SimpleInfoParent/GuildAbilitySimpleInfo(Clone)#4");
				string view = Show(game, Ability.TrimEnd('/'));
				Assert.Contains("11_SelectAbilityInfo \"" + Localization.Get("CannotLearnGuildAbility") + "\"", view);
				Assert.DoesNotContain("22_AbilityLearnButton", view);
				Click(game, Ability + "30_SimpleInfoParent/GuildAbilitySimpleInfo(Clone)#3");
				Assert.Contains("13_SelectAbilityNextLevelInfo \"영웅 경험치가 5% 증가합니다.\"", Show(game, Ability.TrimEnd('/')));

				Click(game, Ability + "30_SimpleInfoParent/GuildAbilitySimpleInfo(Clone)#2");
				Assert.Contains("0_Cost \"1,000\"", Show(game, Ability + "22_AbilityLearnButton"));
				Click(game, Ability + "22_AbilityLearnButton");
				Click(game, SystemPopup + "3_DoneButton", 1f);
				view = ShowWhen(game, Ability.TrimEnd('/'), "0_GuildGold \"19,000\"");
				Assert.Contains("10_SelectAbilityName \"LV.1 길드 방어 강화\"", view);

				Click(game, Ability + "20_AbilityEquipButton");
				Click(game, Ability + "40_SelectArrow/1_Slot2", 1f);
				Assert.Contains("1_AbilityName \"LV.1 길드 방어 강화\"", Show(game, Popup + "52_GuildAbilityEquipPopup"));
				Click(game, Popup + "52_GuildAbilityEquipPopup/3_DoneButton", 1f);
				view = ShowWhen(game, Ability.TrimEnd('/'), "6_EquipAbilityName_2nd \"LV.1 길드 방어 강화\"");
				Assert.Contains("0_GuildGold \"17,000\"", view);
				Assert.Equal(new[] { 1, 2 }, MyGuild(game).ability_slot);
				Assert.Equal(17000, MyGuild(game).gold);
			}
		}

		// ------------------------------------------------------------ G6 donation, ranking, log, guild quests

		[Fact]
		public void G6_GoldIsDonatedAndTheRankingActivityLogAndGuildQuestsShow()
		{
			using (Game game = ToLobby())
			{
				Click(game, Lobby + "2_TabView/50_Guild", 1f);
				Click(game, View + "50_GuildMain/43_GoldDonateButton");

				// the mistake: 10,000 gold with 5,000; the client refuses
				Click(game, Popup + "53_GuildGoldDonatePopup/12_Donate3");
				Assert.Contains(Localization.Get("Cont_NotEnoughDonateGold"), Show(game, "UI Root/GlobalSystemPopup"));
				Click(game, SystemPopup + "99_Cancel");

				Click(game, Popup + "53_GuildGoldDonatePopup/11_Donate2");
				Click(game, SystemPopup + "3_DoneButton", 1f);
				string donate = ShowWhen(game, Popup + "53_GuildGoldDonatePopup", "0_GuildGold \"25,000/200,000\"");
				Click(game, SystemPopup + "3_DoneButton");
				Assert.Contains("1_MyGold \"0\"", donate);
				Assert.Contains("2_DonateGold \"5,000\"", donate);
				Click(game, Popup + "53_GuildGoldDonatePopup/99_Cancel");
				Assert.Contains("22_GuildGold \"25,000\"", game.Show(View + "50_GuildMain"));

				Click(game, View + "50_GuildMain/41_RankingButton", 1f);
				string ranking = ShowWhen(game, Popup + "55_GuildRankingPopup", "0_Ranking \"3\"");
				Assert.Equal(4, ranking.Split('\n').Count(l => l.Contains("GuildRankingSimpleInfo(Clone)")));
				Assert.True(ranking.IndexOf("\"빛의기사\"") < ranking.IndexOf("\"불꽃길드\""));
				Click(game, Popup + "55_GuildRankingPopup/1_DoneButton");

				Click(game, View + "50_GuildMain/40_ActivityButton", 1f);
				ShowWhen(game, Popup + "56_GuildActivityLogListPopup", "0_Message \"Tester님이 길드 골드 5000을(를) 기부했습니다.\"");
				Click(game, Popup + "56_GuildActivityLogListPopup/99_Cancel");

				// the guild quests of the quest box: a done one gives its GP, and its exp to the guild
				Click(game, Lobby + "2_TabView/1_Home", 1f);
				Click(game, Main + "14_BtnQuest", 1f);
				Click(game, Popup + "685_QuestBoxPopup/2_TabGuildQuest", 1f);
				string quests = ShowWhen(game, Popup + "685_QuestBoxPopup/999_SimpleInfoParent", "2_Count \"10/10\"");
				Assert.Contains("2_Count \"1/3\"", quests);
				Click(game, Popup + "685_QuestBoxPopup/999_SimpleInfoParent/GuildQuestSimpleInfo(Clone)#1/3_RewardButton", 1f);
				ShowWhen(game, Popup + "20_PortraitSmallPopup/3_Portrait", "2_Value \"50\"");
				Assert.Equal(600, MyGuild(game).exp);
				Assert.Equal(50, game.Server.Account.MyInfo.guild_point);
			}
		}
		// ------------------------------------------------------------ Q1 mail

		[Fact]
		public void Q1_MailIsListedNewestFirstAndReceivedOneByOneByTicketAndAll()
		{
			// the stand-in hands the mails oldest first; the list shows them by their id, newest first
			// the welcome mail's 4 days run from an hour ago
			using (Game game = ToLobby(account => account.State.mails.Find(m => m.mail_id == 7001).date -= 3600))
			{
				const string Mail = View + "80_Mail/";
				OpenMenu(game, "2_BtnMail");
				string list = ShowWhen(game, Mail + "999_SimpleInfoParent", "환영합니다");
				string[] titles = { "패키저 아이템", "영웅 선택권", "새 동료", "길드 출석 보상", "환영합니다" };
				for (int i = 1; i < titles.Length; i++)
				{
					Assert.True(list.IndexOf(titles[i - 1]) < list.IndexOf(titles[i]), list);
				}
				// the list shows the time a mail has left of its end: the newest has the most, the welcome mail 3 days
				Assert.Contains("4_InputTime \"" + string.Format(Localization.Get("DaysLeft"), 6) + "\"", Show(game, Mail + "999_SimpleInfoParent/MailSimpleInfo(Clone)#1"));
				Assert.Contains("4_InputTime \"" + string.Format(Localization.Get("DaysLeft"), 3) + "\"", Show(game, Mail + "999_SimpleInfoParent/MailSimpleInfo(Clone)#5"));

				int creatures = game.Server.Account.State.creature_list.Count;
				Click(game, Mail + "999_SimpleInfoParent/MailSimpleInfo(Clone)#3");
				Assert.Contains("1_PopupTitle \"새 동료\"", Show(game, Popup + "22_PortraitMailPopup"));
				Click(game, Popup + "22_PortraitMailPopup/4_DoneButton", 1f);
				game.WaitUntil(() => !game.Show(Mail + "999_SimpleInfoParent").Contains("새 동료"));
				Assert.DoesNotContain("새 동료", Show(game, Mail + "999_SimpleInfoParent"));
				Assert.Equal(creatures + 1, game.Server.Account.State.creature_list.Count);
				Assert.Equal(1006, game.Server.Account.State.creature_list.Last().creature_data_id);

				// a selection ticket: the candidates of 541_SelectTicketCreature, one picked
				Click(game, Mail + "999_SimpleInfoParent/MailSimpleInfo(Clone)#2");
				Click(game, Popup + "22_PortraitMailPopup/4_DoneButton", 1f);
				string ticket = ShowWhen(game, Popup + "24_SelectTicketPopup", "creatureportrait_04");
				Assert.Equal(5, ticket.Split('\n').Count(l => l.Contains("creatureportrait_")));
				// the mistake: nothing picked yet; the done button takes no click
				Assert.Contains("4_BtnDone (disabled)", ticket);
				game.Do("click " + Popup + "24_SelectTicketPopup/4_BtnDone");
				Assert.Null(GameObject.Find(Popup + "20_PortraitSmallPopup"));
				Click(game, Popup + "24_SelectTicketPopup/888_PortraitParent/creatureportrait_02");
				Assert.Contains("1_Name \"숲의 파수꾼\"", Show(game, Popup + "24_SelectTicketPopup/2_CreatureInfo"));
				Click(game, Popup + "24_SelectTicketPopup/4_BtnDone");
				Click(game, Popup + "20_PortraitSmallPopup/4_DoneButton", 1f);
				ShowWhen(game, "UI Root/GlobalSystemPopup", Localization.Get("Cont_SelectTicket_Done"));
				Click(game, SystemPopup + "3_DoneButton");
				Assert.Equal(1003, game.Server.Account.State.creature_list.Last().creature_data_id);
				Assert.DoesNotContain("영웅 선택권", Show(game, Mail + "999_SimpleInfoParent"));

				Click(game, Mail + "1_AllReceiveButton", 1f);
				string all = ShowWhen(game, Popup + "603_MailReceiveAllPopup/2_ItemList", "2_Value \"10,000\"");
				Assert.Contains("2_Value \"3,000\"", all);
				Assert.Contains("[icon_gem]", all);
				Click(game, Popup + "603_MailReceiveAllPopup/3_DoneButton", 1f);
				Assert.DoesNotContain("MailSimpleInfo", ShowWhen(game, Mail.TrimEnd('/'), "1_AllReceiveButton (disabled)"));
				Assert.Empty(game.Server.Account.State.mails);
				Assert.Contains("3_Gold \"18,000\"", game.Show(Lobby + "1_TopUserInfo"));
				Assert.Equal(18000, game.Server.Account.MyInfo.gold);
			}
		}

		// ------------------------------------------------------------ Q2 friends

		[Fact]
		public void Q2_FriendsAreGiftedFoundRequestedAcceptedRefusedAndRemoved()
		{
			using (Game game = ToLobby())
			{
				const string Friends = View + "60_FriendsListView/999_FriendListView/";
				const string Find = View + "61_FriendsFindListView/";
				OpenMenu(game, "4_BtnFriends");
				string list = ShowWhen(game, View + "60_FriendsListView", "1_FriendCount \"3/30\"");
				Assert.Contains("2_UserNameLabel \"물방울\"", list);
				Assert.Contains("9_OffLineState01 \"" + string.Format(Localization.Get("HoursAgo"), 2) + "\"", list);

				ClickWhen(game, Friends + "FriendSimpleInfo(Clone)#2/12_Btn_List/0_Gift");
				ShowWhen(game, "UI Root/GlobalSystemPopup", Localization.Get("Cont_SendPresent"));
				Click(game, SystemPopup + "3_DoneButton");
				Assert.Contains("0_Gift (disabled)", Show(game, Friends + "FriendSimpleInfo(Clone)#2/12_Btn_List"));
				Assert.Equal(1, game.Server.Account.Get("friends", new List<Friend>()).Find(f => f.user_id == 31008).present_time);

				// the mistake: a nickname nobody has; the list stays empty and says so
				Click(game, FriendTab + "2_Tab", 1f);
				game.Do("type " + Find + "3_TxtSearch 없는사람");
				Click(game, Find + "2_BtnSearch", 1f);
				string find = ShowWhen(game, Find.TrimEnd('/'), "1_Main \"" + Localization.Get("NotExistSearchHistory") + "\"");
				Assert.DoesNotContain("FriendSimpleInfo", find);

				game.Do("type " + Find + "3_TxtSearch 슬라임 왕");
				Click(game, Find + "2_BtnSearch", 1f);
				ClickWhen(game, Find + "999_FriendFindListView/FriendSimpleInfo(Clone)/14_Btn_Search/0_AddFriend");
				ShowWhen(game, Find + "999_FriendFindListView", "0_AddFriend (disabled)");
				Assert.Contains(31010, game.Server.Account.Get("friend_requests_sent", new List<int>()));

				Click(game, FriendTab + "4_Tab", 1f);
				ShowWhen(game, View + "62_FriendsRequestListView", "\"슬라임 왕\"");

				Click(game, FriendTab + "3_Tab", 1f);
				const string Received = View + "63_FriendsResponseListView/999_FriendResponseListView/";
				ClickWhen(game, Received + "FriendSimpleInfo(Clone)#2/15_Btn_Resive/1_Accept", 1f);
				game.WaitUntil(() => Host.Program.Find(Received + "FriendSimpleInfo(Clone)#2") == null);
				ClickWhen(game, Received + "FriendSimpleInfo(Clone)#1/15_Btn_Resive/0_Refuse", 1f);
				game.WaitUntil(() => !game.Show(View + "63_FriendsResponseListView").Contains("FriendSimpleInfo"));
				Assert.DoesNotContain("FriendSimpleInfo", game.Show(View + "63_FriendsResponseListView"));
				Assert.Empty(game.Server.Account.Get("friend_requests_received", new List<int>()));

				Click(game, FriendTab + "1_Tab", 1f);
				ShowWhen(game, View + "60_FriendsListView", "1_FriendCount \"4/30\"");
				Click(game, View + "60_FriendsListView/2_RemoveButton", 1f);
				ClickWhen(game, View + "64_FriendsRemoveListView/999_FriendRemoveListView/FriendSimpleInfo(Clone)#1/13_Btn_Remove/0_Delete", 1f);
				string remove = ShowWhen(game, View + "64_FriendsRemoveListView", "1_FriendCount \"3/30\"");
				Assert.DoesNotContain("\"초보 모험가\"", remove);
				Assert.Equal(new[] { 31008, 31001, 31011 }, game.Server.Account.Get("friends", new List<Friend>()).Select(f => f.user_id));

				// a duel asked of 숲의 친구: gone offline since the list came, he refuses; online, he accepts: his duel
				Action<bool> online = on => { lock (game.Server.Account) { List<OtherUser> users = Users.All(game.Server.Account); users.Find(u => u.user_id == 31001).is_online = on; Users.Save(game.Server.Account, users); } };
				Click(game, Lobby + "2_TabView/60_Friends", 1f);
				online(false);
				ClickWhen(game, Friends + "FriendSimpleInfo(Clone)#2/12_Btn_List/1_Battle", 1f);
				ShowWhen(game, "InstancePopup", Localization.Get("kRefusedMatch"));
				online(true);
				Click(game, Friends + "FriendSimpleInfo(Clone)#2/12_Btn_List/1_Battle", 2f);
				ShowWhen(game, View + "31_PvpSelectDeckView/12_EnemyLadder", "4_UserName \"숲의 친구\"");
			}
		}

		// ------------------------------------------------------------ Q3 achievements

		[Fact]
		public void Q3_AchievementsShowTheirProgressAndARewardIsReceived()
		{
			using (Game game = ToLobby())
			{
				const string Rows = View + "81_AchievementsView/999_SimpleInfoParent/";
				OpenMenu(game, "1_BtnAchievement");
				string list = ShowWhen(game, Rows.TrimEnd('/'), "2_Count \"12/10\"");
				Assert.Contains("2_Count \"1/5\"", list);
				Assert.Contains("2_Count \"3/10\"", list);

				// the mistake: a reward not reached yet; its button takes no click
				game.Do("click " + Rows + "AchievementsSimpleInfo(Clone)#2/3_RewardButton");
				game.Do("wait 0.5");
				Assert.Equal(300, game.Server.Account.MyInfo.gem);

				Click(game, Rows + "AchievementsSimpleInfo(Clone)#1/3_RewardButton", 1f);
				ShowWhen(game, "UI Root/GlobalSystemPopup", Localization.Get("Title_AchieveReward"));
				ShowWhen(game, Lobby + "1_TopUserInfo", "4_Gem \"320\"");
				list = ShowWhen(game, Rows.TrimEnd('/'), "2_Contents \"던전 30회 클리어\"");
				Assert.Contains("2_Count \"12/30\"", list);
				Assert.Equal(191014002, game.Server.Account.State.achievement_progress.Find(a => a.func_no == 14).tier);
			}
		}

		// ------------------------------------------------------------ Q4 quests

		[Fact]
		public void Q4_GuideMissionsAndTheDailyGuildAndEventQuestsGiveRewardsAndTheStarRewardsShow()
		{
			using (Game game = ToLobby())
			{
				const string Box = Popup + "685_QuestBoxPopup/";
				const string Mission = Popup + "683_QuestSystemPopup/";

				// the sub mission is under way: the mistake, its reward button takes no click
				Click(game, Main + "34_RightBtns/2_Btn_GuideMission_Sub1", 1f);
				Assert.Contains("8_RewardBtn (disabled)", Show(game, Mission.TrimEnd('/')));
				game.Do("click " + Mission + "8_RewardBtn");
				Click(game, Mission + "99_Cancel");

				Click(game, Main + "34_RightBtns/1_Btn_GuideMission_Main", 1f);
				string mission = Show(game, Mission.TrimEnd('/'));
				Assert.Contains("1_Title \"첫 모험\"", mission);
				Assert.Contains("2_GaugeCount \"1/1\"", mission);
				Click(game, Mission + "8_RewardBtn", 1f);
				ShowWhen(game, Popup + "20_PortraitSmallPopup/3_Portrait", "2_Value \"500\"");
				Click(game, Popup + "20_PortraitSmallPopup/4_DoneButton");
				ShowWhen(game, Main + "34_RightBtns/1_Btn_GuideMission_Main", "2_Info \"초원의 끝\"");
				Assert.Equal(2, game.Server.Account.State.main_quest_progress.tier);
				Assert.Equal(5500, game.Server.Account.MyInfo.gold);

				// the next mission starts with its dialogue (none written): then it is under way
				Click(game, Main + "34_RightBtns/1_Btn_GuideMission_Main", 1f);
				game.CloseDialog();
				ShowWhen(game, Mission.TrimEnd('/'), "1_Title \"초원의 끝\"");
				Assert.Equal(2, game.Server.Account.State.main_quest_state);
				Click(game, Mission + "99_Cancel");

				// the daily quests: one done (its reward), then the reward for two done
				Click(game, Main + "14_BtnQuest", 1f);
				ShowWhen(game, Box.TrimEnd('/'), "1_AchievementsGauge value=0.67");
				Click(game, Box + "999_SimpleInfoParent/QuestSimpleInfo(Clone)#1/3_RewardButton", 1f);
				ShowWhen(game, Popup + "20_PortraitSmallPopup/3_Portrait", "2_Value \"300\"");
				Click(game, Popup + "20_PortraitSmallPopup/4_DoneButton");
				Click(game, Box + "4_DailyQuestGroup/2_RewardList/1_Reward", 1f);
				ShowWhen(game, Popup + "20_PortraitSmallPopup/3_Portrait", "2_Value \"1,000\"");
				Click(game, Popup + "20_PortraitSmallPopup/4_DoneButton");
				Assert.Equal(new[] { 194016002 }, game.Server.Account.State.received_quest_achievement_rewards);

				Click(game, Box + "2_TabGuildQuest", 1f);
				ShowWhen(game, Box + "999_SimpleInfoParent", "GuildQuestSimpleInfo");

				Click(game, Box + "3_TabEventQuest", 1f);
				ShowWhen(game, Box + "999_SimpleInfoParent", "2_Count \"3/3\"");
				ClickWhen(game, Box + "999_SimpleInfoParent/EventQuestSimpleInfo(Clone)#1/3_RewardButton", 1f);
				ClickWhen(game, Popup + "20_PortraitSmallPopup/4_DoneButton");
				ShowWhen(game, Lobby + "1_TopUserInfo", "4_Gem \"330\"");
				Click(game, Box + "99_Cancel");

				// the star rewards of world 1, the world of the last dungeon (no screen opens this preview: opened as its popup)
				GSingleton<StorageDungeon>.instance.currentWorldNo = 1;
				PopupBase.GetPopup(PopupUINo.StarRewardPopup).OpenPopup();
				game.Do("wait 0.1");
				string stars = Show(game, Popup + "303_StarRewardPopup");
				Assert.Contains("10_StarCount \"6\"", stars);
				Assert.Contains("10_StarCount \"18\"", stars);
				Assert.Contains("2_Value \"10,000\"", stars);
			}
		}
		// ------------------------------------------------------------ the rules these screens rest on

		// GuildSetupPopup folds the emblem to its place on the page (1-8) and back with the page: an emblem above 8
		// is kept when the settings are opened and saved, and one of the last page is saved as itself
		[Fact]
		public void GuildSettingsKeepEmblemsAboveEight()
		{
			using (Game game = ToLobby())
			{
				const string Setup = Popup + "51_GuildOptionPopup/";
				Click(game, Lobby + "2_TabView/50_Guild", 1f);
				Click(game, View + "50_GuildMain/7_Setting", 1f);
				string setup = Show(game, Setup.TrimEnd('/'));
				Assert.Contains("10_GuildEmblem [icon_guildicon_12]", setup);
				Assert.Contains("1_Emblem [icon_guildicon_09]", setup);
				Click(game, Setup + "60_SaveGuildSetting", 1f);
				ShowWhen(game, "UI Root/GlobalSystemPopup", Localization.Get("Cont_GuildSetupDone"));
				Assert.Equal(12, MyGuild(game).mark);
				Click(game, SystemPopup + "3_DoneButton", 1f);

				Click(game, View + "50_GuildMain/7_Setting", 1f);
				Click(game, Setup + "14_NextEmblem");
				setup = Show(game, Setup + "11_GuildEmblemList");
				Assert.Contains("4_Emblem [icon_guildicon_20]", setup);
				Assert.DoesNotContain("5_Emblem", setup);
				Click(game, Setup + "11_GuildEmblemList/3_Emblem");
				Assert.Contains("10_GuildEmblem [icon_guildicon_19]", Show(game, Setup.TrimEnd('/')));
				Click(game, Setup + "60_SaveGuildSetting", 1f);
				ShowWhen(game, "UI Root/GlobalSystemPopup", Localization.Get("Cont_GuildSetupDone"));
				Assert.Equal(19, MyGuild(game).mark);
				ShowWhen(game, View + "50_GuildMain", "0_GuildEmblem [icon_guildicon_19]");
			}
		}

		// AchievementsListViewer: the rewards due first, then those under way in the server's order, the finished ones
		// (value -1) last; an achievement of tier 0 and the summon one (191005001) are not listed
		[Fact]
		public void AchievementsListRewardsFirstAndFinishedOnesLast()
		{
			using (Game game = ToLobby(account => account.State.achievement_progress = new List<Response.Achievement>
			{
				new Response.Achievement { func_no = 1, tier = 191001002, value = -1 },
				new Response.Achievement { func_no = 17, tier = 191017001, value = 2 },
				new Response.Achievement { func_no = 5, tier = 191005001, value = 1 },
				new Response.Achievement { func_no = 2, tier = 0, value = 4 },
				new Response.Achievement { func_no = 14, tier = 191014001, value = 10 },
			}))
			{
				OpenMenu(game, "1_BtnAchievement");
				string list = ShowWhen(game, View + "81_AchievementsView/999_SimpleInfoParent", "\"유저 랭크\"");
				string[] rows = list.Split(new[] { "AchievementsSimpleInfo(Clone)" }, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();
				Assert.Equal(3, rows.Length);
				Assert.Contains("2_Contents \"던전 10회 클리어\"", rows[0]);
				Assert.Contains("3_RewardButton\n", rows[0]);
				Assert.Contains("2_Count \"2/5\"", rows[1]);
				Assert.Contains("3_RewardButton (disabled)", rows[1]);
				Assert.Contains("2_Count \"30/30\"", rows[2]);
				Assert.Contains("5_CompleteLabel", rows[2]);
				Assert.DoesNotContain("3_RewardButton", rows[2]);
			}
		}

		// DailyQuestGroupUI: a reward for n quests done can be taken (its mark) once n are done, is grey once taken, and
		// takes no click before
		[Fact]
		public void DailyQuestCompletionRewardsFollowTheQuestsDone()
		{
			using (Game game = ToLobby(account => account.State.received_quest_achievement_rewards = new List<int> { 194016002 }))
			{
				const string Rewards = Popup + "685_QuestBoxPopup/4_DailyQuestGroup/2_RewardList/";
				Click(game, Main + "14_BtnQuest", 1f);
				string group = ShowWhen(game, Popup + "685_QuestBoxPopup/4_DailyQuestGroup", "1_AchievementsGauge value=0.67");
				UISprite taken = GameObject.Find(Rewards + "1_Reward/0_Icon").GetComponent<UISprite>();
				UISprite open = GameObject.Find(Rewards + "0_Reward/0_Icon").GetComponent<UISprite>();
				Assert.Equal("ItemIconAtlas_Grayscale", taken.atlas.name);
				Assert.Equal("ItemIconAtlas", open.atlas.name);
				Assert.NotNull(GameObject.Find(Rewards + "0_Reward/2_Eff"));
				Assert.Null(GameObject.Find(Rewards + "1_Reward/2_Eff"));
				Assert.Null(GameObject.Find(Rewards + "2_Reward/2_Eff"));

				// three done are needed for the last one: nothing is sent
				game.Do("click " + Rewards + "2_Reward");
				game.Do("wait 0.5");
				Assert.Null(GameObject.Find(Popup + "20_PortraitSmallPopup"));
				Assert.Equal(new[] { 194016002 }, game.Server.Account.State.received_quest_achievement_rewards);

				Click(game, Rewards + "0_Reward", 1f);
				ShowWhen(game, Popup + "20_PortraitSmallPopup/3_Portrait", "2_Value \"10\"");
				Assert.Equal(new[] { 194016002, 194016001 }, game.Server.Account.State.received_quest_achievement_rewards);
			}
		}

		// GuildLevelUpRequest foretells the level its received creatures bring ((basic exp + (level - 1) * 0.1 * basic
		// exp) * (1.1, + 0.2 of the same element), through 112_CreatureExp); the level-up gives that level
		[Fact]
		public void ReceivedSupportLevelsTheRequestedCreatureAsForetold()
		{
			using (Game game = ToLobby(account =>
			{
				account.MyInfo.requested_creature_id = 9104;
				account.Set("received_support_creatures", new List<creatures.Creature>
				{
					new creatures.Creature { creature_id = 1, creature_data_id = 1006, level = 3, skill_level = 1, buff_list = new List<creatures.Creature.Buff>() },
					new creatures.Creature { creature_id = 2, creature_data_id = 1002, level = 2, skill_level = 1, buff_list = new List<creatures.Creature.Buff>() },
				});
			}))
			{
				const string Received = View + "55_GuildRequestUpgradeView/2_ReceivedGroup/";
				Click(game, Lobby + "2_TabView/50_Guild", 1f);
				Click(game, GuildTab + "5_Tab", 1f);
				// 1006 Lv3: (50 + 2 * 5) * 1.1 = 66, 1002 Lv2 of the same element: (150 + 15) * 1.3 = 214.5; 10 + 280 exp
				// on 1002 Lv4 (250 to the next level): Lv5 and 40
				string received = ShowWhen(game, Received.TrimEnd('/'), "2_ExpLabel \"290/250\"");
				Assert.Contains("0_Label \"" + Localization.Get("Request_Levelup") + "\"", received);
				Assert.Contains("10_LevelValue \"[b4fe90]5[ffffff]/40\"", Show(game, View + "55_GuildRequestUpgradeView/0_CreatureInfoGroup"));

				Click(game, Received + "3_LevelUpButton", 1f);
				creatures.Creature creature = game.Server.Account.State.creature_list.Find(c => c.creature_id == 9104);
				Assert.Equal(5, creature.level);
				Assert.Equal(40, creature.exp);
				Assert.Equal(0, game.Server.Account.MyInfo.requested_creature_id);
				ShowWhen(game, View + "55_GuildRequestUpgradeView", "1_CreatureSelectGroup");
			}
		}

		// FriendSimpleInfo: a friend takes a gift again once friendPresentResetTime (102_InitData) has passed since
		// the last; before, his gift button waits and shows the hours left
		[Fact]
		public void FriendGiftsWaitForTheResetTime()
		{
			using (Game game = ToLobby(account => account.Set("friends", new List<Friend>
			{
				new Friend { user_id = 31002, present_time = 3600 },
				new Friend { user_id = 31008, present_time = 86400 },
			})))
			{
				const string Rows = View + "60_FriendsListView/999_FriendListView/";
				OpenMenu(game, "4_BtnFriends");
				ShowWhen(game, View + "60_FriendsListView", "1_FriendCount \"2/30\"");
				Assert.Contains("0_Gift (disabled)\n    0_Label \"" + string.Format(Localization.Get("HoursLeft"), 23) + "\"", Show(game, Rows + "FriendSimpleInfo(Clone)#1/12_Btn_List"));
				Assert.Contains("0_Gift\n    0_Label \"" + Localization.Get("Gift") + "\"", Show(game, Rows + "FriendSimpleInfo(Clone)#2/12_Btn_List"));

				Click(game, View + "60_FriendsListView/3_AllGiftButton", 1f);
				ShowWhen(game, "UI Root/GlobalSystemPopup", Localization.Get("Cont_SendPresent"));
				Assert.Equal(new long[] { 3600, 1 }, game.Server.Account.Get("friends", new List<Friend>()).Select(f => f.present_time));
			}
		}
	}
}
