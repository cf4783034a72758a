using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 자식 렌더러 전체의 알파를 시간에 따라 바꾼다 (등장/사망/부활 연출).
	/// 끝나면 완료 함수를 한 번 부른다 (부활은 여기서 시작된다).
	/// </summary>
	public class CreatureAlphaControl : MonoBehaviour
	{
		public delegate void OnCompleteDirect();

		public float processTime = 1.0f;
		public float startAlpha = 1.0f;
		public float endAlpha = 0.0f;

		private bool _isProcessing = false;
		private float _elapsedTime = 0.0f;
		private OnCompleteDirect _onCompleteFunc = null;

		private void Update()
		{
			if (!_isProcessing)
				return;

			_elapsedTime += Time.deltaTime;

			if (processTime <= 0.0f || _elapsedTime >= processTime)
			{
				SetAllRenderAlpha(endAlpha);
				_isProcessing = false;

				OnCompleteDirect func = _onCompleteFunc;
				_onCompleteFunc = null;
				if (null != func)
					func();
				return;
			}

			SetAllRenderAlpha(Mathf.Lerp(startAlpha, endAlpha, _elapsedTime / processTime));
		}

		public void SetOnCompleteFunc(OnCompleteDirect func)
		{
			_onCompleteFunc = func;
		}

		public void StartAlphaControl()
		{
			_elapsedTime = 0.0f;
			_isProcessing = true;
			SetAllRenderAlpha(startAlpha);
		}

		public void StopAlphaControl()
		{
			_isProcessing = false;
			_elapsedTime = 0.0f;
			_onCompleteFunc = null;
		}

		public void SetAllRenderAlpha(float alpha)
		{
			SpriteRenderer[] sprites = GetComponentsInChildren<SpriteRenderer>(true);
			for (int i = 0; i < sprites.Length; i++)
			{
				Color color = sprites[i].color;
				color.a = alpha;
				sprites[i].color = color;
			}
		}
	}
}
