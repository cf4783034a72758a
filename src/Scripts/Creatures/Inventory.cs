/*
 * Abstract base for a creature inventory panel that other UI is attached to. OnInitialize looks up
 * the sort controls, bag grid and add and sell buttons, so it must run before Attach or Detach use
 * them. Attach sizes the scrolling grid from the parent's BoxCollider, while Detach hides the sell
 * button, closes the sort menu and clears the hide state. Hide mode, the hidden ids and the
 * selected ids are shared with subclasses, which do the filtering, sorting and refreshing.
 * Portrait taps go through one delegate that calls the current callback only while touch is
 * enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Util;

namespace Creatures
{
	public abstract class Inventory : AttachUIBase
	{
		/// <summary>
		/// Keys passed to GetPart to fetch each child UI part.
		/// </summary>
		public enum Parts
		{
			AddInventory = 0,
			LabelInvenStack,
			SortButton,
			BagGrid,
			SellButton,
			SortOrderButton,
		}

		protected Dictionary<int, UIButton>		_SortButtonList = new Dictionary<int, UIButton>();

		protected StorageUser	_storageUser;

		public List<int>	invenIds	{ get { return _invenIds; }	}

		/// <summary>
		/// A value of -1 means no id is set; ResetInvenType restores it.
		/// </summary>
		protected int					_hideNo = -1;
		protected List<int>				_hideList	= new List<int>();

		protected UIPanel _bagGrid;
		protected UIScrollView _bagScrollView;
		protected UIButton _sortButton;
		protected UILabel _sortButtonLabel;
		protected UIButton _sortOrderButton;
		protected UILabel _sortOrderLabel;
		protected UISprite _sortOrderIcon;
		protected bool _curSortOrder;
		protected UIButton _addBagButton;
		protected UIButton _sellButton;
		protected UILabel _sellBtnText;

		private List<int>	_selectedIds	= new List<int>();
		public List<int>	selectedIds	{ get { return _selectedIds; }	}

		/// <summary>
		/// Grid layout constants in UI units; five portraits per row.
		/// </summary>
		protected readonly int _defaultGridSize = 320;
		protected readonly int _portraitBasicSize = 72;
		protected readonly int _portraitWantSize = 82;
		protected readonly int _gridSpacing = 10;
		protected readonly int _maxHorizontal = 5;
		protected readonly float _topMenuHalfSize = 25.0f;

		protected bool _isHideMode;
		protected int _hideCount;

		protected int					_hideMatNo	= -1;

		protected List<int>				_invenIds	= new List<int>();

		protected List<int>				_tempSortedInvenIdList = new List<int>();

		protected UIPanel _scrollPanel;
		protected UIScrollView _scrollView;

		private bool m_bMultiSellCheck;

		private EventDelegate.Callback _portraitCallFunc;
		private bool _isTouchEnable = true;
		public bool isTouchEnable
		{
			get { return _isTouchEnable; }
			set  { _isTouchEnable = value; }
		}

		protected UnityEngine.Transform _currentTransform;
		protected EventDelegate _runPortraitDel;

		protected float _portraitScaling;

		private InventoryType _inventoryType;
		public InventoryType inventoryType
		{
			set { _inventoryType = value; }
			get{ return _inventoryType; }
		}

		public void SetMultiSell( bool _check )
		{
			m_bMultiSellCheck = _check;
		}

		public bool GetMultiSell()
		{
			return m_bMultiSellCheck;
		}

		public virtual void OpenPopup() {}

		public override void OnInitialize()
		{
			_storageUser = GSingleton<StorageUser>.instance;
			// Worked example: 1 + |72 - 82| / 72 = 1 + 10/72, about 1.139. The cast to float comes
			// before the division, so it does not truncate to 1.
			_portraitScaling = 1.0f + Mathf.Abs((float)_portraitBasicSize - _portraitWantSize) / _portraitBasicSize;

			_sortButton = GetPart<UIButton>(Parts.SortButton);
			_sortButtonLabel = _sortButton.GetComponent<UILabel>();

			// Takes the sort buttons from the child at 1 under the sort button, not from the sort
			// button itself.
			_SortButtonList = UI.GetUIChildList<UIButton>(UI.GetUIChildList<GameObject>(_sortButton.gameObject)[1]);

			_sortOrderButton = GetPart<UIButton>(Parts.SortOrderButton);
			_sortOrderLabel = UI.GetUIChildList<UILabel>(_sortOrderButton.gameObject)[0];
			_sortOrderIcon = UI.GetUIChildList<UISprite>(_sortOrderButton.gameObject)[1];

			_bagGrid = GetPart<UIPanel>(Parts.BagGrid);
			_bagScrollView = _bagGrid.GetComponent<UIScrollView>();

			_addBagButton = GetPart<UIButton>(Parts.AddInventory);
			_sellButton = GetPart<UIButton>(Parts.SellButton);
			// The label text comes from the same SellButton part as the button.
			_sellBtnText = GetPart<UILabel>(Parts.SellButton);

			// These use the same BagGrid part as _bagGrid and _bagScrollView.
			// SetScrollPositionMoveCount scrolls through them.
			_scrollPanel				= GetPart<UIPanel>(Parts.BagGrid);
			_scrollView					= GetPart<UIScrollView>(Parts.BagGrid);

			// When true, shows the ascending label with a vertically flipped icon; the default
			// false shows descending.
			if (_curSortOrder)
			{
				_sortOrderLabel.text = Localization.Get("BookFilterUpCheck");
				_sortOrderIcon.flip = UIBasicSprite.Flip.Vertically;
			}
			else
			{
				_sortOrderLabel.text = Localization.Get("BookFilterDownCheck");
				_sortOrderIcon.flip = UIBasicSprite.Flip.Nothing;
			}

			_sellBtnText.text = Localize.GetLocalizeText("MultipleSell");

			_sellButton.gameObject.SetActive(false);

			// Built once and wraps RunPortraitCallFunc, so every tap passes the isTouchEnable
			// check.
			_runPortraitDel = new EventDelegate( RunPortraitCallFunc );
		}

		public override void Attach(Transform parentTrs)
		{
			base.Attach(parentTrs);
			isTouchEnable = true;

			_currentTransform = parentTrs;

			_bagScrollView.DisableSpring();

			// If the parent has no BoxCollider, the grid keeps its current size.
			BoxCollider boxCol	= parentTrs.GetComponent<BoxCollider>();

			if( boxCol != null )
			{
				SetInventoryScrollViewSize( boxCol.center.y, boxCol.size.x, boxCol.size.y );
				// The collider supplies only the size and is turned off once that size is read.
				boxCol.enabled = false;
			}

			ResetPortraitCallFunc();
		}

		public override void Detach()
		{
			base.Detach();
			_currentTransform = null;

			_bagScrollView.DisableSpring();

			_sellButton.gameObject.SetActive( false );
			AllCloseSortMenu();

			ResetInvenType();

			ResetPortraitCallFunc();
		}

		// Init Grid and Size
		public void SetInventoryScrollViewSize( float center, float width, float height)
		{
			// Example: height 400 gives 200 + 10 = 210. The clip offset moves up by 105 and the
			// panel moves down by 105, so the two shifts cancel for content and only the clip
			// region moves.
			float topMenuHeight = (height/2) + _gridSpacing;

			_bagGrid.SetRect( 0, center, width, height );
			_bagGrid.clipOffset = Vector2.up * (topMenuHeight / 2);
			_bagGrid.transform.localPosition = Vector3.down * (topMenuHeight / 2);
			_bagScrollView.ResetPosition();
		}

		private void ResetInvenType()
		{
			// Returns all hide fields to their start values and shows the add button again.
			_isHideMode = false;
			_addBagButton.gameObject.SetActive(true);

			_hideNo = -1;
			_hideList.Clear();
			_hideCount = 0;

			_hideMatNo	= -1;
		}

		#region InvenType Func

		public void SetPortraitFunc( EventDelegate.Callback func )
		{
			_portraitCallFunc = func;
		}

		public void SetHideMatId( int _hide_Mat )
		{
			_hideMatNo = _hide_Mat;
		}

		// 넣은 아이디는 보이지 않게 하는 함수
		public void SetInvenType( bool isHideMode, params int[] hideIds)
		{
			// Replaces the hide list and clears the selection. With no ids, the hide count becomes
			// 0.
			_hideList.Clear();

			selectedIds.Clear();

			for (int i = 0; i < hideIds.Length; i++)
			{
				_hideList.Add(hideIds[i]);
			}

			_isHideMode = isHideMode;
			// The add-bag button shows only outside hide mode.
			_addBagButton.gameObject.SetActive(!isHideMode);
			_hideCount = _hideList.Count;
		}

		// 인벤에 초상화 버튼
		void RunPortraitCallFunc()
		{
			// While touch is disabled, taps are ignored rather than queued.
			if(isTouchEnable)
			{
				_portraitCallFunc();
			}
		}

		public void ResetPortraitCallFunc()
		{
			// Portrait taps fall back to OpenPopup, which is empty unless a subclass overrides it.
			_portraitCallFunc = OpenPopup;
		}

		#endregion

 		public abstract void RefreshAllDeckWithCheckState();

		public abstract void ResetSelected();

		// pool 를 hide 에 맞게 돌리는 방법
		public abstract List<int> GetHideIds(params InvenHideType[] invenHideType);

		// 고른 기준으로 필터, 리스트에 아이디 담김
		public abstract void RarityCheck( List<int> gradeList, List<int> rairityList, List<InvenHideType> invenHideTypeList );

		// 핸들러 별로 갈림.
		public abstract void RefreshCurDeckWithCheckState();

		public abstract void EquipSort ();

		#region Reset Scroll Pos
		public void ResetPosition()
		{
			_bagScrollView.ResetPosition();
		}
		#endregion

		#region Multi sell count

		public void MultiSellCount()
		{
			// Shows the selected count over a fixed 50, with the 50 colour-tagged.
			GetPart<UILabel>(Parts.LabelInvenStack).text = string.Format("{0}/[ffed00]{1}", selectedIds.Count, 50 );
		}

		#endregion

		#region Sort Menuf

		public void AllCloseSortMenu()
		{
			_sortButton.GetComponent<UIToggle>().value = false;
		}

		#endregion

		#region Inventory Meterial Selecting Logic

		public void ClearSelectCreatureIds()
		{
			selectedIds.Clear();
		}

		#endregion

		public void SetSellButton()
		{
			_sellButton.gameObject.SetActive(true);
		}

		public void SetScrollPositionMoveCount( int count )
		{
			if( _scrollView == null )
			{
				return;
			}
			// Integer division gives whole rows. Example: count 12 gives 12 / 5 = 2 rows, so (82 +
			// 10) * 2 = 184. The row height uses the wanted portrait size, not the basic size.
			int positionVal = ( _portraitWantSize + _gridSpacing ) * ( count / _maxHorizontal );
			_scrollView.MoveAbsolute( new Vector3( 0, positionVal ) );
		}
	}
}
