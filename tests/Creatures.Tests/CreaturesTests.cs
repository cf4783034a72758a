using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

namespace Creatures.Tests
{
	// C1-C13 through the program's start: the stand-in server in the test with the seeded account (Data/creatures.json:
	// creatures 101-116, items 201-210), a player who has finished the tutorials, the title, the guest login, the lobby;
	// then the player's clicks on the creature and item screens, read back from the screen and from the server's account
	public sealed class CreaturesLobby : IDisposable
	{
		public const string Layout = "UI Root/LayoutRoot";
		public const string Views = Layout + "/3_ContentView/";
		public const string Popups = "UI Root/PopupUIInitializer/";
		public const string CreatureView = Views + "10_Creature";
		public const string CreatureGrid = CreatureView + "/3_InventoryPos/CreatureInventory(Clone)/3_BagGrid";
		public const string CreaturePopup = Popups + "100_CreaturePopup";
		public const string SystemPopup = "UI Root/GlobalSystemPopup/00_SystemSmallPopup(Clone)";

		public readonly StandInServer Server;
		public readonly Game Game;
		readonly StringWriter _log = new StringWriter();
		readonly TextWriter _error = Console.Error;

		public CreaturesLobby(string nation = "Global")
		{
			Server = new StandInServer();
			Server.Log = null;
			creatures.Response.MyInfo info = Server.Account.MyInfo;
			info.empty = false;
			info.nickname = "Tester";
			info.clear_tutorial = new List<bool>();
			for (int i = 0; i < (int)TutorialNo.Count; i++)
			{
				info.clear_tutorial.Add(true);
			}
			// (under 150 gems: the lobby's gacha invitation, a tutorial that holds the inventory's sort, stays away)
			info.gem = 140;
			info.decks[0].creature1_id = 109;
			info.decks[0].creature2_id = 110;
			Console.SetError(_log);
			Ports ports = Server.Start(Ports.Free());
			Game = new Game("CREATURES_LOGIN_SERVER_PORT", ports.Login.ToString(), "CREATURES_SERVICE_NATION", nation);
			if (Game.WaitFor("UI Root/TermsPopup/2_Agree", 8f))
			{
				Game.Do("click UI Root/TermsPopup/0_Service");
				Game.Do("click UI Root/TermsPopup/1_Personal");
				Game.Do("click UI Root/TermsPopup/2_Agree");
			}
			Assert.True(Game.WaitFor("UI Root/Popup_LoginBox/1_GuestLogin", 8f));
			Game.Do("click UI Root/Popup_LoginBox/1_GuestLogin");
			Assert.True(Game.WaitFor(Views + "1_MainUIView/4_NickName", 20f), "no lobby:\n" + Log);
			Game.Do("wait 0.5");
		}

		// what the game wrote (Debug.Log goes to the error stream)
		public string Log
		{
			get { return _log.ToString(); }
		}

		public string Do(string line)
		{
			return Game.Do(line);
		}

		public string Show(string path)
		{
			return Game.Show(path);
		}

