/*
 * Shows the entry screen for two event dungeons, Advent and Ruins, and sets each button to look
 * open, rank-locked or coming soon. Opening the view first asks the server for the new-mark list,
 * and the base view is opened from that response handler. This keeps the screen from being built
 * before StorageUser has the new-mark info. A click re-checks the same open flag and a rank limit,
 * shows a popup if entry is refused, and otherwise opens the world map. The Advent path first
 * fetches the event dungeon list and refills the shared region and progress collections.
 */
#define ENABLE_LOG

using UnityEngine;

namespace Creatures
{
	public class EventDungeonModeView : ContentsViewBase
	{
		/// <summary>
		/// Values are indices handed to GetPart, written as 8 * n + m. For example,
		/// AdventDungeonButton is 8 * 1 + 6 = 14 and RuinsDungeonButton is 8 * 2 + 8 = 26.
		/// </summary>
		private enum Parts
		{
			FixedGroup = 0,
			AdventDungeonButton = 8 * 1 + 6,
			AdventLock = 8 * 1 + 7,
			AdventComingSoon = 8 * 1 + 8,
			RuinsDungeonButton = 8 * 2 + 8,
			RuinsLock = 8 * 2 + 9,
			RuinsComingSoon = 8 * 2 + 10,
		}

		private enum NewIcon
		{
			/// <summary>
			/// Index into the child list of a dungeon button: 8 * 12 + 3 = 99. Both buttons use
			/// this index, so their child lists must line up.
			/// </summary>
			NewIcon = 8 * 12 + 3,
		}

		UIButton _enterAdventButton;
		GameObject _newAdventIcon;
		GameObject _adventLock;
		GameObject _adventComingSoon;
		UIButton _enterRuinsButton;
		public UIButton enterRuninsButton{get{return _enterRuinsButton;}}
		GameObject _newRuinsIcon;
		GameObject _ruinsLock;
		GameObject _ruinsComingSoon;

		/// <summary>
		/// Caches parts and hooks up the click handlers. It must run before OpenModeView, which
		/// dereferences every cached field.
		/// </summary>
		public override void OnInitialize()
		{
			_enterAdventButton = GetPart<UIButton>(Parts.AdventDungeonButton);
			EventDelegate.Add(_enterAdventButton.onClick, OpenAdventDungeonList);
			_newAdventIcon = UI.GetUIChildList<GameObject>(_enterAdventButton.gameObject)[(int)NewIcon.NewIcon];
			_adventLock = GetPart<GameObject>(Parts.AdventLock);
			_adventComingSoon = GetPart<GameObject>(Parts.AdventComingSoon);
			
			_enterRuinsButton = GetPart<UIButton>(Parts.RuinsDungeonButton);
			EventDelegate.Add(_enterRuinsButton.onClick, OpenRuinsDungeonList);
			_newRuinsIcon = UI.GetUIChildList<GameObject>(_enterRuinsButton.gameObject)[(int)NewIcon.NewIcon];
			_ruinsLock = GetPart<GameObject>(Parts.RuinsLock);
			_ruinsComingSoon = GetPart<GameObject>(Parts.RuinsComingSoon);

			Transform fixedGroup = GetPart<Transform>(Parts.FixedGroup);
		}

		public override void OpenView()
		{
			creatures.Request request = new creatures.Request();
			request.serial = 1;
			// The reply goes to ResponseNewMark, so the screen is only built once the new-mark
			// data has come back.
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_NEW_MARK_LIST, request, ResponseNewMark);
		}

		public void ResponseNewMark(creatures.Response msg)
		{
			// Stores the new-mark reply before the button states are worked out.
			GSingleton<StorageUser>.instance.SetNewMarkInfo(msg);

			OpenModeView();
		}

