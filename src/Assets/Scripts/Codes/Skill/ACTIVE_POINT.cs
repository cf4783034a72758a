namespace Creatures
{
	/// <summary>
	/// 필드 스킬 발동 위치 (120_CreatureSkill 의 activePoint)
	/// </summary>
	public enum ACTIVE_POINT
	{
		RANDOM = 16,	//< 타일 번호(0~15) 밖의 값 : 무작위 타일 (스폰 포인트의 16 과 같다)
	}
}
