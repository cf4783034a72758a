/*
 * Holds one equipment item's state (id, table index, level, experience, lock, breakthrough
 * values), built from a creatures.Item or from raw values and converted back by SwapItemData.
 * Every constructor and reset path funnels through InitializeItem, which also creates or refreshes
 * the basic-option and ability objects. Static TableCreatureItem lookups keyed by _tableIndex
 * supply type, grade, rarity, job, max level and per-level experience. Upgrade runs the stored
 * level and experience through PostCalculateUpgrade, which spends experience one level at a time.
 */
using UnityEngine;
using creatures;
namespace Creatures
{
	//---------------------------------------------------------------------
	// 아이템은 서버에서 정보를 내려주는, 내려주지 않는 형태가 있어서 서버에서 내려준 정보를 담을 수 있는 클래스 이다.
	public class ItemData : DataStructBase
	{
		// 유니크 id
		private int _itemId = -1;
		// 테이블의 index
		private int _tableIndex = -1;
		// 장비레벨(강화레벨)
		private int _level = 1;
		// 가지고 있는 경험치
		private int _curLevelExp = 0;
		// 잠금 여부
		private bool _isLock = false;
		// 돌파 레벨
		private int _plusLevel = 0;
		// 돌파 확률
		private int _plusBonusRate = 0;


		private ItemBasicOption _itemBasicOption = null;
		// 특수능력 관련 데이터
		private AbilityData _abilityData = null;

		/// <summary>
		/// Leaves ids at -1 and both option objects null until InitializeItem is called.
		/// </summary>
		public ItemData()
		{
		}
		public ItemData(int itemId, int tableIndex, int level = 1, int exp = 0, int abilityIndex = 0, int plusLevel = 0, int plusBonusRate = 0, bool isLock = false)
		{
			InitializeItem(itemId, tableIndex, level, exp, abilityIndex, plusLevel, plusBonusRate, isLock);
		}
		public ItemData(creatures.Item data)
		{
			// item_data_id is the table index and option_data_id the ability index.
			InitializeItem(data.item_id, data.item_data_id, data.level, data.exp, data.option_data_id, data.plus_level, data.plus_bonus_rate, data.item_lock);
		}
		

		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
		public int tableIndex
		{
			get { return _tableIndex; }
			set { _tableIndex = value; }
		}
		public int level
		{
			get { return _level; }
			set { 
				_level = value;
			}
		}
		public int curLevelExp
		{
			get { return _curLevelExp; }
			set { 
				_curLevelExp = value;				
			}
		}
		public bool isLock
		{
			get { return _isLock; }
			set { _isLock = value; }
		}
		public int plusLevel
		{
			get { return _plusLevel; }
			set { _plusLevel = value; }
		}
		public int plusBonusRate
		{
			get{ return _plusBonusRate; }
			set{ _plusBonusRate = value; }
		}

		public string ItemName
		{
			get
			{
				return Util.GameContents.GetItemGradeColorName( _tableIndex );
			}
		}

		// 아이템 종류
		public CreatureItemType type
		{
			get { return TableCreatureItem.GetItemType(_tableIndex); }
		}

		public ItemBasicOption ItemBasicOptioin
		{
			get { return _itemBasicOption; }
		}
		// 특수능력 관련 데이터
		public AbilityData abilityData
		{
			get { return _abilityData; }
		}
		// 아이템 등급
		public CreatureItemGrade itemGrade
		{
			get { return TableCreatureItem.GetItemGradeType(_tableIndex); }
		}
		// 아이템 등급 숫자
		public int itemRarity
		{
			get { return TableCreatureItem.GetItemRarity(_tableIndex); }
		}
		// 아이템 용도 직업
		public CreatureStatType itemJobType
		{
			get { return TableCreatureItem.GetItemRestrictType(_tableIndex); }
		}

		/// <summary>
		/// 컬렉션 인벤토리에서 미리보기 할때 필수로 가지고 있어야하는 정보들.
		/// </summary>
		public void InitializeItem(int itemId, int tableIndex, int level, int exp, int abilityIndex, int plusLevel, int plusBonusRate, bool isLock)
		{
			_itemId = itemId;
			_tableIndex = tableIndex;
			_level = level;
            _curLevelExp = exp;
			_plusLevel = plusLevel;
			_plusBonusRate = plusBonusRate;
			_isLock = isLock;


			// Reuses the existing option object instead of allocating a new one on repeated calls.
			if( _itemBasicOption == null )
				_itemBasicOption = new ItemBasicOption( tableIndex, level, plusLevel );
			else
				_itemBasicOption.Refresh( tableIndex, level, plusLevel );

			// An index of 0 or less leaves _abilityData as it was, so an existing ability is not
			// cleared; the -1 passed when no ability exists creates none.
			if (abilityIndex > 0)
			{
				if (_abilityData == null)
					_abilityData = new AbilityData (abilityIndex);
				else
					_abilityData.Refresh (abilityIndex);
			}
		}
		
