/*
 * Panel that fetches two children by list position once and, each time it opens, shows the
 * background and hides the no-data object.
 */
using UnityEngine;

namespace Creatures
{
	public class RaidRankingRewardGrouUI : UIBaseObject
	{
		private GameObject _bgGObject = null;
		private GameObject _noDataGObject = null;

		public override void OnInit()
		{
			if (_isInitialize)
				return;

			base.OnInit();
			// 0, BGSpr
			_bgGObject = UI.GetUIChildList<GameObject>(gameObject)[0];
			_noDataGObject = UI.GetUIChildList<GameObject>(gameObject)[999];
		}

		public override void OpenUI(bool isFadeIn = true)
		{
			base.OpenUI(isFadeIn);
			// Needs OnInit to have run first, or these fields are still null.
			_bgGObject.SetActive(true);
			_noDataGObject.SetActive(false);
		}
	}
}
