using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Creatures;
using UnityEngine;
using Xunit;

namespace Creatures.Tests
{
	// B: the battle (Dungeon scene, its processors, rules and popups)
	public class BattleTests
	{
		const string DungeonUI = "UI Root/DungeonUI";

		// the editor's test start: the program started on the Dungeon scene, so nothing has set a next scene
		static readonly string[] DungeonScene = { "CREATURES_SCENE", "Dungeon" };

		// frames until its battle's buttons are up
		static void OpenDungeonSceneDirectly(Game game)
		{
			Assert.True(game.WaitFor(DungeonUI + "/5_AutoButton", 15f));
		}

		// the test start with these creatures (DungeonData's test lists, set before the processor starts),
		// stopped at the player's first turn: nothing moves until the test acts
		static void StartTestBattle(Game game, int[] players, int[] enemies)
		{
			SceneChanger.nextScene = SceneList.None;
			Application.LoadLevel("Dungeon");
			Creatures.Host.Program.Wait(EngineLoop.FrameTime);
			GameHandler.data.testPlayerCreatureIds = new List<int>(players);
			GameHandler.data.testEnemyCreatureIds = new List<int>(enemies);
			Assert.True(WaitForState(CombatState.SelectTile, 20f));
			Assert.Equal(TeamEnum.BlueTeam, GameHandler.data.currentTeam);

			// the area's random rocks and potions would change the tiles a test counts on
			for (int tile = 0; tile < GameHandler.data.GetTileCount(); tile++)
			{
				GameHandler.data.GetTileInfo(tile)._tileObjectInfo.ResetObjectInfo();
			}
		}

		static bool WaitForState(CombatState state, float seconds)
		{
			for (float t = 0; t < seconds && GameHandler.data.combatState != state; t += EngineLoop.FrameTime)
			{
				Creatures.Host.Program.Wait(EngineLoop.FrameTime);
			}
			return GameHandler.data.combatState == state;
		}

		static CreatureActivatior Creature(List<CreatureActivatior> team, int tableIndex)
		{
			return team.First(c => c.GetCreatureGameData().tableIndex == tableIndex);
		}

		static int Tile(CreatureActivatior creature)
		{
			return creature.GetCreatureGameData().tileIndexArray[0];
		}

		// a normal attack as the combat composes it (no critical roll: the test form)
		static int AttackDamage(CreatureActivatior attacker, CreatureActivatior target)
		{
			return new NormalDamage(attacker, target, AttackDir.Top, false, false, false, true, 0).CalcDamageAttack();
		}

		// damage = (attack x combo - defense, less the attacker's Pierce share) x element (199_BattleAssist), at least 1
		[Fact]
		public void NormalAttackDamageFollowsAttackDefenseElementAndTheAttackersPierce()
		{
			using (Game game = new Game())
			{
				StartTestBattle(game, new[] { 1001, 1005 }, new[] { 1003, 1002 });
				CreatureActivatior fire = Creature(GameHandler.data.blueTeamCreatures, 1001);
				CreatureActivatior piercingDark = Creature(GameHandler.data.blueTeamCreatures, 1005);
				CreatureActivatior forest = Creature(GameHandler.data.redTeamCreatures, 1003);
				CreatureActivatior water = Creature(GameHandler.data.redTeamCreatures, 1002);

				// fire beats forest (1.2), water resists fire (0.8)
				Assert.Equal(Mathf.FloorToInt((Attack(fire) - Defense(forest)) * 1.2f), AttackDamage(fire, forest));
				Assert.Equal(Mathf.FloorToInt((Attack(fire) - Defense(water)) * 0.8f), AttackDamage(fire, water));
				// the attacker's Pierce (121_Ability 3007, ratio 0.3) ignores 30% of the defense ...
				Assert.Equal(Mathf.FloorToInt(Attack(piercingDark) - Defense(forest) * 0.7f), AttackDamage(piercingDark, forest));
				// ... while a target's own Pierce leaves its defense whole
				Assert.Equal(Mathf.FloorToInt(Attack(forest) - Defense(piercingDark)), AttackDamage(forest, piercingDark));
				// a defense above the attack still takes 1
				Assert.True(Attack(water) < Defense(forest));
				Assert.Equal(1, AttackDamage(water, forest));
			}
		}

		// a Pierce hit (0.5 x attack, 30% of the defense ignored) takes the element of the creature behind, not of the one in front
		[Fact]
		public void PierceDamageFollowsTheCreatureBehind()
		{
			using (Game game = new Game())
			{
				StartTestBattle(game, new[] { 1005 }, new[] { 1003, 1004 });
				CreatureActivatior dark = Creature(GameHandler.data.blueTeamCreatures, 1005);
				CreatureActivatior forest = Creature(GameHandler.data.redTeamCreatures, 1003);
				CreatureActivatior light = Creature(GameHandler.data.redTeamCreatures, 1004);

				// dark beats light (1.2), not forest
				int pierce = new NormalDamage(dark, forest, light, AttackDir.Top, false, 0).CalcDamagePierce();
				Assert.Equal(Mathf.FloorToInt((Attack(dark) * 0.5f - Defense(light) * 0.7f) * 1.2f), pierce);
			}
		}

		static float Attack(CreatureActivatior c)
		{
			return c.GetCreatureGameData().attack;
		}

		static float Defense(CreatureActivatior c)
		{
			return c.GetCreatureGameData().defense;
		}

