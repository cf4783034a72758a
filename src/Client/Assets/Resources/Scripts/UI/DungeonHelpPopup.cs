/*
 * Paged help viewer. The current page is kept in StorageGameOption.dungeonHelpPopupPageNum, so it
 * persists between openings. OnInitialize collects the page objects into a dictionary and wires
 * the Next and Prev buttons. Opening pauses the game outside BattleField and ChallengeArena, then
 * shows the stored page. Next and Prev hide the current page, step with wraparound, show the new
 * page, load its sprite and apply per-nation label layout. Closing reopens the dungeon menu popup.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class DungeonHelpPopup : PopupBase
	{
		enum Parts
		{
			Title = 1,
			Next,
			Prev,
			ImageParent,
		}

		private int _pageNumber = 1;
		private UILabel _labelTitle;
		private UIButton _buttonnNext;
		private UIButton _buttonPrev;
		/// <summary>
		/// Lookups treat the keys as page numbers, and wraparound assumes they run from 1 to Count.
		/// </summary>
		private Dictionary<int, GameObject> _dicHelpImage;

		public override void OnInitialize()
		{
			_labelTitle = GetPart<UILabel>(Parts.Title);
			_buttonnNext = GetPart<UIButton>(Parts.Next);
			_buttonPrev = GetPart<UIButton>(Parts.Prev);
			GameObject _helpImageParent = GetPart<GameObject>(Parts.ImageParent);
			_dicHelpImage = UI.GetUIChildList<GameObject>(_helpImageParent);
			EventDelegate.Add(_buttonnNext.onClick, new EventDelegate.Callback(NextHelp));
			EventDelegate.Add(_buttonPrev.onClick, new EventDelegate.Callback(PrevHelp));
		}

		public override void OpenPopup (bool isIndependent)
		{
			base.OpenPopup(isIndependent);

			// With no GameHandler.data, the game is not paused. In BattleField and ChallengeArena,
			// play keeps running behind the help.
			if (null != GameHandler.data && RegionType.BattleField != GameHandler.data.regionType && RegionType.ChallengeArena != GameHandler.data.regionType)
			{
				GameHandler.dungeonUI.PauseGame();
			}

			if (_dicHelpImage.ContainsKey(GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum))
			{
				_dicHelpImage[GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum].SetActive(true);
				// The page image is the first UISprite under child 1 of the page object.
				UISprite sprite = UI.GetUIChildList<UISprite>(UI.GetUIChildList<GameObject>(_dicHelpImage[GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum])[1])[0];
				// spriteName비교를 위해 ex)Img_Help_02
				string spriteName = string.Format("Img_Help_{0:D2}", GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum);	
				// The sprite is loaded from the dungeon help atlas prefab under the effect NGUI
				// path. The name is the page number padded to two digits, so page 9 gives
				// Img_Help_09.
				Util.ATLAS.ChangeAtlasWithSprite(sprite, Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName(AtlasName.Launched_DungeonHelpAtlas, false), spriteName);

				// Localizing Label
				ApplyLocalizingLabelOption();
			}
		}

		public override void ClosePopup()
		{
			base.ClosePopup ();

			// Returns to the menu popup only when a dungeon UI exists.
			if (null != GameHandler.dungeonUI)
			{
				GameHandler.dungeonUI.OpenMenuPopup();
			}
		}

		public void NextHelp()
		{
			if (_dicHelpImage.ContainsKey(GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum))
			{
				_dicHelpImage[GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum].SetActive(false);
			}

			// The shared page number is changed, not a local one. Past the last page it wraps:
			// with 9 pages, 9 goes to 10 and then back to 1.
			++GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum;

			if (_dicHelpImage.Count < GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum)
			{
				GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum = 1;
			}

			if (_dicHelpImage.ContainsKey(GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum))
			{
				_dicHelpImage[GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum].SetActive(true);
				UISprite sprite = UI.GetUIChildList<UISprite>(UI.GetUIChildList<GameObject>(_dicHelpImage[GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum])[1])[0];
				// spriteName비교를 위해 ex)Img_Help_02
				string spriteName = string.Format("Img_Help_{0:D2}", GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum);	
				Util.ATLAS.ChangeAtlasWithSprite(sprite, Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName(AtlasName.Launched_DungeonHelpAtlas, false), spriteName);

				// Localizing Label
				ApplyLocalizingLabelOption();
			}
		}

		public void PrevHelp()
		{
			if (_dicHelpImage.ContainsKey(GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum))
			{
				_dicHelpImage[GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum].SetActive(false);
			}

			// Below page 1 it wraps to the last page: 1 goes to 0 and then to Count.
			--GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum;

			if (1 > GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum)
			{
				GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum = _dicHelpImage.Count;
			}

			if (_dicHelpImage.ContainsKey(GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum))
			{
				_dicHelpImage[GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum].SetActive(true);
				UISprite sprite = UI.GetUIChildList<UISprite>(UI.GetUIChildList<GameObject>(_dicHelpImage[GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum])[1])[0];
				// spriteName비교를 위해 ex)Img_Help_02
				string spriteName = string.Format("Img_Help_{0:D2}", GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum);	
				Util.ATLAS.ChangeAtlasWithSprite(sprite, Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName(AtlasName.Launched_DungeonHelpAtlas, false), spriteName);

				// Localizing Label
				ApplyLocalizingLabelOption();
			}
		}

		/// <summary>
		/// Only GODLIKE changes layout, and only on pages 2, 3 and 9. Any other nation or page
		/// leaves the labels as in the prefab. The pages are looked up directly, so a missing page
		/// 2, 3 or 9 throws KeyNotFoundException.
		/// </summary>
		private void ApplyLocalizingLabelOption()
		{
			Dictionary<int, Transform> list = null;
			UILabel label = null;

			ServiceNations serviceNation = CreaturesConfig.serviceNation;
			switch( serviceNation )
			{
			case ServiceNations.GLOBAL:
				{
					break;
				}
			case ServiceNations.GODLIKE:
				{
					switch (GSingleton<StorageGameOption>.instance.dungeonHelpPopupPageNum)
					{
					case 2:
						list = UI.GetUIChildList<Transform>(_dicHelpImage[2]);
						label = list[0].FindChild ("Label_01").GetComponent<UILabel> ();
						// ResizeHeight fixes the width (200 here) and lets the label grow downward
						// with its text.
						label.overflowMethod = UILabel.Overflow.ResizeHeight;
						label.SetRect (0f, 0f, 200f, 0f);
						label.transform.localPosition = new Vector3(-100, -28, 0);

						label = list [1].FindChild ("Label_01").GetComponent<UILabel> ();
						label.overflowMethod = UILabel.Overflow.ResizeHeight;
						label.SetRect (0f, 0f, 170f, 0f);
						label.transform.localPosition = new Vector3 (-131, -101, 0);
						break;
					case 3:
						list = UI.GetUIChildList<Transform> (_dicHelpImage[3]);
						label = list [1].FindChild ("Label_03").GetComponent<UILabel> ();
						// ShrinkContent keeps the 230 by 20 box and scales the text down to fit
						// inside it.
						label.overflowMethod = UILabel.Overflow.ShrinkContent;
						label.SetRect (0f, 0f, 230f, 20);
						label.transform.localPosition = new Vector3 (83, -263, 0);
						break;
					case 9:
						list = UI.GetUIChildList<Transform> (_dicHelpImage[9]);
						label = list [1].FindChild ("Label_02").GetComponent<UILabel> ();
						label.overflowMethod = UILabel.Overflow.ShrinkContent;
						label.SetRect (0f, 0f, 220f, 16);
						label.transform.localPosition = new Vector3 (91, -225, 0);
						break;
					}

					break;
				}
			}
		}
	}
}
