/*
 * A plain value struct that holds one creature's id, level and combat stats; every field defaults
 * to 0.
 */
namespace Creatures
{
    ///
    /// @brief 게임 실행 전 영웅 데이터
    ///
    public struct PrevCreatureGameData
    {
        public int _creatureId;
        public int _attack;
        public int _defence;
        public int _critical;
        public int _hp;
        public int _level;
        public int _plusLevel;
        public int _transcendenceLevel;
    }
}
