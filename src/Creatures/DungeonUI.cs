using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 던전 전투 화면 UI (UI Root/DungeonUI).
	/// 상단 정보, 아군/적/보스 초상화와 스킬 클릭, 자동 버튼과 속도, 메뉴(일시정지), 이어하기, 결과 팝업, 로비로 돌아가기.
	/// 부품은 "<번호>_<이름>" 자식 (Parts), 전투 중 팝업도 이 아래에 있다.
	/// </summary>
	public class DungeonUI : MonoBehaviour
	{
		public enum Parts
		{
			TopLayout = 1,				//상단 정보 (TopParts)
			UserPortraits = 2,			//아군 초상화 (자식 번호 = Formation)
			EnemyPortraits = 3,			//적 초상화 (PvP, 리플레이)
			BossPortrait = 4,			//보스 초상화
			AutoButton = 5,				//자동 진행 버튼
			MenuButton = 6,				//메뉴 (일시정지) 버튼
			FriendMark = 7,				//친구 크리처 표시 (자식 4 : 합류함)
			ChallengeArenaInfo = 8,		//도전의 투기장 정보 (ChallengeArenaParts)
			MacroButton = 9,			//PvP 매크로 채팅 버튼
			PlayerMacroBox = 10,		//PvP 내 매크로 말풍선
			EnemyMacroBox = 11,			//PvP 상대 매크로 말풍선
			RewindButton = 12,			//리플레이 다시 보기
			ChatView = 13,				//던전 채팅 창

			DungeonResultPopup = 20,
			ChallengeArenaResultPopup = 21,
			ChallengeTowerResultPopup = 22,
			DungeonArenaResultPopup = 23,
			DungeonRaidResultPopup = 24,
			DungeonReplayResultPopup = 25,
			ContinuePopup = 26,
			DungeonMenuPopup = 27,
			DungeonHelpPopup = 28,
			DungeonShopPopup = 29,
			PvPMacroPopup = 30,
			PurchaseHelpPopup = 31,
			AutoLoopSystemPopup = 32,
		}

		public enum TopParts
		{
			AreaLabel = 1,			//에리어 진행 (1/3)
			PhaseLabel = 2,			//턴 수
			GoldLabel = 3,			//획득 골드
			TimerLabel = 4,			//PvP 제한 시간
			TurnLabel = 5,			//레이드 턴 수
			BagLabel = 6,			//획득 아이템 수
		}

		public enum ChallengeArenaParts
		{
			WaveLabel = 1,
			ScoreLabel = 2,
			KillLabel = 3,
			TurnLabel = 4,
		}

		/// <summary>
		/// 튜토리얼에서 자동 버튼을 누른 단계
		/// </summary>
		public enum AutoButtonStepForTutorial
		{
			None = 0,
			Auto,
		}

		public float _autoSpeedNormal = 1.0f;		//자동 진행 속도 (NORMAL_STEP)
		public float _autoSpeedStep01 = 1.5f;		//자동 진행 속도 (AUTO_STEP01)
		public float _autoSpeedStep02 = 2.0f;		//자동 진행 속도 (AUTO_STEP02)
		public float _macroBoxShowTime = 3.0f;		//매크로 말풍선 시간

		private Dictionary<int, GameObject> _parts = null;
		private Dictionary<int, UILabel> _topLabels = new Dictionary<int, UILabel>();
		private Dictionary<int, UILabel> _challengeArenaLabels = new Dictionary<int, UILabel>();

		private InGamePortrait[] _userPortraits = new InGamePortrait[(int)Formation.Count];
		private InGamePortrait[] _enemyPortraits = new InGamePortrait[(int)Formation.Count];
		private InGamePortraitBigBoss _bossPortrait = null;
		private InGamePortrait _selectedPortrait = null;
		private GameObject _friendMarkObject = null;

		private DungeonResultPopup _dungeonResultPopup = null;
		private ChallengeArenaResultPopup _challengeArenaResultPopup = null;
		private ChallengeTowerResultPopup _challengeTowerResultPopup = null;
		private DungeonArenaResultPopup _dungeonArenaResultPopup = null;
		private DungeonRaidResultPopup _dungeonRaidResultPopup = null;
		private DungeonReplayResultPopup _dungeonReplayResultPopup = null;
		private ContinuePopup _continuePopup = null;
		private DungeonMenuPopup _inGameMenuPopup = null;
		private DungeonHelpPopup _dungeonHelpPopup = null;
		private DungeonShopPopup _dungeonShopPopup = null;
		private PvPMacroPopup _pvpMacroPopup = null;
		private PurchaseHelpPopup _purchaseHelpPopup = null;
		private AutoLoopSystemPopup _autoLoopSystemPopup = null;

		private AutoButtonStep _autoButtonStep = AutoButtonStep.OFF;
		private float _autoSpeed = 1.0f;
		private bool _isShowAutoButton = false;
		private bool _isPause = false;
		private bool _isSendRaidResult = false;

		private EventDelegate.Callback _continueDungeonFunc = null;
		private EventDelegate.Callback _rewindReplayFunc = null;
		public EventDelegate.Callback _directRunPlayerAI = null;
		public AutoButtonStepForTutorial autoButtonStepForTutorial = AutoButtonStepForTutorial.None;

		#region 프로퍼티
		public InGamePortrait[] userPortraits { get { InitializeParts(); return _userPortraits; } }
		public InGamePortrait[] enemyPortraits { get { InitializeParts(); return _enemyPortraits; } }
		public InGamePortraitBigBoss bossPortrait { get { InitializeParts(); return _bossPortrait; } }
		public GameObject friendMarkObject { get { InitializeParts(); return _friendMarkObject; } }
		public DungeonMenuPopup inGameMenuPopup { get { InitializeParts(); return _inGameMenuPopup; } }
		public AutoLoopSystemPopup autoLoopSystemPopup { get { InitializeParts(); return _autoLoopSystemPopup; } }
		public float autoSpeed { get { return _autoSpeed; } }

		public bool isOpenDungeonChatView
		{
			get
			{
				GameObject chatView = GetPart(Parts.ChatView);
				return null != chatView && chatView.activeSelf;
			}
		}
		#endregion

		private void OnDestroy()
		{
			_continueDungeonFunc = null;
			_rewindReplayFunc = null;
			_directRunPlayerAI = null;
		}

		#region 초기화

		private void InitializeParts()
		{
			if (null != _parts)
				return;

			_parts = UI.GetUIChildList<GameObject>(gameObject);

			GameObject topLayout = GetPart(Parts.TopLayout);
			if (null != topLayout)
				_topLabels = UI.GetUIChildList<UILabel>(topLayout);

			GameObject arenaInfo = GetPart(Parts.ChallengeArenaInfo);
			if (null != arenaInfo)
				_challengeArenaLabels = UI.GetUIChildList<UILabel>(arenaInfo);

			CollectPortraits(GetPart(Parts.UserPortraits), _userPortraits);
			CollectPortraits(GetPart(Parts.EnemyPortraits), _enemyPortraits);

			GameObject bossPortrait = GetPart(Parts.BossPortrait);
			if (null != bossPortrait)
				_bossPortrait = bossPortrait.GetComponent<InGamePortraitBigBoss>();

			_friendMarkObject = GetPart(Parts.FriendMark);

			_dungeonResultPopup = GetPopup<DungeonResultPopup>(Parts.DungeonResultPopup);
			_challengeArenaResultPopup = GetPopup<ChallengeArenaResultPopup>(Parts.ChallengeArenaResultPopup);
			_challengeTowerResultPopup = GetPopup<ChallengeTowerResultPopup>(Parts.ChallengeTowerResultPopup);
			_dungeonArenaResultPopup = GetPopup<DungeonArenaResultPopup>(Parts.DungeonArenaResultPopup);
			_dungeonRaidResultPopup = GetPopup<DungeonRaidResultPopup>(Parts.DungeonRaidResultPopup);
			_dungeonReplayResultPopup = GetPopup<DungeonReplayResultPopup>(Parts.DungeonReplayResultPopup);
			_continuePopup = GetPopup<ContinuePopup>(Parts.ContinuePopup);
			_inGameMenuPopup = GetPopup<DungeonMenuPopup>(Parts.DungeonMenuPopup);
			_dungeonHelpPopup = GetPopup<DungeonHelpPopup>(Parts.DungeonHelpPopup);
			_dungeonShopPopup = GetPopup<DungeonShopPopup>(Parts.DungeonShopPopup);
			_pvpMacroPopup = GetPopup<PvPMacroPopup>(Parts.PvPMacroPopup);
			_purchaseHelpPopup = GetPopup<PurchaseHelpPopup>(Parts.PurchaseHelpPopup);
			_autoLoopSystemPopup = GetPopup<AutoLoopSystemPopup>(Parts.AutoLoopSystemPopup);

			SetButtonFunc(Parts.AutoButton, OnClickAutoButton);
			SetButtonFunc(Parts.MenuButton, OpenMenuPopup);
			SetButtonFunc(Parts.MacroButton, OpenPvPMacroPopup);
			SetButtonFunc(Parts.RewindButton, OnClickRewind);
		}

		/// <summary>
		/// 전투 화면을 연다 : 던전 종류에 맞는 부품만 보인다. 초상화는 크리처가 생기면서 켜진다.
		/// </summary>
		public void OpenView()
		{
			InitializeParts();
			gameObject.SetActive(true);

			DungeonProcessorType processorType = GSingleton<StorageDungeon>.instance.dungeonProcessorType;
			bool isPvP = processorType == DungeonProcessorType.ArenaDungeon || processorType == DungeonProcessorType.ReplayDungeon;

			for (int i = 0; i < _userPortraits.Length; i++)
			{
				if (null != _userPortraits[i])
					_userPortraits[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < _enemyPortraits.Length; i++)
			{
				if (null != _enemyPortraits[i])
					_enemyPortraits[i].gameObject.SetActive(false);
			}

			SetPartActive(Parts.EnemyPortraits, isPvP);
			SetPartActive(Parts.BossPortrait, false);
			SetPartActive(Parts.ChallengeArenaInfo, GameHandler.data.regionType == RegionType.ChallengeArena);
			SetPartActive(Parts.MacroButton, processorType == DungeonProcessorType.ArenaDungeon);
			SetPartActive(Parts.PlayerMacroBox, false);
			SetPartActive(Parts.EnemyMacroBox, false);
			SetPartActive(Parts.RewindButton, processorType == DungeonProcessorType.ReplayDungeon);
			SetPartActive(Parts.MenuButton, processorType != DungeonProcessorType.ReplayDungeon);
			SetPartActive(Parts.ChatView, false);
			SetPartActive(Parts.AutoButton, false);

			if (null != _friendMarkObject)
			{
				_friendMarkObject.SetActive(null != GSingleton<StorageDungeon>.instance.friendCreature && !GameHandler.data.isFriendJoinCombat);
				Dictionary<int, GameObject> friendMarkParts = UI.GetUIChildList<GameObject>(_friendMarkObject);
				if (friendMarkParts.ContainsKey(4))
					friendMarkParts[4].SetActive(GameHandler.data.isFriendJoinCombat);
			}

			SetTopLabel(TopParts.TimerLabel, string.Empty);
			SetTopLabelActive(TopParts.TimerLabel, processorType == DungeonProcessorType.ArenaDungeon);
			SetTopLabelActive(TopParts.TurnLabel, GameHandler.data.regionType == RegionType.Raid);
			SetPhaseCountLabel(GameHandler.data.phaseCount);
			RunAcquireDirection(ResDirectionType.All);

			if (GameHandler.data.regionType == RegionType.ChallengeArena)
			{
				SetChallengeArenaWaveCout(GameHandler.data.waveCount);
				SetChallengeArenaScore((int)GameHandler.data.enemyKillPoint);
				SetChallengeArenaKillCount(GameHandler.data.enemyKillCount);
				UpdateCArenaTrunCount();
			}

			//전투 시작 연출 전까지 상단과 초상화는 숨긴다
			ShowTopUI(false, 0.0f);
			ShowPortraits(false, 0.0f);
		}

		#endregion

		#region 상단 정보

		public void ResetTopLayoutInfomation(int areaCount)
		{
			SetTopLabel(TopParts.AreaLabel, Util.Text.StringFormat((GameHandler.data.currentAreaOrder + 1).ToString(), "/", areaCount.ToString()));
			SetTopLabel(TopParts.GoldLabel, GameHandler.data.acquireGold.ToString());
			SetTopLabel(TopParts.BagLabel, GameHandler.data.acquireDropDataList.Count.ToString());
		}

		/// <summary>
		/// 획득 정보 갱신 (골드, 에리어, 가방)
		/// </summary>
		public void RunAcquireDirection(ResDirectionType type)
		{
			if (type == ResDirectionType.All || type == ResDirectionType.Gold)
				SetTopLabel(TopParts.GoldLabel, GameHandler.data.acquireGold.ToString());

			if (type == ResDirectionType.All || type == ResDirectionType.Area)
			{
				int areaOrder = Mathf.Min(GameHandler.data.currentAreaOrder + 1, Mathf.Max(1, GameHandler.data.areaCount));
				SetTopLabel(TopParts.AreaLabel, Util.Text.StringFormat(areaOrder.ToString(), "/", GameHandler.data.areaCount.ToString()));
			}

			if (type == ResDirectionType.All || type == ResDirectionType.Bag)
				SetTopLabel(TopParts.BagLabel, GameHandler.data.acquireDropDataList.Count.ToString());
		}

		public void SetPhaseCountLabel(int phaseCount)
		{
			SetTopLabel(TopParts.PhaseLabel, phaseCount.ToString());
		}

		/// <summary>
		/// PvP 남은 시간 (초)
		/// </summary>
		public void SetTimer(int remainTime)
		{
			if (remainTime < 0)
				remainTime = 0;

			SetTopLabel(TopParts.TimerLabel, remainTime.ToString());
		}

		public void UpdateRaidTrunCount()
		{
			if (GameHandler.data.regionType != RegionType.Raid)
				return;

			SetTopLabel(TopParts.TurnLabel, GameHandler.data.playerTurnCount.ToString());
		}

		public void UpdateCArenaTrunCount()
		{
			SetLabel(_challengeArenaLabels, (int)ChallengeArenaParts.TurnLabel, GameHandler.data.carenaLimitTurnCount.ToString());
		}

		public void SetChallengeArenaWaveCout(int waveCount)
		{
			SetLabel(_challengeArenaLabels, (int)ChallengeArenaParts.WaveLabel, waveCount.ToString());
		}

		public void SetChallengeArenaScore(int score)
		{
			SetLabel(_challengeArenaLabels, (int)ChallengeArenaParts.ScoreLabel, score.ToString());
		}

		public void SetChallengeArenaKillCount(int killCount)
		{
			SetLabel(_challengeArenaLabels, (int)ChallengeArenaParts.KillLabel, killCount.ToString());
		}

		#endregion

		#region 보이기

		public void ShowTopUI(bool isShow, float time)
		{
			SetPartActive(Parts.TopLayout, isShow);
			SetPartActive(Parts.MenuButton, isShow && GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.ReplayDungeon);
		}

		public void ShowPortraits(bool isShow, float time)
		{
			SetPartActive(Parts.UserPortraits, isShow);

			DungeonProcessorType processorType = GSingleton<StorageDungeon>.instance.dungeonProcessorType;
			if (processorType == DungeonProcessorType.ArenaDungeon || processorType == DungeonProcessorType.ReplayDungeon)
				SetPartActive(Parts.EnemyPortraits, isShow);
		}

		/// <summary>
		/// 보스 에리어에서 살아있는 보스가 있을 때만 보스 초상화를 보인다.
		/// </summary>
		public void ShowBossPortrait(bool isShow, float time)
		{
			AreaType areaType = GameHandler.data.GetAreaType();
			bool isBossArea = areaType == AreaType.BigBoss || areaType == AreaType.RaidBoss;
			bool isAliveBoss = null != GameHandler.data.bigBoss && GameHandler.data.bigBoss.GetCreatureHp() > 0;

			SetPartActive(Parts.BossPortrait, isShow && isBossArea && isAliveBoss);
		}

		/// <summary>
		/// 보스 초상화 숨김 (false 면 보인다 : 보스 등장)
		/// </summary>
		public void HideBigBossPortrait(bool isHide, float time)
		{
			SetPartActive(Parts.BossPortrait, !isHide);
		}

		public void OpenBossPortrait(CreatureGameData creatureGameData)
		{
			InitializeParts();
			if (null == _bossPortrait)
				return;

			_bossPortrait.gameObject.SetActive(true);
			_bossPortrait.SetPortrait(creatureGameData);
		}

		public void UpdateBigBossHPGauge(int hp)
		{
			if (null != _bossPortrait)
				_bossPortrait.UpdateBossPortraitGauge(hp);
		}

		/// <summary>
		/// 적 초상화 (PvP, 리플레이) : 크리처가 없는 자리는 숨긴다.
		/// </summary>
		public void SetEnemyCreaturePortrait()
		{
			InitializeParts();
			SetPartActive(Parts.EnemyPortraits, true);

			for (int i = 0; i < _enemyPortraits.Length; i++)
			{
				if (null == _enemyPortraits[i])
					continue;

				CreatureActivatior enemy = GameHandler.data.GetCreature((Formation)i, GameHandler.data.enemyTeam);
				if (null == enemy)
				{
					_enemyPortraits[i].SetPortrait(null);
					continue;
				}

				_enemyPortraits[i].gameObject.SetActive(true);
				if (enemy.GetCreatureskill().portrait != _enemyPortraits[i])
					_enemyPortraits[i].SetPortrait(enemy.GetCreatureskill());
			}
		}

		/// <summary>
		/// 전투 시작 : 상단, 초상화, 보스 초상화, 자동 버튼을 보인다.
		/// </summary>
		public void StartGameShowUICoroutine(float time)
		{
			StartCoroutine(StartGameShowUI(time));
		}

		private IEnumerator StartGameShowUI(float time)
		{
			ShowTopUI(true, time);
			ShowPortraits(true, time);
			ShowBossPortrait(true, time);
			yield return null;
			ShowAutoButton(time);
		}

		#endregion

		#region 초상화 클릭 (스킬)

		/// <summary>
		/// 초상화 클릭 : 첫 클릭은 스킬 범위, 같은 초상화를 다시 누르면 스킬 사용.
		/// </summary>
		public void SetClickUserPortratFunc(InGamePortrait portrait)
		{
			if (null == portrait || null == portrait.GetComponent<UIButton>())
				return;

			portrait.SetEventDelegate(delegate () { OnClickUserPortrait(portrait); });
		}

		private void OnClickUserPortrait(InGamePortrait portrait)
		{
			if (null == portrait || null == portrait.creatureSkill)
				return;

			if (portrait.creatureSkill.GetCreatureGameData().teamSide != GameHandler.data.playerTeam)
				return;

			if (GameHandler.data.isPlayerAIMode)
				return;

			if (null != _inGameMenuPopup && _inGameMenuPopup.isOpen)
				return;

			//같은 초상화 다시 클릭 : 사용
			if (_selectedPortrait == portrait)
			{
				if (portrait.IsEnaleUseSkill())
				{
					_selectedPortrait = null;
					portrait.UseSkill();
					portrait.CancelSkill();		//스킬을 썼으면 시전 표시를 끝낸다 (차지 스킬의 범위는 남는다)
				}
				else
				{
					OnCancelClickUserPortrait();
				}
				return;
			}

			OnCancelClickUserPortrait();

			if (!portrait.IsEnableCastSkill())
				return;

			_selectedPortrait = portrait;
			portrait.ShowPortraitSkillRange();
		}

		public void OnCancelClickUserPortrait()
		{
			if (null == _selectedPortrait)
				return;

			_selectedPortrait.CancelSkill();
			_selectedPortrait = null;
		}

		/// <summary>
		/// 스킬 준비 표시 (PvP 매크로 창을 닫으면 다시 켠다)
		/// </summary>
		public void EnablePlayerSkillReadyIcon(bool isEnable)
		{
			for (int i = 0; i < _userPortraits.Length; i++)
			{
				InGamePortrait portrait = _userPortraits[i];
				if (null == portrait || null == portrait.creatureSkill)
					continue;

				portrait.SetActiveSkillReadyEffect(isEnable && portrait.creatureSkill.skillStackCount > 0);
			}
		}

		#endregion

		#region 자동

		public void ShowAutoButton(float time)
		{
			DungeonProcessorType processorType = GSingleton<StorageDungeon>.instance.dungeonProcessorType;
			bool isShow = processorType != DungeonProcessorType.ReplayDungeon && processorType != DungeonProcessorType.TutorialDungeon;
			ShowAutoButton(isShow, time);
		}

		public void ShowAutoButton(bool isShow, float time)
		{
			_isShowAutoButton = isShow;
			SetPartActive(Parts.AutoButton, isShow);
			UpdateAutoButtonUI();
		}

		/// <summary>
		/// 저장된 자동 단계(던전 종류별)를 적용한다. 반복 전투 중이면 자동을 켠다.
		/// </summary>
		public void ApplyAutoSpeed()
		{
			_autoButtonStep = GetSavedAutoStep();

			if (GSingleton<StorageUser>.instance.IsRepetitionBattle && _autoButtonStep == AutoButtonStep.OFF)
				_autoButtonStep = AutoButtonStep.NORMAL_STEP;

			ApplyAutoButtonStep();
		}

		private void OnClickAutoButton()
		{
			if (!_isShowAutoButton)
				return;

			switch (_autoButtonStep)
			{
				case AutoButtonStep.OFF:			_autoButtonStep = AutoButtonStep.NORMAL_STEP;	break;
				case AutoButtonStep.NORMAL_STEP:	_autoButtonStep = AutoButtonStep.AUTO_STEP01;	break;
				case AutoButtonStep.AUTO_STEP01:	_autoButtonStep = AutoButtonStep.AUTO_STEP02;	break;
				default:							_autoButtonStep = AutoButtonStep.OFF;			break;
			}

			//반복 전투 중에는 끌 수 없다
			if (GSingleton<StorageUser>.instance.IsRepetitionBattle && _autoButtonStep == AutoButtonStep.OFF)
				_autoButtonStep = AutoButtonStep.NORMAL_STEP;

			SetSavedAutoStep(_autoButtonStep);

			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon)
				autoButtonStepForTutorial = _autoButtonStep == AutoButtonStep.OFF ? AutoButtonStepForTutorial.None : AutoButtonStepForTutorial.Auto;

			bool isPrevAI = GameHandler.data.isPlayerAIMode;
			ApplyAutoButtonStep();

			//내 턴에 자동을 켜면 바로 AI 가 진행한다
			if (!isPrevAI && GameHandler.data.isPlayerAIMode &&
				GameHandler.data.combatState == CombatState.SelectTile &&
				GameHandler.data.currentTeam == GameHandler.data.playerTeam &&
				!GameHandler.data.isCastingSkill)
			{
				OnCancelClickUserPortrait();
				if (null != _directRunPlayerAI)
					_directRunPlayerAI();
			}
		}

		private void ApplyAutoButtonStep()
		{
			switch (_autoButtonStep)
			{
				case AutoButtonStep.AUTO_STEP01:	_autoSpeed = _autoSpeedStep01;	break;
				case AutoButtonStep.AUTO_STEP02:	_autoSpeed = _autoSpeedStep02;	break;
				default:							_autoSpeed = _autoSpeedNormal;	break;
			}

			GameHandler.data.isPlayerAIMode = _autoButtonStep != AutoButtonStep.OFF;

			if (!_isPause)
				Time.timeScale = _autoSpeed;

			UpdateAutoButtonUI();
		}

		private void UpdateAutoButtonUI()
		{
			GameObject autoButton = GetPart(Parts.AutoButton);
			if (null == autoButton)
				return;

			UILabel label = FindComponentInChildren<UILabel>(autoButton);
			if (null == label)
				return;

			switch (_autoButtonStep)
			{
				case AutoButtonStep.OFF:			label.text = "AUTO";	break;
				case AutoButtonStep.NORMAL_STEP:	label.text = "AUTO x1";	break;
				default:							label.text = Util.Text.StringFormat("AUTO x", _autoSpeed.ToString());	break;
			}
		}

		private AutoButtonStep GetSavedAutoStep()
		{
			StorageGameOption option = GSingleton<StorageGameOption>.instance;
			switch (GSingleton<StorageDungeon>.instance.dungeonProcessorType)
			{
				case DungeonProcessorType.ArenaDungeon:				return option.autoStatePvP;
				case DungeonProcessorType.ChallengeArenaDungeon:	return option.autoStateCArena;
			}

			if (GameHandler.data.regionType == RegionType.Raid)
				return option.autoStateRaid;

			return option.autoStateStory;
		}

		private void SetSavedAutoStep(AutoButtonStep step)
		{
			StorageGameOption option = GSingleton<StorageGameOption>.instance;
			switch (GSingleton<StorageDungeon>.instance.dungeonProcessorType)
			{
				case DungeonProcessorType.ArenaDungeon:				option.autoStatePvP = step;		return;
				case DungeonProcessorType.ChallengeArenaDungeon:	option.autoStateCArena = step;	return;
				case DungeonProcessorType.TutorialDungeon:			return;
			}

			if (GameHandler.data.regionType == RegionType.Raid)
				option.autoStateRaid = step;
			else
				option.autoStateStory = step;
		}

		/// <summary>
		/// 반복 전투 중이면 반복 팝업을 연다.
		/// </summary>
		public void OpenAutoLoopSystemPopup()
		{
			InitializeParts();
			if (null == _autoLoopSystemPopup || !GSingleton<StorageUser>.instance.IsRepetitionBattle)
				return;

			AutoLoopMode mode = GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ArenaDungeon ? AutoLoopMode.PvP : AutoLoopMode.DUNGEION;
			_autoLoopSystemPopup.OpenAutoLoopSystemPopup(true, mode);
		}

		#endregion

		#region 일시정지, 메뉴

		public void PauseGame()
		{
			_isPause = true;
			Time.timeScale = 0.0f;
		}

		public void UnPauseGame()
		{
			_isPause = false;
			Time.timeScale = _autoSpeed;
		}

		public void OpenMenuPopup()
		{
			InitializeParts();
			if (null == _inGameMenuPopup)
				return;

			if (GameHandler.data.combatState == CombatState.Result)
				return;

			_inGameMenuPopup.giveUpFunc = GiveUp;
			_inGameMenuPopup.dungeonHelpFunc = OpenDungeonHelpPopup;

			if (GameHandler.data.regionType != RegionType.BattleField && GameHandler.data.regionType != RegionType.ChallengeArena)
				PauseGame();

			_inGameMenuPopup.OpenPopup(false);
		}

		/// <summary>
		/// 앱이 백그라운드로 갈 때 메뉴를 연다 (튜토리얼, 리플레이, 결과 중에는 열지 않는다)
		/// </summary>
		public void ForciblyOpenMenuPopup()
		{
			if (null == GameHandler.data || !GameHandler.data.isReadyToStartGame)
				return;

			DungeonProcessorType processorType = GSingleton<StorageDungeon>.instance.dungeonProcessorType;
			if (processorType == DungeonProcessorType.TutorialDungeon || processorType == DungeonProcessorType.ReplayDungeon)
				return;

			if (null != _inGameMenuPopup && _inGameMenuPopup.isOpen)
				return;

			if (PopupBase.isOpenPopup)
				return;

			OpenMenuPopup();
		}

		private void OpenDungeonHelpPopup()
		{
			if (null == _dungeonHelpPopup)
				return;

			if (null != _inGameMenuPopup && _inGameMenuPopup.isOpen)
				_inGameMenuPopup.ClosePopup();

			_dungeonHelpPopup.OpenPopup(false);
		}

		/// <summary>
		/// 포기 : PvP 는 서버에 알리고, 그 밖에는 포기 결과로 끝낸다.
		/// </summary>
		private void GiveUp()
		{
			if (null != _inGameMenuPopup && _inGameMenuPopup.isOpen)
				_inGameMenuPopup.ClosePopup();

			UnPauseGame();

			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ArenaDungeon)
			{
				creatures.Request request = new creatures.Request();
				request.serial = 1;
				NetSingleton<ArenaNetHandler_Clone>.instance.Send(creatures.C2S_Command.GIVE_UP, request, null, true, NorreNor.EncryptionMode.kNone);
				return;
			}

			GameHandler.data.DeleteSaveData();
			GameHandler.data.resultState = ResultState.Giveup;
			if (null != GameHandler.combat._changeCombatStateFunc)
				GameHandler.combat._changeCombatStateFunc(CombatState.Result);
		}

		#endregion

		#region 이어하기, 상점

		public void SetContinueDungeonFunc(EventDelegate.Callback func)
		{
			_continueDungeonFunc = func;
		}

		/// <summary>
		/// 이어하기 팝업 : VIP 무료 횟수가 있으면 무료, 아니면 보석 (102 InitCost 의 이어하기 상품)
		/// </summary>
		public void OpenContinuePopup()
		{
			InitializeParts();
			if (null == _continuePopup)
			{
				OpenDefeatPopup();
				return;
			}

			_continuePopup.OpenContinuePopup(GameHandler.data.vipContinueCount);
			_continuePopup.SetPopupTitleKey("Title_ContinueDungeon");
			_continuePopup.SetIconDescTitleKey("Cont_ContinueDungeon", GameHandler.data.vipContinueCount <= 0 ? GetContinueCost() : 0);

			if (GameHandler.data.vipContinueCount <= 0)
				_continuePopup.SetCostValue(GetContinueCost(), ItemType.Gem);

			_continuePopup.SetConfirmationFunc(OnConfirmContinue);
			_continuePopup.SetCancelFunc(OnCancelContinue);
		}

		public void UpdateContinuePopupGemValue()
		{
			if (null != _continuePopup)
				_continuePopup.UpdateGemValue();
		}

		private int GetContinueShopNo()
		{
			return TableInitCost.GetContinuePlayGem(1);
		}

		private int GetContinueCost()
		{
			return TableShop.GetBuyCostAmount(GetContinueShopNo());
		}

		private void OnConfirmContinue()
		{
			if (GameHandler.data.vipContinueCount > 0)
			{
				RunContinueDungeon();
				return;
			}

			if (GSingleton<StorageUser>.instance.gem < GetContinueCost())
			{
				OpenDungeonShopPopup();
				return;
			}

			GSingleton<PurchaseManager>.instance.ProductBuy(GetContinueShopNo(), ResponseBuyContinue, 0);
		}

		private void ResponseBuyContinue(creatures.Response msg)
		{
			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			RunContinueDungeon();
		}

		private void RunContinueDungeon()
		{
			GameHandler.data.resultState = ResultState.None;
			if (null != _continueDungeonFunc)
				_continueDungeonFunc();
		}

		private void OnCancelContinue()
		{
			OpenDefeatPopup();
		}

		public void OpenDungeonShopPopup()
		{
			OpenDungeonShopPopup(null);
		}

		/// <summary>
		/// 전투 중 보석 상점 (닫으면 이어하기 팝업으로 돌아간다)
		/// </summary>
		public void OpenDungeonShopPopup(EventDelegate.Callback closeAfterFunc)
		{
			InitializeParts();
			if (null == _dungeonShopPopup)
				return;

			if (null != _continuePopup && _continuePopup.isOpen)
			{
				_continuePopup.SetCancelFunc(null);
				_continuePopup.ClosePopup();
			}

			_dungeonShopPopup.OpenPopup(false);
			_dungeonShopPopup.SetCloseAfterFunc(closeAfterFunc);
		}

		#endregion

		#region 결과

		/// <summary>
		/// 결과 팝업 : 던전 종류와 결과에 맞는 팝업을 연다.
		/// </summary>
		public void OpenResult()
		{
			InitializeParts();

			ResultState resultState = GameHandler.data.resultState;
			bool isVictory = resultState == ResultState.Victory || resultState == ResultState.ChallengeArenaClear;

			if (null != _autoLoopSystemPopup && _autoLoopSystemPopup.isOpen && !isVictory)
				_autoLoopSystemPopup.ClosePopup();

			switch (GSingleton<StorageDungeon>.instance.dungeonProcessorType)
			{
				case DungeonProcessorType.ArenaDungeon:
					if (null != _dungeonArenaResultPopup)
						_dungeonArenaResultPopup.OpenPopup(false);
					else
						GotoContentsScene();
					return;

				case DungeonProcessorType.ReplayDungeon:
					OpenReplayResultPopup(resultState);
					return;

				case DungeonProcessorType.ChallengeArenaDungeon:
					if (null != _challengeArenaResultPopup)
						_challengeArenaResultPopup.RequestClear();
					else
						GotoContentsScene();
					return;

				case DungeonProcessorType.ChallengeTowerDungeon:
					if (isVictory && null != _challengeTowerResultPopup)
						_challengeTowerResultPopup.RequestClear();
					else
						OpenDefeatPopup();
					return;

				case DungeonProcessorType.TutorialDungeon:
					if (isVictory && null != _dungeonResultPopup)
						_dungeonResultPopup.OpenPopup(false);
					else
						GotoContentsScene();
					return;
			}

			//스토리 던전 (레이드 포함)
			if (GameHandler.data.regionType == RegionType.Raid)
			{
				OpenRaidResult();
				return;
			}

			if (isVictory)
			{
				if (null != _dungeonResultPopup)
					_dungeonResultPopup.OpenPopup(false);
				else
					GotoContentsScene();
				return;
			}

			if (resultState == ResultState.Defeat && !GSingleton<StorageUser>.instance.IsRepetitionBattle)
			{
				OpenContinuePopup();
				return;
			}

			OpenDefeatPopup();
		}

		/// <summary>
		/// 패배/포기 : 저장 파일을 지우고 강화 안내 팝업 뒤 로비로
		/// </summary>
		private void OpenDefeatPopup()
		{
			GameHandler.data.DeleteSaveData();
			GSingleton<StorageDungeon>.instance.dungeonResultState = DungeonResultState.AbandonDungeon;

			if (null == _purchaseHelpPopup)
			{
				GotoContentsScene();
				return;
			}

			_purchaseHelpPopup.OpenPopup(false);
			_purchaseHelpPopup.SetCloseAfterFunc(GotoContentsScene);
		}

		private void OpenReplayResultPopup(ResultState resultState)
		{
			if (null == _dungeonReplayResultPopup)
			{
				GotoContentsScene();
				return;
			}

			string titleKey = "Title_ReplayDraw";
			if (resultState == ResultState.Victory)
				titleKey = "Title_ReplayVictory";
			else if (resultState == ResultState.Defeat)
				titleKey = "Title_ReplayDefeat";

			_dungeonReplayResultPopup.OpenPopup(false);
			_dungeonReplayResultPopup.SetPopup(titleKey, "Cont_ReplayEnd", true);
			_dungeonReplayResultPopup.SetConfirmationFunc(OnClickRewind);
			_dungeonReplayResultPopup.SetCancelFunc(GotoContentsScene);
		}

		/// <summary>
		/// 레이드 : 보스가 살아 있으면 결정 공격 연출 후, 아니면 바로 결과를 보낸다.
		/// </summary>
		private void OpenRaidResult()
		{
			if (GameHandler.data.redTeamCreatures.Count > 0 && GameHandler.data.redTeamCreatures[0].GetCreatureHp() > 0)
			{
				GameHandler.skillEffect.StartCoroutine(GameHandler.skillEffect.RaidLastAttackCoroutine());
				return;
			}

			SendRaidResult();
		}

		/// <summary>
		/// 레이드 결과 전송 (END_TRYING_RAID : 레이드 번호, 이번 데미지) 후 결과 팝업
		/// </summary>
		public void SendRaidResult()
		{
			if (_isSendRaidResult)
				return;

			_isSendRaidResult = true;

			StorageDungeon storageDungeon = GSingleton<StorageDungeon>.instance;
			int damage = GetRaidDamage();

			creatures.Request request = new creatures.Request();
			request.serial = 1;
			request.raid_id = storageDungeon.currentRaidId;
			request.damage = damage;
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.END_TRYING_RAID, request, ResponseRaidResult, true, NorreNor.EncryptionMode.kNone);
		}

		private void ResponseRaidResult(creatures.Response msg)
		{
			StorageDungeon storageDungeon = GSingleton<StorageDungeon>.instance;
			storageDungeon.raidTotalDamage += GetRaidDamage();
			GameHandler.data.DeleteSaveData();

			if (null == _dungeonRaidResultPopup)
			{
				GotoContentsScene();
				return;
			}

			_dungeonRaidResultPopup.totalDamage = (int)storageDungeon.raidTotalDamage;
			_dungeonRaidResultPopup.OpenPopup(false);
		}

		private int GetRaidDamage()
		{
			float bossHp = GSingleton<StorageDungeon>.instance.raidBossHp;
			if (GameHandler.data.redTeamCreatures.Count == 0)
				return (int)bossHp;

			return Mathf.Max(0, (int)bossHp - GameHandler.data.redTeamCreatures[0].GetCreatureHp());
		}

		public void OpenPurcaseHelpPopupByPvPResultPopup()
		{
			NetSingleton<ArenaNetHandler_Clone>.instance.DisconnectServer();

			if (null == _purchaseHelpPopup)
			{
				GotoContentsScene();
				return;
			}

			_purchaseHelpPopup.OpenPopup(false);
			_purchaseHelpPopup.SetCloseAfterFunc(GotoContentsScene);
		}

		/// <summary>
		/// 로비로 돌아간다 (전투를 나가는 유일한 길)
		/// </summary>
		public void GotoContentsScene()
		{
			Time.timeScale = 1.0f;
			if (null != GameHandler.data)
				Input.multiTouchEnabled = GameHandler.data.isOriginMultiTouchEnabled;

			SceneChanger.ChangeScene(SceneList.Contents);
		}

		/// <summary>
		/// 핵 감지 : 알리고 로비로
		/// </summary>
		public void OpenHackWarningPopup()
		{
			GameHandler.data.DeleteSaveData();
			GlobalSystemPopup.OpenPopup(true);
			GlobalSystemPopup.SetPopup("Title_DetectHackWarning", "Cont_ClearDungeonHack", false);
			GlobalSystemPopup.SetConfirmationFunc(GotoContentsScene);
		}

		/// <summary>
		/// PvP 중 앱을 오래 내려두면 전투를 이어갈 수 없다.
		/// </summary>
		public void OpenPvPFocusOutPopup()
		{
			GlobalSystemPopup.OpenPopup(true);
			GlobalSystemPopup.SetPopup("Title_PvpNetworkError", "Cont_PvpFocusOut", false);
			GlobalSystemPopup.SetConfirmationFunc(OpenPurcaseHelpPopupByPvPResultPopup);
		}

		#endregion

		#region 리플레이

		public void SetRewindReplayFunc(EventDelegate.Callback func)
		{
			_rewindReplayFunc = func;
		}

		private void OnClickRewind()
		{
			if (null != _rewindReplayFunc)
				_rewindReplayFunc();
		}

		#endregion

		#region PvP 매크로

		private void OpenPvPMacroPopup()
		{
			if (null == _pvpMacroPopup || GameHandler.data.combatState == CombatState.Result)
				return;

			EnablePlayerSkillReadyIcon(false);
			_pvpMacroPopup.OpenPopup(false);
		}

		public bool IsOpenPvPMacroPopup()
		{
			return null != _pvpMacroPopup && _pvpMacroPopup.isOpen;
		}

		public void ClosePvPMacroPopup()
		{
			if (IsOpenPvPMacroPopup())
				_pvpMacroPopup.ClosePopup();
		}

		public void ShowPvPChatMacroBoxPlayer(PvpMacroChatType macroChatType)
		{
			ShowMacroBox(Parts.PlayerMacroBox, macroChatType);
		}

		public void ShowPvPChatMacroBoxEnemy(PvpMacroChatType macroChatType)
		{
			ShowMacroBox(Parts.EnemyMacroBox, macroChatType);
		}

		private void ShowMacroBox(Parts part, PvpMacroChatType macroChatType)
		{
			GameObject box = GetPart(part);
			if (null == box)
				return;

			UILabel label = FindComponentInChildren<UILabel>(box);
			if (null != label)
				label.text = TablePvpChatMacro.GetChatMacroInfo((int)macroChatType);

			box.SetActive(true);
			StartCoroutine(HideMacroBox(box));
		}

		private IEnumerator HideMacroBox(GameObject box)
		{
			yield return new WaitForSeconds(_macroBoxShowTime);
			if (null != box)
				box.SetActive(false);
		}

		#endregion

		#region util

		private GameObject GetPart(Parts part)
		{
			InitializeParts();

			GameObject partObject = null;
			_parts.TryGetValue((int)part, out partObject);
			return partObject;
		}

		private T GetPopup<T>(Parts part) where T : PopupBase
		{
			GameObject partObject = null;
			if (!_parts.TryGetValue((int)part, out partObject) || null == partObject)
				return null;

			return partObject.GetComponent<T>();
		}

		private void SetPartActive(Parts part, bool isActive)
		{
			GameObject partObject = GetPart(part);
			if (null != partObject)
				partObject.SetActive(isActive);
		}

		private void SetButtonFunc(Parts part, EventDelegate.Callback func)
		{
			GameObject partObject = GetPart(part);
			if (null == partObject)
				return;

			UIButton button = partObject.GetComponent<UIButton>();
			if (null != button)
				EventDelegate.Add(button.onClick, func);
		}

		private void CollectPortraits(GameObject root, InGamePortrait[] portraits)
		{
			if (null == root)
				return;

			foreach (KeyValuePair<int, InGamePortrait> pair in UI.GetUIChildList<InGamePortrait>(root))
			{
				if (pair.Key >= 0 && pair.Key < portraits.Length)
					portraits[pair.Key] = pair.Value;
			}
		}

		private void SetTopLabel(TopParts part, string text)
		{
			SetLabel(_topLabels, (int)part, text);
		}

		private void SetTopLabelActive(TopParts part, bool isActive)
		{
			UILabel label = null;
			if (_topLabels.TryGetValue((int)part, out label) && null != label)
				label.gameObject.SetActive(isActive);
		}

		private static void SetLabel(Dictionary<int, UILabel> labels, int no, string text)
		{
			UILabel label = null;
			if (labels.TryGetValue(no, out label) && null != label)
				label.text = text;
		}

		private static T FindComponentInChildren<T>(GameObject parent) where T : Component
		{
			T[] components = parent.GetComponentsInChildren<T>(true);
			return components.Length > 0 ? components[0] : null;
		}

		#endregion
	}
}
