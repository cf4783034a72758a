using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 사운드 옵션(효과음/배경음)을 사운드 소스에 반영한다.
	/// </summary>
	public class SoundManager : GSingleton<SoundManager>
	{
		private Dictionary<SoundCategory, List<SoundSource>> _soundSources = new Dictionary<SoundCategory, List<SoundSource>>();
		private bool _isMuteBgm = false;

		/// <summary>
		/// 옵션에 따라 음소거를 맞춘다.
		/// </summary>
		public void CheckSoundState(SoundSource soundSource, bool isEffectSound)
		{
			if (null == soundSource || null == soundSource._audioSource)
				return;

			soundSource._isEffectSound = isEffectSound;

			if (isEffectSound)
				soundSource._audioSource.mute = !GSingleton<StorageGameOption>.instance.isSfxOn;
			else
				soundSource._audioSource.mute = _isMuteBgm || !GSingleton<StorageGameOption>.instance.isBgmOn;
		}

		/// <summary>
		/// 분류별로 등록하고 재생한다 (배경음)
		/// </summary>
		public void AddSoundSource(SoundSource soundSource, SoundCategory category)
		{
			if (null == soundSource)
				return;

			List<SoundSource> list = null;
			if (!_soundSources.TryGetValue(category, out list))
			{
				list = new List<SoundSource>();
				_soundSources.Add(category, list);
			}

			list.RemoveAll(x => x == null);
			if (!list.Contains(soundSource))
				list.Add(soundSource);

			if (null != soundSource._audioSource && null != soundSource._audioSource.clip)
			{
				soundSource._audioSource.loop = true;
				soundSource._audioSource.Play();
			}
		}

		/// <summary>
		/// 배경음 음소거
		/// </summary>
		public void Mute(bool isMute)
		{
			_isMuteBgm = isMute;

			foreach (List<SoundSource> list in _soundSources.Values)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (null != list[i] && null != list[i]._audioSource && !list[i]._isEffectSound)
						list[i]._audioSource.mute = isMute || !GSingleton<StorageGameOption>.instance.isBgmOn;
				}
			}
		}
	}
}
