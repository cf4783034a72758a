using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 화면 전체 색 연출 (페이드 인/아웃).
	/// 지금 씬의 UI Root 아래에 붙어 씬이 바뀌면 같이 사라진다.
	/// 씬을 떠나며 어둡게 했으면 _isFadeOut 을 켜 두고, 다음 씬이 그것을 보고 다시 밝힌다.
	/// </summary>
	public class Directors : MonoSingleton<Directors>
	{
		public static bool _isFadeOut = false;

		UISprite	_screen;			//! 화면을 덮는 색
		Color		_colorFrom;
		Color		_colorTo;
		float		_time;
		float		_delay;
		float		_elapsedTime;
		bool		_isPlaying;

		void Awake()
		{
			UIRoot uiRoot = FindObjectOfType<UIRoot>();
			if (uiRoot != null)
			{
				transform.parent = uiRoot.transform;
			}

			_screen = gameObject.AddComponent<UISprite>();
			_screen.color = new Color(0f, 0f, 0f, 0f);
			_screen.enabled = false;
		}

		/// <summary>
		/// delay 뒤에 time 동안 화면 색을 from 에서 to 로 바꾼다.
		/// </summary>
		public void ScreenColorTo(Color from, Color to, float time, float delay = 0f)
		{
			_colorFrom = from;
			_colorTo = to;
			_time = time;
			_delay = delay;
			_elapsedTime = 0f;
			_isPlaying = true;

			_screen.color = from;
			_screen.enabled = true;
		}

		void Update()
		{
			if (_isPlaying == false)
			{
				return;
			}

			_elapsedTime += Time.deltaTime;
			if (_elapsedTime < _delay)
			{
				return;
			}

			float rate = (_time > 0f) ? (_elapsedTime - _delay) / _time : 1f;
			_screen.color = Color.Lerp(_colorFrom, _colorTo, rate);

			if (rate >= 1f)
			{
				_isPlaying = false;
				_screen.enabled = _colorTo.a > 0f;
			}
		}
	}
}
