using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

namespace Creatures.Tests
{
	// L1-L7 through the program's start: the stand-in server in the test (its account changed by the test's seed before
	// the start), the game brought to the lobby as a player gets there (Game.EnterLobby); the game's log is kept
	public sealed class Lobby : IDisposable
	{
		public const string Layout = "UI Root/LayoutRoot";
		public const string Views = Layout + "/3_ContentView/";
		public const string MainView = Views + "1_MainUIView";

		public readonly Game Game;
		readonly StringWriter _log = new StringWriter();
		readonly TextWriter _error = Console.Error;

		public Lobby(Action<Account> seed = null, Action<Game> title = null, params string[] settings)
		{
			StandInServer server = new StandInServer();
			// under the gems that bring the gacha induce (its dialog stops the game's time); L3 raises them
			server.Account.MyInfo.gem = 100;
			if (seed != null)
			{
				seed(server.Account);
			}
			Console.SetError(_log);
			List<string> all = new List<string> { "CREATURES_SERVICE_NATION", "Global" };
			all.AddRange(settings);
			Game = Game.StartServer(server, all.ToArray());
			server.Log = _log;
			if (title != null)
			{
				title(Game);
			}
			if (SceneChanger.curScene != SceneList.Contents)
			{
				Game.EnterLobby();
			}
			Game.Do("wait 0.5");
		}

		// the login from the title of a player who goes straight to the lobby (Veteran), leaving its directions as they come
		public static void LoginToTheLobby(Game game)
		{
			Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin", 15f));
			game.Do("click " + Game.LoginBox + "/1_GuestLogin");
			Assert.True(game.WaitForScene(SceneList.Contents));
		}

		// a player who has made his creature and cleared the tutorials: the login leads straight to the lobby
		public static void Veteran(Account account)
		{
			creatures.Response.MyInfo info = account.MyInfo;
			info.empty = false;
			info.nickname = "Veteran";
			info.clear_tutorial = new List<bool>();
			for (int i = 0; i < (int)TutorialNo.Count; i++)
			{
				info.clear_tutorial.Add(true);
			}
			info.decks[0].creature1_id = account.AddCreature(1001).creature_id;
		}

		public StandInServer Server
		{
			get { return Game.Server; }
		}

		// what the game wrote (Debug.Log goes to the error stream)
		public string Log
		{
			get { return _log.ToString(); }
		}

		public string Show(string path)
		{
			return Game.Show(path);
		}

		public void Dispose()
		{
			Game.Dispose();
			Console.SetError(_error);
		}
	}

