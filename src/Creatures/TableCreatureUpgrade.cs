using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary> 
	/// TableCreatureUpgrade 
	/// </summary>
	internal class TableCreatureUpgrade : GSingleton<TableCreatureUpgrade>
	{
		/// <summary>로캘라이즈 문서의 언어 구분</summary>
		private Language _localize;
	
		/// <summary> 테이블 데이터 </summary>
		private Dictionary<int, TableCreatureUpgradeData>	_sheet	= new Dictionary<int, TableCreatureUpgradeData>();
		
		/// <summary>
		/// Runs once, when the singleton is first created. Row 0 is skipped as the header. Each
		/// remaining row becomes one entry keyed by its first cell.
		/// </summary>
		public TableCreatureUpgrade()
		{
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource("TableData/115_CreatureUpgrade", typeof(TextAsset));
			string[] lines = asset.text.Split('\n');   // 줄바꿈 파싱
		
			for(int i=1; i<lines.Length;i++)
			{
				// Keeping only the text before '\r' lets rows end in either "\n" or "\r\n".
				string[] words = lines[i].Split('\r');
			
				string[] splitData = words[0].Split('\t'); // 탭 파싱
				// Rows with at most one cell are skipped, such as the empty string after a
				// trailing newline.
				if(splitData.Length <= 1) continue;
				
				TableCreatureUpgradeData newData = new TableCreatureUpgradeData(splitData);
				
				// Dictionary.Add throws ArgumentException if two rows share the same number, so
				// the table fails to load.
				_sheet.Add(newData.no, newData);
			}
		}
		
		/// <summary>로캘라이즈 문서의 언어 구분</summary>
		public Language localize
		{
			get { return _localize; }
		}
		
		/// <summary>
		/// 테이블의 갯수를 반환한다.
		/// </summary>
		/// <returns>테이블의 갯수</returns>
		public static int GetTableCount()
		{
			return GSingleton<TableCreatureUpgrade>.instance._sheet.Count;
		}
		
		/// <summary>
		/// 테이블 데이터를 반환한다.
		/// </summary>
		/// <param name="tableNo">테이블 번호</param>
		/// <returns>테이블 데이터</returns>
		public static TableCreatureUpgradeData GetData(int tableNo)
		{
			// Unlike the Get... helpers, this does not log a missing key before the indexer
			// throws.
			return GSingleton<TableCreatureUpgrade>.instance._sheet[tableNo];
		}
		
		/// <summary>
		/// 테이블 전체를 반환한다.
		/// </summary>
		/// <returns>테이블 전체</returns>
		public static Dictionary<int, TableCreatureUpgradeData> GetSheet()
		{
			// Returns the live dictionary, so caller changes affect every later lookup.
			return GSingleton<TableCreatureUpgrade>.instance._sheet;
		}
		
		/// <summary>
		/// 번호 프로퍼티 프로퍼티 
		/// </summary>
		/// <param name="tableNo">테이블 번호</param>
		/// <returns>번호 프로퍼티</returns>
		public static int GetNo(int tableNo)
		{
			// An unknown key is only logged here. The indexer below then throws
			// KeyNotFoundException, so callers still get an exception.
			if (GSingleton<TableCreatureUpgrade>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableCreatureUpgrade>.instance._sheet[tableNo].no;
		}
		
		/// <summary>
		/// 최대 가능 승급 티어 프로퍼티 프로퍼티 
		/// </summary>
		/// <param name="tableNo">테이블 번호</param>
		/// <returns>최대 가능 승급 티어 프로퍼티</returns>
		public static int GetMaxUpgradeTier(int tableNo)
		{
			if (GSingleton<TableCreatureUpgrade>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableCreatureUpgrade>.instance._sheet[tableNo].maxUpgradeTier;
		}
		
		/// <summary>
		/// 승급 성공 확률 프로퍼티 프로퍼티 
		/// </summary>
		/// <param name="tableNo">테이블 번호</param>
		/// <returns>승급 성공 확률 프로퍼티</returns>
		public static List<int> GetUpgradeRateList(int tableNo)
		{
			if (GSingleton<TableCreatureUpgrade>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableCreatureUpgrade>.instance._sheet[tableNo].upgradeRateList;
		}
		
		/// <summary>
		/// 승급 성공 확률 프로퍼티 프로퍼티 리스트의 tableNo, Order 를 반환한다.
		/// </summary>
		/// <param name="tableNo">테이블 번호</param>
		/// <param name="order">리스트 위치</param>
		/// <returns>리스트의 tableNo, Order 에 설정된 승급 성공 확률 프로퍼티</returns>
		public static int GetUpgradeRateByOrder(int tableNo, int order)
		{
			if (GSingleton<TableCreatureUpgrade>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			// order indexes only the values that were kept, because "-1" cells are dropped during
			// parsing. It can therefore differ from the column position. An index past the end
			// throws ArgumentOutOfRangeException.
			return GSingleton<TableCreatureUpgrade>.instance._sheet[tableNo].upgradeRateList[order];
		}
		
		/// <summary>
		/// 승급 실패시 성공 확률 가산값 프로퍼티 프로퍼티 
		/// </summary>
		/// <param name="tableNo">테이블 번호</param>
		/// <returns>승급 실패시 성공 확률 가산값 프로퍼티</returns>
		public static List<int> GetUpgradeFailBonusList(int tableNo)
		{
			if (GSingleton<TableCreatureUpgrade>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableCreatureUpgrade>.instance._sheet[tableNo].upgradeFailBonusList;
		}
		
		/// <summary>
		/// 승급 실패시 성공 확률 가산값 프로퍼티 프로퍼티 리스트의 tableNo, Order 를 반환한다.
		/// </summary>
		/// <param name="tableNo">테이블 번호</param>
		/// <param name="order">리스트 위치</param>
		/// <returns>리스트의 tableNo, Order 에 설정된 승급 실패시 성공 확률 가산값 프로퍼티</returns>
		public static int GetUpgradeFailBonusByOrder(int tableNo, int order)
		{
			if (GSingleton<TableCreatureUpgrade>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableCreatureUpgrade>.instance._sheet[tableNo].upgradeFailBonusList[order];
		}
		
		/// <summary>
		/// 승급에 필요한 Gold 프로퍼티 프로퍼티 
		/// </summary>
		/// <param name="tableNo">테이블 번호</param>
		/// <returns>승급에 필요한 Gold 프로퍼티</returns>
		public static List<int> GetUpgradeCostGoldList(int tableNo)
		{
			if (GSingleton<TableCreatureUpgrade>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableCreatureUpgrade>.instance._sheet[tableNo].upgradeCostGoldList;
		}
		
		/// <summary>
		/// 승급에 필요한 Gold 프로퍼티 프로퍼티 리스트의 tableNo, Order 를 반환한다.
		/// </summary>
		/// <param name="tableNo">테이블 번호</param>
		/// <param name="order">리스트 위치</param>
		/// <returns>리스트의 tableNo, Order 에 설정된 승급에 필요한 Gold 프로퍼티</returns>
		public static int GetUpgradeCostGoldByOrder(int tableNo, int order)
		{
			if (GSingleton<TableCreatureUpgrade>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableCreatureUpgrade>.instance._sheet[tableNo].upgradeCostGoldList[order];
		}
	}
}
