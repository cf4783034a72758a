/*
 * Shows two daily retention rewards, one per button, and lets the player claim each when the
 * server marks it available. DailyRetentionRewardOpenPopup fetches the enable and received flags
 * into the shared StorageUser singleton, then opens the popup, which SetPopup fills from those
 * flags. A click goes to OnReward, which checks the stored flag and sends a claim. After a claim,
 * or after a claim error is dismissed, the info is fetched again and the view is redrawn.
 */
#define OBFUSCATE
using UnityEngine;
using System;
using static Util;
using System.Collections.Generic;

namespace Creatures //DailyRetentionReward
{
	public class DailyRetentionRewardPopup : PopupBase
	{
		private enum Parts
		{
			EventDescription = 2,
			RewardBtn01,
			RewardBtn02,
		}

		/// <summary>
		/// Each value indexes the list of children of one component type, not one shared list, so
		/// Time = 3 selects a button's fourth UILabel and Background = 5 its sixth UISprite.
		/// </summary>
		private enum RewardParts
		{
			Value = 0,
			ShopIcon,
			Icon,
			Time,
			Check,
			Background,
		}

		/// <summary>
		/// The button index i serves as this type and as the reward index sent to the server, so
		/// Morning is button 0 and Afternoon is button 1.
		/// </summary>
		private enum DailyRetentionRewardType
		{
			Morning,
			Afternoon,
		}

		private UILabel _description;

		private List<UIButton> _rewardBtns = new List<UIButton>();
		private List<UILabel> _valueList = new List<UILabel>();
		private List<UISprite> _shopIconList = new List<UISprite>();
		private List<UISprite> _iconList = new List<UISprite>();
		private List<UILabel> _timeList = new List<UILabel>();
		private List<GameObject> _checkIconObjList = new List<GameObject>();
		private List<UISprite> _background = new List<UISprite>();

		private Color _backgroundOnColor  = new Color32 (0x20, 0XFF, 0xE3, 0xFF);
		private Color _backgroundOffColor = new Color32 (0xFF, 0xFF, 0xFF, 0xFF);

		public override void OnInitialize()
		{
			_description = GetPart<UILabel>(Parts.EventDescription);

			_rewardBtns.Add(GetPart<UIButton>(Parts.RewardBtn01));
			_rewardBtns.Add(GetPart<UIButton>(Parts.RewardBtn02));

			for (int i = 0; i < _rewardBtns.Count; ++i )
			{
				// Each child list is fetched per widget type, so the button must hold enough
				// children of every type or the indexing throws.
				_valueList.Add(UI.GetUIChildList<UILabel>(_rewardBtns[i].gameObject)[(int)RewardParts.Value]);
				_shopIconList.Add(UI.GetUIChildList<UISprite>(_rewardBtns[i].gameObject)[(int)RewardParts.ShopIcon]);
				_iconList.Add(UI.GetUIChildList<UISprite>(_rewardBtns[i].gameObject)[(int)RewardParts.Icon]);
				_timeList.Add(UI.GetUIChildList<UILabel>(_rewardBtns[i].gameObject)[(int)RewardParts.Time]);
				_checkIconObjList.Add(UI.GetUIChildList<GameObject>(_rewardBtns[i].gameObject)[(int)RewardParts.Check]);
				_background.Add(UI.GetUIChildList<UISprite>(_rewardBtns[i].gameObject)[(int)RewardParts.Background]);

				// The handler is bound by method name, so renaming OnReward breaks the click. Its
				// one parameter is set to the button's index cast to the reward type.
				EventDelegate eventDele = new EventDelegate(this, "OnReward");
				eventDele.parameters[0].value = (DailyRetentionRewardType)i;
				EventDelegate.Add(_rewardBtns[i].onClick, eventDele);
			}

			UISprite check = null;
			for (int i = 0; i < _checkIconObjList.Count; ++i)
			{
				check = _checkIconObjList[i].GetComponent<UISprite>();
				Util.ATLAS.ChangeImageTextAtlas(check, "ui_dungeon_image_font_01", "img_item_check");
			}
		}

		public void DailyRetentionRewardOpenPopup()
		{
			creatures.Request packet = new creatures.Request();
			packet.serial = 1;
			SendGameServer(creatures.C2S_Command.GET_DAILY_RETENTION_REWARD_INFO, packet, ResponseOpen);
		}

		private void ResponseOpen(creatures.Response msg)
		{
			// The flags are stored before OpenPopup because SetPopup reads them to choose check
			// marks and button states.
			GSingleton<StorageUser>.instance.isDailyRetentionRewards = msg.enable_daily_retention_rewards;
			GSingleton<StorageUser>.instance.isReceivedDailyRetentionRewards = msg.received_daily_retention_rewards;

			OpenPopup(false);
		}

		public override void OpenPopup(bool isOvelapped)
		{
			base.OpenPopup(isOvelapped);

			SetPopup();
		}

