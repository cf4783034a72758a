using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 튜토리얼 손가락 : 시작 위치에서 나타나 누르고(fade 위치) 끝 위치까지 끌고 사라지기를 반복한다.
	/// </summary>
	public class TutorialFingerAnimation : MonoBehaviour
	{
		private readonly float _pressTime = 0.4f;
		private readonly float _dragTime = 0.8f;
		private readonly float _waitTime = 0.4f;

		private Vector3 _startPos = Vector3.zero;
		private Vector3 _fadePos = Vector3.zero;
		private Vector3 _endPos = Vector3.zero;
		private bool _isPlaying = false;
		private float _elapsedTime = 0.0f;

		public bool isPlaying { get { return _isPlaying; } }

		private void Update()
		{
			if (!_isPlaying)
				return;

			_elapsedTime += Time.unscaledDeltaTime;
			float cycle = _pressTime + _dragTime + _waitTime;
			float time = _elapsedTime % cycle;

			if (time < _pressTime)
				transform.position = Vector3.Lerp(_startPos, _fadePos, time / _pressTime);
			else if (time < _pressTime + _dragTime)
				transform.position = Vector3.Lerp(_fadePos, _endPos, (time - _pressTime) / _dragTime);
			else
				transform.position = _endPos;
		}

		public void StartFingerAnimation(Vector3 startPos, Vector3 fadePos, Vector3 endPos)
		{
			_startPos = startPos;
			_fadePos = fadePos;
			_endPos = endPos;
			_elapsedTime = 0.0f;
			_isPlaying = true;

			transform.position = startPos;
			gameObject.SetActive(true);
		}

		public void StopHandAnimation()
		{
			_isPlaying = false;
			gameObject.SetActive(false);
		}

		/// <summary>
		/// 팝업이 열린 동안 잠시 숨기고 다시 보인다.
		/// </summary>
		public void ShowFingerTemp(bool isShow)
		{
			if (!_isPlaying)
				return;

			gameObject.SetActive(isShow);
		}
	}
}
