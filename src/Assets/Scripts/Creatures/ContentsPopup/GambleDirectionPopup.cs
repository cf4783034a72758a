#if UNITY_EDITOR
#define ENABLE_LOG
#endif

using UnityEngine;
using System.Collections;
using System;

namespace Creatures
{
	public class GambleDirectionPopup : PopupBase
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
			Portrait = 6
		}

		enum PortraitParts
		{
			Position = 0,
			Icon = 1,
			Value = 2
		}

		GameObject _directionParent;
		public UIButton _done;
        UIButton _skipButton;
        UIButton _btnReGambleByGem;
		public GameObject _gambleBg;

		AudioSource _bgm_01;
		AudioSource _p_audio;
		public AudioClip _Gamble_Start_01;
		public AudioClip _Gamble_Result_01;

		GameObject _creatureBg_01;
		GameObject portraitNew;

		#region port : Gacha Direction
		UILabel _gemCost;
		#endregion

		UISprite _creatureStoneGrade;

        CreatureGrade _stonegrade;
		CreatureData _creatureData;

        GambleType _gambleType = GambleType.Retry;

        TableShopData continueGemGambleData;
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

            continueGemGambleData = TableShop.GetData(TableInitCost.GetContinueGachaGem(1));

            _btnReGambleByGem = GetPart<UIButton>(ChildParts.GemButton);
            EventDelegate.Add(_btnReGambleByGem.onClick, RequestGemGamble);

            _gemCost = UI.GetUIChildList<UILabel>(_btnReGambleByGem.gameObject)[(int)ButtonParts.Cost];
            _gemCost.text = continueGemGambleData.buyCostAmount.ToString();
		}
		
		private void Update()
		{
            if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
                return;

            if (!_done.gameObject.activeSelf)
            {
                if (Input.GetKeyDown(KeyCode.Escape) && _isSkipGamble)
                    SkipDirection();
                return;
            }

            if (Application.platform == RuntimePlatform.WindowsEditor    ||
                Application.platform == RuntimePlatform.OSXEditor        ||
                Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                    PopupBase.CloseLastPopup();
            }
		}

        public void RequestGemGamble()
        {
            _btnReGambleByGem.gameObject.SetActive(false);

            if (_gambleType == GambleType.EventGamble)
            {
                if (_retryPrice > GSingleton<StorageUser>.instance.gem)
                {
                    ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
                    popup.OpenPopup(ShopCategory.Charge);
                    return;
                }

                GSingleton<PurchaseManager>.instance.ProductBuy(TableInitData.GetEventGachaShopNo(1), ResponseBuyShopItem, 0);
            }
            else
            {
                int shopID = TableInitCost.GetContinueGachaGem(1);
                int cost = TableShop.GetBuyCostAmount(shopID);

                if (cost > GSingleton<StorageUser>.instance.gem)
                {
                    ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
                    popup.OpenPopup(ShopCategory.Charge);
                    return;
                }

                GSingleton<PurchaseManager>.instance.ProductBuy(shopID, ResponseBuyShopItem, 0);
            }
        }

		public void OpenDirection(GambleType type, CreatureData data, int retryPrice = 0)
		{
			_creatureData = data;
            _gambleType = type;
            _retryPrice = retryPrice;

            OpenPopup(false);
			ContentsViewBase._backController.isNotBackKey = true;
            _skipButton.gameObject.SetActive(false);

            _bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			_p_audio = transform.GetComponent<AudioSource>();

			_stonegrade = TableCreature.GetGradeType(_creatureData.tableIndex);

			if (_gambleType == GambleType.FirstGamble)
			{
				_btnReGambleByGem.gameObject.SetActive(false);
            }
			else
			{
                _btnReGambleByGem.gameObject.SetActive(false);
                if (_gambleType == GambleType.EventGamble)
                {
                    _gemCost.text = retryPrice.ToString();
                }
			}

            if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
            {
                _btnReGambleByGem.gameObject.SetActive(false);
                MonoSingleton<TutorialHandler>.instance.HideDirect();
            }

			StartCoroutine(RunBg());
        }

        void OpenCreaturePopup(CreatureData data)
        {
            CreaturePopup creaturePopup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
            creaturePopup.OpenPopup(data, CreaturePopupStyle.LAYOUT_INFO_NOGETINFO);
        }

		IEnumerator RunBg()
        {
            Color colFrom = new Color(1, 1, 1, 1);
            Color colTo = new Color(1, 1, 1, 0);
			// 화면 페이드-인, 소환 연출 시작
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.0f);

            _bgm_01.volume = 0f;

            // Summon BG
            _creatureBg_01 = NGUITools.AddChild(_directionParent, _gambleBg);
            _creatureBg_01.name = "creaturebg_001";
            _creatureBg_01.transform.GetComponent<Animator>().Play("ani_creature_gamble_01");

            GameObject gambleBgEffect_01   = _creatureBg_01.transform.GetChild(0).transform.GetChild(1).transform.GetChild(2).gameObject;
            GameObject gambleEffectLower_01 = _creatureBg_01.transform.GetChild(1).gameObject;
            GameObject gambleEffect_01     = gambleEffectLower_01.transform.GetChild(2).gameObject;
            GameObject gambleEffect_02     = gambleEffectLower_01.transform.GetChild(3).gameObject;

            GameObject _summoner = _creatureBg_01.transform.GetChild(2).transform.GetChild(1).gameObject;

            GameObject stone_eff_01 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).gameObject;
            GameObject stone_eff_02 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(1).gameObject;
            GameObject stone_eff_03 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).gameObject;
            GameObject stone_eff_04 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(3).gameObject;
            GameObject stone_eff_05 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).gameObject;
            GameObject stone_eff_06 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(5).gameObject;
            GameObject stone_eff_07 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(6).gameObject;
            GameObject stone_eff_08 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(7).gameObject;
            GameObject stone_eff_09 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(8).gameObject;
            GameObject stone_eff_10 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(9).gameObject;
            GameObject stone_eff_11 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(10).gameObject;
            stone_eff_01.SetActive(true);
            stone_eff_02.SetActive(false);
            stone_eff_03.SetActive(false);
            stone_eff_04.SetActive(false);
            stone_eff_05.SetActive(false);
            stone_eff_06.SetActive(false);
            stone_eff_07.SetActive(false);
            stone_eff_08.SetActive(false);
            stone_eff_09.SetActive(false);
            stone_eff_10.SetActive(false);
            stone_eff_11.SetActive(false);

            if (_stonegrade >= CreatureGrade.GradeUnique)
            {
                gambleBgEffect_01.SetActive(true);
                gambleEffect_01.SetActive(true);
                gambleEffect_02.SetActive(true);
            }

            yield return new WaitForSeconds(0.5f);


			Util.SOUND.PlaySound(_p_audio, _Gamble_Start_01);


            // 튜토리얼 종료시만 연출 스킵이 가능하도록 수정
            if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstEnterDungeon))
            {
                _skipButton.gameObject.SetActive(true);
                _isSkipGamble = true;
            }

            yield return new WaitForSeconds(6.5f);
            _skipButton.gameObject.SetActive(false);
            _isSkipGamble = false;

			yield return new WaitForSeconds(0.5f);
			
			// 화면 페이드-인, 소환 연출 시작!
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.0f);

			yield return new WaitForSeconds(1.5f);

			StartCoroutine(RunSecond());
		}

        void SecondGambleDirect(GambleType type, CreatureData data)
        {
            _creatureData = data;
            _gambleType = type;
            StartCoroutine(RunSecond());
        }

        IEnumerator RunSecond()
        {
            Color colFrom = new Color(1, 1, 1, 1);
            Color colTo = new Color(1, 1, 1, 0);
            // 화면 페이드-인, 소환 연출 시작
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colFrom, 0.1f, 0.0f);

            Util.SOUND.PlaySound(_p_audio, _Gamble_Result_01);

            yield return new WaitForSeconds(0.1f);

            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colFrom, 0.1f, 0.0f);
            UI.RemoveAllChildObject(_directionParent);

            _creatureBg_01 = NGUITools.AddChild(_directionParent, _gambleBg);
            _creatureBg_01.name = "creaturebg_001";
            _creatureBg_01.transform.GetComponent<Animator>().Play("ani_creature_gamble_02");

            GameObject gambleEffectLower_01 = _creatureBg_01.transform.GetChild(1).gameObject;

            // Introduce BG
            GameObject gambleEffect_01     = gambleEffectLower_01.transform.GetChild(2).gameObject;
            GameObject gambleEffect_02     = gambleEffectLower_01.transform.GetChild(3).gameObject;
            GameObject gambleBgEffect_01   = _creatureBg_01.transform.GetChild(0).transform.GetChild(1).transform.GetChild(2).gameObject;

            // Introduce Portrait
            GameObject creatureList   = _creatureBg_01.transform.GetChild(2).transform.GetChild(0).gameObject;
            GameObject creature_01    = creatureList.transform.GetChild(0).gameObject;

            GameObject creatureSton_01 = creature_01.transform.GetChild(0).gameObject;
            GameObject creatureSton_01_eff = creatureSton_01.transform.GetChild(1).gameObject;
            _creatureStoneGrade = creatureSton_01.transform.GetComponent<UISprite>();

            GameObject illust = creature_01.transform.GetChild(3).gameObject;
            GameObject starList = illust.transform.GetChild(0).gameObject;
            GameObject star_01 = starList.transform.GetChild(0).gameObject;
            GameObject star_02 = starList.transform.GetChild(1).gameObject;
            GameObject star_03 = starList.transform.GetChild(2).gameObject;
            GameObject star_04 = starList.transform.GetChild(3).gameObject;
            GameObject star_05 = starList.transform.GetChild(4).gameObject;
            GameObject star_06 = starList.transform.GetChild(5).gameObject;
            GameObject star_07 = starList.transform.GetChild(6).gameObject;
            GameObject star_08 = starList.transform.GetChild(7).gameObject;
            UILabel creatureName = illust.transform.GetChild(1).gameObject.transform.GetComponent<UILabel>();
            UILabel creatureTypeName = illust.transform.GetChild(2).gameObject.transform.GetComponent<UILabel>();
            UISprite creatureElemental = illust.transform.GetChild(3).gameObject.transform.GetComponent<UISprite>();

            string creature_name = Util.GameContents.GetCreatureGradeColorName(_creatureData.tableIndex);
            string creature_type_name = TableCreature.GetRace(_creatureData.tableIndex).ToString();

            string atlasName = TableCreature.GetIllustAtlasName(_creatureData.tableIndex);
            string illustName = TableCreature.GetIllustName(_creatureData.tableIndex);

            GameObject portraitIcon = creature_01.transform.GetChild(1).gameObject;
            UISprite portraitStar = portraitIcon.transform.GetChild(3).transform.GetComponent<UISprite>();
            UISprite portraitElemental = portraitIcon.transform.GetChild(4).transform.GetComponent<UISprite>();
            UILabel portraitLevel = portraitIcon.transform.GetChild(2).transform.GetComponent<UILabel>();
            UILabel portraitUpgradeCount = portraitIcon.transform.GetChild(6).transform.GetComponent<UILabel>();

            UISprite item_portrait = portraitIcon.transform.GetChild(1).transform.GetComponent<UISprite>();

            UISprite itemIconBg_01 = portraitIcon.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<UISprite>();
            UISprite itemIconBg_02 = portraitIcon.transform.GetChild(0).transform.GetChild(1).transform.GetComponent<UISprite>();
            UISprite itemIconBg_03 = portraitIcon.transform.GetChild(0).transform.GetChild(2).transform.GetComponent<UISprite>();
            UISprite itemIconBg_04 = portraitIcon.transform.GetChild(0).transform.GetChild(3).transform.GetComponent<UISprite>();

            GameObject portraitBgEffect = portraitIcon.transform.GetChild(5).gameObject;
            GameObject bgEff_01 = portraitBgEffect.transform.GetChild(0).gameObject;
            GameObject bgEff_02 = portraitBgEffect.transform.GetChild(1).gameObject;
            GameObject bgEff_03 = portraitBgEffect.transform.GetChild(2).gameObject;
            GameObject bgEff_04 = portraitBgEffect.transform.GetChild(3).gameObject;
            GameObject bgEff_05 = portraitBgEffect.transform.GetChild(4).gameObject;

            GameObject portraitNewMark = portraitIcon.transform.GetChild(7).gameObject;

            gambleEffect_01.SetActive(false);
            gambleEffect_02.SetActive(false);

            yield return new WaitForSeconds(0.1f);

            // 화면 페이드-인, 소환 연출 시작!
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.0f);

            // port : Gacha Direction Data Changed
            _btnReGambleByGem.gameObject.SetActive(false);
            _done.gameObject.SetActive(false);

            // port
            string portraitAtlasName = TableCreature.GetIngamePotraitAtlasName(_creatureData.tableIndex);
            string portraitName = TableCreature.GetInGamePortraitName(_creatureData.tableIndex);

            System.Text.StringBuilder sbLvText = new System.Text.StringBuilder(Localization.Get("Lv"));
            sbLvText.Append(". ");
            sbLvText.Append(_creatureData.level);

            portraitLevel.text = sbLvText.ToString();

            if (_creatureData.plusLevel >= 1)
                portraitUpgradeCount.text = _creatureData.plusLevel.ToString();
            else
                portraitIcon.transform.GetChild(6).gameObject.SetActive(false);

            creatureName.text = creature_name;
            creatureTypeName.text = creature_type_name;
            Util.ATLAS.ChangeAtlasWithSprite(illust.transform.GetComponent<UISprite>(), atlasName, illustName);

            Util.ATLAS.ChangeAtlasWithSprite(item_portrait.transform.GetComponent<UISprite>(), portraitAtlasName, portraitName);
            portraitIcon.GetComponent<UIButton>().onClick.Clear();
            EventDelegate del = new EventDelegate(this, "OpenCreaturePopup");
            del.parameters[0].value = _creatureData;
            portraitIcon.GetComponent<UIButton>().onClick.Add(del);

            if (GSingleton<StorageUser>.instance.newBookCreatureList.Contains(_creatureData.tableIndex))
                portraitNewMark.SetActive(true);
            else
                portraitNewMark.SetActive(false);

            int rarity = TableCreature.GetRarity(_creatureData.tableIndex);

            Util.GameContents.GetOneStarImgName(starList.transform.GetChild(rarity - 1), _creatureData.transcendenceLevel);

            _stonegrade = TableCreature.GetGradeType(_creatureData.tableIndex);

            string fixedStarSpriteName = Util.GameContents.GetFixedStarImgName(rarity, _creatureData.transcendenceLevel);
            portraitStar.spriteName = fixedStarSpriteName;

            // star change
            Util.GameContents.GetOneStarImgName(starList.transform, _creatureData.transcendenceLevel);

            if (_stonegrade == CreatureGrade.GradeNormal)
            {
                _creatureStoneGrade.spriteName = "icon_creature_stone_normal_01";
                itemIconBg_01.spriteName = "img_contents_border_01";
                itemIconBg_02.spriteName = "img_illust_bg_01";
                itemIconBg_03.spriteName = "img_creaturepopup_bg_01";
                itemIconBg_04.spriteName = "img_creaturepopup_01";

                creatureSton_01_eff.SetActive(false);
                portraitBgEffect.SetActive(false);
            }
            else if (_stonegrade == CreatureGrade.GradeHero)
            {
                _creatureStoneGrade.spriteName = "icon_creature_stone_hero_01";
                itemIconBg_01.spriteName = "img_contents_border_02";
                itemIconBg_02.spriteName = "img_illust_bg_02";
                itemIconBg_03.spriteName = "img_creaturepopup_bg_02";
                itemIconBg_04.spriteName = "img_creaturepopup_02";

                creatureSton_01_eff.SetActive(false);
                portraitBgEffect.SetActive(true);

                bgEff_01.SetActive(true);
                bgEff_04.SetActive(false);
                bgEff_05.SetActive(false);
            }
            else if (_stonegrade == CreatureGrade.GradeUnique)
            {
                _creatureStoneGrade.spriteName = "icon_creature_stone_unique_01";
                itemIconBg_01.spriteName = "img_contents_border_03";
                itemIconBg_02.spriteName = "img_illust_bg_03";
                itemIconBg_03.spriteName = "img_creaturepopup_bg_03";
                itemIconBg_04.spriteName = "img_creaturepopup_03";

                creatureSton_01_eff.SetActive(true);
                gambleBgEffect_01.SetActive(true);
                portraitBgEffect.SetActive(true);

                bgEff_02.SetActive(true);
            }
            else if (_stonegrade == CreatureGrade.GradeLegend)
            {
                _creatureStoneGrade.spriteName = "icon_creature_stone_legend_01";
                itemIconBg_01.spriteName = "img_contents_border_04";
                itemIconBg_02.spriteName = "img_illust_bg_04";
                itemIconBg_03.spriteName = "img_creaturepopup_bg_04";
                itemIconBg_04.spriteName = "img_creaturepopup_04";

                creatureSton_01_eff.SetActive(true);
                gambleBgEffect_01.SetActive(true);
                portraitBgEffect.SetActive(true);

                bgEff_03.SetActive(true);
            }

            yield return new WaitForSeconds(3.5f);

            if (rarity == 1)
            {
                star_01.SetActive(true);
            }
            else if (rarity == 2)
            {
                star_01.SetActive(true);
                star_02.SetActive(true);
            }
            else if (rarity == 3)
            {
                star_01.SetActive(true);
                star_02.SetActive(true);
                star_03.SetActive(true);
            }
            else if (rarity == 4)
            {
                star_01.SetActive(true);
                star_02.SetActive(true);
                star_03.SetActive(true);
                star_04.SetActive(true);
            }
            else if (rarity == 5)
            {
                star_01.SetActive(true);
                star_02.SetActive(true);
                star_03.SetActive(true);
                star_04.SetActive(true);
                star_05.SetActive(true);
            }
            else if (rarity == 6)
            {
                star_01.SetActive(true);
                star_02.SetActive(true);
                star_03.SetActive(true);
                star_04.SetActive(true);
                star_05.SetActive(true);
                star_06.SetActive(true);
            }
            else if (rarity == 7)
            {
                star_01.SetActive(true);
                star_02.SetActive(true);
                star_03.SetActive(true);
                star_04.SetActive(true);
                star_05.SetActive(true);
                star_06.SetActive(true);
                star_07.SetActive(true);
            }
            else if (rarity == 8)
            {
                star_01.SetActive(true);
                star_02.SetActive(true);
                star_03.SetActive(true);
                star_04.SetActive(true);
                star_05.SetActive(true);
                star_06.SetActive(true);
                star_07.SetActive(true);
                star_08.SetActive(true);
            }

            ElementalType type = TableCreature.GetElemental(_creatureData.tableIndex);

            if (type == ElementalType.Fire)
            {
                creatureElemental.spriteName = "icon_elemental_fire";
                GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_fire.prefab", gambleEffectLower_01.transform);

                creature_eff_02.name = "_gacha_eff_02";
                portraitElemental.spriteName = "icon_elemental_fire";
            }
            if (type == ElementalType.Water)
            {
                creatureElemental.spriteName = "icon_elemental_water";
                GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_water.prefab", gambleEffectLower_01.transform);

                creature_eff_02.name = "_gacha_eff_02";
                portraitElemental.spriteName = "icon_elemental_water";
            }
            if (type == ElementalType.Forest)
            {
                creatureElemental.spriteName = "icon_elemental_forest";
                GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_forest.prefab", gambleEffectLower_01.transform);

                creature_eff_02.name = "_gacha_eff_02";
                portraitElemental.spriteName = "icon_elemental_forest";
            }
            if (type == ElementalType.Light)
            {
                creatureElemental.spriteName = "icon_elemental_light";
                GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_light.prefab", gambleEffectLower_01.transform);

                creature_eff_02.name = "_gacha_eff_02";
                portraitElemental.spriteName = "icon_elemental_light";
            }
            if (type == ElementalType.Dark)
            {
                creatureElemental.spriteName = "icon_elemental_dark";
                GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_dark.prefab", gambleEffectLower_01.transform);

                creature_eff_02.name = "_gacha_eff_02";
                portraitElemental.spriteName = "icon_elemental_dark";
            }

            yield return new WaitForSeconds(0.6f);

            // 튜토리얼 종료시만 다시한번 소환 기능 활성화
            // PC 버전 ESC 버튼으로 연출 스킵시 재소환 버튼 이벤트 때문에 게임이 중지되는 문제 해결
            if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstEnterDungeon) && _gambleType != GambleType.FirstGamble)
                _btnReGambleByGem.gameObject.SetActive(true);

            _done.gameObject.SetActive(true);
        }

        void SkipDirection()
        {
            _isSkipGamble = false;
            _skipButton.gameObject.SetActive(false);

            StopAllCoroutines();
            SecondGambleDirect(_gambleType, _creatureData);
        }

        void ResponseBuyShopItem(creatures.Response msg)
        {
            if (TableInitCost.GetContinueGachaGem(1) == PurchaseManager.lastPurchaseItemNo ||
                TableInitData.GetEventGachaShopNo(1) == PurchaseManager.lastPurchaseItemNo)
            {
                creatures.Creature creatureMsg = msg.rewards[0].creature;
                CreatureData createData = GSingleton<StorageUser>.instance.AddCreature(creatureMsg.creature_id, creatureMsg.creature_data_id, creatureMsg.level, creatureMsg.exp,
                                                                                       creatureMsg.skill_level, 0, 0, false);

                GSingleton<StorageUser>.instance.gem = msg.server_gem;    // 젬 갱신

                SecondGambleDirect(_gambleType, createData);
                ContentsViewBase._topUserInfo.RefreshSingleData(ItemType.Gem);
            }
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
            // 화면 페이드-인, 소환 연출 시작
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.0f);

            yield return new WaitForSeconds(0.5f);

            _bgm_01.volume = 0.5f;

            Destroy(_creatureBg_01);

            MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.0f);

            yield return new WaitForSeconds(0.5f);

            System.GC.Collect();

            Debug.Log("Get Gacha : " + _creatureData.creatureId);        // port   

            ContentsViewBase._backController.isNotBackKey = false;

            if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
                MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection = false;

            base.ClosePopup();
        }
	}
}
