/*
 * A process-wide singleton that queues pending direction work for achievements, daily, event,
 * guild and main quests, tutorials and max-level creatures, and also holds rank, league and popup
 * flags. Each Add method appends a number to its queue, updates the related user-storage or
 * new-mark state, and in most cases asks UIPopupDirectionHandler to check whether a direction
 * should play. Consumers read the head of a queue with the matching GetCurrent method, which
 * returns -1 when the queue is empty, then pop it with the matching Remove method, so each queue
 * is first-in first-out.
 */
using System.Collections.Generic;

namespace Creatures
{
	public class DirectionFlags : GSingleton<DirectionFlags>
	{
		/// <summary>
		/// Rank from the last ChageRankDirectionInfo call; starts at -1.
		/// </summary>
		private int _chanagedRank = -1;

		/// <summary>
		/// ResetLeagueDirectionFlag copies the current league into this field, so both league
		/// fields being equal means no league change is pending.
		/// </summary>
		private int _previousLeague = -1;

		private int _currentLeague = -1;

		/// <summary>
		/// Each queue below keeps its head at index 0, and its is property reports whether it holds
		/// any entry.
		/// </summary>
		private List<int> _activateAchievementNoList = new List<int>();

		private List<int> _activateQuestNoList = new List<int>();

		private List<int> _eventQuestNoList = new List<int>();

		private List<int> _guildQuestNoList = new List<int>();

		private List<int> _activateTutorialNoList = new List<int>();

		private List<int> _activateMaxLevelList = new List<int>();

		private List<int> _mainQuestNoList = new List<int>();

		/// <summary>
		/// Set by both rank methods; ChageRankDirectionInfo leaves it unchanged when it receives
		/// -1.
		/// </summary>
		private int _tutorialRankFlag = -1;

		/// <summary>
		/// The popup flags below are plain get/set values that no method in this class reads or
		/// changes.
		/// </summary>
		private bool _isStartPresentPopup;

		private bool _isComebackPopup;

		private bool _isDailyRewardPopup;

		private bool _isNewUserWelcomePopup;

		private bool _isNewRubyKingTop3Popup;

		private bool _isSNSLoginPopup;

		private bool _isOpenAdvertisePopup;

		private bool _isOpenPackagePopup;

		private bool _isRevengeBigBossClear;

		private bool _isRecommendEventPopup;

		private bool _isInducePopup;

		private bool _isAppRevewSystemPopup;

		public int chanagedRank
		{
			get
			{
				return _chanagedRank;
			}
		}

		public int previousLeague
		{
			get
			{
				return _previousLeague;
			}
		}

		public int currentLeague
		{
			get
			{
				return _currentLeague;
			}
		}

		public bool isActivateAchievement
		{
			get
			{
				return _activateAchievementNoList.Count > 0;
			}
		}

		public bool isActivateQuest
		{
			get
			{
				return _activateQuestNoList.Count > 0;
			}
		}

		public bool isEventQuest
		{
			get
			{
				return _eventQuestNoList.Count > 0;
			}
		}

		public bool isGuildQuest
		{
			get
			{
				return _guildQuestNoList.Count > 0;
			}
		}

		public bool isActivateTutorial
		{
			get
			{
				return _activateTutorialNoList.Count > 0;
			}
		}

		public bool isActivateMaxLevel
		{
			get
			{
				return _activateMaxLevelList.Count > 0;
			}
		}

		public bool isMainQuest
		{
			get
			{
				return _mainQuestNoList.Count > 0;
			}
		}

		public int tutorialRankFlag
		{
			get
			{
				return _tutorialRankFlag;
			}
		}

		public bool isStartPresentPopup
		{
			get
			{
				return _isStartPresentPopup;
			}
			set
			{
				_isStartPresentPopup = value;
			}
		}

		public bool isComebackPopup
		{
			get
			{
				return _isComebackPopup;
			}
			set
			{
				_isComebackPopup = value;
			}
		}

		public bool isDailyRewardPopup
		{
			get
			{
				return _isDailyRewardPopup;
			}
			set
			{
				_isDailyRewardPopup = value;
			}
		}

		public bool isNewUserWelcomePopup
		{
			get
			{
				return _isNewUserWelcomePopup;
			}
			set
			{
				_isNewUserWelcomePopup = value;
			}
		}

		public bool isNewRubyKingTop3Popup
		{
			get
			{
				return _isNewRubyKingTop3Popup;
			}
			set
			{
				_isNewRubyKingTop3Popup = value;
			}
		}

		public bool isSNSLoginPopup
		{
			get
			{
				return _isSNSLoginPopup;
			}
			set
			{
				_isSNSLoginPopup = value;
			}
		}

		public bool isOpenAdvertisePopup
		{
			get
			{
				return _isOpenAdvertisePopup;
			}
			set
			{
				_isOpenAdvertisePopup = value;
			}
		}

		public bool isOpenPackagePopup
		{
			get
			{
				return _isOpenPackagePopup;
			}
			set
			{
				_isOpenPackagePopup = value;
			}
		}

