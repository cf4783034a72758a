/*
 * Turns a creature's battle state into a flat save record and moves it through BinaryWriter and
 * BinaryReader in fixed field orders. CreatureSaveData is filled from a live CreatureActivatior by
 * Initialize, then written in separate sections: index, basic with items, buffs, and ability
 * states. Each section must be read back in the order it was written. Each instance Read method
 * has a static ForPreLoad twin that consumes the same bytes without keeping them, so a loader can
 * step past a record and pick out only table indexes. Static methods carry shared singleton state:
 * the friend creature in StorageDungeon.instance, and the user buff list and flag in
 * GameHandler.data. BigBossDivideSaveData holds one divided-boss record written as a single block,
 * which adds a divide flag and the divided creature's hp.
 */
using UnityEngine;
using System.Collections.Generic ;
using System ;
using System.IO ;
using creatures;

namespace Creatures {
	/// <summary>
	/// Being a struct, copies share the same list and array instances, so filling, reading into or
	/// disposing one copy affects the lists every copy sees.
	/// </summary>
	public struct CreatureSaveData:IDisposable {
		
		public int                                      	_creatureId ;				// 크리처 ID ;
		public int                                      	_tableIndex ;				// 인벤토리 순서 ;
		/// <summary>
		/// Always four entries: WriteBasicData and ReadBasicData move exactly four ints, so the
		/// source tileIndexArray in Initialize must not have more than four.
		/// </summary>
		public int[]										        _tileIndex ;
		public int                                      	_level ;					// 레벨 ;
		public int                                      	_transcedenceLevel ;		// 초월 레벨 ;
		public int                                      	_skillLevel ;				// 스킬 레벨 ;
		public int                                      	_skillUpgradeLevel ;		// 스킬 업그레이드 레벨 ;
		public int                                      	_reinforceLevel ;			// 강화 레벨 ;
		public int                                      	_hp ;						// 실제 계산 후 hp ;
		
