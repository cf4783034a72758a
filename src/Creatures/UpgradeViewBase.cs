/*
 * Runs the screen where other creatures are fed into a chosen target creature. OnInitialize caches
 * the portrait, the two label columns and the experience gauges. OpenViewByCreatureData opens the
 * view, fills the labels for the target and filters the attached inventory. SelectFeeder toggles
 * ids in the inventory's selectedIds, and each change reruns UpdateUpgradeInfo. That method totals
 * the experience from the selected feeders, draws the current and forecast gauges, and fills the
 * forecast column from the predicted level. OnInitialize must run first, because SetLevelUpInfo,
 * ResetSimpleInfo and UpdateUpgradeInfo use those cached fields without null checks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class UpgradeViewBase : ContentsViewBase
	{
		/// <summary>
		/// Indexes for GetPart. The first value is 1 and each member after it adds one, so
		/// SimpleInfoPosition is 2 and ExpLabel is 5.
		/// </summary>
		protected enum Parts
		{
			InventoryPos = 1,
			SimpleInfoPosition,
			ExpCurGage,
			ExpPreGage,
			ExpLabel
		}
		
		/// <summary>
		/// Child indexes under the SimpleInfoPosition object, used with UI.GetUIChildList. Current
		/// values sit at 10 to 14 and the matching forecast labels at 20 to 24, so each forecast
		/// label is its current label plus 10.
		/// </summary>
		protected enum InfoParts
		{
			Background = 0,
			PortraitPos = 1,
			AnimationPortraitPos = 2,
			LevelValueLabel = 10,
			CostValueLabel = 11,
			HpValueLabel = 12,
			AttackValueLabel = 13,
			DefenceValueLabel = 14,
			ChangeLevelValueLabel = 20, 
			ChangeCostValueLabel = 21, 
			ChangeHpValueLabel = 22, 
			ChangeAttackValueLabel = 23, 
			ChangeDefenceValueLabel = 24
		}
		
		/// <summary>
		/// The creature being upgraded. When it is null, UpdateUpgradeInfo shows 0/0 and returns 0.
		/// </summary>
		protected CreatureData _creatureData = null;
		protected IconPortrait _portrait = null;
		protected Transform _animationPortraitParent = null;
		protected AnimationPortrait _animationCreature = null;
		
		protected UILabel _levelValueLabel = null;
		protected UILabel _costValueLabel = null;
		protected UILabel _hpValueLabel = null;
		protected UILabel _attackValueLabel = null;
		protected UILabel _defenseValueLabel = null;
		
		protected UILabel _changeLevelValueLabel = null;
		protected UILabel _changeCostValueLabel = null;
		protected UILabel _changeHpValueLabel = null;
		protected UILabel _changeAttackValueLabel = null;
		protected UILabel _changeDefenseValueLabel = null;
		
		/// <summary>
		/// Attached again on each OpenView. Its selectedIds list holds the chosen feeders and is
		/// read by both experience calculations.
		/// </summary>
		protected CreatureInventory _inventory = null;
		/// <summary>
		/// _expCurGage shows the experience already earned at this level, and _expPreGage the total
		/// after feeding, both as fractions of the level requirement.
		/// </summary>
		protected UISlider _expCurGage = null;
		protected UISlider _expPreGage = null;
		protected UILabel _expLabel = null;
		
		// parameter
		protected int _maxFeedingCount = 0;
		
		/// <summary>
		/// When true, CalculateGainExp multiplies every feeder's experience by 1.1.
		/// OpenViewByCreatureData sets it back to false.
		/// </summary>
		protected bool _isRequestView = false;
		
		/// <summary>
		/// Level predicted by the last UpdateUpgradeInfo call that found a target.
		/// </summary>
		private int _forecastLevel = 0;
		
		public override void OnInitialize()
		{
			// Everything below except the gauges and the exp label is a child of this object,
			// looked up by InfoParts index.
			Transform simpleInfoPosition = GetPart<Transform>(Parts.SimpleInfoPosition);
			Transform portraitParent = UI.GetUIChildList<Transform>(simpleInfoPosition.gameObject)[(int)InfoParts.PortraitPos];
			// A single static portrait is created here and kept hidden until SetLevelUpInfo gives
			// it data.
			_portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", portraitParent).GetComponent<IconPortrait>();
			_portrait.gameObject.SetActive(false);
			
			// Only the parent is stored here. The animated portrait is created on first use in
			// SetLevelUpInfo.
			_animationPortraitParent = UI.GetUIChildList<Transform>(simpleInfoPosition.gameObject)[(int)InfoParts.AnimationPortraitPos];
			
			_levelValueLabel = UI.GetUIChildList<UILabel>(simpleInfoPosition.gameObject)[(int)InfoParts.LevelValueLabel];
			_costValueLabel = UI.GetUIChildList<UILabel>(simpleInfoPosition.gameObject)[(int)InfoParts.CostValueLabel];
			_hpValueLabel = UI.GetUIChildList<UILabel>(simpleInfoPosition.gameObject)[(int)InfoParts.HpValueLabel];
			_attackValueLabel = UI.GetUIChildList<UILabel>(simpleInfoPosition.gameObject)[(int)InfoParts.AttackValueLabel];
			_defenseValueLabel = UI.GetUIChildList<UILabel>(simpleInfoPosition.gameObject)[(int)InfoParts.DefenceValueLabel];
			
			_changeLevelValueLabel = UI.GetUIChildList<UILabel>(simpleInfoPosition.gameObject)[(int)InfoParts.ChangeLevelValueLabel];
			_changeCostValueLabel = UI.GetUIChildList<UILabel>(simpleInfoPosition.gameObject)[(int)InfoParts.ChangeCostValueLabel];
			_changeHpValueLabel = UI.GetUIChildList<UILabel>(simpleInfoPosition.gameObject)[(int)InfoParts.ChangeHpValueLabel];
			_changeAttackValueLabel = UI.GetUIChildList<UILabel>(simpleInfoPosition.gameObject)[(int)InfoParts.ChangeAttackValueLabel];
			_changeDefenseValueLabel = UI.GetUIChildList<UILabel>(simpleInfoPosition.gameObject)[(int)InfoParts.ChangeDefenceValueLabel];
			
			_expCurGage = GetPart<UISlider>(Parts.ExpCurGage);
			_expPreGage = GetPart<UISlider>(Parts.ExpPreGage);
			
			_expLabel = GetPart<UILabel>(Parts.ExpLabel);
		}
		
		/// <summary>
		/// Shows the target's portrait and fills both label columns with its current values, so the
		/// forecast column matches until UpdateUpgradeInfo overwrites it. A null argument returns
		/// early and keeps any previous target.
		/// </summary>
		protected void SetLevelUpInfo(CreatureData data)
		{
			if(data == null)
				return;
			
			_creatureData = data;
			
			_portrait.SetPortrait(_creatureData);
			_portrait.gameObject.SetActive(true);
			
			int maxLevel = TableCreature.GetMaxLevel(_creatureData.tableIndex) + _creatureData.transcendenceLevel;
			
			_levelValueLabel.text = Util.GameContents.GetCreatureBaseLevelString(_creatureData);
			_costValueLabel.text = TableCreature.GetCost(_creatureData.tableIndex).ToString();
			_hpValueLabel.text = Util.GameContents.GetCreatureBaseHpString(_creatureData);
			_attackValueLabel.text = Util.GameContents.GetCreatureBaseAttackString(_creatureData);
			_defenseValueLabel.text = Util.GameContents.GetCreatureBaseDefenseString(_creatureData);
			
			_changeLevelValueLabel.text = Util.GameContents.GetCreatureBaseLevelString(_creatureData);
			_changeCostValueLabel.text = TableCreature.GetCost(_creatureData.tableIndex).ToString();
			_changeHpValueLabel.text = Util.GameContents.GetCreatureBaseHpString(_creatureData);
			_changeAttackValueLabel.text = Util.GameContents.GetCreatureBaseAttackString(_creatureData);
			_changeDefenseValueLabel.text = Util.GameContents.GetCreatureBaseDefenseString(_creatureData);
			
			// Created once and reused on later calls, so reopening the view does not stack prefabs
			// under the parent.
			if(null == _animationCreature)
				_animationCreature = ResourceLoader.CreatePrefab("UI/", "AnimationPortrait.prefab", _animationPortraitParent).GetComponent<AnimationPortrait>();
			
			_animationCreature.SetPortrait(_creatureData);
			_animationCreature.SetCreaturePrefabScale(new Vector3(0.8f, 0.8f, 0.8f));
		}
		
		/// <summary>
		/// Clears the target and its current labels. The forecast column is cleared only while the
		/// current view is the upgrade view, so ContentsViewBase.currentView must be set. The
		/// animated portrait is kept and given null data.
		/// </summary>
		public void ResetSimpleInfo()
		{
			_creatureData = null;
			
			_levelValueLabel.text = string.Empty;
			_costValueLabel.text = string.Empty;
			_hpValueLabel.text = string.Empty;
			_attackValueLabel.text = string.Empty;
			_defenseValueLabel.text = string.Empty;
			if(ContentsViewBase.currentView.viewNo == ViewNo.Upgrade)
			{
				_changeLevelValueLabel.text = string.Empty;
				_changeCostValueLabel.text = string.Empty;
				_changeHpValueLabel.text = string.Empty;
				_changeAttackValueLabel.text = string.Empty;
				_changeDefenseValueLabel.text = string.Empty;
			}
			
			_portrait.ResetSlot();
			_portrait.gameObject.SetActive(false);
			
			if(null != _animationCreature)
				_animationCreature.SetPortrait(null);
		}
		
		/// <summary>
		/// Opens the view (which attaches the inventory), loads the target and hides creatures that
		/// may not be fed. data must not be null here, because its creatureId is read directly. In
		/// the transcendence view, creatures of a different rarity are hidden as well.
		/// </summary>
		public virtual void OpenViewByCreatureData(CreatureData data)
		{
			OpenView();
			SetLevelUpInfo(data);
			
			_isRequestView = false;
			
			List<int> hideForTranscendence = null;
			if(ContentsViewBase.currentView.viewNo == ViewNo.Transcendence)
			{
				hideForTranscendence = _inventory.GetHideCreatureIds(data.creatureId, new InvenHideType[] { InvenHideType.Upgrade,
																					InvenHideType.Equipped,
																					InvenHideType.Lock,
																					InvenHideType.DifferentRarity });
			}
			else
			{
				hideForTranscendence = _inventory.GetHideCreatureIds(data.creatureId, new InvenHideType[] { InvenHideType.Upgrade,
																					InvenHideType.Equipped,
																					InvenHideType.Lock });
			}
			
			// The hide list is applied before the refresh and the position reset.
			_inventory.SetInvenType(true, hideForTranscendence.ToArray());
			_inventory.RefreshAllDeckWithCheckState();
			_inventory.ResetPosition();
			
			UpdateUpgradeInfo();
		}
		
		public override void OpenView()
		{
			base.OpenView();
			
			// The returned instance replaces the field on every OpenView.
			_inventory = (CreatureInventory)AddAttachUI(AttachUINo.CreatureInventory, GetPart<Transform>(Parts.InventoryPos));
			_inventory.RefreshAllDeckWithCheckState();
		}
		
		public override void CloseView()
		{
			base.CloseView();
		}
		
		/// <summary>
		/// Toggles PortraitBase.current as a feeder. Portraits whose state is BLOCK or later are
		/// ignored. Removing a feeder always succeeds. Adding one is refused once the count reaches
		/// _maxFeedingCount, so with a cap of 0 nothing can be added.
		/// </summary>
		protected void SelectFeeder()
		{
			if(null == PortraitBase.current)
			{
				return;
			}
		
			if(PortraitBase.current.state >= PortraitBase.SelectState.BLOCK)	// 죽은 캐릭터는 재료로 사용할 수 없게함
				return;
		
			if(_inventory.selectedIds.Contains(PortraitBase.current.creatureId) == true)
			{
				_inventory.selectedIds.Remove(PortraitBase.current.creatureId);
				PortraitBase.current.SelectSlot(false);
			}
			else
			{
				if(_inventory.selectedIds.Count >= _maxFeedingCount)
					return;
				
				_inventory.selectedIds.Add(PortraitBase.current.creatureId);
				PortraitBase.current.SelectSlot(true);
			}
			
			UpdateUpgradeInfo();
		}
		
		/// <summary>
		/// Adds up each feeder's converted experience times (request bonus + element bonus), and
		/// truncates to int only at the end. Example: basic exp 100 at level 5 converts to 100 +
		/// 4*0.1*100 = 140. In a request view with a matching element, that feeder gives 140 * (1.1
		/// + 0.2) = 182.
		/// </summary>
		protected int CalculateGainExp()
		{
			float gainExp = 0.0f;
			
			ElementalType feederElement = _creatureData.elemental;
			
			// 요청한 화면에서는 획득 exp 10% 보너스
			float requestBouns = 1.0f;
			if(_isRequestView == true)
				requestBouns = 1.1f;
			
			for(int i=0; i<_inventory.selectedIds.Count; ++i)
			{
				int targetCreatureId = _inventory.selectedIds[i];
				CreatureData targetData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(targetCreatureId);
				
				float elementalBouns = 0.0f;
				// The element bonus is added to the request multiplier, not multiplied with it.
				if(targetData.elemental == feederElement)
					elementalBouns = 0.2f;
				
				// 재료가되는 캐릭터의 exp 환산식
				// gainExp = 기본제공경험치+((레벨-1)*0.1*기본제공경험치) 
				float targetBasicExp = TableCreature.GetBasicExp(targetData.tableIndex) ;
				float targetCreatureLevel = (float)targetData.level;
				float expConversion = targetBasicExp + ((targetCreatureLevel - 1.0f) * 0.1f * targetBasicExp);
				
				// 요구 조건에 따른 추가 exp
				gainExp = gainExp + (expConversion * (requestBouns + elementalBouns));
			}
			
			return (int)(gainExp);
		}
		
		/// <summary>
		/// Counts how many selected feeders share the target's table index and writes the count to
		/// equalIndexCount. Both ref values are overwritten, not added to.
		/// </summary>
		protected void CalculateGainTranscendenceExp(ref int gainExp, ref int equalIndexCount)
		{
			equalIndexCount = 0;
			float gainTranscendenceExp = 0;
			
			int feederTableIndex = _creatureData.tableIndex;
			ElementalType feederElement = _creatureData.elemental;
			
			for(int i=0; i<_inventory.selectedIds.Count; ++i)
			{
				int targetCreatureId = _inventory.selectedIds[i];
				CreatureData targetData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(targetCreatureId);
				
				// 초월 경험치 획득은 동일 인덱스일때만 가능
				if(targetData.tableIndex == feederTableIndex)
				{
					++equalIndexCount;
				}
			}
			
			gainExp = (int)gainTranscendenceExp;
		}
		
		/// <summary>
		/// Redraws the gauges and forecast labels for the current selection and returns the
		/// experience to be gained. A negative needExp is shown as Max with full gauges. Example:
		/// curLevelExp 30, gain 50 and needExp 100 give gauges of 0.3 and 0.8 and the label 80/100.
		/// The second ratio goes above 1 when the gain passes the requirement.
		/// </summary>
		protected virtual int UpdateUpgradeInfo()
		{
			if(_creatureData == null)
			{
				_expLabel.text = string.Format("0/0");
				return 0;
			}
			
			int gainExp = 0;
			int gainTranscendenceExp = 0;
			
			gainExp = CalculateGainExp();
			
			int needExp = TableCreature.GetExpFromExpTable(_creatureData.tableIndex, _creatureData.level, _creatureData.transcendenceLevel);
			
			float curLevelExp = _creatureData.curLevelExp;
			float gainLevelExp = curLevelExp + gainExp;
			
			if(needExp < 0)
			{
				_expLabel.text = Localization.Get("Max");
				_expCurGage.value = 1.0f;
				_expPreGage.value = 1.0f;
			}
			else
			{
				_expCurGage.value = curLevelExp / needExp;
				_expPreGage.value = gainLevelExp / needExp;
				_expLabel.text = string.Format("{0}/{1}", gainLevelExp, needExp);
			}
			
			int oneLevelUpValue = _creatureData.level;
			// The forecast level is written to the object from Clone(), not to _creatureData.
			CreatureData upLevelCreatureData = _creatureData.Clone();
			
			// oneLevelUpValue starts at the current level and is passed by ref along with the
			// current and gained experience. The value it holds afterwards becomes the forecast
			// level.
			_creatureData.PostCalculateUpgrade(ref oneLevelUpValue, _creatureData.curLevelExp, gainExp);
			
			upLevelCreatureData.level = oneLevelUpValue;
			
			int maxLevel = TableCreature.GetMaxLevel(_creatureData.tableIndex) + _creatureData.transcendenceLevel;
			
			// When the forecast differs from the current level, the labels are built with the
			// extra true argument, which the current-value column never passes.
			if(oneLevelUpValue != _creatureData.level)
			{
				_changeLevelValueLabel.text = Util.GameContents.GetCreatureBaseLevelString(upLevelCreatureData, true);
				_changeHpValueLabel.text = Util.GameContents.GetCreatureBaseHpString(upLevelCreatureData, true);
				_changeAttackValueLabel.text = Util.GameContents.GetCreatureBaseAttackString(upLevelCreatureData, true);
				_changeDefenseValueLabel.text = Util.GameContents.GetCreatureBaseDefenseString(upLevelCreatureData, true);
			}
			else
			{
				_changeLevelValueLabel.text = Util.GameContents.GetCreatureBaseLevelString(upLevelCreatureData);
				_changeHpValueLabel.text = Util.GameContents.GetCreatureBaseHpString(upLevelCreatureData);
				_changeAttackValueLabel.text = Util.GameContents.GetCreatureBaseAttackString(upLevelCreatureData);
				_changeDefenseValueLabel.text = Util.GameContents.GetCreatureBaseDefenseString(upLevelCreatureData);
			}
			
			_forecastLevel = oneLevelUpValue;
			return gainExp + gainTranscendenceExp;
		}
	}
}
