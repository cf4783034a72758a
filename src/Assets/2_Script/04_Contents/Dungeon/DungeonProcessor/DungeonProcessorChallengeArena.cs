/*
 * Runs the challenge arena's loading and start sequence as two coroutines, each ending in a combat
 * state change. Loading spawns the player creature, then the arena enemies, then dungeon objects
 * except in big or raid boss areas, pausing the configured direction times between steps. It then
 * applies the leader skills and bought buffs and requests the StartGame state. The start coroutine
 * shows the intro texts and hands control to the player or the AI by whose turn it is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
public class DungeonProcessorChallengeArena : DungeonProcessor
{
	void Awake()
	{
		base.Awake ();
	}

	void Update()
	{
		base.Update ();
	}

	// 마지막 생성부다.
	protected override IEnumerator LoadingGameCoroutine()
	{
		GameHandler.creature.CreatePlayerCreatureInGame();
		yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);
		GameHandler.creature.CreateEnemyCreaturesChallengeArena();
		yield return new WaitForSeconds(GameHandler.direction.creatureValue._appearTime);

		if(GameHandler.data.GetAreaType() != AreaType.BigBoss && GameHandler.data.GetAreaType() != AreaType.RaidBoss)
		{
			GameHandler.dungeon.CreateDungeonObject();
			yield return new WaitForSeconds(GameHandler.direction.dungeonValue._dungeonObjectCreateWaitTime);
		}

		CreatureSkill.UseLeaderSkillForTeam(TeamEnum.None);
		GameHandler.data.ApplyBuyingBuffSkillForPlayerCreature();

		// The reverse elemental skill is cast only when there is no saved dungeon data.
		if(!GSingleton<StorageDungeon>.instance.IsHaveSaveData())
		{
			float waitTime = GameHandler.dungeon.UseDungeonReverseElementalSkill();
			// Waits only 70% of the returned duration, so a 2-second skill delays the start by 1.4
			// seconds.
			yield return new WaitForSeconds(waitTime * 0.7f);
		}

		ChangeCombatState(CombatState.StartGame);
		yield return null;
	}

	protected override IEnumerator StartGameCoroutine()
	{
		GameHandler.direction.ShowAnimationText (AnimTextType.StartGame);
		yield return new WaitForSeconds (GameHandler.direction.textValue._startGameTextTime);
		// The field skill range is shown and its marks hidden only when a warning was printed.
		if (GameHandler.direction.PrintFieldSkillWarning ()) 
		{
			yield return new WaitForSeconds (GameHandler.direction.textValue._fieldSkillWarningTextTime);
			GameHandler.dungeon.ShowFieldSkillRange ();
			yield return new WaitForSeconds (GameHandler.direction.skillValue._showFieldSkillRangeTime);
			GameHandler.skillEffect.HideAllSkillRangeMark (true);
		}

		if (GameHandler.data.playerTeam == GameHandler.data.currentTeam) 
		{
			GameHandler.direction.ShowAnimationText (AnimTextType.PlayerTurn);
		} 
		else 
		{
			GameHandler.direction.ShowAnimationText (AnimTextType.EnemyTurn);
		}
		yield return new WaitForSeconds (GameHandler.direction.textValue._setTeamTurnTextTime);
		CreatureAttackArrow.StartTurnArrowAnimationCurrnetTeam();

		MonoSingleton<TutorialHandler>.instance.OpenTutorialHelpText(
			new object[]{"InGameText_ChArena_Rule", true, 0f, 0f});

		// Player's turn goes to tile selection and any other team goes to AI skill use, matching
		// the turn text shown above.
		if (GameHandler.data.playerTeam == GameHandler.data.currentTeam) 
		{
			ChangeCombatState (CombatState.SelectTile);
		}
		else
		{
			ChangeCombatState (CombatState.AISkill);
		}

		// Set last, after the whole intro and the state change.
		GameHandler.data.isReadyToStartGame = true;
	}
}
}
