namespace Creatures
{
    /// <summary>
    /// 게임 컨텐츠
    /// @brief 
    /// </summary>
    public enum GameContents
    {
        None,

        RuinsMenu,                  // 유적.
        AdventMenu,                 // 어드벤트.
        GuildMenu,                  // 길드.
        PvpMenu,                    // Pvp.
        RaidMenu,                   // 레이드.
        ChallengeArenaMenu,         // 도전의 탑.
        ChallengeTowerMenu,         // 무한의 탑.
        HardModeMenu,               // 어려움 모드. 
        ItemMenu,                   //아이템

        Count,
    }
}
