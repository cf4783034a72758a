using System.Linq;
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

		// a new player from the start (prologue battle, creation) into the lobby: after the hint for his 300 gems the first
		// lobby tutorial talks, is cleared on the server and lays its button over the menu's shop button; its click opens the
		// shop, whose first-gamble tutorial lays it over the gamble shop button, and that click opens the gamble shop and frees
		// the screen; the purchase of the tutorial's gamble clears the first gamble
		[Fact]
		public void ANewPlayersFirstLobbyTutorialLeadsToTheShopsGamble()
		{
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global"))
			{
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

				// the gacha's hint for 300 gems (InducePopupCheck) comes first; its script's end leads on to the directions
				Assert.True(game.WaitFor(Game.DialogNext));
				Assert.Contains("보석이 300개 넘게 모였어요", game.Show("DialogPopup"));
				game.CloseDialog();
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

		// a new player sent on to the story (TutorialDungeonContinue01) finds the start region's next dungeon on the
		// tutorial world (201_Dungeon 100102: CombatShowElemental, TutorialCombatShowElemental); its script places the party
		// and the enemies and talks about the elements; the victory clears the tutorial on the server and the lobby goes on
		// to the creature level-up
		[Fact]
		public void TheFirstStoryDungeonTeachesTheElementsAndTheLobbyMovesOn()
		{
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global"))
			{
				creatures.Response.MyInfo info = game.Server.Account.MyInfo;
				info.gem = 0;
				info.dungeon_progress_index = 100102;
				info.clear_tutorial = Enumerable.Range(0, (int)TutorialNo.Count).Select(i => i <= (int)TutorialNo.FirstEnterDungeon).ToList();
				game.EnterLobby();      // its dialog closed (TutorialDungeonContinue01: on to the story)
				Assert.True(game.WaitUntil(() => !MonoSingleton<TutorialHandler>.instance.isRunTutorial));

				const string Content = "UI Root/LayoutRoot/3_ContentView";
				const string Region = Content + "/2_WorldMapView/1_WorldMapParent/WorldMap_6(Clone)/99_RegionGroup/0_Region_1001";
				game.Do("click " + Content + "/1_MainUIView/31_StoryDungeonButton");
				Assert.True(game.WaitFor(Region));
				game.Do("click " + Region);
				game.Do("wait 1");
				game.Do("click " + Region + "/99_DungeonGroup/1_Dungeon_100102");
				Assert.True(game.WaitFor(Content + "/45_SupporterSelectListViewer/1_StartButton"));
				Assert.NotNull(GameObject.Find(Content + "/45_SupporterSelectListViewer/26_ApperarList/Portrait(Clone)"));
				game.Do("click " + Content + "/45_SupporterSelectListViewer/1_StartButton");
				Assert.True(game.WaitForScene(SceneList.Dungeon));
				Assert.Equal(DungeonProcessorType.TutorialDungeon, GSingleton<StorageDungeon>.instance.dungeonProcessorType);
				Assert.True(game.WaitFor(Game.DialogNext, 30f));
				Assert.Contains("불은 숲에, 숲은 물에", game.Show("DialogPopup"));
				Assert.NotEmpty(GameHandler.data.blueTeamCreatures);
				Assert.NotEmpty(GameHandler.data.redTeamCreatures);
				game.CloseDialog();

				Assert.True(game.WaitFor("UI Root/DungeonUI/5_AutoButton"));
				game.Do("click UI Root/DungeonUI/5_AutoButton");
				const string Exit = "UI Root/DungeonUI/20_DungeonResultPopup/7_ExitButton";
				Assert.True(game.WaitUntil(() =>
				{
					game.CloseDialog();     // the battle's hints (5 combo)
					return GameObject.Find(Exit) != null && GameObject.Find(Exit).GetComponent<UIButton>().isEnabled;
				}, 200f));
				Assert.True(game.WaitUntil(() => game.Server.Account.MyInfo.clear_tutorial[(int)TutorialNo.CombatShowElemental]));

				game.Do("click " + Exit);
				Assert.True(game.WaitForScene(SceneList.Contents));
				Assert.True(game.WaitUntil(() =>
				{
					if (GameObject.Find(Game.DialogNext) != null && game.Show("DialogPopup").Contains("크리쳐를 레벨업하면"))
					{
						return true;
					}
					game.CloseDialog();
					return false;
				}, 30f));
			}
		}
	}
}
