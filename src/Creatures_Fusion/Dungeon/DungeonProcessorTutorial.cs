/*
 * Runs a dungeon as a scripted tutorial instead of a normal battle loop. Loading hands
 * TutorialHandler callbacks into this processor: changing combat state, reviving player creatures,
 * resetting picking data and checking for dead enemies. It then starts the tutorial script for the
 * current dungeon and enters StartGame, which only raises the ready flag. ReStartTutorial removes
 * creatures, effects and dungeon objects, resets the handler and runs the same tutorial again.
 */
using UnityEngine;
using System.Collections;

namespace Creatures
{
    public class DungeonProcessorTutorial : DungeonProcessor
    {
        #region MONO

        /// <summary>
        /// The tutorial handler is initialised only after the base setup has run.
        /// </summary>
        private void Awake()
        {
            base.Awake();
            GameHandler.tutorial.Initialize();
        }

        #endregion

        #region LOADING GAME

        protected override IEnumerator LoadingGameCoroutine()
        {
            Util.LOG.DebugInGame("DungeonProcessorTutorial.cs > LoadingGameCoroutine()");

            // All callbacks are assigned before RunTutorial is called.
            MonoSingleton<TutorialHandler>.instance._changeCombatStateFunc = ChangeCombatState;

            // 시나리오의 공통으로 들어가는 명령어. 모든 플레이어 크리처를 부활시킨다.
            MonoSingleton<TutorialHandler>.instance._ReviveAllPlayerCreatureFunc = GameHandler.direction.RevivePlayerCreature;

            // SelecTile 할때.
            MonoSingleton<TutorialHandler>.instance._resetPickingDataFunc = ResetPickingData;

            MonoSingleton<TutorialHandler>.instance._checkDeadEnemyFreeCombatFunc = CheckDeadEnemyForFreeCombat;
            
            // 튜토리얼 시작하기.
            TutorialNo tutorialNo = TableDungeon.GetGameTutorialNo(GameHandler.data._currentDungeonNo);
            // The tutorial number and script file are both looked up from the current dungeon
            // number.
            GameHandler.tutorial.RunTutorial(tutorialNo, TableDungeon.GetGameTutorialFile(GameHandler.data._currentDungeonNo), false);

            ChangeCombatState(CombatState.StartGame);

            yield return null;
        }

        /// <summary>
        /// Shows no battle-start or turn text, unlike the other processors; it only marks the game
        /// ready to start.
        /// </summary>
        protected override IEnumerator StartGameCoroutine()
        {
            Util.LOG.DebugInGame("DungeonProcessorTutorial.cs > StartGameCoroutine()");
            GameHandler.data.isReadyToStartGame = true;
            yield return null;
        }
        #endregion

        #region INGAME

        /// <summary>
        /// Wraps the coroutine in a plain void method so it can be stored as the
        /// `_checkDeadEnemyFreeCombatFunc` callback.
        /// </summary>
        private void CheckDeadEnemyForFreeCombat()
        {
            StartCoroutine(CheckDeadEnemyCoroutineFreeCombat());
        }

        /// <summary>
        /// Uses the same result rules as the other processors: ChallengeArena goes to the next
        /// wave, BattleField keeps the stored result, and other regions win or go to the next area.
        /// If enemies survive, it resets picking data and shows the player-turn text before handing
        /// control back.
        /// </summary>
        private IEnumerator CheckDeadEnemyCoroutineFreeCombat()
        {
            Util.LOG.DebugInGame("DungeonProcessorTutorial.cs > CheckAreaClearCoroutineFreeCombat()");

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
                    if (GameHandler.data.isLastArea == true)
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

            ResetPickingData();
            GameHandler.direction.ShowAnimationText(AnimTextType.PlayerTurn);
            yield return new WaitForSeconds(GameHandler.direction.textValue._setTeamTurnTextTime);

            // The check runs after the text delay, so SelectTile is skipped if the state turned
            // into MoveMouse during the wait.
            if (GameHandler.data.combatState != CombatState.MoveMouse)
            {
                ChangeCombatState(CombatState.SelectTile);
            }
           
        }
    
        #endregion

        #region Test

        /// <summary>
        /// Combat data is cleared before the creature objects are destroyed, and the team lists are
        /// emptied at once. After that the tutorial number currently stored is rerun with the file
        /// of the current dungeon.
        /// </summary>
        public void ReStartTutorial()
        {
            ResetPickingData();

            // 현재 크리처들의 정보만을 초기화.
            CreatureActivatior.ClearAllCreatureCombatData();

            for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; i++)
            {
                Destroy(GameHandler.data.blueTeamCreatures[i].gameObject);
            }
            for (int i = 0; i < GameHandler.data.redTeamCreatures.Count; i++)
            {
                Destroy(GameHandler.data.redTeamCreatures[i].gameObject);
            }

            GameHandler.data.blueTeamCreatures.Clear();
            GameHandler.data.redTeamCreatures.Clear();

            GameHandler.direction.DestroyEffectByCreatureTurn();
            GameHandler.direction.DestroyAllEffect();
            GameHandler.damage.HideExpectCombatDataFont();
            GameHandler.dungeon.DestroyDungeonObjects();
            GameHandler.direction.DestroyDropObjects();
            GameHandler.direction.isCompleteBossApeear = false;

            // The handler state is reset before RunTutorial starts the script again.
            MonoSingleton<TutorialHandler>.instance.ReseTutorialState();
            GameHandler.tutorial.RunTutorial(GameHandler.tutorial.currentTutorialNo, TableDungeon.GetGameTutorialFile(GameHandler.data._currentDungeonNo), false);
        }
        #endregion
    }
}