		// skill values (120_CreatureSkill at level 1) and the turn upkeep that counts their durations down
		[Fact]
		public void SkillsDamageBuffAndStunAndTheTurnsCountThemDown()
		{
			using (Game game = new Game())
			{
				StartTestBattle(game, new[] { 1003, 1005 }, new[] { 1006, 1001 });
				CreatureActivatior forest = Creature(GameHandler.data.blueTeamCreatures, 1003);
				CreatureActivatior dark = Creature(GameHandler.data.blueTeamCreatures, 1005);
				CreatureActivatior slime = Creature(GameHandler.data.redTeamCreatures, 1006);
				CreatureActivatior fire = Creature(GameHandler.data.redTeamCreatures, 1001);

				// 2001 fire breath: (attack x 1.5 - defense) x fire-on-forest 1.2
				int hp = forest.GetCreatureHp();
				int damage = Mathf.FloorToInt((Attack(fire) * 1.5f - Defense(forest)) * 1.2f);
				GameHandler.skill.ApplyActiveSkillTarget(fire, 2001, 1, 0, Tile(fire), forest, Tile(forest));
				Assert.Equal(hp - damage, forest.GetCreatureHp());

				// 2003 bark: defense + 30% of the base for 2 turns of its own team
				float defense = Defense(forest);
				GameHandler.skill.AddBuffSkillValue(forest, forest, 2003);
				Assert.Equal(defense + forest.GetCreatureGameData().baseDefense * 0.3f, Defense(forest), 3);
				// 2005 curse: the slime is stunned for 2 turns of its team; it may neither move nor cast
				GameHandler.skill.AddBuffSkillValue(dark, slime, 2005);
				Assert.Equal(Situation.Stun, slime.situation);
				slime.GetCreatureskill().DirectChargeSkillEnergy(true);
				Assert.False(GameHandler.aiHandler.IsUseableSkillForAI(slime));
				Assert.DoesNotContain(slime, GameHandler.data.GetMoveableCreatureList(TeamEnum.RedTeam));

				// each team's turn end: +10 energy (102_InitData) and one turn off its own buffs
				float energy = dark.GetCreatureskill().skillEnergy;
				EndTurn();
				Assert.Equal(energy + 10, dark.GetCreatureskill().skillEnergy);
				Assert.Single(forest.GetCreatureskill().buffSkills);
				EndTurn();
				Assert.Equal(Situation.Stun, slime.situation);
				EndTurn();
				Assert.Empty(forest.GetCreatureskill().buffSkills);
				Assert.Equal(defense, Defense(forest), 3);
				Assert.Equal(Situation.Stun, slime.situation);
				EndTurn();
				Assert.Equal(Situation.None, slime.situation);
				Assert.Contains(slime, GameHandler.data.GetMoveableCreatureList(TeamEnum.RedTeam));
			}
		}

		// the upkeep ChangeTurn does for the team whose turn ends, then the other team's turn
		static void EndTurn()
		{
			CreatureSkill.ChargingSkillEnergyCurrentTeamByTurn();
			CreatureSkill.UpdateAllBuffDurationByPhase();
			GameHandler.data.currentTeam = GameHandler.data.GetCurrentOppositeTeam();
		}

		// a creature may move to any empty tile; one held by an opposite element (move restriction) only to the
		// 8 around it, not wrapping round the board's edge; skill ranges (123_Range) spread from the cast tile
		[Fact]
		public void MovesAndSkillRangesStayOnTheBoard()
		{
			using (Game game = new Game())
			{
				StartTestBattle(game, new[] { 1001, 1002 }, new[] { 1007 });
				CreatureActivatior fire = Creature(GameHandler.data.blueTeamCreatures, 1001);
				CreatureActivatior enemy = GameHandler.data.redTeamCreatures[0];
				fire.Move(4, false);
				List<int> empty = Enumerable.Range(0, 16).Where(t => GameHandler.data.GetTileInfo(t)._linkedCreature == null).ToList();

				List<int> tiles = new List<int>();
				TileHandler.GetMoveableTileList(fire, tiles);
				Assert.Equal(empty, tiles.OrderBy(t => t));

				fire.GetCreatureGameData().isOppositeElemental = true;
				tiles.Clear();
				TileHandler.GetMoveableTileList(fire, tiles);
				Assert.Equal(new[] { 0, 1, 5, 8, 9 }.Where(empty.Contains), tiles.OrderBy(t => t));
				Assert.DoesNotContain(3, tiles);
				Assert.DoesNotContain(7, tiles);

				// 2005 cross (range 2), 2002 whole board (range 3)
				Assert.Equal(new[] { 0, 1, 4 }, GameHandler.skillFunc.FindSkillRangeTileIndexes(fire, 0, 2005).OrderBy(t => t));
				Assert.Equal(new[] { 3, 6, 7, 11 }, GameHandler.skillFunc.FindSkillRangeTileIndexes(fire, 7, 2005).OrderBy(t => t));
				Assert.Equal(new[] { 1, 4, 5, 6, 9 }, GameHandler.skillFunc.FindSkillRangeTileIndexes(fire, 5, 2005).OrderBy(t => t));
				Assert.Equal(16, GameHandler.skillFunc.FindSkillRangeTileIndexes(fire, 5, 2002).Count);

				// a stun (2005) on the enemy's tile takes it, alive, off the movable list
				enemy.Move(6, false);
				List<CreatureActivatior> targets = GameHandler.skillFunc.FindSkillTargets(fire, GameHandler.skillFunc.FindSkillRangeTileIndexes(fire, 5, 2005), 2005);
				Assert.Equal(new[] { enemy }, targets);
				Assert.Empty(GameHandler.skillFunc.FindSkillTargets(enemy, GameHandler.skillFunc.FindSkillRangeTileIndexes(enemy, 2, 2005), 2005));
			}
		}

		// the AI moves to the tile of most damage; among equal best tiles any one may be picked
		[Fact]
		public void AIMovesToTheMostDamageAndPicksAmongAllEqualTiles()
		{
			using (Game game = new Game())
			{
				StartTestBattle(game, new[] { 1001 }, new[] { 1006, 1007 });
				CreatureActivatior fire = GameHandler.data.blueTeamCreatures[0];
				Assert.Equal(13, Tile(fire));
				Assert.Equal(new[] { 8, 4 }, GameHandler.data.redTeamCreatures.Select(Tile));

				// cross arrows (111_Direction 1): 12 and 9 reach the enemy on 8, 5 and 0 the one on 4, equally
				HashSet<int> picked = new HashSet<int>();
				for (int i = 0; i < 80; i++)
				{
					AIResult result = GameHandler.aiHandler.ProcessAI();
					Assert.Same(fire, result._creature);
					picked.Add(result._tileId);
				}
				Assert.Equal(new[] { 0, 5, 9, 12 }, picked.OrderBy(t => t));

				// with the second enemy on 5, only tiles 4 and 9 reach both
				GameHandler.data.redTeamCreatures[1].Move(5, false);
				for (int i = 0; i < 10; i++)
				{
					Assert.Contains(GameHandler.aiHandler.ProcessAI()._tileId, new[] { 4, 9 });
				}
			}
		}

