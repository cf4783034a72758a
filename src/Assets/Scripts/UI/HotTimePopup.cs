/*
 * Shows current bonus events in three tabs: region, creature and item. On each open, OpenPopup
 * first resets both the creature and the item panels to gray. It then fills each panel from the
 * last matching upgrade bonus event and finally opens the region tab. Only the region tab uses the
 * shared base list, and it rebuilds that list from StorageDungeon every time it is selected. The
 * creature and item tabs clear the list and just show their panels, which were filled once when
 * the popup opened. _eventType is shared state that tells TabRefresh which tab button to
 * highlight.
 */
using UnityEngine;
using System;
using creatures;
using static creatures.Response;
using System.Collections.Generic;

namespace Creatures
{
    public class HotTimePopup : ListPopupBase
    {
		// Parts
		private enum Parts 
		{
			RegionEvent = 0,
			CreatureEvent,
			ItemEvent,
			RegionBtn,
			CreatureBtn,
			ItemBtn
		}
		/// <summary>
		/// Child indexes inside the creature and item panels.
		/// </summary>
		private enum CreatureItemParts
		{
			EventTime = 1,
			Option_01,
			Option_02,
			OptionValue_01,
			OptionValue_02,
			EventList,
			NoData
		}

		/// <summary>
		/// Child indexes inside each panel's EventList; the type slots run from Type_Start to
		/// Type_End and the portrait slots from Portrait_Start to Portrait_End (20 slots).
		/// </summary>
		private enum EventListParts
		{
			All = 0,
			Type_Start = 2,
			Type_End = 6,
			Portrait_Start = 7,
			Portrait_End = 26,
		}

		private enum EventType
		{
			Region = 0,
			Creature,
			Item,
		}

		private EventType _eventType = HotTimePopup.EventType.Region;
		private GameObject _regionEvent = null;
		private GameObject _creatureEvent = null;
		private GameObject _itemEvent = null;

		private UIButton _regionBtn = null;
		private UIButton _creatureBtn = null;
		private UIButton _itemBtn = null;

        public override void OnInitialize()
        {
			base.OnInitialize();

			// Tab UI
			_regionEvent = GetPart<GameObject>(Parts.RegionEvent);
			_creatureEvent = GetPart<GameObject>(Parts.CreatureEvent);
			_itemEvent = GetPart<GameObject>(Parts.ItemEvent);

			_regionBtn = GetPart<UIButton>(Parts.RegionBtn);
			_creatureBtn = GetPart<UIButton>(Parts.CreatureBtn);
			_itemBtn = GetPart<UIButton>(Parts.ItemBtn);

			EventDelegate.Add(_regionBtn.onClick, OpenRegionEvnet);
			EventDelegate.Add(_creatureBtn.onClick, OpenCreatureEvent);
			EventDelegate.Add(_itemBtn.onClick, OpenItemEvent);

			// For this service nation only, the title label is set to shrink its text and is
			// resized and moved within a fixed rect.
			if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
			{
				Transform titleObj = transform.FindChild("Label_Title");
				UILabel labelTitle = titleObj.GetComponent<UILabel>();

				labelTitle.overflowMethod = UILabel.Overflow.ShrinkContent;
				labelTitle.SetRect(0, 0, 204, 20);
				labelTitle.transform.localPosition = new Vector3(0, 344f, 0);
			}
        }

		public override void OpenPopup(bool isIndependent = true)
		{
			base.OpenPopup(isIndependent);

			// Graying must run before filling, because the fill step only un-grays and shows the
			// slots that the event covers, and the reset also removes portraits created on an
			// earlier opening.
			SetCreatureItemEventList_AllGray(EventType.Creature);
			SetCreatureItemEventList_AllGray(EventType.Item);

			SetCreatureItemEventList(EventType.Creature);
			SetCreatureItemEventList(EventType.Item);

			// Region is always the tab shown first, whichever tab was active when the popup last
			// closed.
			OpenRegionEvnet();
		}

		private void OpenRegionEvnet()
		{
			_eventType = EventType.Region;
			TabRefresh();

			_regionEvent.SetActive(true);
			_creatureEvent.SetActive(false);
			_itemEvent.SetActive(false);

			SetSimpleInfoGap(100, 1);
			SetHotTimeEventList();
		}

