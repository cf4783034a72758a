using System.Collections.Generic;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

namespace Creatures.Tests
{
	// S1: Logo → Title, language choice, terms for KOR, patching off → login box
	// S2: patching on: connect info, patch info and bundles from the stand-in's HTTP, the writer of the patch info
	// S3: a guest's login through the login and game servers, the loading's requests, the lobby
	// S7: the prologue of a new account into the tutorial battle
	public class StartTests
	{
		const string Terms = "UI Root/TermsPopup";
		const string Languages = "UI Root/301_SelectLanguagePopup";
		const string Patch = "UI Root/PatchDownloadController";

		[Fact]
		public void KoreanFirstStartAgreesToTermsAndReachesTheLoginBox()
		{
			using (Game game = new Game("CREATURES_SERVICE_NATION", "KOR", "CREATURES_SUPPORT_LANGUAGES", "Korean"))
			{
				Assert.True(game.WaitFor(Terms));
				Assert.Null(GameObject.Find(Game.LoginBox));
				Assert.Null(GameObject.Find(Languages));
				string terms = game.Show(Terms);
				Assert.Contains("2_Agree (disabled)", terms);
				Assert.Contains("Label_01 \"서비스 이용약관 동의\"", terms);

				game.Do("click " + Terms + "/0_Service");
				game.Do("click " + Terms + "/1_Personal");
				game.Do("click " + Terms + "/2_Agree");
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin"));
				Assert.Null(GameObject.Find(Terms));

				// the agreement is kept: the next start goes straight to the login box
				game.Restart();
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin"));
				Assert.Null(GameObject.Find(Terms));
			}
		}

		[Fact]
		public void RefusingTheTermsAsksToQuitAndCancelBringsThemBack()
		{
			using (Game game = new Game("CREATURES_SERVICE_NATION", "KOR"))
			{
				Assert.True(game.WaitFor(Terms));
				game.Do("click " + Terms + "/99_Cancel");
				Assert.Null(GameObject.Find(Terms));
				string quit = game.Show("UI Root/TermsPopupBackeyPopup");
				Assert.Contains("1_Title \"게임 종료\"", quit);
				Assert.Contains("2_Message \"게임을 종료하시겠습니까?\"", quit);

				game.Do("click UI Root/TermsPopupBackeyPopup/99_Cancel");
				Assert.NotNull(GameObject.Find(Terms));
				Assert.Null(GameObject.Find(Game.LoginBox));
			}
		}

		[Fact]
		public void SeveralLanguagesAskForOneAndTheChoiceSetsTheTextsAndIsKept()
		{
			using (Game game = new Game("CREATURES_SERVICE_NATION", "Global", "CREATURES_SUPPORT_LANGUAGES", "Korean, English"))
			{
				Assert.True(game.WaitFor(Languages));
				string popup = game.Show(Languages);
				Assert.Contains("1_English", popup);
				Assert.Contains("3_Korean", popup);
				Assert.DoesNotContain("2_Japanese", popup);
				Assert.Contains("_LanguageLabel \"English\"", popup);
				Assert.Null(GameObject.Find(Game.LoginBox));

				game.Do("click " + Languages + "/2_SelectLanguage/3_Korean");
				Assert.Contains("1_LabelTitle \"언어 선택\"", game.Show(Languages));
				game.Do("click " + Languages + "/2_SelectLanguage/1_English");
				Assert.Contains("1_LabelTitle \"Select Language\"", game.Show(Languages));
				game.Do("click " + Languages + "/99_ButtonDone");

				Assert.Equal(Language.English, CreaturesConfig._language);
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin"));
				Assert.Null(GameObject.Find(Languages));

				game.Restart();
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin"));
				Assert.Equal(Language.English, CreaturesConfig._language);
			}
		}

		[Fact]
		public void PatchingDownloadsTheBundlesOnceThenGoesToTheLoginBox()
		{
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global", "CREATURES_ENABLE_PATCH", "true"))
			{
				// the size of what the patch info lists, asked before the download
				Assert.True(game.WaitFor(Patch + "/PatchErrorlPopup/03_DoneButton", 30f));
				string ask = game.Show(Patch);
				Assert.Contains("02_MessageLabel \"0MB의 데이터를 받습니다. 계속하시겠습니까?\"", ask);
				Assert.Contains("label_ConnetTarget \"develop\"", ask);
				Assert.Equal(ConnectTarget.develop, CreaturesConfig._connectTarget);

				game.Do("click " + Patch + "/PatchErrorlPopup/03_DoneButton");
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin", 30f));
				Assert.Null(GameObject.Find(Patch + "/PatchPopup"));
				string cache = Path.Combine(game.DataPath, "AssetBundles");
				Assert.Equal("Title_Bg_KOR\n", File.ReadAllText(Path.Combine(cache, "title_bg_1")));
				Assert.Equal("Dialog_Korean\n", File.ReadAllText(Path.Combine(cache, "dialog_korean_1")));

				// cached: the next start asks nothing
				game.Restart();
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin", 30f));
			}
		}

