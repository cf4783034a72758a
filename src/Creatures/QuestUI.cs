/*
 * Shows one main, sub or contents quest, chosen by QuestOpenPopup, using the main quest table row
 * that the stored tier points at: title, illustration, descriptions, progress gauge, reward slots
 * and a link button. A stored quest state of 3 or more counts as cleared; it enables the reward
 * button and fills the reward portraits. OnReward sends the claim. ResponseReward shows the
 * rewards in a portrait popup, copies server balances into StorageUser, and moves the stored quest
 * on to the linked row with progress reset. Gacha ticket rewards are queued and played by
 * DisableReceiveButton when the portrait popup is confirmed, just before this popup closes.
 */
using creatures;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class QuestSystemPopup : PopupBase
	{
		private enum Parts
		{
			Title = 1,
			DialogIllust,
			QuestDescription,
			QuestTargetDescription,
			MoveBtn,
			Progress,
			RewardList,
			RewardBtn,
			Clear
		}

		private enum ProgressParts
		{
			Gauge = 1,
			GaugeCount
		}

		private UILabel _title;

		private UISprite _dialogIllust;

		private UILabel _questDescription;

		private UILabel _QuestTargetDescription;

		private UIButton _linkBtn;

		private GameObject _progress;

		private UIButton _rewardBtn;

		private GameObject _clear;

		private UISprite _gauge;

		private UILabel _gaugeCount;

		/// <summary>
		/// Full gauge width read at initialization; the progress width is scaled against it.
		/// </summary>
		private int _gaugeWidth;

		private QuestType _questType;

		/// <summary>
		/// Compared against 3 throughout: below 3 is in progress, 3 or more is claimable.
		/// </summary>
		private int _questState;

		/// <summary>
		/// The stored tier, used as the main quest table key for all three quest types.
		/// </summary>
		private int _tableIndex;

		/// <summary>
		/// The row that becomes the new tier after a claim; a value of 0 or less also sets the
		/// quest state to 0.
		/// </summary>
		private int _linkedQuestNo;

		private ContentsType _linkType;

		private List<ParentPortraitUI> _rewardList = new List<ParentPortraitUI>();

		/// <summary>
		/// Filled by ResponseReward and drained by DisableReceiveButton.
		/// </summary>
		private List<creatures.Response.Reward> _gachaDirectionList = new List<creatures.Response.Reward>();

		public override void OnInitialize()
		{
			this._title = base.GetPart<UILabel>(Parts.Title);
			this._dialogIllust = base.GetPart<UISprite>(Parts.DialogIllust);
			this._questDescription = base.GetPart<UILabel>(Parts.QuestDescription);
			this._QuestTargetDescription = base.GetPart<UILabel>(Parts.QuestTargetDescription);
			this._linkBtn = base.GetPart<UIButton>(Parts.MoveBtn);
			EventDelegate.Add(this._linkBtn.onClick, new EventDelegate.Callback(this.OnGoLink));
			this._progress = base.GetPart<GameObject>(Parts.Progress);
			this._rewardBtn = base.GetPart<UIButton>(Parts.RewardBtn);
			EventDelegate.Add(this._rewardBtn.onClick, new EventDelegate.Callback(this.OnReward));
			this._clear = base.GetPart<GameObject>(Parts.Clear);
			this._clear.SetActive(false);
			UISprite component = this._clear.GetComponent<UISprite>();
			Util.ATLAS.ChangeImageTextAtlas(component, "ui_dungeon_image_font_01", "icon_clear");
			this._gauge = UI.GetUIChildList<UISprite>(this._progress)[1];
			// Captured before any resize, so it holds the sprite's full width.
			this._gaugeWidth = this._gauge.width;
			this._gaugeCount = UI.GetUIChildList<UILabel>(this._progress)[2];
			// Builds one ParentPortraitUI per child of the reward list part; reward j is later
			// shown in slot j.
			Dictionary<int, GameObject> uIChildList = UI.GetUIChildList<GameObject>(base.GetPart<GameObject>(Parts.RewardList));
			foreach (GameObject current in uIChildList.Values)
			{
				this._rewardList.Add(new ParentPortraitUI(current));
			}
		}

		public void QuestOpenPopup(QuestType type)
		{
			// The type must be set before OpenPopup, which reads it; calling OpenPopup directly
			// reuses the last type.
			this._questType = type;
			this.OpenPopup(false);
		}

		public override void OpenPopup(bool isOvelapped)
		{
			base.OpenPopup(isOvelapped);
			// For a type outside the switch, value stays 0 while _questState and _tableIndex keep
			// their previous values.
			int value = 0;
			switch (this._questType)
			{
			case QuestType.MainQuest:
				this._questState = GSingleton<StorageUser>.instance.mainQuestState;
				this._tableIndex = GSingleton<StorageUser>.instance.mainQuestProgress.tier;
				value = GSingleton<StorageUser>.instance.mainQuestProgress.value;
				break;
			case QuestType.SubQuest:
				this._questState = GSingleton<StorageUser>.instance.subQuestState;
				this._tableIndex = GSingleton<StorageUser>.instance.subQuestProgress.tier;
				value = GSingleton<StorageUser>.instance.subQuestProgress.value;
				break;
			case QuestType.ContentsQuest:
				this._questState = GSingleton<StorageUser>.instance.contentsQuestState;
				this._tableIndex = GSingleton<StorageUser>.instance.contentsQuestProgress.tier;
				value = GSingleton<StorageUser>.instance.contentsQuestProgress.value;
				break;
			}
			this._linkedQuestNo = TableMainQuest.GetLinkedQuestNo(this._tableIndex);
			this._title.text = TableMainQuest.GetName(this._tableIndex);
			Util.ATLAS.ChangeAtlasWithSprite(this._dialogIllust, TableMainQuest.GetQuestIllustAtlasName(this._tableIndex), TableMainQuest.GetQuestIllustName(this._tableIndex));
			this._questDescription.text = TableMainQuest.GetQuestDescription(this._tableIndex);
			this._QuestTargetDescription.text = TableMainQuest.GetQuestTargetDescription(this._tableIndex);
			this._linkType = TableMainQuest.GetContentsView(this._tableIndex);
			if (this._linkType == ContentsType.None)
			{
				this._linkBtn.gameObject.SetActive(false);
			}
			else
			{
				this._linkBtn.gameObject.SetActive(true);
			}
			int functionValue = TableMainQuest.GetFunctionValue(this._tableIndex);
			// A value of 0 hides the gauge sprite rather than sizing it to zero width.
			if (value == 0)
			{
				this._gauge.enabled = false;
			}
			else
			{
				this._gauge.enabled = true;
				// With value 3, functionValue 4 and a full width of 200, the width is 150; with
				// value 6 it would be 300, which the next check clamps to 200.
				this._gauge.width = (int)((float)value / (float)functionValue * (float)this._gaugeWidth);
				if (this._gauge.width > this._gaugeWidth)
				{
					this._gauge.width = this._gaugeWidth;
				}
			}
			this._gaugeCount.text = string.Format("{0}/{1}", value, functionValue);
			// Every slot is emptied and its child 10 hidden, so rewards from a previously shown
			// quest do not linger.
			for (int i = 0; i < this._rewardList.Count; i++)
			{
				this._rewardList[i].RemovePortrait();
				UI.GetUIChildList<GameObject>(this._rewardList[i]._parent)[10].SetActive(false);
			}
			List<ItemType> questRewardTypeList = TableMainQuest.GetQuestRewardTypeList(this._tableIndex);
			List<int> questRewardNoList = TableMainQuest.GetQuestRewardNoList(this._tableIndex);
			List<int> questRewardAmountList = TableMainQuest.GetQuestRewardAmountList(this._tableIndex);
			for (int j = 0; j < questRewardTypeList.Count; j++)
			{
				// Before clearing, a non-None reward only shows its slot's child 10, with no
				// portrait.
				if (this._questState < 3)
				{
					if (questRewardTypeList[j] == ItemType.None)
					{
						continue;
					}
					UI.GetUIChildList<GameObject>(this._rewardList[j]._parent)[10].SetActive(true);
				}
				else
				{
					switch (questRewardTypeList[j])
					{
					case ItemType.None:
						break;
					// Creature and ticket-like rewards pass the reward number with amount -1; the
					// default case passes -1 as the number and the amount instead.
					case ItemType.Creature:
					case ItemType.GachaTicket:
					case ItemType.ItemGachaTicket:
					case ItemType.CreatureItem:
						this._rewardList[j].SetPortrait(questRewardTypeList[j], questRewardNoList[j], -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, base.gameObject.layer, true);
						break;
					default:
						this._rewardList[j].SetPortrait(questRewardTypeList[j], -1, questRewardAmountList[j], PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, base.gameObject.layer, true);
						break;
					}
				}
			}
			// The clear marker and the reward button follow the same state threshold as the reward
			// slots.
			if (this._questState >= 3)
			{
				this._clear.SetActive(true);
				this._rewardBtn.isEnabled = true;
			}
			else
			{
				this._clear.SetActive(false);
				this._rewardBtn.isEnabled = false;
			}
		}

		private void OnGoLink()
		{
			if (this._linkType == ContentsType.None)
			{
				return;
			}
			// Only the dungeon clear view passes the row's function number; every other link type
			// passes 0.
			if (this._linkType == ContentsType.DungeonClearView)
			{
				MonoSingleton<QuestLinkController>.instance.GoLink(this._linkType, TableMainQuest.GetFunctionNo(this._tableIndex));
			}
			else
			{
				MonoSingleton<QuestLinkController>.instance.GoLink(this._linkType, 0);
			}
		}

		private void OnReward()
		{
			// Repeats the disabled-button rule, so the claim is never sent before the quest is
			// cleared.
			if (this._questState < 3)
			{
				return;
			}
			creatures.Request request = new creatures.Request();
			switch (this._questType)
			{
			case QuestType.MainQuest:
				request.quest_func = GSingleton<StorageUser>.instance.mainQuestProgress.tier;
				break;
			case QuestType.SubQuest:
				request.quest_func = GSingleton<StorageUser>.instance.subQuestProgress.tier;
				break;
			case QuestType.ContentsQuest:
				request.quest_func = GSingleton<StorageUser>.instance.contentsQuestProgress.tier;
				break;
			}
			base.SendGameServer(creatures.C2S_Command.RECEIVE_MAIN_QUEST_REWARD, request, new ResponseDelegate(this.ResponseReward), false);
		}

		private void ResponseReward(creatures.Response msg)
		{
			PortraitPopup portraitPopup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
			portraitPopup.OpenPopup(true);
			portraitPopup.SetPopupLabel("Title_GetReward", "Cont_GetPurchaseReward", string.Empty, false);
			// Confirming the portrait popup runs DisableReceiveButton, which plays queued gacha
			// directions and closes this popup.
			portraitPopup.SetConfirmationFunc(new EventDelegate.Callback(this.DisableReceiveButton));
			ItemType itemType = ItemType.None;
			for (int i = 0; i < msg.rewards.Count; i++)
			{
				itemType = (ItemType)msg.rewards[i].type;
				// User_Exp rewards get no slot and no AddReward; slot indexes follow response
				// positions, so a skipped reward leaves its index unused.
				if (itemType != ItemType.User_Exp)
				{
					switch (itemType)
					{
					case ItemType.Creature:
						portraitPopup.SetPortraitFromTable(msg.rewards[i].creature.creature_data_id, i, false);
						break;
					case ItemType.CreatureItem:
						portraitPopup.SetPortraitFromTableItem(msg.rewards[i].item.item_data_id, i, false);
						break;
					case ItemType.GachaTicket:
						portraitPopup.SetSlotFromSprite(itemType, msg.rewards[i].value, i, false);
						// A gacha ticket without creature data still gets a slot but skips both
						// the queue and AddReward.
						if (msg.rewards[i].creature == null)
						{
							Debug.LogError("PushEventRewardSimpleInof.cs > Reward creature is null.");
							continue;
						}
						else
						{
							this._gachaDirectionList.Add(msg.rewards[i]);
						}
						break;
					case ItemType.ItemGachaTicket:
						portraitPopup.SetSlotFromSprite(itemType, msg.rewards[i].value, i, false);
						if (msg.rewards[i].item == null)
						{
							Debug.LogError("PushEventRewardSimpleInof.cs > Reward creature is null.");
							continue;
						}
						else
						{
							this._gachaDirectionList.Add(msg.rewards[i]);
						}
						break;
					default:
						portraitPopup.SetSlotFromSprite(itemType, msg.rewards[i].value, i, false);
						break;
					}
					GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
				}
			}
			// Balances are overwritten with the server's totals rather than incremented.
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
			int value = 0;
			// A positive linked quest number sets the state to 1; otherwise the state becomes 0.
			if (this._linkedQuestNo > 0)
			{
				value = 1;
			}
			switch (this._questType)
			{
			case QuestType.MainQuest:
				GSingleton<StorageUser>.instance.mainQuestState = value;
				GSingleton<StorageUser>.instance.mainQuestProgress.tier = this._linkedQuestNo;
				GSingleton<StorageUser>.instance.mainQuestProgress.value = 0;
				break;
			case QuestType.SubQuest:
				GSingleton<StorageUser>.instance.subQuestState = value;
				GSingleton<StorageUser>.instance.subQuestProgress.tier = this._linkedQuestNo;
				GSingleton<StorageUser>.instance.subQuestProgress.value = 0;
				break;
			case QuestType.ContentsQuest:
				GSingleton<StorageUser>.instance.contentsQuestState = value;
				GSingleton<StorageUser>.instance.contentsQuestProgress.tier = this._linkedQuestNo;
				GSingleton<StorageUser>.instance.contentsQuestProgress.value = 0;
				break;
			}
			// Refreshes the guide mission mark, the top user info and the main view's right button
			// so they reflect the new quest state.
			GSingleton<StorageUser>.instance.UpdateGuidMissionNewMark();
			MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
			mainUIView.RefreshNewMark_GuideMission();
			ContentsViewBase._topUserInfo.RefreshData(new ItemType[0]);
			((MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView)).RefreshRightButton();
		}

		private void DisableReceiveButton()
		{
			if (this._gachaDirectionList.Count > 0)
			{
				PurchaseEventPopup purchaseEventPopup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
				// The purchase event popup is hidden before the gacha direction plays.
				purchaseEventPopup.gameObject.SetActive(false);
				GachaTicketDirectionPopup gachaTicketDirectionPopup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
				gachaTicketDirectionPopup.OpenDirection(this._gachaDirectionList, true);
				// Clearing the queue lets the next claim start with an empty list.
				this._gachaDirectionList.Clear();
			}
			this.ClosePopup();
		}
	}
}
