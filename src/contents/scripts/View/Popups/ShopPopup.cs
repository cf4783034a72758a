/*
 * Runs a tabbed shop popup. A ShopCategory chooses a shop group and a tab, and SetTab and SetText
 * rebuild the tab bar, title and currency balances for that group. Each tab loader builds its
 * product rows from shop tables, or waits for a server list whose response builds them, and binds
 * a click handler to each row. A click handler checks the purchase, shows a GlobalSystemPopup
 * confirmation and leads to SendBuyItem, which passes the purchase to PurchaseManager with
 * ReponseBuyItem as the callback. All of these steps read the shared _shopType, _tabType,
 * _tabTypePrev and _selectedShopItem fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using creatures;

namespace Creatures
{
    public class ShopPopup : ListPopupBase
    {
        /// <summary>
        /// Shop groups. The values start at 1, so (int)_shopType - 1 indexes _titleLabelList and
        /// _titleIconList; for example AdventShop = 5 reads entry 4 of each array.
        /// </summary>
        enum ShopType
        {
            GambleShop = 1,
            PrimiumShop,
            HighClassShop,
            StoryShop,
            AdventShop,
            GuildShop,
            TutorialGambleShop,
        }
        /// <summary>
        /// Tab positions. Tab_1 to Tab_4 equal the numeric keys 1 to 4 used in _tab3ButtonList and
        /// _tab4ButtonList, so TabRefresh can pick the active button with (int)_tabType. NONE is
        /// only stored in _tabTypePrev, where it forces the next tab loader to run.
        /// </summary>
        enum TabType  // ShopMainView
        {
            NONE = 0,
            Tab_1,
            Tab_2,
            Tab_3,
            Tab_4,
        }
        /// <summary>
        /// Part indices passed to GetPart in OnInitialize. Tab3List is pinned to 6, so Tab4List is
        /// 7 and NoData is 8, whatever the members above it are.
        /// </summary>
        enum Parts
        {
            HomeButton = 0,
            TitleLabel,       // 창 이름

            ShopInfo,           //상점 정보
            Value_1,
            Value_2,
            Tab3List = 6,
            Tab4List,
            NoData,
        }
        enum ShopInfoParts
        {
            Tip = 0,            //팁 내용
            RefreshButton,
        }
        enum TabParts    // 탭바 버튼
        {
            TabOn = 0,     // Tap on 
            TabName,
        }

        /// <summary>
        /// Current shop group. It starts as StoryShop, SetCategoryType overwrites it, and SetPopup
        /// forces it to GambleShop while the shop tutorial is pending.
        /// </summary>
        ShopType _shopType = ShopType.StoryShop;
        /// <summary>
        /// Title localization keys in ShopType order, from GambleShop to GuildShop. SetText reads
        /// them with (int)_shopType - 1, so any reorder must match the enum.
        /// </summary>
        readonly string[] _titleLabelList = {
                "Title_GachaShop",
                "Title_PremiumShop",
                "Title_HighClassShop",
                "Title_AdventureShop",
                "Title_AdventShop",
                "Title_GuildShop"
            };
        /// <summary>
        /// Title icon sprite names, parallel to _titleLabelList and read with the same index.
        /// </summary>
        readonly string[] _titleIconList =
        {
            "ui_shop_main_icon_01",
            "ui_shop_main_icon_02",
            "ui_shop_main_icon_05",
            "ui_shop_main_icon_04",
            "ui_shop_main_icon_03",
            "ui_shop_main_icon_06",
        };
        ShopType _shopTypePrev = ShopType.StoryShop;
        /// <summary>
        /// Tab currently shown. SetCategoryType sets it before a popup opens, and each tab loader
        /// sets it when it runs.
        /// </summary>
        TabType _tabType;
        /// <summary>
        /// Last tab whose loader actually ran. Each loader returns at once when asked for this same
        /// tab, which stops repeated tab clicks from reloading. SetPopup, the post-purchase
        /// handlers and ResponseGuildInfo reset it to NONE when a reload is wanted.
        /// </summary>
        TabType _tabTypePrev;
        /// <summary>
        /// Buttons of the three-tab bar, filled once in OnInitialize from the Tab3List grid's
        /// children. The code addresses them by keys 1 to 3, and StoryShop and AdventShop use only
        /// keys 1 and 2.
        /// </summary>
        public Dictionary<int, UIButton> _tab3ButtonList = new Dictionary<int, UIButton>();
        /// <summary>
        /// Buttons of the four-tab bar, used only by HighClassShop, addressed by keys 1 to 4.
        /// </summary>
        Dictionary<int, UIButton> _tab4ButtonList = new Dictionary<int, UIButton>();
        /// <summary>
        /// Row index into _simpleInfoList of the product last clicked. Every click handler sets it
        /// before opening a confirmation, and SendBuyItem, FreeBuyCheck and ReponseBuyItem read it
        /// later. It must still point at the same row when the purchase response arrives.
        /// </summary>
        int _selectedShopItem = -1;     // 선택한 상점아이템 번호. 구매요청, 팝업 기본선택 위치등에 사용
        /// <summary>
        /// Items the server sent for the story, advent and guild shops, each with its own shop
        /// type. OpenHardShop keeps type 0, OpenHellShop type 1 and OpenRpShop type 2, while
        /// OpenAdventGMToolShop shows every item.
        /// </summary>
        List<ShopItemData> _serverShopItem = new List<ShopItemData>();
        /// <summary>
        /// Table products of the current gacha tab. Each gacha loader clears and refills it, and
        /// SetGachaList then appends server event products to it in place before building rows.
        /// </summary>
        List<ShopItemData> _tableShoplist = new List<ShopItemData>();
        /// <summary>
        /// Every list builder refills this before creating rows. ReponseBuyItem ignores purchases
        /// of numbers not in it, apart from the two CP streak products. ShopListMoveIndex searches
        /// it to turn a table number into a row position.
        /// </summary>
        List<int> _currentItemNoList = new List<int>();     // 현재 표시되는 shop_table_no 값 리스트. ShopSimpleInfo[i].infoData 와 동등
        UIButton _homeButton;
        UILabel _titleLabel;
        UISprite _titleIcon;
        GameObject _shopInfo;
        UILabel _value_1;
        UILabel _value_2;
        UILabel _tipLabel;
        UIGrid _tab3Grid;
        UIGrid _tab4Grid;
        GameObject _noDataObj;
        UILocalize _noDataLocalize01;
        UILocalize _noDataLocalize02;
        UIButton _vipRefreshButton;

        /// <summary>
        /// Shop table number, not a row index, to scroll to the next time the package list is
        /// built. ShopListMoveIndex sets it back to 0 once it has used it.
        /// </summary>
        int _scrollMoveIndex = 0;

        /// <summary>
        /// Set only after PurchaseManager accepts a VIP stock refresh purchase, and cleared when
        /// that purchase's response is handled. While it is true, ReponseBuyItem takes the refresh
        /// branch instead of the normal reward handling.
        /// </summary>
        bool _isVipRefresh = false;
        /// <summary>
        /// Free-pull flags, one per gacha tab: gem creature, gem item and CP. A response showing
        /// the free pull available sets the flag. In ReponseBuyItem, a later response showing the
        /// countdown running while the flag is still true schedules one local push (if push is on)
        /// and clears the flag.
        /// </summary>
        bool m_bGemFreeCheck;
        bool m_bGemFreeItemCheck;
        bool m_bCpFreeCheck;
        /// <summary>
        /// Whether the retention gem product may still be bought. OnInitialize clears it when more
        /// than _repurchaseDay monthly days remain; for example 5 remaining days against 1 gives
        /// false. Buying the retention gem also clears it.
        /// </summary>
        bool _isRetentionEvent = true;
        int _repurchaseDay = 1;

        /// <summary>
        /// Shop table number of the VIP stock refresh product, read from TableInitCost in
        /// OnInitialize. It is -1 until then.
        /// </summary>
        int _vipRefreshItemNo = -1;

        /// <summary> 스크롤뷰 이동값 </summary>
        public int scrollMoveIndex { set { _scrollMoveIndex = value; } }

        #region Initialize
        /// <summary>
        /// Resolves every widget once, by part index and by child position, and wires the home and
        /// VIP refresh buttons. Fixed indexes such as [0], [1] and [2] depend on the order
        /// GetUIChildList returns children, so reordering children in the prefab changes which
        /// widget each field gets.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
            _homeButton = GetPart<UIButton>((int)Parts.HomeButton);
            // In the Contents scene the home button opens the shop item view. In the Dungeon scene
            // it is hidden. In any other scene it stays visible and no handler is added here.
            if (SceneChanger.curScene == SceneList.Contents) EventDelegate.Add(_homeButton.onClick, OpenShopItemView);
            else if (SceneChanger.curScene == SceneList.Dungeon) _homeButton.gameObject.SetActive(false);
            UISprite sprite = _homeButton.GetComponent<UISprite>();
            // The home button's sprite is switched to the dungeon image-font atlas entry whatever
            // the scene.
            Util.ATLAS.ChangeImageTextAtlas(sprite, "ui_dungeon_image_font_01", "btn_shop_01");

            _titleLabel = GetPart<UILabel>((int)Parts.TitleLabel);
            // The title icon is the first UISprite under the title label, so SetText can swap its
            // sprite together with the title text.
            _titleIcon = _titleLabel.gameObject.GetUIChildList<UISprite>()[0];

            _shopInfo = GetPart<GameObject>((int)Parts.ShopInfo);
            _value_1 = GetPart<UILabel>((int)Parts.Value_1);
            _value_2 = GetPart<UILabel>((int)Parts.Value_2);

            _tab3Grid = GetPart<UIGrid>((int)Parts.Tab3List);
            // Tab buttons are collected once here. SetTab later only toggles, relabels and rebinds
            // them, and never fetches them again.
            _tab3ButtonList = _tab3Grid.gameObject.GetUIChildList<UIButton>();
            _tab4Grid = GetPart<UIGrid>((int)Parts.Tab4List);
            _tab4ButtonList = _tab4Grid.gameObject.GetUIChildList<UIButton>();

            _tipLabel = _shopInfo.GetUIChildList<UILabel>()[0];
            _noDataObj = GetPart<GameObject>((int)Parts.NoData);
            // Entries 1 and 2 of the no-data object's localizers are the two text lines that
            // SetNodata rewrites.
            _noDataLocalize01 = _noDataObj.GetUIChildList<UILocalize>()[1];
            _noDataLocalize02 = _noDataObj.GetUIChildList<UILocalize>()[2];

            // The VIP refresh button is entry 1 of the shop info's buttons. Its handler is added
            // once here, unlike the tab buttons, which are cleared and rebound on every SetTab.
            _vipRefreshButton = _shopInfo.GetUIChildList<UIButton>()[1];
            EventDelegate.Add(_vipRefreshButton.onClick, VipRefreshCheckPopup);
            // vip 상점 재고갱신 아이템번호
            _vipRefreshItemNo = TableInitCost.GetVipRefreshGem(1);
            // The refresh button label is built once, by Util.Text.StringFormat, from "x" and the
            // refresh product's table cost. A later cost change is not shown until OnInitialize
            // runs again.
            _vipRefreshButton.gameObject.GetUIChildList<UILabel>()[0].text = Util.Text.StringFormat("x", TableShop.GetBuyCostAmount(_vipRefreshItemNo).ToString());

            // With remainMonthlyItemDays at 0 or 1 the retention event stays allowed; at 2 or more
            // it is closed from the start.
            if (StorageUser.instance.remainMonthlyItemDays > _repurchaseDay) _isRetentionEvent = false;
        }
        #endregion

        #region data && UI

        /// <summary> TableShopMain ShopCatogory First번호 </summary>
        void SetCategoryType(ShopCategory category)
        {
            // Maps a ShopCategory to a shop group and tab position; for example
            // ShopCategory.Charge gives PrimiumShop and Tab_2, and SetPopup then runs OpenCharge.
            // Categories not listed leave both fields unchanged, so the popup opens on the
            // previous group and tab.
            switch (category)
            {
                case ShopCategory.Gamble: _shopType = ShopType.GambleShop; _tabType = TabType.Tab_1; break;
                case ShopCategory.ItemGamble: _shopType = ShopType.GambleShop; _tabType = TabType.Tab_2; break;
                case ShopCategory.Cp: _shopType = ShopType.GambleShop; _tabType = TabType.Tab_3; break;
                case ShopCategory.PackageShop: _shopType = ShopType.PrimiumShop; _tabType = TabType.Tab_1; break;
                case ShopCategory.Charge: _shopType = ShopType.PrimiumShop; _tabType = TabType.Tab_2; break;
                case ShopCategory.Vip: _shopType = ShopType.PrimiumShop; _tabType = TabType.Tab_3; break;
                case ShopCategory.SpecialBoxShop: _shopType = ShopType.HighClassShop; _tabType = TabType.Tab_1; break;
                case ShopCategory.GoldShop: _shopType = ShopType.HighClassShop; _tabType = TabType.Tab_2; break;
                case ShopCategory.ApBp: _shopType = ShopType.HighClassShop; _tabType = TabType.Tab_3; break;
                case ShopCategory.Event: _shopType = ShopType.HighClassShop; _tabType = TabType.Tab_4; break;
                case ShopCategory.HardMode: _shopType = ShopType.StoryShop; _tabType = TabType.Tab_1; break;
                case ShopCategory.DCShop: _shopType = ShopType.StoryShop; _tabType = TabType.Tab_2; break;
                case ShopCategory.ADShop: _shopType = ShopType.AdventShop; _tabType = TabType.Tab_1; break;
                case ShopCategory.ADGMToolShop: _shopType = ShopType.AdventShop; _tabType = TabType.Tab_2; break;
                case ShopCategory.Guild: _shopType = ShopType.GuildShop; _tabType = TabType.Tab_1; break;
                case ShopCategory.RpShop: _shopType = ShopType.GuildShop; _tabType = TabType.Tab_2; break;
                case ShopCategory.MasterGuild: _shopType = ShopType.GuildShop; _tabType = TabType.Tab_3; break;
            }
        }

        /// <summary>
        /// Sets _shopType and _tabType before opening, because SetPopup reads them to choose the
        /// loader. OpenShop also reaches this method, to switch an open popup to a linked shop.
        /// </summary>
        public void OpenPopup(ShopCategory category, bool isIndependent = true)
        {
            SetCategoryType(category);
            OpenPopup(isIndependent);
        }

        /// <summary>
        /// The parameterless overload opens the popup as independent. ReponseBuyItem passes it as
        /// the close callback of result popups, so closing a result reopens the shop on the same
        /// group and tab and reloads it.
        /// </summary>
        public void OpenPopup()
        {
            base.OpenPopup(true);
            SetPopup();
        }

        public override void OpenPopup(bool isIndependent)
        {
            // The base class opens the popup first, so SetPopup works on an open popup.
            base.OpenPopup(isIndependent);

            SetPopup();
        }

        /// <summary>
        /// Rebuilds the tab bar and runs the loader for the current tab. Before loading it sets the
        /// row layout: (186, 1) for gacha, (208, 1) for packages and (170, 2) elsewhere. Tab values
        /// with no case fall back to the first tab's loader. Story and guild shops first request
        /// their server list, and the response picks the tab.
        /// </summary>
        void SetPopup()
        {
            // While the shop tutorial is pending, every requested category is overridden to the
            // gacha shop. The gacha loaders then also swap in the tutorial product categories.
            if (MonoSingleton<TutorialHandler>.instance.IsHaveTutorial(TutorialUINo.ShopMainView)) _shopType = ShopType.GambleShop;
            // Clearing _tabTypePrev first means the loader below cannot skip, even when the same
            // tab was open before the popup closed.
            _tabTypePrev = TabType.NONE;
            SetTab();
            switch (_shopType)
            {
                case ShopType.GambleShop:
                    {
                        SetSimpleInfoGap(186, 1);
                        switch (_tabType)
                        {
                            case TabType.Tab_1: OpenGamble(); break;
                            case TabType.Tab_2: OpenItemGamble(); break;
                            case TabType.Tab_3: OpenCp(); break;
                            default: OpenGamble(); break;
                        }
                        break;
                    }
                case ShopType.PrimiumShop:
                    {
                        switch (_tabType)
                        {
                            case TabType.Tab_1:
                                SetSimpleInfoGap(208, 1);
                                OpenPackage(); break;
                            case TabType.Tab_2:
                                SetSimpleInfoGap(170, 2);
                                OpenCharge(); break;
                            case TabType.Tab_3:
                                SetSimpleInfoGap(170, 2);
                                OpenVip(); break;
                            default:
                                SetSimpleInfoGap(208, 1);
                                OpenPackage(); break;
                        }
                        break;
                    }
                case ShopType.HighClassShop:
                    {
                        SetSimpleInfoGap(170, 2);
                        switch (_tabType)
                        {
                            case TabType.Tab_1: OpenSpecialBox(); break;
                            case TabType.Tab_2: OpenGold(); break;
                            case TabType.Tab_3: OpenApBp(); break;
                            case TabType.Tab_4: OpenEvent(); break;
                            default: OpenSpecialBox(); break;
                        }
                        break;
                    }
                case ShopType.StoryShop:
                    {
                        SetSimpleInfoGap(170, 2);
                        SendStoryModeShopList();
                        break;
                    }
                case ShopType.AdventShop:
                    {
                        SetSimpleInfoGap(170, 2);
                        switch (_tabType)
                        {
                            case TabType.Tab_1: OpenAdventShop(); break;
                            // The advent second tab has no direct loader. The server list response
                            // stores the items and then calls OpenAdventGMToolShop.
                            case TabType.Tab_2: SendAdventShopList(); break;
                            default: OpenAdventShop(); break;
                        }
                        break;
                    }
                case ShopType.GuildShop:
                    {
                        SetSimpleInfoGap(170, 2);
                        SendGuildShopList();
                        break;
                    }
            }
        }

        /// <summary>
        /// Refreshes the title, the title icon, the tip text and the one or two currency balances
        /// for the current group and tab. Both balance labels are hidden first, so groups that show
        /// a single balance leave the second label hidden. The no-data panel is also hidden here,
        /// so a later empty-list response must show it again after this runs.
        /// </summary>
        void SetText()
        {
            _value_1.gameObject.SetActive(false);
            _value_2.gameObject.SetActive(false);

            // For example GuildShop (6) reads index 5 of both arrays, the guild title and its
            // icon.
            _titleLabel.text = Localization.Get(_titleLabelList[(int)_shopType - 1]);
            _titleIcon.spriteName = _titleIconList[(int)_shopType - 1];

            SetNodata(false);
            switch (_shopType)
            {
                case ShopType.GambleShop:
                    {
                        switch (_tabType)
                        {
                            case TabType.Tab_1: _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.Gamble); break;
                            case TabType.Tab_2: _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.ItemGamble); break;
                            case TabType.Tab_3: _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.Cp); break;
                        }
                        _value_1.gameObject.SetActive(true);
                        // Gacha balances are CP and gems, formatted by UI.AddThousandComma, and
                        // each label's first child sprite is set to the matching currency icon.
                        _value_1.text = UI.AddThousandComma(StorageUser.instance.creaturePoint);
                        _value_1.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Cp);
                        _value_2.gameObject.SetActive(true);
                        _value_2.text = UI.AddThousandComma(StorageUser.instance.gem);
                        _value_2.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Gem);
                        break;
                    }
                case ShopType.PrimiumShop:
                    {
                        // The premium tip comes from the charge category of the current service
                        // nation, whatever the tab. Nations not listed keep ShopCategory.Charge.
                        ShopCategory category = ShopCategory.Charge;
                        if (CreaturesConfig.serviceNation == ServiceNations.KOR)
                        {
                            category = ShopCategory.ChargeKorGoogle;
                        }
                        else if (CreaturesConfig.serviceNation == ServiceNations.Global)
                        {
                            category = ShopCategory.ChargeGlobal;
                        }
                        else if (CreaturesConfig.serviceNation == ServiceNations.TWN)
                        {
                            category = ShopCategory.ChargePG;
                        }
                        else if (CreaturesConfig.serviceNation == ServiceNations.PG)
                        {
                            category = ShopCategory.ChargePG;
                        }
                        else if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
                        {
                            category = ShopCategory.ChargeGL;
                        }

                        _tipLabel.text = TableShopMain.GetShopDescription((int)category);
                        _value_1.gameObject.SetActive(true);
                        // Premium and high-class shops both show gold and gem balances.
                        _value_1.text = UI.AddThousandComma(StorageUser.instance.gold);
                        _value_1.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Gold);
                        _value_2.gameObject.SetActive(true);
                        _value_2.text = UI.AddThousandComma(StorageUser.instance.gem);
                        _value_2.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Gem);
                        break;
                    }
                case ShopType.HighClassShop:
                    {
                        switch (_tabType)
                        {
                            case TabType.Tab_1: _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.SpecialBoxShop); break;
                            case TabType.Tab_2: _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.GoldShop); break;
                            case TabType.Tab_3: _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.ApBp); break;
                            case TabType.Tab_4: _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.Event); break;
                        }
                        _value_1.gameObject.SetActive(true);
                        _value_1.text = UI.AddThousandComma(StorageUser.instance.gold);
                        _value_1.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Gold);
                        _value_2.gameObject.SetActive(true);
                        _value_2.text = UI.AddThousandComma(StorageUser.instance.gem);
                        _value_2.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Gem);
                        break;
                    }
                case ShopType.StoryShop:
                    {
                        switch (_tabType)
                        {
                            case TabType.Tab_1: _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.HardMode); break;
                            case TabType.Tab_2: _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.DCShop); break;
                        }
                        _value_1.gameObject.SetActive(true);
                        // The story shop shows token and crystal balances.
                        _value_1.text = UI.AddThousandComma(StorageUser.instance.token);
                        _value_1.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Token);
                        _value_2.gameObject.SetActive(true);
                        _value_2.text = UI.AddThousandComma(StorageUser.instance.crystal);
                        _value_2.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.DC);
                        break;
                    }
                case ShopType.AdventShop:
                    {
                        // The advent shop shows only the advent point balance, with the same tip
                        // on both tabs.
                        _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.ADShop);
                        _value_1.gameObject.SetActive(true);
                        _value_1.text = UI.AddThousandComma(StorageUser.instance.adventPoint);
                        _value_1.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.AD);
                        break;
                    }
                case ShopType.GuildShop:
                    {
                        switch (_tabType)
                        {
                            case TabType.Tab_1:
                                // The guild points tab shows guild points and gems.
                                _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.Guild);
                                _value_1.gameObject.SetActive(true);
                                _value_1.text = UI.AddThousandComma(StorageUser.instance.guildPoint);
                                _value_1.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Gp);
                                _value_2.gameObject.SetActive(true);
                                _value_2.text = UI.AddThousandComma(StorageUser.instance.gem);
                                _value_2.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Gem);
                                break;
                            case TabType.Tab_2:
                                _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.RpShop);
                                _value_1.gameObject.SetActive(true);
                                // The raid points tab shows only the raid point balance.
                                _value_1.text = UI.AddThousandComma(StorageUser.instance.guildRaidPoint);
                                _value_1.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.RP);
                                break;
                            case TabType.Tab_3:
                                _tipLabel.text = TableShopMain.GetShopDescription((int)ShopCategory.MasterGuild);
                                _value_1.gameObject.SetActive(true);
                                // The master shop balance is the guild's own gold from guildData,
                                // not the player's gold.
                                _value_1.text = UI.AddThousandComma(StorageUser.instance.guildData.guildGold);
                                _value_1.gameObject.GetUIChildList<UISprite>()[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.GuildGold);
                                break;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Hides every tab button, both grids and the VIP refresh button, then turns on the grid
        /// and buttons for the current group, sets their labels and rebinds their clicks. Each
        /// onClick is cleared before its handler is added, because the same buttons serve every
        /// group. Without the clear, a button would keep the previous group's handler and run both.
        /// The grids are repositioned at the end, once the visible buttons are settled.
        /// </summary>
        void SetTab()
        {
            // This hides the refresh button on every group change. Only ResponseVipShopItemList
            // shows it again.
            _vipRefreshButton.gameObject.SetActive(false);
            foreach (var tab in _tab3ButtonList.Values) tab.gameObject.SetActive(false);
            foreach (var tab in _tab4ButtonList.Values) tab.gameObject.SetActive(false);
            _tab3Grid.gameObject.SetActive(false);
            _tab4Grid.gameObject.SetActive(false);
            switch (_shopType)
            {
                case ShopType.GambleShop:
                    {
                        _tab3Grid.gameObject.SetActive(true);
                        _tab3ButtonList[1].gameObject.SetActive(true); _tab3ButtonList[2].gameObject.SetActive(true); _tab3ButtonList[3].gameObject.SetActive(true);
                        _tab3ButtonList[1].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_CreatureGachaShop");
                        _tab3ButtonList[2].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_ItemGachaShop");
                        _tab3ButtonList[3].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_CpGachaShop");

                        _tab3ButtonList[1].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[1].onClick, OpenGamble);
                        _tab3ButtonList[2].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[2].onClick, OpenItemGamble);
                        _tab3ButtonList[3].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[3].onClick, OpenCp);
                        break;
                    }
                case ShopType.PrimiumShop:
                    {
                        if (SceneChanger.curScene == SceneList.Contents)
                        {
                            _tab3Grid.gameObject.SetActive(true);
                            _tab3ButtonList[1].gameObject.SetActive(true); _tab3ButtonList[2].gameObject.SetActive(true); _tab3ButtonList[3].gameObject.SetActive(true);
                            _tab3ButtonList[1].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_PackageShop");
                            _tab3ButtonList[2].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_RubyChargeShop");
                            _tab3ButtonList[3].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_VipShop");

                            _tab3ButtonList[1].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[1].onClick, OpenPackage);
                            _tab3ButtonList[2].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[2].onClick, OpenCharge);
                            _tab3ButtonList[3].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[3].onClick, OpenVip);
                        }
                        else
                        {
                            _tab3Grid.gameObject.SetActive(true);
                            // Outside the Contents scene the premium shop shows one tab, labelled
                            // as the ruby charge shop. Its click handler is not rebound here, and
                            // TabRefresh marks it active.
                            _tab3ButtonList[1].gameObject.SetActive(true); _tab3ButtonList[2].gameObject.SetActive(false); _tab3ButtonList[3].gameObject.SetActive(false);
                            _tab3ButtonList[1].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_RubyChargeShop");
                        }
                        break;
                    }
                case ShopType.HighClassShop:
                    {
                        _tab4Grid.gameObject.SetActive(true);
                        _tab4ButtonList[1].gameObject.SetActive(true); _tab4ButtonList[2].gameObject.SetActive(true); _tab4ButtonList[3].gameObject.SetActive(true); _tab4ButtonList[4].gameObject.SetActive(true);
                        _tab4ButtonList[1].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_SpecialBox");
                        _tab4ButtonList[2].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_GoldChargeShop");
                        _tab4ButtonList[3].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_ApBpChargeShop");
                        _tab4ButtonList[4].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_EventShop");

                        _tab4ButtonList[1].onClick.Clear(); EventDelegate.Add(_tab4ButtonList[1].onClick, OpenSpecialBox);
                        _tab4ButtonList[2].onClick.Clear(); EventDelegate.Add(_tab4ButtonList[2].onClick, OpenGold);
                        _tab4ButtonList[3].onClick.Clear(); EventDelegate.Add(_tab4ButtonList[3].onClick, OpenApBp);
                        _tab4ButtonList[4].onClick.Clear(); EventDelegate.Add(_tab4ButtonList[4].onClick, OpenEvent);
                        break;
                    }
                case ShopType.StoryShop:    //Story: 하드 < 헬
                    {
                        _tab3Grid.gameObject.SetActive(true);
                        // Story tabs appear only for modes the player has unlocked. With neither
                        // mode open, the grid shows no buttons, although SetPopup still requests
                        // and builds the story list.
                        if (StorageUser.instance.contentsOnOff._isOpen_Hard_mode)
                        {
                            _tab3ButtonList[1].gameObject.SetActive(true);

                            _tab3ButtonList[1].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_HardModeShop");

                            _tab3ButtonList[1].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[1].onClick, OpenHardShop);
                        }
                        if (StorageUser.instance.contentsOnOff._isOpen_Hell_mode)
                        {
                            _tab3ButtonList[2].gameObject.SetActive(true);

                            _tab3ButtonList[2].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_HellModeShop");

                            _tab3ButtonList[2].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[2].onClick, OpenHellShop);
                        }
                        break;
                    }
                case ShopType.AdventShop:
                    {
                        _tab3Grid.gameObject.SetActive(true);
                        _tab3ButtonList[1].gameObject.SetActive(true); _tab3ButtonList[2].gameObject.SetActive(true);
                        _tab3ButtonList[1].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_AdventShop");
                        _tab3ButtonList[2].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_ADShop_ADGMToolShop");

                        _tab3ButtonList[1].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[1].onClick, OpenAdventShop);
                        // The second advent tab sends the server request instead of opening
                        // directly. The response fills _serverShopItem before OpenAdventGMToolShop
                        // builds its rows.
                        _tab3ButtonList[2].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[2].onClick, SendAdventShopList);
                        break;
                    }
                case ShopType.GuildShop:
                    {
                        _tab3Grid.gameObject.SetActive(true);
                        _tab3ButtonList[1].gameObject.SetActive(true); _tab3ButtonList[2].gameObject.SetActive(true); _tab3ButtonList[3].gameObject.SetActive(true);
                        _tab3ButtonList[1].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_GP");
                        _tab3ButtonList[2].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("Tab_RP");
                        _tab3ButtonList[3].gameObject.GetUIChildList<UILabel>()[1].text = Localization.Get("GuildMasterShop");

                        // The three guild tabs are guild points, raid points and the master shop.
                        // Only the raid points tab mixes in server items.
                        _tab3ButtonList[1].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[1].onClick, OpenGpShop);
                        _tab3ButtonList[2].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[2].onClick, OpenRpShop);
                        _tab3ButtonList[3].onClick.Clear(); EventDelegate.Add(_tab3ButtonList[3].onClick, OpenMasterShop);
                        break;
                    }
            }
            // Both grids are repositioned, including the hidden one, so the visible bar is laid
            // out whichever bar the group uses.
            _tab3Grid.Reposition();
            _tab4Grid.Reposition();
        }

        /// <summary>
        /// Shows or hides the empty-list panel. When showing, it assigns both localization keys and
        /// calls OnLocalize so the text changes now. Hiding leaves the keys as they were. SetText
        /// hides the panel on each tab change, and the list responses show it when a server list is
        /// empty.
        /// </summary>
        void SetNodata(bool isActive, string localizationKey01 = "", string localizationKey02 = "")
        {
            _noDataObj.SetActive(isActive);
            if (isActive)
            {
                _noDataLocalize01.key = localizationKey01;
                _noDataLocalize02.key = localizationKey02;

                _noDataLocalize01.OnLocalize();
                _noDataLocalize02.OnLocalize();
            }
        }
        /// <summary>
        /// Highlights the active tab: the button at key (int)_tabType gets "btn_tab_02" and the
        /// other buttons of that bar get "btn_tab_04". For example HighClassShop on Tab_3 sets
        /// button 3 to btn_tab_02 and buttons 1, 2 and 4 to btn_tab_04. It also hides the VIP
        /// refresh button, which the VIP list response shows again.
        /// </summary>
        void TabRefresh()
        {
            _vipRefreshButton.gameObject.SetActive(false);
            switch (_shopType)
            {
                case ShopType.HighClassShop:
                    {
                        // The active button is set by index before the switch, so only the
                        // inactive buttons need listing per tab.
                        _tab4ButtonList[(int)_tabType].normalSprite = "btn_tab_02";
                        switch (_tabType)
                        {
                            case TabType.Tab_1: _tab4ButtonList[2].normalSprite = "btn_tab_04"; _tab4ButtonList[3].normalSprite = "btn_tab_04"; _tab4ButtonList[4].normalSprite = "btn_tab_04"; break;
                            case TabType.Tab_2: _tab4ButtonList[1].normalSprite = "btn_tab_04"; _tab4ButtonList[3].normalSprite = "btn_tab_04"; _tab4ButtonList[4].normalSprite = "btn_tab_04"; break;
                            case TabType.Tab_3: _tab4ButtonList[1].normalSprite = "btn_tab_04"; _tab4ButtonList[2].normalSprite = "btn_tab_04"; _tab4ButtonList[4].normalSprite = "btn_tab_04"; break;
                            case TabType.Tab_4: _tab4ButtonList[1].normalSprite = "btn_tab_04"; _tab4ButtonList[2].normalSprite = "btn_tab_04"; _tab4ButtonList[3].normalSprite = "btn_tab_04"; break;
                        }
                        break;
                    }
                case ShopType.PrimiumShop:
                    {
                        // In the Contents scene the premium bar has three buttons. Elsewhere only
                        // button 1 exists, and it is always the active one.
                        if (SceneChanger.curScene == SceneList.Contents)
                        {
                            _tab3ButtonList[(int)_tabType].normalSprite = "btn_tab_02";
                            switch (_tabType)
                            {
                                case TabType.Tab_1: _tab3ButtonList[2].normalSprite = "btn_tab_04"; _tab3ButtonList[3].normalSprite = "btn_tab_04"; break;
                                case TabType.Tab_2: _tab3ButtonList[1].normalSprite = "btn_tab_04"; _tab3ButtonList[3].normalSprite = "btn_tab_04"; break;
                                case TabType.Tab_3: _tab3ButtonList[1].normalSprite = "btn_tab_04"; _tab3ButtonList[2].normalSprite = "btn_tab_04"; break;
                            }
                        }
                        else _tab3ButtonList[1].normalSprite = "btn_tab_02";
                        break;
                    }
                // Gacha and guild bars have three buttons each and share the same highlight rule.
                case ShopType.GambleShop:
                case ShopType.GuildShop:
                    {
                        _tab3ButtonList[(int)_tabType].normalSprite = "btn_tab_02";
                        switch (_tabType)
                        {
                            case TabType.Tab_1: _tab3ButtonList[2].normalSprite = "btn_tab_04"; _tab3ButtonList[3].normalSprite = "btn_tab_04"; break;
                            case TabType.Tab_2: _tab3ButtonList[1].normalSprite = "btn_tab_04"; _tab3ButtonList[3].normalSprite = "btn_tab_04"; break;
                            case TabType.Tab_3: _tab3ButtonList[1].normalSprite = "btn_tab_04"; _tab3ButtonList[2].normalSprite = "btn_tab_04"; break;
                        }
                        break;
                    }
                // Story and advent bars have two buttons, so only the other of keys 1 and 2 is
                // reset.
                case ShopType.StoryShop:
                case ShopType.AdventShop:
                    {
                        _tab3ButtonList[(int)_tabType].normalSprite = "btn_tab_02";
                        switch (_tabType)
                        {
                            case TabType.Tab_1: _tab3ButtonList[2].normalSprite = "btn_tab_04"; break;
                            case TabType.Tab_2: _tab3ButtonList[1].normalSprite = "btn_tab_04"; break;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Confirmation callback of VipRefreshCheckPopup. When PurchaseManager refuses the
        /// purchase, OpenShop switches to the shop linked to the refresh product. Only an accepted
        /// request sets _isVipRefresh, so ReponseBuyItem treats the coming response as a refresh.
        /// </summary>
        void VipRefresh()
        {
            if (!PurchaseManager.instance.ProductBuy(_vipRefreshItemNo, ReponseBuyItem, 0, _selectedShopItem))
            {
                OpenShop(_vipRefreshItemNo);
                return;
            }
            _isVipRefresh = true;
        }

        void ScrollShopItemSimpleInfoRefresh(ListPopupType type, List<ShopItemData> itemList)
        {
            // Rebuilds the scroll list's rows from itemList. Afterwards each caller walks
            // _simpleInfoList and casts infoData back to ShopItemData, relying on the rows
            // matching itemList in order, which _currentItemNoList also assumes.
            UpdateListViewerRefresh();

            SetDataListWithRefresh<ShopItemData>(type, itemList);
        }

        public override void ClosePopup()
        {
            // Data rows are cleared before the base class closes the popup, so a reopen starts
            // with no stale rows.
            ClearAllDataList();
            base.ClosePopup();
        }
        #endregion

        /////////////////////////////////////////////////////////////////////////// 뽑기 상점

        #region Tab3_GambleShop

        void OpenGamble()
        {
            // Every tab loader starts the same way: return if this tab is already loaded, record
            // the tab as current and as last loaded, then refresh texts and the highlight. Gacha
            // loaders refill _tableShoplist from table product numbers with no event price. They
            // build no rows themselves; rows appear only when ResponseGetGachaList runs.
            if (_tabTypePrev == TabType.Tab_1) return;
            _tabType = TabType.Tab_1;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            ShopCategory category = ShopCategory.Gamble;
            // While the shop tutorial is pending, the tutorial gacha category replaces the normal
            // one, so a different product set is listed.
            if (MonoSingleton<TutorialHandler>.instance.IsHaveTutorial(TutorialUINo.ShopMainView)) category = ShopCategory.TutorialGamble;
            List<int> gambleList = TableShopMain.GetProductNoList((int)category);
            _tableShoplist.Clear();
            for (int i = 0; i < gambleList.Count; i++)
            {
                ShopItemData data = new ShopItemData(gambleList[i], 0);
                _tableShoplist.Add(data);
            }

            // SetGachaList merges the server's event products and event prices into _tableShoplist
            // before any rows exist.
            SendGetGachaList();
        }

        void OpenItemGamble()
        {
            // Same flow as OpenGamble for the item gacha tab. The tutorial swaps in
            // TutorialItemGamble.
            if (_tabTypePrev == TabType.Tab_2) return;
            _tabType = TabType.Tab_2;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            ShopCategory category = ShopCategory.ItemGamble;
            if (MonoSingleton<TutorialHandler>.instance.IsHaveTutorial(TutorialUINo.ShopMainView)) category = ShopCategory.TutorialItemGamble;
            List<int> itemGambleList = TableShopMain.GetProductNoList((int)category);
            _tableShoplist.Clear();
            for (int i = 0; i < itemGambleList.Count; i++)
            {
                ShopItemData data = new ShopItemData(itemGambleList[i], 0);
                _tableShoplist.Add(data);
            }

            SendGetGachaList();
        }

        void OpenCp()
        {
            // Same flow for the CP gacha tab. The tutorial swaps in TutorialCpGamble.
            if (_tabTypePrev == TabType.Tab_3) return;
            _tabType = TabType.Tab_3;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            ShopCategory category = ShopCategory.Cp;
            if (MonoSingleton<TutorialHandler>.instance.IsHaveTutorial(TutorialUINo.ShopMainView)) category = ShopCategory.TutorialCpGamble;
            List<int> cpList = TableShopMain.GetProductNoList((int)category);
            _tableShoplist.Clear();
            for (int i = 0; i < cpList.Count; i++)
            {
                ShopItemData data = new ShopItemData(cpList[i], 0);
                _tableShoplist.Add(data);
            }

            SendGetGachaList();
        }
        #endregion

        /////////////////////////////////////////////////////////////////////////// 프리미엄 상점
        #region Tab3_PrimiumShop
        void OpenPackage()
        {
            // Package rows come entirely from the server response. That response adds the table
            // package products and sorts the list before SetPackageList shows it.
            if (_tabTypePrev == TabType.Tab_1) return;
            _tabType = TabType.Tab_1;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            SendPackageShopList();
        }

        void OpenCharge()
        {
            if (_tabTypePrev == TabType.Tab_2) return;
            _tabType = TabType.Tab_2;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            ShopCategory category = ShopCategory.Charge;
            // The charge product set depends on the service nation: KOR, Global, PG and TWN,
            // GODLIKE and MJ each map to their own category, and any other nation uses plain
            // Charge. PG and TWN share ChargePG.
            switch (CreaturesConfig.serviceNation)
            {
                case ServiceNations.KOR: category = ShopCategory.ChargeKorGoogle; break;
                case ServiceNations.Global: category = ShopCategory.ChargeGlobal; break;
                case ServiceNations.PG:
                case ServiceNations.TWN: category = ShopCategory.ChargePG; break;
                case ServiceNations.GODLIKE: category = ShopCategory.ChargeGL; break;
                case ServiceNations.MJ: category = ShopCategory.ChargeMJ; break;
            }

            List<int> chargeList = TableShopMain.GetProductNoList((int)category);
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < chargeList.Count; i++)
            {
                ShopItemData data = new ShopItemData(chargeList[i], 0);    // 각 재화 구매 가격 데이터 가져오기
                itemList.Add(data);
            }
            // Charge rows have no event price and are shown in the two-column layout by
            // SetChargeList.
            SetChargeList(itemList);
        }

        void OpenVip()
        {
            if (_tabTypePrev == TabType.Tab_3) return;
            _tabType = TabType.Tab_3;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            // VIP rows come from the server. Their response is the only place that shows the
            // refresh button.
            SendGetVipList();
        }

        #endregion

        /////////////////////////////////////////////////////////////////////////// 히든 상점
        #region Tab3_HighClassShop

        void OpenSpecialBox()
        {
            if (_tabTypePrev == TabType.Tab_1) return;
            _tabType = TabType.Tab_1;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            // Special box rows come from the server with sold-out state, end time, price, event id
            // and rewards.
            SendSpecialBoxList();
        }

        void OpenGold()
        {
            if (_tabTypePrev == TabType.Tab_2) return;
            _tabType = TabType.Tab_2;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            // Gold products are listed straight from the table, with no server request.
            List<int> goldList = TableShopMain.GetProductNoList((int)ShopCategory.GoldShop);
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < goldList.Count; i++)
            {
                ShopItemData data = new ShopItemData(goldList[i], 0);    // 각 재화 구매 가격 데이터 가져오기
                itemList.Add(data);
            }
            SetChargeList(itemList);
        }

        void OpenApBp()
        {
            if (_tabTypePrev == TabType.Tab_3) return;
            _tabType = TabType.Tab_3;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            // AP/BP products are listed straight from the table as well.
            List<int> apbpList = TableShopMain.GetProductNoList((int)ShopCategory.ApBp);
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < apbpList.Count; i++)
            {
                ShopItemData data = new ShopItemData(apbpList[i], 0);    // 각 재화 구매 가격 데이터 가져오기
                itemList.Add(data);
            }
            SetChargeList(itemList);
        }

        void OpenEvent()
        {
            if (_tabTypePrev == TabType.Tab_4) return;
            _tabType = TabType.Tab_4;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            // Event rows come from the server. An empty list shows the no-data panel.
            SendGetEventList();
        }

        void OpenNormalShop()
        {
            if (_tabTypePrev == TabType.Tab_1) return;
            _tabType = TabType.Tab_1;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            // Builds a table-only list from shop main category number 27, with the same row
            // binding as the other table tabs.
            List<int> productNoList = TableShopMain.GetProductNoList(27);
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < productNoList.Count; i++)
            {
                ShopItemData data = new ShopItemData(productNoList[i], 0);    // 각 재화 구매 가격 데이터 가져오기
                itemList.Add(data);

            }

            _currentItemNoList.Clear();
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);
            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopItemSimpleInfo, itemList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = _simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();

                // A row whose table sale type contains "NotSale" opens the not-for-sale notice
                // instead of the purchase flow.
                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else
                {
                    // OnBuyItem is bound by its name string, with row index i as its argument. It
                    // reads the row's data back from _simpleInfoList, so renaming OnBuyItem breaks
                    // this binding without a compile error.
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
            }
        }

        void OpenHardShop()
        {
            if (_tabTypePrev == TabType.Tab_1) return;
            _tabType = TabType.Tab_1;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            // The hard mode list is table products first, then server items of shop type 0, so
            // server items always follow the table rows.
            List<int> productNoList = TableShopMain.GetProductNoList((int)ShopCategory.HardMode);
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < productNoList.Count; i++)
            {
                ShopItemData data = new ShopItemData(productNoList[i], 0);    // 각 재화 구매 가격 데이터 가져오기
                itemList.Add(data);
            }
            foreach (var item in _serverShopItem)
            {
                // The shop type comes from SetStoryListItem, which copied each server item's
                // shop_type.
                if (item._shopType == 0) itemList.Add(item);
            }

            _currentItemNoList.Clear();
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);
            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopItemSimpleInfo, itemList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = _simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();

                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else
                {
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
            }
        }

        void OpenHellShop()
        {
            if (_tabTypePrev == TabType.Tab_2) return;
            _tabType = TabType.Tab_2;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            List<int> productNoList = TableShopMain.GetProductNoList((int)ShopCategory.DCShop);
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < productNoList.Count; i++)
            {
                ShopItemData data = new ShopItemData(productNoList[i], 0);    // 각 재화 구매 가격 데이터 가져오기
                itemList.Add(data);
            }
            foreach (var item in _serverShopItem)
            {
                // The hell mode list appends server items of shop type 1 after the crystal shop's
                // table products.
                if (item._shopType == 1) itemList.Add(item);
            }

            _currentItemNoList.Clear();
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);
            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopItemSimpleInfo, itemList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = _simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();

                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else
                {
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
            }
        }
        #endregion

        /////////////////////////////////////////////////////////////////////////// 모험 상점

        #region Tab3_AdventShop
        void OpenAdventShop()
        {
            if (_tabTypePrev == TabType.Tab_1) return;
            _tabType = TabType.Tab_1;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            // The first advent tab is table-only. It ignores _serverShopItem even after an advent
            // server list has been loaded.
            List<int> productNoList = TableShopMain.GetProductNoList((int)ShopCategory.ADShop);
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < productNoList.Count; i++)
            {
                ShopItemData data = new ShopItemData(productNoList[i], 0);    // 각 재화 구매 가격 데이터 가져오기
                itemList.Add(data);
            }
            _currentItemNoList.Clear();
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);
            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopItemSimpleInfo, itemList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = _simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();

                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else
                {
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
            }
        }

        void OpenAdventGMToolShop()
        {
            if (_tabTypePrev == TabType.Tab_2) return;
            _tabType = TabType.Tab_2;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            // This tab shows only server items. An empty server list shows the no-data panel, and
            // the list is still rebuilt with no items, so older rows do not stay.
            if (_serverShopItem.Count == 0) SetNodata(true, "NoList_ADGMToolShop", "NoList_ADGMToolShopDescription");
            List<ShopItemData> itemList = new List<ShopItemData>();
            foreach (var item in _serverShopItem) itemList.Add(item);

            _currentItemNoList.Clear();
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);
            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopItemSimpleInfo, itemList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = _simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();

                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else
                {
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
            }

            // Opening this tab clears the period-goods new mark. In the Contents scene the shop
            // item view and the menu badges refresh, so they drop the mark too.
            NewMarkInfo.instance.SetActiveNewMark(NM_CATEGORY.ADVENTSHOP_PERIOD_GOODS, false);
            if (SceneChanger.curScene == SceneList.Contents)
            {
                ShopItemView view = (ShopItemView)ContentsViewBase.GetView(ViewNo.ShopItemView);
                view.RefreshNewIcon();
                ContentsViewBase._tabView.MenuIconRefresh();
            }
        }
        #endregion

        /////////////////////////////////////////////////////////////////////////// 길드 상점

        #region Tab3_GuildShop
        void OpenGpShop()
        {
            if (_tabTypePrev == TabType.Tab_1) return;
            _tabType = TabType.Tab_1;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            // Guild point products are table-only.
            List<int> productNoList = TableShopMain.GetProductNoList((int)ShopCategory.Guild);
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < productNoList.Count; i++)
            {
                ShopItemData data = new ShopItemData(productNoList[i], 0);    // 각 재화 구매 가격 데이터 가져오기
                itemList.Add(data);
            }
            _currentItemNoList.Clear();
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);
            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopItemSimpleInfo, itemList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = _simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();

                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else
                {
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
            }
        }

        void OpenRpShop()
        {
            if (_tabTypePrev == TabType.Tab_2) return;
            _tabType = TabType.Tab_2;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            List<int> productNoList = TableShopMain.GetProductNoList((int)ShopCategory.RpShop);
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < productNoList.Count; i++)
            {
                ShopItemData data = new ShopItemData(productNoList[i], 0);    // 각 재화 구매 가격 데이터 가져오기
                itemList.Add(data);
            }
            foreach (var item in _serverShopItem)
            {
                // Raid point products are table rows followed by server items of shop type 2.
                if (item._shopType == 2) itemList.Add(item);
            }

            _currentItemNoList.Clear();
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);
            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopItemSimpleInfo, itemList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = _simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();

                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else
                {
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
            }
        }

        void OpenMasterShop()
        {
            if (_tabTypePrev == TabType.Tab_3) return;
            _tabType = TabType.Tab_3;
            _tabTypePrev = _tabType;
            SetText();
            TabRefresh();

            List<int> productNoList = TableShopMain.GetProductNoList((int)ShopCategory.MasterGuild);
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < productNoList.Count; i++)
            {
                // Each master shop row takes its remaining count and enabled state from guildData,
                // keyed by product number, and passes the negated enabled flag.
                // ResponseGuildShopList stores that data before this loader runs.
                ShopItemData data = new ShopItemData(productNoList[i], 0, StorageUser.instance.guildData.shopMasterShopRemainCountList[productNoList[i]], !StorageUser.instance.guildData.shopMasterShopEnableList[productNoList[i]]);
                itemList.Add(data);
            }

            _currentItemNoList.Clear();
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);
            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopItemSimpleInfo, itemList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = _simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();
                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");
                // Members below guild master get a notice instead of the purchase handler, even
                // for products that are on sale.
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else if (StorageUser.instance.guildData.memberType != GuildMemberLevel.Master) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotMasterPopup));
                else
                {
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
            }
        }
        #endregion

        #region SetListInfo

        /// <summary>
        /// Package rows use the ShopPackageSimpleInfo row type in a single (208, 1) column. After
        /// the handlers are bound, a pending _scrollMoveIndex scrolls the list to that product.
        /// </summary>
        void SetPackageList(List<ShopItemData> itemList)
        {
            _currentItemNoList.Clear();
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);

            SetSimpleInfoGap(208, 1);

            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopPackageSimpleInfo, itemList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = (ShopPackageSimpleInfo)_simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();

                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else
                {
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
            }
            // 스크롤 이동값이 있다면 해당 위치 스크롤 이동
            if (_scrollMoveIndex > 0)
            {
                ShopListMoveIndex();
            }
        }

        // 스크롤이동값이 상품 인덱스 값 ShopTable no 값으로 데이터 변경.
        public void ShopListMoveIndex()
        {
            // Turns the pending table number into a row position and scrolls there. It returns
            // early without a scroll view or with an empty list, and unless the shop is premium or
            // the tab is Tab_1; those early returns keep _scrollMoveIndex for a later call. For
            // example, with list [301, 305, 310] and target 310 the index is 2 and the list
            // scrolls by 2.
            if (scrollView == null) return;
            if (_currentItemNoList.Count == 0) return;
            if (_shopType != ShopType.PrimiumShop && _tabType != TabType.Tab_1) return;
            int index = 0;
            for (int i = 0; i < _currentItemNoList.Count; i++)
            {
                if (_currentItemNoList[i] == _scrollMoveIndex)
                {
                    index = i;
                    break;
                }
            }

            // A target at position 0, or a target not found, leaves the index at 0, so there is no
            // scroll, but the request is cleared either way.
            _scrollMoveIndex = 0;
            // 스크롤 이동
            if (index > 0) SetScrollPositionMoveCount(index);
        }

        /// <summary>
        /// Shared builder for the charge, gold, AP/BP, event, special box and VIP lists. It shows
        /// two-column (170, 2) item rows bound to OnBuyItem, and gives each row its own position
        /// through SetFirstPurchaseNumber(i).
        /// </summary>
        void SetChargeList(List<ShopItemData> itemList)
        {
            _currentItemNoList.Clear();
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);

            SetSimpleInfoGap(170, 2);

            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopItemSimpleInfo, itemList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = (ShopItemSimpleInfo)_simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();

                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else
                {
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
                ((ShopItemSimpleInfo)_simpleInfoList[i]).SetFirstPurchaseNumber(i);
            }
        }

        /// <summary>
        /// Merges the server gacha entries into the table list, builds the rows, applies server
        /// banners and prices, then binds each row to the not-for-sale notice, the CP choice popup,
        /// the no-event notice or OnBuyGachaItem. itemList is _tableShoplist itself, so appended
        /// event products stay in that field until the next gacha loader clears it.
        /// </summary>
        void SetGachaList(List<ShopItemData> itemList, List<creatures.Response.ShopItem> event_item)
        {
            _currentItemNoList.Clear();
            for (int j = 0; j < event_item.Count; j++)
            {
                // 서버데이터에 이벤트 뽑기 상품정보가 포함되어 있을 경우 리스트에 추가로 넣어줌.
                int eventType = 0;
                // Event products are added only on the first two tabs, and only when the table
                // item type fits the tab: EventGacha on Tab_1, EventItemGacha on Tab_2. On Tab_3
                // every server entry goes to the price-update branch.
                if (_tabType == TabType.Tab_1 && TableShop.GetItem(event_item[j].shop_data_id) == ItemType.EventGacha)
                {
                    eventType = 1;
                }
                else if (_tabType == TabType.Tab_2 && TableShop.GetItem(event_item[j].shop_data_id) == ItemType.EventItemGacha)
                {
                    eventType = 2;
                }

                if (eventType > 0)
                {
                    ShopItemData buyData = new ShopItemData(event_item[j].shop_data_id, event_item[j].price);
                    // An EventGacha entry is added only if it is the configured event gacha shop
                    // number, and an EventItemGacha entry only if it is not that number.
                    if (eventType == 1 && TableInitData.GetEventGachaShopNo(1) == buyData._tableNo) itemList.Add(buyData);
                    else if (eventType == 2 && TableInitData.GetEventGachaShopNo(1) != buyData._tableNo) itemList.Add(buyData);
                }
                else // 이미 등록된 상점일 경우 이벤트 가격 정보가 있으면 가격변경.
                {
                    // A server entry that is not added updates _eventPrice on every table row with
                    // the same number, but only when its price is above 0. For example an entry
                    // for product 1201 priced 250 sets that row's event price to 250, while price
                    // 0 leaves the table price in use.
                    foreach (var item in itemList)
                    {
                        if (item._tableNo == event_item[j].shop_data_id && event_item[j].price > 0) item._eventPrice = event_item[j].price;
                    }
                }
            }

            // _currentItemNoList is filled after the merge, so it includes the appended event
            // products.
            for (int i = 0; i < itemList.Count; i++) _currentItemNoList.Add(itemList[i]._tableNo);
            ScrollShopItemSimpleInfoRefresh(ListPopupType.ShopGembleSimpleInfo, itemList);

            // Second pass over the server entries: the first row with a matching table number
            // hides its default background, starts a banner download when a url is present (keyed
            // by the shop id as text), and shows the server price when it is above 0.
            for (int j = 0; j < event_item.Count; j++)
            {
                for (int i = 0; i < _simpleInfoList.Count; i++)
                {
                    ShopGembleSimpleInfo simpleInfo = (ShopGembleSimpleInfo)_simpleInfoList[i];
                    TableShopData shopdata = simpleInfo.TableShopData;

                    if (event_item[j].shop_data_id == shopdata.no)
                    {
                        simpleInfo.ItemBackGround.gameObject.SetActive(false);
                        if (event_item[j].url != null)
                        {
                            simpleInfo.BgImgDownCheck = true;
                            UrlDownloader.instance.LoadTextureByUrl(string.Empty + event_item[j].shop_data_id, event_item[j].url, simpleInfo.downloadBannerTexture);
                        }
                        if (event_item[j].price > 0)
                        {
                            simpleInfo.PriceText.text = string.Empty + event_item[j].price;
                            simpleInfo.SetPriceText(event_item[j].price);
                        }
                        break;
                    }
                }
            }

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SimpleInfoBase simpleInfo = (ShopGembleSimpleInfo)_simpleInfoList[i];
                ShopItemData data = (ShopItemData)simpleInfo.infoData;
                simpleInfo.name = data._tableNo.ToString();

                bool isNotSale = TableShop.GetSaleType(data._tableNo).Contains("NotSale");

                // CP-priced gacha rows open the single-or-streak choice popup once the first
                // dungeon tutorial is complete. Before that they fall through to the normal gacha
                // purchase below.
                if (isNotSale) simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotSalePopup));
                else if (TableShop.GetBuyCostType(data._tableNo) == ItemType.Cp && StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstEnterDungeon))
                {
                    EventDelegate btnEvnet = new EventDelegate(this, "OnCpSelectPopup");
                    btnEvnet.parameters[0].value = data;
                    btnEvnet.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(btnEvnet);
                }
                else
                {
                    /* 이벤트 상점 0원 리스트에 비노출, pc버전 이벤트뽑기 한번보여주고 스크롤 리셋 막기 임시 추가. 구글플레이 이벤트뽑기 별보너스 가격표시 안되는거 추가 */
                    if (TableInitData.GetEventAllItemGachaShopNo(1) == data._tableNo ||
                        TableInitData.GetEventWeaponItemGachaShopNo(1) == data._tableNo ||
                        TableInitData.GetEventProtectionItemGachaShopNo(1) == data._tableNo ||
                        TableInitData.GetEventAccessoryItemGachaShopNo(1) == data._tableNo ||
                        TableInitData.GetEventRuneItemGachaShopNo(1) == data._tableNo ||
                        TableInitData.GetEventGachaShopNo(1) == data._tableNo)
                    {
                        // The six event gacha shop numbers from TableInitData mark event slots. A
                        // slot whose price text is exactly "0" has no active event: its name and
                        // info are enabled, it opens the no-event notice, and continue skips the
                        // purchase binding. Event slots with a price hide their name and info.
                        if ("0".Equals(((ShopGembleSimpleInfo)simpleInfo).PriceText.text))
                        {
                            ((ShopGembleSimpleInfo)_simpleInfoList[i]).EnableNameAndInfo(true);
                            simpleInfo.SetSimpleInfoFuncUnit(new EventDelegate.Callback(OnNotEventPopup));
                            continue;
                        }
                        else
                        {
                            ((ShopGembleSimpleInfo)_simpleInfoList[i]).EnableNameAndInfo(false);
                        }
                    }

                    // Gacha rows bind OnBuyGachaItem by name, with the row index as its argument,
                    // just as other rows bind OnBuyItem.
                    EventDelegate newEvent = new EventDelegate(this, "OnBuyGachaItem");
                    newEvent.parameters[0].value = data;
                    newEvent.parameters[0].value = i;
                    simpleInfo.SetSimpleInfoFuncUnit(newEvent);
                }
            }
        }

        void SetStoryListItem(creatures.Response msg)
        {
            // Replaces _serverShopItem with the server's story items, keeping each item's shop
            // type, which the hard and hell loaders filter on.
            _serverShopItem.Clear();
            for (int i = 0; i < msg.shop_items.Count; i++)
            {
                ShopItemData item = new ShopItemData(msg.shop_items[i].shop_data_id, false, msg.shop_items[i].end_time, msg.shop_items[i].shop_type);
                _serverShopItem.Add(item);
            }

            // When reached from SetPopup, _tabTypePrev is NONE, so the chosen loader runs. A tab
            // value with no case opens the hard mode list.
            switch (_tabType)
            {
                case TabType.Tab_1: OpenHardShop(); break;
                case TabType.Tab_2: OpenHellShop(); break;
                default: OpenHardShop(); break;
            }
        }

        void SetAdventListItem(creatures.Response msg)
        {
            _serverShopItem.Clear();
            for (int i = 0; i < msg.shop_items.Count; i++)
            {
                // Advent server items are stored with shop type 0. OpenAdventGMToolShop shows them
                // all without filtering.
                ShopItemData item = new ShopItemData(msg.shop_items[i].shop_data_id, false, msg.shop_items[i].end_time, 0);
                _serverShopItem.Add(item);
            }

            OpenAdventGMToolShop();
        }

        void SetGuildListItem(creatures.Response msg)
        {
            _serverShopItem.Clear();
            for (int i = 0; i < msg.shop_items.Count; i++)
            {
                ShopItemData item = new ShopItemData(msg.shop_items[i].shop_data_id, false, msg.shop_items[i].end_time, msg.shop_items[i].shop_type);
                _serverShopItem.Add(item);
            }

            // Guild server items are stored as for the story shop, and the current tab's loader
            // runs, defaulting to guild points.
            switch (_tabType)
            {
                case TabType.Tab_1: OpenGpShop(); break;
                case TabType.Tab_2: OpenRpShop(); break;
                case TabType.Tab_3: OpenMasterShop(); break;
                default: OpenGpShop(); break;
            }
        }

        #endregion

        #region Connect

        void OpenShopItemView()
        {
            // Home button handler. It closes every popup, this one included, and in the Contents
            // scene opens the shop item view.
            PopupBase.CloseAllPopup();
            if (SceneChanger.curScene == SceneList.Contents)
            {
                ShopItemView view = (ShopItemView)ContentsViewBase.GetView(ViewNo.ShopItemView);
                view.OpenView();
            }
        }

        /// <summary>
        /// Handler for the VIP refresh button. A VIP level whose market is disabled gets a notice.
        /// Too few gems for the refresh cost gets a caution whose confirm runs EnterGemShop.
        /// Otherwise a confirmation shows the refresh product's name, tooltip and cost, shown as
        /// "Free" when the cost is 0, and its confirm runs VipRefresh.
        /// </summary>
        void VipRefreshCheckPopup()
        {
            //vip 상점 비활성
            if (TableVipBenefit.GetVipMarketEnable(StorageUser.instance.vipLevel) == 0)
            {
                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup("Title_NotEnoughVip", "Cont_NotEnoughVipExplain");
                return;
            }

            // The refresh cost is always compared with gems, whatever cost type the table gives
            // the product.
            if (TableShop.GetBuyCostAmount(_vipRefreshItemNo) > StorageUser.instance.gem)
            {
                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterGemShop);
                return;
            }

            string price = "Free";
            if (TableShop.GetBuyCostAmount(_vipRefreshItemNo) != 0) price = UI.AddThousandComma(TableShop.GetBuyCostAmount(_vipRefreshItemNo));

            GlobalSystemPopup.OpenPopup();
            GlobalSystemPopup.SetPopup(TableShop.GetProductName(_vipRefreshItemNo), TableShop.GetProductToolTip(_vipRefreshItemNo), true);
            GlobalSystemPopup.SetCostValue(price, TableShop.GetBuyCostType(_vipRefreshItemNo));
            GlobalSystemPopup.SetConfirmationFunc(VipRefresh);
        }

        void OnNotSalePopup()
        {
            // Notice opened by rows whose sale type contains "NotSale".
            GlobalSystemPopup.OpenPopup();
            GlobalSystemPopup.SetPopup("Coming soon!", "Not for sale", true);
        }

        void OnNotEventPopup()
        {
            // Notice opened by event gacha slots whose price text is "0".
            GlobalSystemPopup.OpenPopup();
            GlobalSystemPopup.SetPopup("Title_NotSetEventGacha", "Cont_NotSetEventGacha");
        }

        void OnNotMasterPopup()
        {
            // Notice opened by master shop rows for members below guild master.
            GlobalSystemPopup.OpenPopup();
            GlobalSystemPopup.SetPopup("Title_Caution", "Cont_UserCantPurchaseMasterGuild");
        }

        void OnCpSelectPopup(int order)
        {
            // Stores the row, picks the streak product (the CP streak gacha for CpGacha rows, the
            // creature variant otherwise), and opens CpGachaSelectPopup with the row's product,
            // the streak product and the free state. The popup's buttons run OneCpGacha and
            // TenCpGacha.
            _selectedShopItem = order;
            int streakGachaItemNo = 0; //초기값 필요
            if (TableShop.GetItem(((ShopItemData)_simpleInfoList[_selectedShopItem].infoData)._tableNo) == ItemType.CpGacha)
            {
                streakGachaItemNo = TableInitCost.GetCpStreakGachaItemNo(1);
            }
            else
            {
                streakGachaItemNo = TableInitCost.GetCpStreakCreatureGachaItemNo(1);
            }

            CpGachaSelectPopup popup = (CpGachaSelectPopup)PopupBase.GetPopup(PopupUINo.CpGachaSelectPopup);
            popup.OpenPopup(true);

            popup.SetPopup(((ShopItemData)_simpleInfoList[_selectedShopItem].infoData)._tableNo, streakGachaItemNo, FreeBuyCheck(_selectedShopItem));
            popup.SetButtonDelegate(OneCpGacha, TenCpGacha);
        }

        void OneCpGacha()
        {
            // A single pull buys the selected row's own product, for free when FreeBuyCheck still
            // reports a free pull.
            ShopItemData data = (ShopItemData)_simpleInfoList[_selectedShopItem].infoData;
            BuyCpGacha(data, FreeBuyCheck(_selectedShopItem));
        }

        void TenCpGacha()
        {
            // A streak pull buys the streak product, chosen as in OnCpSelectPopup, as a new
            // ShopItemData with no event price, and never for free. No row holds this number,
            // which is why ReponseBuyItem lets both streak numbers through by name.
            int streakGachaItemNo = 0; //초기값 필요
            if (TableShop.GetItem(((ShopItemData)_simpleInfoList[_selectedShopItem].infoData)._tableNo) == ItemType.CpGacha)
            {
                streakGachaItemNo = TableInitCost.GetCpStreakGachaItemNo(1);
            }
            else
            {
                streakGachaItemNo = TableInitCost.GetCpStreakCreatureGachaItemNo(1);
            }
            ShopItemData data = new ShopItemData(streakGachaItemNo, 0);
            BuyCpGacha(data, false);
        }

        /// <summary>
        /// Paid pulls stop with an insufficient-CP notice when LackGoodsCheck fails. Gold products
        /// stop at the gold cap. Free pulls go through FreeProductBuy with the row index; paid
        /// pulls go through ProductBuy with the event price and slot -1. A false return from either
        /// call switches to the linked shop through OpenShop.
        /// </summary>
        void BuyCpGacha(ShopItemData data, bool isFree)
        {
            // 코스트 가격 검사
            if (!isFree && !Util.GameContents.LackGoodsCheck(data._tableNo))
            {
                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup(TableShop.GetProductName(data._tableNo), Localization.Get("kInsufficientCp"), false);
                return;
            }

            // 골드 보유량 체크
            if (TableShop.GetItem(data._tableNo) == ItemType.Gold)
            {
                // Blocked when gold is already at the cap or would reach it. For example, with a
                // cap of 1000000, gold of 950000 and an item value of 50000, the sum equals the
                // cap and the purchase is refused.
                if (TableInitData.GetUserGoldMaxLimit(1) <= StorageUser.instance.gold || TableInitData.GetUserGoldMaxLimit(1) <= StorageUser.instance.gold + TableShop.GetItemValue(data._tableNo))
                {
                    GlobalSystemPopup.OpenPopup();
                    GlobalSystemPopup.SetPopup("Title_CannotBuyProduct", "Cont_CannotBuyGoldExplain", false);
                    return;
                }
            }

            if (isFree)
            {
                if (!PurchaseManager.instance.FreeProductBuy(data._tableNo, ReponseBuyItem, _selectedShopItem))
                {
                    OpenShop(data._tableNo);
                }
            }
            else if (!PurchaseManager.instance.ProductBuy(data._tableNo, ReponseBuyItem, data._eventPrice, -1)) { OpenShop(data._tableNo); }
        }

        void OpenShop(int shopNo)
        {
            // Switches this popup to the shop linked to the product. Only GoldShop and category
            // values 1 to 6 are followed; 0 or anything above 6 does nothing, so the user stays
            // where they are.
            ShopCategory category = TableShop.GetLinkedShop(shopNo);
            if (category != ShopCategory.GoldShop && ((int)category == 0 || (int)category > 6)) return;
            OpenPopup(category);
        }

        void OnBuyGachaItem(int order)
        {
            // Handler for gacha rows. Sold-out rows return silently. A retention gem row is
            // refused once _isRetentionEvent is false. Gold products that would hit the cap are
            // refused. It then builds the description and sets up the confirmation in two passes
            // that test the same conditions in the same order, so a change to one pass needs the
            // same change in the other.
            _selectedShopItem = order;
            ShopItemData data = (ShopItemData)_simpleInfoList[order].infoData;

            if (data._isSoldOut) return;
            // The retention refusal depends only on _isRetentionEvent, which OnInitialize or a
            // retention purchase clears.
            if (TableShop.GetItem(data._tableNo) == ItemType.RetentionGem && !_isRetentionEvent) //25일 이미 구매 경우 
            {
                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CautionAlreadyBuy25DaysGem");
                return;
            }

            // 골드 보유량 체크
            if (TableShop.GetItem(data._tableNo) == ItemType.Gold)
            {
                if (TableInitData.GetUserGoldMaxLimit(1) <= StorageUser.instance.gold || TableInitData.GetUserGoldMaxLimit(1) <= StorageUser.instance.gold + TableShop.GetItemValue(data._tableNo))
                {
                    GlobalSystemPopup.OpenPopup();
                    GlobalSystemPopup.SetPopup("Title_CannotBuyProduct", "Cont_CannotBuyGoldExplain", false);
                    return;
                }
            }

            string description = Util.Text.StringFormat(TableShop.GetProductToolTip(data._tableNo));
            ItemType itemType = TableShop.GetBuyCostType(data._tableNo);

            // Paid pulls have three outcomes. An event price above the player's gems, or a failed
            // LackGoodsCheck, adds a red shortfall line. Otherwise the buy prompt is added, plus a
            // cannot-get-gold line for CP-priced products while gold is at the cap.
            if (!FreeBuyCheck(_selectedShopItem))
            {
                // The event price check always compares against gems, not against the product's
                // cost type.
                if (data._eventPrice > 0 && data._eventPrice > StorageUser.instance.gem)
                {
                    // The fallback message is the key "kInsufficient" followed by the cost type's
                    // enum name; for example ItemType.Token gives "kInsufficientToken". Gem and
                    // gold costs use localized texts instead.
                    string itemTypeWord = itemType.ToString();
                    string sufficientItemMsg = "kInsufficient" + itemTypeWord;
                    if (itemType == ItemType.Gem)
                    {
                        sufficientItemMsg = Localization.Get("Cont_NotEnoughGem");
                    }
                    else if (itemType == ItemType.Gold)
                    {
                        sufficientItemMsg = Localization.Get("Cont_NotEnoughGold");
                    }

                    // For event gacha slots the tooltip is dropped and only the red warning is
                    // shown. Other products keep their tooltip and add the warning after a blank
                    // line.
                    if (TableInitData.GetEventAllItemGachaShopNo(1) == data._tableNo ||
                                TableInitData.GetEventWeaponItemGachaShopNo(1) == data._tableNo ||
                                TableInitData.GetEventProtectionItemGachaShopNo(1) == data._tableNo ||
                                TableInitData.GetEventAccessoryItemGachaShopNo(1) == data._tableNo ||
                                TableInitData.GetEventRuneItemGachaShopNo(1) == data._tableNo ||
                                TableInitData.GetEventGachaShopNo(1) == data._tableNo) description = Util.Text.StringFormat("[ff0000]", sufficientItemMsg);
                    else description = Util.Text.StringFormat(description, "\n\n", "[ff0000]", sufficientItemMsg);
                }
                else if (!Util.GameContents.LackGoodsCheck(data._tableNo))
                {
                    string itemTypeWord = itemType.ToString();
                    string sufficientItemMsg = "kInsufficient" + itemTypeWord;
                    if (itemType == ItemType.Gem)
                    {
                        sufficientItemMsg = Localization.Get("Cont_NotEnoughGem");
                    }
                    else if (itemType == ItemType.Gold)
                    {
                        sufficientItemMsg = Localization.Get("Cont_NotEnoughGold");
                    }

                    description = Util.Text.StringFormat(description, "\n\n", "[ff0000]", sufficientItemMsg);
                }
                else
                {
                    if (TableInitData.GetEventAllItemGachaShopNo(1) == data._tableNo ||
                                TableInitData.GetEventWeaponItemGachaShopNo(1) == data._tableNo ||
                                TableInitData.GetEventProtectionItemGachaShopNo(1) == data._tableNo ||
                                TableInitData.GetEventAccessoryItemGachaShopNo(1) == data._tableNo ||
                                TableInitData.GetEventRuneItemGachaShopNo(1) == data._tableNo ||
                                TableInitData.GetEventGachaShopNo(1) == data._tableNo) description = Localization.Get("Cont_BuyShopProduct");
                    else description = Util.Text.StringFormat(description, "\n\n", Localization.Get("Cont_BuyShopProduct"));

                    // A CP pull can pay out gold, so at the gold cap the prompt adds a line saying
                    // the gold cannot be received; the purchase itself is still allowed.
                    if (itemType == ItemType.Cp && (TableInitData.GetUserGoldMaxLimit(1) <= StorageUser.instance.gold))
                    {
                        description = Util.Text.StringFormat(description, "\n", Localization.Get("Cont_CannotAcquiredGold"));
                    }
                }
            }
            else
            {
                // A free pull skips every funds check and always shows the buy prompt.
                description = Util.Text.StringFormat(description, "\n\n", Localization.Get("Cont_BuyShopProduct"));
                if (itemType == ItemType.Cp && (TableInitData.GetUserGoldMaxLimit(1) <= StorageUser.instance.gold))
                {
                    description = Util.Text.StringFormat(description, "\n", Localization.Get("Cont_CannotAcquiredGold"));
                }
            }

            // The popup is opened once here and filled by the second pass below.
            GlobalSystemPopup.OpenPopup();

            if (!FreeBuyCheck(_selectedShopItem))
            {
                if (data._eventPrice > 0 && data._eventPrice > StorageUser.instance.gem)
                {
                    // When funds are short, a product with no linked shop (0) gets a popup without
                    // the confirm flag. A product with a linked shop still confirms into
                    // SendBuyItem; a refused purchase there switches to the linked shop through
                    // OpenShop.
                    if (TableShop.GetLinkedShop(data._tableNo) == 0)
                    {
                        GlobalSystemPopup.SetPopup(TableShop.GetProductName(data._tableNo), description, false);
                    }
                    else
                    {
                        GlobalSystemPopup.SetPopup(TableShop.GetProductName(data._tableNo), description, true);
                        GlobalSystemPopup.SetConfirmationFunc(SendBuyItem);
                    }
                }
                else if (!Util.GameContents.LackGoodsCheck(data._tableNo))
                {
                    if (TableShop.GetLinkedShop(data._tableNo) == 0)
                    {
                        GlobalSystemPopup.SetPopup(TableShop.GetProductName(data._tableNo), description, false);
                    }
                    else
                    {
                        GlobalSystemPopup.SetPopup(TableShop.GetProductName(data._tableNo), description, true);
                        GlobalSystemPopup.SetConfirmationFunc(SendBuyItem);
                    }
                }
                else
                {
                    // The price shown is the event price if set, otherwise the table cost,
                    // otherwise "Free", each number formatted by UI.AddThousandComma.
                    string price = "Free";
                    if (data._eventPrice > 0) price = UI.AddThousandComma(data._eventPrice);
                    else if (TableShop.GetBuyCostAmount(data._tableNo) != 0) price = UI.AddThousandComma(TableShop.GetBuyCostAmount(data._tableNo));

                    GlobalSystemPopup.SetPopup(TableShop.GetProductName(data._tableNo), description, true);
                    GlobalSystemPopup.SetCostValue(price, TableShop.GetBuyCostType(data._tableNo));
                    GlobalSystemPopup.SetConfirmationFunc(SendBuyItem);
                }
            }
            else
            {
                GlobalSystemPopup.SetPopup(TableShop.GetProductName(data._tableNo), description, true);
                // Free pulls show "Free" next to the product's cost type icon.
                GlobalSystemPopup.SetCostValue("Free", TableShop.GetBuyCostType(data._tableNo));
                GlobalSystemPopup.SetConfirmationFunc(SendBuyItem);
            }

        }

        /// <summary> 크리쳐 프리미엄, 크리쳐 프리, 아이템 프리뽑기의 무료검사 </summary>
        bool FreeBuyCheck(int _select_number)
        {
            // Free pulls exist only in the gacha shop, and only for row indexes 0 and 1. The index
            // test uses the parameter while the row is read at _selectedShopItem; every caller
            // here passes _selectedShopItem, so they agree. A row is free when its countdown is 0
            // or less and its timer object is active. For example row 1 with FreeGemTimeValue 0
            // and an active timer returns true, and row 2 returns false without being read.
            bool m_bOnceFree = false;

            if (_shopType == ShopType.GambleShop)
            {
                ShopGembleSimpleInfo popup = null;

                if (_select_number == 0 || _select_number == 1)
                {
                    popup = (ShopGembleSimpleInfo)_simpleInfoList[_selectedShopItem];
                }

                if (popup != null)
                {
                    if (popup.FreeGemTimeValue <= 0 && popup.FreeGemTime.gameObject.activeSelf)
                    {
                        m_bOnceFree = true;
                    }
                }
            }
            return m_bOnceFree;
        }

        void OnBuyItem(int order)
        {
            // Handler for non-gacha rows. It refuses, in order: VIP-group products while the VIP
            // market is disabled, sold-out rows (silently), retention gems already held, guild
            // gifts for non-masters, and gold products that would hit the cap.
            _selectedShopItem = order;
            ShopItemData data = (ShopItemData)_simpleInfoList[order].infoData;

            if (TableShop.GetShopEventGroup(data._tableNo) == ProductType.Vip && TableVipBenefit.GetVipMarketEnable(StorageUser.instance.vipLevel) == 0)
            {
                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup("Title_NotEnoughVip", "Cont_NotEnoughVipExplain");
                return;
            }

            if (data._isSoldOut) return;
            if (data._isRetentionGemSoldOut)
            {
                GlobalSystemPopup.OpenPopup();
                // The warning shows the remaining monthly days plus one; for example 3 remaining
                // days shows 4.
                GlobalSystemPopup.SetPopup("Title_Caution", Util.Localize.GetLocalizeText("Cont_PurchaseRetentionGemWarning", StorageUser.instance.remainMonthlyItemDays + 1));
                return;
            }
            if (TableShop.GetShopEventGroup(data._tableNo) == ProductType.GuildGift && StorageUser.instance.guildData.memberType != GuildMemberLevel.Master)
            {
                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_UserCantPurchaseMasterGuild");
                return;
            }

            ItemType item = TableShop.GetItem(data._tableNo);

            if (item == ItemType.Gold)
            {
                if (TableInitData.GetUserGoldMaxLimit(1) <= StorageUser.instance.gold || TableInitData.GetUserGoldMaxLimit(1) <= StorageUser.instance.gold + TableShop.GetItemValue(data._tableNo))
                {
                    GlobalSystemPopup.OpenPopup();
                    GlobalSystemPopup.SetPopup("Title_CannotBuyProduct", "Cont_CannotBuyGoldExplain", false);
                    return;
                }
            }
            // The popup opens before its content is known; both branches below fill it.
            GlobalSystemPopup.OpenPopup();

            string description = Util.Text.StringFormat(TableShop.GetProductToolTip(data._tableNo));
            // 구매가능 재화 보유량 검사
            if (!Util.GameContents.LackGoodsCheck(data._tableNo, data._eventPrice))
            {
                string itemTypeWord = TableShop.GetBuyCostType(data._tableNo).ToString();
                string sufficientItemMsg = "kInsufficient" + itemTypeWord;
                string coloringStr = Util.Text.StringFormat("\n\n", "[ff0000]", sufficientItemMsg);
                description = Util.Text.StringFormat(description, coloringStr);

                if (TableShop.GetLinkedShop(data._tableNo) == 0)
                {
                    GlobalSystemPopup.SetPopup(TableShop.GetProductName(data._tableNo), description, false);
                }
                else
                {
                    GlobalSystemPopup.SetPopup(TableShop.GetProductName(data._tableNo), description, true);
                    GlobalSystemPopup.SetConfirmationFunc(SendBuyItem);
                }
            }
            else
            {
                // With enough funds, the prompt shows the event price, the table cost or "Free",
                // and confirms into SendBuyItem.
                description = Util.Text.StringFormat(description, "\n\n", Localization.Get("Cont_BuyShopProduct"));
                string price = "Free";
                if (data._eventPrice > 0) price = UI.AddThousandComma(data._eventPrice);
                else if (TableShop.GetBuyCostAmount(data._tableNo) != 0) price = UI.AddThousandComma(TableShop.GetBuyCostAmount(data._tableNo));

                GlobalSystemPopup.SetPopup(TableShop.GetProductName(data._tableNo), description, true);
                GlobalSystemPopup.SetCostValue(price, TableShop.GetBuyCostType(data._tableNo));
                GlobalSystemPopup.SetConfirmationFunc(SendBuyItem);
            }
        }

        void SendBuyItem()
        {
            // Confirmation callback shared by both click handlers. It reads the row at
            // _selectedShopItem and starts the purchase for the current group. A refused purchase
            // switches to the linked shop through OpenShop. Groups with no case here, such as
            // TutorialGambleShop, send nothing.
            switch (_shopType)
            {
                case ShopType.GambleShop:
                case ShopType.AdventShop:
                case ShopType.GuildShop:
                    {
                        // FreeBuyCheck can be true only in the gacha shop, so advent and guild
                        // purchases in this shared branch always go through ProductBuy.
                        bool m_bOnceFree = FreeBuyCheck(_selectedShopItem);
                        // FreeBuyCheck 무료값은 이미 구매버튼을 누를때 결정됨.
                        if (m_bOnceFree == false)
                        {
                            ShopItemData data = (ShopItemData)_simpleInfoList[_selectedShopItem].infoData;
                            if (!PurchaseManager.instance.ProductBuy(data._tableNo, ReponseBuyItem, data._eventPrice, _selectedShopItem)) { OpenShop(data._tableNo); }
                        }
                        else
                        {
                            ShopItemData data = (ShopItemData)_simpleInfoList[_selectedShopItem].infoData;
                            if (!PurchaseManager.instance.FreeProductBuy(data._tableNo, ReponseBuyItem, _selectedShopItem)) { OpenShop(data._tableNo); }
                        }

                        // 튜토리얼
                        if (StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstContents))
                        {
                            // Once the first-contents tutorial is complete, the first purchase
                            // through this branch completes the first CP gacha tutorial and the
                            // next completes the first gem gacha tutorial, whatever was bought.
                            // This runs right after the request is sent, before any response.
                            if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCpGamble))
                            {
                                StorageScenario.instance.CompleteTutorial(TutorialNo.FirstCpGamble);
                                MonoSingleton<TutorialHandler>.instance.ForceCloseTutorialButton();
                            }
                            else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstGemGamble))
                            {
                                StorageScenario.instance.CompleteTutorial(TutorialNo.FirstGemGamble);
                                MonoSingleton<TutorialHandler>.instance.ForceCloseTutorialButton();
                            }
                        }

                        /*상점 가방 지급 처리*/
                        if (MonoSingleton<TutorialHandler>.instance.currentTutorialNo == TutorialNo.ItemTutorial) StorageScenario.instance.CompleteTutorial(TutorialNo.ItemTutorial);

                        break;
                    }
                case ShopType.PrimiumShop:
                    {
                        if (_tabType == TabType.Tab_1)
                        {
                            ShopItemData data = (ShopItemData)_simpleInfoList[_selectedShopItem].infoData;
                            // The first premium and high-class tabs also pass the row's event id,
                            // which the server-built package and special box rows carry.
                            if (!PurchaseManager.instance.ProductBuy(data._tableNo, ReponseBuyItem, data._eventPrice, _selectedShopItem, 0, data._eventID)) { OpenShop(data._tableNo); }
                        }
                        else
                        {
                            bool m_bOnceFree = FreeBuyCheck(_selectedShopItem);
                            // FreeBuyCheck 무료값은 이미 구매버튼을 누를때 결정됨.
                            if (m_bOnceFree == false)
                            {
                                ShopItemData data = (ShopItemData)_simpleInfoList[_selectedShopItem].infoData;
                                if (!PurchaseManager.instance.ProductBuy(data._tableNo, ReponseBuyItem, data._eventPrice, _selectedShopItem)) { OpenShop(data._tableNo); }
                            }
                            else
                            {
                                ShopItemData data = (ShopItemData)_simpleInfoList[_selectedShopItem].infoData;
                                if (!PurchaseManager.instance.FreeProductBuy(data._tableNo, ReponseBuyItem, _selectedShopItem)) { OpenShop(data._tableNo); }
                            }
                        }
                        break;
                    }
                case ShopType.HighClassShop:
                    {
                        if (_tabType == TabType.Tab_1)
                        {
                            ShopItemData data = (ShopItemData)_simpleInfoList[_selectedShopItem].infoData;
                            if (!PurchaseManager.instance.ProductBuy(data._tableNo, ReponseBuyItem, data._eventPrice, _selectedShopItem, 0, data._eventID)) { OpenShop(data._tableNo); }
                        }
                        else
                        {
                            bool m_bOnceFree = FreeBuyCheck(_selectedShopItem);
                            // FreeBuyCheck 무료값은 이미 구매버튼을 누를때 결정됨.
                            if (m_bOnceFree == false)
                            {
                                ShopItemData data = (ShopItemData)_simpleInfoList[_selectedShopItem].infoData;
                                if (!PurchaseManager.instance.ProductBuy(data._tableNo, ReponseBuyItem, data._eventPrice, _selectedShopItem)) OpenShop(data._tableNo);
                            }
                            else
                            {
                                ShopItemData data = (ShopItemData)_simpleInfoList[_selectedShopItem].infoData;
                                if (!PurchaseManager.instance.FreeProductBuy(data._tableNo, ReponseBuyItem, _selectedShopItem)) OpenShop(data._tableNo);
                            }
                        }
                        break;
                    }
                case ShopType.StoryShop:
                    {
                        ShopItemData data = (ShopItemData)_simpleInfoList[_selectedShopItem].infoData;
                        // Story purchases always pass an event price of 0.
                        if (!PurchaseManager.instance.ProductBuy(data._tableNo, ReponseBuyItem, 0, _selectedShopItem)) { OpenShop(data._tableNo); }
                        break;
                    }
            }
        }

        void ReponseBuyItem(creatures.Response msg)
        {

            // A VIP refresh response only syncs gems, refreshes texts and the highlight, and
            // re-requests the VIP list; the flag is cleared before the return.
            if (_isVipRefresh)
            {
                StorageUser.instance.gem = msg.server_gem;
                if (SceneChanger.curScene == SceneList.Contents) ContentsViewBase._topUserInfo.RefreshData(ItemType.Gem);
                SetText();
                TabRefresh();
                SendGetVipList();

                _isVipRefresh = false;
                return;
            }

            // Responses for products not in the current list are ignored, apart from the two CP
            // streak products, which no row holds. For a streak purchase, data below still comes
            // from the selected row.
            if (!_currentItemNoList.Contains(PurchaseManager.lastPurchaseItemNo) && TableInitCost.GetCpStreakGachaItemNo(1) != PurchaseManager.lastPurchaseItemNo && TableInitCost.GetCpStreakCreatureGachaItemNo(1) != PurchaseManager.lastPurchaseItemNo) return;
            // 뽑기상점이 아닌 경우 아래 로직에서 에러가 나므로 뽑기상점에서만 처리
            if (_shopType == ShopType.GambleShop)
            {
                // The free timer update always targets row 1 of the list. A remaining time of 0 or
                // less marks it free and sets the tab's flag. A positive time such as 300 starts
                // the countdown, and if the flag was still set and push is on, one local push is
                // scheduled; the flag is then cleared.
                ShopGembleSimpleInfo popup;
                if (_tabType == TabType.Tab_1)
                {
                    if (msg.gem_free_gacha_remain_time <= 0)
                    {
                        popup = (ShopGembleSimpleInfo)_simpleInfoList[1];

                        popup.FreeTextOn();
                        popup.FreeText01(false);
                        popup.FreeGemTime.gameObject.SetActive(true);
                        m_bGemFreeCheck = true;
                    }
                    else
                    {
                        popup = (ShopGembleSimpleInfo)_simpleInfoList[1];

                        popup.FreeText01(true);
                        popup.FreeGemTimeValue = msg.gem_free_gacha_remain_time;
                        popup.FreeGemTime.gameObject.SetActive(true);
                        if (m_bGemFreeCheck && StorageGameOption.instance.isPushOn)
                        {
                            ServiceModule.AddLocalPushFreeGemGacha();
                        }
                        m_bGemFreeCheck = false;
                    }
                }
                else if (_tabType == TabType.Tab_2)
                {
                    if (msg.gem_free_item_gacha_remain_time <= 0)
                    {
                        popup = (ShopGembleSimpleInfo)_simpleInfoList[1];

                        popup.FreeTextOn();
                        popup.FreeText01(false);
                        popup.FreeGemTime.gameObject.SetActive(true);
                        m_bGemFreeItemCheck = true;
                    }
                    else
                    {
                        popup = (ShopGembleSimpleInfo)_simpleInfoList[1];

                        popup.FreeText01(true);
                        popup.FreeGemTimeValue = msg.gem_free_item_gacha_remain_time;
                        popup.FreeGemTime.gameObject.SetActive(true);
                        if (m_bGemFreeItemCheck && StorageGameOption.instance.isPushOn)
                        {
                            ServiceModule.AddLocalPushFreeGemGacha();
                        }
                        m_bGemFreeItemCheck = false;
                    }
                }
                else if (_tabType == TabType.Tab_3)
                {
                    if (msg.cp_free_gacha_remain_time <= 0)
                    {
                        popup = (ShopGembleSimpleInfo)_simpleInfoList[1];

                        popup.FreeTextOn();
                        popup.FreeText01(false);
                        popup.FreeGemTime.gameObject.SetActive(true);
                        m_bCpFreeCheck = true;
                    }
                    else
                    {
                        popup = (ShopGembleSimpleInfo)_simpleInfoList[1];

                        popup.FreeText01(true);
                        popup.FreeGemTimeValue = msg.cp_free_gacha_remain_time;
                        popup.FreeGemTime.gameObject.SetActive(true);
                        if (m_bCpFreeCheck && StorageGameOption.instance.isPushOn)
                        {
                            ServiceModule.AddLocalPushFreeCpGacha();
                        }
                        m_bCpFreeCheck = false;
                    }
                }
            }

            // data and shopData come from the selected row. shopData.item decides how each reward
            // is stored and which result popup plays.
            ShopItemData data = ((ShopItemData)_simpleInfoList[_selectedShopItem].infoData);
            TableShopData shopData = TableShop.GetData(data._tableNo);

            // The first-purchase event mark follows whatever the server reports after each
            // purchase.
            NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.EVENT_FIRST_PURCHASE, msg.is_first_purchase_event);

            List<CreatureData> serverCreatureData = new List<CreatureData>();
            List<ItemData> serverItemData = new List<ItemData>();
            List<creatures.Response.Reward> serverGachaTicketData = new List<creatures.Response.Reward>();

            // Rewards are stored by product type. Creature gacha products add every reward as a
            // creature. CP and event gacha add only rewards with type code 8 as creatures. Special
            // boxes store every reward and collect codes 23 and 49 for the ticket popup. Item
            // gacha products add every reward as an item flagged for the new mark. Any other
            // product stores each reward generically.
            for (int i = 0; i < msg.rewards.Count; i++)
            {
                if (shopData.item == ItemType.Gacha || shopData.item == ItemType.StreakGacha || shopData.item == ItemType.GachaTicket)
                {
                    creatures.Creature creature = msg.rewards[i].creature;
                    CreatureData data_value = StorageUser.instance.AddCreature(
                                               creature.creature_id,
                                               creature.creature_data_id,
                                               creature.level,
                                               creature.exp,
                                               creature.skill_level);
                    serverCreatureData.Add(data_value);
                }
                else if (shopData.item == ItemType.CpGacha)
                {
                    if (msg.rewards[i].type == 8)
                    {
                        creatures.Creature creature = msg.rewards[i].creature;
                        CreatureData data_value = StorageUser.instance.AddCreature(
                                                   creature.creature_id,
                                                   creature.creature_data_id,
                                                   creature.level,
                                                   creature.exp,
                                                   creature.skill_level);
                        serverCreatureData.Add(data_value);
                    }
                }
                else if (shopData.item == ItemType.EventGacha)
                {
                    if (msg.rewards[i].type == 8)
                    {
                        creatures.Creature creature = msg.rewards[i].creature;
                        CreatureData data_value = StorageUser.instance.AddCreature(
                                                   creature.creature_id,
                                                   creature.creature_data_id,
                                                   creature.level,
                                                   creature.exp,
                                                   creature.skill_level);
                        serverCreatureData.Add(data_value);
                    }
                }
                else if(shopData.item == ItemType.SpecialBox)
                {
                    StorageUser.instance.AddReward(msg.rewards[i]);
                    if (msg.rewards[i].type == 23 || msg.rewards[i].type == 49)
                    {
                        serverGachaTicketData.Add(msg.rewards[i]);
                    }
                }
                else if (shopData.item == ItemType.ItemGacha || shopData.item == ItemType.StreakItemGacha || shopData.item == ItemType.EventItemGacha || shopData.item == ItemType.ItemGachaTicket)
                {
                    creatures.Item item = msg.rewards[i].item;
                    ItemData data_value = StorageUser.instance.AddItem(item);
                    StorageUser.instance.AddCreatureItemForNewMark(data_value);
                    serverItemData.Add(data_value);
                }
                else
                {
                    // The purchased notice opens inside the loop, once for each reward.
                    GlobalSystemPopup.OpenPopup();
                    GlobalSystemPopup.SetPopup("Title_PurchasedItem", "Cont_PurchasedItem", false);
                    StorageUser.instance.AddReward(msg.rewards[i]);
                }
            }
            // Result popups. Creature and item tickets play the first reward. A special box with
            // ticket rewards plays the ticket popup; otherwise a notice reloads the box list when
            // closed. CP gacha plays the big popup for the streak product and the single popup
            // otherwise. Item gacha uses the big popup for more than one item. Event gachas pass
            // the row's price text. Other creature gachas choose by streak product, count, free
            // state and cost type.
            if (TableShop.GetItem(data._tableNo) == ItemType.GachaTicket)
            {
                if (serverCreatureData.Count > 0)
                {
                    GambleDirectionPopup popup1 = (GambleDirectionPopup)PopupBase.GetPopup(PopupUINo.GambleDirectionPopup);
                    popup1.OpenDirection(GambleType.NoRetry, serverCreatureData[0]);
                    popup1.SetCloseAfterFunc(OpenPopup);
                }
            }
            else if (TableShop.GetItem(data._tableNo) == ItemType.ItemGachaTicket)
            {
                if (serverItemData.Count > 0)
                {
                    ItemGambleDirectionPopup popup1 = (ItemGambleDirectionPopup)PopupBase.GetPopup(PopupUINo.ItemGambleDirectionPopup);
                    popup1.OpenDirection(GambleType.NoRetry, serverItemData[0]);
                    popup1.SetCloseAfterFunc(OpenPopup);
                }
            }
            else if (TableShop.GetItem(data._tableNo) == ItemType.SpecialBox)
            {
                if(serverGachaTicketData.Count > 0)
                {
                    GachaTicketDirectionPopup popup1 = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
                    popup1.OpenDirection(serverGachaTicketData);
                    popup1.SetCloseAfterFunc(OpenPopup);
                }
                else
                {
                    GlobalSystemPopup.OpenPopup();
                    GlobalSystemPopup.SetPopup("Title_PurchasedItem", "Cont_PurchasedItem", false);
                    GlobalSystemPopup.SetCloseAfterFunc(SendSpecialBoxList);
                }
            }
            else if (shopData.item == ItemType.CpGacha)
            {
                if (TableInitCost.GetCpStreakGachaItemNo(1) == PurchaseManager.lastPurchaseItemNo)
                {
                    BigCpGamebleDirectionPopup popup1 = (BigCpGamebleDirectionPopup)PopupBase.GetPopup(PopupUINo.BigCpGambleDirectionPopup);
                    popup1.OpenDirection(msg.rewards);
                    popup1.SetCloseAfterFunc(OpenPopup);
                }
                else
                {
                    CpGambleDirectionPopup popup1 = (CpGambleDirectionPopup)PopupBase.GetPopup(PopupUINo.CpGambleDirectionPopup);
                    if (0 < serverCreatureData.Count)
                    {
                        popup1.OpenDirection(serverCreatureData[0]);
                        popup1.SetCloseAfterFunc(OpenPopup);
                    }
                    else
                    {
                        // With no creature reward, the CP popup shows the first reward's type code
                        // cast to ItemType, together with its value.
                        popup1.OpenDirection((ItemType)msg.rewards[0].type, msg.rewards[0].value);
                        popup1.SetCloseAfterFunc(OpenPopup);
                    }
                }
            }
            else if (shopData.item == ItemType.ItemGacha || shopData.item == ItemType.StreakItemGacha)
            {
                if (serverItemData.Count > 0)
                {
                    if (serverItemData.Count > 1)
                    {
                        ItemBigGambleDirectionPopup popup1 = (ItemBigGambleDirectionPopup)PopupBase.GetPopup(PopupUINo.ItemBigGambleDirectionPopup);
                        popup1.OpenDirection(serverItemData);
                        popup1.SetCloseAfterFunc(OpenPopup);
                    }
                    else
                    {
                        if (FreeBuyCheck(_selectedShopItem))
                        {
                            ItemGambleDirectionPopup popup1 = (ItemGambleDirectionPopup)PopupBase.GetPopup(PopupUINo.ItemGambleDirectionPopup);
                            popup1.OpenDirection(GambleType.NoRetry, serverItemData[0], TableInitCost.GetContinueItemGachaGem(1));
                            popup1.SetCloseAfterFunc(OpenPopup);
                        }
                        else
                        {
                            ItemGambleDirectionPopup popup1 = (ItemGambleDirectionPopup)PopupBase.GetPopup(PopupUINo.ItemGambleDirectionPopup);
                            // The cost item type is cast to GambleType, so the two enums must stay
                            // numerically aligned for this popup's retry.
                            popup1.OpenDirection((GambleType)shopData.buyCostType, serverItemData[0], TableInitCost.GetContinueItemGachaGem(1));
                            popup1.SetCloseAfterFunc(OpenPopup);
                        }
                    }
                }
            }
            else if (shopData.item == ItemType.EventItemGacha)
            {
                if (serverItemData.Count > 0)
                {
                    ItemGambleDirectionPopup popup1 = (ItemGambleDirectionPopup)PopupBase.GetPopup(PopupUINo.ItemGambleDirectionPopup);
                    popup1.OpenDirection(GambleType.EventGamble, serverItemData[0], data._tableNo, ((ShopGembleSimpleInfo)_simpleInfoList[_selectedShopItem]).GetpriceText());
                    popup1.SetCloseAfterFunc(OpenPopup);
                }
            }
            else if (shopData.item == ItemType.EventGacha)
            {
                if (serverCreatureData.Count > 0)
                {
                    GambleDirectionPopup popup1 = (GambleDirectionPopup)PopupBase.GetPopup(PopupUINo.GambleDirectionPopup);
                    popup1.OpenDirection(GambleType.EventGamble, serverCreatureData[0], ((ShopGembleSimpleInfo)_simpleInfoList[_selectedShopItem]).GetpriceText());
                    popup1.SetCloseAfterFunc(OpenPopup);
                }
            }
            else
            {
                if (serverCreatureData.Count > 0)
                {
                    if (TableInitCost.GetCpStreakCreatureGachaItemNo(1) == PurchaseManager.lastPurchaseItemNo)
                    {
                        BigCpGamebleDirectionPopup popup1 = (BigCpGamebleDirectionPopup)PopupBase.GetPopup(PopupUINo.BigCpGambleDirectionPopup);
                        popup1.OpenDirection(msg.rewards);
                        popup1.SetCloseAfterFunc(OpenPopup);
                    }
                    else if (serverCreatureData.Count > 1)
                    {
                        BigGambleDirectionPopup popup1 = (BigGambleDirectionPopup)PopupBase.GetPopup(PopupUINo.BigGambleDirectionPopup);
                        popup1.OpenDirection(serverCreatureData);
                        popup1.SetCloseAfterFunc(OpenPopup);
                    }
                    else
                    {
                        if (FreeBuyCheck(_selectedShopItem))
                        {
                            GambleDirectionPopup popup1 = (GambleDirectionPopup)PopupBase.GetPopup(PopupUINo.GambleDirectionPopup);
                            popup1.OpenDirection(GambleType.NoRetry, serverCreatureData[0]);
                            popup1.SetCloseAfterFunc(OpenPopup);
                        }
                        else if (shopData.buyCostType == ItemType.Cp)
                        {
                            CpGambleDirectionPopup popup1 = (CpGambleDirectionPopup)PopupBase.GetPopup(PopupUINo.CpGambleDirectionPopup);
                            if (0 < serverCreatureData.Count)
                            {
                                popup1.OpenDirection(serverCreatureData[0]);
                                popup1.SetCloseAfterFunc(OpenPopup);
                            }
                            else
                            {
                                popup1.OpenDirection((ItemType)msg.rewards[0].type, msg.rewards[0].value);
                                popup1.SetCloseAfterFunc(OpenPopup);
                            }
                        }
                        else
                        {
                            GambleDirectionPopup popup1 = (GambleDirectionPopup)PopupBase.GetPopup(PopupUINo.GambleDirectionPopup);
                            popup1.OpenDirection((GambleType)shopData.buyCostType, serverCreatureData[0]);
                            popup1.SetCloseAfterFunc(OpenPopup);
                        }
                    }
                }
            }

            // The balance matching the product's cost type is overwritten with the server value;
            // for example a gem-priced product sets gem to server_gem. CP purchases also refresh
            // AP and gold, and Gp purchases also refresh guild gold. Cost types not listed change
            // nothing here.
            switch (shopData.buyCostType)
            {
                case ItemType.Gem:
                    StorageUser.instance.gem = msg.server_gem;
                    break;
                case ItemType.Gold:
                    StorageUser.instance.gold = msg.server_gold;
                    break;
                case ItemType.Cp:
                    StorageUser.instance.actionPoint = msg.server_ap;
                    StorageUser.instance.creaturePoint = msg.server_cp;
                    StorageUser.instance.gold = msg.server_gold;
                    break;
                case ItemType.SweepTicket:
                    StorageUser.instance.sweep_ticket = msg.server_sweep_ticket;
                    break;
                case ItemType.Token:
                    StorageUser.instance.token = msg.server_token;
                    break;
                case ItemType.DC:
                    StorageUser.instance.crystal = msg.server_crystal;
                    break;
                case ItemType.AD:
                    StorageUser.instance.adventPoint = msg.server_advent_point;
                    break;
                case ItemType.GuildGold:
                    StorageUser.instance.guildData.guildGold = msg.server_guild_gold;
                    break;
                case ItemType.Gp:
                    StorageUser.instance.guildData.guildGold = msg.server_guild_gold;
                    StorageUser.instance.guildPoint = msg.server_guild_point;
                    break;
                case ItemType.RP:
                    StorageUser.instance.guildRaidPoint = msg.server_raid_point;
                    break;
                case ItemType.RetentionGem:
                    StorageUser.instance.gem = msg.server_gem;
                    _isRetentionEvent = false;
                    break;
                default:
                    break;
            }

            // For every product, the row's sold-out flag takes vip_purchase_result from the
            // response, and then every row redraws.
            data._isSoldOut = msg.vip_purchase_result;
            for (int i = 0; i < _simpleInfoList.Count; i++) _simpleInfoList[i].RefreshSimpleInfo();

            // 뽑기 & 상점 아이템 먹기에만 해당
            if (shopData.buyCostType != ItemType.Cash)
            {
                // For non-cash purchases the three free gacha countdowns in StorageUser are taken
                // from the response, truncated to int, and in the Contents scene the menu badges
                // refresh.
                StorageUser.instance.freeCpGachaTime = (int)msg.cp_free_gacha_remain_time;
                StorageUser.instance.freeGemGachaTime = (int)msg.gem_free_gacha_remain_time;
                StorageUser.instance.freeGemItemGachaTime = (int)msg.gem_free_item_gacha_remain_time;

                if (SceneChanger.curScene == SceneList.Contents) ContentsViewBase._tabView.MenuIconRefresh();

                // The guild main view refreshes only when it is the current view. This check reads
                // ContentsViewBase without a scene check.
                if (shopData.buyCostType == ItemType.Gp && ContentsViewBase.currentView.viewNo == ViewNo.GuildMain)
                {
                    GuildMainView mainView = (GuildMainView)ContentsViewBase.GetView(ViewNo.GuildMain);
                    mainView.Refresh();
                }
            }

            // Top bar and shop badges refresh only in the Contents scene. The main view's user
            // info also refreshes when StorageUser reports a VIP level-up.
            if (SceneChanger.curScene == SceneList.Contents)
            {
                ContentsViewBase._topUserInfo.RefreshData();
                ShopItemView view = (ShopItemView)ContentsViewBase.GetView(ViewNo.ShopItemView);
                view.RefreshNewIcon();
                if (StorageUser.instance.isVipLevelUp)
                {
                    MainUIView mainView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
                    mainView.RefreshUserInfo();
                }
            }
                
            // SetText runs after the balance sync, so the header shows the new amounts.
            SetText();

            // Follow-ups by product type. A retention gem resets the remaining monthly days from
            // tables, refreshes the main view buttons and reloads the package tab. An achievement
            // package fetches package state from the server and returns. Limited and substance
            // packages show a mail notice and reload the package tab.
            switch (shopData.item)
            {
                case ItemType.RetentionGem:
                    {
                        StorageUser.instance.gem = msg.server_gem;
                        _isRetentionEvent = false;
                        StorageUser.instance.remainMonthlyItemDays = TableRetentionItem.GetRetentionDay(TableInitData.GetMonthlyRewardNo(1));
                        if(SceneChanger.curScene == SceneList.Contents)
                        {
                            ContentsViewBase._topUserInfo.RefreshData();
                            MainUIView mainView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
                            mainView.RefreshDailyGemButton();
                            mainView.RefreshLeftButton();
                        }
                        // _tabTypePrev is reset because the package tab is already current, and
                        // OpenPackage would otherwise return without reloading.
                        _tabTypePrev = TabType.NONE;
                        OpenPackage();
                        break;
                    }
                case ItemType.AchievePackageItem:
                    {
                        SendBuyPackage();
                        return;
                    }
                case ItemType.LimitedPackageItem:
                case ItemType.SubstancePackageItem:
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("Title_PurchasedItem", "Cont_PurchasePackageMail", false);
                        _tabTypePrev = TabType.NONE;
                        OpenPackage();
                        break;
                    }
                default:
                    {
                        // A guild gift paid in guild gold that returns no rewards shows a notice
                        // whose close reloads the guild shop through SendGuildMasterShopInfo.
                        if(shopData.shopEventGroup == ProductType.GuildGift 
                            && shopData.buyCostType == ItemType.GuildGold && msg.rewards.Count == 0)
                        {
                            // 길드보스 사용금지 상점. 길드마스터만 구매 가능해서 별도로 처리.
                            GlobalSystemPopup.OpenPopup();
                            GlobalSystemPopup.SetPopup("Title_PurchasedItem", "Cont_PurchasedItem", false);
                            GlobalSystemPopup.SetCloseAfterFunc(SendGuildMasterShopInfo);
                        }
                        break;
                    }
            }
        }
        #region 패키지 보상 지급
        void SendBuyPackage()
        {
            // Requests achievement package state. The response rebuilds StorageUser's package
            // lists and reloads the package tab.
            creatures.Request request = new creatures.Request();
            request.serial = 1;
            SendGameServer(creatures.C2S_Command.GET_ACHIEVE_PACKAGE, request, ResponseAttainmentPackageData, false);
        }

        void ResponseAttainmentPackageData(creatures.Response msg)
        {

            //기존에 구매했던 데이터 날림
            StorageUser.instance.rankupPackageDataList.Clear();
            // Both package lists are emptied first, so the response fully replaces them.
            // package_type 1 goes to the rankup list, 2 to the adventure list, and other types are
            // dropped.
            StorageUser.instance.adventurePackageDataList.Clear();
            for (int i = 0; i < msg.buy_package_info.Count; i++)
            {
                if (msg.buy_package_info[i].package_type == 1) //상승 패키지
                {
                    StorageUser.instance.rankupPackageDataList.Add(msg.buy_package_info[i]);
                }
                else if (msg.buy_package_info[i].package_type == 2) //모험 패키지
                {
                    StorageUser.instance.adventurePackageDataList.Add(msg.buy_package_info[i]);
                }
            }
            GlobalSystemPopup.OpenPopup();
            GlobalSystemPopup.SetPopup("Title_PurchasedItem", "Cont_PurchasedItem", false);

            // _tabTypePrev is reset so OpenPackage rebuilds the tab that is already current.
            _tabTypePrev = TabType.NONE;
            OpenPackage();
        }
        #endregion

        #endregion

        #region Server

        void SendPackageShopList()
        {
            // Requests limited package info. ResponsePackageShopList then builds the package tab.
            creatures.Request message = new creatures.Request();
            message.serial = 1;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_LIMITED_PACKAGE_INFO, message, ResponsePackageShopList, true, NorreNor.EncryptionMode.kNone);
        }

        public void ResponsePackageShopList(creatures.Response msg)
        {
            // Server packages come first, then every table package product. Four nation-specific
            // products carry extra state: the monthly ticket with its remaining days, the growth
            // and adventure packages with their purchase event flags, and the substance package
            // only while its event is enabled. PackageSort then orders the combined list.
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < msg.shop_items.Count; i++)
            {
                //일반상품은 소모성만 나옴 일시불 X
                ShopItemData data = new ShopItemData(msg.shop_items[i].shop_data_id, msg.shop_items[i].sold_out, msg.shop_items[i].event_id, msg.shop_items[i].product_name, msg.shop_items[i].url, msg.shop_items[i].reward_list);
                itemList.Add(data);
            }

            int monthlyTicketItemNo = -1;
            int grownUpPackageNo = -1;
            int adventurePackageNo = -1;
            int substancePackageNo = -1;
            // Nations not in this switch keep -1 for all four numbers, so their table products
            // become plain rows, unless a product number is -1.
            switch (CreaturesConfig.serviceNation)
            {
                case ServiceNations.KOR:
                    monthlyTicketItemNo = TableInitCost.GetKorGoogleMonthlyTicketItemNo(1);
                    grownUpPackageNo = TableInitCost.GetKorGoogleGrownUpPackageNo(1);
                    adventurePackageNo = TableInitCost.GetKorGoogleAdventurePackageNo(1);
                    substancePackageNo = TableInitCost.GetKorGoogleSubstancePackageNo(1);
                    break;
                case ServiceNations.PG:
                    monthlyTicketItemNo = TableInitCost.GetPGMonthlyTicketItemNo(1);
                    grownUpPackageNo = TableInitCost.GetPgGrownUpPackageNo(1);
                    adventurePackageNo = TableInitCost.GetPgAdventurePackageNo(1);
                    substancePackageNo = TableInitCost.GetPgSubstancePackageNo(1);
                    break;
                case ServiceNations.MJ:
                    monthlyTicketItemNo = TableInitCost.GetMjMonthlyTicketItemNo(1);
                    grownUpPackageNo = TableInitCost.GetMjGrownUpPackageNo(1);
                    adventurePackageNo = TableInitCost.GetMjAdventurePackageNo(1);
                    substancePackageNo = TableInitCost.GetMjSubstancePackageNo(1);
                    break;
                case ServiceNations.GODLIKE:
                    monthlyTicketItemNo = TableInitCost.GetGlMonthlyTicketItemNo(1);
                    grownUpPackageNo = TableInitCost.GetGlGrownUpPackageNo(1);
                    adventurePackageNo = TableInitCost.GetGlAdventurePackageNo(1);
                    substancePackageNo = TableInitCost.GetGlSubstancePackageNo(1);
                    break;
            }

            ShopCategory primiumShopShopCategory = ShopCategory.PackageShop;
            List<int> productList = TableShopMain.GetProductNoList((int)primiumShopShopCategory);
            for (int i = 0; i < productList.Count; i++)
            {
                if (monthlyTicketItemNo == productList[i])
                {
                    ShopItemData data = new ShopItemData(productList[i], 0, StorageUser.instance.remainMonthlyItemDays);
                    itemList.Add(data);
                }
                else if (grownUpPackageNo == productList[i])
                {
                    ShopItemData data = new ShopItemData(productList[i], 0, NewMarkInfo.instance.IsEnableEvent(NM_CATEGORY.EVENT_PACKAGE_BUY_RANKUP));
                    itemList.Add(data);
                }
                else if (adventurePackageNo == productList[i])
                {
                    ShopItemData data = new ShopItemData(productList[i], 0, NewMarkInfo.instance.IsEnableEvent(NM_CATEGORY.EVENT_PACKAGE_BUY_ADVENT));
                    itemList.Add(data);
                }
                else if (substancePackageNo == productList[i])
                {
                    if (NewMarkInfo.instance.IsEnableEvent(NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE))
                    {
                        ShopItemData data = new ShopItemData(productList[i], 0, StorageUser.instance.isPurchasedSubstancePackage);
                        itemList.Add(data);
                    }
                }
                else
                {
                    ShopItemData data = new ShopItemData(productList[i], 0);
                    itemList.Add(data);
                }
            }

            itemList.Sort(new PackageSort());
            SetPackageList(itemList);
        }

        void SendGetEventList()
        {
            creatures.Request message = new creatures.Request();
            message.serial = 1;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_SHOP_ITEMS, message, ResponseEventShopItemList, true, NorreNor.EncryptionMode.kNone);
        }

        public void ResponseEventShopItemList(creatures.Response msg)
        {
            // An empty event list shows the no-data panel and still rebuilds the list with no
            // items. SetText has already run for this tab, so the panel stays visible.
            if (msg.shop_items.Count == 0) SetNodata(true, "Title_EventShop", "Cont_NotSetEventGacha");
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < msg.shop_items.Count; i++)
            {
                ShopItemData data = new ShopItemData(msg.shop_items[i].shop_data_id, false, msg.shop_items[i].end_time, 0);    // 각 재화 구매 가격 데이터 가져오기
                itemList.Add(data);
            }
            SetChargeList(itemList);
        }

        void SendSpecialBoxList()
        {
            creatures.Request message = new creatures.Request();
            message.serial = 1;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_SPECIAL_BOX_SHOP, message, ResponseSpecialBoxList, true, NorreNor.EncryptionMode.kNone);
        }

        public void ResponseSpecialBoxList(creatures.Response msg)
        {
            // An empty special box list shows its own no-data texts. Each row keeps the server's
            // sold-out state, end time, price, event id and reward list.
            if (msg.shop_items.Count == 0) SetNodata(true, "NoList_SpecialBox", "NoList_SpecialBoxDescription");
            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < msg.shop_items.Count; i++)
            {
                ShopItemData data = new ShopItemData(msg.shop_items[i].shop_data_id, msg.shop_items[i].sold_out, msg.shop_items[i].end_time, msg.shop_items[i].price, msg.shop_items[i].event_id, msg.shop_items[i].reward_list);
                itemList.Add(data);
            }
            SetChargeList(itemList);
        }

        void SendGetVipList()
        {
            creatures.Request message = new creatures.Request();
            message.serial = 1;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_VIP_SHOP_ITEMS, message, ResponseVipShopItemList, true, NorreNor.EncryptionMode.kNone);
        }

        public void ResponseVipShopItemList(creatures.Response msg)
        {
            // A null list returns before the refresh button is shown and before any rows are
            // rebuilt, so the previous rows stay on screen.
            if(msg.shop_items == null)
            {
                // 이미 구매된 상품이 vip 상점에서 제외되면서 발생하는 오류 예외처리
                return;
            }

            // This is the only place the VIP refresh button is made visible.
            _vipRefreshButton.gameObject.SetActive(true);

            List<ShopItemData> itemList = new List<ShopItemData>();
            for (int i = 0; i < msg.shop_items.Count; i++)
            {
                ShopItemData data = new ShopItemData(msg.shop_items[i].shop_data_id, msg.shop_items[i].sold_out, 0, 0, true);    // vip 가격 상품일 경우 상품번호로 현재가격 가져오기
                itemList.Add(data);
            }
            SetChargeList(itemList);
        }
        void SendGetGachaList()
        {
            creatures.Request message = new creatures.Request();
            message.serial = 1;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_GACHA_LIST, message, ResponseGetGachaList, true, NorreNor.EncryptionMode.kNone);
        }

        /// <summary>
        /// Builds the gacha rows, then sets the free-pull display for the current tab. The row
        /// whose table number equals the tab's configured free index (gem creature on Tab_1, gem
        /// item on Tab_2, CP on Tab_3) shows the free text or a countdown, and every other row
        /// hides its timer. The foreach casts every row to ShopGembleSimpleInfo, the row type
        /// SetGachaList creates.
        /// </summary>
        void ResponseGetGachaList(creatures.Response msg)
        {
            List<creatures.Response.ShopItem> gacha_item = msg.shop_items;
            SetGachaList(_tableShoplist, gacha_item);
            if (_tabType == TabType.Tab_1)
            {
                // For example a remaining time of 0 shows the free text and sets m_bGemFreeCheck,
                // while 300 starts a countdown from 300 and clears the flag. This response
                // schedules no push; only ReponseBuyItem does.
                if (msg.gem_free_gacha_remain_time <= 0)
                {
                    foreach (ShopGembleSimpleInfo item in _simpleInfoList)
                    {
                        if (item.TableShopData.no == TableInitData.GetFreeGemCreatureGachaIndex(1))
                        {
                            item.FreeTextOn();
                            item.FreeText01(false);
                            item.FreeGemTime.gameObject.SetActive(true);
                            m_bGemFreeCheck = true;
                        }
                        else
                        {
                            item.FreeGemTime.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    foreach (ShopGembleSimpleInfo item in _simpleInfoList)
                    {
                        if (item.TableShopData.no == TableInitData.GetFreeGemCreatureGachaIndex(1))
                        {
                            item.FreeText01(true);
                            item.FreeGemTimeValue = msg.gem_free_gacha_remain_time;
                            item.FreeGemTime.gameObject.SetActive(true);
                            m_bGemFreeCheck = false;
                        }
                        else
                        {
                            item.FreeGemTime.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else if (_tabType == TabType.Tab_2)
            {
                if (msg.gem_free_item_gacha_remain_time <= 0)
                {
                    foreach (ShopGembleSimpleInfo item in _simpleInfoList)
                    {
                        if (item.TableShopData.no == TableInitData.GetFreeGemItemGachaIndex(1))
                        {
                            item.FreeTextOn();
                            item.FreeText01(false);
                            item.FreeGemTime.gameObject.SetActive(true);
                            m_bGemFreeItemCheck = true;
                        }
                        else
                        {
                            item.FreeGemTime.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    foreach (ShopGembleSimpleInfo item in _simpleInfoList)
                    {
                        if (item.TableShopData.no == TableInitData.GetFreeGemItemGachaIndex(1))
                        {
                            item.FreeText01(true);
                            item.FreeGemTimeValue = msg.gem_free_item_gacha_remain_time;
                            item.FreeGemTime.gameObject.SetActive(true);
                            m_bGemFreeItemCheck = false;
                        }
                        else
                        {
                            item.FreeGemTime.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else if (_tabType == TabType.Tab_3)
            {
                if (msg.cp_free_gacha_remain_time <= 0)
                {
                    foreach (ShopGembleSimpleInfo item in _simpleInfoList)
                    {
                        if (item.TableShopData.no == TableInitData.GetFreeCpGachaIndex(1))
                        {
                            item.FreeTextOn();
                            item.FreeText01(false);
                            item.FreeGemTime.gameObject.SetActive(true);
                            m_bCpFreeCheck = true;
                        }
                        else
                        {
                            item.FreeGemTime.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    foreach (ShopGembleSimpleInfo item in _simpleInfoList)
                    {
                        if (item.TableShopData.no == TableInitData.GetFreeCpGachaIndex(1))
                        {
                            item.FreeText01(true);
                            item.FreeGemTimeValue = msg.cp_free_gacha_remain_time;
                            item.FreeGemTime.gameObject.SetActive(true);
                            m_bCpFreeCheck = false;
                        }
                        else
                        {
                            item.FreeGemTime.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        void SendStoryModeShopList()
        {
            creatures.Request message = new creatures.Request();
            message.serial = 1;
            // Requests the hard mode shop list for both story tabs. The response stores the items
            // through SetStoryListItem, which opens the current tab.
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_HARD_MODE_SHOP, message, ResponseStoryModeShopList, true, NorreNor.EncryptionMode.kNone);
        }

        void ResponseStoryModeShopList(creatures.Response msg)
        {
            SetStoryListItem(msg);
        }

        void SendAdventShopList()
        {
            creatures.Request message = new creatures.Request();
            message.serial = 1;
            // Requests the advent server list. The response stores the items and opens the second
            // advent tab.
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_ADVENT_SHOP, message, ResponseAdventShopList, true, NorreNor.EncryptionMode.kNone);
        }

        void ResponseAdventShopList(creatures.Response msg)
        {
            SetAdventListItem(msg);
        }

        void SendGuildShopList()
        {
            creatures.Request message = new creatures.Request();
            message.serial = 1;
            // Requests the guild shop list, which also carries the master shop data.
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_GUILD_SHOP, message, ResponseGuildShopList, true, NorreNor.EncryptionMode.kNone);
        }

        void ResponseGuildShopList(creatures.Response msg)
        {
            // Master shop data is stored before the lists are built, so OpenMasterShop reads the
            // current counts.
            StorageUser.instance.guildData.SetMasterShop(msg.my_guild_info); // 길드마스터 상점 정보 저장
            SetGuildListItem(msg);
        }

        /// <summary>
        /// 길드보스 금지상점 구매 후 갱신용 예외 처리
        /// </summary>
        void SendGuildMasterShopInfo()
        {
            // Same request as SendGuildShopList, but answered by ResponseGuildInfo, which forces
            // the current guild tab to rebuild.
            creatures.Request message = new creatures.Request();
            message.serial = 1;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_GUILD_SHOP, message, ResponseGuildInfo, true, NorreNor.EncryptionMode.kNone);
        }

        void ResponseGuildInfo(creatures.Response msg)
        {
            StorageUser.instance.guildData.SetMasterShop(msg.my_guild_info); // 길드마스터 상점 정보 저장
            // _tabTypePrev is reset so the current guild tab reloads with the fresh master shop
            // data instead of returning early.
            _tabTypePrev = TabType.NONE;
            SetGuildListItem(msg);
        }
        
        #endregion
    }
}
