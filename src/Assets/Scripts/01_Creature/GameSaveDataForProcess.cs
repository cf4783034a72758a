using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 던전 이어하기 저장 파일 : 진행 정보 ({persistentDataPath}/dungeonsave_process_{userId}.data)
	/// 던전, 에리어, 턴, 획득 보상, 드랍 목록, 던전 오브젝트, 필드 스킬, 빅보스 분열 정보, 본 대화.
	/// </summary>
	public class GameSaveDataForProcess : GAMEDATA_FILE
	{
		public int _worldNo = -1;
		public int _regionNo = -1;
		public int _dungeonNo = -1;
		public List<int> _areaList = new List<int>();
		public int _currentAreaOrder = 0;
		public TeamEnum _currentTeam = TeamEnum.BlueTeam;
		public int _phaseCount = 1;
		public int _playerTurnCount = 0;
		public int _enemyTurnCount = 0;
		public int _npcCreateOrder = 0;
		public int _acquireGold = 0;
		public int _acquireExp = 0;
		public int _deadCreatureCount = 0;
		public int _starAcivementCount = 3;
		public bool _isFriendJoinCombat = false;
		public int _vipContinueCount = 0;
		public List<DungeonDropData> _acquireDropDataList = new List<DungeonDropData>();
		public List<int> _dropCreatureList = new List<int>();
		public List<int> _dropItemList = new List<int>();
		public List<TileObjectData> _dungeonObjectList = new List<TileObjectData>();
		public FieldSkillSet _fieldSkillSet = null;
		public BigBossDivideSaveData _bigBossDivideSaveData = new BigBossDivideSaveData();
		public List<string> _storyDialogList = new List<string>();

		public GameSaveDataForProcess() : base(GameDataType.GameSaveDataForProcess)
		{
		}

		public static string GetSaveFilePath()
		{
			return string.Format("{0}/dungeonsave_process_{1}.data", Application.persistentDataPath, GSingleton<StorageUser>.instance.userId);
		}

		public static bool IsHaveFile()
		{
			return File.Exists(GetSaveFilePath());
		}

		public static void DeleteSaveFile()
		{
			if (File.Exists(GetSaveFilePath()))
				File.Delete(GetSaveFilePath());
		}

		protected override string GetFileFullPath()
		{
			return GetSaveFilePath();
		}

		/// <summary>
		/// 던전 상태를 담는다.
		/// </summary>
		public void Compose(DungeonData data)
		{
			StorageDungeon storageDungeon = GSingleton<StorageDungeon>.instance;

			_worldNo = data._currentWorldNo;
			_regionNo = data._currentRegionNo;
			_dungeonNo = data._currentDungeonNo;
			_areaList = new List<int>(storageDungeon.currentAreaList);
			_currentAreaOrder = data.currentAreaOrder;
			_currentTeam = data.currentTeam;
			_phaseCount = data.phaseCount;
			_playerTurnCount = data.playerTurnCount;
			_enemyTurnCount = data.enemyTurnCount;
			_npcCreateOrder = data.npcCreateOrder;
			_acquireGold = data.acquireGold;
			_acquireExp = data.acquireExp;
			_deadCreatureCount = data.deadCreatureCount;
			_starAcivementCount = data.starAcivementCount;
			_isFriendJoinCombat = data.isFriendJoinCombat;
			_vipContinueCount = data.vipContinueCount;
			_acquireDropDataList = new List<DungeonDropData>(data.acquireDropDataList);
			_dropCreatureList = new List<int>(storageDungeon.dropCreatureList);
			_dropItemList = new List<int>(storageDungeon.dropItemList);

			_dungeonObjectList.Clear();
			for (int i = 0; i < data.dungeonObjectList.Count; i++)
			{
				TileObject tileObject = data.dungeonObjectList[i];
				if (null != tileObject && tileObject.objectId != -1)
					_dungeonObjectList.Add(new TileObjectData(tileObject.tileId, tileObject.objectId));
			}

			_fieldSkillSet = data.gameProcessData.fieldSkillSet;
			_bigBossDivideSaveData = data.bigBossDivideSaveData;
			_storyDialogList = new List<string>(data.storyDialogList);
		}

		/// <summary>
		/// 읽은 상태를 던전에 되돌린다.
		/// </summary>
		public void Apply(DungeonData data)
		{
			StorageDungeon storageDungeon = GSingleton<StorageDungeon>.instance;

			data.currentAreaOrder = _currentAreaOrder;
			data.currentTeam = _currentTeam;
			data.phaseCount = _phaseCount;
			data.playerTurnCount = _playerTurnCount;
			data.enemyTurnCount = _enemyTurnCount;
			data.npcCreateOrder = _npcCreateOrder;
			data.acquireGold = _acquireGold;
			data.acquireExp = _acquireExp;
			data.deadCreatureCount = _deadCreatureCount;
			data.starAcivementCount = _starAcivementCount;
			data.isFriendJoinCombat = _isFriendJoinCombat;
			data.vipContinueCount = _vipContinueCount;

			data.acquireDropDataList.Clear();
			data.acquireDropDataList.AddRange(_acquireDropDataList);
			storageDungeon.dropCreatureList.Clear();
			storageDungeon.dropCreatureList.AddRange(_dropCreatureList);
			storageDungeon.dropItemList.Clear();
			storageDungeon.dropItemList.AddRange(_dropItemList);

			data.dungeonObjectSaveDataList.Clear();
			data.dungeonObjectSaveDataList.AddRange(_dungeonObjectList);
			data.gameProcessData.fieldSkillSet = _fieldSkillSet;
			data.bigBossDivideSaveData = _bigBossDivideSaveData;
			data.storyDialogList.Clear();
			data.storyDialogList.AddRange(_storyDialogList);
		}

		protected override void SaveData(BinaryWriter binWriter)
		{
			binWriter.Write(_worldNo);
			binWriter.Write(_regionNo);
			binWriter.Write(_dungeonNo);
			WriteIntList(binWriter, _areaList);
			binWriter.Write(_currentAreaOrder);
			binWriter.Write((int)_currentTeam);
			binWriter.Write(_phaseCount);
			binWriter.Write(_playerTurnCount);
			binWriter.Write(_enemyTurnCount);
			binWriter.Write(_npcCreateOrder);
			binWriter.Write(_acquireGold);
			binWriter.Write(_acquireExp);
			binWriter.Write(_deadCreatureCount);
			binWriter.Write(_starAcivementCount);
			binWriter.Write(_isFriendJoinCombat);
			binWriter.Write(_vipContinueCount);

			binWriter.Write(_acquireDropDataList.Count);
			for (int i = 0; i < _acquireDropDataList.Count; i++)
			{
				binWriter.Write((int)_acquireDropDataList[i]._itemtype);
				binWriter.Write(_acquireDropDataList[i]._tableIndex);
			}
			WriteIntList(binWriter, _dropCreatureList);
			WriteIntList(binWriter, _dropItemList);

			binWriter.Write(_dungeonObjectList.Count);
			for (int i = 0; i < _dungeonObjectList.Count; i++)
			{
				binWriter.Write(_dungeonObjectList[i]._tileId);
				binWriter.Write(_dungeonObjectList[i]._objectId);
			}

			binWriter.Write(null != _fieldSkillSet);
			if (null != _fieldSkillSet)
				_fieldSkillSet.SaveFieldSkill(binWriter);

			_bigBossDivideSaveData.WriteData(binWriter);

			binWriter.Write(_storyDialogList.Count);
			for (int i = 0; i < _storyDialogList.Count; i++)
				binWriter.Write(_storyDialogList[i]);
		}

		protected override bool LoadData(BinaryReader binReader)
		{
			_worldNo = binReader.ReadInt32();
			_regionNo = binReader.ReadInt32();
			_dungeonNo = binReader.ReadInt32();
			_areaList = ReadIntList(binReader);
			_currentAreaOrder = binReader.ReadInt32();
			_currentTeam = (TeamEnum)binReader.ReadInt32();
			_phaseCount = binReader.ReadInt32();
			_playerTurnCount = binReader.ReadInt32();
			_enemyTurnCount = binReader.ReadInt32();
			_npcCreateOrder = binReader.ReadInt32();
			_acquireGold = binReader.ReadInt32();
			_acquireExp = binReader.ReadInt32();
			_deadCreatureCount = binReader.ReadInt32();
			_starAcivementCount = binReader.ReadInt32();
			_isFriendJoinCombat = binReader.ReadBoolean();
			_vipContinueCount = binReader.ReadInt32();

			_acquireDropDataList.Clear();
			int dropCount = binReader.ReadInt32();
			for (int i = 0; i < dropCount; i++)
			{
				DungeonDropData dropData = new DungeonDropData();
				dropData._itemtype = (ItemType)binReader.ReadInt32();
				dropData._tableIndex = binReader.ReadInt32();
				_acquireDropDataList.Add(dropData);
			}
			_dropCreatureList = ReadIntList(binReader);
			_dropItemList = ReadIntList(binReader);

			_dungeonObjectList.Clear();
			int objectCount = binReader.ReadInt32();
			for (int i = 0; i < objectCount; i++)
			{
				int tileId = binReader.ReadInt32();
				int objectId = binReader.ReadInt32();
				_dungeonObjectList.Add(new TileObjectData(tileId, objectId));
			}

			_fieldSkillSet = null;
			if (binReader.ReadBoolean())
			{
				_fieldSkillSet = new FieldSkillSet();
				_fieldSkillSet.LoadFieldskill(binReader);
			}

			_bigBossDivideSaveData = new BigBossDivideSaveData();
			_bigBossDivideSaveData.ReadData(binReader);

			_storyDialogList.Clear();
			int dialogCount = binReader.ReadInt32();
			for (int i = 0; i < dialogCount; i++)
				_storyDialogList.Add(binReader.ReadString());

			return true;
		}

		private static void WriteIntList(BinaryWriter binWriter, List<int> list)
		{
			binWriter.Write(list.Count);
			for (int i = 0; i < list.Count; i++)
				binWriter.Write(list[i]);
		}

		private static List<int> ReadIntList(BinaryReader binReader)
		{
			List<int> list = new List<int>();
			int count = binReader.ReadInt32();
			for (int i = 0; i < count; i++)
				list.Add(binReader.ReadInt32());

			return list;
		}
	}
}
