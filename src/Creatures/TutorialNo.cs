namespace Creatures
{
	/// <summary>
	/// 튜토리얼 번호 (StorageScenario 완료 플래그 인덱스, CLEAR_TUTORIAL 의 tutorial_index, 201_Dungeon 의 튜토리얼 컬럼)
	/// </summary>
	public enum TutorialNo
	{
		None = 0,
		CombatBigboss = 1,		//< 프롤로그 빅보스 전투 (로컬 저장)
		FirstContents = 2,
		FirstCpGamble = 3,		//< 3,4,5 : Continue 튜토리얼
		FirstGemGamble = 4,
		FirstCreatureDeck = 5,
		FirstEnterDungeon = 6,
		CombatShowElemental = 7,
		CreatureLevelUp = 8,
		CreatureEvolve = 9,
		CombatUseSkill = 10,
		CreatureReinforce = 11,
		CreatureSkillLevelUp = 12,
		CombatAuto = 13,
		CreatureMix = 14,
		RevengeBigboss = 15,
		CreatureCreate = 16,
		FirstMoveRestriction = 17,
		First5Combo = 18,
		ItemTutorial = 19,
		ItemGachaBegin = 20,
		ItemEquipTutorial = 21,
		ItemEquipBegin = 22,
		ItemReinforceTutorial = 23,
		RuinsOpen = 24,
		TowerOpen = 25,
		AdventOpen = 26,
		ArenaOpen = 27,
		FirstPvP = 28,
		FirstPvPEnd = 29,
		GuildJoin = 30,
		FirstGuild = 31,
		FirstRaid = 32,
		AppReview = 33,
		Count = 34,
	}
}
