/*
 * Builds and drives a creature evolution screen. OnInitialize caches the view's widgets and
 * creates portrait prefabs. SetEvolutionView then fills the stats of the base creature and a
 * preview of its evolved form, picks material creatures from the inventory into five slots, and
 * works out the gold cost. It also binds the evolution button to one handler, chosen by checking
 * gold, materials, deck cost and duplication in that order. The success handler asks for
 * confirmation, sends the base creature id and the chosen material ids to the game server, and on
 * the response updates the stored inventory and gold and clears the base creature.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
	public class EvolutionView : ContentsViewBase
	{
		/// <summary>
		/// Keys passed to GetPart; the values run from 1 to 7.
		/// </summary>
		public enum Parts
		{
			BaseCreatureInfoPos = 8 * 0 + 1,
			ResultCreatureSimpleInfo = 8 * 0 + 2,
			ResultCreatureName = 8 * 0 + 3,//진화될 크리쳐 이름
			FeedCreaturePortraitPos = 8 * 0 + 4,//진화재료 크리쳐 LIST GameObject
			EvolutionPriceLabel = 8 * 0 + 5,
			EvolutionButton = 8 * 0 + 6,
			FeedCountList = 8 * 0 + 7,// 기본재료 LIST GameObject
		}

		/// <summary>
		/// Positions in the child list of the BaseCreatureInfoPos part, cast to int when indexing
		/// it; Background (0) is not read here.
		/// </summary>
		protected enum InfoParts
		{
			Background = 0,
			PortraitPos,
			AnimationPortraitPos,
			LevelValueLabel,
			CostValueLabel,
			HpValueLabel,
			AttackValueLabel,
			DefenceValueLabel,
		}

		protected IconPortrait _portrait;
		protected Transform _animationPortraitParent;
		protected AnimationPortrait _animationCreature;
		protected UILabel _levelValueLabel;
		protected UILabel _costValueLabel;
		protected UILabel _hpValueLabel;
		protected UILabel _attackValueLabel;
		protected UILabel _defenseValueLabel;

		
		private CreatureContentsViewSimpleInfo _resultCreatureSimpleInfo;
		private UILabel _resultCreatureName;

		private UILabel _evolutionPriceLabel;
		private UIButton _evolutionButton;
		private CreatureData _baseCreatureData;
		private CreaturePopup _creaturePopup;
		
		/// <summary>
		/// The five material slots; slot i uses the FeedCountList label keyed i + 1 and the
		/// FeedCreaturePortraitPos child keyed i + 1.
		/// </summary>
		private IconPortrait[] _feedPortrait = new IconPortrait[5];
		/// <summary>
		/// Per slot, the number of owned creatures matching that material, counted before locked
		/// and deck-placed ones are filtered out.
		/// </summary>
		private int[] _currentFeedCount = new int[5];
		private Dictionary<int, UILabel> _feedCountLabel = new Dictionary<int, UILabel>();
		/// <summary>
		/// Ids of the materials to consume, sent with the evolution request; filled only when the
		/// button is bound to OnClickEvolutionButton.
		/// </summary>
		private List <int> _lastConfirmFeedIds = new List<int>();
		private int _evolutionCostGold = 0;
		/// <summary>
		/// The seven grade-dependent background sprites of the result preview, taken from the first
		/// child of the simple-info object.
		/// </summary>
		private List<UISprite> _resultCreatureInfoBgList = new List<UISprite>();

		public override void OnInitialize()
		{
			_resultCreatureSimpleInfo = GetPart<CreatureContentsViewSimpleInfo>(Parts.ResultCreatureSimpleInfo);
			
			// Child lists here are dictionaries keyed by position, so key 0 is the first child
			// whose first seven UISprite children are recolored per grade.
			Dictionary<int, GameObject> bgParts = UI.GetUIChildList<GameObject>(_resultCreatureSimpleInfo.gameObject);
			
			for(int i = 0 ; i < 7 ; i++)
			{
				_resultCreatureInfoBgList.Add(UI.GetUIChildList<UISprite>(bgParts[0])[i]);
			}
			
			_resultCreatureName = GetPart<UILabel>(Parts.ResultCreatureName);
			
			Dictionary<int, GameObject> feedCreaturePortraitPos = UI.GetUIChildList<GameObject>(GetPart<GameObject>(Parts.FeedCreaturePortraitPos));
			_feedCountLabel = UI.GetUIChildList<UILabel>(GetPart<GameObject>(Parts.FeedCountList));
			// One portrait prefab is created per slot under the 1-based position children and
			// hidden until SetEvolutionView shows it.
			for(int i = 0; i < _feedPortrait.Length; ++i)
			{
				Transform parentTransform = feedCreaturePortraitPos[i + 1].transform;
				_feedPortrait[i] = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", parentTransform).GetComponent<IconPortrait>();
				_feedPortrait[i].gameObject.SetActive(false);
			}
			
			_evolutionCostGold = 0;
			
			_evolutionPriceLabel = GetPart<UILabel>(Parts.EvolutionPriceLabel);
			
			_evolutionButton = GetPart<UIButton>(Parts.EvolutionButton);
			
			// The base creature panel below reads its widgets by InfoParts position, so reordering
			// those children breaks these lookups.
			_creaturePopup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
			
			// Creature Base Info
			Transform baseCreatureInfoPos = GetPart<Transform>(Parts.BaseCreatureInfoPos);
			
			Transform portrait = UI.GetUIChildList<Transform>(baseCreatureInfoPos.gameObject)[(int)InfoParts.PortraitPos];
			_portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", portrait).GetComponent<IconPortrait>();
			
			_animationPortraitParent = UI.GetUIChildList<Transform>(baseCreatureInfoPos.gameObject)[(int)InfoParts.AnimationPortraitPos];
			
			_levelValueLabel = UI.GetUIChildList<UILabel>(baseCreatureInfoPos.gameObject)[(int)InfoParts.LevelValueLabel];
			_costValueLabel = UI.GetUIChildList<UILabel>(baseCreatureInfoPos.gameObject)[(int)InfoParts.CostValueLabel];
			_hpValueLabel = UI.GetUIChildList<UILabel>(baseCreatureInfoPos.gameObject)[(int)InfoParts.HpValueLabel];
			_attackValueLabel = UI.GetUIChildList<UILabel>(baseCreatureInfoPos.gameObject)[(int)InfoParts.AttackValueLabel];
			_defenseValueLabel = UI.GetUIChildList<UILabel>(baseCreatureInfoPos.gameObject)[(int)InfoParts.DefenceValueLabel];
		}

		/// <summary>
		/// For each deck holding the creature, the cost after evolution is the deck total minus the
		/// current creature's cost plus the evolved one's. For example, a total of 50 with costs 8
		/// and 12 gives 54, which returns true if maxDeckCost is 52. A creature in no deck leaves
		/// totalCost at 0.
		/// </summary>
		public bool IsPostEvolutionCostOver (CreatureData creatureData) 
		{
			bool retval = false;
			
			int totalCost = 0;
			foreach (FormationDeck deck in GSingleton<StorageUser>.instance.formationDeckList.Values) 
			{				
				if (!deck.IsInDeck(creatureData.creatureId)) {
					continue;
				}

				totalCost = deck.GetDeckTotalCost();
				//기존 크리쳐인 경우 감소한다
				int afterIndex = TableCreature.GetEvolution(creatureData.tableIndex);
				totalCost -= TableCreature.GetCost(creatureData.tableIndex);
				//진화 크리쳐도 추가될 코스트를 더한다
				totalCost += TableCreature.GetCost(afterIndex);
				if (totalCost > GSingleton<StorageUser>.instance.maxDeckCost)
				{
					retval = true;
				}
			}
			
			if (totalCost > GSingleton<StorageUser>.instance.maxDeckCost)
			{
				retval = true;
			}

			return retval;
		}

		private void LackFeedCreatures()
		{
			GlobalSystemPopup.OpenPopup(true);
			GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughMaterial");
		}
		
		/// <summary>
		/// The confirm button opens the gold shop, whose close callback reopens this view so the
		/// cost and gold checks run again.
		/// </summary>
		private void LackGoldPopup()
		{
			GlobalSystemPopup.OpenPopup(true);
			GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
			GlobalSystemPopup.SetConfirmationFunc(OpenGoldShopPopup);
		}
		
		public void OpenEvolutionError()
		{
			SystemPopup popup = PopupBase.GetPopup(PopupUINo.SystemSmallPopup) as SystemPopup;
			popup.OpenPopup();
			popup.SetPopup("Title_Caution", "Cont_CautionEvolution");
		}
		
		
		public void OpenDuplicationError()
		{
			GlobalSystemPopup.OpenPopup(true);
			GlobalSystemPopup.SetPopup("Title_Caution", "Cont_DuplicationEvolution");
		}
		
		
		/// <summary>
		/// OpenView is the close callback, so closing the shop rebuilds the view from the stored
		/// base creature.
		/// </summary>
		private void OpenGoldShopPopup()
		{
			ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
			
			popup.OpenPopup(ShopCategory.GoldShop, true);
			
			popup.SetCloseAfterFunc(OpenView);
		}
		
		/// <summary>
		/// Fills the base creature panel. The animated portrait is created on the first call only
		/// and reused afterwards.
		/// </summary>
		private void SetLevelUpInfo()
		{
			_portrait.SetPortraitFromCreatureData(_baseCreatureData, true, CreaturePopupStyle.LAYOUT_INFO);
			int hpValue = TableCreature.GetCreatureHP(_baseCreatureData, true, true, true);
			int attackValue = TableCreature.GetCreatureAttack(_baseCreatureData, true, true, true);
			int defenseValue = TableCreature.GetCreatureDef(_baseCreatureData, true, true, true);
			
			int currentLevel = _baseCreatureData.level;
			
			int maxLevel = TableCreature.GetMaxLevel(_baseCreatureData.tableIndex) + _baseCreatureData.transcendenceLevel;
			
			_levelValueLabel.text = Util.GameContents.GetCreatureBaseLevelString(_baseCreatureData);
			_costValueLabel.text = TableCreature.GetCost(_baseCreatureData.tableIndex).ToString();
			_hpValueLabel.text = Util.GameContents.GetCreatureBaseHpString(_baseCreatureData);
			_attackValueLabel.text = Util.GameContents.GetCreatureBaseAttackString(_baseCreatureData);
			_defenseValueLabel.text = Util.GameContents.GetCreatureBaseDefenseString(_baseCreatureData);
			
			if(null == _animationCreature)
			{
				_animationCreature = ResourceLoader.CreatePrefab("UI/", "AnimationPortrait.prefab", _animationPortraitParent).GetComponent<AnimationPortrait>();
			}
			
			_animationCreature.SetPortrait(_baseCreatureData);
			_animationCreature.SetCreaturePrefabScale(new Vector3(0.8f, 0.8f, 0.8f));
		}
		
		/// <summary>
		/// _baseCreatureData is null after a finished evolution, and SetEvolutionView then returns
		/// at once, leaving the panels as they were.
		/// </summary>
		public override void OpenView()
		{
			base.OpenView();

			SetEvolutionView(_baseCreatureData);
		}
		
		/// <summary>
		/// A null argument is ignored. Otherwise the slots are reset, materials are picked, the
		/// cost is computed and the button gets exactly one handler, because onClick is cleared
		/// before binding.
		/// </summary>
		public void SetEvolutionView(CreatureData baseCreatureData)
		{
			if(baseCreatureData == null)
			{
				return;
			}
			
			_baseCreatureData = baseCreatureData;
			
			int afterIndex = TableCreature.GetEvolution(baseCreatureData.tableIndex);
			
			// The preview creature has id -1 and level 1 and exists only for display.
			CreatureData resultCreatureData = new CreatureData(-1, afterIndex, 1, 1, 0, 0, 0, false);
			
			// The grade number is padded to two digits, so a grade value of 3 gives
			// "img_contents_border_03".
			_resultCreatureInfoBgList[0].spriteName = string.Format("img_contents_border_{0:D2}", UI.ToInt(TableCreature.GetGradeType(resultCreatureData.tableIndex)));
			_resultCreatureInfoBgList[1].spriteName = string.Format("img_creaturepopup_bg_{0:D2}", UI.ToInt(TableCreature.GetGradeType(resultCreatureData.tableIndex)));
			_resultCreatureInfoBgList[2].spriteName = string.Format("img_creaturepopup_pattern_{0:D2}", UI.ToInt(TableCreature.GetGradeType(resultCreatureData.tableIndex)));
			_resultCreatureInfoBgList[3].spriteName = string.Format("img_creaturepopup_pattern_{0:D2}", UI.ToInt(TableCreature.GetGradeType(resultCreatureData.tableIndex)));
			_resultCreatureInfoBgList[4].spriteName = string.Format("img_creaturepopup_{0:D2}", UI.ToInt(TableCreature.GetGradeType(resultCreatureData.tableIndex)));
			_resultCreatureInfoBgList[5].spriteName = string.Format("img_creaturepopup_{0:D2}", UI.ToInt(TableCreature.GetGradeType(resultCreatureData.tableIndex)));
			_resultCreatureInfoBgList[6].spriteName = string.Format("img_creaturepopup_{0:D2}", UI.ToInt(TableCreature.GetGradeType(resultCreatureData.tableIndex)));
			
			SetLevelUpInfo();
			
			_resultCreatureSimpleInfo.SetSimpleInfo(resultCreatureData);
			_resultCreatureSimpleInfo.SetAnimationPortraitCreatureScale(new Vector3(1.3f, 1.3f, 1.3f));
			_resultCreatureSimpleInfo.EnableSkillInfo();
			
			_resultCreatureName.text = Util.GameContents.GetCreatureGradeColorName(resultCreatureData.tableIndex);
			
			List<int> baseCreatureList = TableCreature.GetEvoMaterialList(baseCreatureData.tableIndex);// 진화 재료 INDEX LIST
			
			Dictionary<CreatureData , int> needCreatureList = new Dictionary<CreatureData , int>();	//비교
			List<CreatureData> tempNeedCreatureList = new List<CreatureData>();
			
			// Labels are blanked first, so slots past the end of the material list show no count.
			foreach(UILabel feedCount in _feedCountLabel.Values)
			{
				feedCount.text = string.Empty;
			}
			
			for(int i=0; i < _feedPortrait.Length; ++i)
			{
				CreatureData needCreature = null;
				
				_feedPortrait[i].ResetSlot();
				_feedPortrait[i].gameObject.SetActive(false);
				
				_feedPortrait[i].EnablePortrait(true);
				_feedPortrait[i].EnableReinforceLevel(true);
				_feedPortrait[i].SetSlotCallFunc(null);
				
				_currentFeedCount[i] = 0;
				
				// For each material slot, the inventory is scanned for creatures with the required
				// table index, excluding the base creature itself. All matches are counted, but
				// locked ones, ones in decks and ones already picked for an earlier slot are
				// skipped as candidates. The lowest plusLevel wins, with ties going to the lowest
				// level plus transcendence. For example, A (plus 2, level 10), B (plus 0, level
				// 30) and C (plus 0, level 20) leave C picked.
				if(i < baseCreatureList.Count)
				{
					//가지고 있는 크리쳐 중 재료에 속하는 크리쳐를 재료 영역에 넣는다
					foreach(CreatureData data in GSingleton<StorageUser>.instance.invenCreatures.Values)
					{
						if(data.tableIndex == baseCreatureList[i] && data.creatureId != _baseCreatureData.creatureId)
						{
							++_currentFeedCount[i];
							
							if(data.isLock)
							{
								continue;
							}
							if(FormationDeck.IsInMyDecks(data, false))
							{
								continue;
							}
							// This exclusion lets a table index listed twice take two different
							// creatures, one per slot.
							if(!needCreatureList.ContainsKey(data))
							{
								if(needCreature == null)
								{
									needCreature = data;
								}
								//강화 횟수가 낮은게 우선순위
								else if(needCreature.plusLevel > data.plusLevel)
								{
									needCreature = data;
								}
								else if(needCreature.plusLevel == data.plusLevel && (needCreature.level + needCreature.transcendenceLevel) > (data.level + data.transcendenceLevel))
								{
									needCreature = data;
								}
							}
						}
					}
					
					//이전 진화 재료로 들어가지 않은것들 중 가장 우수순위에 있는 크리쳐를 선택한다
					if(needCreature != null && !needCreatureList.ContainsKey(needCreature))
					{
						needCreatureList.Add(needCreature, needCreature.tableIndex);
						tempNeedCreatureList.Add(needCreature);
					}
					
					// The count is always shown against 1, so "3/1" means three owned matches.
					_feedCountLabel[i + 1].text = _currentFeedCount[i].ToString() + "/1";
				}
			}
			
			//리스트 정렬
			tempNeedCreatureList.Sort(new FeedCreatureSort());
			
			// Set false whenever a material slot has no usable creature, or a material index has
			// no confirmed creature after the slot pass.
			bool allMeterialExist = true;
			
			// Despite its name, this holds the creatures confirmed as materials, keyed by creature
			// with the table index as value; its keys become _lastConfirmFeedIds.
			Dictionary<CreatureData , int> lackMeterialList = new Dictionary<CreatureData , int>();
			
			//1. 재료의 카운트만큼 슬롯을 띄운다
			//2. 슬롯에 있는 크리쳐의 우수순위를 체크한다
			//3. 크리쳐를 슬롯에 셋팅
			for(int i = 0; i < baseCreatureList.Count; ++i)
			{
				// Negative material indices are skipped and leave their slot hidden.
				if(0 > baseCreatureList[i])
					continue;
				
				//감당할수 있는 진화 재료가 없을시 카운트 되지 않는다
				if(!needCreatureList.ContainsValue(baseCreatureList[i]))
				{
					allMeterialExist = false;
					
					_feedPortrait[i].SetPortraitFromTableIndex(baseCreatureList[i]);
					_feedPortrait[i].EnablePortrait(false);
					_feedPortrait[i].EnableLevel(false);
					_feedPortrait[i].gameObject.SetActive(true);
					
					CreatureData lackInfoData = new CreatureData(-1, baseCreatureList[i], 1, 1, 0, 0, 0, false);
					
					// EventDelegate binds OpenCreaturePopup by name and passes the creature as its
					// first parameter, so renaming that method or changing its parameters breaks
					// these slot taps.
					EventDelegate callFunc = new EventDelegate(this, "OpenCreaturePopup");
					
					callFunc.parameters[0].value = lackInfoData;
					
					_feedPortrait[i].SetSlotCallFunc(callFunc);
				}
				else
				{
					// Walks the sorted candidates of this table index. One reported as in a deck
					// is marked Equipped and the walk moves on; the first one not in a deck is
					// confirmed and removed from both candidate collections, so a later slot with
					// the same index cannot take it. The immediate break keeps removing from the
					// list safe inside its own foreach.
					foreach(CreatureData creature in tempNeedCreatureList)
					{
						if(creature.tableIndex != baseCreatureList[i])
							continue;
						
						
						_feedPortrait[i].SetPortrait(creature);
						_feedPortrait[i].gameObject.SetActive(true);
						_feedPortrait[i].EnableLevel(true);
						
						EventDelegate callFunc = new EventDelegate(this, "OpenCreaturePopup");
						
						callFunc.parameters[0].value = creature;
						
						_feedPortrait[i].SetSlotCallFunc(callFunc);
						
						bool isEquipped = true;
						
						if(!FormationDeck.IsInMyDecks(creature))
						{
							isEquipped = false;
						}
						else
						{
							_feedPortrait[i].ChangeState(PortraitState.Equipped);
						}
						
						if(!isEquipped)
						{
							
							needCreatureList.Remove(creature);
							tempNeedCreatureList.Remove(creature);
							
							lackMeterialList.Add(creature, creature.tableIndex);
							
							break;
						}
					}
				}
			}
			
			// Any material index without a confirmed creature blocks evolution, even if its slot
			// showed a candidate.
			foreach(int listItem in baseCreatureList)
			{
				if(!lackMeterialList.ContainsValue(listItem))
				{
					allMeterialExist = false;
				}
			}
			
			// A guild discount comes from only the first owned convenience ability whose subtype
			// is EvolveCostReduceRatio. The ratio is a percentage with the reduction floored, so
			// 10000 gold at 15 loses 1500 and costs 8500.
			_evolutionCostGold = TableCreature.GetEvoGold(baseCreatureData.tableIndex);
			if(0 < GSingleton<StorageUser>.instance.guildId)
			{
				foreach(int abilityList in GSingleton<StorageUser>.instance.guildData.guildAbilityList.Keys)
				{
					if(TableGuildAbility.GetAbilityType(abilityList) == GuildAbilityType.ConvenienceAbility
					   && TableGuildAssistAbility.GetSkillSecondaryType(TableGuildAbility.GetGuildAbilityIndex(abilityList)) == SubAbilityType.EvolveCostReduceRatio)
					{
						_evolutionCostGold = _evolutionCostGold - (Mathf.FloorToInt(_evolutionCostGold * (Util.GameContents.GetGuildAssistAbilityRatio(TableGuildAbility.GetGuildAbilityIndex(abilityList), GSingleton<StorageUser>.instance.guildData.guildAbilityList[abilityList]) * 0.01f)));
						break;
					}
				}
			}
			_evolutionPriceLabel.text = UI.AddThousandComma(_evolutionCostGold);
			
			// 진화
			_evolutionButton.onClick.Clear();
			// Cleared on every refresh so that ids from an earlier setup are never sent.
			_lastConfirmFeedIds.Clear();
			
			// 골드가 부족할때
			if(GSingleton<StorageUser>.instance.gold < _evolutionCostGold)
			{
				_evolutionPriceLabel.text = Util.Text.StringFormat( new string[] {"[FF0000]", UI.AddThousandComma(_evolutionCostGold) } );
				EventDelegate.Add(_evolutionButton.onClick, LackGoldPopup);
			}
			// 진화 재료가 있을 경우
			else if(allMeterialExist)
			{
				//덱에 넣은후 진화된 크리쳐의 코스트가 최대 코스트를 넘으면 에러처리 하도록
				if(IsPostEvolutionCostOver(baseCreatureData) == true)
				{					
					EventDelegate.Add(_evolutionButton.onClick, OpenEvolutionError);
				}
				else
				{
					//하트가 중복인지 체크.
					if(FormationDeck.current.IsDuplicationCheckForEvolution( baseCreatureData, resultCreatureData) == true)
					{
						EventDelegate.Add(_evolutionButton.onClick, OpenDuplicationError);
					}
					else
					{
						EventDelegate.Add(_evolutionButton.onClick, OnClickEvolutionButton);
						
						foreach(CreatureData data in lackMeterialList.Keys)
						{
							_lastConfirmFeedIds.Add(data.creatureId);
						}
					}
				}
			}
			// 진화 재료가 없을 경우
			else
			{
				EventDelegate.Add(_evolutionButton.onClick, LackFeedCreatures);
			}
		}
		
		private void OpenCreaturePopup(CreatureData data)
		{
			CreaturePopup popup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
			
			popup.OpenPopup(data, CreaturePopupStyle.LAYOUT_INFO);
		}
		
		/// <summary>
		/// Orders materials by ascending plusLevel only; equal plusLevel compares as 0.
		/// </summary>
		private class FeedCreatureSort : IComparer<CreatureData>
		{
			public int Compare(CreatureData x, CreatureData y)
			{
				//강화 레벨이 낮으면 우선으로 세팅
				if(x.plusLevel > y.plusLevel)
				{
					return 1;
				}
				else if(x.plusLevel < y.plusLevel)
				{
					return -1;
				}
				
				return 0;
			}
		}
		
		/// <summary>
		/// Evolution needs the base creature at exactly table max level plus transcendence level.
		/// When it is, a confirmation popup lists the gold cost and each confirmed material in
		/// consecutive portrait slots, and confirming calls EnterEvolution.
		/// </summary>
		private void OnClickEvolutionButton()
		{
			if(TableCreature.GetMaxLevel(_baseCreatureData.tableIndex) + _baseCreatureData.transcendenceLevel != _baseCreatureData.level)
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "kLowCreatureLevel");
				return;
			}
			
			// 한번더 물어보자.
			PortraitPopup popup = PopupBase.GetPopup(PopupUINo.PortraitLargePopup) as PortraitPopup;
			popup.OpenPopup(true);
			popup.SetConfirmationFunc(EnterEvolution);
			popup.SetPopupLabel("Title_Evolution", "Cont_ItemMaterialWarning1");
			popup.SetCostValue(_evolutionCostGold, ItemType.Gold);
			int listIndex = 0;
			for(int index = 0; index < _lastConfirmFeedIds.Count; index++)
			{
				popup.SetPortraitFromMyCreature(_lastConfirmFeedIds[index], listIndex);
				listIndex++;
			}
		}
		
		/// <summary>
		/// Re-checks that an evolution target exists and that neither the base creature nor any
		/// material is locked. Lock states can change between binding the button and confirming,
		/// and any lock stops the request.
		/// </summary>
		private void EnterEvolution()
		{
			int index = TableCreature.GetEvolution(_baseCreatureData.tableIndex);
			if(index < 0)
			{
				Debug.Log("You can not evolution.");
				return;
			}
			
			//잠김상태 체크
			if(_baseCreatureData.isLock)
			{
				InstancePopup.OpenAndSetPopup("LockCreature_Plural", true, 1f);
				return;
			}
			
			for(int index2 = 0; index2 < _lastConfirmFeedIds.Count; index2++)
			{
				if(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_lastConfirmFeedIds[index2]).isLock == true)
				{
					InstancePopup.OpenAndSetPopup("LockCreature_Plural", true, 1f);
					return;
				}
			}
			
			creatures.Request request = new creatures.Request();
			request.creature_id = _baseCreatureData.creatureId;
			request.creature_list = _lastConfirmFeedIds;
			
			SendGameServer(creatures.C2S_Command.EVOLUTION_CREATURE, request, ResponseEvolutionCreature);
		}
		
		/// <summary>
		/// A response that arrives once _baseCreatureData is null does nothing. The base table
		/// index is read before Evolution builds the new data, and the popup shows the old index
		/// and the new creature. The evolved creature keeps skill and plus level but has its plus
		/// bonus rate reset to 0, and each consumed material is removed from both the sorted list
		/// and the inventory before the list is re-sorted with the user's last sort settings.
		/// </summary>
		private void ResponseEvolutionCreature(creatures.Response msg)
		{
			if(_baseCreatureData == null)
			{
				return;
			}

			MonoSingleton<TutorialHandler>.instance.CheckNCompleteTutorial(TutorialNo.CreatureEvolve);
			
			int baseData = _baseCreatureData.tableIndex;
			
			int afterIndex = TableCreature.GetEvolution(_baseCreatureData.tableIndex);
			
			CreatureData afterData = _baseCreatureData.Evolution(afterIndex);
			afterData.skillLevel = _baseCreatureData.skillLevel;
			afterData.plusLevel = _baseCreatureData.plusLevel;
			afterData.plusBonusRate = 0;

			GSingleton<StorageUser>.instance.newCreatureList.Add(afterData.creatureId);
			
			if(!GSingleton<StorageUser>.instance.creatureBookData.IsOpenedCreature(afterData.tableIndex))
			{
				GSingleton<StorageUser>.instance.newBookCreatureList.Add(afterData.tableIndex);
			}
			
			int listIndex = 0;
			foreach(int index in _lastConfirmFeedIds)
			{
				GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(index));
				GSingleton<StorageUser>.instance.invenCreatures.Remove(index);
			}
			
			GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(GSingleton<StorageUser>.instance.lastSortType, GSingleton<StorageUser>.instance.lastSortOrder));

			GSingleton<StorageUser>.instance.gold = msg.server_gold;
			
			EvolutionDirectionPopup popup = PopupBase.GetPopup(PopupUINo.EvolutionDirectionPopup) as EvolutionDirectionPopup;
			popup.OpenDirection(baseData, afterData);
			
			// Clearing the base creature makes a later OpenView leave the screen untouched until
			// SetEvolutionView gets a new creature.
			_baseCreatureData = null;
			
			_topUserInfo.RefreshData(ItemType.Gold);

			_tabView.MenuIconRefresh();
		}

		/// <summary>
		/// SetEvolutionView clears this button's onClick on every refresh, so any listener added
		/// through it is dropped on the next refresh.
		/// </summary>
		public UIButton GetEvolutionButton()
		{
			return _evolutionButton;
		}
	}
}
