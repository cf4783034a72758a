/*
 * Picks at most one one-time gacha prompt, then shows it later. InduceCheck tests three conditions
 * in priority order, marks the chosen one as done in the save data, saves, and sets the direction
 * flag. The choice is kept in the static _induce11GachaType. OpenPopup then maps that type to a
 * key for RunTutorial, so InduceCheck must run first.
 */
using UnityEngine;

namespace Creatures
{
	public class InducePopupCheck : GSingleton<InducePopupCheck> {

		public static InduceGachaType _induce11GachaType;
		public static InducePopupType _inducePopupType = InducePopupType.None;

		public void InduceCheck()
		{
			bool isInducePopupOpenCheck = false;

			// Checked first: at 300 or more gems, all three flags are set. For example, a player
			// at 320 gems gets Gem250 and never the lower prompts.
			if (GSingleton<StorageUser>.instance.gem >= 300 && !GSingleton<UserSaveGameData>.instance.isInduceGachaGem250)
			{
				GSingleton<UserSaveGameData>.instance.isInduceGachaRegionClear = true;	// 이거 둘 다 true해야됨
				GSingleton<UserSaveGameData>.instance.isInduceGachaGem150 = true;			// 안그러면 팝업이 이중으로 열림
				GSingleton<UserSaveGameData>.instance.isInduceGachaGem250 = true;
				_induce11GachaType = InduceGachaType.Gem250;
				isInducePopupOpenCheck = true;
			}
			else if (GSingleton<StorageUser>.instance.IsClearNormalRegion(TableInitData.GetStartRegion(1)) && 
			         	!GSingleton<UserSaveGameData>.instance.isInduceGachaRegionClear)		//1스테이지 1구역 오픈
			{
				GSingleton<UserSaveGameData>.instance.isInduceGachaRegionClear = true;
				_induce11GachaType = InduceGachaType.RegionClear;
				isInducePopupOpenCheck = true;
			}
			else if (GSingleton<StorageUser>.instance.gem >= 150 && 
			         	!GSingleton<UserSaveGameData>.instance.isInduceGachaGem150)
			{
				GSingleton<UserSaveGameData>.instance.isInduceGachaGem150 = true;
				_induce11GachaType = InduceGachaType.Gem150;
				isInducePopupOpenCheck = true;
			}

			// Saves on every call, even when no branch fired.
			GSingleton<UserSaveGameData>.instance.Save();

			if(isInducePopupOpenCheck)
			{
				GSingleton<DirectionFlags>.instance.isInducePopup = true;
			}
			else
			{
				GSingleton<DirectionFlags>.instance.isInducePopup = false;
			}
		}

		public void OpenPopup()
		{
			string key = string.Empty;

			switch(_induce11GachaType)
			{
			case InduceGachaType.RegionClear:
				key = "InducePopupGachaRegionClear";
				break;
			case InduceGachaType.Gem150:
				key = "InducePopupGachaGem150";
				break;
			case InduceGachaType.Gem250:
				key = "InducePopupGachaGem250";
				break;
			}

			MonoSingleton<TutorialHandler>.instance.RunTutorial(TutorialNo.None, key, true);
		}
	}
}
