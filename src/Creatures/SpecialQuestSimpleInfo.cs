/*
 * Shows one tier of a special achievement event: a title, up to four mission rows with progress
 * bars and counts, up to four reward slots, and a claim button. OnInitialize caches the widgets
 * once into parallel lists indexed by row. OnSetSimpleInfo then resets those widgets, fills them
 * from a SpecialQuestSimpleData and decides whether every mission is met. Clicking the button
 * sends the tier number to the server. ResponseReward applies the returned currencies and rewards,
 * lists them in a popup and, for gacha tickets, queues a direction popup that opens after that
 * popup closes.
 */
using System.Collections.Generic;
using UnityEngine;
using creatures;
namespace Creatures
{
	public class SpecialQuestSimpleInfo : SimpleInfoBase
	{
		/// <summary>
		/// Indexes passed to GetPart for the fixed widgets of this view; numbering starts at 1, and
		/// the four missions and four rewards take consecutive values.
		/// </summary>
		private enum Parts
		{
			Title = 1,
			Mission_01,
			Mission_02,
			Mission_03,
			Mission_04,
			Reward_01,
			Reward_02,
			Reward_03,
			Reward_04,
			RewardBtn,

		}

		private UILabel _title;
		/// <summary>
		/// Child indexes under each mission label: the progress container, the clear image and the
		/// placeholder shown when the row has no mission.
		/// </summary>
		private enum MissionParts
		{
			Progress = 0,
			Clear,
			NoMission,
        }
        /// <summary>
        /// The mission lists are parallel: entry i of each belongs to mission row i, because
        /// OnInitialize fills them all in the same order.
        /// </summary>
        private System.Collections.Generic.List<UILabel> _missionList = new System.Collections.Generic.List<UILabel>();
        private System.Collections.Generic.List<UISprite> _missionProgressBar = new System.Collections.Generic.List<UISprite>();
        private System.Collections.Generic.List<UILabel> _missionProgressCount = new System.Collections.Generic.List<UILabel>();
        private System.Collections.Generic.List<GameObject> _missionClear = new System.Collections.Generic.List<GameObject>();
        private System.Collections.Generic.List<GameObject> _missionNoMission = new System.Collections.Generic.List<GameObject>();
        /// <summary>
        /// Full width of a progress bar in pixels, read from the bars at setup and used as the 100%
        /// width when scaling each bar.
        /// </summary>
        private int _missionWidth;

        private enum ProgressParts
		{
			Bar = 1,
			Count,
		}

		private enum RewardParts
		{
			ItemPos = 0,
			PortraitPos,
			Mark,

		}

        /// <summary>
        /// Parallel per-slot lists: entry i of each belongs to reward slot i.
        /// </summary>
        private System.Collections.Generic.List<GameObject> _rewardList = new System.Collections.Generic.List<GameObject>();
        private System.Collections.Generic.List<Transform> _rewardPortraitPos = new System.Collections.Generic.List<Transform>();
        private System.Collections.Generic.List<Transform> _rewardItemPos = new System.Collections.Generic.List<Transform>();
        private System.Collections.Generic.List<GameObject> _rewardMark = new System.Collections.Generic.List<GameObject>();

        private UIButton _rewardBtn;
		private GameObject _rewardBtnEff;
		private enum RewardBtnParts
		{
			Eff = 1,
		}

		/// <summary>
		/// True only when every mission of the current data has reached its target; OnSetSimpleInfo
		/// recomputes it and OnClickReward checks it again before a claim.
		/// </summary>
		private bool _missionSuccess;
		private SpecialQuestSimpleData _simpledata;
		/// <summary>
		/// Gacha ticket rewards from the last claim, held until the reward popup closes and
		/// OpenDirectionPopup hands them on.
		/// </summary>
		private List<Response.Reward> _gachaList = new List<Response.Reward>();

