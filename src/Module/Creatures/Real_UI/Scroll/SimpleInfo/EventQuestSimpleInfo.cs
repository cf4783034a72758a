/*
 * Turns a server EventQuest response into EventQuestData and shows one event quest as a list
 * entry: title, description, reward, progress bar, remaining time and an optional info link.
 * OnInitialize caches the widgets and the full width of the progress bar. OnSetSimpleInfo looks up
 * the quest's table row by tier and lays out the entry. A value of -1 means the quest is complete.
 * Otherwise the reward button is enabled only once value reaches the table's functionValue. While
 * time remains, a coroutine updates the remaining-time label every half second.
 */
using UnityEngine;
using System.Collections;
using System;
using static Util;

namespace Creatures
{
	public class EventQuestData : DataStructBase
	{
		public int eventSeq;
		public int tier;
		public int value;
		public long remainTime;
		public ContentsType contentsViewType;

		/// <summary>
		/// Copies the response fields. The info-link type is looked up from the tier.
		/// </summary>
		public EventQuestData(creatures.Response.EventQuest data)
		{
			eventSeq 	= data.event_seq;
			tier		= data.tier;
			value		= data.value;
			remainTime  = data.remain_time;
			contentsViewType = TableEventQuest.GetContentsView(tier);
		}

	}

	public class EventQuestSimpleInfo : SimpleInfoBase 
	{
		enum Parts 
		{
			Background,
			Title,
			Contetns,
			RewardButton,
			Prograss,
			CompleteLabel,
			Portrait,
			RemainTime,
			/// <summary>
			/// Info has the explicit value 10 instead of following RemainTime.
			/// </summary>
			Info = 10,

		}

		UILabel 	_title;
		UILabel 	_contents;
		UIButton 	_rewardButton;
		UILabel 	_rewardLabel;

		UILabel 	_rewardCount;
		UISprite 	_rewardIcon;
		GameObject  _progress;
		UISprite 	_progressBar;
		UILabel 	_progressCount;

		UILabel 	_completeLabel;
		UILabel		_remainTime;
		UIButton		_infoButton;
		ContentsType 	_infoType;
		ItemType         _rewardItemType;

		public static EventQuestSimpleInfo current
		{
			get { 
				return (EventQuestSimpleInfo)SimpleInfoBase._current;
			}
		}
		int _progressSizeX;
		protected override void OnInitialize ()
		{
			_title 				= GetPart<UILabel>(Parts.Title);
			_contents 			= GetPart<UILabel>(Parts.Contetns);
			_rewardButton 		= GetPart<UIButton>(Parts.RewardButton);

			// Reward children are chosen by position: 0 is the reward label, 1 the count, 2 the
			// icon. Progress children 1 and 2 are the bar and its count label.
			_rewardLabel 		= UI.GetUIChildList<UILabel>(_rewardButton.gameObject)[0];
			_rewardCount 		= UI.GetUIChildList<UILabel>(_rewardButton.gameObject)[1];
			_rewardIcon 		= UI.GetUIChildList<UISprite>(_rewardButton.gameObject)[2];

			_progress 			= GetPart<GameObject>(Parts.Prograss);
			_progressBar 		= UI.GetUIChildList<UISprite>(_progress)[1];
			_progressCount 		= UI.GetUIChildList<UILabel>(_progress)[2];
			// The bar's starting width counts as 100%. Every later width is scaled from this
			// value.
			_progressSizeX      = _progressBar.width;

			_completeLabel 		= GetPart<UILabel>(Parts.CompleteLabel);

			_remainTime				= GetPart<UILabel>(Parts.RemainTime);
			_infoButton				= GetPart<UIButton>(Parts.Info);

			EventDelegate.Add(_infoButton.onClick, OnContentsView);
			_portratParent = GetPart<GameObject>(Parts.Portrait).transform;
		}

		/// <summary>
		/// Rebuilds the reward button's handlers. SetCurrent is added before del, so current
		/// already refers to this entry when del runs.
		/// </summary>
		public void SetRewardButtonFunc(EventDelegate del)
		{
			_rewardButton.onClick.Clear();
			EventDelegate.Add(_rewardButton.onClick, SetCurrent);
			EventDelegate.Add(_rewardButton.onClick, del);
		}

		IEnumerator _coroutine;
		EventQuestData eventQuestData;
		Transform _portratParent;

