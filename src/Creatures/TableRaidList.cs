using System.Collections.Generic;
using System;
using UnityEngine;
namespace Creatures
{
	#region TableClass
	internal class TableRaidList : GSingleton< TableRaidList >
	{
		Language _localize;
		#region Private Variables

		Dictionary< int , List<string> > _stringSheet = new Dictionary<int , List<string> >();
		private Dictionary< int , TableRaidListData > _sheet = new Dictionary<int , TableRaidListData >();

		#endregion Private Variables

		public TableRaidList()
		{
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource( "TableData/320_RaidList", typeof(TextAsset));
			string[] rows = asset.text.Split( '\n' );
			
			for( int i = 1; i < rows.Length; i++ )
			{
				string[] indexData = rows[i].Split( '\r' );
				string[] columns = indexData[0].Split('\t');
				
				if( columns.Length <= 1 )
					continue;
				
				TableRaidListData data = new TableRaidListData(columns);
				_sheet.Add( data.no , data );
			}
			ReloadStringSheet( StringTableLoader.instance.curLanguage );
		}
		public Language localize
		{
			get{ return _localize; }
		}
		
		#region Public Functions

		public static int GetTableCount() { return instance._sheet.Count; }

		public static TableRaidListData GetData( int tableNo )
		{
			if(instance.localize != StringTableLoader.instance.curLanguage )
				instance.ReloadStringSheet( StringTableLoader.instance.curLanguage );
			
			return instance._sheet[tableNo];
		}
		public static Dictionary< int , TableRaidListData > GetSheet() 
		{ 
			if(instance.localize != StringTableLoader.instance.curLanguage )
				instance.ReloadStringSheet( StringTableLoader.instance.curLanguage );
			
			return instance._sheet; 
		}
		public static int GetNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].no;
		}
		public static string GetRaidName( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			if(instance.localize != StringTableLoader.instance.curLanguage )
				instance.ReloadStringSheet( StringTableLoader.instance.curLanguage );
			
			return instance._sheet[tableNo].raidName;
		}
		public static RaidType GetType( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].type;
		}
		public static int GetRaidRegionNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidRegionNo;
		}
		public static int GetRaidBossNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidBossNo;
		}
		public static int GetKeyCreatureNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].keyCreatureNo;
		}
		public static int GetRequireCreatureCount( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].requireCreatureCount;
		}
		public static int GetRequireBp( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].requireBp;
		}
		public static int GetRaidTimeLimit( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidTimeLimit;
		}
		public static int GetRaidActivePeriod( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidActivePeriod;
		}
		public static int GetRewardCreatureNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardCreatureNo;
		}
		public static int GetPointGachaCost( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].pointGachaCost;
		}
		public static int GetPointGachaReward( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].pointGachaReward;
		}
		public static int GetPointExchangeCost( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].pointExchangeCost;
		}
		public static int GetPointExchangeCreatureNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].pointExchangeCreatureNo;
		}

		public static List<int> GetRewardBaseGpList( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardBaseGpList;
		}
		
		public static int GetRewardBaseGpByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardBaseGpList[order];
		}


		public static List<int> GetRewardCreatureDropRateList( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardCreatureDropRateList;
		}
		
		public static int GetRewardCreatureDropRateByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardCreatureDropRateList[order];
		}

		public static List<int> GetRewardPointCountList( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardPointCountList;
		}
		
		public static int GetRewardPointCountByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardPointCountList[order];
		}

		public static int GetFinishReward( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].finishReward;
		}
		public static int GetGemAttackActiveRate( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].gemAttackActiveRate;
		}
		public static int GetGemAttackIndex( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].gemAttackIndex;
		}
		public static string GetKeyCreatureSlotIconName( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].keyCreatureSlotIconName;
		}
		public static string GetRaidBannerImgName( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidBannerImgName;
		}
		public static string GetRaidBackgroundPrefabName( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidBackgroundPrefabName;
		}
		public static string GetRaidStonePrefabName( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidStonePrefabName;
		}
		public static int GetRewardIncreaseRatio( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardIncreaseRatio;
		}
		public static int GetOpenRaidLevel( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].openRaidLevel;
		}
		public static int GetRaidDownUseableLevel( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidDownUseableLevel;
		}
		public static int GetRaidDownUseableMaxCount( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidDownUseableMaxCount;
		}

		public static List<int> GetRaidDownCostShopNoList( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidDownCostShopNoList;
		}
		
		public static int GetRaidDownCostShopNoByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].raidDownCostShopNoList[order];
		}
		public static int GetRewardDonation( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardDonation;
		}

		public static List<BossMove> GetBossMovePatternSlotList( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].bossMovePatternSlotList;
		}
		
		public static BossMove GetBossMovePatternSlotByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].bossMovePatternSlotList[order];
		}

		#endregion Public Functions

		public void ReloadStringSheet( Language nation )
		{
			if( nation == Language.NONE )
				return;
			
			if( _localize == nation )
				return;
			
			_localize = nation;
			_stringSheet.Clear();
			
			string nationStr = "TableDataLocalize/320_RaidList_"+ nation.ToString();
			TextAsset stringAsset = (TextAsset)ResourceLoader.LoadResource( nationStr , typeof( TextAsset ));
			
			string[] rows = stringAsset.text.Split( '\n' );
			
			for( int i = 1; i < rows.Length; i++ )
			{
				string[] indexData = rows[i].Split( '\r' );
				string[] columns = indexData[0].Split( '\t' );
				
				if( columns.Length <= 1 )
					continue;
				
				int index = Convert.ToInt32( columns[0] );
				List<string> templist = new List<string>();
				
				for( int j = 1; j < columns.Length; j++ )
				{
					templist.Add( columns[j] );
				}
				
				_stringSheet.Add( index , templist );
				_sheet[ index ].ChangeLocalizeData( templist );
			}
		}
	}
	#endregion TableClass

	#region TableData
	// TableRaidListData 의 짧은 사본 (42 열): 빌드에서 빼고, PlatformResource/nonassets/Scripts/Table.Creatures/TableRaidList.cs (48 열) 를 쓴다.
