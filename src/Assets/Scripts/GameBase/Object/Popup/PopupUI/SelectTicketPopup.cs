/*
 * Shows a selection-ticket popup that lists the creatures or items a ticket can grant, lets the
 * player pick one, confirms the pick in a second popup and sends it to the game server as a
 * mail-receive request. SetPopup must run before OpenPopup, because OpenPopup reads the item type
 * and ticket row it stores to choose a table. OpenPopup then spawns one portrait prefab per entry
 * and lays them out on a five-column grid. Each portrait calls SelectItem by name with its table
 * index, which highlights the slot, fills the matching info panel and enables the done button.
 * OnDone opens the confirmation popup, whose confirm callback is RequestSelectTicket. The two
 * dictionaries map creation order to portrait for the row-recycling code in UpdateListViewer and
 * LoadRecycleItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using creatures;
using UnityEngine;

namespace Creatures
{
    public class SelectTicketPopup : PopupBase
    {
        /// <summary>
        /// Keys handed to GetPart in OnInitialize to fetch child widgets.
        /// </summary>
        private enum Parts
        {
            ItemList = 0,
            LabelTitle = 1,
            CreatureInfo = 2,
            ItemInfo = 3,
            BtnDone = 4,
            NoData = 55,
            PortraitParent = 888,
        }

        /// <summary>
        /// Set by SetPopup. SelectTicketCreature picks the creature table, the creature info panel
        /// and the creature request field; every other value takes the item branch.
        /// </summary>
        private ItemType _itemtype;
        /// <summary>
        /// The currently highlighted portrait of each kind is kept so SelectItem can unhighlight it
        /// when another slot is picked.
        /// </summary>
        private PortraitBase _selectedCreaturePortrait;
        private ItemPortraitBase _selectedItemPortrait;

        private UILabel _labelTitle;
        private UIButton _btnDone;

        /// <summary>
        /// The mail carrying the ticket, -1 until SetPopup runs; it is sent back as
        /// request.mail_id.
        /// </summary>
        private long _mail_id = -1;

        /// <summary>
        /// The select-ticket table row resolved from the shop index in SetPopup; OpenPopup asks the
        /// creature or item ticket table for its list with it.
        /// </summary>
        private int _selectTicketIndex = -1;
        /// <summary>
        /// Table indexes of the choices in display order; position i here is grid order i and key i
        /// in the portrait dictionaries.
        /// </summary>
        private List<int> _selectTicketIndexes = new List<int>();
        /// <summary>
        /// The table index the player picked, reset to -1 by OpenPopup until SelectItem runs; the
        /// done button stays disabled meanwhile.
        /// </summary>
        private int _selectedTableIndex = -1;
        /// <summary>
        /// The scroll row count seen on the previous frame by UpdateListViewer, used to tell which
        /// rows came into view.
        /// </summary>
        private int _preOffsetLineCount = 0;
        private int _itemCachedLine;
        /// <summary>
        /// Number of pooled cells in whole rows of _maxHorizontal, e.g. 4 cached lines give 20
        /// cells.
        /// </summary>
        private int _itemCachedCount { get { return _itemCachedLine * _maxHorizontal; } }

        private Transform _portraitParent;
        private readonly int _portraitBasicSize = 72;
        private readonly int _maxHorizontal = 5;
        private readonly int _portraitWantSize = 72;
        private readonly int _gridSpacing = 8;
        /// <summary>
        /// Static, so it is shared by all instances. OnInitialize computes 1 + |basic - want| /
        /// basic, which is 1 with both sizes at 72 and would be 1.25 for a wanted size of 90.
        /// </summary>
        private static float _portraitScaling = 0;

        /// <summary>
        /// Keyed by creation order 0..n-1 in OpenPopup, so LoadRecycleItem can fetch the cell for a
        /// slot by number; OpenPopup fills only the dictionary matching _itemtype.
        /// </summary>
        SortedDictionary<int, IconPortrait> _iconPortraits = new SortedDictionary<int, IconPortrait>();
        SortedDictionary<int, ItemPortrait> _itemPortraits = new SortedDictionary<int, ItemPortrait>();


        private UIPanel _panel;
        private UIScrollView _scrollView;
        private SelectTicketCreatureInfo _selectTicketCreatureInfo;
        private SelectTicketItemInfo _selectTicketItemInfo;

        public enum SkillInfoParts
        {
            LabelLeaderSkillName = 1,
            IconLeaderSkill = 2,
            labelLeaderSkillDesc = 3,
            LabelActiveSkillName = 4,
            LabelActiveSkillDesc = 5,
        }


        public override void OnInitialize()
        {
            _portraitScaling = 1 + (Mathf.Abs((float)_portraitBasicSize - _portraitWantSize) / _portraitBasicSize);

            _labelTitle = GetPart<UILabel>(Parts.LabelTitle);

            _btnDone = GetPart<UIButton>(Parts.BtnDone);
            EventDelegate.Add(_btnDone.onClick, OnDone);

            GameObject selectTicketCreatureObject = GetPart<GameObject>(Parts.CreatureInfo);
            // The info components are added to the fetched objects at runtime and initialised once
            // here; ClosePopup only closes them, so they persist across openings.
            _selectTicketCreatureInfo = selectTicketCreatureObject.AddComponent<SelectTicketCreatureInfo>();
            _selectTicketCreatureInfo.OnInit();

            GameObject selectTicketItemObject = GetPart<GameObject>(Parts.ItemInfo);
            _selectTicketItemInfo = selectTicketItemObject.AddComponent<SelectTicketItemInfo>();
            _selectTicketItemInfo.OnInit();

            _portraitParent = GetPart<Transform>(Parts.PortraitParent);
            // The panel and scroll view sit on the same object that parents the portraits, so
            // spawned portraits scroll and clip with it.
            _panel = _portraitParent.GetComponent<UIPanel>();
            _scrollView = _portraitParent.GetComponent<UIScrollView>();
        }

        public override void OpenPopup(bool isOvelapped)
        {
            base.OpenPopup(isOvelapped);
            // Clears the previous pick and disables done so a reopened popup starts with no
            // selection to confirm.
            _selectedTableIndex = -1;
            _selectTicketIndexes.Clear();

            _btnDone.enabled = false;
            _btnDone.SetState(UIButtonColor.State.Disabled, true);

            // The dictionaries only drop references here; the portrait objects of the previous
            // opening are destroyed in ClosePopup.
            _iconPortraits.Clear();
            _itemPortraits.Clear();

            if (_itemtype == ItemType.SelectTicketCreature)
            {
                _labelTitle.text = Localization.Get("Title_SelectTicketCreature");

                _selectTicketIndexes.AddRange(TableSelectTicketCreature.GetGetItemNoList(_selectTicketIndex));

                GameObject iconGameObject = null;
                IconPortrait iconPortrait = null;

                for (int i = 0; i < _selectTicketIndexes.Count; i++)
                {
                    iconGameObject = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", _portraitParent);
                    // Zero-padded name, e.g. index 3 gives creatureportrait_03.
                    iconGameObject.name = string.Format("creatureportrait_{0:D2}", i);
                    // The prefab takes the popup's layer so it is drawn on the same layer as the
                    // popup.
                    iconGameObject.layer = base.gameObject.layer;
                    iconPortrait = iconGameObject.GetComponent<IconPortrait>();
                    iconPortrait.SetPortraitFromTableIndex(_selectTicketIndexes[i]);
                    // The delegate binds SelectItem by its method name, so renaming SelectItem or
                    // changing its single int parameter breaks every slot click; parameters[0] is
                    // preset to this entry's table index.
                    EventDelegate eventItemSelectChange = new EventDelegate(this, "SelectItem");
                    eventItemSelectChange.parameters[0].value = _selectTicketIndexes[i];
                    iconPortrait.SetSlotCallFunc(eventItemSelectChange);

                    SetIconPortraitPosition(iconPortrait, i);

                    _iconPortraits.Add(i, iconPortrait);
                }
            }
            else
            {
                _labelTitle.text = Localization.Get("Title_SelectTicketItem");
                _selectTicketIndexes.AddRange(TableSelectTicketItem.GetGetItemNoList(_selectTicketIndex));

                GameObject itemGameObject = null;
                ItemPortrait itemPortrait = null;

                for (int i = 0; i < _selectTicketIndexes.Count; i++)
                {
                    itemGameObject = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _portraitParent);
                    itemGameObject.name = string.Format("itemportrait_{0:D2}", i);
                    itemGameObject.layer = base.gameObject.layer;
                    itemPortrait = itemGameObject.GetComponent<ItemPortrait>();
                    itemPortrait.SetPortraitFromTableIndex(_selectTicketIndexes[i]);
                    EventDelegate eventItemSelectChange = new EventDelegate(this, "SelectItem");
                    eventItemSelectChange.parameters[0].value = _selectTicketIndexes[i];
                    itemPortrait.SetSlotCallFunc(eventItemSelectChange);

                    SetItemPortraitPosition(itemPortrait, i);

                    _itemPortraits.Add(i, itemPortrait);
                }
            }

            // The scroll view is reset to its start with all portraits in place, then turned off
            // when everything fits: up to 15 entries fill three rows of five, so 12 entries leave
            // it disabled while 16 keep it scrolling.
            _scrollView.enabled = true;
            _scrollView.ResetPosition();

            if (_selectTicketIndexes.Count <= 15)
            {
                _scrollView.enabled = false;
            }
        }

        public override void ClosePopup()
        {
            base.ClosePopup();

            _selectTicketCreatureInfo.CloseUI();
            _selectTicketItemInfo.CloseUI();

            // Object.Destroy takes effect at the end of the frame, so childCount and the child
            // indexes stay stable while this loop runs.
            for (int i = 0; i < _portraitParent.childCount; i++)
            {
                Destroy(_portraitParent.GetChild(i).gameObject);
            }
            // StopCoroutine with a string stops only a coroutine that was started by that name on
            // this behaviour.
            StopCoroutine("UpdateListViewer");
        }

        public void SetPopup(long mail_id, ItemType itemtype, int shoptableIndex)
        {
            _mail_id = mail_id;
            _itemtype = itemtype;
            // The shop table index is translated into the select-ticket table row that OpenPopup
            // uses to look up the list.
            _selectTicketIndex = TableShop.GetItemIndex(shoptableIndex);
        }

        /// <summary>
        /// Reached through the EventDelegate each portrait carries; tableIndex is the entry's table
        /// index, not its grid position.
        /// </summary>
        void SelectItem(int tableIndex)
        {
            _selectedTableIndex = tableIndex;

            _btnDone.enabled = true;
            _btnDone.SetState(UIButtonColor.State.Normal, true);

            if (_itemtype == ItemType.SelectTicketCreature)
            {
                // PortraitBase.current is taken as the clicked slot; the previous highlight is
                // cleared only when it is a different slot, so clicking the same slot twice keeps
                // it highlighted.
                if (PortraitBase.current != null)
                {
                    if (_selectedCreaturePortrait != null)
                    {
                        if (_selectedCreaturePortrait != PortraitBase.current)
                            _selectedCreaturePortrait.SelectSlot(false);
                    }
                    PortraitBase.current.SelectSlot(true);
                    _selectedCreaturePortrait = PortraitBase.current;
                }
                // The info panel is refreshed even when current is null, so the details follow the
                // last picked index.
                _selectTicketCreatureInfo.SetData(tableIndex);
                _selectTicketCreatureInfo.OpenUI(true);
            }
            else
            {
                if (ItemPortraitBase.current != null)
                {
                    if (_selectedItemPortrait != null)
                    {
                        if (_selectedItemPortrait != ItemPortraitBase.current)
                            _selectedItemPortrait.SelectSlot(false);
                    }
                    ItemPortraitBase.current.SelectSlot(true);
                    _selectedItemPortrait = ItemPortraitBase.current;
                }
                _selectTicketItemInfo.SetData(tableIndex);
                _selectTicketItemInfo.OpenUI(true);
            }
        }

        /// <summary>
        /// Reachable only after SelectItem enables the done button, so _selectedTableIndex holds a
        /// real pick; nothing is sent yet, because the small portrait popup asks for confirmation
        /// first.
        /// </summary>
        void OnDone()
        {
            StringBuilder itemNamebuilder = new StringBuilder();

            PortraitPopup popup = ((PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup));
            popup.OpenPopup(true);

            if (_itemtype == ItemType.SelectTicketCreature)
            {
                // The grade-coloured name is inserted into the localized confirmation message.
                itemNamebuilder.Append(Util.GameContents.GetCreatureGradeColorName(_selectedTableIndex));

                popup.SetPortraitFromTable(_selectedTableIndex);
                popup.SetPopupLabel(Localization.Get("!"), Util.Localize.GetLocalizeText("Cont_SelectTIcket_GetCreature", itemNamebuilder.ToString()));
            }
            else
            {
                itemNamebuilder.Append(Util.GameContents.GetItemGradeColorName(_selectedTableIndex));

                popup.SetPortraitFromTableItem(_selectedTableIndex);
                popup.SetPopupLabel(Localization.Get("!"), Util.Localize.GetLocalizeText("Cont_SelectTIcket_GetItem", itemNamebuilder.ToString()));
            }
            // Confirming in the portrait popup calls RequestSelectTicket.
            popup.SetConfirmationFunc(RequestSelectTicket);
        }

        void RequestSelectTicket()
        {
            // This popup closes and destroys its portraits before the request goes out; the fields
            // read below are plain values that ClosePopup does not clear.
            ClosePopup();

            creatures.Request request = new creatures.Request();
            request.mail_id = _mail_id;
            if (_itemtype == ItemType.SelectTicketCreature)
            {
                request.select_ticket_creature_id = _selectedTableIndex;
            }
            else
            {
                request.select_ticket_item_id = _selectedTableIndex;
            }
            // false asks for this mail's item only, not all mail.
            request.receive_mail_all = false;

            MailListViewer mailListViewer = (MailListViewer)ContentsViewBase.GetView(ViewNo.Mail);
            // The result is handled by the mail list view; the view is cast to MailListViewer, so
            // the cast throws if ViewNo.Mail returns another type.
            SendGameServer(C2S_Command.RECEIVE_ITEM_OF_MAIL, request, mailListViewer.ResponseRecieveItemOfMail, false);
        }

        /// <summary>
        /// A per-frame loop that tracks how many rows the panel has scrolled and asks
        /// LoadRecycleItem to refill the cells of each row crossed, with forward rows as lower data
        /// and backward rows as upper data.
        /// </summary>
        IEnumerator UpdateListViewer(UIPanel panel, UIScrollView scrollView)
        {
            while (true)
            {
                // Only a scroll view whose content is taller than the panel is processed.
                if (scrollView.shouldMoveVertically)
                {
                    float panelOffsetHeight = panel.clipOffset.y - (_portraitWantSize + (_gridSpacing * 0.7f));
                    int offsetLineCount = -((int)panelOffsetHeight / _portraitWantSize + _gridSpacing);
                    if (offsetLineCount > _preOffsetLineCount)
                    {
                        // Each row between the previous and the new count is loaded from its first
                        // order index, i * 5.
                        for (int i = _preOffsetLineCount + 1; i <= offsetLineCount; i++)
                        {
                            int offsetOrderCount = i * _maxHorizontal;
                            LoadRecycleItem(offsetOrderCount, true);
                        }
                        _preOffsetLineCount = offsetLineCount;
                    }
                    else if (offsetLineCount < _preOffsetLineCount)
                    {
                        for (int i = _preOffsetLineCount - 1; i >= offsetLineCount; i--)
                        {
                            int offsetOrderCount = i * _maxHorizontal;
                            LoadRecycleItem(offsetOrderCount, false);
                        }
                        _preOffsetLineCount = offsetLineCount;
                    }
                }
                // yield null resumes on the next frame; the loop ends only when the coroutine is
                // stopped.
                yield return null;
            }
        }

        /// <summary>
        /// Refills one row of five pooled cells: it picks the slot where the row starts and the
        /// data index it shows, hides cells past the end, fills or clears the rest and moves each
        /// to its grid position.
        /// </summary>
        private void LoadRecycleItem(int offsetOrderCount, bool isLowerData)
        {
            int offset = offsetOrderCount - (_maxHorizontal / _itemCachedCount) + 1;
            int startOrderIndex = (offsetOrderCount - _maxHorizontal) % _itemCachedCount;
            int startItemhIndex = startOrderIndex + (_itemCachedCount * offset);

            // When scrolling back up, the slot is the order index mod the cached count and the
            // data index is the order itself, e.g. order 10 with 20 cached cells uses slots 10-14
            // for entries 10-14.
            if (isLowerData == false)
            {
                startOrderIndex = offsetOrderCount % _itemCachedCount;
                startItemhIndex = offsetOrderCount;
            }

            if (startOrderIndex < 0)
            {
                return;
            }

            // The grid always has at least 15 positions: with 7 entries the limit is 15, so
            // positions 7-14 show reset empty slots while 15 and beyond are hidden.
            int _noDataIndex = _selectTicketIndexes.Count;
            if (15 < _selectTicketIndexes.Count)
            {
                _noDataIndex = _selectTicketIndexes.Count;
            }
            else
            {
                _noDataIndex = 15;
            }

            if (startItemhIndex >= _noDataIndex)
            {
                return;
            }

            for (int i = 0; i < _maxHorizontal; i++)
            {
                if (_itemtype == ItemType.SelectTicketCreature)
                {
                    // The dictionary indexer throws KeyNotFoundException when no portrait exists
                    // for that key, so the pool must hold every slot from startOrderIndex to
                    // startOrderIndex + 4.
                    IconPortrait activeIconPortrait = _iconPortraits[startOrderIndex + i];

                    if (startItemhIndex + i >= _noDataIndex)
                    {
                        activeIconPortrait.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (startItemhIndex + i < _selectTicketIndexes.Count && startItemhIndex + i > -1)
                        {
                            activeIconPortrait.SetPortraitFromTableIndex(_selectTicketIndexes[i]);
                            EventDelegate eventItemSelectChange = new EventDelegate(this, "SelectItem");
                            eventItemSelectChange.parameters[0].value = _selectTicketIndexes[i];
                            activeIconPortrait.SetSlotCallFunc(eventItemSelectChange);
                        }
                        else
                        {
                            activeIconPortrait.ResetSlot();
                        }
                        activeIconPortrait.gameObject.SetActive(true);
                    }
                    // The position is set in both branches, so hidden cells are moved to their new
                    // grid position too.
                    SetIconPortraitPosition(activeIconPortrait, startItemhIndex + i);
                }
                else
                {
                    ItemPortrait activeIconPortrait = _itemPortraits[startOrderIndex + i];

                    if (startItemhIndex + i >= _noDataIndex)
                    {
                        activeIconPortrait.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (startItemhIndex + i < _selectTicketIndexes.Count && startItemhIndex + i > -1)
                        {
                            activeIconPortrait.SetPortraitFromTableIndex(_selectTicketIndexes[i]);
                            EventDelegate eventItemSelectChange = new EventDelegate(this, "SelectItem");
                            eventItemSelectChange.parameters[0].value = _selectTicketIndexes[i];
                            activeIconPortrait.SetSlotCallFunc(eventItemSelectChange);
                        }
                        else
                        {
                            activeIconPortrait.ResetSlot();
                        }
                        activeIconPortrait.gameObject.SetActive(true);
                    }
                    SetItemPortraitPosition(activeIconPortrait, startItemhIndex + i);
                }
            }
        }

        private void SetIconPortraitPosition(IconPortrait portrait, int order)
        {
            // The cell pitch is 80 (72 + 8). With five columns, an odd count, the row is shifted
            // left by two cells (160), which centres column 2 at x 0; an even count would add half
            // a cell. For example, order 7 is column 2 of row 1 and lands at (0, -80).
            int portraitSize = _portraitWantSize + _gridSpacing;
            int offsetHorizontal = (_maxHorizontal % 2) == 0 ? (portraitSize * 2) + (portraitSize / 2) : (portraitSize * 2);
            float offsetVertical = 0;

            float startPosX = -offsetHorizontal + portraitSize * (order % _maxHorizontal);
            // Rows grow downward from y 0 by one pitch each.
            float startPosY = offsetVertical - portraitSize * (order / _maxHorizontal);

            portrait.SetScale(_portraitScaling, _portraitScaling);
            portrait.SetPosition(startPosX, startPosY);
        }

        /// <summary>
        /// The same layout as SetIconPortraitPosition, applied to item portraits so both grids line
        /// up identically.
        /// </summary>
        private void SetItemPortraitPosition(ItemPortrait portrait, int order)
        {
            int portraitSize = _portraitWantSize + _gridSpacing;
            int offsetHorizontal = (_maxHorizontal % 2) == 0 ? (portraitSize * 2) + (portraitSize / 2) : (portraitSize * 2);
            float offsetVertical = 0;

            float startPosX = -offsetHorizontal + portraitSize * (order % _maxHorizontal);
            float startPosY = offsetVertical - portraitSize * (order / _maxHorizontal);

            portrait.SetScale(_portraitScaling, _portraitScaling);
            portrait.SetPosition(startPosX, startPosY);
        }
    }
}
