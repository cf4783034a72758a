using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 세계지도 화면: 월드 프리팹 "<월드 폴더>/WorldMap_<월드 번호>" (WorldMaps) 를 띄우고,
	/// 줌 아웃 때는 다른 대륙으로 가는 화살표, 줌 인 때는 지역 정보/이벤트와 이웃 지역으로 가는 화살표를 보여준다.
	/// 별 보상이 있는 대륙은 별 상자 (모은 별, 다음 별 보상 받기 또는 별 보상 미리보기)를 보여준다.
	/// </summary>
	public class WorldMapView : ContentsViewBase
	{
		public enum WorldMapViewType
		{
			STORY,
			ADVENT,
			RUINS,
		}

		private enum Parts
		{
			WorldMapParent = 1,
			WorldPrevArrow,
			WorldNextArrow,
			RegionPrevArrow,
			RegionNextArrow,
			RegionInfo,
			RegionEvent,
			StarBox,
		}

		private enum RegionInfoParts
		{
			RegionIcon = 0,
			RegionName,
			RegionStar,
		}

		private WorldMaps _worldMap;
		private int _worldMapNo = -1;

		private int _prevWorldNo = -1;
		private int _nextWorldNo = -1;
		private int _prevRegionNo = -1;
		private int _nextRegionNo = -1;
		private int _starRewardNo = -1;

		public WorldMaps worldMap
		{
			get { return _worldMap; }
		}

		public override void OnInitialize()
		{
			base.OnInitialize();

			AddClick(Parts.WorldPrevArrow, MovePrevWorld);
			AddClick(Parts.WorldNextArrow, MoveNextWorld);
			AddClick(Parts.RegionPrevArrow, MovePrevRegion);
			AddClick(Parts.RegionNextArrow, MoveNextRegion);
			AddClick(Parts.StarBox, OnClickStarBox);
		}

		private void AddClick(Parts part, EventDelegate.Callback func)
		{
			UIButton button = GetPart<UIButton>(part);
			if (null != button)
			{
				EventDelegate.Add(button.onClick, func);
			}
		}

		private void SetActivePart(Parts part, bool isActive)
		{
			GameObject go = GetPart<GameObject>(part);
			if (null != go)
			{
				go.SetActive(isActive);
			}
		}

		/// <summary>
		/// 지도의 종류(스토리/강림/유적)를 정하고 연다
		/// </summary>
		public void OpenWorldMapView(WorldMapViewType type)
		{
			GSingleton<StorageDungeon>.instance.worldmapviewType = type;
			OpenView();
		}

		/// <summary>
		/// 월드를 띄운다. 지역을 주면 그 지역으로 줌 인 (creatureId 가 있으면 그 크리처를 주는 던전 표시, isOpenSupportView 면 줌 인 뒤 던전 입장 화면)
		/// </summary>
		public void SetWorldMap(int worldNo, int regionNo = -1, int creatureId = -1, bool isOpenSupportView = false)
		{
			GSingleton<StorageDungeon>.instance.currentWorldNo = worldNo;

			if (null == _worldMap || _worldMapNo != worldNo)
			{
				if (null != _worldMap)
				{
					Destroy(_worldMap.gameObject);
					_worldMap = null;
				}

				GameObject go = ResourceLoader.CreatePrefab(TableWorld.GetWorldPrefabFolderName(worldNo) + "/", "WorldMap_" + worldNo + ".prefab", GetPart<Transform>(Parts.WorldMapParent));
				if (null == go)
				{
					Debug.LogWarning("WorldMapView> no world map prefab : " + worldNo);
					return;
				}

				_worldMap = go.GetComponent<WorldMaps>();
				if (null == _worldMap)
				{
					_worldMap = go.AddComponent<WorldMaps>();
				}
				_worldMapNo = worldNo;
			}

			DisableRegionInfoAndEvent();
			_worldMap.SetWorldMap();
			RefreshStarBox(worldNo);

			if (0 < regionNo)
			{
				_worldMap.SetRegionZoomIn(regionNo, creatureId, isOpenSupportView);
			}
			else
			{
				SetWorldArrow(worldNo);
			}
		}

		/// <summary>
		/// 줌 아웃 상태: 앞뒤 대륙 중 열린 곳으로 가는 화살표
		/// </summary>
		public void SetWorldArrow(int worldNo)
		{
			_prevWorldNo = -1;
			_nextWorldNo = -1;

			if (GSingleton<StorageDungeon>.instance.worldmapviewType == WorldMapViewType.STORY)
			{
				foreach (TableWorldData data in TableWorld.GetSheet().Values)
				{
					if (data.no != worldNo && TableWorld.GetLinkedWorldNo(data.no) == worldNo && IsOpenedRegion(TableWorld.GetStartRegionNo(data.no)))
					{
						_prevWorldNo = data.no;
					}
				}

				int linkedWorldNo = TableWorld.GetLinkedWorldNo(worldNo);
				if (0 < linkedWorldNo && IsOpenedRegion(TableWorld.GetStartRegionNo(linkedWorldNo)))
				{
					_nextWorldNo = linkedWorldNo;
				}
			}

			SetActivePart(Parts.WorldPrevArrow, 0 < _prevWorldNo);
			SetActivePart(Parts.WorldNextArrow, 0 < _nextWorldNo);
			SetActivePart(Parts.RegionPrevArrow, false);
			SetActivePart(Parts.RegionNextArrow, false);
		}

		/// <summary>
		/// 줌 인 상태: 같은 대륙의 앞뒤 지역 중 열린 곳으로 가는 화살표
		/// </summary>
		public void SetRegionArrow(int regionNo)
		{
			_prevRegionNo = -1;
			_nextRegionNo = -1;

			List<int> worldRegionList = GetWorldRegionList(GSingleton<StorageDungeon>.instance.currentWorldNo);
			int index = worldRegionList.IndexOf(regionNo);
			if (0 <= index)
			{
				if (0 < index && IsOpenedRegion(worldRegionList[index - 1]))
				{
					_prevRegionNo = worldRegionList[index - 1];
				}
				if (index + 1 < worldRegionList.Count && IsOpenedRegion(worldRegionList[index + 1]))
				{
					_nextRegionNo = worldRegionList[index + 1];
				}
			}

			SetActivePart(Parts.WorldPrevArrow, false);
			SetActivePart(Parts.WorldNextArrow, false);
			SetActivePart(Parts.RegionPrevArrow, 0 < _prevRegionNo);
			SetActivePart(Parts.RegionNextArrow, 0 < _nextRegionNo);
		}

		/// <summary>
		/// 줌 인 한 지역의 아이콘, 이름, 별 수
		/// </summary>
		public void EnableRegionInfo(int regionNo, string regionIconName)
		{
			GameObject regionInfo = GetPart<GameObject>(Parts.RegionInfo);
			if (null != regionInfo)
			{
				regionInfo.SetActive(true);

				Dictionary<int, GameObject> infoParts = UI.GetUIChildList<GameObject>(regionInfo);
				UISprite icon = UI.GetPart<UISprite>(infoParts, (int)RegionInfoParts.RegionIcon);
				if (null != icon)
				{
					icon.spriteName = regionIconName;
				}

				UILabel nameLabel = UI.GetPart<UILabel>(infoParts, (int)RegionInfoParts.RegionName);
				if (null != nameLabel)
				{
					nameLabel.text = TableRegion.GetRegionName(regionNo);
				}

				UILabel starLabel = UI.GetPart<UILabel>(infoParts, (int)RegionInfoParts.RegionStar);
				if (null != starLabel)
				{
					int dungeonNo = TableRegion.GetStartDungeonNo(regionNo);
					int totalStarCount = 0;
					for (int i = 0; i < TableRegion.GetDungeonCount(regionNo); i++)
					{
						if (GSingleton<StorageUser>.instance.starCountList.ContainsKey(dungeonNo))
						{
							totalStarCount += GSingleton<StorageUser>.instance.starCountList[dungeonNo];
						}
						dungeonNo = TableDungeon.GetLinkedDungeonNo(dungeonNo);
					}
					starLabel.text = Util.Text.StringFormat(new string[] { totalStarCount.ToString(), "/", (TableRegion.GetDungeonCount(regionNo) * 3).ToString() });
				}
			}

			SetRegionArrow(regionNo);
		}

		/// <summary>
		/// 줌 인 한 지역에 이벤트가 열려 있음을 표시
		/// </summary>
		public void EnableRegionEvent(int regionNo)
		{
			GameObject regionEvent = GetPart<GameObject>(Parts.RegionEvent);
			if (null == regionEvent)
			{
				return;
			}

			regionEvent.SetActive(true);
			UILabel label = UI.GetPart<UILabel>(UI.GetUIChildList<GameObject>(regionEvent), 0);
			if (null != label)
			{
				label.text = Localization.Get("EVENT");
			}
		}

		public void DisableRegionInfoAndEvent()
		{
			SetActivePart(Parts.RegionInfo, false);
			SetActivePart(Parts.RegionEvent, false);
			SetActivePart(Parts.RegionPrevArrow, false);
			SetActivePart(Parts.RegionNextArrow, false);
		}

		private void MovePrevWorld()
		{
			if (0 < _prevWorldNo)
			{
				SetWorldMap(_prevWorldNo);
			}
		}

		private void MoveNextWorld()
		{
			if (0 < _nextWorldNo)
			{
				SetWorldMap(_nextWorldNo);
			}
		}

		private void MovePrevRegion()
		{
			if (0 < _prevRegionNo && null != _worldMap)
			{
				_worldMap.MoveRegion(GSingleton<StorageDungeon>.instance.currentRegionNo, _prevRegionNo);
			}
		}

		private void MoveNextRegion()
		{
			if (0 < _nextRegionNo && null != _worldMap)
			{
				_worldMap.MoveRegion(GSingleton<StorageDungeon>.instance.currentRegionNo, _nextRegionNo);
			}
		}

		// 별 상자: 이 대륙의 던전에서 모은 별 / 대륙의 별 (별 보상이 있는 대륙만)
		private void RefreshStarBox(int worldNo)
		{
			GameObject starBox = GetPart<GameObject>(Parts.StarBox);
			if (null == starBox)
			{
				return;
			}
			starBox.SetActive(0 < TableWorld.GetGainStarRewardNo(worldNo));
			UILabel starLabel = UI.GetPart<UILabel>(UI.GetUIChildList<GameObject>(starBox), 0);
			if (null != starLabel)
			{
				starLabel.text = Util.Text.StringFormat(new string[] { GetWorldStarCount(worldNo).ToString(), "/", TableWorld.GetWorldMaxStarAmount(worldNo).ToString() });
			}
		}

		// 별이 다음 별 보상에 닿았으면 받고 (RECEIVE_STAR_REWARD), 아니면 대륙의 별 보상들을 보인다 (StarRewardPopup)
		private void OnClickStarBox()
		{
			int worldNo = GSingleton<StorageDungeon>.instance.currentWorldNo;
			int rewardNo = GetNextStarRewardNo(worldNo);
			if (0 < rewardNo && TableStarReward.GetFunctionValue(rewardNo) <= GetWorldStarCount(worldNo))
			{
				_starRewardNo = rewardNo;
				creatures.Request request = new creatures.Request();
				request.star_func = (int)TableStarReward.GetQuestFunction(rewardNo);
				NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.RECEIVE_STAR_REWARD, request, ResponseStarReward, true, NorreNor.EncryptionMode.kNone);
				return;
			}
			PopupBase.GetPopup(PopupUINo.StarRewardPopup).OpenPopup();
		}

		private void ResponseStarReward(creatures.Response msg)
		{
			creatures.Response.Achievement progress = GetStarProgress(_starRewardNo);
			if (null == progress)
			{
				progress = new creatures.Response.Achievement();
				progress.func_no = (int)TableStarReward.GetQuestFunction(_starRewardNo);
				GSingleton<StorageUser>.instance.starRewardInfoList.Add(progress);
			}
			progress.tier = TableStarReward.GetTier(_starRewardNo);

			PortraitPopup popup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
			popup.OpenPopup(true);
			popup.SetPopupLabel("Title_GetReward", "Cont_GetReward", string.Empty, false);
			for (int i = 0; i < msg.rewards.Count; i++)
			{
				popup.SetSlotFromSprite((ItemType)msg.rewards[i].type, msg.rewards[i].value, i);
				GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
			}
			_topUserInfo.RefreshData();
		}

		// 대륙의 다음 별 보상: TableWorld gainStarRewardNo 부터 이어진 별 보상 중 받은 차례 (StorageUser.starRewardInfoList) 다음; 다 받았으면 -1
		private int GetNextStarRewardNo(int worldNo)
		{
			int rewardNo = TableWorld.GetGainStarRewardNo(worldNo);
			creatures.Response.Achievement progress = GetStarProgress(rewardNo);
			while (0 < rewardNo && null != progress && TableStarReward.GetTier(rewardNo) <= progress.tier)
			{
				rewardNo = TableStarReward.GetLinkedRewardNo(rewardNo);
			}
			return rewardNo;
		}

		private creatures.Response.Achievement GetStarProgress(int rewardNo)
		{
			if (0 >= rewardNo)
			{
				return null;
			}
			int func = (int)TableStarReward.GetQuestFunction(rewardNo);
			return GSingleton<StorageUser>.instance.starRewardInfoList.Find(progress => progress.func_no == func);
		}

		// 대륙의 던전에서 모은 별
		private int GetWorldStarCount(int worldNo)
		{
			int totalStarCount = 0;
			foreach (int regionNo in GetWorldRegionList(worldNo))
			{
				int dungeonNo = TableRegion.GetStartDungeonNo(regionNo);
				for (int i = 0; i < TableRegion.GetDungeonCount(regionNo); i++)
				{
					if (GSingleton<StorageUser>.instance.starCountList.ContainsKey(dungeonNo))
					{
						totalStarCount += GSingleton<StorageUser>.instance.starCountList[dungeonNo];
					}
					dungeonNo = TableDungeon.GetLinkedDungeonNo(dungeonNo);
				}
			}
			return totalStarCount;
		}

		// 대륙의 지역들: 시작 지역부터 이어진 지역 regionCount 개
		private List<int> GetWorldRegionList(int worldNo)
		{
			List<int> regionList = new List<int>();
			int regionNo = TableWorld.GetStartRegionNo(worldNo);
			for (int i = 0; i < TableWorld.GetRegionCount(worldNo) && 0 < regionNo; i++)
			{
				regionList.Add(regionNo);
				regionNo = TableRegion.GetLinkedRegionNo(regionNo);
			}
			return regionList;
		}

		// 유저의 지역 목록에 있고 잠기지 않은 지역
		private bool IsOpenedRegion(int regionNo)
		{
			if (0 >= regionNo)
			{
				return false;
			}

			List<RegionSimpleData> regionList;
			switch (TableRegion.GetType(regionNo))
			{
				case RegionType.Normal:
					regionList = GSingleton<StorageUser>.instance.normalRegionList;
					break;
				case RegionType.Hard:
					regionList = GSingleton<StorageUser>.instance.hardRegionList;
					break;
				case RegionType.Hell:
					regionList = GSingleton<StorageUser>.instance.hellRegionList;
					break;
				default:
					return false;
			}

			for (int i = 0; i < regionList.Count; i++)
			{
				if (regionList[i].regionNo == regionNo)
				{
					return regionList[i].state != RegionState.Lock;
				}
			}
			return false;
		}
	}
}
