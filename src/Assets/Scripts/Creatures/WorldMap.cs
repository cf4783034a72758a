/*
 * Drives a world-map overlay: opening it reveals region point icons for cleared normal regions and
 * the last reached one, and advent or ruins icons can be revealed as well; selecting a dungeon
 * pans and zooms the map onto its icon, and opening or closing tweens it back out. Awake must run
 * first, because it caches the child lookups, base scale and cloud and mist alpha that the tweens
 * use. Each revealed icon number is recorded so WorldMapIconDisable can hide them in one pass.
 * WaitCollider.Open precedes the zoom-in, and Close follows the end of either scale tween.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// RenderTextureを使用して表示しているUIです
	/// </summary>
	public class WorldMap : MonoBehaviour
	{
		/// <summary>
		/// Guards Awake so a manual call and Unity's own call don't rebuild the caches twice.
		/// </summary>
		private bool _initialize;
		private Dictionary<int, GameObject> _dicParts;
		private GameObject _worldMapDungeon;
		/// <summary>
		/// Keys 0 and 1 hold the cloud and mist sprites, and region numbers are used directly as
		/// keys for point icons, so a region number with no matching child throws
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<int, UISprite> _worldMapPointSpriteList;
		private GameObject _regionArrow;
		private List<RegionSimpleData> _currentRegionList;
		/// <summary>
		/// Distinct icon numbers revealed so far; AddOpenIconNumber keeps out duplicates.
		/// </summary>
		private List<int> _openIconNumberList;
		/// <summary>
		/// Scale restored on zoom-out and inverted to compute the pan offset in
		/// WorldMapMoveToTarget.
		/// </summary>
		private Vector3 _baseWorldMapScale = Vector3.zero;
		private UISprite _cloudSprite;
		private float _cloudBasicAlpha;
		private UISprite _mistSprite;
		private float _mistBasicAlpha;
		private Color _cloudBasicColor = new Color();
		private Color _mistBasicColor = new Color();

		/// <summary>
		///ここでは子要素のみチェックします
		/// </summary>
		private enum Parts
		{
			WorldMap = 1,
			RegionArrow = 2
		}

		/// <summary>
		/// 子要素チェック
		/// </summary>
		private enum WorldMapParts
		{
			Cloud = 0,
			Mist = 1
		}

		/// <summary>
		/// 初期化（引数がない則で共通化）
		/// </summary>
		public void Awake()
		{
			if (_initialize) return;
			_dicParts = UI.GetUIChildList<GameObject>(gameObject);
			_worldMapDungeon = _dicParts[(int)Parts.WorldMap];
			_worldMapPointSpriteList = UI.GetUIChildList<UISprite>(_worldMapDungeon);
			_regionArrow = _dicParts[(int)Parts.RegionArrow];
			_openIconNumberList = new List<int>();
			_initialize = true;
			//初期位置取得
			_baseWorldMapScale = _worldMapDungeon.transform.localScale;
			//雲と霧
			_cloudSprite = _worldMapPointSpriteList[(int)WorldMapParts.Cloud];
			// These starting alphas are the values the zoom-out tween returns the cloud and mist
			// to.
			_cloudBasicAlpha = _cloudSprite.alpha;
			_cloudBasicColor = _cloudSprite.GetComponent<UISprite>().color;
			_mistSprite = _worldMapPointSpriteList[(int)WorldMapParts.Mist];
			_mistBasicAlpha = _mistSprite.alpha;
			_mistBasicColor = _mistSprite.GetComponent<UISprite>().color;
		}

		/// <summary>
		/// ワールドマップ開く
		/// </summary>
		/// <param name="isTween">Is tween.</param>
		public void OpenWorldMap(bool isTween = true)
		{
			this.gameObject.SetActive(true);
			//全てノーマルフィールドが対象
			_currentRegionList = StorageUser.instance.normalRegionList;
			for(int i = 0; i < _currentRegionList.Count; i++)
			{
				// Cleared regions get the clear sprite, the last reached region keeps whatever
				// sprite it already has, and every other region is left untouched.
				if(StorageUser.instance.IsClearNormalRegion(_currentRegionList[i].regionData.no))
				{
					_worldMapPointSpriteList[_currentRegionList[i].regionData.no].gameObject.SetActive(true);
					_worldMapPointSpriteList[_currentRegionList[i].regionData.no].spriteName = "img_region_point_clear";
					AddOpenIconNumber(_currentRegionList[i].regionData.no);
				}
				else if(StorageUser.instance.lastNormalRegionNo == _currentRegionList[i].regionData.no)
				{
					_worldMapPointSpriteList[_currentRegionList[i].regionData.no].gameObject.SetActive(true);
					AddOpenIconNumber(_currentRegionList[i].regionData.no);
				}
				else
				{
					continue;
				}
			}
			// Without the tween, position and scale snap back at once, but alpha and WaitCollider
			// are not touched.
			if(isTween)
			{
				//ブレンド値変更
				WorldMapZoomOut();
			}
			else
			{
				_worldMapDungeon.transform.position = Vector3.zero;
				_worldMapDungeon.transform.localScale = _baseWorldMapScale;
			}
		}

		/// <summary>
		/// ワールドマップアイコンを変更
		/// </summary>
		/// <param name="regionType">Region type.</param>
		public void WorldMapIconByRegionType(RegionType regionType)
		{
			// This local shadows the field, so the field set by OpenWorldMap is not changed;
			// region types other than Advent and Ruins end here.
			List<RegionSimpleData> _currentRegionList = null;
			if(regionType == RegionType.Advent)
			{
				_currentRegionList = StorageUser.instance.adventRegionList;
			}
			else if(regionType == RegionType.Ruins)
			{
				_currentRegionList = StorageUser.instance.ruinsRegionList;
			}
			if(_currentRegionList == null) return;
			for(int i = 0; i < _currentRegionList.Count; i++)
			{
				if(regionType == RegionType.Advent)
				{
					// Each entry is checked again against the region table, so entries whose table
					// type differs stay hidden.
					if(TableRegion.GetType(_currentRegionList[i].regionData.no) == RegionType.Advent)
					{
						_worldMapPointSpriteList[_currentRegionList[i].regionData.no].gameObject.SetActive(true);
						AddOpenIconNumber(_currentRegionList[i].regionData.no);
					}
				}
				else if(regionType == RegionType.Ruins)
				{
					if(TableRegion.GetType(_currentRegionList[i].regionData.no) == RegionType.Ruins)
					{
						_worldMapPointSpriteList[_currentRegionList[i].regionData.no].gameObject.SetActive(true);
						AddOpenIconNumber(_currentRegionList[i].regionData.no);
					}
				}
			}
		}

		/// <summary>
		/// ワールドマップで表示する全てのアイコンをリストに登録する
		/// </summary>
		private void AddOpenIconNumber(int iconNo)
		{
			// The list stays distinct, so the disable loop visits each icon once.
			if(!_openIconNumberList.Contains(iconNo))
			{
				_openIconNumberList.Add(iconNo);
			}
		}

		/// <summary>
		/// リストに登録されたワールドマップアイコンを非表示にする
		/// </summary>
		public void WorldMapIconDisable()
		{
			// Null only before Awake has run.
			if(_openIconNumberList == null) return;
			for(int i = 0; i < _openIconNumberList.Count; i++)
			{
				_worldMapPointSpriteList[_openIconNumberList[i]].gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// ワールドマップ閉じる
		/// </summary>
		public void CloseWorldMap()
		{
			this.gameObject.SetActive(false);
			WorldMapZoomOut();
		}

		/// <summary>
		/// ダンジョンを選択
		/// </summary>
		/// <param name="dungeonID">Dungeon I.</param>
		public void SelectDungeon(int dungeonID)
		{
			// The icon's world position is passed on and turned into a pan offset.
			WorldMapMoveToTarget(_worldMapPointSpriteList[dungeonID].transform.position);
		}

		/// <summary>
		/// 広げたワールドマップを閉じる（全画面に戻る）
		/// </summary>
		private void WorldMapZoomOut()
		{
			TweenAlpha.Begin(_regionArrow, 0.1f, 0.0f);
			TweenAlpha.Begin(_cloudSprite.gameObject, 0.45f, _cloudBasicAlpha);
			TweenAlpha.Begin(_mistSprite.gameObject, 0.45f, _mistBasicAlpha);
			iTween.MoveTo(_worldMapDungeon, iTween.Hash(
				"position", new Vector3(0f, 0f, 0f),
				"time", 0.45f,
				"easeType", iTween.EaseType.easeInQuad));
			iTween.ScaleTo(_worldMapDungeon, iTween.Hash(
				"scale",_baseWorldMapScale,
				"time", 0.45f,
				"easeType", iTween.EaseType.easeInQuad,
				"OnComplete", "WaitColliderClose",
				"OnCompleteTarget", this.gameObject));
		}

		/// <summary>
		/// ターゲットのポジションへワールドマップを移動
		/// </summary>
		/// <param name="target">Target.</param>
		private void WorldMapMoveToTarget(Vector3 target)
		{
			// Example: base scale 0.5 gives scaleX 2, so target.x 10 yields -10*2*2+150 = 110, and
			// target.y 10 yields -40+15 = -25.
			float scaleX = 1f/_baseWorldMapScale.x;
			float scaleY = 1f/_baseWorldMapScale.y;
			float targetPositionX = (target.x*-1f)*scaleX*2f+150f;
			float targetPositionY = (target.y*-1f)*scaleY*2f+15f;
			//コライダータイマー
			WaitCollider.Open();
			TweenAlpha.Begin(_regionArrow, 0.5f, 1.0f);
			// Zooming in fades the arrow in, dims the cloud to 75% of its starting alpha and hides
			// the mist.
			TweenAlpha.Begin(_cloudSprite.gameObject, 0.45f, _cloudBasicAlpha*0.75f);
			TweenAlpha.Begin(_mistSprite.gameObject, 0.45f, 0.0f);
			iTween.MoveTo(_worldMapDungeon, iTween.Hash(
				"position", new Vector3(targetPositionX, targetPositionY, 0f),
				"time", 0.45f,
				"easeType", iTween.EaseType.easeOutQuad));
			// RegionArrowShow is reached by name through iTween's completion callback, so renaming
			// it breaks the link without a compile error.
			iTween.ScaleTo(_worldMapDungeon, iTween.Hash(
				"scale",new Vector3(2f, 2f, 1f),
				"time", 0.45f,
				"easeType", iTween.EaseType.easeOutQuad,
				"OnComplete", "RegionArrowShow",
				"OnCompleteTarget", this.gameObject));
		}

		/// <summary>
		/// リージョンアローを表示
		/// </summary>
		private void RegionArrowShow()
		{
			// Releases the collider wait opened at the start of the zoom-in.
			WaitColliderClose();
		}

		/// <summary>
		/// コリジョンウェイト終了
		/// </summary>
		private void WaitColliderClose()
		{
			// Shared end point of both scale tweens, pairing with WaitCollider.Open.
			WaitCollider.Close();
		}
	}
}
