using System.Collections.Generic;
using System.IO;

namespace Creatures
{
	/// <summary>
	/// 유저별로 기기에 남기는 정보 (정렬, 마지막으로 한 지역, 새 표시, 로컬 푸시 ID, 뽑기 유도).
	/// 파일 userdata_{userId}.data, 로그인해서 유저 ID 를 안 뒤에 Load 한다.
	/// </summary>
	public class UserSaveGameData : GSingleton<UserSaveGameData>
	{
		public class UserGameData : GAMEDATA_FILE
		{
			public InvenSortType		_sortType				= InvenSortType.Grade;
			public bool					_sortOrder;
			public ItemInvenSortType	_itemSortType			= ItemInvenSortType.Grade;
			public bool					_itemSortOrder;

			public List<int>			_newAdventDungeonList	= new List<int>();
			public int					_newStoryRegionIndex	= -1;

			public int					_lastPlayNormalRegionIndex	= -1;
			public int					_lastPlayHardRegionIndex	= -1;
			public int					_lastPlayHellRegionIndex	= -1;

			public int					_localPushId24h			= -1;
			public int					_localPushId7Day		= -1;

			public bool					_isInduceGachaRegionClear;
			public bool					_isInduceGachaGem150;
			public bool					_isInduceGachaGem250;

			public UserGameData() : base(GameDataType.UserData)
			{
			}

			// 유저마다 파일이 다르므로 경로를 기억하지 않는다
			protected override string GetFileFullPath()
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append(UnityEngine.Application.persistentDataPath);
				sb.Append("/userdata_");
				sb.Append(GSingleton<StorageUser>.instance.userId);
				sb.Append(".data");

				return sb.ToString();
			}

			protected override void SaveData(BinaryWriter binWriter)
			{
				binWriter.Write((int)_sortType);
				binWriter.Write(_sortOrder);
				binWriter.Write((int)_itemSortType);
				binWriter.Write(_itemSortOrder);

				binWriter.Write(_newAdventDungeonList.Count);
				for (int i = 0; i < _newAdventDungeonList.Count; i++)
				{
					binWriter.Write(_newAdventDungeonList[i]);
				}
				binWriter.Write(_newStoryRegionIndex);

				binWriter.Write(_lastPlayNormalRegionIndex);
				binWriter.Write(_lastPlayHardRegionIndex);
				binWriter.Write(_lastPlayHellRegionIndex);

				binWriter.Write(_localPushId24h);
				binWriter.Write(_localPushId7Day);

				binWriter.Write(_isInduceGachaRegionClear);
				binWriter.Write(_isInduceGachaGem150);
				binWriter.Write(_isInduceGachaGem250);
			}

			protected override bool LoadData(BinaryReader binReader)
			{
				_sortType = (InvenSortType)binReader.ReadInt32();
				_sortOrder = binReader.ReadBoolean();
				_itemSortType = (ItemInvenSortType)binReader.ReadInt32();
				_itemSortOrder = binReader.ReadBoolean();

				int count = binReader.ReadInt32();
				_newAdventDungeonList.Clear();
				for (int i = 0; i < count; i++)
				{
					_newAdventDungeonList.Add(binReader.ReadInt32());
				}
				_newStoryRegionIndex = binReader.ReadInt32();

				_lastPlayNormalRegionIndex = binReader.ReadInt32();
				_lastPlayHardRegionIndex = binReader.ReadInt32();
				_lastPlayHellRegionIndex = binReader.ReadInt32();

				_localPushId24h = binReader.ReadInt32();
				_localPushId7Day = binReader.ReadInt32();

				_isInduceGachaRegionClear = binReader.ReadBoolean();
				_isInduceGachaGem150 = binReader.ReadBoolean();
				_isInduceGachaGem250 = binReader.ReadBoolean();
				return true;
			}
		}

		private UserGameData _userGameData = new UserGameData();

		public InvenSortType		sortType					{ get { return _userGameData._sortType; } set { _userGameData._sortType = value; } }
		public bool					sortOrder					{ get { return _userGameData._sortOrder; } set { _userGameData._sortOrder = value; } }
		public ItemInvenSortType	itemSortType				{ get { return _userGameData._itemSortType; } set { _userGameData._itemSortType = value; } }
		public bool					itemSortOrder				{ get { return _userGameData._itemSortOrder; } set { _userGameData._itemSortOrder = value; } }

		public List<int>			newAdventDungeonList		{ get { return _userGameData._newAdventDungeonList; } }
		public int					newStoryRegionIndex			{ get { return _userGameData._newStoryRegionIndex; } set { _userGameData._newStoryRegionIndex = value; } }

		public int					lastPlayNormalRegionIndex	{ get { return _userGameData._lastPlayNormalRegionIndex; } set { _userGameData._lastPlayNormalRegionIndex = value; } }
		public int					lastPlayHardRegionIndex		{ get { return _userGameData._lastPlayHardRegionIndex; } set { _userGameData._lastPlayHardRegionIndex = value; } }
		public int					lastPlayHellRegionIndex		{ get { return _userGameData._lastPlayHellRegionIndex; } set { _userGameData._lastPlayHellRegionIndex = value; } }

		public int					localPushId24h				{ get { return _userGameData._localPushId24h; } set { _userGameData._localPushId24h = value; } }
		public int					localPushId7Day				{ get { return _userGameData._localPushId7Day; } set { _userGameData._localPushId7Day = value; } }

		public bool					isInduceGachaRegionClear	{ get { return _userGameData._isInduceGachaRegionClear; } set { _userGameData._isInduceGachaRegionClear = value; } }
		public bool					isInduceGachaGem150			{ get { return _userGameData._isInduceGachaGem150; } set { _userGameData._isInduceGachaGem150 = value; } }
		public bool					isInduceGachaGem250			{ get { return _userGameData._isInduceGachaGem250; } set { _userGameData._isInduceGachaGem250 = value; } }

		public void Save()
		{
			_userGameData.SaveFile();
		}

		/// <summary>
		/// 지금 유저의 파일을 읽는다 (없거나 읽을 수 없으면 처음 값)
		/// </summary>
		public void Load()
		{
			_userGameData = new UserGameData();

			// 로드 에러시 삭제
			if (_userGameData.LoadFile() != GameDataError.LoadSuccess)
			{
				_userGameData.DeleteFile();
				_userGameData = new UserGameData();
			}
		}
	}
}