		private void OpenCreatureEvent()
		{
			_eventType = EventType.Creature;
			TabRefresh();
			// The base list only holds region rows, so it is emptied while a panel that does not
			// use it is shown.
			ClearAllDataList();

			_regionEvent.SetActive(false);
			_creatureEvent.SetActive(true);
			_itemEvent.SetActive(false);
		}

		private void OpenItemEvent()
		{
			_eventType = EventType.Item;
			TabRefresh();
			ClearAllDataList();

			_regionEvent.SetActive(false);
			_creatureEvent.SetActive(false);
			_itemEvent.SetActive(true);
		}

		/// <summary>
		/// Builds the region tab's rows from two sources: dungeon hot-time events, and every PvP
		/// hot-time event without filtering.
		/// </summary>
		private void SetHotTimeEventList()
		{
			List<HotTimeData> regionDataList = new List<HotTimeData>();
			for (int i = 0; i < GSingleton<StorageDungeon>.instance.hotTimeEventList.Count; ++i)
			{
                // Skips an event only when it names a region whose type is none of Normal, Hard,
                // Hell, Ruins or Advent; an event with regionIndex 0 is always kept.
                if (GSingleton<StorageDungeon>.instance.hotTimeEventList[i].regionIndex != 0 &&
                    TableRegion.GetType(GSingleton<StorageDungeon>.instance.hotTimeEventList[i].regionIndex) != RegionType.Normal &&
                    TableRegion.GetType(GSingleton<StorageDungeon>.instance.hotTimeEventList[i].regionIndex) != RegionType.Hard &&
                    TableRegion.GetType(GSingleton<StorageDungeon>.instance.hotTimeEventList[i].regionIndex) != RegionType.Hell &&
                    TableRegion.GetType(GSingleton<StorageDungeon>.instance.hotTimeEventList[i].regionIndex) != RegionType.Ruins &&
                    TableRegion.GetType(GSingleton<StorageDungeon>.instance.hotTimeEventList[i].regionIndex) != RegionType.Advent)
                    continue;

				HotTimeData data = new HotTimeData(GSingleton<StorageDungeon>.instance.hotTimeEventList[i]);
				regionDataList.Add(data);
			}

			for (int i = 0; i < GSingleton<StorageDungeon>.instance.pvpHotTimeEventList.Count; ++i)
			{
				HotTimeData data = new HotTimeData(GSingleton<StorageDungeon>.instance.pvpHotTimeEventList[i]);
				regionDataList.Add(data);
			}	

			SetDataListWithRefresh(ListPopupType.HotTimeRegionEventSimpleInfo, regionDataList);

			// Child 7 of the region panel is shown only when the combined list is empty.
			if (regionDataList.Count > 0)
				UI.GetUIChildList<GameObject>(_regionEvent)[7].SetActive(false);
			else
				UI.GetUIChildList<GameObject>(_regionEvent)[7].SetActive(true);
		}

		/// <summary>
		/// Fills one panel from a single upgrade bonus event. Because the loop keeps overwriting
		/// targetEvent, the last matching entry in upgradePlusBonusEventList wins and earlier ones
		/// are ignored.
		/// </summary>
		private void SetCreatureItemEventList(EventType type)
		{
			UpgradePlusBonusEvent targetEvent = null;
			foreach (UpgradePlusBonusEvent data in GSingleton<StorageUser>.instance.upgradePlusBonusEventList)
			{
				switch (type)
				{
				case EventType.Creature:
					if (data.event_type == UpgradePlusBonusEvent.EventType.ALL_CREATURE ||
						data.event_type == UpgradePlusBonusEvent.EventType.CREATURE_ELEMENTAL_TYPE ||
						data.event_type == UpgradePlusBonusEvent.EventType.SPECIFIC_CREATURE)
						targetEvent = data;
					break;
				case EventType.Item:
					if (data.event_type == UpgradePlusBonusEvent.EventType.ALL_ITEM ||
						data.event_type == UpgradePlusBonusEvent.EventType.ITEM_TYPE ||
						data.event_type == UpgradePlusBonusEvent.EventType.SPECIFIC_ITEM)
						targetEvent = data;
					break;
				}
			}

			GameObject parent = null, child = null, grandChild = null;

			switch (type) 
			{
			case EventType.Creature:
				parent = _creatureEvent;
				child = UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.EventList];
				break;
			case EventType.Item:
				parent = _itemEvent;
				child = UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.EventList];
				break;
			}

