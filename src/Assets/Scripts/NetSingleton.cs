using UnityEngine;

namespace Creatures
{
	// 네트워크 핸들러를 들고 있는 객체 (씬이 바뀌어도 유지, Destroy 되면 다음에 다시 만든다)
	public class NetSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance = null;

		public static T instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
				return _instance;
			}
		}
	}
}