		// B8: no server; the selector's fields give region 101 / dungeon 10101 and DungeonData's test creatures;
		// the player turns on auto and the battle runs both areas to the result popup
		[Fact]
		public void TestStartWithoutServerRunsOnAutoToTheResultPopup()
		{
			using (Game game = new Game(DungeonScene))
			{
				OpenDungeonSceneDirectly(game);
				Assert.True(GameHandler.rule.isTestMode);
				Assert.Contains("Label \"AUTO\"", game.Show(DungeonUI + "/5_AutoButton"));
				Assert.True(game.WaitFor(DungeonUI + "/1_TopLayout"));
				Assert.Contains("1_AreaLabel \"1/2\"", game.Show(DungeonUI + "/1_TopLayout"));

				game.Do("click " + DungeonUI + "/5_AutoButton");
				Assert.True(GameHandler.data.isPlayerAIMode);
				Assert.True(game.WaitFor(DungeonUI + "/20_DungeonResultPopup", 200f));

				Assert.Equal(ResultState.Victory, GameHandler.data.resultState);
				Assert.All(GameHandler.data.redTeamCreatures, c => Assert.Equal(0, c.GetCreatureHp()));
				string top = game.Show(DungeonUI + "/1_TopLayout");
				Assert.Contains("1_AreaLabel \"2/2\"", top);
				Assert.Contains("3_GoldLabel \"" + GameHandler.data.acquireGold + "\"", top);
				Assert.True(GameHandler.data.acquireGold > 0);
				string result = game.Show(DungeonUI + "/20_DungeonResultPopup");
				Assert.Contains("1_Portrait [ui_portrait_1001]", result);
				Assert.DoesNotContain("7_ExitButton (disabled)", result);
			}
		}
		// B6: a new guest's prologue leads into the tutorial battle (201_Dungeon 100101, TutorialCombatBigboss): its
		// script places the party, brings the giant golem, talks, shows the auto button; on auto the battle ends and
		// the flag it leaves sends the account on to the creation of the user
		[Fact]
		public void ThePrologueBattleTeachesAutoAndLeadsOnToTheCreation()
		{
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global"))
			{
				Assert.Equal(SceneList.Prologue, game.LoginAsGuest());
				game.Do("click Prologue");
				Assert.True(game.WaitForScene(SceneList.Dungeon));
				Assert.Equal(DungeonProcessorType.TutorialDungeon, GSingleton<StorageDungeon>.instance.dungeonProcessorType);

				Assert.True(game.WaitFor(Game.DialogNext, 30f));
				Assert.Contains("거대 골렘이 나타났어요!", game.Show("DialogPopup"));
				Assert.Equal(new[] { 1010, 1004, 1002, 1003 }, GameHandler.data.blueTeamCreatures.Select(c => c.GetCreatureGameData().tableIndex));
				Assert.Same(GameHandler.data.bigBoss, GameHandler.data.redTeamCreatures.Single());
				game.CloseDialog();
				Assert.True(game.WaitFor(Game.DialogNext, 10f));
				Assert.Contains("자동 버튼을 누르면", game.Show("DialogPopup"));
				game.CloseDialog();

				Assert.True(game.WaitFor(DungeonUI + "/5_AutoButton"));
				Assert.Contains("01_HelpTextLabel \"" + Localization.Get("tutorialcombatbigbossauto") + "\"", game.Show("UI Root/TutorialUI(Clone)"));
				Assert.Equal(CombatState.SelectTile, GameHandler.data.combatState);
				game.Do("wait 3");
				Assert.Equal(CombatState.SelectTile, GameHandler.data.combatState);

				game.Do("click " + DungeonUI + "/5_AutoButton");
				Assert.True(game.WaitForScene(SceneList.Create, 200f));
				Assert.True(StorageScenario.instance.IsCompletedTutorial(TutorialNo.CombatBigboss));
			}
		}

		// B6 in the lobby: a player who has built his deck but not yet entered a dungeon (TutorialFirstEnterDungeon):
		// the guide talks, an arrow points at the story button, the tutorial is cleared on the server, and the
		// arrow goes when the story button is pressed
		[Fact]
		public void TheLobbyPointsANewPlayerToHisFirstDungeon()
		{
			StringWriter log = new ServerLog();
			using (Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global"))
			{
				game.Server.Account.MyInfo.clear_tutorial = Enumerable.Repeat(true, (int)TutorialNo.Count).ToList();
				game.Server.Account.MyInfo.clear_tutorial[(int)TutorialNo.FirstEnterDungeon] = false;
				game.Server.Log = log;
				game.EnterLobby();
				const string Story = Content + "/1_MainUIView/31_StoryDungeonButton";
				bool talked = false;
				Assert.True(game.WaitUntil(() =>
				{
					if (GameObject.Find(Game.DialogNext) != null)
					{
						talked |= game.Show("DialogPopup").Contains("스토리 버튼을 눌러 첫 던전에");
						game.Do("click " + Game.DialogNext);
					}
					return game.Server.Account.MyInfo.clear_tutorial[(int)TutorialNo.FirstEnterDungeon];
				}, 30f));
				Assert.True(talked);
				Assert.True(game.WaitUntil(() => StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstEnterDungeon)));
				GameObject arrow = null;
				foreach (Transform child in GameObject.Find(Story).transform)
				{
					if (child.name.StartsWith("123_"))
					{
						arrow = child.gameObject;      // MainUIView's NewIcon.Arrow
					}
				}
				Assert.True(arrow.activeSelf);

				game.Do("click " + Story);
				Assert.True(game.WaitFor("UI Root/PopupUIInitializer/320_StoryModeSelectPopup/0_NormalButton"));
				Assert.False(arrow.activeSelf);
			}
		}

		const string Content = "UI Root/LayoutRoot/3_ContentView";
		const string Region101 = Content + "/2_WorldMapView/1_WorldMapParent/WorldMap_1(Clone)/99_RegionGroup/0_Region_101";
		const string Supporter = Content + "/45_SupporterSelectListViewer";

		// a player past the prologue's tutorials (the story opens its mode popup), in the lobby
		static Game StartInTheLobby(StringWriter log, Action<GameServer.Account> seed = null)
		{
			Game game = Game.StartServer("CREATURES_SERVICE_NATION", "Global");
			game.Server.Account.MyInfo.clear_tutorial = Enumerable.Repeat(true, (int)TutorialNo.Count).ToList();
			if (seed != null)
			{
				seed(game.Server.Account);
			}
			game.Server.Log = log;
			game.EnterLobby();
			game.Do("wait 2");
			game.CloseDialog();     // the lobby's hint for 300 gems (InducePopupCheck)
			return game;
		}

