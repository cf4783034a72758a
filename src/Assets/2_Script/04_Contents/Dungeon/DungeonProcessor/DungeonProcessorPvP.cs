/*
 * Runs an arena PvP duel on top of the shared DungeonProcessor state machine. It sends the local
 * player's moves, sync checks and snapshots to the server, and plays back the opponent's commands
 * as they arrive. A fresh load and a continue load both build the two teams and the dungeon
 * objects, apply the lower league field skill level, fire the initial Fighter abilities and report
 * LOADING_COMPLETE. After that, server notifies routed through OnNotifyDelegate start the game,
 * feed opponent commands to ProcessReceiveCommand, switch the enemy to AI on disconnect, request a
 * snapshot on reconnect and finish on game over. The fields _isWaitStartDuelNotify,
 * _isNeedToSendSimpleSnapShot and _isReceivePvPResultPacket, together with
 * GameHandler.data.isReadyToStartGame and isEnemyAIMode, gate which of these paths may run.
 */
using System.Diagnostics;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using creatures;
using NorreNor;

namespace Creatures
{
public class DungeonProcessorPvP : DungeonProcessor
{
	/// <summary>
	/// Set while WaitStartDuelNotifyCoroutine polls. NOTIFY_START_DUEL or
	/// NOTIFY_DISCONNECTED_OPPONENT clears it, which ends the poll loop. While it is still set, a
	/// disconnect notify starts the game against the AI instead of being handled as a mid-game
	/// disconnect.
	/// </summary>
	private bool							_isWaitStartDuelNotify = false;

	private System.Diagnostics.Stopwatch	_waitingStopWatch = new System.Diagnostics.Stopwatch();

	/// <summary>
	/// Registers OnNotifyDelegate with the arena net handler on every enable, so arena notifies
	/// reach this processor's switch.
	/// </summary>
	public void OnEnable()
	{
		NetSingleton<ArenaNetHandler_Clone>.instance.SetNotifyDelegate(OnNotifyDelegate);	//자신의 액션으로 변경
	}

	/// <summary>
	/// Logs, then runs the base class teardown.
	/// </summary>
	private void OnDestroy()
	{
		Util.LOG.DebugUI("DungeonProcessorPvP.cs > OnDestroy()");
		base.OnDestroy();
	}

	/// <summary>
	/// Fresh-start loading sequence. Each yield lets the appear or creation effects play before the
	/// next stage, and the coroutine ends by reporting completion and waiting for the server's
	/// start notify.
	/// </summary>
	protected override IEnumerator LoadingGameCoroutine()
	{
		// 레벨 연출 등을 대비해서 스테이지 정보를 필드스킬레벨에 먼저 세팅해준다.
		// 스테이지 정보는 서버에 시작을 요청하는 Request를 Transition -> InGame scene전환시에 세팅해준다.

		int myFieldSkillLevel = TableLeague.GetBattleFieldSkillLevel(GSingleton<StorageArena>.instance.duelPlayerInfo.league);
		int enemyFieldSkillLevel = TableLeague.GetBattleFieldSkillLevel(GSingleton<StorageArena>.instance.duelEnemyInfo.league);

		// The lower of the two league levels wins. For example, mine 3 and enemy 5 gives 3; equal
		// levels take the else branch and give the same value.
		if(myFieldSkillLevel < enemyFieldSkillLevel)
			GameHandler.data.fieldSkillLevel = myFieldSkillLevel;
		else
			GameHandler.data.fieldSkillLevel = enemyFieldSkillLevel;

		// The player team (flag true) is created and given its appear time before the enemy team,
		// whose portraits can only be set once its creatures exist.
		GameHandler.creature.CreateCreatureInBattleField(GSingleton<StorageArena>.instance.playerCreatureList, GSingleton<StorageArena>.instance.playerItemList, true);
		yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);

		GameHandler.creature.CreateCreatureInBattleField(GSingleton<StorageArena>.instance.enemyCreatureList, GSingleton<StorageArena>.instance.enemyItemList, false);
		GameHandler.dungeonUI.SetEnemyCreaturePortrait();
		yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);

		GameHandler.dungeon.CreateDungeonObject();
		yield return new WaitForSeconds(GameHandler.direction.dungeonValue._dungeonObjectCreateWaitTime);

		// Leader skills run only after both teams and the dungeon objects exist.
		CreatureSkill.UseLeaderSkillForTeam(TeamEnum.None);

		// Waits for 70% of the returned effect time. For example, 2.0 s gives a 1.4 s wait before
		// the talk boxes.
		float waitTime = GameHandler.dungeon.UseDungeonReverseElementalSkill();
		yield return new WaitForSeconds(waitTime * 0.7f);
		
