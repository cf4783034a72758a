namespace Creatures
{
	/// <summary>
	/// 씬 목록 (씬 이름 = 멤버 이름, Application.LoadLevel 로 읽는다)
	/// </summary>
	public enum SceneList
	{
		None = 0,
		Logo,
		Title,
		Prologue,
		Create,
		Contents,
		Dungeon,
	}
}
