/*
 * Runs one team's combat turn and previews it, attached to a Unity object so that it can start
 * coroutines. Each entry point rebuilds `_combatSortList` with the picked creature first, then the
 * rest of the current team. Combat is done in two steps: a compose step precomputes damage, combo
 * points and combo partners, then an apply step calls `Attack` and counter abilities. A coroutine
 * then replays the same order with timed camera and text effects before it hands the next
 * `CombatState` to `_changeCombatStateFunc`. Normal areas track per-target creatures through
 * `_comboAttackerList`, while big-boss and raid-boss areas work on attackable tiles and gather
 * every total on `redTeamCreatures[0]` using `_comboList`. The `ExpectCombat_*` methods fill the
 * same points and show arrows and marks for a planned move without composing any damage.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// A MonoBehaviour is needed so that `RunCombat` can call `StartCoroutine`, and so that Unity
    /// calls `OnDestroy` for cleanup.
    /// </summary>
    public class CombatHandler : MonoBehaviour
    {
        /// <summary>
        /// Takes the state that should follow a finished phase: `Result`, `Combat` or
        /// `CheckAreaClear`.
        /// </summary>
        public delegate void ChangeCombatStateFunc(CombatState state);

        /// <summary>
        /// It must be assigned before any coroutine here ends, because every coroutine calls it
        /// with no null check.
        /// </summary>
        public ChangeCombatStateFunc _changeCombatStateFunc;

        // 콤보 부여한 몬스터(comboTarget) 리스트
        private List<CreatureActivatior> _comboList = new List<CreatureActivatior>();

        // 공격자(comboTarget), 콤보 무기, 콤보 타겟 리스트
        private Dictionary<CreatureActivatior, List<List<CreatureActivatior>>> _comboAttackerList = new Dictionary<CreatureActivatior, List<List<CreatureActivatior>>>();

        /// <summary>
        /// This is the attack order shared by the compose, apply, replay and preview steps. Each
        /// entry point clears and refills it, so the apply and replay steps depend on the compose
        /// step having filled it for the same turn.
        /// </summary>
        private List<CreatureActivatior> _combatSortList = new List<CreatureActivatior>();

        private Stopwatch _stopwatch = new Stopwatch();


        /// <summary>
        /// Returns the field itself, so callers see later `Clear`/`Add` calls from
        /// `ComposeCombatDataBigBoss`. After `OnDestroy` it returns null.
        /// </summary>
        public List<CreatureActivatior> comboList
        {
            get
            {
                return _comboList;
            }
        }

        /// <summary>
        /// For each attacker, element j of the value holds the creatures that join its attack on
        /// `attacker.attackableTargets[j]`. This list may be empty. Attackers with no targets have
        /// no key.
        /// </summary>
        public Dictionary<CreatureActivatior, List<List<CreatureActivatior>>> comboAttackerList
        {
            get
            {
                return _comboAttackerList;
            }
        }


        /// <summary>
        /// Both combo collections are emptied and then dropped, so after destruction the two public
        /// accessors return null.
        /// </summary>
        void OnDestroy()
        {
            _comboList.Clear();
            _comboList = null;

            _comboAttackerList.Clear();
            _comboAttackerList = null;

            _combatSortList.Clear();
        }


        //
        // 타작 스킬

        public IEnumerator RunChargedSkillCoroutine(CreatureActivatior pickedCreature)
        {
            // Builds the order as the picked creature first (only if it is non-null), then every
            // other team member in list order. Skipping the picked creature keeps it from
            // appearing twice.
            _combatSortList.Clear();

            if (null != pickedCreature)
            {
                _combatSortList.Add(pickedCreature);
            }

            List<CreatureActivatior> curTeamList = GameHandler.data.GetCurrentTeamList();
            for (int i = 0; i < curTeamList.Count; i++)
            {
                if (pickedCreature == curTeamList[i])
                {
                    continue;
                }

                _combatSortList.Add(curTeamList[i]);
            }

            float skillTime = 0;
            float SkillTimeSum = 0;

            for (int i = 0; i < _combatSortList.Count; i++)
            {
                // Only charged skills get a range indicator and a one-second pause first.
                // `RunChargedSkill` below is still called for every creature in the order.
                if (_combatSortList[i].GetCreatureskill().isCharged)
                {
                    GameHandler.skillEffect.ShowAttackerChargedSkillRangeDirection(_combatSortList[i], _combatSortList[i].GetCreatureGameData().tileIndexArray[0], _combatSortList[i].GetCreatureskill().skillId);
                    yield return new WaitForSeconds(1f);
                }

                // The returned time only adds to a sum. The sum later decides whether the short
                // 0.25 s pause happens at all.
                skillTime = _combatSortList[i].GetCreatureskill().RunChargedSkill();
                SkillTimeSum += skillTime;

                // skill 모션이 끝나는 시간을 지연하는 부분
                while (_combatSortList[i].GetCreatureskill().isProcessingSkill())
                {
                    yield return null;
                }

                // When `CheckOppositeTeamsHP` returns true, the remaining creatures in the order
                // do not run their skills.
                if (GameHandler.creature.CheckOppositeTeamsHP())
                {
                    break;
                }
            }

            // The pause happens only if at least one skill reported a positive time. For example,
            // if the returned times are 0 and 0, there is no pause.
            if ((0 < SkillTimeSum))
            {
                yield return new WaitForSeconds(0.25f);
            }

            // The wait for death and revive animations only runs when `CheckCreatureHp` returns
            // more than 0.
            if (0 < GameHandler.creature.CheckCreatureHp())
            {
                // 시체 처리 기다림
                int dyingCount = 0;
                int reviveCount = 0;
                float waitTime = 0;

                // Each pass recounts the entries that reached `EndDie` or `EndRevive` and leaves
                // the loop once every entry has. Empty lists match at once because 0 == 0.
                // Otherwise it yields one frame and adds that frame's time, so at about 60 fps the
                // 10-second cap ends the wait after roughly 600 frames.
                while (true)
                {
                    dyingCount = 0;
                    reviveCount = 0;

                    for (int i = 0; i < GameHandler.data.dyingCreatures.Count; i++)
                    {
                        if (DieState.EndDie == GameHandler.data.dyingCreatures[i].dieState)
                        {
                            dyingCount++;
                        }
                    }
                    for (int i = 0; i < GameHandler.data.reviveCreatures.Count; i++)
                    {
                        if (DieState.EndRevive == GameHandler.data.reviveCreatures[i].dieState)
                        {
                            reviveCount++;
                        }
                    }

                    if (dyingCount == GameHandler.data.dyingCreatures.Count &&
                        reviveCount == GameHandler.data.reviveCreatures.Count)
                    {
                        break;
                    }

                    yield return null;

                    waitTime += Time.smoothDeltaTime;
                    // 10초가 지나도 끝나지 않으면 강제 종료하도록 함.
                    if (10f <= waitTime)
                    {
                        break;
                    }
                }
            }

            // 타작 결과
            // 1. 플레이어 팀 캐릭터가 전부 쓰려졌는지
            if (GameHandler.creature.CheckDeadPlayerCreatures())
            {
                // The player-side check comes first, so a turn in which both sides fall ends in
                // `Defeat`.
                GameHandler.data.resultState = ResultState.Defeat;

                _changeCombatStateFunc(CombatState.Result);
                yield break;
            }
            // 2. 몬스터가 전부 쓰러졌는지    
            else if (GameHandler.creature.CheckDeadEnemyCreatures())
            {   
                // `ChallengeArena` goes to the next wave. `BattleField` keeps whatever
                // `resultState` already holds. Other regions choose `Victory` or `GoNextArea` from
                // `isLastArea`.
                if (GameHandler.data.regionType == RegionType.ChallengeArena)
                {
                    GameHandler.data.resultState = ResultState.GoNextWave;
                }
                else if (GameHandler.data.regionType == RegionType.BattleField)
                {
                    // none 유지
                }
                else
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
                // Both decisive outcomes hand off to `Result`. The coroutine stops so that the
                // `Combat` handoff below does not also run.
                _changeCombatStateFunc(CombatState.Result);
                yield break;
            }
            else
            {
                // If neither side is fully down, the turn continues in the `Combat` state.
                _changeCombatStateFunc(CombatState.Combat);
            }
        }


        //
        // 전투 실행

        public void RunCombat(CreatureActivatior pickedCreature)
        {
            // The state is set before the coroutine starts. The coroutine then runs over later
            // frames, so this method returns before any combat is played.
            GameHandler.data.combatState = CombatState.Combat;

            // The tile-based boss path is used only on the player team's turn in a BigBoss or
            // RaidBoss area that is not divided. Enemy turns and divided boss battles use the
            // normal per-target path.
            if ((AreaType.BigBoss == GameHandler.data.GetAreaType()) ||
                (AreaType.RaidBoss == GameHandler.data.GetAreaType()))
            {
                if (GameHandler.data.currentTeam == GameHandler.data.playerTeam)
                {
                    if (GameHandler.data.bigBossDivideSaveData._isDivide)
                    {
                        // 분리 배틀시 일반형 지역배틀
                        StartCoroutine(CombatNormalAreaCoroutine(pickedCreature));
                    }
                    else
                    {
                        StartCoroutine(CombatBigBossAreaCoroutine(pickedCreature));
                    }
                }
                else
                {
                    StartCoroutine(CombatNormalAreaCoroutine(pickedCreature));
                }
            }
            else
            {
                StartCoroutine(CombatNormalAreaCoroutine(pickedCreature));
            }
        }

        /// <summary>
        /// Clears the static combat, damage and counter data and the given dictionary, then
        /// recomputes each creature's `attackableTargets`. For every attacker and target, it
        /// gathers the other creatures that can also hit that target and composes damage entries
        /// for all of them. The result is one dictionary entry per attacker that has targets. Its
        /// list runs parallel to the attacker's remaining targets, which `CombatNormalArea` walks
        /// by index.
        /// </summary>
        private void ComposeCombatDataNormal(CreatureActivatior pickedCreature, Dictionary<CreatureActivatior, List<List<CreatureActivatior>>> comboAttackerList)
        {
            _combatSortList.Clear();

            if (null != pickedCreature)
            {
                _combatSortList.Add(pickedCreature);
            }

            CreatureActivatior creatureActivatior = null;
            // The team list is fetched again on every iteration. The loop gives the same order as
            // the other entry points, so every step iterates creatures identically.
            for (int i = 0; i < GameHandler.data.GetCurrentTeamList().Count; i++)
            {
                creatureActivatior = GameHandler.data.GetCurrentTeamList()[i];
                if (pickedCreature == creatureActivatior)
                {
                    continue;
                }

                _combatSortList.Add(creatureActivatior);
            }


            // These resets must come before composing. Without them, damage and counter entries
            // from the previous turn would add to this turn's entries.
            CreatureActivatior.ClearAllCreatureCombatData();
            CreatureActivatior.ClearAllCreatureDamageData();
            CreatureActivatior.ClearCounterDamageData();

            // `Dictionary.Add` at the end of the attacker loop throws on a key that is already
            // present, so entries left from a previous turn must be removed first.
            comboAttackerList.Clear();


            // 공격 가능한 적 위치를 세팅
            CreatureActivatior.GetAllCreatureTargetListCurrentTeam();


            // 타작 데이터 계산
            int atkDirCount = 0;

            AttackDir attackDir1 = AttackDir.Start;
            AttackDir attackDir2 = AttackDir.Start;
            bool isEvasion = false;
            bool isCombo = false;

            List<List<CreatureActivatior>> attackModifieres = null;

            CreatureActivatior attacker = null;

            for (int i = 0; i < _combatSortList.Count; ++i)
            {
                attacker = _combatSortList[i];

                // An attacker with no targets gets no dictionary entry. The apply and replay steps
                // skip it on the same count check.
                if (0 == attacker.attackableTargets.Count)
                {
                    continue;
                }


                attackModifieres = new List<List<CreatureActivatior>>();

                CreatureActivatior target = null;

                for (int j = 0; j < attacker.attackableTargets.Count; j++)
                {
                    target = attacker.attackableTargets[j];

                    isCombo = false;
                    List<CreatureActivatior> comboWeaponList = new List<CreatureActivatior>();

                    // 콤보 무기 확인
                    foreach (CreatureActivatior other in _combatSortList)
                    {
                        // The picked creature can never be a combo creature. It attacks only as a
                        // main attacker. A creature also qualifies only if it can hit this same
                        // target and `IsAttackableCreature` allows it.
                        if (pickedCreature == other || attacker == other || false == other.IsAttackableTarget(target) || false == other.IsAttackableCreature())
                        {
                            continue;
                        }

                        comboWeaponList.Add(other);

                        // 콤보 무기는 공격 대상이 아님으로 지워줌
                        other.attackableTargets.Remove(target);
                        // 콤보 무기의 공격 방향
                        attackDir2 = TileHandler.GetAttackDirection(other, target, true);
                        // 콤보 포인트 계산
                        target.comboPoint += other.GetAttackDirCount(attackDir2);
                        isCombo = true;
                    }

                    // 일반적인 공격
                    //
                    attackDir1 = TileHandler.GetAttackDirection(attacker, target, true);
                    // The direction count is used as the number of damage entries composed. For
                    // example, a count of 2 runs `ComposeAttackDamage` and `ComposePierceDamage`
                    // twice each.
                    atkDirCount = attacker.GetAttackDirCount(attackDir1);

                    // The main attacker's hits count toward `comboPoint` only when at least one
                    // combo creature joined. For example, one combo creature with 1 hit plus a
                    // main attacker with 2 hits gives 3, while a solo attack with 2 hits adds
                    // nothing.
                    if (isCombo)
                    {
                        target.comboPoint += atkDirCount;
                    }

                    // One evasion result is rolled per attacker and target and is shared by all of
                    // that attacker's hits on it.
                    isEvasion = GameHandler.abilityhandler.CheckEvasion(target);
                    for (int k = 0; k < atkDirCount; ++k)
                    {
                        attacker.ComposeAttackDamage(target, attackDir1, isEvasion);
                        attacker.ComposePierceDamage(target, attackDir1);
                    }


                    // 콤보(멀티 어택) 무기들 공격
                    foreach (CreatureActivatior comboWeapon in comboWeaponList)
                    {
                        // 공격 방향
                        attackDir2 = TileHandler.GetAttackDirection(comboWeapon, target, true);
                        atkDirCount = comboWeapon.GetAttackDirCount(attackDir2);

                        // Each combo creature gets its own evasion roll against the target.
                        isEvasion = GameHandler.abilityhandler.CheckEvasion(target);
                        for (int k = 0; k < atkDirCount; ++k)
                        {
                            comboWeapon.ComposeAttackDamage(target, attackDir2, isEvasion);
                            comboWeapon.ComposePierceDamage(target, attackDir2);
                        }
                    }

                    // Even an empty list is added, so index j here always matches target j in the
                    // apply and replay loops.
                    attackModifieres.Add(comboWeaponList);
                }

                comboAttackerList.Add(attacker, attackModifieres);
            }
        }

        /// <summary>
        /// Applies the composed turn. For each attacker with an entry, it walks the targets in
        /// order and keeps `comboAttackerListIndex` in step with the parallel list. Each target is
        /// hit by the main attacker, then by its combo creatures, and then the target's counter
        /// abilities run against each `counterTargets` entry.
        /// </summary>
        private void CombatNormalArea(CreatureActivatior pickedCreature)
        {
            ComposeCombatDataNormal(pickedCreature, _comboAttackerList);

            CreatureActivatior attacker = null;
            for (int i = 0; i < _combatSortList.Count; i++)
            {
                attacker = _combatSortList[i];
                if (0 == attacker.attackableTargets.Count)
                {
                    continue;
                }

                // 해당 창조물이 공격을 못 하는 상태
                if (false == _comboAttackerList.ContainsKey(attacker))
                {
                    continue;
                }

                List<List<CreatureActivatior>> comboAttackerList = null;
                if (false == _comboAttackerList.TryGetValue(attacker, out comboAttackerList))
                {
                    continue;
                }


                // 몬스터의 타겟 위치
                int comboAttackerListIndex = 0;

                CreatureActivatior target = null;
                CreatureActivatior comboAttacker = null;
                for (int j = 0; j < attacker.attackableTargets.Count; j++)
                {
                    target = attacker.attackableTargets[j];
                    // 공격자가 죽어있는 상태라면 연계 데미지는 빼준다.
                    if (0 == attacker.GetCreatureHp())
                    {
                        // If the main attacker has 0 HP, `comboPoint` is rebuilt from the combo
                        // creatures alone, and only when there are more than one. For example, two
                        // combo creatures with 1 hit each give 2, while a single combo creature
                        // leaves it at 0.
                        target.comboPoint = 0;

                        // 콤보 때리는 창조물이 1, 2마리 일 수 있기 때문에.
                        if (1 < comboAttackerList[comboAttackerListIndex].Count)
                        {
                            for (int k = 0; k < comboAttackerList[comboAttackerListIndex].Count; k++)
                            {
                                comboAttacker = comboAttackerList[comboAttackerListIndex][k];

                                AttackDir attackDir2 = TileHandler.GetAttackDirection(comboAttacker, target, true);
                                target.comboPoint += comboAttacker.GetAttackDirCount(attackDir2);
                            }
                        }
                    }

                    // The main attacker's `Attack` call comes before the combo creatures' calls,
                    // so its hit lands first on the target.
                    attacker.Attack(target);

                    for (int k = 0; k < comboAttackerList[comboAttackerListIndex].Count; k++)
                    {
                        comboAttacker = comboAttackerList[comboAttackerListIndex][k];
                        comboAttacker.Attack(target);
                    }

                    // Counter abilities are used after all hits on this target and before the next
                    // target is processed.
                    for (int k = 0; k < target.counterTargets.Count; k++)
                    {
                        GameHandler.abilityhandler.UseAbility(target, target.counterTargets[k], AbilityType.Counter);
                    }

                    // The index advances once per target, which matches the one-list-per-target
                    // entries added during composition.
                    ++comboAttackerListIndex;
                }
            }
        }

        /// <summary>
        /// All attacks and counters are applied at once by `CombatNormalArea` before any waiting.
        /// The loop below then replays the same order only for display: combo counts, talk boxes,
        /// critical zoom-ins and counter effects, each followed by a timed wait. At the end it
        /// zooms out if needed, shows the five-combo tutorial once, and reports `CheckAreaClear`.
        /// </summary>
        public IEnumerator CombatNormalAreaCoroutine(CreatureActivatior pickedCreature)
        {
            CombatNormalArea(pickedCreature);

            bool isFiveComboTutorial = false;

            CreatureActivatior attacker = null;
            for (int i = 0; i < _combatSortList.Count; i++)
            {
                attacker = _combatSortList[i];
                if (0 == attacker.attackableTargets.Count)
                {
                    continue;
                }

                // 해당 창조물이 공격을 못 하는 상태
                if (false == _comboAttackerList.ContainsKey(attacker))
                {
                    continue;
                }

                List<List<CreatureActivatior>> comboAttackerList = null;
                if (false == _comboAttackerList.TryGetValue(attacker, out comboAttackerList))
                {
                    continue;
                }


                // 몬스터의 타겟 위치
                int comboAttackerListIndex = 0;

                CreatureActivatior target = null;
                CreatureActivatior comboAttacker = null;

                bool isRunCriticalDirectionZoomIn = false;
                for (int j = 0; j < attacker.attackableTargets.Count; j++)
                {
                    isRunCriticalDirectionZoomIn = false;
                    target = attacker.attackableTargets[j];

                    // The combo count is shown only from 2 upward, and the wait grows with it. For
                    // example, `comboPoint` 3 waits three times `_comboCountDelay`.
                    if (1 < target.comboPoint)
                    {
                        GameHandler.damage.ShowComboCount(target);
                        yield return new WaitForSeconds(GameHandler.direction.textValue._comboCountDelay * target.comboPoint);
                    }

                    GameHandler.abilityhandler.ProduceAbilityTalkBox(attacker, target, AbilityType.Pierce);
                    // A zoom-in plays when `AttackDirection` returns true and either the global
                    // `isCriticalZoomIn` flag is set or `IsHaveCriticalDamageByClone` holds for
                    // this target.
                    if (attacker.AttackDirection(target))
                    {
                        // 약점 공격 연출이 잡혀있을 경우
                        if (GameHandler.direction.isCriticalZoomIn)
                        {
                            GameHandler.direction.CriticalDirectionZoomIn(target);
                            isRunCriticalDirectionZoomIn = true;
                        }
                        else if (attacker.IsHaveCriticalDamageByClone(target))
                        {
                            GameHandler.direction.CriticalDirectionZoomIn(target);
                            isRunCriticalDirectionZoomIn = true;
                        }
                    }

                    for (int k = 0; k < comboAttackerList[comboAttackerListIndex].Count; k++)
                    {
                        comboAttacker = comboAttackerList[comboAttackerListIndex][k];

                        GameHandler.abilityhandler.ProduceAbilityTalkBox(comboAttacker, target, AbilityType.Pierce);
                        if (comboAttacker.AttackDirection(target))
                        {
                            // 약점 공격 연출이 잡혀있을 경우
                            if (GameHandler.direction.isCriticalZoomIn)
                            {
                                GameHandler.direction.CriticalDirectionZoomIn(target);
                                isRunCriticalDirectionZoomIn = true;
                            }
                            else if (comboAttacker.IsHaveCriticalDamageByClone(target))
                            {
                                GameHandler.direction.CriticalDirectionZoomIn(target);
                                isRunCriticalDirectionZoomIn = true;
                            }
                        }
                    }

                    // When a zoom-in played for this target, the wait adds the camera's zoom-in
                    // time to the attack time.
                    if (isRunCriticalDirectionZoomIn)
                    {
                        yield return new WaitForSeconds(GameHandler.direction.attackTime + GameHandler.direction.cameraValue._zoomInTime);
                    }
                    else
                    {
                        yield return new WaitForSeconds(GameHandler.direction.attackTime);
                    }

                    // This only records that a story-dungeon player turn reached 5 or more combo
                    // points before the tutorial was completed. The dialog waits until every
                    // attack has been replayed.
                    if ((5 <= target.comboPoint) &&
                        DungeonProcessorType.StoryDungeon == StorageDungeon.instance.dungeonProcessorType &&
                        (false == StorageScenario.instance.IsCompletedTutorial(TutorialNo.First5Combo)) &&
                        GameHandler.data.currentTeam == GameHandler.data.playerTeam)
                    {
                        isFiveComboTutorial = true;
                    }

                    // 몬스터 어빌리티 발동
                    for (int k = 0; k < target.counterTargets.Count; k++)
                    {
                        // There is one attack-time wait for each counter ability that actually
                        // plays, meaning `ProduceAbility` returned true.
                        if (GameHandler.abilityhandler.ProduceAbility(target, target.counterTargets[k], AbilityType.Counter))
                        {
                            yield return new WaitForSeconds(GameHandler.direction.attackTime);
                        }
                    }

                    ++comboAttackerListIndex;
                }


                // A further attack-time pause separates each attacker's sequence from the next.
                yield return new WaitForSeconds(GameHandler.direction.attackTime);
            }

            // The camera zoom-out waits 0.5 s, hides the combo background, and then waits for the
            // duration that `CriticalDirectionZoomOut` returns.
            if (GameHandler.direction.isCriticalZoomIn)
            {
                yield return new WaitForSeconds(0.5f);
                GameHandler.damage.EnableComboDirectionBG(false);
                yield return new WaitForSeconds(GameHandler.direction.CriticalDirectionZoomOut());
            }

            if (isFiveComboTutorial)
            {
                DialogPopup.instance.LoadDialog("dialogue015");
                DialogPopup.instance.OpenDialogBox();

                // The dialog state is checked every half second. The tutorial is marked complete
                // only after the dialog closes, so it shows only once.
                while (true == DialogPopup.instance.isOpen)
                {
                    yield return new WaitForSeconds(0.5f);
                }

                StorageScenario.instance.CompleteTutorial(TutorialNo.First5Combo);
            }

            // Control passes to `CheckAreaClear` only after all playback and the tutorial are
            // done.
            _changeCombatStateFunc(CombatState.CheckAreaClear);
        }


        // 빅보스, 레이드보스 타작
        public void ComposeCombatDataBigBoss(CreatureActivatior pickedCreature)
        {
            // This variant works on `attackableTiles`. Damage is composed against each tile's
            // `_linkedCreature`, while evasion rolls and `comboPoint` always use the creature at
            // `redTeamCreatures[0]`, which must exist. Combo creatures go into `_comboList` rather
            // than into a per-target dictionary.
            _combatSortList.Clear();

            if (null != pickedCreature)
            {
                _combatSortList.Add(pickedCreature);
            }

            CreatureActivatior creatureActivatior = null;
            for (int i = 0; i < GameHandler.data.GetCurrentTeamList().Count; i++)
            {
                creatureActivatior = GameHandler.data.GetCurrentTeamList()[i];
                if (creatureActivatior == pickedCreature)
                {
                    continue;
                }

                _combatSortList.Add(creatureActivatior);
            }


            CreatureActivatior.ClearAllCreatureCombatData();
            CreatureActivatior.ClearAllCreatureDamageData();
            CreatureActivatior.ClearCounterDamageData();


            _comboList.Clear();


            // 공격 가능한 적 위치를 세팅
            CreatureActivatior.GetAllCreatureTargetListCurrentTeam();


            // 타작 데이터 계산
            AttackDir attackDir1 = AttackDir.Start;
            AttackDir attackDir2 = AttackDir.Start;

            CreatureActivatior attacker = null;
            CreatureActivatior attackerCreatureActivatior = null;

            bool isExistComboAttack = false;
            bool isEvasion = false;

            int atkDirCount = 0;

            // Index 0 of the red team is the boss for every total here. An empty red team list
            // would throw on this line.
            CreatureActivatior bigboss = GameHandler.data.redTeamCreatures[0];

            for (int i = 0; i < _combatSortList.Count; ++i)
            {
                attacker = _combatSortList[i];

                if (0 == attacker.attackableTiles.Count)
                {
                    continue;
                }


                // This is reset for each main attacker. It stays true across that attacker's
                // remaining tiles once any combo creature is found.
                isExistComboAttack = false;

                foreach (Tile target in attacker.attackableTiles)
                {
                    // 콤보 공격
                    foreach (CreatureActivatior other in _combatSortList)
                    {
                        // Unlike the normal path, a combo creature here only needs
                        // `IsAttackableCreature` and at least one attackable tile. It does not
                        // need to share the attacker's tile.
                        if ((pickedCreature == other) || (attacker == other) || false == other.IsAttackableCreature())
                        {
                            continue;
                        }

                        if (0 == other.attackableTiles.Count)
                        {
                            continue;
                        }

                        isExistComboAttack = true;

                        // Each of the combo creature's own tiles is composed with its direction's
                        // hit count, and that count is added to the boss's `comboPoint`.
                        foreach (Tile otherAttackableTile in other.attackableTiles)
                        {
                            attackerCreatureActivatior = otherAttackableTile._linkedCreature;

                            // 정보를 넘기자.
                            attackDir2 = TileHandler.GetAttackDirection(other.GetCreatureGameData(), otherAttackableTile._tileId, true);
                            atkDirCount = other.GetAttackDirCount(attackDir2);
                            bigboss.comboPoint += atkDirCount;

                            isEvasion = GameHandler.abilityhandler.CheckEvasion(bigboss);
                            for (int k = 0; k < atkDirCount; ++k)
                            {
                                other.ComposeAttackDamage(attackerCreatureActivatior, attackDir2, isEvasion);
                                other.ComposePierceDamage(attackerCreatureActivatior, attackDir2);
                            }
                        }

                        // After its tiles are cleared, this creature fails the tile-count check
                        // above. It is therefore added at most once, and the outer loop later
                        // skips it as a main attacker.
                        _comboList.Add(other);

                        // 콤보 어빌리티가 레이드 보스를 공격하고 그 리스트를 빼주기 위해서 0으로 초기화
                        other.attackableTiles.Clear();
                    }
                    
                    // 일반적인 공격
                    //
                    attackDir1 = TileHandler.GetAttackDirection(attacker.GetCreatureGameData(), target._tileId, true);
                    atkDirCount = attacker.GetAttackDirCount(attackDir1);
                    

                    // The damage for this tile goes to the creature linked to the tile. The
                    // evasion roll on the next line is made against the boss.
                    attackerCreatureActivatior = target._linkedCreature;

                    isEvasion = GameHandler.abilityhandler.CheckEvasion(bigboss);
                    for (int j = 0; j < atkDirCount; ++j)
                    {
                        attacker.ComposeAttackDamage(attackerCreatureActivatior, attackDir1, isEvasion);
                        attacker.ComposePierceDamage(attackerCreatureActivatior, attackDir1);
                    }
                }

                // A second pass adds the main attacker's hits to the boss's `comboPoint` only when
                // a combo creature joined. For example, combo creatures with 3 hits in total plus
                // a main attacker with 2 hits give 5.
                if (true == isExistComboAttack)
                {
                    foreach (Tile target in attacker.attackableTiles)
                    {
                        // 정보를 넘기자.
                        attackDir1 = TileHandler.GetAttackDirection(attacker.GetCreatureGameData(), target._tileId, true);
                        atkDirCount = attacker.GetAttackDirCount(attackDir1);
                        bigboss.comboPoint += atkDirCount;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the composed boss turn. Each attacker that still has tiles calls `Attack` on the
        /// boss. Then every creature in `_comboList` attacks, and then the boss's counter abilities
        /// run. The combo and counter calls repeat once for every such attacker.
        /// </summary>
        private void CombatBigBossArea(CreatureActivatior pickedCreature)
        {
            ComposeCombatDataBigBoss(pickedCreature);


            // 타작 실행
            CreatureActivatior attacker = null;
            // Every attack in this method targets this creature, whatever tile was hit.
            CreatureActivatior bigboss = GameHandler.data.redTeamCreatures[0];

            for (int i = 0; i < _combatSortList.Count; ++i)
            {
                attacker = _combatSortList[i];

                if (0 == attacker.attackableTiles.Count)
                {
                    continue;
                }

                // Combo creatures have empty tile lists after composition, so they only attack
                // through `_comboList` below.
                attacker.Attack(bigboss);

                for (int j = 0; j < _comboList.Count; j++)
                {
                    _comboList[j].Attack(bigboss);
                }

                // 몬스터 어빌리티 발동
                for (int j = 0; j < bigboss.counterTargets.Count; j++)
                {
                    GameHandler.abilityhandler.UseAbility(bigboss, bigboss.counterTargets[j], AbilityType.Counter);
                }
            }
        }

        public IEnumerator CombatBigBossAreaCoroutine(CreatureActivatior pickedCreature)
        {
            // All boss attacks are applied first by `CombatBigBossArea`. The loop then replays the
            // effects for each attacker that has tiles. Unlike the normal replay, the combo
            // creatures' talk boxes and zoom-ins run only when the main attacker's
            // `AttackDirection` returns true. The five-combo tutorial is also shown within the
            // loop instead of after it.
            CombatBigBossArea(pickedCreature);

            bool isRunCriticalDirectionZoomIn = false;


            // 타작 실행
            CreatureActivatior attacker = null;
            CreatureActivatior bigBoss = GameHandler.data.redTeamCreatures[0];
            for (int i = 0; i < _combatSortList.Count; ++i)
            {
                attacker = _combatSortList[i];

                if (0 == attacker.attackableTiles.Count)
                {
                    continue;
                }

                // The boss's total is shown for each main attacker that has tiles, and the wait
                // scales with it. For example, `comboPoint` 4 waits four times `_comboCountDelay`.
                if (1 < bigBoss.comboPoint)
                {
                    GameHandler.damage.ShowComboCount(bigBoss);
                    yield return new WaitForSeconds(GameHandler.direction.textValue._comboCountDelay * bigBoss.comboPoint);
                }

                isRunCriticalDirectionZoomIn = false;
                GameHandler.abilityhandler.ProduceAbilityTalkBox(attacker, bigBoss, AbilityType.Pierce);
                if (attacker.AttackDirection(bigBoss))
                {
                    // 약점 공격 연출이 잡혀있을 경우
                    if (GameHandler.direction.isCriticalZoomIn)
                    {
                        GameHandler.direction.CriticalDirectionZoomIn(bigBoss);
                        isRunCriticalDirectionZoomIn = true;
                    }
                    else if (attacker.IsHaveCriticalDamageByClone(bigBoss))
                    {
                        GameHandler.direction.CriticalDirectionZoomIn(bigBoss);
                        isRunCriticalDirectionZoomIn = true;
                    }
                
                    int comboArray = 0;
                    // Every combo creature gets its talk box, and possibly a zoom-in, in
                    // `_comboList` order.
                    while(comboArray < _comboList.Count)
                    {
                        GameHandler.abilityhandler.ProduceAbilityTalkBox(_comboList[comboArray], bigBoss, AbilityType.Pierce);
                        if (_comboList[comboArray].AttackDirection(bigBoss))
                        {
                            // 약점 공격 연출이 잡혀있을 경우
                            if(GameHandler.direction.isCriticalZoomIn)
                            {
                                GameHandler.direction.CriticalDirectionZoomIn(bigBoss);
                                isRunCriticalDirectionZoomIn = true;
                            }
                            else if(_comboList[comboArray].IsHaveCriticalDamageByClone(bigBoss))
                            {
                                GameHandler.direction.CriticalDirectionZoomIn(bigBoss);
                                isRunCriticalDirectionZoomIn = true;
                            }
                        }
                        comboArray++;
                    }
                }
                
                // When any zoom-in played for this attacker, the wait adds the camera's zoom-in
                // time to the attack time.
                if (isRunCriticalDirectionZoomIn)
                {
                    yield return new WaitForSeconds(GameHandler.direction.attackTime + GameHandler.direction.cameraValue._zoomInTime);
                }
                else
                {
                    yield return new WaitForSeconds(GameHandler.direction.attackTime);
                }

                // The tutorial runs here, within the attacker loop. Once completed, the check
                // fails for the remaining attackers, so the dialog opens at most once per turn.
                if ((5 <= bigBoss.comboPoint) &&
                    DungeonProcessorType.StoryDungeon == StorageDungeon.instance.dungeonProcessorType &&
                    (false == StorageScenario.instance.IsCompletedTutorial(TutorialNo.First5Combo)) &&
                    GameHandler.data.currentTeam == GameHandler.data.playerTeam)
                {
                    DialogPopup.instance.LoadDialog("dialogue015");
                    DialogPopup.instance.OpenDialogBox();

                    while (true == DialogPopup.instance.isOpen)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }

                    StorageScenario.instance.CompleteTutorial(TutorialNo.First5Combo);
                }

                // 몬스터 어빌리티 발동
                for (int j = 0; j < bigBoss.counterTargets.Count; j++)
                {
                    // There is one attack-time wait for each boss counter ability that actually
                    // plays.
                    if (GameHandler.abilityhandler.ProduceAbility(bigBoss, bigBoss.counterTargets[j], AbilityType.Counter))
                    {
                        yield return new WaitForSeconds(GameHandler.direction.attackTime);
                    }
                }
            }

            // The camera zoom-out waits 0.5 s, hides the combo background, and then waits for the
            // time that `CriticalDirectionZoomOut` returns.
            if (GameHandler.direction.isCriticalZoomIn)
            {
                yield return new WaitForSeconds(0.5f);
                GameHandler.damage.EnableComboDirectionBG(false);
                yield return new WaitForSeconds(GameHandler.direction.CriticalDirectionZoomOut());
            }

            _changeCombatStateFunc(CombatState.CheckAreaClear);
        }


        //
        // 타작 예측
        //
        public void ExpectCombat_Normal(CreatureActivatior pickedCreature, Tile moveableTile)
        {
            // Previews a normal-area attack as if the picked creature stood on `moveableTile`.
            // Only the picked creature's targets are recomputed from that tile. Other creatures
            // keep their current `attackableTargets`. The method adds to each target's
            // `underAttackPoint` and `comboPoint`, starts attack arrows, and shows target marks
            // and point text, but composes no damage.
            int moveableTileId = moveableTile._tileId;

            // 이동 가능한 Tile 위치에서 creature가 공격 가능한 creature 가져옴
            List<CreatureActivatior> attackTargetList = TileHandler.GetAttackableTargetListAtTile(moveableTileId, pickedCreature);

            pickedCreature.attackableTargets.Clear();

            foreach (CreatureActivatior attackTarget in attackTargetList)
            {
                pickedCreature.attackableTargets.Add(attackTarget);
            }


            _combatSortList.Clear();

            _combatSortList.Add(pickedCreature);

            foreach (CreatureActivatior creatureActivatior in GameHandler.data.GetCurrentTeamList())
            {
                if (pickedCreature == creatureActivatior)
                {
                    continue;
                }

                _combatSortList.Add(creatureActivatior);
            }

            // Running arrows are stopped first, so that only the arrows for this preview are left
            // playing.
            CreatureAttackArrow.StopArrowAnimationCurrentTeam();

            AttackDir destinationAttackDir = AttackDir.Start;
            AttackDir comboAttackDir = AttackDir.Start;

            bool isCombo = false;


            foreach (CreatureActivatior attacker in _combatSortList)
            {
                foreach (CreatureActivatior target in attacker.attackableTargets)
                {
                    // Only the picked creature's direction is measured from the hypothetical tile.
                    // Other creatures use their current positions.
                    if (pickedCreature == attacker)
                    {
                        // 타겟 지역으로 이동한 경우 풀 path에 있는 그대로
                        destinationAttackDir = TileHandler.GetAttackDirection(moveableTileId, attacker.GetCreatureGameData(), target, true);
                    }
                    else
                    {
                        destinationAttackDir = TileHandler.GetAttackDirection(attacker, target, true);
                    }

                    // `comboPoint` gets the main attacker's hits up front. The check after the
                    // combo loop takes them back out if no combo creature joined.
                    target.underAttackPoint += attacker.GetAttackDirCount(destinationAttackDir);
                    target.comboPoint += attacker.GetAttackDirCount(destinationAttackDir);

                    isCombo = false;

                    attacker.GetAttackArrow().StartArrowAnimation(destinationAttackDir);

                    // 콤보 어빌리티 체크(pickedCreature가 공격하는 지역에 다른 창조물도 공격가능 한 지)
                    foreach (CreatureActivatior other in _combatSortList)
                    {
                        // Combo creatures are chosen by the same rules as in
                        // `ComposeCombatDataNormal`, so the preview matches the real combo
                        // membership.
                        if (pickedCreature == other || attacker == other || false == other.IsAttackableTarget(target) || false == other.IsAttackableCreature())
                        {
                            continue;
                        }

                        comboAttackDir = TileHandler.GetAttackDirection(other, target, true);

                        target.comboPoint += other.GetAttackDirCount(comboAttackDir);

                        isCombo = true;

                        other.GetAttackArrow().StartArrowAnimation(comboAttackDir);

                        // 스튜니 특수능력 콤보 체크
                        //   : 스튜니는 이 공격에 포함된 타겟들은 공격 리스트에서 빼야함.
                        if (false == other.IsBigBoss())
                        {
                            foreach (CreatureActivatior other_target in other.attackableTargets)
                            {
                                if (other == other_target)
                                {
                                    continue;
                                }

                                if (target == other_target)
                                {
                                    other.attackableTargets.Remove(other_target);
                                    // The loop stops right after `Remove`, because continuing to
                                    // enumerate a `List` after it changes throws
                                    // `InvalidOperationException`.
                                    break;
                                }
                            }
                        }
                    }

                    // A solo attack leaves `comboPoint` unchanged. For example, 2 hits add 2 and
                    // then take away 2, while 2 hits plus a combo creature's 1 hit leave +3.
                    if (false == isCombo)
                    {
                        target.comboPoint -= attacker.GetAttackDirCount(destinationAttackDir);
                    }
                }

                // Marks and text are refreshed after each attacker. A target that several
                // attackers hit is redrawn with its growing totals.
                foreach (CreatureActivatior target in attacker.attackableTargets)
                {
                    GameHandler.data.GetTileInfo(target.GetCreatureGameData().tileIndexArray[0]).EnableTargetMark(true);
                    GameHandler.damage.ShowExpectCombatDataFont(target.transform.position, target.comboPoint, target.underAttackPoint);
                }
            }
        }

        /// <summary>
        /// Previews a boss-area attack from `moveableTile`. Only the picked creature's tiles are
        /// recomputed. `underAttackPoint` counts each creature's main hits. `comboPoint` gets every
        /// combo creature's hits, plus the main creature's hits when a combo happened. Combo
        /// creatures' tiles are cleared so that they are not counted again as main attackers.
        /// </summary>
        public void ExpectCombat_BigBoss(CreatureActivatior pickedCreature, Tile moveableTile)
        {
            int moveableTileId = moveableTile._tileId;

            // moves map에서 creature가 공격 가능한 tile 가져옴
            List<Tile> attackTargetList = TileHandler.GetAttackableTileListAtTile(moveableTileId, pickedCreature);

            pickedCreature.attackableTiles.Clear();

            foreach (Tile target in attackTargetList)
            {
                pickedCreature.attackableTiles.Add(target);
            }


            _combatSortList.Clear();

            _combatSortList.Add(pickedCreature);

            foreach (CreatureActivatior creatureActivatior in GameHandler.data.GetCurrentTeamList())
            {
                if (creatureActivatior == pickedCreature)
                {
                    continue;
                }

                _combatSortList.Add(creatureActivatior);
            }

            AttackDir attackDir1 = AttackDir.Start;
            AttackDir attackDir2 = AttackDir.Start;
            // All preview totals gather on this creature. This requires at least one red team
            // creature.
            CreatureActivatior bigBoss = GameHandler.data.redTeamCreatures[0];

            bool isCombo = false;
            
            foreach (CreatureActivatior creatureActivatior in _combatSortList)
            {
                if (false == creatureActivatior.IsAttackableCreature())
                {
                    continue;
                }

                if (0 == creatureActivatior.attackableTiles.Count)
                {
                    continue;
                }

                // The combo flag is set per main creature, so the second pass below depends only
                // on this creature's own combo partners.
                isCombo = false;
                foreach (Tile target in creatureActivatior.attackableTiles)
                {
                    GameHandler.data.GetTileInfo(target._tileId).EnableTargetMark(true);
                    
                    // For the picked creature, the direction is measured from the hypothetical
                    // tile to each target tile.
                    if (creatureActivatior == pickedCreature)
                    {
                        // 타겟 지역으로 이동한 경우 풀 path에 있는 그대로
                        attackDir1 = TileHandler.GetAttackDirection(moveableTileId, target._tileId, creatureActivatior.GetCreatureGameData(), true);
                    }
                    else
                    {
                        attackDir1 = TileHandler.GetAttackDirection(creatureActivatior.GetCreatureGameData(), target._tileId, true);
                    }

                    bigBoss.underAttackPoint += creatureActivatior.GetAttackDirCount(attackDir1);

                    creatureActivatior.GetAttackArrow().StartArrowAnimation(attackDir1);

                    // 콤보 어빌리티 체크(pickedCreature가 공격하는 지역에 다른 창조물도 공격가능 한 지)
                    foreach (CreatureActivatior other in _combatSortList)
                    {
                        // As in the boss compose step, any other attackable creature that still
                        // has tiles counts as a combo partner, whatever tile it covers.
                        if (pickedCreature == other || creatureActivatior == other || false == other.IsAttackableCreature())
                        {
                            continue;
                        }

                        if (0 == other.attackableTiles.Count)
                        {
                            continue;
                        }

                        isCombo = true;
                        foreach (Tile otherAttackableTile in other.attackableTiles)
                        {
                            attackDir2 = TileHandler.GetAttackDirection(other.GetCreatureGameData(), otherAttackableTile._tileId, true);

                            bigBoss.comboPoint += other.GetAttackDirCount(attackDir2);

                            GameHandler.data.GetTileInfo(otherAttackableTile._tileId).EnableTargetMark(true);

                            other.GetAttackArrow().StartArrowAnimation(attackDir2);
                        }

                        // Clearing the tiles makes later passes skip this creature as a combo
                        // partner and as a main attacker. It adds to the totals only once.
                        other.attackableTiles.Clear();
                    }
                }


                // The main creature's hits are added to `comboPoint` only if a partner joined. For
                // example, a main attack with 2 hits and partner hits totalling 3 give a boss
                // `comboPoint` of 5.
                if (isCombo)
                {
                    foreach (Tile target in creatureActivatior.attackableTiles)
                    {
                        if (creatureActivatior == pickedCreature)
                        {
                            // 타겟 지역으로 이동한 경우 풀 path에 있는 그대로
                            attackDir1 = TileHandler.GetAttackDirection(moveableTileId, target._tileId, creatureActivatior.GetCreatureGameData(), true);
                        }
                        else
                        {
                            attackDir1 = TileHandler.GetAttackDirection(creatureActivatior.GetCreatureGameData(), target._tileId, true);
                        }

                        bigBoss.comboPoint += creatureActivatior.GetAttackDirCount(attackDir1);
                    }
                }

                // The boss's text is redrawn after each contributing creature, so the last call
                // shows the full totals.
                if (0 < creatureActivatior.attackableTiles.Count)
                {
                    GameHandler.damage.ShowExpectCombatDataFont(bigBoss.transform.position, bigBoss.comboPoint, bigBoss.underAttackPoint);
                }
            }
        }

        private void PauseProcess()
        {
            Time.timeScale = 0;
        }
    }
}