		/// <summary>
		/// The target time is now plus remainTime seconds, computed once when the coroutine starts.
		/// TimeSpan parts share the sign of the whole span, so span.Minutes goes negative only once
		/// the target is at least one minute past. That ends the loop. About once a second (every
		/// second 0.5 s tick), remainTime is decremented, so a later rebind restarts the countdown
		/// from a value close to the current one.
		/// </summary>
		IEnumerator UpdateLeftTime()
		{
			var waitTime  = new WaitForSeconds(0.5f);

			DateTime dateTime = new DateTime();
			dateTime = DateTime.Now.AddSeconds(eventQuestData.remainTime);
			int secondCheck = 0;
			while(true)
			{
				var span = (dateTime - DateTime.Now);

				// Examples: 1 day 3 hours shows DaysLeft with 1, 2 h 40 min shows HoursLeft with
				// 2, and 40 min shows MinsLeft with 40.
				if(span.Days >= 1)
				{
					_remainTime.text = Localize.GetLocalizeText("DaysLeft", span.Days);
				}
				else if(span.Hours >= 1)
				{
					_remainTime.text = Localize.GetLocalizeText("HoursLeft", span.Hours);
				}
				else
				{
					_remainTime.text = Localize.GetLocalizeText("MinsLeft", span.Minutes);
				}

				if( 0 > span.Minutes)
				{
					break;
				}

				secondCheck++;
				if(2 <= secondCheck)
				{
					eventQuestData.remainTime--;
					secondCheck = 0;
				}
				yield return waitTime;

			}
			yield return null;
		}
		protected override void OnSetSimpleInfo (DataStructBase pure)
		{
			// Stops the previous countdown so a reused entry does not have two coroutines writing
			// to _remainTime.
			if(_coroutine != null)
			{
				StopCoroutine(_coroutine);
			}
			eventQuestData = (EventQuestData)pure;

			EventQuestData _data = (EventQuestData)pure;

			TableEventQuestData tableData = TableEventQuest.GetData(_data.tier);

			_title.text = tableData.name;
			_contents.text = tableData.description;

			// A completed quest hides the reward button and the portrait parent, so both are shown
			// again here and the old portrait is removed.
			_rewardButton.gameObject.SetActive(true);
			_portratParent.gameObject.SetActive(true);
			UI.RemoveAllChildObject(_portratParent);

			_rewardItemType = tableData.rewardType;
			// Creature and creature-item rewards create a portrait prefab. Ticket rewards take
			// their icon from the shop table, and other types take a generic item sprite. Every
			// branch hides the complete label, and only the -1 case shows it again.
			if(_rewardItemType == ItemType.Creature)
			{
				_completeLabel.gameObject.SetActive(false);
				IconPortrait _Portrait = ResourceLoader.CreatePrefab("UI/","Portrait.prefab",_portratParent).GetComponent<IconPortrait> ();
				_Portrait.SetPortraitFromTableIndex(tableData.rewardNo , -1);

			}
			else if(_rewardItemType == ItemType.CreatureItem)
			{
				_completeLabel.gameObject.SetActive(false);
				ItemPortrait _Portrait = ResourceLoader.CreatePrefab("UI/","ItemPortrait.prefab",_portratParent).GetComponent<ItemPortrait> ();
				_Portrait.SetPortraitFromTableIndex(tableData.rewardNo , -1, 0, 0, 0, 0);
			}
			else if(_rewardItemType == ItemType.GachaTicket || _rewardItemType == ItemType.ItemGachaTicket)
			{
				_rewardIcon.spriteName = TableShop.GetProductImage(tableData.rewardNo);
				_completeLabel.gameObject.SetActive(false);
			} 
			else
			{
				_rewardIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(_rewardItemType,-1);
				_completeLabel.gameObject.SetActive(false);
			}

			_rewardCount.text = Text.StringFormat("x",tableData.rewardAmount.ToString());

			_progressBar.gameObject.SetActive(true);

			// Example: value 30 with functionValue 120 gives 25, so the width is _progressSizeX *
			// 0.25. The int cast truncates the result. Values at or above the target clamp to full
			// width.
			float progressValue = (float)_data.value / (float)tableData.functionValue * 100.0f;


			if(progressValue >= 100.0f )
			{
				_progressBar.width = _progressSizeX;
			}
			else
			{
				_progressBar.width = (int) (_progressSizeX * (progressValue / 100));
			}

			// A zero or negative value hides the bar. The -1 completion case below shows it again
			// at full width.
			if(_data.value <= 0)
			{
				_progressBar.gameObject.SetActive(false);
			}
			// CollectGold quests show the raw amount. Other quest types show value/target.
			if(tableData.questFunction == EventQuestFunction.CollectGold)
			{
				_progressCount.text = _data.value.ToString();
			}
			else
			{
				_progressCount.text = Text.StringFormat(_data.value.ToString(),"/",tableData.functionValue.ToString());
			}
			// Complete Status
			if(_data.value == -1 )
			{
				_rewardButton.gameObject.SetActive(false);
				_portratParent.gameObject.SetActive(false);
				_completeLabel.gameObject.SetActive(true);
				if(tableData.questFunction == EventQuestFunction.CollectGold)
				{
					_progressCount.text = tableData.functionValue.ToString();
				}
				else
				{
					_progressCount.text = Text.StringFormat(tableData.functionValue.ToString(),"/",tableData.functionValue.ToString());
				}
				_progressBar.gameObject.SetActive(true);
				_progressBar.width = _progressSizeX;
			}
			else if(tableData.functionValue > _data.value)
			{
				// Below the target the reward button is disabled. At or above it, the reward can
				// be claimed.
				_rewardButton.isEnabled = false;
			}
			else
			{
				_rewardButton.isEnabled = true;
			}

			if(_data.remainTime > 0)
			{
				_coroutine = UpdateLeftTime();
				StartCoroutine(_coroutine);
			}

			_infoType = _data.contentsViewType;
			// The info button is shown only when a content view type exists. OnContentsView checks
			// for None again before following the link.
			if(ContentsType.None == _infoType)
			{
				_infoButton.gameObject.SetActive(false);
			}
			else
			{
				_infoButton.gameObject.SetActive(true);
			}

		}

		void OnContentsView()
		{
			if(ContentsType.None == _infoType)
			{
				return;
			}
			MonoSingleton<QuestLinkController>.instance.GoLink(_infoType, 0);
		}

	}
}