		private void SetPopup()
		{
			// Both reward slots come from the event id stored under key 1 of the init table. The
			// description joins the time texts of orders 0 and 1.
			int eventId = TableInitData.GetDailyRetentionReward(1);

			_description.text = string.Format(Localization.Get("Cont_DailyRetentionReward_TimeInfo"),
				TableDailyRetentionReward.GetDescriptionByOrder(eventId, 0),
				TableDailyRetentionReward.GetDescriptionByOrder(eventId, 1));

			for (int i = 0; i < _rewardBtns.Count; ++i )
			{
				string spriteName = TableDailyRetentionReward.GetRewardImageByOrder(eventId, i);

				_timeList[i].text = TableDailyRetentionReward.GetDescriptionByOrder(eventId, i);

				// A sprite name containing "shop" goes on the shop icon and any other name on the
				// plain icon. Only one of the two is visible.
				if (spriteName.Contains("shop"))
				{
					_shopIconList[i].gameObject.SetActive(true);
					_iconList[i].gameObject.SetActive(false);

					_shopIconList[i].spriteName = spriteName;
				}
				else
				{
					_shopIconList[i].gameObject.SetActive(false);
					_iconList[i].gameObject.SetActive(true);

					_iconList[i].spriteName = spriteName;
				}
				
				// An amount of 50 reads "x50".
				_valueList[i].text = string.Format("x{0}", TableDailyRetentionReward.GetRewardAmountByOrder(eventId, i));

				// There are three states. Claimed shows the check, uses the highlighted background
				// and disables the button. Claimable is highlighted and enabled. Not yet available
				// is white but still enabled, so a click reaches the caution message in OnReward.
				if (GSingleton<StorageUser>.instance.isReceivedDailyRetentionRewards[i])
				{
					_checkIconObjList[i].gameObject.SetActive(true);
					_background[i].color = _backgroundOnColor;
					_rewardBtns[i].isEnabled = false;
				}
				else
				{
					_checkIconObjList[i].gameObject.SetActive(false);

					if (GSingleton<StorageUser>.instance.isDailyRetentionRewards[i])
					{
						_background[i].color = _backgroundOnColor;
						_rewardBtns[i].isEnabled = true;
					}
					else
					{
						_background[i].color = _backgroundOffColor;
						_rewardBtns[i].isEnabled = true;
					}
				}
			}
		}

		private void OnReward(DailyRetentionRewardType type)
		{
			// This check uses the last fetched flags. If the server refuses the claim anyway,
			// ResponseReward handles it through error_code.
			if ( false == GSingleton<StorageUser>.instance.isDailyRetentionRewards[(int)type] )
			{
				// 報酬を受け取る時間ではありません。
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "kNotTimeForReward", false);

				return;
			}

			creatures.Request packet = new creatures.Request();

			packet.receive_reward_index = (int)type;
			SendGameServer(creatures.C2S_Command.RECEIVE_DAILY_RETENTION_REWARD, packet, ResponseReward);
		}

		private void ResponseReward(creatures.Response msg)
		{
			if (0 != msg.error_code)
			{
				GlobalSystemPopup.OpenPopup(true);
				// The numeric error code is used as the message key. Closing the popup fetches the
				// state again so the buttons match the server.
				GlobalSystemPopup.SetPopup("Title_Caution", msg.error_code.ToString(), false);
				GlobalSystemPopup.SetCancelFunc(ReRefreshPopup);

				return;
			}

			InstancePopup.OpenAndSetPopup("Cont_GetReward", true, 1.5f);

			// Totals are taken from the server, not added locally, and the top bar is then redrawn
			// from them.
			GSingleton<StorageUser>.instance.gold = msg.server_gold;
			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			GSingleton<StorageUser>.instance.creaturePoint = msg.server_cp;
			GSingleton<StorageUser>.instance.actionPoint = msg.server_ap;
			GSingleton<StorageUser>.instance.battlePoint = msg.server_bp;
			GSingleton<StorageUser>.instance.sweep_ticket = msg.server_sweep_ticket;

			ContentsViewBase._topUserInfo.RefreshData();

			// The info is fetched again instead of flipping flags locally, so the claimed state
			// shown comes from the server.
			ReRefreshPopup();
		}

		private void ReRefreshPopup()
		{
			creatures.Request packet = new creatures.Request();
			packet.serial = 1;
			SendGameServer(creatures.C2S_Command.GET_DAILY_RETENTION_REWARD_INFO, packet, ResponseRefresh);
		}

		private void ResponseRefresh(creatures.Response msg)
		{
			GSingleton<StorageUser>.instance.isDailyRetentionRewards = msg.enable_daily_retention_rewards;
			GSingleton<StorageUser>.instance.isReceivedDailyRetentionRewards = msg.received_daily_retention_rewards;

			// The popup is already open, so it is only redrawn here and OpenPopup is not called.
			// The main view's left buttons and special box are refreshed afterwards.
			SetPopup();

			((MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView)).RefreshLeftButton();
			((MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView)).RefreshSpecialBox();
		}
	}
}
