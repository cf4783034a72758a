/*
 * Shows one attainment package row, either a rank-up or an adventure threshold, with up to two
 * reward portraits and a claim button. OnSetSimpleInfo reads an AttainmentPackageSimpleData and
 * sets the label, portrait states and button from its complete and possible flags. Clicking sends
 * a RECEIVE_ACHIEVE_PACKAGE request, and ResponseReward records the claim, opens a reward popup,
 * applies each reward and the server's currency totals, and refreshes the main UI. When that popup
 * closes, DisableReceiveButton marks the row claimed and plays any gacha ticket direction.
 */
using System.Collections.Generic;
using UnityEngine;
using Creatures;
using System.Text;

namespace Creatures
{
	public class AttainmentPackageSimpleInfo : SimpleInfoBase
	{
		public static AttainmentPackageSimpleInfo current { get { return (AttainmentPackageSimpleInfo)_current; } }
		
		/// <summary>
		/// RankValue starts at 1, so the parts are numbered 1 to 5.
		/// </summary>
		private enum Parts
		{
			RankValue = 1,
            AdventureValue,

			Reward_01,
			Reward_02,

			GetButton,
		};

		UILabel						_rankValue;
        UILabel						_adventureValue;
		UIButton					_getButton;
		UILabel						_getButtonLabel;
		UIAtlas						_baseAtlas;
		AttainmentPackageSimpleData	_attainmentData;
		/// <summary>
		/// Two slots are created at initialisation and indexed by reward position, so a record may
		/// hold at most two rewards.
		/// </summary>
		List<ParentPortraitUI>		_rewardUIList = new List<ParentPortraitUI>();
        /// <summary>
        /// Gacha ticket rewards gathered by ResponseReward, then shown and cleared by
        /// DisableReceiveButton.
        /// </summary>
        List<creatures.Response.Reward> _gachaDirectionList = new List<creatures.Response.Reward>();

		protected override void OnInitialize()
		{
			_rankValue = GetPart<UILabel>(Parts.RankValue);
            _adventureValue = GetPart<UILabel>(Parts.AdventureValue);
			_getButton = GetPart<UIButton>(Parts.GetButton);
			EventDelegate.Add(_getButton.onClick , RequestReward);
			_getButtonLabel	= UI.GetUIChildList<UILabel>(_getButton.gameObject)[0];
			_rewardUIList.Add(new ParentPortraitUI(GetPart<GameObject>(Parts.Reward_01)));
			_rewardUIList.Add(new ParentPortraitUI(GetPart<GameObject>(Parts.Reward_02)));
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			_attainmentData = (AttainmentPackageSimpleData)data;
            // For any other popup type neither label is changed.
            if(_attainmentData._popupType == AttainmentPackagePopup.AttainmentPopupType.RankUpType)
			{
                _rankValue.gameObject.SetActive(true);
                _adventureValue.gameObject.SetActive(false);
                StringBuilder text = new StringBuilder(Localization.Get("Rank"));
				text.Append(" ");
				text.Append(_attainmentData._value);
				_rankValue.text = text.ToString();
			}
			else if(_attainmentData._popupType == AttainmentPackagePopup.AttainmentPopupType.AdventureType)
			{
				_rankValue.gameObject.SetActive(false);
                _adventureValue.gameObject.SetActive(true);
                _adventureValue.text = Util.Text.StringFormat(" x", _attainmentData._value.ToString());
			}
			 
			for(int i = 0; i < _attainmentData._rewardTypeList.Count; i++)
			{
                // Per-reward state: claimed wins over claimable, and otherwise the reward shows as
                // not claimable.
                PORTRAIT_RECEIVE_TYPE type = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
                if(_attainmentData._isComplte == true)
				{
					type = PORTRAIT_RECEIVE_TYPE.RECEIVED;
				}
                else if(_attainmentData._isPossibility == true)
				{
					type = PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE;
                }

                _rewardUIList[i].SetPortrait(_attainmentData._rewardTypeList[i], _attainmentData._rewardIndexList[i], _attainmentData._rewardValueList[i], type, gameObject.layer, true);
			}

			_getButtonLabel.text = Localization.Get("GetReward");
            // The button is enabled only when claimable and not yet claimed; a claimed row shows
            // the complete text instead.
            if(_attainmentData._isPossibility == true)
            {
                if(_attainmentData._isComplte == true)
                {
                    _getButton.isEnabled = false;
                    _getButtonLabel.text = Localization.Get("GetRewardComplete");
                }
                else
                {
                    _getButton.isEnabled = true;
                }
            }
            else
            {
				_getButton.isEnabled = false;
            }
		}

