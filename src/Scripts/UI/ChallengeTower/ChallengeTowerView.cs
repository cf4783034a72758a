/*
 * Runs the challenge tower floor screen for the dungeon number held in StorageDungeon.
 * OnInitialize binds part references and click handlers, and OpenView fills them with that
 * dungeon's boss, monsters, reward, rank, gold and buff data. Buff buttons add and remove entries
 * in StorageDungeon's user buff list, which StartGame later prices against the player's gold and
 * sends with the enter request. StartGame checks tries, inventory, gold, deck cost and duplicate
 * creatures, in that order, before sending the request. ResponseEnterTower stores the returned
 * dungeon data, then StartInGame fades the screen and changes scene after a short delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    public class ChallengeTowerView : ContentsViewBase
    {
        /// <summary>
        /// Indices passed to GetPart; each value selects one prefab part, and the portrait slot
        /// values 4 to 9 fill the six monster slots in order.
        /// </summary>
        private enum Parts
        {
            DeckPosition = 1,
            FloorLabel = 2,
            BossPortrait = 3,
            PotraitPos_01 = 4,
            PotraitPos_02 = 5,
            PotraitPos_03 = 6,
            PotraitPos_04 = 7,
            PotraitPos_05 = 8,
            PotraitPos_06 = 9,
            FloorInfo = 10,
            ClearRewardFirst = 11,
            ClearRewardRepeat = 12,
            BackgroundPosition = 13,
            UserBuffGroup = 14,
            BuffHelpButton = 15,
            StartButton = 16,
        }

        /// <summary>
        /// Each value is an index into the child list of the component type being fetched under
        /// FloorInfo; index 0 of the label list is not read here.
        /// </summary>
        private enum FloorInfoChildParts
        {
            FriendValue = 1,
            FloorTip = 2,
        }

        /// <summary>
        /// Each value indexes the child list of whichever type is fetched under the first-clear
        /// reward, so RewardCount indexes the UILabel list while CreatureIcon indexes the UISprite
        /// list.
        /// </summary>
        private enum RewardFirstChildParts
        {
            CreatureIcon = 0,
            Rarity = 1,
            MaxRarity = 2,
            ItemIcon = 3,
            RewardCount = 4,
            CheckIcon = 5,
        }

        /// <summary>
        /// Indices into the child lists under the repeat reward; the three rank backgrounds and the
        /// three gold labels are read from separate type lists.
        /// </summary>
        private enum RewardRepeatChildParts
        {
            RankBg01 = 1,
            RankBg02 = 2,
            RankBg03 = 3,
            GoldCount01 = 4,
            GoldCount02 = 5,
            GoldCount03 = 6,
        }

        /// <summary>
        /// GoldCost indexes the label list and CheckIcon the GameObject list under each buff
        /// button.
        /// </summary>
        private enum BuffChildParts
        {
            GoldCost = 0,
            CheckIcon = 1,
        }


        private CreatureDeck _deck;
        private UIButton _startButton;
        private UILabel _startLimit;
        private UILabel _floorLabel;
        private UISprite _bossPortrait;
        /// <summary>
        /// Six monster portrait slots, filled in OpenView from the distinct creatures of the
        /// dungeon's areas.
        /// </summary>
        private List<GameObject> _portraitPos = new List<GameObject>();
        /// <summary>
        /// Buff product numbers from the dungeon data, index-aligned with the four buff buttons, so
        /// button i selects _buffList[i].
        /// </summary>
        private List<int> _buffList = new List<int>();
        private Transform _backgroundPosition;
        private GameObject _towerBackground;
        private List<UIButton> _buffButtonList = new List<UIButton>();
        /// <summary>
        /// A check icon's active state records whether its buff is selected; BuffButtonClick reads
        /// it to decide between adding and removing.
        /// </summary>
        private List<GameObject> _buffCheckIconList = new List<GameObject>();
        private List<UILabel> _buffGoldCostList = new List<UILabel>();
        private UIButton _buffHelpButton;
        // 던전 정보
        private GameObject _floorInfo;
        private UILabel _friendValueLabel;
        private UILabel _floorTipLabel;
        // 유저 버프
        private GameObject _userBuffGroup;

        //클리어보상
        private GameObject _clearReward;
        private UISprite _rewardCreatureIcon;
        private UISprite _rewardRarity;
        private UISprite _rewardMaxRarity;
        private UISprite _rewardItemIcon;
        private UILabel _rewardCount;
        private GameObject _checkIcon;
        private GameObject _repeatReward;
        /// <summary>
        /// Three rank backgrounds; OpenView shows at most one, chosen by the cleared grade.
        /// </summary>
        private List<GameObject> _rankBgList = new List<GameObject>();
        private UILabel _goldCountBronze;
        private UILabel _goldCountSliver;
        private UILabel _goldCountGold;

        /// <summary>
        /// Reset to -1 on every OpenView and set only when the reward is a creature or creature
        /// item.
        /// </summary>
        private int _craetureIndex = -1;


        public override void OnInitialize()
        {
            _startButton = GetPart<UIButton>(Parts.StartButton);
            // This handler is cleared when the enter request is sent and re-added in
            // ResponseEnterTower only on error code 700.
            EventDelegate.Add(_startButton.onClick, StartGame);
            // The first label under the start button shows the remaining and maximum try counts
            // written by SetEnterButton.
            _startLimit = UI.GetUIChildList<UILabel>(_startButton.gameObject)[0];
            _floorLabel = GetPart<UILabel>(Parts.FloorLabel);
            _backgroundPosition = GetPart<Transform>(Parts.BackgroundPosition);
            _bossPortrait = GetPart<UISprite>(Parts.BossPortrait);
            _portraitPos.Clear();
            _portraitPos.Add(GetPart<GameObject>(Parts.PotraitPos_01));
            _portraitPos.Add(GetPart<GameObject>(Parts.PotraitPos_02));
            _portraitPos.Add(GetPart<GameObject>(Parts.PotraitPos_03));
            _portraitPos.Add(GetPart<GameObject>(Parts.PotraitPos_04));
            _portraitPos.Add(GetPart<GameObject>(Parts.PotraitPos_05));
            _portraitPos.Add(GetPart<GameObject>(Parts.PotraitPos_06));

            _floorInfo = GetPart<GameObject>(Parts.FloorInfo);
            // The child list is fetched per label; indices come from FloorInfoChildParts.
            _friendValueLabel = UI.GetUIChildList<UILabel>(_floorInfo)[(int)FloorInfoChildParts.FriendValue];
            _floorTipLabel = UI.GetUIChildList<UILabel>(_floorInfo)[(int)FloorInfoChildParts.FloorTip];
            
            // Clearing the shared buff list here and again in OpenView keeps earlier selections
            // from reaching a new enter request.
            GSingleton<StorageDungeon>.instance.userBuffList.Clear();

            _userBuffGroup = GetPart<GameObject>(Parts.UserBuffGroup);
            _buffButtonList.Clear();
            _buffCheckIconList.Clear();
            _buffGoldCostList.Clear();

            // Wires exactly four buff buttons; OpenView fills the same four indices and so needs
            // at least four entries in the dungeon buff list.
            for (int i = 0; i < 4; i++)
            {
                // The handler is bound by method name, so renaming BuffButtonClick breaks the
                // click; parameters[0] carries the button index, so the fourth button calls
                // BuffButtonClick(3).
                EventDelegate buffClick = new EventDelegate(this, "BuffButtonClick");
                buffClick.parameters[0].value = i;
                _buffButtonList.Add(UI.GetUIChildList<UIButton>(_userBuffGroup)[i]);
                _buffGoldCostList.Add(UI.GetUIChildList<UILabel>(_buffButtonList[i].gameObject)[(int)BuffChildParts.GoldCost]);
                _buffCheckIconList.Add(UI.GetUIChildList<GameObject>(_buffButtonList[i].gameObject)[(int)BuffChildParts.CheckIcon]);
                EventDelegate.Add(_buffButtonList[i].onClick, buffClick);
            }

            _buffHelpButton = GetPart<UIButton>(Parts.BuffHelpButton);
            EventDelegate.Add(_buffHelpButton.onClick, OpenBuffPopup);

            //클리어보상
            _clearReward = GetPart<GameObject>(Parts.ClearRewardFirst);
            _rewardCreatureIcon = UI.GetUIChildList<UISprite>(_clearReward)[(int)RewardFirstChildParts.CreatureIcon];
            _rewardRarity = UI.GetUIChildList<UISprite>(_clearReward)[(int)RewardFirstChildParts.Rarity];
            _rewardMaxRarity = UI.GetUIChildList<UISprite>(_clearReward)[(int)RewardFirstChildParts.MaxRarity];
            _rewardItemIcon = UI.GetUIChildList<UISprite>(_clearReward)[(int)RewardFirstChildParts.ItemIcon];
            _rewardCount = UI.GetUIChildList<UILabel>(_clearReward)[(int)RewardFirstChildParts.RewardCount];
            _checkIcon = UI.GetUIChildList<GameObject>(_clearReward)[(int)RewardFirstChildParts.CheckIcon];
            // Hidden until OpenView finds that the first reward was already gained.
            _checkIcon.SetActive(false);

            _repeatReward = GetPart<GameObject>(Parts.ClearRewardRepeat);
            _rankBgList.Clear();
            _rankBgList.Add(UI.GetUIChildList<GameObject>(_repeatReward)[(int)RewardRepeatChildParts.RankBg01]);
            _rankBgList.Add(UI.GetUIChildList<GameObject>(_repeatReward)[(int)RewardRepeatChildParts.RankBg02]);
            _rankBgList.Add(UI.GetUIChildList<GameObject>(_repeatReward)[(int)RewardRepeatChildParts.RankBg03]);
            _goldCountBronze = UI.GetUIChildList<UILabel>(_repeatReward)[(int)RewardRepeatChildParts.GoldCount01];
            _goldCountSliver = UI.GetUIChildList<UILabel>(_repeatReward)[(int)RewardRepeatChildParts.GoldCount02];
            _goldCountGold = UI.GetUIChildList<UILabel>(_repeatReward)[(int)RewardRepeatChildParts.GoldCount03];

            // Only for this service nation, the first-reward label under part 0 is shrunk to fit a
            // 110 by 14 rect and moved to y -90.
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                Transform tf = GetPart<Transform>(0);
                UILabel label = tf.FindChild("label_FirstReward").GetComponent<UILabel>();
                label.overflowMethod = UILabel.Overflow.ShrinkContent;
                label.SetRect(0, 0, 110, 14);
                label.transform.localPosition = new Vector3(0,-90,0);
            }

           
        }

        public override void OpenView()
        {
            base.OpenView();
            // Cleared first so a non-creature reward leaves -1 instead of the previous floor's
            // creature number.
            _craetureIndex = -1;

            DungeonSimpleData dungeonData = new DungeonSimpleData(GSingleton<StorageDungeon>.instance.currentDungeonNo);

            // The creature deck is attached under the deck position part and kept in _deck for
            // DeckOn and DeckOff.
            _deck = AddAttachUI(AttachUINo.CreatureDeck, GetPart<Transform>(Parts.DeckPosition)) as CreatureDeck;

            // The boss is the first creature of the first last-area entry.
            int lastAreaNo = dungeonData.dungeonData.lastAreaNoList[0];
            List<int> creatureNoList = TableArea.GetCreatureNoList(lastAreaNo);
            Util.ATLAS.ChangeAtlasWithSprite(_bossPortrait, TableCreature.GetIngamePotraitAtlasName(creatureNoList[0]), TableCreature.GetInGamePortraitName(creatureNoList[0]));

            // 츨몰몬스터
            List<int> dungeonCreatureNoList = new List<int>();
            // Gathers creatures from every area, keeping only the first appearance; areas holding
            // [10, 11] and [11, 12] give 10, 11, 12.
            foreach (int no in dungeonData.dungeonData.areaNoList)
            {
                List<int> list = TableArea.GetCreatureNoList(no);
                foreach (int creature in list)
                {
                    if (false == dungeonCreatureNoList.Contains(creature))
                        dungeonCreatureNoList.Add(creature);
                }
            }

            // Each slot is emptied first so portraits from an earlier opening are removed; with
            // three creatures, slots 0 to 2 get portraits and slots 3 to 5 stay empty, and
            // creatures beyond the sixth are not shown.
            for (int i = 0; _portraitPos.Count > i; ++i)
            {
                UI.RemoveAllChildObject(_portraitPos[i]);

                if (i < dungeonCreatureNoList.Count)
                {
                    IconPortrait potrait = ResourceLoader.CreatePrefab("UI", "Portrait", _portraitPos[i].transform).GetComponent<IconPortrait>();
                    potrait.SetPortraitFromTableIndex(dungeonCreatureNoList[i], -1);
                }
            }

            // Starts from a fresh instance so the later grade and first-reward checks have an
            // object to read when no entered-tower entry matches this dungeon.
            Response.ChallengeTowerInfo info = new Response.ChallengeTowerInfo();
            foreach (Response.ChallengeTowerInfo chaInfo in GSingleton<StorageUser>.instance.enterTowerInfoList)
            {
                if (dungeonData.dungeonData.no == chaInfo.challenge_tower_dungeon_id)
                {
                    info = chaInfo;
                    break;
                }
            }

            // All rank backgrounds are hidden first so at most one is visible after the grade
            // check.
            foreach (var rankbg in _rankBgList)
            {
                rankbg.SetActive(false);
            }

         
            if(ChallengeTowerClearGradeType.NONE != info.challenge_tower_clear_grade)
            {
                // Grade values map to list positions by subtracting one: a grade whose integer
                // value is 2 shows _rankBgList[1]; values outside 1 to 3 fall outside the
                // three-entry list.
                _rankBgList[(int)info.challenge_tower_clear_grade-1].SetActive(true);
            }
          
            _goldCountGold.text = dungeonData.dungeonData.goldGradeGold.ToString();
            _goldCountSliver.text = dungeonData.dungeonData.silverGradeGold.ToString();
            _goldCountBronze.text = dungeonData.dungeonData.bronzeGradeGold.ToString();

            // Refreshes the try-count label and enables or disables the start button for the
            // current counts.
            SetEnterButton();
            // 던전명
            _floorLabel.text = Util.Localize.GetLocalizeText("ChallengeTowerFloor", dungeonData.dungeonData.dungeonName);

            // 배경 붙이기
            if (null != _towerBackground)
            {
                // The previous floor's background is destroyed so backgrounds do not stack when
                // the view is opened again.
                Destroy(_towerBackground);
            }
            _towerBackground = ResourceLoader.CreatePrefab("UI/", dungeonData.dungeonData.fieldIllustImg + ".prefab", _backgroundPosition);

            // 추천 버프
            _buffList = dungeonData.dungeonData.dungeonBuffList;

            // 던전 설명
            _floorTipLabel.text = dungeonData.dungeonData.dungeonDescription;

            //유저버프 초기화
            GSingleton<StorageDungeon>.instance.userBuffList.Clear();

            // 보상 및 시작제한
            ItemType rewardItemType = TableChallengeTowerRewardSet.GetChTwItemTypeByOrder(GSingleton<StorageUser>.instance.towerRewardIndex, UI.ToInt(dungeonData.dungeonData.dungeonName) - 1);
            // The dungeon name, converted to an integer and reduced by one, is the order index
            // within the player's reward set; a name converting to 5 reads order 4.
            int rewardItemNo = TableChallengeTowerRewardSet.GetChTwItemNoByOrder(GSingleton<StorageUser>.instance.towerRewardIndex, UI.ToInt(dungeonData.dungeonData.dungeonName) - 1);
            string rewarditemAmount = TableChallengeTowerRewardSet.GetChTwItemAmountByOrder(GSingleton<StorageUser>.instance.towerRewardIndex, UI.ToInt(dungeonData.dungeonData.dungeonName) - 1).ToString();

            // Also hides every buff check icon, matching the user buff list that was just cleared.
            for (int i = 0; i < 4; ++i)
            {
                //보상버프 오픈
                _buffButtonList[i].GetComponent<UISprite>().spriteName = TableShop.GetProductImage(_buffList[i]);
                _buffGoldCostList[i].text = TableShop.GetBuyCostAmount(_buffList[i]).ToString();
                _buffCheckIconList[i].SetActive(false);
            }

            // Creatures and creature items show the portrait with rarity frames; every other type
            // shows an icon and a count instead.
            if (rewardItemType == ItemType.Creature)
            {
                _rewardItemIcon.gameObject.SetActive(false);
                _rewardCount.gameObject.SetActive(false);
                _rewardCreatureIcon.gameObject.SetActive(true);
                _rewardRarity.gameObject.SetActive(true);
                _rewardMaxRarity.gameObject.SetActive(true);
                _craetureIndex = rewardItemNo;
                Util.ATLAS.SetCreaturePortraitImage(rewardItemNo, _rewardCreatureIcon, _rewardRarity, _rewardMaxRarity);
            }
            else if (rewardItemType == ItemType.CreatureItem)
            {
                _rewardItemIcon.gameObject.SetActive(false);
                _rewardCount.gameObject.SetActive(false);
                _rewardCreatureIcon.gameObject.SetActive(true);
                _rewardRarity.gameObject.SetActive(true);
                _rewardMaxRarity.gameObject.SetActive(true);
                _craetureIndex = rewardItemNo;
                Util.ATLAS.SetItemPortraitImage(rewardItemNo, _rewardCreatureIcon, _rewardRarity, _rewardMaxRarity);
            }
            else if (rewardItemType == ItemType.GachaTicket ||
                    rewardItemType == ItemType.ItemGachaTicket)
            {
                _rewardItemIcon.gameObject.SetActive(true);
                _rewardCount.gameObject.SetActive(true);
                _rewardCreatureIcon.gameObject.SetActive(false);
                _rewardRarity.gameObject.SetActive(false);
                _rewardMaxRarity.gameObject.SetActive(false);
                // Ticket rewards take their icon from the shop product image, other item types
                // from the item type's sprite.
                _rewardItemIcon.spriteName = TableShop.GetProductImage(rewardItemNo);
                _rewardCount.text = Util.Text.StringFormat("x", rewarditemAmount);
            }
            else
            {
                _rewardItemIcon.gameObject.SetActive(true);
                _rewardCount.gameObject.SetActive(true);
                _rewardCreatureIcon.gameObject.SetActive(false);
                _rewardRarity.gameObject.SetActive(false);
                _rewardMaxRarity.gameObject.SetActive(false);
                _rewardItemIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(rewardItemType);
                _rewardCount.text = Util.Text.StringFormat("x", rewarditemAmount);
            }

            // The check mark shows whether the first-clear reward was already gained for this
            // floor.
            if (info.gain_first_reward)
                _checkIcon.SetActive(true);
            else
                _checkIcon.SetActive(false);
        }

        private void SetEnterButton()
        {
            // The maximum is the base try count plus the VIP addition; with base 3 and VIP 2 the
            // maximum is 5, so 2 entries show 3 of 5 remaining.
            int maxCount = TableInitData.GetChTwTryCount(1) + TableVipBenefit.GetVipChTwCountAdd(GSingleton<StorageUser>.instance.vipLevel);
            _startLimit.text = Util.Localize.GetLocalizeText("ChTw_NowTryCount", maxCount - GSingleton<StorageUser>.instance.towerEnterCount ,maxCount);
            // 참여가능회수 체크
            if (maxCount <= GSingleton<StorageUser>.instance.towerEnterCount)
            {
                _startButton.isEnabled = false;
            }
            else
            {
                _startButton.isEnabled = true;
            }

        }

        /// <summary>
        /// Called with a server response; shows the challenge tower friend count from the message
        /// beside the player's stored friend count.
        /// </summary>
        public void SetFriend(Response msg)
        {
            _friendValueLabel.text = Util.Localize.GetLocalizeText("Cont_ChTw_FriendsCount", msg.challenge_tower_frined_count, GSingleton<StorageUser>.instance.friend_count);
        }


        // 게임 시작
        private void StartGame()
        {
            // Recomputes the same maximum as SetEnterButton, so a click that arrives while the
            // limit is reached is still refused.
            DungeonSimpleData dungeonData = new DungeonSimpleData(GSingleton<StorageDungeon>.instance.currentDungeonNo);

            // 남은 참여 가능 횟수 < 0
            if (GSingleton<StorageUser>.instance.towerEnterCount >=
                TableInitData.GetChTwTryCount(1) + TableVipBenefit.GetVipChTwCountAdd(GSingleton<StorageUser>.instance.vipLevel))
            {
                // 재충전 횟수가 (재충전 쿨타임 / VIP 구매 횟수) - 구매한 횟수가 0보다 크다.
                if (TableVipBenefit.GetVipChTwCountRecharge(GSingleton<StorageUser>.instance.vipLevel) - GSingleton<StorageUser>.instance.towerEnterBuyCount > 0)
                {
                    // 재충전 횟수 가변
                    string contents = Util.Localize.GetLocalizeText("Cont_NotEnoughTryCountVip", TableShop.GetBuyCostAmount(TableInitCost.GetChTwTryCountRecharge(1)));
                    // Offers a paid recharge only while bought recharges are below the VIP
                    // recharge allowance; confirming runs EnterReCount.
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution", contents, true);
                    GlobalSystemPopup.SetConfirmationFunc(EnterReCount);
                    return;
                }
                else
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughTryCount", false);
                    return;
                }
            }



            // 인벤 초과 체크
            if (GSingleton<StorageUser>.instance.IsInvenOver())
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_OverInven", "Cont_OverInven", true);
                // Confirming the inventory warning opens the creature inventory.
                GlobalSystemPopup.SetConfirmationFunc(EnterCreatureInven);
                return;
            }

            // 선택한 버프의 합이 보유 코인 금액보다 큰지 체그
            if (0 < GSingleton<StorageDungeon>.instance.userBuffList.Count)
            {
                // Sums the shop price of each selected buff; selecting buffs costing 100 and 250
                // gives 350, compared against the player's gold.
                int buffGold = 0;
                // 구매가격합
                for (int i = 0; i < GSingleton<StorageDungeon>.instance.userBuffList.Count; i++)
                {
                    buffGold = buffGold + TableShop.GetBuyCostAmount(GSingleton<StorageDungeon>.instance.userBuffList[i]);
                }

                // 골드 부족
                if (buffGold > GSingleton<StorageUser>.instance.gold)
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
                    GlobalSystemPopup.SetConfirmationFunc(EnterChargeShop);
                    return;
                }
            }

            // 덱 코스트 초과
            if (FormationDeck.current.IsCostOverCheck())
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CostOver", false);
                return;
            }

            // 중복 체크
            if (FormationDeck.current.IsDuplicationCheckForGameStart())
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_DuplicationCreature", false);
                return;
            }

            // 지역번호 기억
            GSingleton<StorageDungeon>.instance.currentRegionNo = TableInitData.GetStartChallengeTowerRegionNo(1);

            creatures.Request req = new creatures.Request();

            req.challenge_tower_info = new creatures.Request.ChallengeTower();
            req.challenge_tower_info.dungeon_id = GSingleton<StorageDungeon>.instance.currentDungeonNo;
            req.challenge_tower_info.region_id = TableInitData.GetStartChallengeTowerRegionNo(1);
            req.challenge_tower_info.dungeon_type = (int)TableRegion.GetType(TableInitData.GetStartChallengeTowerRegionNo(1));
            // 버프 리스트 업데이트
            req.user_buff_list = GSingleton<StorageDungeon>.instance.userBuffList;

            // 크리처 데이터 셋팅
            if (req.read_data == null)
                req.read_data = new System.Collections.Generic.List<creatures.Request.ReadData>();

            FormationDeck currentDeck = FormationDeck.current;
            CreatureData creatureData = null;
            // Walks formation values from Leader up to integer 4; empty slots are skipped, so
            // read_data holds only occupied positions.
            for (Formation i = Formation.Leader; (int)i < 4; ++i)
            {
                creatureData = currentDeck.GetCreatureData(i);
                creatures.Request.ReadData readData = new creatures.Request.ReadData();
                if (creatureData == null)
                {
                    continue;
                }
                Util.GameContents.SetHackingCheckData(creatureData, readData, false);
                req.read_data.Add(readData);
            }

            SendGameServer(creatures.C2S_Command.ENTER_CHALLENGE_TOWER, req, ResponseEnterTower, false);
            // Clearing the click handlers blocks a second enter request while this one is pending.
            _startButton.onClick.Clear();
        }

        private void ResponseEnterTower(Response msg)
        {
            // Error code 700 shows the hack-warning popup and restores the start handler so the
            // player can try again.
            if (msg.error_code == 700)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_DetectHackWarning", "Cont_EnterChallengeTowerHack", false);
                EventDelegate.Add(_startButton.onClick, StartGame);
                return;
            }

            StorageDungeon stgDungeon = GSingleton<StorageDungeon>.instance;
            // 친구 리더 크리처
            if (msg.dungeon_info.friend_leader_creature != null)
            {
                // The friend leader is stored only when the response includes one.
                stgDungeon.friendCreature = new CreatureData(msg.dungeon_info.friend_leader_creature);
            }

            // 던전 정보
            stgDungeon.SetCurrentDungeonData(stgDungeon.currentRegionNo, stgDungeon.currentDungeonNo, msg.dungeon_info.area_data_ids, msg.dungeon_info.dropped_creature, msg.dungeon_info.dropped_item);

            // 말드라 업적 요구 던전 플레이 id 백업
            GSingleton<StorageDungeon>.instance.lastPlayChallengeTowerNo = GSingleton<StorageDungeon>.instance.currentDungeonNo;

            // 참여 회수 업데이트
            GSingleton<StorageUser>.instance.towerEnterCount++;

            // 0.5초뒤에 시작시킨다.
            Invoke("StartInGame", 0.5f);
        }

        /// <summary>
        /// Records the view, region and processor type for the dungeon scene before starting the
        /// fade coroutine.
        /// </summary>
        private void StartInGame()
        {
            // 마지막 보던 뷰 backup.
            GSingleton<StorageDungeon>.instance.lastViewNo = ViewNo.ChallengeTowerView;
            GSingleton<StorageDungeon>.instance.lastRegion = RegionType.ChallengeTower;
            GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.ChallengeTowerDungeon;
            StartCoroutine(GoToDungeonCoroutine());

        }

        //던전씬 이동 시 백그라운드에서 페이드 이펙트
        IEnumerator GoToDungeonCoroutine()
        {
            // Fades from transparent to opaque black over 0.1 seconds, waits 0.2 seconds, then
            // loads the dungeon scene.
            Color colFrom = new Color(0, 0, 0, 0);
            Color colTo = new Color(0, 0, 0, 1);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.1f);
            Directors._isFadeOut = true;
            yield return new WaitForSeconds(0.2f);
            SceneChanger.ChangeScene(SceneList.Dungeon);
        }

        // 버프 버튼
        private void BuffButtonClick(int buttonIndex)
        {
            // Toggles selection: an active check icon means selected, so a click clears the icon
            // and removes the buff number, otherwise shows it and adds the number; with duplicate
            // buff numbers, Remove takes out one occurrence.
            if (_buffCheckIconList[buttonIndex].activeSelf)
            {
                _buffCheckIconList[buttonIndex].SetActive(false);
                GSingleton<StorageDungeon>.instance.userBuffList.Remove(_buffList[buttonIndex]);
            }
            else
            {
                _buffCheckIconList[buttonIndex].SetActive(true);
                GSingleton<StorageDungeon>.instance.userBuffList.Add(_buffList[buttonIndex]);
            }
        }

        private void OpenBuffPopup()
        {
            BuffHelpPopup popup = PopupBase.GetPopup(PopupUINo.BuffHelpPopup) as BuffHelpPopup;
            popup.OpenPopup(true);
            // The help popup is filled for the current dungeon number.
            popup.SetPopup(GSingleton<StorageDungeon>.instance.currentDungeonNo);
        }

        private void EnterApBpShop()
        {
            ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.ApBp, true);
        }

        private void EnterChargeShop()
        {
            ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.GoldShop, true);
        }

        /// <summary>
        /// Buys the try-count recharge product; ResponseReCount handles the result.
        /// </summary>
        private void EnterReCount()
        {
            GSingleton<PurchaseManager>.instance.ProductBuy(TableInitCost.GetChTwTryCountRecharge(1), ResponseReCount);
        }

        private void ResponseReCount(Response msg)
        {
            // A nonzero error code is shown as the popup text and leaves counts unchanged.
            if (msg.error_code != 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", msg.error_code.ToString(), false);
                return;
            }

            GSingleton<StorageUser>.instance.gem = msg.server_gem;
            _topUserInfo.RefreshData(ItemType.Gem);

            // Both counts are taken from the server, and SetEnterButton then re-enables the start
            // button when tries remain.
            GSingleton<StorageUser>.instance.towerEnterCount = msg.challenge_tower_enter_count;
            GSingleton<StorageUser>.instance.towerEnterBuyCount = msg.challenge_tower_enter_count_buy_count;
            SetEnterButton();
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_Notice", "Cont_TryCountRechargingSuccess", true);
        }

        /// <summary>
        /// DeckOn and DeckOff do nothing until OpenView has attached the deck.
        /// </summary>
        public void DeckOn()
        {
            if (_deck != null)
            {
                _deck.gameObject.SetActive(true);
            }
        }

        public void DeckOff()
        {
            if (_deck != null)
            {
                _deck.gameObject.SetActive(false);
            }
        }
    }
}
