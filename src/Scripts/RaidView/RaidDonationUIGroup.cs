/*
 * Shows and handles key-creature donation for the current raid while it is in the Summoning state.
 * Five slot sprites show donor names, effects and filled key icons, and the donate button sits on
 * the next empty slot. Pressing the button either offers the guild shop when no key creature is
 * available, or confirms and sends a DONATE_CREATURE request. The response updates the count and
 * donor names on the shared RaidData and removes the creature from local storage. At five
 * donations it also resets boss HP and end time, switches to Battle and asks the raid view to
 * reload. With no raid, or in any other state, the group closes.
 */
using System;
using System.Collections.Generic;

namespace Creatures
{
	public class RaidDonationUIGroup : RaidViewUIGroup
	{

		UIButton _btnActiveKey;

		// 나중에 기부할 crid
		public int _donatedCreatureID = -1;

		List<UISprite> _donationKeyCreatureList = new List<UISprite>();
		List<UILabel> _donationUserNameList = new List<UILabel>();
		List<UnityEngine.GameObject> _donationEffectList = new List<UnityEngine.GameObject>();

		public override void OnInit()
		{
			
			if (_isInitialize)
				return;
			
			base.OnInit();

			// Relies on child order: index 1 must be the donate button.
			_btnActiveKey = UI.GetUIChildList<UIButton>(gameObject)[1];
			EventDelegate.Add (_btnActiveKey.onClick, OpenDonatedConfirmPopup);
		
			UISprite tempSprite = null;
			// Children 2 through 6 become the five slots. Each slot must have children named
			// 01_DonationUserName and Effect, or the FindChild chain fails.
			for (int i = 2; i < 7; i++) {
				
				tempSprite = UI.GetUIChildList<UISprite> (gameObject) [i];
				_donationKeyCreatureList.Add (tempSprite);
				_donationUserNameList.Add(tempSprite.transform.FindChild("01_DonationUserName").GetComponent<UILabel>());
				_donationEffectList.Add(tempSprite.transform.FindChild("Effect").gameObject);
			}
		}

		public override void OpenUI (bool isApplyOpenStyle = true)
		{
			if(null == _raidview.curRaidData)
			{
				CloseUI(null);
				return;
			}

			switch (_raidview.curRaidData.state) {
			case creatures.Response.RaidInfo.RaidState.Summoning:
				{
					// Stored for the later donation request. A negative value sends the button to
					// the shop path instead.
					_donatedCreatureID = _raidview.GetKeyCreatureID();
				
					// 이름은 이름따로 sprite는 sprite따로
					for (int i = 0; i < 5; i++) {
						// 먼저 false로 만들고
						_donationKeyCreatureList [i].spriteName = "ui_icon_keycreature_off";

						// Names fill slots from index 0. For example, two donors show names and
						// effects in slots 0 and 1 and hide slots 2 to 4.
						if (_raidview.curRaidData.supportNameList.Count > i) {
							_donationUserNameList [i].text = _raidview.curRaidData.supportNameList [i];
							_donationUserNameList [i].gameObject.SetActive (true);
							_donationEffectList [i].SetActive (true);

						} else {
							_donationUserNameList [i].text = string.Empty;
							_donationUserNameList [i].gameObject.SetActive (false);
							_donationEffectList [i].SetActive (false);
						}




					}

					// Key Icon 개수만큼 true
					for (int i = 0; i < _raidview.curRaidData.donatedCount; i++) {
						// Only the first donatedCount slots get the raid's key icon, so
						// donatedCount must not exceed five here.
						_donationKeyCreatureList [i].spriteName = TableRaidList.GetKeyCreatureSlotIconName (_raidview.curRaidData.raidTableID);
					}

					// At five donations every slot is filled and the button hides. Otherwise it
					// moves onto the first empty slot; for example, three donations place it over
					// slot index 3.
					if (_raidview.curRaidData.donatedCount >= 5) {
						_btnActiveKey.gameObject.SetActive (false);
					} else {
						_btnActiveKey.transform.localPosition = _donationKeyCreatureList [
							_raidview.curRaidData.donatedCount].transform.localPosition;
					}

					base.OpenUI (isApplyOpenStyle);
				}
				break;
			default: // 안전하게 Close
				{
					CloseUI (null);
				}
				break;

			}
		}

