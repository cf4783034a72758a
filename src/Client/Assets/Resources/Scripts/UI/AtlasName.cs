namespace Creatures
{
	/// <summary>
	/// 코드에서 쓰는 아틀라스와 스프라이트 이름
	/// </summary>
	public static class AtlasName
	{
		// 아틀라스
		public const string Laubched_ImageText_PVP = "Laubched_ImageText_PVP";
		public const string Launched_DungeonHelpAtlas = "Launched_DungeonHelpAtlas";

		// 스프라이트
		public const string img_title_pvp_victory = "img_title_pvp_victory";
		public const string img_title_pvp_defeat = "img_title_pvp_defeat";
		public const string img_title_pvp_draw = "img_title_pvp_draw";
		public const string img_win = "img_win";
		public const string img_lose = "img_lose";
		public const string img_draw = "img_draw";
		public const string btn_hot_time = "btn_hot_time";
	}
}
