namespace Creatures
{
    /// <summary>
    /// 길드 성장 목표
    /// @brief 
    /// </summary>
    public enum GuildUpgradeGoal
    {
        None,       //0
        Donate_Cp,  //1 길드 기부 (Cp)
        Donate_Gold,//2 길드 기부 (Gold)
        PVP_Win,    //3 길드 PVP 승리 횟수
        Raid_Clear, //4 길드 Raid 클리어 횟수
        User_Exp,   //5 유저 경험치

        Count,
    }
}
