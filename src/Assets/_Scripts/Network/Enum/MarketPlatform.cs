/*
 * Platforms run from IOS (1) to MJ (9); None is 0 and Count is 10.
 */
namespace Creatures
{
    ///
    /// @brief 마켓.
    ///
    public enum MarketPlatform
    {
        None = 0,

        IOS,
        GOOGLE,
        NAVER,
        ONE,
        MYCARD,
        OBLEREX,
        EDITOR,
        PG,
        MJ,

        Count,
    }
}
