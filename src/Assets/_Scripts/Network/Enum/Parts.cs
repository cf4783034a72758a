namespace Creatures
{
    ///
    /// @brief 다이얼로그 파츠
    ///
    public enum Parts
    {
        Title = 1,
        Next,
        Prev,
        ImageParent,
    }
}
