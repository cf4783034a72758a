/*
 * Shows one purchase-event entry. OnInitialize caches its three parts. OnSetSimpleInfo then reads
 * a PurchaseEventSimpleData, stores its category and binds a click handler that passes the banner
 * and category to the PurchaseEventListViewer. It then picks one of two layouts: the
 * rank-achievement category shows only its own banner parent, and every other category shows the
 * item background texture. For those other categories the banner is downloaded from the data's
 * remote URL, and the texture is hidden when no URL is given.
 */
using UnityEngine;

namespace Creatures
{
	public class PurchaseEventSimpleInfo : SimpleInfoBase
	{
		private UITexture _uiTexureBanner;
		private GameObject _labelItemInfoGObj;
		private GameObject _textureItemBgGObj;
		private GameObject _rankAchievementSystemBannerParent;
		private NM_CATEGORY _category = NM_CATEGORY.NONE;

		public UITexture uiTexureBanner { get { return _uiTexureBanner; } }
		public NM_CATEGORY category { get { return _category; } }

		protected override void OnInitialize()
		{
			_labelItemInfoGObj = GetPart<GameObject>(Parts.Label_ItemInfo);
			_uiTexureBanner = GetPart<UITexture>(Parts.Texture_ItemBg);
			_textureItemBgGObj = _uiTexureBanner.gameObject;
			_rankAchievementSystemBannerParent = GetPart<GameObject>(Parts.RankAchievement);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			PurchaseEventSimpleData info = data as PurchaseEventSimpleData;

			_category = info._category;

			// NGUI's EventDelegate finds the target method by name, so renaming
			// OpenPurchaseEventPopup breaks the click; parameters 0 and 1 match that method's
			// banner and category arguments in order.
			EventDelegate onClick = new EventDelegate(this, "OpenPurchaseEventPopup");
			onClick.parameters[0].value = _uiTexureBanner;
			onClick.parameters[1].value = _category;

			SetSimpleInfoFuncUnit(onClick);

			if (_category == NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM)
			{
				// 이벤트 배너 및 라벨 배경 게임오브젝트 꺼줌
				_labelItemInfoGObj.SetActive(false);
				_textureItemBgGObj.SetActive(false);

				// 이벤트 배너 파트의 부모 GameObject 켜줌
				_rankAchievementSystemBannerParent.SetActive(true);
			}
			else
			{
				// 라벨 배경 게임오브젝트 켜줌
				_labelItemInfoGObj.SetActive(false);
				_textureItemBgGObj.SetActive(true);

				// 이벤트 배너 파트의 부모 GameObject 꺼줌
				_rankAchievementSystemBannerParent.SetActive(false);

				bool isLoad = true;

				if (string.IsNullOrEmpty(info._remoteUrl))
				{
					isLoad = false;
				}

				if (isLoad)
				{
					_uiTexureBanner.gameObject.SetActive(true);
					// The category's enum name is passed as the first argument, together with the
					// URL and the texture to fill.
					UrlDownloader.instance.LoadTextureByUrl(info._category.ToString(), info._remoteUrl, _uiTexureBanner);
				}
				else
				{
					_uiTexureBanner.gameObject.SetActive(false);
				}
			}
		}

		public void OpenPurchaseEventPopup(UITexture banner, NM_CATEGORY category)
		{
			PurchaseEventListViewer viewer = ContentsViewBase.GetView(ViewNo.PurchaseEventListViewer) as PurchaseEventListViewer;
			viewer.OpenPurchaseEventPopup(banner, category);
		}

		private enum Parts
		{
			Label_ItemInfo = 1,
			Texture_ItemBg = 2,
			RankAchievement = 3,
		}
	}
}