		public int		                                		_skillEnergy;				// 크리처스킬 드레인 제물 적립 스킬에너지 ,  장신구스킬 내부 동작 스킬에너지 ;
		public int		                                		_skillStackCount;			// 스킬 쌓인 횟수 ;
		public int		                                		_barrier;					// 배리어값 ;
		/// <summary>
		/// Serialized as its underlying int, so renumbering TeamEnum changes the meaning of records
		/// already saved.
		/// </summary>
		public TeamEnum			    		                	_team;						// 0 : NPC or 방심사용 세이브데이터 아님
		//0 : None , 1 : Ally , 2 : Enemy , 3 : BossEnemy , 4 : DivdedBossNPC ,5 : BigEnemy , 6 : Playable
		public CreatureType                         	_creatureType ;
		public Formation 		                        	_formation;	
		/// <summary>
		/// ReadAbilityState and WriteAbilityState need this list non-null; Initialize allocates it
		/// in both branches.
		/// </summary>
		public List<AbilityState>                     _abilityStateList ;
		public List<BuffSkillSaveData>                _buffSkillSaveDataList ;
		/// <summary>
		/// Only the creature branch of Initialize creates this list, so WriteBasicData needs that
		/// branch or a prior ReadBasicData to have run.
		/// </summary>
		public List<Item>                             _itemList ;
		/// <summary>
		/// With a null creature, only the tile array and the buff and ability lists are created and
		/// every scalar keeps its value; otherwise each field is copied from the creature's game
		/// data and skill objects.
		/// </summary>
		public void Initialize( CreatureActivatior creatureact ) {
			if ( creatureact == null ) {
				_tileIndex = new int[4] ;
				_abilityStateList = new List<AbilityState>() ;
				_buffSkillSaveDataList = new List<BuffSkillSaveData>() ;
				return ;
			}
			CreatureGameData gameData = creatureact.GetCreatureGameData() ;
			CreatureData data = gameData.creaturedata ;
			_creatureId = gameData.creatureId ;
			_tableIndex = gameData.tableIndex ;
			// An existing array is reused, so any tiles beyond the source array's length keep
			// their old values.
			if ( _tileIndex == null ) {
				_tileIndex = new int[4] ;
			}
			for ( int i = 0 ; i < gameData.tileIndexArray.Length ; ++i ) {
				_tileIndex[i] = gameData.tileIndexArray[i] ;
			}
			_level = gameData.level ;
			_transcedenceLevel = gameData.transcendenceLevel ;
			_skillLevel = gameData.skillLevel ;
			_skillUpgradeLevel = gameData.skillUpgradeLevel ;
			_reinforceLevel = gameData.plusLevel ;
			_hp = creatureact.GetCreatureHp() ;
			_team = gameData.teamSide ;
			_creatureType = gameData.creatureType ;
			_formation = gameData.formation ;
			// The cast stores an int, so a fractional energy such as 12.7 would be saved as 12.
			_skillEnergy = (int)creatureact.GetCreatureskill().skillEnergy ;
			_skillStackCount = creatureact.GetCreatureskill().skillStackCount ;
			_barrier = gameData.buffData._hpBarrier ;
			
			// Existing lists are kept rather than cleared, so calling Initialize twice on the same
			// value appends the creature's buffs a second time.
			if ( _abilityStateList == null ) {
				_abilityStateList = new List<AbilityState>() ;
			}
			if ( _buffSkillSaveDataList == null ) {
				_buffSkillSaveDataList = new List<BuffSkillSaveData>() ;
			}
			// The list is passed by ref, so the ability code may fill it or swap in another
			// instance.
			creatureact.GetCreatureGameData().creaturedata.ability.GetAbilityStateList( ref _abilityStateList ) ;
			for ( int i = 0 ; i < creatureact.GetCreatureskill().buffSkills.Count ; ++i ) {
				BuffSkillSaveData buffSkillSaveData ;
				buffSkillSaveData = new BuffSkillSaveData() ;
				buffSkillSaveData._durationCount = creatureact.GetCreatureskill().buffSkills[i].durationCount ;
				buffSkillSaveData._skillId = creatureact.GetCreatureskill().buffSkills[i].skillId ;
				buffSkillSaveData._skillIdDuel = creatureact.GetCreatureskill().buffSkills[i].skillIdDuel ;
				buffSkillSaveData._skillLevel = creatureact.GetCreatureskill().buffSkills[i].skillLevel ;
				buffSkillSaveData._skillUpgradeLevel = creatureact.GetCreatureskill().buffSkills[i].skillUpgradeLevel ;
				buffSkillSaveData._skillDamageIncreaseMulti = creatureact.GetCreatureskill().buffSkills[i].skillDamageIncreaseMulti ;
				_buffSkillSaveDataList.Add( buffSkillSaveData ) ;
			}
			
			// Unlike the buff list, the item list is rebuilt on each call, so items never pile up
			// across repeated Initialize calls.
			_itemList = new List<Item>() ;			
			for ( int i = 0 ; i < data.itemDataList.Count ; ++i ) {
				_itemList.Add( data.itemDataList[i].SwapItemData() ) ; 
			}
		}
		
		/// <summary>
		/// Reads the two ints written by WriteIndexData, in the same order: id, then table index.
		/// </summary>
		public void ReadIndexData ( BinaryReader binReader ) {
			_creatureId = binReader.ReadInt32() ;
			_tableIndex = binReader.ReadInt32() ;
		}
		
		/// <summary>
		/// Advances the stream by the same 8 bytes as ReadIndexData but returns only the table
		/// index and drops the id.
		/// </summary>
		public static void ReadIndexDataForPreLoad ( BinaryReader binReader, out int tableIndex ) {
			binReader.ReadInt32() ; // creatureId ;
			tableIndex = binReader.ReadInt32() ; // tableIndex ;
		}
		