		public void Click(string path, float wait = 0.5f)
		{
			string output = Game.Do("click " + path);
			Assert.True(output.Length == 0, output);
			Game.Do("wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		// the slot of that grid that shows this creature (item): a player's touch on it
		public void Pick(string grid, int id)
		{
			GameObject parent = GameObject.Find(grid);
			Assert.True(parent != null, "no " + grid);
			Dictionary<string, int> seen = new Dictionary<string, int>();
			for (int i = 0; i < parent.transform.childCount; i++)
			{
				GameObject slot = parent.transform.GetChild(i).gameObject;
				if (!slot.activeSelf)
				{
					continue;
				}
				int n;
				seen.TryGetValue(slot.name, out n);
				seen[slot.name] = ++n;
				PortraitBase portrait = slot.GetComponent<PortraitBase>();
				ItemPortraitBase item = slot.GetComponent<ItemPortraitBase>();
				if ((portrait != null && portrait.creatureId == id) || (item != null && item.itemId == id))
				{
					Click(grid + "/" + slot.name + "#" + n);
					return;
				}
			}
			throw new InvalidOperationException("no slot of " + id + " in " + grid + "\n" + Show(grid));
		}

		public bool Shows(string grid, int id)
		{
			GameObject parent = GameObject.Find(grid);
			for (int i = 0; parent != null && i < parent.transform.childCount; i++)
			{
				GameObject slot = parent.transform.GetChild(i).gameObject;
				PortraitBase portrait = slot.GetComponent<PortraitBase>();
				ItemPortraitBase item = slot.GetComponent<ItemPortraitBase>();
				if (slot.activeSelf && ((portrait != null && portrait.creatureId == id) || (item != null && item.itemId == id)))
				{
					return true;
				}
			}
			return false;
		}

		// the levels the grid shows, in order, of the creatures outside the decks (materials go last, apart)
		public List<int> Levels(string grid)
		{
			List<int> levels = new List<int>();
			GameObject parent = GameObject.Find(grid);
			for (int i = 0; i < parent.transform.childCount; i++)
			{
				PortraitBase portrait = parent.transform.GetChild(i).GetComponent<PortraitBase>();
				if (portrait != null && portrait.gameObject.activeSelf && portrait.creatureData != null && portrait.state != PortraitState.Equipped
					&& Tables.Int("110_Creature", portrait.creatureTableIndex, "race") != (int)RaceType.Material)
				{
					levels.Add(portrait.creatureData.level);
				}
			}
			return levels;
		}

		// the creature inventory from the bottom tab, then that creature's popup
		public void OpenCreature(int creatureId)
		{
			Click(Layout + "/2_TabView/10_Inventory");
			Pick(CreatureGrid, creatureId);
			Assert.True(GameObject.Find(CreaturePopup) != null, "no creature popup");
		}

		// the weapon inventory (the creature view's second tab), then that item's popup
		public void OpenWeapon(int itemId)
		{
			Click(Layout + "/2_TabView/10_Inventory");
			Click(Layout + "/7_ContentsFrame/3_TopTab/5_Tab5ButtonGroup/2_Tab");
			Pick(Views + "20_WeaponInventory/1_InventoryPos/ItemWeaponInventory(Clone)/3_BagGrid", itemId);
			Assert.True(GameObject.Find(Popups + "150_ItemPopup") != null, "no item popup");
		}

		// the system message box's text, then closed
		public string Message()
		{
			string text = Show(SystemPopup + "/2_Message");
			if (GameObject.Find(SystemPopup + "/3_DoneButton") != null)
			{
				Click(SystemPopup + "/3_DoneButton");
			}
			return text;
		}

		public int Count(Predicate<creatures.Creature> match)
		{
			return Server.Account.State.creature_list.FindAll(match).Count;
		}

		public int Count(Predicate<creatures.Item> match)
		{
			return Server.Account.State.item_list.FindAll(match).Count;
		}

		public creatures.Creature Creature(int id)
		{
			return Server.Account.State.creature_list.Find(c => c.creature_id == id);
		}

		public creatures.Item Item(int id)
		{
			return Server.Account.State.item_list.Find(i => i.item_id == id);
		}

		public void Dispose()
		{
			Game.Dispose();
			Server.Stop();
			Console.SetError(_error);
		}
	}

	public class CreaturesTests
	{
		const string Grid = CreaturesLobby.CreatureGrid;
		const string Popup = CreaturesLobby.CreaturePopup;
		const string Popups = CreaturesLobby.Popups;
		const string Views = CreaturesLobby.Views;
		const string Large = Popups + "21_PortraitLargePopup";

		static bool IsOrdered(List<int> values, int direction)
		{
			for (int i = 1; i < values.Count; i++)
			{
				if ((values[i] - values[i - 1]) * direction < 0)
				{
					return false;
				}
			}
			return true;
		}

		[Fact]
		public void C1_TheInventorySortsAndTheDeckChanges()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				lobby.Click(CreaturesLobby.Layout + "/2_TabView/10_Inventory");
				string inventory = CreaturesLobby.CreatureView + "/3_InventoryPos/CreatureInventory(Clone)";
				Assert.Contains("1_LabelInvenStack \"" + lobby.Server.Account.State.creature_list.Count + "/[ffed00]30\"", lobby.Show(inventory));

				// by level (the deck's creatures first), then the other way round
				lobby.Click(inventory + "/2_SortButton/1_SortMenu/2_Sort");
				Assert.Contains("2_SortButton \"" + Localization.Get("Level") + "\"", lobby.Show(inventory + "/2_SortButton"));
				List<int> levels = lobby.Levels(Grid);
				Assert.Equal(60, levels[0]);
				Assert.True(IsOrdered(levels, -1), string.Join(",", levels));
				lobby.Click(inventory + "/5_SortOrderButton");
				levels = lobby.Levels(Grid);
				Assert.Equal(1, levels[0]);
				Assert.True(IsOrdered(levels, 1), string.Join(",", levels));

				// deck mode: a second dark mage (one leads the deck's second place) is refused in the same deck
				string third = CreaturesLobby.CreatureView + "/4_DeckPos/CreatureDeck(Clone)/1_DeckList/2_Second/AnimationPortrait(Clone)";
				lobby.Click(CreaturesLobby.CreatureView + "/5_DeckSettingMode");
				lobby.Pick(Grid, 117);
				lobby.Click(third, 1f);
				Assert.Contains(Localization.Get("Cont_CautionCantEquipSameCreature"), lobby.Message());
				Assert.Equal(0, lobby.Server.Account.MyInfo.decks[0].creature3_id);

				// creature 111 into the deck's third place (the server keeps the formation)
				lobby.Click(CreaturesLobby.CreatureView + "/5_DeckSettingMode");
				lobby.Pick(Grid, 111);
				lobby.Click(third, 1f);
				Assert.Equal(111, lobby.Server.Account.MyInfo.decks[0].creature3_id);
				Assert.Contains("2_Ground [img_creature_deck_platform_01_highlight]", lobby.Show(CreaturesLobby.CreatureView + "/4_DeckPos"));

				// the second deck page is empty and becomes the main deck
				lobby.Click(CreaturesLobby.CreatureView + "/4_DeckPos/CreatureDeck(Clone)/3_Navigate/1_Deck2", 1f);
				Assert.Equal(1, lobby.Server.Account.MyInfo.selected_deck_id);
				Assert.Contains("4_TeamCost \"0/", lobby.Show(CreaturesLobby.CreatureView + "/4_DeckPos/CreatureDeck(Clone)/4_TeamCost"));
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		// C1: in deck mode a deck place touched before any creature is chosen: an empty one is chosen and let go again; the
		// leader keeps its creature, and the first's place touched next swaps the two
		[Fact]
		public void C1_TwoDeckPlacesTouchedInTurnSwapTheirCreatures()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				string mode = CreaturesLobby.CreatureView + "/5_DeckSettingMode";
				string places = CreaturesLobby.CreatureView + "/4_DeckPos/CreatureDeck(Clone)/1_DeckList/";
				lobby.Click(CreaturesLobby.Layout + "/2_TabView/10_Inventory");
				lobby.Click(mode);
				lobby.Click(places + "2_Second/AnimationPortrait(Clone)");
				lobby.Click(places + "2_Second/AnimationPortrait(Clone)");
				lobby.Click(mode);
				lobby.Click(places + "0_Leader/AnimationPortrait(Clone)");
				Assert.Contains("004_creature(Clone)", lobby.Show(places + "0_Leader"));
				lobby.Click(places + "1_First/AnimationPortrait(Clone)", 1f);
				Assert.Equal(new[] { 110, 109 }, new[] { lobby.Server.Account.MyInfo.decks[0].creature1_id, lobby.Server.Account.MyInfo.decks[0].creature2_id });
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		[Fact]
		public void C2_TheCreaturePopupShowsItsCreatureLocksItAndRaisesItsSkill()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				lobby.OpenCreature(109);
				string popup = lobby.Show(Popup);
				Assert.Contains("빛의 기사\"", popup);
				Assert.Contains("3_LevelValueLabel \"12[ffffff]/50\"", popup);
				Assert.Contains("[item_icon_4002]", lobby.Show(Popup + "/57_ItemList/2_Weapon"));
				Assert.Contains("4_Unequip", popup);

				// the skill tooltip, then the lock: sent when the popup closes
				lobby.Click(Popup + "/9_AbillityParent/0_Ability");
				Assert.Contains("1_Text \"공격력 강화 C", lobby.Show("GlobalTooltip"));
				lobby.Click(Popup + "/51_CreatureInfoLayout/8_Lock");
				Assert.False(lobby.Creature(109).creature_lock);
				lobby.Click(Popup + "/99_Cancel");
				Assert.True(lobby.Creature(109).creature_lock);
				Assert.Contains("11_LockIcon", lobby.Show(Grid));

				// the skill's level: 500 gold times the next level
				lobby.Pick(Grid, 109);
				lobby.Click(Popup + "/51_CreatureInfoLayout/7_SkillLevelUp");
				Assert.Contains("98_CostValue \"1000\"", lobby.Show(Popups + "80_SkillLevelUpPopup"));
				Assert.Contains("txt_ButtonLabel \"스킬 레벨업\"", lobby.Show(Popup + "/51_CreatureInfoLayout/7_SkillLevelUp"));
				lobby.Click(Popups + "80_SkillLevelUpPopup/3_DoneButton", 1f);
				Assert.Equal(2, lobby.Creature(109).skill_level);
				Assert.Equal(4000, lobby.Server.Account.MyInfo.gold);
				Assert.Contains("Lv2\"", lobby.Show(Popup + "/7_CreaturePopupSimpleInfo/9_SkillInfoParent/3_ActiveSkillTitle"));
			}
		}

