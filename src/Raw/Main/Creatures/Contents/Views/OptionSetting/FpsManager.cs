namespace Creatures
{
	/// <summary>
	/// 게임 프레임 수: 저사양 모드(StorageGameOption.isLowEnd)면 30, 아니면 60. 옵션을 바꾸면 RefreshGame.
	/// </summary>
	public class FpsManager
	{
		const int LOW_END_FPS = 30;
		const int NORMAL_FPS = 60;

		int _gameFPS = NORMAL_FPS;

		public FpsManager()
		{
			RefreshGame();
		}

		public int gameFPS
		{
			get { return _gameFPS; }
		}

		public void RefreshGame()
		{
			_gameFPS = GSingleton<StorageGameOption>.instance.isLowEnd ? LOW_END_FPS : NORMAL_FPS;
		}
	}
}