		void OpenModeView()
		{
			base.OpenView();

			// 어드벤처 던전
			// 1. 오픈 예정이 아닐때만
			if(GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Advent == true)
			{
				// Advent is flagged open, so the coming-soon cover is hidden. The table's open
				// rank then decides between unlocked and locked; for example, open rank 10 with
				// user rank 10 is unlocked.
				_adventComingSoon.SetActive(false);

				// 2. 오픈랭크에 해당되면
				if(TableInitData.GetOpenAdventRank(TableInitData.TableType.JUNCTION) <= GSingleton<StorageUser>.instance.rank)
				{
					// 그레이 스케일 xx
					Util.ATLAS.ChangeAtlasGrayscale(_enterAdventButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", false);
					// 잠금 xx
					_adventLock.SetActive(false);

					// NEW
					if(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.ADVENT_DUNGEON_OPEN) == true)
					{
						_newAdventIcon.SetActive(true);
						// The mark is switched off right after its icon is shown in this pass.
						GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.ADVENT_DUNGEON_OPEN, false);
					}
					else
					{
						_newAdventIcon.SetActive(false);
					}
				}
				// 2. 오픈랭크에 해당되지 않으면
				else
				{
					// 그레이 스케일 oo
					Util.ATLAS.ChangeAtlasGrayscale(_enterAdventButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
					// 잠금 oo
					_adventLock.SetActive(true);
					// A rank-locked button never shows NEW.
					_newAdventIcon.SetActive(false);
				}
			}
			// 1. 오픈 예정이면
			else
			{
				// 그레이 스케일 oo
				Util.ATLAS.ChangeAtlasGrayscale(_enterAdventButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
				// 잠금 xx
				_adventComingSoon.SetActive(true);
				
				// Coming soon also greys the button and hides NEW. The lock object is left as it
				// was.
				_newAdventIcon.SetActive(false);
			}

			// 유적 던전
			// 1. 오픈 예정이 아닐때만
			if(GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Ruins == true)
			{
				// The Ruins state follows the Advent steps but has no NEW check.
				_ruinsComingSoon.SetActive(false);

				// 2. 오픈랭크에 해당되면
				if(TableInitData.GetOpenRuinsRank(TableInitData.TableType.JUNCTION) <= GSingleton<StorageUser>.instance.rank)
				{
					// 그레이 스케일 xx
					Util.ATLAS.ChangeAtlasGrayscale(_enterRuinsButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", false);
					// 잠금 xx
					_ruinsLock.SetActive(false);
				}
				// 2. 오픈랭크에 해당되지 않으면
				else
				{
					// 그레이 스케일 oo
					Util.ATLAS.ChangeAtlasGrayscale(_enterRuinsButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
					// 잠금 oo
					_ruinsLock.SetActive(true);
				}
			}
			// 1. 오픈 예정이면
			else
			{
				// 그레이 스케일 oo
				Util.ATLAS.ChangeAtlasGrayscale(_enterRuinsButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
				// 잠금 xx
				_ruinsComingSoon.SetActive(true);
			}

			// The Ruins NEW icon is hidden in every state.
			_newRuinsIcon.SetActive(false);
		}

		public void OpenAdventDungeonList()
		{
			// Entry is gated on StorageUser.unlockAdventRank, while the popup text shows the
			// table's open rank. For example, rank 9 against an unlock rank of 10 shows the
			// LockContents popup and returns.
			if(GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Advent)
			{
				// 오픈 레벨에 해당 안되면
				if(GSingleton<StorageUser>.instance.rank < GSingleton<StorageUser>.instance.unlockAdventRank)
				{
					GlobalSystemPopup.OpenPopup(true);
					GlobalSystemPopup.SetPopup("!", Util.Localize.GetLocalizeText("LockContents", TableInitData.GetOpenAdventRank(TableInitData.TableType.JUNCTION)));
					return;
				}
			}
			else
			{
				// If the content is flagged not open, a coming-soon popup is shown and no request
				// is sent.
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("!", "ComingSoon");
				return;
			}

			RequestAdventList();
		}

		public void RequestAdventList()
		{
			creatures.Request request = new creatures.Request();
			// Asks the server only for Advent-type event dungeons.
			request.event_dungeon_type = (int)DUNGEON_TYPE.DUNGEON_TYPE_ADVENT;
			SendGameServer(creatures.C2S_Command.GET_EVENT_DUNGEON_LIST, request, ResponseGetAdventDungeonList);
		}
		
		public void ResponseGetAdventDungeonList(creatures.Response msg)
		{
			// An empty list shows a caution popup and leaves the stored region and progress data
			// untouched.
			if(msg.event_dungeon_list.Count <= 0)
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NoRegion");
				return;
			}
			
			// Both collections are emptied before the refill, so regions missing from this reply
			// don't linger.
			GSingleton<StorageUser>.instance.adventRegionList.Clear();
			GSingleton<StorageUser>.instance.dicAdventProgressInfo.Clear();
			
			for(int i = 0; i < msg.event_dungeon_list.Count; i++)
			{
				RegionSimpleData adventRegionInfo = new RegionSimpleData(msg.event_dungeon_list[i].region_data_id, msg.event_dungeon_list[i].end_time, msg.event_dungeon_list[i].start_time, msg.event_dungeon_list[i].remain_time);
				GSingleton<StorageUser>.instance.adventRegionList.Add(adventRegionInfo);
				
				DungeonProgressInfo progressInfo = new DungeonProgressInfo(msg.event_dungeon_list[i].region_data_id, msg.event_dungeon_list[i].progress_id, msg.event_dungeon_list[i].is_cleared);
				// Progress is keyed by region_data_id, the same id stored in each region entry.
				GSingleton<StorageUser>.instance.dicAdventProgressInfo.Add(msg.event_dungeon_list[i].region_data_id, progressInfo);
			}
			
			WorldMapView view = ContentsViewBase.GetView(ViewNo.WorldMapView) as WorldMapView;
			view.OpenWorldMapView(WorldMapView.WorldMapViewType.ADVENT);
			// The map starts on the table's Advent start world.
			view.SetWorldMap(TableInitData.GetStartAdventWorldNo(TableInitData.TableType.JUNCTION));
		}

		/// <summary>
		/// Uses the same gating as Advent, with the Ruins flag and rank. On success it opens the
		/// Ruins world map straight away, with no server request and no refresh of stored data.
		/// </summary>
		public void OpenRuinsDungeonList()
		{
			if(GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Ruins)
			{
				// 오픈 레벨에 해당 안되면
				if(GSingleton<StorageUser>.instance.rank < GSingleton<StorageUser>.instance.unlockRuinsRank)
				{
					GlobalSystemPopup.OpenPopup(true);
					GlobalSystemPopup.SetPopup("!", Util.Localize.GetLocalizeText("LockContents", TableInitData.GetOpenRuinsRank(TableInitData.TableType.JUNCTION)));
					return;
				}
			}
			else
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("!", "ComingSoon");
				return;
			}

			WorldMapView view = ContentsViewBase.GetView(ViewNo.WorldMapView) as WorldMapView;
			view.OpenWorldMapView(WorldMapView.WorldMapViewType.RUINS);
			view.SetWorldMap(TableInitData.GetStartRuinsWorldNo(TableInitData.TableType.JUNCTION));
		}
	}
}