		// story button, normal mode, region 101 and its first dungeon: the dungeon's entry screen with the helpers
		static void OpenFirstDungeon(Game game)
		{
			game.Do("click " + Content + "/1_MainUIView/31_StoryDungeonButton");
			game.Do("click UI Root/PopupUIInitializer/320_StoryModeSelectPopup/0_NormalButton");
			Assert.True(game.WaitFor(Region101));
			Assert.Contains("1_RegionName \"불타는 화산\"", game.Show(Content + "/2_WorldMapView/1_WorldMapParent/WorldMap_1(Clone)/99_RegionGroup/1_Region_102"));
			game.Do("click " + Region101);
			game.Do("wait 1");
			game.Do("click " + Region101 + "/99_DungeonGroup/0_Dungeon_10101");
			Assert.True(game.WaitFor(Supporter + "/999_SimpleInfoParent/SupporterSimpleInfo(Clone)"));
		}

		// B1: world map → dungeon 10101 with a hired helper (GET_FRIENDS, ENTER_DUNGEON: 5 AP) → the first turn by hand,
		// the rest on auto → the result of CLEAR_DUNGEON (the server's gold, exp and creature exp; the next dungeon opens) → the lobby
		[Fact]
		public void StoryDungeonFromTheWorldMapWithAHelperAndBackToTheLobby()
		{
			StringWriter log = new ServerLog();
			using (Game game = StartInTheLobby(log))
			{
				int ap = game.Server.Account.MyInfo.action_point;
				int gold = game.Server.Account.MyInfo.gold;
				game.Do("click " + Content + "/1_MainUIView/31_StoryDungeonButton");
				game.Do("click UI Root/PopupUIInitializer/320_StoryModeSelectPopup/10_HardButton");
				Assert.Contains("보통 모드를 먼저 클리어하세요", game.Show("UI Root/GlobalSystemPopup"));     // the normal mode's last dungeon
				game.Do("click UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)/3_DoneButton");
				OpenFirstDungeon(game);
				string entry = game.Show(Supporter);
				Assert.Contains("22_DungeonName \"푸른 초원 1\"", entry);
				Assert.Contains("1_OneCostAP \"x5\"", entry);      // past RevengeBigboss: one battle or repeated battles
				Assert.Contains("2_UserNameLabel \"초보 모험가\"", entry);     // 192_DummyFriend, hired for gold

				game.Do("click " + Supporter + "/999_SimpleInfoParent/SupporterSimpleInfo(Clone)/4_ButtonBackground");
				game.Do("click " + Supporter + "/30_RepetitionGroup/0_OneBattleButton");
				Assert.True(game.WaitForScene(SceneList.Dungeon));
				Assert.Equal(ap - 5, game.Server.Account.MyInfo.action_point);
				Assert.Equal(1004, GSingleton<StorageDungeon>.instance.friendCreature.tableIndex);
				Assert.Equal(2, GSingleton<StorageDungeon>.instance.currentAreaList.Count);
				Assert.True(game.WaitFor(DungeonUI + "/5_AutoButton", 20f));

				// a finger on the board: the leader held over an enemy goes back; set on a free tile below one, it attacks
				// it (arrow up), the enemy's HP label drops and the turn passes to the enemy
				Assert.True(WaitForState(CombatState.SelectTile, 30f));
				CreatureActivatior leader = GameHandler.data.blueTeamCreatures[0];
				int target = new[] { 5, 4, 6 }.First(t => TileHandler.IsMoveableTile(leader, t));
				CreatureActivatior enemy = GameHandler.data.redTeamCreatures.Single(c => Tile(c) == target - 4);
				int hp = enemy.GetCreatureHp();
				game.Do("down -----TeamCreature/BlueTeam/" + leader.name);
				game.Do("move -----TeamCreature/RedTeam/" + enemy.name);
				game.Do("up");
				Assert.Equal(CombatState.SelectTile, GameHandler.data.combatState);
				game.Do("down -----TeamCreature/BlueTeam/" + leader.name);
				game.Do("move Logic_Game/GameHandler/DungeonHandler/TileColliderRoot/" + GameHandler.data.GetTileInfo(target).name);
				game.Do("up");
				Assert.True(game.WaitUntil(() => GameHandler.data.currentTeam == TeamEnum.RedTeam, 10f));
				Assert.Equal(target, Tile(leader));
				Assert.True(enemy.GetCreatureHp() < hp);
				Assert.Contains("HPLabel \"" + enemy.GetCreatureHp() + "\"", game.Show("UI Root/HealthGauge/" + enemy.name + "_HealthGauge"));
				game.Do("click " + DungeonUI + "/5_AutoButton");

				const string Result = DungeonUI + "/20_DungeonResultPopup";
				Assert.True(game.WaitFor(Result, 200f));
				Assert.True(game.WaitUntil(() => !GameObject.Find(Result + "/7_ExitButton").GetComponent<UIButton>().isEnabled == false, 20f));
				string result = game.Show(Result);
				// 202_Area 1 and 2: goblins and a slime at level 1 (201_Dungeon): their 110_Creature gold and exp
				Assert.Contains("1_RankLabel \"" + game.Server.Account.MyInfo.rank + "\"", result);
				Assert.Contains("5_AcquireGold \"90\"", result);
				Assert.Contains("4_AcquireExp \"180\"", result);
				Assert.Contains("4_AcquireExpLabel \"+30\"", result);
				Assert.Contains("Label \"재도전\"", result);
				Assert.True(game.WaitUntil(() => log.ToString().Contains("CLEAR_DUNGEON -> OK"), 10f));
				Assert.Equal(10102, game.Server.Account.MyInfo.dungeon_progress_index);
				Assert.Equal(gold + 90, game.Server.Account.MyInfo.gold);

				game.Do("click " + Result + "/7_ExitButton");
				Assert.True(game.WaitForScene(SceneList.Contents));
				Assert.True(game.WaitFor(Content + "/1_MainUIView"));
				Assert.Equal(gold + 90, GSingleton<StorageUser>.instance.gold);
			}
		}

