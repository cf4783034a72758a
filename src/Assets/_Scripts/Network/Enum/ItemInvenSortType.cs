using System;
using System.Linq;

namespace Creatures
{
    ///
    /// @brief 아이템 보유 정렬 타입.
    ///
    public enum ItemInvenSortType
    {
        None = -1, //< 없음.
        Grade, //< 등급.
        Rarity, //< 레어.
        Level, //< 레벨.
        Class, //< 직업.

        Count, //< 개수.
    }
}