	public class LobbyTests
	{
		// L2: the common popups open from the game's own calls, show what they are given and close from their buttons
		[Fact]
		public void L2_CommonPopupsShowWhatTheyAreGivenAndClose()
		{
			using (Lobby lobby = new Lobby())
			{
				// the message box: the notices of the menu when the server has none
				lobby.Game.Do("click " + Lobby.MainView + "/11_BtnMenu");
				lobby.Game.Do("click " + Lobby.MainView + "/15_MenuBox/1_Buttons/0_BtnNotice");
				string box = lobby.Show(SystemBox);
				Assert.Contains("2_Message \"" + Localization.Get("Cont_NoEvent") + "\"", box);
				Assert.Contains("3_DoneButton\n    0_Label \"확인\"", box);
				lobby.Game.Do("click " + SystemBox + "/3_DoneButton");
				Assert.Null(GameObject.Find(SystemBox));
				Assert.False(PopupBase.isOpenPopup);
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NoEvent", true);
				lobby.Game.Do("wait 0.1");
				Assert.Contains("99_Cancel\n    Label \"취소\"", lobby.Show(SystemBox));
				lobby.Game.Do("click " + SystemBox + "/99_Cancel");
				Assert.Null(GameObject.Find(SystemBox));

				// the pre-login text box reads its texts from the system text sheet
				GlobalSystemTextPopup.OpenPopup();
				GlobalSystemTextPopup.SetPopup("SelectLanguage", "Btn_OK");
				Assert.Contains("언어 선택", lobby.Show("UI Root/GlobalSystemTextPopup"));
				lobby.Game.Do("click UI Root/GlobalSystemTextPopup/GlobalSystemTextPopup(Clone)/3_DoneButton");
				Assert.Null(GameObject.Find("UI Root/GlobalSystemTextPopup/GlobalSystemTextPopup(Clone)"));

				// the toast shows its message and goes after its time
				InstancePopup.OpenAndSetPopup("Hello", false, 1f);
				Assert.Contains("\"Hello\"", lobby.Show("InstancePopup"));
				lobby.Game.Do("wait 3");
				Assert.DoesNotContain("Hello", lobby.Show("InstancePopup"));

				// help, text input, icon/value, portrait reward, item info, credits
				HelpPopup help = (HelpPopup)PopupBase.GetPopup(PopupUINo.HelpPopup);
				help.OpenPopup();
				help.SetPopup("HelpTitle", "HelpText");
				Assert.Contains("2_LabelDesc \"HelpText\"", lobby.Show(PopupPath("3_HelpPopup")));
				lobby.Game.Do("click " + PopupPath("3_HelpPopup") + "/3_BtnDone");
				Assert.False(help.isOpen);

				// the lobby's help button: the battle's help pages, page by page
				lobby.Game.Do("click " + Lobby.MainView + "/8_QuestionButton");
				lobby.Game.Do("click " + PopupPath("330_DungeonHelpPopup") + "/2_Next");
				Assert.Contains("0_Sprite [Img_Help_02]", lobby.Show(PopupPath("330_DungeonHelpPopup")));
				lobby.Game.Do("click " + PopupPath("330_DungeonHelpPopup") + "/99_Cancel");

				// the text input: the coupon box of the options, a wrong code (the server's error shows), then a good one
				lobby.Game.Do("click " + Lobby.MainView + "/11_BtnMenu");
				lobby.Game.Do("click " + Lobby.MainView + "/15_MenuBox/1_Buttons/9_BtnOption");
				string options = Lobby.Views + "84_OptionSettingView";
				string input = PopupPath("30_InputSmallPopup");
				lobby.Game.Do("click " + options + "/10_AccountBtnGrid/10_CouponBtn");
				Assert.Contains("1_Title \"" + Localization.Get("Title_CouponEnter") + "\"", lobby.Show(input));
				Assert.Contains("0_Label \"확인\"", lobby.Show(input + "/3_DoneButton"));
				lobby.Game.Do("type " + input + "/2_InputGroup/Input1 NOPE");
				lobby.Game.Do("click " + input + "/3_DoneButton");
				lobby.Game.Do("wait 0.5");
				Assert.Contains("2_Message \"" + Localization.Get("kInvalidCouponCode") + "\"", lobby.Show(SystemBox));
				lobby.Game.Do("click " + SystemBox + "/3_DoneButton");
				lobby.Game.Do("click " + options + "/10_AccountBtnGrid/10_CouponBtn");
				lobby.Game.Do("type " + input + "/2_InputGroup/Input1 WELCOME2017");
				lobby.Game.Do("click " + input + "/3_DoneButton");
				lobby.Game.Do("wait 0.5");
				Assert.Contains("2_Message \"" + Localization.Get("Cont_CouponEnterSuccess") + "\"", lobby.Show(SystemBox));
				Assert.Contains(lobby.Server.Account.State.mails, m => m.type == 27 && m.item_value[0] == 100);     // the coupon's reward mail
				lobby.Game.Do("click " + SystemBox + "/3_DoneButton");
				Assert.Null(GameObject.Find(input));

				// credits from the options' button, closed by a touch
				lobby.Game.Do("click " + options + "/CreditButton");
				lobby.Game.Do("click " + PopupPath("200_CreditPopup") + "/1_ButtonSprite");
				Assert.False(PopupBase.isOpenPopup);

				// the icon/value box (the bag expansion's cost), the reward box with a currency slot
				IconCostValuePopup cost = (IconCostValuePopup)PopupBase.GetPopup(PopupUINo.IconCostValuePopup);
				cost.OpenPopup(true);
				cost.SetPopup("Title_InventoryExpansion", ItemType.Gem, 1500, "Msg1", null, null);
				string costBox = lobby.Show(PopupPath("10_IconCostValuePopup"));
				Assert.Contains("2_IconValue \"1,500\"", costBox);
				Assert.Contains("10_Message01 \"Msg1\"", costBox);
				lobby.Game.Do("click " + PopupPath("10_IconCostValuePopup") + "/99_Cancel");

				PortraitPopup reward = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
				reward.OpenPopup(true);
				reward.SetPopupLabel("Title_Reward", "Cont_Reward");
				reward.SetSlotFromSprite(ItemType.Gold, 300);
				reward.RefreshPortrait();
				string rewardBox = lobby.Show(PopupPath("20_PortraitSmallPopup"));
				Assert.Contains("2_Value \"300\"", rewardBox);
				lobby.Game.Do("click " + PopupPath("20_PortraitSmallPopup") + "/4_DoneButton");
				Assert.False(reward.isOpen);

				// the item tooltip goes with a touch on its background (close-by-click)
				ItemInfoPopup info = (ItemInfoPopup)PopupBase.GetPopup(PopupUINo.ItemInfoPopup);
				info.OpenItemInfoPopup("Sword", "icon_sword", "A sword", 0);
				Assert.Contains("3_Contents \"A sword\"", lobby.Show(PopupPath("23_ItemInfoPopup")));
				lobby.Game.Do("click " + PopupPath("23_ItemInfoPopup") + "/Background");
				Assert.False(info.isOpen);

				// the scroll test (a debug popup without a number): the player's story regions as a list
				ScrollTestPopup scroll = ResourceLoader.CreatePrefab("UI/Popup/", "ScrollTestPopup", GameObject.Find("UI Root/PopupUIInitializer").transform).GetComponent<ScrollTestPopup>();
				scroll.OpenPopup(true);
				scroll.SetPopup(ListPopupBase.ListPopupType.RegionSimpleInfo, "Title_Test", "");
				Assert.Contains("1_TitleNormal \"푸른 초원\"", lobby.Show("UI Root/PopupUIInitializer/ScrollTestPopup(Clone)"));
				lobby.Game.Do("click UI Root/PopupUIInitializer/ScrollTestPopup(Clone)/99_Cancel");
				Assert.False(scroll.isOpen);

				// the wait collider holds the back button while it is up
				lobby.Game.Do("click " + Lobby.Layout + "/2_TabView/10_Inventory");
				WaitCollider.Open();
				lobby.Game.Do("click " + Lobby.Layout + "/99_BackButton");
				Assert.Equal(ViewNo.Creature, ContentsViewBase.currentView.viewNo);
				WaitCollider.Close();
				lobby.Game.Do("click " + Lobby.Layout + "/99_BackButton");
				Assert.Equal(ViewNo.OptionSettingView, ContentsViewBase.currentView.viewNo);

				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		// L3: the lobby's entry directions in their order: the gem induce (a guide's dialog), then what the server
		// announces while the player stays (completed quests), each one after the one before
		[Fact]
		public void L3_EntryDirectionsRunInTurn()
		{
			using (Lobby lobby = new Lobby(account =>
			{
				Lobby.Veteran(account);
				account.MyInfo.gem = 320;
			}, Lobby.LoginToTheLobby))
			{
				Assert.True(lobby.Game.WaitFor(Game.DialogNext, 1f));
				Assert.Contains("보석이 300개 넘게 모였어요!", lobby.Show("DialogPopup"));
				Assert.True(UserSaveGameData.instance.isInduceGachaGem250);
				Assert.False(DirectionFlags.instance.isInducePopup);
				lobby.Game.CloseDialog();
				Assert.Null(GameObject.Find("DialogPopup/DialogPopup(Clone)"));

				// two quests done: each toast in turn
				lobby.Server.Push(GameServer.ServerKind.Game, creatures.S2C_Command.NOTIFY_COMPLETE_MAIN_QUEST,
					new creatures.Response { new_quest_data_id = 194001001 });
				lobby.Server.Push(GameServer.ServerKind.Game, creatures.S2C_Command.NOTIFY_COMPLETE_MAIN_QUEST,
					new creatures.Response { new_quest_data_id = 194003001 });
				Assert.True(lobby.Game.WaitUntil(() => lobby.Show("InstancePopup").Contains("던전 클리어 3회"), 3f), lobby.Log + lobby.Show(""));
				Assert.True(lobby.Game.WaitUntil(() => lobby.Show("InstancePopup").Contains("결투 참여 1회"), 8f));

				// a rank reached meanwhile: its celebration, closed by a touch once it has played
				StorageUser.instance.rank = 2;
				DirectionFlags.instance.ChageRankDirectionInfo(2);
				UIPopupDirectionHandler.instance.CheckWithDirection();
				string rankUp = Lobby.Layout + "/UIPopupDirectionHandler/RankUpPopup(Clone)";
				Assert.True(lobby.Game.WaitFor(rankUp, 2f));
				Assert.Contains("0_TopRank \"2\"", lobby.Show(rankUp));
				lobby.Game.Do("wait 2.5");
				lobby.Game.Do("click " + rankUp);
				Assert.Null(GameObject.Find(rankUp));
				Assert.Equal(-1, DirectionFlags.instance.chanagedRank);

				// back in the lobby later, the induce is not asked again
				lobby.Game.Do("click " + Lobby.Layout + "/2_TabView/10_Inventory");
				lobby.Game.Do("click " + Lobby.Layout + "/2_TabView/1_Home");
				Assert.Null(GameObject.Find("DialogPopup/DialogPopup(Clone)"));

				// the world map of the story (the first continent), and the preview of its star rewards
				QuestLinkController.instance.GoLink(ContentsType.WorldMapNormalView);
				Assert.Equal(ViewNo.WorldMapView, ContentsViewBase.currentView.viewNo);
				PopupBase stars = PopupBase.GetPopup(PopupUINo.StarRewardPopup);
				stars.OpenPopup();
				string preview = lobby.Show(PopupPath("303_StarRewardPopup"));
				Assert.Contains("10_StarCount \"6\"", preview);
				Assert.Contains("10_StarCount \"18\"", preview);
				lobby.Game.Do("click " + PopupPath("303_StarRewardPopup") + "/99_Cancel");
				Assert.False(stars.isOpen);
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		// L4: the loading shows a game tip; in the lobby the ticker runs the tips from right to left, one after another
		[Fact]
		public void L4_LoadingTipAndTickerScrollTheGameTips()
		{
			List<string> tips = new List<string>();
			string loadingTip = null;
			using (Lobby lobby = new Lobby(Lobby.Veteran, game =>
			{
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin", 15f));
				game.Do("click " + Game.LoginBox + "/1_GuestLogin");
				Assert.True(game.WaitUntil(() => GameObject.Find("UI Root/LoadingTip") != null
					&& GameObject.Find("UI Root/LoadingTip").GetComponent<UILabel>().text.Length > 0, 10f));
				loadingTip = GameObject.Find("UI Root/LoadingTip").GetComponent<UILabel>().text;
				Assert.True(game.WaitForScene(SceneList.Contents));
			}))
			{
				for (int i = 1; i <= (int)Table("TableGamePlayTip", "GetTableCount"); i++)
				{
					tips.Add((string)Table("TableGamePlayTip", "GetGameTipDescription", i));
				}
				Assert.Contains(loadingTip, tips);

				UILabel ticker = GameObject.Find("UI Root/NoticeTicker/Label").GetComponent<UILabel>();
				string first = ticker.text;
				Assert.Contains(first, tips);
				float x = ticker.transform.localPosition.x;
				lobby.Game.Do("wait 1");
				Assert.InRange(x - ticker.transform.localPosition.x, 90f, 110f);
				Assert.Equal(first, ticker.text);

				// past its own width the tip leaves, and the next one (drawn at random, maybe the same) starts from the right again
				float last = ticker.transform.localPosition.x;
				Assert.True(lobby.Game.WaitUntil(() =>
				{
					bool back = ticker.transform.localPosition.x > last + 50f;
					last = ticker.transform.localPosition.x;
					return back;
				}, 30f));
				Assert.True(lobby.Game.WaitUntil(() => ticker.text.Length > 0, 30f));
				Assert.Contains(ticker.text, tips);
				Assert.True(ticker.transform.localPosition.x > x - 50f);
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		// L5: the options are kept in the player's option file and read back at the next start; a new language restarts the
		// game, and the next start speaks that language
		[Fact]
		public void L5_OptionsAreSavedAndReadBackAndALanguageChangeRestarts()
		{
			using (Lobby lobby = new Lobby(null, PickKorean, "CREATURES_SUPPORT_LANGUAGES", "Korean,English"))
			{
				string options = Lobby.Views + "84_OptionSettingView";
				OpenOptions(lobby);
				lobby.Game.Do("click " + options + "/2_BgmToggleOff");
				Assert.Equal(GameOptionState.OFF, StorageGameOption.instance.stateBgm);

				lobby.Game.Restart();
				lobby.Game.EnterLobby();
				OpenOptions(lobby);
				string read = lobby.Show(options);
				Assert.Contains("1_BgmToggleOn (off)", read);
				Assert.Contains("2_BgmToggleOff (on)", read);
				Assert.Contains("16_ImgLanguage [img_language_Korean]", read);

				lobby.Game.Do("click " + options + "/15_SelectLanguage");
				string languages = PopupPath("301_SelectLanguagePopup");
				Assert.Contains("_LanguageLabel \"English\"", lobby.Show(languages));
				lobby.Game.Do("click " + languages + "/2_SelectLanguage/1_English");
				Assert.Contains("1_LabelTitle \"Select Language\"", lobby.Show(languages));
				lobby.Game.Do("click " + languages + "/99_ButtonDone");
				Assert.True(lobby.Game.WaitUntil(() => SceneChanger.curScene == SceneList.Title, 5f));
				Assert.Equal(Language.English, FontManager.GetLanguage());

				// the new start in English: the tables read their English string sheets, the lobby's texts are English
				lobby.Game.EnterLobby();
				Assert.Equal(Language.English, CreaturesConfig._language);
				string main = lobby.Show(Lobby.MainView);
				Assert.Contains("2_Info \"First Adventure\"", main);
				Assert.Contains("5_Rank \"Rank " + lobby.Server.Account.MyInfo.rank + "\"", main);
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		// L6: the red dots of the menus are the server's new-mark list at the start, worked out from the account (friend
		// requests waiting, mail, a quest's reward to take); one the game clears stays cleared at the next start of the day
		// (the marks kept on the device), the next day's start follows the list again; a quest's "Go" opens the screen the
		// quest asks for
		[Fact]
		public void L6_RedDotsFollowTheNewMarkListAndAQuestGoesToItsScreen()
		{
			// the seed's friend requests wait and its event quest is done; its daily and guild quests not yet
			using (Lobby lobby = new Lobby(account =>
			{
				account.State.quest_progress.ForEach(q => q.value = Math.Min(q.value, 0));
				account.State.guild_quest_progress.ForEach(q => q.value = 0);
			}))
			{
				string menu = Lobby.MainView + "/15_MenuBox/1_Buttons/";
				Assert.True(Active(Lobby.Layout + "/2_TabView/60_Friends/99_NewIcon"));
				Assert.True(Active(Lobby.MainView + "/11_BtnMenu/99_NewIcon"));
				Assert.True(Active(Lobby.MainView + "/14_BtnQuest/99_NewIcon"));
				lobby.Game.Do("click " + Lobby.MainView + "/11_BtnMenu");
				Assert.True(Active(menu + "4_BtnFriends/99_NewIcon"));
				Assert.True(Active(menu + "2_BtnMail/99_NewIcon"));
				Assert.False(Active(menu + "1_BtnAchievement/99_NewIcon"));
				lobby.Game.Do("click " + Lobby.MainView + "/15_MenuBox/0_CloseBox");
				Assert.False(Active(Lobby.MainView + "/15_MenuBox"));

				// the event quest's reward taken, the quest button's dot goes, for the next start too
				string quests = PopupPath("685_QuestBoxPopup");
				lobby.Game.Do("click " + Lobby.MainView + "/14_BtnQuest");
				lobby.Game.Do("click " + quests + "/3_TabEventQuest");
				lobby.Game.Do("wait 1");
				lobby.Game.Do("click " + quests + "/999_SimpleInfoParent/EventQuestSimpleInfo(Clone)#1/3_RewardButton");
				lobby.Game.Do("wait 1");
				lobby.Game.Do("click " + PopupPath("20_PortraitSmallPopup/4_DoneButton"));
				lobby.Game.Do("click " + quests + "/99_Cancel");
				Assert.False(Active(Lobby.MainView + "/14_BtnQuest/99_NewIcon"));

				// the next start of the day takes the marks kept on the device: the quest button's dot stays gone
				lobby.Game.Restart();
				lobby.Game.EnterLobby();
				Assert.False(Active(Lobby.MainView + "/14_BtnQuest/99_NewIcon"));

				// the dungeon quest's Go: the story's world map opens behind the quest box
				lobby.Game.Do("click " + Lobby.MainView + "/14_BtnQuest");
				Assert.True(lobby.Game.WaitFor(quests + "/999_SimpleInfoParent/QuestSimpleInfo(Clone)/10_Info", 3f));
				Assert.Contains("2_Contents \"던전 클리어 3회\"", lobby.Show(quests));
				lobby.Game.Do("click " + quests + "/999_SimpleInfoParent/QuestSimpleInfo(Clone)/10_Info");
				Assert.Equal(ViewNo.WorldMapView, ContentsViewBase.currentView.viewNo);
				Assert.False(PopupBase.GetPopup(PopupUINo.StoryModeSelectPopup).isOpen);
				Assert.Contains("1_RegionName \"푸른 초원\"", lobby.Show(Lobby.Views + "2_WorldMapView"));
				lobby.Game.Do("click " + quests + "/99_Cancel");
				Assert.False(PopupBase.isOpenPopup);

				// the requests are answered elsewhere: at the next day's start the dot is gone
				lock (lobby.Server.Account)
				{
					lobby.Server.Account.Set("friend_requests_received", new List<int>());
					lobby.Server.Account.MyInfo.today_first_login = true;
				}
				lobby.Game.Restart();
				lobby.Game.EnterLobby();
				Assert.False(Active(Lobby.Layout + "/2_TabView/60_Friends/99_NewIcon"));
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		static bool Active(string path)
		{
			return GameObject.Find(path) != null;
		}

		// L7: the tables are read at the start; a table's string sheet of the game's language replaces its texts,
		// the message templates fill in their words, and a row that is not there says so
		[Fact]
		public void L7_TablesLoadTheirStringSheetsAndTemplates()
		{
			using (Lobby lobby = new Lobby())
			{
				Assert.Equal(Language.Korean, CreaturesConfig._language);
				Assert.Equal("이어하기", Table("TableShop", "GetProductName", 521100016));
				Assert.Equal("쓰러진 아군을 모두 되살려 전투를 이어갑니다.", Table("TableShop", "GetProductToolTip", 521100016));

				Assert.Equal("Tester님이 길드에 가입했습니다.", Table("TableMessageParser", "GetParsingMessage", 4, "Tester"));
				Assert.Equal(Table("TableLeague", "GetName", 2) + " 리그 보상이 도착했습니다.", Table("TableMessageParser", "GetParsingMessage", 2, "2"));

				Exception missing = Assert.ThrowsAny<Exception>(() => Table("TableShop", "GetProductName", 42));
				Assert.IsType<KeyNotFoundException>(missing.InnerException);
				Assert.Contains("[Error] The key is not valid : 42", lobby.Log);
			}
		}

		// L7: on a device whose regional format writes a decimal comma, the tables' dot decimals keep their value
		[Fact]
		public void L7_TablesReadTheirDecimalsOnACommaDevice()
		{
			System.Globalization.CultureInfo device = System.Globalization.CultureInfo.CurrentCulture;
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				using (Lobby lobby = new Lobby())
				{
					Assert.Equal(6.5f, Table("TableCreature", "GetUpgradeAtk", 1001));
				}
			}
			finally
			{
				System.Globalization.CultureInfo.CurrentCulture = device;
			}
		}

		// a table's getter (the tables are the game's own internal classes)
		static object Table(string table, string getter, params object[] args)
		{
			return typeof(SceneChanger).Assembly.GetType("Creatures." + table).GetMethod(getter, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
		}

		static void OpenOptions(Lobby lobby)
		{
			lobby.Game.Do("click " + Lobby.MainView + "/11_BtnMenu");
			lobby.Game.Do("click " + Lobby.MainView + "/15_MenuBox/1_Buttons/9_BtnOption");
		}

		// the title's language box (several languages): Korean
		internal static void PickKorean(Game game)
		{
			Assert.True(game.WaitFor(TitleLanguages + "/3_Korean", 8f), game.Show());
			game.Do("click " + TitleLanguages + "/3_Korean");
			game.Do("click UI Root/301_SelectLanguagePopup/99_ButtonDone");
		}

		const string TitleLanguages = "UI Root/301_SelectLanguagePopup/2_SelectLanguage";
		const string SystemBox = "UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)";

		static string PopupPath(string name)
		{
			return "UI Root/PopupUIInitializer/" + name;
		}

		// L1: the lobby shows the player from the server (currency bar, name, VIP, deck leader), the tab menu opens its views,
		// the back button walks the views back to the main view and goes dark there; there the phone's back key (KOR) opens
		// the close-game page of SERVER_LOGIN: an answer it doesn't know shows it again, cancel closes it, quit ends the game
		[Fact]
		public void L1_LobbyShowsThePlayerAndTheMenusAndBackButtonSwitchViews()
		{
			using (Lobby lobby = new Lobby(account => { Lobby.Veteran(account); account.MyInfo.gold = 1234567; }, AgreeTerms, "CREATURES_SERVICE_NATION", "KOR"))
			{
				Assert.Contains("3_Gold \"1,234,567\"", lobby.Show(Lobby.Layout + "/1_TopUserInfo"));
				string main = lobby.Show(Lobby.MainView);
				Assert.Contains("4_NickName \"Veteran\"", main);
				Assert.Contains("0_VipLevel \"VIP 0\"", main);
				Assert.Contains("99_BackButton (disabled)", lobby.Show(Lobby.Layout));

				// tab menu: inventory, then shop; the back button walks back through them to the main view
				lobby.Game.Do("click " + Lobby.Layout + "/2_TabView/10_Inventory");
				Assert.Equal(ViewNo.Creature, ContentsViewBase.currentView.viewNo);
				Assert.Contains("1_Title \"" + Localization.Get("Mid_Creature") + "\"", lobby.Show(Lobby.Layout + "/7_ContentsFrame/1_Title"));
				lobby.Game.Do("click " + Lobby.Layout + "/2_TabView/83_Shop");
				Assert.Equal(ViewNo.ShopItemView, ContentsViewBase.currentView.viewNo);
				Assert.Null(GameObject.Find(Lobby.MainView));
				lobby.Game.Do("click " + Lobby.Layout + "/99_BackButton");
				Assert.Equal(ViewNo.Creature, ContentsViewBase.currentView.viewNo);
				lobby.Game.Do("click " + Lobby.Layout + "/99_BackButton");
				Assert.Equal(ViewNo.MainUIView, ContentsViewBase.currentView.viewNo);
				Assert.Contains("99_BackButton (disabled)", lobby.Show(Lobby.Layout));

				// the menu box of the main view opens the options; the home tab goes straight back
				lobby.Game.Do("click " + Lobby.MainView + "/11_BtnMenu");
				lobby.Game.Do("click " + Lobby.MainView + "/15_MenuBox/1_Buttons/9_BtnOption");
				Assert.Equal(ViewNo.OptionSettingView, ContentsViewBase.currentView.viewNo);
				lobby.Game.Do("click " + Lobby.Layout + "/2_TabView/1_Home");
				Assert.Equal(ViewNo.MainUIView, ContentsViewBase.currentView.viewNo);
				Assert.Empty(ContentsViewBase.openViewList);

				lobby.Game.Do("key Escape");     // the menu box, still open from the options, closes first
				Assert.False(Active(Lobby.MainView + "/15_MenuBox"));
				lobby.Game.Do("key Escape");
				Assert.True(lobby.Game.WaitUntil(() => lobby.Show("UI Root/WebViewPopup").Contains("게임을 종료하시겠습니까?"), 60f), lobby.Game.Show());
				Assert.Contains("1_Title \"" + Localization.Get("Title_CloseGame") + "\"", lobby.Show("UI Root/WebViewPopup"));
				lobby.Game.Do("web UI Root/WebViewPopup answer=later");
				Assert.True(lobby.Game.WaitUntil(() => lobby.Log.Split("GET /closegame -> 200").Length == 3, 60f), lobby.Log);
				lobby.Game.Do("wait 0.5");
				Assert.True(ContentsViewBase._webViewPopup.isOpenWebView);
				lobby.Game.Do("web UI Root/WebViewPopup answer=cancel");
				Assert.True(lobby.Game.WaitUntil(() => !ContentsViewBase._webViewPopup.isOpenWebView, 60f));
				Assert.False(EngineLoop.QuitRequested);
				lobby.Game.Do("key Escape");
				Assert.True(ContentsViewBase._webViewPopup.isOpenWebView);
				lobby.Game.Do("web UI Root/WebViewPopup answer=quit");
				Assert.True(lobby.Game.WaitUntil(() => EngineLoop.QuitRequested, 60f));
				Assert.DoesNotContain("MJ_Exit", lobby.Log);
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		// KOR's title: the terms agreed
		static void AgreeTerms(Game game)
		{
			Assert.True(game.WaitFor("UI Root/TermsPopup/2_Agree", 8f), game.Show());
			game.Do("click UI Root/TermsPopup/0_Service");
			game.Do("click UI Root/TermsPopup/1_Personal");
			game.Do("click UI Root/TermsPopup/2_Agree");
		}

		// L5: the quality toggles show the stored mode (a new player's option file is in low mode); the mode tapped and
		// confirmed is the one stored and stays shown, a tap cancelled is put back
		[Fact]
		public void L5_TheQualityTogglesShowTheStoredModeAndStoreTheOneChosen()
		{
			using (Lobby lobby = new Lobby(Lobby.Veteran))
			{
				string options = Lobby.Views + "84_OptionSettingView";
				Assert.Equal(GameOptionState.ON, StorageGameOption.instance.stateLowEnd);
				OpenOptions(lobby);
				string shown = lobby.Show(options);
				Assert.Contains("7_HighModeButton (off)", shown);
				Assert.Contains("8_LowModeButton (on)", shown);

				lobby.Game.Do("click " + options + "/7_HighModeButton");
				Assert.Contains("2_Message \"" + Localization.Get("Cont_QualitySwitch") + "\"", lobby.Show(SystemBox));
				lobby.Game.Do("click " + SystemBox + "/3_DoneButton");
				Assert.Equal(GameOptionState.OFF, StorageGameOption.instance.stateLowEnd);
				shown = lobby.Show(options);
				Assert.Contains("7_HighModeButton (on)", shown);
				Assert.Contains("8_LowModeButton (off)", shown);

				// a tap cancelled puts the toggles back
				lobby.Game.Do("click " + options + "/8_LowModeButton");
				lobby.Game.Do("click " + SystemBox + "/99_Cancel");
				Assert.Equal(GameOptionState.OFF, StorageGameOption.instance.stateLowEnd);
				Assert.Contains("7_HighModeButton (on)", lobby.Show(options));
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		// L5: a guest where the options show the game center button (an iPhone out of KOR and Global) taps it: the link
		// starts, and without a game center login the game says so
		[Fact]
		public void L5_AGuestsGameCenterButtonStartsTheLink()
		{
			using (Lobby lobby = new Lobby(Lobby.Veteran, null, "CREATURES_SERVICE_NATION", "TWN", "CREATURES_MARKET_PLATFORM", "IOS"))
			{
				string options = Lobby.Views + "84_OptionSettingView";
				OpenOptions(lobby);
				lobby.Game.Do("click " + options + "/10_AccountBtnGrid/0_GamecenterBtn");
				Assert.Contains("2_Message \"" + Localization.Get("kNeedSnsLogin") + "\"", lobby.Show(SystemBox));
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		// L3: a package popup with a first period, shown on entry, keeps when it was shown as Unix seconds (UTC), the time
		// that its period is counted from
		[Fact]
		public void L3_APackagePopupKeepsWhenItWasShownInUnixSeconds()
		{
			using (Lobby lobby = new Lobby(account =>
			{
				Lobby.Veteran(account);
				account.State.popup_list = new List<creatures.Response.PopupItemList>
				{
					new creatures.Response.PopupItemList
					{
						event_id = 77, url = "http://127.0.0.1/package", popup_type = (int)PackagePopupType.Force, first_period = 86400,
						popup_item_list = new List<creatures.Response.PopupReward>()
					}
				};
			}, Lobby.LoginToTheLobby))
			{
				string key = "MainPackagePopup_" + StorageUser.instance.userId + "_77";
				Assert.True(lobby.Game.WaitUntil(() => PlayerPrefs.GetInt(key, -1) != -1, 10f), lobby.Log);
				long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				Assert.InRange(PlayerPrefs.GetInt(key, -1), now - 60, now);
			}
		}
	}
}
namespace Creatures.Tests
{
	// the rules the lobby rests on: the views' back stack, the numbered parts, the thousand commas, the red-dot book
	public class LobbyRuleTests
	{
		// opening pushes a view once, the main view empties the stack; back pops (a tab view's list is dropped whole)
		[Fact]
		public void ViewsKeepOneBackStackThatTheMainViewEmpties()
		{
			using (Lobby lobby = new Lobby(Lobby.Veteran))
			{
				ContentsViewBase main = ContentsViewBase.GetView(ViewNo.MainUIView);
				ContentsViewBase options = ContentsViewBase.GetView(ViewNo.OptionSettingView);
				ContentsViewBase world = ContentsViewBase.GetView(ViewNo.WorldMapView);
				ContentsViewBase weapons = ContentsViewBase.GetView(ViewNo.WeaponInventory);
				Assert.Equal(ViewNo.OptionSettingView, options.viewNo);
				Assert.Same(main, ContentsViewBase.currentView);

				options.OpenView();
				options.OpenView();
				world.OpenView();
				Assert.Equal(new[] { options, world }, ContentsViewBase.openViewList);
				Assert.Same(options, ContentsViewBase.previousView);
				Assert.False(options.gameObject.activeSelf);
				Assert.False(main.gameObject.activeSelf);

				lobby.Game.Do("click " + Lobby.Layout + "/99_BackButton");
				Assert.Same(options, ContentsViewBase.currentView);
				Assert.Equal(new[] { options }, ContentsViewBase.openViewList);
				Assert.True(options.gameObject.activeSelf);
				Assert.False(world.gameObject.activeSelf);

				// an inventory tab is left with its whole stack (by the phone's back key, which on the main view asks to quit)
				weapons.OpenView();
				lobby.Game.Do("key Escape");
				Assert.Same(main, ContentsViewBase.currentView);
				Assert.Empty(ContentsViewBase.openViewList);
				lobby.Game.Do("key Escape");
				Assert.Contains("AndroidProxy.Call MJ_Exit", lobby.Log);

				world.OpenView();
				main.OpenView();
				Assert.Empty(ContentsViewBase.openViewList);
				Assert.Null(ContentsViewBase.GetView(ViewNo.None));
			}
		}

		// numbered children by their number ("01_X" is 1, "999_X" 999); unnumbered ones, and ones without the component,
		// are left out; the first of a number wins; as a list they come in number order
		[Fact]
		public void NumberedChildrenAreKeyedByTheirNumber()
		{
			EngineLoop.Reset();
			GameObject parent = new GameObject("Parent");
			string[] names = { "10_Ten", "01_One", "Label", "999_Parent", "2", "1_Again", "x_5", "3_" };
			foreach (string name in names)
			{
				new GameObject(name).transform.parent = parent.transform;
			}
			GameObject deep = new GameObject("Deep");
			deep.transform.parent = parent.transform.Find("10_Ten");
			deep.AddComponent<UILabel>().text = "inside";
			parent.transform.Find("2").gameObject.AddComponent<UILabel>().text = "two";

			UI.ChildList<GameObject> all = parent.GetUIChildList<GameObject>();
			Assert.Equal(new[] { 1, 2, 3, 10, 999 }, new SortedSet<int>(all.Keys));
			Assert.Equal("01_One", all[1].name);
			Assert.Equal("999_Parent", UI.GetUIChildList<Transform>(parent)[999].name);

			Dictionary<int, UILabel> labels = UI.GetUIChildList<UILabel>(parent);
			Assert.Equal(new[] { 2, 10 }, new SortedSet<int>(labels.Keys));
			Assert.Equal("inside", labels[10].text);

			List<GameObject> ordered = all;
			Assert.Equal(new[] { "01_One", "2", "3_", "10_Ten", "999_Parent" }, ordered.ConvertAll(g => g.name));

			Dictionary<int, GameObject> given = new Dictionary<int, GameObject> { { 2, parent } };
			UI.GetUIChildList(given, parent);
			Assert.Same(parent, given[2]);
			Assert.Equal(5, given.Count);
			EngineLoop.Reset();
		}

		[Theory]
		[InlineData(0, "0")]
		[InlineData(999, "999")]
		[InlineData(1000, "1,000")]
		[InlineData(-1234567, "-1,234,567")]
		[InlineData(9876543210L, "9,876,543,210")]
		public void ThousandCommas(long value, string text)
		{
			Assert.Equal(text, UI.AddThousandComma(value));
		}

		// an event that the screen clears on opening (shop banner) follows each server answer; a mark the game clears
		// itself (friend request) is set by the first answer only; those are the ones kept in the player's file
		[Fact]
		public void NewMarksOfBothKindsAndTheirFile()
		{
			// no friend requests waiting: the friends' mark starts off
			using (Lobby lobby = new Lobby(account => { Lobby.Veteran(account); account.Set("friend_requests_received", new List<int>()); }))
			{
				NewMarkInfo marks = NewMarkInfo.instance;
				marks.SetActiveEvent(NM_CATEGORY.MAINSHOP_BANNER, true);
				Assert.True(marks.IsShowNewMark(NM_CATEGORY.MAINSHOP_BANNER));
				marks.SetActiveEvent(NM_CATEGORY.MAINSHOP_BANNER, false);
				Assert.False(marks.IsShowNewMark(NM_CATEGORY.MAINSHOP_BANNER));
				Assert.False(marks.IsEnableEvent(NM_CATEGORY.MAINSHOP_BANNER));

				Assert.False(marks.IsShowNewMark(NM_CATEGORY.FRIEND_REQUEST));
				marks.SetActiveEvent(NM_CATEGORY.FRIEND_REQUEST, true);
				Assert.True(marks.IsEnableEvent(NM_CATEGORY.FRIEND_REQUEST));
				Assert.False(marks.IsShowNewMark(NM_CATEGORY.FRIEND_REQUEST));
				marks.SetActiveNewMark(NM_CATEGORY.FRIEND_REQUEST, true);
				Assert.True(marks.IsShowNewMark(NM_CATEGORY.FRIEND_REQUEST));
				marks.SetActiveNewMark(NM_CATEGORY.DAILY_QUEST_REWARD, true);

				marks.Save();
				marks.SetActiveEvent(NM_CATEGORY.MAINSHOP_BANNER, true);
				marks.dicNewMarkData.Clear();
				marks.Load();
				Assert.True(marks.IsShowNewMark(NM_CATEGORY.FRIEND_REQUEST));
				Assert.True(marks.IsShowNewMark(NM_CATEGORY.DAILY_QUEST_REWARD));
				Assert.False(marks.dicNewMarkData.ContainsKey(NM_CATEGORY.MAINSHOP_BANNER));
			}
		}
	}
}