		/// <summary>
		/// The layout is four tile ints, twelve state ints, an item count, then per item four ints
		/// and one bool; with two items that is 16 + 48 + 4 + 2 × 17 = 102 bytes.
		/// </summary>
		public void ReadBasicData ( BinaryReader binReader ) {
			if ( _tileIndex == null ) {
				_tileIndex = new int[4] ;
			}
			for ( int i = 0 ; i < 4 ; ++i ) {
				_tileIndex[i] = binReader.ReadInt32() ;
			}
			_level = binReader.ReadInt32() ;
			_transcedenceLevel = binReader.ReadInt32() ;
			_skillLevel = binReader.ReadInt32() ;
			_skillUpgradeLevel = binReader.ReadInt32() ;
			_reinforceLevel = binReader.ReadInt32() ;
			_hp = binReader.ReadInt32() ;
			_team = (TeamEnum)binReader.ReadInt32() ;
			_creatureType = (CreatureType)binReader.ReadInt32() ;
			_formation = (Formation)binReader.ReadInt32() ;
			_skillEnergy = binReader.ReadInt32() ;
			_skillStackCount = binReader.ReadInt32() ;
			_barrier = binReader.ReadInt32() ;
			
			//itemData;
			int itemCount = binReader.ReadInt32() ;
			// Items are appended, so reading into a value that already holds items keeps the old
			// ones ahead of the new.
			if ( _itemList == null ) {
				_itemList = new List<Item>() ;
			}
			for ( int i = 0 ; i < itemCount ; ++i ) {
				Item item = new Item() ;
				item.item_data_id = binReader.ReadInt32() ;
				item.item_id = binReader.ReadInt32() ;
				item.item_lock = binReader.ReadBoolean() ;
				item.level = binReader.ReadInt32() ;
				item.option_data_id = binReader.ReadInt32() ;
				_itemList.Add( item ) ;
			}
		}
		
		/// <summary>
		/// It must skip exactly what WriteBasicData writes; any field added there has to be added
		/// here and in ReadBasicData, or every later read is shifted.
		/// </summary>
		public static void ReadBasicDataForPreLoad ( BinaryReader binReader ) {
			for ( int i = 0 ; i < 4 ; ++i ) {
				binReader.ReadInt32() ;
			}
			binReader.ReadInt32() ; // level ;
			binReader.ReadInt32() ; // transcedenceLevel ;
			binReader.ReadInt32() ; // skillLevel ;
			binReader.ReadInt32() ; // skillUpgradeLevel ;
			binReader.ReadInt32() ; // reinforceLevel ;
			binReader.ReadInt32() ; // hp ;
			binReader.ReadInt32() ; // team ;
			binReader.ReadInt32() ; // creaturetype ;
			binReader.ReadInt32() ; // formation ;
			binReader.ReadInt32() ; // skillEnergy ;
			binReader.ReadInt32() ; // skillStackCount ;
			binReader.ReadInt32() ; // barrier ;
			int itemCount = binReader.ReadInt32() ;
			for ( int i = 0 ; i < itemCount ; ++i ) {
				binReader.ReadInt32() ; // item_data_id ;
				binReader.ReadInt32() ; // item_id ;
				binReader.ReadBoolean() ; // item_lock ;
				binReader.ReadInt32() ; // level ;
				binReader.ReadInt32() ; // option_data_id ;
			}
		}
		
		/// <summary>
		/// Each entry is five ints and a float, 24 bytes, appended to _buffSkillSaveDataList, which
		/// must already exist, for example through Initialize(null).
		/// </summary>
		public void ReadBuffData ( BinaryReader binReader ) {
			int count = binReader.ReadInt32() ;
			for ( int i = 0 ; i < count ; ++i ) {
				BuffSkillSaveData buffSkillSaveData ;
				buffSkillSaveData = new BuffSkillSaveData() ;
				buffSkillSaveData._durationCount = binReader.ReadInt32() ;
				buffSkillSaveData._skillId = binReader.ReadInt32() ;
				buffSkillSaveData._skillIdDuel = binReader.ReadInt32() ;
				buffSkillSaveData._skillLevel = binReader.ReadInt32() ;
				buffSkillSaveData._skillUpgradeLevel = binReader.ReadInt32() ;
				buffSkillSaveData._skillDamageIncreaseMulti = binReader.ReadSingle() ;
				_buffSkillSaveDataList.Add( buffSkillSaveData ) ;
			}
		}
		
		public static void ReadBuffDataForPreLoad ( BinaryReader binReader ) {
			int count = binReader.ReadInt32() ;
			for ( int i = 0 ; i < count ; ++i ) {
				binReader.ReadInt32() ; // durationCount ;
				binReader.ReadInt32() ; // skillId ;
				binReader.ReadInt32() ; // skillIdDuel ;
				binReader.ReadInt32() ; // skillLevel ;
				binReader.ReadInt32() ; // skillUpgradeLevel ;
				binReader.ReadSingle() ; // skillDamageIncreaseMulti ;
			}
		}
		
