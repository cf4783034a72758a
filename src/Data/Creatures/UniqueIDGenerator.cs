namespace Creatures
{
	/// <summary>
	/// 서버 ID 없이 만드는 크리쳐(테스트, 연출용)의 ID. 서버 ID 와 겹치지 않게 가장 큰 값부터 내려간다.
	/// </summary>
	public class UniqueIDGenerator : GSingleton<UniqueIDGenerator>
	{
		int _lastID = int.MaxValue;

		public int GetUniqueID()
		{
			return _lastID--;
		}
	}
}
