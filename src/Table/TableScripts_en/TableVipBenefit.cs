/*
 * Loads the VIP benefit table from a tab-separated text resource into a dictionary keyed by row
 * number, then overlays localized text for the current language from a second resource. Static
 * getters read single fields through the shared instance. GetData, GetSheet and the text getters
 * first compare the language last applied with StringTableLoader's current language and reload the
 * localized overlay if they differ. The numeric getters skip that check. ReloadStringSheet needs
 * _sheet to be filled already, because it writes each localized row into the matching data object.
 */
#region Additional Using

#endregion Additional Using

using System;
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// Holds one TableVipBenefitData per non-blank row of the "TableData/504_VipBenefit" resource.
	/// </summary>
	internal class TableVipBenefit : GSingleton<TableVipBenefit>
	{
		/// <summary>
		/// Language whose text was last applied by ReloadStringSheet; it keeps its enum default
		/// until the first reload passes both early-return checks.
		/// </summary>
		Language _localize;
		/// <summary>
		/// Row number mapped to that row's localized columns, excluding the number column; cleared
		/// and rebuilt on every language switch.
		/// </summary>
		Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();

		Dictionary<int, TableVipBenefitData> _sheet = new Dictionary<int, TableVipBenefitData>();

		public TableVipBenefit()
		{
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource( "TableData/504_VipBenefit", typeof(TextAsset) );

			string[] lines = textAsset.text.Split('\n');
			// Starts at 1 so the first line, treated as a header, is never parsed as data.
			for( int i = 1 ; i < lines.Length ; ++i )
			{
				// Keeping only the text before any '\r' makes files with CRLF and LF line endings
				// parse the same way.
				string[] lineTexts = lines[i].Split('\r');
				string[] splitElements = lineTexts[0].Split('\t');

				// A blank line, including the empty piece after a final newline, splits into one
				// element and is skipped here.
				if( splitElements.Length <= 1 ) continue;

				TableVipBenefitData tableData = new TableVipBenefitData(splitElements);
				// Dictionary.Add throws ArgumentException if two rows share the same no, so row
				// numbers must be unique.
				_sheet.Add( tableData.no, tableData );
			}

			// Runs after every row is added, since ReloadStringSheet indexes _sheet by each
			// localized row's number.
			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}

		public Language localize
		{
			get{ return _localize; }
		}	
		
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static TableVipBenefitData GetData( int tableNo )
		{
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			// An unknown tableNo throws KeyNotFoundException here, without the log line the field
			// getters write first.
			return instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableVipBenefitData> GetSheet()
		{
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			// Returns the live dictionary rather than a copy, so any change a caller makes is seen
			// by every other user of this table.
			return instance._sheet;
		}
		
		
			
		public static int GetNo( int tableNo )
		{
			// Every getter below follows this pattern: a missing key is logged, and the indexer on
			// the return line then still throws KeyNotFoundException.
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].no;
		}
		
		
		public static string GetVipGrade( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}
			// Unlike the numeric getters, this one refreshes localized text before reading, as
			// GetData does.
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

			return instance._sheet[tableNo].vipGrade;
		}
		
			
		public static int GetVipRequirePoint( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipRequirePoint;
		}
		
			
		public static float GetVipAutoSpeedRate( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipAutoSpeedRate;
		}
		
			
		public static int GetVipMarketEnable( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipMarketEnable;
		}
		
			
		public static int GetVipAttendDoubleBonus( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipAttendDoubleBonus;
		}
		
			
		public static int GetVipEventDungeon( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipEventDungeon;
		}
		
			
		public static float GetVipCostIncrease( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipCostIncrease;
		}
		
			
		public static int GetVipGemAttackChance( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipGemAttackChance;
		}
		
			
		public static float GetVipCashbackRatio( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipCashbackRatio;
		}
		
			
		public static float GetVipDungeonGoldBonus( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipDungeonGoldBonus;
		}
		
			
		public static float GetVipDungeonExpBonus( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipDungeonExpBonus;
		}
		
			
		public static float GetVipCreatureDropBonus( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipCreatureDropBonus;
		}
		
			
		public static float GetVipPvpVictoryBonus( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipPvpVictoryBonus;
		}
		
			
		public static int GetVipContinueCount( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipContinueCount;
		}
		
			
		public static int GetVipFreeGachaCount( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipFreeGachaCount;
		}
		
			
		public static int GetVipSweepTicketConsumeMaxCount( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipSweepTicketConsumeMaxCount;
		}
		
			
		public static int GetVipSweepTicketProvideAmount( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipSweepTicketProvideAmount;
		}
		
			
		public static ItemType GetVipAchieveRewardType( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipAchieveRewardType;
		}
		
			
		public static int GetVipAchieveRewardIndex( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipAchieveRewardIndex;
		}
		
			
		public static int GetVipLuckyRubyFestivalChallengeMaxCount( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipLuckyRubyFestivalChallengeMaxCount;
		}
		
		
		public static List<string> GetVipGradeBonusScriptList( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

			return instance._sheet[tableNo].vipGradeBonusScriptList;
		}
		
		public static string GetVipGradeBonusScriptByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

			// order is a zero-based index into the row's list; an index outside the list throws
			// ArgumentOutOfRangeException.
			return instance._sheet[tableNo].vipGradeBonusScriptList[order];
		}
		

		public static string GetVipSpeedDisplay( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipSpeedDisplay;
		}
		
			
		public static int GetVipChTwCountAdd( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipChTwCountAdd;
		}
		
			
		public static int GetVipChTwCountRecharge( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipChTwCountRecharge;
		}
		
		
		/// <summary>
		/// Replaces the localized text of every row listed in the localized resource for nation.
		/// Rows that resource leaves out keep whatever text they already had.
		/// </summary>
		public void ReloadStringSheet( Language nation )
		{
			if( nation == Language.Unknown ) return;

			// Skipping an unchanged language is what makes the checks in the getters cheap after
			// the first load.
			if(_localize == nation) return;

			_localize = nation;

			_stringSheet.Clear();

			// nation.ToString() yields the enum member name, so the path becomes
			// "TableDataLocalize/504_VipBenefit_" followed by that name.
			string filePath = "TableDataLocalize/504_VipBenefit_"+nation.ToString();

			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource( filePath, typeof(TextAsset) );

			
			string[] lines = textAsset.text.Split('\n');
			for( int i = 1 ; i < lines.Length ; ++i )
			{
				string[] lineTexts = lines[i].Split('\r');
				string[] splitElements = lineTexts[0].Split('\t');

				if( splitElements.Length <= 1 ) continue;

				// Worked example: the line "7\tA\tB" gives tableNo 7 and splitData ["A", "B"], and
				// splitData always holds at least one entry after the length check.
				int tableNo = Convert.ToInt32(splitElements[0]);
				List<string> splitData = new List<string>();
				for(int j = 1 ; j < splitElements.Length;  j++)
					splitData.Add(splitElements[j]);

				_stringSheet.Add(tableNo,splitData);
				// A localized row whose number is missing from the main table throws
				// KeyNotFoundException. A number repeated in the localized file makes
				// _stringSheet.Add above throw.
				_sheet[tableNo].ChangeLocalizeData(splitData);
			}
		}
	}
}