		// B4: a story battle left by quitting is saved (GameSaveDataForProcess/ForCreature); the next start of the
		// program logs in and goes straight back into it, the creatures as they were, and it still clears
		[Fact]
		public void StoryBattleIsSavedOnFocusLossAndResumedAfterARestart()
		{
			StringWriter log = new ServerLog();
			using (Game game = StartInTheLobby(log))
			{
				OpenFirstDungeon(game);
				game.Do("click " + Supporter + "/30_RepetitionGroup/0_OneBattleButton");
				Assert.True(game.WaitForScene(SceneList.Dungeon));
				Assert.True(game.WaitFor(DungeonUI + "/5_AutoButton", 20f));
				game.Do("click " + DungeonUI + "/5_AutoButton");
				Assert.True(game.WaitUntil(() => GameHandler.data.phaseCount == 2, 60f));
				game.Do("click " + DungeonUI + "/5_AutoButton");
				game.Do("click " + DungeonUI + "/5_AutoButton");
				game.Do("click " + DungeonUI + "/5_AutoButton");
				Assert.False(GameHandler.data.isPlayerAIMode);
				Assert.True(game.WaitUntil(() => GameHandler.data.combatState == CombatState.SelectTile, 60f));
				int phase = GameHandler.data.phaseCount;
				int area = GameHandler.data.currentAreaOrder;
				string[] before = Board();
				game.Do("quit");
				Assert.True(GSingleton<StorageDungeon>.instance.IsHaveSaveData());
				Assert.NotNull(GameObject.Find(DungeonUI + "/27_DungeonMenuPopup"));

				game.Restart();
				Assert.Equal(SceneList.Dungeon, game.LoginAsGuest());
				Assert.True(WaitForState(CombatState.SelectTile, 30f));
				Assert.True(GameHandler.data.isContinuGameBySaveFile);
				Assert.Equal(DungeonProcessorType.StoryDungeon, GSingleton<StorageDungeon>.instance.dungeonProcessorType);
				Assert.Equal(phase, GameHandler.data.phaseCount);
				Assert.Equal(area, GameHandler.data.currentAreaOrder);
				Assert.Equal(before, Board());

				game.Do("click " + DungeonUI + "/5_AutoButton");
				Assert.True(game.WaitFor(DungeonUI + "/20_DungeonResultPopup", 200f));
				Assert.True(game.WaitUntil(() => log.ToString().Contains("CLEAR_DUNGEON -> OK"), 10f));
				Assert.False(GSingleton<StorageDungeon>.instance.IsHaveSaveData());
			}
		}

		// a dragon and a golem of level 40 in the selected deck beside the creature the creation leads it with (cost 19)
		static void StrongDeck(GameServer.Account account)
		{
			creatures.Response.Deck deck = account.MyInfo.decks.Find(d => d.deck_id == account.MyInfo.selected_deck_id);
			creatures.Creature first = account.AddCreature(1010);
			creatures.Creature second = account.AddCreature(1009);
			first.level = second.level = 40;
			deck.creature2_id = first.creature_id;
			deck.creature3_id = second.creature_id;
		}

		// each creature: table row, tile and HP
		static string[] Board()
		{
			return GameHandler.data.blueTeamCreatures.Concat(GameHandler.data.redTeamCreatures)
				.Select(c => c.GetCreatureGameData().tableIndex + "@" + Tile(c) + ":" + c.GetCreatureHp()).ToArray();
		}

		// B5: a dungeon cleared with 3 stars is swept for a sweep ticket and its action points: SWEEP_DUNGEON's gains
		// show in the sweep popup; a dungeon of fewer stars cannot be swept. B1: the world map first offers the clear
		// reward of region 101, whose last dungeon the player cleared (RECEIVE_REGION_REWARD)
		[Fact]
		public void ThreeStarDungeonIsSweptForATicket()
		{
			StringWriter log = new ServerLog();
			using (Game game = StartInTheLobby(log, account =>
			{
				creatures.Response.MyInfo info = account.MyInfo;
				info.dungeon_progress_index = 10201;
				info.star_dungeon_ids = new List<int> { 10101, 10102, 10103 };
				info.star_count = new List<int> { 3, 2, 1 };
				info.region_reward = new List<int> { 101 };
				info.sweep_ticket = 2;
			}))
			{
				int ap = game.Server.Account.MyInfo.action_point;
				int gold = game.Server.Account.MyInfo.gold;
				const string Reward = Region101 + "/1_RegionInfoGroup/5_RegionReward";
				const string Ask = "UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)";
				game.Do("click " + Content + "/1_MainUIView/31_StoryDungeonButton");
				game.Do("click UI Root/PopupUIInitializer/320_StoryModeSelectPopup/0_NormalButton");
				Assert.True(game.WaitFor(Reward), game.Show(Region101));
				Assert.Contains("0_Value \"x50\"", game.Show(Reward));
				game.Do("click " + Reward);
				game.Do("click " + Ask + "/3_DoneButton");
				Assert.True(game.WaitUntil(() => GameObject.Find(Reward) == null), game.Show(Region101));
				Assert.Equal(350, game.Server.Account.MyInfo.gem);
				Assert.Equal(350, GSingleton<StorageUser>.instance.gem);
				game.Do("click " + Ask + "/3_DoneButton");
				game.Do("click " + Region101);
				game.Do("wait 1");
				game.Do("click " + Region101 + "/99_DungeonGroup/0_Dungeon_10101");
				Assert.True(game.WaitFor(Supporter + "/999_SimpleInfoParent/SupporterSimpleInfo(Clone)"));
				Assert.Contains("13_SweepTicketCount \"x2\"", game.Show(Supporter));
				Assert.DoesNotContain("11_OneSweepButton (disabled)", game.Show(Supporter));

				game.Do("click " + Supporter + "/11_OneSweepButton");
				const string Sweep = "UI Root/PopupUIInitializer/500_SweepTicketPopup";
				Assert.True(game.WaitFor(Sweep));
				Assert.Contains("SWEEP_DUNGEON -> OK", log.ToString());
				game.Do("wait 3");
				string popup = game.Show(Sweep);
				Assert.Contains("5_Txt_RewardGold \"+90\"", popup);
				Assert.Contains("4_AcquireExpLabel \"+30\"", popup);
				Assert.Equal(1, game.Server.Account.MyInfo.sweep_ticket);
				Assert.Equal(ap - 5, game.Server.Account.MyInfo.action_point);
				Assert.Equal(gold + 90, game.Server.Account.MyInfo.gold);
				Assert.Contains("13_SweepTicketCount \"x1\"", game.Show(Supporter));
				game.Do("click " + Sweep + "/20_Btn_Done");
				Assert.Null(GameObject.Find(Sweep));

				// ten sweeps at once are a VIP benefit (504_VipBenefit): the button stays off and nothing is sent
				Assert.Contains("12_TenSweepButton (disabled)", game.Show(Supporter));
				game.Do("click " + Supporter + "/12_TenSweepButton");
				Assert.Single(log.ToString().Split('\n').Where(line => line.Contains("SWEEP_DUNGEON")));
				Assert.Equal(1, game.Server.Account.MyInfo.sweep_ticket);
			}
		}

