using UnityEngine;

namespace Creatures
{
	// 씬에 있는 것을 쓰고, 없으면 만들어서 씬이 바뀌어도 유지한다. Destroy 되면 다음에 다시 만든다.
	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance = null;

		public static T instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<T>();
					if (_instance == null)
					{
						GameObject go = new GameObject(typeof(T).Name);
						DontDestroyOnLoad(go);
						_instance = go.AddComponent<T>();
					}
				}
				return _instance;
			}
		}

		protected void OnDestroy()
		{
			if (_instance == this)
			{
				_instance = null;
			}
		}
	}
}
