namespace Creatures
{
    /// <summary>
    /// 튜토리얼 보상 테이블 (TableTutorialReward) 의 행
    /// </summary>
    public enum TutorialType
    {
        REINFORCE = 22,     // 장비 강화 튜토리얼의 재료 장비 (TutorialHandler 도 22 번 행을 읽는다)
    }
}
