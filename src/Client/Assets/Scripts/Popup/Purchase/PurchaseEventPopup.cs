/*
 * Shows progress and reward lists for several purchase and achievement events in one popup,
 * choosing the request, the visible part group and the parsing branch by the category stored in
 * _category. OnInitialize must run first, because it caches child widgets by their position in
 * each group's child list. OpenPurchaseEventPopup stores the category, shows one group, sets the
 * titles and sends a request whose reply ResponseOpenPopup fills the gauge, the remaining-time
 * label and the scroll list. RequestEventInfo sends the same requests to ResponseEventInfo, which
 * updates the labels and new marks but builds no list. The gem payback and special quest buttons
 * send claim requests whose replies update StorageUser and open a portrait popup.
 */
using UnityEngine;
using System;
using static Util;
using System.Collections.Generic;
using creatures;
using NorreNor;

namespace Creatures
{
	/// <summary>
	/// One instance serves every event category; the numbered parts below are resolved once in
	/// OnInitialize and then shown, hidden or rewritten per category on each open and each
	/// response.
	/// </summary>
	public class PurchaseEventPopup : ListPopupBase
	{
		/// <summary>
		/// Values are the part numbers passed to GetPart, so they must match the numbering that
		/// GetPart resolves; the groups are spaced ten apart.
		/// </summary>
		private enum Parts
		{
			Label_Title = 1,
			SimpleInfo = 2,
			BaseEventGroup = 11,
			RankEvnetGroup = 21,
			GemPayBackEventGroup = 31,
			SpecialQuestGroup = 41,
		}

		/// <summary>
		/// Positions in the child list that UI.GetUIChildList returns for the SimpleInfo part,
		/// starting at 0, so the child order decides which widget each field gets.
		/// </summary>
		private enum SimpleInfoParts
		{
			Background = 0,
			Label_ItemInfo,
			Texture_ItemBg,
			AchieveRank,
		}

		/// <summary>
		/// Positions in the base event group's child list; position 0 is not looked up through this
		/// enum.
		/// </summary>
		private enum BaseEventParts
		{
			Label_Tooltip_Gauge = 1,
			Sprite_Gauge = 2,
			Label_GaugeCount = 3,
			Label_EventLeftDay = 4,
			Label_Tooltip_List = 5,
			NoData = 6,
		}

		/// <summary>
		/// Rank_NoData takes the value 3 implicitly, the next position after
		/// Label_Rank_EventLeftDay.
		/// </summary>
		private enum RankEventParts
		{
			Label_Rank_Title = 1,
			Label_Rank_EventLeftDay = 2,
			Rank_NoData,
		}

		/// <summary>
		/// Positions in the gem payback group's child list; position 0 is read directly in
		/// OnInitialize for the GODLIKE label adjustment.
		/// </summary>
		private enum GemPayEventParts
		{
			Label_Event_Day = 1,
			Label_Now_Value = 2,
			Label_Reward_Value = 3,
			Btn_Reward = 4,
			Label_EvnetInfo = 5,
			NoData = 6,
		}

		/// <summary>
		/// Positions in the special quest group's child list, read in OnInitialize.
		/// </summary>
		private enum SpecialQuestParts
		{
			Label_Event_Day = 1,
			Sprite_Gauge = 2,
			Label_GaugeCount = 3,
			RewardPos = 4,
			Btn_Reward = 5,
			NoData = 6,
		}

		/// <summary>
		/// Positions in a reward button's own child list: 1 is the glow effect object and 2 is the
		/// received check mark, used for both the payback and the special quest button.
		/// </summary>
		private enum RewardBtnParts
		{
			GemEff = 1,
			CheckMark = 2,
		}

		private UILabel _title;

		private GameObject _bannerBgGObj;
		private UILabel _titleBanner;
		private UITexture _uiTextureBanner;

		/// <summary>
		/// Shown only by the EVENT_RANK_ACHIEVE_SYSTEM branch of OpenPurchaseEventPopup.
		/// </summary>
		public GameObject _achieveRankBannerGObj;

		private GameObject _baseEventGroup;
		private GameObject _rankEventGroup;
		private GameObject _gemPayBackEventGroup;
		private GameObject _specialQuestGroup;

		private UILabel _tooltipGauge;
		private UISprite _gauge;
		private UILabel _gaugeCount;
		private UILabel _eventLeftDay;
		private UILabel _tooltipItemList;
		private GameObject _noData;
		/// <summary>
		/// Full width of the base gauge sprite, captured before the gauge is hidden; later widths
		/// are a fraction of it.
		/// </summary>
		private int _gaugeWidth;

		private UILabel _rankTitle;
		private UILabel _rankEventLeftDay;
		private GameObject _rankNoData;

		private UILabel _payBackEventDay;
		private UILabel _payBackNowRubyValue;
		private UILabel _payBackRewardRubyValue;
		private UIButton _payBackRewardBtn;
		private GameObject _payBackRewardBtnEff;
		private GameObject _payBackRewardBtnMark;
		private UILabel _payBackEventInfo;
		private GameObject _payBackNoData;

		private UILabel _specialEventDay;
		private UISprite _specialGauge;
		/// <summary>
		/// Full width of the special quest gauge, used the same way as _gaugeWidth for the tier
		/// fraction.
		/// </summary>
		private int _specialGaugeWidth;
		private UILabel _specialGaugeCount;
		private ParentPortraitUI _specialParentPortraitUI;
		private UIButton _specialRewardBtn;
		private GameObject _specialRewardBtnEff;
		private GameObject _specialRewardBtnMark;
		private GameObject _specialNoData;
		/// <summary>
		/// True only after a special response finds every tier complete while the complete reward
		/// is not yet received; OnSpecialReward sends nothing while it is false.
		/// </summary>
		bool _isSpecialReward;

		/// <summary>
		/// Kept from the caller; only its mainTexture is copied into the banner texture.
		/// </summary>
		public UITexture _textureBanner;

		/// <summary>
		/// Chosen by OpenPurchaseEventPopup; both response handlers and RequestEventInfo switch on
		/// it, so it must be set before any request whose reply they handle.
		/// </summary>
		public NM_CATEGORY _category = NM_CATEGORY.NONE;
		/// <summary>
		/// Achieved count shown on the base gauge; reset to 0 on each open and clamped to
		/// _totalCount for attendance and gacha.
		/// </summary>
		private int _totalAchieveCount = 0;
		/// <summary>
		/// Zero-based index of today's day in the daily events, one less than the server's
		/// daily_purchase_event_day.
		/// </summary>
		private int _todayEventDay = 0;
		/// <summary>
		/// Gauge maximum: the largest reward_count for attendance and gacha, today's reward_count
		/// for daily events, the last entry's reward_count otherwise.
		/// </summary>
		private int _totalCount = 0;
		/// <summary>
		/// Gacha and select-ticket rewards gathered by ResponseReward and handed to the direction
		/// popup when the reward popup closes.
		/// </summary>
		private List<Response.Reward> _gachaRewardList = new List<Response.Reward>();
		/// <summary>
		/// Read-only view of the achieved count; for EVENT_RANK_ACHIEVE_SYSTEM it holds the number
		/// of received rank rewards once the third switch of a response has run.
		/// </summary>
		public int totalAchieveCount
		{
			get
			{
				return _totalAchieveCount;
			}
		}

		/// <summary>
		/// Copy of the per-day achieved counts from the last daily purchase or daily use response,
		/// indexed by zero-based day.
		/// </summary>
		private List<int> _dailyGemAchieveCountList = new List<int>();
		public List<int> dailyGemAchieveCountList
		{
			get
			{
				return _dailyGemAchieveCountList;
			}
		}
		/// <summary>
		/// Zero-based day index from the last daily response; may be -1 or past the list when the
		/// server day is out of range.
		/// </summary>
		public int todayEventDay
		{
			get
			{
				return _todayEventDay;
			}
		}

		/// <summary>
		/// Each vector is unpacked as Vector4(0, z, x, y) for the scroll panel's baseClipRegion, so
		/// x is the clip width, y the height and z the vertical centre; _baseEventPos gives a 420
		/// by 298 region centred at y -101.
		/// </summary>
		private Vector3 _baseEventPos = new Vector3(420f, 298f, -101f);
		private Vector3 _rankEventPos = new Vector3(420f, 376f, -58f);
		private Vector3 _gemEventPos = new Vector3(420f, 286f, -107f);
		private Vector3 _specialEventPos = new Vector3(420f, 282f, -75f);

		/// <summary>
		/// Scratch copy of event_info sorted by reward_count so the last entry gives the largest
		/// reward_count.
		/// </summary>
		private List<Response.EventInfo> _tempEventInfoList = new List<Response.EventInfo>();
		/// <summary>
		/// Replaced by each gem payback response; OnPayBackReward reads event_id, received_reward
		/// and is_last_day from it.
		/// </summary>
		private Response.GemPaybackInfo _gemPaybackInfo = new Response.GemPaybackInfo();
		/// <summary>
		/// Replaced by each special quest response; OnSpecialReward and
		/// RefreshEventSpecalArchieveReward read tier and completion state from it.
		/// </summary>
		private Response.SpecialAchieveEventInfo _specialAchieveEventInfo = new Response.SpecialAchieveEventInfo();
		/// <summary>
		/// Reward numbers the server reports as already received for the rank achievement system;
		/// rewards whose table no is in here go to the received part of the list.
		/// </summary>
		private List<int> _rankAchievementSystemReceivedRewards = new List<int>();
		
