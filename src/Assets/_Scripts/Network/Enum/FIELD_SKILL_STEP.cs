namespace Creatures
{
	///< 
	/// @brief 필드 스킬 단계
	///
	public enum FIELD_SKILL_STEP
	{
		NORMAL = 0, //< 숫자 0과 같다 (기본값)
		SUDDEN_DEATH, //< 숫자 1과 같다 (센든데쓰)
	}
}
