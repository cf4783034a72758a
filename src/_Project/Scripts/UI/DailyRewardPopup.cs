/*
 * Shows the daily attendance reward popup. OnInitialize reads the attendance table id, today's
 * first-login flag, the received-reward count and the VIP level from StorageUser. OpenPopup routes
 * both the Done button and the back key to DoneButtonClick, then fills one slot per attendance
 * day. On the first Done of the day, DoneButtonClick clears the first-login flag and opens a
 * PortraitPopup whose confirm callback is DoneButtonClick again. That second call takes the close
 * path and shuts both popups.
 */
#define OBFUSCATE
using UnityEngine;
using static Util;
using System.Collections.Generic;

namespace Creatures //DailyRewardPopup
{
	public class DailyRewardPopup : PopupBase
	{
		private UIButton _doneButton;
		private UIButton _infoButton;
		private UILocalize _dailyValue;
		private TableDailyRewardData _tableDailyReward;
		private bool _isFirstOpen;
		/// <summary>
		/// Zero-based slot index of today's reward, which equals the count of rewards already
		/// received.
		/// </summary>
		private int _checkDay;
		private int _vipLevel;

		/// <summary>
		/// Reward popup opened by the first DoneButtonClick and closed by the following one.
		/// </summary>
		private PortraitPopup _popup;
		/// <summary>
		/// Today's slot, kept so the delayed CheckIconDirection can find it.
		/// </summary>
		private ParentPortraitUI _toDayIcon;

		/// <summary>
		/// Indexes passed to GetPart: Portrait is 1, and DoneButton restarts at 3, so BottomLabel
		/// is 4 and InfoButton is 5.
		/// </summary>
		enum Parts
		{
			PopupTitle = 0,
			Portrait,
			DoneButton = 3,
			BottomLabel,
			InfoButton,
		}

		/// <summary>
		/// Keys into the per-slot dictionaries returned by UI.GetUIChildList.
		/// </summary>
		enum PortraitParts
		{
			CheckIcon = 2,
			Number = 10,
		}

		/// <summary>
		/// Slot i in this list shows day i + 1.
		/// </summary>
		private List<ParentPortraitUI> _parentPortraits = new List<ParentPortraitUI>();

		public override void OnInitialize()
		{
			var portraitParents = UI.GetUIChildList<GameObject>(GetPart<GameObject>(Parts.Portrait));
			foreach (var portrait in portraitParents.Values)
			{
				_parentPortraits.Add(
					new ParentPortraitUI(portrait));
			}

			_doneButton = GetPart<UIButton>(Parts.DoneButton);
			_infoButton = GetPart<UIButton>(Parts.InfoButton);
			_dailyValue = GetPart<UILocalize>(Parts.PopupTitle);

			_tableDailyReward = TableDailyReward.GetData(GSingleton<StorageUser>.instance.attendanceDataId);
			_isFirstOpen = GSingleton<StorageUser>.instance.isTodayFirstLogin;
			// Negative counts become 0; for example, 3 means slot 3 is today and the title reads
			// day 4.
			_checkDay = GSingleton<StorageUser>.instance.receivedLoginRewardCount <= 0 ? 0 : GSingleton<StorageUser>.instance.receivedLoginRewardCount;
			_vipLevel = GSingleton<StorageUser>.instance.vipLevel;
		}

		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);

			EventDelegate.Add(_doneButton.onClick, DoneButtonClick);

			ContentsViewBase._backController.isNotBackKey = true;
			if ((null != ContentsViewBase._backController))
				ContentsViewBase._backController.SetBackDelegate(DoneButtonClick);

			HideCancelButton(true);