		/// <summary>
		/// Re-runs InitializeItem with the current fields so that the basic option reflects level
		/// or plusLevel changes made through the setters.
		/// </summary>
		public void UpdateItemData()
		{
			int optionIndex = -1;
			if (_abilityData != null)
			{
				optionIndex = _abilityData.abilityTableIndex;
			}			
			InitializeItem(_itemId, _tableIndex, _level, _curLevelExp, optionIndex, _plusLevel, _plusBonusRate, _isLock);
		}

		// 장비 변신에 쓰이는 함수.
		public ItemData ChangeItem(int tableIndex, int optionIndex)
		{
			// Mutates this instance and returns it rather than a copy; if optionIndex is 0 or less
			// the previous ability is kept.
			_tableIndex = tableIndex;
			// 레벨을 1로 초기화 하자.
			_level = 1;
			_curLevelExp = 0;
			_plusLevel = 0;
			_plusBonusRate = 0;

			_isLock = false;

			InitializeItem(_itemId, _tableIndex, _level, _curLevelExp, optionIndex, _plusLevel, _plusBonusRate, _isLock);

			return this;
		}

		/// <summary>
		/// Adds curLevelExp to gainExp, then walks from outlevel paying each level's table cost
		/// while enough remains. Example: outlevel 3, curLevelExp 20, gainExp 100 gives 120; with
		/// costs 50 at level 3 and 80 at level 4, 50 is paid (outlevel 4, 70 left), 70 &lt; 80
		/// stops, returns 70. A gainExp of 0 or less returns unchanged without touching outlevel.
		/// </summary>
		public int PostCalculateUpgrade( ref int outlevel, int curLevelExp, int gainExp )
		{

			if (gainExp <= 0)
			{
				return gainExp;
			}
			gainExp += curLevelExp;

			// _level에 해당하는 레벨의 max를 찾는다.
			int itemMaxLevel = TableCreatureItem.GetItemMaxLevel( _tableIndex  );
			// At or past the max level, outlevel is clamped to the max and all experience is
			// dropped.
			if (_level >= itemMaxLevel)
			{
				outlevel = itemMaxLevel;
				return 0;
			}

			// _level ~ itemMaxLevel 까지 경험치 테이블을 돌리면서
			for (int act = outlevel; act < itemMaxLevel + 1; ++act)
			{
				int exp = TableCreatureItem.GetExpFromExpTable(_tableIndex, act);
				// 획득경험치가 컸으면
				if (gainExp < exp)
				{
					break;
				}
				// 획득경험치를 제함
				gainExp -= exp;
				// curLevel를 1 올림
				outlevel = outlevel + 1;
				// Keeps outlevel from exceeding the max even though the loop also reads the cost
				// at the max level itself.
				if (outlevel > itemMaxLevel)
				{
					outlevel = itemMaxLevel;
				}
			}
			return gainExp;
		}


        /// <summary>
        /// 남은 가지고 있는 레벨을 리턴해준다.
        /// </summary>
        /// <param name="gainExp"></param>
        /// <returns></returns>
		public int Upgrade( int gainExp )
		{
			//강화추가
			Debug.Log ("before Level = " + _level);

            // _level is passed by ref so the field is raised in place; the leftover becomes the
            // stored experience.
            _curLevelExp = PostCalculateUpgrade(ref _level, _curLevelExp, gainExp);


			Debug.Log ("_curLevelExp : " + _curLevelExp);
			Debug.Log ("After upgrad Level = " + _level);

			return _level;
		}

		// 장비진화
		public ItemData Evolution(int evolutionTableIndex, int evolutionOptionIndex)
		{
			return ChangeItem(evolutionTableIndex, evolutionOptionIndex);
		}

		
		public ItemData Clone()
		{
			int optionIndex = -1;
			if (_abilityData != null)
			{
				optionIndex = _abilityData.abilityTableIndex;
			}
			// Going through the constructor gives the clone its own option and ability objects; -1
			// means the clone gets no ability.
			ItemData clone = new ItemData(_itemId, _tableIndex, _level, _curLevelExp, optionIndex, _plusLevel, _plusBonusRate, _isLock);
			return clone;
		}
		
		
		public creatures.Item SwapItemData()
		{
			creatures.Item itemData = new creatures.Item();
			
			itemData.item_data_id = _tableIndex;
			itemData.item_id = _itemId;
			itemData.item_lock = _isLock;
			itemData.level = _level;
			itemData.plus_level = _plusLevel;
			itemData.plus_bonus_rate = _plusBonusRate;

			if( _abilityData != null )
			{
				itemData.option_data_id = _abilityData.abilityTableIndex;
			}
			else
			{
				// 0 marks no ability, matching the greater-than-zero check applied when the item
				// is read back.
				itemData.option_data_id = 0;
			}
			return itemData;
		}
	}
}
