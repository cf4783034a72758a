using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;
using Response = creatures.Response;

namespace Creatures.Tests
{
	// P1-P6 from the lobby as a player reaches them: the PvP duel, the league lists and rewards, the rankings, the
	// challenge arena and tower, the guild raid; then the rules they rest on (league thresholds, grades, wave order)
	public class PvPTests
	{
		const string Views = "UI Root/LayoutRoot/3_ContentView";
		const string PvP = Views + "/30_PVP";
		const string DeckCheck = Views + "/31_PvpSelectDeckView";
		const string Tabs = "UI Root/LayoutRoot/7_ContentsFrame/3_TopTab";
		const string Popups = "UI Root/PopupUIInitializer";
		const string SystemPopup = "UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)";
		const string DungeonUI = "UI Root/DungeonUI";
		const string Challenge = Views + "/40_ChallengeModeView";
		const string Arena = Views + "/43_ChallengeArenaView";
		const string TowerList = Views + "/42_ChallengeTowerListView";
		const string Tower = Views + "/41_ChallengeTowerView";
		const string Raid = Views + "/54_GuildRaidView";

		// a fresh guest in the lobby (the terms first), every tutorial done; seed changes the stand-in's account before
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
			if (game.WaitFor("UI Root/TermsPopup", 2f))
			{
				game.Do("click UI Root/TermsPopup/0_Service");
				game.Do("click UI Root/TermsPopup/1_Personal");
				game.Do("click UI Root/TermsPopup/2_Agree");
			}
			game.EnterLobby();
			// the lobby's own notices first (a guide's dialog about the gems), as a player reads them
			game.Do("wait 1");
			game.CloseDialog();
			return game;
		}

		// the object at path; "<parent>/<name>#n" the n-th row of that name (the host's form)
		static GameObject Find(string path)
		{
			return Creatures.Host.Program.Find(path);
		}

		// two of the seed's creatures (Data/pvp.json: 902 level 18, 903) join the starting creature in the deck
		static void StrongDeck(Account account)
		{
			account.MyInfo.decks[0].creature2_id = 902;
			account.MyInfo.decks[0].creature3_id = 903;
		}

		static string Label(string path)
		{
			GameObject go = Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UILabel>().text;
		}

		static string Sprite(string path)
		{
			GameObject go = Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UISprite>().spriteName;
		}

		// frames until the object at path shows (an answer of the server drawn), then the path
		static string At(Game game, string path)
		{
			Assert.True(game.WaitUntil(() => Find(path) != null, 10f), "no " + path + " on the screen:\n" + game.Show());
			return path;
		}