		/// <summary>
		/// Caches every widget the popup rewrites and leaves all four event groups hidden; the
		/// index lookups rely on each group's child order matching the enums above.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();

			// Starting gap for list items; ResponseOpenPopup sets 78 or 208 again right before
			// filling the list.
			SetSimpleInfoGap(76, 1);

			_title = GetPart<UILabel>(Parts.Label_Title);

			var simpleInfoGObj = GetPart<GameObject>(Parts.SimpleInfo);
			// The SimpleInfo children are indexed by SimpleInfoParts, so the banner background,
			// title label, texture and rank banner depend on child order.
			var simpleInfoElements = UI.GetUIChildList<GameObject>(simpleInfoGObj);
			_bannerBgGObj = simpleInfoElements[(int)SimpleInfoParts.Background];
			_titleBanner = simpleInfoElements[(int)SimpleInfoParts.Label_ItemInfo].GetComponent<UILabel>();
			_uiTextureBanner = simpleInfoElements[(int)SimpleInfoParts.Texture_ItemBg].GetComponent<UITexture>();

			_achieveRankBannerGObj = simpleInfoElements[(int)SimpleInfoParts.AchieveRank];

			_baseEventGroup = GetPart<GameObject>(Parts.BaseEventGroup);
			_rankEventGroup = GetPart<GameObject>(Parts.RankEvnetGroup);
			_gemPayBackEventGroup = GetPart<GameObject>(Parts.GemPayBackEventGroup);
			_specialQuestGroup = GetPart<GameObject>(Parts.SpecialQuestGroup);
			
			var eventelements = UI.GetUIChildList<GameObject>(_baseEventGroup);
			var rankEventelements = UI.GetUIChildList<GameObject>(_rankEventGroup);
			var gemPayEventelements = UI.GetUIChildList<GameObject>(_gemPayBackEventGroup);
			var specialQuestelements = UI.GetUIChildList<GameObject>(_specialQuestGroup);

			// For the GODLIKE service nation a base-group label found by name is set to shrink its
			// content into a 122 by 16 rectangle and moved to a fixed local position.
			if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
			{
				UILabel lb = _baseEventGroup.transform.FindChild("Label_Tooltip_03").GetComponent<UILabel>();
				lb.overflowMethod = UILabel.Overflow.ShrinkContent;
				lb.SetRect(0f, 0f, 122f, 16f);
				lb.transform.localPosition = new Vector3(140, 108, 0);
			}

			_tooltipGauge = eventelements[(int)BaseEventParts.Label_Tooltip_Gauge].GetComponent<UILabel>();
			_gauge = eventelements[(int)BaseEventParts.Sprite_Gauge].GetComponent<UISprite>();
			// The width is read while the sprite still has its layout width, before the gauge is
			// hidden.
			_gaugeWidth = _gauge.width;
			_gaugeCount = eventelements[(int)BaseEventParts.Label_GaugeCount].GetComponent<UILabel>();
			// The gauge and the days-left label stay hidden until a response fills them;
			// ClosePopup hides them again.
			_gauge.gameObject.SetActive(false);
			_eventLeftDay = eventelements[(int)BaseEventParts.Label_EventLeftDay].GetComponent<UILabel>();
			_eventLeftDay.gameObject.SetActive(false);
			_tooltipItemList = eventelements[(int)BaseEventParts.Label_Tooltip_List].GetComponent<UILabel>();
			_noData = eventelements[(int)BaseEventParts.NoData];

			_rankTitle = rankEventelements[(int)RankEventParts.Label_Rank_Title].GetComponent<UILabel>();
			_rankEventLeftDay = rankEventelements[(int)RankEventParts.Label_Rank_EventLeftDay].GetComponent<UILabel>();
			_rankNoData = rankEventelements[(int)RankEventParts.Rank_NoData];

			// For VNM and SEA the rank event's remaining-time label is hidden from the start;
			// responses still write its text.
			if (CreaturesConfig.serviceNation == ServiceNations.VNM
				|| CreaturesConfig.serviceNation == ServiceNations.SEA)
			{
				_rankEventLeftDay.gameObject.SetActive(false);
			}

			if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
			{
				// For GODLIKE a label named Label_02 under the first payback child is set to
				// shrink into 182 by 16 and moved.
				UILabel lb = gemPayEventelements[0].transform.FindChild("Label_02").GetComponent<UILabel>();
				lb.overflowMethod = UILabel.Overflow.ShrinkContent;
				lb.SetRect(0f, 0f, 182f, 16f);
				lb.transform.localPosition = new Vector3(-119, 74, 0);
			}

			_payBackEventDay = gemPayEventelements[(int)GemPayEventParts.Label_Event_Day].GetComponent<UILabel>();
			_payBackNowRubyValue = gemPayEventelements[(int)GemPayEventParts.Label_Now_Value].GetComponent<UILabel>();
			_payBackRewardRubyValue = gemPayEventelements[(int)GemPayEventParts.Label_Reward_Value].GetComponent<UILabel>();
			_payBackRewardBtn = gemPayEventelements[(int)GemPayEventParts.Btn_Reward].GetComponent<UIButton>();
			_payBackEventInfo = gemPayEventelements[(int)GemPayEventParts.Label_EvnetInfo].GetComponent<UILabel>();
			_payBackNoData = gemPayEventelements[(int)GemPayEventParts.NoData];
			
			// Both the effect and the check mark start hidden; the payback branch of a response
			// decides which one to show.
			_payBackRewardBtnEff = UI.GetUIChildList<GameObject>(_payBackRewardBtn.gameObject)[(int)RewardBtnParts.GemEff];
			_payBackRewardBtnMark = UI.GetUIChildList<GameObject>(_payBackRewardBtn.gameObject)[(int)RewardBtnParts.CheckMark];
			_payBackRewardBtnEff.SetActive(false);
			_payBackRewardBtnMark.SetActive(false);

			_specialEventDay = specialQuestelements[(int)SpecialQuestParts.Label_Event_Day].GetComponent<UILabel>();
			_specialGauge = specialQuestelements[(int)SpecialQuestParts.Sprite_Gauge].GetComponent<UISprite>();
			_specialGaugeWidth = _specialGauge.width;
			_specialGaugeCount = specialQuestelements[(int)SpecialQuestParts.Label_GaugeCount].GetComponent<UILabel>();
			_specialGauge.gameObject.SetActive(false);
			// Wraps the reward position object so the special branch can draw the complete-reward
			// portrait into it.
			_specialParentPortraitUI = new ParentPortraitUI(specialQuestelements[(int)SpecialQuestParts.RewardPos]);
			_specialRewardBtn = specialQuestelements[(int)SpecialQuestParts.Btn_Reward].GetComponent<UIButton>();
			// Same button child layout as the payback button: effect at 1, check mark at 2, both
			// hidden here.
			_specialRewardBtnEff = UI.GetUIChildList<GameObject>(_specialRewardBtn.gameObject)[(int)RewardBtnParts.GemEff];
			_specialRewardBtnMark = UI.GetUIChildList<GameObject>(_specialRewardBtn.gameObject)[(int)RewardBtnParts.CheckMark];
			_specialRewardBtnEff.SetActive(false);
			_specialRewardBtnMark.SetActive(false);
			_specialNoData = specialQuestelements[(int)SpecialQuestParts.NoData];

			// All groups start hidden; OpenPurchaseEventPopup activates the one matching the
			// category.
			_baseEventGroup.SetActive(false);
			_rankEventGroup.SetActive(false);
			_gemPayBackEventGroup.SetActive(false);
			_specialQuestGroup.SetActive(false);
		}

		/// <summary>
		/// 구매 이벤트 정보 요청. main ui 레이블 등록용
		/// </summary>
		public void RequestEventInfo()
		{
			// Sends the category's info request with ResponseEventInfo as callback and changes no
			// group visibility or titles; a category with no case, such as NONE, sends nothing but
			// still clears its new mark and refreshes the main UI.
			Request req = new Request();
			req.serial = 1;
			switch (_category)
			{
				case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_USER_RANK_ACHIEVE_REWARD_INFO, req, ResponseEventInfo);
					break;

				case NM_CATEGORY.EVENT_RANK_ACHIEVE:
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_USER_RANK_ACHIEVE_EVENT_REWARD_INFO, req, ResponseEventInfo);
					break;