		[Fact]
		public void C3_ACreatureLevelsUpAndTranscends()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				string view = Views + "14_Upgrade";
				lobby.OpenCreature(109);
				lobby.Click(Popup + "/51_CreatureInfoLayout/1_Upgrade");

				// no material: refused on the screen
				lobby.Click(view + "/14_DoneButton");
				Assert.Contains(Localization.Get("Cont_NotSelectMaterial"), lobby.Message());

				// goblin (lv 5, 100 base exp: 140) and troll (lv 3: 120), 200 gold each
				lobby.Pick(view + "/1_InventoryPos/CreatureInventory(Clone)/3_BagGrid", 106);
				lobby.Pick(view + "/1_InventoryPos/CreatureInventory(Clone)/3_BagGrid", 107);
				Assert.Contains("\"260\"", lobby.Show(view + "/11_ExpectExp"));
				Assert.Contains("\"400\"", lobby.Show(view + "/12_NeedGold"));
				lobby.Click(view + "/14_DoneButton");
				lobby.Click(Large + "/4_DoneButton", 15f);
				Assert.Equal(12, lobby.Creature(109).level);
				Assert.Equal(260, lobby.Creature(109).exp);
				Assert.Null(lobby.Creature(106));
				Assert.Equal(4600, lobby.Server.Account.MyInfo.gold);
				Assert.Contains("5_ExpLabel \"260/650\"", lobby.Show(view + "/5_ExpLabel"));

