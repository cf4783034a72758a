namespace Creatures
{
    ///
    /// @brief 게임에서 쓰는 저장 파일 타입
    ///
    public enum GameDataType
    {
        None,
        Account,
        Chat,
        Mail,
        Option,
        Replay,
        OneDay,
		UserData,
        GameSaveDataForCreature, //< 게임 저장 데이터 (주인공 생성 용)
        GameSaveDataForProcess, //< 게임 저장 데이터 (진행 정보 저장 용)
        NewMarkInfo,
    }
}
