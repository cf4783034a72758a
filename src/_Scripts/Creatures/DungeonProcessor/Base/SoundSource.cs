using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 사운드 재생 오브젝트 (같은 오브젝트의 AudioSource 를 쓴다)
	/// </summary>
	public class SoundSource : MonoBehaviour
	{
		public AudioSource _audioSource = null;
		public bool _isEffectSound = true;		//효과음 여부 (배경음이면 false)

		private void Awake()
		{
			if (null == _audioSource)
				_audioSource = GetComponent<AudioSource>();
			if (null == _audioSource)
				_audioSource = gameObject.AddComponent<AudioSource>();
		}

		/// <summary>
		/// 현재 사운드 옵션을 반영한다 (켜질 때마다 부른다)
		/// </summary>
		public void UpdateSoundState()
		{
			GSingleton<SoundManager>.instance.CheckSoundState(this, _isEffectSound);
		}
	}
}