		public override void RefreshUI ()
		{
			// Redraws everything from the current RaidData without replaying the open style.
			OpenUI(false);
		}


		void OpenDonatedConfirmPopup()
		{

			// Without a key creature, the small popup's confirm opens the guild shop.
			if (_donatedCreatureID < 0)
			{
				SystemPopup sysPopup = (SystemPopup)PopupBase.GetPopup(PopupUINo.SystemSmallPopup);
				sysPopup.OpenPopup (false);
				sysPopup.SetPopup("Title_NoKeyCreature", "Cont_NoKeyCreature", true);
				sysPopup.SetConfirmationFunc(new EventDelegate.Callback(OpenGuildShop));
				return;
			} else {
				GlobalSystemPopup.OpenPopup (true);
				GlobalSystemPopup.SetPopup("Title_KeyCreatureDonate", "Cont_KeyCreatureDonate", true);
				GlobalSystemPopup.SetConfirmationFunc(new EventDelegate.Callback(OnDonateKeyCreature));
			}

		}

		public void OpenGuildShop()
		{
			ShopPopup shopPopup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
			shopPopup.OpenPopup (ShopCategory.Guild, false);
			// When the shop closes, the raid view refreshes its groups, so a newly bought key
			// creature can be picked up.
			shopPopup.SetCloseAfterFunc (new EventDelegate.Callback (_raidview.RefreshUIGroup));
		}

		public void OnDonateKeyCreature()
		{
			creatures.Request request = new creatures.Request ();
			request.creature_id = _donatedCreatureID;
			request.raid_id = _raidview.curRaidData.id;

			// 기부 패킷 보냄
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.DONATE_CREATURE, 
				request, ResponseDonateCreature, true, NorreNor.EncryptionMode.kNone);
		}

		/// <summary>
		/// The count is taken from the server, not incremented locally.
		/// </summary>
		void ResponseDonateCreature(creatures.Response msg)
		{
			_raidview.curRaidData.donatedCount = msg.donation_count;

			if (_donatedCreatureID > 0)
			{
				// The creature is dropped from both the sorted list and the inventory, then the
				// list is re-sorted with the user's last sort type and order.
				StorageUser.instance.creatureSort.Remove (StorageUser.instance.GetCreatureDataAsNo (_donatedCreatureID));
				StorageUser.instance.invenCreatures.Remove (_donatedCreatureID);


				StorageUser.instance.creatureSort.Sort(new SortCreatures(
					StorageUser.instance.lastSortType, StorageUser.instance.lastSortOrder));
				
				// Cleared so a second confirm before the next refresh cannot reuse the donated
				// creature.
				_donatedCreatureID = -1;
			}

			// Replaces the donor names in place, in the same list object RaidData holds, so the
			// slots show the server's current donors.
			_raidview.curRaidData.supportNameList.Clear ();
			_raidview.curRaidData.supportNameList.AddRange (msg.donator_nickname);


			// 최대 5번까지 기부 가능.
			if (msg.donation_count >= 5)
			{
				// 레이드 시작 처리
				// 5명이 다 모인 이후, 보스 체력과 limitedRemainTime 리셋 -> 5명이 다 모이면, limitedRemainTime 시간에 맞게 setUI
				int bossHP = TableCreature.GetCreatureHP (_raidview.curRaidData.creatureTableID, _raidview.curRaidData.creatureLevel, 0);

				// Boss HP is reset to the table's full HP for its level. The end time becomes now
				// plus the raid's table time limit in seconds.
				_raidview.curRaidData.bossCurrentHP = bossHP;
				_raidview.curRaidData.endTime = System.DateTime.Now.AddSeconds (
					TableRaidList.GetRaidTimeLimit (_raidview.curRaidData.raidTableID));

				// Battle 상태가 되서 2번 메뉴(레이드) 열림
				ContentsViewBase._contentsFrame.ShowNewIcon (2);

				// Battle is set locally before the fresh raid data is requested.
				_raidview.curRaidData.state = creatures.Response.RaidInfo.RaidState.Battle;
				_raidview.RequestRaidData ();
			} 
			else
			{
				// Below five donations, only a redraw is needed.
				_raidview.RefreshUIGroup ();
			}

			// Guild experience from the response is applied whether or not the raid started.
			StorageUser.instance.guildData.guildExp = msg.server_guild_exp;
			ContentsViewBase._tabView.MenuIconRefresh();
		}

	}

}
