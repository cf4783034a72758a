using UnityEngine;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
	// 전투 덱 클래스.
	public class FormationDeck
	{
		#region Constructor
		public FormationDeck(List<Creature> creatureList)
		{
			for(Formation i= Formation.Leader; (int)i < (int)Formation.Count; i++)
			{
				if(creatureList[(int)i].creature_data_id > 0)
				{	
					CreatureData data = new CreatureData(creatureList[(int)i]);
					_creaturesInDeck[(int)i] =  data;	
				}
				else
				{
					_creaturesInDeck[(int)i] = null;
				}			
			}//End for.
		}
		
		public FormationDeck(int deckIndex)
		{
			_index = deckIndex;
		}
		
		public FormationDeck(){}
		#endregion // Constructor
		
		#region Variable		
		private int _index = -1;
		private CreatureData[] _creaturesInDeck = new CreatureData[(int)Formation.Count];
		#endregion // Variable
		
		#region Property
		/// <summary>
		/// 현재 선택된 덱 Sets/Gets the current.
		/// </summary>
		/// <value>The current.</value>
		public static FormationDeck current = null;
		
		/// <summary>
		/// 덱 배열 인덱스 Sets/Gets the index.
		/// </summary>
		/// <value>The index.</value>
		public int index { get { return _index; } set { _index = value; } }
		
		/// <summary>
		/// 덱에 배치된 크리쳐들을 가져옴 Gets the creatures in deck.
		/// </summary>
		/// <value>The creatures in deck.</value>
		public CreatureData[] creaturesInDeck
		{
			get { return _creaturesInDeck; }
		}
		
		/// <summary>
		/// 덱에 배치된 크리쳐 ID 리스트 (빈 슬롯은 0).
		/// </summary>
		/// <value>The creatures in sorted deck.</value>
		public List<int> creaturesInSortedDeck
		{ 
			get
			{
				List<int> result = new List<int>();
				 
				foreach( CreatureData data in _creaturesInDeck)
				{
					if(data == null)
					{
						result.Add(0);
					}
					else
					{
						result.Add(data.creatureId);	
					}
				}
				return result;
			}
		}
		#endregion // Property
		
		#region Functions
		/// <summary>
		/// 현재 덱에서 크리쳐의 배치 위치를 얻어옴  
		/// </summary>
		 public Formation GetCreatureFormationById(int creatureId)
		 {
		 	for(int i=0; i<(int)Formation.Count; ++i)
			{
				if(_creaturesInDeck[i] == null)
				{
					continue;
				}
				
				if(_creaturesInDeck[i].creatureId == creatureId)
				{
					return (Formation)i;
				}
			}
			
			return (Formation.None);
		 }
		 
		 /// <summary>
		 /// 덱에 크리쳐 장착. 
		 /// </summary>
		 /// <param name="data">Creature data.</param>
		 /// <param name="formation">Formation.</param>
		 public void SetFormationDeck(CreatureData data, Formation formation)
		 {
		 	_creaturesInDeck[(int)formation] = data;
		 }
		 
		 /// <summary>
		 /// 포메이션 위치에 설정된 크리쳐 얻어오기. 
		 /// </summary>
		 /// <returns>The creautre.</returns>
		 /// <param name="formation">Formation.</param>
		 public CreatureData GetCreatureData(Formation formation)
		 {
		 	if((int)formation >= (int)Formation.Count || (int)formation < (int)Formation.Leader)
			{
				return null; // Exception formation out of range;
			}
			return _creaturesInDeck[(int)formation];
		 }			
		
		/// <summary>
		/// 현재 덱에 포함 여부 확인 
		/// </summary>
		public bool IsInDeck(int creatureId)
		{
			for(int i=0; i<(int)Formation.Count; ++i)
			{
				if(_creaturesInDeck[i] == null)
				{
					continue;
				}
				
				if(creatureId == _creaturesInDeck[i].creatureId)
				{
					return true;
				}
			}
			return false;
		}
       
        /// <summary> 현재 덱의 중복 부활 검사 </summary>
        public bool IsDuplicationCheck(int tableIndex)
        {
            for (int i = 0; i < (int)Formation.Count; ++i)
            {
                if (_creaturesInDeck[i] == null)
                {
                    continue;
                }

                if (tableIndex == _creaturesInDeck[i].tableIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 진화 시 덱 중복 체크(기존 소모 재료 , 생성될 재료)
        /// </summary>
        public bool IsDuplicationCheckForEvolution(CreatureData baseCreature , CreatureData resultCreature)
        {
            FormationDeck baseDeck;

            foreach (KeyValuePair<int , FormationDeck> pair in GSingleton<StorageUser>.instance.formationDeckList)           
            {
                baseDeck = pair.Value; //전체 덱에서
                for (int k = 0; k < (int)Formation.Count; ++k) //기존 크리쳐 덱 인원 수 만큼
                {
                    if (baseDeck.creaturesInDeck[k] == null)
                    {
                        continue;
                    }

                    if (baseCreature.creatureId == baseDeck.creaturesInDeck[k].creatureId)
                    {
                        for (int i = 0; i < (int)Formation.Count; ++i) // 새로운 크리쳐 덱 인원 수 만큼
                        {
                            if (baseDeck.creaturesInDeck[i] == null)
                            {
                                continue;
                            }

                            if (resultCreature.tableIndex == baseDeck.creaturesInDeck[i].tableIndex)
                            {                               
                                return true;
                            }
                        }
                    }
                    
                }
            }

            return false;
        }

        /// <summary> 현재 덱 최대 한계 COST 초과 검사 </summary>
        public bool IsCostOverCheck()
        {
            if (GetDeckTotalCost() > GSingleton<StorageUser>.instance.maxDeckCost)
            {
                return true;
            }
            
            return false;
        }

        public bool IsCostOverCheckAllDeck()
        {
            int totalcost = 0;
            foreach (KeyValuePair<int, FormationDeck> pair in GSingleton<StorageUser>.instance.formationDeckList)
            {
                FormationDeck baseDeck = pair.Value;
                for (int i = 0; i < (int)Formation.Count; ++i)
                {
                    if (baseDeck.creaturesInDeck[i] == null)
                    {
                        continue;
                    }                    

                    totalcost += TableCreature.GetCost(baseDeck.creaturesInDeck[i].tableIndex);
                }

                if (totalcost > GSingleton<StorageUser>.instance.maxDeckCost)
                {
                    return true;
                }

                totalcost = 0;
            }
            
            return false;
        }

		/// <summary>
		/// 현재 덱의 중복 부활 체크 (게임스타트에서 체크) 
		/// </summary>
		public bool IsDuplicationCheckForGameStart()
		{
			for(int i=0; i<(int)Formation.Count; ++i)
			{
				if(_creaturesInDeck[i] == null)
				{
					continue;
				}
				for(int q=0; q<(int)Formation.Count; ++q)
				{
					if(_creaturesInDeck[q] == null)
					{
						continue;
					}
					
					// 이미지 번호가 같으면 중복 설정임(Creatrue 이름이 달라도...)
					if((_creaturesInDeck[i].creatureId != _creaturesInDeck[q].creatureId) && _creaturesInDeck[i].tableIndex == _creaturesInDeck[q].tableIndex)
					{
						return true;
					}
				}
			}
            
			return false;
		}

        /// <summary> 전체 덱에서 중복 부활 체크 </summary>
        public bool IsDuplicationCheckAllDeck()
        {
            foreach (KeyValuePair<int, FormationDeck> pair in GSingleton<StorageUser>.instance.formationDeckList)
            {
                FormationDeck baseDeck = pair.Value;
                for (int i = 0; i < (int)Formation.Count; ++i)
                {
                    if (baseDeck.creaturesInDeck[i] == null)
                    {
                        continue;
                    }                    

                    for (int k = 0; k < (int)Formation.Count; ++k)
                    {
                        if (baseDeck.creaturesInDeck[k] == null)
                        {
                            continue;
                        }

                        if (baseDeck.creaturesInDeck[i].creatureId != baseDeck.creaturesInDeck[k].creatureId 
                            && baseDeck.creaturesInDeck[i].tableIndex == baseDeck.creaturesInDeck[k].tableIndex)
                        {
                            return true;
                        }
                    }
                }
            }


            return false;
        }

		/// <summary>
		/// 현재 덱에 크리쳐 강제로 나오기. 
		/// </summary>
		public bool UnEquipFromCreatureId(int uniqueID)
		{
			for(Formation i= Formation.Leader; (int)i < (int)Formation.Count; i++)
			{
				if(_creaturesInDeck[(int)i] == null)
				{
					continue;
				}

				if(_creaturesInDeck[(int)i].creatureId == uniqueID)
				{
					_creaturesInDeck[(int)i] = null;
					return true;
				}
			}//End for
			
			// 실패
			return false;
		}		
		
		/// <summary>
		/// 디펄트 덱 설정. 
		/// </summary>
		public void ChangeDefaultDeck()
		{
			current = this;
		}		
		
		/// <summary>
		/// 전체 덱의 현재 코스트 
		/// </summary>
		public int GetDeckTotalCost()
		{
			int totalCost = 0;
			for(int i=0; i<(int)Formation.Count; ++i)
			{
                if (_creaturesInDeck[i] == null)
                {
                    continue;
                }

                totalCost = totalCost + TableCreature.GetCost(_creaturesInDeck[i].tableIndex); 
			}
			return totalCost;
		}			
		
		
		/// <summary>
		/// 덱에 할당할때 (강제아님) creature id가 0이면 unEquip와 같은 기능(활약 , 성장일 때 사용) 
		/// </summary>
		public bool ChangeFormation(Formation formation, int newOwnerCreatureId, bool isCostCheak = true)
		{
			StorageUser user = GSingleton<StorageUser>.instance;
			CreatureData formationCreatureData = user.GetCreatureDataAsNo(newOwnerCreatureId);
			
			if(formation == Formation.Leader && 0 >= newOwnerCreatureId)
			{
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CautionUnequip", false);
                return false;
			}
			
			if(isCostCheak)
			{
				int totalCost = GetDeckTotalCost();
				int addcost = formationCreatureData != null ? formationCreatureData.tableIndex : 0;
				if(_creaturesInDeck[(int)formation] != null)
				{
					totalCost -= TableCreature.GetCost(_creaturesInDeck[(int)formation].tableIndex); // 이 크리쳐의 코스트만큼 빼줌
				}
				if(formationCreatureData != null)
				{
					totalCost += TableCreature.GetCost(addcost);
				}
				
				if (totalCost > user.maxDeckCost)
				{
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution", "kCostOver", false);
					return false;
				}				
			}
			
			_creaturesInDeck[(int)formation] = formationCreatureData;
            
            return true;
        }


        /// <summary>
        /// 크리쳐 The unequip formation. 
        /// </summary>
        public bool UnEquipFormation(Formation formationDst)
        {
            
            if (formationDst == Formation.Leader)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CautionUnequip", false);
                return false;
            }

            _creaturesInDeck[(int)formationDst] = null;
			
			return true;
		}
				
		/// <summary>
		/// 크리쳐 슬롯 변경. 
		/// </summary>
		public bool ChangeFormation(Formation formationDst, Formation formationSrc, bool isLeaderCheck = true) //src dst 
		{
			if(isLeaderCheck && formationDst == Formation.Leader && _creaturesInDeck[(int)formationSrc] == null)
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CautionUnequip", false);
                return false;
			}
			
			if(isLeaderCheck && formationSrc == Formation.Leader && _creaturesInDeck[(int)formationDst] == null)
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CautionUnequip", false);
                return false;
			}
					
			CreatureData data = _creaturesInDeck[(int)formationDst];
			_creaturesInDeck[(int)formationDst] = _creaturesInDeck[(int)formationSrc];
			_creaturesInDeck[(int)formationSrc] = data;
			
			return true;
		}				
		#endregion // Functions
		
		#region Static Class Functions
	    /// <summary>
	    /// 현재 사용 중인 덱을 설정. 
	    /// </summary>
		public static void ChangeCurrentDeck(FormationDeck deck)
		{
			current = deck;
		}		
		
		/// <summary>
		/// 크리쳐가 유저의 저장된 덱에 할당되어 있는가? 
		/// </summary>
		public static bool IsInMyDecks(int creatureNo, bool isCustomDeck = false)
		{
			if(creatureNo < 0)
			{
				return false;
			}
			
			CreatureData targetData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(creatureNo);
			return IsInMyDecks(targetData, isCustomDeck);
		}
		
		public static bool IsInMyDecks(CreatureData creatureData, bool isCustomDeck = false)
		{
			bool isFind = false;
			
			// 유저 전체 덱 체크
			if(!isCustomDeck)
			{
				foreach(KeyValuePair<int, FormationDeck> pair in GSingleton<StorageUser>.instance.formationDeckList)
				{
					FormationDeck baseDeck = pair.Value;
					for(int i=0; i<(int)Formation.Count; ++i)
					{
						if(baseDeck.creaturesInDeck[i] == null)
						{
							continue;
						}
						
						if(creatureData.creatureId == baseDeck.creaturesInDeck[i].creatureId)
						{
							isFind = true;
							break;
						}
					}
					
					if(isFind)
					{
						break;
					}
				} // End foreach
			}
			else // 현재 설정한 커스텀 덱 체크
			{
				for(int i=0; i<(int)Formation.Count; ++i)
				{
					if(GSingleton<StorageUser>.instance.customFormationDeck.creaturesInDeck[i] == null)
					{
						continue;
					}
					
					if(creatureData.creatureId == GSingleton<StorageUser>.instance.customFormationDeck.creaturesInDeck[i].creatureId)
					{
						isFind = true;
						break;
					}
				}
			}			
			return isFind;
		}

        public static bool IsInCurrentDeck(CreatureData creatureData)
        {
            if (creatureData.creatureId < 0)
            {
                return false;
            }

            bool isFind = false;

            for (int i = 0; i < (int)Formation.Count; ++i)
            {
                if (current.creaturesInDeck[i] == null)
                {
                    continue;
                }

                if (creatureData.creatureId == current.creaturesInDeck[i].creatureId)
                {
                    isFind = true;
                    break;
                }
            }            
            
            return isFind;
        }

        public static bool IsDeckLeader(int deckNo, int creatureNo)
        {
            FormationDeck deck = (GSingleton<StorageUser>.instance.formationDeckList[deckNo]);

            if (creatureNo == deck.creaturesInDeck[0].creatureId)
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// 몇번 덱에 장착됬는지 1, 11, 13와 같은 string으로 반환.
		/// </summary>
		public static string EquipDeckNumber(int creatureNo)
		{
			string resultString = string.Empty;
			int deckIndex = 1;
			bool result = false;
			CreatureData targetData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(creatureNo);
			
			foreach(KeyValuePair<int, FormationDeck> pair in GSingleton<StorageUser>.instance.formationDeckList)
			{
				FormationDeck baseDeck = pair.Value;
				for(int i=0; i<(int)Formation.Count; ++i)
				{
					if(baseDeck.creaturesInDeck[i] == null)
					{
						continue;
					}
					
					if(targetData.creatureId == baseDeck.creaturesInDeck[i].creatureId)
					{
						result = true;
						break;
					}
				}
	
				if(result)
				{
					resultString += deckIndex.ToString();
				}
				
				deckIndex++;
				result = false;
			}
					
			return resultString;
		}
		#endregion // Static Class Functions
	}
}