		protected override void OnInitialize()
		{
			_title = GetPart<UILabel>(Parts.Title);

			_missionList.Add(GetPart<UILabel>(Parts.Mission_01));
			_missionList.Add(GetPart<UILabel>(Parts.Mission_02));
			_missionList.Add(GetPart<UILabel>(Parts.Mission_03));
			_missionList.Add(GetPart<UILabel>(Parts.Mission_04));
			// For each mission row, reach into its children for the progress bar, count label,
			// clear image and no-mission placeholder, in row order so the lists stay aligned.
			for(int i = 0; i < _missionList.Count; ++i)
			{
				GameObject obj = UI.GetUIChildList<GameObject>(_missionList[i].gameObject)[(int)MissionParts.Progress];
				_missionProgressBar.Add(UI.GetUIChildList<UISprite>(obj)[(int)ProgressParts.Bar]);
				_missionProgressCount.Add(UI.GetUIChildList<UILabel>(obj)[(int)ProgressParts.Count]);
				// Overwritten on each pass, so the width of the last row's bar is the one kept and
				// is applied to every row.
				_missionWidth = _missionProgressBar[i].width;

				_missionClear.Add(UI.GetUIChildList<GameObject>(_missionList[i].gameObject)[(int)MissionParts.Clear]);
				_missionNoMission.Add(UI.GetUIChildList<GameObject>(_missionList[i].gameObject)[(int)MissionParts.NoMission]);
				
				// Rows start out as empty until data fills them.
				_missionNoMission[i].SetActive(true);
			}

			// Every clear image gets the same atlas sprite once here; OnSetSimpleInfo does not
			// change it.
			for(int i = 0; i < _missionClear.Count; ++i)
			{
				UISprite img = _missionClear[i].GetComponent<UISprite>();
				Util.ATLAS.ChangeImageTextAtlas(img, "ui_dungeon_image_font_01", "icon_clear");
			}
			
			_rewardList.Add(GetPart<GameObject>(Parts.Reward_01));
			_rewardList.Add(GetPart<GameObject>(Parts.Reward_02));
			_rewardList.Add(GetPart<GameObject>(Parts.Reward_03));
			_rewardList.Add(GetPart<GameObject>(Parts.Reward_04));
			// Reward slots start hidden and are shown only for rewards present in the data.
			for(int i = 0; i < _rewardList.Count; ++i)
			{
				_rewardPortraitPos.Add(UI.GetUIChildList<Transform>(_rewardList[i])[(int)RewardParts.PortraitPos]);
				_rewardItemPos.Add(UI.GetUIChildList<Transform>(_rewardList[i])[(int)RewardParts.ItemPos]);
				_rewardMark.Add(UI.GetUIChildList<GameObject>(_rewardList[i])[(int)RewardParts.Mark]);
				_rewardList[i].SetActive(false);
			}

			_rewardBtn = GetPart<UIButton>(Parts.RewardBtn);
			_rewardBtnEff = UI.GetUIChildList<GameObject>(_rewardBtn.gameObject)[(int)RewardBtnParts.Eff];
			_rewardBtnEff.SetActive(false);

			EventDelegate.Add(_rewardBtn.onClick, OnClickReward);
		}

