using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Diagnostics;

namespace Creatures
{
	public class DungeonProcessor : MonoBehaviour
	{
		//크리처가 타일에 선택됐을 때 타일 저장
		protected CreatureActivatior	_pickedCreature;
		protected CreatureActivatior	_pickedCreatureOld;
		//차지 스킬 사용 예약
		protected CreatureActivatior	_chargedSkillCreature;
		protected CreatureActivatior	_chargedCreature;
		//선택됐던 타일 저장
		protected Tile					_pickedTile;
		//마우스가 머무른 타일 저장
		protected Tile					_selectedTile;
		//마우스가 머무른 타일 저장(이전)
		protected Tile					_mousePickedTileOld;
		//마우스가 머무른 타일 저장
		protected Tile					_mousePickedTile;
		//선택됐던 타일 저장
		protected Tile					_pickedTileForBuff;
		//버프용 타켓 크리처
		protected CreatureActivatior	_buffCreature;
		//마우스가 눌렸는지 여부
		protected bool					_isMouseDown;

		protected DialogPopup			_dialogPopup;
		SoundSource						_dungeonGgmSoundSource;


		#region Battle Timer
		protected bool					_isStartTimer;								//배틀 타이머 시작 여부
		protected float					_startTime;									//배틀 타이머 시작 시간
		protected float					_unFocusTime = 0;							//백그라운 돌린 시간
		protected int					_battleTime = 30;							//배틀 타이머 시간
		protected int					_limitBattleTime;							//배틀 타이머 리미트 시간
		Stopwatch _unFocusTimeStopWatch = new Stopwatch();
		#endregion

		#region OpponentTimer
		protected bool					_isStartOpponentTimer = false;			//상대 유저 제한 시간
		protected float					_startTimeOpponent = 0;					// 상대 유저 제한 시간 시작 시간
		protected float					_processTimeOpponent = 0;				// 상대 유저 제한 처리 시간
		#endregion

		#region Syncing
		protected bool					_isNeedToSendSimpleSnapShot = false; // PvP 동기화 데이터 전송이 필요한 여부
		protected bool					_isDisconnectOpponent = false;		// 대전 상대와 연결이 끊겼는지 여부
		protected bool					_isReceivePvPResultPacket = false;		// PvP 결과 수신 여부
		protected bool					_isCompleteSimpleSnapShot = false;		// PvP 동기화 완료 여부
		bool							_isOutOfSkillScope = true;					    // 타일밖에 스킬이 있는지 여부
		#endregion

		protected CreatureActivatior    _freindCreature;						//새로운 아군 캐릭터		
		bool							_isInitPauseToggle;						//처음 시작때 일시정지인지 아닌지
		bool							_isPause;								//PVP 일시정지할때 사용
		bool							_isSpeechWait;							//캐릭터 대기 멘트용
		float							_startSpeechWaitTime;					//캐릭터 대기 시작 시간
		float							_speechWaitTime;						//캐릭터 대기 시간
		protected bool					_isHaveToRestart;						//배틀 다시 시작
		List<int>						_skillTargetIds;
		protected float					_opponentWaitTime;						//상대 유저의 시간 제약

		#region unity event functions
		void OnApplicationQuit()
		{
			if (GameHandler.data.isReadyToStartGame)
				GameHandler.data.SaveGameData();

			if(GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.TutorialDungeon)
				GSingleton<StorageGameOption>.instance.Save();
		}

		void OnApplicationFocus(bool focusStatus)
		{
			//백스펙스의 특성때문에 백그라운드를 갔다 올 경우 타이머가 다 지나있다.. 넉넉하게 10초로 펜싱을 쳐줄수 밖에 없음
			if (focusStatus)
			{
				if (_unFocusTimeStopWatch.IsRunning)
				{
					_unFocusTimeStopWatch.Stop();
					_unFocusTime = (int)_unFocusTimeStopWatch.Elapsed.TotalSeconds;
					_unFocusTimeStopWatch.Reset();
				}



				if (GameHandler.data.regionType == RegionType.BattleField && GameHandler.data.combatState != CombatState.Result && !Application.isEditor)
				{
					if (_unFocusTime > 10f)
					{
						_isHaveToRestart = true;
						GameHandler.dungeonUI.OpenPvPFocusOutPopup();
					}
				}

			}
			else
			{

				if (GameHandler.data.regionType == RegionType.BattleField)
				{
					_unFocusTimeStopWatch.Reset();
					_unFocusTimeStopWatch.Start();
					_unFocusTime = 0;
				}

				//던전 진입이 완료되면 저장
				if (GameHandler.data.isReadyToStartGame)
				{
					GameHandler.data.SaveGameData();

					if (GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.TutorialDungeon)
						GSingleton<StorageGameOption>.instance.Save();
				}
				GameHandler.dungeonUI.ForciblyOpenMenuPopup();
			}
		}

		protected void OnDestroy()
		{
			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.TutorialDungeon)
				GSingleton<StorageGameOption>.instance.Save();

			Util.LOG.SaveLogFile();
		}
		#endregion

		#region monobehaviour event functions
		protected void Awake()
		{
			Util.LOG.ClearLogFile();

			GameHandler.data.isOriginMultiTouchEnabled = UnityEngine.Input.multiTouchEnabled;
			UnityEngine.Input.multiTouchEnabled = false;
			GameHandler.rule.Initialize();
			GameHandler.data.dungeonProcessor = this;
		}

		void Start()
		{
			if (Initialize())
				LoadingGame();
		}

		protected void Update()
		{
			if (true == UnityEngine.Input.GetMouseButtonDown(0))
				_isMouseDown = true;

			if (true == UnityEngine.Input.GetMouseButtonUp(0))
				_isMouseDown = false;
		}

		void FixedUpdate()
		{
			UpdateCreatureSelect();
			UpdateMouseMove();
			UpdateTileSelect();
			UpdateSpeechWaitTimer();
			UpdateBattleTimer();
			UpdateOpponentTimer();
		}

		void LateUpdate()
		{
			UpdateBloodArenaTimer();
		}

		#endregion

		#region game progress functions
		bool Initialize()
		{
			_dialogPopup = MonoSingleton<DialogPopup>.instance;
			_dungeonGgmSoundSource = GameObject.Find("BGM").GetComponent<SoundSource>();
			bool isNormalInitDungeonData = GameHandler.data.InitDungeonData();
			if (!isNormalInitDungeonData)
			{
#if UNITY_ANDROID || UNITY_IOS
				if (CreaturesConfig.MarketPlatform == MarketPlatform.PG)
					YcAccount.YcLogout();
				else if (CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
					MJAccount.MJLogout();
				else
					NetSingleton<GameNetHandler_Clone>.instance.ReStartGame();
#endif
				return false;
			}

			if (!GameHandler.data.IsHaveSaveData())
				GameHandler.dungeon.CreateDungeonBackground();

			GameHandler.direction.Initialize();
			GameHandler.skillEffect.Initialize();

			string bgmName = TableDungeon.GetDungeonBgmName(GameHandler.data._currentDungeonNo);
			AudioClip changeBGM = (AudioClip)ResourceLoader.LoadResource("DungeonBGM/", "" + bgmName + ".ogg", typeof(AudioClip));
			_dungeonGgmSoundSource._audioSource.clip = changeBGM;
			GSingleton<SoundManager>.instance.CheckSoundState(_dungeonGgmSoundSource, false);
			GSingleton<SoundManager>.instance.AddSoundSource(_dungeonGgmSoundSource, SoundCategory.BgmDungeon);
			GSingleton<StorageDungeon>.instance.isOpenPostDungeonDialog = false;

			return true;
		}

		void LoadingGame()
		{
			GameHandler.dungeonUI.OpenView();

			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.StoryDungeon ||
				GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon ||
				GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ChallengeArenaDungeon ||
				GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ChallengeTowerDungeon)
			{
				GameHandler.dungeonUI.ResetTopLayoutInfomation(GameHandler.data.areaCount);
				GameHandler.dungeonUI.SetContinueDungeonFunc(ContinueDungeon);
			}

			GameHandler.combat._changeCombatStateFunc = ChangeCombatState;
			GameHandler.dungeonUI._directRunPlayerAI = DirectRunPlayerAI;
			GameHandler.direction._onCompleteMoveAreaFunc = OnCompleteMoveArea;
			GameHandler.direction._onCompleteBigBossApeear = OnCompleteBigBossApeear;
			GameHandler.direction._aiProcessDelegate = AIProcessDelegate;

			GameHandler.dungeonUI.OpenAutoLoopSystemPopup();
			if(GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.TutorialDungeon &&
				GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.ReplayDungeon)
				GameHandler.dungeonUI.ApplyAutoSpeed();
			GameHandler.dungeonUI.ShowAutoButton(GameHandler.direction.uiValue._setTopUITweenTime);

			_battleTime = _limitBattleTime = TableInitData.GetTurnLimitTime(1);
			
			if (GameHandler.data.isPvPReconnectGame)
				StartCoroutine(LoadingGameCoroutineByContinue());
			else if (!PreDungeonDialogue(() => RunLoadingGame())) RunLoadingGame();
		}

		void RunLoadingGame()
		{
			StartCoroutine(LoadingGameCoroutine());
		}

