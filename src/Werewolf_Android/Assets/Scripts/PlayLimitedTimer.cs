using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 심의(AUDIT) 빌드의 플레이 시간 제한. 씬에 놓인 것이 instance 가 되고, 제한 시간(분, 0 이면 제한 없음)이 지나면 CheckOverTime 이 true.
	/// </summary>
	public class PlayLimitedTimer : MonoBehaviour
	{
		static PlayLimitedTimer _instance = null;

		public float _limitPlayMinutes = 0f;

		float _startTime;

		public static PlayLimitedTimer instance
		{
			get { return _instance; }
		}

		void Awake()
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
			_startTime = Time.realtimeSinceStartup;
		}

		void OnDestroy()
		{
			if (_instance == this)
			{
				_instance = null;
			}
		}

		public bool CheckOverTime()
		{
			if (_limitPlayMinutes <= 0f)
			{
				return false;
			}
			return (Time.realtimeSinceStartup - _startTime) >= _limitPlayMinutes * 60f;
		}
	}
}