		/// <summary>
		/// Entries are appended after any states the list already holds; the list must be allocated
		/// beforehand.
		/// </summary>
		public void ReadAbilityState ( BinaryReader binReader ) {
			int count = binReader.ReadInt32() ;
			AbilityState abilityState = AbilityState.None ;
			for ( int i = 0 ; i < count ; ++i ) {
				abilityState = (AbilityState)binReader.ReadInt32() ;
				_abilityStateList.Add( abilityState ) ;
			}
		}
		
		/// <summary>
		/// Skips count × 4 bytes, one int per ability state.
		/// </summary>
		public static void ReadAbilityStateForPreLoad ( BinaryReader binReader ) {
			int count = binReader.ReadInt32() ;
			for ( int i = 0 ; i < count ; ++i ) {
				binReader.ReadInt32() ;
			}
		}
		
		/// <summary>
		/// A flag of 1 is followed by eight ints in the order WriteFriendCreature writes them, each
		/// stored straight into StorageDungeon.instance.friendCreature, which must already exist;
		/// any other flag reads nothing more.
		/// </summary>
		public static void ReadFriendCreature ( BinaryReader binReader ) {
			int isValid = binReader.ReadInt32() ;
			if ( isValid == 1 ) {
				int tableIndex = binReader.ReadInt32() ;
				
				//친구 크리처 세팅;
				StorageDungeon.instance.friendCreature.tableIndex = tableIndex ;
				
				int creatureId = binReader.ReadInt32() ;

				//친구 크리처 세팅;
				StorageDungeon.instance.friendCreature.creatureId = creatureId;	//이게 프렌드 uniqueID;
				
				int level = binReader.ReadInt32() ;

				//친구 크리처 세팅;
				StorageDungeon.instance.friendCreature.level = level ;
				
				int transcedenceLevel = binReader.ReadInt32() ;

				//친구 크리처 세팅;
				StorageDungeon.instance.friendCreature.transcendenceLevel = transcedenceLevel ;
				
				int plusLevel = binReader.ReadInt32() ;

				//친구 크리처 세팅;
				StorageDungeon.instance.friendCreature.plusLevel = plusLevel ;
				
				int skillLevel = binReader.ReadInt32() ;

				//친구 크리처 세팅;
				StorageDungeon.instance.friendCreature.skillLevel = skillLevel ;
				
				int skillUpgradeLevel = binReader.ReadInt32() ;

				//친구 크리처 세팅;
				StorageDungeon.instance.friendCreature.skillUpgradeLevel = skillUpgradeLevel ;
				
				int curLevelExp = binReader.ReadInt32() ;

				//친구 크리처 세팅;
				StorageDungeon.instance.friendCreature.curLevelExp = curLevelExp ;
				
			}
		}
		
		/// <summary>
		/// Only the flag and table index are consumed; for a valid entry the seven ints after the
		/// table index stay unread in the stream, unlike the other ForPreLoad methods, which skip
		/// their whole section.
		/// </summary>
		public static void ReadFriendCreatureForPreLoad ( BinaryReader binReader, out int friendTableIndex ) {
			int isValid = binReader.ReadInt32() ;
			if ( isValid == 1 ) {
				friendTableIndex = binReader.ReadInt32() ;
			}
			else {
				// -1 marks that no friend creature was saved.
				friendTableIndex = -1 ;
			}
		}
		
		/// <summary>
		/// The purchase flag is overwritten, and ids are appended to
		/// GameHandler.data.userBuffSkillIdList without clearing it first.
		/// </summary>
		public static void ReadUserBuffSkillIdList ( BinaryReader binReader ) {
			GameHandler.data.isEnableBuyingUserBuff = binReader.ReadBoolean() ;
			int skillIdCount = binReader.ReadInt32() ;
			int skillId = -1 ;
			for ( int i = 0 ; i < skillIdCount ; ++i ) {
				skillId = binReader.ReadInt32() ;
				// Entries of -1 are dropped: a saved list 5, -1, 7 loads as 5, 7.
				if ( skillId != -1 ) {
					GameHandler.data.userBuffSkillIdList.Add( skillId ) ;
				}
			}
		}
		
		
		/// <summary>
		/// Writes the pair that ReadIndexData and ReadIndexDataForPreLoad expect.
		/// </summary>
		public void WriteIndexData (  BinaryWriter binWriter ) {
			binWriter.Write( _creatureId ) ;
			binWriter.Write( _tableIndex ) ;
		}
		
