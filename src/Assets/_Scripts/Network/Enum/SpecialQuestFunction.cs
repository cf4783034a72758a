namespace Creatures
{
    /// <summary>
    /// 스페셜 퀘스트 조건 (테이블 열 값)
    /// </summary>
    public enum SpecialQuestFunction
    {
        CollectCreature = 1,
        EsDungeonClear,
    }
}