		void RequestReward()
		{
			creatures.Request request		= new creatures.Request();
			request.serial		= 1;
			// The popup type's enum value is sent as the package type, and the table index names
			// the package entry.
			request.package_type = (int)_attainmentData._popupType;
			request.achieve_package_index = _attainmentData._tableIndex;
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.RECEIVE_ACHIEVE_PACKAGE, request , ResponseReward);
		}

		void ResponseReward(creatures.Response msg)
		{
			if (_attainmentData._popupType == AttainmentPackagePopup.AttainmentPopupType.RankUpType)
			{
				// The claimed index is added to received_rewards of every entry in the matching
				// list, not just one.
				for (int i = 0; i < GSingleton<StorageUser>.instance.rankupPackageDataList.Count; ++i)
				{
					GSingleton<StorageUser>.instance.rankupPackageDataList[i].received_rewards.Add(_attainmentData._tableIndex);
				}
			}
			else if (_attainmentData._popupType == AttainmentPackagePopup.AttainmentPopupType.AdventureType)
			{
				for (int i = 0; i < GSingleton<StorageUser>.instance.adventurePackageDataList.Count; ++i)
				{
					GSingleton<StorageUser>.instance.adventurePackageDataList[i].received_rewards.Add(_attainmentData._tableIndex);
				}
			}

			PortraitPopup portraitPopup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
			portraitPopup.OpenPopup(true);
			portraitPopup.SetPopupLabel("Title_GetReward", "Cont_GetPurchaseReward", string.Empty);

            // The button is disabled only after this popup closes, through DisableReceiveButton.
            portraitPopup.SetCloseAfterFunc(DisableReceiveButton);

			for(int i = 0; i < msg.rewards.Count; i++)
			{
				// Package items are skipped entirely, neither shown nor stored; other rewards use
				// slot i, so a skipped entry leaves its slot index unused.
				if (msg.rewards[i].type == (int)ItemType.AchievePackageItem)
					continue;
				if (msg.rewards[i].type == (int)ItemType.Creature)
				{
					portraitPopup.SetPortraitFromTable(msg.rewards[i].creature.creature_data_id, i);

				}
				else if (( msg.rewards[i].type == (int)ItemType.CreatureItem  ))
				{
					portraitPopup.SetPortraitFromTableItem(msg.rewards[i].item.item_data_id, i);
				}
				else
				{
					portraitPopup.SetSlotFromSprite((ItemType)msg.rewards[i].type, msg.rewards[i].value, i);
				}

                // Gacha tickets are also queued for the direction shown after the popup closes.
                if ((msg.rewards[i].type == (int)ItemType.GachaTicket) || (msg.rewards[i].type == (int)ItemType.ItemGachaTicket))
				{
					_gachaDirectionList.Add(msg.rewards[i]);
				}
				GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
			}

			// Currency totals are overwritten with the server's values rather than adjusted
			// locally.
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
			MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
			// The main view is refreshed only when it exists.
			if (mainUIView != null)
			{
				mainUIView.RefreshSpecialBox();
				mainUIView.RefreshDailyGemButton();
			}
        }

        private void DisableReceiveButton()
        {
            // Marks the shared data as claimed so a later OnSetSimpleInfo with this object shows
            // it complete.
            _attainmentData._isPossibility = true;
            _attainmentData._isComplte = true;

            _getButton.isEnabled = false;
            _getButtonLabel.text = Localization.Get("GetRewardComplete");

            for (int i = 0; i < _attainmentData._rewardTypeList.Count; i++)
            {
                _rewardUIList[i].ShowCheckIcon(true, true);
            }

            // With gacha tickets, the direction popup opens and, on close, has the main view
            // reopen the package popup; the package popup closes now and the list is cleared so
            // tickets are not replayed.
            if (_gachaDirectionList.Count > 0)
            {
                AttainmentPackagePopup attainmentPackagePopup = (AttainmentPackagePopup)PopupBase.GetPopup(PopupUINo.AttainmentPackagePopup);
                MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
                GachaTicketDirectionPopup gachaTicketDirectPopup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
                gachaTicketDirectPopup.OpenDirection(_gachaDirectionList, true);
                gachaTicketDirectPopup.SetCloseAfterFunc(mainUIView.ReOpenAttainmentPackagePopup);
                _gachaDirectionList.Clear();
                attainmentPackagePopup.ClosePopup();
            }
        }
	}
}
