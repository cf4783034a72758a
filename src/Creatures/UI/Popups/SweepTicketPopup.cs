/*
 * Shows the result of a sweep clear: it copies the server's currency totals into the user storage,
 * adds rewarded creatures and items, and animates rank experience, reward icons and creature
 * level-ups. OnInitialize binds the UI parts once. SetResponseData then locks the back key and
 * Done button, and ResponseSweepDugeonClear fills the labels and starts three coroutines that run
 * side by side. ProcessRankUpDirection unlocks the controls when its animation ends. If the popup
 * closes while experience is still pending, MyEndFunction applies the final rank, experience and
 * creature levels at once and stops the coroutines.
 */
using creatures;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Creatures
{
	public class SweepTicketPopup : PopupBase
	{
		/// <summary>
		/// GetPart looks parts up by these values. Members after an explicit value count up from
		/// it, so Img_ExpGague is 2, CreaturePortrait04 is 14 and Txt_RewardToken is 37.
		/// </summary>
		public enum Parts
		{
			Txt_Rank = 1,
			Img_ExpGague,
			Txt_NextRankExp,
			Txt_RewardExp,
			Txt_RewardGold,
			Group_CreatureStoneList,
			CreaturePortrait01 = 11,
			CreaturePortrait02,
			CreaturePortrait03,
			CreaturePortrait04,
			Btn_Done = 20,
			Txt_Event01 = 30,
			Img_Event01,
			Txt_Event01_Value,
			Txt_Event02,
			Img_Event02,
			Txt_Event02_Value,
			Txt_Tip,
			Txt_RewardToken
		}

		private UILabel _rankLabel;
		private UISprite _rankGague;
		private UILabel _nextRankExpLabel;
		private UILabel _ccquireRankExpLabel;
		private UILabel _ccquireGoldLabel;
		private UILabel _eventGoldValue;
		private GameObject _eventGoldTitle;
		private GameObject _eventGoldIcon;
		private UILabel _eventExpValue;
		private GameObject _eventExpTitle;
		private GameObject _eventExpIcon;
		private GameObject _tokenOpbject;
		private UILabel _token;
		private UISprite _tokenAndCrystalImg;
		private bool _isCompleteExpDirection;
		/// <summary>
		/// Gap in seconds between starting one reward icon's animation and the next.
		/// </summary>
		private float _resultStoneMoveDelay = 0.15f;
		/// <summary>
		/// Target length in seconds of the rank experience fill; it sets the per-frame step in
		/// _loopCalcValue.
		/// </summary>
		private double _resultPointAnimationTime = 0.5;
		private List<UISprite> _rewardCreaturePortraitSlotList = new List<UISprite>();
		private List<UISprite> _RewardCreatureStoneImages = new List<UISprite>();
		private List<RewardCreatureStone> _rewardCreatureStone = new List<RewardCreatureStone>();
		private List<UILabel> _rewardCreatureValue = new List<UILabel>();
		private List<RewardCreatureLevelup> _rewardCreatureLevelUp = new List<RewardCreatureLevelup>();
		private List<RewardData> _rewardDataList = new List<RewardData>();
		private List<creatures.Creature> _levelupCreature = new List<creatures.Creature>();
		/// <summary>
		/// Rank experience gained from this sweep that the gauge has not yet shown.
		/// CompleteRankUpDirection and MyEndFunction reset it to zero, so a nonzero value on close
		/// means the animation did not finish.
		/// </summary>
		private long _acquireRankExp;
		private long _currentRankExp;
		private long _needRankExpCounter;
		/// <summary>
		/// Set when the rank went up, either in CompleteRankUpDirection or in MyEndFunction;
		/// MyEndFunction reads it to refresh deck cost and queue the rank-up direction.
		/// </summary>
		private bool _levelup_check;
		private bool _creature_levelup_check;
		private int _currentRank = 1;
		/// <summary>
		/// Experience added per animation frame; it is also passed by ref to each creature level-up
		/// portrait.
		/// </summary>
		private double _loopCalcValue;

		private UIButton _doneButton;

		private int _acquireCreatureExp;

		public SweepTicketPopup()
		{
		}

		/// <summary>
		/// Binds the popup's parts. It must run before SetResponseData, which uses every bound
		/// field.
		/// </summary>
		public override void OnInitialize()
		{
			RewardInit();
			RewardCreatureInit();
			RewardLevelUpInit();
		}

		/// <summary>
		/// Registers MyEndFunction to run after the popup closes, so rewards and rank are settled
		/// however the popup is dismissed.
		/// </summary>
		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);

			SetCloseAfterFunc(new EventDelegate.Callback(MyEndFunction));
		}

		/// <summary>
		/// Resets the reward slots and finishes any state the animations left pending. It does not
		/// clear _levelup_check first, so a rank-up already recorded by CompleteRankUpDirection
		/// still triggers the refresh below.
		/// </summary>
		public void MyEndFunction()
		{
			if (_rewardCreatureStone != null)
			{
				for (int i = 0; i < _rewardCreatureStone.Count; i++)
				{
					_rewardCreatureStone[i].Clear();
				}
			}

			if (_rewardCreatureValue != null)
			{
				for (int i = 0; i < _rewardCreatureValue.Count; i++)
				{
					_rewardCreatureValue[i].gameObject.SetActive(false);
				}
			}

			// Only reached when the rank animation was cut short; the remaining experience is
			// applied in one step.
			if (_acquireRankExp > 0)
			{
				long tempCurrentRankExp = _currentRankExp + _acquireRankExp;
				_acquireRankExp = 0L;

				long tempCurrentRank = GSingleton<StorageUser>.instance.rank;
				// Consumes whole ranks while the experience covers the next requirement. Example:
				// rank 5, stored exp 80, gain 300, next(5)=200, next(6)=250 gives 380, then rank 6
				// with 180, and stops because 180 < 250. A requirement of 0 ends the loop at the
				// top rank.
				while (true)
				{
					long tempRequiredExp = TableUserRank.GetNextExp((int)tempCurrentRank);

					if (tempRequiredExp == 0)
					{
						break;
					}
					else if (tempCurrentRankExp >= tempRequiredExp)
					{
						++tempCurrentRank;
						tempCurrentRankExp -= tempRequiredExp;
					}
					else
					{
						break;
					}
				}

				//계정 레벨업
				_levelup_check = false;
				// Compares against the stored rank before it is overwritten below, so the rank-up
				// direction info is recorded only for a real increase.
				if (GSingleton<StorageUser>.instance.rank < tempCurrentRank)
				{
					_levelup_check = true;
					GSingleton<DirectionFlags>.instance.ChageRankDirectionInfo((int)tempCurrentRank);
				}

				GSingleton<StorageUser>.instance.rank = (int)tempCurrentRank;
				GSingleton<StorageUser>.instance.exp = tempCurrentRankExp;

				ContentsViewBase.GetView<MainUIView>(ViewNo.MainUIView).RefreshUserInfo();
			}

			// A rank-up can change the deck's cost, so the supporter deck recalculates it, and the
			// popup direction handler gets a chance to show the rank-up.
			if (_levelup_check == true)
			{
				((SupporterSelectListViewer)ContentsViewBase.GetView(ViewNo.SupporterSelectListViewer)).deck.RefreshCost();
				MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection();
			}

			//크리쳐 레벨업
			for (Formation formation = Formation.Leader; formation < Formation.Max; ++formation)
			{
				// For each filled deck slot, copies level and experience from the first matching
				// level-up entry into the deck's creature data. Deck creatures with no entry keep
				// their values.
				for (int i = 0; i < _levelupCreature.Count; i++)
				{
					if (FormationDeck.current.creaturesInDeck[(int)formation] != null)
					{
						if (FormationDeck.current.GetCreatureData(formation).creatureId == _levelupCreature[i].creature_id)
						{
							CreatureData tempData = FormationDeck.current.GetCreatureData(formation);
							tempData.curLevelExp = _levelupCreature[i].exp;
							tempData.level = _levelupCreature[i].level;
							break;
						}
					}
				}
			}

			// Runs after the final state has been written, so no coroutine can overwrite it
			// afterward.
			StopAllCoroutines();

			ContentsViewBase._topUserInfo.RefreshSingleData(ItemType.Ap);
		}

		/// <summary>
		/// Entry point once the server answers. The back key and Done button stay locked until
		/// ProcessRankUpDirection calls CompleteRankUpDirection or hits its top-rank branch. Both
		/// flags are cleared so results from an earlier sweep cannot carry over.
		/// </summary>
		public void SetResponseData(creatures.Response msg)
		{
			ContentsViewBase._backController.isNotBackKey = true;
			_doneButton.isEnabled = false;

			_levelup_check = false;
			_creature_levelup_check = false;

			ResponseSweepDugeonClear(msg);
		}

		/// <summary>
		/// Writes the server's totals into storage, aggregates rewards into display slots, sums
		/// event bonuses, and sets up the state the three coroutines read.
		/// </summary>
		public void ResponseSweepDugeonClear(creatures.Response msg)
		{
			// Compares the local gold plus this gain against the limit before the server total
			// replaces it. Reaching the limit only shows a 3-second notice; the server value is
			// stored either way.
			if (TableInitData.GetUserGoldMaxLimit(1) <= GSingleton<StorageUser>.instance.gold + msg.sweep_dungeon_result.gain_gold)
			{
				InstancePopup.OpenAndSetPopup("CannotTakeGold", true, 3f);
			}

			// These are absolute server totals, not deltas, so they replace the local values.
			GSingleton<StorageUser>.instance.gold = msg.server_gold;
			GSingleton<StorageUser>.instance.actionPoint = msg.server_ap;
			GSingleton<StorageUser>.instance.battlePoint = msg.server_bp;
			GSingleton<StorageUser>.instance.sweep_ticket = msg.server_sweep_ticket;
			GSingleton<StorageUser>.instance.token = msg.server_token;
			GSingleton<StorageUser>.instance.crystal = msg.server_crystal;

			_rewardDataList.Clear();
			// Merges rewards with the same creature data id or item data id into one entry with a
			// count. Three identical creature rewards become one slot showing "x3", but each one
			// is still added to storage separately. Other reward types get neither a slot nor
			// storage here.
			for (int i = 0; i < msg.rewards.Count; i++)
			{
				if (msg.rewards[i].type == 8/*CREATURE*/)
				{
					bool findImgFlag = false;
					RewardData tempData = null;
					for (int j = 0; j < _rewardDataList.Count; j++)
					{
						if (_rewardDataList[j].reward.type == 8/*CREATURE*/ &&
							_rewardDataList[j].reward.creature.creature_data_id == msg.rewards[i].creature.creature_data_id)
						{
							findImgFlag = true;
							_rewardDataList[j].count++;
							tempData = _rewardDataList[j];
							break;
						}
					}
					if (findImgFlag == false)
					{
						tempData = new RewardData();
						tempData.reward = msg.rewards[i];
						tempData.count++;
						_rewardDataList.Add(tempData);
					}
					if (msg.rewards[i].type == 8/*CREATURE*/)
					{
						GSingleton<StorageUser>.instance.AddCreature(
							msg.rewards[i].creature.creature_id,
							msg.rewards[i].creature.creature_data_id,
							msg.rewards[i].creature.level,
							msg.rewards[i].creature.exp,
							msg.rewards[i].creature.skill_level,
							0, 0, false, 0, 0);
					}
				}
				else if (msg.rewards[i].type == 56/*ITEM*/)
				{
					bool findImgFlag = false;
					RewardData tempData = null;
					for (int j = 0; j < _rewardDataList.Count; j++)
					{
						if (_rewardDataList[j].reward.type == 56/*ITEM*/ &&
							_rewardDataList[j].reward.item.item_data_id == msg.rewards[i].item.item_data_id)
						{
							findImgFlag = true;
							_rewardDataList[j].count++;
							tempData = _rewardDataList[j];
							break;
						}
					}
					if (findImgFlag == false)
					{
						tempData = new RewardData();
						tempData.reward = msg.rewards[i];
						tempData.count++;
						_rewardDataList.Add(tempData);
					}
					if (msg.rewards[i].type == 56/*ITEM*/)
					{
						GSingleton<StorageUser>.instance.AddItem(msg.rewards[i].item);
						GSingleton<StorageUser>.instance.AddCreatureItemForNewMark(msg.rewards[i].item);
					}
				}
			}


			// Entries beyond the number of slots are skipped. A slot without a RewardCreatureStone
			// component hides its image and label. Only Creature and CreatureItem entries get an
			// icon.
			for (int i = 0; i < _rewardDataList.Count; i++)
			{
				if (_rewardCreatureStone.Count > i)
				{
					if (_rewardCreatureStone[i] != null)
					{
						_RewardCreatureStoneImages[i].gameObject.SetActive(true);
						_rewardCreatureValue[i].gameObject.SetActive(true);

						switch ((ItemType)_rewardDataList[i].reward.type)
						{
							case ItemType.Creature:
								_rewardCreatureStone[i].RenewStoneIcon(ItemType.Creature, _rewardDataList[i].reward.creature.creature_data_id);
								break;
							case ItemType.CreatureItem:
								_rewardCreatureStone[i].RenewStoneIcon(ItemType.CreatureItem, _rewardDataList[i].reward.item.item_data_id);
								break;
						}
						_rewardCreatureValue[i].text = "x" + _rewardDataList[i].count;
					}
					else
					{
						_RewardCreatureStoneImages[i].gameObject.SetActive(false);
						_rewardCreatureValue[i].gameObject.SetActive(false);
					}
				}

			}

			// The list is replaced by the server's level-up list; InitializeCreatureLevelup, both
			// level-up coroutines and MyEndFunction match deck creatures against it by
			// creature_id.
			_levelupCreature.Clear();
			_levelupCreature = msg.levelup_creature_info;

			// Adds the gold bonus of every active event entry for region 0 and of every entry for
			// the current region. Example: 10 for region 0 plus 20 for the current region shows
			// "30%". A total of 0 hides the bonus row.
			int eventGoldBonus = 0;
			for (int i = 0; i < GSingleton<StorageDungeon>.instance.activeEventRegionList.Count; i++)
			{
				//현재 보상 존 + 기본 보상 존2개 있을 경우 해당 연산 실행
				if (GSingleton<StorageDungeon>.instance.activeEventRegionList[i].regionIndex == 0)
				{
					eventGoldBonus = eventGoldBonus + GSingleton<StorageDungeon>.instance.activeEventRegionList[i].goldBonus;
				}

				if (GSingleton<StorageDungeon>.instance.activeEventRegionList[i].regionIndex == GSingleton<StorageDungeon>.instance.currentRegionNo)
				{
					eventGoldBonus = eventGoldBonus + GSingleton<StorageDungeon>.instance.activeEventRegionList[i].goldBonus;
				}
			}

			if (eventGoldBonus == 0)
			{
				_eventGoldValue.gameObject.SetActive(false);
				_eventGoldTitle.gameObject.SetActive(false);
				_eventGoldIcon.gameObject.SetActive(false);
			}
			else
			{
				_eventGoldValue.gameObject.SetActive(true);
				_eventGoldTitle.gameObject.SetActive(true);
				_eventGoldIcon.gameObject.SetActive(true);
				_eventGoldValue.text = "" + eventGoldBonus + "%";
			}

			// Shows the gold gained in this sweep, not the new total.
			_ccquireGoldLabel.text = "+" + msg.sweep_dungeon_result.gain_gold;

			int eventExpBonus = 0;
			for (int i = 0; i < GSingleton<StorageDungeon>.instance.activeEventRegionList.Count; i++)
			{
				//현재 보상 존 + 기본 보상 존2개 있을 경우 해당 연산 실행
				if (GSingleton<StorageDungeon>.instance.activeEventRegionList[i].regionIndex == 0)
				{
					eventExpBonus = eventExpBonus + GSingleton<StorageDungeon>.instance.activeEventRegionList[i].expBonus;
				}

				if (GSingleton<StorageDungeon>.instance.activeEventRegionList[i].regionIndex == GSingleton<StorageDungeon>.instance.currentRegionNo)
				{
					eventExpBonus = eventExpBonus + GSingleton<StorageDungeon>.instance.activeEventRegionList[i].expBonus;
				}
			}

			if (eventExpBonus == 0)
			{
				_eventExpValue.gameObject.SetActive(false);
				_eventExpTitle.gameObject.SetActive(false);
				_eventExpIcon.gameObject.SetActive(false);
			}
			else
			{
				_eventExpValue.gameObject.SetActive(true);
				_eventExpTitle.gameObject.SetActive(true);
				_eventExpIcon.gameObject.SetActive(true);
				_eventExpValue.text = "" + eventExpBonus + "%";
			}

			_ccquireRankExpLabel.text = "+" + msg.sweep_dungeon_result.gain_exp;

			// Hard regions show token gain with the token icon, Hell regions show crystal gain in
			// the same label with the crystal icon, and other region types hide the row.
			switch (TableRegion.GetType(GSingleton<StorageDungeon>.instance.currentRegionNo))
			{
				case RegionType.Hard:
				{
					if (_tokenOpbject != null)
					{
						_tokenOpbject.SetActive(true);
					}

					if (_token != null)
					{
						_token.text = "+" + msg.sweep_dungeon_result.gain_token;
					}

					if (_tokenAndCrystalImg)
					{
						_tokenAndCrystalImg.spriteName = "icon_token";
					}
				}
				break;

				case RegionType.Hell:
				{
					if (_tokenOpbject != null)
					{
						_tokenOpbject.SetActive(true);
					}

					if (_token != null)
					{
						_token.text = "+" + msg.sweep_dungeon_result.gain_crystal;
					}

					if (_tokenAndCrystalImg)
					{
						_tokenAndCrystalImg.spriteName = "icon_crystal";
					}
				}
				break;

				default:
				{
					if (_tokenOpbject != null)
					{
						_tokenOpbject.SetActive(false);
					}
				}
				break;
			}

			// Starting point of the rank animation, taken from storage before any of this sweep's
			// experience is applied.
			_currentRank = GSingleton<StorageUser>.instance.rank;
			_currentRankExp = _needRankExpCounter = GSingleton<StorageUser>.instance.exp;
			_acquireRankExp = msg.sweep_dungeon_result.gain_exp;
			// Spreads the gain over about _resultPointAnimationTime. Example: gain 1000 with a
			// fixedDeltaTime of 0.02 gives 1000 × 0.02 / 0.5 = 40 per frame, about 25 frames. A
			// gain of 0 would give a step of 0, so the step is raised to 1.
			_loopCalcValue = _acquireRankExp * UnityEngine.Time.fixedDeltaTime / _resultPointAnimationTime;
			if (_loopCalcValue <= 0)
			{
				_loopCalcValue = 1f;
			}

			_rankLabel.text = _currentRank.ToString();

			// A next-rank requirement of 0 marks the top rank. Otherwise the gauge shows current
			// exp over the requirement, e.g. 80 / 200 = 0.4.
			long tempNeedRankExp = TableUserRank.GetNextExp(_currentRank);
			if (tempNeedRankExp == 0)
			{
				_rankGague.fillAmount = 0f;
			}
			else if (tempNeedRankExp == 0f)
			{
				_rankGague.fillAmount = 1f;
			}
			else
			{
				_rankGague.fillAmount = (float)_currentRankExp / (float)tempNeedRankExp;
			}

			ContentsViewBase._topUserInfo.RefreshData(new ItemType[0]);

			_acquireCreatureExp = msg.sweep_dungeon_result.gain_creature_exp;
			// Must run before the coroutines start, because ProcessLevelupDirection reads the
			// creature data set up here.
			InitializeCreatureLevelup();
			StartCoroutine(ProcessRankUpDirection());
			StartCoroutine(ProcessRewardCreatureStoneDirection());
			StartCoroutine(ProcessLevelupDirection());

			ContentsViewBase.GetView<MainUIView>(ViewNo.MainUIView).RefreshUserInfo();
		}

		/// <summary>
		/// Caches label and object references for the rank, reward and event rows. The token icon
		/// is an optional child of the token label and stays null if absent. Done closes the popup,
		/// which in turn runs MyEndFunction.
		/// </summary>
		public void RewardInit()
		{
			_rankLabel = GetPart<UILabel>(Parts.Txt_Rank);
			_rankGague = GetPart<UISprite>(Parts.Img_ExpGague);
			_nextRankExpLabel = GetPart<UILabel>(Parts.Txt_NextRankExp);
			_ccquireRankExpLabel = GetPart<UILabel>(Parts.Txt_RewardExp);
			_ccquireGoldLabel = GetPart<UILabel>(Parts.Txt_RewardGold);
			_eventGoldValue = GetPart<UILabel>(Parts.Txt_Event01_Value);
			_eventGoldTitle = GetPart<GameObject>(Parts.Txt_Event01);
			_eventGoldIcon = GetPart<GameObject>(Parts.Img_Event01);
			_eventExpValue = GetPart<UILabel>(Parts.Txt_Event02_Value);
			_eventExpTitle = GetPart<GameObject>(Parts.Txt_Event02);
			_eventExpIcon = GetPart<GameObject>(Parts.Img_Event02);
			_token = GetPart<UILabel>(Parts.Txt_RewardToken);
			_tokenOpbject = _token.gameObject;
			Transform tokenAndCrystalImgPart = _token.transform.FindChild("01_Img_IconGold");
			if (tokenAndCrystalImgPart != null)
			{
				_tokenAndCrystalImg = tokenAndCrystalImgPart.GetComponent<UISprite>();
			}

			_doneButton = GetPart<UIButton>(Parts.Btn_Done);
			EventDelegate.Add(_doneButton.onClick, ClosePopup);
		}

		/// <summary>
		/// The four portraits are added in formation order, so index i lines up with deck slot i in
		/// InitializeCreatureLevelup, ProcessLevelupDirection and MyEndFunction.
		/// </summary>
		public void RewardLevelUpInit()
		{
			_rewardCreatureLevelUp.Add(GetPart<RewardCreatureLevelup>(Parts.CreaturePortrait01));
			_rewardCreatureLevelUp.Add(GetPart<RewardCreatureLevelup>(Parts.CreaturePortrait02));
			_rewardCreatureLevelUp.Add(GetPart<RewardCreatureLevelup>(Parts.CreaturePortrait03));
			_rewardCreatureLevelUp.Add(GetPart<RewardCreatureLevelup>(Parts.CreaturePortrait04));
		}

		/// <summary>
		/// Each child of the stone group is one slot, reset to the empty portrait. Child 0 holds
		/// the icon sprite and its RewardCreatureStone, and child 1 is the count label. The three
		/// lists stay index-aligned and start hidden.
		/// </summary>
		public void RewardCreatureInit()
		{
			Transform tempTransform = GetPart<Transform>(Parts.Group_CreatureStoneList);

			for (int i = 0; i < tempTransform.childCount; i++)
			{
				_rewardCreaturePortraitSlotList.Add(tempTransform.GetChild(i).GetComponent<UISprite>());
			}

			for (int i = 0; i < _rewardCreaturePortraitSlotList.Count; i++)
			{
				Util.ATLAS.ChangeAtlasWithSprite(_rewardCreaturePortraitSlotList[i], "PortraitAtlas_01", "img_contents_portrait_empty");
				UISprite tempSprite = _rewardCreaturePortraitSlotList[i].transform.GetChild(0).GetComponent<UISprite>();
				tempSprite.gameObject.SetActive(false);
				_RewardCreatureStoneImages.Add(tempSprite);

				RewardCreatureStone tempRewardCreatureStone = _rewardCreaturePortraitSlotList[i].transform.GetChild(0).GetComponent<RewardCreatureStone>();
				_rewardCreatureStone.Add(tempRewardCreatureStone);
			}

			for (int i = 0; i < _rewardCreaturePortraitSlotList.Count; i++)
			{
				UILabel tempValue = _rewardCreaturePortraitSlotList[i].transform.GetChild(1).GetComponent<UILabel>();
				tempValue.gameObject.SetActive(false);
				_rewardCreatureValue.Add(tempValue);
			}
		}

		/// <summary>
		/// Waits 0.5 s, then starts each filled slot's animation 0.15 s apart. It then polls every
		/// frame until the finished count equals either the number of reward entries or the number
		/// of slots.
		/// </summary>
		private IEnumerator ProcessRewardCreatureStoneDirection()
		{
			yield return new WaitForSeconds(0.5f);

			RewardCreatureStone rewardStone = null;

			for (int iLoop = 0; iLoop < _rewardDataList.Count; iLoop++)
			{
				if (_RewardCreatureStoneImages.Count > iLoop)
				{
					rewardStone = _RewardCreatureStoneImages[iLoop].GetComponent<RewardCreatureStone>();
					StartCoroutine(rewardStone.RunAcquireCreatureDirection());
				}

				yield return new WaitForSeconds(_resultStoneMoveDelay);
			}

			int completeCount = 0;
			while (true)
			{
				for (int i = 0; i < _RewardCreatureStoneImages.Count; i++)
				{
					rewardStone = _RewardCreatureStoneImages[i].GetComponent<RewardCreatureStone>();
					if (rewardStone.isCompleteDirection)
					{
						completeCount++;
						rewardStone.isCompleteDirection = false;   //이중 체크 방지
					}
				}
				if ((completeCount == _rewardDataList.Count) || (completeCount == _RewardCreatureStoneImages.Count))
				{
					break;
				}
				yield return null;
			}
		}

		/// <summary>
		/// Assumes _rewardCreatureLevelUp has at least as many entries as creaturesInDeck. Empty
		/// deck slots hide their portrait, and filled ones get the creature's data and the sweep's
		/// creature experience.
		/// </summary>
		public void InitializeCreatureLevelup()
		{
			for (int i = 0; i < FormationDeck.current.creaturesInDeck.Length; i++)
			{
				if (FormationDeck.current.creaturesInDeck[i] == null)
				{
					_rewardCreatureLevelUp[i].gameObject.SetActive(false);
				}
				else
				{
					_rewardCreatureLevelUp[i].Init();
					_rewardCreatureLevelUp[i].InitializeCreatureData(FormationDeck.current.GetCreatureData((Formation)i), null);
					// Passes _loopCalcValue by ref, so the portrait uses the same per-frame step
					// as the rank gauge.
					_rewardCreatureLevelUp[i].SetAcquireCreatureExp(ref _loopCalcValue, _acquireCreatureExp);

					for (int j = 0; j < _levelupCreature.Count; j++)
					{
						// Only creatures in the server's level-up list are activated and prepared
						// for a level-up animation.
						if (_rewardCreatureLevelUp[i].creatureData.creatureId == _levelupCreature[j].creature_id)
						{
							_rewardCreatureLevelUp[i].gameObject.SetActive(true);
							_rewardCreatureLevelUp[i].PrepareLevelUp(_levelupCreature[j], GSingleton<StorageDungeon>.instance.currentDungeonNo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts the level-up animation for each deck creature in the level-up list and counts
		/// them. It then waits until the same number report isCompleteLevelup, recounting from zero
		/// each frame. With no level-ups, both counts are 0 and it finishes at once.
		/// </summary>
		private IEnumerator ProcessLevelupDirection()
		{
			int levelUpCreatureCount = 0;
			for (Formation formation = Formation.Leader; formation < Formation.Max; ++formation)
			{
				for (int i = 0; i < _levelupCreature.Count; i++)
				{
					// A portrait with no creature data cannot match any entry, so the inner loop
					// ends early.
					if (_rewardCreatureLevelUp[(int)formation].creatureData == null)
					{
						break;
					}

					if (_rewardCreatureLevelUp[(int)formation].creatureData.creatureId == _levelupCreature[i].creature_id)
					{
						StartCoroutine(_rewardCreatureLevelUp[(int)formation].RunLevelUpDirection());
						levelUpCreatureCount++;
					}
				}
			}

			int completeCount = 0;

			while (true)
			{
				completeCount = 0;
				for (Formation formation = Formation.Leader; formation < Formation.Max; ++formation)
				{
					for (int i = 0; i < _levelupCreature.Count; i++)
					{
						if (_rewardCreatureLevelUp[(int)formation].creatureData == null)
						{
							break;
						}
						if (_rewardCreatureLevelUp[(int)formation].creatureData.creatureId == _levelupCreature[i].creature_id &&
							_rewardCreatureLevelUp[(int)formation].isCompleteLevelup)
						{
							completeCount++;
						}
					}
				}

				if (completeCount == levelUpCreatureCount)
				{
					break;
				}

				yield return null;
			}

			// Set only after every started level-up animation has finished.
			_creature_levelup_check = true;
		}

		/// <summary>
		/// Fills the rank gauge step by step over several frames, carrying overflow into the next
		/// rank whenever a requirement is met. At the end it commits the result through
		/// CompleteRankUpDirection.
		/// </summary>
		private IEnumerator ProcessRankUpDirection()		//유저 랭크업
		{
			// Already at the top rank: the gauge shows full, and the controls unlock after 0.5 s
			// without any animation.
			if (TableUserRank.GetNextExp(_currentRank) == 0)
			{
				_rankGague.fillAmount = 1f;
				_rankLabel.text = _currentRank.ToString();
				_nextRankExpLabel.text = TableUserRank.GetNextExp(_currentRank).ToString();
				_isCompleteExpDirection = true;

				yield return new WaitForSeconds(0.5f);

				ContentsViewBase._backController.isNotBackKey = false;
				_doneButton.isEnabled = true;
				yield break;
			}
			int loopValue = (int)_loopCalcValue;
			if (loopValue <= 0)
			{
				loopValue = 1;
			}
			bool isLoop = true;
			int tempCurrentRank = _currentRank;
			long tempCurrentRankExp = 0L;
			long tempAcquireRankExp = 0L;
			long tempUsedAcquireRankExp = 0L;

			while (isLoop)
			{
				// Adds one step to the experience gained toward the current rank. If the total
				// would pass the gain, the step is trimmed and this is the last frame. Example:
				// gain 100, step 40 gives 40, 80, then 120 trimmed to 100.
				tempAcquireRankExp += loopValue;
				if (tempAcquireRankExp + tempUsedAcquireRankExp > _acquireRankExp)
				{
					tempAcquireRankExp -= tempAcquireRankExp + tempUsedAcquireRankExp - _acquireRankExp;
					isLoop = false;
				}

				float expRate = 0f;

				if (TableUserRank.GetNextExp(tempCurrentRank) == 0)
				{
					expRate = 1f;
					isLoop = false;
				}
				else
				{
					tempCurrentRankExp = _currentRankExp + tempAcquireRankExp;

					// On reaching the requirement, the remainder becomes the new base exp, the
					// experience spent so far moves into tempUsedAcquireRankExp, and the rank goes
					// up by one.
					if (tempCurrentRankExp >= TableUserRank.GetNextExp(tempCurrentRank))
					{
						_currentRankExp = tempCurrentRankExp - TableUserRank.GetNextExp(tempCurrentRank);

						tempUsedAcquireRankExp += tempAcquireRankExp;
						tempAcquireRankExp = 0;

						tempCurrentRank++;
						tempCurrentRankExp = _currentRankExp;

						GSingleton<DirectionFlags>.instance.ChageRankDirectionInfo((int)tempCurrentRank);
					}

					expRate = (float)((double)tempCurrentRankExp / TableUserRank.GetNextExp(tempCurrentRank));

					// A rate of 1 or more is drawn as an empty gauge.
					if (expRate >= 1f)
					{
						expRate = 0f;
					}
				}

				_rankGague.fillAmount = expRate;
				_rankLabel.text = tempCurrentRank.ToString();
				_nextRankExpLabel.text = TableUserRank.GetNextExp(tempCurrentRank).ToString();

				yield return null;

				// Ends the loop if _acquireRankExp was cleared while this coroutine waited, as
				// MyEndFunction does on close.
				if (_acquireRankExp <= 0)
				{
					isLoop = false;
				}
			}

			CompleteRankUpDirection(tempCurrentRank, tempCurrentRankExp);

			_isCompleteExpDirection = true;

			yield return null;
		}

		/// <summary>
		/// Commits the animated rank and exp to storage, clears the pending gain so MyEndFunction
		/// does not apply it again, and unlocks the back key and Done button.
		/// </summary>
		private void CompleteRankUpDirection(int levelup_rank, long levelup_exp)
		{
			_isCompleteExpDirection = true;
			_acquireRankExp = 0L;

			//계정 레벨업
			if (GSingleton<StorageUser>.instance.rank < levelup_rank)
			{
				_levelup_check = true;
			}

			GSingleton<StorageUser>.instance.rank = levelup_rank;
			GSingleton<StorageUser>.instance.exp = levelup_exp;

			ContentsViewBase.GetView<MainUIView>(ViewNo.MainUIView).RefreshUserInfo();
			ContentsViewBase._backController.isNotBackKey = false;
			_doneButton.isEnabled = true;
		}

		/// <summary>
		/// Forwards to the popup direction handler to show the rank-up direction.
		/// </summary>
		public void SetRankUpPopUp()
		{
			MonoSingleton<UIPopupDirectionHandler>.instance.RankUpDirection();
		}
	}
}