		// Reads index 0 of each team, so both team lists must hold at least one creature at this
		// point.
		GameHandler.data.blueTeamCreatures[0].AppearTalkBox();
		GameHandler.data.redTeamCreatures[0].AppearTalkBox();

		// 初回呼び出し
		for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; i++)
		{
			CreatureActivatior blueCreature = GameHandler.data.blueTeamCreatures[i];
			GameHandler.abilityhandler.UseAbility(blueCreature, null, AbilityType.Fighter, 0.0f);
		}
		
		for (int i = 0 ; i < GameHandler.data.redTeamCreatures.Count; i++)
		{
			CreatureActivatior redCreature = GameHandler.data.redTeamCreatures[i];
			GameHandler.abilityhandler.UseAbility(redCreature, null, AbilityType.Fighter, 0.0f);
		}

		// Completion is sent before the replay data is initialised and before the wait starts; the
		// server answers through OnNotifyDelegate.
		SEND_LoadingComplete();		// 로딩 완료 통지
		GameHandler.replay.InitReplayData(GSingleton<StorageArena>.instance.duelSnapshot);
		// Started right after the send, so the 60-second window counts from the loading-complete
		// report.
		StartCoroutine(WaitStartDuelNotifyCoroutine());		// 뭔가 결함이 발생하면 결국 이 코루틴에 쌓이게 된다.
	}

	// 배틀 시작 통지 기다림
	private IEnumerator WaitStartDuelNotifyCoroutine()
	{
		// Uses unscaled time, so timeScale changes do not stretch or shrink the 60-second window.
		float waitTime = 0.0f;
		float startTime = Time.unscaledTime;
		_isWaitStartDuelNotify = true;

		while(_isWaitStartDuelNotify)
		{
			// waitTime is refreshed only after each frame yield, so the first check always sees 0
			// and the timeout fires on the first frame past 60 s.
			if(waitTime > 60f) // 60초 대기
			{
				Request rq = new creatures.Request();
				rq.serial = 1;
				// Sent once with no response handler, and then the coroutine ends.
				// _isWaitStartDuelNotify stays true, so a later disconnect notify still takes the
				// start-against-AI branch.
				NetSingleton<ArenaNetHandler_Clone>.instance.Send(creatures.C2S_Command.TIMEOUT_OPPONENT, rq, null, isShowProgress:true);
				yield break;
			}
			yield return null;
			waitTime = Time.unscaledTime - startTime;
		}
	}

	// 이어하기..

	protected override IEnumerator LoadingGameCoroutineByContinue()
	{
		Util.LOG.DebugInGame("########## LoadingGameCoroutineByContinue() : DungeonProcessorPvP");
		// Polls every frame with no timeout until the reconnect snapshot has been received; all
		// the stored arena lists read below depend on it.
		while(GSingleton<StorageArena>.instance.isReconnectReceiveDuelSnapShot == false)
		{
			yield return null;
		}

		// 레벨 연출 등을 대비해서 스테이지 정보를 필드스킬레벨에 먼저 세팅해준다.
		// 스테이지 정보는 서버에 시작을 요청하는 Request를 Transition -> InGame scene전환시에 세팅해준다.

		int myFieldSkillLevel = TableLeague.GetBattleFieldSkillLevel(GSingleton<StorageArena>.instance.duelPlayerInfo.league);
		int enemyFieldSkillLevel = TableLeague.GetBattleFieldSkillLevel(GSingleton<StorageArena>.instance.duelEnemyInfo.league);

		// 둘 중에 낮은 필드 스킬 레벨을 적용한다.

		if(myFieldSkillLevel < enemyFieldSkillLevel)
			GameHandler.data.fieldSkillLevel = myFieldSkillLevel;
		else
			GameHandler.data.fieldSkillLevel = enemyFieldSkillLevel;

		GameHandler.creature.CreateCreatureInBattleField(GSingleton<StorageArena>.instance.playerCreatureList, GSingleton<StorageArena>.instance.playerItemList, true);
		yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);

		GameHandler.creature.CreateCreatureInBattleField(GSingleton<StorageArena>.instance.enemyCreatureList, GSingleton<StorageArena>.instance.enemyItemList, false);
		GameHandler.dungeonUI.SetEnemyCreaturePortrait();
		yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);

		// This continue path uses the continue variant of object creation with no creation wait,
		// shows no talk boxes and starts no start-notify wait. The game start comes from
		// NOTIFY_START_DUEL or NOTIFY_RECONNECTED_COMPLETE.
		GameHandler.dungeon.CreateDungeonObjectByContinue();

		CreatureSkill.UseLeaderSkillForTeam(TeamEnum.None);

		float waitTime = GameHandler.dungeon.UseDungeonReverseElementalSkill();
		yield return new WaitForSeconds(waitTime * 0.7f);

		// 초회 어빌리티 호출
		for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; i++)
		{
			CreatureActivatior blueCreature = GameHandler.data.blueTeamCreatures[i];
			GameHandler.abilityhandler.UseAbility(blueCreature, null, AbilityType.Fighter, 0.0f);
		}
		
		for (int i = 0 ; i < GameHandler.data.redTeamCreatures.Count; i++)
		{
			CreatureActivatior redCreature = GameHandler.data.redTeamCreatures[i];
			GameHandler.abilityhandler.UseAbility(redCreature, null, AbilityType.Fighter, 0.0f);
		}

		// Here the replay data is initialised before LOADING_COMPLETE is sent, the reverse of the
		// fresh path.
		GameHandler.replay.InitReplayData(GSingleton<StorageArena>.instance.duelSnapshot);
		SEND_LoadingComplete();										// 로딩 완료 통지
	}


	protected override IEnumerator StartGameCoroutine()
	{
		// The blue team always takes the first turn, whichever side the player is on.
		GameHandler.data.currentTeam = TeamEnum.BlueTeam;

		GameHandler.direction.ShowAnimationText (AnimTextType.BattleStart);

		yield return new WaitForSeconds(GameHandler.direction.textValue._startGameTextTime);
	
		// The field skill range is shown and then hidden again only when a warning was printed.
		if (GameHandler.direction.PrintFieldSkillWarning())
		{
			GameHandler.dungeon.ShowFieldSkillRange();
			yield return new WaitForSeconds (GameHandler.direction.skillValue._showFieldSkillRangeTime);
			GameHandler.skillEffect.HideAllSkillRangeMark (true);
		}

		if(GameHandler.data.playerTeam == GameHandler.data.currentTeam)
		{
			GameHandler.direction.ShowAnimationText(AnimTextType.PlayerTurn);
		}
		else
		{
			GameHandler.direction.ShowAnimationText(AnimTextType.EnemyTurn);
		}

		// The timer, turn arrow and first AI move are enabled for both sides before the turn state
		// is chosen.
		StartBattleTimer();
		CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();
		GameHandler.aiHandler._pvpAIFirstMove.EnablePvPFirstAIMove();

		// SelectTile waits for local input. SelectTileEnemy waits for the opponent's command,
		// which arrives as NOTIFY_DUEL_COMMAND.
		if(GameHandler.data.currentTeam == GameHandler.data.playerTeam)
		{
			ChangeCombatState (CombatState.SelectTile);
		}
		else
		{
			ChangeCombatState (CombatState.SelectTileEnemy);
		}
	}

	// 재접속시..

	protected override IEnumerator StartGameReconnectCoroutine()
	{
		Util.LOG.DebugInGame("########## StartGameReconnectCoroutine()");
		// Restores the reconnect turn data, including currentTeam, before anything below reads it.
		GameHandler.data.InitPvPDataReconnect();

		if(GameHandler.data.currentTeam == GameHandler.data.playerTeam)
		{
			GameHandler.direction.ShowAnimationText(AnimTextType.PlayerTurn);
		}
		else
		{
			GameHandler.direction.ShowAnimationText(AnimTextType.EnemyTurn);
		}

		StartBattleTimer();
		CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();

		// A state is set only on the player's turn. On the enemy's turn the current combat state
		// is left unchanged, and the next step comes from an opponent command or a disconnect
		// notify.
		if(GameHandler.data.currentTeam == GameHandler.data.playerTeam)
		{
			GameHandler.aiHandler._pvpAIFirstMove.EnablePvPFirstAIMove();
			
			// When IsCheckMoveableCreatures reports true, the state goes to Stay; otherwise it
			// goes to SelectTile.
			if(GameHandler.creature.IsCheckMoveableCreatures())
			{
				ChangeCombatState(CombatState.Stay);
			}
			else
			{
				ChangeCombatState (CombatState.SelectTile);
			}
		}

		// Set last, so any opponent command that ProcessReceiveCommand is holding runs only after
		// the reconnect state is restored.
		GameHandler.data.isReadyToStartGame = true;

		yield return null;
	}


	protected override IEnumerator PrepareTurnCoroutine()
	{
		// The flag comes from NOTIFY_RECONNECTED_OPPONENT. On the enemy's turn, the AI is switched
		// off and a snapshot is sent, and the turn does not proceed until a disconnect or
		// reconnected-complete notify clears the flag.
		if(_isNeedToSendSimpleSnapShot && GameHandler.data.currentTeam == GameHandler.data.enemyTeam)
		{
			GameHandler.data.isEnemyAIMode = false;
			SEND_SimpleSnapShot();

			while(_isNeedToSendSimpleSnapShot)
			{
				yield return null;
			}
			
			// Closes the waiting popup that SEND_SimpleSnapShot opened.
			MonoSingleton<InstancePopup>.instance.ForceCloseInstacnePopup();
		}

		CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();
		// The area clear delay plays before the turn timer starts counting.
		yield return new WaitForSeconds(GameHandler.direction.combatValue._areaClearDelay);
		StartBattleTimer();

		bool isStayMove = false;
		if(GameHandler.creature.IsCheckMoveableCreatures())
		{
			isStayMove = true;
		}

		if(isStayMove)
		{
			// A dead creature on either side sends the turn to the area check first. Otherwise the
			// player's turn gets Stay; the enemy's turn gets Stay only under AI, and with a live
			// opponent the state is left for its command.
			if(GameHandler.creature.CheckDeadPlayerCreatures() || GameHandler.creature.CheckDeadEnemyCreatures())
			{
				ChangeCombatState(CombatState.CheckAreaClear);
			}
			else
			{
				if(GameHandler.data.currentTeam == GameHandler.data.playerTeam)
				{
					ChangeCombatState(CombatState.Stay);
				}
				else if(GameHandler.data.isEnemyAIMode)
				{
					ChangeCombatState(CombatState.Stay);
				}
			}
		}
		else
		{
			// The first AI move is re-enabled only on this branch, not the Stay branch.
			GameHandler.aiHandler._pvpAIFirstMove.EnablePvPFirstAIMove();
			
			// 유저 턴일 경우 타일 선택
			if(GameHandler.data.currentTeam == GameHandler.data.playerTeam)
				ChangeCombatState(CombatState.SelectTile);
			// 상대방턴 일경우 상대방 타일 선택
			else
				ChangeCombatState(CombatState.SelectTileEnemy);
		}
	}

	// -----------------------------------------------------------------------------------
	// Combat 관련
	// -----------------------------------------------------------------------------------
	protected override void ChangeCombatState(CombatState state)
	{
		// While a restart is pending, every transition is replaced by None and the base transition
		// is skipped.
		if (_isHaveToRestart)
		{
			GameHandler.data.combatState = CombatState.None;
			return;
		}

		base.ChangeCombatState(state);

		switch(state)
		{
		// The move is sent to the server before the move effect starts. The timer is stopped so
		// the animation time is not counted against the turn.
		case CombatState.MovePvP:
			SEND_MoveCommand (creatures.Command.CommandType.MOVE);
			StopBattleTimer ();		// 움직이는 연출 시점에서 카운트 정지
			StartCoroutine (CreatureMoveCoroutine ());
			break;
		}
	}

	/// <summary>
	/// 서버에 move 지시를 보낸다.
	/// </summary>
	protected override void SEND_MoveCommand(Command.CommandType commandType)
	{
		// Once the result packet has arrived, no more commands are sent.
		if(_isReceivePvPResultPacket == true)
		{
			return;
		}
	
		Request rq = new creatures.Request();
		rq.command = new Command();
		rq.serial = 1;
		rq.command.type = commandType;
		
		if(commandType == Command.CommandType.MOVE)
		{
			// Only MOVE fills the target: the picked creature's formation as an int and the
			// selected tile id. Both must have been set before the MovePvP state. Other types send
			// only the type.
			rq.command.target_creature = (int)_pickedCreature.GetCreatureGameData().formation;
			rq.command.target_pos = _selectedTile._tileId;
		}
		
		NetSingleton<ArenaNetHandler_Clone>.instance.Send
		( 
			creatures.C2S_Command.DUEL_COMMAND, 
			rq, 
			new ResponseDelegate(Response_DUEL_COMMAND),
			isShowProgress:true
		);
		// Appended right after the send call, without waiting for a response.
		// ProcessReceiveCommand appends opponent commands to the same list, so it holds both sides
		// in arrival order.
		GSingleton<StorageArena>.instance.duelSnapshot.commands.Add(rq.command);
	}

	/// <summary>
	/// 유저 스피드 싱크 체크 SEND.
	/// PvP 모드에서만 사용
	/// </summary>
	protected override void SEND_SyncCheck()
	{
		// Sends only in ArenaDungeon processing and only before the result packet has arrived.
		if (GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.ArenaDungeon)
			return;

		if(_isReceivePvPResultPacket == true)
		{
			return;
		}

		Request rq = new creatures.Request();
		rq.serial = 1;
		rq.sync_check = new SyncCheck();

		// 패킷 반복 전송 방지, PvP 카운트 증가.
		GameHandler.data.syncCount++;
		// Incremented before use, so the first sync check carries serial 1.
		rq.sync_check.serial = GameHandler.data.syncCount;

		// Each list always has four slots, filled by list position rather than formation. For
		// example, a blue team of three gives hp0, hp1, hp2, 0.
		rq.sync_check.blue_hp = new List<int>();
		rq.sync_check.red_hp = new List<int>();

		// Player, Enemy 팀 생성 Creature 4마리, 없는 놈은 인덱스를 0으로.
		for(int i = 0; i < 4; ++i)
		{
			if( i >= GameHandler.data.blueTeamCreatures.Count)
			{
				rq.sync_check.blue_hp.Add(0);
				continue;
			}
			rq.sync_check.blue_hp.Add(GameHandler.data.blueTeamCreatures[i].GetCreatureHp());
		}

		for(int i = 0; i < 4; ++i)
		{
			if( i >= GameHandler.data.redTeamCreatures.Count)
			{
				rq.sync_check.red_hp.Add(0);
				continue;
			}
			rq.sync_check.red_hp.Add(GameHandler.data.redTeamCreatures[i].GetCreatureHp());
		}

		// Any correction the server returns is applied by Response_SYNC_CHECK.
		NetSingleton<ArenaNetHandler_Clone>.instance.Send( 
			creatures.C2S_Command.SYNC_CHECK, 
			rq, 
			new ResponseDelegate(Response_SYNC_CHECK),
			isShowProgress:true
		);
	}

	/// <summary>
	/// 전투 최초 로딩완료 통지
	/// </summary>
	private void SEND_LoadingComplete()
	{
		// Carries only the serial. The server's reply to this arrives later as NOTIFY_START_DUEL
		// or other notifies, not in the empty handler.
		Request rq = new creatures.Request();
		rq.serial = 1;

		NetSingleton<ArenaNetHandler_Clone>.instance.Send( 
			creatures.C2S_Command.LOADING_COMPLETE, 
			rq, 
			new ResponseDelegate(Response_LOADING_COMPLETE),
			isShowProgress:true
		);
	}

	/// <summary>
	/// 스냅샷 전송 - 전투 재개 시(Continue), 상대가 Reconnect 시.
	/// </summary>
	private void SEND_SimpleSnapShot()
	{
		Request rq = new Request();
		rq.serial = 1;
		rq.simple_snapshot = new Request.SimpleSnapshot();

		// The random draw count and the last sync serial let the receiver line up its random
		// sequence and its sync checks with this client.
		rq.simple_snapshot.random_count = GameHandler.data.serverRandom.sync_count_;
		rq.simple_snapshot.sync_serial = GameHandler.data.syncCount;

		// 필드스킬
		rq.simple_snapshot.field_skill_position = new List<int>();
		List<int> tempFSkillRanges = GameHandler.dungeon.GetFieldSkillRanges();

		// When there are no field skill ranges, an empty position list is sent.
		if (tempFSkillRanges != null)
		{
			rq.simple_snapshot.field_skill_position.AddRange(tempFSkillRanges);		
		}

		rq.simple_snapshot.skill_table_index = GameHandler.data.gameProcessData.fieldSkillSet.orderIndex;	
		rq.simple_snapshot.turn_count = GameHandler.data.phaseCount;

		// 타일위의 오브젝트 리스트.
		if (rq.simple_snapshot.objects == null)
		{
			// The object list is created only when absent, and then gets one id and tile entry per
			// dungeon object.
			rq.simple_snapshot.objects = new List<global::creatures.Object>();
		}

		foreach(TileObject dObject in GameHandler.data.dungeonObjectList)
		{
			global::creatures.Object tempObject = new global::creatures.Object();

			tempObject.data_id = dObject.objectId;
			tempObject.position = dObject.tileId;

			rq.simple_snapshot.objects.Add(tempObject);	// 오브젝트 리스트 추가.
		}

		rq.simple_snapshot.blue_troop = new List<Creature>();
		rq.simple_snapshot.red_troop = new List<Creature>();

		bool isWriteable;
		// One pass per formation value from Leader up to 3. Each pass adds every creature with
		// that formation, or an empty Creature when none matches, so a missing formation still
		// holds its slot.
		for(Formation i = Formation.Leader; (int)i < 4; i++)
		{
			isWriteable = false;
			foreach(CreatureActivatior blueCreature in GameHandler.data.blueTeamCreatures)
			{
				if(blueCreature.GetCreatureGameData().formation == i)
				{
					isWriteable = true;
					rq.simple_snapshot.blue_troop.Add(blueCreature.GetCreatureTroop());
				}
			}

			if(!isWriteable)
			{
				rq.simple_snapshot.blue_troop.Add(new Creature());
			}
		}

		for(Formation i = Formation.Leader; (int)i < 4; i++)
		{
			isWriteable = false;
			foreach(CreatureActivatior redCreature in GameHandler.data.redTeamCreatures)
			{
				if(redCreature.GetCreatureGameData().formation == i)
				{
					isWriteable = true;
					rq.simple_snapshot.red_troop.Add(redCreature.GetCreatureTroop());
				}
			}

			if(!isWriteable)
			{
				rq.simple_snapshot.red_troop.Add(new Creature());
			}
		}

		rq.simple_snapshot.blue_troop_equip_item = new List<Item>();
		rq.simple_snapshot.red_troop_equip_item = new List<Item>();

		// Only the local player's equipped items are sent, on the player's side; the other side's
		// item list stays empty.
		if(GameHandler.data.playerTeam == TeamEnum.BlueTeam)
		{
			rq.simple_snapshot.blue_troop_equip_item.AddRange(GSingleton<StorageArena>.instance.playerItemList);
		}
		else
		{
			rq.simple_snapshot.red_troop_equip_item.AddRange(GSingleton<StorageArena>.instance.playerItemList);
		}

		NetSingleton<ArenaNetHandler_Clone>.instance.Send( 
			creatures.C2S_Command.SNAPSHOT, 
			rq, 
			new ResponseDelegate(Response_SNAPSHOT),
			isShowProgress:true
		);

		// A 600-second popup stays open until PrepareTurnCoroutine force-closes it after the
		// snapshot flag clears.
		InstancePopup.OpenAndSetPopup("ReconnectArena_02", true, 600.0f);
	}

	void Response_SYNC_CHECK(global::creatures.Response msg)
	{
		// HP is overwritten only when the server flags a revision. Null lists are skipped, and
		// entries past the team size are ignored; for example, four values for a three-creature
		// team skip the fourth.
		if(msg.is_pvp_hp_revision == true)
		{
			if(msg.hp_revision_data.blue_hp != null)
			{
				for(int i = 0; i < msg.hp_revision_data.blue_hp.Count ; ++i)
				{
					if(i > GameHandler.data.blueTeamCreatures.Count -1)
					{
						continue;
					}
					GameHandler.data.blueTeamCreatures[i].SetCreatureHP(msg.hp_revision_data.blue_hp[i]);
				}
			}
			
			if(msg.hp_revision_data.red_hp != null)
			{
				for(int i = 0; i < msg.hp_revision_data.red_hp.Count ; ++i)
				{
					if(i > GameHandler.data.redTeamCreatures.Count -1)
					{
						continue;
					}
					GameHandler.data.redTeamCreatures[i].SetCreatureHP(msg.hp_revision_data.red_hp[i]);
				}
			}
		}
	}

	void Response_DUEL_COMMAND(global::creatures.Response msg)
	{
	}

	void Response_SNAPSHOT(global::creatures.Response msg)
	{
	}

	void Response_LOADING_COMPLETE(global::creatures.Response msg)
	{
	}

	
	// 네트워크로 변경하지 말고 NotifyDelegate로 처리함.
	public bool OnNotifyDelegate(int rmiId, global::creatures.Response msg)
	{
		WaitCollider.Close();	//PvP Notify의 경우 진행바를 닫아줌.

		switch((global::creatures.S2C_Command)rmiId)
		{
		case creatures.S2C_Command.NOTIFY_START_DUEL:
			{
				GameHandler.data.isReadyToStartGame = true;
				// The game starts against the AI when the opponent is not connected at start time.
				GameHandler.data.isEnemyAIMode = (msg.connected_opponent == false);
				_isWaitStartDuelNotify = false;				// _isWaitStartDuelCreation 이 진입을 스톱 하기 때문에 해제하지 않으면
															// 재접속 상태에서 Update 코루틴이 멈춘다.
				ChangeCombatState(CombatState.StartGame);
				return true;
			}

		case creatures.S2C_Command.NOTIFY_DUEL_COMMAND:
			{
				StartCoroutine(ProcessReceiveCommand(msg.command));
			}
			break;

		case creatures.S2C_Command.NOTIFY_DISCONNECTED_OPPONENT:
			{
				// Before the start notify, a disconnect starts the game directly against the AI.
				// If the AI mode is already on, nothing more is done.
				if(_isWaitStartDuelNotify)
				{
					_isWaitStartDuelNotify = false;
					GameHandler.data.isReadyToStartGame = true;
					GameHandler.data.isEnemyAIMode = true;
					ChangeCombatState(CombatState.StartGame);
					return true;
				}

				if(GameHandler.data.isEnemyAIMode)
				{
					return true;
				}
						
				GameHandler.data.isEnemyAIMode = true;

				//적의 턴에 Disconnect된 상황.
				if(_isNeedToSendSimpleSnapShot)
				{
					// The opponent had reconnected but dropped again, so clearing the flag
					// releases the snapshot wait loop in PrepareTurnCoroutine.
					_isNeedToSendSimpleSnapShot = false;
					InstancePopup.OpenAndSetPopup("ReconnectArena_03", true, 3f);
					StopCoroutine("PrepareTurnCoroutine");
				}

				// The AI takes over only if the game is waiting on the enemy or has no state, and
				// it is the enemy's turn. It resumes with Stay when IsCheckMoveableCreatures is
				// true, otherwise with AISkill.
				if(GameHandler.data.combatState == CombatState.SelectTileEnemy || 
				   GameHandler.data.combatState == CombatState.None)
				{
					//적의 턴이라면 진행
					if(GameHandler.data.currentTeam == GameHandler.data.enemyTeam)
					{
						//턴 카운트 시작
						StartBattleTimer();
						
						if(GameHandler.creature.IsCheckMoveableCreatures())
						{
							ChangeCombatState(CombatState.Stay);
						}
						else
						{
							ChangeCombatState(CombatState.AISkill);
						}
					}
				}
				break;
			}

		case creatures.S2C_Command.NOTIFY_RECONNECTED_OPPONENT:
			{
				//적의 턴에서만 응답을 받아서 Reconnect Notify를 받았다는 의미와 같다.
				_isNeedToSendSimpleSnapShot = true;
				// PrepareTurnCoroutine reads this flag to send a snapshot on the enemy's turn.
				break;
			}

		case creatures.S2C_Command.NOTIFY_RECONNECTED_COMPLETE:
			{
				// If the game has started and a snapshot is pending, the flag is cleared and
				// PrepareTurnCoroutine is restarted. If the game has not started, it starts here.
				if(GameHandler.data.isReadyToStartGame)
				{
					//내 턴의 상황. 적이 Disconnect됬다가 다시 접속했을 경우.
					if(_isNeedToSendSimpleSnapShot)
					{
						_isNeedToSendSimpleSnapShot = false;
						
						StopCoroutine("PrepareTurnCoroutine");
						StartCoroutine("PrepareTurnCoroutine");
					}
				}

				else
				{
					GameHandler.data.isReadyToStartGame = true;
					ChangeCombatState(CombatState.StartGame);
				}

				break;
			}

		case creatures.S2C_Command.NOTIFY_GAME_OVER:
			{
				Util.LOG.DebugNetwork("InGameProcessorPvP.cs>> NOTIFY_GAME_OVER");

				// Any result other than VICTORY or DEFEAT counts as a draw.
				Response.DuelResult.Result result = msg.duel_result.victory_of_defeat;

				if(result == Response.DuelResult.Result.VICTORY)
				{
					GameHandler.data.resultState = ResultState.Victory;
				}
				else if(result == Response.DuelResult.Result.DEFEAT)
				{
					GameHandler.data.resultState = ResultState.Defeat;
				}
				else
				{
					// On a draw, a READ_DATA request is sent carrying the duel id, both users' ids
					// and nicknames mapped to blue and red by the player's team, and one ReadData
					// per creature.
					GameHandler.data.resultState = ResultState.Draw;

					//Draw시 쌍방에게 리드 데이터 요청
					Request rq = new Request();
					rq.serial = 1;

					if(rq.write_data == null)
						rq.write_data = new Request.WriteData();

					if(rq.write_data.blue_read_data == null)
						rq.write_data.blue_read_data = new List<Request.ReadData>();

					if(rq.write_data.red_read_data == null)
						rq.write_data.red_read_data = new List<Request.ReadData>();

					rq.write_data.duel_id = msg.duel_result.duel_id;

					if(GameHandler.data.playerTeam == TeamEnum.BlueTeam)
					{
						rq.write_data.blue_user_id = GSingleton<StorageArena>.instance.duelPlayerInfo.user_id;
						rq.write_data.blue_nickname = GSingleton<StorageArena>.instance.duelPlayerInfo.nickname;
						rq.write_data.red_user_id = GSingleton<StorageArena>.instance.duelEnemyInfo.user_id;
						rq.write_data.red_nickname = GSingleton<StorageArena>.instance.duelEnemyInfo.nickname;
					}
					else
					{
						rq.write_data.blue_user_id = GSingleton<StorageArena>.instance.duelEnemyInfo.user_id;
						rq.write_data.blue_nickname = GSingleton<StorageArena>.instance.duelEnemyInfo.nickname;
						rq.write_data.red_user_id = GSingleton<StorageArena>.instance.duelPlayerInfo.user_id;
						rq.write_data.red_nickname = GSingleton<StorageArena>.instance.duelPlayerInfo.nickname;
					}

					CreatureData creatureData = null;

					// 파티 정보
					for(int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
					{
						// SetHackingCheckData fills each ReadData from the creature's data, in
						// team list order.
						creatureData = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().creaturedata;

						Request.ReadData tempReadData = new Request.ReadData();
						
						Util.GameContents.SetHackingCheckData(creatureData, tempReadData, true);

						rq.write_data.blue_read_data.Add(tempReadData);
					}

					for(int i = 0; i < GameHandler.data.redTeamCreatures.Count; ++i)
					{
						creatureData = GameHandler.data.redTeamCreatures[i].GetCreatureGameData().creaturedata;

						Request.ReadData tempReadData = new Request.ReadData();
						
						Util.GameContents.SetHackingCheckData(creatureData, tempReadData, true);

						rq.write_data.red_read_data.Add(tempReadData);
					}

					NetSingleton<ArenaNetHandler_Clone>.instance.Send(
						creatures.C2S_Command.READ_DATA, rq, null, isShowProgress:true);
				}

				// The ladder change uses the stored ladderPoint as read here, before
				// SetDuelResultData is called. For example, a new score of 1200 and a stored 1150
				// give 50.
				GameHandler.data.acquireGold = msg.duel_result.reward_gold;
				GameHandler.data.acquireCp = msg.duel_result.reward_cp;
				//변경 된 리그포인트 값 계산하기.
				GameHandler.data.ladderScore = msg.duel_result.ladder_score - GSingleton<StorageUser>.instance.ladderPoint;

				// Receives the stored leagueTableNo and the result's league, and is called before
				// SetDuelResultData.
				GSingleton<DirectionFlags>.instance.ChangeLeagueDirectionInfo(GSingleton<StorageUser>.instance.leagueTableNo, msg.duel_result.league);

				//UserInfo 리그 정보 갱신.
				GSingleton<StorageUser>.instance.SetDuelResultData(msg.duel_result);

				//리플레이 데이터 저장.
				GameHandler.replay.SaveReplay( msg.duel_result.duel_id, GSingleton<StorageArena>.instance.commands, GameHandler.data.resultState);
				
				//전투 결과 수신 패킷 처리 여부
				_isReceivePvPResultPacket = true;

				//결과 수신 처리 여부
				GameHandler.data.isPReceiveResult = true;

				// The PvP tutorial is marked complete only while it is running and not yet
				// completed.
				if(GSingleton<StorageScenario>.instance.pvpTutorialState == PVPTUTO_STATE.RUNNING)
				{
					if(!GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstPvP))
					{
						GSingleton<StorageScenario>.instance.pvpTutorialState = PVPTUTO_STATE.COMPLETE; //튜토리얼 종료시 변경
					}
				}
				
				// The game speed is set to 2 before the switch to the Result state.
				GameHandler.data.baseGameSpeed = 2f;
				ChangeCombatState (CombatState.Result);

				return true;
			}

		case creatures.S2C_Command.NOTIFY_MACRO_CHAT:
			{
				// The chat number is cast straight to PvpMacroChatType for the enemy chat box.
				GameHandler.dungeonUI.ShowPvPChatMacroBoxEnemy((PvpMacroChatType)msg.macro_chat_no);
				return true;
			}
		default:
			return false;
		}
		// Reached by the duel command, disconnect and both reconnect notifies after their break.
		return true;
	}	

	/// <summary>
	/// 상대 command 처리
	/// </summary>
	///
	/// <param name="receiveCommand">Receive command.</param>
	private IEnumerator ProcessReceiveCommand(global::creatures.Command receiveCommand)
	{
		// Commands that arrive after the result are dropped.
		if(_isReceivePvPResultPacket)
		{
			yield break;
		}

		if(GameHandler.data.isReadyToStartGame == false)
		{
			// Holds the command until the game has started or been restored after a reconnect.
			while (GameHandler.data.isReadyToStartGame == false)
			{
				yield return null;
			}
		}

		// The timer stops even for a null command, which then triggers no state change.
		StopBattleTimer();	 // 타이머 일시정지

		if(receiveCommand != null)
		{
			// 저장해놓음.
			GSingleton<StorageArena>.instance.duelSnapshot.commands.Add(receiveCommand);
		
			// 상대 커맨드로 4명중 짯는지 검색
			Formation targetCreatureId = (Formation)receiveCommand.target_creature;
			// The target is looked up by formation within the enemy team.
			CreatureActivatior commandTargetCreature = GameHandler.data.GetCreature(targetCreatureId, GameHandler.data.enemyTeam);

			
			switch((global::creatures.Command.CommandType)receiveCommand.type)
			{
			case global::creatures.Command.CommandType.SKILL:
				{	//커맨드가 스킬일 경우 즉시 시전
					// A skill command is cast immediately with no state change.
					commandTargetCreature.GetCreatureskill().UseActiveSkill(SkillUserType.EnemyPvP);
				}
				break;
			case global::creatures.Command.CommandType.MOVE:
				{
					// The opponent's tile and creature are set before the PvPEnemyMove state,
					// which uses them.
					_selectedTile = GameHandler.data.GetTileInfo(receiveCommand.target_pos);
					_pickedCreature = commandTargetCreature;
					ChangeCombatState(CombatState.PvPEnemyMove);
				}
				break;
			default:
				// Any other command type returns the turn to Stay.
				ChangeCombatState(CombatState.Stay);
				break;
			}
		}
	}
}
}