		/// <summary>
		/// Returns the per-row widgets to their empty state so a row left from earlier data does
		/// not stay visible when new data has fewer missions or rewards: placeholders on, reward
		/// slots and received marks off, claim effect off.
		/// </summary>
		private void Initinfo()
		{
			for(int i = 0; i < _missionNoMission.Count; ++i)
			{
				_missionNoMission[i].SetActive(true);
			}

			for(int i = 0; i < _rewardList.Count; ++i)
			{
				_rewardList[i].SetActive(false);
				_rewardMark[i].SetActive(false);
			}
			_rewardBtnEff.SetActive(false);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			// The cast expects a SpecialQuestSimpleData; any other DataStructBase throws
			// InvalidCastException.
			_simpledata = (SpecialQuestSimpleData)data;

			_title.text = _simpledata._tierName;
			// Starts true and is cleared by any mission below its target, so a tier with no
			// missions counts as complete.
			_missionSuccess = true;			
			
			Initinfo();
			// Row i uses entry i of _achieveType, _achieveCondition, _achieveCount and
			// _maxAchieveCount; more than four missions would run past the four cached rows.
			for(int i = 0; i < _simpledata._achieveType.Count; ++i)
			{
				_missionNoMission[i].SetActive(false);
				string missionName = string.Empty;
				// The mission text is a format string from the quest table; the arguments passed
				// to it depend on the mission type.
				switch((SpecialQuestFunction)_simpledata._achieveType[i])
				{
				case SpecialQuestFunction.EsDungeonClear:
					string regionName = string.Empty;
					// For dungeon clears the condition is a dungeon number; the difficulty of its
					// region picks the localized difficulty word, and any other region type leaves
					// the word empty.
					switch(TableRegion.GetType(TableDungeon.GetRegionNo(_simpledata._achieveCondition[i])))
					{
					case RegionType.Normal:
						regionName = Localization.Get("DungeonNormal");
						break;
					case RegionType.Hard:
						regionName = Localization.Get("DungeonHard");
						break;
					case RegionType.Hell:
						regionName = Localization.Get("DungeonHell");
						break;
					}
					missionName = string.Format(TableSpecialQuest.GetQuestNameUI(_simpledata._achieveType[i]), 
						TableDungeon.GetDungeonName(_simpledata._achieveCondition[i]), regionName,
						_simpledata._maxAchieveCount[i]);
					break;
				case SpecialQuestFunction.CollectCreature:
					// For creature collection the condition goes through the grade-colour helper,
					// and the helper's result fills the first placeholder.
					missionName = string.Format(TableSpecialQuest.GetQuestNameUI(_simpledata._achieveType[i])	, Util.GameContents.GetCreatureGradeColorName(_simpledata._achieveCondition[i]) ,_simpledata._maxAchieveCount[i]);
					break;
				default:
					missionName = string.Format(TableSpecialQuest.GetQuestNameUI(_simpledata._achieveType[i])	, _simpledata._maxAchieveCount[i]);
					break;
				}

				_missionList[i].text = missionName;

				// No progress hides the bar entirely instead of drawing it at zero width.
				if(_simpledata._achieveCount[i] == 0)
				{
					_missionProgressBar[i].gameObject.SetActive(false);
				}
				else
				{
					_missionProgressBar[i].gameObject.SetActive(true);
					// Width is the achieved fraction of the full width, truncated: 3 of 4 with a
					// 200-pixel bar gives 150, while 5 of 4 would give 250 and is clamped back to
					// 200 below.
					_missionProgressBar[i].width = (int)((float)_simpledata._achieveCount[i] / (float)_simpledata._maxAchieveCount[i] * _missionWidth);
					if(_missionProgressBar[i].width > _missionWidth)
					{
						_missionProgressBar[i].width = _missionWidth;
					}
				}
				// The shown count is clamped the same way, so 5 of 4 displays as 4/4.
				int clearcount = _simpledata._achieveCount[i];
				if(clearcount > _simpledata._maxAchieveCount[i])
				{
					clearcount = _simpledata._maxAchieveCount[i];
				}
				_missionProgressCount[i].text = string.Format("{0}/{1}", clearcount, _simpledata._maxAchieveCount[i]);

				if(_simpledata._achieveCount[i] < _simpledata._maxAchieveCount[i])
				{
					_missionSuccess = false;
				}
			}
			
			// Reward slot i shows reward i; each slot's old icons are removed first because the
			// view can be refilled with different data.
			for(int i = 0; i < _simpledata._rewardList.Count; ++i)
			{
				_rewardList[i].SetActive(true);

				UI.RemoveAllChildObject(_rewardPortraitPos[i]);
				UI.RemoveAllChildObject(_rewardItemPos[i]);

				Response.EventReward evReward = _simpledata._rewardList[i];
				// Creatures and creature items use portrait prefabs at the portrait anchor; every
				// other type uses a sprite slot at the item anchor.
				switch((ItemType)evReward.item_type)
				{
				case ItemType.Creature:
					SetPortraitFromTable(_rewardPortraitPos[i], evReward.item_value, evReward.item_sub_value);
					break;
				case ItemType.CreatureItem:
					SetPortraitFromTableItem(_rewardPortraitPos[i], evReward.item_value);
					break;
				default:
					SetSlotFromSprite(_rewardItemPos[i], (ItemType)evReward.item_type, evReward.item_value);
					break;
				}
			}

			// Three states: already received shows every received mark with the button off; not
			// received with all missions met lights the effect and enables the button; otherwise
			// the button stays disabled.
			if(_simpledata._isRewardRecieve == true)
			{
				foreach(GameObject go in _rewardMark)
				{
					go.SetActive(true);
				}
				_rewardBtn.isEnabled = false;
			}
			else
			{
				if(_missionSuccess == true)
				{
					_rewardBtnEff.SetActive(true);
					_rewardBtn.isEnabled = true;
				}
				else
				{
					_rewardBtn.isEnabled = false;
				}
			}
		}

		/// <summary>
		/// Repeats the two checks behind the button's enabled state, then sends the claim request
		/// for this tier, with the reply routed to ResponseReward.
		/// </summary>
		private void OnClickReward()
		{
			if(_simpledata._isRewardRecieve == true)
			{
				return;
			}
			
			if(_missionSuccess == false)
			{
				return;
			}
			

			var req = new Request();
			req.special_achieve_event_reward_tier_no = _simpledata._tier;
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_SPECIAL_ACHIEVE_EVENT_REWARD, req, ResponseReward, true);
		}