		[Fact]
		public void APatchFileMissingOnTheServerShowsTheErrorOnceAndRestarts()
		{
			// the patch files as the writer lays them out; one bundle's file is not there to move
			string served = Path.Combine(Path.GetTempPath(), "creatures-patch-" + System.Guid.NewGuid().ToString("N"));
			string develop = Path.Combine(served, "patchfile", "android", "develop") + "/";
			Directory.CreateDirectory(develop);
			Directory.CreateDirectory(Path.Combine(served, "connectinfo", "android", "1.0.0"));
			File.WriteAllText(Path.Combine(served, "connectinfo", "android", "1.0.0", "connectinfo.info"), "develop\n1.0.0\nreview:false\n");
			File.WriteAllText(develop + "title_bg", "title");
			Dictionary<string, PatchInfo> bundles = new Dictionary<string, PatchInfo>();
			bundles["title_bg"] = new PatchInfo("title_bg", 2, 5, 7u, "Title_Bg_KOR", Language.None);
			bundles["dialog_korean"] = new PatchInfo("dialog_korean", 2, 2097152, 9u, "Dialog_Korean", Language.Korean);
			PatchInfoFileParser.WritePatchInfoFile(develop, "androidpatchinfo.info", 2, bundles, new List<string> { "title_bg", "dialog_korean" }, false, ServiceNations.Global);
			Assert.True(File.Exists(develop + "00002/title_bg"));

			try
			{
				using (Game game = Game.StartServer(new StandInServer(null, served), "CREATURES_SERVICE_NATION", "Global", "CREATURES_ENABLE_PATCH", "true"))
				{
					Assert.True(game.WaitFor(Patch + "/PatchErrorlPopup/03_DoneButton", 30f));
					Assert.Contains("02_MessageLabel \"2MB의 데이터를 받습니다. 계속하시겠습니까?\"", game.Show(Patch));
					game.Do("click " + Patch + "/PatchErrorlPopup/03_DoneButton");

					Assert.True(game.WaitUntil(() => game.Show(Patch).Contains("01_PopupTitleLabel \"패치 오류\""), 30f));
					game.Do("wait 2");
					string error = game.Show("UI Root");
					Assert.Contains("02_MessageLabel \"패치 파일을 받지 못했습니다. 다시 시작합니다.\"", error);
					Assert.DoesNotContain("04_CancleButton", error);
					Assert.DoesNotContain("Popup_LoginBox", error);
					Assert.True(File.Exists(Path.Combine(game.DataPath, "AssetBundles", "title_bg_2")));

					game.Do("click " + Patch + "/PatchErrorlPopup/03_DoneButton");
					Assert.Equal(SceneList.Logo, SceneChanger.curScene);
					Assert.True(game.WaitFor(Patch + "/PatchErrorlPopup/03_DoneButton", 30f));
				}
			}
			finally
			{
				Directory.Delete(served, true);
			}
		}

		[Fact]
		public void AGuestWithAUserLogsInAndTheLoadingBringsTheLobby()
		{
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global"))
			{
				lock (game.Server.Account)
				{
					creatures.Response.MyInfo info = game.Server.Account.MyInfo;
					info.empty = false;
					info.nickname = "Returning";
					info.rank = 7;
					game.Server.Account.AddCreature(1001);
				}
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin", 30f));
				game.Do("click " + Game.LoginBox + "/1_GuestLogin");

				// the loading screen with a tip of 930_GamePlayTip while the requests are answered
				Assert.True(game.WaitFor("UI Root/LoadingTip", 30f));
				Assert.Equal(SceneList.Contents, SceneChanger.nextScene);
				UILabel tip = GameObject.Find("UI Root/LoadingTip").GetComponent<UILabel>();
				Assert.True(game.WaitUntil(() => !string.IsNullOrEmpty(tip.text), 1f));

				Assert.True(game.WaitForScene(SceneList.Contents));
				Assert.Equal(SceneList.Title, SceneChanger.preScene);
				Assert.Equal(10001, StorageUser.instance.userId);
				Assert.Equal("Returning", StorageUser.instance.nickName);
				Assert.Equal(7, StorageUser.instance.rank);
				Assert.True(SceneLoader._isOneTimeRequest);
			}
		}

		[Fact]
		public void ANewGuestSeesThePrologueAndGoesIntoTheTutorialBattle()
		{
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global"))
			{
				Assert.Equal(SceneList.Prologue, game.LoginAsGuest());
				Assert.Equal(SceneList.Dungeon, SceneChanger.nextScene);
				Assert.Equal(DungeonProcessorType.TutorialDungeon, StorageDungeon.instance.dungeonProcessorType);
				Assert.Equal(100101, StorageDungeon.instance.currentDungeonNo);
				Assert.Contains("Illust [prologue_01]", game.Show("Prologue"));

				// a page turned by touch; then a touch on the picture ends the prologue
				game.Do("click Prologue/NextButton_01");
				game.Do("wait 4");
				string pages = game.Show("Prologue");
				Assert.DoesNotContain("Page_01", pages);
				Assert.Contains("Illust [prologue_02]", pages);
				game.Do("click Prologue");

				Assert.True(game.WaitForScene(SceneList.Dungeon), game.Show());
				Assert.Equal(SceneList.Prologue, SceneChanger.preScene);
				Assert.NotNull(GameObject.Find("Logic_Game/DungeonProcessor").GetComponent<DungeonProcessorTutorial>());
			}
		}
	}
}