		/// <summary>
		/// Needs _tileIndex with four entries and a non-null _itemList, as filled by Initialize or
		/// ReadBasicData.
		/// </summary>
		public void WriteBasicData ( BinaryWriter binWriter ) {
			for ( int i = 0 ; i < 4 ; ++i ) {
				binWriter.Write( _tileIndex[i] ) ;
				
			}
			
			binWriter.Write( _level ) ;
			binWriter.Write( _transcedenceLevel ) ;
			binWriter.Write( _skillLevel ) ;
			binWriter.Write( _skillUpgradeLevel ) ;
			binWriter.Write( _reinforceLevel ) ;
			binWriter.Write( _hp ) ;
			// The enums are written as ints and cast back on read, so their numeric values are the
			// saved form.
			binWriter.Write( (int)_team ) ;
			binWriter.Write( (int)_creatureType ) ;
			binWriter.Write( (int)_formation ) ;
			binWriter.Write( _skillEnergy ) ;
			binWriter.Write( _skillStackCount ) ;
			binWriter.Write( _barrier ) ;
			
			//itemData;
			binWriter.Write( _itemList.Count ) ;
			for ( int i = 0 ; i < _itemList.Count ; ++i ) {
				binWriter.Write( _itemList[i].item_data_id ) ;
				binWriter.Write( _itemList[i].item_id ) ;
				// BinaryWriter stores the bool as a single byte, which ReadBoolean reads back;
				// this is why an item takes 17 bytes rather than 20.
				binWriter.Write( _itemList[i].item_lock ) ;
				binWriter.Write( _itemList[i].level ) ;
				binWriter.Write( _itemList[i].option_data_id ) ;
			}
		}
		
		public void WriteBuffData ( BinaryWriter binWriter ) {
			binWriter.Write( _buffSkillSaveDataList.Count ) ;
			for ( int i = 0 ; i < _buffSkillSaveDataList.Count ; ++i ) {
				binWriter.Write( _buffSkillSaveDataList[i]._durationCount ) ;
				binWriter.Write( _buffSkillSaveDataList[i]._skillId ) ;
				binWriter.Write( _buffSkillSaveDataList[i]._skillIdDuel ) ;
				binWriter.Write( _buffSkillSaveDataList[i]._skillLevel ) ;
				binWriter.Write( _buffSkillSaveDataList[i]._skillUpgradeLevel ) ;
				// A four-byte float, matched by ReadSingle on the read side.
				binWriter.Write( _buffSkillSaveDataList[i]._skillDamageIncreaseMulti ) ;
			}
		}
		
		/// <summary>
		/// Writes the count, then each state as its int value, the layout ReadAbilityState reads.
		/// </summary>
		public void WriteAbilityState ( BinaryWriter binWriter ) {
			binWriter.Write( _abilityStateList.Count ) ;
			int abilityStateVal = 0 ;
			for ( int i = 0 ; i < _abilityStateList.Count ; ++i ) {
				abilityStateVal = (int)_abilityStateList[i] ;
				binWriter.Write( abilityStateVal ) ;
			}
		}
		