		/// <summary>
		/// Handles the claim reply: locks the button and marks every slot as received, copies each
		/// currency total from the server into user storage, refreshes the top bar, then lists the
		/// rewards in a popup.
		/// </summary>
		private void ResponseReward(Response msg)
		{
			_rewardBtn.isEnabled = false;
			_rewardBtnEff.SetActive(false);
			foreach(GameObject go in _rewardMark)
			{
				go.SetActive(true);
			}

			// Totals are replaced with the server's values rather than added to, so the client
			// matches the server after the grant.
			GSingleton<StorageUser>.instance.gold = msg.server_gold;
			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			GSingleton<StorageUser>.instance.creaturePoint = msg.server_cp;
			GSingleton<StorageUser>.instance.actionPoint = msg.server_ap;
			GSingleton<StorageUser>.instance.battlePoint = msg.server_bp;
			GSingleton<StorageUser>.instance.sweep_ticket = msg.server_sweep_ticket;
			GSingleton<StorageUser>.instance.guildPoint = msg.server_guild_point;
			GSingleton<StorageUser>.instance.token = msg.server_token;
			GSingleton<StorageUser>.instance.guildRaidPoint = msg.server_raid_point;
			GSingleton<StorageUser>.instance.crystal = msg.server_crystal;
			GSingleton<StorageUser>.instance.adventPoint = msg.server_advent_point;

			ContentsViewBase._topUserInfo.RefreshData();

			PortraitPopup popup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
			popup.OpenPopup();
			popup.SetPopupLabel("Title_Notice", "Cont_GetReward_ThankYou", string.Empty);
			
			ItemType itemtype = ItemType.None;
			// Reward i goes into popup slot i; each reward is also added to user storage whatever
			// its type.
			for (int i = 0; i < msg.rewards.Count; ++i)
			{
				itemtype = (ItemType)msg.rewards[i].type;
				
				switch (itemtype)
				{
				case ItemType.Creature:
					popup.SetPortraitFromTable(msg.rewards[i].creature.creature_data_id, i, false);
					break;
				case ItemType.CreatureItem:
					popup.SetPortraitFromTableItem(msg.rewards[i].item.item_data_id, i, false);
					break;
				case ItemType.GachaTicket:
					popup.SetSlotFromSprite(itemtype, msg.rewards[i].value, i, false);
					// Gacha tickets of either kind are collected, and the direction popup is
					// chained to run when the reward popup closes.
					_gachaList.Add(msg.rewards[i]);
					popup.SetCloseAfterFunc(OpenDirectionPopup);
					break;
				case ItemType.ItemGachaTicket:
					popup.SetSlotFromSprite(itemtype, msg.rewards[i].value, i, false);
					_gachaList.Add(msg.rewards[i]);
					popup.SetCloseAfterFunc(OpenDirectionPopup);
					break;
				default:
					popup.SetSlotFromSprite(itemtype, msg.rewards[i].value, i, false);
					break;
				}
				GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
			}

			// After the claim, the purchase event popup is asked to request its event info again.
			PurchaseEventPopup eventpopup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
			eventpopup.RequestEventInfo();
		}
		
		/// <summary>
		/// Runs after the reward popup closes and does nothing when no tickets are queued;
		/// otherwise it passes the tickets to the direction popup and empties the queue so a later
		/// claim starts fresh.
		/// </summary>
		private void OpenDirectionPopup()
		{
			if(_gachaList.Count == 0)
			{
				return;
			}
			
			GachaTicketDirectionPopup popup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
			popup.OpenDirection(_gachaList, true);
			
			_gachaList.Clear();
		}

		/// <summary>
		/// Creates a sprite slot prefab under trnPos and sets it to show the given item type and
		/// value.
		/// </summary>
		private void SetSlotFromSprite(Transform trnPos, ItemType itemtype, int value)
		{
			GameObject prefabObj = ResourceLoader.CreatePrefab("UI/", "SlotSprite.prefab", trnPos);
			SlotSprite slotSprite = prefabObj.GetComponent<SlotSprite>();

			slotSprite.SetSpriteSlot(itemtype, value);
		}

		/// <summary>
		/// Creates a creature portrait under trnPos from a creature table index; the reward's sub
		/// value arrives here as the level argument.
		/// </summary>
		private void SetPortraitFromTable(Transform trnPos, int creatureTableIndex, int creatureLevel)
		{
			GameObject prefabObj = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", trnPos);
			IconPortrait iconPortrait = prefabObj.GetComponent<IconPortrait>();

			iconPortrait.SetPortraitFromTableIndex(creatureTableIndex, true, creatureLevel);
		}

		/// <summary>
		/// Creates an item portrait under trnPos from an item table index, with the remaining
		/// arguments fixed.
		/// </summary>
		private void SetPortraitFromTableItem(Transform trnPos, int itemTableIndex)
		{
			GameObject prefabObj = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", trnPos);
			ItemPortrait itemPortrait = prefabObj.GetComponent<ItemPortrait>();

			itemPortrait.SetPortraitFromTableIndex(itemTableIndex, true, -1, 0, 0, 0, 0);
		}
	}
}