		public bool isRevengeBigBossClear
		{
			get
			{
				return _isRevengeBigBossClear;
			}
			set
			{
				_isRevengeBigBossClear = value;
			}
		}

		public bool isRecommendEventPopup
		{
			get
			{
				return _isRecommendEventPopup;
			}
			set
			{
				_isRecommendEventPopup = value;
			}
		}

		public bool isInducePopup
		{
			get
			{
				return _isInducePopup;
			}
			set
			{
				_isInducePopup = value;
			}
		}

		public bool isAppRevewSystemPopup
		{
			get
			{
				return _isAppRevewSystemPopup;
			}
			set
			{
				_isAppRevewSystemPopup = value;
			}
		}

		/// <summary>
		/// Sets achievementCount to 1 however many entries are queued. In the Contents scene it
		/// skips the direction check while the PVP view shows SearchPopup or while
		/// PvpSelectDeckView is current; the entry stays queued so RunReservePvPAchievement can
		/// play it later.
		/// </summary>
		public void AddAchievement(int achievementTableNo)
		{
			_activateAchievementNoList.Add(achievementTableNo);
			GSingleton<StorageUser>.instance.achievementCount = 1;
			if (SceneChanger.curScene == SceneList.Contents)
			{
				// The null check guards both view comparisons, because && binds the whole
				// parenthesised PVP-or-deck test.
				if (ContentsViewBase.currentView != null && ((ContentsViewBase.currentView.viewNo == ViewNo.PVP && PopupBase.GetPopup(PopupUINo.SearchPopup).isOpen) || ContentsViewBase.currentView.viewNo == ViewNo.PvpSelectDeckView))
				{
					return;
				}
				MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection();
			}
		}

		/// <summary>
		/// Plays the achievement direction directly, skipping CheckWithDirection, and removes
		/// nothing; the queue head is still there afterwards.
		/// </summary>
		public void RunReservePvPAchievement()
		{
			if (isActivateAchievement)
			{
				MonoSingleton<UIPopupDirectionHandler>.instance.AchievementDirection();
			}
		}

		/// <summary>
		/// Outside the Contents scene the quest is only queued and its new mark set; the icon
		/// refresh and direction check wait until a later call. AddEventQuest and AddGuildQuest
		/// follow the same steps with their own new-mark categories.
		/// </summary>
		public void AddQuest(int questTableNo)
		{
			_activateQuestNoList.Add(questTableNo);
			GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.DAILY_QUEST_REWARD, true);
			if (SceneChanger.curScene == SceneList.Contents)
			{
				MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
				if (mainUIView != null)
				{
					mainUIView.RefreshQuestIcon();
				}
				MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection();
			}
		}

