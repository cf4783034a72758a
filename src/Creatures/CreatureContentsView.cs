/*
 * Drives the creature tab of the contents screen: it opens the shared tab frame, attaches a
 * creature inventory and a deck panel, and switches them between a browsing mode and a deck
 * setting mode. In setting mode, portrait taps on either panel go to SelectCreature or
 * SelectFormation, which remember one picked inventory creature and/or one picked deck slot in
 * fields. When a pair is complete, ConfirmFormation edits FormationDeck.current locally and
 * SendForamtionChangePacket sends the sorted list to the server. Each confirm and each server
 * response goes through ResetFormationSelection, which clears the picks, re-sorts both panels and
 * drops back to browsing mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class CreatureContentsView : ContentsViewBase
    {
        /// <summary>
        /// Keys passed to GetPart to fetch this view's child widgets; the explicit 2 sets the
        /// number the following members count up from.
        /// </summary>
        private enum Parts
        {
            OpenCreatureInfoInDeck = 2,
            InventoryPos,
            DeckPos,
            DeckSettingMode,
            SettingModeLabel
        }

        /// <summary>
        /// Both panels are assigned only in OpenView, so SetDeckSettingMode and the selection
        /// methods can use them only after the view has opened; DeckOn and DeckOff check _deck for
        /// null for that reason.
        /// </summary>
        private CreatureDeck _deck;
        private Inventory _inventory;
        private UIButton _openCreatureInfoInDeck;
        private UIButton _chageSettingMode;
        private UILabel _changeSettingButtonLabel;

        /// <summary>
        /// Table id and instance id of the creature picked from the inventory, set together with
        /// _selectedCreaturePortrait; -1 means nothing picked. They are not cleared on reset, but
        /// they are only read while _selectedCreaturePortrait is non-null.
        /// </summary>
        private int _selectCreatureTableId = -1;
        private int _selectCreatureId = -1;
        /// <summary>
        /// True while deck setting mode is on; SetDeckSettingMode overwrites it and
        /// OnDeckSettingMode flips it.
        /// </summary>
        private bool _isDeckView;

        /// <summary>
        /// The two halves of a pending move: a deck slot portrait and an inventory creature
        /// portrait. Null means that half is not picked; ResetFormationSelection unhighlights and
        /// nulls both.
        /// </summary>
        private PortraitBase _selectedFormationPortrait;
        private PortraitBase _selectedCreaturePortrait;

        /// <summary>
        /// Wires the two buttons; the label is fetched here so OnDeckSettingMode can retitle the
        /// mode toggle.
        /// </summary>
        public override void OnInitialize()
        {
            _openCreatureInfoInDeck = GetPart<UIButton>(Parts.OpenCreatureInfoInDeck);
            EventDelegate.Add(_openCreatureInfoInDeck.onClick, OpenCreatureInfoIndeck);
            _chageSettingMode = GetPart<UIButton>(Parts.DeckSettingMode);
            EventDelegate.Add(_chageSettingMode.onClick, OnDeckSettingMode);

            _changeSettingButtonLabel = GetPart<UILabel>(Parts.SettingModeLabel);
        }

        public void OpenCreatureInfoIndeck()
        {
            VisitUIView visitView = GetView(ViewNo.VisitUIView) as VisitUIView;
            visitView.OpenView();
            // Shows the current user's data together with the current formation deck.
            visitView.SetVisitView(GSingleton<StorageUser>.instance.userData, FormationDeck.current);
        }

        public override void OpenView()
        {
            base.OpenView();
            // Tab 0 is this creature tab, so its delegate is null and only the four other tabs
            // open their own inventory views.
            _contentsFrame.OpenTabFrame(0, new string[] { "Tab_Creature", "Tab_Weapon", "Tab_Protection", "Tab_Accessory", "Tab_Rune" });
            _contentsFrame.SetTabdelegate(null,
                GetView(ViewNo.WeaponInventory).OpenView,
                GetView(ViewNo.ProtectionInventory).OpenView,
                GetView(ViewNo.AccessoryInventory).OpenView,
                GetView(ViewNo.RuneInventory).OpenView
                );

            // 마지막 정렬로 크리처를 정렬한다
            GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(GSingleton<StorageUser>.instance.lastSortType, GSingleton<StorageUser>.instance.lastSortOrder));

            // 초기화
            _selectedFormationPortrait = null; // 선택된 포메이션 없음
            _selectedCreaturePortrait = null; // 선택된 크리처 없음
            // The panels are attached after the sort so the inventory lists creatures in the last
            // chosen order, and both must exist before SetDeckSettingMode registers callbacks on
            // them.
            _inventory = AddAttachUI(AttachUINo.CreatureInventory, GetPart<Transform>(Parts.InventoryPos)) as CreatureInventory;
            _inventory.RefreshAllDeckWithCheckState();
            _inventory.SetSellButton();
            _deck = AddAttachUI(AttachUINo.CreatureDeck, GetPart<Transform>(Parts.DeckPos)) as CreatureDeck;
            SetDeckSettingMode(false);

            // 새로 획득한 것 일괄 삭제
            _contentsFrame.RefreshNewIconAllInventory();

            MonoSingleton<TutorialHandler>.instance.CheckRunTutorial(viewNo);
        }

        public void OnDeckSettingMode()
        {
            // Flips the mode, then retitles the button after the mode a further tap leads to: in
            // deck mode it reads Inventory, otherwise Deck Mode.
            _isDeckView = !_isDeckView;
            SetDeckSettingMode(_isDeckView);

            if(_isDeckView == true)
            {
                _changeSettingButtonLabel.text = "Inventory";
            }
            else
            {
                _changeSettingButtonLabel.text = "Deck Mode"; 
            }
        }

        /// <summary>
        /// The reset delegates are registered in both modes so either panel can clear this view's
        /// picks. isInventoryTouchEnable defaults to true, so a call without it re-enables
        /// inventory touches.
        /// </summary>
        public void SetDeckSettingMode(bool isSettingMode, bool isInventoryTouchEnable = true)
        {
            _isDeckView = isSettingMode;

            _inventory.SetInvenType(_isDeckView);
            _inventory.ResetPosition();

            _deck.SetResetInvenDelegate(ResetFormationSelection, _inventory.ResetSelected);

            // In setting mode, portrait taps call SelectCreature and SelectFormation and the
            // inventory marks creatures of the current deck only; in browsing mode the callbacks
            // are removed and the marks cover all decks.
            if (_isDeckView)
            {
                _inventory.SetPortraitFunc(SelectCreature);
                _deck.SetPortraitFunc(SelectFormation);
                _inventory.RefreshCurDeckWithCheckState();
                // Keeps the inventory marks in step when the deck panel switches to another
                // formation.
                _deck.SetChangeFormationFunc(_inventory.RefreshCurDeckWithCheckState);
            }
            else
            {
                _inventory.ResetPortraitCallFunc();
                _deck.ResetPortraitCallFunc();
                _inventory.RefreshAllDeckWithCheckState();
                _inventory.SetSellButton();
            }

            _inventory.isTouchEnable = isInventoryTouchEnable;
        }

        #region 화면 전용 함수들
        public override void CloseView()
        {
            GSingleton<StorageUser>.instance.newCreatureList.Clear(); // 크리처 메뉴에서 벗어났음으로 데이터 다 지움
            base.CloseView();
        }
        #endregion

        #region Vocab logic
        public void SelectFormation()
        {
            // Parameterless form used as a portrait callback; -1 means use the tapped portrait's
            // own creature.
            SelectFormation(-1);
        }

        public void SelectFormation(int creatureId)
        {
            // A slot is already picked, so this tap names the other slot of a move between two
            // deck slots.
            if (_selectedFormationPortrait != null)
            {
                Formation formation = Formation.None;
                // A portrait without a slot of its own is resolved by searching the current deck's
                // slots for its creature id; if none matches, formation stays None.
                if (_selectedFormationPortrait.portraitFormation == Formation.None)
                {
                    FormationDeck formationDeck = GSingleton<StorageUser>.instance.formationDeckList[FormationDeck.current.index];
                    for (Formation deck = Formation.Leader; deck < Formation.Max; deck++)
                    {
                        CreatureData creatureData = formationDeck.GetCreatureData(deck);
                        if(creatureData == null)
                        {
                            continue;
                        }
                        if(creatureData.creatureId == _selectedFormationPortrait.creatureId)
                        {
                            formation = deck;
                        }
                    }
                }
                else
                {
                    formation = _selectedFormationPortrait.portraitFormation;
                }

                // Moves between the tapped portrait's slot and the first picked slot. Tapping the
                // same slot twice makes both equal, so ConfirmFormation changes nothing, returns
                // false and only clears the picks.
                if (ConfirmFormation(PortraitBase.current.portraitFormation, formation) == true) 
                {
                    SendForamtionChangePacket(FormationDeck.current.creaturesInSortedDeck);
                }
            }
            else
            {
                // First slot pick. The tapped portrait is kept as is when it has no creature, when
                // no id was given, or when it already shows that id; otherwise it is re-pointed at
                // the creature with that id.
                if (PortraitBase.current.creatureData == null || creatureId < 0 || PortraitBase.current.creatureData.creatureId == creatureId)
                {
                    _selectedFormationPortrait = PortraitBase.current; // 선택된 포메이션 기준
                }
                else
                {
                    // 해당 포트릿이 보여주는 캐크리처를 인벤토리에서 찾아서 변경한다.
                    _selectedFormationPortrait = PortraitBase.current.SetPortrait(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(creatureId));
                }

                // An inventory creature is already waiting, so this slot completes the pair.
                if(_selectedCreaturePortrait != null)
                {
                    // Refused when the current deck already holds a creature with the same table
                    // id, unless this very slot holds it. Example: table id 7 in one slot, picking
                    // another 7 and tapping a different slot opens the caution popup.
                    if (FormationDeck.current.IsDuplicationCheck(_selectCreatureTableId) &&
                        _selectedFormationPortrait.creatureTableIndex != _selectCreatureTableId)
                    {
                        // 한 덱 중복 장착
                        GlobalSystemPopup.OpenPopup(true);
                        GlobalSystemPopup.SetPopup("Title_Caution",
                            "Cont_CautionCantEquipSameCreature",
                            false);
                        ResetFormationSelection();
                    }
                    else
                    {
                        // Puts the waiting creature into the slot; on failure only the deck
                        // highlight is reset, because ConfirmFormation has already cleared both
                        // picks.
                        if(ConfirmFormation(_selectedFormationPortrait.portraitFormation, _selectCreatureId) == true)
                        {
                            SendForamtionChangePacket(FormationDeck.current.creaturesInSortedDeck);
                        }
                        else
                        {
                            _deck.ResetSelected();
                        }
                    }
                }
                else
                {
                    // Nothing else picked: highlight the slot and show the deck arrows, passing
                    // the slot its creature holds in the current deck, or None for an empty slot.
                    _selectedFormationPortrait.SelectSlot(true);
                    Formation formation = _selectedFormationPortrait.creatureData == null ? Formation.None : FormationDeck.current.GetCreatureFormationById(_selectedFormationPortrait.creatureData.creatureId);
                    _deck.EnableEmptySlotArrow(true, formation);
                }
            }
        }

        public void UnEquipCreature(Formation formation)
        {
            // -1 takes the unequip branch of ConfirmFormation, emptying the given slot.
            if (ConfirmFormation(formation, -1) == true)
            {
                SendForamtionChangePacket(FormationDeck.current.creaturesInSortedDeck);
            }
        }

        public void SelectCreature()
        {
            // Parameterless form used as a portrait callback.
            SelectCreature(-1);
        }

        public void SelectCreature(int creatureId)
        {
            // Inventory taps are ignored while the deck panel has focus.
            if(_deck.isFocus == true)
            {
                return;
            }

            // -1 stands for the tapped portrait's own creature, so that portrait must carry
            // creature data here.
            if(creatureId == -1)
            {
                creatureId = PortraitBase.current.creatureData.creatureId;
            }

            bool isInDeck = FormationDeck.current.IsInDeck(creatureId);
            if (isInDeck == true) // 선택된 구성원이 해당 덱에 있느냐.
            {
                // A creature already in the deck is handled like a tap on its slot.
                SelectFormation();
            }
            else
            {
                // A slot is waiting, so the creature goes straight into it; a refusal clears the
                // inventory highlight.
                if(_selectedFormationPortrait != null)
                {
                    if(ConfirmFormation(_selectedFormationPortrait.portraitFormation, creatureId) == true)
                    {
                        SendForamtionChangePacket(FormationDeck.current.creaturesInSortedDeck);
                    }
                    else
                    {
                        _inventory.ResetSelected();
                    }
                }
                else
                {
                    // Reached only by a negative id other than -1, or a negative creature id, and
                    // cancels all picks.
                    if(creatureId < 0)
                    {
                        ResetFormationSelection();
                    }
                    else
                    {
                        // Only one inventory creature is picked at a time; the previous highlight
                        // is removed first.
                        if(_selectedCreaturePortrait != null)
                        {
                            _selectedCreaturePortrait.SelectSlot(false);
                        }

                        // 선택된 포트릿 보관
                        // 포트릿의 데이터 크리처를 해당 아이디로 변경한다.
                        if (PortraitBase.current.creatureData.creatureId == creatureId)
                        {
                            _selectedCreaturePortrait = PortraitBase.current;
                        }
                        else
                        {
                            _selectedCreaturePortrait = PortraitBase.current.SetPortrait(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(creatureId));
                        }

                        _selectCreatureTableId = _selectedCreaturePortrait.creatureTableIndex;
                        _selectCreatureId = _selectedCreaturePortrait.creatureId;
                        _selectedCreaturePortrait.SelectSlot(true);

                        // The id joins the inventory's selected set, then the deck arrows are
                        // shown for the slot GetCreatureFormationById reports for this creature.
                        _inventory.selectedIds.Add(creatureId);
                        
                        Formation formation = FormationDeck.current.GetCreatureFormationById(creatureId);
                        _deck.EnableEmptySlotArrow(true, formation);
                    }
                }
            }
        }

        // 포메이션 섹션으로 넘어가 서버 패킷 요구
        private void SendForamtionChangePacket(List<int> list)
        {
             // The deck was already changed locally by ConfirmFormation; this sends its sorted
             // creature list, and ResponseChangeFormation clears the picks again when the server
             // answers.
             creatures.Request push = new creatures.Request();
             push.formation = list;
             SendGameServer(creatures.C2S_Command.CHANGE_FORMATION, push, ResponseChangeFormation);
        }

        // 바꿀것 포메이션 정보 보내기.
        private bool ConfirmFormation(Formation formation, Formation newFormation)
        {
            // Equal slots skip the change and return false. Either way the picks are cleared
            // before returning, which also sends the view back to browsing mode.
            bool change = false;
            if (formation != newFormation)
            {
                change = FormationDeck.current.ChangeFormation(formation, newFormation, true);
            }
            ResetFormationSelection(); // 마지막에 선택 아웃.
            return change;
        }

        private bool ConfirmFormation(Formation formation, int newOwnerCreatureId)
        {
            bool change = false;
            // A negative id empties the slot; any other id places that creature there. The picks
            // are cleared afterwards, as in the other overload.
            if (newOwnerCreatureId < 0)
            {
                change = FormationDeck.current.UnEquipFormation(formation); 
            }
            else
            {
                change = FormationDeck.current.ChangeFormation(formation, newOwnerCreatureId, true);
            }
            ResetFormationSelection();
            return change;
        }

        /// <summary>
        /// Central reset: unhighlights and drops both picks, redraws the current deck, re-sorts
        /// creatures by the last sort and equip state, clears both panels' highlights and falls
        /// back to browsing mode.
        /// </summary>
        public void ResetFormationSelection()
        {
            if(_selectedFormationPortrait != null)
            {
                _selectedFormationPortrait.SelectSlot(false);
                _selectedFormationPortrait = null;
            }
            if(_selectedCreaturePortrait != null)
            {
                _selectedCreaturePortrait.SelectSlot(false);
                _selectedCreaturePortrait = null;
            }

            _deck.RefreshDeck(FormationDeck.current.index);
            GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(GSingleton<StorageUser>.instance.lastSortType, GSingleton<StorageUser>.instance.lastSortOrder));
            _inventory.EquipSort();
            _deck.ResetSelected();
            _inventory.ResetSelected();
            SetDeckSettingMode(false);
        }

        #endregion

        #region Response logic
        // 포메이션 변경시 받을 연산 이후.
        private void ResponseChangeFormation(creatures.Response msg)
        {
            // Runs after the server answers CHANGE_FORMATION; the message content is not read.
            ResetFormationSelection();
        }

        private void ResponseChangeMainDeck(creatures.Response msg)
        {
            ResetFormationSelection();
        }
        #endregion

        public void DeckOn()
        {
            #region 덱 관련 화면 껏다 켜기 🔻
            // _deck exists only after OpenView, hence the null check.
            if (_deck != null)
            {
                _deck.gameObject.SetActive(true);
            }
            #endregion 🔺
        }
        public void DeckOff()
        {
            #region 덱 관련 화면 껏다 켜기 🔻
            if (_deck != null)
            {
                _deck.gameObject.SetActive(false);
            }
            #endregion 🔺
        }
    }
}