		static void Click(Game game, string path, float wait = 1f)
		{
			Assert.True(game.WaitUntil(() => Find(path) != null, 10f), "no " + path + " on the screen:\n" + game.Show());
			game.Do("click " + path);
			game.Do("wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		// the auto battle on, then frames until the path shows (the battle's result)
		static void FightUntil(Game game, string path, float seconds)
		{
			Assert.True(game.WaitFor(DungeonUI + "/5_AutoButton", 30f), "no battle:\n" + game.Show());
			game.Do("click " + DungeonUI + "/5_AutoButton");
			Assert.True(game.WaitFor(path, seconds), "no " + path + ":\n" + game.Show(DungeonUI));
		}

		// a duel from the league screen to its result (the opponent's troop falls to the player's auto battle)
		static string Duel(Game game, Action started = null)
		{
			Click(game, "UI Root/LayoutRoot/2_TabView/30_PVP");
			Click(game, PvP + "/39_RepetitionGroup/0_OneBattleButton", 2f);
			Click(game, DeckCheck + "/11_ReadyButton");
			Assert.True(game.WaitForScene(SceneList.Dungeon, 30f), game.Show());
			Assert.True(game.WaitUntil(() => GameHandler.data != null && GameHandler.data.isReadyToStartGame, 30f));
			if (started != null)
			{
				started();
			}
			string result = DungeonUI + "/23_DungeonArenaResultPopup";
			FightUntil(game, result + "/8_ExitButton", 200f);
			return result;
		}

		// ------------------------------------------------------------------ P1 PvP

		[Fact]
		public void ADuelIsMatchedCheckedFoughtAgainstTheArenaOpponentAndItsResultShown()
		{
			using (Game game = ToLobby(StrongDeck))
			{
				Click(game, "UI Root/LayoutRoot/2_TabView/30_PVP");
				Assert.Equal("150", Label(PvP + "/4_LadderPoint"));
				Click(game, PvP + "/39_RepetitionGroup/0_OneBattleButton", 2f);

				// the opponent of the arena server on the deck check
				Assert.True(game.WaitFor(DeckCheck + "/12_EnemyLadder/4_UserName", 10f), game.Show());
				Assert.Equal("검은늑대", Label(DeckCheck + "/12_EnemyLadder/4_UserName"));
				Assert.Equal("160", Label(DeckCheck + "/12_EnemyLadder/7_LadderValueLabel"));
				Assert.Equal("결투장 1", Label(DeckCheck + "/9_MapName"));
				Click(game, DeckCheck + "/11_ReadyButton");

				// the duel: the arena's opponent moves after each turn of the player, its troop falls
				Assert.True(game.WaitForScene(SceneList.Dungeon, 30f), game.Show());
				string result = DungeonUI + "/23_DungeonArenaResultPopup";
				FightUntil(game, result + "/8_ExitButton", 200f);
				Assert.Equal("img_title_pvp_victory", Sprite(result + "/1_ResultSprite"));
				Assert.Equal("20", Label(result + "/3_GainLadder"));
				Assert.Equal("검은늑대", Label(result + "/10_EnemyInfo/2_Name"));

				// back in the league screen: the ladder, the record of wins, today's duels
				Click(game, result + "/8_ExitButton");
				Assert.True(game.WaitForScene(SceneList.Contents, 30f));
				Assert.True(game.WaitUntil(() => Find(PvP + "/6_TodayWin") != null && Label(PvP + "/6_TodayWin") == "4", 10f), game.Show());
				Assert.Equal("170", Label(PvP + "/4_LadderPoint"));
				Assert.Equal("[9ad5ff]6[ffffff]/[ffa6a6]3", Label(PvP + "/5_WinAndLose"));
				Assert.Equal("7/8", Label("UI Root/LayoutRoot/1_TopUserInfo/2_Bp"));

				// the next duel given up from the battle's menu (GIVE_UP): the arena server ends it as a defeat
				Click(game, PvP + "/39_RepetitionGroup/0_OneBattleButton", 2f);
				Click(game, DeckCheck + "/11_ReadyButton");
				Assert.True(game.WaitForScene(SceneList.Dungeon, 30f), game.Show());
				Assert.True(game.WaitUntil(() => GameHandler.data != null && GameHandler.data.isReadyToStartGame, 30f));
				Click(game, DungeonUI + "/6_MenuButton");
				Click(game, DungeonUI + "/27_DungeonMenuPopup/5_GiveUpButton");
				Click(game, SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitFor(result + "/8_ExitButton", 30f), game.Show(DungeonUI));
				Assert.Equal("img_title_pvp_defeat", Sprite(result + "/1_ResultSprite"));
				Assert.Equal(160, game.Server.Account.MyInfo.ladder_score);

				// its replay shared to the guild from the record (SHARE_REPLAY): the chat's replay line downloads it (DOWNLOAD_REPLAY) and plays it
				Click(game, result + "/8_ExitButton");
				Click(game, DungeonUI + "/31_PurchaseHelpPopup/4_CloseButton");
				Assert.True(game.WaitForScene(SceneList.Contents, 30f));
				Click(game, Tabs + "/4_Tab4ButtonGroup/4_Tab");
				string record = Views + "/32_BattleRecordListViewer/999_SimpleInfoParent/BattleRecordSimpleInfo(Clone)#1";
				Click(game, record + "/9_ShareButton");
				Click(game, Popups + "/31_InputMiddlePopup/3_DoneButton");
				string line = "UI Root/LayoutRoot/4_ChatView/1_ChattingPage/3_GuildChattingList/ChatItem(Clone)";
				Assert.True(game.WaitUntil(() => Find(line + "/5_ReplayParts/1_ReplayButton") != null, 10f), game.Show("UI Root/LayoutRoot/4_ChatView"));
				Assert.Equal("[ef5e5f]검은늑대", Label(line + "/5_ReplayParts/2_EnemyInfo"));
				Click(game, line + "/5_ReplayParts/1_ReplayButton");
				Assert.True(game.WaitFor(DungeonUI + "/25_DungeonReplayResultPopup", 60f), game.Show(DungeonUI));
				Assert.Equal(DungeonProcessorType.ReplayDungeon, GSingleton<StorageDungeon>.instance.dungeonProcessorType);
			}
		}

		[Fact]
		public void WithTooFewBattlePointsNoMatchIsAsked()
		{
			using (Game game = ToLobby(account => account.MyInfo.battle_point = 0))
			{
				Click(game, "UI Root/LayoutRoot/2_TabView/30_PVP");
				Click(game, PvP + "/39_RepetitionGroup/0_OneBattleButton");
				Assert.Equal(Localization.Get("kInsufficientBp"), Label(SystemPopup + "/2_Message"));
				Assert.Null(Find(Popups + "/2_SearchPopup"));
				Assert.Equal(0, game.Server.Account.Get("last_duel_id", 0));
			}
		}

		// the repeated duels (10_RepetitionBattleButton): the loop's popup counts them, each takes its BP, the loop stops without BP
		[Fact]
		public void RepeatedDuelsAreCountedAndStopWhenTheBattlePointsRunOut()
		{
			using (Game game = ToLobby(account =>
			{
				StrongDeck(account);
				account.MyInfo.battle_point = 1;
			}))
			{
				Click(game, "UI Root/LayoutRoot/2_TabView/30_PVP");
				Click(game, PvP + "/39_RepetitionGroup/10_RepetitionBattleButton");
				Click(game, SystemPopup + "/3_DoneButton");
				Assert.True(game.WaitForScene(SceneList.Dungeon, 30f), game.Show());
				Assert.True(game.WaitForScene(SceneList.Contents, 300f), game.Show(DungeonUI));
				Assert.Equal("1", Label(At(game, Popups + "/640_AutoLoopSystemPopup/2_Count")));
				Assert.Equal(Localization.Get("kInsufficientBp"), Label(At(game, SystemPopup + "/2_Message")));
				Assert.False(GSingleton<StorageUser>.instance.IsRepetitionBattle);
				Assert.Equal(0, GSingleton<StorageUser>.instance.repetitionCount);
			}
		}

		// ------------------------------------------------------------------ P2 league lists, record, rewards

		[Fact]
		public void TheLeagueListsRecordLeagueInfoAndRewardsShow()
		{
			using (Game game = ToLobby())
			{
				Click(game, "UI Root/LayoutRoot/2_TabView/30_PVP");

				// the first daily reward (3 duels of 3) is taken, the second (6 duels) is not yet to be had
				Assert.Equal("결투 3회 참여", Label(PvP + "/21_DailyReward01/0_WinCount"));
				Assert.False(Find(PvP + "/22_DailyReward02").GetComponent<UIButton>().isEnabled);
				Click(game, PvP + "/22_DailyReward02");
				Assert.Null(Find(Popups + "/20_PortraitSmallPopup"));
				Click(game, PvP + "/21_DailyReward01");
				Assert.Equal("5", Label(Popups + "/20_PortraitSmallPopup/3_Portrait/0_Slot/SlotSprite(Clone)/2_Value"));
				Assert.Equal(305, game.Server.Account.MyInfo.gem);
				Assert.False(Find(PvP + "/21_DailyReward01").GetComponent<UIButton>().isEnabled);
				Click(game, Popups + "/20_PortraitSmallPopup/4_DoneButton");

				// league info and season rewards: one row a league above the unranked
				Click(game, PvP + "/37_LeagueInfoPopupBtn");
				string info = Popups + "/670_PvPLeagueInfoPoup/999_SimpleInfoParent";
				Assert.Equal("600", Label(At(game, info + "/PvPLeagueInfoSimpleInfo(Clone)#1/4_LadderPoint")));
				Assert.Equal("200", Label(At(game, info + "/PvPLeagueInfoSimpleInfo(Clone)#5/4_LadderPoint")));
				Assert.Null(Find(info + "/PvPLeagueInfoSimpleInfo(Clone)#6"));
				Click(game, Popups + "/670_PvPLeagueInfoPoup/99_Cancel");
				Click(game, PvP + "/38_SeasonRewardPopupBtn");
				string season = Popups + "/671_PvPSeasonRewardPopup/999_SimpleInfoParent/PvPSeasonRewardSimpleInfo(Clone)#5";
				Assert.Equal("2,000", Label(season + "/5_RewardItem02/SlotSprite(Clone)/2_Value"));
				Click(game, Popups + "/671_PvPSeasonRewardPopup/99_Cancel");

				// my league (bronze 3 only), the top of all leagues, the record
				Click(game, Tabs + "/4_Tab4ButtonGroup/2_Tab");
				string my = Views + "/33_LeagueMyListViewer/999_SimpleInfoParent/RankingSimpleInfo(Clone)";
				Assert.Equal("바람검객", Label(At(game, my + "#1/3_UserNameLabel")));
				Assert.Equal("Tester", Label(At(game, my + "#3/3_UserNameLabel")));
				Assert.Null(Find(my + "#4"));
				Click(game, Tabs + "/4_Tab4ButtonGroup/3_Tab");
				string top = Views + "/34_LeagueTopListViewer/999_SimpleInfoParent/RankingSimpleInfo(Clone)";
				Assert.Equal("강철곰", Label(At(game, top + "#1/3_UserNameLabel")));
				Assert.Equal("640", Label(At(game, top + "#1/30_LeagueTop/0_LadderScore")));
				Assert.NotNull(Find(top + "#5"));
				Click(game, Tabs + "/4_Tab4ButtonGroup/4_Tab");
				string record = Views + "/32_BattleRecordListViewer/999_SimpleInfoParent/BattleRecordSimpleInfo(Clone)";
				Assert.Equal("바람검객", Label(At(game, record + "#1/2_UserName")));
				Assert.Equal("[ffa6a6]LOSE", Label(At(game, record + "#2/5_ResultType")));
				Assert.Equal("-10", Label(At(game, record + "#2/4_ResultAddedPoint")));
			}
		}

		// ------------------------------------------------------------------ P3 rankings

		[Fact]
		public void EachRankingListShowsTheStandInsRankings()
		{
			using (Game game = ToLobby())
			{
				Click(game, Views + "/1_MainUIView/11_BtnMenu");
				Click(game, Views + "/1_MainUIView/15_MenuBox/1_Buttons/7_BtnRanking");
				string rows = "/999_SimpleInfoParent/RankingSimpleInfo(Clone)";

				string user = Views + "/70_RankingUserRankListView";
				Assert.Equal("강철곰", Label(At(game, user + rows + "#1/3_UserNameLabel")));
				Assert.Equal("img_SimpleInfo_Rank_01", Sprite(At(game, user + rows + "#1/2_MedalIconSprite")));
				Assert.Equal("4", Label(user + "/0_RankingLabel"));
				Click(game, user + rows + "#1", 2f);
				Assert.Equal("강철곰", Label(At(game, Views + "/65_VisitUIView/2_NickName")));
				Click(game, Views + "/65_VisitUIView/45_FriendRequest");
				Assert.Contains(20004, game.Server.Account.Get("friend_requests_sent", new List<int>()));
				Click(game, Views + "/65_VisitUIView/3_BackButton");

				Click(game, Tabs + "/4_Tab4ButtonGroup/2_Tab");
				string pvp = Views + "/71_RankingPvpTopListView";
				Assert.Equal("640", Label(At(game, pvp + rows + "#1/30_LeagueTop/0_LadderScore")));
				Assert.Equal("5", Label(pvp + "/0_RankingLabel"));

				Click(game, Tabs + "/4_Tab4ButtonGroup/3_Tab");
				string arena = Views + "/72_RankingArenaListView";
				Assert.Equal("900", Label(At(game, arena + rows + "#1/40_Arena/0_Score")));
				Assert.Equal("Tester", Label(At(game, arena + rows + "#2/3_UserNameLabel")));
				Assert.Null(Find(arena + rows + "#4"));

				Click(game, Tabs + "/4_Tab4ButtonGroup/4_Tab");
				string book = Views + "/73_RankingBookPointListView";
				Assert.Equal("강철곰", Label(At(game, book + rows + "#1/3_UserNameLabel")));
				Assert.Equal("20", Label(At(game, book + rows + "#1/6_BookPoint/0_Point")));
			}
		}

		// ------------------------------------------------------------------ P4 challenge arena

		[Fact]
		public void AChallengeArenaRunGoesThroughItsWavesToItsResultRankingAndRewards()
		{
			using (Game game = ToLobby())
			{
				Click(game, Views + "/1_MainUIView/32_ChallengeModeButton", 2f);
				Click(game, Challenge + "/24_ChallengeArenaButton", 2f);
				Assert.Equal("450", Label(Arena + "/8_MyRankingInfo/3_Score"));
				Assert.Equal("2", Label(Arena + "/8_MyRankingInfo/2_Ranking"));
				Assert.Equal("3/3", Label(Arena + "/12_StartButton/0_EnterCount"));
				Assert.Equal("도전의 투기장 1", Label(Arena + "/5_MapName"));

				Click(game, Arena + "/6_RankingButton");
				string ranking = Popups + "/91_ChallengeArenaRankingPopup";
				Assert.Equal("2", Label(ranking + "/2_MyRankingInfo/0_Ranking"));
				Assert.Equal("바람검객", Label(At(game, ranking + "/999_SimpleInfoParent/ChallengeArenaRankingSimpleInfo(Clone)#1/5_NameLabel")));
				Click(game, ranking + "/1_DoneButton");
				Click(game, Arena + "/7_RewardButton");
				Click(game, Popups + "/92_ChallengeArenaRewardPopup/2_Btn_RankingReward");
				Assert.Equal("100", Label(At(game, Popups + "/92_ChallengeArenaRewardPopup/999_SimpleInfoParent/ChallengeArenaRewardSimpleInfo(Clone)#1/2_RewardItem_1/SlotSprite(Clone)/2_Value")));
				Click(game, Popups + "/92_ChallengeArenaRewardPopup/99_Cancel");

				// one buff bought, the run: waves of 223_ChallengeArenaWaveList until the turns or the troop run out
				Click(game, Arena + "/11_UserBuffGroup/0_Buff");
				Click(game, Arena + "/12_StartButton");
				Assert.True(game.WaitForScene(SceneList.Dungeon, 30f), game.Show());
				Assert.Equal(4500, game.Server.Account.MyInfo.gold);
				string result = DungeonUI + "/21_ChallengeArenaResultPopup";
				FightUntil(game, result + "/8_MainButton", 300f);
				Response.ChallengeArena arena = game.Server.Account.State.challenge_arena_info;
				Assert.Equal(1, arena.dungeon_enter_count);
				Assert.Equal(450 + int.Parse(Label(result + "/5_Score")), arena.rank_point);
				Assert.Equal(Label(result + "/6_HighScore"), arena.rank_point.ToString());
				Assert.Equal(3 + int.Parse(Label(result + "/3_KillCount")), arena.kill_count);
				Assert.Equal("2", Label(result + "/4_WaveCount"));
				Assert.Equal(2, arena.wave_count);
				Assert.Equal(4500 + int.Parse(Label(result + "/1_AcquireGold")), game.Server.Account.MyInfo.gold);
			}
		}

		[Fact]
		public void WithNoEntryLeftTheArenaIsNotEntered()
		{
			using (Game game = ToLobby(account => account.State.challenge_arena_info.dungeon_enter_count = 3))
			{
				Click(game, Views + "/1_MainUIView/32_ChallengeModeButton", 2f);
				Click(game, Challenge + "/24_ChallengeArenaButton", 2f);
				Assert.Equal("0/3", Label(Arena + "/12_StartButton/0_EnterCount"));
				Click(game, Arena + "/12_StartButton");
				Assert.Equal(Localization.Get("kNotEnoughEnterChance"), Label(SystemPopup + "/2_Message"));
				Assert.Equal(SceneList.Contents, SceneChanger.curScene);
			}
		}

		// ------------------------------------------------------------------ P5 challenge tower

		[Fact]
		public void ATowerFloorIsEnteredClearedAndSwept()
		{
			using (Game game = ToLobby())
			{
				Click(game, Views + "/1_MainUIView/32_ChallengeModeButton", 2f);
				Click(game, Challenge + "/14_ChallengeTowerButton", 2f);
				string rows = TowerList + "/999_SimpleInfoParent/ChallengeTowerSimpleInfo(Clone)";
				Assert.Equal("ui_Tower_top", Sprite(At(game, rows + "#1/1_TowerSprite")));
				Assert.NotNull(Find(rows + "#2/0_ListBanner/20_Lock"));
				Assert.Equal("icon_new", Sprite(At(game, rows + "#3/0_ListBanner/4_DungeonState")));
				Assert.Equal("icon_clear", Sprite(At(game, rows + "#4/0_ListBanner/4_DungeonState")));

				// a locked floor is not entered
				Click(game, rows + "#2");
				Assert.Equal(Localization.Get("kCannotEnterFloor"), Label(SystemPopup + "/2_Message"));
				Click(game, SystemPopup + "/3_DoneButton");

				// the floor in progress
				Click(game, rows + "#3", 2f);
				Assert.Equal("x2000", Label(Tower + "/11_ClearRewardFirst/4_RewardCount"));
				Click(game, Tower + "/16_StartButton");
				Assert.True(game.WaitForScene(SceneList.Dungeon, 30f), game.Show());
				string result = DungeonUI + "/22_ChallengeTowerResultPopup";
				FightUntil(game, result + "/8_MainButton", 300f);
				Assert.Equal("x2000", Label(result + "/6_FirstReward/4_RewardAmount"));
				Assert.Equal(80103, game.Server.Account.State.challenge_tower_progress_index);
				// no creature lost: the gold grade and its gold
				Assert.Equal(3, GameHandler.data.starAcivementCount);
				Assert.Equal("img_Tower_Rank_01", Sprite(result + "/7_RankReward/0_ClearRankIcon"));
				Assert.Equal("x300", Label(result + "/7_RankReward/2_RewardAmount"));
				Click(game, result + "/8_MainButton");
				Assert.True(game.WaitForScene(SceneList.Contents, 30f));

				// the floors cleared give their grade's gold again, once
				Click(game, Views + "/1_MainUIView/32_ChallengeModeButton", 2f);
				Click(game, Challenge + "/14_ChallengeTowerButton", 2f);
				Assert.Equal("icon_clear", Sprite(At(game, rows + "#3/0_ListBanner/4_DungeonState")));
				Assert.NotNull(Find(rows + "#3/0_ListBanner/31_RepeatReward/3_RankBg03"));
				Assert.NotNull(Find(rows + "#4/0_ListBanner/31_RepeatReward/2_RankBg02"));
				int gold = game.Server.Account.MyInfo.gold;
				Click(game, TowerList + "/2_SweepTransform/0_SweepButton");
				Click(game, SystemPopup + "/3_DoneButton", 6f);
				int swept = game.Server.Account.MyInfo.gold - gold;
				Assert.Equal(swept.ToString(), Label(Popups + "/20_PortraitSmallPopup/3_Portrait/0_Slot/SlotSprite(Clone)/2_Value"));
				Assert.False(Find(TowerList + "/2_SweepTransform/0_SweepButton").GetComponent<UIButton>().isEnabled);
			}
		}

		// ------------------------------------------------------------------ P6 guild raid

		[Fact]
		public void AGuildRaidIsDonatedToTriedAndItsResultHistoryRankingAndRewardsShow()
		{
			using (Game game = ToLobby())
			{
				Click(game, "UI Root/LayoutRoot/2_TabView/50_Guild", 2f);
				Click(game, Tabs + "/5_Tab5ButtonGroup/3_Tab", 2f);
				Assert.Equal("강철곰", Label(Raid + "/1_Donation_Parent/5_Key/01_DonationUserName"));
				Assert.True(Find(Raid + "/8_Button_BattleStart").GetComponent<UIButton>().isEnabled == false);

				// the fifth key creature opens the raid
				Click(game, Raid + "/1_Donation_Parent/1_ActiveKeyButton");
				Click(game, SystemPopup + "/3_DoneButton", 2f);
				Assert.Equal("9500 / 9500", Label(Raid + "/3_BattleState_Parent/1_HP"));
				Assert.True(Find(Raid + "/8_Button_BattleStart").GetComponent<UIButton>().isEnabled);

				Click(game, Raid + "/6_Button_GuildRanking");
				Click(game, Popups + "/59_GuildRaidRankingPoup/2_Btn_CurRaidRanking");
				Assert.Equal("철의군단", Label(At(game, Popups + "/59_GuildRaidRankingPoup/999_SimpleInfoParent/GuildRaidRankingSimpleInfo(Clone)#1/5_Label_GuildName")));
				Click(game, Popups + "/59_GuildRaidRankingPoup/99_Cancel");
				Click(game, Raid + "/7_Button_RaidReward");
				Assert.Equal("100", Label(Popups + "/60_GuildRaidRewardPopup/4_UserDamageRewardUIGroup/1_RankS/2_Gp"));
				Click(game, Popups + "/60_GuildRaidRewardPopup/99_Cancel");

				// a try: the battle against the boss, given up, the last attack, the result
				Click(game, Raid + "/8_Button_BattleStart");
				Assert.True(game.WaitForScene(SceneList.Dungeon, 30f), game.Show());
				Assert.True(game.WaitFor(DungeonUI + "/4_BossPortrait", 30f), game.Show(DungeonUI));
				Click(game, DungeonUI + "/6_MenuButton");
				Click(game, DungeonUI + "/27_DungeonMenuPopup/5_GiveUpButton");
				Click(game, SystemPopup + "/3_DoneButton");
				string result = DungeonUI + "/24_DungeonRaidResultPopup";
				Assert.True(game.WaitFor(result + "/11_ExitButton", 30f), game.Show(DungeonUI));
				int damage = game.Server.Account.State.raid_list[0].members.Find(m => m.nickname == "Tester").damage;
				Assert.Equal(string.Format("{0:#,###0}", damage), Label(result + "/4_TotalDamage"));
				Click(game, result + "/11_ExitButton");
				Assert.True(game.WaitForScene(SceneList.Contents, 30f));

				// the raid's record: the try among the members, the last raid before it
				Assert.True(game.WaitFor(Raid + "/5_Button_RaidHistory", 10f), game.Show());
				Assert.Equal((9500 - damage) + " / 9500", Label(Raid + "/3_BattleState_Parent/1_HP"));
				Click(game, Raid + "/5_Button_RaidHistory");
				string history = Popups + "/58_GuildRaidHistoryPopup";
				Assert.Equal("1", Label(At(game, history + "/999_SimpleInfoParent/GuildRaidHistorySimpleInfo(Clone)#3/6_JoinedCount")));
				Click(game, history + "/5_PrevButton");
				Assert.Equal("9000", Label(At(game, history + "/999_SimpleInfoParent/GuildRaidHistorySimpleInfo(Clone)#1/7_TotalDamage")));
			}
		}

		[Fact]
		public void WithoutBattlePointsTheRaidIsNotTried()
		{
			using (Game game = ToLobby(account =>
			{
				account.MyInfo.battle_point = 0;
				account.State.raid_list[0].donation_count = 5;
				account.State.raid_list[0].state = Response.RaidInfo.RaidState.Battle;
				account.State.raid_list[0].boss_hp = 9500;
			}))
			{
				Click(game, "UI Root/LayoutRoot/2_TabView/50_Guild", 2f);
				Click(game, Tabs + "/5_Tab5ButtonGroup/3_Tab", 2f);
				Click(game, Raid + "/8_Button_BattleStart");
				Assert.Equal(Localization.Get("Cont_NotEnoughBp"), Label(SystemPopup + "/2_Message"));
				Assert.Equal(0, game.Server.Account.State.raid_list[0].trying_raid_user_count);
			}
		}

		// ------------------------------------------------------------------ the rules

		// 400_League: a win that takes the ladder to ladderPointForPromotion moves up a league; the win bonus is the
		// league's own at the duel's start; the battle field's skill level is the lower of the two leagues'
		[Fact]
		public void AWinOverThePromotionPointsMovesUpALeagueAndTheFieldTakesTheLowerLeaguesLevel()
		{
			using (Game game = ToLobby(account =>
			{
				StrongDeck(account);
				account.MyInfo.ladder_score = 190;
				account.ServerData["pvp"]["opponent"]["league"] = 5;
			}))
			{
				string result = Duel(game, () =>
				{
					// bronze 3 (battleFieldSkillLevel 1) against silver 3 (3)
					Assert.Equal(1, GameHandler.data.fieldSkillLevel);
				});
				Assert.Equal("img_title_pvp_victory", Sprite(result + "/1_ResultSprite"));
				Assert.Equal("icon_league_02", Sprite(result + "/2_LeagueMark/LeagueIcon_01"));
				Assert.Equal("icon_league_03", Sprite(result + "/2_LeagueMark/LeagueIcon_02"));
				Assert.True(Find(result + "/2_LeagueMark/LeagueIcon_02").GetComponent<UISprite>().enabled);
				Assert.Equal("+200", Label(result + "/6_WinBonusGold"));

				Click(game, result + "/8_ExitButton");
				Assert.True(game.WaitForScene(SceneList.Contents, 30f));
				Assert.True(game.WaitUntil(() => Find(PvP + "/1_LeagueIcon") != null, 10f), game.Show());
				Assert.Equal("icon_league_03", Sprite(PvP + "/1_LeagueIcon"));
				Assert.Equal("300", Label(PvP + "/8_LeagueRewardGold"));
			}
			using (Game game = ToLobby(account =>
			{
				StrongDeck(account);
				account.MyInfo.league = 5;
				account.MyInfo.ladder_score = 400;
			}))
			{
				// silver 3 (3) against bronze 3 (1); a win under the next promotion stays in the league
				string result = Duel(game, () => Assert.Equal(1, GameHandler.data.fieldSkillLevel));
				Assert.Equal("icon_league_05", Sprite(result + "/2_LeagueMark/LeagueIcon_01"));
				Assert.False(Find(result + "/2_LeagueMark/LeagueIcon_02").GetComponent<UISprite>().enabled);
				Assert.Equal("+500", Label(result + "/6_WinBonusGold"));
			}
		}

		// the raid's damage grade: S from the boss's whole hp, A from half, B from a tenth (102_InitData
		// dealingForGradeList in ten-thousandths), C under it; the total counts the tries before
		[Fact]
		public void TheRaidResultGradesTheTotalDamageByShareOfTheBossHp()
		{
			using (Game game = ToLobby(account =>
			{
				Response.RaidInfo raid = account.State.raid_list[0];
				raid.donation_count = 5;
				raid.state = Response.RaidInfo.RaidState.Battle;
				raid.boss_hp = 9500;
				raid.members.Add(new Response.RaidMemberInfo { user_id = account.UserId, nickname = "Tester", rank = 15, damage = 900 });
			}))
			{
				Click(game, "UI Root/LayoutRoot/2_TabView/50_Guild", 2f);
				Click(game, Tabs + "/5_Tab5ButtonGroup/3_Tab", 2f);
				Assert.Equal("C", TryRaid(game, 900, 950));

				lock (game.Server.Account)
				{
					game.Server.Account.State.raid_list[0].members.Find(m => m.nickname == "Tester").damage = 4800;
				}
				Assert.Equal("A", TryRaid(game, 4800, 9500));
			}
		}

		// a raid try given up at once; the grade the result shows (the damage before the try known, the next grade's
		// threshold above the total)
		static string TryRaid(Game game, int before, int nextGrade)
		{
			Click(game, Raid + "/8_Button_BattleStart");
			Assert.True(game.WaitForScene(SceneList.Dungeon, 30f), game.Show());
			Assert.True(game.WaitFor(DungeonUI + "/4_BossPortrait", 30f), game.Show(DungeonUI));
			Click(game, DungeonUI + "/6_MenuButton");
			Click(game, DungeonUI + "/27_DungeonMenuPopup/5_GiveUpButton");
			Click(game, SystemPopup + "/3_DoneButton");
			string result = DungeonUI + "/24_DungeonRaidResultPopup";
			Assert.True(game.WaitFor(result + "/11_ExitButton", 30f), game.Show(DungeonUI));
			game.Do("wait 1");
			int total = int.Parse(Label(result + "/4_TotalDamage").Replace(",", ""));
			Assert.InRange(total, before, nextGrade - 1);
			string grade = null;
			foreach (string rank in new[] { "01_C", "02_B", "03_A", "04_S" })
			{
				if (Find(result + "/3_Rank/" + rank) != null)
				{
					Assert.Null(grade);
					grade = rank.Substring(3);
				}
			}
			Click(game, result + "/11_ExitButton");
			Assert.True(game.WaitForScene(SceneList.Contents, 30f));
			Assert.True(game.WaitFor(Raid + "/8_Button_BattleStart", 10f), game.Show());
			return grade;
		}

		// the challenge arena's waves in the order of 223_ChallengeArenaWaveList for the area's type: each wave's bots
		// (221 waveBotSet, 222) with their levels and the wave's field skill level
		[Fact]
		public void TheArenaWavesComeInTheOrderOfTheWaveListWithTheirBots()
		{
			using (Game game = ToLobby())
			{
				Click(game, Views + "/1_MainUIView/32_ChallengeModeButton", 2f);
				Click(game, Challenge + "/24_ChallengeArenaButton", 2f);
				Click(game, Arena + "/12_StartButton");
				Assert.True(game.WaitForScene(SceneList.Dungeon, 30f), game.Show());
				Assert.Equal(new List<int> { 1, 2 }, GSingleton<StorageDungeon>.instance.waveTableIndexList);

				Assert.True(game.WaitUntil(() => GameHandler.data.waveCount == 1 && GameHandler.data.redTeamCreatures.Count == 2, 30f));
				Assert.Equal("1007:5 1008:5", Troop());
				Assert.Equal(1, GameHandler.data.fieldSkillLevel);

				game.Do("click " + DungeonUI + "/5_AutoButton");
				string banner = "UI Root/NguiPrefabRoot/DungeonTextRoot/Korean_ui_charena_start_01(Clone)/_Number/ui_area_start_start_3";
				Assert.True(game.WaitUntil(() => Find(banner) != null && Sprite(banner) == "ui_charena_start_01_02", 200f), game.Show("UI Root/NguiPrefabRoot"));
				Assert.True(game.WaitUntil(() => GameHandler.data.waveCount == 2 && GameHandler.data.redTeamCreatures.Count == 3, 200f), game.Show(DungeonUI));
				Assert.Equal("1007:10 1008:10 1006:10", Troop());
				Assert.Equal(2, GameHandler.data.fieldSkillLevel);
			}
		}

		// the enemies of the battle: table row and level, in the order made
		static string Troop()
		{
			List<string> troop = new List<string>();
			foreach (CreatureActivatior creature in GameHandler.data.redTeamCreatures)
			{
				troop.Add(creature.GetCreatureGameData().tableIndex + ":" + creature.GetCreatureGameData().level);
			}
			return string.Join(" ", troop);
		}

		// the raid's boss portrait follows the raid the view shows: the guild's next raid, with another boss, shows that boss
		[Fact]
		public void TheRaidPortraitShowsTheBossOfTheRaidShown()
		{
			using (Game game = ToLobby(account =>
			{
				account.State.raid_list[0].donation_count = 5;
				account.State.raid_list[0].state = Response.RaidInfo.RaidState.Battle;
				account.State.raid_list[0].boss_hp = 9500;
			}))
			{
				string portrait = Raid + "/2_RaidInfo_Parent/4_RaidInfoAssault_Parent/1_AnimationPortraitParent/AnimationPortrait(Clone)/2_Parent/";
				Click(game, "UI Root/LayoutRoot/2_TabView/50_Guild", 2f);
				Click(game, Tabs + "/5_Tab5ButtonGroup/3_Tab", 2f);
				At(game, portrait + "009_creature(Clone)");

				lock (game.Server.Account)
				{
					Response.RaidInfo raid = game.Server.Account.State.raid_list[0];
					raid.raid_id = 32;
					raid.boss_data_id = 1008;
				}
				Click(game, Tabs + "/5_Tab5ButtonGroup/1_Tab", 2f);
				Click(game, Tabs + "/5_Tab5ButtonGroup/3_Tab", 2f);
				Assert.EndsWith("늪지 트롤", Label(Raid + "/2_RaidInfo_Parent/2_RaidInfoBasic_Parent/1_NameAndLevel"));
				At(game, portrait + "008_creature(Clone)");
				Assert.Null(Find(portrait + "009_creature(Clone)"));
			}
		}
	}
}
