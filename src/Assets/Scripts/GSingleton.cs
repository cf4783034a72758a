namespace Creatures
{
	// 게임 전체에서 하나만 있는 객체 (처음 쓰일 때 만든다)
	public class GSingleton<T> where T : class, new()
	{
		private static T _instance = null;
		private static bool _isCreating = false;

		public static T instance
		{
			get
			{
				// 생성자 안에서 자기 instance 를 다시 찾으면 null (무한 재귀 방지)
				if (_instance == null && !_isCreating)
				{
					_isCreating = true;
					try
					{
						_instance = new T();
					}
					finally
					{
						_isCreating = false;
					}
				}
				return _instance;
			}
		}
	}
}
