/*
 * Lets the player give their own creatures to a guild member's level-up request. SetPopup shows
 * the request: sender, guild rank, message, age, progress and the requested creature. OpenPopup
 * attaches a filtered creature inventory, resets the selection slots and turns off the deck of the
 * top open view, and ClosePopup turns that deck back on. SelectCreature toggles inventory picks
 * into numbered slots, and Update enables the send button only while a slot is filled. Sending
 * goes through a confirmation popup, then SendRequest, then ResponseSupportCreatureUpgrade. That
 * response removes the given creatures locally, refreshes the views that show them, and closes the
 * popup. _inventory.selectedCreatureIds and _selectCreatureIdList have to hold the same creatures.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Util;

namespace Creatures
{
	public class LevelUpSupportPopup : PopupBase
	{
		private enum Parts
		{
			InventoryPosition,
			BaseCreatureInfo,
			DonationGage,
			DonationCount,
			RequestUserName,
			SendButton,
			SupportList,
			GuildMemberLevelIcon,
			Message,
			Time,
			NoData = 55
		}

		private enum CreatureInfoParts
		{
			PortraitPos,
			AnimationPortraitPos
		}

		private string _normalButtonSprite = string.Empty;

		private string _disableButtonSprite = string.Empty;

		/// <summary>
		/// Number of selection slots, read from the table in OnInitialize. The slots are numbered
		/// from 1 up to this value.
		/// </summary>
		private int _maxFeedingCount = -1;

		private GameObject _creatureInfoGroup;

		private UILabel _donationCount;

		private UISlider _donationGage;

		private UILabel _requestUserName;

		private UIButton _SendButton;

		private GameObject _supportList;

		private UISprite _guildMemberLevelIcon;

		private UILabel _requestMessage;

		private UILabel _writeTime;

		/// <summary>
		/// Maps a slot number to the creature id placed in it. A missing key means the slot is
		/// free.
		/// </summary>
		private Dictionary<int, int> _selectCreatureIdList = new Dictionary<int, int>();

		/// <summary>
		/// Maps a slot number to its portrait UI in the support list. It is filled once in
		/// OnInitialize.
		/// </summary>
		private Dictionary<int, ParentPortraitUI> _selectPortraitList = new Dictionary<int, ParentPortraitUI>();

		private GameObject _noDataGObject;

		private IconPortrait _portrait;

		private Transform _animationPortraitParent;

		private AnimationPortrait _animationCreature;

		private string _normalSpriteName = string.Empty;

		private string _disableSpriteName = string.Empty;

		private CreatureInventoryPopup _inventory;

		private bool _isDeckView;

		private CreatureData _selectCreature;

		private RequestData _requestData;

		public override void OnInitialize()
		{
			_creatureInfoGroup = GetPart<GameObject>(Parts.BaseCreatureInfo);
			_donationCount = GetPart<UILabel>(Parts.DonationCount);
			_donationGage = GetPart<UISlider>(Parts.DonationGage);
			_requestUserName = GetPart<UILabel>(Parts.RequestUserName);
			_SendButton = GetPart<UIButton>(Parts.SendButton);
			EventDelegate.Add(_SendButton.onClick, OpenCheckPopup);
			_supportList = GetPart<GameObject>(Parts.SupportList);
			_guildMemberLevelIcon = GetPart<UISprite>(Parts.GuildMemberLevelIcon);
			_requestMessage = GetPart<UILabel>(Parts.Message);
			_writeTime = GetPart<UILabel>(Parts.Time);
			_normalSpriteName = _SendButton.normalSprite;
			_disableSpriteName = _SendButton.disabledSprite;
			_maxFeedingCount = TableInitData.GetGuildEnforceSupportMaxCount();
			// The portrait is created once, under the first child of the creature info group. The
			// second child holds the animated portrait.
			if (null == _portrait)
			{
				GameObject gameObject = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", UI.GetUIChildList<Transform>(_creatureInfoGroup)[0]);
				_portrait = gameObject.GetComponent<IconPortrait>();
			}
			_portrait.gameObject.SetActive(false);
			_animationPortraitParent = UI.GetUIChildList<Transform>(_creatureInfoGroup)[1];
			// Support list child i becomes slot i, starting at 1, so child 0 is not used as a
			// slot.
			for (int i = 1; i <= _maxFeedingCount; i++)
			{
				GameObject parentObject = UI.GetUIChildList<GameObject>(_supportList)[i];
				_selectPortraitList.Add(i, new ParentPortraitUI(parentObject));
			}
			_noDataGObject = GetPart<GameObject>(Parts.NoData);
			_noDataGObject.SetActive(false);
		}

		public override void OpenPopup(bool isIndependent = true)
		{
			base.OpenPopup(isIndependent);
			// The inventory is attached on every open. It hides creatures of the listed types and
			// sends each portrait tap to SelectCreature.
			_inventory = (CreatureInventoryPopup)AddAttachUI(AttachUINo.CreatureInventoryPopup, GetPart<Transform>(Parts.InventoryPosition));
			_inventory.RefreshInventory();
			_inventory.EnableAllPortrait();
			List<int> hideCreatureIds = _inventory.GetHideCreatureIds(-1, InvenHideType.Upgrade, InvenHideType.Equipped, InvenHideType.MaxLevel, InvenHideType.Lock);
			_inventory.SetInvenType(true, hideCreatureIds.ToArray());
			_inventory.SetPortraitFunc(SelectCreature);
			_inventory.RefreshAllDeckWithCheckState();
			_inventory.ResetPosition();
			_normalButtonSprite = _SendButton.normalSprite;
			_disableButtonSprite = _SendButton.disabledSprite;
			// Clears the slot map and the slot portraits, so every open starts with empty slots.
			_selectCreature = null;
			_selectCreatureIdList.Clear();
			for (int i = 1; i <= _maxFeedingCount; i++)
			{
				_selectPortraitList[i].RemovePortrait();
			}
			if (_inventory.creatureIds.Count == 0)
			{
				_noDataGObject.SetActive(true);
			}
			else
			{
				_noDataGObject.SetActive(false);
			}
			// The deck of the top open view is hidden while this popup is shown. ClosePopup runs
			// the same switch to show it again.
			if (ContentsViewBase.openViewList.Count > 0)
			{
				ViewNo viewNo = ContentsViewBase.openViewList[ContentsViewBase.openViewList.Count - 1].viewNo;
				switch (viewNo)
				{
				case ViewNo.Creature:
					ContentsViewBase.GetView<CreatureContentsView>(viewNo).DeckOff();
					break;
				case ViewNo.ChallengeArenaView:
					ContentsViewBase.GetView<ChallengeArenaView>(viewNo).DeckOff();
					break;
				case ViewNo.SupporterSelectListViewer:
					ContentsViewBase.GetView<SupporterSelectListViewer>(viewNo).DeckOff();
					break;
				case ViewNo.ChallengeTowerView:
					ContentsViewBase.GetView<ChallengeTowerView>(viewNo).DeckOff();
					break;
				}
			}
		}

		public void SetPopup(RequestData data)
		{
			_requestData = data;
			_requestUserName.text = data._userName;
			// The icon sprite name ends with the guild rank's enum name in lower case. With no
			// rank, the icon is blank.
			if (data._guildMemberLevel > GuildMemberLevel.None)
			{
				_guildMemberLevelIcon.spriteName = "icon_guild_member_class_" + data._guildMemberLevel.ToString().ToLower();
			}
			else
			{
				_guildMemberLevelIcon.spriteName = string.Empty;
			}
			_requestMessage.text = data._requestMessage;
			DateTime now = DateTime.Now;
			// The span comes to about _writeTime seconds. It is shown in days, else in hours, else
			// in minutes. For example, 5400 seconds has 0 days and 1 hour, so "HoursAgo" is shown
			// with 1.
			TimeSpan timeSpan = now.Subtract(DateTime.Now.AddSeconds(-data._writeTime));
			if (timeSpan.Days > 0)
			{
				_writeTime.text = Localize.GetLocalizeText("DaysAgo", timeSpan.Days);
			}
			else if (timeSpan.Hours > 0)
			{
				_writeTime.text = Localize.GetLocalizeText("HoursAgo", timeSpan.Hours);
			}
			else
			{
				_writeTime.text = Localize.GetLocalizeText("MinsAgo", timeSpan.Minutes);
			}
			int guildEnforceRequestMaxCount = TableInitData.GetGuildEnforceRequestMaxCount();
			_donationCount.text = $"{data._requestCount}/{guildEnforceRequestMaxCount}";
			// For example, 3 donations of a maximum of 5 gives a gauge value of 0.6.
			_donationGage.value = (float)data._requestCount / (float)guildEnforceRequestMaxCount;
			// The CreatureData returned for the requested creature also fills the animated
			// portrait.
			CreatureData data2 = _portrait.SetPortraitFromTableIndex(data._creatureId);
			RefreshCreatureInfo(data2);
		}

		public override void ClosePopup()
		{
			if (ContentsViewBase.openViewList.Count > 0)
			{
				ViewNo viewNo = ContentsViewBase.openViewList[ContentsViewBase.openViewList.Count - 1].viewNo;
				switch (viewNo)
				{
				case ViewNo.Creature:
					ContentsViewBase.GetView<CreatureContentsView>(viewNo).DeckOn();
					break;
				case ViewNo.ChallengeArenaView:
					ContentsViewBase.GetView<ChallengeArenaView>(viewNo).DeckOn();
					break;
				case ViewNo.SupporterSelectListViewer:
					ContentsViewBase.GetView<SupporterSelectListViewer>(viewNo).DeckOn();
					break;
				case ViewNo.ChallengeTowerView:
					ContentsViewBase.GetView<ChallengeTowerView>(viewNo).DeckOn();
					break;
				}
			}
			base.ClosePopup();
		}

		/// <summary>
		/// Runs every frame, so the send button follows the selection. It is enabled only while at
		/// least one slot holds a creature, which overrides the enabling in RefreshCreatureInfo.
		/// </summary>
		public void Update()
		{
			if (0 >= _selectCreatureIdList.Count)
			{
				_SendButton.enabled = false;
				_SendButton.normalSprite = _disableSpriteName;
			}
			else
			{
				_SendButton.enabled = true;
				_SendButton.normalSprite = _normalSpriteName;
			}
		}

		/// <summary>
		/// Toggles the tapped inventory portrait. Portraits in the Equipped state or a later one
		/// are ignored. Deselecting removes the creature from the inventory list and from the slot
		/// holding it. Selecting is refused once the maximum is reached, and otherwise uses the
		/// lowest free slot. For example, with slots 1 and 3 filled, the creature goes into slot 2.
		/// </summary>
		public void SelectCreature()
		{
			if (!(PortraitBase.current == null))
			{
				if (PortraitBase.current.state >= PortraitState.Equipped)
				{
					return;
				}
				if (_inventory.selectedCreatureIds.Contains(PortraitBase.current.creatureId))
				{
					_inventory.selectedCreatureIds.Remove(PortraitBase.current.creatureId);
					PortraitBase.current.SelectSlot(false);
					for (int i = 1; i <= _maxFeedingCount; i++)
					{
						if (_selectCreatureIdList.ContainsKey(i) && _selectCreatureIdList[i] == PortraitBase.current.creatureId)
						{
							_selectPortraitList[i].RemovePortrait();
							_selectCreatureIdList.Remove(i);
							break;
						}
					}
				}
				else
				{
					if (_inventory.selectedCreatureIds.Count >= _maxFeedingCount)
					{
						return;
					}
					_inventory.selectedCreatureIds.Add(PortraitBase.current.creatureId);
					PortraitBase.current.SelectSlot(true);
					// The count check above leaves a free slot here, as long as both selection
					// collections hold the same creatures.
					int num = 0;
					for (int j = 1; j <= _maxFeedingCount; j++)
					{
						if (!_selectCreatureIdList.ContainsKey(j))
						{
							_selectCreatureIdList.Add(j, PortraitBase.current.creatureId);
							num = j;
							break;
						}
					}
					_selectPortraitList[num].SetPortrait(ItemType.Creature, PortraitBase.current.creatureTableIndex, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, base.gameObject.layer, false);
				}
			}
		}

		private void RefreshCreatureInfo(CreatureData creatureData)
		{
			_portrait.SetPortrait(creatureData);
			_portrait.gameObject.SetActive(true);
			if (null == _animationCreature)
			{
				GameObject gameObject = ResourceLoader.CreatePrefab("UI/", "AnimationPortrait.prefab", _animationPortraitParent);
				_animationCreature = gameObject.GetComponent<AnimationPortrait>();
			}
			_animationCreature.SetPortrait(creatureData);
			_animationCreature.SetCreaturePrefabScale(new Vector3(0.8f, 0.8f, 0.8f));
			_animationCreature.gameObject.SetActive(true);
			_SendButton.enabled = true;
			_SendButton.GetComponent<UISprite>().spriteName = _normalButtonSprite;
		}

		/// <summary>
		/// The confirmation popup shows each selected creature in order, at positions 0, 1, 2 and
		/// so on.
		/// </summary>
		private void OpenCheckPopup()
		{
			PortraitPopup portraitPopup = (PortraitPopup)GetPopup(PopupUINo.PortraitLargePopup);
			portraitPopup.OpenPopup();
			portraitPopup.SetConfirmationFunc(SendRequest);
			portraitPopup.SetPopupLabel("Title_DonationCreature", "Cont_CautionRequestLvUp1", string.Empty, true);
			int num = 0;
			for (int i = 0; i < _inventory.selectedCreatureIds.Count; i++)
			{
				portraitPopup.SetPortraitFromMyCreature(_inventory.selectedCreatureIds[i], num);
				num++;
			}
		}

		private void SendRequest()
		{
			creatures.Request request = new creatures.Request();
			request.support_creature_info = new creatures.Request.SupportCreatureInfo();
			request.support_creature_info.creature_ids = new List<int>();
			// If any selected creature is locked, nothing is sent and a lock message appears.
			for (int i = 0; i < _inventory.selectedCreatureIds.Count; i++)
			{
				if (GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_inventory.selectedCreatureIds[i]).isLock)
				{
					InstancePopup.OpenAndSetPopup("LockCreature_Plural");
					return;
				}
				request.support_creature_info.creature_ids.Add(_inventory.selectedCreatureIds[i]);
			}
			request.support_creature_info.chat_id = _requestData._chatId;
			request.support_creature_info.target_user_id = _requestData.userId;
			SendGameServer(creatures.C2S_Command.SUPPORT_CREATURE_UPGRADE, request, ResponseSupportCreatureUpgrade);
		}

		private void ResponseSupportCreatureUpgrade(creatures.Response msg)
		{
			// The given creatures are removed from the sort list and the inventory, and the sort
			// list is then re-sorted with the player's last sort type and order.
			for (int i = 0; i < _inventory.selectedCreatureIds.Count; i++)
			{
				GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_inventory.selectedCreatureIds[i]));
				GSingleton<StorageUser>.instance.invenCreatures.Remove(_inventory.selectedCreatureIds[i]);
			}
			GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(GSingleton<StorageUser>.instance.lastSortType, GSingleton<StorageUser>.instance.lastSortOrder));
			// Only the views that can show the given creatures are refreshed: the upgrade request
			// view, an open guild chat and the creature view.
			if (ContentsViewBase.currentView.viewNo == ViewNo.GuildRequestUpgradeView)
			{
				GuildLevelUpRequest guildLevelUpRequest = (GuildLevelUpRequest)ContentsViewBase.GetView(ViewNo.GuildRequestUpgradeView);
				guildLevelUpRequest.SetViewState(GSingleton<StorageUser>.instance.requestedCreatureId);
			}
			if (ContentsViewBase._chatView.isOpen)
			{
				ContentsViewBase._chatView.RefreshChat(ChattingViewType.GuildChat);
			}
			if (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.Creature))
			{
				((CreatureContentsView)ContentsViewBase.GetView(ViewNo.Creature)).OpenView();
			}
			ContentsViewBase._tabView.MenuIconRefresh();
			// Closing also turns the top view's deck back on.
			ClosePopup();
		}
	}
}
