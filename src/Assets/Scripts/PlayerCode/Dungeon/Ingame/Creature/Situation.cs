namespace Creatures
{
	/// <summary>
	/// 크리처 상태 이상
	/// </summary>
	public enum Situation
	{
		None = 0,
		Bind,			//< 이동 불가
		Stun,			//< 행동 불가
		Disarmament,	//< 공격 불가
		MovePenalty,	//< 이동 제한 (주변 8칸)
	}
}
