namespace Creatures
{
	/// <summary>
	/// 크리처 팝업 배경 스프라이트 순서 (UIBG_GRADEMIDDLE 부터 끝까지는 무늬)
	/// </summary>
	public enum UIBackgroundType
	{
		UIBG_GRADECOMMON = 0,
		UIBG_GRADEBORDER,
		UIBG_GRADEOUTLINE,
		UIBG_GRADEMIDDLE,
	}
}
