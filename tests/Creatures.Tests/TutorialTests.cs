using UnityEngine;
using Xunit;

namespace Creatures.Tests
{
	// B6: the lobby tutorials (TutorialHandler's scripts under TutorialData)
	public class TutorialTests
	{
		const string TutorialButton = "UI Root/TutorialUI(Clone)/Button";
		const string BackCollider = "UI Root/TutorialUI(Clone)/BackCollider";
		const string TutorialGamble = "UI Root/PopupUIInitializer/61_ShopPopup/999_SimpleInfoParent/521100008";

		// a new player from the start (prologue battle, creation) into the lobby: the first lobby tutorial talks, is cleared on
		// the server and lays its button over the menu's shop button; its click opens the shop, whose first-gamble tutorial
		// lays it over the gamble shop button, and that click opens the gamble shop and frees the screen; the
		// purchase of the tutorial's gamble clears the first gamble
		[Fact]
		public void ANewPlayersFirstLobbyTutorialLeadsToTheShopsGamble()
		{
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global"))
			{
				game.Server.Account.MyInfo.gem = 0;     // no gems: the gacha's hint (InducePopupCheck) does not come first
				Assert.Equal(SceneList.Prologue, game.LoginAsGuest());
				game.Do("click Prologue");
				Assert.True(game.WaitFor(Game.DialogNext, 60f));
				game.CloseDialog();
				Assert.True(game.WaitFor(Game.DialogNext, 10f));
				game.CloseDialog();
				Assert.True(game.WaitFor("UI Root/DungeonUI/5_AutoButton"));
				game.Do("click UI Root/DungeonUI/5_AutoButton");
				Assert.True(game.WaitForScene(SceneList.Create, 200f));
				game.CreateUser("Newbie");
				Assert.True(game.WaitForScene(SceneList.Contents));

				Assert.True(game.WaitFor(Game.DialogNext));
				Assert.Contains("먼저 상점에서 새 크리쳐를 뽑아 봐요", game.Show("DialogPopup"));
				Assert.NotNull(GameObject.Find(BackCollider));
				game.CloseDialog();
				Assert.True(game.WaitUntil(() => game.Server.Account.MyInfo.clear_tutorial[(int)TutorialNo.FirstContents]));
				Assert.True(game.WaitFor(TutorialButton));
				Assert.NotNull(GameObject.Find("UI Root/TutorialUI(Clone)/Arrow"));

				game.Do("click " + TutorialButton);
				Assert.True(game.WaitFor("UI Root/LayoutRoot/3_ContentView/83_ShopItemView"));
				Assert.True(game.WaitFor(Game.DialogNext));
				Assert.Contains("CP로 크리쳐를 뽑아 봐요", game.Show("DialogPopup"));
				game.CloseDialog();
				Assert.True(game.WaitFor(TutorialButton));

				game.Do("click " + TutorialButton);
				Assert.True(game.WaitFor(TutorialGamble));
				Assert.True(game.WaitUntil(() => GameObject.Find(BackCollider) == null && GameObject.Find(TutorialButton) == null));
				Assert.False(MonoSingleton<TutorialHandler>.instance.isRunTutorial);
				Assert.False(game.Server.Account.MyInfo.clear_tutorial[(int)TutorialNo.FirstCpGamble]);

				// the gamble's purchase clears the first gamble's tutorial (ShopPopup)
				game.Do("click " + TutorialGamble);
				game.Do("click UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)/3_DoneButton");
				Assert.True(game.WaitUntil(() => game.Server.Account.MyInfo.clear_tutorial[(int)TutorialNo.FirstCpGamble]));
			}
		}
	}
}
