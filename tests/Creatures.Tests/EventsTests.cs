using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Response = creatures.Response;

namespace Creatures.Tests
{
	// E3-E7: the event popups, the gamble directions, the roulette and the attendance rewards, from the lobby as a player reaches them
	public class EventsTests
	{
		const string Popups = "UI Root/PopupUIInitializer/";
		const string Main = "UI Root/LayoutRoot/3_ContentView/1_MainUIView/";
		const string Left = Main + "21_LeftBtns/";
		const string SystemPopup = "UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)";
		const string Reward = Popups + "20_PortraitSmallPopup";

		readonly ITestOutputHelper _output;

		public EventsTests(ITestOutputHelper output)
		{
			_output = output;
		}

		// a fresh guest in the lobby, every tutorial done, the account first changed by the test
		static Game ToLobby(Action<Account> change = null)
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
			return game;
		}

		static string Label(string path)
		{
			GameObject go = GameObject.Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UILabel>().text;
		}

		[Fact]
		public void Explore()
		{
			List<string> errors = new List<string>();
			Application.LogCallback record = (condition, stack, type) =>
			{
				if (type == LogType.Error || type == LogType.Exception)
				{
					errors.Add(condition + "\n" + stack);
				}
			};
			Application.logMessageReceived += record;
			try
			{
				using (Game game = ToLobby(a => { a.MyInfo.gem = 10000; a.MyInfo.creature_point = 2000; }))
				{
					const string Shop = Popups + "61_ShopPopup";
					const string Rows = Shop + "/999_SimpleInfoParent";
					game.Do("click UI Root/LayoutRoot/2_TabView/83_Shop");
					game.WaitFor("UI Root/LayoutRoot/3_ContentView/83_ShopItemView");
					game.Do("click UI Root/LayoutRoot/3_ContentView/83_ShopItemView/2_GambleShopButton");
					game.WaitFor(Rows + "/521100002");
					game.Do("click " + Rows + "/521100002");
					game.Do("click " + SystemPopup + "/3_DoneButton");
					game.Do("wait 3");
					_output.WriteLine(game.Show(Popups + "104_BigGambleDirectionPopup"));
					game.Do("click " + Popups + "104_BigGambleDirectionPopup/5_SkipButton");
					game.Do("wait 8");
					_output.WriteLine(game.Show(Popups + "104_BigGambleDirectionPopup"));
					game.Do("click " + Popups + "104_BigGambleDirectionPopup/4_Done");
					game.Do("wait 2");
					foreach (string tab in new[] { "2_Tab", "3_Tab" })
					{
						game.Do("click " + Shop + "/6_Tab3List/" + tab);
						game.Do("wait 1");
						_output.WriteLine(game.Show(Rows));
					}
					game.Do("click " + Rows + "/521100004");
					_output.WriteLine(game.Show(Popups + "611_CpGachaSelectPopup"));
					game.Do("click " + Popups + "611_CpGachaSelectPopup/4_TenButton");
					_output.WriteLine(game.Show("UI Root/GlobalSystemPopup"));
					game.Do("click " + SystemPopup + "/3_DoneButton");
					game.Do("wait 3");
					game.Do("click " + Popups + "108_BigCpGambleDirectionPopup/5_SkipButton");
					game.Do("wait 5");
					_output.WriteLine(game.Show(Popups + "108_BigCpGambleDirectionPopup"));
					game.Do("click " + Popups + "108_BigCpGambleDirectionPopup/4_Done");
					game.Do("wait 2");
					game.Do("click " + Rows + "/521100004");
					game.Do("click " + Popups + "611_CpGachaSelectPopup/3_OneButton");
					game.Do("click " + SystemPopup + "/3_DoneButton");
					game.Do("wait 3");
					game.Do("click " + Popups + "105_CpGambleDirectionPopup/5_SkipButton");
					game.Do("wait 5");
					_output.WriteLine(game.Show(Popups + "105_CpGambleDirectionPopup"));
					game.Do("click " + Popups + "105_CpGambleDirectionPopup/4_Done");
					game.Do("wait 2");
					game.Do("click " + Shop + "/6_Tab3List/2_Tab");
					game.Do("wait 1");
					game.Do("click " + Rows + "/521100018");
					game.Do("click " + SystemPopup + "/3_DoneButton");
					game.Do("wait 3");
					game.Do("click " + Popups + "154_ItemBigGambleDirectionPopup/5_SkipButton");
					game.Do("wait 8");
					_output.WriteLine(game.Show(Popups + "154_ItemBigGambleDirectionPopup"));
					game.Do("click " + Popups + "154_ItemBigGambleDirectionPopup/4_Done");
					game.Do("wait 2");
					_output.WriteLine(game.Show(Popups.TrimEnd('/')));
				}
			}
			finally
			{
				Application.logMessageReceived -= record;
				foreach (string e in errors.Distinct())
				{
					_output.WriteLine("ERROR " + e);
				}
			}
		}
	}
}
