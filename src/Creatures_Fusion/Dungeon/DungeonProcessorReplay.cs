/*
 * Plays back a recorded battle from a stored command list instead of taking player or AI input.
 * Loading spawns the recorded side's creatures first, then the other team, then dungeon objects,
 * leader and field skills and fighter abilities, and then moves to StartGame. Each
 * ProcessReplayCommand state advances the shared index `_commandOrder` and hands off to a move
 * display, a skill display or the stay state; once the index passes the end of the list, the
 * Result state follows. The move and skill coroutines read the command at that same index, so it
 * must not change while they run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
    public class DungeonProcessorReplay : DungeonProcessor
    {
        /// <summary>
        /// Index of the command being replayed. It starts at -1 so that the first increment in
        /// ProcessReplayCommand selects command 0. The two Show coroutines read the entry it points
        /// to.
        /// </summary>
        private int _commandOrder = -1;

        #region MONO

        /// <summary>
        /// Runs the base setup first. Only in test mode, and only when a test replay file name is
        /// stored, it loads that file through ReplayHandler.
        /// </summary>
        private void Awake() 
        {
            base.Awake();

            if (GameHandler.rule.isTestMode && !string.IsNullOrEmpty(GSingleton<StorageDungeon>.instance.testReplayFileName))
            {
                GSingleton<ReplayHandler>.instance.LoadReplayTest(GSingleton<StorageDungeon>.instance.testReplayFileName);
            }
        }

        #endregion

        #region NEXT STATE

        protected override IEnumerator LoadingGameCoroutine()
        {
            // Registers ReWind so the dungeon UI can restart playback by reloading the scene.
            GameHandler.dungeonUI.SetRewindReplayFunc(ReWind);

            // The recorded side (`_isBlueTeam`) is spawned first with the last argument true, and
            // the opposing roster after it with false. When `_isBlueTeam` is false, the red and
            // blue rosters swap roles.
            if (GameHandler.replay.currentReplay._isBlueTeam == true)
            {
                GameHandler.creature.CreateCreatureInBattleField(GameHandler.replay.currentReplay._blueCreatures, GameHandler.replay.currentReplay._blueitemList, true);
            }
            else
            {
                GameHandler.creature.CreateCreatureInBattleField(GameHandler.replay.currentReplay._redCreatures, GameHandler.replay.currentReplay._redItemList, true);
            }

            yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);


            if (GameHandler.replay.currentReplay._isBlueTeam == true)
            {
                GameHandler.creature.CreateCreatureInBattleField(GameHandler.replay.currentReplay._redCreatures, GameHandler.replay.currentReplay._redItemList, false);
            }
            else
            {
                GameHandler.creature.CreateCreatureInBattleField(GameHandler.replay.currentReplay._blueCreatures, GameHandler.replay.currentReplay._blueitemList, false);
            }

            // 상단 크리처 리스트를 화면에 보이게 한다.
            GameHandler.dungeonUI.SetEnemyCreaturePortrait();
                        
            yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);

            GameHandler.dungeon.CreateDungeonObject();
            
            yield return new WaitForSeconds(GameHandler.direction.dungeonValue._dungeonObjectCreateWaitTime);

            // Leader skills get TeamEnum.None. The coroutine then waits 70% of the duration
            // returned by the reverse elemental skill; for example, 2 seconds returned gives a 1.4
            // second wait.
            CreatureSkill.UseLeaderSkillForTeam(TeamEnum.None);
            float waitTime = GameHandler.dungeon.UseDungeonReverseElementalSkill(-1);
            yield return new WaitForSeconds(waitTime * 0.7f);

            // 대사 관련.
            GameHandler.data.blueTeamCreatures[0].AppearTalkBox();
            // Index 0 is read from both team lists, so each team needs at least one creature by
            // this point.
            GameHandler.data.redTeamCreatures[0].AppearTalkBox();

            // Fighter abilities are applied to every creature, blue team first and then red, with
            // no target and no delay.
            for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; i++)
            {
                CreatureActivatior blueCreature = GameHandler.data.blueTeamCreatures[i];
                GameHandler.abilityhandler.UseAbility(blueCreature, null, AbilityType.Fighter, 0f);
            }

            for (int i = 0; i < GameHandler.data.redTeamCreatures.Count; i++)
            {
                CreatureActivatior redCreature = GameHandler.data.redTeamCreatures[i];
                GameHandler.abilityhandler.UseAbility(redCreature, null, AbilityType.Fighter, 0f);
            }

            ChangeCombatState(CombatState.StartGame);
        }

        protected override IEnumerator StartGameCoroutine()
        {
            GameHandler.direction.ShowAnimationText(AnimTextType.BattleStart);
            yield return new WaitForSeconds(GameHandler.direction.textValue._startGameTextTime);

            // The field skill range is shown only when PrintFieldSkillWarning returns true.
            // Afterwards every range mark is hidden again.
            if (GameHandler.direction.PrintFieldSkillWarning() == true)
            {
                GameHandler.dungeon.ShowFieldSkillRange();
                yield return new WaitForSeconds(GameHandler.direction.skillValue._showFieldSkillRangeTime);

                GameHandler.skillEffect.HideAllSkillRangeMark(true);
            }

            // The turn banner depends only on whether the player's team is the current team.
            if (GameHandler.data.playerTeam == GameHandler.data.currentTeam)
            {
                GameHandler.direction.ShowAnimationText(AnimTextType.PlayerTurn);
            }
            else
            {
                GameHandler.direction.ShowAnimationText(AnimTextType.EnemyTurn);
            }
            yield return new WaitForSeconds(GameHandler.direction.textValue._setTeamTurnTextTime);

            // 전투 시작 화살표            
            CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();
            // The ready flag is raised just before the first recorded command is processed.
            // Playback then proceeds without waiting for input.
            GameHandler.data.isReadyToStartGame = true;
            ChangeCombatState(CombatState.ProcessReplayCommand);
        }

        /// <summary>
        /// Restarts the replay by loading the Dungeon scene directly, which rebuilds the battle
        /// from the beginning.
        /// </summary>
        public void ReWind()
        {
            SceneChanger.ChangeSceneDirect(SceneList.Dungeon);
        }

        /// <summary>
        /// Increments first, then checks bounds. With 3 commands, successive calls handle indices
        /// 0, 1 and 2, and the fourth call sees 3 &gt;= 3 and switches to Result. A command type
        /// other than MOVE, SKILL or STAY leaves the state unchanged.
        /// </summary>
        private void ProcessReplayCommand()
        {
            _commandOrder++;

            if (_commandOrder >= GameHandler.replay.currentReplay._commands.Count)
            {
                ChangeCombatState(CombatState.Result);
                return;
            }

            creatures.Command cmd = GameHandler.replay.currentReplay._commands[_commandOrder];
            Formation targetFormation = (Formation)cmd.target_creature;

            switch (cmd.type)
            {
                case creatures.Command.CommandType.MOVE:
                    ChangeCombatState(CombatState.ShowReplayMove);
                    break;

                case creatures.Command.CommandType.SKILL:
                    ChangeCombatState(CombatState.ShowReplaySkill);
                    break;

                case creatures.Command.CommandType.STAY:
                    ChangeCombatState(CombatState.Stay);
                    break;
            }
        }

        /// <summary>
        /// Waits 1 second, then resolves the acting creature from the command's formation slot and
        /// the destination tile from target_pos. It shows the movable, current-tile and destination
        /// marks for `_aiPostDelayTime`, then clears them and marks the selected tile. It enters
        /// Move with `_pickedCreature` and `_selectedTile` already set.
        /// </summary>
        private IEnumerator ShowReplayMoveCoroutine()
        {
            yield return new WaitForSeconds(1f);

            creatures.Command currentCommand = GameHandler.replay.currentReplay._commands[_commandOrder];

            _pickedCreature = GameHandler.data.GetCurrentCreature((Formation)(currentCommand.target_creature));
            _selectedTile = GameHandler.data.GetTileInfo(currentCommand.target_pos);

            TileHandler.ShowMovableMark(_pickedCreature, true);

            CreatureGameData pickedcreatureGameData = _pickedCreature.GetCreatureGameData();
            
            GameHandler.direction.ShowCurrentTileMark(pickedcreatureGameData.tileIndexArray[0], true);
            GameHandler.direction.ProducePreviousTileMarkForAI(_selectedTile.transform.position);

            yield return new WaitForSeconds(GameHandler.direction.combatValue._aiPostDelayTime);

            TileHandler.ShowMovableMark(null, false);
            GameHandler.direction.StopProducePreviousTileMarkForAI();
            GameHandler.direction.ShowCurrentTileMark(_selectedTile, false);
            GameHandler.direction.ShowSelectedTileMark(_selectedTile, true);

            ChangeCombatState(CombatState.Move);
        }

        /// <summary>
        /// Waits 1 second and shows the creature's skill range for half a second. It then fires the
        /// active skill as an AI user and polls once per frame until the skill reports it is done.
        /// </summary>
        private IEnumerator ShowReplaySkillCoroutine()
        {
            yield return new WaitForSeconds(1f);

            creatures.Command currentCommand = GameHandler.replay.currentReplay._commands[_commandOrder];

            _pickedCreature = GameHandler.data.GetCurrentCreature((Formation)(currentCommand.target_creature));
            _selectedTile = GameHandler.data.GetTileInfo(currentCommand.target_pos);

            _pickedCreature.GetCreatureskill().ShowSkillRange(true);

            yield return new WaitForSeconds(0.5f);

            _pickedCreature.GetCreatureskill().HideSkillRange();
            _pickedCreature.GetCreatureskill().UseActiveSkill(SkillUserType.AI);

            while (_pickedCreature.GetCreatureskill().isProcessingSkill() == true)
            {
                yield return null;
            }

            // Only when CheckCreatureHp returns more than 0, this waits for death and revive
            // animations to finish. It loops until every dying creature is at EndDie and every
            // reviving one is at EndRevive. Empty lists match at once, so the loop exits
            // immediately.
            if (GameHandler.creature.CheckCreatureHp() > 0)
            {
                int dyingCount = 0;
                int reviveCount = 0;

                float waitTime = 0f;
                
                while (true)
                {
                    dyingCount = 0;
                    for (int i = 0; i < GameHandler.data.dyingCreatures.Count; i++)
                    {
                        if (GameHandler.data.dyingCreatures[i].dieState == DieState.EndDie) dyingCount++;
                    }

                    reviveCount = 0;
                    for (int i = 0; i < GameHandler.data.reviveCreatures.Count; i++)
                    {
                        if (GameHandler.data.reviveCreatures[i].dieState == DieState.EndRevive) reviveCount++;
                    }
                    
                    if (dyingCount == GameHandler.data.dyingCreatures.Count && reviveCount == GameHandler.data.reviveCreatures.Count)
                    {
                        break;
                    }

                    yield return null;
                    // Elapsed time is summed from smoothDeltaTime, and the loop gives up after 10
                    // seconds even if some animations are still unfinished.
                    waitTime += Time.smoothDeltaTime;

                    if (waitTime >= 10f)
                    {
                        break;
                    }
                }
            }

            // Player defeat is checked before enemy defeat, so when both sides are wiped out the
            // result is Defeat.
            if (GameHandler.creature.CheckDeadPlayerCreatures() == true)
            {
                GameHandler.data.resultState = ResultState.Defeat;
                ChangeCombatState(CombatState.Result);
                yield break;
            }

            if (GameHandler.creature.CheckDeadEnemyCreatures() == true)
            {
                // 도전의 투기장
                if (GameHandler.data.regionType == RegionType.ChallengeArena)
                {
                    GameHandler.data.resultState = ResultState.GoNextWave;
                }
                // 도전의 투기장이 아닌경우만 체크.
                else if (GameHandler.data.regionType != RegionType.BattleField)
                {
                    if (GameHandler.data.isLastArea)
                    {
                        GameHandler.data.resultState = ResultState.Victory;
                    }
                    else
                    {
                        GameHandler.data.resultState = ResultState.GoNextArea;
                    }
                }

                ChangeCombatState(CombatState.Result);
                yield break;
            }

            // Neither side is wiped out, so playback continues with the next recorded command.
            ChangeCombatState(CombatState.ProcessReplayCommand);
        }

        /// <summary>
        /// A new turn needs no input in a replay: after the turn arrow starts, it goes straight to
        /// the next command.
        /// </summary>
        protected override IEnumerator PrepareTurnCoroutine()
        {
            CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();
            ChangeCombatState(CombatState.ProcessReplayCommand);
            yield break;
        }

        /// <summary>
        /// The base transition runs first, and then the replay-only states are handled.
        /// ProcessReplayCommand runs synchronously inside this call. The two Show states stop the
        /// battle timer before their coroutine starts.
        /// </summary>
        protected override void ChangeCombatState(CombatState state)
        {
            base.ChangeCombatState(state);

            switch (state)
            {
                case CombatState.ProcessReplayCommand:
                    ProcessReplayCommand();
                    break;

                case CombatState.ShowReplayMove:
                    
                    StopBattleTimer();
                    StartCoroutine(ShowReplayMoveCoroutine());
                    break;

                case CombatState.ShowReplaySkill:

                    StopBattleTimer();
                    StartCoroutine(ShowReplaySkillCoroutine());
                    break;
            }
        }

        #endregion
    }
}
