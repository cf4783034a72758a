using System;
using System.Linq;

namespace Creatures
{
    ///
    /// @brief 가챠 타입.
    ///
    public enum GachaType
    {
        None = 0, //< 없음.
        Normal, //< 일반.
        Material, //< 특수.
        Premium, //< 최상.
        High, //< 고급.

        Count, //< 개수.
    }
}
