/*
 * Drives the PvP main screen: it fills league, season, map, rank and deck-leader portrait widgets
 * from the stored user state, and starts or stops battle search and the auto-repeat battle loop.
 * OnInitialize caches the widgets once, and OpenView then refreshes them in a set order, so the
 * hot-time battle point cost is written after the base cost from SetUserData. A coroutine polls
 * the season's remaining time until CloseView clears _isUpdate. The four daily win-reward buttons
 * are first filled from the reward table. Server replies then enable them, a click claims the
 * reward, and queued gacha tickets play once the reward popup is confirmed.
 */
#define ENABLE_LOG
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
	public class PvPMainView : ContentsViewBase
	{
		/// <summary>
		/// Part ids handed to GetPart. Members without an explicit value count on from the one
		/// before, so TierIcon is 2 and BattlePointCost is 16. Each explicit value restarts that
		/// count.
		/// </summary>
		enum Parts
		{
			LeagueIcon = 1,
			TierIcon,
			LeagueNameImage,
			LadderPoint,
			WinAndLose,
			TodayWin,
			WinRate,
			LeagueRewardGold,
			LeagueRewardCp,
			SesonNumber,
			SeasonTipLabel,
			MapSprite,
			MapElemental,
			MapName,
			SearchBattleBtn,
			BattlePointCost,
			HotTimeEvent			= 18,
			SeasonPeriodLabel,
			/// <summary>
			/// DailyReward01 to DailyReward04 (21 to 24) must stay consecutive, because
			/// OnInitialize walks that range to build the four reward buttons.
			/// </summary>
			DailyReward01			= 21,
			DailyReward02,
			DailyReward03,
			DailyReward04,
			UserPortrait			= 31,
			NickName,
			Rank,
			RankExp,
			LeagueRanking,
			MapIllust,    
			LeagueInfoPopupBtn		= 37,
			SeasonRewardPopupBtn	= 38,

            RepetitionGroup = 39
        }

        /// <summary>
        /// Positions in the repetition group's child lists, which are looked up separately for each
        /// component type: button 0 and button 10 in the UIButton list, label 1 in the UILabel
        /// list.
        /// </summary>
        enum RepetitionBattle
        {
            OneBattleButton = 0,
            OneCostAP = 1,
            RepetitionBattleButton = 10
        }

        enum RewardParts
		{	
			Label = 0,
			Effect = 1,
		}

		UISprite _leagueIcon;
		UISprite _tierIcon;
		UISprite _leagueNameImage;
		UILabel _ladderLabel;
		UILabel _winAndLoseLabel;
		UILabel _todayWinLabel;
		UILabel _winRateLabel;
		UILabel _leagueRewardGold;
		UILabel _leagueRewardCp;

		UILabel _seasonNumber;
		UILabel _seasonTipLabel;
		UILabel _seasonPeriodLabel;

		UISprite _mapSprite;
		UISprite _mapElemental;
		UILabel _mapName;

		UIButton _searchButton;
		UILabel _battleCost;

		GameObject _eventParent;
		UILabel _eventTime;
		UILabel _eventContent;

		UISprite _userPortrait;
		UILabel _userNickName;
		UILabel _userRank;
		UISlider _userRankExpSlider;

        UISprite _mapBgIllust; 
		UILabel _leagueRanking;

        GameObject _repetitionGroup;
        UIButton _oneBattleButton;
        UILabel _oneCostBP;
        UIButton _repetitionBattleButton;
        /// <summary>
        /// A value of -1 means no count has been set; RepetitionUISetting only compares against the
        /// stored repetition count when this is not -1.
        /// </summary>
        int _repetitionCount = -1;
        public UIButton oneBattleButton
        {
            get
            {
                return _oneBattleButton;
            }
        }

		/// <summary>
		/// Index of the daily reward button being claimed. GetDailyReward sets it and
		/// ResponseDailyReward reads it to mark that button as received.
		/// </summary>
		int _selectReward = -1; 
		List<DailyRewardButton> _dailyRewardBtnList = new List<DailyRewardButton>();
		/// <summary>
		/// Gacha ticket rewards held between a reward reply and the confirmation of its popup, when
		/// DisableReceiveButton plays and then empties them.
		/// </summary>
		List<Response.Reward> _gachaDirectionList = new List<Response.Reward>();
		UIButton _leagueInfoPopupBtn;
		UIButton _seasonRewardPopupBtn;

		/// <summary>
		/// Keeps the UpdateSeasonRemainTime loop alive. CloseView and the loop's own exits clear
		/// it, and the loop stops at its next tick.
		/// </summary>
		bool _isUpdate;
		WaitForSeconds wfs_1 = new WaitForSeconds(1f);

		public override void OnInitialize ()
		{
			_leagueIcon = GetPart<UISprite>(Parts.LeagueIcon);
			_tierIcon = GetPart<UISprite>(Parts.TierIcon);
			_leagueNameImage = GetPart<UISprite>(Parts.LeagueNameImage);
			// Shows the unranked league image text until SetUserData finds a league table number
			// above zero.
			Util.ATLAS.ChangeImageTextAtlas(_leagueNameImage, "Laubched_ImageText_PVP", "img_text_league_unrank");
			_ladderLabel = GetPart<UILabel>(Parts.LadderPoint);
			_winAndLoseLabel = GetPart<UILabel>(Parts.WinAndLose);
			_todayWinLabel = GetPart<UILabel>(Parts.TodayWin);
			_winRateLabel = GetPart<UILabel>(Parts.WinRate);
			_leagueRewardGold = GetPart<UILabel>(Parts.LeagueRewardGold);
			_leagueRewardCp = GetPart<UILabel>(Parts.LeagueRewardCp);

			_seasonNumber = GetPart<UILabel>(Parts.SesonNumber);
			_seasonTipLabel = GetPart<UILabel>(Parts.SeasonTipLabel);
			_seasonPeriodLabel = GetPart<UILabel>(Parts.SeasonPeriodLabel);

			_mapSprite = GetPart<UISprite>(Parts.MapSprite);
			_mapElemental = GetPart<UISprite>(Parts.MapElemental);
			_mapName = GetPart<UILabel>(Parts.MapName);

			_searchButton = GetPart<UIButton>(Parts.SearchBattleBtn);
			// Both the single search button and the repetition group's one-battle button route to
			// SearchBattle, so they run the same checks.
			EventDelegate.Add(_searchButton.onClick, SearchBattle);

			_battleCost = GetPart<UILabel>(Parts.BattlePointCost);

			_eventParent = GetPart<GameObject>(Parts.HotTimeEvent);
			// Hot-time child widgets are taken by position in their type lists, so the prefab's
			// child order must match these indexes.
			_eventTime = UI.GetUIChildList<UILabel>(_eventParent)[0];
			_eventContent = UI.GetUIChildList<UILabel>(_eventParent)[1];
			UISprite _eventTitleSprite = UI.GetUIChildList<UISprite>(_eventParent)[2];
			Util.ATLAS.ChangeImageTextAtlas(_eventTitleSprite, "ui_dungeon_image_font_01", "btn_hot_time");

			_userPortrait = GetPart<UISprite>(Parts.UserPortrait);
			_userNickName = GetPart<UILabel>(Parts.NickName);
			_userRank = GetPart<UILabel>(Parts.Rank);
			_userRankExpSlider = GetPart<UISlider>(Parts.RankExp);

			_mapBgIllust = GetPart<UISprite>(Parts.MapIllust);
			_leagueRanking = GetPart<UILabel>(Parts.LeagueRanking);
			_leagueRanking.gameObject.SetActive(false);
			
			// Cleared first so a second initialization rebuilds the list rather than appending to
			// it. The loop runs 24 - 21 + 1 = 4 times.
			_dailyRewardBtnList.Clear();
			for (int i = 0; i < (int)Parts.DailyReward04 - (int)Parts.DailyReward01 + 1; ++i)
			{
				GameObject _buttonObj = GetPart<GameObject>((Parts)((int)Parts.DailyReward01 + i));
				DailyRewardButton _button = _buttonObj.AddComponent<DailyRewardButton>();
				_button.OpenUI(true);

				_dailyRewardBtnList.Add(_button);
			}

			_leagueInfoPopupBtn = GetPart<UIButton>(Parts.LeagueInfoPopupBtn);
			EventDelegate.Add(_leagueInfoPopupBtn.onClick, OpenPvPLeagueInfoPopup);
			_seasonRewardPopupBtn = GetPart<UIButton>(Parts.SeasonRewardPopupBtn);
			EventDelegate.Add(_seasonRewardPopupBtn.onClick, OpenPvPSeasonRewardPopup);

			_repetitionCount = -1;
            _repetitionGroup = GetPart<GameObject>(Parts.RepetitionGroup);
            _oneBattleButton = UI.GetUIChildList<UIButton>(_repetitionGroup)[(int)RepetitionBattle.OneBattleButton];
            EventDelegate.Add(_oneBattleButton.onClick, SearchBattle);
            _oneCostBP = UI.GetUIChildList<UILabel>(_repetitionGroup)[(int)RepetitionBattle.OneCostAP];
            _repetitionBattleButton = UI.GetUIChildList<UIButton>(_repetitionGroup)[(int)RepetitionBattle.RepetitionBattleButton];
            EventDelegate.Add(_repetitionBattleButton.onClick, RepetitionCheck);

            
        }

		public override void OpenView ()
		{
			// SetUserData writes the base battle cost, and HotTimeEventCheck runs after it so an
			// active BP bonus can overwrite that cost.
			base.OpenView(); 
			SetUserData();
			SendDailyRewardCheck();
			HotTimeEventCheck();
			_contentsFrame.OpenTabFrame(0, "Tab_PVP", "Tab_MyLeague", "Tab_TOP", "Tab_Record");
			// The first tab gets a null delegate because this view is the PvP tab; the other three
			// open their own viewers.
			_contentsFrame.SetTabdelegate(null, GetView(ViewNo.LeagueMyListViewer).OpenView, GetView(ViewNo.LeagueTopListViewer).OpenView, GetView(ViewNo.BattleRecordListViewer).OpenView);
			
            // Queued PvP achievements only run when no repeat battle loop is active, so they do
            // not interrupt it.
            if(GSingleton<StorageUser>.instance.IsRepetitionBattle == false)
                GSingleton<DirectionFlags>.instance.RunReservePvPAchievement();

            RepetitionUISetting(); 
			
			// A finished first-PvP tutorial is marked complete once, and its state goes back to
			// NONE so the next open skips this.
			if(GSingleton<StorageScenario>.instance.pvpTutorialState == PVPTUTO_STATE.COMPLETE)
			{
				GSingleton<StorageScenario>.instance.pvpTutorialState = PVPTUTO_STATE.NONE;
				GSingleton<StorageScenario>.instance.CompleteTutorial(TutorialNo.FirstPvP);
			}
		}

		public void OpenTabView(ViewNo _value)
		{
			GetView(_value).OpenView(); 
		}

		public override void CloseView ()
		{
			base.CloseView();
			// Lets the season timer coroutine leave its loop at the next poll after the view
			// closes.
			_isUpdate = false;
		}

		void ShowOnSeasonPeriod()
		{
			_seasonNumber.text = Localization.Get("OnSeason");
			// Season start is stored as seconds since the Unix epoch. This DateTime has
			// Unspecified kind, which ToLocalTime treats as UTC before converting to device time.
			DateTime _startDate = new DateTime(1970, 1 , 1 , 0, 0, 0, 0);
			DateTime _startDateKST = _startDate.AddSeconds(GSingleton<StorageUser>.instance.seasonStartTime).ToLocalTime();
			// End date is the start plus the season length read from table entry 1.
			DateTime _endDateKST = _startDateKST.AddSeconds(TableInitData.GetPvpSeasonTermSec(1));
			// Parts are written without zero padding, so month 3 shows as 3 and not 03.
			_seasonPeriodLabel.text = string.Format("{0}.{1}.{2}~{3}.{4}.{5}", _startDateKST.Year, _startDateKST.Month, _startDateKST.Day, _endDateKST.Year, _endDateKST.Month, _endDateKST.Day);
		}

		void SetUserData()
		{
			float win = GSingleton<StorageUser>.instance.win;
			float lose = GSingleton<StorageUser>.instance.lose;
			// Stays 0 when there are no wins, which also avoids 0/0 when both counts are zero.
			float winRateCount = 0;   

			// Example: 3 wins and 1 loss gives 75. With 2 wins and 1 loss it gives 66.67, and the
			// int cast below shows 66%.
			if(win>0)
				winRateCount = (win/(win + lose)) * 100;

			_winAndLoseLabel.text = Util.Text.StringFormat("[9ad5ff]",win.ToString(),"[ffffff]/[ffa6a6]", lose.ToString());
			_ladderLabel.text = GSingleton<StorageUser>.instance.ladderPoint.ToString();
			_winRateLabel.text = ((int)winRateCount).ToString() + "%";
			// League icons and bonus rewards are only set for a league table number above zero;
			// otherwise the widgets keep their current sprites and text.
			if(0 < GSingleton<StorageUser>.instance.leagueTableNo)
			{
				_leagueNameImage.spriteName = TableLeague.GetImgLeagueText(GSingleton<StorageUser>.instance.leagueTableNo);
				_leagueIcon.spriteName = TableLeague.GetIconName(GSingleton<StorageUser>.instance.leagueTableNo);
				_tierIcon.spriteName = TableLeague.GetIconTierName(GSingleton<StorageUser>.instance.leagueTableNo);

				_leagueRewardGold.text = TableLeague.GetBonusRewardGold(GSingleton<StorageUser>.instance.leagueTableNo).ToString();
				_leagueRewardCp.text = TableLeague.GetBonusRewardCp(GSingleton<StorageUser>.instance.leagueTableNo).ToString();
			}

			// Three season states: free season, ended (no remaining time), or running. Only a
			// running season starts the remaining-time coroutine.
			if(GSingleton<StorageUser>.instance.isFreeSeason)
			{
				// 프리 시즌.
				_seasonNumber.text = Localization.Get("Preseason");
				_seasonPeriodLabel.text = Localization.Get("PreSeasonNotify");
			}
            else if (GSingleton<StorageUser>.instance.seasonRemainTime == 0)
            {
                // 시즌 종료.
                _seasonNumber.text = Localization.Get("SeasonOff");
                _seasonPeriodLabel.text = Localization.Get("PreSeasonNotify");
            }
			else
			{
				// 시즌 기간.
				ShowOnSeasonPeriod();
			
				// The flag must be set before StartCoroutine, because the coroutine's loop checks
				// it on its first step.
				_isUpdate = true;
				StartCoroutine(UpdateSeasonRemainTime());
			}

			_battleCost.text = Util.Text.StringFormat("x", TableInitCost.GetBattleCostBp(1).ToString());
            _oneCostBP.text = Util.Text.StringFormat("x", TableInitCost.GetBattleCostBp(1).ToString());

            // The stored PvP map number is turned into a battlefield index, and that one index
            // drives the map sprite, element icon, name and background illustration.
            int fieldIndex = TableBattleFieldList.GetBattleFieldNo(GSingleton<StorageUser>.instance.pvpMapNo); 
			_mapSprite.spriteName = TableDungeon.GetFieldIllustImg(fieldIndex);
			_mapElemental.spriteName = Util.Text.StringFormat("icon_elemental_", TableDungeon.GetElemental(fieldIndex).ToString().ToLower());
			_mapName.text = TableDungeon.GetDungeonName(fieldIndex);
			_mapBgIllust.spriteName = TableDungeon.GetFieldIllustImg(fieldIndex);

			long exp = GSingleton<StorageUser>.instance.exp;
			int nextExp = TableUserRank.GetNextExp(GSingleton<StorageUser>.instance.rank);
			// A next-rank exp of 0 leaves the slider empty and avoids dividing by zero.
			if(0 == nextExp)
			{
				_userRankExpSlider.value = 0;
			}
			else
			{
				// Example: 150 exp toward 300 gives 0.5. Exp above the requirement is clamped to a
				// full bar of 1.
				float percent = (float)exp / nextExp;
				if(1 < percent) percent = 1f;
				_userRankExpSlider.value = percent;
			}

			// The portrait shows the creature in the Leader slot of the current formation deck.
			int tableIndex = FormationDeck.current.GetCreatureData(Formation.Leader).tableIndex;
			Util.ATLAS.ChangeAtlasWithSprite(_userPortrait, TableCreature.GetIngamePotraitAtlasName(tableIndex), TableCreature.GetInGamePortraitName(tableIndex));
			_userNickName.text = GSingleton<StorageUser>.instance.nickName;
			_userRank.text = string.Format(Localization.Get("Main_UserRank"), GSingleton<StorageUser>.instance.rank);
		}

		IEnumerator UpdateSeasonRemainTime()
		{
			// Polls every 2.5 seconds until the season ends, the computed time runs out, or
			// _isUpdate is cleared from outside.
			while (_isUpdate)
			{
				if (GSingleton<StorageUser>.instance.seasonRemainTime == 0)
				{
					// 시즌 종료.
					_seasonNumber.text = Localization.Get("SeasonOff");
					_seasonPeriodLabel.text = Localization.Get("PreSeasonNotify");

					_isUpdate = false;
					yield break;
				}

				TimeSpan updateTime = new TimeSpan();
				// The first poll stamps the current time into leaguePastTicks and counts 0
				// elapsed. Later polls measure the elapsed 100-nanosecond ticks since that stamp.
				if (GSingleton<StorageUser>.instance.leaguePastTicks == 0)
				{
					GSingleton<StorageUser>.instance.leaguePastTicks = DateTime.Now.Ticks;
					updateTime = new TimeSpan(0);
				}
				else
				{
					long pastTicks = DateTime.Now.Ticks - GSingleton<StorageUser>.instance.leaguePastTicks;
					updateTime = new TimeSpan(pastTicks);
				}

				// Example: 3600 seconds remaining with 3600 seconds elapsed gives 0. That takes
				// the branch below, which redraws the period and ends the loop.
				double sec = GSingleton<StorageUser>.instance.seasonRemainTime - updateTime.TotalSeconds;
				if (0 >= sec)
				{
					// 리그 기간.
					ShowOnSeasonPeriod();

					_isUpdate = false;
					yield break;
				}

				yield return new WaitForSeconds(2.5f);
			}
			StopCoroutine(UpdateSeasonRemainTime());
		}
		
        void RepetitionUISetting()
        {
            AutoLoopSystemPopup _autoPopup = (AutoLoopSystemPopup)PopupBase.GetPopup(PopupUINo.AutoLoopSystemPopup);

            // The repetition group always replaces the single search button and its cost label on
            // this screen.
            _repetitionGroup.SetActive(true);   
            _searchButton.gameObject.SetActive(false);
            _battleCost.gameObject.SetActive(false);

            // While repeating, the auto-loop popup is closed once the loop's count has been
            // reached, then its countdown is started again. When not repeating, any open auto-loop
            // popup is closed.
            if (GSingleton<StorageUser>.instance.IsRepetitionBattle)
            {
                if(_repetitionCount != -1 && _repetitionCount <= GSingleton<StorageUser>.instance.repetitionCount)
                {
                    if(_autoPopup.isOpen)
                        _autoPopup.ClosePopup();
                }

                _autoPopup.StartCountDown();
            }
            else
            {
                if (_autoPopup.isOpen)
                    _autoPopup.ClosePopup();
            }
        }

        void RepetitionCheck()
        {
            // Runs the same checks in the same order as SearchBattle. Here a failed check only
            // shows a popup, because no loop has started yet.
            if (FormationDeck.current.IsCostOverCheckAllDeck())  // 코스트 초과 덱 체크
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CostOverAllDeck", false);
                return;
            }
            if (FormationDeck.current.IsDuplicationCheckAllDeck()) // 덱 크리쳐 중복 체크
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_DuplicationCreatureAllDeck", false);
                return;
            }

            // 시즌 종료.
            if (!GSingleton<StorageUser>.instance.isFreeSeason && GSingleton<StorageUser>.instance.seasonRemainTime == 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "kSeasonEnd", false);
                return;
            }

            // Cost comes from table entry 1. A shortfall offers the AP/BP shop on confirm.
            int bpCost = TableInitCost.GetBattleCostBp(1);
            if (GSingleton<StorageUser>.instance.battlePoint < bpCost)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "kInsufficientBp", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterApBpShop);
                return;
            }

            // The inventory check only applies once the first PvP tutorial is done, so the
            // tutorial battle is never blocked by it.
            if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstPvP)
                && GSingleton<StorageUser>.instance.IsInvenOver())
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_OverInven", "Cont_OverInven", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterCreatureInven);
                return;
            }

            // When starting a new loop, the player confirms a notice first and RepetitionStartGame
            // runs on confirm. When a loop is already running, SearchBattle goes straight to
            // matchmaking, repeating the checks.
            if(GSingleton<StorageUser>.instance.IsRepetitionBattle == false)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Notice", "Cont_Pvp_AutoLoop", true);
                GlobalSystemPopup.SetConfirmationFunc(RepetitionStartGame);
            }
            else
            {
                SearchBattle(); 
            }
        }
        void RepetitionStartGame()
        {
            // The repeat flag is set before the auto-loop popup opens and matchmaking is
            // requested.
            GSingleton<StorageUser>.instance.IsRepetitionBattle = true;
            AutoLoopSystemPopup _autoPopup = (AutoLoopSystemPopup)PopupBase.GetPopup(PopupUINo.AutoLoopSystemPopup);
            _autoPopup.OpenAutoLoopSystemPopup(true, AutoLoopMode.PvP);
            
            SearchPopup _searchPopup = PopupBase.GetPopup(PopupUINo.SearchPopup).GetComponent<SearchPopup>();
            _searchPopup.OpenPopupWithRequestMatch(true);
            _searchPopup.SetSearchPopup("Title_SearchingOpponent", "Cont_SearchingOpponent_01");
        }

        public void SearchBattle()
		{
			// Each failed check also turns off the repeat flag and calls RepetitionUISetting, so a
			// running auto loop stops and its popup closes instead of retrying.
			if(FormationDeck.current.IsCostOverCheckAllDeck())  // 코스트 초과 덱 체크
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CostOverAllDeck", false);
                GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                RepetitionUISetting();
                return;
			}
			if(FormationDeck.current.IsDuplicationCheckAllDeck()) // 덱 크리쳐 중복 체크
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_DuplicationCreatureAllDeck", false);
                GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                RepetitionUISetting();
                return;
			}

            // 시즌 종료.
			if (!GSingleton<StorageUser>.instance.isFreeSeason && GSingleton<StorageUser>.instance.seasonRemainTime == 0)
			{
                GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "kSeasonEnd", false);
                GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                RepetitionUISetting();
                return;
			}

			int bpCost = TableInitCost.GetBattleCostBp(1);
			if( GSingleton<StorageUser>.instance.battlePoint < bpCost )
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "kInsufficientBp", true);
				GlobalSystemPopup.SetConfirmationFunc(EnterApBpShop);
                GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                RepetitionUISetting();
                return;
			}

			if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstPvP)
				&& GSingleton<StorageUser>.instance.IsInvenOver()) 
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_OverInven", "Cont_OverInven", true);
				GlobalSystemPopup.SetConfirmationFunc(EnterCreatureInven);
                GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                RepetitionUISetting();
                return;
			}

			// All checks passed: the search popup opens and asks the server for a match.
			SearchPopup _searchPopup = PopupBase.GetPopup(PopupUINo.SearchPopup).GetComponent<SearchPopup>();
			_searchPopup.OpenPopupWithRequestMatch(true);
			_searchPopup.SetSearchPopup("Title_SearchingOpponent", "Cont_SearchingOpponent_01");
		}

		public void OpenBattleRecord()
		{
			BattleRecordListViewer _viewer = (BattleRecordListViewer)GetView(ViewNo.BattleRecordListViewer);
			_viewer.OpenView();
			// Makes the back button reopen this PvP view after the battle record viewer.
			ContentsViewBase._backController.SetBackButtonEvent(new EventDelegate(OpenView));
		}

		void EnterApBpShop()
		{
			ShopPopup _shop = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
			_shop.OpenPopup(ShopCategory.ApBp, true);
		}

		#region Daily Button Method
		void SendDailyRewardCheck()
		{
			// Fills at most as many buttons as exist (4), in the sheet dictionary's enumeration
			// order. Extra sheet rows are ignored.
			Dictionary<int, TableLeagueDailyRewardData> _DailyRewards = TableLeagueDailyReward.GetSheet();

			var _dailyRewardEnum = _DailyRewards.GetEnumerator();
			int _index = 0;
			while(_dailyRewardEnum.MoveNext())
			{
				if(_index == _dailyRewardBtnList.Count) break;
				TableLeagueDailyRewardData _reward = _dailyRewardEnum.Current.Value as TableLeagueDailyRewardData;

				_dailyRewardBtnList[_index].SetData(_reward);
				_index ++;
			}

			// Button states are left to the server reply. Each button stays disabled until
			// ResponseGetDailyReward enables it.
			var _request = new Request();
			_request.serial = 1;
			SendGameServer(C2S_Command.GET_PVP_QUEST_PROGRESS, _request, ResponseGetDailyReward, false);
		}

		void ResponseGetDailyReward(Response msg)
		{
			// Tier i drives button i, so the reply is expected to carry no more tiers than there
			// are buttons.
			for(int i = 0; i < msg.pvp_quest.tier.Count; i++)
			{
				// Old click handlers are removed first so that reopening the view does not stack
				// duplicate claim handlers.
				_dailyRewardBtnList[i]._rewardButton.onClick.Clear();

				// A tier is reached when today's quest count is at least that tier's function
				// value. Once reached, it is either already received (disabled, with a check mark)
				// or claimable (enabled, click calls GetDailyReward). An unreached tier is just
				// disabled.
				if(msg.pvp_quest.quest_count >= TableLeagueDailyReward.GetFunctionValue(msg.pvp_quest.tier[i]))
				{
					if(msg.pvp_quest.receive_reward[i])
					{
						_dailyRewardBtnList[i]._rewardButton.isEnabled = false;
						_dailyRewardBtnList[i]._checkMark.SetActive(true);
					}
					else
					{
						_dailyRewardBtnList[i]._rewardButton.isEnabled = true;
						_dailyRewardBtnList[i]._checkMark.SetActive(false);

						// The handler is bound by method name, and its two parameters fill
						// GetDailyReward's tableNo and selectReward in that order.
						EventDelegate _event = new EventDelegate(this, "GetDailyReward");
						_event.parameters[0].value = msg.pvp_quest.tier[i];
						_event.parameters[1].value = i;
						EventDelegate.Add(_dailyRewardBtnList[i]._rewardButton.onClick, _event);
					}
				}
				else
				{
					_dailyRewardBtnList[i]._rewardButton.isEnabled = false;
				}
			}

			_todayWinLabel.text = msg.pvp_quest.quest_count.ToString();
		}

		void GetDailyReward(int tableNo, int selectReward)
		{
			// Stored for the reply handler, because the server request only carries the quest
			// function number.
			_selectReward = selectReward;
			var _request = new Request();
			_request.quest_func = tableNo;
			SendGameServer(C2S_Command.RECEIVE_PVP_QUEST_REWARD, _request, ResponseDailyReward, false);
		}

		void ResponseDailyReward(Response msg)
		{
			// Each reward fills the popup slot at its own index. Confirming the popup calls
			// DisableReceiveButton, which plays any queued gacha tickets.
			PortraitPopup _listPopup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
			_listPopup.OpenPopup(true);
			_listPopup.SetPopupLabel("Title_GetReward", "Cont_GetPurchaseReward", string.Empty, false);
			_listPopup.SetConfirmationFunc(DisableReceiveButton);

			ItemType tempType = ItemType.None;
			for(int i = 0; i < msg.rewards.Count; ++i)
			{
				tempType = (ItemType)msg.rewards[i].type; 
				// User exp rewards get no slot, and continue also skips AddReward for them.
				if(tempType == ItemType.User_Exp) continue;
				switch (tempType)
				{
				case ItemType.Creature:
					_listPopup.SetPortraitFromTable(msg.rewards[i].creature.creature_data_id, i, false);
					break;
				case ItemType.CreatureItem:
					_listPopup.SetPortraitFromTableItem(msg.rewards[i].item.item_data_id, i, false);
					break;
				case ItemType.GachaTicket:
					_listPopup.SetSlotFromSprite(tempType, msg.rewards[i].value, i, false);
					if(msg.rewards[i].creature == null)
					{
						Debug.LogError("PushEventRewardSimpleInof.cs > Reward creature is null.");
						continue;
					}
					// Ticket rewards are queued for the direction popup; one with a null creature
					// or item payload is logged and skipped before AddReward.
					_gachaDirectionList.Add(msg.rewards[i]);
					break;
				case ItemType.ItemGachaTicket:
					_listPopup.SetSlotFromSprite(tempType, msg.rewards[i].value, i, false);
					if(msg.rewards[i].item == null)
					{
						Debug.LogError("PushEventRewardSimpleInof.cs > Reward creature is null.");
						continue;
					}
					_gachaDirectionList.Add(msg.rewards[i]);
					break;
				default :
					_listPopup.SetSlotFromSprite(tempType, msg.rewards[i].value, i, false);
					break;
				}
				GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
			}

			// Currency totals are replaced with the server's values rather than added to, and the
			// top user bar is refreshed after.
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
			
			_topUserInfo.RefreshData();

			// Marks only the claimed button as received, using the index saved by GetDailyReward.
			_dailyRewardBtnList[_selectReward]._rewardButton.isEnabled = false;
			_dailyRewardBtnList[_selectReward]._checkMark.SetActive(true);
		}
		void DisableReceiveButton()
		{
			// Runs when the reward popup is confirmed. With queued tickets, it hides the purchase
			// event popup, hands the list to the ticket direction popup, and clears the list for
			// the next claim.
			if(_gachaDirectionList.Count > 0)
			{

				PurchaseEventPopup _popup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
				_popup.gameObject.SetActive(false);
				GachaTicketDirectionPopup _ticketPopup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
				_ticketPopup.OpenDirection(_gachaDirectionList, true);
				_gachaDirectionList.Clear();
			}
		}
		#endregion

		#region Hot Time
		void HotTimeEventCheck()
		{
			// Starts hidden with the event flag false; both are only set again if an active
			// hot-time event is found.
			_eventParent.SetActive(false);
			GSingleton<StorageDungeon>.instance.isPvpEvent = false;
			// Every active event writes the same labels, so when several are active, the last one
			// in the list is shown.
			for(int i=0; i<GSingleton<StorageDungeon>.instance.pvpHotTimeEventList.Count; i++)
			{
				if(GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].isActive)
				{
					_eventTime.text = Util.Text.StringFormat(GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].startTime.ToString(), ":00 ~ ", GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].endTime.ToString(),  ":00");

					// Only the first nonzero bonus is shown, checked in the order ladder, gold,
					// CP, then BP.
					if(GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].ladderBonus != 0) // 랭킹 점수
					{
						_eventContent.text = Util.Localize.GetLocalizeText("Pvp_LadderBonus", GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].ladderBonus);
					}
					else if(GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].goldBonus != 0) // 획득 골드
					{
						_eventContent.text = Util.Localize.GetLocalizeText("Pvp_GoldBonus", GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].goldBonus);
					}
					else if(GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].cpBonus != 0) // 획득 창조력
					{
						_eventContent.text = Util.Localize.GetLocalizeText("Pvp_CpBonus", GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].cpBonus);
					}
					else if(GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].bpBonus != 0) // 소모 BP
					{
						_eventContent.text = Util.Localize.GetLocalizeText("Pvp_BpBonus", GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].bpBonus);
						// The BP bonus is divided by 100 with integer division and taken off the
						// base cost, never going below 0. With a base cost of 10, a bonus of 500
						// gives 5, 250 gives 8, and 1500 gives 0.
						int bp = (TableInitCost.GetBattleCostBp(1) - (GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].bpBonus / 100)) < 0 ? 0 : (TableInitCost.GetBattleCostBp(1) - (GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i].bpBonus / 100));
						_battleCost.text = Util.Text.StringFormat("x",bp.ToString());
						_oneCostBP.text = Util.Text.StringFormat("x",bp.ToString());
					}

					// The shared event flag lets other code see that a PvP hot time is running.
					GSingleton<StorageDungeon>.instance.isPvpEvent = true;
					_eventParent.SetActive(true);
				}
			}
		}

		void ResponseGetEvent(Response msg)
		{
			if(msg.pvp_event_list.Count != 0)
			{
				DateTime dt1 = new DateTime(1970, 1 , 1 , 0, 0, 0, 0);
				_eventTime.text = Util.Text.StringFormat(dt1.AddSeconds(msg.pvp_event_list[0].start_time).ToLocalTime().Hour.ToString("00"), ":00 ~ ", dt1.AddSeconds(msg.pvp_event_list[0].end_time).ToLocalTime().Hour.ToString("00"),  ":00");
				
				if(msg.pvp_event_list[0].ladder_bonus != 0) // 랭킹 점수
				{
					_eventContent.text = Util.Localize.GetLocalizeText("Pvp_LadderBonus", msg.pvp_event_list[0].ladder_bonus);
				}
				else if(msg.pvp_event_list[0].gold_bonus != 0) // 획득 골드
				{
					_eventContent.text = Util.Localize.GetLocalizeText("Pvp_GoldBonus", msg.pvp_event_list[0].gold_bonus);
				}
				else if(msg.pvp_event_list[0].creature_point_bonus != 0) // 획득 창조력
				{
					_eventContent.text = Util.Localize.GetLocalizeText("Pvp_CpBonus", msg.pvp_event_list[0].creature_point_bonus);
				}
				else if(msg.pvp_event_list[0].battle_point_bonus != 0) // 소모 BP
				{
					_eventContent.text = Util.Localize.GetLocalizeText("Pvp_BpBonus", msg.pvp_event_list[0].battle_point_bonus);
					int bp = (TableInitCost.GetBattleCostBp(1) - (msg.pvp_event_list[0].battle_point_bonus / 100)) < 0 ? 0 : (TableInitCost.GetBattleCostBp(1) - (msg.pvp_event_list[0].battle_point_bonus / 100));
					_battleCost.text = Util.Text.StringFormat("x",bp.ToString());
				}

				GSingleton<StorageDungeon>.instance.isPvpEvent = true;
				_eventParent.SetActive(true);
			}
		}
		#endregion

		void OpenPvPLeagueInfoPopup()
		{
			PvPLeagueInfoPopup _popup = (PvPLeagueInfoPopup)PopupBase.GetPopup(PopupUINo.PvPLeagueInfoPoup);
			_popup.OpenPopup(false);
		}

		void OpenPvPSeasonRewardPopup()
		{
			PvPSeasonRewardPopup _popup = (PvPSeasonRewardPopup)PopupBase.GetPopup(PopupUINo.PvPSeasonRewardPopup);
			_popup.OpenPopup(false);
		}

		/// <summary>
		/// A daily win-reward slot, built on a reward button object by OnInitialize.
		/// </summary>
		class DailyRewardButton : UIBaseObject
		{
			public UILabel _winCount;
			public UISprite _rewardIcon;
			public UILabel _rewardValue;
			public GameObject _checkMark;
			public UIButton _rewardButton;

			public override void OnInit()
			{
				// The guard makes repeated init calls do nothing, so the child lookups and atlas
				// swap happen only once.
				if(_isInitialize)
                    return;
                    
				base.OnInit();
                _openStyle = OPEN_STYLE.NONE;

				// Widgets are taken by fixed positions in each type's child list, so the prefab's
				// children must keep this order.
				_winCount = UI.GetUIChildList<UILabel>(this.gameObject)[0];
				_rewardIcon = UI.GetUIChildList<UISprite>(this.gameObject)[1];
				_rewardValue = UI.GetUIChildList<UILabel>(this.gameObject)[2];
				_checkMark = UI.GetUIChildList<GameObject>(this.gameObject)[3];
				UISprite _checkMarkSprite = _checkMark.GetComponent<UISprite>();
				Util.ATLAS.ChangeImageTextAtlas(_checkMarkSprite, "ui_dungeon_image_font_01", "img_item_check");
				_rewardButton = this.gameObject.GetComponent<UIButton>();
				
                // Disabled until ResponseGetDailyReward decides from server progress whether the
                // reward can be claimed.
                _rewardButton.isEnabled = false;
			}

			public void SetData(TableLeagueDailyRewardData data)
			{	
				_winCount.text = data.name.ToString();

				// Creature, gacha ticket, item gacha ticket and creature item rewards keep the
				// icon and amount already on the prefab. All other types get a type sprite and an
				// amount prefixed with x.
				switch(data.rewardType)	
				{
				case ItemType.Creature:
				case ItemType.GachaTicket:
				case ItemType.ItemGachaTicket:
				case ItemType.CreatureItem:
					break;
				default:
					_rewardIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(data.rewardType, -1);
					_rewardValue.text = string.Format("x{0}", UI.AddThousandComma(data.rewardAmount));
					break;
				}
			}
		}
	}
}
