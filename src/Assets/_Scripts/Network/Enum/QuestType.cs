namespace Creatures
{
    /// <summary>
    /// 퀘스트 종류 (테이블 열 값)
    /// </summary>
    public enum QuestType
    {
        MainQuest = 1,
        SubQuest,
        ContentsQuest,
    }
}