				// the phoenix at its max level transcends with another phoenix: +5 levels
				lobby.OpenCreature(113);
				lobby.Click(Popup + "/51_CreatureInfoLayout/11_Transcendence");
				lobby.Pick(Views + "15_Transcendence/7_InventoryPos/CreatureInventory(Clone)/3_BagGrid", 114);
				lobby.Click(Views + "15_Transcendence/6_DoneButton");
				lobby.Click(Popups + "20_PortraitSmallPopup/4_DoneButton", 15f);
				Assert.Contains("Level \"60/65\"", lobby.Show(Popups + "109_TranscendenceDirectionPopup"));
				Assert.Equal(5, lobby.Creature(113).transcendence_level);
				Assert.Null(lobby.Creature(114));
				Assert.Equal(600, lobby.Server.Account.MyInfo.gold);
			}
		}

		[Fact]
		public void C4_ACreatureEvolves()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				// a salamander below its max level cannot evolve
				lobby.OpenCreature(102);
				lobby.Click(Popup + "/51_CreatureInfoLayout/2_Evolution");
				lobby.Click(Views + "13_Evolution/6_EvolutionButton");
				Assert.Contains(Localization.Get("kLowCreatureLevel"), lobby.Message());

				// at its max level it takes two slimes and 3,000 gold to become the dragon
				lobby.OpenCreature(101);
				lobby.Click(Popup + "/51_CreatureInfoLayout/2_Evolution");
				Assert.Contains("불꽃 드래곤\"", lobby.Show(Views + "13_Evolution/3_ResultCreatureName"));
				Assert.Contains("공격력이 10% 오릅니다", lobby.Show(Views + "13_Evolution/2_ResultCreatureSimpleInfo/9_SkillInfoParent"));
				int slimes = lobby.Count(c => c.creature_data_id == 1006);
				lobby.Click(Views + "13_Evolution/6_EvolutionButton");
				Assert.Contains("재료로 쓴 영웅은 사라집니다.", lobby.Show(Large + "/2_PopupMessage"));
				lobby.Click(Large + "/4_DoneButton", 12f);
				Assert.Equal(1010, lobby.Creature(101).creature_data_id);
				Assert.Equal(1, lobby.Creature(101).level);
				Assert.Equal(slimes - 2, lobby.Count(c => c.creature_data_id == 1006));
				Assert.Equal(2000, lobby.Server.Account.MyInfo.gold);
				Assert.Contains("불꽃 드래곤\"", lobby.Show(Popup + "/2_Name"));
			}
		}

		[Fact]
		public void C5_ACreatureIsReinforcedAndMixed()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				// reinforce: a water spirit with another (sure) and a slime as the tier's material
				string reinforce = Views + "12_Reinforce";
				lobby.OpenCreature(108);
				lobby.Click(Popup + "/51_CreatureInfoLayout/6_Reinforce");
				lobby.Click(reinforce + "/5_DoneButton");
				Assert.Contains(Localization.Get("Cont_NotSelectMaterial"), lobby.Message());
				lobby.Pick(reinforce + "/3_InventoryPos/CreatureInventory(Clone)/3_BagGrid", 112);
				Assert.Contains("100%", lobby.Show(reinforce + "/11_Rainforce_B/3_SuccessProBability_B"));
				int slimes = lobby.Count(c => c.creature_data_id == 1006);
				lobby.Click(reinforce + "/5_DoneButton");
				lobby.Click(Large + "/4_DoneButton", 12f);
				Assert.Equal(1, lobby.Creature(108).plus_level);
				Assert.Null(lobby.Creature(112));
				Assert.Equal(slimes - 1, lobby.Count(c => c.creature_data_id == 1006));

				// mix: only a creature at its max level and tier; two spirits for one of the next rarity
				lobby.OpenCreature(108);
				lobby.Click(Popup + "/51_CreatureInfoLayout/9_Mix");
				Assert.Contains(Localization.Get("Cont_UnableMix"), lobby.Message());
				lobby.Click(Popup + "/99_Cancel");
				lobby.OpenCreature(115);
				lobby.Click(Popup + "/51_CreatureInfoLayout/9_Mix");
				lobby.Pick(Views + "11_Mix/3_InventoryPos/CreatureInventory(Clone)/3_BagGrid", 116);
				Assert.Contains("\"3,000\"", lobby.Show(Views + "11_Mix/4_NeedGold"));
				int before = lobby.Server.Account.State.creature_list.Count;
				lobby.Click(Views + "11_Mix/5_DoneButton");
				lobby.Click(Large + "/4_DoneButton", 12f);
				Assert.Null(lobby.Creature(115));
				Assert.Null(lobby.Creature(116));
				creatures.Creature made = lobby.Server.Account.State.creature_list[lobby.Server.Account.State.creature_list.Count - 1];
				Assert.Equal(before - 1, lobby.Server.Account.State.creature_list.Count);
				Assert.Equal(4, Tables.Int("110_Creature", made.creature_data_id, "rarity"));
				Assert.Contains("[ui_illust_" + made.creature_data_id + "]", lobby.Show(Popups + "106_MixDirectionPopup"));
				Assert.Equal(5000 - 600 - 3000, lobby.Server.Account.MyInfo.gold);
			}
		}

		[Fact]
		public void C6_ASpecialMixIsMade()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				lobby.Click(Views + "1_MainUIView/12_BtnSpecial");
				lobby.Click(Views + "1_MainUIView/16_SpecialBox/1_Buttons/1_BtnSpecialMix", 1f);
				lobby.Click(Views + "18_SpecialMixListView/999_SimpleInfoParent/SpecialMixBannerSimpleInfo(Clone)#1");
				string recipe = Popups + "120_SpecialMixPopup/999_SimpleInfoParent/SpecialMixFixedSimpleInfo(Clone)#1";
				Assert.Contains("0_ResultName \"불꽃 드래곤\"", lobby.Show(recipe));
				int slimes = lobby.Count(c => c.creature_data_id == 1006);
				int dragons = lobby.Count(c => c.creature_data_id == 1010);
				lobby.Click(recipe);
				lobby.Click(Large + "/4_DoneButton", 2f);
				Assert.Equal(dragons + 1, lobby.Count(c => c.creature_data_id == 1010));
				Assert.Equal(slimes - 2, lobby.Count(c => c.creature_data_id == 1006));
				Assert.NotNull(lobby.Creature(101));
				Assert.Equal(0, lobby.Server.Account.MyInfo.gold);

				// the limited recipe, 3 left: the gold (or the materials) are gone, it is refused
				lobby.Click(Popups + "120_SpecialMixPopup/99_Cancel");
				lobby.Click(CreaturesLobby.Layout + "/7_ContentsFrame/3_TopTab/2_Tab2ButtonGroup/2_Tab");
				lobby.Click(Views + "18_SpecialMixListView/999_SimpleInfoParent/SpecialMixBannerSimpleInfo(Clone)#1");
				string limited = Popups + "120_SpecialMixPopup/999_SimpleInfoParent/SpecialMixLimitedSimpleInfo(Clone)#1";
				Assert.Contains("10_RemainCount \"3\"", lobby.Show(limited));
				Assert.Contains("[ui_icon_1011]", lobby.Show(limited + "/6_Material5"));
				lobby.Click(limited);
				string refused = lobby.Message();
				Assert.True(refused.Contains(Localization.Get("Cont_NotEnoughGold")) || refused.Contains(Localization.Get("Cont_NotEnoughCreatureForSpecialCreature")), refused);
			}
		}

		[Fact]
		public void C7_ItemsAreShownEquippedAndRemoved()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				// the weapon inventory hides the worn sword
				lobby.OpenWeapon(202);
				Assert.Contains("낡은 검\"", lobby.Show(Popups + "150_ItemPopup/1_Name"));
				Assert.False(lobby.Shows(Views + "20_WeaponInventory/1_InventoryPos/ItemWeaponInventory(Clone)/3_BagGrid", 201));
				lobby.Click(Popups + "150_ItemPopup/11_DefaultLayout/4_Equip");
				Assert.True(lobby.Shows(Views + "24_ItemEquipView/1_InventoryPos/CreatureInventory(Clone)/3_BagGrid", 101));

				// the salamander's empty weapon place: the equip view lists the weapons, the sword goes on
				lobby.OpenCreature(101);
				lobby.Click(Popup + "/57_ItemList/2_Weapon");
				string equip = Views + "24_ItemEquipView";
				Assert.Contains("4_DoneButton (disabled)", lobby.Show(equip + "/4_DoneButton"));
				lobby.Pick(equip + "/1_InventoryPos/ItemWeaponInventory(Clone)/3_BagGrid", 204);
				Assert.Contains("4_LevelValueLabel \"1/10\"", lobby.Show(equip + "/3_SelectItemInfo"));
				lobby.Click(equip + "/4_DoneButton", 1f);
				Assert.Equal(204, lobby.Creature(101).equip_item_id_weapon);
				Assert.Contains("[item_icon_4001]", lobby.Show(Popup + "/57_ItemList/2_Weapon"));

				// and taken off again: the item popup's leave, for its price of 1,000 gold
				lobby.Click(Popup + "/57_ItemList/2_Weapon");
				Assert.Contains("1_Value \"1,000\"", lobby.Show(Popups + "150_ItemPopup/11_DefaultLayout/6_Leave"));
				lobby.Click(Popups + "150_ItemPopup/11_DefaultLayout/6_Leave");
				lobby.Click(CreaturesLobby.SystemPopup + "/3_DoneButton", 1f);
				Assert.Equal(0, lobby.Creature(101).equip_item_id_weapon);
				Assert.NotNull(lobby.Item(204));
				Assert.Equal(4000, lobby.Server.Account.MyInfo.gold);
			}
		}

		[Fact]
		public void C8_AnItemLevelsUp()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				string view = Views + "27_ItemUpgrade";
				lobby.OpenWeapon(204);
				lobby.Click(Popups + "150_ItemPopup/11_DefaultLayout/1_Upgrade");
				lobby.Click(view + "/14_DoneButton");
				Assert.Contains(Localization.Get("Cont_NotSelectMaterial"), lobby.Message());

				// a level-10 sword: 30 + 9 * 3 = 57 exp, 100 gold; level 2 takes 50
				lobby.Pick(view + "/1_InventoryPos/ItemWeaponInventory(Clone)/3_BagGrid", 202);
				Assert.Contains("\"57\"", lobby.Show(view + "/11_ExpectExp"));
				lobby.Click(view + "/14_DoneButton");
				lobby.Click(Large + "/4_DoneButton", 15f);
				Assert.Equal(2, lobby.Item(204).level);
				Assert.Equal(7, lobby.Item(204).exp);
				Assert.Null(lobby.Item(202));
				Assert.Equal(4900, lobby.Server.Account.MyInfo.gold);
			}
		}

		[Fact]
		public void C9_AnItemIsReinforced()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				string view = Views + "25_ItemReinforce";
				lobby.OpenWeapon(204);
				lobby.Click(Popups + "150_ItemPopup/11_DefaultLayout/3_Reinforce");
				lobby.Click(view + "/5_DoneButton");
				Assert.Contains(Localization.Get("Cont_NotSelectMaterial"), lobby.Message());
				lobby.Pick(view + "/3_InventoryPos/ItemWeaponInventory(Clone)/3_BagGrid", 202);
				Assert.Contains("100%", lobby.Show(view + "/11_Rainforce_B/3_SuccessProBability_B"));
				int materials = lobby.Count(i => i.item_data_id == 4007);
				lobby.Click(view + "/5_DoneButton");
				lobby.Click(Large + "/4_DoneButton", 12f);
				Assert.Equal(1, lobby.Item(204).plus_level);
				Assert.Null(lobby.Item(202));
				Assert.Equal(materials - 1, lobby.Count(i => i.item_data_id == 4007));
				Assert.Equal(4900, lobby.Server.Account.MyInfo.gold);
			}
		}

		[Fact]
		public void C10_AnItemEvolves()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				// a sword below its max level cannot evolve
				string view = Views + "26_ItemEvolution";
				lobby.OpenWeapon(204);
				lobby.Click(Popups + "150_ItemPopup/11_DefaultLayout/2_Evolution");
				lobby.Click(view + "/6_EvolutionButton");
				Assert.Contains(Localization.Get("Cont_LowItemLevel"), lobby.Message());

				// at level 10 it takes a reinforcing stone and 2,000 gold
				lobby.OpenWeapon(202);
				lobby.Click(Popups + "150_ItemPopup/11_DefaultLayout/2_Evolution");
				Assert.Contains("강철 검\"", lobby.Show(view + "/2_ResultItemInfo/1_ItemName"));
				int materials = lobby.Count(i => i.item_data_id == 4007);
				lobby.Click(view + "/6_EvolutionButton", 1.5f);
				Assert.Contains("Current [ui_itemillust_4001]", lobby.Show(Popups + "152_ItemEvolutionDirectionPopup"));
				lobby.Do("wait 11");
				Assert.Equal(4002, lobby.Item(202).item_data_id);
				Assert.Equal(materials - 1, lobby.Count(i => i.item_data_id == 4007));
				Assert.Equal(3000, lobby.Server.Account.MyInfo.gold);
				Assert.Contains("강철 검\"", lobby.Show(Popups + "150_ItemPopup/1_Name"));

				// the new sword is at level 1: its evolution button is off
				Assert.Contains("2_Evolution (disabled)", lobby.Show(Popups + "150_ItemPopup/11_DefaultLayout"));
			}
		}

		[Fact]
		public void C11_SeveralCreaturesAreSoldButNotALockedOne()
		{
			using (CreaturesLobby lobby = new CreaturesLobby("GODLIKE"))     // as GODLIKE: the views' GODLIKE branches run too
			{
				string view = Views + "16_MultipleSell";
				string grid = view + "/1_InventoryPos/CreatureInventory(Clone)/3_BagGrid";
				lobby.Click(CreaturesLobby.Layout + "/2_TabView/10_Inventory");
				lobby.Click(CreaturesLobby.CreatureView + "/3_InventoryPos/CreatureInventory(Clone)/4_SellButton");
				lobby.Click(view + "/4_Sell");
				Assert.Contains(Localization.Get("Cont_CreatureNoSelect"), lobby.Message());

				// the locked spirit and the deck's creatures are not offered
				Assert.False(lobby.Shows(grid, 108));
				Assert.False(lobby.Shows(grid, 109));
				lobby.Pick(grid, 106);
				lobby.Pick(grid, 107);
				lobby.Click(view + "/4_Sell");
				Assert.Contains("1_TotalGoldValue \"206\"", lobby.Show(Popups + "606_MultipleSellPopup"));
				lobby.Click(Popups + "606_MultipleSellPopup/3_Done", 1f);
				Assert.Null(lobby.Creature(106));
				Assert.Null(lobby.Creature(107));
				Assert.Equal(5206, lobby.Server.Account.MyInfo.gold);
				Assert.Contains("3_Gold \"5,206\"", lobby.Show(CreaturesLobby.Layout + "/1_TopUserInfo/3_Gold"));

				// a level-10 sword (30 and 9 %) and a stone (30): the server pays what the popup says
				lobby.Click(CreaturesLobby.Layout + "/2_TabView/10_Inventory");
				lobby.Click(CreaturesLobby.Layout + "/7_ContentsFrame/3_TopTab/5_Tab5ButtonGroup/2_Tab");
				lobby.Click(Views + "20_WeaponInventory/1_InventoryPos/ItemWeaponInventory(Clone)/4_SellButton");
				lobby.Pick(view + "/1_InventoryPos/ItemWeaponInventory(Clone)/3_BagGrid", 202);
				lobby.Pick(view + "/1_InventoryPos/ItemWeaponInventory(Clone)/3_BagGrid", 203);
				lobby.Click(view + "/4_Sell");
				Assert.Contains("1_TotalGoldValue \"62\"", lobby.Show(Popups + "606_MultipleSellPopup"));
				lobby.Click(Popups + "606_MultipleSellPopup/3_Done", 1f);
				Assert.Equal(5206 + 62, lobby.Server.Account.MyInfo.gold);
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		[Fact]
		public void C12_TheBooksAndTheAcquisitionRoutesShow()
		{
			using (CreaturesLobby lobby = new CreaturesLobby("GODLIKE"))     // as GODLIKE: the views' GODLIKE branches run too
			{
				string book = Views + "17_CreatureBook";
				lobby.Click(Views + "1_MainUIView/11_BtnMenu");
				lobby.Click(Views + "1_MainUIView/15_MenuBox/1_Buttons/3_BtnCreatureBook", 1f);
				Assert.Contains("0_CreatureBookPoint \"90\"", lobby.Show(book + "/7_BookPoint"));
				Assert.Contains("6_LabelInvenStack \"9/11\"", lobby.Show(book + "/6_LabelInvenStack"));
				Assert.DoesNotContain("17_DisabledSprite", lobby.Show(book + "/8_PortraitsParent/Portrait(Clone)#1"));
				Assert.Contains("17_DisabledSprite", lobby.Show(book + "/8_PortraitsParent/Portrait(Clone)#7"));

				// the salamander's routes: its regions, the gachas, the guild shop
				lobby.Click(book + "/8_PortraitsParent/Portrait(Clone)#1");
				Assert.Contains("1_Contents \"불꽃 도마뱀의 이야기.\"", lobby.Show(Popup + "/53_CreatureBookHistory"));
				lobby.Click(Popup + "/53_CreatureBookHistory/5_GetInfo");
				string routes = lobby.Show(Popups + "400_GetInfoCreaturePopup");
				Assert.Contains("2_RegionName \"푸른 초원\"", routes);
				Assert.Contains(Localization.Get("ExplainGetCreature_CpGacha"), routes);
				lobby.Click(Popups + "400_GetInfoCreaturePopup/5_DoneButton");
				lobby.Click(Popup + "/99_Cancel");

				// the race filter: the materials
				lobby.Click(book + "/15_SortButtonList/3_RaceButton");
				lobby.Click(book + "/15_SortButtonList/3_RaceButton/1_Grid/2_Filter");
				Assert.Contains("0_Name \"재료\"", lobby.Show(book + "/15_SortButtonList/3_RaceButton/0_Name"));

				// the item book: the steel sword comes from evolving the old one
				lobby.Click(CreaturesLobby.Layout + "/7_ContentsFrame/3_TopTab/2_Tab2ButtonGroup/2_Tab", 1f);
				Assert.Contains("1_ItemBookPoint \"70\"", lobby.Show(book + "/7_BookPoint"));
				lobby.Click(book + "/8_PortraitsParent/ItemPortrait(Clone)#2");
				lobby.Click(Popups + "150_ItemPopup/14_BookInfoLayout/5_GetInfo");
				Assert.Contains(string.Format(Localization.Get("ExplainGetCreatureItem_Evolve"), "낡은 검"), lobby.Show(Popups + "400_GetInfoCreaturePopup"));
				Assert.DoesNotContain("[Exception]", lobby.Log);
			}
		}

		[Fact]
		public void C13_TheInventoryGrowsUntilTheGemsRunOut()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				string inventory = CreaturesLobby.CreatureView + "/3_InventoryPos/CreatureInventory(Clone)";
				string popup = Popups + "10_IconCostValuePopup";
				lobby.Click(CreaturesLobby.Layout + "/2_TabView/10_Inventory");
				int[] costs = { 50, 60 };
				for (int i = 0; i < costs.Length; i++)
				{
					lobby.Click(inventory + "/0_AddInventory");
					Assert.Contains("2_IconValue \"" + costs[i] + "\"", lobby.Show(popup));
					lobby.Click(popup + "/3_DoneButton");
					Assert.Contains("/[ffed00]" + (31 + i) + "\"", lobby.Show(inventory + "/1_LabelInvenStack"));
				}
				Assert.Equal(32, lobby.Server.Account.MyInfo.inventory_size);
				Assert.Equal(30, lobby.Server.Account.MyInfo.gem);

				// 70 gems for the third: refused before it is sent
				lobby.Click(inventory + "/0_AddInventory");
				lobby.Click(popup + "/3_DoneButton");
				Assert.Contains(Localization.Get("Cont_NotEnoughGem"), lobby.Message());
				Assert.Equal(32, lobby.Server.Account.MyInfo.inventory_size);
			}
		}
			// the rules the level-up screens and their directions rest on: 112_CreatureExp / 161_CreatureItemExp by level,
		// up to maxLevel (+ the transcendence for creatures)
		[Fact]
		public void LevelUpsFollowTheExpTablesUpToTheirCaps()
		{
			int level = 12;
			CreatureData knight = new CreatureData(1, 1004, 12);
			Assert.Equal(260, knight.PostCalculateUpgrade(ref level, 0, 260));
			Assert.Equal(12, level);
			Assert.Equal(0, knight.PostCalculateUpgrade(ref level, 0, 650));
			Assert.Equal(13, level);
			level = 12;
			Assert.Equal(50, knight.PostCalculateUpgrade(ref level, 100, 1300));
			Assert.Equal(14, level);
			level = 12;
			knight.PostCalculateUpgrade(ref level, 0, 1000000);
			Assert.Equal(50, level);
			CreatureData transcended = new CreatureData(2, 1004, 12, transcendenceLevel: 5);
			level = 12;
			transcended.PostCalculateUpgrade(ref level, 0, 1000000);
			Assert.Equal(55, level);

			level = 1;
			ItemData sword = new ItemData(3, 4001, 1);
			Assert.Equal(7, sword.PostCalculateUpgrade(ref level, 0, 57));
			Assert.Equal(2, level);
			level = 1;
			sword.PostCalculateUpgrade(ref level, 0, 1000000);
			Assert.Equal(10, level);
		}

		// the reinforce chance the screen shows: 115_CreatureUpgrade's rate (1/100 %) for the feeder's rarity times
		// 141_FomulaReference's multiplier for the base's tier; the same creature is sure
		[Fact]
		public void TheReinforceChanceComesFromTheRarityTables()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				string reinforce = Views + "12_Reinforce";
				lobby.OpenCreature(108);
				lobby.Click(Popup + "/51_CreatureInfoLayout/6_Reinforce");
				lobby.Pick(reinforce + "/3_InventoryPos/CreatureInventory(Clone)/3_BagGrid", 106);
				Assert.Contains("\"[b4ddff]90% [71f348](+0%)\"", lobby.Show(reinforce + "/11_Rainforce_B/3_SuccessProBability_B"));
				Assert.Contains("\"600\"", lobby.Show(reinforce + "/4_NeedGold"));
				lobby.Pick(reinforce + "/3_InventoryPos/CreatureInventory(Clone)/3_BagGrid", 112);
				Assert.Contains("\"[b4ddff]100% [71f348](+0%)\"", lobby.Show(reinforce + "/11_Rainforce_B/3_SuccessProBability_B"));
			}
		}

		// an item mix: the lobby's item view is set up for reinforcing, so the test opens a fresh one from its view file in
		// the mix form; two runes (rarity 3: 116_CreatureMix's product of 521_Shop) leave the item inventory and the item
		// the server made comes in
		[Fact]
		public void AnItemMixTakesItsTwoItemsOutAndPutsTheNewOneIn()
		{
			using (CreaturesLobby lobby = new CreaturesLobby())
			{
				lobby.Server.Account.State.item_list.Add(new creatures.Item { item_id = 300, item_data_id = 4006, level = 1 });
				GSingleton<StorageUser>.instance.AddItem(new creatures.Item { item_id = 300, item_data_id = 4006, level = 1 });
				string view = Views + "25_ItemReinforce(Clone)";
				ItemMixAndReinforceView mix = ResourceLoader.CreatePrefab("UI/View/", "25_ItemReinforce.prefab",
					GameObject.Find(CreaturesLobby.Layout + "/3_ContentView").transform).GetComponent<ItemMixAndReinforceView>();
				mix.OpenViewByItemData(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(208), ItemMixAndReinforceView.ViewType.Mix);
				lobby.Do("wait 0.5");
				lobby.Pick(view + "/3_InventoryPos/ItemRuneInventory(Clone)/3_BagGrid", 300);
				Assert.Contains("\"3,000\"", lobby.Show(view + "/4_NeedGold"));
				lobby.Click(view + "/5_DoneButton");
				lobby.Click(Large + "/4_DoneButton", 2f);
				Assert.Null(lobby.Item(208));
				Assert.Null(lobby.Item(300));
				Assert.Equal(2000, lobby.Server.Account.MyInfo.gold);
				creatures.Item made = lobby.Server.Account.State.item_list[lobby.Server.Account.State.item_list.Count - 1];
				Assert.Null(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(208));
				Assert.Null(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(300));
				Assert.Equal(made.item_data_id, GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(made.item_id).tableIndex);
			}
		}
	}
}