		// B10: the ruins region opens the dungeon it reached (my_info.ruin_progress_index) and no later one; the event
		// dungeons' advent button (rank 10+) asks for the open advent regions (GET_EVENT_DUNGEON_LIST);
		// the region's dungeon is fought and cleared like a story dungeon, after which the server counts the region done
		[Fact]
		public void AdventEventDungeonIsListedFoughtAndCleared()
		{
			StringWriter log = new ServerLog();
			using (Game game = StartInTheLobby(log, account =>
			{
				account.MyInfo.rank = 12;
				StrongDeck(account);
			}))
			{
				game.Do("click " + Content + "/1_MainUIView/33_EventDungeonModeButton");
				Assert.True(game.WaitFor(Content + "/44_EventDungeonModeView/24_RuinsDungeonButton"));
				game.Do("click " + Content + "/44_EventDungeonModeView/24_RuinsDungeonButton");
				string ruins = Content + "/2_WorldMapView/1_WorldMapParent/WorldMap_4(Clone)/99_RegionGroup/0_Region_501";
				Assert.True(game.WaitFor(ruins));
				Assert.Contains("1_RegionName \"잊혀진 유적\"", game.Show(ruins));     // 200_Region's ruins chain
				game.Do("click " + ruins);
				game.Do("wait 1");
				game.Do("click " + ruins + "/99_DungeonGroup/1_Dungeon_50102");     // not reached yet: my_info.ruin_progress_index is 50101
				game.Do("wait 1");
				Assert.Null(GameObject.Find(Supporter + "/999_SimpleInfoParent/SupporterSimpleInfo(Clone)"));
				game.Do("click " + ruins + "/99_DungeonGroup/0_Dungeon_50101");
				Assert.True(game.WaitFor(Supporter + "/999_SimpleInfoParent/SupporterSimpleInfo(Clone)"));
				Assert.Contains("22_DungeonName \"잊혀진 유적 1\"", game.Show(Supporter));
				game.Do("click UI Root/LayoutRoot/2_TabView/1_Home");

				game.Do("click " + Content + "/1_MainUIView/33_EventDungeonModeButton");
				Assert.True(game.WaitFor(Content + "/44_EventDungeonModeView/14_AdventDungeonButton"));
				Assert.DoesNotContain("15_AdventLock", game.Show(Content + "/44_EventDungeonModeView"));
				game.Do("click " + Content + "/44_EventDungeonModeView/14_AdventDungeonButton");
				string region = Content + "/2_WorldMapView/1_WorldMapParent/WorldMap_5(Clone)/99_RegionGroup/4_Region_401_Dark";
				Assert.True(game.WaitFor(region));
				Assert.Contains("GET_EVENT_DUNGEON_LIST -> OK", log.ToString());
				string map = game.Show(region);
				Assert.Contains("1_RegionName \"강림의 제단\"", map);
				Assert.Contains("8_AdventDifficulty \"보통\"", map);

				game.Do("click " + region);
				game.Do("wait 1");
				game.Do("click " + region + "/99_DungeonGroup/0_Dungeon_0");
				Assert.True(game.WaitFor(Supporter + "/999_SimpleInfoParent/SupporterSimpleInfo(Clone)"));
				Assert.Contains("22_DungeonName \"강림의 제단 1\"", game.Show(Supporter));
				game.Do("click " + Supporter + "/30_RepetitionGroup/0_OneBattleButton");
				Assert.True(game.WaitForScene(SceneList.Dungeon));
				Assert.Equal(RegionType.Advent, GameHandler.data.regionType);
				Assert.True(game.WaitFor(DungeonUI + "/5_AutoButton", 20f));
				game.Do("click " + DungeonUI + "/5_AutoButton");
				Assert.True(game.WaitFor(DungeonUI + "/20_DungeonResultPopup", 200f));
				Assert.True(game.WaitUntil(() => log.ToString().Contains("CLEAR_DUNGEON -> OK"), 10f));
				Assert.True(game.Server.Account.Get("advent_cleared_401", false));
				Assert.DoesNotContain("9_NextButton", game.Show(DungeonUI + "/20_DungeonResultPopup"));
			}
		}

		const string Continue = DungeonUI + "/26_ContinuePopup";

		// the advent dungeon on auto: the lone level 1 creature falls to the level 11 monsters, and continuing is offered
		static void LoseAnAdventBattle(Game game)
		{
			game.Do("click " + Content + "/1_MainUIView/33_EventDungeonModeButton");
			Assert.True(game.WaitFor(Content + "/44_EventDungeonModeView/14_AdventDungeonButton"));
			game.Do("click " + Content + "/44_EventDungeonModeView/14_AdventDungeonButton");
			string region = Content + "/2_WorldMapView/1_WorldMapParent/WorldMap_5(Clone)/99_RegionGroup/4_Region_401_Dark";
			Assert.True(game.WaitFor(region));
			game.Do("click " + region);
			game.Do("wait 1");
			game.Do("click " + region + "/99_DungeonGroup/0_Dungeon_0");
			Assert.True(game.WaitFor(Supporter + "/30_RepetitionGroup/0_OneBattleButton"));
			game.Do("click " + Supporter + "/30_RepetitionGroup/0_OneBattleButton");
			Assert.True(game.WaitForScene(SceneList.Dungeon));
			Assert.True(game.WaitFor(DungeonUI + "/5_AutoButton", 20f));
			game.Do("click " + DungeonUI + "/5_AutoButton");
			Assert.True(game.WaitFor(Continue, 200f));
		}

		// B3: a defeat in a story battle offers to continue for 50 gems (103_InitCost continuePlayGem → 521_Shop
		// 521100016): BUY_SHOP_ITEM takes them, the fallen party comes back and the battle goes on; refused, the
		// purchase help leads back to the lobby
		[Fact]
		public void DefeatIsContinuedForGemsOrLeftForTheLobby()
		{
			StringWriter log = new ServerLog();
			using (Game game = StartInTheLobby(log, account => account.MyInfo.rank = 12))
			{
				LoseAnAdventBattle(game);
				Assert.Equal(ResultState.Defeat, GameHandler.data.resultState);
				Assert.Contains("98_CostValue \"50\"", game.Show(Continue));
				Assert.Contains("2_DescTitle \"루비 50개를 써서 이어서 싸우시겠습니까?\"", game.Show(Continue));
				int gem = game.Server.Account.MyInfo.gem;
				game.Do("click " + Continue + "/4_DoneButton");
				Assert.True(game.WaitUntil(() => GameHandler.data.blueTeamCreatures.All(c => c.GetCreatureHp() > 0), 20f));
				Assert.Contains("BUY_SHOP_ITEM -> OK", log.ToString());
				Assert.Equal(gem - 50, game.Server.Account.MyInfo.gem);
				Assert.Equal(gem - 50, GSingleton<StorageUser>.instance.gem);
				Assert.Null(GameObject.Find(Continue));
				Assert.True(WaitForState(CombatState.ChangeTurn, 30f));
				Assert.Equal(ResultState.None, GameHandler.data.resultState);

				// the next defeat, refused
				Assert.True(game.WaitFor(Continue, 200f));
				game.Do("click " + Continue + "/99_Cancel");
				Assert.True(game.WaitFor(DungeonUI + "/31_PurchaseHelpPopup"));
				game.Do("click " + DungeonUI + "/31_PurchaseHelpPopup/4_CloseButton");
				Assert.True(game.WaitForScene(SceneList.Contents));
				Assert.True(game.WaitFor(Content + "/2_WorldMapView/6_RegionInfo"));     // back on the advent map, at its region
				Assert.Equal(gem - 50, game.Server.Account.MyInfo.gem);
			}
		}

