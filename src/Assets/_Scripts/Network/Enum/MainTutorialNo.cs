namespace Creatures
{
    public enum MainTutorialNo
    {
        DoNotStart = -1,            // 시작하지 않음

        InGameTutorial = 0,         // 튜토리얼
        CreateCreature = 1,         // 영웅 생성
        DeckSetting = 2,            // 덱 세팅
        BasicTutorialReward = 3,    // 튜토리얼 클리어 보상
        MainTutorialCount = 4,          // 튜토리얼 개수

        Gamble = 5,
        Count = 6,              // 튜토리얼 개수 <<
    }
}
