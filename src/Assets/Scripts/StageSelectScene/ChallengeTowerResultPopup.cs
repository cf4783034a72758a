/*
 * Shows the result screen after a challenge tower floor is cleared. OnInitialize binds the named
 * parts and wraps the portrait and reward widgets in small UI helpers. RequestClear reports the
 * clear to the game server. ResponseClear stores the returned grade, gold, enter count and reward
 * table, then calls OpenPopup, which fills portraits, rewards and button states and starts a timed
 * reveal coroutine. The Main, Retry and Next buttons each record a DungeonResultState and leave
 * for the contents scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Creatures
{
	public class ChallengeTowerResultPopup : PopupBase
	{
		public enum Parts
		{
			/// <summary>
			/// Values are the part indices passed to GetPart in OnInitialize.
			/// </summary>
			ResutRankIconRoot = 0,
			FloorText = 1,
			Portrait01 = 2,
			Portrait02 = 3,
			Portrait03 = 4,
			Portrait04 = 5,
			FirstReward = 6,
			RankReward = 7,
			MainButton = 8,
			RetryButton = 9,
			NextButton = 10,
		}

		public UIAtlas _launchedIconAtlas;

		private UILabel _floorClearLabel;

		private List<GameObject> _rankIconGObjList = new List<GameObject>();

		private List<PortraitUI> _portraitUIList = new List<PortraitUI>();

		private FirstRewardUI _firstRewardUI = new FirstRewardUI();

		private RankRewardUI _rankRewardUI = new RankRewardUI();

		private UIButton _mainButton;

		private UIButton _retryButton;
		private UILabel _retryButtonClearCountLabel;
		private UIButton _nextButton;

		private creatures.ChallengeTowerClearGradeType _gradetype;

		private bool _isReceiveFirstReward;

		private long _acquireGold;

		private int _challengeTowerEnterCount;

		private int _challengeTowerRewardTableID;

		private int _rewardListIndexNo;

		public override void OnInitialize()
		{
			GameObject part = GetPart<GameObject>(Parts.ResutRankIconRoot);
			Dictionary<int, GameObject> uIChildList = UI.GetUIChildList<GameObject>(part);
			// The rank icon objects are stored in the order the dictionary yields them. The reveal
			// coroutine turns them on from index 0 up to the star count.
			Dictionary<int, GameObject>.Enumerator enumerator = uIChildList.GetEnumerator();
			while (enumerator.MoveNext())
			{
				_rankIconGObjList.Add(enumerator.Current.Value);
			}
			_floorClearLabel = GetPart<UILabel>(Parts.FloorText);
			PortraitUI portraitUI = null;
			// Portraits are added in order 01–04, so list positions 0–3 line up with the
			// (int)formation index OpenPopup and the coroutine use. Each portrait starts closed.
			portraitUI = GetPart<GameObject>(Parts.Portrait01).AddComponent<PortraitUI>();
			portraitUI.OnInit();
			portraitUI.CloseUI();
			_portraitUIList.Add(portraitUI);
			portraitUI = GetPart<GameObject>(Parts.Portrait02).AddComponent<PortraitUI>();
			portraitUI.OnInit();
			portraitUI.CloseUI();
			_portraitUIList.Add(portraitUI);
			portraitUI = GetPart<GameObject>(Parts.Portrait03).AddComponent<PortraitUI>();
			portraitUI.OnInit();
			portraitUI.CloseUI();
			_portraitUIList.Add(portraitUI);
			portraitUI = GetPart<GameObject>(Parts.Portrait04).AddComponent<PortraitUI>();
			portraitUI.OnInit();
			portraitUI.CloseUI();
			_portraitUIList.Add(portraitUI);
			GameObject part2 = GetPart<GameObject>(Parts.FirstReward);
			_firstRewardUI._sprCreatureIcon = UI.GetUIChildList<UISprite>(part2)[0];
			_firstRewardUI._sprRairityStar = UI.GetUIChildList<UISprite>(part2)[1];
			_firstRewardUI._sprRairityStartMax = UI.GetUIChildList<UISprite>(part2)[2];
			_firstRewardUI._sprRewardIcon = UI.GetUIChildList<UISprite>(part2)[3];
			_firstRewardUI._labelRewardAmount = UI.GetUIChildList<UILabel>(part2)[4];
			// The sprite and the animator both come from child 5, so they share one clear-mark
			// object. The animator stays off until the coroutine plays it for a first reward
			// earned now.
			_firstRewardUI._sprClearMark = UI.GetUIChildList<UISprite>(part2)[5];
			_firstRewardUI._animClearMark = UI.GetUIChildList<Animator>(part2)[5];
			_firstRewardUI._animClearMark.enabled = false;
			GameObject part3 = GetPart<GameObject>(Parts.RankReward);
			_rankRewardUI._sprClearRankIcon = UI.GetUIChildList<UISprite>(part3)[0];
			_rankRewardUI._rankclearIconUI = UI.GetUIChildList<GameObject>(part3)[0].AddComponent<RankRewardClearIconUI>();
			_rankRewardUI._sprRewardIcon = UI.GetUIChildList<UISprite>(part3)[1];
			_rankRewardUI._rankrewardIconUI = UI.GetUIChildList<GameObject>(part3)[1].AddComponent<RankRewardIconUI>();
			_rankRewardUI._labelRewardAmount = UI.GetUIChildList<UILabel>(part3)[2];
			_rankRewardUI._rankrewardAmountUI = UI.GetUIChildList<GameObject>(part3)[2].AddComponent<RankRewardAmountUI>();
			_mainButton = GetPart<UIButton>(Parts.MainButton);
			EventDelegate.Add(_mainButton.onClick, MainDungeon);
			// Main stays hidden and Retry/Next stay disabled unless OpenPopup reaches its reward
			// branch.
			_mainButton.gameObject.SetActive(false);
			_retryButton = GetPart<UIButton>(Parts.RetryButton);
			EventDelegate.Add(_retryButton.onClick, RetryDungeon);
			_retryButton.enabled = false;
			_nextButton = GetPart<UIButton>(Parts.NextButton);
			EventDelegate.Add(_nextButton.onClick, NextDungeon);
			_nextButton.enabled = false;
			_retryButtonClearCountLabel = _retryButton.transform.FindChild("Label_ClearCount").GetComponent<UILabel>();
		}

		public void RequestClear()
		{
			creatures.Request request = new creatures.Request();
			if (request.challenge_tower_info == null)
			{
				request.challenge_tower_info = new creatures.Request.ChallengeTower();
			}
			request.challenge_tower_info.region_id = GSingleton<StorageDungeon>.instance.currentRegionNo;
			request.challenge_tower_info.dungeon_id = GSingleton<StorageDungeon>.instance.currentDungeonNo;
			request.challenge_tower_info.dungeon_type = (int)GameHandler.data.regionType;
			// Three stars is the maximum, so missing stars are reported as dead creatures; for
			// example, 2 stars gives 1.
			request.challenge_tower_info.dead_creature_count = 3 - GameHandler.data.starAcivementCount;
			if (request.read_data == null)
			{
				request.read_data = new List<creatures.Request.ReadData>();
			}
			CreatureData creatureData = null;
			// One read_data entry is filled per blue-team creature for the server's data check.
			for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; i++)
			{
				creatureData = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().creaturedata;
				creatures.Request.ReadData readData = new creatures.Request.ReadData();
				Util.GameContents.SetHackingCheckData(creatureData, readData, false);
				request.read_data.Add(readData);
			}
			SendGameServer(creatures.C2S_Command.CLEAR_CHALLENGE_TOWER, request, ResponseClear);
		}

		private void ResponseClear(creatures.Response msg)
		{
			// Error 700 opens the hack warning and returns, so the result popup is never opened.
			if (msg.error_code == 700)
			{
				GameHandler.dungeonUI.OpenHackWarningPopup();
				return;
			}
			_isReceiveFirstReward = msg.is_challenge_tower_first_reward;
			_acquireGold = msg.dungeon_gain_gold;
			_gradetype = msg.challenge_tower_clear_grade;
			_challengeTowerEnterCount = msg.challenge_tower_enter_count;
			_challengeTowerRewardTableID = msg.challenge_tower_reward_id;
			// The floor number comes from the dungeon name, made zero-based; for example, name "5"
			// gives index 4. A value of 0 gives -1, which makes OpenPopup skip all reward and
			// button setup.
			_rewardListIndexNo = UI.ToInt(TableDungeon.GetDungeonName(GameHandler.data._currentDungeonNo)) - 1;
			GSingleton<StorageUser>.instance.towerEnterCount = _challengeTowerEnterCount;
			OpenPopup();
		}

		private IEnumerator ResultDirectionCoroutine()
		{
			for (Formation form = Formation.Leader; (int)form < 4; form++)
			{
				// Only portraits that OpenPopup assigned a formation are opened; the others stay
				// closed.
				if (_portraitUIList[(int)form]._formation != Formation.None)
				{
					_portraitUIList[(int)form].OpenUI();
				}
			}
			// Stars appear one every 0.1 s, so 3 stars take 0.3 s before the reward steps.
			for (int j = 0; j < GameHandler.data.starAcivementCount; j++)
			{
				_rankIconGObjList[j].SetActive(true);
				yield return new WaitForSeconds(0.1f);
			}
			// Only a first reward earned on this clear gets the animated mark, after an extra 0.15
			// s.
			if (_isReceiveFirstReward)
			{
				yield return new WaitForSeconds(0.15f);
				_firstRewardUI._sprClearMark.enabled = true;
				_firstRewardUI._animClearMark.enabled = true;
			}
			// Rank icon, gold icon and gold amount then appear at 0.25 s, 0.25 s and 0.1 s gaps.
			yield return new WaitForSeconds(0.25f);
			_rankRewardUI._rankclearIconUI.OpenUI();
			yield return new WaitForSeconds(0.25f);
			_rankRewardUI._rankrewardIconUI.OpenUI();
			yield return new WaitForSeconds(0.1f);
			_rankRewardUI._rankrewardAmountUI.OpenUI();
		}

		public override void OpenPopup(bool isIndependent = false)
		{
			base.OpenPopup(isIndependent);
			string text = Util.Localize.GetLocalizeText("ChallengeTowerFloorClear", TableDungeon.GetDungeonName(GameHandler.data._currentDungeonNo));
			_floorClearLabel.text = text;
			CreatureGameData creatureGameData = null;
			for (Formation formation = Formation.Leader; (int)formation < 4; formation++)
			{
				// Each formation slot takes the blue-team creature with that formation. A slot
				// with no match keeps its previous data.
				for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; i++)
				{
					creatureGameData = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData();
					if (creatureGameData.formation == formation)
					{
						System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(TableCreature.GetIngamePotraitAtlasName(creatureGameData.tableIndex));
						string inGamePortraitName = TableCreature.GetInGamePortraitName(creatureGameData.tableIndex);
						if (string.IsNullOrEmpty(inGamePortraitName))
						{
							inGamePortraitName = "ui_portrait_none";
						}
						// Dying or dead creatures use the atlas named with a "_Grayscale" suffix
						// and a half-grey tint.
						if (GameHandler.data.blueTeamCreatures[i].dieState == DieState.Dying || GameHandler.data.blueTeamCreatures[i].dieState == DieState.EndDie)
						{
							stringBuilder.Append("_Grayscale");
							_portraitUIList[(int)formation]._sprPortrait.color = new Color(0.5f, 0.5f, 0.5f);
						}
						Util.ATLAS.ChangeAtlasWithSprite(_portraitUIList[(int)formation]._sprPortrait, stringBuilder.ToString(), inGamePortraitName);
						_portraitUIList[(int)formation]._labelLevel.text = creatureGameData.level.ToString();
						_portraitUIList[(int)formation]._formation = creatureGameData.formation;
					}
				}
			}
			// Everything below needs a valid floor index from ResponseClear, including showing the
			// buttons and starting the reveal.
			if (_rewardListIndexNo >= 0)
			{
				// The reward table id and floor index pick one entry whose type, amount and item
				// number decide which icon branch runs.
				ItemType chTwItemTypeByOrder = TableChallengeTowerRewardSet.GetChTwItemTypeByOrder(_challengeTowerRewardTableID, _rewardListIndexNo);
				int chTwItemAmountByOrder = TableChallengeTowerRewardSet.GetChTwItemAmountByOrder(_challengeTowerRewardTableID, _rewardListIndexNo);
				int chTwItemNoByOrder = TableChallengeTowerRewardSet.GetChTwItemNoByOrder(_challengeTowerRewardTableID, _rewardListIndexNo);
				System.Text.StringBuilder stringBuilder2 = new System.Text.StringBuilder("x");
				stringBuilder2.Append(chTwItemAmountByOrder);
				_firstRewardUI._labelRewardAmount.text = stringBuilder2.ToString();
				if (chTwItemTypeByOrder == ItemType.Creature)
				{
					int rarity = TableCreature.GetRarity(chTwItemNoByOrder);
					Util.ATLAS.ChangeAtlasWithSprite(_firstRewardUI._sprCreatureIcon, TableCreature.GetPotraitAtlasName(chTwItemNoByOrder), TableCreature.GetPortraitName(chTwItemNoByOrder));
					_firstRewardUI._sprRairityStar.spriteName = Util.GameContents.GetFixedStarImgNameForPortrait(TableCreature.GetRarity(chTwItemNoByOrder));
					// The max rarity is padded to two digits; for example, 3 gives
					// "img_contents_portrait_maxraritystar_03".
					_firstRewardUI._sprRairityStartMax.spriteName = string.Format("img_contents_portrait_maxraritystar_{0:D2}", TableCreature.GetMaxRarity(chTwItemNoByOrder));
					_firstRewardUI._sprRewardIcon.enabled = false;
					_firstRewardUI._animClearMark.enabled = false;
				}
				else if (chTwItemTypeByOrder == ItemType.CreatureItem)
				{
					int itemRarity = TableCreatureItem.GetItemRarity(chTwItemNoByOrder);
					Util.ATLAS.ChangeAtlasWithSprite(_firstRewardUI._sprCreatureIcon, TableCreatureItem.GetItemPotraitAtlasName(chTwItemNoByOrder), TableCreatureItem.GetPortraitName(chTwItemNoByOrder));
					_firstRewardUI._sprRairityStar.spriteName = Util.GameContents.GetFixedStarImgNameForPortrait(TableCreatureItem.GetItemRarity(chTwItemNoByOrder));
					_firstRewardUI._sprRairityStartMax.spriteName = string.Format("img_contents_portrait_maxraritystar_{0:D2}", TableCreatureItem.GetMaxRarity(chTwItemNoByOrder));
					_firstRewardUI._sprRewardIcon.enabled = false;
					_firstRewardUI._animClearMark.enabled = false;
				}
				else if (chTwItemTypeByOrder == ItemType.GachaTicket || chTwItemTypeByOrder == ItemType.ItemGachaTicket)
				{
					// Ticket and generic rewards draw from the assigned launched-icon atlas and
					// hide the portrait and rarity sprites.
					_firstRewardUI._sprRewardIcon.atlas = _launchedIconAtlas;
					_firstRewardUI._sprRewardIcon.spriteName = TableShop.GetProductImage(chTwItemNoByOrder);
					_firstRewardUI._sprCreatureIcon.enabled = false;
					_firstRewardUI._sprRairityStar.enabled = false;
					_firstRewardUI._sprRairityStartMax.enabled = false;
					_firstRewardUI._animClearMark.enabled = false;
				}
				else
				{
					_firstRewardUI._sprRewardIcon.atlas = _launchedIconAtlas;
					_firstRewardUI._sprRewardIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(chTwItemTypeByOrder);
					_firstRewardUI._sprCreatureIcon.enabled = false;
					_firstRewardUI._sprRairityStar.enabled = false;
					_firstRewardUI._sprRairityStartMax.enabled = false;
					_firstRewardUI._animClearMark.enabled = false;
				}
				// A reward earned on an earlier clear shows the mark at once. One earned now
				// starts hidden and is revealed by the coroutine.
				if (!_isReceiveFirstReward)
				{
					_firstRewardUI._sprClearMark.enabled = true;
				}
				else
				{
					_firstRewardUI._sprClearMark.enabled = false;
				}
				// A grade outside these three leaves the rank and gold sprites unchanged.
				switch (_gradetype)
				{
				case creatures.ChallengeTowerClearGradeType.BRONZE:
					_rankRewardUI._sprClearRankIcon.spriteName = "img_Tower_Rank_03";
					_rankRewardUI._sprRewardIcon.spriteName = "img_shop_item_gold_04";
					break;
				case creatures.ChallengeTowerClearGradeType.SILVER:
					_rankRewardUI._sprClearRankIcon.spriteName = "img_Tower_Rank_02";
					_rankRewardUI._sprRewardIcon.spriteName = "img_shop_item_gold_05";
					break;
				case creatures.ChallengeTowerClearGradeType.GOLD:
					_rankRewardUI._sprClearRankIcon.spriteName = "img_Tower_Rank_01";
					_rankRewardUI._sprRewardIcon.spriteName = "img_shop_item_gold_06";
					break;
				}
				_rankRewardUI._labelRewardAmount.text = string.Format("x" + _acquireGold);
				// Total tries are the base try count plus the VIP bonus. For example, 5 base + 2
				// VIP with a stored enter count of 3 shows "(4/7)".
				int num = TableInitData.GetChTwTryCount(1) + TableVipBenefit.GetVipChTwCountAdd(GSingleton<StorageUser>.instance.vipLevel);
				_retryButtonClearCountLabel.text = string.Format("({0}/{1})", num - GSingleton<StorageUser>.instance.towerEnterCount, num);
				_mainButton.gameObject.SetActive(true);
				// An enter count of 0 from the server disables Retry, and Next as well below.
				if (_challengeTowerEnterCount == 0)
				{
					_retryButton.enabled = false;
					_retryButton.SetState(UIButtonColor.State.Disabled, true);
				}
				else
				{
					_retryButton.enabled = true;
					_retryButton.SetState(UIButtonColor.State.Normal, true);
				}
				int linkedDungeonNo = TableDungeon.GetLinkedDungeonNo(GameHandler.data._currentDungeonNo);
				// Next is disabled when the dungeon linked from the current dungeon's linked
				// dungeon is -1.
				if (TableDungeon.GetLinkedDungeonNo(linkedDungeonNo) == -1)
				{
					_nextButton.enabled = false;
					_nextButton.SetState(UIButtonColor.State.Disabled, true);
				}
				else if (_challengeTowerEnterCount == 0)
				{
					_nextButton.enabled = false;
					_nextButton.SetState(UIButtonColor.State.Disabled, true);
				}
				else
				{
					_nextButton.enabled = true;
					_nextButton.SetState(UIButtonColor.State.Normal, true);
				}
				StartCoroutine(ResultDirectionCoroutine());
			}
		}

		public void MainDungeon()
		{
			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ReplayDungeon)
			{
				// In a replay dungeon, the tutorial arrow is hidden before leaving.
				GameHandler.tutorial.HideTutorialArrow();
			}
			GSingleton<StorageDungeon>.instance.dungeonResultState = DungeonResultState.MainView;
			GameHandler.dungeonUI.GotoContentsScene();
		}

		public void RetryDungeon()
		{
			bool flag = false;
			// The cached tower info for this dungeon gets the new grade. If no entry exists, one
			// is added only when a first reward was received.
			for (int i = 0; i < GSingleton<StorageUser>.instance.enterTowerInfoList.Count; i++)
			{
				if (GSingleton<StorageUser>.instance.enterTowerInfoList[i].challenge_tower_dungeon_id == GameHandler.data._currentDungeonNo)
				{
					GSingleton<StorageUser>.instance.enterTowerInfoList[i].challenge_tower_clear_grade = _gradetype;
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				if (_isReceiveFirstReward)
				{
					creatures.Response.ChallengeTowerInfo challengeTowerInfo = new creatures.Response.ChallengeTowerInfo();
					challengeTowerInfo.challenge_tower_dungeon_id = GameHandler.data._currentDungeonNo;
					challengeTowerInfo.gain_first_reward = _isReceiveFirstReward;
					challengeTowerInfo.challenge_tower_clear_grade = _gradetype;
					GSingleton<StorageUser>.instance.enterTowerInfoList.Add(challengeTowerInfo);
				}
			}
			GSingleton<StorageDungeon>.instance.dungeonResultState = DungeonResultState.AgainDungeon;
			GameHandler.dungeonUI.GotoContentsScene();
		}

		private void NextDungeon()
		{
			GSingleton<StorageDungeon>.instance.dungeonResultState = DungeonResultState.NextDungeon;
			GameHandler.dungeonUI.GotoContentsScene();
		}

		public class RankRewardIconUI : UIBaseObject
		{
			/// <summary>
			/// Guarded by _isInitialize so repeated calls keep the first setup; the amount and
			/// portrait helpers follow the same pattern.
			/// </summary>
			public override void OnInit()
			{
				if (!_isInitialize)
				{
					base.OnInit();
					_openStyle = OPEN_STYLE.NONE;
				}
			}
		}

		public class RankRewardClearIconUI : UIBaseObject
		{
			public override void OnInit()
			{
				if (!_isInitialize)
				{
					base.OnInit();
					// The clear-grade icon opens with a punch-scale effect, unlike the other
					// reward helpers.
					_openStyle = OPEN_STYLE.PUNCHSCALE;
				}
			}
		}

		public class RankRewardAmountUI : UIBaseObject
		{
			public override void OnInit()
			{
				if (!_isInitialize)
				{
					base.OnInit();
					_openStyle = OPEN_STYLE.NONE;
				}
			}
		}

		public class PortraitUI : UIBaseObject
		{
			public UISprite _sprPortrait;

			public UILabel _labelLevel;

			public UILabel _labelTitle;

			/// <summary>
			/// None means no creature was placed here, and OpenUI then does nothing.
			/// </summary>
			public Formation _formation = Formation.None;

			public override void OnInit()
			{
				if (!_isInitialize)
				{
					base.OnInit();
					_openStyle = OPEN_STYLE.NONE;
					// Uses fixed child indices 1–3. The level and title labels stay hidden until
					// OpenUI.
					_sprPortrait = UI.GetUIChildList<UISprite>(base.gameObject)[1];
					_labelLevel = UI.GetUIChildList<UILabel>(base.gameObject)[2];
					_labelTitle = UI.GetUIChildList<UILabel>(base.gameObject)[3];
					_labelLevel.enabled = false;
					_labelTitle.enabled = false;
				}
			}

			public override void OpenUI(bool isApplyOpenStyle = true)
			{
				if (_formation != Formation.None)
				{
					base.OpenUI(isApplyOpenStyle);
					_labelLevel.enabled = true;
					_labelTitle.enabled = true;
				}
			}
		}

		/// <summary>
		/// Holds the first-reward widgets that OnInitialize fills and OpenPopup configures per
		/// reward type.
		/// </summary>
		public class FirstRewardUI
		{
			public UISprite _sprCreatureIcon;

			public UISprite _sprRairityStar;

			public UISprite _sprRairityStartMax;

			public UISprite _sprRewardIcon;

			public UILabel _labelRewardAmount;

			public UISprite _sprClearMark;

			public Animator _animClearMark;
		}

		/// <summary>
		/// Holds the grade-reward widgets plus the three helpers the coroutine opens in sequence.
		/// </summary>
		public class RankRewardUI
		{
			public UISprite _sprClearRankIcon;

			public UISprite _sprRewardIcon;

			public UILabel _labelRewardAmount;

			public RankRewardIconUI _rankrewardIconUI;

			public RankRewardClearIconUI _rankclearIconUI;

			public RankRewardAmountUI _rankrewardAmountUI;
		}
	}
}
