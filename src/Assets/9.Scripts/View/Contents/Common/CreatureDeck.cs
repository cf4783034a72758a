/*
 * Drives a four-slot creature formation deck panel. OnInitialize looks up the UI parts, wires the
 * deck tab buttons to ChangeDeck and creates one AnimationPortrait per slot, so it has to run
 * before Attach and the other methods. RefreshDeck fills the slots, ground sprites, background,
 * leader-skill text and unequip buttons from either a stored deck or the custom deck. A tab click
 * sends a deck-change request to the arena or game server, and ResponseChangeMainDeck makes that
 * deck current, refreshes the panel and runs the registered callbacks. Portrait clicks go through
 * a swappable callback that defaults to OpenCreaturePopup.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Creatures {
	public class CreatureDeck : AttachUIBase {
		/// <summary>
		/// Deck tab buttons. The order they are enumerated in gives each button its deck index,
		/// both when wiring clicks and in ChangeTabNum.
		/// </summary>
		Dictionary<int, UIButton> _navigation = new Dictionary<int, UIButton>();
		/// <summary>
		/// One portrait per formation slot, created in OnInitialize under the slot transform of the
		/// same index.
		/// </summary>
		Dictionary<Formation, AnimationPortrait> _portraitList = new Dictionary<Formation, AnimationPortrait>();

		StorageUser _storageUser;

		private Transform _deckListParent;
		private GameObject _arrowListParent;
		private GameObject _leaderParent;
		private GameObject _naviListParent;
		private UISprite _deckBackground;
		private Transform _deckUnequipListParent;
		private Dictionary<int, UISprite> _deckGroundList;
		private Dictionary<int, Transform> _deckParentList;
		private Dictionary<int, GameObject> _deckArrowList;
		private Dictionary<int, UIButton> _deckUnequipList;
		/// <summary>
		/// Base name for the slot ground sprites, which RefreshDeck combines with "_leader", the
		/// deck suffix and "_highlight".
		/// </summary>
		readonly string _deckGroundImgName = "img_creature_deck_platform";

		/// <summary>
		/// Run whenever any portrait slot is clicked. Attach and Detach put it back to
		/// OpenCreaturePopup.
		/// </summary>
		private EventDelegate.Callback	_portraitCallFunc;
		/// <summary>
		/// Run after a server-confirmed deck change. Attach clears it.
		/// </summary>
		private EventDelegate.Callback	_onChangeFormationFunc;

		private UILabel _teamCost;
		private UILabel _leaderSkillDesc;
		private GameObject _arenaCost;

		/// <summary>
		/// Keys passed to GetPart to look up each UI part of this panel.
		/// </summary>
		public enum Parts {
			DeckBackground	= 0,
			DeckList			,
			GroundList			,
			Navigate			,
			TeamCost			,
			ArrowList			,
			LeaderSkill			,
			ArenaCost			,
			UnequipBtn			,
		}

		Vector3 _originPosition		= Vector3.zero;
		float _currentPos			= 0f;

		/// <summary>
		/// Run at the end of ResponseChangeMainDeck. SetResetInvenDelegate replaces them and Detach
		/// clears them.
		/// </summary>
		List<EventDelegate> _refreshInvenDelegate = new List<EventDelegate>();

		/// <summary>
		/// Deck index treated as the main deck. It is -1 until Attach reads
		/// FormationDeck.current.index, and ChangeDeck updates it before the server replies.
		/// </summary>
		int			_currentDeckOrder		= -1;
		/// <summary>
		/// True while the empty-slot arrows are shown, and ChangeDeck ignores tab clicks then.
		/// </summary>
		bool		_isFocus				= false;
		public bool isFocus {
			get { return _isFocus; }
		}

		/// <summary>
		/// When set, RefreshDeck reads customFormationDeck, skips the upper bound check, and leaves
		/// the cost label and tabs alone.
		/// </summary>
		public bool _isCustomDeck = false;
		public bool isCustomDeck {
			get { return _isCustomDeck; }
			set { _isCustomDeck = value; }
		}

		List<UISprite> _deckBG = new List<UISprite>();

		/// <summary>
		/// 艰府脚 瘤盔 贸府 饶 等其
		/// </summary>

		public Transform GetPortraitTransform(Formation formation)
		{
			// Dictionary lookup by the formation's numeric value, so a formation with no slot
			// throws KeyNotFoundException.
			return _deckParentList[(int)formation];
		}

		public AnimationPortrait GetPortraitAnimation(Formation formation)
		{
			return _portraitList[formation];
		}

		public override void Detach ()
		{
			// Restores the default portrait callback and drops the inventory delegates so a later
			// Attach starts from a known state.
			ResetPortraitCallFunc();

			_refreshInvenDelegate.Clear();
			base.Detach();
		}

		public override void Attach (Transform parentTrs)
		{
			base.Attach(parentTrs);
			// Cleared before the null check, so even an early return leaves no old formation
			// callback.
			_onChangeFormationFunc	= null;

			ResetPortraitCallFunc();

			// With no current deck, only the callbacks are reset and the deck display is left as
			// it was.
			if(null == FormationDeck.current) { return;	}
			_isCustomDeck = false;
			// 唱寇胶 矫肛 贸府
			EnableArenaModeUI(false);

			// 扁夯 2锅 其啊 唱 
			_deckUnequipListParent.gameObject.SetActive(false);

			// Arena mode is off and the unequip buttons are hidden at this point, so the refresh
			// below also updates the tab highlight.
			_currentDeckOrder = FormationDeck.current.index;

			RefreshDeck(_currentDeckOrder);
			
			if( null != FormationDeck.current)
			{
				_teamCost.text = string.Format("{0}/{1}"
					, FormationDeck.current.GetDeckTotalCost()
					, GSingleton<StorageUser>.instance.maxDeckCost);
			}
		}

		/// <summary>
		/// Fills every part reference and dictionary the other methods index into.
		/// </summary>
		public override void OnInitialize ()
		{
			_storageUser = GSingleton<StorageUser>.instance;

			_deckBackground	= GetPart<UISprite>(Parts.DeckBackground);
			_deckListParent	= GetPart <Transform>(Parts.DeckList);
			_naviListParent = GetPart <GameObject>(Parts.Navigate);

			// > Navi Ligh
			_navigation = UI.GetUIChildList<UIButton>(_naviListParent);
			var itr		= _navigation.GetEnumerator();
			int i = 0;
			while( itr.MoveNext() ) {
				UIButton button		= itr.Current.Value;
				// NGUI binds ChangeDeck by name. The first enumerated button passes 0, the next 1,
				// and so on.
				EventDelegate eventDelegate = new EventDelegate(this, "ChangeDeck");
				eventDelegate.parameters [0].value = i++;
				EventDelegate.Add(button.onClick, eventDelegate);
			}
			// < Navi Ligh

			// > Label
			_teamCost			= GetPart<UILabel>(Parts.TeamCost);

			_arenaCost = GetPart<GameObject>(Parts.ArenaCost);

			// < Label

			_deckParentList	= UI.GetUIChildList<Transform>(_deckListParent.gameObject);
			_deckGroundList	= UI.GetUIChildList<UISprite>(GetPart <GameObject>(Parts.GroundList));

			_deckUnequipListParent = GetPart<Transform>(Parts.UnequipBtn);

			_arrowListParent = GetPart <GameObject>(Parts.ArrowList);
			_deckArrowList	= UI.GetUIChildList<GameObject>(_arrowListParent);

			_leaderParent = GetPart<GameObject>(Parts.LeaderSkill);
			// The leader skill label is the child list entry at key 0.
			_leaderSkillDesc = UI.GetUIChildList<UILabel>(_leaderParent)[0];

			GameObject loadObj = null;

			// Covers each formation from Leader while its numeric value is below 4, matching the
			// four slot indexes used elsewhere.
			for ( Formation formation = Formation.Leader; (int) formation < 4; formation ++) {
				loadObj			= ResourceLoader.CreatePrefab("UI", "AnimationPortrait", _deckParentList[(int) formation]);

				AnimationPortrait creaturePortrait = loadObj.GetComponent<AnimationPortrait>();
				_portraitList.Add(formation, creaturePortrait);
				creaturePortrait.portraitFormation = formation;
			}
		}
		/// <summary>
		/// Sets focus and shows or hides the arrow container. When enabling, each slot's arrow
		/// shows except disableFormation's, and the default None shows all of them. Disabling
		/// leaves the child arrows as they were.
		/// </summary>
		public void EnableEmptySlotArrow(bool isEnable, Formation disableFormation = Formation.None)
		{
			_isFocus = isEnable;
			_arrowListParent.SetActive(isEnable);

			if ( isEnable )
			{
				for ( Formation i = Formation.Leader; (int) i < 4; i ++) 
				{
					if( i == disableFormation)
					{
						_deckArrowList[(int)i].gameObject.SetActive(false);
					}
					else
					{
						_deckArrowList[(int)i].gameObject.SetActive(true);
					}
					
				}
			}
		}

		public void EnableUnequipListButton(bool isEnable, MonoBehaviour target = null, string func = null)
		{
			_deckUnequipListParent.gameObject.SetActive(	isEnable	);

			// Disabling, or passing no target, only toggles visibility. Otherwise the buttons are
			// re-read and each gets a delegate calling func on target with its own formation as
			// the parameter.
			if( false == isEnable 
				|| null == target)
			{
				return;
			}

			_deckUnequipList = UI.GetUIChildList<UIButton>(_deckUnequipListParent.gameObject);
			for(Formation i = Formation.Leader; (int) i < 4; i += 1)
			{
				_deckUnequipList[(int)i].isEnabled = true;

				EventDelegate eventDelegate = new EventDelegate(target, func);
				eventDelegate.parameters[0].value = i;

				EventDelegate.Add(_deckUnequipList[(int)i].onClick, eventDelegate);
			}
		}

		/// <summary>
		/// 唱寇胶 矫肛 夸贸府
		/// </summary>

		public void EnableArenaModeUI(bool isEnable, List<int> deckList = null)
		{
			_naviListParent
				.SetActive(
				false == isEnable
				);

			_teamCost.gameObject.SetActive(
				!isEnable
				);

			_arenaCost.SetActive(
				isEnable
				);
		}

		/// <summary>
		/// List position i is written to formation i, so entry 0 goes to the slot with value 0. The
		/// panel is not redrawn, so RefreshDeck has to follow.
		/// </summary>
		public void SetCustomFormationDeck(List<int> deckList)
		{
			_isCustomDeck = true;

			for (int i = 0; i < deckList.Count; i += 1)
			{
				GSingleton<StorageUser>.instance.customFormationDeck.SetFormationDeck(
					GSingleton<StorageUser>.instance.GetCreatureDataAsNo(deckList[i]),
					(Formation)i
					);
			}
		}

		/// <summary>
		/// 前辰 烙厘 府胶 呕霸
		/// </summary>

		public void SetResetInvenDelegate(params EventDelegate.Callback[] funcs)
		{
			// Cleared first so each call replaces the previous set rather than adding to it.
			_refreshInvenDelegate.Clear();

			for (int i = 0; i < funcs.Length; i += 1)
			{
				EventDelegate.Add(_refreshInvenDelegate, funcs[i]);
			}
		}

		public void SetChangeFormationFunc(EventDelegate.Callback func)
		{
			_onChangeFormationFunc = func;
		}

		public void SetPortraitFunc(EventDelegate.Callback func)
		{
			_portraitCallFunc = func;
		}

		public void ResetPortraitCallFunc()
		{
			_portraitCallFunc	= OpenCreaturePopup;
		}

		void RunPortraitCallFunc()
		{
			_portraitCallFunc.Invoke();
		}

		public void OpenCreaturePopup()
		{
			// Does nothing outside the Creature view.
			if(ViewNo.Creature != ContentsViewBase.currentView.viewNo ) { return ; }

			CreaturePopup popup			= PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();

			// Uses PortraitBase.current's creature id to pick the creature shown in the popup.
			CreatureData creature		= GSingleton<StorageUser>.instance.GetCreatureDataAsNo(PortraitBase.current.creatureId);

			popup.OpenPopup( creature );
		}

		public void RefreshDeck( int deckIndex )
		{
			/// < 急琶
			if(ContentsViewBase.isAddTempView) {
				// When a temporary view was added, its entry is taken off the end of openViewList
				// and the flag is cleared.
				ContentsViewBase.openViewList.RemoveAt(ContentsViewBase.openViewList.Count - 1);
				ContentsViewBase.isAddTempView = false;
			}

			// Every refresh hides the arrows, which also clears _isFocus.
			EnableEmptySlotArrow(false);
			// Negative indexes are always rejected, but the stored-deck bound only applies when
			// the deck is not custom.
			if ( 0 > deckIndex || false == isCustomDeck && deckIndex >= _storageUser.formationDeckList.Count) { return; }

			FormationDeck deck;

			if(true == isCustomDeck) {
				deck = GSingleton<StorageUser>.instance.customFormationDeck;
			} else {
				deck									= _storageUser.formationDeckList[deckIndex];
			}

			// One-based, two-digit suffix: index 0 gives "_01" and index 9 gives "_10".
			string	deckIndexForParsing				= string.Format("_{0:D2}", deckIndex + 1);

			_deckBackground.spriteName 				= Util.Text.StringFormat(new string[] { "img_deck", deckIndexForParsing });

			for ( Formation i = Formation.Leader; (int) i < 4; i ++) {
				CreatureData creatureData        	= deck.GetCreatureData(i);

				SetDeckCreature(i, creatureData);

				// Occupied slots get the highlight variant of their ground sprite.
				string	highlight = creatureData != null ? "_highlight" : string.Empty;

				if ( Formation.Leader == i ) {
					_deckGroundList[(int) i].spriteName		=
						Util.Text.StringFormat(new string[] { _deckGroundImgName, "_leader", deckIndexForParsing , highlight});

					if( null == creatureData ) {
						_leaderSkillDesc.text = Localization.Get("LSkillContentNone");
					} else if( -1 ==  TableCreature.GetLeaderSkill(creatureData.tableIndex)) {
						_leaderSkillDesc.text = Localization.Get("LSkillContentNone");
					} else {
						int leaderSkillID = TableCreature.GetLeaderSkill(creatureData.tableIndex);

						// The skill description is a format string filled with the skill's value,
						// multiplier and ratio, using arguments 1 and 0.
						_leaderSkillDesc.text = string.Format(TableCreatureSkill.GetDescription(leaderSkillID),
							Util.GameContents.GetSkillValue(leaderSkillID, 1, 0),
							Util.GameContents.GetSkillMulti(leaderSkillID, 1, 0),
							Util.GameContents.GetSkillRatio(leaderSkillID, 1, 0));
					}

				} else {
					_deckGroundList[(int) i].spriteName		= 
						Util.Text.StringFormat(new string[] { _deckGroundImgName, deckIndexForParsing, highlight});
				}

				// Unequip buttons are updated only while shown, and empty slots are disabled.
				if(true == _deckUnequipListParent.gameObject.activeSelf) {
					if( null == creatureData ) {
						_deckUnequipList[(int)i].isEnabled = false;
					} else {
						_deckUnequipList[(int)i].isEnabled = true;
					}
				}
			}

			// 海企
			if(false == isCustomDeck) {
				// The cost comes from FormationDeck.current, so the label is only updated when the
				// shown deck is the current one.
				if(_currentDeckOrder == deckIndex) {
					_teamCost.text = string.Format("{0}/{1}", FormationDeck.current.GetDeckTotalCost(), GSingleton<StorageUser>.instance.maxDeckCost);
				}

				ChangeTabNum(deckIndex);
			}
		}

		/// <summary>
		/// Reads FormationDeck.current, so call it after that deck's members change.
		/// </summary>
		public void RefreshCost()
		{
			_teamCost.text = string.Format("{0}/{1}"
				, FormationDeck.current.GetDeckTotalCost()
				, GSingleton<StorageUser>.instance.maxDeckCost);
		}

		/// <summary>
		/// Tab handler. It is blocked while focus is on and ignores indexes outside the stored deck
		/// list.
		/// </summary>
		void ChangeDeck(int deckNumber) {
			if( true == _isFocus ) { return ; }

			int _formationDeckCount	= _storageUser.formationDeckList.Count;

			if (deckNumber >= _formationDeckCount) { return; }
			if ( 0 > deckNumber ) { return; }
			
			// Clicking the deck already selected sends nothing.
			if(deckNumber != _currentDeckOrder) {
				creatures.Request request = new creatures.Request();
				request.deck_id = deckNumber;

				// When logged in to the arena server, CHANGE_DECK goes there, and otherwise
				// CHANGE_MAIN_DECK goes to the game server. Both reply to ResponseChangeMainDeck.
				if (NetSingleton<ArenaNetHandler_Clone>.instance.isServerLogin)
				{
					SendArenaServer(creatures.C2S_Command.CHANGE_DECK, request, ResponseChangeMainDeck, false);
				}
				else
				{
					SendGameServer(creatures.C2S_Command.CHANGE_MAIN_DECK, request, ResponseChangeMainDeck, false);
				}

				// Set before the reply arrives, because ResponseChangeMainDeck reads it to pick
				// the deck.
				_currentDeckOrder = deckNumber;
			}
		}

		/// <summary>
		/// Walks the same enumeration order as OnInitialize, so the button wired to deck n is the
		/// one highlighted.
		/// </summary>
		public void ChangeTabNum(int deckNumber) {
			var itr		= _navigation.GetEnumerator();
			int i = 0;
			while( itr.MoveNext() ) {
				UIButton button		= itr.Current.Value;

				if(i == deckNumber) {
					button.normalSprite = "btn_team_selected";
				} else {
					button.normalSprite = "btn_team_none";
				}
				i++;
			}
		}

		public void ResetSelected()
		{
			var itr = _portraitList.GetEnumerator();
			while (itr.MoveNext())
			{
				PortraitBase characterPortrait = itr.Current.Value;

				characterPortrait.SelectSlot(false);
			}
		}

		public void SetDeckCreature(Formation formation, CreatureData creatureData) {
			// Each slot gets a delegate that wraps RunPortraitCallFunc rather than the current
			// callback, so a later SetPortraitFunc takes effect without rebinding the slots.
			_portraitList[formation].SetPortrait(creatureData);
			_portraitList[formation].SetSlotCallFunc(new EventDelegate(RunPortraitCallFunc));
			_portraitList[formation].SetCreaturePrefabScale(new Vector3(0.9f, 0.9f, 0.9f));
		}

		/// <summary>
		/// 拳积 贸府
		/// </summary>

		public void DisableAnimPortraitBoxCollider(bool isEnable)
		{
			BoxCollider boxCollider = null;
			var itr = _portraitList.GetEnumerator();
			while (itr.MoveNext())
			{
				AnimationPortrait animPortrait = itr.Current.Value;

				boxCollider = animPortrait.GetComponent<BoxCollider>();
				if (null != boxCollider)
				{
					boxCollider.enabled = isEnable;
				}
			}
		}

		void ResponseChangeMainDeck(creatures.Response msg)
		{
			// The deck becomes current first so the callback, the cost label and RefreshDeck all
			// see it, and the inventory delegates run last.
			FormationDeck deck			= _storageUser.formationDeckList[_currentDeckOrder];

			FormationDeck.ChangeCurrentDeck(deck);


			if(null != _onChangeFormationFunc) {
				_onChangeFormationFunc();
			}

			_teamCost.text = string.Format("{0}/{1}", FormationDeck.current.GetDeckTotalCost(),
																		GSingleton<StorageUser>.instance.maxDeckCost);

			RefreshDeck(_currentDeckOrder);

			for(int i = 0; i < _refreshInvenDelegate.Count; i++) {
				_refreshInvenDelegate[i].Execute();
			}

		}
	}
}
