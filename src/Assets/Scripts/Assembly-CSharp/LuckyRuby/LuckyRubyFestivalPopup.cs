/*
 * Runs a paid ruby draw event popup. RefrashInfo fills the labels from a server response and picks
 * the shop product for the next draw. The done button checks the draw state, VIP limit and gem
 * balance, then asks for confirmation. UseRubyOk buys through PurchaseManager, and a gem reward
 * locks the popup and starts RubyCount, which rolls five digit sprites and stops them from the
 * ones digit upward. Confirming the reward popup adds the gems and asks the server for fresh info,
 * which comes back into RefrashInfo and unlocks the popup. _doneButton.isEnabled doubles as that
 * lock, because ClosePopup refuses to close while it is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Util;

namespace Creatures
{
	public class LuckyRubyFestivalPopup : PopupBase
	{
		private enum Parts 
		{ 
			EventTime, 
			RewardRuby,
			NumList,
			MyRuby,
			DoneButton,
			MyVip,
			RewardLogList
		}
		
		/// <summary>
		/// Num00 is the ones digit and Num04 the ten-thousands digit. NumStart and NumEnd alias the
		/// first and last, so loops over them cover exactly five sprites.
		/// </summary>
		private enum NumParts 
		{
			NumStart = 0,
			Num00 = 0,
			Num01 = 1,
			Num02 = 2,
			Num03 = 3,
			Num04 = 4,
			NumEnd = 4,
		}
		private enum ChildParts
		{
			Label,
		}

		private UILabel _eventTimeLabel;
		private UILabel _maxRewardRubyLabel;
		private GameObject _numListObj;
		private UILabel _myRubyLabel;
		private UIButton _doneButton;
		private UILabel _doneRubyCost;
		private UILabel _myVipLabel;
		private GameObject _rewardLogList;
		private UILabel _rewardLogLabel;

		/// <summary>
		/// Holds the five digit sprites in NumParts order, with the ones digit first.
		/// </summary>
		List<UISprite> _numSprite = new List<UISprite>();

		/// <summary>
		/// Shop product index of the next draw. RefrashInfo sets it, and it is used for the cost,
		/// the purchase and the maximum reward lookup.
		/// </summary>
		private int _luckyRubyBuyTableIndex = 0;
		/// <summary>
		/// Counts the draws already made, as this product's offset from the first event product.
		/// DoneButtonClick compares it with the VIP limit.
		/// </summary>
		private int _luckyRubyBuyCount = 0;
		/// <summary>
		/// Reward from the last purchase. RubyCount displays it, and ReFreashServerSend adds it to
		/// the stored gems.
		/// </summary>
		private int _rewardRuby = 0;
		/// <summary>
		/// Set when the product chain has no next entry. Only OnInitialize clears it.
		/// </summary>
		private bool _isluckyRubyComplete = false;

		public AudioSource _audioRubyRoll;
		public AudioSource _audioRubyStop;
		public AudioSource _audioRubyResult;

		/// <summary>
		/// Seconds that each digit keeps rolling before it stops.
		/// </summary>
		public float _countDelayTime = 1.0f;

		public override void OnInitialize()
		{
			_isluckyRubyComplete = false;
			_eventTimeLabel = GetPart<UILabel>(Parts.EventTime);
			_maxRewardRubyLabel = GetPart<UILabel>(Parts.RewardRuby);

			_numListObj = GetPart<GameObject>(Parts.NumList);
			_numSprite.Clear();
			// Takes the first five children of the number list as the digit sprites, in child
			// order.
			for (int i = (int)NumParts.NumStart; i <= (int)NumParts.NumEnd; i++)
			{
				_numSprite.Add(UI.GetUIChildList<UISprite>(_numListObj)[i]);
			}

			_myRubyLabel = GetPart<UILabel>(Parts.MyRuby);
			_doneButton = GetPart<UIButton>(Parts.DoneButton);
			// Clearing first keeps a repeated initialisation from registering the click handler
			// twice.
			_doneButton.onClick.Clear();
			EventDelegate.Add(_doneButton.onClick, DoneButtonClick);
			_doneRubyCost = UI.GetUIChildList<UILabel>(_doneButton.gameObject)[0];

			_myVipLabel = GetPart<UILabel>(Parts.MyVip);
			_rewardLogList = GetPart<GameObject>(Parts.RewardLogList);
			_rewardLogLabel= UI.GetUIChildList<UILabel>(_rewardLogList)[(int)ChildParts.Label];

			for (int i = (int)NumParts.NumEnd; i >= (int)NumParts.NumStart; i--)
			{
				_numSprite[i].spriteName = "luckyruby_festival_num_00";
			}
			// For the GODLIKE service nation, the VIP label under Background is resized to shrink
			// its content and is moved.
			if(CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
			{
				Transform backGround = this.transform.FindChild("Background");
				if(backGround != null)
				{
					UILabel vipLabel = backGround.FindChild("Vip_Label").GetComponent<UILabel >();
					vipLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
					vipLabel.SetRect(0,0,75,26);
					vipLabel.transform.localPosition = new Vector3(0,-87,0);
				}
			}
		}

		/// <summary>
		/// Server callback that redraws the popup. It also undoes the back-key and button lock set
		/// by ResponseBuyLuckyRuby, so the popup can close again after a draw.
		/// </summary>
		public void RefrashInfo(creatures.Response msg)
		{
			ContentsViewBase._backController.isNotBackKey = false;
			_doneButton.isEnabled = true;
			// A last_buy_index of 0 means nothing has been bought yet, so the first event product
			// is used. Otherwise the next product in the chain is used, and -1 means the chain has
			// ended, so the last product is kept and the event is marked complete.
			if(msg.last_buy_index == 0)
				_luckyRubyBuyTableIndex = TableInitCost.GetLuckyRubyFestivalItemFirstIndex();
			else
			{
				_luckyRubyBuyTableIndex = TableShop.GetProductChainIndex(msg.last_buy_index);
				if (_luckyRubyBuyTableIndex == -1)
				{
					_luckyRubyBuyTableIndex = msg.last_buy_index;
					_isluckyRubyComplete = true;
				}
			}

			// For example, with a first index of 100 and a current index of 103, three draws are
			// counted.
			_luckyRubyBuyCount = _luckyRubyBuyTableIndex - TableInitCost.GetLuckyRubyFestivalItemFirstIndex();
			
			// The start and end times arrive as Unix seconds. They are converted to local time and
			// shown as a yyyy.MM.dd range.
			System.DateTime eventStartTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(msg.lucky_ruby_start_time).ToLocalTime();
			System.DateTime eventEndTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(msg.lucky_ruby_end_time).ToLocalTime();
			_eventTimeLabel.text = $" : {eventStartTime.Year:0000}.{eventStartTime.Month:00}.{eventStartTime.Day:00} ~ {eventEndTime.Year:0000}.{eventEndTime.Month:00}.{eventEndTime.Day:00}";

			int rewardMaxRubyValue = TableLuckyRubyFestival.GetAcquriedMaxRubyValue(TableShop.GetItemIndex(_luckyRubyBuyTableIndex));
			_maxRewardRubyLabel.text = rewardMaxRubyValue.ToString();

			_myRubyLabel.text = GSingleton<StorageUser>.instance.gem.ToString();
			_doneRubyCost.text = TableShop.GetBuyCostAmount(_luckyRubyBuyTableIndex).ToString();
			_myVipLabel.text = Util.Text.StringFormat("VIP ", GSingleton<StorageUser>.instance.vipLevel.ToString());
			// New log entries are appended to the stored list, so it grows with each refresh. The
			// label is then rebuilt with the newest entry first.
			GSingleton<StorageUser>.instance.luckyRubyLogList.AddRange(msg.lucky_ruby_log_list);
			_rewardLogLabel.text = string.Empty;
			for (int i = GSingleton<StorageUser>.instance.luckyRubyLogList.Count - 1; 0 <= i; --i)
			{
				_rewardLogLabel.text += TableMessageParser.GetParsingMessage(54, GSingleton<StorageUser>.instance.luckyRubyLogList[i].parsing_string) + "\n";
			}

			// The chat_id of the last log entry is kept and sent back as chat_id by
			// ReFreashServerSend.
			if (GSingleton<StorageUser>.instance.luckyRubyLogList.Count > 0)
			{
				GSingleton<StorageUser>.instance.luckyRubyChatID = GSingleton<StorageUser>.instance.luckyRubyLogList[GSingleton<StorageUser>.instance.luckyRubyLogList.Count - 1].chat_id;
			}
		}

		private void DoneButtonClick()
		{
			// The checks run in order, and the first one that fails shows a caution and stops.
			// When the event is complete, confirming the caution closes this popup.
			if (_isluckyRubyComplete)
			{
				MainUIView MainView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
				MainView.RefreshLuckyRubyEventButton();
            
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughLuckyRubyFestivalChance",false);
				GlobalSystemPopup.SetConfirmationFunc(ClosePopup);
				return;
			}

			// Draws are refused once the draw count reaches the maximum for the player's VIP
			// level.
			if (TableVipBenefit.GetVipLuckyRubyFestivalChallengeMaxCount(GSingleton<StorageUser>.instance.vipLevel) <= _luckyRubyBuyCount)
			{
				MainUIView MainView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
				MainView.RefreshLuckyRubyEventButton();
            
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughVipGrade",false);
				return;
			}

			// If the player lacks gems, confirming the caution opens the gem shop.
			if (TableShop.GetBuyCostAmount(_luckyRubyBuyTableIndex) > GSingleton<StorageUser>.instance.gem)
			{
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem",true);
				GlobalSystemPopup.SetConfirmationFunc(EnterGemShop);
				return;
			}

			string msg = string.Format(Localization.Get("Cont_LuckyRubyFestivalUseRuby"), TableShop.GetBuyCostAmount(_luckyRubyBuyTableIndex));
			GlobalSystemPopup.OpenPopup();
			GlobalSystemPopup.SetPopup("Title_Caution", msg, true);
			GlobalSystemPopup.SetConfirmationFunc(UseRubyOk);
		}

		private void UseRubyOk()
		{
			// ResponseBuyLuckyRuby receives the purchase result.
			GSingleton<PurchaseManager>.instance.ProductBuy(_luckyRubyBuyTableIndex, ResponseBuyLuckyRuby);		
		}

		private void ResponseBuyLuckyRuby(creatures.Response msg)
		{
			// Only a gem reward starts the animation. Any other reward type leaves the popup
			// unchanged and unlocked.
			if (msg.rewards[0].type == (int)ItemType.Gem)
			{
				ContentsViewBase._backController.isNotBackKey = true;
				_doneButton.isEnabled = false;
				_rewardRuby = msg.rewards[0].value;
				// The reward is held back from the shown balance until the reward popup is
				// confirmed. For example, with server_gem 1500 and a reward of 300, the label
				// shows 1200.
				GSingleton<StorageUser>.instance.gem = msg.server_gem - _rewardRuby;
				ContentsViewBase._topUserInfo.RefreshData();
				_myRubyLabel.text = GSingleton<StorageUser>.instance.gem.ToString();

				StartCoroutine("RubyCount");

			}
		}
		/// <summary>
		/// Looped playback uses Play so that StopSound can end it later. One-off sounds use
		/// PlayOneShot.
		/// </summary>
		private void PlaySound(AudioSource ado, bool isLoop)
		{
			// 효과음이 off 되어있다면 체크한다.
			if (GSingleton<StorageGameOption>.instance.isSfxOn == false)
				return;

			if (ado == null)
				return;

			if (ado.clip == null)
				return;
			
			if (isLoop == false)
			{
				ado.loop = false;
				ado.PlayOneShot(ado.clip);		
			}
			else
			{
				ado.loop = true;
				ado.Play();		
			}
		}
		private void StopSound(AudioSource ado)
		{
			if (ado == null)
				return;

			if (ado.clip == null)
				return;
			ado.Stop();
		}
		
		/// <summary>
		/// Runs five stages. Each stage spins the digits not yet fixed for _countDelayTime seconds,
		/// then fixes the next digit from the ones digit up. For a reward of 347 (three digits),
		/// digits 0 to 2 spin and 7 is fixed, then digits 1 to 2 spin and 4 is fixed, then digit 2
		/// spins and 3 is fixed. Stages four and five last one frame each and leave zero sprites,
		/// and the stop sound plays three times.
		/// </summary>
		private IEnumerator RubyCount()
		{
			int soundCount = 0;
			int rewardRubySize = _rewardRuby.ToString().Length;
			float delaytime = _countDelayTime;

			PlaySound(_audioRubyRoll, true);
			while (0 < delaytime)
			{
				for (int i = (int)NumParts.NumStart; i <= (int)NumParts.NumEnd; i++)
				{
					if (rewardRubySize > i)
					{
						// The sprite name is this prefix followed by a single digit.
						_numSprite[i].spriteName = Util.Text.StringFormat("luckyruby_festival_num_0", UnityEngine.Random.Range(0, 9).ToString());
					}
					else
					{
						_numSprite[i].spriteName = "luckyruby_festival_num_00";
					}
				}
				delaytime -= UnityEngine.Time.deltaTime;
				yield return null;
			}
			
			// soundCount keeps the stop sound to one play per real digit of the reward.
			if (soundCount < rewardRubySize)
			{
				PlaySound(_audioRubyStop 	,false);
			}
			++soundCount;

			int spriteNum = _rewardRuby % 10;
			_numSprite[(int)NumParts.Num00].spriteName = Util.Text.StringFormat("luckyruby_festival_num_0", spriteNum.ToString());

			delaytime = _countDelayTime;
			while (0 < delaytime)
			{
				for (int i = (int)NumParts.Num01; i <= (int)NumParts.NumEnd; i++)
				{
					if (rewardRubySize > i)
					{
						_numSprite[i].spriteName = Util.Text.StringFormat("luckyruby_festival_num_0", UnityEngine.Random.Range(0, 9).ToString());
					}
					else
					{
						_numSprite[i].spriteName = "luckyruby_festival_num_00";
					}
				}
				delaytime -= UnityEngine.Time.deltaTime;
				// A stage whose digit is beyond the reward's length ends after a single frame.
				if (rewardRubySize < 2)
					delaytime = 0;
				yield return null;
			}

			if (soundCount < rewardRubySize)
			{
				PlaySound(_audioRubyStop,false);
			}
			++soundCount;

			spriteNum = _rewardRuby / 10 % 10;
			_numSprite[(int)NumParts.Num01].spriteName = Util.Text.StringFormat("luckyruby_festival_num_0", spriteNum.ToString());

			delaytime = _countDelayTime;
			while (0 < delaytime)
			{
				for (int i = (int)NumParts.Num02; i <= (int)NumParts.NumEnd; i++)
				{
					if (rewardRubySize > i)
					{
						_numSprite[i].spriteName = Util.Text.StringFormat("luckyruby_festival_num_0", UnityEngine.Random.Range(0, 9).ToString());
					}
					else
					{
						_numSprite[i].spriteName = "luckyruby_festival_num_00";
					}
				}
				delaytime -= UnityEngine.Time.deltaTime;
				if (rewardRubySize < 3)
					delaytime = 0;
				yield return null;
			}

			if (soundCount < rewardRubySize)
			{
				PlaySound(_audioRubyStop,false);
			}
			++soundCount;

			spriteNum = _rewardRuby / 100 % 10;
			_numSprite[(int)NumParts.Num02].spriteName = Util.Text.StringFormat("luckyruby_festival_num_0", spriteNum.ToString());

			delaytime = _countDelayTime;
			while (0 < delaytime)
			{
				for (int i = (int)NumParts.Num03; i <= (int)NumParts.NumEnd; i++)
				{
					if (rewardRubySize > i)
					{
						_numSprite[i].spriteName = Util.Text.StringFormat("luckyruby_festival_num_0", UnityEngine.Random.Range(0, 9).ToString());
					}
					else
					{
						_numSprite[i].spriteName = "luckyruby_festival_num_00";
					}
				}
				delaytime -= UnityEngine.Time.deltaTime;
				if (rewardRubySize < 4)
					delaytime = 0;
				yield return null;
			}
			
			if (soundCount < rewardRubySize)
			{
				PlaySound(_audioRubyStop	,false);
			}
			++soundCount;

			spriteNum = _rewardRuby / 1000 % 10;
			_numSprite[(int)NumParts.Num03].spriteName = Util.Text.StringFormat("luckyruby_festival_num_0", spriteNum.ToString());
			
			delaytime = _countDelayTime;
			while (0 < delaytime)
			{
				if (rewardRubySize > (int)NumParts.Num04)
				{
					_numSprite[(int)NumParts.Num04].spriteName = Util.Text.StringFormat("luckyruby_festival_num_0", UnityEngine.Random.Range(0, 9).ToString());
				}
				else
				{
					_numSprite[(int)NumParts.Num04].spriteName = "luckyruby_festival_num_00";
				}
				delaytime -= UnityEngine.Time.deltaTime;
				if (rewardRubySize < 5)
					delaytime = 0;
				yield return null;
			}
			
			// The looping roll sound is stopped only after the last stage.
			StopSound(_audioRubyRoll );
			if (soundCount < rewardRubySize)
			{
				PlaySound(_audioRubyStop	,false);
			}
			++soundCount;

			spriteNum = _rewardRuby / 10000 % 10;
			_numSprite[(int)NumParts.Num04].spriteName = Util.Text.StringFormat("luckyruby_festival_num_0", spriteNum.ToString());

			// After a pause, the result sound plays and the reward popup opens. Confirming it
			// calls ReFreashServerSend.
			yield return new WaitForSeconds(_countDelayTime);
			PlaySound(_audioRubyResult	,false);

			PortraitPopup rewardPopup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
			rewardPopup.OpenPopup();
			rewardPopup.SetPopupLabel("Title_GetReward", "Cont_GetReward", string.Empty, false);
			rewardPopup.SetConfirmationFunc(ReFreashServerSend);
        	rewardPopup.SetSlotFromSprite(ItemType.Gem, _rewardRuby, 0, false);

		}
		
		/// <summary>
		/// Adds the reward held back in ResponseBuyLuckyRuby to the stored gems, then requests
		/// fresh event info. RefrashInfo handles the response.
		/// </summary>
		private void ReFreashServerSend()
		{
			GSingleton<StorageUser>.instance.gem += _rewardRuby;
			ContentsViewBase._topUserInfo.RefreshData();
			creatures.Request send = new creatures.Request();
			send.chat_id = GSingleton<StorageUser>.instance.luckyRubyChatID;
			SendGameServer(creatures.C2S_Command.GET_LUCKY_RUBY_INFO, send, RefrashInfo);

		}

		public override void OpenPopup(bool isIndependent = true)
		{
			base.OpenPopup(isIndependent);
		}

		/// <summary>
		/// Closing is ignored while the done button is disabled, which is from a gem reward until
		/// the next RefrashInfo.
		/// </summary>
		public override void ClosePopup()
		{
			if (_doneButton.isEnabled == false)
				return;
			
			base.ClosePopup();
			GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_RUCKYRUBY, false);
		}
	}
}
