/*
 * Shows the guild's abilities in a four-column grid (attack, defence, assist and convenience),
 * lets a member learn or level up the picked ability with guild gold, and puts attack or defence
 * abilities into one of two equip slots. OnInitialize sorts the ability table into four lists and
 * builds one cell per grid position. OpenView loads the guild data and calls RefreshAbilityList,
 * which fills the cells and slot panels, while SelectAbility picks which of the paired action and
 * lock buttons show. Each server action opens a confirming popup, sends a request and, on
 * response, writes into StorageUser guild data before refreshing. The _select fields carry the
 * current choice from click handlers to responses.
 */
using UnityEngine;
using creatures;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
	public class GuildAbilityView : ContentsViewBase
	{
		/// <summary>
		/// Ids passed to GetPart. Members after an explicit value count up from it, so
		/// EquipAbilityTime_2nd is 8, SelectAbilityNextLevelInfo is 13 and AbilityLockButton is 23.
		/// </summary>
		private enum Parts
		{
			GuildGold = 0,
			EquipAbilityIcon_1st,
			EquipAbilityName_1st,
			EquipAbilityInfo_1st,
			EquipAbilityTime_1st,
			EquipAbilityIcon_2nd,
			EquipAbilityName_2nd,
			EquipAbilityInfo_2nd,
			EquipAbilityTime_2nd,
	
			SelectAbilityName = 10,
			SelectAbilityInfo,
			SelectAbilityNextLevelName,
			SelectAbilityNextLevelInfo,
	
			AbilityEquipButton = 20,
			AbilityEquipLockButton,
			AbilityLearnButton,
			AbilityLockButton,
	
			SimpleInfoParent = 30,
			
			SelectArrow = 40,
		}
	
		private UILabel _guildGold = null;
		private UISprite _1stAbilityIcon = null;
		private UILabel _1stAbilityName = null;
		private UILabel _1stAbilityInfo = null;
		private UILabel _1stAbilityTime = null;
		private UISprite _2ndAbilityIcon = null;
		private UILabel _2ndAbilityName = null;
		private UILabel _2ndAbilityInfo = null;
		private UILabel _2ndAbilityTime = null;
	
		private UILabel _selectAbilityName = null;
		private UILabel _selectAbilityInfo = null;
		private UILabel _selectAbilityNextLevelName = null;
		private UILabel _selectAbilityNextLevelInfo = null;
	
		private UIButton _abilityEquipButton = null;
		private UILabel _abilityEquipCost = null;
		private UIButton _abilityEquipLockButton = null;
		private UILabel _abilityEquipLockText = null;
		private UISprite _abilityEquipLockImg = null;
		private UIButton _abilityLearnButton = null;
		private UILabel _abilityLearnCost = null;
		private UILabel _abilityLearnText = null;
		private UIButton _abilityLockButton = null;
		private UILabel _abilityLockText = null;
		private UISprite _abilityLockImg = null;
		
		private GameObject _listParent = null;
		private UIPanel _listPanel = null;
		private UIScrollView _listScrollView = null;
		private GameObject _selectArrow = null;
		
		/// <summary>
		/// One cell per grid position, indexed row * 4 + column, where RefreshAbilityList fills
		/// column 0 with attack, 1 with defence, 2 with assist and 3 with convenience abilities.
		/// </summary>
		private List<GuildAbilitySimpleInfo> _simpleInfoList = new List<GuildAbilitySimpleInfo>();
		
		private float _gridSpacing = 0.1f;
		/// <summary>
		/// Column count of the grid; RefreshAbilityList writes four cells per row, one from each
		/// ability list, so this must stay 4.
		/// </summary>
		private int _maxHorizontal = 4;
		private int _limitCount = 0;
		/// <summary>
		/// Row count: the length of the longest of the four ability lists.
		/// </summary>
		private int _maxVertical = 0;
		private float _simpleInfoSpace = 0f;
		private float _lastPosY = 0f;
		private int _listCount = 0;
		private int _showCount = 0;
		/// <summary>
		/// Number of cells OnInitialize builds, rows times columns.
		/// </summary>
		private int _showLimitCount = 0;
		private float _tempFloat = 0f;
		
		private Vector3 constraint = Vector3.zero;
		private Vector3 _tempVector = Vector3.zero;

		/// <summary>
		/// Set in OpenView; Update does nothing until it is set.
		/// </summary>
		public StorageUser.GuildData _guildData = null;
		
		/// <summary>
		/// Ability table keys of each type, in the order the sheet's keys enumerate.
		/// </summary>
		private List<int> _attackAbilityList = new List<int>();
		private List<int> _defenceAbilityList = new List<int>();
		private List<int> _assistAbilityList = new List<int>();
		private List<int> _convenienceAbilityList = new List<int>();
		
		/// <summary>
		/// Cell index and ability table key of the current choice, -1 when nothing is picked.
		/// _selectAbilityLevel is that ability's learned level (0 if unlearned); RefreshAbilityList
		/// also writes it from the equipped slots before re-selecting.
		/// </summary>
		private int _selectListIndex = -1;
		private int _selectAbilityIndex = -1;
		private int _selectAbilityLevel = 0;
		/// <summary>
		/// Equip slot 0 or 1, set by SelectSlot and read by EquipAbility, ClearDelayTime and the
		/// responses.
		/// </summary>
		private int _selectSlotIndex = -1;
		
		/// <summary>
		/// Inputs to the cooldown skip price in SelectSlot and ClearDelayTime; _baseHours is the
		/// table's cooldown in seconds divided by 3600 with integer division.
		/// </summary>
		private int _baseCost = 0;
		private int _baseHours = 0;
		
		/// <summary>
		/// Effect objects still alive from ShowEffect, so CloseView can destroy any left when the
		/// view shuts early.
		/// </summary>
		private List<GameObject> _effectList = new List<GameObject>();
		/// <summary>
		/// One cached two-second wait shared by every ShowEffect run.
		/// </summary>
		private WaitForSeconds wfs_2 = new WaitForSeconds(2f);

		public GuildAbilityView() : base()
		{
		}

		public override void OnInitialize()
		{
			_guildGold = GetPart<UILabel>((int)Parts.GuildGold);
			_1stAbilityIcon = GetPart<UISprite>((int)Parts.EquipAbilityIcon_1st);
			_1stAbilityName = GetPart<UILabel>((int)Parts.EquipAbilityName_1st);
			_1stAbilityInfo = GetPart<UILabel>((int)Parts.EquipAbilityInfo_1st);
			_1stAbilityTime = GetPart<UILabel>((int)Parts.EquipAbilityTime_1st);
			_2ndAbilityIcon = GetPart<UISprite>((int)Parts.EquipAbilityIcon_2nd);
			_2ndAbilityName = GetPart<UILabel>((int)Parts.EquipAbilityName_2nd);
			_2ndAbilityInfo = GetPart<UILabel>((int)Parts.EquipAbilityInfo_2nd);
			_2ndAbilityTime = GetPart<UILabel>((int)Parts.EquipAbilityTime_2nd);
			
			_selectAbilityName = GetPart<UILabel>((int)Parts.SelectAbilityName);
			_selectAbilityInfo = GetPart<UILabel>((int)Parts.SelectAbilityInfo);
			_selectAbilityNextLevelName = GetPart<UILabel>((int)Parts.SelectAbilityNextLevelName);
			_selectAbilityNextLevelInfo = GetPart<UILabel>((int)Parts.SelectAbilityNextLevelInfo);

			_abilityEquipButton = GetPart<UIButton>((int)Parts.AbilityEquipButton);
			EventDelegate.Add(_abilityEquipButton.onClick, ShowArrow);
			// Child indexes used with GetUIChildList here and below assume the prefab's child
			// order; index 0 of the equip button is the label showing the change cost.
			_abilityEquipCost = UI.GetUIChildList<UILabel>(_abilityEquipButton.gameObject)[0];
			_abilityEquipLockButton = GetPart<UIButton>((int)Parts.AbilityEquipLockButton);
			// Lock buttons only show a reason text, so they are disabled and never raise clicks.
			_abilityEquipLockButton.isEnabled = false;
			_abilityEquipLockText = UI.GetUIChildList<UILabel>(_abilityEquipLockButton.gameObject)[0];
			// For the GODLIKE service nation the lock label gets a fixed rect, a different
			// overflow mode and is moved to the button centre.
			if(CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
			{
				_abilityEquipLockText.overflowMethod = UILabel.Overflow.ResizeHeight;
				_abilityEquipLockText.SetRect(0, 0, 123, 32);
				_abilityEquipLockText.transform.localPosition = new Vector3(0,0,0);
			}
			_abilityEquipLockImg = UI.GetUIChildList<UISprite>(_abilityEquipLockButton.gameObject)[1];
			
			_abilityLearnButton = GetPart<UIButton>((int)Parts.AbilityLearnButton);
			EventDelegate.Add(_abilityLearnButton.onClick, CheckLearnGuildAbility);
			_abilityLearnCost = UI.GetUIChildList<UILabel>(_abilityLearnButton.gameObject)[0];
			_abilityLearnText = UI.GetUIChildList<UILabel>(_abilityLearnButton.gameObject)[1];
			_abilityLockButton = GetPart<UIButton>((int)Parts.AbilityLockButton);
			_abilityLockButton.isEnabled = false;
			_abilityLockText = UI.GetUIChildList<UILabel>(_abilityLockButton.gameObject)[0];
			if(CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
			{
				_abilityLockText.overflowMethod = UILabel.Overflow.ShrinkContent;
				_abilityLockText.SetRect(0, 0, 120, 32);
				_abilityLockText.transform.localPosition = new Vector3(0,0,0);
			}
			_abilityLockImg = UI.GetUIChildList<UISprite>(_abilityLockButton.gameObject)[1];
			
			_listParent = GetPart<GameObject>((int)Parts.SimpleInfoParent);
			_listPanel = _listParent.GetComponent<UIPanel>();
			_listScrollView = _listParent.GetComponent<UIScrollView>();
			
			_selectArrow = GetPart<GameObject>((int)Parts.SelectArrow);
			// Bound by method name with a preset argument, so the first arrow button calls
			// SelectSlot(0), the second SelectSlot(1); renaming SelectSlot breaks the binding
			// without a compile error.
			EventDelegate clickEquip = new EventDelegate(this, "SelectSlot");
			clickEquip.parameters[0].value = 0;
			EventDelegate.Add(UI.GetUIChildList<UIButton>(_selectArrow)[0].onClick, clickEquip);
			
			EventDelegate clickEquip2 = new EventDelegate(this, "SelectSlot");
			clickEquip2.parameters[0].value = 1;
			EventDelegate.Add(UI.GetUIChildList<UIButton>(_selectArrow)[1].onClick, clickEquip2);
			
			EventDelegate.Add(UI.GetUIChildList<UIButton>(_selectArrow)[2].onClick, HideArrow);
			
			Dictionary<int, TableGuildAbilityData> sheet = new Dictionary<int, TableGuildAbilityData>();
			sheet = TableGuildAbility.GetSheet();
			// A key whose type is none of the four goes into no list and never gets a cell.
			foreach(int key in sheet.Keys)
			{
				if(TableGuildAbility.GetAbilityType(key) == GuildAbilityType.AttackAbility)
				{
					_attackAbilityList.Add(key);
				}else if(TableGuildAbility.GetAbilityType(key) == GuildAbilityType.DefenceAbility)
				{
					_defenceAbilityList.Add(key);
				}else if(TableGuildAbility.GetAbilityType(key) == GuildAbilityType.AssistAbility)
				{
					_assistAbilityList.Add(key);
				}else if(TableGuildAbility.GetAbilityType(key) == GuildAbilityType.ConvenienceAbility)
				{
					_convenienceAbilityList.Add(key);
				}
			}
			
			// Take the largest list length: with 5 attack, 3 defence, 6 assist and 2 convenience
			// abilities, _maxVertical becomes 6 and 24 cells are built.
			_maxVertical = _attackAbilityList.Count < _defenceAbilityList.Count ? _defenceAbilityList.Count : _attackAbilityList.Count;
			_maxVertical = _maxVertical < _assistAbilityList.Count ? _assistAbilityList.Count : _maxVertical;
			_maxVertical = _maxVertical < _convenienceAbilityList.Count ? _convenienceAbilityList.Count : _maxVertical;
			_showLimitCount = _maxVertical * _maxHorizontal;
			
			// The first cell is made before the loop so its position sets the starting row.
			GuildAbilitySimpleInfo abilityInfo = ResourceLoader.CreatePrefab("UI/SimpleInfo", "GuildAbilitySimpleInfo", _listParent.transform).GetComponent<GuildAbilitySimpleInfo>();
			Vector2 scrollViewSize = _listPanel.GetViewSize();
			
			// With a view width of 400, each cell is 100 wide, columns sit at x = -150, -50, 50
			// and 150 (centred on the panel) and the first row at y = -50.
			_simpleInfoSpace = scrollViewSize.x/_maxHorizontal;
			var harfSimpleInfoSpace = _simpleInfoSpace * 1.5f;
			var offSetSpace = -harfSimpleInfoSpace;
			_lastPosY = _simpleInfoSpace * -0.5f;
			abilityInfo.transform.localPosition = new Vector3(offSetSpace, _lastPosY, 0);
			_simpleInfoList.Add(abilityInfo);
			
			// Starts at 1 because cell 0 is already placed; with no abilities at all the loop is
			// skipped and the single cell remains.
			for(int i=1; i<_showLimitCount; i++)
			{
				abilityInfo = ResourceLoader.CreatePrefab("UI/SimpleInfo", "GuildAbilitySimpleInfo", _listParent.transform).GetComponent<GuildAbilitySimpleInfo>();
				offSetSpace = -harfSimpleInfoSpace + _simpleInfoSpace * (i % _maxHorizontal);
				// Every fourth cell opens a new row one cell height lower, so cell 4 lands at y =
				// -150 in the example above.
				if(i % _maxHorizontal == 0)
				{
					_lastPosY += -_simpleInfoSpace;
				}
				_tempVector.Set(offSetSpace, _lastPosY, 0);
				abilityInfo.transform.localPosition = _tempVector;
				_simpleInfoList.Add(abilityInfo);
			}
			
			_baseCost = TableInitCost.GetChangeAbilityCooltimeRubyValue(1);
			_baseHours = TableInitCost.GetChangeAbilityCooltime(1)/3600;
		}
		
		public override void OpenView()
		{
			base.OpenView();
			
			_guildData = StorageUser.instance.guildData;
			
			// Tab index 1 is this view, hence the null delegate for it.
			_contentsFrame.OpenTabFrame((int)WildTab.Tab_GuildAbility, new string[]{"Tab_Guild", "Tab_GuildAbility", "Tab_Raid", "Tab_MEMBER", "Tab_Request"});
			_contentsFrame.SetTabdelegate(new EventDelegate.Callback[]{
				GetView(ViewNo.GuildMain).OpenView,
				null,
				GetRaidViewData,
				GetView(ViewNo.GuildMemberListViewer).OpenView,
				GetView<GuildLevelUpRequest>(ViewNo.GuildRequestUpgradeView).OpenView
			});
			
			// Clearing the choice keeps RefreshAbilityList from re-selecting a stale cell when the
			// view reopens.
			_selectListIndex = -1;
			_selectAbilityIndex = -1;
			_selectAbilityLevel = 0;
			
			// The slot change price depends on guild level; ShowArrow checks the same value
			// against guild gold.
			_abilityEquipCost.text = UI.AddThousandComma(TableGuildLevel.GetGuildAbilityChangeGold(_guildData.guildLevel));
			
			RefreshAbilityList();
			
			if(NewMarkInfo.instance.IsShowNewMark(NM_CATEGORY.RAID_BATTLE_OPEN))
			{
				_contentsFrame.ShowNewIcon((int)WildTab.Tab_Raid);
			}

			// Cell 0 is the first attack ability, so at least one attack ability must exist in the
			// table.
			SelectAbility(0, _attackAbilityList[0]);
		}
		
		/// <summary>
		/// The raid tab only opens the raid view after the server answers with raid data.
		/// </summary>
		private void GetRaidViewData()
		{
			Request sendMSG = new Request();
			sendMSG.serial = 1;
			
			SendGameServer(C2S_Command.GET_RAIDS, sendMSG, ResponseGetRaid, false);
		}
		
		private void ResponseGetRaid(Response msg)
		{
			(GetView(ViewNo.GuildRaidView) as RaidView).ResponseGetRaid(msg);
			(GetView(ViewNo.GuildRaidView) as RaidView).OpenView();
		}
		
		public override void CloseView()
		{
			base.CloseView();
			
			// Destroys leftover effects before StopAllCoroutines, since stopped ShowEffect runs
			// never reach their own cleanup.
			if(0 < _effectList.Count)
			{
				for(int i=(_effectList.Count - 1); 0 <= i; i--)
				{
					UnityEngine.Object.Destroy(_effectList[i]);
				}
				_effectList.Clear();
			}
			
			StopAllCoroutines();
			
			HideArrow();
		}
		
		public void Update()
		{
			if(_guildData == null)
			{
				return;
			}

			// The count comes from changeDelaySecond but times from changeDelayTime;
			// ResponseEquipAbility fills both together so their indexes line up.
			if(1 <= _guildData.changeDelaySecond.Count)
			{
				DateTime endTime = _guildData.changeDelayTime[0];
				TimeSpan timeSpan = endTime - DateTime.Now;
				if(timeSpan.TotalSeconds >= 0)
				{
					// Shows only the hours and minutes components in an NGUI colour tag, so 1 h 5
					// min 30 s left reads 01:05; a time more than a day away loses its days.
					_1stAbilityTime.text = "[ee7e09]" + string.Format("{0:D2}:{1:D2}", timeSpan.Hours, timeSpan.Minutes);
				}
				else
				{
					// Once the end time has passed the slot shows the ready-to-change text.
					_1stAbilityTime.text = Localization.Get("CanChangeGuildAbility");
				}

				if(2 <= _guildData.changeDelaySecond.Count)
				{
					endTime = _guildData.changeDelayTime[1];
					timeSpan = endTime - DateTime.Now;
					if(timeSpan.TotalSeconds >= 0)
					{
						_2ndAbilityTime.text = "[ee7e09]" + string.Format("{0:D2}:{1:D2}", timeSpan.Hours, timeSpan.Minutes);
					}
					else
					{
						_2ndAbilityTime.text = Localization.Get("CanChangeGuildAbility");
					}
				}
			}
		}
		
		private void RefreshAbilityList()
		{
			_listScrollView.ResetPosition();
			
			_guildGold.text = UI.AddThousandComma(_guildData.guildGold);
			
			int index = 0;
			// Row i fills cells 4i to 4i+3; a list shorter than i+1 gives -1, so with 3 defence
			// abilities cell 13 (row 3, column 1) gets -1 and shows as empty.
			for(int i=0; i<_maxVertical; i++)
			{
				SetSimpleInfoData(index++, _attackAbilityList.Count > i ? _attackAbilityList[i] : -1);
				SetSimpleInfoData(index++, _defenceAbilityList.Count > i ? _defenceAbilityList[i] : -1);
				SetSimpleInfoData(index++, _assistAbilityList.Count > i ? _assistAbilityList[i] : -1);
				SetSimpleInfoData(index++, _convenienceAbilityList.Count > i ? _convenienceAbilityList[i] : -1);
			}
			
			// A slot value of 0 or below means nothing is equipped there.
			if(0 >= _guildData.equipAbilityList[0])
			{
				_1stAbilityIcon.gameObject.SetActive(false);
				_1stAbilityName.text = string.Empty;
				_1stAbilityInfo.text = Localization.Get("NonePresentGuildAbility");
			}else{
				int tableIndex = TableGuildAbility.GetGuildAbilityIndex(_guildData.equipAbilityList[0]);
				if(_guildData.guildAbilityList.ContainsKey(_guildData.equipAbilityList[0]))
				{
					_selectAbilityLevel = _guildData.guildAbilityList[_guildData.equipAbilityList[0]];
				}
				_1stAbilityIcon.gameObject.SetActive(true);
				_1stAbilityIcon.spriteName = TableGuildAbility.GetAbilityicon(_guildData.equipAbilityList[0]);
				// The equipped ability must be a key in guildAbilityList, since this read has no
				// ContainsKey guard.
				_1stAbilityName.text = "LV." + _guildData.guildAbilityList[_guildData.equipAbilityList[0]].ToString() + " " + TableCreatureSkill.GetName(tableIndex);
				// The slot panel passes doubled values and 2 * multi - 1 into the description,
				// unlike the detail panel in SelectAbility, which passes them unchanged.
				_1stAbilityInfo.text = string.Format(TableCreatureSkill.GetDescription(tableIndex), Util.GameContents.GetSkillValue(tableIndex, _selectAbilityLevel)*2, (Util.GameContents.GetSkillMulti(tableIndex, _selectAbilityLevel)*2)-1, Util.GameContents.GetSkillRatio(tableIndex, _selectAbilityLevel)*2);
			}
			
			if(0 >= _guildData.equipAbilityList[1])
			{
				_2ndAbilityIcon.gameObject.SetActive(false);
				_2ndAbilityName.text = string.Empty;
				_2ndAbilityInfo.text = Localization.Get("NonePresentGuildAbility");
			}else{
				int tableIndex = TableGuildAbility.GetGuildAbilityIndex(_guildData.equipAbilityList[1]);
				if(_guildData.guildAbilityList.ContainsKey(_guildData.equipAbilityList[1]))
				{
					_selectAbilityLevel = _guildData.guildAbilityList[_guildData.equipAbilityList[1]];
				}
				_2ndAbilityIcon.gameObject.SetActive(true);
				_2ndAbilityName.gameObject.SetActive(true);
				_2ndAbilityIcon.spriteName = TableGuildAbility.GetAbilityicon(_guildData.equipAbilityList[1]);
				_2ndAbilityName.text = "LV." + _guildData.guildAbilityList[_guildData.equipAbilityList[1]].ToString() + " " + TableCreatureSkill.GetName(tableIndex);
				_2ndAbilityInfo.text = string.Format(TableCreatureSkill.GetDescription(tableIndex), Util.GameContents.GetSkillValue(tableIndex, _selectAbilityLevel)*2, (Util.GameContents.GetSkillMulti(tableIndex, _selectAbilityLevel)*2)-1, Util.GameContents.GetSkillRatio(tableIndex, _selectAbilityLevel)*2);
			}
			
			// Re-running the current choice redraws the detail panel and buttons from the
			// just-updated guild data.
			if(_selectListIndex != -1 && _selectAbilityIndex != -1)
			{
				SelectAbility(_selectListIndex, _selectAbilityIndex);
			}
		}
		
		private void SetSimpleInfoData(int listIndex, int abilityIndex)
		{
			// Bound by name with the cell index and ability key; empty cells pass -1, which
			// SelectAbility rejects, so clicking them does nothing.
			EventDelegate selectAbility = new EventDelegate(this, "SelectAbility");
			selectAbility.parameters[0].value = listIndex;
			selectAbility.parameters[1].value = abilityIndex;
			EventDelegate.Add(_simpleInfoList[listIndex].GetComponent<UIButton>().onClick, selectAbility);
			
			_simpleInfoList[listIndex].SetSimpleInfo(abilityIndex);
		}
		
		private void SelectAbility(int listIndex, int abilityIndex)
		{
			// Rejects cell indexes outside the grid and keys that are 0 or below or missing from
			// the table, leaving the previous choice in place.
			if(-1 >= listIndex || _simpleInfoList.Count <= listIndex)
			{
				return;
			}
			
			if(0 >= abilityIndex || false == TableGuildAbility.GetSheet().ContainsKey(abilityIndex))
			{
				return;
			}
			
			_selectListIndex = listIndex;
			_selectAbilityIndex = abilityIndex;
			
			ShowSelectAbility(listIndex);
			
			int tableIndex = TableGuildAbility.GetGuildAbilityIndex(abilityIndex);
			_selectAbilityLevel = 0;
			if(_guildData.guildAbilityList.ContainsKey(abilityIndex))
			{
				_selectAbilityLevel = _guildData.guildAbilityList[abilityIndex];
			}
			
			// Attack and defence abilities read names and max levels from TableCreatureSkill; the
			// other two types read TableGuildAssistAbility and can never be equipped.
			if(TableGuildAbility.GetAbilityType(abilityIndex) == GuildAbilityType.AttackAbility || TableGuildAbility.GetAbilityType(abilityIndex) == GuildAbilityType.DefenceAbility)
			{
				// Unlearned: if the guild is below the ability's open level both buttons are
				// locked, otherwise learning is offered at the level 0 cost while equipping stays
				// locked.
				if(0 == _selectAbilityLevel)
				{
					_selectAbilityName.text = string.Empty;
					
					if(TableGuildAbility.GetOpenAbilityLevel(abilityIndex) > _guildData.guildLevel)
					{
						_selectAbilityInfo.text = Localization.Get("CannotLearnGuildAbility");
						
						_abilityEquipButton.gameObject.SetActive(false);
						_abilityEquipLockButton.gameObject.SetActive(true);
						_abilityEquipLockText.text = Localization.Get("CantSelectPresentGuildAbility");
						_abilityLearnButton.gameObject.SetActive(false);
						_abilityLockButton.gameObject.SetActive(true);
						_abilityLockText.text = Localization.Get("CantLevelUpGuildAbility");
						
					}else{
						_selectAbilityInfo.text = Localization.Get("NotOpenGuildAbility");
						
						_abilityEquipButton.gameObject.SetActive(false);
						_abilityEquipLockButton.gameObject.SetActive(true);
						_abilityEquipLockText.text = Localization.Get("CantSelectPresentGuildAbility");
						_abilityLockButton.gameObject.SetActive(false);
						_abilityLearnButton.gameObject.SetActive(true);
						_abilityLearnCost.text = UI.AddThousandComma(TableGuildAbility.GetAbilityConsumeGoldByOrder(abilityIndex, _selectAbilityLevel));
						_abilityLearnText.text = Localization.Get("LearnGuildAbilityButton");
					}
				}else{
					// An ability already in a slot cannot be equipped again; it can still level up
					// while below both its max level and the guild level.
					if(_guildData.equipAbilityList.Contains(abilityIndex))
					{
						_abilityEquipButton.gameObject.SetActive(false);
						_abilityEquipLockButton.gameObject.SetActive(true);
						_abilityEquipLockText.text = Localization.Get("AlreadySelectPresentGuildAbility");
						if(TableCreatureSkill.GetMaxSkillLevel(tableIndex) > _guildData.guildAbilityList[abilityIndex] && _guildData.guildLevel > _guildData.guildAbilityList[abilityIndex])
						{
							_abilityLockButton.gameObject.SetActive(false);
							_abilityLearnButton.gameObject.SetActive(true);
							_abilityLearnCost.text = UI.AddThousandComma(TableGuildAbility.GetAbilityConsumeGoldByOrder(abilityIndex, _guildData.guildAbilityList[abilityIndex]));
							_abilityLearnText.text = Localization.Get("LevelUpGuildAbility");
						}else if(TableCreatureSkill.GetMaxSkillLevel(tableIndex) <= _guildData.guildAbilityList[abilityIndex])
						{
							_abilityLearnButton.gameObject.SetActive(false);
							_abilityLockButton.gameObject.SetActive(true);
							_abilityLockText.text = Localization.Get("CannotLearnGuildAbilityButton");
						}else if(_guildData.guildLevel <= _guildData.guildAbilityList[abilityIndex])
						{
							_abilityLearnButton.gameObject.SetActive(false);
							_abilityLockButton.gameObject.SetActive(true);
							_abilityLockText.text = Localization.Get("CantLevelUpGuildAbility");
						}
					}else{
						_abilityEquipButton.gameObject.SetActive(true);
						_abilityEquipLockButton.gameObject.SetActive(false);
						// An ability's level may not pass the guild level: at guild level 5 and
						// ability level 5 the next level 6 is refused before the max-level check.
						if(_guildData.guildLevel < _selectAbilityLevel + 1)
						{
							_abilityLockButton.gameObject.SetActive(true);
							_abilityLockText.text = Localization.Get("CantLevelUpGuildAbility");
							_abilityLearnButton.gameObject.SetActive(false);
						}else if(TableCreatureSkill.GetMaxSkillLevel(tableIndex) < _selectAbilityLevel + 1){
							_abilityLockButton.gameObject.SetActive(true);
							_abilityLockText.text = Localization.Get("CannotLearnGuildAbilityButton");
							_abilityLearnButton.gameObject.SetActive(false);
						}else{
							_abilityLockButton.gameObject.SetActive(false);
							_abilityLearnButton.gameObject.SetActive(true);
							_abilityLearnCost.text = UI.AddThousandComma(TableGuildAbility.GetAbilityConsumeGoldByOrder(abilityIndex, _selectAbilityLevel));
							_abilityLearnText.text = Localization.Get("LevelUpGuildAbility");
						}
					}
					
					_selectAbilityName.text = "LV." + _selectAbilityLevel.ToString() + " " + TableCreatureSkill.GetName(tableIndex);
					_selectAbilityInfo.text = string.Format(TableCreatureSkill.GetDescription(tableIndex), Util.GameContents.GetSkillValue(tableIndex, _selectAbilityLevel), Util.GameContents.GetSkillMulti(tableIndex, _selectAbilityLevel), Util.GameContents.GetSkillRatio(tableIndex, _selectAbilityLevel));
				}
				
				// The next-level panel shows the level-plus-one description, or the limit text
				// once the max level is reached.
				if(TableCreatureSkill.GetMaxSkillLevel(tableIndex) < _selectAbilityLevel + 1)
				{
					_selectAbilityNextLevelName.text = string.Empty;
					_selectAbilityNextLevelInfo.text = Localization.Get("LimitedLearnGuildAbility");
				}else{
					_selectAbilityNextLevelName.text = "LV." + (_selectAbilityLevel + 1).ToString() + " " + TableCreatureSkill.GetName(tableIndex);
					_selectAbilityNextLevelInfo.text = string.Format(TableCreatureSkill.GetDescription(tableIndex), Util.GameContents.GetSkillValue(tableIndex, _selectAbilityLevel + 1), Util.GameContents.GetSkillMulti(tableIndex, _selectAbilityLevel + 1), Util.GameContents.GetSkillRatio(tableIndex, _selectAbilityLevel + 1));
				}
				
			}else{
				_abilityEquipButton.gameObject.SetActive(false);
				_abilityEquipLockButton.gameObject.SetActive(true);
				_abilityEquipLockText.text = Localization.Get("CantSelectPresentGuildAbility");
				if(0 == _selectAbilityLevel)
				{
					_selectAbilityName.text = string.Empty;
					
					if(TableGuildAbility.GetOpenAbilityLevel(abilityIndex) > _guildData.guildLevel)
					{
						_selectAbilityInfo.text = Localization.Get("CannotLearnGuildAbility");
						
						_abilityLearnButton.gameObject.SetActive(false);
						_abilityLockButton.gameObject.SetActive(true);
						_abilityLockText.text = Localization.Get("CantLevelUpGuildAbility");
						
					}else{
						_selectAbilityInfo.text = Localization.Get("NotOpenGuildAbility");
						
						_abilityLockButton.gameObject.SetActive(false);
						_abilityLearnButton.gameObject.SetActive(true);
						_abilityLearnCost.text = UI.AddThousandComma(TableGuildAbility.GetAbilityConsumeGoldByOrder(abilityIndex, _selectAbilityLevel));
						_abilityLearnText.text = Localization.Get("LearnGuildAbilityButton");
					}
				}else{
					if(_guildData.guildLevel < _selectAbilityLevel + 1)
					{
						_abilityLockButton.gameObject.SetActive(true);
						_abilityLockText.text = Localization.Get("CantLevelUpGuildAbility");
						_abilityLearnButton.gameObject.SetActive(false);
					}else if(TableGuildAssistAbility.GetMaxSkillLevel(tableIndex) < _selectAbilityLevel + 1){
						_abilityLockButton.gameObject.SetActive(true);
						_abilityLockText.text = Localization.Get("CannotLearnGuildAbilityButton");
						_abilityLearnButton.gameObject.SetActive(false);
					}else{
						_abilityLockButton.gameObject.SetActive(false);
						_abilityLearnButton.gameObject.SetActive(true);
						_abilityLearnCost.text = UI.AddThousandComma(TableGuildAbility.GetAbilityConsumeGoldByOrder(abilityIndex, _selectAbilityLevel));
						_abilityLearnText.text = Localization.Get("LevelUpGuildAbility");
					}
					
					_selectAbilityName.text = "LV." + _selectAbilityLevel.ToString() + " " + TableGuildAssistAbility.GetName(tableIndex);
					// Assist and convenience descriptions get -1 for the first two format
					// arguments and only use the ratio.
					_selectAbilityInfo.text = string.Format(TableGuildAssistAbility.GetDescription(tableIndex), -1, -1, Util.GameContents.GetGuildAssistAbilityRatio(tableIndex, _selectAbilityLevel));
				}
				
				if(TableGuildAssistAbility.GetMaxSkillLevel(tableIndex) < _selectAbilityLevel + 1)
				{
					_selectAbilityNextLevelName.text = string.Empty;
					_selectAbilityNextLevelInfo.text = Localization.Get("LimitedLearnGuildAbility");
				}else{
					_selectAbilityNextLevelName.text = "LV." + (_selectAbilityLevel + 1).ToString() + " " + TableGuildAssistAbility.GetName(tableIndex);
					_selectAbilityNextLevelInfo.text = string.Format(TableGuildAssistAbility.GetDescription(tableIndex), -1, -1, Util.GameContents.GetGuildAssistAbilityRatio(tableIndex, _selectAbilityLevel + 1));
				}
			}
			
			// Runs last so, when the member's rank lacks the right, both buttons end locked
			// whatever the branches above set.
			Dictionary<int, TableGuildAuthorityData> sheet = TableGuildAuthority.GetSheet();
			foreach(TableGuildAuthorityData item in sheet.Values)
			{
				// 자신이 속한 길드 명령권한이 스킬 변경에 해당하는지 체크해서 버튼을 갱신함 
				if(item.memberLevel == StorageUser.instance.guildData.memberType && item.guildAbilityUp == 0)
				{
					_abilityEquipButton.gameObject.SetActive(false);
					_abilityEquipLockButton.gameObject.SetActive(true);
					_abilityEquipLockText.text = Localization.Get("CantSelectAbilityCommonButton");
					_abilityLearnButton.gameObject.SetActive(false);
					_abilityLockButton.gameObject.SetActive(true);
					_abilityLockText.text = Localization.Get("CantSelectAbilityCommonButton");
				}
			}
		}
		
		private void ShowSelectAbility(int listIndex)
		{
			// Exactly one cell ends highlighted, the chosen one; an index outside the grid clears
			// all highlights.
			for(int i=0; i<_simpleInfoList.Count; i++)
			{
				if(i == listIndex)
				{
					_simpleInfoList[i].SelectSimpleInfo(true);
				}else{
					_simpleInfoList[i].SelectSimpleInfo(false);
				}
			}
		}
		
		private void OpenEquipAbilityPopup()
		{
			// The popup shows the chosen ability and level; confirming calls EquipAbility, which
			// uses the slot SelectSlot stored.
			GuildAbilityEquipPopup equipAbilityPopup = PopupBase.GetPopup(PopupUINo.GuildAbilityEquipPopup) as GuildAbilityEquipPopup;
			equipAbilityPopup.OpenPopup();
			equipAbilityPopup.SetPopup(_selectAbilityIndex, _selectAbilityLevel);
			equipAbilityPopup.SetConfirmationFunc(EquipAbility);
		}
		
		private void EquipAbility()
		{
			Request sendMSG = new Request();
			sendMSG.ability_slot_no = _selectSlotIndex;
			sendMSG.ability_index = _selectAbilityIndex;
			
			SendGameServer(C2S_Command.CHANGE_GUILD_ABILITY, sendMSG, ResponseEquipAbility, false);
		}
		
		private void ResponseEquipAbility(Response msg)
		{
			if(_selectSlotIndex == 0)
			{
				StartCoroutine(ShowEffect(_1stAbilityIcon.transform));
			}else{
				StartCoroutine(ShowEffect(_2ndAbilityIcon.transform));
			}
			
			// The server's slot list and remaining cooldown seconds replace the local copies
			// wholesale.
			StorageUser.instance.guildData.guildGold = msg.server_guild_gold;
			StorageUser.instance.guildData.equipAbilityList.Clear();
			StorageUser.instance.guildData.equipAbilityList.AddRange(msg.ability_slot);
			StorageUser.instance.guildData.changeDelaySecond.Clear();
			StorageUser.instance.guildData.changeDelaySecond.AddRange(msg.last_ability_time);
			
			StorageUser.instance.guildData.changeDelayTime.Clear();
			// Remaining seconds become local end times at receipt, so 3600 seconds gives an end
			// time one hour from now, which Update counts down.
			for(int i=0; i<StorageUser.instance.guildData.changeDelaySecond.Count; i++)
			{
				StorageUser.instance.guildData.changeDelayTime.Add(DateTime.Now.AddSeconds(StorageUser.instance.guildData.changeDelaySecond[i]));
			}
			
			RefreshAbilityList();
		}
		
		private void CheckLearnGuildAbility()
		{
			// The price uses the current level as the order, so learning from level 0 costs the
			// order-0 price.
			int tableIndex = TableGuildAbility.GetGuildAbilityIndex(_selectAbilityIndex);
			int maxLevel = 0;
			long consume = TableGuildAbility.GetAbilityConsumeGoldByOrder(_selectAbilityIndex, _selectAbilityLevel);
			
			if(TableGuildAbility.GetAbilityType(_selectAbilityIndex) == GuildAbilityType.AttackAbility || TableGuildAbility.GetAbilityType(_selectAbilityIndex) == GuildAbilityType.DefenceAbility)
			{
				maxLevel = TableCreatureSkill.GetMaxSkillLevel(tableIndex);
			}else{
				maxLevel = TableGuildAssistAbility.GetMaxSkillLevel(tableIndex);
			}
			
			// Checks run in order gold, guild level, max level; the first to fail shows its popup
			// and stops.
			if(_guildData.guildGold < consume)
			{
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_GuildAbility", "Cont_CantLearnGuildAbility");
				return;
			}else if(_guildData.guildLevel < _selectAbilityLevel + 1)
			{
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_GuildAbility", "GuildAbilityCantOverGuildLevel");
				return;
			}else if(maxLevel < _selectAbilityLevel + 1)
			{
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_GuildAbility", "GuildAbilityAlreadyMaxGuildLevel");
				return;
			}
			
			GlobalSystemPopup.OpenPopup();
			// Only after every check passes does the confirm popup show the cost, and confirming
			// sends the level-up request.
			GlobalSystemPopup.SetPopup("", Util.Localize.GetLocalizeText("Cont_LearnGuildAbility", consume), true);
			GlobalSystemPopup.SetConfirmationFunc(LearnGuildAbility);
		}
		
		private void LearnGuildAbility()
		{
			Request sendMSG = new Request();
			sendMSG.ability_index = _selectAbilityIndex;
			
			SendGameServer(C2S_Command.LEVEL_UP_ABILITY, sendMSG, ResponseLearnGuildAbility, false);
		}
		
		private void ResponseLearnGuildAbility(Response msg)
		{
			// The effect plays on the cell of the choice that was learned.
			StartCoroutine(ShowEffect(_simpleInfoList[_selectListIndex].gameObject.transform));
			
			StorageUser.instance.guildData.guildGold = msg.server_guild_gold;
			// The learned list is rebuilt from the two parallel response arrays, pairing each
			// ability key with the level at the same position.
			StorageUser.instance.guildData.guildAbilityList.Clear();
			for(int i=0; i<msg.ability_index.Count; i++)
			{
				StorageUser.instance.guildData.guildAbilityList.Add(msg.ability_index[i], msg.ability_level[i]);
			}
			
			RefreshAbilityList();
		}
		
		private void ShowArrow()
		{
			// The slot picker only opens when guild gold covers the change price for the current
			// guild level.
			if(TableGuildLevel.GetGuildAbilityChangeGold(_guildData.guildLevel) > _guildData.guildGold)
			{
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_GuildAbility  ", "Cont_NotEnoughGuildGold");
				return;
			}
			
			_selectArrow.SetActive(true);
		}
		
		private void HideArrow()
		{
			_selectArrow.SetActive(false);
		}
		
		private void SelectSlot(int selectSlot)
		{
			HideArrow();
			_selectSlotIndex = selectSlot;
			
			// An empty slot, or one whose cooldown has ended, goes straight to the equip popup.
			if(0 >= _guildData.equipAbilityList[selectSlot])
			{
				OpenEquipAbilityPopup();
				return;
			}
			
			DateTime endTime = _guildData.changeDelayTime[selectSlot];
			TimeSpan timeSpan = endTime - DateTime.Now;
			if(timeSpan.TotalSeconds <= 0)
			{
				OpenEquipAbilityPopup();
				return;
			}else{
				// Skip price in gems, with hours counted as whole hours left rounded up: with
				// _baseCost 30, _baseHours 24, 5 h 20 min left and guild level 3, 24 - 6 = 18, 30
				// - 18 = 12, times 3 = 36.
				int cost = _guildData.guildLevel * (_baseCost - (_baseHours - (timeSpan.Hours + 1)));
				string text = Util.Text.StringFormat(string.Format("{0:D2}:{1:D2}", timeSpan.Hours, timeSpan.Minutes), Util.Localize.GetLocalizeText("Cont_NotPastChangingTime", cost));
				SystemPopup sysPopup = PopupBase.GetPopup(PopupUINo.SystemSmallPopup) as SystemPopup;
				sysPopup.OpenPopup();
				sysPopup.SetPopup("Title_Caution", text, true);
				sysPopup.SetCostValue(cost.ToString(), ItemType.Gem);
				sysPopup.SetConfirmationFunc(ClearDelayTime);
			}
		}
		
		private void ClearDelayTime()
		{
			DateTime endTime = _guildData.changeDelayTime[_selectSlotIndex];
			TimeSpan timeSpan = endTime - DateTime.Now;
			// Recomputed at confirm time, so the price charged follows the time left now and may
			// differ from the one shown if an hour boundary passed.
			int cost = _guildData.guildLevel * (_baseCost - (_baseHours - (timeSpan.Hours + 1)));
			
			int shopIndex = TableInitCost.GetChangeAbilityCooltimeRubyValue(1);
			
			// Too few gems offers the gem shop instead of sending the purchase.
			if(cost > StorageUser.instance.gem)
			{
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
				GlobalSystemPopup.SetConfirmationFunc(EnterGemShop);
				return;
			}
			
			Request sendMSG = new Request();
			sendMSG.buy_item_info = new Request.BuyItemInfo();
			sendMSG.buy_item_info.shop_data_id = shopIndex;
			sendMSG.buy_item_info.ability_slot_no = _selectSlotIndex;
			
			SendGameServer(C2S_Command.BUY_SHOP_ITEM, sendMSG, ResponseClearDelayTime, false);
		}
		
		private void ResponseClearDelayTime(Response msg)
		{
			// Zeroing the slot's cooldown locally lets Update show the ready text and lets the
			// equip flow continue at once.
			_guildData.changeDelaySecond[_selectSlotIndex] = 0;
			_guildData.changeDelayTime[_selectSlotIndex] = DateTime.Now.AddSeconds(0);
			
			StorageUser.instance.gem = msg.server_gem;
			_topUserInfo.RefreshData(ItemType.Gem);
			
			// Goes straight to the equip popup, so clearing the cooldown and equipping stay one
			// flow.
			OpenEquipAbilityPopup();
		}
		
		/// <summary>
		/// Spawns the effect under the given transform, tracks it in _effectList and after two
		/// seconds untracks and destroys it.
		/// </summary>
		private IEnumerator ShowEffect(Transform transform)
		{
			GameObject effect = ResourceLoader.CreatePrefab("EffectUI/", "ui_guild_upgrade.prefab", transform);
			_effectList.Add(effect);
			
			yield return wfs_2;
			
			_effectList.Remove(effect);
			Destroy(effect);
		}
	}
}
