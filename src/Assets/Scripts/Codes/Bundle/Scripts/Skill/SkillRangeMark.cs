/*
 * Fades a group of child sprites in and out as a skill range marker, with iTween value tweens that
 * drive alpha through OnUpdateFade. Awake collects the child SpriteRenderers, moves them to the
 * "EffectUpper" sorting layer, hides them at alpha zero and remembers an alpha to restore. Start
 * then fades them in over 0.5 seconds. FadeOut tweens back to zero in 0.25 seconds and can destroy
 * the object once that tween completes.
 */
using UnityEngine;

namespace Creatures
{
	public class SkillRangeMark : MonoBehaviour
	{
		private bool _isDoDestroy = false;
		private SpriteRenderer[] _spriteRenderers;
		/// <summary>
		/// The alpha that fade-in tweens up to. Each pass in Awake overwrites it, so it ends up as
		/// the last child renderer's alpha.
		/// </summary>
		private float _originAlpha = 0f;
		/// <summary>
		/// A single color applied to every renderer on each fade step. All sprites therefore share
		/// the RGB of the last renderer read in Awake, and only alpha changes.
		/// </summary>
		private Color _newColor = Color.white;

		public Color newColor
		{
			get { return _newColor; }
			set { _newColor = value; }
		}

		void Awake()
		{	
			// Passing true includes inactive children, so sprites under disabled objects are faded
			// too.
			_spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
			for (int index = 0; index < _spriteRenderers.Length; ++index)
			{
				_spriteRenderers[index].sortingLayerName = "EffectUpper";
				_newColor = _spriteRenderers[index].color;
				_originAlpha = _spriteRenderers[index].color.a;
				_newColor.a = 0.0f;
				_spriteRenderers[index].color = _newColor;
			}
		}

		void Start()
		{
			FadeIn();
		}

		public void FadeIn()
		{
			iTween.ValueTo(this.gameObject, iTween.Hash
						   ("from", 0f, "to", _originAlpha, "time", 0.5f,
						    "onupdate", "OnUpdateFade",
						    "OnComplete", "OnCompleteFadeIn",
						    "OnCompleteTarget", gameObject
						    ));
		}

		public void FadeOut(bool isDoDestroy)
		{
			// The flag is stored for OnCompleteFadeOut, because the completion callback receives
			// no argument.
			_isDoDestroy = isDoDestroy;

			iTween.ValueTo(this.gameObject, iTween.Hash
						   ("from", _originAlpha, "to", 0f, "time", 0.25f,
						    "onupdate", "OnUpdateFade",
						    "OnComplete", "OnCompleteFadeOut",
						    "OnCompleteTarget", gameObject
						    ));
		}

		/// <summary>
		/// iTween calls this by name (the "onupdate" value) on every step, passing the tweened
		/// alpha.
		/// </summary>
		private void OnUpdateFade(float alpha)
		{
			for (int index = 0; index < _spriteRenderers.Length; ++index)
			{
				_newColor.a = alpha;
				_spriteRenderers[index].color = _newColor;
			}
		}

		private void OnCompleteFadeIn()
		{
			for (int index = 0; index < _spriteRenderers.Length; ++index)
			{
				// Sets the end alpha exactly, in case the last update step stopped short of it.
				_newColor.a = _originAlpha;
				_spriteRenderers[index].color = _newColor;
			}
		}

		private void OnCompleteFadeOut()
		{
			for (int index = 0; index < _spriteRenderers.Length; ++index)
			{
				_newColor.a = 0f;
				_spriteRenderers[index].color = _newColor;
			}

			if (_isDoDestroy)
			{
				Destroy(this.gameObject);
			}
		}
	}

}