		// B2: nothing moves on the player's turn until auto is on; then the player's side and the enemy AI play turn
		// about; the button steps through the speeds and back off
		[Fact]
		public void AutoButtonLetsTheAIPlayBothSidesAndStepsThroughItsSpeeds()
		{
			using (Game game = new Game(DungeonScene))
			{
				OpenDungeonSceneDirectly(game);
				Assert.True(WaitForState(CombatState.SelectTile, 15f));
				game.Do("wait 5");
				Assert.Equal(CombatState.SelectTile, GameHandler.data.combatState);
				Assert.Equal(1, GameHandler.data.phaseCount);

				game.Do("click " + DungeonUI + "/5_AutoButton");
				Assert.Contains("Label \"AUTO x1\"", game.Show(DungeonUI + "/5_AutoButton"));
				Assert.NotEqual(CombatState.SelectTile, GameHandler.data.combatState);
				int[] enemyTiles = GameHandler.data.redTeamCreatures.Select(Tile).ToArray();
				for (float t = 0; t < 30f && GameHandler.data.phaseCount < 2; t += 0.5f)
				{
					game.Do("wait 0.5");
				}
				Assert.Equal(2, GameHandler.data.phaseCount);
				Assert.NotEqual(enemyTiles, GameHandler.data.redTeamCreatures.Select(Tile).ToArray());

				game.Do("click " + DungeonUI + "/5_AutoButton");
				Assert.Contains("Label \"AUTO x1.5\"", game.Show(DungeonUI + "/5_AutoButton"));
				Assert.Equal(1.5f, Time.timeScale);
				game.Do("click " + DungeonUI + "/5_AutoButton");
				Assert.Equal(2f, Time.timeScale);
				game.Do("click " + DungeonUI + "/5_AutoButton");
				Assert.Contains("Label \"AUTO\"", game.Show(DungeonUI + "/5_AutoButton"));
				Assert.False(GameHandler.data.isPlayerAIMode);
				Assert.Equal(1f, Time.timeScale);

				// the player's next turn waits for the player again
				for (float t = 0; t < 30f && !(GameHandler.data.currentTeam == TeamEnum.BlueTeam && GameHandler.data.combatState == CombatState.SelectTile); t += 0.5f)
				{
					game.Do("wait 0.5");
				}
				int phase = GameHandler.data.phaseCount;
				game.Do("wait 5");
				Assert.Equal(CombatState.SelectTile, GameHandler.data.combatState);
				Assert.Equal(phase, GameHandler.data.phaseCount);
			}
		}

		// B9: the pause menu stops the battle, opens the help pages and goes back; giving up asks first, then the
		// purchase help leads out to the lobby
		[Fact]
		public void PauseMenuHelpPagesAndGivingUp()
		{
			using (Game game = new Game(DungeonScene))
			{
				OpenDungeonSceneDirectly(game);
				Assert.True(WaitForState(CombatState.SelectTile, 15f));
				const string Menu = DungeonUI + "/27_DungeonMenuPopup";
				const string Help = DungeonUI + "/28_DungeonHelpPopup";

				game.Do("click " + DungeonUI + "/6_MenuButton");
				Assert.True(game.WaitFor(Menu));
				Assert.Equal(0f, Time.timeScale);
				Assert.Equal(CombatState.OpenPopup, GameHandler.data.combatState);

				game.Do("click " + Menu + "/7_DungeonHelpButton");
				Assert.Null(GameObject.Find(Menu));
				Assert.Contains("0_Sprite [Img_Help_01]", game.Show(Help));
				Assert.Contains("1_Title \"" + Localization.Get("Title_DungeonHelp") + "\"", game.Show(Help));
				game.Do("click " + Help + "/2_Next");
				Assert.Contains("0_Sprite [Img_Help_02]", game.Show(Help));
				game.Do("click " + Help + "/3_Prev");
				game.Do("click " + Help + "/3_Prev");
				Assert.Contains("0_Sprite [Img_Help_09]", game.Show(Help));
				game.Do("click " + Help + "/99_Cancel");
				Assert.NotNull(GameObject.Find(Menu));

				game.Do("click " + Menu + "/6_ReturnGameButton");
				Assert.Null(GameObject.Find(Menu));
				Assert.Equal(1f, Time.timeScale);
				Assert.Equal(CombatState.SelectTile, GameHandler.data.combatState);

				game.Do("click " + DungeonUI + "/6_MenuButton");
				game.Do("click " + Menu + "/5_GiveUpButton");
				const string Ask = "UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)";
				Assert.True(game.WaitFor(Ask));
				Assert.Contains("1_Title \"" + Localization.Get("Title_GiveupDungeon") + "\"", game.Show(Ask));
				game.Do("click " + Ask + "/3_DoneButton");
				Assert.True(game.WaitFor(DungeonUI + "/31_PurchaseHelpPopup", 10f));
				Assert.Equal(ResultState.Giveup, GameHandler.data.resultState);
				Assert.True(game.WaitUntil(() => game.Show(DungeonUI + "/31_PurchaseHelpPopup/3_GoToShopButton").Contains("Label \"상점\"")));
				game.Do("click " + DungeonUI + "/31_PurchaseHelpPopup/4_CloseButton");
				Assert.Equal(DungeonResultState.AbandonDungeon, GSingleton<StorageDungeon>.instance.dungeonResultState);
				Assert.Equal(SceneList.Contents, SceneChanger.nextScene);
			}
		}

