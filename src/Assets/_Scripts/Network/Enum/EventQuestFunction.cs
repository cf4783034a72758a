namespace Creatures
{
    /// <summary>
    /// 이벤트 퀘스트 목표
    /// @brief 
    /// </summary>
    public enum EventQuestFunction
    {
        None = 0,
        PvpEnter,               //1
        PvpWin,                 //2
        UserRank,               //3
        CreatureMixCount,       //4
        EvolutionCount,         //5 진화 횟수
        EnForceCreature,        //6
        CreatureUpgradeCount,   //7 영웅강화 횟수
        EsDungeonClear,         //8
        CollectCreature,        //9
        SupportCreature,        //10
        CollectGold,            //11
        ChallengeArenaEnter,    //12   
        ChallengeTowerClear,    //13
        AdventCreatureKillCount,    //14 어드벤트에 등장하는 몬스터를 누적으로 일정량 죽인다
        EsRegionClear,             //15
        EsRegionEnter,             //16

        Count,
    }
}
