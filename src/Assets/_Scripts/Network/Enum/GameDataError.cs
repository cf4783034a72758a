using System;

namespace Creatures
{
    ///
    /// @brief 저장 데이터 에러 타입
    ///
    public enum GameDataError
    {
        None,
        NoExist, // 저장된 데이터 없음
        LoadSuccess, // 로딩 성공
        NotSameVersion, // 버전 불일치
        Mirgation, // 데이터 변경
        Exception, // 데이터 오류
    }
}
