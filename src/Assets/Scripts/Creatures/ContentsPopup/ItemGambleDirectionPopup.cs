using UnityEngine;
using System.Collections;
using System.Text;

namespace Creatures
{
	/// <summary>
	/// 장비 한 개 뽑기 연출 (GambleDirectionPopup 의 장비판).
	/// 소환 연출 뒤 얻은 장비를 보이고, 다시 뽑기 상품(retryShopNo)이 있으면 보석으로 다시 뽑을 수 있다.
	/// </summary>
	public class ItemGambleDirectionPopup : PopupBase
	{
		enum ButtonParts
		{
			Cost = 12,
		}

		enum ChildParts
		{
			GemButton = 1,
			Direction = 3,
			Done = 4,
			SkipButton = 5,
		}

		GameObject _directionParent;
		UIButton _done;
		UIButton _skipButton;
		UIButton _btnReGambleByGem;
		UILabel _gemCost;
		public GameObject _gambleBg;

		AudioSource _bgm_01;
		AudioSource _p_audio;
		public AudioClip _Gamble_Start_01;
		public AudioClip _Gamble_Result_01;

		GameObject _creatureItemBg_01;

		ItemData _itemData;
		GambleType _gambleType = GambleType.Retry;
		int _retryShopNo;
		int _retryPrice;
		bool _isSkipGamble = true;

		public override void OnInitialize()
		{
			transform.GetComponent<BoxCollider>().enabled = true;

			_directionParent = GetPart<GameObject>(ChildParts.Direction);
			_done = GetPart<UIButton>(ChildParts.Done);
			_done.onClick.Clear();
			_done.gameObject.SetActive(false);
			EventDelegate.Add(_done.onClick, ClosePopup);

			_skipButton = GetPart<UIButton>(ChildParts.SkipButton);
			_skipButton.gameObject.SetActive(false);
			EventDelegate.Add(_skipButton.onClick, SkipDirection);

			_btnReGambleByGem = GetPart<UIButton>(ChildParts.GemButton);
			EventDelegate.Add(_btnReGambleByGem.onClick, RequestGemGamble);
			_gemCost = UI.GetUIChildList<UILabel>(_btnReGambleByGem.gameObject)[(int)ButtonParts.Cost];
		}

		private void Update()
		{
			if (!_done.gameObject.activeSelf)
			{
				if (Input.GetKeyDown(KeyCode.Escape) && _isSkipGamble)
					SkipDirection();
				return;
			}

			if (Application.platform == RuntimePlatform.WindowsEditor ||
				Application.platform == RuntimePlatform.OSXEditor ||
				Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
					PopupBase.CloseLastPopup();
			}
		}

		/// <summary>
		/// retryShopNo : 다시 뽑기 상품 (0 이면 다시 뽑기 없음), retryPrice : 이벤트 뽑기의 가격 (0 이면 상품 가격)
		/// </summary>
		public void OpenDirection(GambleType type, ItemData data, int retryShopNo = 0, int retryPrice = 0)
		{
			_itemData = data;
			_gambleType = type;
			_retryShopNo = retryShopNo;
			_retryPrice = retryPrice;

			OpenPopup(false);
			ContentsViewBase._backController.isNotBackKey = true;
			_skipButton.gameObject.SetActive(false);
			_btnReGambleByGem.gameObject.SetActive(false);
			_done.gameObject.SetActive(false);

			if (_retryShopNo > 0)
			{
				_gemCost.text = GetRetryPrice().ToString();
			}

			_bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			_p_audio = transform.GetComponent<AudioSource>();

			StartCoroutine(RunBg());
		}

		int GetRetryPrice()
		{
			return _retryPrice > 0 ? _retryPrice : TableShop.GetBuyCostAmount(_retryShopNo);
		}

		public void RequestGemGamble()
		{
			_btnReGambleByGem.gameObject.SetActive(false);

			if (GetRetryPrice() > GSingleton<StorageUser>.instance.gem)
			{
				ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
				popup.OpenPopup(ShopCategory.Charge);
				return;
			}

			GSingleton<PurchaseManager>.instance.ProductBuy(_retryShopNo, ResponseBuyShopItem, 0);
		}

		void ResponseBuyShopItem(creatures.Response msg)
		{
			if (_retryShopNo != PurchaseManager.lastPurchaseItemNo)
			{
				return;
			}

			ItemData itemData = GSingleton<StorageUser>.instance.AddItem(msg.rewards[0].item);
			GSingleton<StorageUser>.instance.AddCreatureItemForNewMark(itemData);
			GSingleton<StorageUser>.instance.gem = msg.server_gem;    // 젬 갱신

			_itemData = itemData;
			StartCoroutine(RunSecond());
			ContentsViewBase._topUserInfo.RefreshSingleData(ItemType.Gem);
		}