		/// <summary>
		/// Writes a 0 flag when the friend is already in combat or no friend creature exists;
		/// otherwise it writes 1 and then eight ints in the order ReadFriendCreature assigns them.
		/// </summary>
		public static void WriteFriendCreature ( BinaryWriter binWriter ) {
			if ( GameHandler.data.isFriendJoinCombat  || StorageDungeon.instance.friendCreature == null ) {
				//유효하지 않음;
				binWriter.Write( 0 ) ;
				return ;
			}
			binWriter.Write( 1 ) ;
			
			//tableIndex;
			int tableIndex = StorageDungeon.instance.friendCreature.tableIndex ;
			binWriter.Write( tableIndex ) ;
			
			//creatureId;
			int creatureId = StorageDungeon.instance.friendCreature.creatureId ;
			binWriter.Write( creatureId ) ;
			
			//level;
			int level = StorageDungeon.instance.friendCreature.level ;
			binWriter.Write( level ) ;
			
			//transcendenceLevel;
			int transcedenceLevel = StorageDungeon.instance.friendCreature.transcendenceLevel ;
			binWriter.Write( transcedenceLevel ) ;
			
			//plusLevel;
			int plusLevel = StorageDungeon.instance.friendCreature.plusLevel ;
			binWriter.Write( plusLevel ) ;
			
			//skillLevel;
			int skillLevel = StorageDungeon.instance.friendCreature.skillLevel ;
			binWriter.Write( skillLevel ) ;
			
			//skillUpgradeLevel;
			int skillUpgradeLevel = StorageDungeon.instance.friendCreature.skillUpgradeLevel ;
			binWriter.Write( skillUpgradeLevel ) ;
			
			//curLevelExp;
			int curLevelExp = StorageDungeon.instance.friendCreature.curLevelExp ;
			binWriter.Write( curLevelExp ) ;
			
		}
		
		/// <summary>
		/// Writes every id, including any -1 values, which ReadUserBuffSkillIdList then drops on
		/// load.
		/// </summary>
		public static void WriteUserBuffSkillIdList ( BinaryWriter binWriter ) {
			binWriter.Write( GameHandler.data.isEnableBuyingUserBuff ) ;
			binWriter.Write( GameHandler.data.userBuffSkillIdList.Count ) ;
			for ( int i = 0 ; i < GameHandler.data.userBuffSkillIdList.Count ; ++i ) {
				binWriter.Write( GameHandler.data.userBuffSkillIdList[i] ) ;
			}
		}

		/// <summary>
		/// Only the buff and ability lists are cleared and nulled; the tile array and item list are
		/// left in place, and the lists must be created again before those sections are read or
		/// written.
		/// </summary>
		public void Dispose () {
			_abilityStateList.Clear() ;
			_abilityStateList = null ;
			_buffSkillSaveDataList.Clear() ;
			_buffSkillSaveDataList = null ;
		}
	}
	
	
	/// <summary>
	/// Field initializers set up the lists and a four-entry tile array, so ReadData can run on a
	/// new instance without calling Initialize first.
	/// </summary>
	public class BigBossDivideSaveData {
		public bool			_isDivide = false ;
		public int			_creatureId = 0 ;
		public int			_tableIndex = -1 ; 				// CreaturesData csv 상 인덱스 ;
		public int[]	_tileIndex = new int[4] ;
		public int			_transcedenceLevel = 0 ;		// 초월 레벨 ;
		public int			_level = 1 ;					// 레벨, 수집할때는 이값으로 페이지정보를 만들기 때문에 내려간 레벨에 대해서도 이 값을 사용한다,;
		public int			_skillLevel = 1 ;				// 스킬 레벨 ,  크리처스킬 ,  장신구스킬 공통 ;
		public int			_skillUpgradeLevel = 0 ;		// 스킬 업그레이드 레벨,  크리처스킬 ,  장신구스킬 공통 ;
		public int			_upgradeLevel = 0 ; 			// + 강화 레벨 ;
		public int			_hp = 0 ;						// 실제 계산 후 hp ;(보스 hp) ;
		/// <summary>
		/// Neither constructor nor Initialize assigns this, so it stays 0 unless ReadData or
		/// outside code sets it.
		/// </summary>
		public int			_divideCreatureHp = 0 ;			// 분열체 hp (이건 이미 통나무?에반영된 값)
		
		public TeamEnum																_team = TeamEnum.None ;					// 0 : NPC or 방심사용 세이브데이터 아님
		//0 : None , 1 : Ally , 2 : Enemy , 3 : BossEnemy , 4 : DivdedBossNPC ,5 : BigEnemy , 6 : Playable
		public CreatureType														_creatureType = CreatureType.DivdeNPC ;	// 크리처 타입, 플레이어블, 적, bigEnemy, , NPC, 분열전용크리처 (enum ctCreatureType 상
		public Formation 															_formation = Formation.None ;		// 0 : 제물 , 1 : 메인 , 2 : 서브 1 , 3 : 서브 2 , 4 : 서브 3;
		public int			_skillEnergy = 0 ;				// 크리처스킬 드레인 제물 적립 스킬에너지 ,  장신구스킬 내부 동작 스킬에너지 ;
		
