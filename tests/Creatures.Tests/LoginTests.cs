using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Creatures.Tests
{
	// S4: the guest migration code; S5: the Godlike web login; S6: the creation of the user; L8: the local saves
	public class LoginTests
	{
		const string Migration = Game.LoginBox + "/4_MigrationCodeInputPopup";
		const string Create = "CreateSceneUI";
		const string Nickname = Create + "/9_InputSmallPopup/2_InputGroup/Input";
		const string SystemPopup = "GlobalSystemPopup/00_SystemSmallPopup(Clone)";

		// the stand-in's log of commands, for what the client sent
		static StringWriter Log(Game game)
		{
			StringWriter log = new ServerLog();
			game.Server.Log = log;
			return log;
		}

		[Fact]
		public void AMigrationCodeBringsTheOtherDevicesUserAfterAWrongCodeOnce()
		{
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global"))
			{
				lock (game.Server.Account)
				{
					game.Server.Account.MyInfo.empty = false;
					game.Server.Account.MyInfo.nickname = "OldPhone";
					game.Server.Account.MyInfo.rank = 12;
					game.Server.Account.Set("sns_id", "the-other-device");
				}
				Assert.True(game.WaitFor(Game.LoginBox + "/3_Migration", 30f));
				game.Do("click " + Game.LoginBox + "/3_Migration");
				Assert.Contains("2_GetMigrationInfo (disabled)", game.Show(Migration));
				Assert.True(game.WaitUntil(() => GameObject.Find("WaitCollider") == null, 30f));     // connected to the login server

				game.Do("type " + Migration + "/1_CodeInput WRONGCODE");
				game.Do("click " + Migration + "/2_GetMigrationInfo");
				Assert.True(game.WaitFor(SystemPopup + "/3_DoneButton", 20f));
				Assert.Null(GameObject.Find(Migration + "/3_LinkGuest"));
				game.Do("click " + SystemPopup + "/3_DoneButton");

				game.Do("type " + Migration + "/1_CodeInput CREATURE1");
				game.Do("click " + Migration + "/2_GetMigrationInfo");
				Assert.True(game.WaitFor(Migration + "/3_LinkGuest", 20f));
				string link = game.Show(Migration + "/3_LinkGuest");
				Assert.Contains("2_UserRank \"" + Localization.Get("Rank") + ". 12\"", link);
				Assert.Contains("3_UserNickName \"OldPhone\"", link);

				game.Do("click " + Migration + "/3_LinkGuest/1_ConfirmMigration");
				Assert.True(game.WaitFor(SystemPopup + "/3_DoneButton", 20f));
				Assert.Contains(Localization.Get("Title_MigrationSuccess"), game.Show(SystemPopup));
				Assert.Equal(SystemInfo.deviceUniqueIdentifier, game.Server.Account.Get<string>("sns_id", null));
				game.Do("click " + SystemPopup + "/3_DoneButton");

				Assert.True(game.WaitForScene(SceneList.Contents));
				Assert.Equal("OldPhone", StorageUser.instance.nickName);
			}
		}

		[Fact]
		public void TheGodlikeWebLoginChecksItsTokenAndLogsInWithTheWebAccount()
		{
			TextWriter stderr = Console.Error;
			StringWriter output = new StringWriter();
			Console.SetError(output);       // what the game wrote
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "GODLIKE"))
			{
				File.WriteAllBytes(Path.Combine(game.DataPath, "tutorFlag_" + game.Server.Account.UserId + ".save"), new byte[] { 1 });     // the prologue battle played
				Assert.True(game.WaitFor(Game.LoginBox + "/2_GodlikeLogin", 30f));
				WebViewPopup web = GameObject.Find("UI Root").transform.FindChild("WebViewPopup").GetComponent<WebViewPopup>();
				int pages = 0;
				web.uniWebView.OnLoadComplete += (view, success, error) => pages++;

				game.Do("click " + Game.LoginBox + "/2_GodlikeLogin");
				Assert.True(web.isOpenWebView);
				Assert.Contains("1_Title \"STARFALL\"", game.Show("UI Root/WebViewPopup"));
				Assert.Equal("http://127.0.0.1:" + game.Server.Ports.Http + "/sg/login_api.php", web.uniWebView.url);
				Assert.True(game.WaitUntil(() => pages == 1, 20f));

				// the page's form sent as a player fills it: a wrong password leaves the page open, and it says so
				game.Do("web UI Root/WebViewPopup username=starfall password=wrong");
				Assert.True(game.WaitUntil(() => pages == 2, 20f));
				Assert.True(web.isOpenWebView);
				Assert.Contains("Wrong username or password.", game.Show("UI Root/WebViewPopup"));
				Assert.Equal(SceneList.Title, SceneChanger.curScene);

				game.Do("web UI Root/WebViewPopup username=starfall password=starfall");
				Assert.True(game.WaitUntil(() => !web.isOpenWebView, 20f));
				Assert.Equal(SceneList.Create, game.WaitForLogin());
				Assert.Equal(creatures.Request.SnsType.GOD, GSingleton<AccountInfo>.instance.snsType);
				Assert.Equal("7001", game.Server.Account.Get<string>("sns_id", null));
				Assert.Equal((int)creatures.Request.SnsType.GOD, game.Server.Account.Get<int>("sns_type", -1));

				// on into the lobby as GODLIKE: its views hold what the GODLIKE branches look up
				game.CreateUser("Tamer");
				Assert.True(game.WaitForScene(SceneList.Contents));
				game.WaitFor(Game.DialogNext, 0.5f);
				game.CloseDialog();
				string main = "UI Root/LayoutRoot/3_ContentView/1_MainUIView";
				game.Do("click " + main + "/21_LeftBtns/13_BtnHotTime");
				Assert.True(PopupBase.GetPopup(PopupUINo.HotTimePopup).isOpen);
				game.Do("click UI Root/PopupUIInitializer/602_HotTimePopup/99_Cancel");
				game.Do("click " + main + "/11_BtnMenu");
				game.Do("click " + main + "/15_MenuBox/1_Buttons/9_BtnOption");
				Assert.Equal(ViewNo.OptionSettingView, ContentsViewBase.currentView.viewNo);
			}
			Console.SetError(stderr);
			Assert.DoesNotContain("[Exception]", output.ToString());
		}

		[Fact]
		public void CreatingTheUserRefusesABadNicknameOnceThenEntersTheLobby()
		{
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global"))
			{
				using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(game.DataPath, "tutorFlag_10001.save"))))
				{
					writer.Write(true);     // the prologue battle's flag, as its end leaves it
				}
				Assert.Equal(SceneList.Create, game.LoginAsGuest());
				StringWriter log = Log(game);
				Assert.Contains("2_TextLabel \"드디어 당신의 크리쳐를 만날 시간입니다.", game.Show("DialogPopup"));
				game.CloseDialog();

				game.Do("click " + Create + "/0_SelectCreatureList/2_Creature");
				string creature = game.Show(Create);
				Assert.Contains("6_CreatureName \"숲의 파수꾼", creature);      // 190_StartSetting's third pick: 1003
				Assert.Contains("2_Creature (on)", creature);

				game.Do("click " + Create + "/8_SelectButton");
				game.CloseDialog();
				Assert.Contains("3_DoneButton (disabled)", game.Show(Create + "/9_InputSmallPopup"));

				game.Do("type " + Nickname + " 바보왕");
				game.Do("click " + Create + "/9_InputSmallPopup/3_DoneButton");
				Assert.Contains("Message \"" + Localization.Get("Cont_ForbiddenWord") + "\"", game.Show("InstancePopup"));
				Assert.Null(GameObject.Find(Create + "/9_InputSmallPopup"));
				Assert.DoesNotContain("INIT_USER", log.ToString());

				game.Do("click " + Create + "/8_SelectButton");
				Assert.Contains("1_Title \"닉네임 입력\"", game.Show(Create + "/9_InputSmallPopup"));
				Assert.Contains("0_Label \"확인\"", game.Show(Create + "/9_InputSmallPopup"));
				game.Do("type " + Nickname + " Starter");
				game.Do("click " + Create + "/9_InputSmallPopup/3_DoneButton");
				Assert.True(game.WaitFor(Game.DialogNext, 20f));
				Assert.Equal("Starter", StorageUser.instance.nickName);
				game.CloseDialog();

				Assert.True(game.WaitForScene(SceneList.Contents));
				string server = log.ToString();
				Assert.Contains("INIT_USER -> OK", server);
				Assert.Contains("CLEAR_TUTORIAL -> OK", server);
				Assert.Equal("Starter", game.Server.Account.MyInfo.nickname);
				creatures.Response.MyInfo info = game.Server.Account.MyInfo;
				long leader = info.decks.Find(d => d.deck_id == info.selected_deck_id).creature1_id;
				Assert.Equal(1003, game.Server.Account.State.creature_list.Find(c => c.creature_id == leader).creature_data_id);
				Assert.True(StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureCreate));
			}
		}

		[Fact]
		public void NicknameRulesCountBytesAndFindForbiddenWordsInAnyCase()
		{
			Assert.True(Util.Text.IsStringCheckToByte(ChatType.UserNickNameInput, "Tester"));
			Assert.True(Util.Text.IsStringCheckToByte(ChatType.UserNickNameInput, "크리쳐왕"));        // 4 letters of 2
			Assert.False(Util.Text.IsStringCheckToByte(ChatType.UserNickNameInput, "크리쳐대왕"));
			Assert.False(Util.Text.IsStringCheckToByte(ChatType.UserNickNameInput, "A"));
			Assert.False(Util.Text.IsRegexMatch(string.Empty));
			// (the name says the opposite: true is a clean name)
			Assert.True(Util.Text.IsFreeOfForbiddenWords("Tester"));
			Assert.False(Util.Text.IsFreeOfForbiddenWords("xFUCKx"));
			Assert.False(Util.Text.IsFreeOfForbiddenWords("나는바보"));
		}

		[Fact]
		public void TheSavesOfOneStartAreReadBackOnTheNext()
		{
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global"))
			{
				game.EnterLobby("Keeper");
				UserSaveGameData.instance.lastPlayNormalRegionIndex = 102;     // as the entry into a story dungeon keeps it
				UserSaveGameData.instance.Save();
				string main = "UI Root/LayoutRoot/3_ContentView/1_MainUIView";
				game.Do("click " + main + "/11_BtnMenu");
				game.Do("click " + main + "/15_MenuBox/1_Buttons/2_BtnMail");     // the mail list, kept on the device
				Assert.True(game.WaitUntil(() => StorageUser.instance.mailList.Count == 5));
				foreach (string file in new[] { "accountdata.data", "userdata_10001.data", "tutorFlag_10001.save", "mail_10001.dfd" })
				{
					Assert.True(File.Exists(Path.Combine(game.DataPath, file)), file);
				}

				// the same device comes back: its guest account (no new one), its tutorial flag and its prefs
				game.Restart();
				StringWriter log = Log(game);
				Assert.Equal(SceneList.Contents, game.LoginAsGuest());
				Assert.DoesNotContain("CREATE_USER", log.ToString());
				Assert.Contains("LOGIN -> OK", log.ToString());
				Assert.Equal(SystemInfo.deviceUniqueIdentifier, GSingleton<AccountInfo>.instance.mySnsID);
				Assert.True(StorageScenario.instance.IsCompletedTutorial(TutorialNo.CombatBigboss));
				Assert.Equal("Keeper", StorageUser.instance.nickName);
				Assert.Equal(102, UserSaveGameData.instance.lastPlayNormalRegionIndex);
				Assert.Equal(new long[] { 7005, 7004, 7003, 7002, 7001 }, StorageUser.instance.mailList.Keys);
			}
		}

		[Fact]
		public void ASaveFileOfAnotherVersionIsDroppedAndTheAccountStartsAnew()
		{
			using (Game game = new Game("CREATURES_SERVICE_NATION", "Global"))
			{
				string account = Path.Combine(game.DataPath, "accountdata.data");
				using (BinaryWriter writer = new BinaryWriter(File.Create(account)))
				{
					writer.Write((int)GameDataType.Account);
					writer.Write(1);                        // the account file is at version 2
					writer.Write("old@mail");
				}
				Assert.False(GSingleton<AccountInfo>.instance.LoadUserAccount());
				Assert.False(File.Exists(account));

				GSingleton<AccountInfo>.instance.GenerateDeviceID();
				GSingleton<AccountInfo>.instance.WriteUserAccount();
				GSingleton<AccountInfo>.instance.ClearAccountInfo();
				Assert.True(GSingleton<AccountInfo>.instance.LoadUserAccount());
				Assert.Equal(SystemInfo.deviceUniqueIdentifier, GSingleton<AccountInfo>.instance.email);
			}
		}

		[Fact]
		public void ASaveThatFailsPartwayLeavesTheLastSaveReadable()
		{
			string folder = Path.Combine(Path.GetTempPath(), "creatures-save-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				string path = Path.Combine(folder, "notes.data");
				NotesData notes = new NotesData();
				notes.lines = new[] { "first", "second" };
				notes.SaveFile(path);

				// the writer throws at the second line, after the first is written
				notes.lines = new[] { "third", null };
				notes.SaveFile(path);

				NotesData read = new NotesData();
				Assert.Equal(GameDataError.LoadSuccess, read.LoadFile(path));
				Assert.Equal(new[] { "first", "second" }, read.lines);
				Assert.Equal(new[] { path }, Directory.GetFiles(folder));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		// a save file of the game's format whose data is a list of lines
		sealed class NotesData : GAMEDATA_FILE
		{
			public string[] lines;

			public NotesData() : base(GameDataType.UserData)
			{
			}

			protected override string GetFileFullPath()
			{
				return null;
			}

			protected override void SaveData(BinaryWriter binWriter)
			{
				binWriter.Write(lines.Length);
				foreach (string line in lines)
				{
					binWriter.Write(line);
				}
			}

			protected override bool LoadData(BinaryReader binReader)
			{
				lines = new string[binReader.ReadInt32()];
				for (int i = 0; i < lines.Length; i++)
				{
					lines[i] = binReader.ReadString();
				}
				return true;
			}
		}
	}
}