#if false
	public class TableRaidListData
	{
		protected int _no;
		protected string _raidName;
		protected RaidType _type;
		protected int _raidRegionNo;
		protected int _raidBossNo;
		protected int _keyCreatureNo;
		protected int _requireCreatureCount;
		protected int _requireBp;
		protected int _raidTimeLimit;
		protected int _raidActivePeriod;
		protected int _rewardCreatureNo;
		protected int _pointGachaCost;
		protected int _pointGachaReward;
		protected int _pointExchangeCost;
		protected int _pointExchangeCreatureNo;
		protected List<int> _rewardBaseGpList = new List<int>();
		protected List<int> _rewardCreatureDropRateList = new List<int>();
		protected List<int> _rewardPointCountList = new List<int>();
		protected int _finishReward;
		protected int _gemAttackActiveRate;
		protected int _gemAttackIndex;
		protected string _keyCreatureSlotIconName;
		protected string _raidBannerImgName;
		protected string _raidBackgroundPrefabName;
		protected string _raidStonePrefabName;
		protected int _rewardIncreaseRatio;
		protected int _openRaidLevel;
		protected int _raidDownUseableLevel;
		protected int _raidDownUseableMaxCount;
		protected List<int> _raidDownCostShopNoList = new List<int>();
		protected int _rewardDonation;
		protected List<BossMove> _bossMovePatternSlotList = new List<BossMove>();

		public TableRaidListData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_raidName = splitData[20];
			_type = (RaidType)Convert.ToInt32(splitData[1]);
			_raidRegionNo = Convert.ToInt32(splitData[2]);
			_raidBossNo = Convert.ToInt32(splitData[3]);
			_keyCreatureNo = Convert.ToInt32(splitData[4]);
			_requireCreatureCount = Convert.ToInt32(splitData[5]);
			_requireBp = Convert.ToInt32(splitData[6]);
			_raidTimeLimit = Convert.ToInt32(splitData[7]);
			_raidActivePeriod = Convert.ToInt32(splitData[8]);
			_rewardCreatureNo = Convert.ToInt32(splitData[9]);
			_pointGachaCost = Convert.ToInt32(splitData[10]);
			_pointGachaReward = Convert.ToInt32(splitData[11]);
			_pointExchangeCost = Convert.ToInt32(splitData[12]);
			_pointExchangeCreatureNo = Convert.ToInt32(splitData[13]);
			if(Convert.ToInt32(splitData[14]) != -1)
				_rewardBaseGpList.Add(Convert.ToInt32(splitData[14]));
			if(Convert.ToInt32(splitData[15]) != -1)
				_rewardBaseGpList.Add(Convert.ToInt32(splitData[15]));
			if(Convert.ToInt32(splitData[16]) != -1)
				_rewardBaseGpList.Add(Convert.ToInt32(splitData[16]));
			if(Convert.ToInt32(splitData[17]) != -1)
				_rewardCreatureDropRateList.Add(Convert.ToInt32(splitData[17]));
			if(Convert.ToInt32(splitData[18]) != -1)
				_rewardCreatureDropRateList.Add(Convert.ToInt32(splitData[18]));
			if(Convert.ToInt32(splitData[19]) != -1)
				_rewardCreatureDropRateList.Add(Convert.ToInt32(splitData[19]));
			if(Convert.ToInt32(splitData[21]) != -1)
				_rewardPointCountList.Add(Convert.ToInt32(splitData[21]));
			if(Convert.ToInt32(splitData[22]) != -1)
				_rewardPointCountList.Add(Convert.ToInt32(splitData[22]));
			if(Convert.ToInt32(splitData[23]) != -1)
				_rewardPointCountList.Add(Convert.ToInt32(splitData[23]));
			_finishReward = Convert.ToInt32(splitData[24]);
			_gemAttackActiveRate = Convert.ToInt32(splitData[25]);
			_gemAttackIndex = Convert.ToInt32(splitData[26]);
			_keyCreatureSlotIconName = splitData[27];
			_raidBannerImgName = splitData[28];
			_raidBackgroundPrefabName = splitData[29];
			_raidStonePrefabName = splitData[30];
			_rewardIncreaseRatio = Convert.ToInt32(splitData[31]);
			_openRaidLevel = Convert.ToInt32(splitData[32]);
			_raidDownUseableLevel = Convert.ToInt32(splitData[33]);
			_raidDownUseableMaxCount = Convert.ToInt32(splitData[34]);
			if(Convert.ToInt32(splitData[35]) != -1)
				_raidDownCostShopNoList.Add(Convert.ToInt32(splitData[35]));
			if(Convert.ToInt32(splitData[36]) != -1)
				_raidDownCostShopNoList.Add(Convert.ToInt32(splitData[36]));
			if(Convert.ToInt32(splitData[37]) != -1)
				_raidDownCostShopNoList.Add(Convert.ToInt32(splitData[37]));
			_rewardDonation = Convert.ToInt32(splitData[38]);
			if(Convert.ToInt32(splitData[39]) != -1)
				_bossMovePatternSlotList.Add(new BossMove( splitData[39] ));
			if(Convert.ToInt32(splitData[40]) != -1)
				_bossMovePatternSlotList.Add(new BossMove( splitData[40] ));
			if(Convert.ToInt32(splitData[41]) != -1)
				_bossMovePatternSlotList.Add(new BossMove( splitData[41] ));
		}

		public int no { get{ return _no; }}
		public string raidName { get{ return _raidName; }}
		public RaidType type { get{ return _type; }}
		public int raidRegionNo { get{ return _raidRegionNo; }}
		public int raidBossNo { get{ return _raidBossNo; }}
		public int keyCreatureNo { get{ return _keyCreatureNo; }}
		public int requireCreatureCount { get{ return _requireCreatureCount; }}
		public int requireBp { get{ return _requireBp; }}
		public int raidTimeLimit { get{ return _raidTimeLimit; }}
		public int raidActivePeriod { get{ return _raidActivePeriod; }}
		public int rewardCreatureNo { get{ return _rewardCreatureNo; }}
		public int pointGachaCost { get{ return _pointGachaCost; }}
		public int pointGachaReward { get{ return _pointGachaReward; }}
		public int pointExchangeCost { get{ return _pointExchangeCost; }}
		public int pointExchangeCreatureNo { get{ return _pointExchangeCreatureNo; }}
		public List<int> rewardBaseGpList { get{ return _rewardBaseGpList; }}
		public List<int> rewardCreatureDropRateList { get{ return _rewardCreatureDropRateList; }}
		public List<int> rewardPointCountList { get{ return _rewardPointCountList; }}
		public int finishReward { get{ return _finishReward; }}
		public int gemAttackActiveRate { get{ return _gemAttackActiveRate; }}
		public int gemAttackIndex { get{ return _gemAttackIndex; }}
		public string keyCreatureSlotIconName { get{ return _keyCreatureSlotIconName; }}
		public string raidBannerImgName { get{ return _raidBannerImgName; }}
		public string raidBackgroundPrefabName { get{ return _raidBackgroundPrefabName; }}
		public string raidStonePrefabName { get{ return _raidStonePrefabName; }}
		public int rewardIncreaseRatio { get{ return _rewardIncreaseRatio; }}
		public int openRaidLevel { get{ return _openRaidLevel; }}
		public int raidDownUseableLevel { get{ return _raidDownUseableLevel; }}
		public int raidDownUseableMaxCount { get{ return _raidDownUseableMaxCount; }}
		public List<int> raidDownCostShopNoList { get{ return _raidDownCostShopNoList; }}
		public int rewardDonation { get{ return _rewardDonation; }}
		public List<BossMove> bossMovePatternSlotList { get{ return _bossMovePatternSlotList; }}

		public void ChangeLocalizeData( List<string> localizeString )
		{
			_raidName = localizeString[ 0 ];
		}
	}
#endif
	#endregion TableData
}