		void OpenItemPopup(ItemData data)
		{
			ItemPopup popup = PopupBase.GetPopup(PopupUINo.ItemPopup).GetComponent<ItemPopup>();
			popup.OpenPopup(data, true, ItemPopupStyle.INFO_NOGETINFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
		}

		IEnumerator RunBg()
		{
			Color colFrom = new Color(1, 1, 1, 1);
			Color colTo = new Color(1, 1, 1, 0);
			// 화면 페이드-인, 소환 연출 시작
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.0f);

			_bgm_01.volume = 0f;

			_creatureItemBg_01 = NGUITools.AddChild(_directionParent, _gambleBg);
			_creatureItemBg_01.name = "creatureitembg_001";
			_creatureItemBg_01.transform.GetComponent<Animator>().Play("ani_creature_gamble_01");

			GameObject gambleBgEffect_01 = _creatureItemBg_01.transform.GetChild(0).GetChild(1).GetChild(2).gameObject;
			GameObject gambleEffectLower_01 = _creatureItemBg_01.transform.GetChild(1).gameObject;
			GameObject gambleEffect_01 = gambleEffectLower_01.transform.GetChild(2).gameObject;
			GameObject gambleEffect_02 = gambleEffectLower_01.transform.GetChild(3).gameObject;

			// 소환석 : 한 개 뽑기는 첫 번째만
			Transform stoneEffects = _creatureItemBg_01.transform.GetChild(2).GetChild(1).GetChild(1).GetChild(0);
			for (int i = 0; i < stoneEffects.childCount; i++)
			{
				stoneEffects.GetChild(i).gameObject.SetActive(i == 0);
			}

			if (TableCreatureItem.GetItemGradeType(_itemData.tableIndex) >= CreatureItemGrade.GradeLegend)
			{
				gambleBgEffect_01.SetActive(true);
				gambleEffect_01.SetActive(true);
				gambleEffect_02.SetActive(true);
			}

			yield return new WaitForSeconds(0.5f);

			Util.SOUND.PlaySound(_p_audio, _Gamble_Start_01, true);

			// 튜토리얼 종료시만 연출 스킵이 가능
			if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstEnterDungeon))
			{
				_skipButton.gameObject.SetActive(true);
				_isSkipGamble = true;
			}

			yield return new WaitForSeconds(6.5f);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;

			yield return new WaitForSeconds(0.5f);

			MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.0f);

			yield return new WaitForSeconds(1.5f);

			StartCoroutine(RunSecond());
		}

		IEnumerator RunSecond()
		{
			Color colFrom = new Color(1, 1, 1, 1);
			Color colTo = new Color(1, 1, 1, 0);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colFrom, 0.1f, 0.0f);

			Util.SOUND.PlaySound(_p_audio, _Gamble_Result_01, true);

			yield return new WaitForSeconds(0.1f);

			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colFrom, 0.1f, 0.0f);
			UI.RemoveAllChildObject(_directionParent);

			_creatureItemBg_01 = NGUITools.AddChild(_directionParent, _gambleBg);
			_creatureItemBg_01.name = "creatureitembg_001";
			_creatureItemBg_01.transform.GetComponent<Animator>().Play("ani_creature_gamble_02");

			_btnReGambleByGem.gameObject.SetActive(false);
			_done.gameObject.SetActive(false);

			GameObject gambleEffectLower_01 = _creatureItemBg_01.transform.GetChild(1).gameObject;
			GameObject gambleBgEffect_01 = _creatureItemBg_01.transform.GetChild(0).GetChild(1).GetChild(2).gameObject;
			gambleEffectLower_01.transform.GetChild(2).gameObject.SetActive(false);
			gambleEffectLower_01.transform.GetChild(3).gameObject.SetActive(false);

			// 얻은 장비 : 소환석, 초상(배경 4장, 그림, 레벨, 별, 종류, 배경 효과, 강화 수치, 새 표시)
			Transform item_01 = _creatureItemBg_01.transform.GetChild(2).GetChild(0).GetChild(0);
			UISprite itemStone = item_01.GetChild(0).GetComponent<UISprite>();
			GameObject itemStone_eff = item_01.GetChild(0).GetChild(1).gameObject;
			Transform portraitIcon = item_01.GetChild(1);
			UISprite itemIconBg_01 = portraitIcon.GetChild(0).GetChild(0).GetComponent<UISprite>();
			UISprite itemIconBg_02 = portraitIcon.GetChild(0).GetChild(1).GetComponent<UISprite>();
			UISprite itemIconBg_03 = portraitIcon.GetChild(0).GetChild(2).GetComponent<UISprite>();
			UISprite itemIconBg_04 = portraitIcon.GetChild(0).GetChild(3).GetComponent<UISprite>();
			UISprite itemPortrait = portraitIcon.GetChild(1).GetComponent<UISprite>();
			UILabel portraitLevel = portraitIcon.GetChild(2).GetComponent<UILabel>();
			UISprite portraitStar = portraitIcon.GetChild(3).GetComponent<UISprite>();
			UISprite portraitItemType = portraitIcon.GetChild(4).GetComponent<UISprite>();
			GameObject bgEffect = portraitIcon.GetChild(5).gameObject;
			UILabel portraitUpgradeCount = portraitIcon.GetChild(6).GetComponent<UILabel>();
			GameObject portraitNewMark = portraitIcon.GetChild(7).gameObject;

			yield return new WaitForSeconds(0.1f);

			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.0f);

			portraitIcon.GetComponent<UIButton>().onClick.Clear();
			EventDelegate del = new EventDelegate(this, "OpenItemPopup");
			del.parameters[0].value = _itemData;
			portraitIcon.GetComponent<UIButton>().onClick.Add(del);

			portraitNewMark.SetActive(GSingleton<StorageUser>.instance.newBookItemList.Contains(_itemData.tableIndex));

			StringBuilder sbLvText = new StringBuilder(Localization.Get("Lv"));
			sbLvText.Append(". ");
			sbLvText.Append(_itemData.level);
			portraitLevel.text = sbLvText.ToString();

			if (_itemData.plusLevel >= 1)
				portraitUpgradeCount.text = _itemData.plusLevel.ToString();
			else
				portraitUpgradeCount.gameObject.SetActive(false);

			Util.ATLAS.ChangeAtlasWithSprite(itemPortrait, TableCreatureItem.GetItemIllustAtlasName(_itemData.tableIndex), TableCreatureItem.GetItemIllustName(_itemData.tableIndex));
			portraitStar.spriteName = Util.GameContents.GetFixedStarImgName(TableCreatureItem.GetItemRarity(_itemData.tableIndex), 0);

			switch (TableCreatureItem.GetItemGradeType(_itemData.tableIndex))
			{
				case CreatureItemGrade.GradeNormal:
					itemStone.spriteName = "icon_item_stone_normal_01";
					itemStone_eff.SetActive(false);
					SetIconBg(itemIconBg_01, itemIconBg_02, itemIconBg_03, itemIconBg_04, 1);
					bgEffect.SetActive(false);
					break;
				case CreatureItemGrade.GradeHero:
					itemStone.spriteName = "icon_item_stone_hero_01";
					itemStone_eff.SetActive(false);
					SetIconBg(itemIconBg_01, itemIconBg_02, itemIconBg_03, itemIconBg_04, 2);
					bgEffect.SetActive(true);
					bgEffect.transform.GetChild(0).gameObject.SetActive(true);
					break;
				case CreatureItemGrade.GradeUnique:
					itemStone.spriteName = "icon_item_stone_unique_01";
					itemStone_eff.SetActive(false);
					SetIconBg(itemIconBg_01, itemIconBg_02, itemIconBg_03, itemIconBg_04, 3);
					bgEffect.SetActive(true);
					bgEffect.transform.GetChild(1).gameObject.SetActive(true);
					gambleBgEffect_01.SetActive(true);
					break;
				case CreatureItemGrade.GradeLegend:
					itemStone.spriteName = "icon_item_stone_legend_01";
					itemStone_eff.SetActive(true);
					SetIconBg(itemIconBg_01, itemIconBg_02, itemIconBg_03, itemIconBg_04, 4);
					bgEffect.SetActive(true);
					bgEffect.transform.GetChild(2).gameObject.SetActive(true);
					gambleBgEffect_01.SetActive(true);
					break;
			}

			switch (TableCreatureItem.GetItemType(_itemData.tableIndex))
			{
				case CreatureItemType.Weapon: portraitItemType.spriteName = "icon_itemtype_weapon"; break;
				case CreatureItemType.Protection: portraitItemType.spriteName = "icon_itemtype_protection"; break;
				case CreatureItemType.Accessory: portraitItemType.spriteName = "icon_itemtype_accessory"; break;
				case CreatureItemType.Rune: portraitItemType.spriteName = "icon_itemtype_rune"; break;
			}

			yield return new WaitForSeconds(4.1f);

			// 튜토리얼 종료시만 다시 뽑기
			if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstEnterDungeon)
				&& _gambleType != GambleType.FirstGamble && _retryShopNo > 0)
			{
				_btnReGambleByGem.gameObject.SetActive(true);
			}

			_done.gameObject.SetActive(true);
		}

		// 등급 배경 (01 ~ 04)
		void SetIconBg(UISprite border, UISprite illustBg, UISprite popupBg, UISprite popup, int grade)
		{
			border.spriteName = "img_contents_border_0" + grade;
			illustBg.spriteName = "img_illust_bg_0" + grade;
			popupBg.spriteName = "img_creaturepopup_bg_0" + grade;
			popup.spriteName = "img_creaturepopup_0" + grade;
		}

		void SkipDirection()
		{
			_isSkipGamble = false;
			_skipButton.gameObject.SetActive(false);

			StopAllCoroutines();
			StartCoroutine(RunSecond());
		}

		public override void ClosePopup()
		{
			StartCoroutine(ResultGambleDirection());
		}

		IEnumerator ResultGambleDirection()
		{
			_btnReGambleByGem.gameObject.SetActive(false);
			_done.gameObject.SetActive(false);

			Color colFrom = new Color(0, 0, 0, 0);
			Color colTo = new Color(0, 0, 0, 1);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.0f);

			yield return new WaitForSeconds(0.5f);

			_bgm_01.volume = 0.5f;

			Destroy(_creatureItemBg_01);

			MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.0f);

			yield return new WaitForSeconds(0.5f);

			ContentsViewBase._backController.isNotBackKey = false;

			base.ClosePopup();
		}
	}
}