		public void AddEventQuest(int eventQuestTableNo)
		{
			_eventQuestNoList.Add(eventQuestTableNo);
			GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_QUEST_REWARD, true);
			if (SceneChanger.curScene == SceneList.Contents)
			{
				MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
				if (mainUIView != null)
				{
					mainUIView.RefreshQuestIcon();
				}
				MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection();
			}
		}

		public void AddGuildQuest(int guildQuestTableNo)
		{
			_guildQuestNoList.Add(guildQuestTableNo);
			GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.GUILD_QUEST_REWARD, true);
			if (SceneChanger.curScene == SceneList.Contents)
			{
				MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
				if (mainUIView != null)
				{
					mainUIView.RefreshQuestIcon();
				}
				MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection();
			}
		}

		/// <summary>
		/// Unlike the quest methods, this checks directions in any scene.
		/// </summary>
		public void AddTutorial(int tutorialNo)
		{
			_activateTutorialNoList.Add(tutorialNo);
			MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection();
		}

		/// <summary>
		/// Queues and marks the creature only when IsOpenedCreature reports it unopened, so a
		/// creature already reported as opened is not queued again; the direction check still runs
		/// in every case and in any scene.
		/// </summary>
		public void AddMaxLevel(int creatureNo)
		{
			if (!GSingleton<StorageUser>.instance.creatureMaxLevelData.IsOpenedCreature(creatureNo))
			{
				_activateMaxLevelList.Add(creatureNo);
				GSingleton<StorageUser>.instance.creatureMaxLevelData.SetChangeBookData(creatureNo);
			}
			MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection();
		}

		/// <summary>
		/// The number is matched against the main, then sub, then contents quest tiers, and only
		/// the first match is updated. For example, with main tier 5 and sub tier 5,
		/// AddMainQuest(5) sets mainQuestState to 3 and leaves the sub quest alone. A matched quest
		/// whose state is already 3 keeps its stored progress value.
		/// </summary>
		public void AddMainQuest(int mainQuestTableNo)
		{
			_mainQuestNoList.Add(mainQuestTableNo);
			if (GSingleton<StorageUser>.instance.mainQuestProgress.tier == mainQuestTableNo)
			{
				if (GSingleton<StorageUser>.instance.mainQuestState != 3)
				{
					GSingleton<StorageUser>.instance.mainQuestState = 3;
					GSingleton<StorageUser>.instance.mainQuestProgress.value = TableMainQuest.GetFunctionValue(mainQuestTableNo);
				}
			}
			else if (GSingleton<StorageUser>.instance.subQuestProgress.tier == mainQuestTableNo)
			{
				if (GSingleton<StorageUser>.instance.subQuestState != 3)
				{
					GSingleton<StorageUser>.instance.subQuestState = 3;
					GSingleton<StorageUser>.instance.subQuestProgress.value = TableMainQuest.GetFunctionValue(mainQuestTableNo);
				}
			}
			else if (GSingleton<StorageUser>.instance.contentsQuestProgress.tier == mainQuestTableNo && GSingleton<StorageUser>.instance.contentsQuestState != 3)
			{
				GSingleton<StorageUser>.instance.contentsQuestState = 3;
				GSingleton<StorageUser>.instance.contentsQuestProgress.value = TableMainQuest.GetFunctionValue(mainQuestTableNo);
			}
			// Runs whether or not any tier matched.
			GSingleton<StorageUser>.instance.UpdateGuidMissionNewMark();
			if (SceneChanger.curScene == SceneList.Contents)
			{
				MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
				if (mainUIView != null)
				{
					mainUIView.RefreshNewMark_GuideMission();
				}
				MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection();
			}
		}

		/// <summary>
		/// Each Remove method pops the queue head; the caller must make sure the queue is
		/// non-empty, because List.RemoveAt(0) throws ArgumentOutOfRangeException on an empty list.
		/// </summary>
		public void RemoveAchievement()
		{
			_activateAchievementNoList.RemoveAt(0);
		}

		public void RemoveQuest()
		{
			_activateQuestNoList.RemoveAt(0);
		}

		public void RemoveEventQuest()
		{
			_eventQuestNoList.RemoveAt(0);
		}

		public void RemoveGuildQuest()
		{
			_guildQuestNoList.RemoveAt(0);
		}

		public void RemoveTutorial()
		{
			_activateTutorialNoList.RemoveAt(0);
		}

		public void RemoveMaxLevelCreature()
		{
			_activateMaxLevelList.RemoveAt(0);
		}

		public void RemoveMainQuest()
		{
			_mainQuestNoList.RemoveAt(0);
		}

		/// <summary>
		/// Each GetCurrent method reads the head without removing it and returns -1 when the queue
		/// is empty.
		/// </summary>
		public int GetCurrentActivationAchievement()
		{
			if (0 >= _activateAchievementNoList.Count)
			{
				return -1;
			}
			return _activateAchievementNoList[0];
		}

		public int GetCurrentActivationQuest()
		{
			if (0 >= _activateQuestNoList.Count)
			{
				return -1;
			}
			return _activateQuestNoList[0];
		}

		public int GetCurrentEventQuest()
		{
			if (0 >= _eventQuestNoList.Count)
			{
				return -1;
			}
			return _eventQuestNoList[0];
		}

		public int GetCurrentGuildQuest()
		{
			if (0 >= _guildQuestNoList.Count)
			{
				return -1;
			}
			return _guildQuestNoList[0];
		}

		public int GetCurrentActivationTutorial()
		{
			if (0 >= _activateTutorialNoList.Count)
			{
				return -1;
			}
			return _activateTutorialNoList[0];
		}

		public int GetCurrentActivationMaxLevelCreature()
		{
			if (0 >= _activateMaxLevelList.Count)
			{
				return -1;
			}
			return _activateMaxLevelList[0];
		}

		public int GetCurrentMainQuest()
		{
			if (0 >= _mainQuestNoList.Count)
			{
				return -1;
			}
			return _mainQuestNoList[0];
		}

		/// <summary>
		/// Stores the rank and copies it into the tutorial flag unless it is -1. For example,
		/// calling with 7 sets both to 7; calling again with -1 resets only chanagedRank, so
		/// tutorialRankFlag stays 7.
		/// </summary>
		public void ChageRankDirectionInfo(int rank)
		{
			_chanagedRank = rank;
			if (rank != -1)
			{
				_tutorialRankFlag = rank;
			}
		}

		/// <summary>
		/// Sets only the tutorial flag, including to -1, without touching chanagedRank.
		/// </summary>
		public void ChangeRankTutorialInfo(int rank)
		{
			_tutorialRankFlag = rank;
		}

		/// <summary>
		/// Records a league transition as a pair of table numbers.
		/// </summary>
		public void ChangeLeagueDirectionInfo(int prevLeagueTableNo, int currentLeagueTableNo)
		{
			_previousLeague = prevLeagueTableNo;
			_currentLeague = currentLeagueTableNo;
		}

		/// <summary>
		/// Moves the current league into the previous slot, so a recorded 2 to 3 change becomes 3
		/// and 3.
		/// </summary>
		public void ResetLeagueDirectionFlag()
		{
			_previousLeague = _currentLeague;
		}
	}
}