				case NM_CATEGORY.EVENT_PAYBACK_GEM:
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_GEM_PAYBACK_EVENT_INFO, req, ResponseEventInfo);
					break;

				case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_SPECIAL_ACHIEVE_EVENT_INFO, req, ResponseEventInfo);
					break;

				case NM_CATEGORY.EVENT_ACCUMULATE_PURCHASE:
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_ACCUMULATE_PURCHASE_EVENT_REWARD_INFO, req, ResponseEventInfo);
					break;

				case NM_CATEGORY.EVENT_ACCUMULATE_USE:
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_ACCUMULATE_USE_EVENT_REWARD_INFO, req, ResponseEventInfo);
					break;

				case NM_CATEGORY.EVENT_ATTANDANCE:
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_ATTENDANCE_EVENT_REWARD_INFO, req, ResponseEventInfo);
					break;

				case NM_CATEGORY.EVENT_GACHA:
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_EVENT_GACHA_REWARD_INFO, req, ResponseEventInfo);
					break;

				case NM_CATEGORY.EVENT_DAILY_PURCHASE:
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_DAILY_PURCHASE_EVENT_REWARD_INFO, req, ResponseEventInfo);
					break;

				case NM_CATEGORY.EVENT_DAILY_USE:
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_DAILY_USE_EVENT_REWARD_INFO, req, ResponseEventInfo);
					break;
			}
			// The category's new mark is cleared and the main view's left button and special box
			// refreshed right after sending, without waiting for the reply.
			GSingleton<NewMarkInfo>.instance.SetActiveNewMark(_category, false);
			MainUIView mainuiview = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
			mainuiview.RefreshLeftButton();
			mainuiview.RefreshSpecialBox();
		}

		/// <summary>
		/// 구매 이벤트 정보 응답
		/// </summary>
		/// <param name="msg"></param>
		private void ResponseEventInfo(Response msg)
		{
			// Runs in three stages: the first switch clears or checks the reply and may return
			// with a no-data marker, the second fills the category's values, then the shared gauge
			// and time label are drawn and a last switch updates new marks.
			int count = 0;
			TimeSpan timespan = new TimeSpan();

			switch (_category)
			{
				case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
					break;

				case NM_CATEGORY.EVENT_RANK_ACHIEVE:
				case NM_CATEGORY.EVENT_ATTANDANCE:
				case NM_CATEGORY.EVENT_GACHA:
					// Only EVENT_RANK_ACHIEVE stops on an empty event_info; attendance and gacha
					// go on with zero totals.
					count = msg.event_info.Count;
					if (count == 0 && _category == NM_CATEGORY.EVENT_RANK_ACHIEVE)
					{
						// The rank remaining-time label is set to zero days before the no-data
						// marker is shown and the method returns.
						_rankEventLeftDay.text = string.Format(Localization.Get("DaysLeft"), 0);
						_rankNoData.SetActive(true);
						return;
					}
					break;

				case NM_CATEGORY.EVENT_PAYBACK_GEM:
					_payBackEventDay.text = string.Empty;
					_payBackNowRubyValue.text = "0";
					_payBackRewardRubyValue.text = "0";
					_payBackEventInfo.text = string.Empty;
					// The stored payback info is replaced before the check, so OnPayBackReward
					// sees the new event_id even when no data is shown; event_id -1 shows the
					// no-data marker and returns.
					_gemPaybackInfo = msg.gem_payback_info;
					if(_gemPaybackInfo.event_id == -1)
					{
						_payBackNoData.SetActive(true);
						return;
					}
					break;

				case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
					_specialEventDay.text = string.Empty;
					_specialGauge.gameObject.SetActive(false);
					_specialGaugeCount.text = string.Format("{0}/{1}", 0, 0);
					// The special info and _isSpecialReward are reset before the error check, so a
					// failed reply leaves the reward button without a claim.
					_specialAchieveEventInfo = msg.special_achieve_event_info;
					_isSpecialReward = false;
					if (msg.error_code == 630)//시리얼 일치 안함 이벤트 종료 된 상황
					{
						_specialNoData.SetActive(true);
						return;
					}
					break;

				default:
					// Remaining categories use purchase_event_info; when it is empty the gauge is
					// set to zero width with a 0/0 count and zero days left, and the no-data
					// marker is shown.
					count = msg.purchase_event_info.Count;
					if (count == 0 && msg.purchase_event_info.Count == 0)
					{
						_gauge.width = 0;
						_gaugeCount.text = string.Format("{0}/{1}", 0, 0);
						_eventLeftDay.text = string.Format(Localization.Get("DaysLeft"), 0);
						_noData.SetActive(true);
						return;
					}
					break;
			}
			// All four no-data markers are cleared together, so a marker left from another
			// category does not stay visible.
			_noData.SetActive(false);
			_rankNoData.SetActive(false);
			_payBackNoData.SetActive(false);
			_specialNoData.SetActive(false);
			switch (_category)
			{
				case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
					break;

				case NM_CATEGORY.EVENT_RANK_ACHIEVE:
					_totalAchieveCount = msg.event_achieve_count;
					// Seconds become a TimeSpan and the largest nonzero unit is shown: 90000
					// seconds is 1 day 1 hour, giving DaysLeft with 1; 3000 seconds is 0 days 0
					// hours, giving MinsLeft with 50.
					timespan = TimeSpan.FromSeconds(msg.remain_event_end_date);
					string money = string.Empty;
					if (1 <= timespan.Days)
					{
						money = Util.Localize.GetLocalizeText("DaysLeft", timespan.Days);
					}
					else if (1 <= timespan.Hours)
					{
						money = Util.Localize.GetLocalizeText("HoursLeft", timespan.Hours);
					}
					else
					{
						money = Util.Localize.GetLocalizeText("MinsLeft", timespan.Minutes);
					}
					_rankEventLeftDay.text = money;
					break;

				case NM_CATEGORY.EVENT_ATTANDANCE:
				case NM_CATEGORY.EVENT_GACHA:
					_tempEventInfoList.Clear();
					_tempEventInfoList.AddRange(msg.event_info);
					// Ascending by reward_count, so the last element has the largest count; reward
					// counts 7, 3, 14 sort to 3, 7, 14, making _totalCount 14, and an achieved
					// count of 20 is then clamped to 14.
					_tempEventInfoList.Sort((Response.EventInfo eventinfo01, Response.EventInfo eventinfo02)=>
					{
						return eventinfo01.reward_count.CompareTo(eventinfo02.reward_count);
					});
					_totalCount = _tempEventInfoList.Count > 0 ? _tempEventInfoList[_tempEventInfoList.Count - 1].reward_count : 0;
					_totalAchieveCount = msg.event_achieve_count;
					if (_totalAchieveCount > _totalCount)
					{
						_totalAchieveCount = _totalCount;
					}
					timespan = TimeSpan.FromSeconds(msg.remain_event_end_date);
					break;


				case NM_CATEGORY.EVENT_DAILY_PURCHASE:
				case NM_CATEGORY.EVENT_DAILY_USE:
					if (_category == NM_CATEGORY.EVENT_DAILY_PURCHASE)
					{
						// The server day number is written into the gauge tooltip format for the
						// daily category.
						_tooltipGauge.text = string.Format(Localization.Get("Cont_DailyChargeGem"), msg.daily_purchase_event_day);
					}
					else
					{
						_tooltipGauge.text = string.Format(Localization.Get("Cont_DailyConsumeGem"), msg.daily_purchase_event_day);
					}
					// The server day is one-based; day 3 becomes index 2, which selects
					// purchase_event_info[2].reward_count and the third achieved count, while an
					// index outside the list leaves both totals at 0.
					_todayEventDay = msg.daily_purchase_event_day - 1;

					_totalCount = 0;				
					_totalAchieveCount = 0;
					if(_todayEventDay >= 0 && _todayEventDay < msg.purchase_event_info.Count)
					{
						_totalCount = msg.purchase_event_info[_todayEventDay].reward_count;
						// Assumes daily_purchase_event_achieve_count has at least as many entries
						// as purchase_event_info.
						_totalAchieveCount += msg.daily_purchase_event_achieve_count[_todayEventDay];
					}
					_dailyGemAchieveCountList.Clear();
					_dailyGemAchieveCountList.AddRange(msg.daily_purchase_event_achieve_count);

					// Daily events take their end time from remain_purchase_end_date, not
					// remain_event_end_date.
					timespan = TimeSpan.FromSeconds(msg.remain_purchase_end_date);
					break;

				case NM_CATEGORY.EVENT_PAYBACK_GEM:
					// Start and end are Unix seconds; the 1970 DateTime has unspecified kind,
					// which ToLocalTime treats as UTC, and the range prints as yyyy.MM.dd ~
					// yyyy.MM.dd.
					DateTime sDate = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_gemPaybackInfo.start_time).ToLocalTime();
					DateTime eDate = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_gemPaybackInfo.end_time).ToLocalTime();
					_payBackEventDay.text = string.Format("{0:0000}.{1:00}.{2:00} ~ {3:0000}.{4:00}.{5:00}", sDate.Year, sDate.Month, sDate.Day, eDate.Year, eDate.Month, eDate.Day);
					_payBackEventInfo.text = string.Format(Localization.Get("Cont_GemPayBack_PayBackRate"), _gemPaybackInfo.payback_rate);
					int nowAmount = 0;
					int totalAmount = 0;
					int rewardAmount = 0;
					// Each day's used amount counts up to that day's max: used 50 and 200 with max
					// 100 and 100 give 150; used_amount must be at least as long as max_amount.
					for(int i=0; i< _gemPaybackInfo.max_amount.Count; i++)
					{
						if(_gemPaybackInfo.used_amount[i] > _gemPaybackInfo.max_amount[i])
						{
							nowAmount += _gemPaybackInfo.max_amount[i];
						}
						else
						{
							nowAmount += _gemPaybackInfo.used_amount[i];
						}
						totalAmount += _gemPaybackInfo.max_amount[i];
					}
					_payBackNowRubyValue.text = nowAmount.ToString();
					// The reward is the capped amount times the rate percent, rounded up: 150 at
					// rate 5 gives 7.5, shown as 8.
					rewardAmount = (int)Math.Ceiling(nowAmount * _gemPaybackInfo.payback_rate / 100f);
					_payBackRewardRubyValue.text = rewardAmount.ToString();
					EventDelegate.Add(_payBackRewardBtn.onClick, OnPayBackReward);
					// The button starts enabled; a received reward shows the check mark, an
					// unreceived reward on the last day shows the effect when above zero or
					// disables the button, and before the last day it stays enabled so
					// OnPayBackReward can show a notice.
					_payBackRewardBtn.isEnabled = true;
					if(_gemPaybackInfo.received_reward)
					{
						_payBackRewardBtnMark.SetActive(true);
					}
					else
					{
						if(_gemPaybackInfo.is_last_day)
						{
							if(rewardAmount > 0)
							{
								_payBackRewardBtnEff.SetActive(true);
							}
							else
							{
								_payBackRewardBtn.isEnabled = false;
							}
						}
					}
					break;

				case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
					DateTime sDate2 = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_specialAchieveEventInfo.start_time).ToLocalTime();
					DateTime eDate2 = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_specialAchieveEventInfo.end_time).ToLocalTime();
					_specialEventDay.text = string.Format("{0:0000}.{1:00}.{2:00} ~ {3:0000}.{4:00}.{5:00}", sDate2.Year, sDate2.Month, sDate2.Day, eDate2.Year, eDate2.Month, eDate2.Day);
					// A tier counts only when every achieve_count[j] reaches max_achieve_count[j];
					// with max 3 and 5 and achieved 3 and 4 the loop breaks at j 1, while achieved
					// 3 and 5 reaches the last j and counts; a tier with an empty max list never
					// counts.
					int totalCount = _specialAchieveEventInfo.tier_list.Count;
					int achieveCount = 0;
					for (int i = 0; i < totalCount; i++)
					{
						for(int j = 0; j < _specialAchieveEventInfo.tier_list[i].max_achieve_count.Count; j++)
						{
							if(_specialAchieveEventInfo.tier_list[i].max_achieve_count[j] > _specialAchieveEventInfo.tier_list[i].achieve_count[j])
							{
								break;
							}
							else
							{
								if(j + 1 == _specialAchieveEventInfo.tier_list[i].max_achieve_count.Count)
								{
									achieveCount++;
								}
							}
						}
					}
					_specialGauge.gameObject.SetActive(true);
					if (achieveCount == 0)
					{
						_specialGauge.enabled = false;
					}
					else
					{
						_specialGauge.enabled = true;
						// The width is the completed tier fraction of the full width: 2 of 5 tiers
						// with a 300 wide gauge give 120, clamped to the full width.
						_specialGauge.width = (int)((float)achieveCount / (float)totalCount * _specialGaugeWidth);
						if (_specialGauge.width > _specialGaugeWidth)
						{
							_specialGauge.width = _specialGaugeWidth;
						}
					}
					_specialGaugeCount.text = string.Format("{0} / {1}", achieveCount, totalCount);
					Response.EventReward react = _specialAchieveEventInfo.complete_reward;
					// For creature, gacha ticket, item gacha ticket and creature item rewards
					// item_value goes in the second argument with -1 in the third; other types
					// pass -1 second and item_value third.
					switch ((ItemType)react.item_type)
					{
						case ItemType.Creature:
						case ItemType.GachaTicket:
						case ItemType.ItemGachaTicket:
						case ItemType.CreatureItem:
							_specialParentPortraitUI.SetPortrait((ItemType)react.item_type, react.item_value, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
							break;

						default:
							_specialParentPortraitUI.SetPortrait((ItemType)react.item_type, -1, react.item_value, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
							break;
					}
					EventDelegate.Add(_specialRewardBtn.onClick, OnSpecialReward);
					_isSpecialReward = false;
					// Received complete reward shows the check mark and disables the button; all
					// tiers done shows the effect, enables the button and allows the claim;
					// otherwise the button is disabled.
					if (_specialAchieveEventInfo.receive_complete_reward)
					{//모든 보상을 받음
						_specialRewardBtnMark.SetActive(true);
						_specialRewardBtnEff.SetActive(false);
						_specialRewardBtn.isEnabled = false;
					}
					else
					{
						if (totalCount <= achieveCount)
						{
							_specialRewardBtnMark.SetActive(false);
							_specialRewardBtnEff.SetActive(true);
							_specialRewardBtn.isEnabled = true;
							_isSpecialReward = true;
						}
						else
						{
							_specialRewardBtnMark.SetActive(false);
							_specialRewardBtnEff.SetActive(false);
							_specialRewardBtn.isEnabled = false;
						}
					}
					break;

				default:
					_totalCount = msg.purchase_event_info[msg.purchase_event_info.Count-1].reward_count;
					_totalAchieveCount = msg.purchase_event_achieve_count;
					timespan = TimeSpan.FromSeconds(msg.remain_purchase_end_date);
					break;
			}
			// Drawn for every category that reaches this point, including payback and special,
			// which do not set _totalAchieveCount or _totalCount in this method and so draw with
			// the values already held.
			if (_totalAchieveCount == 0)
			{
				_gauge.enabled = false;
			}
			else
			{
				_gauge.enabled = true;
				// Width is achieved over total times the full width: 3 of 10 with a 200 wide gauge
				// gives 60; the default branch does not clamp the count, so the width is clamped
				// here instead.
				_gauge.width = (int)((float)_totalAchieveCount / (float)_totalCount * _gaugeWidth);
				if (_gauge.width > _gaugeWidth)
				{
					_gauge.width = _gaugeWidth;
				}
			}
			_gaugeCount.text = string.Format("{0} / {1}", _totalAchieveCount, _totalCount);
			// Same unit choice as the rank label, with an explicit MinsLeft 0 once days, hours and
			// minutes are all zero.
			if (timespan.Days > 0)
			{
				_eventLeftDay.text = Util.Localize.GetLocalizeText("DaysLeft", timespan.Days);
			}
			else if (timespan.Hours > 0)
			{
				_eventLeftDay.text = Util.Localize.GetLocalizeText("HoursLeft", timespan.Hours);
			}
			else if (timespan.Minutes > 0)
			{
				_eventLeftDay.text = Util.Localize.GetLocalizeText("MinsLeft", timespan.Minutes);
			}
			else
			{
				_eventLeftDay.text = Util.Localize.GetLocalizeText("MinsLeft", 0);
			}
			_gauge.gameObject.SetActive(true);
			_eventLeftDay.gameObject.SetActive(true);

			switch (_category)
			{
				case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
					_rankAchievementSystemReceivedRewards.Clear();
					_rankAchievementSystemReceivedRewards.AddRange(msg.received_user_rank_achieve_rewards);
					// Set after the gauge has been drawn, so the received-reward count only
					// reaches later readers such as the totalAchieveCount property and
					// ReActiveEventPopup.
					_totalAchieveCount = _rankAchievementSystemReceivedRewards.Count;
					break;

				case NM_CATEGORY.EVENT_RANK_ACHIEVE:
				case NM_CATEGORY.EVENT_ATTANDANCE:
				case NM_CATEGORY.EVENT_GACHA:
					bool isNew = false;
					// A new mark is due when any entry with rewards can be received; whichever of
					// the three categories this is, the attendance mark is cleared and the
					// attendance reward mark set.
					for (int i = 0; i < msg.event_info.Count; i++)
					{
						if (msg.event_info[i].reward_list.Count > 0 && msg.event_info[i].is_enable_receive)
						{
							isNew = true;
						}
					}
					
					GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_ATTANDANCE, false);
					GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_ATTANDANCE_REWARD, isNew);
					break;

				case NM_CATEGORY.EVENT_DAILY_PURCHASE:
				case NM_CATEGORY.EVENT_DAILY_USE:
					break;
					
				case NM_CATEGORY.EVENT_PAYBACK_GEM:
					// Payback returns here without changing any new mark.
					return;
					
				case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
					bool isSpecialNew = false;
					// Any tier with receive_reward set turns on the special reward mark, and the
					// main view is refreshed before returning.
					for (int i = 0; i < _specialAchieveEventInfo.tier_list.Count; i++)
					{
						if (_specialAchieveEventInfo.tier_list[i].receive_reward)
						{
							isSpecialNew = true;
						}
					}
					GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE_REWARD, isSpecialNew);
					MainUIView mainuiview = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
					mainuiview.RefreshLeftButton();
					mainuiview.RefreshSpecialBox();
					return;

				default:
					break;
			}
		}

		/// <summary>
		/// Recounts completed tiers with the same all-entries rule as the responses and flags a new
		/// reward when a completed tier has receive_reward false, or when every tier is complete
		/// and the complete reward is unreceived; it reads _specialAchieveEventInfo, so it reflects
		/// the last special response.
		/// </summary>
		public void RefreshEventSpecalArchieveReward()
		{
			bool isNew = false;
			int totalCount = _specialAchieveEventInfo.tier_list.Count;
			int achieveCount = 0;
			for (int i = 0; i < totalCount; i++)
			{
				for (int j = 0; j < _specialAchieveEventInfo.tier_list[i].max_achieve_count.Count; j++)
				{
					if (_specialAchieveEventInfo.tier_list[i].max_achieve_count[j] > _specialAchieveEventInfo.tier_list[i].achieve_count[j])
					{
						break;
					}
					else
					{
						if (j + 1 == _specialAchieveEventInfo.tier_list[i].max_achieve_count.Count)
						{
							if(!_specialAchieveEventInfo.tier_list[i].receive_reward)
							{
								isNew = true;
							}
							achieveCount++;
						}
					}
				}
			}
			if (!_specialAchieveEventInfo.receive_complete_reward)
			{
				if (totalCount <= achieveCount)
				{
					isNew = true;
				}
			}
			// This path uses SetActiveEvent, where the response handlers use SetActiveNewMark.
			GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE_REWARD, isNew);
			MainUIView mainuiview = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
			mainuiview.RefreshLeftButton();
			mainuiview.RefreshSpecialBox();
		}

		/// <summary>
		/// 구매 이벤트 보상 정보 요청
		/// </summary>
		/// <param name="uitexture"></param>
		/// <param name="category"></param>
		public void OpenPurchaseEventPopup(UITexture uitexture, NM_CATEGORY category)
		{
			// The popup opens and state is reset before any request, since the reply handler
			// switches on _category and the gauge starts from a zero achieved count.
			OpenPopup(false);

			_totalAchieveCount = 0;
			_textureBanner = uitexture;
			_category = category;

			// The caller's banner texture is copied when it has one, otherwise the banner texture
			// object is hidden.
			if (uitexture.mainTexture != null)
			{
				_uiTextureBanner.mainTexture = uitexture.mainTexture;
				_uiTextureBanner.gameObject.SetActive(true);
			}
			else
			{
				_uiTextureBanner.gameObject.SetActive(false);
			}

			Request req = new Request();
			req.serial = 1;
			switch (_category)
			{
				case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
					// Each group has its own clip region; the rank categories use _rankEventPos, a
					// 420 by 376 region centred at y -58.
					scrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, _rankEventPos.z, _rankEventPos.x, _rankEventPos.y);
					// The rank achievement system replaces the banner background, title and
					// texture with the rank banner object.
					_bannerBgGObj.SetActive(false);
					_titleBanner.gameObject.SetActive(false);
					_uiTextureBanner.gameObject.SetActive(false);
					_achieveRankBannerGObj.SetActive(true);
					_baseEventGroup.SetActive(false);
					_rankEventGroup.SetActive(true);
					_gemPayBackEventGroup.SetActive(false);
					_specialQuestGroup.SetActive(false);
					_title.text = Localization.Get("Title_AchieveRank");
					_titleBanner.text = Localization.Get("Cont_AchieveRankInfo");
					// The gauge tooltip and the rank title get the same localized text.
					_tooltipGauge.text = _rankTitle.text = Localization.Get("Cont_AchieveEventRank\u200B\u200BReward");
					// This category hides the rank remaining-time label; its response path writes
					// no time text.
					_rankEventLeftDay.gameObject.SetActive(false);
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_USER_RANK_ACHIEVE_REWARD_INFO, req, ResponseOpenPopup);

					break;

				case NM_CATEGORY.EVENT_RANK_ACHIEVE:
					scrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, _rankEventPos.z, _rankEventPos.x, _rankEventPos.y);
					_baseEventGroup.SetActive(false);
					_rankEventGroup.SetActive(true);
					_gemPayBackEventGroup.SetActive(false);
					_specialQuestGroup.SetActive(false);
					_title.text = Localization.Get("Title_AchieveEventRank");
					_titleBanner.text = Localization.Get("Title_AchieveEventRank");
					_tooltipGauge.text = _rankTitle.text = Localization.Get("Cont_AchieveEventRank\u200B\u200BReward");
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_USER_RANK_ACHIEVE_EVENT_REWARD_INFO, req, ResponseOpenPopup);
					break;

				// Payback shows only its own group; its labels are cleared and filled by the
				// response.
				case NM_CATEGORY.EVENT_PAYBACK_GEM:
					scrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, _gemEventPos.z, _gemEventPos.x, _gemEventPos.y);
					_baseEventGroup.SetActive(false);
					_rankEventGroup.SetActive(false);
					_gemPayBackEventGroup.SetActive(true);
					_specialQuestGroup.SetActive(false);
					_title.text = Localization.Get("Title_ConsumePayBack");
					_titleBanner.text = Localization.Get("Title_ConsumePayBack");
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_GEM_PAYBACK_EVENT_INFO, req, ResponseOpenPopup);
					break;

				case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
					scrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, _specialEventPos.z, _specialEventPos.x, _specialEventPos.y);
					_baseEventGroup.SetActive(false);
					_rankEventGroup.SetActive(false);
					_gemPayBackEventGroup.SetActive(false);
					_specialQuestGroup.SetActive(true);
					_title.text = Localization.Get("Title_SpecialQuest");
					_titleBanner.text = Localization.Get("Title_SpecialQuest");
					NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_SPECIAL_ACHIEVE_EVENT_INFO, req, ResponseOpenPopup);
					break;

				default:
					// Every other category uses the base group; the inner switch sets the four
					// texts and sends the request, and a category without a case sends nothing.
					scrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, _baseEventPos.z, _baseEventPos.x, _baseEventPos.y);
					_rankEventGroup.SetActive(false);
					_baseEventGroup.SetActive(true);
					_gemPayBackEventGroup.SetActive(false);
					_specialQuestGroup.SetActive(false);
					switch (_category)
					{
						case NM_CATEGORY.EVENT_ACCUMULATE_PURCHASE:
							_title.text = Localization.Get("Title_PurchaseEventChargeRuby");
							_titleBanner.text = Localization.Get("Title_PurchaseEventChargeRuby");
							_tooltipGauge.text = Localization.Get("Cont_PurchaseEventCurrentChargeRuby");
							_tooltipItemList.text = Localization.Get("Cont_PurchaseEventCurrentChargeRubyReward");
							// Accumulated purchase and use clear their new mark when the popup
							// opens; the other base categories clear theirs in the response or not
							// at all in this method.
							GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_ACCUMULATE_PURCHASE, false);
							NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_ACCUMULATE_PURCHASE_EVENT_REWARD_INFO, req, ResponseOpenPopup);
							break;

						case NM_CATEGORY.EVENT_ACCUMULATE_USE:
							_title.text = Localization.Get("Title_PurchaseEventConsumeRuby");
							_titleBanner.text = Localization.Get("Title_PurchaseEventConsumeRuby");
							_tooltipGauge.text = Localization.Get("Cont_PurchaseEventCurrentConsumeRuby");
							_tooltipItemList.text = Localization.Get("Cont_PurchaseEventCurrentConsumeRubyReward");
							GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_ACCUMULATE_USE, false);
							NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_ACCUMULATE_USE_EVENT_REWARD_INFO, req, ResponseOpenPopup);
							break;

						case NM_CATEGORY.EVENT_ATTANDANCE:
							_title.text = Localization.Get("Title_AchieveEventAttendance");
							_titleBanner.text = Localization.Get("Title_AchieveEventAttendance");
							_tooltipGauge.text = Localization.Get("Cont_AchieveEventAttendance");
							_tooltipItemList.text = Localization.Get("Cont_AchieveEventAttendanceReward");
							NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_ATTENDANCE_EVENT_REWARD_INFO, req, ResponseOpenPopup);
							break;

						case NM_CATEGORY.EVENT_GACHA:
							_title.text = Localization.Get("Title_AchieveEventGacha");
							_titleBanner.text = Localization.Get("Title_AchieveEventGacha");
							_tooltipGauge.text = Localization.Get("Cont_AchieveEventGacha");
							_tooltipItemList.text = Localization.Get("Cont_AchieveEventGachaReward");
							NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_EVENT_GACHA_REWARD_INFO, req, ResponseOpenPopup);
							break;

						case NM_CATEGORY.EVENT_DAILY_PURCHASE:
							_title.text = Localization.Get("Title_DailyGemChargeEvent");
							_titleBanner.text = Localization.Get("Title_DailyGemChargeEvent");
							_tooltipGauge.text = Localization.Get("Cont_DailyChargeGem");
							_tooltipItemList.text = Localization.Get("Cont_DailyChargeReset");
							NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_DAILY_PURCHASE_EVENT_REWARD_INFO, req, ResponseOpenPopup);
							break;

						case NM_CATEGORY.EVENT_DAILY_USE:
							_title.text = Localization.Get("Title_DailyGemConsumeEvent");
							_titleBanner.text = Localization.Get("Title_DailyGemConsumeEvent");
							_tooltipGauge.text = Localization.Get("Cont_DailyConsumeGem");
							_tooltipItemList.text = Localization.Get("Cont_DailyConsumeReset");
							NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_DAILY_USE_EVENT_REWARD_INFO, req, ResponseOpenPopup);
							break;
					}
					break;
			}
			// The scroll is reset, and the gauge count and days-left texts are set to zero values
			// that the response handler overwrites.
			scrollView.ResetPosition();
			_gaugeCount.text = string.Format("{0}/{1}", 0, 0);
			_eventLeftDay.text = string.Format(Localization.Get("DaysLeft"), 0);
		}

		/// <summary>
		/// Read-only view of the received rank reward numbers filled by the
		/// EVENT_RANK_ACHIEVE_SYSTEM branch of the responses.
		/// </summary>
		public List<int> rankAchievementSystemReceivedRewards
		{
			get
			{
				return _rankAchievementSystemReceivedRewards;
			}
		}

		/// <summary>
		/// Stops scroll momentum and hides the gauges and all groups so the next open starts from
		/// the same hidden state OnInitialize leaves, then refreshes the main view's event expose
		/// button.
		/// </summary>
		public override void ClosePopup()
		{
			base.ClosePopup();
			
			scrollView.currentMomentum = Vector3.zero;
			_gauge.gameObject.SetActive(false);
			_eventLeftDay.gameObject.SetActive(false);
			_specialGauge.gameObject.SetActive(false);
			_baseEventGroup.SetActive(false);
			_rankEventGroup.SetActive(false);
			_gemPayBackEventGroup.SetActive(false);
			_specialQuestGroup.SetActive(false);

			MainUIView mainuiview = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
			mainuiview.RefreshEventExposeButton();
		}

		/// <summary>
		/// 구매 이벤트 정보 응답
		/// </summary>
		/// <param name="msg"></param>
		private void ResponseOpenPopup(Response msg)
		{
			// Repeats the first two stages of ResponseEventInfo, also clearing the daily and
			// payback new marks, then builds the scroll list; payback and special return after
			// filling their own list types.
			int count = 0;
			TimeSpan timespan = new TimeSpan();

			switch (_category)
			{
				case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
					break;

				case NM_CATEGORY.EVENT_RANK_ACHIEVE:
				case NM_CATEGORY.EVENT_ATTANDANCE:
				case NM_CATEGORY.EVENT_GACHA:
					count = msg.event_info.Count;
					if (count == 0 && _category == NM_CATEGORY.EVENT_RANK_ACHIEVE)
					{
						_rankEventLeftDay.text = string.Format(Localization.Get("DaysLeft"), 0);
						_rankNoData.SetActive(true);
						return;
					}
					break;

				case NM_CATEGORY.EVENT_PAYBACK_GEM:
					_payBackEventDay.text = string.Empty;
					_payBackNowRubyValue.text = "0";
					_payBackRewardRubyValue.text = "0";
					_payBackEventInfo.text = string.Empty;
					_gemPaybackInfo = msg.gem_payback_info;
					if (_gemPaybackInfo.event_id == -1)
					{
						_payBackNoData.SetActive(true);
						return;
					}
					break;

				case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
					_specialEventDay.text = string.Empty;
					_specialGauge.gameObject.SetActive(false);
					_specialGaugeCount.text = string.Format("{0}/{1}", 0, 0);
					_specialAchieveEventInfo = msg.special_achieve_event_info;
					_isSpecialReward = false;
					// Same error handling as in ResponseEventInfo: the special no-data marker is
					// shown and the method returns.
					if (msg.error_code == 630)//시리얼 일치 안함 이벤트 종료 된 상황
					{
						_specialNoData.SetActive(true);
						return;
					}
					break;

				default:
					count = msg.purchase_event_info.Count;
					if (count == 0 && msg.purchase_event_info.Count == 0)
					{
						_gauge.width = 0;
						_gaugeCount.text = string.Format("{0}/{1}", 0, 0);
						_eventLeftDay.text = string.Format(Localization.Get("DaysLeft"), 0);
						_noData.SetActive(true);
						return;
					}
					break;
			}
			_noData.SetActive(false);
			_rankNoData.SetActive(false);
			_payBackNoData.SetActive(false);
			_specialNoData.SetActive(false);
			switch (_category)
			{
				case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
					break;
				case NM_CATEGORY.EVENT_RANK_ACHIEVE:
					_totalAchieveCount = msg.event_achieve_count;
					timespan = TimeSpan.FromSeconds(msg.remain_event_end_date);
					string money = string.Empty;
					if (1 <= timespan.Days)
					{
						money = Util.Localize.GetLocalizeText("DaysLeft", timespan.Days);
					}
					else if (1 <= timespan.Hours)
					{
						money = Util.Localize.GetLocalizeText("HoursLeft", timespan.Hours);
					}
					else
					{
						money = Util.Localize.GetLocalizeText("MinsLeft", timespan.Minutes);
					}
					_rankEventLeftDay.text = money;
					break;

				case NM_CATEGORY.EVENT_ATTANDANCE:
				case NM_CATEGORY.EVENT_GACHA:
					_tempEventInfoList.Clear();
					_tempEventInfoList.AddRange(msg.event_info);
					_tempEventInfoList.Sort((Response.EventInfo eventinfo01, Response.EventInfo eventinfo02) =>
					{
						return eventinfo01.reward_count.CompareTo(eventinfo02.reward_count);
					});
					_totalCount = _tempEventInfoList.Count > 0 ? _tempEventInfoList[_tempEventInfoList.Count - 1].reward_count : 0;
					_totalAchieveCount = msg.event_achieve_count;
					if (_totalAchieveCount > _totalCount)
					{
						_totalAchieveCount = _totalCount;
					}
					timespan = TimeSpan.FromSeconds(msg.remain_event_end_date);
					break;


				case NM_CATEGORY.EVENT_DAILY_PURCHASE:
				case NM_CATEGORY.EVENT_DAILY_USE:
					if (_category == NM_CATEGORY.EVENT_DAILY_PURCHASE)
					{
						_tooltipGauge.text = string.Format(Localization.Get("Cont_DailyChargeGem"), msg.daily_purchase_event_day);
					}
					else
					{
						_tooltipGauge.text = string.Format(Localization.Get("Cont_DailyConsumeGem"), msg.daily_purchase_event_day);
					}
					_todayEventDay = msg.daily_purchase_event_day - 1;

					_totalCount = 0;
					_totalAchieveCount = 0;
					if (_todayEventDay >= 0 && _todayEventDay < msg.purchase_event_info.Count)
					{
						_totalCount = msg.purchase_event_info[_todayEventDay].reward_count;
						_totalAchieveCount += msg.daily_purchase_event_achieve_count[_todayEventDay];
					}
					_dailyGemAchieveCountList.Clear();
					_dailyGemAchieveCountList.AddRange(msg.daily_purchase_event_achieve_count);

					timespan = TimeSpan.FromSeconds(msg.remain_purchase_end_date);
					// Both daily categories clear the EVENT_DAILY_PURCHASE mark here.
					GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_DAILY_PURCHASE, false);
					break;

				case NM_CATEGORY.EVENT_PAYBACK_GEM:
					DateTime sDate = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_gemPaybackInfo.start_time).ToLocalTime();
					DateTime eDate = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_gemPaybackInfo.end_time).ToLocalTime();
					_payBackEventDay.text = string.Format("{0:0000}.{1:00}.{2:00} ~ {3:0000}.{4:00}.{5:00}", sDate.Year, sDate.Month, sDate.Day, eDate.Year, eDate.Month, eDate.Day);
					_payBackEventInfo.text = string.Format(Localization.Get("Cont_GemPayBack_PayBackRate"), _gemPaybackInfo.payback_rate);
					int nowAmount = 0;
					int totalAmount = 0;
					int rewardAmount = 0;
					for (int i = 0; i < _gemPaybackInfo.max_amount.Count; i++)
					{
						if (_gemPaybackInfo.used_amount[i] > _gemPaybackInfo.max_amount[i])
						{
							nowAmount += _gemPaybackInfo.max_amount[i];
						}
						else
						{
							nowAmount += _gemPaybackInfo.used_amount[i];
						}
						totalAmount += _gemPaybackInfo.max_amount[i];
					}
					_payBackNowRubyValue.text = nowAmount.ToString();
					rewardAmount = (int)Math.Ceiling(nowAmount * _gemPaybackInfo.payback_rate / 100f);
					_payBackRewardRubyValue.text = rewardAmount.ToString();
					EventDelegate.Add(_payBackRewardBtn.onClick, OnPayBackReward);
					_payBackRewardBtn.isEnabled = true;
					if (_gemPaybackInfo.received_reward)
					{
						_payBackRewardBtnMark.SetActive(true);
					}
					else
					{
						if (_gemPaybackInfo.is_last_day)
						{
							if (rewardAmount > 0)
							{
								_payBackRewardBtnEff.SetActive(true);
							}
							else
							{
								_payBackRewardBtn.isEnabled = false;
							}
						}
					}

					GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_PAYBACK_GEM, false);
					break;

				case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
					DateTime sDate2 = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_specialAchieveEventInfo.start_time).ToLocalTime();
					DateTime eDate2 = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_specialAchieveEventInfo.end_time).ToLocalTime();
					_specialEventDay.text = string.Format("{0:0000}.{1:00}.{2:00} ~ {3:0000}.{4:00}.{5:00}", sDate2.Year, sDate2.Month, sDate2.Day, eDate2.Year, eDate2.Month, eDate2.Day);
					int totalCount = _specialAchieveEventInfo.tier_list.Count;
					int achieveCount = 0;
					for (int i = 0; i < totalCount; i++)
					{
						for (int j = 0; j < _specialAchieveEventInfo.tier_list[i].max_achieve_count.Count; j++)
						{
							if (_specialAchieveEventInfo.tier_list[i].max_achieve_count[j] > _specialAchieveEventInfo.tier_list[i].achieve_count[j])
							{
								break;
							}
							else
							{
								if (j + 1 == _specialAchieveEventInfo.tier_list[i].max_achieve_count.Count)
								{
									achieveCount++;
								}
							}
						}
					}
					_specialGauge.gameObject.SetActive(true);
					if (achieveCount == 0)
					{
						_specialGauge.enabled = false;
					}
					else
					{
						_specialGauge.enabled = true;
						_specialGauge.width = (int)((float)achieveCount / (float)totalCount * _specialGaugeWidth);
						if (_specialGauge.width > _specialGaugeWidth)
						{
							_specialGauge.width = _specialGaugeWidth;
						}
					}
					_specialGaugeCount.text = string.Format("{0} / {1}", achieveCount, totalCount);
					Response.EventReward react = _specialAchieveEventInfo.complete_reward;
					switch ((ItemType)react.item_type)
					{
						case ItemType.Creature:
						case ItemType.GachaTicket:
						case ItemType.ItemGachaTicket:
						case ItemType.CreatureItem:
							_specialParentPortraitUI.SetPortrait((ItemType)react.item_type, react.item_value, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
							break;

						default:
							_specialParentPortraitUI.SetPortrait((ItemType)react.item_type, -1, react.item_value, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
							break;
					}
					EventDelegate.Add(_specialRewardBtn.onClick, OnSpecialReward);
					_isSpecialReward = false;
					if (_specialAchieveEventInfo.receive_complete_reward)
					{//모든 보상을 받음
						_specialRewardBtnMark.SetActive(true);
						_specialRewardBtnEff.SetActive(false);
						_specialRewardBtn.isEnabled = false;
					}
					else
					{
						if (totalCount <= achieveCount)
						{
							_specialRewardBtnMark.SetActive(false);
							_specialRewardBtnEff.SetActive(true);
							_specialRewardBtn.isEnabled = true;
							_isSpecialReward = true;
						}
						else
						{
							_specialRewardBtnMark.SetActive(false);
							_specialRewardBtnEff.SetActive(false);
							_specialRewardBtn.isEnabled = false;
						}
					}
					break;

				default:
					_totalCount = msg.purchase_event_info[msg.purchase_event_info.Count - 1].reward_count;
					_totalAchieveCount = msg.purchase_event_achieve_count;
					timespan = TimeSpan.FromSeconds(msg.remain_purchase_end_date);
					break;
			}
			if (_totalAchieveCount == 0)
			{
				_gauge.enabled = false;
			}
			else
			{
				_gauge.enabled = true;
				_gauge.width = (int)((float)_totalAchieveCount / (float)_totalCount * _gaugeWidth);
				if (_gauge.width > _gaugeWidth)
				{
					_gauge.width = _gaugeWidth;
				}
			}
			_gaugeCount.text = string.Format("{0} / {1}", _totalAchieveCount, _totalCount);
			if (timespan.Days > 0)
			{
				_eventLeftDay.text = Util.Localize.GetLocalizeText("DaysLeft", timespan.Days);
			}
			else if (timespan.Hours > 0)
			{
				_eventLeftDay.text = Util.Localize.GetLocalizeText("HoursLeft", timespan.Hours);
			}
			else if (timespan.Minutes > 0)
			{
				_eventLeftDay.text = Util.Localize.GetLocalizeText("MinsLeft", timespan.Minutes);
			}
			else
			{
				_eventLeftDay.text = Util.Localize.GetLocalizeText("MinsLeft", 0);
			}
			_gauge.gameObject.SetActive(true);
			_eventLeftDay.gameObject.SetActive(true);

			// Pending and unreached rewards go in the first list and received ones in the second,
			// so received entries end up at the bottom.
			List<PurchaseEventRewardSimpleData> tempEventList = new List<PurchaseEventRewardSimpleData>();
			List<PurchaseEventRewardSimpleData> tempEventReceiveList = new List<PurchaseEventRewardSimpleData>();
			switch (_category)
			{
				case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
					_rankAchievementSystemReceivedRewards.Clear();
					_rankAchievementSystemReceivedRewards.AddRange(msg.received_user_rank_achieve_rewards);
					_totalAchieveCount = _rankAchievementSystemReceivedRewards.Count;
					// Walks every row of the achieve-rank table; a row not yet received is
					// claimable when the user's rank is at least its achieveRankValue, and
					// received rows are never claimable.
					Dictionary<int, TableAchieveRankData>.Enumerator enumerator = TableAchieveRank.GetSheet().GetEnumerator();
					TableAchieveRankData data;
					bool possible = false;
					while (enumerator.MoveNext())
					{
						data = enumerator.Current.Value;
						if (_rankAchievementSystemReceivedRewards.Contains(data.no))
						{
							possible = false;
						}
						else
						{
							if (GSingleton<StorageUser>.instance.rank >= data.achieveRankValue)
							{
								possible = true;
							}
							else if (GSingleton<StorageUser>.instance.rank < data.achieveRankValue)
							{
								possible = false;
							}
						}
						PurchaseEventRewardSimpleData rankatchieveUIData = new PurchaseEventRewardSimpleData(_category, possible, data);
						// The row's no is checked against the received list again to pick the
						// bottom list.
						if (_rankAchievementSystemReceivedRewards.Contains(data.no))
						{
							tempEventReceiveList.Add(rankatchieveUIData);
						}
						else
						{
							tempEventList.Add(rankatchieveUIData);
						}
					}
					break;

				case NM_CATEGORY.EVENT_RANK_ACHIEVE:
				case NM_CATEGORY.EVENT_ATTANDANCE:
				case NM_CATEGORY.EVENT_GACHA:
					bool isNew = false;
					for (int i = 0; i < msg.event_info.Count; i++)
					{
						// Entries with no rewards are skipped; a reached entry that can be
						// received goes on top, a reached entry that cannot goes to the received
						// list, and an unreached entry goes on top.
						if (msg.event_info[i].reward_list.Count > 0)
						{
							PurchaseEventRewardSimpleData simpleData = new PurchaseEventRewardSimpleData(_category, msg.event_info[i].reward_count, msg.event_info[i].is_enable_receive, msg.event_info[i].reward_list);
							if (simpleData._rewardNo <= _totalAchieveCount)
							{
								if (simpleData._isEnableReceive)
								{
									tempEventList.Add(simpleData);
								}
								else
								{
									tempEventReceiveList.Add(simpleData);
								}
							}
							else
							{
								tempEventList.Add(simpleData);
							}

							if (msg.event_info[i].is_enable_receive)
							{
								isNew = true;
							}
						}
					}
					GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_ATTANDANCE, false);
					GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_ATTANDANCE_REWARD, isNew);

					// The main view is refreshed so the updated attendance marks show at once.
					MainUIView mainuiview = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
					mainuiview.RefreshLeftButton();
					mainuiview.RefreshSpecialBox();
					break;

				case NM_CATEGORY.EVENT_DAILY_PURCHASE:
				case NM_CATEGORY.EVENT_DAILY_USE:
					for (int i = 0; i < msg.purchase_event_info.Count; i++)
					{
						if (msg.purchase_event_info[i].reward_list.Count > 0)
						{
							// Daily rows get their day index, and an entry counts as reached when
							// that day's achieved count is at least the data's _rewardValue; the
							// achieved count list must be at least as long as purchase_event_info.
							PurchaseEventRewardSimpleData simpleData = new PurchaseEventRewardSimpleData(_category, i, msg.purchase_event_info[i].reward_no, msg.purchase_event_info[i].reward_count, msg.purchase_event_info[i].is_enable_receive, msg.purchase_event_info[i].reward_list);
							if (msg.daily_purchase_event_achieve_count[i] >= simpleData._rewardValue)
							{
								if (simpleData._isEnableReceive)
								{
									tempEventList.Add(simpleData);
								}
								else
								{
									tempEventReceiveList.Add(simpleData);
								}
							}
							else
							{
								tempEventList.Add(simpleData);
							}
						}
					}
					break;

				case NM_CATEGORY.EVENT_PAYBACK_GEM:
					List<GemPayBackEventSimpleData> dataList = new List<GemPayBackEventSimpleData>();
					// One row per day from the first day through elapsed_day: elapsed_day 2 gives
					// rows for days 1, 2 and 3, and a higher index stops the loop.
					for (int i = 0; i < msg.gem_payback_info.used_amount.Count; i++)
					{
						if (msg.gem_payback_info.elapsed_day < i)
						{
							break;
						}
						GemPayBackEventSimpleData paybackDataList = new GemPayBackEventSimpleData(i + 1, msg.gem_payback_info.used_amount[i], msg.gem_payback_info.max_amount[i], msg.gem_payback_info.payback_rate);
						dataList.Add(paybackDataList);
					}
					// Rows are ordered by day number, then the list is filled and the method
					// returns without the shared purchase list.
					dataList.Sort(new GemListSort());
					SetSimpleInfoGap(78, 1);
					SetDataListWithRefresh<GemPayBackEventSimpleData>(ListPopupType.GemPayBackEventSimpleInfo, dataList);
					return;

				case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
					// One row per tier in server order; after the list is filled the special new
					// mark is cleared and the reward mark recomputed from the stored info.
					List<SpecialQuestSimpleData> specialDataList = new List<SpecialQuestSimpleData>();
					for (int i = 0; i < _specialAchieveEventInfo.tier_list.Count; i++)
					{
						SpecialQuestSimpleData paybackDataList = new SpecialQuestSimpleData(_specialAchieveEventInfo.tier_list[i]);
						specialDataList.Add(paybackDataList);
					}
					SetSimpleInfoGap(208, 1);
					SetDataListWithRefresh<SpecialQuestSimpleData>(ListPopupType.SpecialQuestSimpleInfo, specialDataList);
					GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE, false);
					RefreshEventSpecalArchieveReward();
					return;

				default:
					for (int i = 0; i < msg.purchase_event_info.Count; i++)
					{
						if (msg.purchase_event_info[i].reward_list.Count > 0)
						{
							// The remaining categories compare the data's _rewardNo with the
							// achieved count set in the second switch to choose the list.
							PurchaseEventRewardSimpleData simpleData = new PurchaseEventRewardSimpleData(_category, msg.purchase_event_info[i].reward_no, msg.purchase_event_info[i].reward_count, msg.purchase_event_info[i].is_enable_receive, msg.purchase_event_info[i].reward_list);
							if (simpleData._rewardNo <= _totalAchieveCount)
							{
								if (simpleData._isEnableReceive)
								{
									tempEventList.Add(simpleData);
								}
								else
								{
									tempEventReceiveList.Add(simpleData);
								}
							}
							else
							{
								tempEventList.Add(simpleData);
							}
						}
					}
					break;
			}
			// Both lists sort ascending by _rewardNo and the received list is appended: pending 5
			// and 2 with received 1 give 2, 5, 1.
			tempEventList.Sort(new EventListSort());
			tempEventReceiveList.Sort(new EventListSort());
			for (int i = 0; i < tempEventReceiveList.Count; i++)
			{
				tempEventList.Add(tempEventReceiveList[i]);
			}
			// The gap is set to 78 before the list is filled, matching the payback list.
			SetSimpleInfoGap(78, 1);
			SetDataListWithRefresh<PurchaseEventRewardSimpleData>(ListPopupType.PurchaseEventRewardSimpleInfo, tempEventList);
		}

		/// <summary>
		/// Sends the rank achievement reward request with ResponseOpenPopup, so the reply is parsed
		/// by the current _category and rebuilds the list when that category is
		/// EVENT_RANK_ACHIEVE_SYSTEM.
		/// </summary>
		public void RequestRankAchieveRewardInfo()
		{
			Request req = new Request();
			req.serial = 1;
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_USER_RANK_ACHIEVE_REWARD_INFO, req, ResponseOpenPopup);
		}

		/// <summary>
		/// Replaces the received rank reward numbers with the server's list and updates no widget.
		/// </summary>
		private void ResponseRankAchieveRewardInfo(Response msg)
		{
			_rankAchievementSystemReceivedRewards.Clear();
			_rankAchievementSystemReceivedRewards.AddRange(msg.received_user_rank_achieve_rewards);
		}

		/// <summary>
		/// 다시 켜지면 반영하고 켬 게이지의 정수갱신
		/// </summary>
		public void ReActiveEventPopup()
		{
			// Recomputes the base gauge width and count text from the stored totals without a
			// request; EVENT_RANK_ACHIEVE is left as it is.
			if(_category != NM_CATEGORY.EVENT_RANK_ACHIEVE)
			{
				_gauge.width = (int)((float)_totalAchieveCount / (float)_totalCount * _gaugeWidth);
				
				if (_gauge.width > _gaugeWidth)
				{
					_gauge.width = _gaugeWidth;
				}
				_gaugeCount.text = string.Format("{0}/{1}", _totalAchieveCount, _totalCount);
			}
		}

		/// <summary>
		/// A received reward is ignored, a reward before the last day opens a notice popup, and
		/// only on the last day is the claim sent with the stored event_id.
		/// </summary>
		private void OnPayBackReward()
		{
			if(_gemPaybackInfo.received_reward)
			{
				return;
			}

			if (!_gemPaybackInfo.is_last_day)
			{
				SystemPopup sPopup = (SystemPopup)PopupBase.GetPopup(PopupUINo.SystemSmallPopup);
				sPopup.OpenPopup(true);
				sPopup.SetPopup("Title_Notice", "Cont_GemPayback_NotToday", false);
				return;
			}
			
			Request req = new Request();
			req.gem_payback_event_id = _gemPaybackInfo.event_id;
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_GEM_PAYBACK_EVENT_REWARD, req, ResponsePayBack);
		}

		/// <summary>
		/// Sends the complete-reward claim only when the complete reward is unreceived and the last
		/// special response found every tier complete.
		/// </summary>
		private void OnSpecialReward()
		{
			if (_specialAchieveEventInfo.receive_complete_reward)
			{
				return;
			}
			if(!_isSpecialReward)
			{
				return;
			}

			Request req = new Request();
			req.receive_special_achieve_event_complete_reward = true;
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_SPECIAL_ACHIEVE_EVENT_REWARD, req, ResponseReward);
		}
		
		/// <summary>
		/// Marks the payback as received on the button, takes the gem balance from the server and
		/// opens a portrait popup.
		/// </summary>
		private void ResponsePayBack(Response msg)
		{
			_payBackRewardBtnEff.SetActive(false);
			_payBackRewardBtnMark.SetActive(true);

			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			ContentsViewBase._topUserInfo.RefreshData();

			PortraitPopup popup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
			popup.OpenPopup(true);
			popup.SetPopupLabel("Title_Notice", "Cont_GemPayBack_ThankYouMent", string.Empty, false);
			ItemType itemType = ItemType.None;
			// Each reward's slot index follows its position in msg.rewards; user experience and
			// the creature and ticket types get no slot, which leaves that index empty.
			for (int i = 0; i < msg.rewards.Count; i++)
			{
				itemType = (ItemType)msg.rewards[i].type;
				if (itemType == ItemType.User_Exp)
				{
					continue;
				}
				switch (itemType)
				{
					case ItemType.Creature:
					case ItemType.GachaTicket:
					case ItemType.ItemGachaTicket:
					case ItemType.CreatureItem:
						break;

					default:
						popup.SetSlotFromSprite(itemType, msg.rewards[i].value, i, false);
						break;
				}
			}
		}

		/// <summary>
		/// Disables the claim button and shows the check mark, then overwrites gold, gems, the
		/// point balances, sweep tickets, tokens and crystals with the server values before
		/// refreshing the top bar.
		/// </summary>
		private void ResponseReward(Response msg)
		{
			_specialRewardBtn.isEnabled = false;
			_specialRewardBtnEff.SetActive(false);
			_specialRewardBtnMark.SetActive(true);

			GSingleton<StorageUser>.instance.gold = msg.server_gold;
			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			GSingleton<StorageUser>.instance.creaturePoint = msg.server_cp;
			GSingleton<StorageUser>.instance.actionPoint = msg.server_ap;
			GSingleton<StorageUser>.instance.battlePoint = msg.server_bp;
			GSingleton<StorageUser>.instance.sweep_ticket = msg.server_sweep_ticket;
			GSingleton<StorageUser>.instance.token = msg.server_token;
			GSingleton<StorageUser>.instance.crystal = msg.server_crystal;
			ContentsViewBase._topUserInfo.RefreshData();

			PortraitPopup popup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
			popup.OpenPopup(true);
			popup.SetPopupLabel("Title_Notice", "Cont_GetReward_ThankYou", string.Empty, false);
			ItemType itemType = ItemType.None;
			// Creatures and creature items get portraits from their table ids; gacha and select
			// tickets are also queued for the direction popup that opens after the reward popup
			// closes; every reward, whatever its type, is passed to StorageUser.AddReward.
			for (int i = 0; i < msg.rewards.Count; i++)
			{
				itemType = (ItemType)msg.rewards[i].type;
				switch (itemType)
				{
					case ItemType.Creature:
						popup.SetPortraitFromTable(msg.rewards[i].creature.creature_data_id, i, false);
						break;

					case ItemType.CreatureItem:
						popup.SetPortraitFromTableItem(msg.rewards[i].item.item_data_id, i, false);
						break;

					case ItemType.GachaTicket:
					case ItemType.ItemGachaTicket:
						popup.SetSlotFromSprite(itemType, msg.rewards[i].value, i, false);
						_gachaRewardList.Add(msg.rewards[i]);
						popup.SetCloseAfterFunc(OpenDirectionPopup);
						break;

					case ItemType.SelectTicketCreature:
					case ItemType.SelectTicketItem:
						// A select ticket switches the popup text to the select-ticket message.
						popup.SetPopupLabel("Title_Notice", "Cont_GetReward_SelectTicket", string.Empty, false);
						popup.SetSlotFromSprite(itemType, msg.rewards[i].value, i, false);
						_gachaRewardList.Add(msg.rewards[i]);
						popup.SetCloseAfterFunc(OpenDirectionPopup);
						break;

					default:
						popup.SetSlotFromSprite(itemType, msg.rewards[i].value, i, false);
						break;
				}
				GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
			}
		}

		/// <summary>
		/// Opens the direction popup with all queued ticket rewards; does nothing when none are
		/// queued.
		/// </summary>
		private void OpenDirectionPopup()
		{
			if(_gachaRewardList.Count == 0)
			{
				return;
			}
			GachaTicketDirectionPopup gachaDirectionPopup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
			gachaDirectionPopup.OpenDirection(_gachaRewardList, true);
		}

		/// <summary>
		/// Orders by _rewardNo ascending and returns 0 for equal numbers; List.Sort is not stable,
		/// so the order of equal entries is not kept.
		/// </summary>
		private class EventListSort : IComparer<PurchaseEventRewardSimpleData>
		{
			public int Compare(PurchaseEventRewardSimpleData x, PurchaseEventRewardSimpleData y)
			{
				if (x._rewardNo > y._rewardNo)
				{
					return 1;
				}
				else if (x._rewardNo < y._rewardNo)
				{
					return -1;
				}
				return 0;
			}
		}
		/// <summary>
		/// Orders payback rows by _dayNo ascending, so day 1 is first.
		/// </summary>
		private class GemListSort : IComparer<GemPayBackEventSimpleData>
		{
			public int Compare(GemPayBackEventSimpleData x, GemPayBackEventSimpleData y)
			{
				if (x._dayNo > y._dayNo)
				{
					return 1;
				}
				else if (x._dayNo < y._dayNo)
				{
					return -1;
				}
				return 0;
			}
		}
	}
}
