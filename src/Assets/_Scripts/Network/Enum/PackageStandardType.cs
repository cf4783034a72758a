using System;
using System.Linq;

namespace Creatures
{
    /// <summary>
    /// 승급 패키지 노출 조건
    /// @brief 
    /// </summary>
    public enum PackageStandardType
    {
        None = 0,                                   // 없음.
        UserRankStandard,                       // 유저 랭크에 의존.
        AcquiredStarStandard,                  // 획득 별 수에 의존.

        Count,                                          // 개수.
    }
}