		public int			_skillStackCount = 0 ;			// 스킬 쌓인 횟수 ;
		public int			_barrier = 0 ;					// 배리어값 ;
		
		public List<AbilityState>		_abilityStateList = new List<AbilityState>() ;
		public List<BuffSkillSaveData>	_buffSkillSaveDataList = new List<BuffSkillSaveData>() ;
		
		public BigBossDivideSaveData () {
		
		}
		
		/// <summary>
		/// A null creature leaves every default in place, including _isDivide as false; otherwise
		/// the record is marked divided and copied from the creature.
		/// </summary>
		public void Initialize (  CreatureActivatior creatureact ) 
		{
			if ( creatureact == null ) {
				return ;
			}
			CreatureGameData gameData = creatureact.GetCreatureGameData() ;
			_isDivide = true ;
			_creatureId = gameData.creatureId ;
			_tableIndex = gameData.tableIndex ;
			// The fixed array has four slots, so a source with more than four tiles would index
			// past it.
			for ( int i = 0 ; i < creatureact.GetCreatureGameData().tileIndexArray.Length ; ++i ) {
				_tileIndex[i] = creatureact.GetCreatureGameData().tileIndexArray[i] ;
			}
			_level = creatureact.GetCreatureGameData().level ;
			_transcedenceLevel = creatureact.GetCreatureGameData().transcendenceLevel ;
			_skillLevel = creatureact.GetCreatureGameData().skillLevel ;
			_skillUpgradeLevel = creatureact.GetCreatureGameData().skillUpgradeLevel ;
			_upgradeLevel = creatureact.GetCreatureGameData().plusLevel ;
			_hp = creatureact.GetCreatureHp() ;
			_team = creatureact.GetCreatureGameData().teamSide ;
			_creatureType = creatureact.GetCreatureGameData().creatureType ;
			_formation = creatureact.GetCreatureGameData().formation ;
			_skillEnergy = (int)creatureact.GetCreatureskill().skillEnergy ;
			_skillStackCount = creatureact.GetCreatureskill().skillStackCount ;
			_barrier = creatureact.GetCreatureGameData().buffData._hpBarrier ;
			
			// Both lists keep earlier contents, so states and buffs from a previous Initialize or
			// ReadData remain ahead of the new ones.
			creatureact.GetCreatureGameData().creaturedata.ability.GetAbilityStateList( ref _abilityStateList ) ;
			for ( int i = 0 ; i < creatureact.GetCreatureskill().buffSkills.Count ; ++i ) {
				BuffSkillSaveData buffSkillSaveData ;
				buffSkillSaveData = new BuffSkillSaveData() ;
				buffSkillSaveData._durationCount = creatureact.GetCreatureskill().buffSkills[i].durationCount ;
				buffSkillSaveData._skillId = creatureact.GetCreatureskill().buffSkills[i].skillId ;
				buffSkillSaveData._skillIdDuel = creatureact.GetCreatureskill().buffSkills[i].skillIdDuel ;
				buffSkillSaveData._skillLevel = creatureact.GetCreatureskill().buffSkills[i].skillLevel ;
				buffSkillSaveData._skillUpgradeLevel = creatureact.GetCreatureskill().buffSkills[i].skillUpgradeLevel ;
				buffSkillSaveData._skillDamageIncreaseMulti = creatureact.GetCreatureskill().buffSkills[i].skillDamageIncreaseMulti ;
				_buffSkillSaveDataList.Add( buffSkillSaveData ) ;
			}
			
		}
		