		// B9: continuing with fewer gems than it costs opens the battle's gem shop instead (the market's ruby packs of the
		// service nation's 520_ShopMain list, priced in its currency); a pack goes to the market: GET_PURCHASE_INFO gives
		// the transaction, the store stand-in answers unpaid and no gems come; closing the shop offers continuing again
		[Fact]
		public void TooFewGemsToContinueOpenTheBattleShop()
		{
			StringWriter log = new ServerLog();
			using (Game game = StartInTheLobby(log, account => { account.MyInfo.rank = 12; account.MyInfo.gem = 20; }))
			{
				LoseAnAdventBattle(game);
				const string Shop = DungeonUI + "/29_DungeonShopPopup";
				game.Do("click " + Continue + "/4_DoneButton");
				Assert.True(game.WaitFor(Shop));
				Assert.Null(GameObject.Find(Continue));
				string shop = game.Show(Shop);
				Assert.Contains("2_GemValue \"20\"", shop);
				Assert.Contains("1_FirstTitle \"루비 100개\"", shop);
				Assert.Contains("2_Price \"0.99\"", shop);
				Assert.Contains("3_Currency \"USD\"", shop);

				game.Do("click " + Shop + "/999_SimpleInfoParent/521200003");
				const string Ask = "UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)";
				Assert.True(game.WaitFor(Ask));
				game.Do("click " + Ask + "/3_DoneButton");
				Assert.True(game.WaitUntil(() => log.ToString().Contains("GET_PURCHASE_INFO -> OK")));
				game.Do("wait 1");
				Assert.DoesNotContain("BUY_SHOP_ITEM", log.ToString());
				Assert.Equal(20, game.Server.Account.MyInfo.gem);
				Assert.Equal(20, GSingleton<StorageUser>.instance.gem);

				game.Do("click " + Shop + "/99_Cancel");
				Assert.True(game.WaitFor(Continue));
				Assert.Null(GameObject.Find(Shop));
			}
		}

		// B7: a duel as the arena server describes it is saved as a replay file, read back and played to its result;
		// "again" plays it once more
		[Fact]
		public void ReplayIsSavedLoadedAndPlayedBack()
		{
			using (Game game = new Game())
			{
				GSingleton<StorageUser>.instance.userId = 7;
				creatures.Response.DuelSnapshot duel = new creatures.Response.DuelSnapshot();
				duel.random_seed = 12345;
				duel.dungeon_data_id = 90101;
				duel.area_data_id = 35;
				duel.skill_table = new List<int>();
				duel.dueler = new List<creatures.Response.DuelSnapshot.DuelerInfo> { Dueler(7, 1010, 30), Dueler(8, 1006, 1) };
				ReplayHandler replay = GSingleton<ReplayHandler>.instance;
				replay.InitReplayData(duel);
				creatures.Command move = new creatures.Command();
				move.type = creatures.Command.CommandType.MOVE;
				move.target_creature = (int)Formation.Leader;
				move.target_pos = 5;
				replay.SaveReplay(555, new List<creatures.Command> { move }, ResultState.Victory);
				Assert.True(System.IO.File.Exists(System.IO.Path.Combine(game.DataPath, "7_555.replay")));

				replay.InitReplayData(Duel(7, 1001));
				Assert.Equal(GameDataError.LoadSuccess, replay.LoadReplay(555));
				Assert.Equal(1010, replay.currentReplay._blueCreatures[0].creature_data_id);
				Assert.Equal(5, replay.currentReplay._commands[0].target_pos);

				GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.ReplayDungeon;
				SceneChanger.ChangeSceneDirect(SceneList.Dungeon);
				const string Result = DungeonUI + "/25_DungeonReplayResultPopup";
				Assert.True(game.WaitFor(Result, 60f));
				Assert.Equal(5, Tile(GameHandler.data.blueTeamCreatures[0]));
				Assert.Equal(0, GameHandler.data.redTeamCreatures[0].GetCreatureHp());
				Assert.Contains("1_Title \"" + Localization.Get("Title_ReplayVictory") + "\"", game.Show(Result));

				game.Do("click " + Result + "/3_TryAgain");
				Assert.True(WaitForState(CombatState.ShowReplayMove, 20f));
				Assert.Equal(13, Tile(GameHandler.data.blueTeamCreatures[0]));
				Assert.True(game.WaitFor(Result, 60f));
			}
		}

		static creatures.Response.DuelSnapshot.DuelerInfo Dueler(int userId, int tableIndex, int level)
		{
			creatures.Response.DuelSnapshot.DuelerInfo dueler = new creatures.Response.DuelSnapshot.DuelerInfo();
			dueler.user_id = userId;
			dueler.troop_equip_item = new List<creatures.Item>();
			creatures.Creature creature = new creatures.Creature();
			creature.creature_id = userId * 100;
			creature.creature_data_id = tableIndex;
			creature.level = level;
			creature.skill_level = 1;
			creature.buff_list = new List<creatures.Creature.Buff>();
			dueler.troop = new List<creatures.Creature> { creature };
			return dueler;
		}

		static creatures.Response.DuelSnapshot Duel(int userId, int tableIndex)
		{
			creatures.Response.DuelSnapshot duel = new creatures.Response.DuelSnapshot();
			duel.skill_table = new List<int>();
			duel.dueler = new List<creatures.Response.DuelSnapshot.DuelerInfo> { Dueler(userId, tableIndex, 1), Dueler(userId + 1, tableIndex, 1) };
			return duel;
		}

		// a tile counts as surrounded by empty tiles only while none of its 8 neighbours holds a creature
		[Fact]
		public void SurroundEmptyTileSeesACreatureBesideIt()
		{
			using (Game game = new Game())
			{
				StartTestBattle(game, new[] { 1001, 1002 }, new[] { 1007 });
				CreatureActivatior fire = Creature(GameHandler.data.blueTeamCreatures, 1001);
				Creature(GameHandler.data.blueTeamCreatures, 1002).Move(14, false);
				GameHandler.data.redTeamCreatures[0].Move(13, false);
				fire.Move(15, false);
				Assert.True(TileHandler.IsSurroundEmptyTile(5));

				fire.Move(10, false);
				Assert.False(TileHandler.IsSurroundEmptyTile(5));
			}
		}

		// the ray cast by layer name picks the board's tile (layer "Tile") under the screen point
		[Fact]
		public void RayCastByLayerNamePicksTheTileUnderThePoint()
		{
			using (Game game = new Game())
			{
				StartTestBattle(game, new[] { 1001 }, new[] { 1007 });
				GameObject tile = GameHandler.data.GetTileInfo(5).gameObject;
				GameObject picked = null;
				Assert.True(Util.Raycast.RayCastLayerObject(Camera.main, "Tile", 1000f, Camera.main.WorldToScreenPoint(tile.transform.position), ref picked));
				Assert.Same(tile, picked);
			}
		}
	}
}
