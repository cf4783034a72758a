/*
 * Tracks, for each category, whether its event is open and whether its "new" mark shows, and
 * stores the mark flags in a binary file for each user. NewMarkInfo creates a category's entry the
 * first time that category is set, and picks its mark type from the category. NewMarkInfoGameData
 * writes the entries that are not DISABLE_BY_OPEN as a count followed by one (int category, bool
 * shown) pair per entry. On load it feeds each pair back through AddNewMarkByFileLoad. Save writes
 * only while the current scene is Contents or Dungeon.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace Creatures
{
	//----------------------------------------------------------------------------
	// 서버에서 받은 이벤트 정보를 인스턴스 하나로 관리하고
	// 저장, 로딩 작업처리하도록 한다.
	public class NewMarkInfo : GSingleton<NewMarkInfo>
	{
		//--------------------------------------------------------
		// 카테고리 별로 연동해야함
		//--------------------------------------------------------
		private Dictionary<NM_CATEGORY, NewMarkData> _dicNewMarkData = new Dictionary<NM_CATEGORY, NewMarkData>();
		private NewMarkInfoGameData			_newMarkInfoGameData = new NewMarkInfoGameData();

		

		public NewMarkInfo()
		{
		}


		public Dictionary<NM_CATEGORY, NewMarkData> dicNewMarkData
		{
			get{ return _dicNewMarkData;}
		}


		//--------------------------------------------------------
		// Category 별 이벤트 오픈여부
		//--------------------------------------------------------
		public bool IsEnableEvent(NM_CATEGORY category)
		{
			// A category with no entry counts as a closed event.
			NewMarkData data = GetNewMarkData(category);
			if (data == null)
			{
				return false;
			}

			return data.IsEnableEvent();
		}
		public bool IsShowNewMark(NM_CATEGORY category)
		{
			// A category with no entry shows no mark.
			NewMarkData data = GetNewMarkData(category);
			if (data == null)
			{
				return false;
			}

			return data.IsShowNewMark();
		}
		
		//--------------------------------------------------------
		// Category 별 New 마크 On/Off
		// 왜 그런지 이유를 잘 몰라도 한번 연결되면 변경할일이 없는거 같고, 
		// 연결되어 있는 버튼 갯수도 많지않아 ON/OFF 일일이 찾지 않도로고 함.
		// 이벤트 프리팹을 프리로드 할 때 SetCategory 할때 호출해주며,
		// 버튼이 눌리는 경우에 On 해주면 된다.
		//--------------------------------------------------------
		public void SetActiveEvent(NM_CATEGORY category, bool isEnableEvent)
		{
			// For DISABLE_BY_OPEN categories the mark follows the event, so opening the event
			// turns its mark on and closing turns it off; other categories keep their own mark
			// flag. Nothing is saved here.
			NewMarkData data = GetNewMarkData(category);
			if (data != null)
			{
				data.SetEnableEvent(isEnableEvent);
				if (data.markType == MARK_TYPE.DISABLE_BY_OPEN)
				{
					data.SetEnableNewMark(isEnableEvent);
				}
			}
			else
			{
				// A new entry starts with both flags equal to isEnableEvent, so the mark call that
				// follows sets the same value again.
				data = AddNewMark(category, isEnableEvent);
				if (data.markType == MARK_TYPE.DISABLE_BY_OPEN)
				{
					data.SetEnableNewMark(isEnableEvent);
				}
			}
		}
		//--------------------------------------------------------
		public void SetActiveNewMark(NM_CATEGORY category, bool isEnableNewMark)
		{
			NewMarkData data = GetNewMarkData(category);
			if (data != null)
			{
				// The file is written only when the flag really changes, e.g. asking to show a
				// mark that is already shown writes nothing.
				bool oldValue = data.IsShowNewMark();
				data.SetEnableNewMark(isEnableNewMark);			
				if (oldValue != isEnableNewMark)
				{
					Save();
				}
			}
			else
			{
				// A new entry starts with both event and mark flags set to isEnableNewMark and is
				// not saved until the next Save.
				AddNewMark(category, isEnableNewMark);
			}
		}


		public void AddNewMarkByFileLoad(NM_CATEGORY category, bool isEnableNewMark)
		{
			NewMarkData data = GetNewMarkData(category);
			if (data == null)
			{
				// Entries restored from the file start with the event flag true; only the mark
				// flag takes the saved value.
				data = AddNewMark(category, true);
			}

			data.SetEnableNewMark(isEnableNewMark);
		}

		//--------------------------------------------------------
		// Save or Load
		//--------------------------------------------------------
		public void Save()
		{
			// Outside the Contents and Dungeon scenes nothing is written, so changes made there
			// stay in memory until a later save from those scenes.
			if (SceneChanger.curScene != SceneList.Contents &&
			    SceneChanger.curScene != SceneList.Dungeon)
			{
				return;
			}

			if (_newMarkInfoGameData != null)
			{
				_newMarkInfoGameData.SaveFile ();
			}
		}
		
		public void Load()
		{
			if (_newMarkInfoGameData != null)
			{
				_newMarkInfoGameData.LoadFile();
			}
		}




		private NewMarkData AddNewMark(NM_CATEGORY category, bool isEnable)
		{
			// Each category listed below gets DISABLE_BY_OPEN, meaning its mark follows the
			// event's open state and it is never written to the file; every other category gets
			// DISABLE_BY_PACKET and is saved.
			MARK_TYPE mark_type = MARK_TYPE.NONE;
			switch (category)
			{
			case NM_CATEGORY.EVENT_ACCUMULATE_PURCHASE:
			case NM_CATEGORY.EVENT_ACCUMULATE_USE:		
			case NM_CATEGORY.EVENT_DAILY_PURCHASE:			
			case NM_CATEGORY.EVENT_DAILY_USE:			
			case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
			case NM_CATEGORY.EVENT_RANK_ACHIEVE:			
			case NM_CATEGORY.EVENT_ATTANDANCE:			
			case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:			
			case NM_CATEGORY.EVENT_PAYBACK_GEM:			
			case NM_CATEGORY.EVENT_PAYBACK_GACHA:
			case NM_CATEGORY.EVENT_RUBYKING:
			case NM_CATEGORY.EVENT_PACKAGE_BUY_RANKUP:
			case NM_CATEGORY.EVENT_PACKAGE_BUY_ADVENT:
			case NM_CATEGORY.EVENT_FIRST_PURCHASE:
			case NM_CATEGORY.EVENT_RUCKYRUBY:
			case NM_CATEGORY.ADVENT_DUNGEON_OPEN:
			case NM_CATEGORY.ADVENTSHOP_PERIOD_GOODS:
			case NM_CATEGORY.MAINSHOP_BANNER:
			case NM_CATEGORY.FREE_ROULETTE:
			case NM_CATEGORY.MONTHLY_PACKAGE:
			case NM_CATEGORY.UNPURCHASED_SPECIALBOX:
			case NM_CATEGORY.UNPURCHASED_LIMITEDPACKAGE:
			case NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE:
				mark_type = MARK_TYPE.DISABLE_BY_OPEN;
				break;
			default:
				mark_type = MARK_TYPE.DISABLE_BY_PACKET;
				break;
			}
			NewMarkData newMarkData = new NewMarkData(category, mark_type, isEnable);
			
			_dicNewMarkData.Add(category, newMarkData);

			return newMarkData;
		}


		//--------------------------------------------------------
		// 특정 카테고리에 New 마크 정보 객체
		//--------------------------------------------------------
		private NewMarkData GetNewMarkData(NM_CATEGORY category)
		{
			NewMarkData data = null;

			// When the category has no entry, TryGetValue leaves data null, and callers use that
			// to decide whether to create one.
			_dicNewMarkData.TryGetValue(category, out data);

			return data;
		}

		
	}
	
	//----------------------------------------------------------------------------
	// NewMarkInfoData
	public class NewMarkData
	{
		protected bool							_isEnableEvent; // 이벤트가 진행중
		protected bool							_isShowNewMark; // new 마크 표시 여부
		protected NM_CATEGORY					_category		= NM_CATEGORY.NONE;
		protected MARK_TYPE						_markType		= MARK_TYPE.NONE;
		
		public NewMarkData(NM_CATEGORY category, MARK_TYPE type, bool isEnable)
		{
			_isEnableEvent = isEnable;
			// Both flags start from the same value; they change apart only through the setters.
			_isShowNewMark = isEnable;
			_category = category;
			_markType = type;
		}

		public NM_CATEGORY category
		{
			get {return _category;}
		}
		public MARK_TYPE markType
		{
			get {return _markType;}
		}

		public bool IsEnableEvent()
		{
			return _isEnableEvent;
		}
		public bool IsShowNewMark()
		{
			return _isShowNewMark;
		}

		public void SetEnableEvent(bool isEnable)
		{
			_isEnableEvent = isEnable;
		}
		
		public void SetEnableNewMark(bool isEnableNewMark)
		{
			_isShowNewMark = isEnableNewMark;
		}

		public void SetMarkType(MARK_TYPE marktype)
		{
			// The mark type decides whether SaveData writes this entry, so changing it changes
			// what goes to the file.
			_markType = marktype;
		}
	}


	//----------------------------------------------------------------------------
	// 신규 마크 관련 저장/로딩 처리
	public class NewMarkInfoGameData : GAMEDATA_FILE
	{
		private NewMarkInfo			_newMarkInfoInstance;
		//--------------------------------------------------------
		// 초기
		//--------------------------------------------------------
		public NewMarkInfoGameData()
			: base(GameDataType.NewMarkInfo)
		{
			_newMarkInfoInstance = NewMarkInfo.instance;
		}

		protected override string GetFileFullPath()
		{
			// The path is built on the first call and then reused, e.g. persistentDataPath +
			// "/newmarkinfo_" + userId + ".data", so userId is read only once.
			if(string.IsNullOrEmpty(_fileFullPath))
			{
				StringBuilder fileName = new StringBuilder();
				fileName.Append(Application.persistentDataPath);
				fileName.Append("/newmarkinfo_");
				fileName.Append(StorageUser.instance.userId);
				fileName.Append(".data");
				_fileFullPath = fileName.ToString();
			}
			return _fileFullPath;
		}
		
		
		protected override void SaveData(BinaryWriter binWriter)
		{
			
			// This first pass only counts the entries to be written, because the count must come
			// before the records; LoadData reads it first.
			Dictionary<NM_CATEGORY, NewMarkData>.Enumerator e = NewMarkInfo.instance.dicNewMarkData.GetEnumerator();

			NewMarkData data = null;
			int dataCount = 0;
			while (e.MoveNext())
			{
				data = e.Current.Value;
				if (data.markType == MARK_TYPE.DISABLE_BY_OPEN)
				{
					continue;
				}
				dataCount++;
			}

			// A fresh enumerator starts the second pass from the beginning, and it skips the same
			// DISABLE_BY_OPEN entries so the number of records matches the count written.
			e = NewMarkInfo.instance.dicNewMarkData.GetEnumerator();
			binWriter.Write(dataCount);
			int category = 0;
			bool isShowNewMark = false;
			while (e.MoveNext())
			{
				data = e.Current.Value;

				if (data.markType == MARK_TYPE.DISABLE_BY_OPEN)
				{
					continue;
				}

				category = (int)data.category;
				isShowNewMark = data.IsShowNewMark();

				binWriter.Write(category);
				binWriter.Write(isShowNewMark);
			}
		}

		protected override bool LoadData(BinaryReader binReader)
		{
			// Reads follow the write order exactly: an Int32 count, then an Int32 category and a
			// Boolean for each record; a count of zero adds nothing.
			int newCategoryDataCount = binReader.ReadInt32();
			NM_CATEGORY category = NM_CATEGORY.NONE;
			bool isEnableNewMark = false;
			for (int i=0; i<newCategoryDataCount; ++i)
			{
				category = (NM_CATEGORY)(binReader.ReadInt32());
				isEnableNewMark = binReader.ReadBoolean();
				NewMarkInfo.instance.AddNewMarkByFileLoad(category, isEnableNewMark);
			}

			return true;
		}


	}


}
