using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 모든 팝업의 기본.
	/// 팝업은 PopupUIInitializer 아래에 "<PopupUINo>_<이름>" 으로 놓이고 그 번호로 등록된다.
	/// 씬에 없는 번호는 처음 찾을 때 프리팹 "UI/Popup/<PopupUINo>_<이름>" 에서 만든다.
	/// 열린 팝업은 연 순서대로 쌓이고 마지막 것이 current 이다.
	/// 팝업은 꺼진 채 기다리다가 처음 열릴 때 부품을 모으고 OnInitialize 한다. (길드 설정처럼 열 때의 데이터가 있어야 하는 것이 있다)
	/// </summary>
	public class PopupBase : NetBehaviour
	{
		public enum ButtonType
		{
			Cancel,
		}

		// 완료 버튼 아래 글자(0), 가격 아래 재화 아이콘(0)
		protected enum ChildParts
		{
			Label = 0,
			Currency = 0,
		}

		// 모든 팝업에 공통인 부품 번호
		enum BaseParts
		{
			CostValue = 98,		// 완료 버튼 글자 대신 보이는 가격
			Cancel = 99,		// 닫기 버튼
		}

		const string POPUP_PREFAB_FOLDER = "UI/Popup/";

		static Dictionary<int, PopupBase> _popupDic = new Dictionary<int, PopupBase>();
		static List<PopupBase> _openPopupList = new List<PopupBase>();
		static GameObject _popupRoot;

		public static bool _isNotCheckAchievementDirection = true;

		protected Dictionary<int, GameObject> parts;
		protected UIButton _cancelButton;
		protected UILabel _costValue;

		bool _isInitialize = false;
		bool _isOpen = false;
		EventDelegate.Callback _closeAfterFunc;

		#region static
		public static bool isOpenPopup
		{
			get { return _openPopupList.Count > 0; }
		}

		public static PopupBase current
		{
			get
			{
				if (_openPopupList.Count == 0)
				{
					return null;
				}
				return _openPopupList[_openPopupList.Count - 1];
			}
		}

		public static void InitializePopupBase(GameObject root)
		{
			_popupRoot = root;

			foreach (KeyValuePair<int, PopupBase> item in UI.GetUIChildList<PopupBase>(root))
			{
				_popupDic[item.Key] = item.Value;
				item.Value.gameObject.SetActive(false);
			}
		}

		public static void DestroyAllView()
		{
			_popupDic.Clear();
			_openPopupList.Clear();
			_popupRoot = null;
		}

		public static PopupBase GetPopup(PopupUINo no)
		{
			PopupBase popup;
			if (!_popupDic.TryGetValue((int)no, out popup) || null == popup)
			{
				popup = CreatePopup(no);
				if (null == popup)
				{
					return null;
				}
			}
			return popup;
		}

		public static T GetPopup<T>(PopupUINo no) where T : PopupBase
		{
			return GetPopup(no) as T;
		}

		static PopupBase CreatePopup(PopupUINo no)
		{
			string name = (int)no + "_" + no;
			GameObject go = ResourceLoader.CreatePrefab(POPUP_PREFAB_FOLDER, name, (null != _popupRoot) ? _popupRoot.transform : null);
			if (null == go)
			{
				return null;
			}

			PopupBase popup = go.GetComponent<PopupBase>();
			if (null == popup)
			{
				Debug.LogWarning("PopupBase> no popup : " + POPUP_PREFAB_FOLDER + name);
				Destroy(go);
				return null;
			}

			go.name = name;
			go.SetActive(false);
			_popupDic[(int)no] = popup;
			return popup;
		}

		public static void CloseLastPopup()
		{
			if (null != current)
			{
				current.ClosePopup();
			}
		}

		public static void CloseAllPopup()
		{
			List<PopupBase> openList = new List<PopupBase>(_openPopupList);
			for (int i = openList.Count - 1; i >= 0; i--)
			{
				if (null != openList[i] && openList[i].isOpen)
				{
					openList[i].ClosePopup();
				}
			}
		}

		// 팝업에서 쓰는 뷰 쪽 static
		protected static ContentsViewBase GetView(ViewNo no)
		{
			return ContentsViewBase.GetView(no);
		}

		protected static T GetView<T>(ViewNo no) where T : ContentsViewBase
		{
			return ContentsViewBase.GetView<T>(no);
		}

		protected static TopUserInfoView _topUserInfo
		{
			get { return ContentsViewBase._topUserInfo; }
		}

		protected static AttachUIBase AddAttachUI(AttachUINo no, Transform parent)
		{
			return ContentsViewBase.AddAttachUI(no, parent);
		}
		#endregion

		public bool isOpen
		{
			get { return _isOpen; }
		}

		void Initialize()
		{
			if (_isInitialize)
			{
				return;
			}
			_isInitialize = true;

			parts = UI.GetUIChildList<GameObject>(gameObject);
			_costValue = GetPart<UILabel>(BaseParts.CostValue);
			_cancelButton = GetPart<UIButton>(BaseParts.Cancel);
			if (null != _cancelButton)
			{
				EventDelegate.Add(_cancelButton.onClick, ClosePopup);
			}

			OnInitialize();
		}

		public virtual void OnInitialize()
		{
		}

		public virtual void OpenPopup(bool isIndependent = false)
		{
			Initialize();

			gameObject.SetActive(true);
			_isOpen = true;

			_openPopupList.Remove(this);
			_openPopupList.Add(this);
		}

		public void OpenPopup()
		{
			OpenPopup(false);
		}

		public void OpenDefaultPopup()
		{
			OpenPopup();
		}

		public virtual void ClosePopup()
		{
			gameObject.SetActive(false);
			_isOpen = false;
			_openPopupList.Remove(this);

			// 닫은 뒤 할 일은 한 번만 (그 안에서 다시 열고 새로 정할 수 있다)
			EventDelegate.Callback closeAfterFunc = _closeAfterFunc;
			_closeAfterFunc = null;
			if (null != closeAfterFunc)
			{
				closeAfterFunc();
			}
		}

		public void SetCloseAfterFunc(EventDelegate.Callback func)
		{
			_closeAfterFunc = func;
		}

		public void HideCancelButton(bool isHide)
		{
			if (null != _cancelButton)
			{
				_cancelButton.gameObject.SetActive(!isHide);
			}
		}

		public UIButton GetBasePartsButton(ButtonType type)
		{
			switch (type)
			{
				case ButtonType.Cancel:
					return _cancelButton;
			}
			return null;
		}

		protected T GetPart<T>(Enum part)
		{
			return GetPart<T>(Convert.ToInt32(part));
		}

		protected T GetPart<T>(int part)
		{
			if (null == parts)
			{
				parts = UI.GetUIChildList<GameObject>(gameObject);
			}
			return UI.GetPart<T>(parts, part);
		}

		protected void EnterGemShop()
		{
			ShopPopup popup = GetPopup(PopupUINo.ShopPopup) as ShopPopup;
			popup.OpenPopup(ShopCategory.Charge, true);
		}

		protected void EnterGoldShop()
		{
			ShopPopup popup = GetPopup(PopupUINo.ShopPopup) as ShopPopup;
			popup.OpenPopup(ShopCategory.GoldShop, true);
		}
	}
}
