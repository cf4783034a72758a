/*
 * Shows the daily-quest reward track: a gauge of how many daily quests are done, plus one reward
 * button per completion-count threshold. SetRewardList walks the DailyQuestCount rows of the daily
 * quest table and works out each row's receive state from the completed count and the list of
 * already-claimed row numbers. It then passes the button to SetReward, which styles it and wires a
 * click only for claimable rewards. That click runs RequestCompleteReward, which rechecks the
 * count held by the quest box popup and sends the claim, and that popup handles the response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	internal class DailyQuestGroupUI : UIBaseObject
	{
		private enum RewardParts
		{
			Icon,
			Value,
			Eff
		}

		private UISlider _achievementsGauge;

		/// <summary>
		/// Keyed by child index; a table row whose functionValue is N is shown on the button with
		/// key N-1.
		/// </summary>
		private Dictionary<int, UIButton> _rewardButtonList = new Dictionary<int, UIButton>();

		public override void OnInit()
		{
			base.OnInit();
			// OnInit must run before SetRewardList, because the gauge and the button dictionary
			// both come from these child lists.
			this._achievementsGauge = UI.GetUIChildList<UISlider>(base.gameObject)[1];
			GameObject gameObject = UI.GetUIChildList<GameObject>(base.gameObject)[2];
			this._rewardButtonList = UI.GetUIChildList<UIButton>(gameObject);
		}

		public void SetRewardList(List<int> rewardList, int completeCount)
		{
			// Every button is hidden first, so a button with no matching table row stays hidden.
			foreach (UIButton current in this._rewardButtonList.Values)
			{
				current.gameObject.SetActive(false);
			}
			// Tracks the largest functionValue among DailyQuestCount rows, which becomes the
			// gauge's denominator.
			int num = 0;
			foreach (TableDailyQuestData current2 in TableDailyQuest.GetSheet().Values)
			{
				if (current2.questFunction == DailyQuestFunction.DailyQuestCount)
				{
					PORTRAIT_RECEIVE_TYPE pORTRAIT_RECEIVE_TYPE = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
					// With completeCount 3, a row with functionValue 3 is ENABLE_RECEIVE, or
					// RECEIVED if its no is in rewardList; a row with functionValue 5 is
					// CANNOT_RECEIVE.
					if (completeCount >= current2.functionValue)
					{
						if (rewardList.Contains(current2.no))
						{
							pORTRAIT_RECEIVE_TYPE = PORTRAIT_RECEIVE_TYPE.RECEIVED;
						}
						else
						{
							pORTRAIT_RECEIVE_TYPE = PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE;
						}
					}
					else
					{
						pORTRAIT_RECEIVE_TYPE = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
					}
					this.SetReward(this._rewardButtonList[current2.functionValue - 1], current2, pORTRAIT_RECEIVE_TYPE);
					if (num < current2.functionValue)
					{
						num = current2.functionValue;
					}
				}
			}
			// With completeCount 3 and a largest threshold of 5, the gauge reads 0.6.
			this._achievementsGauge.value = (float)completeCount / (float)num;
			this.OpenUI(true);
		}

		private void SetReward(UIButton btn, TableDailyQuestData data, PORTRAIT_RECEIVE_TYPE receivetype)
		{
			if (btn == null)
			{
				return;
			}
			btn.gameObject.SetActive(true);
			// Clearing onClick keeps repeated calls from stacking handlers; only the claimable
			// state adds one back.
			btn.onClick.Clear();
			UI.GetUIChildList<UISprite>(btn.gameObject)[0].spriteName = Util.GameContents.GetItemTypeSpriteName(data.rewardType, -1);
			UI.GetUIChildList<UILabel>(btn.gameObject)[1].text = "x" + data.rewardAmount.ToString();
			switch (receivetype)
			{
			case PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE:
				Util.ATLAS.ChangeAtlasGrayscale(UI.GetUIChildList<UISprite>(btn.gameObject)[0], "UI/UIGrayscaleAtlas/", false);
				// Child 2 of the button is shown only in the claimable state.
				UI.GetUIChildList<GameObject>(btn.gameObject)[2].SetActive(false);
				return;
			case PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE:
			{
				Util.ATLAS.ChangeAtlasGrayscale(UI.GetUIChildList<UISprite>(btn.gameObject)[0], "UI/UIGrayscaleAtlas/", false);
				UI.GetUIChildList<GameObject>(btn.gameObject)[2].SetActive(true);
				// The delegate is bound by method name, and parameter 0 is set to the row's no, so
				// a click calls RequestCompleteReward with that row number.
				EventDelegate eventDelegate = new EventDelegate(this, "RequestCompleteReward");
				eventDelegate.parameters[0].value = data.no;
				EventDelegate.Add(btn.onClick, eventDelegate);
				return;
			}
			case PORTRAIT_RECEIVE_TYPE.RECEIVED:
				// Only already-received rewards switch the icon to the grayscale atlas.
				Util.ATLAS.ChangeAtlasGrayscale(UI.GetUIChildList<UISprite>(btn.gameObject)[0], "UI/UIGrayscaleAtlas/", true);
				UI.GetUIChildList<GameObject>(btn.gameObject)[2].SetActive(false);
				return;
			default:
				return;
			}
		}

		private void RequestCompleteReward(int index)
		{
			QuestBoxPopup questBoxPopup = (QuestBoxPopup)PopupBase.GetPopup(PopupUINo.QuestBoxPopup);
			// The claim is dropped silently when the row's threshold is above the count the quest
			// box popup currently holds.
			if (TableDailyQuest.GetFunctionValue(index) > questBoxPopup.completeCountDailyQuest)
			{
				return;
			}
			creatures.Request request = new creatures.Request();
			request.quest_func = index;
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.RECEIVE_QUEST_REWARD, request, new ResponseDelegate(questBoxPopup.ResponseRecieveQuestReward), true, NorreNor.EncryptionMode.kNone);
		}
	}
}
