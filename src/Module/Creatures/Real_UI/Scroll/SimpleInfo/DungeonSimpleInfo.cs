/*
 * Fills one dungeon entry of a scrolling list from a DungeonSimpleData: banner, title with
 * difficulty, AP cost, area count, element icon, and a state badge or lock overlay. OnInitialize
 * looks up and caches the child widgets once. OnSetSimpleInfo runs each time the entry is bound to
 * data. It first clears and rebuilds the area creature portraits, then chooses between those
 * portraits and a boss panel. SetCurrent writes the chosen dungeon's number into
 * StorageDungeon.instance so other code can read which dungeon was picked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Util;

namespace Creatures
{
	public class DungeonSimpleInfo : SimpleInfoBase
	{
		UISprite _backBoard;
		UILabel _titleNormal;
		UILabel _cost;
		UILabel _areaCount;
		GameObject _creatureGameObject;
		UISprite _creatureBackground;
		/// <summary>
		/// Slot transforms under the appear-creature part. OnSetSimpleInfo reads them with keys 0
		/// to Count-1.
		/// </summary>
		Dictionary<int, Transform> _creatureParent;
		/// <summary>
		/// Every portrait created by OnSetSimpleInfo is added here, across all bindings.
		/// </summary>
		List<IconPortrait> _creaturePortraits = new List<IconPortrait> ();
		GameObject _bossCreatureParent;
		UISprite _bossBackground;
		UISprite _bossPortrait;
		UILabel _bossTitle;
		UILabel _bossName;
		UISprite _dungeonElemental;
		UISprite _stateImage;
		GameObject _lockSprite;
		UILabel 	_limitRank;

		/// <summary>
		/// Names the parts fetched with GetPart in OnInitialize. Count is never fetched here.
		/// </summary>
		enum Parts{
			Background,
			TitleNormal,
			Cost,
			AreaCount,
			AppearCreatureParent,
			BossCreatureParent,
			DungeonElemental,
			State,
			Lock,
			Count,
		}
		#region static property
		public static DungeonSimpleInfo current{
			get{
				return (DungeonSimpleInfo)_current;
			}
		}

		#endregion  static property

		protected override void OnInitialize ()
		{
			_backBoard = GetPart<UISprite> (Parts.Background);
			_titleNormal = GetPart<UILabel> (Parts.TitleNormal);
			_cost = GetPart<UILabel> (Parts.Cost);
			_areaCount = GetPart<UILabel> (Parts.AreaCount);
			_creatureGameObject = GetPart<GameObject> (Parts.AppearCreatureParent);
			// The same part is read twice: as a GameObject so it can be shown or hidden, and as a
			// UISprite.
			_creatureBackground = GetPart<UISprite> (Parts.AppearCreatureParent);
			GameObject _temp = GetPart<GameObject> (Parts.AppearCreatureParent);
			_creatureParent = UI.GetUIChildList<Transform> (_temp);
			_bossCreatureParent = GetPart<GameObject> (Parts.BossCreatureParent);
			// Boss panel children are chosen by position (0 and 1 are sprites, 2 and 3 are
			// labels). Reordering the children under that part changes which widget each field
			// gets.
			_bossBackground = UI.GetUIChildList<UISprite> (_bossCreatureParent) [0];
			_bossPortrait = UI.GetUIChildList<UISprite> (_bossCreatureParent) [1];
			_bossTitle = UI.GetUIChildList<UILabel> (_bossCreatureParent) [2];
			_bossName = UI.GetUIChildList<UILabel> (_bossCreatureParent) [3];
			_dungeonElemental = GetPart<UISprite> (Parts.DungeonElemental);
			_stateImage = GetPart<UISprite> (Parts.State);
			_lockSprite = GetPart<GameObject> (Parts.Lock);
			// The first label under the lock part shows the rank needed to open the dungeon.
			_limitRank = UI.GetUIChildList<UILabel> (_lockSprite) [0];
		}

		protected override void OnSetSimpleInfo (DataStructBase pure)
		{
			DungeonSimpleData _temp = (DungeonSimpleData)pure;

			_backBoard.spriteName = _temp.dungeonData.dungeonBannerBoardName;
			_titleNormal.text = Text.StringFormat (_temp.dungeonData.dungeonName, " ", TableDungeon.GetDungeonDifficulty (_temp.dungeonNo));
			_cost.text = _temp.dungeonData.reqAp.ToString ();
			_areaCount.text = _temp.dungeonData.areaCount.ToString ();

			// Chooses the first area shown so the list ends at the last areas. With 7 areas the
			// start is 3, so slot 0 shows areaNoList[3]. With 3 areas the start is 0.
			int useStartAreaIndex = _temp.dungeonData.areaCount > 4 ? _temp.dungeonData.areaCount - 4 : 0;
			// Resets both badges before the state checks below. A reused entry may still show the
			// previous dungeon's state.
			_lockSprite.gameObject.SetActive (false);
			_stateImage.gameObject.SetActive (true);

			for (int i = 0; i < _creatureParent.Count; i++) {
				// Each slot is emptied first. A slot whose area index is past the end of
				// areaNoList then stays empty.
				UI.RemoveAllChildObject (_creatureParent [i].gameObject);

				if (useStartAreaIndex + i >= _temp.dungeonData.areaNoList.Count) {
					continue;
				}

				int areaNo = _temp.dungeonData.areaNoList [useStartAreaIndex + i];
				// Only the first creature in each area's order is shown, at the dungeon's level.
				int creatureNo = TableArea.GetCreatureNoByOrder (areaNo, 0);

				IconPortrait _portrait = ResourceLoader.CreatePrefab ("UI/Portrait.prefab", _creatureParent [i]).GetComponent<IconPortrait> ();
				// Turns off the portrait's button and collider so it does not respond to taps.
				_portrait.gameObject.GetComponent<UIButton> ().enabled = false;
				_portrait.gameObject.GetComponent<BoxCollider> ().enabled = false;
				_creaturePortraits.Add (_portrait);
				_portrait.SetPortraitFromTableIndex (creatureNo, _temp.dungeonData.dungeonLevel);
			}

			// A boss board name containing "none" means there is no boss panel, so the area
			// portraits are shown instead.
			if (_temp.dungeonData.dungeonBossPotraitBoardName.Contains ("none")) {
				_bossCreatureParent.SetActive (false);
				_creatureGameObject.SetActive (true);
			} else {
				// Only the first entry of lastAreaNoList is checked. The boss widgets are filled
				// only when that area is a BigBoss area. In other cases the panel is shown with
				// whatever values it already had.
				int _LastAreaNo = _temp.dungeonData.lastAreaNoList [0];

				if (TableArea.GetType (_LastAreaNo) == AreaType.BigBoss) {
					_bossBackground.spriteName = _temp.dungeonData.dungeonBossPotraitBoardName;
					List<int> _bossCreatureNo = TableArea.GetCreatureNoList (_LastAreaNo);
					ATLAS.ChangeAtlasWithSprite (_bossPortrait, TableCreature.GetIngamePotraitAtlasName (_bossCreatureNo [0]), TableCreature.GetInGamePortraitName (_bossCreatureNo [0]));

					_bossName.text = Util.GameContents.GetCreatureGradeColorName (_bossCreatureNo [0]);

					// Locked or not-entered dungeons grey out the boss art. White is set back
					// explicitly because entries are reused.
					if (_temp.state == DungeonState.Lock || _temp.state == DungeonState.NotEnter) {
						_bossBackground.color = Color.gray;
						_bossPortrait.color = Color.gray;
					} else {
						_bossBackground.color = Color.white;
						_bossPortrait.color = Color.white;
					}
				}

				_creatureGameObject.SetActive (false);
				_bossCreatureParent.SetActive (true);
			}

			_dungeonElemental.spriteName = UIFindFileName.GetElementalIconFileName (_temp.dungeonData.elemental);

			// Cleared and New only change the badge sprite. Lock swaps the badge for the lock
			// overlay. NotEnter and every other state hide the badge.
			if (_temp.state == DungeonState.Cleared) {
				_stateImage.spriteName = "icon_clear";
			} else if (_temp.state == DungeonState.New) {
				_stateImage.spriteName = "icon_new";
			} else if (_temp.state == DungeonState.Lock) { 
				_lockSprite.gameObject.SetActive (true);
				_stateImage.gameObject.SetActive (false);
				// An open rank of -1 means there is no rank requirement, so the rank label is
				// hidden.
				if(_temp.dungeonOpenRank != -1){
					_limitRank.text = Localize.GetLocalizeText("DungeonRankLimit",_temp.dungeonOpenRank);
					_limitRank.gameObject.SetActive(true);
				} else {
					_limitRank.gameObject.SetActive(false);
				}
			} else if (_temp.state == DungeonState.NotEnter) { 
				_lockSprite.gameObject.SetActive(false);
				_stateImage.gameObject.SetActive (false);
			} else {
				_stateImage.gameObject.SetActive (false);
			}
		}

		public override void  SetCurrent ()
		{
			base.SetCurrent ();

			// infoData is the data last bound to this entry. It must be a DungeonSimpleData, or
			// the cast throws.
			DungeonSimpleData _data = (DungeonSimpleData)infoData;

			StorageDungeon.instance.currentDungeonNo = _data.dungeonNo;
		}
	}
}