			RefreshPopup();

		}

		private void RefreshPopup()
		{
			// For example, _checkDay 2 puts day 3 in the title.
			int setDay = _checkDay + 1;
			_dailyValue.ValueAndParams("Title_Attendance", new int[] { setDay });

			for (int i = 0; i < _parentPortraits.Count; ++i)
			{
				// Slots at or beyond the table's retention day count are hidden; with 7 days and
				// 10 slots, slots 7 to 9 are hidden.
				if (TableDailyReward.GetRetentionDay(GSingleton<StorageUser>.instance.attendanceDataId) <= i)
				{
					_parentPortraits[i]._parent.SetActive(false);
					continue;
				}

				// Creatures, creature items and ticket types pass the table index; every other
				// type passes the amount.
				switch (_tableDailyReward.dailyRewardList[i])
				{
					case ItemType.Creature:
						SetPortraitFromTable(_tableDailyReward.dailyRewardIndexList[i], i);
						break;
					case ItemType.CreatureItem:
						SetPortraitFromTableItem(_tableDailyReward.dailyRewardIndexList[i], i);
						break;
					case ItemType.SelectTicketCreature:
					case ItemType.SelectTicketItem:
					case ItemType.GachaTicket:
					case ItemType.ItemGachaTicket:
						SetSlotFromSprite(_tableDailyReward.dailyRewardList[i], _tableDailyReward.dailyRewardIndexList[i], i);
						break;
					default:
						SetSlotFromSprite(_tableDailyReward.dailyRewardList[i], _tableDailyReward.dailyRewardAmountList[i], i);
						break;
				}

				// Past days show a check and future days do not. Today's check appears after 0.5
				// seconds.
				if(i > _checkDay)
					_parentPortraits[i].ShowCheckIcon(false, true);
				else if(i == _checkDay)
				{
					_toDayIcon = _parentPortraits[i];
					// Invoke finds the method by its string name, so renaming CheckIconDirection
					// silently stops the check from appearing.
					Invoke("CheckIconDirection", 0.5f);
				}
				else
					_parentPortraits[i].ShowCheckIcon(true, false);

				UI.GetUIChildList<UILabel>(_parentPortraits[i]._parent)[(int)PortraitParts.Number].text = (i + 1).ToString();

				// Reskins the check sprite in every visible slot, whatever its state.
				UISprite check = UI.GetUIChildList<UISprite>(_parentPortraits[i]._parent)[(int)PortraitParts.CheckIcon];
				Util.ATLAS.ChangeImageTextAtlas(check, "ui_dungeon_image_font_01", "img_item_check");
			}
		}

		/// <summary>
		/// Clears both buttons' handlers. It adds func first when func is neither null nor
		/// ClosePopup, then always adds DoneButtonClick and InfoPopupOpen.
		/// </summary>
		private void SetConfirmationFunc(EventDelegate.Callback func)
		{
			_doneButton.onClick.Clear();
			_infoButton.onClick.Clear();

			if (func != new EventDelegate.Callback(ClosePopup) && func != null)
				EventDelegate.Add(_doneButton.onClick, func);

			EventDelegate.Add(_doneButton.onClick, DoneButtonClick);
			EventDelegate.Add(_infoButton.onClick, InfoPopupOpen);
		}

		private void SetPortraitFromTable(int creatureTableIndex, int slotNumber)
		{
			_parentPortraits[slotNumber]._parent.SetActive(true);
			_parentPortraits[slotNumber].SetPortrait(
				ItemType.Creature, creatureTableIndex, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
		}

		private void SetPortraitFromTableItem(int itemTableIndex, int slotNumber)
		{
			_parentPortraits[slotNumber]._parent.SetActive(true);
			_parentPortraits[slotNumber].SetPortrait(
				ItemType.CreatureItem, itemTableIndex, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
		}

		/// <summary>
		/// Ticket types send rewardValue as the index with a count of 1; other types send index -1
		/// with rewardValue as the count.
		/// </summary>
		private void SetSlotFromSprite(ItemType itemtype, int rewardValue, int slotNumber, string atlasName = null)
		{
			_parentPortraits[slotNumber]._parent.SetActive(true);

			switch(itemtype)
			{
				case ItemType.GachaTicket:
				case ItemType.ItemGachaTicket:
					_parentPortraits[slotNumber].SetPortrait(itemtype, rewardValue, 1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
					break;
				case ItemType.SelectTicketCreature:
				case ItemType.SelectTicketItem:
					_parentPortraits[slotNumber].SetPortrait(itemtype, rewardValue, 1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
					break;
				default:
					_parentPortraits[slotNumber].SetPortrait(itemtype, -1, rewardValue, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
					break;
			}
		}

		private void InfoPopupOpen()
		{
			GlobalSystemPopup.OpenPopup(true);
			GlobalSystemPopup.SetPopup("Title_AttendanceInfo", "Cont_AttendanceInfo", false);
        }

		/// <summary>
		/// Works in two phases, keyed on _isFirstOpen. After the reward has been shown, it unbinds
		/// the back key and closes the reward popup and this one.
		/// </summary>
		private void DoneButtonClick()
		{
			if(!_isFirstOpen)
			{
				ContentsViewBase._backController.isNotBackKey = false;
				if ((null != ContentsViewBase._backController))
					ContentsViewBase._backController.SetBackDelegate(null);

					if (null != _popup)
						_popup.ClosePopup();

				PopupBase.CloseLastPopup();

				return;
			}

			// A bonus of 1 gives 2 copies of today's reward; a bonus of 0 gives a single copy.
			int doubleBenefit = 1 + TableVipBenefit.GetVipAttendDoubleBonus(_vipLevel);

			// Both flags are cleared before the popup opens, so when its confirm calls back here,
			// the close branch runs.
			GSingleton<StorageUser>.instance.isTodayFirstLogin = false;
			_isFirstOpen = false;

			_popup = (PortraitPopup)GetPopup(PopupUINo.PortraitSmallPopup);
			_popup.OpenPopup(true);
			_popup.SetPopupLabel(Util.Localize.GetLocalizeText("Title_AttendanceReward", _checkDay + 1), "Cont_AttendanceReward_01");
			// Makes the reward popup's confirm re-enter this method, which closes both popups.
			_popup.SetConfirmationFunc(DoneButtonClick);

			// Each pass fills popup slot i with the same reward for _checkDay, using the same type
			// split as RefreshPopup.
			for (int i = 0; i < doubleBenefit; ++i)
			{
				if (_tableDailyReward.dailyRewardList[_checkDay] == ItemType.Creature)
					_popup.SetPortraitFromTable(_tableDailyReward.dailyRewardIndexList[_checkDay], i, false);
				else if (_tableDailyReward.dailyRewardList[_checkDay] == ItemType.CreatureItem)
					_popup.SetPortraitFromTableItem(_tableDailyReward.dailyRewardIndexList[_checkDay], i, false);
				else if (_tableDailyReward.dailyRewardList[_checkDay] == ItemType.GachaTicket || _tableDailyReward.dailyRewardList[_checkDay] == ItemType.ItemGachaTicket
					|| _tableDailyReward.dailyRewardList[_checkDay] == ItemType.SelectTicketCreature || _tableDailyReward.dailyRewardList[_checkDay] == ItemType.SelectTicketItem)
					_popup.SetSlotFromSprite(_tableDailyReward.dailyRewardList[_checkDay], _tableDailyReward.dailyRewardIndexList[_checkDay], i, false);
				else
					_popup.SetSlotFromSprite(_tableDailyReward.dailyRewardList[_checkDay], _tableDailyReward.dailyRewardAmountList[_checkDay], i, false);
			}

			// Refreshes the popup's portraits using the doubleBenefit count just filled.
			_popup.RefreshPortrait(doubleBenefit, false);
		}

		private void CheckIconDirection()
		{
			_toDayIcon.ShowCheckIcon(true, true);
		}
	}
}
