using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 튜토리얼 화살표 (TutorialUI/Arrow) : 알파로 나타나고 사라진다. 배경(ArrowBack)도 함께 켜고 끈다.
	/// </summary>
	public class TutorialArrowAlpha : MonoBehaviour
	{
		private readonly float _fadeTime = 0.3f;

		private GameObject _bg = null;
		private UISprite _sprite = null;
		private bool _isShow = false;
		private bool _isFading = false;
		private float _fadeFrom = 0.0f;
		private float _fadeTo = 1.0f;
		private float _elapsedTime = 0.0f;

		public GameObject BG { set { _bg = value; } }
		public bool isShow { get { return _isShow; } }

		private void Awake()
		{
			_sprite = GetComponent<UISprite>();
		}

		private void Update()
		{
			if (!_isFading)
				return;

			_elapsedTime += Time.unscaledDeltaTime;
			float rate = _fadeTime > 0.0f ? Mathf.Clamp01(_elapsedTime / _fadeTime) : 1.0f;
			SetAlpha(Mathf.Lerp(_fadeFrom, _fadeTo, rate));

			if (rate < 1.0f)
				return;

			_isFading = false;
			if (_isShow)
			{
				if (null != _bg)
					_bg.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		public void ShowArrow(bool isShowDirect)
		{
			_isShow = true;
			gameObject.SetActive(true);

			if (isShowDirect)
			{
				_isFading = false;
				SetAlpha(1.0f);
				return;
			}

			StartFade(0.0f, 1.0f);
		}

		public void HideArrow()
		{
			if (!_isShow)
				return;

			_isShow = false;
			if (null != _bg)
				_bg.SetActive(false);

			if (!gameObject.activeSelf)
				return;

			StartFade(null != _sprite ? _sprite.alpha : 1.0f, 0.0f);
		}

		public void HideDirect()
		{
			_isShow = false;
			_isFading = false;
			SetAlpha(0.0f);
			if (null != _bg)
				_bg.SetActive(false);
			gameObject.SetActive(false);
		}

		/// <summary>
		/// 팝업이 열린 동안 잠시 숨기고 다시 보인다.
		/// </summary>
		public void ShowArrowTemp(bool isShow)
		{
			if (!_isShow)
				return;

			gameObject.SetActive(isShow);
			if (null != _bg)
				_bg.SetActive(isShow);
		}

		private void StartFade(float from, float to)
		{
			_fadeFrom = from;
			_fadeTo = to;
			_elapsedTime = 0.0f;
			_isFading = true;
			SetAlpha(from);
		}

		private void SetAlpha(float alpha)
		{
			if (null != _sprite)
				_sprite.alpha = alpha;
		}
	}
}
