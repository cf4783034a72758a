namespace Creatures
{
    /// <summary>
    /// 길드 멤버 레벨
    /// @brief 
    /// </summary>
    public enum GuildMemberLevel
    {
        None,
        Master,     //1 마스터
        Officer,    //2 장교
        Normal,     //3 일반
        Kickout,    //4 추방
        Count,
    }
}