			// With no matching event the panel shows only its NoData child, and every slot stays
			// in the gray state set by SetCreatureItemEventList_AllGray.
			if (targetEvent == null)
			{
				UI.GetUIChildList<UILabel>(parent)[(int)CreatureItemParts.EventTime].text = string.Empty;
				UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.Option_01].SetActive(false);
				UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.Option_02].SetActive(false);
				UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.OptionValue_01].SetActive(false);
				UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.OptionValue_02].SetActive(false);
				UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.NoData].SetActive(true);
				return;
			}

			UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.NoData].SetActive(false);

			// start_time and end_time are Unix seconds. A DateTime built this way has unspecified
			// kind, which ToLocalTime treats as UTC, so the times shown are in device local time.
			DateTime startTime = (new System.DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(targetEvent.start_time)).ToLocalTime();
			DateTime endTime = (new System.DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(targetEvent.end_time)).ToLocalTime();
			// Produces text such as 2024.03.05 09:00 ~ 2024.03.12 23:59.
			UI.GetUIChildList<UILabel>(parent)[(int)CreatureItemParts.EventTime].text =
				String.Format("{0:0000}.{1:00}.{2:00} {3:00}:{4:00} ~ {5:0000}.{6:00}.{7:00} {8:00}:{9:00}",
				startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute,
				endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute);

			// The array is indexed by the numeric event_type minus one, so these six keys must
			// line up with event_type values 1 through 6.
			string[] optionStr = new string[] { "Cont_EnforceEventAllCreature", "Cont_EnforceEventElementalCreature", "Cont_EnforceEventSpecialCreature", 
												"Cont_EnforceEventAllCreatureItem", "Cont_EnforceEventItemType", "Cont_EnforceEventSpecialItem" };

			UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.Option_01].SetActive(true);
			UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.Option_02].SetActive(true);
			UI.GetUIChildList<UILabel>(parent)[(int)CreatureItemParts.Option_01].text = Localization.Get(optionStr[((int)targetEvent.event_type) - 1]);

			UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.OptionValue_01].SetActive(true);
			UI.GetUIChildList<GameObject>(parent)[(int)CreatureItemParts.OptionValue_02].SetActive(true);
			// Bonuses are stored in hundredths, e.g. upgrade_chance_bonus 150 is passed as 1.5 to
			// the Multiple format.
			UI.GetUIChildList<UILabel>(parent)[(int)CreatureItemParts.OptionValue_01].text = string.Format(Localization.Get("Multiple"), targetEvent.upgrade_chance_bonus / 100f);
			UI.GetUIChildList<UILabel>(parent)[(int)CreatureItemParts.OptionValue_02].text = string.Format(Localization.Get("Multiple"), targetEvent.fail_bonus / 100f);

			GameObject viewAll = null;
			switch (targetEvent.event_type) 
			{
			case UpgradePlusBonusEvent.EventType.ALL_CREATURE:
				// For an all-creature event, the three sprites under the All slot's first child
				// are un-grayed and child 2 of that slot is shown.
				grandChild = UI.GetUIChildList<GameObject>(child)[(int)EventListParts.All];
				viewAll = UI.GetUIChildList<GameObject>(grandChild)[0];

				for (int ii = 0; ii < 3; ++ii)	// 전체 창조물 엘리멘탈 타입은 3개
					SetGray(UI.GetUIChildList<UISprite>(viewAll)[ii], false);
				UI.GetUIChildList<GameObject>(grandChild)[2].SetActive(true);

				break;
			case UpgradePlusBonusEvent.EventType.ALL_ITEM:
				grandChild = UI.GetUIChildList<GameObject>(child)[(int)EventListParts.All];
				viewAll = UI.GetUIChildList<GameObject>(grandChild)[0];

				for (int ii = 0; ii < 3; ++ii)	// 전체 아이템 엘리멘탈 타입은 3개
					SetGray(UI.GetUIChildList<UISprite>(viewAll)[ii], false);
				UI.GetUIChildList<GameObject>(grandChild)[2].SetActive(true);

				break;
			case UpgradePlusBonusEvent.EventType.CREATURE_ELEMENTAL_TYPE:
				// Each apply_type number maps to slot Type_Start + num - 1, e.g. type 1 gives
				// child 2 and type 3 gives child 4; a number outside the slot range would index
				// past the list.
				foreach (int num in targetEvent.apply_type) 
				{
					grandChild = UI.GetUIChildList<GameObject>(child)[(int)EventListParts.Type_Start + (num - 1)];

					SetGray(UI.GetUIChildList<UISprite>(grandChild)[0], false);
					UI.GetUIChildList<GameObject>(grandChild)[2].SetActive(true);
				}
				break;
			case UpgradePlusBonusEvent.EventType.ITEM_TYPE:
				foreach (int num in targetEvent.apply_type)
				{
					grandChild = UI.GetUIChildList<GameObject>(child)[(int)EventListParts.Type_Start + (num - 1)];

					SetGray(UI.GetUIChildList<UISprite>(grandChild)[0], false);
					UI.GetUIChildList<GameObject>(grandChild)[2].SetActive(true);
				}
				break;
			case UpgradePlusBonusEvent.EventType.SPECIFIC_CREATURE:

				for (int i = 0; i < targetEvent.apply_id.Count; ++i)
				{
					// The i-th applied id uses portrait slot Portrait_Start + i, so only the first
					// 20 ids have a slot.
					grandChild = UI.GetUIChildList<GameObject>(child)[(int)EventListParts.Portrait_Start + i];
					UI.GetUIChildList<GameObject>(grandChild)[2].SetActive(true);

					// The portrait prefab is created under the slot's first Transform child and
					// takes that child's layer, so the new instance shares the slot's layer.
					IconPortrait portrait = ResourceLoader.CreatePrefab("UI", "Portrait.prefab", UI.GetUIChildList<Transform>(grandChild)[0]).GetComponent<IconPortrait>();	
					// Built with only the creature id filled in, just for showing the portrait and
					// opening its info popup.
					CreatureData cdata = new CreatureData(-1, targetEvent.apply_id[i], 1, 1, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 0, 0); 
					portrait.gameObject.layer = UI.GetUIChildList<GameObject>(grandChild)[0].layer;
					portrait.SetPortrait(cdata);
					// The callback is found by method name, so renaming OpenCreaturePopup breaks
					// this binding without a compile error; parameter 0 carries the data passed to
					// it.
					EventDelegate ed = new EventDelegate(this, "OpenCreaturePopup");
					ed.parameters[0].value = cdata;
					portrait.SetSlotCallFunc(ed);
				}

				break;
			case UpgradePlusBonusEvent.EventType.SPECIFIC_ITEM:

				for (int i = 0; i < targetEvent.apply_id.Count; ++i)
				{
					grandChild = UI.GetUIChildList<GameObject>(child)[(int)EventListParts.Portrait_Start + i];
					UI.GetUIChildList<GameObject>(grandChild)[2].SetActive(true);

					ItemPortrait portrait = ResourceLoader.CreatePrefab("UI", "ItemPortrait.prefab", UI.GetUIChildList<Transform>(grandChild)[0]).GetComponent<ItemPortrait>();
                    ItemData idata = new ItemData(-1, targetEvent.apply_id[i], 1, 0, -1, 0, 0, false); 
					portrait.gameObject.layer = UI.GetUIChildList<GameObject>(grandChild)[0].layer;
					portrait.SetItemPortrait(idata);
                    // Bound by name to OpenItemPopup in the same way, with the item data as its
                    // single parameter.
                    EventDelegate ed = new EventDelegate(this, "OpenItemPopup");
					ed.parameters[0].value = idata;
					portrait.SetSlotCallFunc(ed);
				}

				break;
			}
		}

		/// <summary>
		/// Resets one panel's EventList: the All slot and the type slots are grayed with their
		/// child 2 hidden, and portrait slots lose any created portraits.
		/// </summary>
		private void SetCreatureItemEventList_AllGray(EventType type)
		{			
			GameObject parent = null;
			int num = 0;

			switch (type) 
			{
			case EventType.Creature:
				parent = UI.GetUIChildList<GameObject>(_creatureEvent)[(int)CreatureItemParts.EventList];
				break;
			case EventType.Item:
				parent = UI.GetUIChildList<GameObject>(_itemEvent)[(int)CreatureItemParts.EventList];
				// The item panel has one type slot fewer. Creature grays slots 2 to 6, and item
				// grays slots 2 to 5.
				num = 1;
				break;
			}

			GameObject child = null;
			GameObject grandChild = null;

			child = UI.GetUIChildList<GameObject>(parent)[(int)EventListParts.All];
			grandChild = UI.GetUIChildList<GameObject>(child)[0];

			for (int i = 0; i < 3; ++i)		// 전체 창조물 엘리멘탈 타입은 3개
				SetGray(UI.GetUIChildList<UISprite>(grandChild)[i], true);
			UI.GetUIChildList<GameObject>(child)[2].SetActive(false);

			for (int i = (int)EventListParts.Type_Start; i <= (int)EventListParts.Type_End - num; ++i) 
			{
				child = UI.GetUIChildList<GameObject>(parent)[i];
				SetGray(UI.GetUIChildList<UISprite>(child)[0], true);
				UI.GetUIChildList<GameObject>(child)[2].SetActive(false);
			}

			for (int i = (int)EventListParts.Portrait_Start; i <= (int)EventListParts.Portrait_End; ++i)
			{
				child = UI.GetUIChildList<GameObject>(parent)[i];
				// Removing earlier portraits is needed because each fill instantiates new ones;
				// without it, reopening the popup would stack them.
				UI.RemoveAllChildObject(UI.GetUIChildList<GameObject>(child)[0]);
				UI.GetUIChildList<GameObject>(child)[2].SetActive(false);
			}
		}

		/// <summary>
		/// Sets every tab button to btn_tab_04 and then gives only the tab matching _eventType
		/// btn_tab_02.
		/// </summary>
		private void TabRefresh()
		{
			// init tab
			UI.GetUIChildList<UISprite>(_regionBtn.gameObject)[0].spriteName = "btn_tab_04";
			UI.GetUIChildList<UISprite>(_creatureBtn.gameObject)[0].spriteName = "btn_tab_04";
			UI.GetUIChildList<UISprite>(_itemBtn.gameObject)[0].spriteName = "btn_tab_04";

			switch(_eventType)
			{
			case EventType.Region:
				UI.GetUIChildList<UISprite>(_regionBtn.gameObject)[0].spriteName = "btn_tab_02";
				break;
			case EventType.Creature:
				UI.GetUIChildList<UISprite>(_creatureBtn.gameObject)[0].spriteName = "btn_tab_02";
				break;
			case EventType.Item:
				UI.GetUIChildList<UISprite>(_itemBtn.gameObject)[0].spriteName = "btn_tab_02";
				break;
			}
		}

		/// <summary>
		/// A null sprite is ignored. Otherwise the sprite is switched to or from the grayscale
		/// atlas under UI/UIGrayscaleAtlas/.
		/// </summary>
		private void SetGray(UISprite sprite, bool isGray)
		{
			if (sprite != null)
				Util.ATLAS.ChangeAtlasGrayscale(sprite, "UI/UIGrayscaleAtlas/", isGray);
		}

		/// <summary>
		/// Called by name through the EventDelegate set up in SetCreatureItemEventList.
		/// </summary>
		void OpenCreaturePopup(CreatureData data)
		{
			CreaturePopup popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
			popup.OpenPopup(data, CreaturePopupStyle.LAYOUT_INFO);
		}

		void OpenItemPopup(ItemData data)
		{
			ItemPopup popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
			popup.OpenPopup(data, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
		}
    }
}
