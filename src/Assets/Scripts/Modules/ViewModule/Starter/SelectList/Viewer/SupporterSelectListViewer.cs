using UnityEngine;

using creatures;

using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
    public class SupporterSelectListViewer : ListViewerBase
    {
        public enum Parts
        {
            /// <summary> START ボタン </summary>
            StartButton = 1,
            /// <summary> AP 消費量テキスト </summary>
            APCost,
            /// <summary> CreatureDeck の配置座標 </summary>
            DeckPos,

            BuffHelpButton,
            UserBuffGroup,

            OneSweepButton = 11,
            TenSweepButton,
            SweepTicketCount,
            SweepQuestionButton,

            DungeonMapImg = 21,
            DungeonName,
            DungeonElemental,
            DungeonAreaCount,
            StarGroup,
            ApperarList,
            DropList,

            RepetitionGroup = 30,
        }

        enum BuffChildParts
        {
            GoldCost = 0,
            CheckIcon,
        }

        enum RepetitionBattle
        {
            OneBattleButton,
            OneCostAP,

            RepetitionBattleButton = 10,
        }

        private const string ICON_ATLAS_NAME = "Launched_IconAtlas";

        private List<FriendSimpleData> _hireBotList = new List<FriendSimpleData>();
        private UIButton _startButton;
        private UILabel _costAP;
        private Transform _deckParent;
        private FriendSimpleData _selecetedData;
        private CreatureDeck _deck;

        private bool _isStart;

        private List<int> _buffList = new List<int>();
        private GameObject _userBuffGroup;
        private List<UIButton> _buffButtonList = new List<UIButton>();
        private List<GameObject> _buffCheckIconList = new List<GameObject>();
        private List<UILabel> _buffGoldCostList = new List<UILabel>();
        private UIButton _buffHelpButton;

        private UIButton _oneSweepButton;
        private UIButton _tenSweepButton;
        private UILabel _sweepTicketCount;
        private UIButton _sweepHelpButton;

        private UISprite _dungeonMapImg;
        private UILabel _dungeonName;
        private UISprite _dungeonElemental;
        private UILabel _dungeonAreaCount;
        private Dictionary<int, UISprite> _starGroup;
        private GameObject _appearCreatureList;
        private GameObject _dropCreatureList;

        private WaitForSeconds wfs_1 = new WaitForSeconds(1);

        // 反復戦闘用のUI
        private GameObject _repetitionGroup;
        private UIButton _oneBattleButton;
        private UILabel _oneCostAP;
        private UIButton _repetitionBattleButton;
        private GameObject _hotTimeIconGObj;
        private int _repetitionCount;

        public CreatureDeck deck
        {
            get{return _deck;}
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            
            SetSimpleInfoGap(53, 1);
            
            _startButton = GetPart<UIButton>(Parts.StartButton);
            EventDelegate.Add(_startButton.onClick, EnterDungeon);

            _costAP = GetPart<UILabel>(Parts.APCost);
            
            // デッキを表示する場所
            _deckParent = GetPart<Transform>(Parts.DeckPos);

            Dictionary<int, TableDummyFriendData> sheet = TableDummyFriend.GetSheet();
            foreach(var v in sheet.Values)
            {
                FriendSimpleData data = new FriendSimpleData(new Response.FriendInfo(){ leader_creature_data_id = v.leaderCreature, nickname = v.name, rank = GSingleton<StorageUser>.instance.rank, user_id = v.no }, true);
                data.isUser = false;
                _hireBotList.Add(data);
            }

            if(GSingleton<StorageUser>.instance.IsRepetitionBattle == false)
            {
                GSingleton<StorageDungeon>.instance.userBuffList.Clear();
            }

            //--------------------------- ユーザーバフUIの初期化 ---------------------------
            _userBuffGroup = GetPart<GameObject>(Parts.UserBuffGroup);
            _buffButtonList.Clear();
            _buffCheckIconList.Clear();
            _buffGoldCostList.Clear();

            for(int i = 0; i < 4; i++)
            {
                EventDelegate ed = new EventDelegate(this, "BuffButtonClick");
                ed.parameters[0].value = i;

                _buffButtonList.Add( UI.GetUIChildList<UIButton>(_userBuffGroup)[i] );
                _buffGoldCostList.Add( UI.GetUIChildList<UILabel>(_buffButtonList[i].gameObject)[(int)BuffChildParts.GoldCost] );
                _buffCheckIconList.Add( UI.GetUIChildList<GameObject>(_buffButtonList[i].gameObject)[(int)BuffChildParts.CheckIcon] );

                EventDelegate.Add(_buffButtonList[i].onClick, ed);
            }

            _buffHelpButton = GetPart<UIButton>(Parts.BuffHelpButton);
            EventDelegate.Add(_buffHelpButton.onClick, OpenBuffPopup);
            //--------------------------- ユーザーバフUIの初期化 ---------------------------

            _oneSweepButton = GetPart<UIButton>(Parts.OneSweepButton);
            EventDelegate.Add(_oneSweepButton.onClick, StartOneSweep);
            UI.GetUIChildList<UILabel>(_oneSweepButton.gameObject)[0].text = Util.Localize.GetLocalizeText("SweepTicketCount", 1);

            _tenSweepButton = GetPart<UIButton>(Parts.TenSweepButton);
            EventDelegate.Add(_tenSweepButton.onClick, StartTenSweep);
            UI.GetUIChildList<UILabel>(_tenSweepButton.gameObject)[0].text = Util.Localize.GetLocalizeText("SweepTicketCount", 10);

            _sweepTicketCount = GetPart<UILabel>(Parts.SweepTicketCount);

            _sweepHelpButton = GetPart<UIButton>(Parts.SweepQuestionButton);
            EventDelegate.Add(_sweepHelpButton.onClick, OpenSweepHelpPopup);

            _dungeonMapImg = GetPart<UISprite>(Parts.DungeonMapImg);
            _dungeonName = GetPart<UILabel>(Parts.DungeonName);
            _dungeonElemental = GetPart<UISprite>(Parts.DungeonElemental);
            _dungeonAreaCount = GetPart<UILabel>(Parts.DungeonAreaCount);
            _starGroup = UI.GetUIChildList<UISprite>( GetPart<GameObject>(Parts.StarGroup));
            _appearCreatureList = GetPart<GameObject>(Parts.ApperarList);
            _dropCreatureList = GetPart<GameObject>(Parts.DropList);

            // 反復戦闘用のUI
            _repetitionCount = -1;
            _repetitionGroup = GetPart<GameObject>(Parts.RepetitionGroup);

            _oneBattleButton = UI.GetUIChildList<UIButton>(_repetitionGroup)[(int)RepetitionBattle.OneBattleButton];
            _hotTimeIconGObj = UI.GetUIChildList<GameObject>(_oneBattleButton.gameObject)[0];
            _hotTimeIconGObj.SetActive(false);
            EventDelegate.Add(_oneBattleButton.onClick, EnterDungeon);
            _oneCostAP = UI.GetUIChildList<UILabel>(_repetitionGroup)[(int)RepetitionBattle.OneCostAP];

            _repetitionBattleButton = UI.GetUIChildList<UIButton>(_repetitionGroup)[(int)RepetitionBattle.RepetitionBattleButton];
            EventDelegate.Add(_repetitionBattleButton.onClick, RepetitionBattleCheckPopup);
        }

        public override void OpenView()
        {
            base.OpenView();

            GetFaceBookFriends();

            _selecetedData = null;

            _deck = (CreatureDeck)AddAttachUI(AttachUINo.CreatureDeck, _deckParent);

            int costAP = TableDungeon.GetReqAp( GSingleton<StorageDungeon>.instance.currentDungeonNo );

            if(costAP == 0)
            {
                _oneCostAP.text = _costAP.text = "Free";
            }
            else
            {
                int tempBonus = GSingleton<StorageDungeon>.instance.GetTotalBonusByType(EventBonusType.ApBonus, GSingleton<StorageDungeon>.instance.currentRegionNo);

                if(tempBonus > 0)
                {
                    float percent = tempBonus * 0.01f;
                    int bonusAp = Mathf.FloorToInt(costAP * percent);
                    costAP -= bonusAp;

                    StringBuilder sbr = new StringBuilder();
                    sbr.Append("[fed100]");
                    sbr.Append("x");
                    sbr.Append(costAP);

                    _oneCostAP.text = _costAP.text = sbr.ToString();

                    _hotTimeIconGObj.SetActive(true);
                }
                else
                {
                    _oneCostAP.text = _costAP.text = Util.Text.StringFormat("x", costAP.ToString());
                }
            }

            _buffList = TableDungeon.GetDungeonBuffList(GSingleton<StorageDungeon>.instance.currentDungeonNo);

            if(GSingleton<StorageUser>.instance.IsRepetitionBattle == false)
            {
                GSingleton<StorageDungeon>.instance.userBuffList.Clear();
            }

            //--------------------------- ユーザーバフUIの初期化 ---------------------------
            for(int i = 0; i < 4; i++)
            {
                _buffButtonList[i].GetComponent<UISprite>().spriteName = TableShop.GetProductImage(_buffList[i]);
                _buffGoldCostList[i].text = TableShop.GetBuyCostAmount(_buffList[i]).ToString();
                _buffCheckIconList[i].SetActive(false);

                if(GSingleton<StorageUser>.instance.IsRepetitionBattle
                    && GSingleton<StorageDungeon>.instance.userBuffList.Contains(_buffList[i]))
                {
                    _buffCheckIconList[i].SetActive(true);
                }
            }
            //--------------------------- ユーザーバフUIの初期化 ---------------------------

            int currentDungeonNo = GSingleton<StorageDungeon>.instance.currentDungeonNo;
            _dungeonMapImg.spriteName = UIFindFileName.GetDungeonMapIllust(TableDungeon.GetElemental(currentDungeonNo));
            _dungeonName.text = TableDungeon.GetDungeonName(currentDungeonNo);
            _dungeonElemental.spriteName = UIFindFileName.GetElementalIconFileName( TableDungeon.GetElemental(currentDungeonNo) );
            _dungeonAreaCount.text = TableDungeon.GetAreaCount(currentDungeonNo).ToString();

            _sweepTicketCount.text = Util.Text.StringFormat("x", GSingleton<StorageUser>.instance.sweep_ticket.ToString());

            if(TableRegion.GetType( GSingleton<StorageDungeon>.instance.currentRegionNo ) == RegionType.Advent)
            {
                GetPart<GameObject>(Parts.StarGroup).SetActive(false);
            }
            else
            {
                GetPart<GameObject>(Parts.StarGroup).SetActive(true);

                int startNum = 0;
                if(GSingleton<StorageUser>.instance.starCountList.ContainsKey(currentDungeonNo))
                {
                    startNum = GSingleton<StorageUser>.instance.starCountList[currentDungeonNo];
                }

                for(int i = 1; i <= 3; i++)
                {
                    if(i <= startNum)
                    {
                        Util.ATLAS.ChangeAtlasGrayscale(_starGroup[i], "UI/UIGrayscaleAtlas/", false);
                    }
                    else
                    {
                        Util.ATLAS.ChangeAtlasGrayscale(_starGroup[i], "UI/UIGrayscaleAtlas/", true);
                    }

                    switch(TableRegion.GetType( GSingleton<StorageDungeon>.instance.currentRegionNo ))
                    {
                    case RegionType.Normal: _starGroup[i].spriteName = "icon_worldstar_nomal_small"; break;
                    case RegionType.Hard: _starGroup[i].spriteName = "icon_worldstar_hard_small"; break;
                    case RegionType.Hell: _starGroup[i].spriteName = "icon_worldstar_hell_small"; break;
                    default: _starGroup[i].spriteName = "icon_worldstar_nomal_small"; break;
                    }
                }
            }

            //--------------------------- 出現する味方キャラクター ---------------------------
            int childCount = _appearCreatureList.transform.childCount;
            for(int i = 0; i < childCount; i++)
            {
                Transform objRef = _appearCreatureList.transform.GetChild(0);
                objRef.parent = null;
                UnityEngine.Object.Destroy(objRef.gameObject);
            }

            List<int> appearCreatureTableIDList = TableDungeonInfoReference.GetDungeonAppearList(currentDungeonNo);
            List<int> insertedTableList = new List<int>();
            for(int i = 0; i < appearCreatureTableIDList.Count; i++)
            {
                if(insertedTableList.Contains(appearCreatureTableIDList[i]))
                {
                    continue;
                }

                insertedTableList.Add( appearCreatureTableIDList[i] );

                IconPortrait portrait = ResourceLoader.CreatePrefab("UI", "Portrait", _appearCreatureList.transform).GetComponent<IconPortrait>();
                    portrait.SetPortraitFromTableIndex( appearCreatureTableIDList[i] );
                    portrait.SetScale(0.55f, 0.55f);
            }

            _appearCreatureList.GetComponent<UIGrid>().Reposition();
            _appearCreatureList.GetComponent<UIScrollView>().ResetPosition();
            
            //--------------------------- ドロップアイテム ---------------------------
            childCount = _dropCreatureList.transform.childCount;
            for(int i = 0; i < childCount; i++)
            {
                Transform objRef = _dropCreatureList.transform.GetChild(0);
                objRef.parent = null;
                UnityEngine.Object.Destroy(objRef.gameObject);
            }

            List<int> dropCreatureTableIDList = TableDungeonInfoReference.GetDungeonDropList(currentDungeonNo);
            List<int> dropCreatureTypeList = TableDungeonInfoReference.GetDungeonDropTypeList(currentDungeonNo);
            List<int> insertedDropList = new List<int>();
            for(int i = 0; i < dropCreatureTableIDList.Count; i++)
            {
                if(insertedDropList.Contains(dropCreatureTableIDList[i]))
                {
                    continue;
                }

                insertedDropList.Add( dropCreatureTableIDList[i] );

                // 0 == Creature
                if(dropCreatureTypeList[i] == 0)
                {
                    IconPortrait portrait = ResourceLoader.CreatePrefab("UI", "Portrait", _dropCreatureList.transform).GetComponent<IconPortrait>();
                        portrait.SetPortraitFromTableIndex( dropCreatureTableIDList[i] );
                        portrait.SetScale(0.55f, 0.55f);
                        EventDelegate ed = new EventDelegate(this, "OpenCreaturePopup");
                        ed.parameters[0].value = new CreatureData(-1, dropCreatureTableIDList[i] , 1, 1, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);
                        portrait.SetSlotCallFunc(ed);
                }
                // 1 == Item
                else if(dropCreatureTypeList[i] == 1)
                {
                    ItemPortrait portrait = ResourceLoader.CreatePrefab("UI", "ItemPortrait", _dropCreatureList.transform).GetComponent<ItemPortrait>();
                        portrait.SetPortraitFromTableIndex( dropCreatureTableIDList[i] );
                        portrait.SetScale(0.55f, 0.55f);
                        EventDelegate ed = new EventDelegate(this, "OpenItemPopup");
                        ed.parameters[0].value = new ItemData(-1, dropCreatureTableIDList[i] , 1, 0, -1, 0, 0,false);
                        portrait.SetSlotCallFunc(ed);
                }
            }

            _dropCreatureList.GetComponent<UIGrid>().Reposition();
            _dropCreatureList.GetComponent<UIScrollView>().ResetPosition();

            int sweepMaxCount = TableVipBenefit.GetVipSweepTicketConsumeMaxCount(GSingleton<StorageUser>.instance.vipLevel);
            int startsCount = 0;
            try
            {
                startsCount = GSingleton<StorageUser>.instance.starCountList[GSingleton<StorageDungeon>.instance.currentDungeonNo];
            }
            catch(Exception e)
            {
                startsCount = 0;
                Console.WriteLine(e.Message);
            }

            if(GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss)
                && startsCount >= 3)
            {
                _oneSweepButton.isEnabled = true;

                // ten button setting
                if(sweepMaxCount >= 10)
                {
                    _tenSweepButton.isEnabled = true;
                }
                else
                {
                    _tenSweepButton.isEnabled = false;
                }
            }
            else
            {
                _oneSweepButton.isEnabled = false;
                _tenSweepButton.isEnabled = false;
            }

            RepetitionUISetting();
        }

        private void BuffButtonClick(int buttonIndex)
        {
            if(_buffCheckIconList[buttonIndex].activeSelf == true)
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

        private void GetFaceBookFriends()
        {
            creatures.Request request = new creatures.Request();
            request.serial = 1;
            NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_FRIENDS, request, ResponseGetFriends);
        }

        private void ResponseGetFriends(creatures.Response msg)
        {
            List<FriendSimpleData> friendDataList = GSingleton<StorageUser>.instance.SetFriendList( msg.friend_info_list );
            SetFriendDataListWithRefresh(friendDataList);

            MonoSingleton<TutorialHandler>.instance.isResponseMsg = false;
        }

        public void SelectHireFriend()
        {
            foreach(SupporterSimpleInfo simpleInfo in _simpleInfoList)
            {
                bool isCurrent = (simpleInfo.gameObject == SupporterSimpleInfo.current.gameObject);
                if(!isCurrent)
                {
                    simpleInfo.SelectedSimpleInfo(false);
                }
                else
                {
                    if(_selecetedData == (FriendSimpleData)simpleInfo.infoData)
                    {
                        simpleInfo.SelectedSimpleInfo(false);
                        _selecetedData = null;
                        GSingleton<StorageDungeon>.instance.friendCreature = null;
                    }
                    else
                    {
                        simpleInfo.SelectedSimpleInfo(true);
                        _selecetedData = (FriendSimpleData)simpleInfo.infoData;
                    }
                }
            }
        }

        private void EnterApBpShop()
        {
            ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
                popup.OpenPopup(ShopCategory.ApBp, true);
        }

        private void EnterChargeShop()
        {
            ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
                popup.OpenPopup(ShopCategory.GoldShop, true);
        }

        public void EnterDungeon()
        {
            if(_isStart)
            {
                return;
            }

            int costAP = TableDungeon.GetReqAp(GSingleton<StorageDungeon>.instance.currentDungeonNo);
            int tempBonus = GSingleton<StorageDungeon>.instance.GetTotalBonusByType(EventBonusType.ApBonus, GSingleton<StorageDungeon>.instance.currentRegionNo);

            if(tempBonus > 0)
            {
                float percent = tempBonus * 0.01f;
                int bonusAp = Mathf.FloorToInt(costAP * percent);
                costAP -= bonusAp;
            }

            if(GSingleton<StorageUser>.instance.actionPoint < costAP)
            {
                if(GSingleton<StorageUser>.instance.IsRepetitionBattle == true)
                {
                    GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                    RepetitionUISetting();
                }

                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughAp", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterApBpShop);
                return;
            }

            if(GSingleton<StorageUser>.instance.IsInvenOver())
            {
                if(GSingleton<StorageUser>.instance.IsRepetitionBattle == true)
                {
                    GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                    RepetitionUISetting();
                }

                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_OverInven", "Cont_OverInven", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterCreatureInven);
                return;
            }

            if(_selecetedData != null)
            {
                if(_selecetedData.isBotPlayer && TableInitCost.GetDummyFriendJoinGold(1) * (GSingleton<StorageUser>.instance.rank * 0.1) > GSingleton<StorageUser>.instance.gold)
                {
                    if(GSingleton<StorageUser>.instance.IsRepetitionBattle == true)
                    {
                        GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                        RepetitionUISetting();
                    }

                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
                    GlobalSystemPopup.SetConfirmationFunc(EnterChargeShop);
                    return;
                }
            }

            //--------------------------- ユーザーバフ ---------------------------
            if(0 < GSingleton<StorageDungeon>.instance.userBuffList.Count)
            {
                int totalPrice = 0;

                for(int i = 0; i < GSingleton<StorageDungeon>.instance.userBuffList.Count; i++)
                {
                    totalPrice += TableShop.GetBuyCostAmount(GSingleton<StorageDungeon>.instance.userBuffList[i]);
                }

                if(totalPrice > GSingleton<StorageUser>.instance.gold)
                {
                    if(GSingleton<StorageUser>.instance.IsRepetitionBattle == true)
                    {
                        GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                        RepetitionUISetting();
                    }

                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
                    GlobalSystemPopup.SetConfirmationFunc(EnterChargeShop);
                    return;
                }
            }
            //--------------------------- ユーザーバフ ---------------------------
            
            // 소모 Cost 체크
            bool isCostOver = FormationDeck.current.IsCostOverCheck();
            if(isCostOver == true)
            {
                if(GSingleton<StorageUser>.instance.IsRepetitionBattle == true)
                {
                    GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                    RepetitionUISetting();
                }

                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CostOver", false);
                return;
            }

            bool isDuplication = FormationDeck.current.IsDuplicationCheckForGameStart();
            if(isDuplication == true)
            {
                if(GSingleton<StorageUser>.instance.IsRepetitionBattle == true)
                {
                    GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                    RepetitionUISetting();
                }

                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_DuplicationCreature", false);
                return;
            }

            Request request = new Request();
            request.dungeon_info = new Request.Dungeon();
            request.dungeon_info.region_id = GSingleton<StorageDungeon>.instance.currentRegionNo;
            request.dungeon_info.dungeon_id = GSingleton<StorageDungeon>.instance.currentDungeonNo;
            request.dungeon_info.dungeon_type = (int)TableRegion.GetType( GSingleton<StorageDungeon>.instance.currentRegionNo );
            request.dungeon_info.friend_user_id = -1;

            if(_selecetedData != null && GSingleton<StorageUser>.instance.IsRepetitionBattle == false)
            {
                if(0 < _selecetedData.userID && _selecetedData.isUser == true)
                {
                    request.dungeon_info.friend_user_id = _selecetedData.userID;
                }
                else
                {
                    request.dungeon_info.friend_user_id = 0;

                    int creatureTableID = _selecetedData.leaderCreatureTableID;
                    int rank = GSingleton<StorageUser>.instance.rank;
                    if(rank > TableCreature.GetMaxLevel(creatureTableID))
                    {
                        rank = TableCreature.GetMaxLevel(creatureTableID);
                    }

                    GSingleton<StorageDungeon>.instance.friendCreature = new CreatureData(0, _selecetedData.leaderCreatureTableID, rank , 1, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);
                }
            }
            
            //--------------------------- ユーザーバフ ---------------------------
            request.user_buff_list = GSingleton<StorageDungeon>.instance.userBuffList;
            //--------------------------- ユーザーバフ ---------------------------

            if(request.read_data == null)
            {
                request.read_data = new List<Request.ReadData>();
            }

            FormationDeck formationDeckRef = FormationDeck.current;
            for(Formation formation = Formation.Leader; formation < Formation.Max; ++formation)
            {
                CreatureData creatureDataRef = formationDeckRef.GetCreatureData(formation);

                if(creatureDataRef == null)
                    continue;

                Request.ReadData requestReadDataRef = new Request.ReadData();
                Util.GameContents.SetHackingCheckData(creatureDataRef, requestReadDataRef, false);

                request.read_data.Add(requestReadDataRef);
            }

            //--------------------------- 패킷 送信 ---------------------------
            SendGameServer(C2S_Command.ENTER_DUNGEON, request, ResponseEnterDungeon, false);

            _startButton.onClick.Clear();
        }

        private void ResponseEnterDungeon(Response msg)
        {
            if(msg.error_code == 700)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_DetectHackWarning", "Cont_EnterDungeonHack", false);
                return;
            }

            _isStart = true;
            
            StorageDungeon storageDungeonRef = GSingleton<StorageDungeon>.instance;

            //--------------------------- 味方 정보 ---------------------------
            if(msg.dungeon_info.friend_leader_creature != null)
            {
                storageDungeonRef.friendCreature = new CreatureData(msg.dungeon_info.friend_leader_creature);
                storageDungeonRef.friendCreature.ComposeItemDataList(msg.dungeon_info.friend_leader_creature_item);

                #if UNITY_EDITOR
                if(msg.dungeon_info.friend_leader_creature_item != null)
                {
                    Debug.LogWarning("friend_leader_creature_item : " + msg.dungeon_info.friend_leader_creature_item.Count);
                }
                #endif
            }
            //--------------------------- 味方 정보 ---------------------------
            //--------------------------- ダンジョンへ入るのに必要な情報 ---------------------------
            storageDungeonRef.SetCurrentDungeonData(
                storageDungeonRef.currentRegionNo,
                storageDungeonRef.currentDungeonNo,
                msg.dungeon_info.area_data_ids,
                msg.dungeon_info.dropped_creature,
                msg.dungeon_info.dropped_item
            );

            //--------------------------- ダンジョンへ入るのに必要な情報 ---------------------------

            storageDungeonRef.lastViewNo = ViewNo.SupporterSelectListViewer;
                      
            // local pusk setting
            if(GSingleton<StorageGameOption>.instance.isPushOn == true)
            {
                int costAP = TableDungeon.GetReqAp(storageDungeonRef.currentDungeonNo);
                int tempBonus = storageDungeonRef.GetTotalBonusByType(EventBonusType.ApBonus, storageDungeonRef.currentRegionNo);

                if(tempBonus > 0)
                {
                    float percent = tempBonus * 0.01f;
                    int bonusAp = Mathf.FloorToInt(costAP * percent);
                    costAP -= bonusAp;
                }

                int chargeAP = TableUserRank.GetMaxAp(GSingleton<StorageUser>.instance.rank) - GSingleton<StorageUser>.instance.actionPoint + costAP;
                int time = chargeAP * GSingleton<StorageUser>.instance.chargeApTime;

                if(chargeAP > 0)
                {
                    ServiceModule.AddLocalPushActionPoint(time);
                }
                else ServiceModule.CancelLocalPushActionPoint();
            }

            int newRegion = storageDungeonRef.currentRegionNo;
            PlayerPrefs.SetInt("CreaturesLastRegionNo", storageDungeonRef.currentRegionNo);
            if(TableRegion.GetType(newRegion) == RegionType.Normal)
                GSingleton<UserSaveGameData>.instance.lastPlayNormalRegionIndex = newRegion;
            else if(TableRegion.GetType(newRegion) == RegionType.Hard)
                GSingleton<UserSaveGameData>.instance.lastPlayHardRegionIndex = newRegion;
            else if(TableRegion.GetType(newRegion) == RegionType.Hell)
                GSingleton<UserSaveGameData>.instance.lastPlayHellRegionIndex = newRegion;
            GSingleton<UserSaveGameData>.instance.Save();

            Invoke("StartInGame", 0.5f);
        }

        private void StartInGame()
        {
            if(MonoSingleton<TutorialHandler>.instance.IsHaveTutorial(TutorialUINo.FriendListViewer))
            {
                GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.TutorialDungeon;
            }
            else
            {
                GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.StoryDungeon;
            }
			StartCoroutine(GoToDungeonCoroutine());
        }

		private IEnumerator GoToDungeonCoroutine()
		{
            Color colFrom = new Color(0f, 0f, 0f, 0f);
            Color colTo = new Color(0f, 0f, 0f, 1f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.1f, 0);
			Directors._isFadeOut = true;
            yield return new WaitForSeconds(0.1f);

			SceneChanger.ChangeScene(SceneList.Dungeon);
		}

        public void SetFriendDataListWithRefresh(List<FriendSimpleData> dataList)
        {
            List<FriendSimpleData> totalDataList = new List<FriendSimpleData>();
            totalDataList.AddRange(dataList);
            totalDataList.AddRange(_hireBotList);
            SetDataListWithRefresh(ResponsePacketType.SupporterSimpleInfo, totalDataList);
        }

        private void OpenBuffPopup()
        {
            BuffHelpPopup popup = (BuffHelpPopup)PopupBase.GetPopup(PopupUINo.BuffHelpPopup);
                popup.OpenPopup(true);
                popup.SetPopup( GSingleton<StorageDungeon>.instance.currentDungeonNo );
        }

        private void StartOneSweep()
        {
            SendSweepDugeonClear(1);
        }

        private void StartTenSweep()
        {
            SendSweepDugeonClear(10);
        }

        private void OpenSweepHelpPopup()
        {

            HelpPopup popup = (HelpPopup)PopupBase.GetPopup(PopupUINo.HelpPopup);
                popup.OpenPopup(false);
                popup.SetPopup("Title_SweepTicketInfo", "Cont_SweepTicketInfo");
        }

        private void OpenCreaturePopup(CreatureData data)
        {
            CreaturePopup popup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
                popup.OpenPopup(data, CreaturePopupStyle.LAYOUT_INFO);
        }
                
        private void OpenItemPopup(ItemData data)
        {
            ItemPopup popup = PopupBase.GetPopup(PopupUINo.ItemPopup).GetComponent<ItemPopup>();
                popup.OpenPopup(data, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
        }

        public void SendSweepDugeonClear(int sweep_count)
        {
            int costAP = TableDungeon.GetReqAp(GSingleton<StorageDungeon>.instance.currentDungeonNo);
            int tempBonus = GSingleton<StorageDungeon>.instance.GetTotalBonusByType(EventBonusType.ApBonus, GSingleton<StorageDungeon>.instance.currentRegionNo);

            if(tempBonus > 0)
            {
                float percent = tempBonus * 0.01f;
                int bonusAp = Mathf.FloorToInt(costAP * percent);
                costAP -= bonusAp;
            }

            if(sweep_count == 1)
            {
                if(GSingleton<StorageUser>.instance.actionPoint < costAP)
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughAp", true);
                    GlobalSystemPopup.SetConfirmationFunc(EnterApBpShop);
                    return;
                }
            }
            else
            {
                if(GSingleton<StorageUser>.instance.actionPoint < (costAP * sweep_count))
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughAp", true);
                    GlobalSystemPopup.SetConfirmationFunc(EnterApBpShop);
                    return;
                }
            }

            if(GSingleton<StorageUser>.instance.IsInvenOver())
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_OverInven", "Cont_OverInven", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterCreatureInven);
                return;
            }

            creatures.Request request = new creatures.Request();
            creatures.Request.SweepDungeon sweep_dungeon = new creatures.Request.SweepDungeon();
            sweep_dungeon.dungeon_id = GSingleton<StorageDungeon>.instance.currentDungeonNo;
            sweep_dungeon.dungeon_type = (int)TableRegion.GetType( GSingleton<StorageDungeon>.instance.currentRegionNo );
            sweep_dungeon.region_id = GSingleton<StorageDungeon>.instance.currentRegionNo;
            sweep_dungeon.sweep_count = sweep_count;
            sweep_dungeon.world_id = GSingleton<StorageDungeon>.instance.currentWorldNo;
            request.sweep_dungeon_info = sweep_dungeon;
            NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.SWEEP_DUNGEON, request, ResponseSweepDugeonClear);
        }

        public void ResponseSweepDugeonClear(Response msg)
        {
            SweepTicketPopup popup = (SweepTicketPopup)PopupBase.GetPopup(PopupUINo.SweepTicketPopup);
            popup.OpenPopup(true);
            popup.SetResponseData(msg);

            if (0 < GSingleton<StorageUser>.instance.guildId)
            {
                GSingleton<StorageUser>.instance.guildData.guildExp = msg.server_guild_exp;
            }

            _sweepTicketCount.text = Util.Text.StringFormat("x", GSingleton<StorageUser>.instance.sweep_ticket.ToString());
        }

        public FriendSimpleData GetSelectFriend()
        {
            return _selecetedData;
        }

        private void RepetitionUISetting()
        {
            AutoLoopSystemPopup popup = (AutoLoopSystemPopup)PopupBase.GetPopup(PopupUINo.AutoLoopSystemPopup);

            switch(TableRegion.GetType( GSingleton<StorageDungeon>.instance.currentRegionNo ))
            {
                case RegionType.Normal:
                case RegionType.Advent:
                case RegionType.Hard:
                case RegionType.Hell:
                    if(GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss))
                    {
                        _repetitionGroup.SetActive(true);
                        _startButton.gameObject.SetActive(false);
                        _costAP.gameObject.SetActive(false);

                        if(GSingleton<StorageUser>.instance.IsRepetitionBattle == true)
                        {
                            if(-1 != _repetitionCount && _repetitionCount <= GSingleton<StorageUser>.instance.repetitionCount && true == popup.isOpen)
                            {
                                popup.ClosePopup();
                            }

                            popup.StartCountDown();
                        }
                        else
                        {
                            if(true == popup.isOpen)
                            {
                                popup.ClosePopup();
                            }
                        }
                    }
                    else
                    {
                        _repetitionGroup.SetActive(false);
                        _startButton.gameObject.SetActive(true);
                        _costAP.gameObject.SetActive(true);
                    }
                    break;

                default:
                    _repetitionGroup.SetActive(false);
                    _startButton.gameObject.SetActive(true);
                    _costAP.gameObject.SetActive(true);
                    break;
            }
        }

        private void RepetitionBattleCheckPopup()
        {
            switch(TableRegion.GetType( GSingleton<StorageDungeon>.instance.currentRegionNo ))
            {
                case RegionType.Normal:
                case RegionType.Hard:
                case RegionType.Hell:
                    if(GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss))
                    {
                        int startsCount = 0;

                        if(GSingleton<StorageUser>.instance.starCountList.ContainsKey(GSingleton<StorageDungeon>.instance.currentDungeonNo))
                        {
                            startsCount = GSingleton<StorageUser>.instance.starCountList[GSingleton<StorageDungeon>.instance.currentDungeonNo];
                        }

                        if(3 > startsCount)
                        {
                            GlobalSystemPopup.OpenPopup(true);
                            GlobalSystemPopup.SetPopup("Title_NotEnoughStars", "Cont_NotEnoughStars", false);
                        }
                        else
                        {
                            GlobalSystemPopup.OpenPopup(true);
                            GlobalSystemPopup.SetPopup("Title_AutoLoop", "Cont_AutoLoopNotify", true);
                            GlobalSystemPopup.SetConfirmationFunc(RepetitionStartGame);
                        }
                    }
                    break;

                case RegionType.Advent:
                    if(GSingleton<StorageUser>.instance.IsClearAdventDungeon(GSingleton<StorageDungeon>.instance.currentRegionNo, GSingleton<StorageDungeon>.instance.currentDungeonNo) == false)
                    {
                        GlobalSystemPopup.OpenPopup(true);
                        GlobalSystemPopup.SetPopup("Title_Notice", "Cont_Advent_NeedClear", false);
                    }
                    else
                    {
                        GlobalSystemPopup.OpenPopup(true);
                        GlobalSystemPopup.SetPopup("Title_AutoLoop", "Cont_AutoLoopNotify", true);
                        GlobalSystemPopup.SetConfirmationFunc(RepetitionStartGame);
                    }
                    break;
            }
        }

        private void RepetitionStartGame()
        {
            GSingleton<StorageUser>.instance.IsRepetitionBattle = true;

            EnterDungeon();
        }

        private void RepetitionCancel()
        {
            if(GSingleton<StorageUser>.instance.IsRepetitionBattle == true)
            {
                StopCoroutine("RepetitionBattleCancelDelay");
                GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
                RepetitionUISetting();
            }
        }

        public void DeckOn()
        {
            if(_deck != null)
            {
                _deck.gameObject.SetActive(true);
            }
        }

        public void DeckOff()
        {
            if(_deck != null)
            {
                _deck.gameObject.SetActive(false);
            }
        }

        public UIButton GetEnterEnterDungeonButton()
        {
        	return _startButton;
        }
    }
}
