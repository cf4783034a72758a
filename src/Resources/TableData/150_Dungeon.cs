#define ENABLE_LOG

using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	public class TableDungeonData
	{
		// 행 번호.
		protected int	    _no;
		// 던전 이름.
		protected string	    _dungeonName;
		// 던전 난이도 타입.
		protected string	    _dungeonDifficulty;
		// 던전 종류.
		protected DungeonType	    _type;
		// 던전 오픈랭크.
		protected int	    _dungeonOpenRank;
		// 요구 베이직 회원 등급.
		protected int	    _requireVipGrade;
		// 던전 속성.
		protected ElementalType	    _elemental;
		// 던전 레벨.
		protected int	    _dungeonLevel;
		// 요구 액션포인트.
		protected int	    _reqAp;
		// 지역 번호.
		protected int	    _regionNo;
		// 지역 갯수.
		protected int	    _areaCount;
		// 연결된 지역별 던전.
		protected int	    _linkedDungeonNo;
		// 지역 리스트.
		protected List<int>	    _areaNoList = new List<int>();
		// 생존 지역 리스트.
		protected List<int>	    _lastAreaNoList = new List<int>();
		// 사용 폴더.
		protected string	    _dungeonFolder;
		// 던전 배경.
		protected string	    _dungeonBg;
		// 배경 타일 이미지.
		protected string	    _dungeonTileName;
		// 대표 일러스트.
		protected string	    _fieldIllustImg;
		// 던전 전 대화.
		protected string	    _preDungeonDialogue;
		// 보스 전 대화.
		protected string	    _preBossDialogue;
		// 보스 후 대화.
		protected string	    _postBossDialogue;
		// 던전 후 대화.
		protected string	    _postDungeonDialogue;
		// 던전 BGM.
		protected string	    _dungeonBgmName;
		// 경험치 획득량.
		protected int	    _creatureExp;
		// 던전 가이드 튜토 번호 (하드코딩 대체).
		protected TutorialNo	    _gameTutorialNo;
		// 던전 가이드 튜토 명/파일명.
		protected string	    _gameTutorialFile;
		// 던전 배너 보드 튜토.
		protected string	    _dungeonBannerBoardName;
		// 보스 초상화 보드 튜토.
		protected string	    _dungeonBossPotraitBoardName;
		// 이동을 위한 던전 스킬번호.
		protected int	    _dungeonSkillForMove;
		// 덤전 시작 스킬 (버프) 1.
		protected System.Collections.Generic.List<int>	    _dungeonBuffList = new System.Collections.Generic.List<int>();
		// 던전 설명.
		protected string	    _dungeonDescription;
		// 던전 일일 진입횟수.
		protected int	    _enterCount;
		// 던전 보상 아이템 종류.
		protected ItemType	    _dungeonClearRewardType;
		// 던전 보상 아이템 no.
		protected int	    _dungeonClearRewardNo;
		// 던전 보상 아이템 갯수.
		protected int	    _dungeonClearRewardAmount;
		// 배너 추가 이미지.
		protected string	    _dungeonBannerAddName;
		// 강화된 던전 보상 확률.
		protected int	    _dungeonCreatureReinforce;
		// 던전 꽝 대체 크리쳐 reinforce lv.
		protected int	    _dungeonCreatureSkillLv;
		// 골드던전 골드 보상금액.
		protected int	    _goldGradeGold;
		// 실버던전 골드 보상금액.
		protected int	    _silverGradeGold;
		// 브론즈던전 골드 보상금액.
		protected int	    _bronzeGradeGold;


		// Generation Data.
		public TableDungeonData( string[] splitData )
		{
			// 행 번호.
			_no	= System.Convert.ToInt32(splitData[0]);

			// 던전 이름.
			_dungeonName	= splitData[1];

			// 던전 난이도 타입.
			_dungeonDifficulty	= splitData[2];

			// 던전 종류.
			_type	= (DungeonType)System.Convert.ToInt32(splitData[3]);

			// 던전 오픈랭크.
			_dungeonOpenRank	= System.Convert.ToInt32(splitData[4]);

			// 요구 베이직 회원 등급.
			_requireVipGrade	= System.Convert.ToInt32(splitData[5]);

			// 던전 속성.
			_elemental	= (ElementalType)System.Convert.ToInt32(splitData[6]);

			// 던전 레벨.
			_dungeonLevel	= System.Convert.ToInt32(splitData[7]);

			// 요구 액션포인트.
			_reqAp	= System.Convert.ToInt32(splitData[8]);

			// 지역 번호.
			_regionNo	= System.Convert.ToInt32(splitData[9]);

			// 지역 갯수.
			_areaCount	= System.Convert.ToInt32(splitData[10]);

			// 연결된 지역별 던전.
			_linkedDungeonNo	= System.Convert.ToInt32(splitData[11]);

			// 지역 1.
			if( splitData[12] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[12]));
			// 지역 2.
			if( splitData[13] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[13]));
			// 지역 3.
			if( splitData[14] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[14]));
			// 지역 4.
			if( splitData[15] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[15]));
			// 지역 5.
			if( splitData[16] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[16]));
			// 지역 6.
			if( splitData[17] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[17]));
			// 지역 7.
			if( splitData[18] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[18]));
			// 지역 8.
			if( splitData[19] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[19]));
			// 지역 9.
			if( splitData[20] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[20]));
			// 지역 10.
			if( splitData[21] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[21]));
			// 지역 11.
			if( splitData[22] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[22]));
			// 지역 12.
			if( splitData[23] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[23]));
			// 지역 13.
			if( splitData[24] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[24]));
			// 지역 14.
			if( splitData[25] != "-1" )
				_areaNoList.Add(Convert.ToInt32(splitData[25]));
			// 생존 지역1.
			if( splitData[26] != "-1" )
				_lastAreaNoList.Add(Convert.ToInt32(splitData[26]));
			// 생존 지역2.
			if( splitData[27] != "-1" )
				_lastAreaNoList.Add(Convert.ToInt32(splitData[27]));

			// 사용 폴더.
			_dungeonFolder	= splitData[28];

			// 던전 배경.
			_dungeonBg	= splitData[29];

			// 배경 타일 이미지.
			_dungeonTileName	= splitData[30];

			// 대표 일러스트.
			_fieldIllustImg	= splitData[31];

			// 던전 전 대화.
			_preDungeonDialogue	= splitData[32];

			// 보스 전 대화.
			_preBossDialogue	= splitData[33];

			// 보스 후 대화.
			_postBossDialogue	= splitData[34];

			// 던전 후 대화.
			_postDungeonDialogue	= splitData[35];

			// 던전 BGM.
			_dungeonBgmName	= splitData[36];

			// 경험치 획득량.
			_creatureExp	= System.Convert.ToInt32(splitData[37]);

			// 던전 가이드 튜토 번호 (하드코딩 대체).
			_gameTutorialNo	= (TutorialNo)System.Convert.ToInt32(splitData[38]);

			// 던전 가이드 튜토 명/파일명.
			_gameTutorialFile	= splitData[39];

			// 던전 배너 보드 튜토.
			_dungeonBannerBoardName	= splitData[40];

			// 보스 초상화 보드 튜토.
			_dungeonBossPotraitBoardName	= splitData[41];

			// 이동을 위한 던전 스킬번호.
			_dungeonSkillForMove	= System.Convert.ToInt32(splitData[42]);

			// 시작 버프 1.
			if( splitData[43] != "-1" )
				_dungeonBuffList.Add(Convert.ToInt32(splitData[43]));
			// 시작 버프 2.
			if( splitData[44] != "-1" )
				_dungeonBuffList.Add(Convert.ToInt32(splitData[44]));
			// 시작 버프 3.
			if( splitData[45] != "-1" )
				_dungeonBuffList.Add(Convert.ToInt32(splitData[45]));
			// 시작 버프 4.
			if( splitData[46] != "-1" )
				_dungeonBuffList.Add(Convert.ToInt32(splitData[46]));

			// 던전 설명.
			_dungeonDescription	= splitData[47];

			// 던전 일일 진입횟수.
			_enterCount	= System.Convert.ToInt32(splitData[48]);

			// 던전 보상 아이템 종류.
			_dungeonClearRewardType	= (ItemType)System.Convert.ToInt32(splitData[49]);

			// 던전 보상 아이템 no.
			_dungeonClearRewardNo	= System.Convert.ToInt32(splitData[50]);

			// 던전 보상 아이템 갯수.
			_dungeonClearRewardAmount	= System.Convert.ToInt32(splitData[51]);

			// 배너 추가 이미지.
			_dungeonBannerAddName	= splitData[52];

			// 강화된 던전 보상 확률.
			_dungeonCreatureReinforce	= System.Convert.ToInt32(splitData[53]);

			// 던전 꽝 대체 크리쳐 reinforce lv.
			_dungeonCreatureSkillLv	= System.Convert.ToInt32(splitData[54]);

			// 골드던전 골드 보상금액.
			_goldGradeGold	= System.Convert.ToInt32(splitData[55]);

			// 실버던전 골드 보상금액.
			_silverGradeGold	= System.Convert.ToInt32(splitData[56]);

			// 브론즈던전 골드 보상금액.
			_bronzeGradeGold	= System.Convert.ToInt32(splitData[57]);

		}

		// 행 번호.
		public int no { get{ return _no; } }

		// 던전 이름.
		public string dungeonName { get{ return _dungeonName; } }

		// 던전 난이도 타입.
		public string dungeonDifficulty { get{ return _dungeonDifficulty; } }

		// 던전 종류.
		public DungeonType type { get{ return _type; } }

		// 던전 오픈랭크.
		public int dungeonOpenRank { get{ return _dungeonOpenRank; } }

		// 요구 베이직 회원 등급.
		public int requireVipGrade { get{ return _requireVipGrade; } }

		// 던전 속성.
		public ElementalType elemental { get{ return _elemental; } }

		// 던전 레벨.
		public int dungeonLevel { get{ return _dungeonLevel; } }

		// 요구 액션포인트.
		public int reqAp { get{ return _reqAp; } }

		// 지역 번호.
		public int regionNo { get{ return _regionNo; } }

		// 지역 갯수.
		public int areaCount { get{ return _areaCount; } }

		// 연결된 지역별 던전.
		public int linkedDungeonNo { get{ return _linkedDungeonNo; } }

		// 지역 리스트.
		public List<int> areaNoList { get{ return _areaNoList; } }

		// 생존 지역 리스트.
		public List<int> lastAreaNoList { get{ return _lastAreaNoList; } }

		// 사용 폴더.
		public string dungeonFolder { get{ return _dungeonFolder; } }

		// 던전 배경.
		public string dungeonBg { get{ return _dungeonBg; } }

		// 배경 타일 이미지.
		public string dungeonTileName { get{ return _dungeonTileName; } }

		// 대표 일러스트.
		public string fieldIllustImg { get{ return _fieldIllustImg; } }

		// 던전 전 대화.
		public string preDungeonDialogue { get{ return _preDungeonDialogue; } }

		// 보스 전 대화.
		public string preBossDialogue { get{ return _preBossDialogue; } }

		// 보스 후 대화.
		public string postBossDialogue { get{ return _postBossDialogue; } }

		// 던전 후 대화.
		public string postDungeonDialogue { get{ return _postDungeonDialogue; } }

		// 던전 BGM.
		public string dungeonBgmName { get{ return _dungeonBgmName; } }

		// 경험치 획득량.
		public int creatureExp { get{ return _creatureExp; } }

		// 던전 가이드 튜토 번호 (하드코딩 대체).
		public TutorialNo gameTutorialNo { get{ return _gameTutorialNo; } }

		// 던전 가이드 튜토 명/파일명.
		public string gameTutorialFile { get{ return _gameTutorialFile; } }

		// 던전 배너 보드 튜토.
		public string dungeonBannerBoardName { get{ return _dungeonBannerBoardName; } }

		// 보스 초상화 보드 튜토.
		public string dungeonBossPotraitBoardName { get{ return _dungeonBossPotraitBoardName; } }

		// 이동을 위한 던전 스킬번호.
		public int dungeonSkillForMove { get{ return _dungeonSkillForMove; } }

		// 덤전 시작 버프리스트.
		public List<int> dungeonBuffList { get{ return _dungeonBuffList; } }

		// 던전 설명.
		public string dungeonDescription { get{ return _dungeonDescription; } }

		// 던전 일일 진입횟수.
		public int enterCount { get{ return _enterCount; } }

		// 던전 보상 아이템 종류.
		public ItemType dungeonClearRewardType { get{ return _dungeonClearRewardType; } }

		// 던전 보상 아이템 no.
		public int dungeonClearRewardNo { get{ return _dungeonClearRewardNo; } }

		// 던전 보상 아이템 갯수.
		public int dungeonClearRewardAmount { get{ return _dungeonClearRewardAmount; } }

		// 배너 추가 이미지.
		public string dungeonBannerAddName { get{ return _dungeonBannerAddName; } }

		// 강화된 던전 보상 확률.
		public int dungeonCreatureReinforce { get{ return _dungeonCreatureReinforce; } }

		// 던전 꽝 대체 크리쳐 reinforce lv.
		public int dungeonCreatureSkillLv { get{ return _dungeonCreatureSkillLv; } }

		// 골드던전 골드 보상금액.
		public int goldGradeGold { get{ return _goldGradeGold; } }

		// 실버던전 골드 보상금액.
		public int silverGradeGold { get{ return _silverGradeGold; } }

		// 브론즈던전 골드 보상금액.
		public int bronzeGradeGold { get{ return _bronzeGradeGold; } }
		public void ChangeLocalizeData( List<string> localizeString )
		{
			_dungeonName = localizeString[0];
			_dungeonDifficulty = localizeString[1];
			_dungeonDescription = localizeString[2];
		}
	}
}