		/// <summary>
		/// The layout is a bool, id, table index, four tiles, thirteen state ints, then buff and
		/// ability sections each led by a count; with no buffs or states that is 1 + 8 + 16 + 52 +
		/// 8 = 85 bytes.
		/// </summary>
		public void ReadData ( BinaryReader binReader ) {
			_isDivide = binReader.ReadBoolean() ;
			_creatureId = binReader.ReadInt32() ;
			_tableIndex = binReader.ReadInt32() ;
			for ( int i = 0 ; i < 4 ; ++i ) {
				_tileIndex[i] = binReader.ReadInt32() ;
			}
			_level = binReader.ReadInt32() ;
			_transcedenceLevel = binReader.ReadInt32() ;
			_skillLevel = binReader.ReadInt32() ;
			_skillUpgradeLevel = binReader.ReadInt32() ;
			_upgradeLevel = binReader.ReadInt32() ;
			_hp = binReader.ReadInt32() ;
			_divideCreatureHp = binReader.ReadInt32() ;
			_team = (TeamEnum)binReader.ReadInt32() ;
			_creatureType = (CreatureType)binReader.ReadInt32() ;
			_formation = (Formation)binReader.ReadInt32() ;
			_skillEnergy = binReader.ReadInt32() ;
			_skillStackCount = binReader.ReadInt32() ;
			_barrier = binReader.ReadInt32() ;
			
			// Buffs come before ability states here, the reverse of nothing in CreatureSaveData,
			// where they are separate calls; WriteData uses the same order.
			int buffCount = binReader.ReadInt32() ;
			for ( int i = 0 ; i < buffCount ; ++i ) {
				BuffSkillSaveData buffSkillSaveData ;
				buffSkillSaveData = new BuffSkillSaveData() ;
				buffSkillSaveData._durationCount = binReader.ReadInt32() ;
				buffSkillSaveData._skillId = binReader.ReadInt32() ;
				buffSkillSaveData._skillIdDuel = binReader.ReadInt32() ;
				buffSkillSaveData._skillLevel = binReader.ReadInt32() ;
				buffSkillSaveData._skillUpgradeLevel = binReader.ReadInt32() ;
				buffSkillSaveData._skillDamageIncreaseMulti = binReader.ReadSingle() ;
				_buffSkillSaveDataList.Add( buffSkillSaveData ) ;
			}
			
			int abilityCount = binReader.ReadInt32() ;
			AbilityState abilityState = AbilityState.None ;
			for ( int i = 0 ; i < abilityCount ; ++i ) {
				abilityState = (AbilityState)binReader.ReadInt32() ;
				_abilityStateList.Add( abilityState ) ;
			}
		}
		
		/// <summary>
		/// Mirrors ReadData field for field; any change to one must be made in the other, or later
		/// fields are read from the wrong bytes.
		/// </summary>
		public void WriteData ( BinaryWriter binWriter ) {
			binWriter.Write( _isDivide ) ;
			binWriter.Write( _creatureId ) ;
			binWriter.Write( _tableIndex ) ;
			for ( int i = 0 ; i < 4 ; ++i ) {
				binWriter.Write( _tileIndex[i] ) ;
			}
			binWriter.Write( _level ) ;
			binWriter.Write( _transcedenceLevel ) ;
			binWriter.Write( _skillLevel ) ;
			binWriter.Write( _skillUpgradeLevel ) ;
			binWriter.Write( _upgradeLevel ) ;
			binWriter.Write( _hp ) ;
			binWriter.Write( _divideCreatureHp ) ;
			binWriter.Write( (int)_team ) ;
			binWriter.Write( (int)_creatureType ) ;
			binWriter.Write( (int)_formation ) ;
			binWriter.Write( _skillEnergy ) ;
			binWriter.Write( _skillStackCount ) ;
			binWriter.Write( _barrier ) ;
			binWriter.Write( _buffSkillSaveDataList.Count ) ;
			for ( int i = 0 ; i < _buffSkillSaveDataList.Count ; ++i ) {
				binWriter.Write( _buffSkillSaveDataList[i]._durationCount ) ;
				binWriter.Write( _buffSkillSaveDataList[i]._skillId ) ;
				binWriter.Write( _buffSkillSaveDataList[i]._skillIdDuel ) ;
				binWriter.Write( _buffSkillSaveDataList[i]._skillLevel ) ;
				binWriter.Write( _buffSkillSaveDataList[i]._skillUpgradeLevel ) ;
				binWriter.Write( _buffSkillSaveDataList[i]._skillDamageIncreaseMulti ) ;
			}
			binWriter.Write( _abilityStateList.Count ) ;
			int abilityStateVal = 0 ;
			for ( int i = 0 ; i < _abilityStateList.Count ; ++i ) {
				abilityStateVal = (int)_abilityStateList[i] ;
				binWriter.Write( abilityStateVal ) ;
			}
		}
	}
}