		protected virtual IEnumerator LoadingGameCoroutine()
		{
			//이부분은 재굿을 했을 경유를 위한 예외처리
			if (GSingleton<StorageDungeon>.instance.IsHaveSaveData())
			{
				GameHandler.data.isContinuGameBySaveFile = true;
				GameHandler.creature.CreateSaveCreaturesInGame();
				GameHandler.dungeon.CreateTileObjectFromSaveFile();
				GameHandler.dungeonUI.RunAcquireDirection(ResDirectionType.All);
				yield return new WaitForSeconds(1f);
			}
			else
			{
				//적, 아군의 기본 Appear Animation
				GameHandler.creature.CreatePlayerCreatureInGame();
				yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);
				GameHandler.creature.CreateEnemyCreaturesInStoryDungeon();
				GameHandler.data.blueTeamCreatures[0].AppearTalkBox();
				yield return new WaitForSeconds(0.15f);
				GameHandler.data.redTeamCreatures[0].AppearTalkBox();
				if (GameHandler.data.regionType == RegionType.Hard || GameHandler.data.regionType == RegionType.Hell)
				{
					for (int i = 0; i < GameHandler.data.redTeamCreatures.Count; i++)
						GameHandler.data.redTeamCreatures[i].GetCreatureskill().DirectChargeSkillEnergy(true);
				}

				if (GameHandler.data.GetAreaType() != AreaType.BigBoss && GameHandler.data.GetAreaType() != AreaType.RaidBoss)
					GameHandler.dungeon.CreateDungeonObject();
				_freindCreature = GameHandler.creature.CreateFreindCreature();
				yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);
				if (GameHandler.data.GetAreaType() == AreaType.BigBoss || GameHandler.data.GetAreaType() == AreaType.RaidBoss)
				{
					while (!GameHandler.direction.isCompleteBossApeear)
						yield return null;
				}
			}

			//Order와 관련된 아군 또는 적 스킬은 실행
			CreatureSkill.UseLeaderSkillForTeam(TeamEnum.None);
			CreatureSkill.UseGuildAbilitySkillMyTeam();

			GameHandler.data.ApplyBuyingBuffSkillForPlayerCreature();

			if (!GSingleton<StorageDungeon>.instance.IsHaveSaveData())
			{
				float waitTime = GameHandler.dungeon.UseDungeonReverseElementalSkill(-1);
				yield return new WaitForSeconds(waitTime * 0.7f);
				if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.StoryDungeon)
				{
					bool isOppositeElemental = false;
					for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; i++)
					{
						if (GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().isOppositeElemental)
						{
							isOppositeElemental = true;
							break;
						}
					}
					if (isOppositeElemental && !GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstMoveRestriction))
					{
						yield return new WaitForSeconds(0.25f);
						MonoSingleton<DialogPopup>.instance.LoadDialog("FirstMoveRestriction_001");
						MonoSingleton<DialogPopup>.instance.OpenDialogBox(isPause: false);
						while (MonoSingleton<DialogPopup>.instance.isOpen)
							yield return null;
						GSingleton<StorageScenario>.instance.CompleteTutorial(TutorialNo.FirstMoveRestriction);
					}
				}
			}

			if (GSingleton<StorageDungeon>.instance.IsHaveSaveData())
			{
				if (GameHandler.creature.CheckDeadPlayerCreatures())
				{
					GameHandler.data.resultState = ResultState.Defeat;
					ChangeCombatState(CombatState.Result);
					yield break;
				}
				else if (GameHandler.creature.CheckDeadEnemyCreatures())
				{
					//챌린지 아레나의 경우 다음 웨이브로 보내줌
					if (GameHandler.data.regionType == RegionType.ChallengeArena)
						GameHandler.data.resultState = ResultState.GoNextWave;
					else if (GameHandler.data.regionType != RegionType.BattleField)
					{
						if (GameHandler.data.isLastArea)
							GameHandler.data.resultState = ResultState.Victory;
						else
							GameHandler.data.resultState = ResultState.GoNextArea;
					}

					ChangeCombatState(CombatState.Result);
					yield break;
				}
			}
			ChangeCombatState(CombatState.StartGame);
		}

		void StartGame()
		{
			GameHandler.dungeonUI.StartGameShowUICoroutine(GameHandler.direction.uiValue._setTopUITweenTime);
			if (GameHandler.data.isPvPReconnectGame)
				StartCoroutine(StartGameReconnectCoroutine());
			else
				StartCoroutine(StartGameCoroutine());
			GameHandler.dungeon.FadeInTileGrid();
		}

		protected virtual IEnumerator LoadingGameCoroutineByContinue()
		{
			yield return null;
		}

		protected virtual IEnumerator StartGameCoroutine()
		{
			if (GameHandler.data.GetAreaType() == AreaType.Blitz)
				GameHandler.data.currentTeam = GameHandler.data.enemyTeam;

			//Cashing 한 데이터 임시 저장소
			if (!GSingleton<StorageDungeon>.instance.IsHaveSaveData())
				GameHandler.data.InitializeSaveCashingData();

			if (GameHandler.data.isContinueGameByAllDie)
			{
				GameHandler.direction.RevivePlayerCreature();
				GameHandler.data.isReadyToStartGame = true;
				yield break;
			}


			//게임 시작!
			GameHandler.direction.ShowAnimationText(AnimTextType.StartGame);
			yield return new WaitForSeconds(GameHandler.direction.textValue._startGameTextTime);

			//필드 스킬이 존재하는지 여부
			bool isExistFieldSkill = GameHandler.direction.PrintFieldSkillWarning();
			if (isExistFieldSkill)
			{
				yield return new WaitForSeconds(GameHandler.direction.textValue._fieldSkillWarningTextTime);
				//필드 스킬 범위 표시
				GameHandler.dungeon.ShowFieldSkillRange();
				yield return new WaitForSeconds(GameHandler.direction.skillValue._showFieldSkillRangeTime);
				GameHandler.skillEffect.HideAllSkillRangeMark(true);
			}

			if (GameHandler.data.GetAreaType() == AreaType.Blitz)
			{
				//블리츠 적 공격 경고!
				GameHandler.direction.ShowAnimationText(AnimTextType.Blitz);
				yield return new WaitForSeconds(1.5f);
			}

			if (GameHandler.data.playerTeam == GameHandler.data.currentTeam)
				GameHandler.direction.ShowAnimationText(AnimTextType.PlayerTurn);
			else
				GameHandler.direction.ShowAnimationText(AnimTextType.EnemyTurn);

			yield return new WaitForSeconds(GameHandler.direction.textValue._setTeamTurnTextTime);
			//현재 팀의 화살표 올려주기
			CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();

			if (GameHandler.data.playerTeam == GameHandler.data.currentTeam)
				ChangeCombatState(CombatState.SelectTile);
			else
				ChangeCombatState(CombatState.AISkill);

			GameHandler.data.isReadyToStartGame = true;
		}

		protected virtual IEnumerator StartGameReconnectCoroutine()
		{
			yield return null;
		}

		void UpdateCreatureSelect()
		{
			//리피틴 기능을 사용
			if (GSingleton<StorageUser>.instance.IsRepetitionBattle)
				return;

			if (GameHandler.dungeonUI.IsOpenPvPMacroPopup())
				return;

			if (GameHandler.dungeonUI.isOpenDungeonChatView)
				return;

			if (false == _isMouseDown)
				return;

			if (null != _pickedCreature)
				return;

			if (GameHandler.data.combatState != CombatState.SelectTile)
				return;

			if (GameHandler.data.isCastingSkill)
				return;

			if (GameHandler.data.currentTeam == TeamEnum.RedTeam) //Red팀은 블러드 아레나 시청할때 선택 하지 못하도록 한다.
			{
                if (GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.ArenaDungeon && GameHandler.data.isEnemyAIMode) //아레나가 아니고 시청
                    return;
			}
			
			//튜토리얼의의 특수처리
			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon)
			{
				if (GameHandler.tutorial.tutorialState == TutorialState.PreprareUseSkill || GameHandler.tutorial.tutorialState == TutorialState.AfterUseSkill)
					return;
			}

			if (null != GameHandler.dungeonUI.inGameMenuPopup && GameHandler.dungeonUI.inGameMenuPopup.isOpen)
				return;


			if (Util.Raycast.RayCastTagObject("Tile", 1000f, ref _pickedTile) == false)
				return;

			if (_pickedTile._attribute == TileAttr.Creature || _pickedTile._attribute == TileAttr.BigBoss)
			{
				//타일 속성이 크리처인데 적의 크리처가 연결되지 않은 경우는 처리 중지
				if (null == _pickedTile._linkedCreature)
					return;

				//출동 할수 있는 상황이 아닌 경우는 처리하지 않음
				if (false == _pickedTile._linkedCreature.IsMoveableSituation())
					return;

				//팀이 다른 경우 처리하지 않음
				if (GameHandler.data.currentTeam != _pickedTile._linkedCreature.GetCreatureGameData().teamSide)
					return;

				GameHandler.dungeonUI.ClosePvPMacroPopup();

				_pickedCreatureOld = _pickedCreature;
				_pickedCreature = _pickedTile._linkedCreature;

				StopSpeechWaitTimer();

				if (null != _pickedCreatureOld)
					_pickedCreatureOld.GetCreatureskill().StopPortraitAnimation();

				//튜토리얼의의 특수처리
				if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon && null != GameHandler.tutorial.tutorialTargetCreature)
				{
					if (_pickedCreature != GameHandler.tutorial.tutorialTargetCreature)
					{
						_pickedCreature = null;
						return;
					}
				}

				_pickedCreature.GetCreatureskill().RunPortraitAnimation();
				TileHandler.ShowMovableMark(_pickedCreature, true);
				GameHandler.direction.ShowCurrentTileMark(_pickedTile, true);
				_pickedCreature.GetAttackArrow().GetChildSortingLayer().UpdateSortingLayer("CreatureSelected");

				ChangeCombatState(CombatState.MoveMouse);
			}
		}

		void UpdateMouseMove()
		{
			//리피틴 기능을 사용
			if (GSingleton<StorageUser>.instance.IsRepetitionBattle)
				return;

			if (false == _isMouseDown || null == _pickedCreature)
				return;

			if (GameHandler.data.combatState != CombatState.MoveMouse)
				return;

			Vector3 tempPos = Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
			tempPos.y += GameHandler.direction.creatureValue._selectHeight;
			_pickedCreature.transform.position = tempPos;

			if (Util.Raycast.RayCastTagObject("Tile", 1000f, ref _mousePickedTile))
			{
				if (_mousePickedTileOld == _mousePickedTile)
					return;

				bool isProcessExpect = false;

				if (TileHandler.IsMoveableTile(_pickedCreature, _mousePickedTile))
				{
					if (true == _pickedCreature.GetCreatureGameData().isOppositeElemental)
					{
						if (TileHandler.IsMoveableTile(_mousePickedTile._tileId, _pickedCreature.moveableTileIds) &&
							null != _mousePickedTileOld)
						{
							if (_pickedCreature.GetCreatureGameData().tileIndexArray[0] != _mousePickedTileOld._tileId)
								_mousePickedTileOld.EnableMoveableMark(true);

							GameHandler.direction.ShowSelectedTileMark(_mousePickedTile, true);
							ShowExpectCombat(_pickedCreature, _mousePickedTile);
							isProcessExpect = true;
						}
					}
					else
					{
						if (null != _mousePickedTileOld)
						{
							if (_pickedCreature.GetCreatureGameData().tileIndexArray[0] != _mousePickedTileOld._tileId)
								_mousePickedTileOld.EnableMoveableMark(true);

							GameHandler.direction.ShowSelectedTileMark(_mousePickedTile, true);
							ShowExpectCombat(_pickedCreature, _mousePickedTile);
							isProcessExpect = true;
						}
					}
				}
				else
				{
					//이동 경로가 아니면 이펙트를 없애준다
					GameHandler.direction.ShowSelectedTileMark(_mousePickedTile, false);
					GameHandler.direction.HideAllTargetMark();
					GameHandler.damage.HideExpectCombatDataFont();

					CreatureAttackArrow.StopArrowAnimationCurrentTeam();
					GameHandler.damage.HideExpectCombatDataFont();
				}

				_mousePickedTileOld = _mousePickedTile;

				if (_pickedCreature.GetCreatureskill().isCharged)
				{
					_pickedCreature.GetCreatureskill().HideChargingSkillRange();

					if(isProcessExpect)
						GameHandler.skillEffect.ShowAttackerChargedSkillRangeDirection(_pickedCreature, _mousePickedTile._tileId, _pickedCreature.GetCreatureskill().skillId);
				}

				TileHandler.ShowMovableMark(_pickedCreature, true);
				_mousePickedTile.EnableMoveableMark(false);
			}
			else
			{
				if (null == _mousePickedTileOld)
					return;

				_mousePickedTileOld = null;

				if (_pickedCreature.GetCreatureskill().isCharged)
					_pickedCreature.GetCreatureskill().HideChargingSkillRange();

				GameHandler.direction.ShowSelectedTileMark(_mousePickedTile, false);

				if (_pickedCreature.GetCreatureGameData().tileIndexArray[0] != _mousePickedTile._tileId)
					_mousePickedTile.EnableMoveableMark(true);

				GameHandler.direction.HideAllTargetMark();
				GameHandler.damage.HideExpectCombatDataFont();

				CreatureAttackArrow.StopArrowAnimationCurrentTeam();
				GameHandler.damage.HideExpectCombatDataFont();
			}
		}

		void UpdateTileSelect()
		{
			//리피틴 기능을 사용
			if (GSingleton<StorageUser>.instance.IsRepetitionBattle)
				return;

			if (true == _isMouseDown || null == _pickedCreature)
				return;

			if (GameHandler.data.combatState != CombatState.MoveMouse)
				return;

			if (Util.Raycast.RayCastTagObject("Tile", 1000f, ref _selectedTile) && TileHandler.IsMoveableTile(_pickedCreature, _selectedTile))
			{
				if (_pickedCreature.GetCreatureGameData().isOppositeElemental || _pickedCreature.situation == Situation.MovePenalty)
				{
					if (!TileHandler.IsMoveableTile(_selectedTile._tileId, _pickedCreature.moveableTileIds))
					{
						CancelTileSelect();
						return;
					}
				}

				bool isTargetTileClear = true;

				//튜토리얼의의 특수처리
				if (GameHandler.tutorial.tutorialTargetTile != -1 && _selectedTile._tileId != GameHandler.tutorial.tutorialTargetTile)
					isTargetTileClear = false;

				if (isTargetTileClear)
				{
					//튜토리얼의의 특수처리
					if (GameHandler.tutorial.tutorialTargetTile != -1)
					{
						GameHandler.tutorial.CloseTutorialHelpText();
						GameHandler.tutorial.HideTutorialArrow();
						GameHandler.tutorial.HideTutorialFinger();
						GameHandler.tutorial.tutorialTargetCreature = null;
						GameHandler.tutorial.tutorialTargetTile = -1;
					}

					TileHandler.ShowMovableMark(null, false);
					GameHandler.direction.HideAllTargetMark();
					GameHandler.damage.HideExpectCombatDataFont();

					//타일 정보 저장
					GameHandler.direction.ShowCurrentTileMark(_pickedTile, false);
					GameHandler.direction.ShowSelectedTileMark(_mousePickedTile, false);
					_pickedCreature.UpdateSortingLayer();

					_pickedCreature.GetCreatureskill().StopPortraitAnimation();
					_pickedCreature.GetCreatureskill().HideSkillRange();
					CreatureAttackArrow.StopArrowAnimationCurrentTeam();

					if (GameHandler.data.regionType == RegionType.BattleField)
						ChangeCombatState(CombatState.MovePvP);
					else
						ChangeCombatState(CombatState.Move);
					return;
				}
			}

			CancelTileSelect();
		}

		void CancelTileSelect()
		{
			if (_pickedCreature.GetCreatureskill().isCharged)
				_pickedCreature.GetCreatureskill().HideChargingSkillRange();

			//튜토리얼의의 특수처리
			if (GameHandler.tutorial.tutorialTargetTile != -1)
			{
				GameHandler.direction.ShowCurrentTileMark(GameHandler.tutorial.tutorialTargetCreature.GetCreatureGameData().tileIndexArray[0], true);
				GameHandler.direction.ShowSelectedTileMark(GameHandler.tutorial.tutorialTargetTile, true);

				if (GameHandler.tutorial.isShowMoveableMark)
					TileHandler.ShowMovableMark(GameHandler.tutorial.tutorialTargetCreature, true);
			}

			TileHandler.ShowMovableMark(null, false);
			GameHandler.direction.HideAllTargetMark();
			GameHandler.damage.HideExpectCombatDataFont();

			//타일 선택 취소, 캐릭터 위치를 다시 초기화 시킨다
			_pickedCreature.ResetPosForCancelTileSelect();
			_pickedCreature.UpdateSortingLayer();
			_pickedCreature.GetCreatureskill().StopPortraitAnimation();
			CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();

			ChangeCombatState(CombatState.SelectTile);
			ResetPickingData();
		}

		IEnumerator AISkillCoroutine()
		{
			if (GameHandler.creature.CheckDeadPlayerCreatures())
			{
				GameHandler.data.resultState = ResultState.Defeat;
				ChangeCombatState(CombatState.Result);
				yield break;
			}
			else if (GameHandler.creature.CheckDeadEnemyCreatures())
			{
				//챌린지 아레나의 경우 다음 웨이브로 보내줌
				if (GameHandler.data.regionType == RegionType.ChallengeArena)
					GameHandler.data.resultState = ResultState.GoNextWave;
				else if (GameHandler.data.regionType != RegionType.BattleField)
				{
					if (GameHandler.data.isLastArea)
						GameHandler.data.resultState = ResultState.Victory;
					else
						GameHandler.data.resultState = ResultState.GoNextArea;
				}

				ChangeCombatState(CombatState.Result);
				yield break;
			}

			bool isRunAISkill = false;

			if (GameHandler.data.currentTeam == GameHandler.data.enemyTeam)
			{
				if (GameHandler.data.redTeamCreatures.Count == 1 &&
					GameHandler.data.redTeamCreatures[0].IsBigBoss())
				{
					CreatureActivatior bigBoss = GameHandler.data.redTeamCreatures[0];
					if (bigBoss.GetCreatureHp() == 0)
						yield break;

					int bigBossSkillIndex = GameHandler.data.bossPattern.currentBigBossPatternData._skillIndex;
					if (bigBossSkillIndex == -1)
					{
						ChangeCombatState(CombatState.AIMove);
						yield break;
					}

					_skillTargetIds = GameHandler.skillFunc.FindSkillRangeTileIndexes(bigBoss, bigBoss.GetCreatureGameData().tileIndexArray[0], bigBoss.GetCreatureskill().skillId);
					List<CreatureActivatior> targets = GameHandler.skillFunc.FindSkillTargets(bigBoss, _skillTargetIds, bigBoss.GetCreatureskill().skillId);

					if (targets.Count == 0 && _skillTargetIds.Count == 4)
					{
						_isOutOfSkillScope = true;

						for (int i = 0; i < bigBoss.GetCreatureGameData().tileIndexArray.Length; i++)
						{
							if (!_skillTargetIds.Exists(x => x == bigBoss.GetCreatureGameData().tileIndexArray[i]))
							{
								_isOutOfSkillScope = false;
								break;
							}
						}

						if (_isOutOfSkillScope)
						{
							ChangeCombatState(CombatState.AIMove);
							yield break;
						}
					}

					bigBoss.GetCreatureskill().ShowSkillRange(true);
					yield return new WaitForSeconds(1f);

					bigBoss.GetCreatureskill().HideSkillRange();
					bigBoss.GetCreatureskill().SetCreatureSkillIndex(bigBossSkillIndex);
					bigBoss.GetCreatureskill().UseActiveSkill(SkillUserType.AI);
					while (bigBoss.GetCreatureskill().isProcessingSkill())
						yield return null;

					yield return new WaitForSeconds(GameHandler.direction.skillValue._skillSerialDelay);
				}
				else if (GameHandler.data.regionType == RegionType.ChallengeArena ||
					GameHandler.data.regionType == RegionType.Hard || 
					GameHandler.data.regionType == RegionType.Hell || 
					GameHandler.data.regionType == RegionType.BattleField)
				{
					if (GameHandler.data.isEnemyAIMode)
						isRunAISkill = true;
				}
				else
				{
					isRunAISkill = GameHandler.rule._isEnableSkillAIForSingle;
				}
			}
			else if (GameHandler.data.isPlayerAIMode)
				isRunAISkill = true;

			//차지 스킬을 사용했는지 여부, 차지스킬 서로 먼저 사용 하게 하던, 수행 하는 횟수는 한번으로 끝내자
			bool isChargeSkillUsed = false;
			if (null != _chargedCreature)
				isChargeSkillUsed = true;

			//실제 AI 스킬 체크
			if (isRunAISkill)
			{
				List<CreatureActivatior> usableSkillCreatureList = GameHandler.data.GetUseableSkillCreatureList(GameHandler.data.currentTeam);

				for (int i = 0; i < usableSkillCreatureList.Count; i++)
				{
					if (false == GameHandler.aiHandler.IsUseableSkillForAI(usableSkillCreatureList[i]))
						continue;

					if (usableSkillCreatureList[i].GetCreatureskill().skillActiveType == ActiveType.Charge)
					{
						if (true == isChargeSkillUsed)
							continue;

						isChargeSkillUsed = true;
						_chargedCreature = usableSkillCreatureList[i];
					}

					usableSkillCreatureList[i].GetCreatureskill().ShowSkillRange(true);
					yield return new WaitForSeconds(0.5f);
					usableSkillCreatureList[i].GetCreatureskill().HideSkillRange();
					usableSkillCreatureList[i].GetCreatureskill().UseActiveSkill(SkillUserType.AI);
					while (usableSkillCreatureList[i].GetCreatureskill().isProcessingSkill())
						yield return null;

					if (i + 1 < usableSkillCreatureList.Count &&
						usableSkillCreatureList[i + 1].GetCreatureskill().skillActiveType != ActiveType.Charge &&
						GameHandler.aiHandler.IsUseableSkillForAI(usableSkillCreatureList[i + 1]))
					{
						yield return new WaitForSeconds(GameHandler.direction.skillValue._skillSerialDelay);
					}
				}
			}

			ChangeCombatState(CombatState.AIMove);
		}

		void AILogic()
		{
			if (GameHandler.creature.CheckDeadPlayerCreatures())
			{
				GameHandler.data.resultState = ResultState.Defeat;
				ChangeCombatState(CombatState.Result);
				return;
			}
			else if (GameHandler.creature.CheckDeadEnemyCreatures())
			{
				if (GameHandler.data.regionType == RegionType.ChallengeArena)
					GameHandler.data.resultState = ResultState.GoNextWave;
				else if (GameHandler.data.regionType != RegionType.BattleField)
				{
					if (GameHandler.data.isLastArea)
						GameHandler.data.resultState = ResultState.Victory;
					else
						GameHandler.data.resultState = ResultState.GoNextArea;
				}

				ChangeCombatState(CombatState.Result);
				return;
			}

			GameHandler.direction.HideAllTargetMark();

			AIResult aiResult = new AIResult(null, -1);

			if (null != _chargedCreature)
			{
				GameHandler.aiHandler.FindTileIdForChargedSkill(_chargedCreature);

				if (-1 != GameHandler.aiHandler.chargedCreatureTargetTileId)
				{
					_pickedCreature = _chargedCreature;
					_selectedTile = GameHandler.data.GetTileInfo(GameHandler.aiHandler.chargedCreatureTargetTileId);

					_chargedCreature = null;
					GameHandler.aiHandler.chargedCreatureTargetTileId = -1;

					return;
				}
				else
				{
					aiResult = GameHandler.aiHandler.ProcessAI();
					_pickedCreature = aiResult._creature;
					_selectedTile = GameHandler.data.GetTileInfo(aiResult._tileId);
					_chargedCreature = null;
					GameHandler.aiHandler.chargedCreatureTargetTileId = -1;

					return;
				}
			}
			else
			{
				aiResult = GameHandler.aiHandler.ProcessAI();
				_pickedCreature = aiResult._creature;
				_selectedTile = GameHandler.data.GetTileInfo(aiResult._tileId);
			}
		}

		IEnumerator AIMoveCoroutine()
		{
			if (GameHandler.data.GetAreaType() == AreaType.RaidBoss && GameHandler.data.currentTeam == TeamEnum.RedTeam)
			{
				_pickedCreature = GameHandler.data.redTeamCreatures[0];

				switch (_pickedCreature.nextTileId)
				{
					case 16:
						_selectedTile = GameHandler.data.GetTileInfo(_pickedCreature.GetCreatureGameData().tileIndexArray[0]);
						StartCoroutine(ShowMoveMarkCoroutine());
						yield return new WaitForSeconds(GameHandler.direction.combatValue._aiPostDelayTime);
						ChangeCombatState(CombatState.RunChargedSkill);
						yield break;

					case 17:
						AILogic();
						break;

					default:
						_selectedTile = GameHandler.data.GetTileInfo(_pickedCreature.nextTileId);
						break;
				}
			}
			else
			{
				AILogic();
			}


			//보드에서 옮길 수 있는 크리처가 하나도 없을 때 턴을 넘어간다
			if (null == _pickedCreature || null == _selectedTile)
			{
				if (GameHandler.creature.CheckDeadPlayerCreatures() || GameHandler.creature.CheckDeadEnemyCreatures())
				{
					ChangeCombatState(CombatState.CheckAreaClear);
					yield break;
				}

				ChangeCombatState(CombatState.Stay);
				yield break;
			}

			StartCoroutine(ShowMoveMarkCoroutine());
			yield return new WaitForSeconds(GameHandler.direction.combatValue._aiPostDelayTime);

			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ArenaDungeon)
			{
				ChangeCombatState(CombatState.MovePvP);
			}
			else if (_pickedCreature.IsBigBoss() && _pickedCreature.GetCreatureGameData().tileIndexArray[0] != _selectedTile._tileId)
			{
				//점프하는 스킬은 보드에 배치된 타일에 맞게 이동타일을 다시 체크해야 한다. 일반 포메이션 타입이랑 체크가 다르다.
				ChangeCombatState(CombatState.Jump);
			}
			else
			{
				ChangeCombatState(CombatState.Move);
			}
		}

		IEnumerator ShowMoveMarkCoroutine()
		{
			TileHandler.ShowMovableMark(_pickedCreature, true);
			GameHandler.direction.ShowCurrentTileMark(_pickedCreature.GetCreatureGameData().tileIndexArray[0], true);
			if (_pickedCreature.IsBigBoss())
			{
				GameHandler.direction.ProducePreviousTileMarkForAI(GameHandler.data.GetBigBossTilePos(_selectedTile._tileId));
			}
			else
			{
				GameHandler.direction.ProducePreviousTileMarkForAI(_selectedTile.transform.position);
			}
			yield return new WaitForSeconds(GameHandler.direction.combatValue._aiPostDelayTime);

			TileHandler.ShowMovableMark(null, false);
			GameHandler.direction.StopProducePreviousTileMarkForAI();
			GameHandler.direction.ShowCurrentTileMark(_selectedTile, false);
			GameHandler.direction.ShowSelectedTileMark(_selectedTile, true);

			CreatureAttackArrow.StopArrowAnimationCurrentTeam();
		}

		IEnumerator CreatureStay_SamePlaceCoroutine()
		{
			GameHandler.damage.PrintWarningText(Vector3.zero, "BattleError_Nomove", new Color(1f, 1f, 0f, 1f), 3f, 26);
			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ArenaDungeon)
			{
				if (GameHandler.data.currentTeam == GameHandler.data.playerTeam)
				{
					SEND_MoveCommand(creatures.Command.CommandType.STAY);
				}
				else if (GameHandler.data.isEnemyAIMode)
				{
					SEND_MoveCommand(creatures.Command.CommandType.STAY);
				}
			}
			
			yield return new WaitForSeconds(3f);

			ChangeCombatState(CombatState.RunChargedSkill);
		}

		IEnumerator RaidBigBossStay_SamePlace()
		{
			yield return new WaitForSeconds(1f);
			ChangeCombatState(CombatState.RunChargedSkill);
		}

		IEnumerator PvPEnemyMoveCoroutine()
		{
			TileHandler.ShowMovableMark(_pickedCreature, true);
			CreatureGameData pickedcreatureGameData = _pickedCreature.GetCreatureGameData();
			//타일 정보 저장
			GameHandler.direction.ShowCurrentTileMark(pickedcreatureGameData.tileIndexArray[0], true);

			//움직이기 전에 준비 시간
			yield return new WaitForSeconds(GameHandler.direction.combatValue._aiPreDelayTime);

			//움직일 타일을 찾을 표시
			GameHandler.direction.ProducePreviousTileMarkForAI(_selectedTile.transform.position);
			yield return new WaitForSeconds(GameHandler.direction.combatValue._aiPostDelayTime);

			TileHandler.ShowMovableMark(null, false);
			GameHandler.direction.StopProducePreviousTileMarkForAI();
			GameHandler.direction.ShowCurrentTileMark(_selectedTile, false);
			GameHandler.direction.ShowSelectedTileMark(_selectedTile, true);

			ChangeCombatState(CombatState.Move);
		}

		protected IEnumerator CreatureMoveCoroutine()
		{
			_pickedCreature.Move(_selectedTile, false);

			//아군 필드 오브젝트 사용 체크
			yield return new WaitForSeconds(_pickedCreature.UpdateConsumableObjectSkill(_selectedTile, false));
			yield return new WaitForSeconds(_pickedCreature.UpdateConsumableObjectSkill(_selectedTile, true));

			//없엘 필요없이 계속 움직이기 위해 mark를 보여준다. 새로 갱신할때 없엔다.
			GameHandler.direction.ShowSelectedTileMark((Tile)null, false);

			yield return new WaitForSeconds(GameHandler.direction.combatValue._fingerDelay);

			ChangeCombatState(CombatState.RunChargedSkill);
		}

		protected IEnumerator CreatureJumpCoroutine()
		{
			List<CreatureActivatior> knockBackTargets = new List<CreatureActivatior>();
			TileHandler.GetKnockbackTargetByJump(_pickedCreature, _selectedTile._tileId, ref knockBackTargets);

			if (_pickedCreature.IsBigBoss())
			{
				for (int i = 0; i < 4; ++i)
					GameHandler.data.SetTileInfo(_pickedCreature.GetCreatureGameData().tileIndexArray[i], TileAttr.Empty, null);

				GameHandler.data.SetTileInfo(_selectedTile._tileId, TileAttr.BigBoss, _pickedCreature);
				GameHandler.data.SetTileInfo(_selectedTile._tileId + 1, TileAttr.BigBoss, _pickedCreature);
				GameHandler.data.SetTileInfo(_selectedTile._tileId + GameHandler.data.tileXCount, TileAttr.BigBoss, _pickedCreature);
				GameHandler.data.SetTileInfo(_selectedTile._tileId + 1 + GameHandler.data.tileXCount, TileAttr.BigBoss, _pickedCreature);
			}
			else
			{
				GameHandler.data.SetTileInfo(_pickedCreature.GetCreatureGameData().tileIndexArray[0], TileAttr.Empty, null);
				GameHandler.data.SetTileInfo(_selectedTile._tileId, TileAttr.BigBoss, _pickedCreature);
			}

			float jumpUpDownTime = _pickedCreature.Jump(_selectedTile._tileId, true);
			yield return new WaitForSeconds(jumpUpDownTime);

			for (int i = 0; i < knockBackTargets.Count; i++)
				knockBackTargets[i].Knockback(GameHandler.dungeon.GetRandomEmptyTile(), AttackDir.Start, -1);
			yield return new WaitForSeconds(GameHandler.direction.skillValue._knockbackTime);

			for (int i = 0; i < knockBackTargets.Count; i++)
			{
				if (_pickedCreature.IsBigBoss())
				{
					for (int arridx = 0; arridx < 4; arridx++)
					{
						if (_pickedCreature.GetCreatureGameData().tileIndexArray[arridx] == knockBackTargets[i].GetCreatureGameData().tileIndexArray[0])
						{
							knockBackTargets[i].Knockback(GameHandler.dungeon.GetRandomEmptyTile(), AttackDir.Start, -1);
							yield return new WaitForSeconds(GameHandler.direction.skillValue._knockbackTime);
						}
					}
				}

				if (_selectedTile._tileId == knockBackTargets[i].GetCreatureGameData().tileIndexArray[0])
				{
					knockBackTargets[i].Knockback(GameHandler.dungeon.GetRandomEmptyTile(), AttackDir.Start, -1);
					yield return new WaitForSeconds(GameHandler.direction.skillValue._knockbackTime);
				}
			}

			for (int i = 0; i < knockBackTargets.Count; i++)
			{
				int resultDamage = Mathf.FloorToInt(_pickedCreature.GetCreatureGameData().attack * 0.5f);
				knockBackTargets[i].DecreaseHP(resultDamage);
				knockBackTargets[i].SyncHPGauge();
				GameHandler.damage.PrintBigbossJumpDamage(_pickedCreature, knockBackTargets[i], resultDamage);
			}

			//아군 필드 오브젝트 사용 체크
			yield return new WaitForSeconds(_pickedCreature.UpdateConsumableObjectSkill(_selectedTile, false));
			yield return new WaitForSeconds(_pickedCreature.UpdateConsumableObjectSkill(_selectedTile, true));

			GameHandler.direction.ShowSelectedTileMark((Tile)null, false);

			ChangeCombatState(CombatState.RunChargedSkill);
		}

		IEnumerator CheckAreaClearCoroutine()
		{
			if (GameHandler.creature.CheckCreatureHp() > 0)
			{
				//캐릭터가 죽는 연출동안 대기
				int dyingCount = 0;
				int reviveCount = 0;
				float waitTime = 0;

				while (true)
				{
					dyingCount = 0;
					reviveCount = 0;
					for (int i = 0; i < GameHandler.data.dyingCreatures.Count; i++)
						if (GameHandler.data.dyingCreatures[i].dieState == DieState.EndDie)
							dyingCount++;

					for (int i = 0; i < GameHandler.data.reviveCreatures.Count; i++)
						if (GameHandler.data.reviveCreatures[i].dieState == DieState.EndRevive)
							reviveCount++;

					if (dyingCount == GameHandler.data.dyingCreatures.Count &&
						reviveCount == GameHandler.data.reviveCreatures.Count)
					{
						break;
					}

					yield return null;

					waitTime += Time.smoothDeltaTime;
					if (waitTime >= 10f)
						break;
				}
			}

			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon)
			{
				if (GameHandler.tutorial.tutorialState == TutorialState.UseSkill)
				{
					GameHandler.tutorial.tutorialMoveState++;
					if (GameHandler.tutorial.tutorialMoveState >= TutorialMoveState.ThirdMove)
						GameHandler.tutorial.tutorialMoveState = TutorialMoveState.ThirdMove;
				}

				if (GameHandler.tutorial.tutorialState == TutorialState.UseSkill || GameHandler.tutorial.tutorialState == TutorialState.AfterUseSkill)
					yield break;
			}

			if (GameHandler.creature.CheckDeadPlayerCreatures())
			{
				GameHandler.data.resultState = ResultState.Defeat;
				ChangeCombatState(CombatState.Result);
			}
			else if (GameHandler.creature.CheckDeadEnemyCreatures())
			{
				//챌린지 아레나의 경우 다음 웨이브로 보내줌
				if (GameHandler.data.regionType == RegionType.ChallengeArena)
					GameHandler.data.resultState = ResultState.GoNextWave;
				else if (GameHandler.data.regionType != RegionType.BattleField)
				{
					if (GameHandler.data.isLastArea)
						GameHandler.data.resultState = ResultState.Victory;
					else
						GameHandler.data.resultState = ResultState.GoNextArea;
				}

				ChangeCombatState(CombatState.Result);
			}
			else
			{
				ChangeCombatState(CombatState.UpdateFieldSkill);
			}
		}

		IEnumerator UpdateFieldSkillCoroutine()
		{
			float directionTime = 0;
			float directionTimeTotal = 0;

			//본진 상태 업데이트
			directionTime = GameHandler.dungeon.UpdateConstructObjcectSkillByTurn(false);
			if (directionTime > 0)
			{
				yield return new WaitForSeconds(directionTime);
				directionTimeTotal += directionTime;
			}
			directionTime = GameHandler.dungeon.UpdateConstructObjcectSkillByTurn(true);
			if (directionTime > 0)
			{
				yield return new WaitForSeconds(directionTime);
				directionTimeTotal += directionTime;
			}

			if (GameHandler.data.currentTeam == TeamEnum.RedTeam)
			{
				//필드 스킬 사용
				directionTime = GameHandler.dungeon.UseFieldSkill(false);
				if (directionTime > 0)
				{
					yield return new WaitForSeconds(directionTime);
					directionTimeTotal += directionTime;
				}
				directionTime = GameHandler.dungeon.UseFieldSkill(true);
				if (directionTime > 0)
				{
					yield return new WaitForSeconds(directionTime);
					directionTimeTotal += directionTime;
				}
			}

			//필드 스킬 및 본진 연출이 있었다면 추가 대기
			if (directionTimeTotal > 0)
				yield return new WaitForSeconds(GameHandler.direction.skillValue._fieldSkillDamageDealy);

			if (GameHandler.creature.CheckCreatureHp() > 0)
			{
				//캐릭터가 죽는 연출동안 대기
				int dyingCount = 0;
				int reviveCount = 0;
				float waitTime = 0;

				while (true)
				{
					dyingCount = 0;
					reviveCount = 0;
					for (int i = 0; i < GameHandler.data.dyingCreatures.Count; i++)
						if (GameHandler.data.dyingCreatures[i].dieState == DieState.EndDie)
							dyingCount++;

					for (int i = 0; i < GameHandler.data.reviveCreatures.Count; i++)
						if (GameHandler.data.reviveCreatures[i].dieState == DieState.EndRevive)
							reviveCount++;

					if (dyingCount == GameHandler.data.dyingCreatures.Count &&
						reviveCount == GameHandler.data.reviveCreatures.Count)
					{
						break;
					}

					yield return null;

					waitTime += Time.smoothDeltaTime;
					if (waitTime >= 10f)
						break;
				}
			}

			if (GameHandler.creature.CheckDeadPlayerCreatures())
			{
				GameHandler.data.resultState = ResultState.Defeat;
				ChangeCombatState(CombatState.Result);
			}
			else if (GameHandler.creature.CheckDeadEnemyCreatures())
			{
				//챌린지 아레나의 경우 다음 웨이브로 보내줌
				if (GameHandler.data.regionType == RegionType.ChallengeArena)
					GameHandler.data.resultState = ResultState.GoNextWave;
				else if (GameHandler.data.regionType != RegionType.BattleField)
				{
					if (GameHandler.data.isLastArea)
						GameHandler.data.resultState = ResultState.Victory;
					else
						GameHandler.data.resultState = ResultState.GoNextArea;
				}

				ChangeCombatState(CombatState.Result);
			}
			else
			{
				ChangeCombatState(CombatState.ChangeTurn);
			}
		}

		IEnumerator ChangeTurnCoroutine()
		{
			//데이터 초기화
			ResetPickingData();

			GameHandler.damage.HideExpectCombatDataFont();

			//각 타일별로 턴 이펙트 지우기
			GameHandler.direction.DestroyEffectByCreatureTurn();

			if (GameHandler.creature.CheckDeadPlayerCreatures() || GameHandler.creature.CheckDeadEnemyCreatures())
			{
				ChangeCombatState(CombatState.CheckAreaClear);
				yield break;
			}

			if (GameHandler.data.reviveCreatureTileIds.Count > 0)
			{
				float waitTime = 0;
				for (int i = 0; i < GameHandler.data.reviveCreatureTileIds.Count; i++)
				{
					Tile tile = GameHandler.data.GetTileInfo(GameHandler.data.reviveCreatureTileIds[i]);
					if (tile._linkedCreature == null)
						continue;

					if (tile._linkedCreature.GetCreatureGameData().isOppositeElemental)
						waitTime = GameHandler.dungeon.UseDungeonReverseElementalSkill(GameHandler.data.reviveCreatureTileIds[i]);
				}

				yield return new WaitForSeconds(waitTime * 0.7f);
				GameHandler.data.reviveCreatureTileIds.Clear();
			}

			//보스와 관련된 어빌리티 갱신
			if (GameHandler.data.currentTeam != GameHandler.data.playerTeam)
			{
				AreaType areaType = GameHandler.data.GetAreaType();
				if (areaType == AreaType.BigBoss || areaType == AreaType.RaidBoss)
				{
					//보스 패턴 갱신
					if (GameHandler.data.bossPattern.isInitialize)
					{
						CreatureGameData enemyGameData = GameHandler.data.redTeamCreatures[0].GetCreatureGameData();
						bool isPrevEnableBigBossRange = GameHandler.data.bossPattern.isEnableBigBossRage;
						GameHandler.data.bossPattern.UpdatePatternSet(GameHandler.data.redTeamCreatures[0].GetCreatureHp(),
							TableCreature.GetCreatureHP(enemyGameData.creaturedata, true, true, true));
						GameHandler.data.bossPattern.ApplyPatternToBigBoss(GameHandler.data.redTeamCreatures[0]);

						CreatureActivatior bigBoss = GameHandler.data.redTeamCreatures[0];
						CreatureAttackArrow attackArrowScript = bigBoss.GetAttackArrow();
						attackArrowScript.UpdateAttackArrowCount();
						attackArrowScript.UpdateAttackArrowColor();

						if (!isPrevEnableBigBossRange && GameHandler.data.bossPattern.isEnableBigBossRage)
							yield return new WaitForSeconds(GameHandler.direction.textValue._bossRageWarningTextTime);
					}
				}
			}

			//현재팀의 출전XXX스킬 사용 횟수 차한
			CreatureSkill.ChargingSkillEnergyCurrentTeamByTurn();
			//버프 스킬의 턴을 하나 줄인다
			CreatureSkill.UpdateAllBuffDurationByPhase();

			//각 캐릭터별 어택 화살표 초기화
			CreatureAttackArrow.StopArrowAnimationCurrentTeam();

			//HealthGauge Dead Process
			CreatureActivatior.CheckHealthGaugeForDead();

			//현재 팀을 전환하고 어빌리티 스킬을 사용
			GameHandler.data.currentTeam = GameHandler.data.GetCurrentOppositeTeam();

			if (GameHandler.data.currentTeam == TeamEnum.BlueTeam)
			{
				GameHandler.data.phaseCount++;
				GameHandler.dungeonUI.SetPhaseCountLabel(GameHandler.data.phaseCount);

				if (GameHandler.data.gameProcessData.fieldSkillSet != null &&
					GameHandler.data.gameProcessData.fieldSkillSet.ComposeSuddenDeathFieldSkill())
				{
					GameHandler.damage.PrintWarningText(Vector3.zero, "Pvp_Notify_SuddenDeath", new Color(1f, 0f, 0f, 1f), 5f, 24);
					yield return new WaitForSeconds(5.0f);
				}

				GameHandler.dungeon.UpdateFieldSkillTurn();

				//필드 스킬이 존재하는지 여부
				bool isExistFieldSkill = GameHandler.direction.PrintFieldSkillWarning();
				if (isExistFieldSkill)
				{
					yield return new WaitForSeconds(GameHandler.direction.textValue._fieldSkillWarningTextTime);
					//필드 스킬 범위 표시
					GameHandler.dungeon.ShowFieldSkillRange();
					yield return new WaitForSeconds(GameHandler.direction.skillValue._showFieldSkillRangeTime);
					GameHandler.skillEffect.HideAllSkillRangeMark(true);
				}
			}

			if (GameHandler.data.currentTeam == GameHandler.data.playerTeam)
			{
				GameHandler.data.playerTurnCount++;
				GameHandler.dungeonUI.UpdateRaidTrunCount();

				//챌린지 아레나 적 턴 카운트 처리
				if (GameHandler.data.regionType == RegionType.ChallengeArena)
				{
					MonoSingleton<TutorialHandler>.instance.CloseTutorialHelpText();
					GameHandler.data.carenaLimitTurnCount--;
					GameHandler.dungeonUI.UpdateCArenaTrunCount();

					//턴수 제한 도달에 의해서 종료, 턴을 다 사용 다시 도전 메세지 작업해야함
					if (GameHandler.data.carenaLimitTurnCount == 0)
					{
						GameHandler.data.resultState = ResultState.ChallengeArenaTurnOver;
						ChangeCombatState(CombatState.Result);
						yield break;
					}
				}
			}
			else
			{
				GameHandler.data.enemyTurnCount++;
				if (null != GameHandler.dungeonUI.bossPortrait)
					GameHandler.dungeonUI.bossPortrait.UpdateRaidDamageGrade();
			}

			if (GameHandler.dungeon.CreateConsumableObject())
				yield return new WaitForSeconds(GameHandler.direction.dungeonValue._dungeonObjectCreateWaitTime);

			//어빌리티 타일 오브젝트를 갱신한다
			if (GameHandler.abilityhandler.UpdateAbility(true))
				yield return new WaitForSeconds(GameHandler.direction.skillValue._abilityCastingTime);

			if (GameHandler.data.currentTeam == GameHandler.data.playerTeam)
				GameHandler.direction.ShowAnimationText(AnimTextType.PlayerTurn);
			else
				GameHandler.direction.ShowAnimationText(AnimTextType.EnemyTurn);

			yield return new WaitForSeconds(GameHandler.direction.textValue._setTeamTurnTextTime);

			SEND_SyncCheck();

			//지속 버프 스킬의  값을 갱신한다.
			if (CreatureSkill.UpdateAllBuffValue())
			{
				yield return new WaitForSeconds(GameHandler.direction.skillValue._activeSkillRunTime);

				if (GameHandler.creature.CheckCreatureHp() > 0)
				{
					//캐릭터가 죽는 연출동안 대기
					int dyingCount = 0;
					int reviveCount = 0;
					float waitTime = 0;

					while (true)
					{
						dyingCount = 0;
						reviveCount = 0;
						for (int i = 0; i < GameHandler.data.dyingCreatures.Count; i++)
							if (GameHandler.data.dyingCreatures[i].dieState == DieState.EndDie)
								dyingCount++;

						for (int i = 0; i < GameHandler.data.reviveCreatures.Count; i++)
							if (GameHandler.data.reviveCreatures[i].dieState == DieState.EndRevive)
								reviveCount++;

						if (dyingCount == GameHandler.data.dyingCreatures.Count &&
							reviveCount == GameHandler.data.reviveCreatures.Count)
						{
							break;
						}

						yield return null;

						waitTime += Time.smoothDeltaTime;
						if (waitTime >= 10f)
							break;
					}
				}

				if (GameHandler.creature.CheckDeadPlayerCreatures())
				{
					GameHandler.data.resultState = ResultState.Defeat;
					ChangeCombatState(CombatState.Result);
					yield break;
				}
				else if (GameHandler.creature.CheckDeadEnemyCreatures())
				{
					//챌린지 아레나의 경우 다음 웨이브로 보내줌
					if (GameHandler.data.regionType == RegionType.ChallengeArena)
						GameHandler.data.resultState = ResultState.GoNextWave;
					else if (GameHandler.data.regionType != RegionType.BattleField)
					{
						if (GameHandler.data.isLastArea)
							GameHandler.data.resultState = ResultState.Victory;
						else
							GameHandler.data.resultState = ResultState.GoNextArea;
					}

					ChangeCombatState(CombatState.Result);
					yield break;
				}
			}

			//버프나 스텟 증감 적용의 스킬을 갱신한다
			if (CreatureSkill.UpdateAllLeaderSkill())
				yield return new WaitForSeconds(GameHandler.direction.skillValue._buffSkillRunTime);

			//길드 어빌리티를 적용한다
			if (CreatureSkill.UpdateGuildAbilitySkillMyTeam())
				yield return new WaitForSeconds(GameHandler.direction.skillValue._buffSkillRunTime);

			ChangeCombatState(CombatState.PrepareTurn);
		}

		protected virtual IEnumerator PrepareTurnCoroutine()
		{
			//플레이어 캐릭터를 생성
			_freindCreature = GameHandler.creature.CreateFreindCreature();

			if (_freindCreature != null)
			{
				yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);
				float waitTime = GameHandler.dungeon.UseDungeonReverseElementalSkill(_freindCreature.GetCreatureGameData().tileIndexArray[0]);
				yield return new WaitForSeconds(waitTime * 0.7f);
				GameHandler.data.ApplyBuyingBuffSkill(_freindCreature);
			}


			GameHandler.data.UpdateSaveCashingData();

			//각 캐릭터별 어택 화살표 올리기
			CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();

			if (GameHandler.creature.IsCheckMoveableCreatures())
			{
				//보드에서 옮길 수 있는 크리처가 하나도 없을 때 전투가 가능하지 여부를 체크한다
				if (GameHandler.creature.CheckDeadPlayerCreatures() || GameHandler.creature.CheckDeadEnemyCreatures())
				{
					ChangeCombatState(CombatState.CheckAreaClear);
					yield break;
				}
				ChangeCombatState(CombatState.Stay);
				yield break;
			}

			if (GameHandler.data.currentTeam == GameHandler.data.playerTeam)
				ChangeCombatState(CombatState.SelectTile);
			else
			{
				if (GameHandler.data.isEnemyAIMode)
					ChangeCombatState(CombatState.AISkill);
				else
					ChangeCombatState(CombatState.SelectTile);
			}
		}

		protected void ShowExpectCombat(CreatureActivatior pickedCreature, Tile moveableTile)
		{
			GameHandler.damage.HideExpectCombatDataFont();
			GameHandler.damage.HideExpectCombatDataFont();
			GameHandler.direction.HideAllTargetMark();
			CreatureAttackArrow.StopArrowAnimationCurrentTeam();

			CreatureActivatior.GetAllCreatureTargetListCurrentTeam(null, false);

			AreaType areaType = GameHandler.data.GetAreaType();
			if (areaType == AreaType.BigBoss || areaType == AreaType.RaidBoss)
			{
				if (GameHandler.data.bigBossDivideSaveData._isDivide)
					GameHandler.combat.ExpectCombat_Normal(pickedCreature, moveableTile);
				else
					GameHandler.combat.ExpectCombat_BigBoss(pickedCreature, moveableTile);
			}
			else
			{
				GameHandler.combat.ExpectCombat_Normal(pickedCreature, moveableTile);
			}

			CreatureActivatior.ClearAllCreatureCombatData();
		}

		void PrepareNextArea()
		{
			StartCoroutine(PrepareNextAreaCoroutine());
		}

		IEnumerator PrepareNextAreaCoroutine()
		{
			if (GameHandler.data.GetAreaType() == AreaType.Blitz)
				GameHandler.data.currentTeam = GameHandler.data.enemyTeam;
			else
				GameHandler.data.currentTeam = GameHandler.data.playerTeam;

			GameHandler.dungeon.UpdateFieldSkillTurn();

			//필드 스킬이 존재하는지 여부
			bool isExistFieldSkill = GameHandler.direction.PrintFieldSkillWarning();
			if (isExistFieldSkill)
			{
				yield return new WaitForSeconds(GameHandler.direction.textValue._fieldSkillWarningTextTime);
				//필드 스킬 범위 표시
				GameHandler.dungeon.ShowFieldSkillRange();
				yield return new WaitForSeconds(GameHandler.direction.skillValue._showFieldSkillRangeTime);
				GameHandler.skillEffect.HideAllSkillRangeMark(true);
			}

			//지속 버프 스킬의  값을 갱신한다.
			if (CreatureSkill.UpdateAllBuffValue())
				yield return new WaitForSeconds(GameHandler.direction.skillValue._activeSkillRunTime);

			if (GameHandler.creature.CheckCreatureHp() > 0)
			{
				//캐릭터가 죽는 연출동안 대기
				int dyingCount = 0;
				int reviveCount = 0;
				float waitTime = 0;

				while (true)
				{
					dyingCount = 0;
					reviveCount = 0;
					for (int i = 0; i < GameHandler.data.dyingCreatures.Count; i++)
						if (GameHandler.data.dyingCreatures[i].dieState == DieState.EndDie)
							dyingCount++;

					for (int i = 0; i < GameHandler.data.reviveCreatures.Count; i++)
						if (GameHandler.data.reviveCreatures[i].dieState == DieState.EndRevive)
							reviveCount++;

					if (dyingCount == GameHandler.data.dyingCreatures.Count &&
						reviveCount == GameHandler.data.reviveCreatures.Count)
					{
						break;
					}

					yield return null;

					waitTime += Time.smoothDeltaTime;
					if (waitTime >= 10f)
						break;
				}
			}

			if (GameHandler.creature.CheckDeadPlayerCreatures())
			{
				GameHandler.data.resultState = ResultState.Defeat;
				ChangeCombatState(CombatState.Result);
				yield break;
			}

			//버프나 스텟 증감 적용의 스킬을 갱신한다
			if (CreatureSkill.UpdateAllLeaderSkill())
				yield return new WaitForSeconds(GameHandler.direction.skillValue._buffSkillRunTime);

			//길드 어빌리티를 적용한다
			if (CreatureSkill.UpdateGuildAbilitySkillMyTeam())
				yield return new WaitForSeconds(GameHandler.direction.skillValue._buffSkillRunTime);

			_freindCreature = GameHandler.creature.CreateFreindCreature();
			if (_freindCreature != null)
			{
				yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);
				float waitTime = GameHandler.dungeon.UseDungeonReverseElementalSkill(_freindCreature.GetCreatureGameData().tileIndexArray[0]);
				yield return new WaitForSeconds(waitTime * 0.7f);
				GameHandler.data.ApplyBuyingBuffSkill(_freindCreature);
			}

			//각 캐릭터별 어택 화살표 올리기
			CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();
			GameHandler.dungeonUI.ShowTopUI(true, GameHandler.direction.uiValue._setTopUITweenTime);
			GameHandler.dungeonUI.ShowPortraits(true, GameHandler.direction.uiValue._setTopUITweenTime);
			GameHandler.dungeonUI.ShowBossPortrait(true, GameHandler.direction.uiValue._setTopUITweenTime);

			if (GameHandler.data.GetAreaType() == AreaType.Blitz)
			{
				//블리츠 적 턴 경고!
				GameHandler.direction.ShowAnimationText(AnimTextType.Blitz);
				yield return new WaitForSeconds(1.5f);

				GameHandler.direction.ShowAnimationText(AnimTextType.EnemyTurn);
				yield return new WaitForSeconds(GameHandler.direction.textValue._setTeamTurnTextTime);
				ChangeCombatState(CombatState.AISkill);
				yield break;
			}

			GameHandler.direction.ShowAnimationText(AnimTextType.PlayerTurn);
			yield return new WaitForSeconds(GameHandler.direction.textValue._setTeamTurnTextTime);
			ChangeCombatState(CombatState.SelectTile);
		}

		IEnumerator ResultCoroutine()
		{
			yield return new WaitForSeconds(GameHandler.direction.combatValue._areaClearDelay);

			GameHandler.damage.HideExpectCombatDataFont();

			//각 타일별로 턴 이펙트 지우기
			GameHandler.direction.DestroyEffectByCreatureTurn();

			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon && GameHandler.tutorial.isWaitTutorialResult)
				yield break;

			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ArenaDungeon)
			{
				float waitTime = 0;

				SEND_SyncCheck();

				//결과가 아직 정해지지 않았다면 대기 (3분 타이머에 의해서)
				while (!GameHandler.data.isPReceiveResult)
				{
					yield return new WaitForSeconds(Time.unscaledDeltaTime);
					waitTime += Time.unscaledDeltaTime;
					if (waitTime >= 40f)
					{
						GlobalSystemPopup.OpenPopup(true);
						GlobalSystemPopup.SetPopup("Title_PvpNetworkError", "Cont_PvpNetworkError", false);
						GlobalSystemPopup.SetConfirmationFunc(GameHandler.dungeonUI.GotoContentsScene);
					}
				}
			}

			if (GameHandler.data.resultState != ResultState.GoNextArea && GameHandler.data.resultState != ResultState.GoNextWave)
			{
				if (Time.timeScale != GameHandler.data.baseGameSpeed)
					Time.timeScale = GameHandler.data.baseGameSpeed;
			}

			switch (GameHandler.data.resultState)
			{
				case ResultState.GoNextArea:
					GoNextArea(false);
					break;

				case ResultState.GoNextWave:
					StartCoroutine(GoNextWaveCoroutine());
					break;

				case ResultState.Victory:
					{
						if (GameHandler.data.regionType == RegionType.ChallengeArena)
						{
							SkillSecondaryType secondType = SkillSecondaryType.None;

							for (int i = 0; i < GameHandler.data.userBuffSkillIdList.Count; ++i)
							{
								secondType = TableCreatureSkill.GetSecondaryType(GameHandler.data.userBuffSkillIdList[i]);
								if ((secondType == SkillSecondaryType.PlusScoreRatio))
								{
									GameHandler.data.enemyKillPoint = (long)(GameHandler.data.enemyKillPoint * TableCreatureSkill.GetRatio(GameHandler.data.userBuffSkillIdList[i]));
									break;
								}
							}

							GameHandler.direction.ProduceWin();
						}
						else if (GameHandler.data.regionType == RegionType.ChallengeTower)
						{
							GameHandler.direction.ProduceWin();
						}
						else
						{
							string dialogName = TableDungeon.GetPostDungeonDialogue(GameHandler.data._currentDungeonNo);
							if (!string.IsNullOrEmpty(dialogName) && !dialogName.Equals("none"))
							{
								GSingleton<StorageDungeon>.instance.isOpenPostDungeonDialog = true;
							}

							//대화를 바로 틀면 보상 UI가 떠버림, 대화창 클릭 후 연출
							if (!PostBossDialogue(() => GameHandler.direction.ProduceWin()))
							{
								GameHandler.direction.ProduceWin();
							}
						}
					}
					break;

				case ResultState.Defeat:
					GameHandler.data.DeleteSaveData();
					StartCoroutine(GameHandler.direction.ProduceDefeatCoroutine());
					break;

				case ResultState.ChallengeArenaTurnOver:
					StartCoroutine(GameHandler.direction.ProduceDefeatCoroutine());
					break;

				case ResultState.ChallengeArenaClear:
					GameHandler.direction.ProduceWin();
					break;

				case ResultState.Draw:
					StartCoroutine(GameHandler.direction.ProduceDrawCoroutine());
					break;

				case ResultState.Giveup:
					StartCoroutine(GameHandler.direction.ProduceGiveupCoroutine());
					break;

				case ResultState.Continue:
					GameHandler.direction.ContinueGameByGEM();
					break;
			}
		}

		public void GoNextArea(bool isLastArea)
		{
			GameHandler.data.combatState = CombatState.MoveArea;
			if (GameHandler.direction.isCriticalZoomIn)
				GameHandler.direction.CriticalDirectionZoomOut();
			CreatureActivatior.CheckHealthGaugeForDead();
			ResetPickingData();

			//죽은 적 Creature 삭제
			GameHandler.creature.DestroyDeadEnemyCreatures();

			//각 타일별로 턴 이펙트 지우기
			GameHandler.direction.DestroyEffectByCreatureTurn();

			GameHandler.direction.DestroyAllEffect();

			GameHandler.damage.HideExpectCombatDataFont();

			//던전 필드 정보 지우기
			GameHandler.dungeon.DestroyDungeonObjects();

			//드랍 정보 지우기
			GameHandler.direction.DestroyDropObjects();

			//팀 인디케터 숨기기
			GameHandler.direction.HideTeamIndicator();

			//버프 스킬의 턴을 하나 줄인다
			CreatureSkill.UpdateAllBuffDurationByPhase();

			//트로피 어빌리티를 갱신한다
			GameHandler.abilityhandler.UpdateAbility(false);

			if (isLastArea)
				GameHandler.data.currentAreaOrder = GameHandler.data.areaCount - 1;
			else
			{
				GameHandler.data.currentAreaOrder++;
				if (GameHandler.data.currentAreaOrder > GameHandler.data.areaCount - 1)
				{
					GameHandler.data.currentAreaOrder = GameHandler.data.areaCount - 1;
					ChangeCombatState(CombatState.SelectTile);
					return;
				}
			}

			if (GameHandler.data.GetAreaType() == AreaType.BigBoss || GameHandler.data.GetAreaType() == AreaType.RaidBoss)
				GameHandler.preLoad.PreLoadBossAppearEffect();

			//다음 에리어에 스테이지가 남아있는지 검사해서 처리한다
			if (GameHandler.data.nextAreaNo > 0)
			{
				//남아있는 Red 캐릭터를 삭제한다
				if (GameHandler.data.redTeamCreatures.Count > 0)
				{
					for (int i = 0; i < GameHandler.data.redTeamCreatures.Count; ++i)
						Destroy(GameHandler.data.redTeamCreatures[i].gameObject);
					GameHandler.data.redTeamCreatures.Clear();
					GameHandler.data.deadNpcCreatures.Clear();
				}

				if (GameHandler.data.regionType == RegionType.ChallengeTower)
				{
					StartCoroutine(GameHandler.direction.ProduceGoNextAreaForChallengeTower());
				}
				else
				{
					StartCoroutine(GameHandler.direction.ProduceJumpArea());
					StartCoroutine(GameHandler.direction.ProduceMoveArea());
				}
				GameHandler.data.resultState = ResultState.None;
				//차지 스킬의 게이지를 채운다
				CreatureSkill.ChargingSkillEnergyCurrentTeamByTurn();
			}
			else //마지막 스테이지까지 모두 완료했다면 Clear
			{
				GameHandler.data.resultState = ResultState.Victory;
				ChangeCombatState(CombatState.Result);
			}
		}

		void OnCompleteMoveArea()
		{
			StartCoroutine(CompleteMoveAreaCoroutine());
		}

		IEnumerator CompleteMoveAreaCoroutine()
		{
			if (GameHandler.data.isLastArea)
			{
				GameHandler.direction.isCompleteBossApeear = false;
				//기존 아군 크리처도 우측으로 이동시키고 보드를 비워준다.
				for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i) {
					yield return new WaitForSeconds(GameHandler.data.blueTeamCreatures[i].MoveToBasePosByBigBossAppear());
				}

				GameHandler.data.ReleaseAllTileInfo();

				int destTileIndex = 0;

				for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
				{
					if (GameHandler.data.blueTeamCreatures[i].GetCreatureHp() == 0)
						continue;

					destTileIndex = StorageDungeon.GetTileIndexByFormation(GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().formation, TeamEnum.BlueTeam);
					GameHandler.data.SetTileInfo(destTileIndex, TileAttr.Creature, GameHandler.data.blueTeamCreatures[i]);
				}

				yield return new WaitForSeconds(GameHandler.direction.creatureValue._nextAreaEnemyAppearDelay);
			}

			//적 크리처 생성
			yield return new WaitForSeconds(GameHandler.direction.creatureValue._nextAreaEnemyAppearDelay);
			GameHandler.creature.CreateEnemyCreaturesInStoryDungeon();
			if (GameHandler.data.regionType == RegionType.Hard || GameHandler.data.regionType == RegionType.Hell)
			{
				for (int i = 0; i < GameHandler.data.redTeamCreatures.Count; i++)
					GameHandler.data.redTeamCreatures[i].GetCreatureskill().DirectChargeSkillEnergy(true);
			}

			yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);


			if (GameHandler.data.GetAreaType() != AreaType.BigBoss)
				yield return new WaitForSeconds(GameHandler.direction.jumpUpDownTime);

			//Red팀의 리더 스킬
			CreatureSkill.UseLeaderSkillForTeam(TeamEnum.RedTeam);

			//마지막 스테이지가 아니라면 필드 오브젝트 생성
			if (!GameHandler.data.isLastArea)
			{
				yield return new WaitForSeconds(GameHandler.direction.dungeonValue._dungeonObjectCreatePrepareTime);
				GameHandler.dungeon.CreateDungeonObject();
				yield return new WaitForSeconds(GameHandler.direction.dungeonValue._dungeonObjectCreateWaitTime);
			}

			//보스 연출이 완료될 때 까지 대기
			if (GameHandler.data.GetAreaType() == AreaType.BigBoss || GameHandler.data.GetAreaType() == AreaType.RaidBoss)
			{
				while (!GameHandler.direction.isCompleteBossApeear)
					yield return null;
			}

			//적 캐릭터, 아군 캐릭터 기본 Idle Animation
			GameHandler.data.blueTeamCreatures[0].AppearTalkBox();
			yield return new WaitForSeconds(0.15f);
			GameHandler.data.redTeamCreatures[0].AppearTalkBox();

			if (!PreBossDialogue(() => PrepareNextArea())) PrepareNextArea();
			
			//태그팀 스택을 다시 재할당 하기 위해 현재 전투 상태를 저장한다.
			GameHandler.data.InitializeSaveCashingData();
		}

		IEnumerator GoNextWaveCoroutine()
		{
			GameHandler.data.combatState = CombatState.MoveArea;

			if (GameHandler.direction.isCriticalZoomIn)
				GameHandler.direction.CriticalDirectionZoomOut();

			CreatureActivatior.CheckHealthGaugeForDead();
			ResetPickingData();

			//죽은 적 & 아군 Creature 삭제
			GameHandler.creature.DestroyDeadEnemyCreatures();

			//각 타일별로 턴 이펙트 지우기
			GameHandler.direction.DestroyEffectByCreatureTurn();

			GameHandler.direction.DestroyAllEffect();

			GameHandler.damage.HideExpectCombatDataFont();

			//던전 필드 정보 지우기
			GameHandler.dungeon.DestroyDungeonObjects();

			//드랍 정보 지우기
			GameHandler.direction.DestroyDropObjects();

			//팀 인디케터 숨기기
			GameHandler.direction.HideTeamIndicator();

			CreatureSkill.ChargingSkillEnergyCurrentTeamByTurn();
			//버프 스킬의 턴을 하나 줄인다
			CreatureSkill.UpdateAllBuffDurationByPhase();

			//어빌리티를 갱신한다
			if (GameHandler.abilityhandler.UpdateAbility(false))
				yield return new WaitForSeconds(GameHandler.direction.skillValue._abilityCastingTime);

			if (GameHandler.data.redTeamCreatures.Count > 0)
			{
				for (int i = 0; i < GameHandler.data.redTeamCreatures.Count; ++i)
					Destroy(GameHandler.data.redTeamCreatures[i].gameObject);
				GameHandler.data.redTeamCreatures.Clear();
				GameHandler.data.deadNpcCreatures.Clear();
			}

			GameHandler.data.resultState = ResultState.None;

			//여기서부터 다음 웨이브 진행
			int waveSetTableIndex = GSingleton<StorageDungeon>.instance.waveTableIndexList[GameHandler.data.waveCount - 1];
			GameHandler.data.acquireGold += TableChallengeArenaWaveSetting.GetWaveClearRewardGold(waveSetTableIndex);
			GameHandler.dungeonUI.RunAcquireDirection(ResDirectionType.Gold);

			GameHandler.data.waveCount++;

			//웨이브 카운트
			if (GameHandler.data.waveCount > TableInitData.GetChallengeArenaMaxWaveCount(1))
			{
				GameHandler.data.waveCount = TableInitData.GetChallengeArenaMaxWaveCount(1);
				GameHandler.data.resultState = ResultState.ChallengeArenaClear;
				ChangeCombatState(CombatState.Result);
				yield break;
			}

			GameHandler.dungeonUI.SetChallengeArenaWaveCout(GameHandler.data.waveCount);

			//여기서부터 다음 웨이브 생성

			//몬스터 프리로드를 한다. 완료 될때 까지 대기한다.
			StartCoroutine(GameHandler.creature.PreLoadEnemyCreaturesChallengeArena());
			while (!GameHandler.data.isCompleteWaveCreaturPreLoad)
				yield return null;
			
			GameHandler.creature.CreateEnemyCreaturesChallengeArena();
			yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);

			//미리 불러온 크리처를 진열하는 코드.
			GameHandler.data.redTeamCreatures[0].AppearTalkBox();
			yield return new WaitForSeconds(0.15f);

			if (!GSingleton<StorageDungeon>.instance.IsHaveSaveData())
			{
				float waitTime = GameHandler.dungeon.UseDungeonReverseElementalSkill(-1);
				yield return new WaitForSeconds(waitTime * 0.7f);
			}

			//몬스터 등장 연출.
			yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);

			//전투 진행
			GameHandler.data.currentTeam = GameHandler.data.playerTeam;

			//전투 중...!
			GameHandler.direction.ShowAnimationText(AnimTextType.NextWave);
			yield return new WaitForSeconds(GameHandler.direction.textValue._bossWarningTextTime);

			//필드 스킬이 존재하는지 여부
			bool isExistFieldSkill = GameHandler.direction.PrintFieldSkillWarning();
			if (isExistFieldSkill)
			{
				yield return new WaitForSeconds(GameHandler.direction.textValue._fieldSkillWarningTextTime);
				//필드 스킬 범위 표시
				GameHandler.dungeon.ShowFieldSkillRange();
				yield return new WaitForSeconds(GameHandler.direction.skillValue._showFieldSkillRangeTime);
				GameHandler.skillEffect.HideAllSkillRangeMark(true);
			}

			//각 캐릭터별 어택 화살표 올리기
			CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();

			GameHandler.direction.ShowAnimationText(AnimTextType.PlayerTurn);

			yield return new WaitForSeconds(GameHandler.direction.textValue._setTeamTurnTextTime);

			ChangeCombatState(CombatState.SelectTile);
		}

		void OnCompleteBigBossApeear()
		{
			GameHandler.direction.isCompleteBossApeear = true;
			CreatureActivatior bigBoss = GameHandler.data.redTeamCreatures[0];
			bigBoss.CreateHealthGauge();
			bigBoss.SyncHPGauge();
		}

		void AIProcessDelegate()
		{
			ChangeCombatState(CombatState.AISkill);
		}

		protected void ContinueDungeon()
		{
			if (GameHandler.data.vipContinueCount > 0)
				GameHandler.data.vipContinueCount--;
			
			Time.timeScale = GameHandler.dungeonUI.autoSpeed;
			ResetPickingData();
			GameHandler.direction.ContinueGameByGEM();
		}

		protected void StartBattleTimer()
		{
			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.ArenaDungeon)
				return;

			GameHandler.dungeonUI.SetTimer(_battleTime);
			_startTime = Time.unscaledTime;
			_isStartTimer = true;
			StartOpponentTimer(30f);
		}

		protected void StopBattleTimer()
		{
			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.ArenaDungeon)
				return;

			_isStartTimer = false;
			GameHandler.data.gameProcessTime = 0;
			_unFocusTime = 0;
			_battleTime = _limitBattleTime;
			StopOpponentTimer();
		}

		protected void UpdateBattleTimer()
		{
			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.ArenaDungeon)
				return;

			if (!_isStartTimer)
				return;

			GameHandler.data.gameProcessTime = Time.unscaledTime - _startTime;
			GameHandler.data.gameProcessTime += _unFocusTime;
			GameHandler.dungeonUI.SetTimer(_battleTime - (int)GameHandler.data.gameProcessTime);

			if (GameHandler.data.gameProcessTime >= _limitBattleTime)
			{
				_isStartTimer = false;
				GameHandler.data.gameProcessTime = 0;
				_unFocusTime = 0;
				_battleTime = _limitBattleTime;
				if (GameHandler.data.currentTeam == GameHandler.data.playerTeam)
				{
					TileHandler.ShowMovableMark(null, false);
					GameHandler.direction.HideAllTargetMark();
					GameHandler.damage.HideExpectCombatDataFont();

					if (null != _pickedCreature)
					{
						//타일 선택 취소, 캐릭터 위치를 다시 초기화 시킨다
						_pickedCreature.ResetPosForCancelTileSelect();
						_pickedCreature.UpdateSortingLayer();
						_pickedCreature.GetCreatureskill().StopPortraitAnimation();
					}
					ResetPickingData();
					GameHandler.dungeonUI.OnCancelClickUserPortrait();
					ChangeCombatState(CombatState.AISkill);
				}
			}
		}

		protected virtual void UpdateBloodArenaTimer()
		{

		}

		protected void StartOpponentTimer(float waitTime)
		{
			if (GameHandler.data.currentTeam == GameHandler.data.enemyTeam)
			{
				if (GameHandler.data.isEnemyAIMode)
					return;
				_startTimeOpponent = Time.unscaledTime;
				_isStartOpponentTimer = true;
				_opponentWaitTime = waitTime;
			}
		}

		protected void StopOpponentTimer()
		{
			_isStartOpponentTimer = false;
			_processTimeOpponent = 0;
		}

		void UpdateOpponentTimer()
		{
			if (!_isStartOpponentTimer)
				return;

			if (GameHandler.data.isEnemyAIMode)
			{
				StopOpponentTimer();
				return;
			}

			_processTimeOpponent = Time.unscaledTime - _startTimeOpponent;

			if (_processTimeOpponent >= _limitBattleTime + _opponentWaitTime)
			{
				_isStartOpponentTimer = false;
				_processTimeOpponent = 0;
				if (!GameHandler.data.isEnemyAIMode)
				{
					var request = new creatures.Request();
					request.serial = 1;
					NetSingleton<ArenaNetHandler_Clone>.instance.Send(creatures.C2S_Command.TIMEOUT_OPPONENT, request, null, true, NorreNor.EncryptionMode.kNone);
				}
			}
		}

		void StartSpeechWaitTimer()
		{
			_startSpeechWaitTime = Time.time;
			_speechWaitTime = 0.0f;
			_isSpeechWait = true;
		}

		protected void StopSpeechWaitTimer()
		{
			_isSpeechWait = false;
			_startSpeechWaitTime = 0.0f;
			_speechWaitTime = 0.0f;
		}

		void UpdateSpeechWaitTimer()
		{
			if (!_isSpeechWait)
				return;

			int currentSpeechWaitTime = (int)(Time.time - _startSpeechWaitTime);

			if (_speechWaitTime != currentSpeechWaitTime)
				_speechWaitTime = currentSpeechWaitTime;

			if (_speechWaitTime > 10.0f)
			{
				List<CreatureActivatior> availableCreatureList = GameHandler.data.GetAliveCreatureList(GameHandler.data.currentTeam);

				if (availableCreatureList.Count == 0)
					return;

				int randomIndex = Util.RANDOM.GetRandom(0, availableCreatureList.Count);
				if (randomIndex >= availableCreatureList.Count)
					randomIndex = availableCreatureList.Count - 1;

				availableCreatureList[ randomIndex ].CommandWaitTalkBox();

				_startSpeechWaitTime = Time.time;
				_speechWaitTime = 0.0f;
			}
		}

		void PauseInGameProcessor()
		{
			if (GameHandler.data.combatState == CombatState.None)
				return;

			_isPause = !_isPause;

			if (_isPause)
				Time.timeScale = 0;
			else
				Time.timeScale = GameHandler.dungeonUI.autoSpeed;
		}

		public void DirectRunPlayerAI()
		{
			ChangeCombatState(CombatState.AISkill);
		}

		#endregion

		#region Sync & Send
		protected virtual void SEND_SyncCheck() { }
		protected virtual void SEND_MoveCommand(creatures.Command.CommandType type) { }
		#endregion

		#region util
		protected virtual void ChangeCombatState(CombatState state)
		{
			if (GameHandler.data.combatState == CombatState.Result)
				return;

			if (state == GameHandler.data.combatState)
				return;

			GameHandler.data.combatState = state;

			switch (GameHandler.data.combatState)
			{
				case CombatState.StartGame:
					StartGame();
					break;

				case CombatState.SelectTile:
					//사용자가 아군 캐릭터를 선택해서 자유롭게 타일을 선택할 수 있는 상태
					StartSpeechWaitTimer();
					if (GameHandler.data.isPlayerAIMode)
						ChangeCombatState(CombatState.AISkill);
					break;

				case CombatState.SelectTileEnemy:
					StartSpeechWaitTimer();
					if (GameHandler.data.isEnemyAIMode)
						ChangeCombatState(CombatState.AISkill);
					break;

				case CombatState.Move:
					StopBattleTimer();
					StartCoroutine(CreatureMoveCoroutine());
					break;

				case CombatState.PvPEnemyMove:
					StopBattleTimer();
					StartCoroutine(PvPEnemyMoveCoroutine());
					break;

				case CombatState.Jump:
					StopBattleTimer();
					StartCoroutine(CreatureJumpCoroutine());
					break;

				case CombatState.Stay:
					StopBattleTimer();
					StartCoroutine(CreatureStay_SamePlaceCoroutine());
					break;

				case CombatState.AISkill:
					StopBattleTimer();
					StartCoroutine(AISkillCoroutine());
					break;

				case CombatState.AIMove:
					StartCoroutine(AIMoveCoroutine());
					break;

				case CombatState.RunChargedSkill:
					StartCoroutine(GameHandler.combat.RunChargedSkillCoroutine(_pickedCreature));
					break;

				case CombatState.Combat:
					GameHandler.combat.RunCombat(_pickedCreature);
					break;

				case CombatState.CheckAreaClear:
					StartCoroutine(CheckAreaClearCoroutine());
					break;

				case CombatState.UpdateFieldSkill:
					StartCoroutine(UpdateFieldSkillCoroutine());
					break;

				case CombatState.ChangeTurn:
					StartCoroutine(ChangeTurnCoroutine());
					break;

				case CombatState.PrepareTurn:
					StartCoroutine("PrepareTurnCoroutine");
					break;

				case CombatState.Result:
					StopBattleTimer();
					StopSpeechWaitTimer();
					StopAllCoroutines();
					StartCoroutine(ResultCoroutine());
					break;
			}
		}

		protected void ResetPickingData()
		{
			GameHandler.direction.ShowCurrentTileMark(_pickedTile, false);
			GameHandler.direction.ShowSelectedTileMark(_mousePickedTile, false);
			TileHandler.ShowMovableMark(null, false);

			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.ReplayDungeon)
			{
				_pickedCreature = null;
				_selectedTile = null;
			}
			_mousePickedTile = null;
			_isMouseDown = false;
		}

		bool OpenDialog(string dialogName, bool isPause, params EventDelegate.Callback[] func)
		{
			if (!GSingleton<StorageScenario>.instance.IsCompleteScenario(dialogName))
			{
				_dialogPopup.LoadDialog(dialogName, func);
				_dialogPopup.OpenDialogBox(isPause);
				
				GameHandler.data.storyDialogList.Add(dialogName);

				return true;
			}

			return false;
		}

		bool PreDungeonDialogue(params EventDelegate.Callback[] funcs)
		{
			if (GSingleton<StorageDungeon>.instance.IsHaveSaveData())
				return false;

			var dialogName = TableDungeon.GetPreDungeonDialogue(GameHandler.data._currentDungeonNo);
			
			if (dialogName.Equals("none"))
				return false;

			return OpenDialog(dialogName, false, funcs);
		}

		bool PreBossDialogue(params EventDelegate.Callback[] funcs)
		{
			if (!GameHandler.data.isLastArea)
				return false;

			var dialogName = TableDungeon.GetPreBossDialogue(GameHandler.data._currentDungeonNo);

			if (dialogName.Equals("none"))
				return false;

			return OpenDialog(dialogName, false, funcs);
		}

		bool PostBossDialogue(params EventDelegate.Callback[] funcs)
		{
			var dialogName = TableDungeon.GetPostBossDialogue(GameHandler.data._currentDungeonNo);

			if (dialogName.Equals("none"))
				return false;

			return OpenDialog(dialogName, false, funcs);
		}
		#endregion
	}
}
