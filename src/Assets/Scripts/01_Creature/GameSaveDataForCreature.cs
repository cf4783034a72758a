using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 던전 이어하기 저장 파일 : 크리처 ({persistentDataPath}/dungeonsave_creature_{userId}.data)
	/// 적 크리처, 아군 크리처 (친구 크리처 포함), 합류 전 친구 크리처, 구매 버프 순서
	/// (PreLoadResourceHandler 가 앞부분을 같은 순서로 읽는다).
	/// </summary>
	public class GameSaveDataForCreature : GAMEDATA_FILE
	{
		public List<CreatureSaveData> _enemyList = new List<CreatureSaveData>();
		public List<CreatureSaveData> _allyList = new List<CreatureSaveData>();

		public GameSaveDataForCreature() : base(GameDataType.GameSaveDataForCreature)
		{
		}

		/// <summary>
		/// 적 먼저, 그 다음 아군
		/// </summary>
		public List<CreatureSaveData> _creatureList
		{
			get
			{
				List<CreatureSaveData> list = new List<CreatureSaveData>(_enemyList);
				list.AddRange(_allyList);
				return list;
			}
		}

		public static string GetSaveFilePath()
		{
			return string.Format("{0}/dungeonsave_creature_{1}.data", Application.persistentDataPath, GSingleton<StorageUser>.instance.userId);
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
		/// 양 팀 크리처 상태를 담는다.
		/// </summary>
		public void Compose(DungeonData data)
		{
			_enemyList = ComposeList(data.GetEnemyTeamList());
			_allyList = ComposeList(data.GetPlayerTeamList());
		}

		private static List<CreatureSaveData> ComposeList(List<CreatureActivatior> creatureList)
		{
			List<CreatureSaveData> list = new List<CreatureSaveData>();
			for (int i = 0; i < creatureList.Count; i++)
			{
				if (null == creatureList[i])
					continue;

				CreatureSaveData saveData = new CreatureSaveData();
				saveData.Initialize(null);
				saveData.Initialize(creatureList[i]);
				list.Add(saveData);
			}

			return list;
		}

		protected override void SaveData(BinaryWriter binWriter)
		{
			WriteList(binWriter, _enemyList);
			WriteList(binWriter, _allyList);
			CreatureSaveData.WriteFriendCreature(binWriter);
			CreatureSaveData.WriteUserBuffSkillIdList(binWriter);
		}

		protected override bool LoadData(BinaryReader binReader)
		{
			_enemyList = ReadList(binReader);
			_allyList = ReadList(binReader);

			//합류 전 친구 크리처 : 저장돼 있으면 StorageDungeon.friendCreature 에 채운다
			StorageDungeon storageDungeon = GSingleton<StorageDungeon>.instance;
			if (null == storageDungeon.friendCreature)
				storageDungeon.friendCreature = new CreatureData();

			long position = binReader.BaseStream.Position;
			bool isValidFriend = binReader.ReadInt32() == 1;
			binReader.BaseStream.Position = position;
			CreatureSaveData.ReadFriendCreature(binReader);
			if (!isValidFriend)
				storageDungeon.friendCreature = null;

			CreatureSaveData.ReadUserBuffSkillIdList(binReader);
			return true;
		}

		private static void WriteList(BinaryWriter binWriter, List<CreatureSaveData> list)
		{
			binWriter.Write(list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				list[i].WriteIndexData(binWriter);
				list[i].WriteBasicData(binWriter);
				list[i].WriteBuffData(binWriter);
				list[i].WriteAbilityState(binWriter);
			}
		}

		private static List<CreatureSaveData> ReadList(BinaryReader binReader)
		{
			List<CreatureSaveData> list = new List<CreatureSaveData>();
			int count = binReader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				CreatureSaveData saveData = new CreatureSaveData();
				saveData.Initialize(null);
				saveData.ReadIndexData(binReader);
				saveData.ReadBasicData(binReader);
				saveData.ReadBuffData(binReader);
				saveData.ReadAbilityState(binReader);
				list.Add(saveData);
			}

			return list;
		}
	}
}
