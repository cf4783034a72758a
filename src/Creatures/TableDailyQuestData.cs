using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// One parsed daily quest row. Only name and description change after construction.
	/// </summary>
	public class TableDailyQuestData
	{
		/// <summary>번호 </summary>
		protected int _no;
		/// <summary>퀘스트 명칭 </summary>
		protected string _name;
		/// <summary>퀘스트 등급 </summary>
		protected int _tier;
		/// <summary>퀘스트 기능 </summary>
		protected DailyQuestFunction _questFunction;
		/// <summary>연결 퀘스트 번호 </summary>
		protected int _linkedDailyQuestNo;
		/// <summary>기능 값 </summary>
		protected int _functionValue;
		/// <summary>보상 타입 </summary>
		protected ItemType _rewardType;
		/// <summary>보상 번호 </summary>
		protected int _rewardNo;
		/// <summary>보상 수량 </summary>
		protected int _rewardAmount;
		/// <summary>설명 </summary>
		protected string _description;
		/// <summary>컨텐츠창에 보여질 타입 </summary>
		protected ContentsType _contentsView;
		
		/// <summary>
		/// TableDailyQuestData
		/// </summary>
		public TableDailyQuestData(string[] splitData)
		{
			// The row needs at least 11 cells. Columns 3, 6 and 10 are cast to enums without a
			// range check, so numbers with no defined member are kept as they are.
			_no = Convert.ToInt32(splitData[0]);
			// The base-table text is overwritten once ChangeLocalizeData runs for this number.
			_name = (splitData[1]);
			_tier = Convert.ToInt32(splitData[2]);
			_questFunction = (DailyQuestFunction)Convert.ToInt32(splitData[3]);
			_linkedDailyQuestNo = Convert.ToInt32(splitData[4]);
			_functionValue = Convert.ToInt32(splitData[5]);
			_rewardType = (ItemType)Convert.ToInt32(splitData[6]);
			_rewardNo = Convert.ToInt32(splitData[7]);
			_rewardAmount = Convert.ToInt32(splitData[8]);
			_description = (splitData[9]);
			_contentsView = (ContentsType)Convert.ToInt32(splitData[10]);
		}
		
		/// <summary>번호 프로퍼티</summary>
		public int no
		{
			get { return _no; }
		}
		
		/// <summary>퀘스트 명칭 프로퍼티</summary>
		public string name
		{
			get { return _name; }
		}
		
		/// <summary>퀘스트 등급 프로퍼티</summary>
		public int tier
		{
			get { return _tier; }
		}
		
		/// <summary>퀘스트 기능 프로퍼티</summary>
		public DailyQuestFunction questFunction
		{
			get { return _questFunction; }
		}
		
		/// <summary>연결 퀘스트 번호 프로퍼티</summary>
		public int linkedDailyQuestNo
		{
			get { return _linkedDailyQuestNo; }
		}
		
		/// <summary>기능 값 프로퍼티</summary>
		public int functionValue
		{
			get { return _functionValue; }
		}
		
		/// <summary>보상 타입 프로퍼티</summary>
		public ItemType rewardType
		{
			get { return _rewardType; }
		}
		
		/// <summary>보상 번호 프로퍼티</summary>
		public int rewardNo
		{
			get { return _rewardNo; }
		}
		
		/// <summary>보상 수량 프로퍼티</summary>
		public int rewardAmount
		{
			get { return _rewardAmount; }
		}
		
		/// <summary>설명 프로퍼티</summary>
		public string description
		{
			get { return _description; }
		}
		
		/// <summary>컨텐츠창에 보여질 타입 프로퍼티</summary>
		public ContentsType contentsView
		{
			get { return _contentsView; }
		}
		
		/// <summary>
		/// The list needs at least two entries, [0] for the name and [1] for the description. Fewer
		/// throws ArgumentOutOfRangeException. The list is the one also stored in _stringSheet.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			 _name = localizeString[0];
			 _description = localizeString[1];
		}
	}
}
