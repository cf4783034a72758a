/*
 * Presents the battle on screen: creature lunges, jumps, knockbacks, appear and death sequences,
 * area scrolling, banner texts, tile marks, camera shakes and critical-hit zooms. Awake finds the
 * UI roots. Initialize, which other code must call before the produce and show methods, sets the
 * cameras' zoom baseline, creates the tile marks and builds one banner per AnimTextType. Motion
 * uses coroutines or iTween tweens; tween completion callbacks are looked up by method name on
 * this object and get their data through Hashtables. Many methods return a duration so callers can
 * wait, and tuning values come lazily from components under the DirectionValue child. Shared state
 * includes the zoom and boss-appear flags and the per-team effect roots that are cleared between
 * turns.
 */
#define ENABLE_LOG

namespace Creatures {
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class DirectionHandler : MonoBehaviour {
		/// <summary>
		/// Base names of the NGUI effect prefabs for the animated banners;
		/// InitializeDungeonImageText passes them to Util.Path.GetEffectNGUIPrefabName to build one
		/// banner object per AnimTextType.
		/// </summary>
		private const string _textAnimBossAreaWarning = "ui_boss_warning";
		private const string _textAnimClearDungeon = "ui_effect_clear";
		private const string _textAnimDefeat = "ui_effect_defeat_01";
		private const string _textAnimEnemyTurn = "ui_enemy_turn";
		private const string _textAnimGiveUp = "ui_effect_defeat_02";
		private const string _textAnimNextArea = "ui_area_count";
		private const string _textAnimPlayerTurn = "ui_player_turn";
		private const string _textBattleStart = "ui_battle_start";
		private const string _textAnimWinPvP = "ui_effect_victory";
		private const string _textAnimLosePvP = "ui_effect_defeat";
		private const string _textAnimDrawPvP = "ui_effect_draw";
		private const string _textAnimChallengeArenaTimeOver = "ui_effect_timeover";
		/// <summary>
		/// Name of the child node inside a banner prefab that holds the three digit sprites
		/// (hundreds, tens, ones); banners without this node get no number handling.
		/// </summary>
		private const string achievementNumberName = "_Number";
		public delegate void OnCompleteMoveArea();
		public delegate void OnCompleteBigBossApeear();
		public delegate void OnAIMoveCoroutine();
		public delegate void OnCompleteHeal();
		public delegate void OnOpenResultFuncByTutorial();
		public delegate void ReStartTimer();
		/// <summary>
		/// Callbacks assigned by other code. The move-area one fires at the end of ProduceMoveArea
		/// or ProduceGoNextAreaForChallengeTower, and the boss one when the big boss scale sequence
		/// ends. The timer and AI ones fire at the end of RevivePlayerCreatureCoroutine. Each is
		/// null-checked before use, so an unset one just skips that step.
		/// </summary>
		public DirectionHandler.OnCompleteMoveArea _onCompleteMoveAreaFunc;
		public DirectionHandler.OnCompleteBigBossApeear _onCompleteBigBossApeear;
		public DirectionHandler.OnAIMoveCoroutine _aiProcessDelegate;
		public DirectionHandler.ReStartTimer _reStartTimer;
		private GameObject _mainCameraGObject;
		private GameObject _uiCameraGObject;
		public GameObject mainCameraGObject {
			get { return this._mainCameraGObject; }
		}
		public GameObject uiCameraGObject {
			get { return this._uiCameraGObject; }
		}
		private Camera _mainCamera;
		public Camera mainCamera {
			get { return this._mainCamera; }
		}
		private Camera _creatureUICamera;
		public Camera creatureUICamera {
			get { return this._creatureUICamera; }
		}
		private BlurEffectForCreatures _mainCamera_blurEffect;
		private BlurEffectForCreatures _uiCamera_blurEffect;
		/// <summary>
		/// Orthographic sizes captured in InitializeDirectionCamera before any zoom; zoom-in
		/// targets and the instant resets are computed from these, not from the current size.
		/// </summary>
		private float _mainCameraOrthoSize;
		private float _uiCameraOrthoSize;
		private GameObject _tutorialPoint;
		private GameObject _tutorialHand;
		private GameObject _blitzCutIn;
		public GameObject tutorialPoint {
			get { return this._tutorialPoint; }
		}
		public GameObject tutorialHand {
			get { return this._tutorialHand; }
		}
		/// <summary>
		/// Requires that Awake found the TutorialInGame node; without it _tutorialHand is null and
		/// this call throws.
		/// </summary>
		public Vector2 GetTutorialHandPixelSize() {
			UISprite handSprite = this._tutorialHand.GetComponent<UISprite>();
			return handSprite.localSize;
		}
		/// <summary>
		/// pos is a struct passed by value, so the caller's vector is untouched; the returned copy
		/// has y lowered by the hand sprite's pixelSize.
		/// </summary>
		public Vector3 GetTutorialHandYPos(Vector3 pos) {
			UISprite handSprite = this._tutorialHand.GetComponent<UISprite>();
			pos.y -= handSprite.pixelSize;
			return pos;
		}
		public float mainCameraOrthoSize {
			get { return this._mainCameraOrthoSize; }
		}
		public float uiCameraOrthoSize {
			get { return this._uiCameraOrthoSize; }
		}
		private List<int> _xPosArrayIndexes = new List<int>();
		private List<int> _yPosArrayIndexes = new List<int>();
		private List<float> _forestXPosArray = new List<float>();
		private List<float> _forestYPosArray = new List<float>();
		private List<int> _forestXPosArrayIndexes = new List<int>();
		private List<int> _forestYPosArrayIndexes = new List<int>();
		private Transform _dropObjectRoot;
		private Transform _nguiPrefabRoot;
		private Transform _dungeonProcessTextRoot;
		private Transform _dungeonProcessTextRootNoDestroy;
		private Transform _talkBoxRoot;
		private Transform _blueEffectRoot;
		private Transform _redEffectRoot;
		private AudioSource _audioSource;
		public AudioClip _creatureDropSound;
		private GameObject _mapWallLeftObject;
		private GameObject _mapWallRightObject;
		public List<GameObject> _mapScrollObjects = new List<GameObject>();
		private GameObject _tileSpritesBaseRoot;
		public GameObject tileSpritesBaseRoot {
			get { return this._tileSpritesBaseRoot; }
			set { this._tileSpritesBaseRoot = value; }
		}
		private GameObject _tileSpriteslScrollRoot;
		public GameObject tileSpriteslScrollRoot {
			get { return this._tileSpriteslScrollRoot; }
			set { this._tileSpriteslScrollRoot = value; }
		}
		private GameObject _currentTileMark;
		private GameObject _selectedCreatureMark;
		private GameObject _playerTurnTop;
		private GameObject _enemyTurnTop;
		private GameObject _fieldSkillWarning;
		private UILabel _fieldSkillWarningLabel;
		private DirectionTextValue _directionTextValue;
		private DirectionCameraValue _directionCameraValue;
		private DirectionCombatValue _directionCombatValue;
		private DirectionCreatureValue _directionCreatureValue;
		private DirectionDungeonValue _directionDungeonValue;
		private DirectionEffectValue _directionEffectValue;
		private DirectionSkillValue _directionSkillValue;
		private DirectionUIValue _directionUIValue;
		/// <summary>
		/// Start banner prefab name; the default is replaced per region in
		/// InitializeDungeonImageText before the StartGame entry is built from it.
		/// </summary>
		private string _textAnimStartGame = "ui_game_start_01";
		/// <summary>
		/// Total time of one hop: rise, a 0.1 s pause, then fall. Computed in Awake and used as the
		/// duration of the sideways move in ProduceJump, so the creature reaches the new tile as
		/// the fall ends.
		/// </summary>
		private float _jumpUpDownTime = 0.0f;
		public float jumpUpDownTime {
			get { return this._jumpUpDownTime; }
		}
		/// <summary>
		/// Length of an attack lunge: front swing plus return plus 0.1 s. For example, 0.2 + 0.3
		/// gives 0.6 s, which covers the two tweens in AttackCoroutine with a small margin.
		/// </summary>
		public float attackTime {
			get { return combatValue._frontTime + combatValue._backTime + 0.1f; }
		}
		/// <summary>
		/// True while the cameras are zoomed for a critical hit. CriticalDirectionZoomIn sets it,
		/// and only OnCompleteZoomOut or CriticalDirectionZoomOutDirect clear it. While it is set,
		/// shake completion does not snap the main camera back to the origin.
		/// </summary>
		private bool _isCriticalZoomIn = false;
		public bool isCriticalZoomIn {
			get { return this._isCriticalZoomIn; }
		}
		/// <summary>
		/// Guards ProduceBigbossAppear so the appear sequence runs once; the public setter lets
		/// other code reset it for another run.
		/// </summary>
		private bool _isCompleteBossApeear = false;
		public bool isCompleteBossApeear {
			get { return this._isCompleteBossApeear; }
			set { this._isCompleteBossApeear = value; }
		}
		public Transform dungeonProcessTextRoot {
			get { return this._dungeonProcessTextRoot; }
		}
		public Transform talkBoxRoot {
			get { return this._talkBoxRoot; }
		}
		public Transform blueEffectRoot {
			get { return this._blueEffectRoot; }
		}
		public Transform redEffectRoot {
			get { return this._redEffectRoot; }
		}
		/// <summary>
		/// dungeonValue is fetched lazily from a child, so it is usable this early. The tutorial
		/// pointer is optional: when the UI Root has no TutorialInGame child, tutorialPoint and
		/// tutorialHand stay null. The hand and the point are the same object.
		/// </summary>
		private void Awake() {
			this._jumpUpDownTime = dungeonValue._jumpUpTime + 0.1f + dungeonValue._jumpDownTime;
			Transform uiRoot = GameObject.Find("UI Root").transform;
			this._nguiPrefabRoot = uiRoot.FindChild("NguiPrefabRoot");
			this._dungeonProcessTextRoot = this._nguiPrefabRoot.FindChild("DungeonTextRoot").transform;
			this._dungeonProcessTextRootNoDestroy = this._nguiPrefabRoot.FindChild("DungeonTextRootNoDestroy").transform;
			this._talkBoxRoot = this._nguiPrefabRoot.FindChild("TalkBoxRoot").transform;
			Transform parentObject = uiRoot.FindChild("TutorialInGame");
			if (null != parentObject) {
				this._tutorialPoint = parentObject.transform.FindChild("TutorialPoint0").gameObject;
				this._tutorialPoint.AddComponent<TutorialFingerAnimation>();
				this._tutorialHand = this._tutorialPoint;
			}
			// The source used to play the creature drop sound in ProduceDieDropCoroutine.
			this._audioSource = GetComponent<AudioSource>();
		}
		/// <summary>
		/// Clears the cached lists and drops references on teardown; none of the referenced
		/// GameObjects are destroyed here.
		/// </summary>
		private void OnDestroy() {
			this._xPosArrayIndexes.Clear();
			this._xPosArrayIndexes = null;
			this._yPosArrayIndexes.Clear();
			this._yPosArrayIndexes = null;
			this._forestXPosArray.Clear();
			this._forestXPosArray = null;
			this._forestYPosArray.Clear();
			this._forestYPosArray = null;
			this._forestXPosArrayIndexes.Clear();
			this._forestXPosArrayIndexes = null;
			this._forestYPosArrayIndexes.Clear();
			this._forestYPosArrayIndexes = null;
			this._nguiPrefabRoot = null;
			this._dropObjectRoot = null;
			this._dungeonProcessTextRoot = null;
			this._dungeonProcessTextRootNoDestroy = null;
			this._mapScrollObjects.Clear();
			this._mapScrollObjects = null;
			this._mapWallLeftObject = null;
			this._mapWallRightObject = null;
			this._tileSpritesBaseRoot = null;
			this._tileSpriteslScrollRoot = null;
			this._currentTileMark = null;
			this._selectedCreatureMark = null;
			this._directionTextValue = null;
			this._directionCameraValue = null;
			this._directionCombatValue = null;
			this._directionDungeonValue = null;
			this._directionEffectValue = null;
			this._directionSkillValue = null;
			this._directionUIValue = null;
			this._tutorialHand = null;
		}
		/// <summary>
		/// Must run once, before any show or produce method. It sets up the cameras, drop and team
		/// effect roots, both tile marks, the banner list, the turn indicators and the field
		/// warning, which those methods use without null checks. A second call would append
		/// duplicate banner entries and scroll objects.
		/// </summary>
		public void Initialize() {
			this.InitializeDirectionCamera();
			// Scans the first child of Logic_Game/Dungeon recursively for the scroll layers and
			// the two side walls that ProduceMoveArea animates.
			Transform dungeonTransform = GameObject.Find("Logic_Game").transform.FindChild("Dungeon").GetChild(0);
			this.FindScrollGameObject(dungeonTransform);
			Transform parentRoot = transform.FindChild("ParentRoot");
			this._dropObjectRoot = parentRoot.FindChild("TileDropObject");
			this._tileSpritesBaseRoot = parentRoot.FindChild("TileSpritesBaseRoot").gameObject;
			this._tileSpriteslScrollRoot = parentRoot.FindChild("TileSpriteslScrollRoot").gameObject;
			// The current-tile mark and the selected-creature mark are single shared objects. They
			// are created hidden at half scale on the Tile sorting layer, and ShowCurrentTileMark
			// and ShowSelectedTileMark move them around.
			this._currentTileMark = ResourceLoader.CreatePrefab("EffectUI/", "ui_mark_select.prefab");
			this._currentTileMark.transform.parent = parentRoot.FindChild("SelectMark");
			this._currentTileMark.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			Util.Layer.SetSortingLayer(this._currentTileMark, "Tile");
			this._currentTileMark.SetActive(false);
			this._selectedCreatureMark = ResourceLoader.CreatePrefab("EffectUI/", "ui_mark_movepoint.prefab");
			Util.Layer.SetSortingLayer(this._selectedCreatureMark, "Tile");
			this._selectedCreatureMark.transform.parent = parentRoot.FindChild("SelectMark");
			this._selectedCreatureMark.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			this._selectedCreatureMark.SetActive(false);
			this._blueEffectRoot = parentRoot.FindChild("BlueEffect");
			this._redEffectRoot = parentRoot.FindChild("RedEffect");
			this.InitializeDungeonImageText();
			this.InitializeTurnIndicator();
			this.InitializeFieldSkillWarning();
		}
		/// <summary>
		/// Builds one hidden banner entry per AnimTextType, in enum order from StartGame up to
		/// AllMaxSize, into _animImageTextList. Later lookups use (int)AnimTextType as the list
		/// index, so StartGame must be the first value (0) and the values contiguous for entries
		/// and types to line up.
		/// </summary>
		private void InitializeDungeonImageText() {
			// The start banner depends on the region; for example, a ChallengeTower region selects
			// the tower start prefab, which also carries digit sprites.
			RegionType regionType = TableRegion.GetType(GameHandler.data._currentRegionNo);
			if (regionType == RegionType.BattleField) {
				_textAnimStartGame = _textBattleStart;
			}
			else if (regionType == RegionType.Advent) {
				_textAnimStartGame = "ui_game_start_03";
			}
			else if (regionType == RegionType.Ruins) {
				_textAnimStartGame = "ui_game_start_02";
			}
			else if (regionType == RegionType.Raid) {
				_textAnimStartGame = "ui_raid_start";
			}
			else if (regionType == RegionType.ChallengeTower) {
				_textAnimStartGame = "ui_chtower_start_01";
			}
			else if (regionType == RegionType.ChallengeArena) {
				_textAnimStartGame = "ui_charena_start_01";
			}
			else {
				_textAnimStartGame = "ui_game_start_01";
			}
			string nameImageText = string.Empty;
			for (AnimTextType animTextType = AnimTextType.StartGame ; animTextType < AnimTextType.AllMaxSize ; ++animTextType) {
				switch (animTextType) {
				case AnimTextType.BossAreaWarning:
					nameImageText = _textAnimBossAreaWarning;
					break;
				case AnimTextType.ClearDungeon:
					nameImageText = _textAnimClearDungeon;
					break;
				case AnimTextType.Defeat:
					nameImageText = _textAnimDefeat;
					break;
				case AnimTextType.PlayerTurn:
					nameImageText = _textAnimPlayerTurn;
					break;
				case AnimTextType.EnemyTurn:
					nameImageText = _textAnimEnemyTurn;
					break;
				case AnimTextType.GiveUp:
					nameImageText = _textAnimGiveUp;
					break;
				case AnimTextType.NextArea:
					nameImageText = _textAnimNextArea;
					break;
				case AnimTextType.StartGame:
					nameImageText = _textAnimStartGame;
					break;
				case AnimTextType.BattleStart:
					nameImageText = _textBattleStart;
					break;
				case AnimTextType.WinPvP:
					nameImageText = _textAnimWinPvP;
					break;
				case AnimTextType.LosePvP:
					nameImageText = _textAnimLosePvP;
					break;
				case AnimTextType.DrawPvP:
					nameImageText = _textAnimDrawPvP;
					break;
				case AnimTextType.ChallengeArenaTimeOver:
					nameImageText = _textAnimChallengeArenaTimeOver;
					break;
				case AnimTextType.ChallengeArenaClear:
					nameImageText = _textAnimClearDungeon;
					break;
				case AnimTextType.NextWave:
					nameImageText = "ui_charena_start_01";
					break;
				case AnimTextType.Blitz:
					nameImageText = "ui_enemy_attack";
					break;
				}
				// ChallengeArenaClear gets no object of its own: its slot reuses the ClearDungeon
				// entry, so showing either type activates the same banner object.
				AnimImageText animImageText;
				animImageText = new AnimImageText();
				if (animTextType == AnimTextType.ChallengeArenaClear) {
					animImageText = _animImageTextList[(int)AnimTextType.ClearDungeon];
				}
				else {
					animImageText._animTextGObject = ResourceLoader.CreatePrefab(Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName(nameImageText, true));
					// The Blitz banner has its cut-in image switched to a sprite from another
					// atlas when that child exists.
					if (animTextType == AnimTextType.Blitz) {
						Transform tr_cutIn = animImageText._animTextGObject.transform.FindChild("img_enemy_attack_01");
						if (tr_cutIn != null) {
							UISprite sprite_cutIn = tr_cutIn.GetComponent<UISprite>();
							Util.ATLAS.ChangeAtlasWithSprite(sprite_cutIn, "DialogIllustAtlas_01", "ui_dialogillust_0343");
						}
					}
					// Local position and scale are saved and restored because reparenting keeps
					// the world transform and would otherwise change them.
					Vector3 scale = animImageText._animTextGObject.transform.localScale;
					Vector3 pos = animImageText._animTextGObject.transform.localPosition;
					animImageText._animTextGObject.transform.parent = this._dungeonProcessTextRoot;
					animImageText._animTextGObject.transform.localPosition = pos;
					animImageText._animTextGObject.transform.localScale = scale;
					animImageText._soundSource = animImageText._animTextGObject.GetComponent<SoundSource>();

					// Banners with the digit node show a count. For StartGame it is the tower's
					// dungeon name parsed as an integer (a non-numeric name throws
					// FormatException) or the arena wave count. For every other type, including
					// NextWave, it starts at 0 and is rewritten when shown.
					Transform _numbers = animImageText._animTextGObject.transform.Find(achievementNumberName);
					if (_numbers != null) {
						int challengeCount = 0;
						if (animTextType == AnimTextType.StartGame) {
							if (regionType == RegionType.ChallengeTower) {
								string dungeonName = TableDungeon.GetDungeonName(GameHandler.data._currentDungeonNo);
								challengeCount = System.Convert.ToInt32(dungeonName);
							}
							else if (regionType == RegionType.ChallengeArena) {
								challengeCount = GameHandler.data.waveCount;
							}
						}

						animImageText._uiGrid = _numbers.GetComponent<UIGrid>();
						animImageText._uiGrid.cellWidth = 54;

						Transform _number100 = _numbers.FindChild("ui_area_start_start_1");
						Transform _number10 = _numbers.FindChild("ui_area_start_start_2");
						Transform _number1 = _numbers.FindChild("ui_area_start_start_3");

						animImageText._spriteText100 = _number100.GetComponent<UISprite>();
						animImageText._spriteText10 = _number10.GetComponent<UISprite>();
						animImageText._spriteText1 = _number1.GetComponent<UISprite>();

						// Splits the count into digits. For example, 125 gives temp 25, hundred 1,
						// ten 2, one 5. A count of 7 gives 0, 0, 7, so the hundreds and tens
						// sprites are hidden and only the ones digit shows. The ones sprite is
						// always set.
						int temp = challengeCount % 100;
						int hundred = challengeCount / 100;
						int ten = temp / 10;
						int one = temp % 10 / 1;

						if (hundred == 0) {
							animImageText._spriteText100.gameObject.SetActive(false);
						}
						else {
							string uiSpriteTextName100 = GetNumberSpriteForChallengeMode(hundred);
							animImageText._spriteText100.spriteName = uiSpriteTextName100;
						}

						if (ten == 0) {
							animImageText._spriteText10.gameObject.SetActive(false);
						}
						else {
							string uiSpriteTextName10 = GetNumberSpriteForChallengeMode(ten);
							animImageText._spriteText10.spriteName = uiSpriteTextName10;
						}

						string uiSpriteTextName1 = GetNumberSpriteForChallengeMode(one);
						animImageText._spriteText1.spriteName = uiSpriteTextName1;
					}

					// Entries start inactive; ShowAnimationTextCoroutine activates them by index.
					animImageText._animTextType = animTextType;
					animImageText._animTextGObject.SetActive(false);
				}
				this._animImageTextList.Add(animImageText);
			}
		}
		/// <summary>
		/// Creates the two top-of-screen turn indicators hidden under the text root;
		/// ShowTeamIndicator shows one of them and HideTeamIndicator hides both.
		/// </summary>
		private void InitializeTurnIndicator() {
			string nameImageText = string.Empty;
			nameImageText = "ui_player_turn_top";
			this._playerTurnTop = ResourceLoader.CreatePrefab(Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName(nameImageText, true));
			this._playerTurnTop.transform.parent = this._dungeonProcessTextRoot;
			Util.Layer.SetSortingLayer(this._playerTurnTop, "Tile");
			this._playerTurnTop.SetActive(false);

			nameImageText = "ui_enemy_turn_top";
			this._enemyTurnTop = ResourceLoader.CreatePrefab(Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName(nameImageText, true));
			this._enemyTurnTop.transform.parent = this._dungeonProcessTextRoot;
			Util.Layer.SetSortingLayer(this._enemyTurnTop, "Tile");
			this._enemyTurnTop.SetActive(false);
		}
		/// <summary>
		/// This single warning object is shared by PrintFieldSkillWarning and
		/// PrintRaidBossBerserkWarning, which both write into its text_field_warning label.
		/// </summary>
		private void InitializeFieldSkillWarning() {
			this._fieldSkillWarning = ResourceLoader.CreatePrefab(Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName("ui_field_warning", true), this._dungeonProcessTextRoot);
			this._fieldSkillWarningLabel = this._fieldSkillWarning.transform.FindChild("text_field_warning").GetComponent<UILabel>();
			this._fieldSkillWarning.transform.parent = this._dungeonProcessTextRoot;
			this._fieldSkillWarning.SetActive(false);
		}
		/// <summary>
		/// Each tuning-value getter finds its component under DirectionValue on first use and
		/// caches it. Unity's null comparison treats a destroyed component as null, so a destroyed
		/// cache triggers a new lookup.
		/// </summary>
		public DirectionCameraValue cameraValue {
			get {
				if (null == this._directionCameraValue) {
					this._directionCameraValue = transform.FindChild("DirectionValue").FindChild("Camera").GetComponent<DirectionCameraValue>();
				}
				return this._directionCameraValue;
			}
		}
		public DirectionCombatValue combatValue {
			get {
				if (null == this._directionCombatValue) {
					this._directionCombatValue = transform.FindChild("DirectionValue").FindChild("Combat").GetComponent<DirectionCombatValue>();
				}
				return this._directionCombatValue;
			}
		}
		public DirectionCreatureValue creatureValue {
			get {
				if (null == this._directionCreatureValue) {
					this._directionCreatureValue = transform.FindChild("DirectionValue").FindChild("Creature").GetComponent<DirectionCreatureValue>();
				}
				return this._directionCreatureValue;
			}
		}
		public DirectionDungeonValue dungeonValue {
			get {
				if (null == this._directionDungeonValue) {
					this._directionDungeonValue = transform.FindChild("DirectionValue").FindChild("Dungeon").GetComponent<DirectionDungeonValue>();
				}
				return this._directionDungeonValue;
			}
		}
		public DirectionEffectValue effectValue {
			get {
				if (null == this._directionEffectValue) {
					this._directionEffectValue = transform.FindChild("DirectionValue").FindChild("Effect").GetComponent<DirectionEffectValue>();
				}
				return this._directionEffectValue;
			}
		}
		public DirectionSkillValue skillValue {
			get {
				if (null == this._directionSkillValue) {
					this._directionSkillValue = transform.FindChild("DirectionValue").FindChild("Skill").GetComponent<DirectionSkillValue>();
				}
				return this._directionSkillValue;
			}
		}
		public DirectionTextValue textValue {
			get {
				if (null == this._directionTextValue) {
					this._directionTextValue = transform.FindChild("DirectionValue").FindChild("Text").GetComponent<DirectionTextValue>();
				}
				return this._directionTextValue;
			}
		}
		public DirectionUIValue uiValue {
			get {
				if (null == this._directionUIValue) {
					this._directionUIValue = transform.FindChild("DirectionValue").FindChild("UI").GetComponent<DirectionUIValue>();
				}
				return this._directionUIValue;
			}
		}
		/// <summary>
		/// Returns how long a skill's presentation runs. A skillId of -1 yields 0. For a chain
		/// skill the chained skill is used instead, and a missing chain also yields 0. Whole-range
		/// active skills use the wide-area time, other active skills the single-target time, and
		/// non-active skills the buff time. Knockback adds _knockbackTime; a single-target active
		/// knockback skill takes _activeSkillRunTime + _knockbackTime.
		/// </summary>
		public float GetSkillRunTime(int skillId, bool isChainSkill) {
			if (skillId == -1) {
				return 0.0f;
			}
			int createSkillId = -1;
			if (isChainSkill) {
				createSkillId = TableCreatureSkill.GetChainedSkillNo(skillId);
			}
			else {
				createSkillId = skillId;
			}
			if (createSkillId == -1) {
				return 0.0f;
			}
			SkillPrimaryType primaryType = TableCreatureSkill.GetPrimaryType(createSkillId);
			SkillSecondaryType secondaryType = TableCreatureSkill.GetSecondaryType(createSkillId);
			float time = 0.0f;
			if (TableRange.GetWhole(TableCreatureSkill.GetRange(createSkillId)) == 1) {
				if (primaryType == SkillPrimaryType.Active) {
					time = this.skillValue._activeSkillWideAreaRunTime;
				}
				else {
					time = this.skillValue._buffSkillRunTime;
				}
			}
			else {
				if (primaryType == SkillPrimaryType.Active) {
					time = this.skillValue._activeSkillRunTime;
				}
				else {
					time = this.skillValue._buffSkillRunTime;
				}
			}
			if (secondaryType == SkillSecondaryType.KnockBack) {
				time += this.skillValue._knockbackTime;
			}
			return time;
		}
		/// <summary>
		/// Clears every effect: per-creature and revive effects on both teams, all children of both
		/// team effect roots, and the skill effects.
		/// </summary>
		public void DestroyAllEffect() {
			// BlueTeam
			for (int i = 0 ; i < GameHandler.data.blueTeamCreatures.Count ; ++i) {
				GameHandler.data.blueTeamCreatures[i].DestroyEffects();
				GameHandler.data.blueTeamCreatures[i].DestroyReviveEffects();
			}
			// RedTeam
			for (int i = 0 ; i < GameHandler.data.redTeamCreatures.Count ; ++i) {
				GameHandler.data.redTeamCreatures[i].DestroyEffects();
				GameHandler.data.redTeamCreatures[i].DestroyReviveEffects();
			}

			// Removing by index while counting up works because Object.Destroy is deferred to the
			// end of the frame, so childCount does not shrink during the loop.
			for (int i = 0 ; i < this._blueEffectRoot.childCount ; ++i) {
				Object.Destroy(this._blueEffectRoot.GetChild(i).gameObject);
			}
			for (int i = 0 ; i < this._redEffectRoot.childCount ; ++i) {
				Object.Destroy(this._redEffectRoot.GetChild(i).gameObject);
			}
			GameHandler.skillEffect.DestroySkillEffect();
		}
		/// <summary>
		/// Removes drop stones and appear effects parented to the drop root, using the same
		/// deferred-destroy loop as DestroyAllEffect.
		/// </summary>
		public void DestroyDropObjects() {
			for (int i = 0 ; i < this._dropObjectRoot.childCount ; ++i) {
				Object.Destroy(this._dropObjectRoot.GetChild(i).gameObject);
			}
		}
		/// <summary>
		/// Toggles every UISprite and SpriteRenderer under each child of the text root, including
		/// the turn indicators and the field warning parented there. When enabling, each child is
		/// also deactivated, so re-enabled banners stay hidden until ShowAnimationText activates
		/// one.
		/// </summary>
		public void EnableDungeonTextRoot(bool isEnable) {
			for (int i = 0 ; i < this._dungeonProcessTextRoot.childCount ; ++i) {
				UISprite[] uiSprites = this._dungeonProcessTextRoot.GetChild(i).GetComponentsInChildren<UISprite>();
				for (int j = 0 ; j < uiSprites.Length ; ++j) {
					uiSprites[j].enabled = isEnable;
				}
				SpriteRenderer[] renderers = this._dungeonProcessTextRoot.GetChild(i).GetComponentsInChildren<SpriteRenderer>();
				for (int j = 0 ; j < renderers.Length ; ++j) {
					renderers[j].enabled = isEnable;
				}

				if (isEnable) {
					this._dungeonProcessTextRoot.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		/// <summary>
		/// Clears effects at a turn change. On the red team's turn it removes blue creature
		/// effects, red revive effects and the blue effect root's children. On any other team's
		/// turn it does the mirror image.
		/// </summary>
		public void DestroyEffectByCreatureTurn() {
			if (GameHandler.data.currentTeam == TeamEnum.RedTeam) {
				// BlueTeam
				for (int i = 0 ; i < GameHandler.data.blueTeamCreatures.Count ; ++i) {
					GameHandler.data.blueTeamCreatures[i].DestroyEffects();
				}
				// RedTeam
				for (int i = 0 ; i < GameHandler.data.redTeamCreatures.Count ; ++i) {
					GameHandler.data.redTeamCreatures[i].DestroyReviveEffects();
				}
				for (int i = 0 ; i < this._blueEffectRoot.childCount ; ++i) {
					Object.Destroy(this._blueEffectRoot.GetChild(i).gameObject);
				}
			}
			else {
				// RedTeam
				for (int i = 0 ; i < GameHandler.data.redTeamCreatures.Count ; ++i) {
					GameHandler.data.redTeamCreatures[i].DestroyEffects();
				}
				// BlueTeam
				for (int i = 0 ; i < GameHandler.data.blueTeamCreatures.Count ; ++i) {
					GameHandler.data.blueTeamCreatures[i].DestroyReviveEffects();
				}
				for (int i = 0 ; i < this._redEffectRoot.childCount ; ++i) {
					Object.Destroy(this._redEffectRoot.GetChild(i).gameObject);
				}
			}
		}
		/// <summary>
		/// Depth-first walk of the dungeon hierarchy. Names are checked in order, so a name
		/// containing scroll is never taken as a wall. The walk continues into every child, matched
		/// or not, and when several children match a wall name, the last one visited wins.
		/// </summary>
		private void FindScrollGameObject(Transform root) {
			for (int i = 0 ; i < root.childCount ; i++) {
				Transform childern = root.GetChild(i);
				if (childern.name.Contains("scroll")) {
					this._mapScrollObjects.Add(childern.gameObject);
				}
				else if (childern.name.Contains("wall_left")) {
					this._mapWallLeftObject = childern.gameObject;
				}
				else if (childern.name.Contains("wall_right")) {
					this._mapWallRightObject = childern.gameObject;
				}
				this.FindScrollGameObject(childern);
			}
		}
		/// <summary>
		/// Starts the lunge without waiting; attackTime gives callers its length.
		/// </summary>
		public void ProduceAttack(CreatureActivatior attacker, CreatureActivatior target, bool isCounter) {
			StartCoroutine(this.AttackCoroutine(attacker, target, isCounter));
		}
		/// <summary>
		/// Lunges the attacker toward the target, then returns it and applies the hit at the
		/// turning point. direction points from target to attacker, so subtracting moves toward the
		/// target: attacker at (100,0), target at (0,0) and distance 20 give targetPos (80,0).
		/// </summary>
		private IEnumerator AttackCoroutine(CreatureActivatior attacker, CreatureActivatior target, bool isCounter) {
			Vector3 originPos = attacker.GetCreaturePosition();
			Vector3 direction = attacker.transform.position - target.transform.position;
			direction.Normalize();
			Vector3 targetPos = attacker.transform.position - direction * combatValue._attackDistance;
			attacker.attackState = AttackState.AttackFront;
			iTween.MoveTo(attacker.gameObject,
						  iTween.Hash("name", "AttackBack",
									  "position", targetPos,
									  "time", combatValue._frontTime
						  ));
			yield return new WaitForSeconds(combatValue._frontTime);
			// The return tween starts as the front swing ends, and the hit reaction, damage popups
			// and pierce check all happen at that same moment.
			iTween.MoveTo(attacker.gameObject,
						  iTween.Hash("name", "AttackBack",
									  "position", originPos,
									  "easeType", "linear",
									  "time", combatValue._backTime
						  ));
			AttackDir attackDir = TileHandler.GetAttackDirection(attacker, target, true);
			UnderAttackType underAttackType = UnderAttackType.None;
			if (isCounter) {
				underAttackType = UnderAttackType.Counter;
			}

			// Counter attacks skip the damage and pierce number popups.
			if (!isCounter) {
				StartCoroutine(attacker.ShowAttackDamage(target));
				StartCoroutine(attacker.ShowPierceDamage(target));
			}

			// A true result from ProduceAbility for Pierce makes the hit a Pierce hit in the
			// UnderAttack call.
			if (GameHandler.abilityhandler.ProduceAbility(attacker, target, AbilityType.Pierce)) {
				underAttackType = UnderAttackType.Pierce;
			}
			else {
				underAttackType = UnderAttackType.Normal;
			}

			target.UnderAttack(attacker, attackDir, underAttackType);
		}
		/// <summary>
		/// Slides the target to the knockback tile over _knockbackTime, raised by the creature foot
		/// height. The creature's Move to that tile is called only when the tween finishes, in
		/// OnCompleteProduceKnockback. A skillId of -1 shows no skill name talk box.
		/// </summary>
		public void ProduceKnockback(CreatureActivatior target, int knockbackTileId, int skillId) {
			if (skillId != -1) {
				string skillName = TableCreatureSkill.GetName(skillId);
				target.OpenAbilityTalkBox(skillName);
			}
			Vector3 targetPos = GameHandler.data.GetTileInfo(knockbackTileId).transform.position;
			targetPos.y += GameHandler.direction.creatureValue._creatureFootHeight;

			// These keys must match the ones OnCompleteProduceKnockback reads; the table reaches
			// it through iTween's OnCompleteParams.
			Hashtable args = new Hashtable();
			args.Add("target", target.gameObject);
			args.Add("targetTileIndex", knockbackTileId);
			args.Add("skillindex", skillId);
			iTween.MoveTo(target.gameObject,
						  iTween.Hash("position", targetPos,
									  "easeType", "easeOutQuad",
									  "time", skillValue._knockbackTime,
									  "onupdatetarget", base.gameObject,
									  "OnComplete", "OnCompleteProduceKnockback",
									  "OnCompleteTarget", base.gameObject,
									  "OnCompleteParams", args
						  ));
		}
		/// <summary>
		/// iTween calls this by name on this object. It moves the creature to the knockback tile
		/// with Move(..., true), then tells the skill tracker that the after-skill step for this
		/// skill is done.
		/// </summary>
		private void OnCompleteProduceKnockback(object args) {
			Hashtable argTable = (Hashtable)args;
			GameObject target = (GameObject)(argTable["target"]);
			int targetTileIndex = (int)(argTable["targetTileIndex"]);
			int skillIndex = (int)(argTable["skillindex"]);
			target.GetComponent<CreatureActivatior>().Move(targetTileIndex, true);
			GameHandler.skillEffect.skillprocessTracker.CompleteAfterSkillTracking(skillIndex);
		}
		/// <summary>
		/// Hops the jump child up and back to local zero. When tileId is not -1, it moves the whole
		/// creature to that tile at the same time. The rise takes _jumpUpTime and the fall starts
		/// 0.1 s later and takes _jumpDownTime, so with 0.3 and 0.2 both the hop and the move end
		/// at 0.6 s. Big bosses jump twice as high and aim at the big boss tile position. Without a
		/// jump transform nothing moves and 0 is returned.
		/// </summary>
		public float ProduceJump(CreatureActivatior creatureActivation, int tileId) {
			Transform jumpTransform = creatureActivation.GetJumpTransform();
			if (null == jumpTransform) {
				return 0.0f;
			}
			float jumpHeight = dungeonValue._jumpHeight;
			if (creatureActivation.IsBigBoss()) {
				jumpHeight *= 2.0f;
			}

			iTween.MoveBy(jumpTransform.gameObject,
						  iTween.Hash("y", jumpHeight,
									  "easeType", "easeOutQuad",
									  "time", dungeonValue._jumpUpTime,
									  "OnComplete", "OnCompletJumpUp",
									  "OnCompleteTarget", base.gameObject
						  ));
			// The fall ends in OnCompleteJumpDown, which gets the creature from this table.
			Hashtable jumpDownArgs = new Hashtable();
			jumpDownArgs.Add("Creature", creatureActivation);
			iTween.MoveTo(jumpTransform.gameObject,
						  iTween.Hash("position", new Vector3(0.0f, 0.0f, 0.0f),
									  "islocal", true,
									  "easeType", "easeInQuad",
									  "delay", dungeonValue._jumpUpTime + 0.1f,
									  "time", dungeonValue._jumpDownTime,
									  "OnComplete", "OnCompleteJumpDown",
									  "OnCompleteParams", jumpDownArgs,
									  "OnCompleteTarget", base.gameObject
						  ));
			if (tileId > -1) {
				Vector3 moveTilePos = Vector3.zero;
				if (creatureActivation.IsBigBoss()) {
					moveTilePos = GameHandler.data.GetBigBossTilePos(tileId);
				}
				else {
					moveTilePos = GameHandler.data.GetTileInfo(tileId).transform.position;
				}

				// OnCompleteJump reads Creature and tileId from this table to call Move and show
				// the landing dust.
				Hashtable jumpMoveArgs = new Hashtable();
				jumpMoveArgs.Add("Creature", creatureActivation);
				jumpMoveArgs.Add("tileId", tileId);
				iTween.MoveTo(creatureActivation.gameObject,
							  iTween.Hash("position", moveTilePos,
										  "easeType", "easeInOutQuad",
										  "time", this._jumpUpDownTime,
										  "OnComplete", "OnCompleteJump",
										  "OnCompleteTarget", base.gameObject,
										  "OnCompleteParams", jumpMoveArgs
							  ));
			}
			return this._jumpUpDownTime;
		}
		/// <summary>
		/// Boss variant: it needs a tile (-1 returns 0), jumps twice as high and falls in half the
		/// time. With _jumpUpTime 0.3 and _jumpDownTime 0.2, the fall ends at 0.5 s. The sideways
		/// move still takes _jumpUpDownTime, so OnCompleteMoveJump runs at 0.6 s, and the returned
		/// value is 0.3 + 0.4 + 0.1 = 0.8 s.
		/// </summary>
		public float ProduceJumpForBossMove(CreatureActivatior creatureActivation, int tileId) {
			if (tileId == -1) {
				return 0.0f;
			}
			Transform jumpTransform = creatureActivation.GetJumpTransform();
			if (null == jumpTransform) {
				return 0.0f;
			}
			float jumpHeight = dungeonValue._jumpHeight * 2.0f;
			float jumpUpTime = dungeonValue._jumpUpTime + 0.1f;
			float jumpDownTime = dungeonValue._jumpDownTime * 0.5f;

			iTween.MoveBy(jumpTransform.gameObject,
						  iTween.Hash("y", jumpHeight,
									  "easeType", "easeOutQuad",
									  "time", dungeonValue._jumpUpTime,
									  "OnComplete", "OnCompletJumpUp",
									  "OnCompleteTarget", base.gameObject
						  ));
			Hashtable jumpDownArgs = new Hashtable();
			jumpDownArgs.Add("Creature", creatureActivation);
			iTween.MoveTo(jumpTransform.gameObject,
						  iTween.Hash("position", new Vector3(0.0f, 0.0f, 0.0f),
									  "islocal", true,
									  "easeType", "easeInQuad",
									  "delay", jumpUpTime,
									  "time", jumpDownTime,
									  "OnComplete", "OnCompleteJumpDown",
									  "OnCompleteParams", jumpDownArgs,
									  "OnCompleteTarget", base.gameObject
						  ));

			Vector3 moveTilePos = Vector3.zero;
			if (creatureActivation.IsBigBoss()) {
				moveTilePos = GameHandler.data.GetBigBossTilePos(tileId);
			}
			else {
				moveTilePos = GameHandler.data.GetTileInfo(tileId).transform.position;
			}

			Hashtable jumpMoveArgs = new Hashtable();
			jumpMoveArgs.Add("Creature", creatureActivation);
			jumpMoveArgs.Add("tileId", tileId);
			iTween.MoveTo(creatureActivation.gameObject,
						  iTween.Hash("position", moveTilePos,
									  "easeType", "easeInOutQuad",
									  "time", this._jumpUpDownTime,
									  "OnComplete", "OnCompleteMoveJump",
									  "OnCompleteTarget", base.gameObject,
									  "OnCompleteParams", jumpMoveArgs
						  ));

			return dungeonValue._jumpUpTime + (dungeonValue._jumpUpTime + 0.1f) + jumpDownTime;
		}
		private void OnCompletJumpUp() {
		}
		/// <summary>
		/// Landing dust here appears only in the MoveArea combat state and only for non-boss
		/// creatures; other landings get dust from OnCompleteJump or OnCompleteMoveJump.
		/// </summary>
		private void OnCompleteJumpDown(object hashTable) {
			Hashtable args = (Hashtable)hashTable;
			CreatureActivatior creature = (CreatureActivatior)(args["Creature"]);
			if ((GameHandler.data.combatState == CombatState.MoveArea) && !creature.IsBigBoss()) {
				ShowCreatureEffect("eff_dust_01", creature, EffectType.Dust, false, effectValue._dustPlayTime);
				ShowCreatureEffect("eff_dust_02", creature, EffectType.Dust, false, effectValue._dustPlayTime);
			}
		}
		/// <summary>
		/// Calls Move for the creature after a ProduceJump move and shows landing dust. A big boss
		/// landing also shakes this handler's object and starts the boss appear sequence, unless
		/// the game is being continued after all player creatures died.
		/// </summary>
		private void OnCompleteJump(object args) {
			Hashtable hashTable = (Hashtable)args;
			CreatureActivatior creature = (CreatureActivatior)(hashTable["Creature"]);
			int tileId = (int)(hashTable["tileId"]);
			creature.Move(tileId, false);
			ShowCreatureEffect("eff_dust_01", creature, EffectType.Dust, false, effectValue._dustPlayTime);
			ShowCreatureEffect("eff_dust_02", creature, EffectType.Dust, false, effectValue._dustPlayTime);

			if (creature.IsBigBoss() && !GameHandler.data.isContinueGameByAllDie) {
				GameHandler.direction.ProduceShake(base.gameObject, true);
				this.ProduceBigbossAppear(creature);
			}
		}
		/// <summary>
		/// Landing callback for ProduceJumpForBossMove. A big boss in the Jump combat state gets
		/// boss dust and a camera shake; in other states the handler object shakes with the shorter
		/// timing.
		/// </summary>
		private void OnCompleteMoveJump(object args) {
			Hashtable hashTable = (Hashtable)args;
			CreatureActivatior creature = (CreatureActivatior)(hashTable["Creature"]);
			int tileId = (int)(hashTable["tileId"]);
			creature.Move(tileId, false);
			ShowCreatureEffect("eff_dust_01", creature, EffectType.Dust, false, effectValue._dustPlayTime);
			ShowCreatureEffect("eff_dust_02", creature, EffectType.Dust, false, effectValue._dustPlayTime);
			if (creature.IsBigBoss()) {
				if (GameHandler.data.combatState == CombatState.Jump) {
					GameHandler.direction.ShowCreatureEffect("eff_boss_jumpdust_01", creature, EffectType.None);
					this.ProduceShakeCamera(CameraShakeType.BigBossAppear);
				}
				else {
					GameHandler.direction.ProduceShake(base.gameObject, false);
				}
			}
		}
		/// <summary>
		/// Uses the jump duration so this move lines up with jump timings; it has no completion
		/// callback.
		/// </summary>
		public void ProduceMoveToBasePos(GameObject creatureObject, Vector3 targetPos) {
			iTween.MoveTo(creatureObject,
						  iTween.Hash("position", targetPos,
									  "easeType", "easeInOutQuad",
									  "time", this._jumpUpDownTime
						  ));
		}
		/// <summary>
		/// Stone appearance on a tile. The stone appears with its animator off, and after
		/// _stoneAppearDelay the appear effect plays. After _stoneAppearTime the stone is removed
		/// and the creature fades from alpha 0 to 1 while being placed on the tile, and after
		/// _stoneDestroyDelay the effect is removed. A missing tile logs an error and ends the
		/// coroutine before anything is created.
		/// </summary>
		public IEnumerator ProduceAppearCreature(CreatureActivatior target, int tileId) {
			Tile tile = GameHandler.data.GetTileInfo(tileId);
			if (null == tile) {
				Debug.LogError("GetTileInfo() is null : tileId = " + tileId);
				yield break;
			}
			Vector3 stonePos = tile.transform.position;
			string stoneName = TableCreature.GetDropImgName(target.GetCreatureGameData().tableIndex);
			GameObject dropStone = ResourceLoader.CreatePrefab("DungeonCommon/", stoneName + ".prefab", stonePos);
			dropStone.transform.parent = this._dropObjectRoot;
			Util.Layer.SetSortingLayer(dropStone, "CreatureDropped");
			Animator animator = dropStone.GetComponent<Animator>();
			if (animator != null) {
				animator.enabled = false;
			}
			yield return new WaitForSeconds(creatureValue._stoneAppearDelay);

			GameObject appearEffect = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_appear_01.prefab");
			Util.Layer.SetSortingLayer(appearEffect, "EffectUpper");
			appearEffect.transform.position = tile.transform.position;
			appearEffect.transform.parent = this._dropObjectRoot;
			yield return new WaitForSeconds(creatureValue._stoneAppearTime);

			Object.Destroy(dropStone);
			StartCoroutine(target.InitPosition(tileId));
			CreatureAlphaControl creatureAlpha = target.GetCreatureAlphaControl();
			creatureAlpha.processTime = creatureValue._appearAlphaTime;
			creatureAlpha.startAlpha = 0.0f;
			creatureAlpha.endAlpha = 1.0f;
			creatureAlpha.StartAlphaControl();
			target.GetAttackArrow().SetArrowAlpha(1.0f);
			yield return new WaitForSeconds(creatureValue._stoneDestroyDelay);
			Object.Destroy(appearEffect);
		}
		/// <summary>
		/// Drops the creature from 800 units above the tile over 0.6 s with easeInQuad, then plays
		/// the appear effect; the tile position is initialised only after the effect is destroyed.
		/// </summary>
		public IEnumerator ProduceAppearChallengeTowerCreature(CreatureActivatior target, int tileId) {
			Tile moveTile = GameHandler.data.GetTileInfo(tileId);
			float directionTime = 0.6f;
			target.transform.position = new Vector3(moveTile.transform.position.x, moveTile.transform.position.y + 800.0f, moveTile.transform.position.z);
			iTween.MoveTo(target.gameObject,
						  iTween.Hash("position", target.GetCreaturePosition(),
									  "easeType", "easeInQuad",
									  "time", directionTime
						  ));
			yield return new WaitForSeconds(directionTime);

			GameObject appearEffect = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_appear_01.prefab");
			Util.Layer.SetSortingLayer(appearEffect, "EffectUpper");
			appearEffect.transform.position = moveTile.transform.position;
			appearEffect.transform.parent = this._dropObjectRoot;
			yield return new WaitForSeconds(creatureValue._stoneDestroyDelay);
			Object.Destroy(appearEffect);
			StartCoroutine(target.InitPosition(tileId));
		}
		/// <summary>
		/// Shows a divided creature at full alpha and sends it from the big boss position (the
		/// first saved tile index of the divide data) to its own tile in 0.1 s, then initialises
		/// its tile position after 0.2 s.
		/// </summary>
		public IEnumerator ProduceAppearDivideCreature(CreatureActivatior target, int tileId) {
			CreatureAlphaControl creatureAlpha = target.GetCreatureAlphaControl();
			creatureAlpha.SetAllRenderAlpha(1.0f);
			target.GetAttackArrow().SetArrowAlpha(1.0f);
			Vector3 bigBossTilePosition = GameHandler.data.GetBigBossTilePos(GameHandler.data.bigBossDivideSaveData._tileIndex[0]);
			target.transform.position = bigBossTilePosition;
			Vector3 targetTilePosition = target.GetCreaturePosition(tileId);
			iTween.MoveTo(target.gameObject,
						  iTween.Hash("position", targetTilePosition,
									  "easeType", "easeOutQuad",
									  "time", 0.1f
						  ));
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(target.InitPosition(tileId));
		}
		/// <summary>
		/// Death effect for a creature that may revive. After _stoneAppearTime it shows a treasure
		/// effect when a big boss or normal NPC yields gold, then fades the creature out over
		/// _appearTime. With the revive ability, the fade completion calls Revive.
		/// </summary>
		public IEnumerator ProduceDieForRevive(CreatureActivatior target) {
			GameObject appearEffect = null;
			Vector3 pos = target.transform.position;
			appearEffect = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_appear_01.prefab", pos);
			if (target.IsBigBoss()) {
				appearEffect.transform.localScale = creatureValue._bigBossScale;
			}
			Util.Layer.SetSortingLayer(appearEffect, "EffectUpper");
			yield return new WaitForSeconds(creatureValue._stoneAppearTime);

			CreatureActivatior targetActivation = target.GetComponent<CreatureActivatior>();
			bool isShowMeTheMoney = false;
			GameObject moneyEffect = null;
			if (targetActivation.IsBigBoss() || targetActivation.GetCreatureGameData().creatureType == CreatureType.NormalNPC) {
				if (targetActivation.AcquireGold() > 0) {
					isShowMeTheMoney = true;
				}
			}
			if (isShowMeTheMoney) {
				moneyEffect = ResourceLoader.CreatePrefab("EffectCombat/", "eff_get_treasure_01.prefab", target.transform.position);
				Util.Layer.SetSortingLayer(moneyEffect, "EffectUpper");
			}

			CreatureAlphaControl alphaControl = target.GetCreatureAlphaControl();
			alphaControl.processTime = creatureValue._appearTime;
			alphaControl.startAlpha = 1.0f;
			alphaControl.endAlpha = 0.0f;
			if (target.IsReviveAbility()) {
				alphaControl.SetOnCompleteFunc(new CreatureAlphaControl.OnCompleteDirect(target.Revive));
			}
			alphaControl.StartAlphaControl();
			target.GetAttackArrow().SetArrowAlpha(0.0f);
			yield return new WaitForSeconds(creatureValue._stoneDestroyDelay);
			Object.Destroy(appearEffect);
			Object.Destroy(moneyEffect);
		}
		/// <summary>
		/// Starts the disappear sequence, then the drop sequence _dieStep01Time later. The
		/// coroutine itself lasts _dieStep01Time + _dieStep02Time, so a caller that yields on it
		/// waits that long while both sequences may still be running.
		/// </summary>
		public IEnumerator ProduceDie(CreatureActivatior target) {
			StartCoroutine(this.ProduceDieDisappearCoroutine(target));
			yield return new WaitForSeconds(creatureValue._dieStep01Time);
			StartCoroutine(this.ProduceDieDropCoroutine(target));
			yield return new WaitForSeconds(creatureValue._dieStep02Time);
		}
		/// <summary>
		/// Same fade-out as ProduceDieForRevive without revive handling; no treasure effect is
		/// shown in ChallengeTower regions.
		/// </summary>
		private IEnumerator ProduceDieDisappearCoroutine(CreatureActivatior target) {
			Vector3 pos = target.transform.position;
			GameObject appearEffect = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_appear_01.prefab", pos);
			Util.Layer.SetSortingLayer(appearEffect, "EffectUpper");
			if (target.IsBigBoss()) {
				appearEffect.transform.localScale = creatureValue._bigBossScale;
			}
			yield return new WaitForSeconds(creatureValue._stoneAppearTime);

			GameObject moneyEffect = null;
			if (GameHandler.data.regionType != RegionType.ChallengeTower) {
				CreatureActivatior targetActivation = target.GetComponent<CreatureActivatior>();
				if (targetActivation.IsBigBoss() || targetActivation.GetCreatureGameData().creatureType == CreatureType.NormalNPC) {
					if (targetActivation.AcquireGold() > 0) {
						moneyEffect = ResourceLoader.CreatePrefab("EffectCombat/", "eff_get_treasure_01.prefab", target.transform.position);
						Util.Layer.SetSortingLayer(moneyEffect, "EffectUpper");
					}
				}
			}

			CreatureAlphaControl alphaControl = target.GetCreatureAlphaControl();
			alphaControl.processTime = creatureValue._appearTime;
			alphaControl.startAlpha = 1.0f;
			alphaControl.endAlpha = 0.0f;
			alphaControl.StartAlphaControl();
			target.GetAttackArrow().SetArrowAlpha(0.0f);
			yield return new WaitForSeconds(creatureValue._stoneDestroyDelay);
			Object.Destroy(appearEffect);
			Object.Destroy(moneyEffect);
		}
		/// <summary>
		/// With a drop (_tableIndex not -1), the drop prefab appears with a sound and waits out its
		/// animation. It then flies to _stoneMoveTarget while shrinking to 0.2 scale, triggers the
		/// bag acquire UI and hides the creature. If the drop prefab fails to load, the creature is
		/// left active. Without a drop, it waits for the fade and effect cleanup and hides the
		/// creature unless it can revive.
		/// </summary>
		private IEnumerator ProduceDieDropCoroutine(CreatureActivatior target) {
			DungeonDropData dropData = target.GetDungeonDropData();
			if (dropData._tableIndex != -1) {
				string dropObjName = string.Empty;
				if (dropData._itemtype == ItemType.Creature) {
					dropObjName = TableCreature.GetDropImgName(dropData._tableIndex);
				}
				else if (dropData._itemtype == ItemType.CreatureItem) {
					dropObjName = TableCreatureItem.GetItemDropImgName(dropData._tableIndex);
				}
				Vector3 pos = target.transform.position;
				GameObject dropGObject = ResourceLoader.CreatePrefab("DungeonCommon/", dropObjName + ".prefab", pos);
				if (dropGObject != null) {
					Util.Layer.SetSortingLayer(dropGObject, "CreatureDropped");
					Util.SOUND.PlaySound(this._audioSource, this._creatureDropSound, true);
					yield return new WaitForSeconds(creatureValue._stoneAppearTime + creatureValue._stoneAnimationTime);

					iTween.MoveTo(dropGObject,
								  iTween.Hash("position", creatureValue._stoneMoveTarget,
											  "easeType", "linear",
											  "time", creatureValue._stoneMoveTime
								  ));
					iTween.ScaleTo(dropGObject,
								   iTween.Hash("scale", new Vector3(0.2f, 0.2f, 0.2f),
											   "easeType", "linear",
											   "time", creatureValue._stoneMoveTime
								   ));
					yield return new WaitForSeconds(creatureValue._stoneMoveTime);
					Object.Destroy(dropGObject);
					GameHandler.dungeonUI.RunAcquireDirection(ResDirectionType.Bag);
					target.gameObject.SetActive(false);
				}
			}
			else {
				yield return new WaitForSeconds(creatureValue._appearAlphaTime + creatureValue._dieEffectDestroyTime);
				if (!target.IsReviveAbility()) {
					target.gameObject.SetActive(false);
				}
			}
		}
		/// <summary>
		/// Stores the die state first, then runs the divide presentation.
		/// </summary>
		public void ProduceDivideBigBoss(CreatureActivatior target, DieState diestate) {
			target.dieState = diestate;
			StartCoroutine(this.ProduceDivideBigBossCoroutine(target));
		}
		/// <summary>
		/// Timeline: scale to 1 (0.2 s), pulse to 1.5 (0.1 s), then scale back to 1 while the
		/// appear effect starts. The boss fades out over _appearTime, the divided creatures spawn
		/// and the boss is hidden. The effect is removed 0.4 s + _stoneAppearDelay after the start.
		/// </summary>
		private IEnumerator ProduceDivideBigBossCoroutine(CreatureActivatior bigBoss) {
			float scaleOutTime = 0.2f;
			float scaleInTime = 0.1f;
			iTween.ScaleTo(bigBoss.gameObject,
						   iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f),
									   "easeType", "easeInQuad",
									   "time", scaleOutTime
						   ));
			yield return new WaitForSeconds(scaleOutTime);
			iTween.ScaleTo(bigBoss.gameObject,
						   iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f),
									   "easeType", "easeOutQuad",
									   "time", scaleInTime
						   ));
			yield return new WaitForSeconds(scaleInTime);
			iTween.ScaleTo(bigBoss.gameObject,
						   iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f),
									   "easeType", "easeInQuad",
									   "time", scaleOutTime
						   ));

			Vector3 pos = bigBoss.transform.position;
			GameObject appearEffect = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_appear_01.prefab", pos);
			Util.Layer.SetSortingLayer(appearEffect, "EffectUpper");
			// Only a BigBossNPC gets the enlarged effect scale.
			if (bigBoss.GetCreatureGameData().creatureType == CreatureType.BigBossNPC) {
				appearEffect.transform.localScale = creatureValue._bigBossScale;
			}
			yield return new WaitForSeconds(scaleInTime);

			CreatureAlphaControl alphaControl = bigBoss.GetCreatureAlphaControl();
			alphaControl.processTime = creatureValue._appearTime;
			alphaControl.startAlpha = 1.0f;
			alphaControl.endAlpha = 0.0f;
			alphaControl.StartAlphaControl();
			bigBoss.GetAttackArrow().SetArrowAlpha(0.0f);
			yield return new WaitForSeconds(creatureValue._appearTime);

			GameHandler.creature.CreateDivideCreature(4, 110016001);
			bigBoss.gameObject.SetActive(false);
			yield return new WaitForSeconds(creatureValue._stoneAppearDelay - creatureValue._appearTime);
			Object.Destroy(appearEffect);
		}
		/// <summary>
		/// Prints the heal number and applies the recovery-increase ability, then calls the
		/// callback at once in the same frame.
		/// </summary>
		public void ProduceHealing(CreatureActivatior target, int resultHeal, DirectionHandler.OnCompleteHeal onCompleteHealFunc = null) {
			GameHandler.damage.PrintHealing(target.transform.position, resultHeal);
			GameHandler.abilityhandler.UseAbility(target, null, AbilityType.RecoveryIncrease, resultHeal);
			if (onCompleteHealFunc != null) {
				onCompleteHealFunc();
			}
		}
		public void ProduceSkillEnergy(CreatureActivatior target, int resultSkillEnergy) {
			GameHandler.damage.PrintSkillChargedValue(target.transform.position, resultSkillEnergy, null);
		}
		/// <summary>
		/// Brings a creature back on screen. It optionally moves the creature to its formation
		/// tile, plays the revive effect, reactivates its objects and fades it from 0 to 1 over
		/// _dieProcessTime. StopAlphaControl comes first so an unfinished fade-out does not compete
		/// with the fade-in.
		/// </summary>
		public void ProduceReviveCreature(CreatureActivatior creatureAct, string effectName, EffectType effectType, bool isResetPos = false) {
			if (isResetPos) {
				int tileId = StorageDungeon.GetTileIndexByFormation(creatureAct.GetCreatureGameData().formation, creatureAct.GetCreatureGameData().teamSide);
				creatureAct.Move(tileId, false);
			}
			ShowCreatureEffect(effectName, creatureAct, effectType, true, 0.0f);
			creatureAct.gameObject.SetActive(true);
			creatureAct.GetJumpTransform().gameObject.SetActive(true);
			creatureAct.GetCreatureAlphaControl().gameObject.SetActive(true);
			creatureAct.GetCreatureAlphaControl().StopAlphaControl();
			creatureAct.GetCreatureAlphaControl().processTime = creatureValue._dieProcessTime;
			creatureAct.GetCreatureAlphaControl().startAlpha = 0.0f;
			creatureAct.GetCreatureAlphaControl().endAlpha = 1.0f;
			creatureAct.StartPuppetAnimation();
			creatureAct.GetCreatureAlphaControl().StartAlphaControl();
			creatureAct.GetAttackArrow().SetArrowAlpha(1.0f);
		}
		/// <summary>
		/// The object must carry a CreatureAlphaControl; it fades in while shaking horizontally by
		/// 10 for the same _dungeonObjectCreateWaitTime.
		/// </summary>
		public void ProduceAppearDungeonObject(GameObject dungeonObject) {
			CreatureAlphaControl alphaControl = dungeonObject.GetComponent<CreatureAlphaControl>();
			alphaControl.processTime = dungeonValue._dungeonObjectCreateWaitTime;
			alphaControl.startAlpha = 0.0f;
			alphaControl.endAlpha = 1.0f;
			alphaControl.StartAlphaControl();
			iTween.ShakePosition(dungeonObject,
								 iTween.Hash("x", 10.0f,
											 "time", dungeonValue._dungeonObjectCreateWaitTime
								 ));
		}
		/// <summary>
		/// Makes every blue creature hop in place _areaJumpCount times, one hop per
		/// _jumpUpDownTime, skipping creatures with 0 HP. Its length equals the scroll wait in
		/// ProduceMoveArea.
		/// </summary>
		public IEnumerator ProduceJumpArea() {
			for (int i = 0 ; i < dungeonValue._areaJumpCount ; i++) {
				foreach (CreatureActivatior playerCreature in GameHandler.data.blueTeamCreatures) {
					if (playerCreature.GetCreatureHp() == 0) {
						continue;
					}
					this.ProduceJump(playerCreature, -1);
				}
				yield return new WaitForSeconds(this._jumpUpDownTime);
			}
		}
		/// <summary>
		/// Area transition. It hides the top UI and portraits, shows the next-area or boss-warning
		/// banner, fades out the tile grid, resumes the scroll tweens and slides the walls out to x
		/// ±700. After _jumpUpDownTime × _areaJumpCount it pauses scrolling, brings the walls back
		/// to ±300 and fades the grid in.
		/// </summary>
		public IEnumerator ProduceMoveArea() {
			GameHandler.dungeonUI.RunAcquireDirection(ResDirectionType.Area);
			GameHandler.dungeonUI.ShowTopUI(false, uiValue._setTopUITweenTime);
			GameHandler.dungeonUI.ShowPortraits(false, uiValue._setTopUITweenTime);

			if (GameHandler.data.isLastArea) {
				ShowAnimationText(AnimTextType.BossAreaWarning);// Text - ("보스 - 다음 층 경고");
			}
			else {
				ShowAnimationText(AnimTextType.NextArea);// Text - ("다음 층");
			}

			GameHandler.dungeon.FadeOutTileGrid();
			foreach (GameObject scrollObject in this._mapScrollObjects) {
				iTween.Resume(scrollObject);
			}
			iTween.MoveTo(this._mapWallLeftObject,
						  iTween.Hash("x", -700.0f,
									  "easeType", "easeInQuad",
									  "time", dungeonValue._wallMoveTime
						  ));
			iTween.MoveTo(this._mapWallRightObject,
						  iTween.Hash("x", 700.0f,
									  "easeType", "easeInQuad",
									  "time", dungeonValue._wallMoveTime
						  ));
			yield return new WaitForSeconds(this._jumpUpDownTime * dungeonValue._areaJumpCount);
			foreach (GameObject scrollObject in this._mapScrollObjects) {
				iTween.Pause(scrollObject);
			}

			iTween.MoveTo(this._mapWallLeftObject,
						  iTween.Hash("x", -300.0f,
									  "easeType", "easeOutQuad",
									  "time", dungeonValue._wallMoveTime
						  ));
			iTween.MoveTo(this._mapWallRightObject,
						  iTween.Hash("x", 300.0f,
									  "easeType", "easeOutQuad",
									  "time", dungeonValue._wallMoveTime
						  ));
			GameHandler.dungeon.FadeInTileGrid();
			// Waits out the rest of the banner time; a 2.5 s banner and 3 hops of 0.6 s leave 0.7
			// s. If the hops take longer, there is no extra wait.
			float waitTime = textValue._bossWarningTextTime - this._jumpUpDownTime * dungeonValue._areaJumpCount;
			if (waitTime > 0) {
				yield return new WaitForSeconds(waitTime);
			}

			this.OnCompleteMoveScrollTile();
			yield return null;
		}
		private void OnCompleteMoveBaseTile() {
			this._tileSpritesBaseRoot.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		}
		private void OnCompleteMoveScrollTile() {
			if (this._onCompleteMoveAreaFunc != null) {
				this._onCompleteMoveAreaFunc();
			}
		}
		/// <summary>
		/// ChallengeTower variant without scrolling or walls: shows the banner, waits its full
		/// _bossWarningTextTime and fires the move-area callback.
		/// </summary>
		public IEnumerator ProduceGoNextAreaForChallengeTower() {
			GameHandler.dungeonUI.RunAcquireDirection(ResDirectionType.Area);
			GameHandler.dungeonUI.ShowTopUI(false, uiValue._setTopUITweenTime);
			GameHandler.dungeonUI.ShowPortraits(false, uiValue._setTopUITweenTime);

			if (GameHandler.data.isLastArea) {
				ShowAnimationText(AnimTextType.BossAreaWarning);// Text - ("보스 - 다음 층 경고");
			}
			else {
				ShowAnimationText(AnimTextType.NextArea);// Text - ("다음 층");
			}
			yield return new WaitForSeconds(textValue._bossWarningTextTime);

			if (this._onCompleteMoveAreaFunc != null) {
				this._onCompleteMoveAreaFunc();
			}
		}
		public IEnumerator ProduceAppearDropBox() {
			yield return null;
		}
		/// <summary>
		/// Runs once per flag reset. It scales the boss in three queued steps and fires
		/// _onCompleteBigBossApeear when the last one ends. With appear time T and delay D: to
		/// localScale × _bigBossScale over T after D, to 0.8 of that over 0.3 s after D + T, then
		/// to twice the original localScale over 0.3 s after D + T + 0.3. Only x and y are scaled.
		/// </summary>
		public void ProduceBigbossAppear(CreatureActivatior bigBoss) {
			if (this._isCompleteBossApeear) {
				return;
			}
			this._isCompleteBossApeear = true;
			GameHandler.dungeonUI.HideBigBossPortrait(false, 0.0f);

			float duration = this.creatureValue._bigBossAppearTime;
			float delay = this.creatureValue._bigBossAppearDlay;
			Vector3 startScale = bigBoss.transform.localScale;
			startScale.x *= this.creatureValue._bigBossScale.x;
			startScale.y *= this.creatureValue._bigBossScale.y;
			for (int i = 0 ; i < 3 ; ++i) {
				iTween.ScaleTo(bigBoss.gameObject,
							   iTween.Hash("x", startScale.x,
										   "y", startScale.y,
										   "easeType", "linear",
										   "time", duration,
										   "delay", delay,
										   "islocal", true
							   ));
				if (i == 0) {
					duration = 0.3f;
					delay += this.creatureValue._bigBossAppearTime;
					startScale.x *= 0.8f;
					startScale.y *= 0.8f;
				}
				else if (i == 1) {
					duration = 0.3f;
					delay += duration;
					startScale = bigBoss.transform.localScale;
					startScale.x *= 2.0f;
					startScale.y *= 2.0f;
				}
			}
			// A value tween lasting duration + delay (D + T + 0.6 after the loop) is only a timer
			// that ends with the last scale step; with T 0.5 and D 0.2 the callback fires at 1.3
			// s.
			iTween.ValueTo(base.gameObject,
						   iTween.Hash("from", 0.0f,
									   "to", duration + delay,
									   "time", duration + delay,
									   "onupdate", "OnUpateProduceBigBossAppear",
									   "OnComplete", "OnCompleteProduceBigBossAppear",
									   "OnCompleteTarget", base.gameObject
						   ));
			ProduceShakeCamera(CameraShakeType.BigBossAppear);
		}
		private void OnUpateProduceBigBossAppear() {
		}
		private void OnCompleteProduceBigBossAppear() {
			if (this._onCompleteBigBossApeear != null) {
				this._onCompleteBigBossApeear();
			}
		}
		/// <summary>
		/// Glides the current-tile mark to a position over _aiPreDelayTime; the tween is named so
		/// StopProducePreviousTileMarkForAI can cancel it.
		/// </summary>
		public void ProducePreviousTileMarkForAI(Vector3 position) {
			iTween.MoveTo(this._currentTileMark,
						  iTween.Hash("name", "ProducePreviousTileMarkForAI",
							          "position", position,
									  "time", this.combatValue._aiPreDelayTime,
									  "OnCompleteTarget", this._currentTileMark
						  ));
		}
		public void StopProducePreviousTileMarkForAI() {
			iTween.StopByName(this._currentTileMark, "ProducePreviousTileMarkForAI");
		}
		public void ProduceWin() {
			StartCoroutine(ProduceWinCoroutine());
		}
		/// <summary>
		/// The CombatBigboss tutorial dungeon goes straight to the contents scene. Otherwise a
		/// region-specific banner shows. Raid shows none and skips UpdateGainData, and other
		/// non-PvP, non-arena regions update gain data first. Every remaining case opens the result
		/// after _dungeonClearTextTime.
		/// </summary>
		public IEnumerator ProduceWinCoroutine() {
			TutorialNo tutorialNo = TableDungeon.GetGameTutorialNo(GameHandler.data._currentDungeonNo);
			if (tutorialNo == TutorialNo.CombatBigboss) {
				GameHandler.dungeonUI.GotoContentsScene();
				yield break;
			}
			if (GameHandler.data.regionType  == RegionType.BattleField) {
				ShowAnimationText(AnimTextType.WinPvP);
			}
			else if (GameHandler.data.regionType == RegionType.ChallengeArena) {
				ShowAnimationText(AnimTextType.ChallengeArenaClear);
			}
			else {
				if (GameHandler.data.regionType == RegionType.Raid) {
				}
				else {
					GameHandler.data.UpdateGainData();
					ShowAnimationText(AnimTextType.ClearDungeon);
				}
			}
			yield return new WaitForSeconds(textValue._dungeonClearTextTime);
			GameHandler.dungeonUI.OpenResult();
		}
		/// <summary>
		/// Raid skips both banner and wait and opens the result at once. Outside BattleField, a
		/// ChallengeArenaTurnOver result shows the time-over banner instead of the plain defeat
		/// banner.
		/// </summary>
		public IEnumerator ProduceDefeatCoroutine() {
			if (GameHandler.data.regionType != RegionType.Raid) {
				if (GameHandler.data.regionType == RegionType.BattleField) {
					ShowAnimationText(AnimTextType.LosePvP);
				}
				else if (GameHandler.data.resultState == ResultState.ChallengeArenaTurnOver) {
					ShowAnimationText(AnimTextType.ChallengeArenaTimeOver);
				}
				else {
					ShowAnimationText(AnimTextType.Defeat);
				}
				yield return new WaitForSeconds(textValue._dungeonClearTextTime);
			}
			GameHandler.dungeonUI.OpenResult();
		}
		/// <summary>
		/// The CombatBigboss tutorial waits another 5 s and goes to the contents scene instead of
		/// opening the result.
		/// </summary>
		public IEnumerator ProduceDrawCoroutine() {
			ShowAnimationText(AnimTextType.DrawPvP);
			yield return new WaitForSeconds(textValue._dungeonClearTextTime);
			TutorialNo tutorialNo = TableDungeon.GetGameTutorialNo(GameHandler.data._currentDungeonNo);
			if (tutorialNo == TutorialNo.CombatBigboss) {
				yield return new WaitForSeconds(5.0f);
				GameHandler.dungeonUI.GotoContentsScene();
			}
			else {
				GameHandler.dungeonUI.OpenResult();
			}
		}
		public IEnumerator ProduceGiveupCoroutine() {
			ShowAnimationText(AnimTextType.GiveUp);// Text - ("패배 1~2");
			yield return new WaitForSeconds(textValue._dungeonClearTextTime);
			GameHandler.dungeonUI.OpenResult();
		}
		/// <summary>
		/// Resets the star and death counters and saves before reviving. isContinueGameByAllDie
		/// stays true until RevivePlayerCreatureCoroutine finishes, which keeps OnCompleteJump from
		/// replaying the boss appearance while enemies jump back.
		/// </summary>
		public void ContinueGameByGEM() {
			GameHandler.data.isContinueGameByAllDie = true;
			GameHandler.data.starAcivementCount = 3;
			GameHandler.data.deadCreatureCount = 0;
			GameHandler.data.UpdateSaveCashingData();
			this.RevivePlayerCreature();
		}
		public void RevivePlayerCreature() {
			StartCoroutine(RevivePlayerCreatureCoroutine());
		}
		/// <summary>
		/// Restores the board after a continue. It clears objects, drops and effects, re-enables
		/// banner rendering, jumps each enemy back one at a time and rebuilds the friend creature.
		/// It then revives and resets each player creature, refills HP, reapplies team skills and
		/// dungeon objects, and hands the turn to the blue team. Each step waits for its
		/// presentation before the next starts.
		/// </summary>
		private IEnumerator RevivePlayerCreatureCoroutine() {
			GameHandler.dungeonUI.StartGameShowUICoroutine(GameHandler.direction.uiValue._setTopUITweenTime);

			GameHandler.dungeon.DestroyDungeonObjects();
			this.DestroyDropObjects();
			this.DestroyAllEffect();
			GameHandler.damage.HideExpectCombatDataFont();
			this.EnableDungeonTextRoot(true);
			// 적
			int tileId = -1;
			for (int i = 0 ; i < GameHandler.data.redTeamCreatures.Count ; i++) {
				// A big boss returns to the first B-team spawn point of the current area; other
				// enemies go to their formation tile.
				if (GameHandler.data.redTeamCreatures[i].IsBigBoss()) {
					int spawnPointNo = TableArea.GetSpawnPointNo(GameHandler.data.GetcurrentAreaNo());
					List<int> tileIndexes= TableCreatureSpawnPoint.GetBTeamSpawnPointList(spawnPointNo);
					tileId = tileIndexes[0];
				} 
				else {
					tileId = StorageDungeon.GetTileIndexByFormation(GameHandler.data.redTeamCreatures[i].GetCreatureGameData().formation, GameHandler.data.redTeamCreatures[i].GetCreatureGameData().teamSide);
				}
				this.ProduceJump(GameHandler.data.redTeamCreatures[i], tileId);
				yield return new WaitForSeconds(_jumpUpDownTime);
			}
			// Extra pause after the last enemy jump so its landing finishes.
			yield return new WaitForSeconds(this._jumpUpDownTime + 0.25f);
			// 프랜드
			Formation friendFormation = Formation.None;
			int friendTileIndex = -1;
			// The friend is removed from the list inside the foreach only right before break, so
			// the enumerator is not advanced after the change.
			foreach (CreatureActivatior player in GameHandler.data.blueTeamCreatures) {
				if (player.GetCreatureGameData().creatureType == CreatureType.Friend) {
					friendFormation = player.GetCreatureGameData().formation;
					friendTileIndex = player.GetCreatureGameData().tileIndexArray[0];
					Object.Destroy(player.gameObject);
					GameHandler.data.blueTeamCreatures.Remove(player);
					break;
				}
			}

			// The friend is recreated from the current formation deck, and the list is re-sorted
			// by formation so iteration order follows formation. If the deck has no creature in
			// that slot, the portrait is cleared instead.
			if (friendFormation != Formation.None) {
				CreatureData creatureData = FormationDeck.current.GetCreatureData(friendFormation);
				if (creatureData != null) {
					CreatureActivatior prevCreature = GameHandler.creature.CreatePrevCreatureForFreind(creatureData, friendTileIndex, friendFormation, TeamEnum.BlueTeam);
					prevCreature.DieForReconnect();
					GameHandler.data.blueTeamCreatures.Sort((CreatureActivatior creature01, CreatureActivatior creature02) => 
						{
							return creature01.GetCreatureGameData().formation.CompareTo(creature02.GetCreatureGameData().formation);
						}
					);
				}
				else {
					GameHandler.dungeonUI.userPortraits[(int)friendFormation].SetPortrait(null);
				}
			}
			// 플레이어
			for (int i = 0 ; i < GameHandler.data.blueTeamCreatures.Count ; i++) {
				// ProduceReviveCreature starts the fade. After _dieProcessTime the fade is stopped
				// and alpha forced to 1, then the die and situation states, tile, abilities, HP
				// gauge and personal skills are reset.
				this.ProduceReviveCreature(GameHandler.data.blueTeamCreatures[i], "eff_ability_revive_01", EffectType.Normal, true);
				yield return new WaitForSeconds(creatureValue._dieProcessTime);
				GameHandler.data.blueTeamCreatures[i].gameObject.SetActive(true);
				GameHandler.data.blueTeamCreatures[i].GetJumpTransform().gameObject.SetActive(true);
				GameHandler.data.blueTeamCreatures[i].GetCreatureAlphaControl().gameObject.SetActive(true);

				GameHandler.data.blueTeamCreatures[i].GetCreatureAlphaControl().StopAlphaControl();
				GameHandler.data.blueTeamCreatures[i].GetCreatureAlphaControl().SetAllRenderAlpha(1.0f);
				GameHandler.data.blueTeamCreatures[i].GetAttackArrow().StopArrowAlpha(1.0f);

				GameHandler.data.blueTeamCreatures[i].dieState = DieState.None;
				GameHandler.data.blueTeamCreatures[i].situation = Situation.None;

				tileId = StorageDungeon.GetTileIndexByFormation(GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().formation, GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().teamSide);
				GameHandler.data.blueTeamCreatures[i].Move(tileId, false);
				GameHandler.data.blueTeamCreatures[i].GetCreatureskill().SetPortraitState(false);
				GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().creaturedata.ability.SetEnableAllAbility(GameHandler.data.blueTeamCreatures[i]);
				GameHandler.data.blueTeamCreatures[i].GetAbilityIcon().SetAbilityIconState_ALL(true);

				GameHandler.data.blueTeamCreatures[i].SetActiveHPGauge(true);
				GameHandler.data.blueTeamCreatures[i].GetCreatureskill().UseLeaderSkill();
				GameHandler.data.blueTeamCreatures[i].GetCreatureskill().UseGuildAbilitySkill();
			}
			yield return new WaitForSeconds(0.25f);
			// HP 회복
			for (int i = 0 ; i < GameHandler.data.blueTeamCreatures.Count ; i++) {
				GameHandler.data.blueTeamCreatures[i].IncreaseHP(GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().maxHP);
				GameHandler.data.blueTeamCreatures[i].SyncHPGauge();
				yield return new WaitForSeconds(0.25f);
			}

			CreatureSkill.UseLeaderSkillForTeam(TeamEnum.BlueTeam);
			CreatureSkill.UseGuildAbilitySkillMyTeam();

			yield return new WaitForSeconds(1.0f);

			// Waits 70% of the returned reverse elemental skill time, then the preparation time,
			// before spawning construct and consumable objects.
			float waitTime = GameHandler.dungeon.UseDungeonReverseElementalSkill(-1);
			yield return new WaitForSeconds(waitTime * 0.7f);
			yield return new WaitForSeconds(dungeonValue._dungeonObjectCreatePrepareTime);
			GameHandler.dungeon.CreateConstructObject();
			GameHandler.dungeon.CreateConsumableObject();

			yield return new WaitForSeconds(GameHandler.direction.dungeonValue._dungeonObjectCreateWaitTime);

			// Resets the turn to the blue team in tile selection with no result and no dead NPCs,
			// and saves before the player-turn banner.
			GameHandler.data.currentTeam = TeamEnum.BlueTeam;
			GameHandler.data.combatState = CombatState.SelectTile;
			GameHandler.data.combatStatePrev = CombatState.None;
			GameHandler.data.isContinueGameByAllDie = false;
			GameHandler.data.resultState = ResultState.None;
			GameHandler.data.deadNpcCreatures.Clear();

			GameHandler.data.UpdateSaveCashingData();

			ShowAnimationText(AnimTextType.PlayerTurn);
			yield return new WaitForSeconds(textValue._setTeamTurnTextTime);
			// After the banner time, ChallengeTower restarts its timer and AI mode starts the AI.
			if (GameHandler.data.regionType == RegionType.ChallengeTower && this._reStartTimer != null) {
				_reStartTimer();
			}
			if (GameHandler.data.isPlayerAIMode && this._aiProcessDelegate != null) {
				this._aiProcessDelegate();
			}
		}
		/// <summary>
		/// Spawns attackCount hit effects along the line from attacker to target,
		/// _underAttackEffectDelay apart. The fraction starts at 0.7 and rises by 0.1 per hit, so
		/// attacker (0,0) and target (100,0) give x 70, 80, 90, and from the fourth hit on it is at
		/// or past the target. With no attacker, each effect sits on the target and is parented by
		/// the current team. A failed prefab is skipped without waiting or advancing the fraction.
		/// </summary>
		public IEnumerator ProduceUnderAttackEffect(string effectName, CreatureActivatior attacker, CreatureActivatior target, int attackCount) {
			float gap = 0.7f;
			Vector3 pos = Vector3.zero;
			GameObject effectObject = null;
			for (int i = 0 ; i < attackCount ; i++) {
				if (null != attacker) {
					pos = GetUnderAttackEffectPosition(attacker.gameObject, target.gameObject, gap);
				}
				else {
					pos = target.transform.position;
				}

				effectObject = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(effectName, ".prefab"), pos);
				if (null == effectObject) {
					Debug.Log("ProduceUnderAttackEffect() : effectObject is null - effectName = " + effectName);
					continue;
				}

				Util.Layer.SetSortingLayer(effectObject, "EffectUpper");
				SetEffectParentByTeam(effectObject, attacker);
				yield return new WaitForSeconds(effectValue._underAttackEffectDelay);
				gap += 0.1f;
			}
		}
		/// <summary>
		/// Caches both cameras, turns off their blur components and records their starting
		/// orthographic sizes as the zoom baseline. The combo background is reparented under the UI
		/// camera so it moves with that camera.
		/// </summary>
		private void InitializeDirectionCamera() {
			this._mainCamera = Camera.main;
			if (null != this._mainCamera) {
				this._mainCameraGObject = this._mainCamera.gameObject;
				this._mainCamera_blurEffect = this._mainCamera.GetComponent<BlurEffectForCreatures>();
				this._mainCamera_blurEffect.enabled = false;
			}

			this._creatureUICamera = GameObject.Find("UI Root").transform.FindChild("CreatureUICamera").GetComponent<Camera>();
			if (null != this._creatureUICamera) {
				this._uiCameraGObject = this._creatureUICamera.gameObject;
				this._uiCamera_blurEffect = this._creatureUICamera.GetComponent<BlurEffectForCreatures>();
				this._uiCamera_blurEffect.enabled = false;
			}

			this._mainCameraOrthoSize = this._mainCamera.orthographicSize;
			this._uiCameraOrthoSize = this._creatureUICamera.orthographicSize;

			GameHandler.damage.comboDirectionBgTransform.parent = this._creatureUICamera.transform;
		}
		/// <summary>
		/// Instantly restores both cameras' sizes; _isCriticalZoomIn is left unchanged.
		/// </summary>
		public void ResetCameraOrthoSize() {
			this._mainCamera.orthographicSize = this._mainCameraOrthoSize;
			this._creatureUICamera.orthographicSize = this._uiCameraOrthoSize;
		}
		public void EnableBlur(bool isEnableBlur) {
		}
		/// <summary>
		/// Resets the main camera first (unless zoomed in) so repeated shakes do not stack offsets.
		/// Preset types read amount and time from cameraValue, and Managed uses the arguments,
		/// including the loop type. Normal attack and boss appear shake vertically only. A type
		/// without a case gives a zero shake.
		/// </summary>
		public void ProduceShakeCamera(CameraShakeType type, float x=0.0f, float y=0.0f, float time=1.0f, iTween.LoopType loop = iTween.LoopType.none) {
			this.OnCompleteProduceShakeCamera();
			float shakeValueX = 0.0f;
			float shakeValueY = 0.0f;
			float shakeTime = 0.0f;
			iTween.LoopType loopType = iTween.LoopType.none;
			switch (type) {
				case CameraShakeType.NormalAttack: {
					shakeValueY = cameraValue._shakeValueForAttack;
					shakeTime = cameraValue._shakeTimeForAttack;
				}
				break;
				case CameraShakeType.CriticalAttack: {
					shakeValueX = cameraValue._shakeForCritical;
					shakeValueY = cameraValue._shakeForCritical;
					shakeTime = cameraValue._shakeTimeForCritical;
				}
				break;
				case CameraShakeType.RangeSkill: {
					shakeValueX = cameraValue._shakeForRangeSkill;
					shakeValueY = cameraValue._shakeForRangeSkill;
					shakeTime = cameraValue._shakeTimeForRangeSkill;
				}
				break;
				case CameraShakeType.BigBossAppear: {
					shakeValueY = cameraValue._shakeForBigBossAppear;
					shakeTime = cameraValue._shakeTimeForBigBossAppear;
				}
				break;
				case CameraShakeType.Managed: {
					shakeValueX = x;
					shakeValueY = y;
					shakeTime = time;
					loopType = loop;
				}
				break;
			}
			iTween.ShakePosition(UnityEngine.Camera.main.gameObject,
								 iTween.Hash("name", "ProduceShakeCamera",
											 "amount", new Vector3(shakeValueX, shakeValueY, 0),
											 "islocal", true,
											 "time", shakeTime,
											 "looptype", loopType,
											 "oncomplete", "OnCompleteProduceShakeCamera",
											 "oncompletetarget", base.gameObject
								 ));
		}
		/// <summary>
		/// Skipped while zoomed in, because the camera is panned to the attacker and zeroing it
		/// would undo that pan.
		/// </summary>
		private void OnCompleteProduceShakeCamera() {
			if (this._isCriticalZoomIn) {
				return;
			}

			UnityEngine.Camera.main.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		/// <summary>
		/// Shakes any object horizontally; the boss jump variant lasts twice _shakeTime.
		/// </summary>
		public void ProduceShake(GameObject target, bool isBossJumpMove) {
			if (isBossJumpMove) {
				iTween.ShakePosition(target,
									 iTween.Hash("x", creatureValue._shakeRangeX,
												 "time", creatureValue._shakeTime * 2.0f
									 ));
			}
			else {
				iTween.ShakePosition(target,
									 iTween.Hash("x", creatureValue._shakeRangeX,
												 "time", creatureValue._shakeTime
									 ));
			}
		}
		/// <summary>
		/// Zooms both cameras by zoomRate relative to their cached base sizes, pans to the attacker
		/// and returns the tween time; replays get no camera work and 0. A big boss is targeted by
		/// world position, others by their first tile's local position. If already zoomed in, only
		/// the zoom level changes and the camera stays where it is.
		/// </summary>
		public float CriticalDirectionZoomIn(CreatureActivatior attacker, float zoomRate) {
			if (StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.ReplayDungeon) {
				return 0.0f;
			}
			Vector3 targetPos;
			if (attacker.IsBigBoss()) {
				targetPos = attacker.transform.position;
			}
			else {
				targetPos = GameHandler.data.GetTileInfo(attacker.GetCreatureGameData().tileIndexArray[0]).transform.localPosition;
			}
			if (this._isCriticalZoomIn) {
				this.CameraZoomIn(zoomRate, cameraValue._zoomInTime);
				this._isCriticalZoomIn = true;
				return cameraValue._zoomInTime;
			}
			this._isCriticalZoomIn = true;

			this.CameraZoomIn(zoomRate, cameraValue._zoomInTime);
			this.CameraMoveIn(targetPos, cameraValue._zoomInTime);
			return cameraValue._zoomInTime;
		}
		/// <summary>
		/// Default-rate version. When already zoomed in, it pans to the new attacker without
		/// changing the zoom; otherwise it zooms and pans.
		/// </summary>
		public float CriticalDirectionZoomIn(CreatureActivatior attacker) {
			if (StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.ReplayDungeon) {
				return 0.0f;
			}
			float zoomRate = cameraValue._zoomRate;
			Vector3 targetPos;
			if (attacker.IsBigBoss()) {
				targetPos = attacker.transform.position;
			}
			else {
				targetPos = GameHandler.data.GetTileInfo(attacker.GetCreatureGameData().tileIndexArray[0]).transform.localPosition;
			}
			if (this._isCriticalZoomIn) {
				this.CameraMoveIn(targetPos, cameraValue._zoomInTime);
				return cameraValue._zoomInTime;
			}
			this._isCriticalZoomIn = true;

			this.CameraZoomIn(zoomRate, cameraValue._zoomInTime);
			this.CameraMoveIn(targetPos, cameraValue._zoomInTime);
			return cameraValue._zoomInTime;
		}
		/// <summary>
		/// Eases both cameras back to the origin and to cameraValue._cameraOrthoSize, and returns
		/// the time; replays and an unzoomed state return 0. OnCompleteZoomOut clears the flag
		/// later, not this method.
		/// </summary>
		public float CriticalDirectionZoomOut() {
			if (StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.ReplayDungeon) {
				return 0.0f;
			}
			if (!this._isCriticalZoomIn) {
				return 0.0f;
			}

			Vector3 targetPos = new Vector3(0.0f, 0.0f);
			this.CameraZoomOut(cameraValue._zoomOutTime);
			this.CameraMoveOut(targetPos, cameraValue._zoomOutTime);
			return cameraValue._zoomOutTime;
		}
		/// <summary>
		/// Immediate variant: restores the cached sizes, clears the flag and hides the combo
		/// background; camera positions are left as they are.
		/// </summary>
		public void CriticalDirectionZoomOutDirect() {
			if (!this._isCriticalZoomIn) {
				return;
			}
			this._mainCamera.orthographicSize = this._mainCameraOrthoSize;
			this._creatureUICamera.orthographicSize = this._uiCameraOrthoSize;

			this._isCriticalZoomIn = false;

			GameHandler.damage.EnableComboDirectionBG(false);
		}
		private void CameraMoveIn(Vector3 targetPos, float time) {
			this.CameraMoveInImpl(this._mainCamera, targetPos, time);
			this.CameraMoveInImpl(this._creatureUICamera, targetPos, time);
		}
		/// <summary>
		/// Clamps the pan to ±30 on x and y, so (120, -10) becomes (30, -10), and moves in local
		/// space.
		/// </summary>
		private void CameraMoveInImpl(Camera camera, Vector3 targetPos, float time) {
			float range = 30;
			if (targetPos.x > range) {
				targetPos.x = range;
			}
			if (targetPos.x < -range) {
				targetPos.x = -range;
			}
			if (targetPos.y > range) {
				targetPos.y = range;
			}
			if (targetPos.y < -range) {
				targetPos.y = -range;
			}

			iTween.MoveTo(camera.gameObject,
						  iTween.Hash("position", targetPos,
									  "easeType", "easeInQuad",
									  "islocal", true,
									  "time", time
						  ));
		}
		private void CameraMoveOut(Vector3 targetPos, float time) {
			this.CameraMoveOutImpl(this._mainCamera, targetPos, time);
			this.CameraMoveOutImpl(this._creatureUICamera, targetPos, time);
		}
		/// <summary>
		/// Skips the tween when the camera already sits at the target x and y.
		/// </summary>
		private void CameraMoveOutImpl(Camera camera, Vector3 targetPos, float time) {
			if (camera.transform.localPosition.x == targetPos.x) {
				if (camera.transform.localPosition.y == targetPos.y) {
					return;
				}
			}
			iTween.MoveTo(camera.gameObject,
						  iTween.Hash("position", targetPos,
									  "easeType", "easeOutQuad",
									  "islocal", true,
									  "time", time
						  ));
		}
		private void CameraZoomIn(float rate, float time) {
			this.CameraZoomInImpl(this._mainCamera, rate, time, true);
			this.CameraZoomInImpl(this._creatureUICamera, rate, time, false);
		}
		private void CameraZoomOut(float time) {
			this.CameraZoomOutImpl(this._mainCamera, time, true);
			this.CameraZoomOutImpl(this._creatureUICamera, time, false);
		}
		/// <summary>
		/// Animates from the current size to base × rate; base 400 and rate 0.8 give 320, and a
		/// rate below 1 zooms in. Updates go to OnUpdateOrthoSize on the camera's own object, so
		/// that object needs a component with that method.
		/// </summary>
		private void CameraZoomInImpl(Camera camera, float rate, float time, bool isMainCamera) {
			float cameraOrthoSize = 0.0f;
			if (isMainCamera) {
				cameraOrthoSize = this._mainCameraOrthoSize;
			}
			else {
				cameraOrthoSize = this._uiCameraOrthoSize;
			}

			iTween.ValueTo(camera.gameObject,
						   iTween.Hash("from", camera.orthographicSize,
									   "to", cameraOrthoSize * rate,
									   "time", time,
									   "easeType", "easeOutQuad",
									   "onupdatetarget", camera.gameObject,
									   "onupdate", "OnUpdateOrthoSize"
						   ));
		}
		/// <summary>
		/// Does nothing when the size already equals cameraValue._cameraOrthoSize, and then no
		/// completion runs for that camera. Otherwise it animates to that value, and
		/// OnCompleteZoomOut then snaps the size to the cached base.
		/// </summary>
		private void CameraZoomOutImpl(Camera camera, float time, bool isMainCamera) {
			if (camera.orthographicSize == cameraValue._cameraOrthoSize) {
				return;
			}
			iTween.ValueTo(camera.gameObject,
						   iTween.Hash("from", camera.orthographicSize,
									   "to", cameraValue._cameraOrthoSize,
									   "time", time,
									   "easeType", "easeInQuad",
									   "onupdatetarget", camera.gameObject,
									   "onupdate", "OnUpdateOrthoSize",
									   "OnCompleteTarget", base.gameObject,
									   "OnComplete", "OnCompleteZoomOut",
									   "OnCompleteParams", camera
						   ));
		}
		/// <summary>
		/// The main camera gets the main base size and any other camera the UI base size; clearing
		/// the flag re-enables the origin reset after shakes.
		/// </summary>
		private void OnCompleteZoomOut(object cameraObject) {
			Camera camera = (Camera)cameraObject;

			if (camera == UnityEngine.Camera.main) {
				camera.orthographicSize = this._mainCameraOrthoSize;
			}
			else {
				camera.orthographicSize = this._uiCameraOrthoSize;
			}

			this._isCriticalZoomIn = false;
		}
		public void HideAllTargetMark() {
			foreach (KeyValuePair<int, Tile> tileData in GameHandler.data.tileInfos) {
				tileData.Value.EnableTargetMark(false);
			}
		}
		/// <summary>
		/// An unknown id gives a null tile, which the overload ignores when showing.
		/// </summary>
		public void ShowCurrentTileMark(int tileId, bool isActive = true) {
			Tile tile = GameHandler.data.GetTileInfo(tileId);
			this.ShowCurrentTileMark(tile, isActive);
		}
		/// <summary>
		/// If a big boss stands on the tile, the mark goes to its big boss position at full scale;
		/// otherwise it goes on the tile at half scale. Hiding moves the mark to the origin and
		/// accepts a null tile.
		/// </summary>
		public void ShowCurrentTileMark(Tile tile, bool isActive) {
			if (isActive) {
				if (null == tile) {
					return;
				}

				CreatureActivatior creature = tile._linkedCreature;
				if (null != creature) {
					if (creature.IsBigBoss()) {
						this._currentTileMark.transform.position = GameHandler.data.GetBigBossTilePos(tile._tileId);
						this._currentTileMark.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					}
					else {
						this._currentTileMark.transform.position = tile.transform.position;
						this._currentTileMark.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					}
				}
				else {
					this._currentTileMark.transform.position = tile.transform.position;
					this._currentTileMark.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				}
				this._currentTileMark.SetActive(true);
			}
			else {
				this._currentTileMark.transform.position = Vector3.zero;
				this._currentTileMark.SetActive(false);
			}
		}
		public void ShowSelectedTileMark(int tileId, bool isActive) {
			Tile tile = GameHandler.data.GetTileInfo(tileId);
			this.ShowSelectedTileMark(tile, isActive);
		}
		/// <summary>
		/// In BigBoss and RaidBoss areas, while a team other than the player's acts, the mark moves
		/// to the big boss position at full scale. If that position is exactly Vector3.zero, the
		/// mark is hidden again. Elsewhere it stays on the tile at half scale.
		/// </summary>
		public void ShowSelectedTileMark(Tile tile, bool isActive) {
			if (isActive) {
				if (null == tile) {
					return;
				}
				this._selectedCreatureMark.transform.position = tile.transform.position;
				this._selectedCreatureMark.SetActive(true);

				AreaType region = TableArea.GetType(GameHandler.data.GetcurrentAreaNo());
				if ((region == AreaType.BigBoss) || (region == AreaType.RaidBoss)) {
					if (GameHandler.data.playerTeam != GameHandler.data.currentTeam) {
						this._selectedCreatureMark.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						this._selectedCreatureMark.transform.position = GameHandler.data.GetBigBossTilePos(tile._tileId);
						if (Vector3.zero == this._selectedCreatureMark.transform.position) {
							this._selectedCreatureMark.SetActive(false);
						}
					}
					else {
						this._selectedCreatureMark.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					}
				}
				else {
					this._selectedCreatureMark.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				}
			}
			else {
				this._selectedCreatureMark.SetActive(false);
			}
		}
		/// <summary>
		/// Creates a named effect for a creature and returns it, or null when the prefab fails to
		/// load. Dust sits below the creature: 120 units for a creature with y scale 1.5 or more
		/// (which also gets 2.5 scale), 50 otherwise. Revive and heal effects attach to the
		/// creature's roots at local zero, and other types go to the team effect root.
		/// </summary>
		public GameObject ShowCreatureEffect(string effectName, CreatureActivatior target, EffectType effectType, bool isApplyBigBossScale = false, float playTime = 0.0f) {
			Vector3 pos = target.transform.position;
			if (effectType == EffectType.Dust) {
				if (target.transform.localScale.y >= 1.5f) {
					pos.y -= 120.0f;
				}
				else {
					pos.y -= 50.0f;
				}
			}

			GameObject effectObject = null;
			switch (effectType) {
			case EffectType.Dust: {
					effectObject = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(effectName, ".prefab"), pos);
					if (null == effectObject) {
						Debug.Log("ShowCreatureEffect : effectObject is null - effectName = " + effectName);
						return null;
					}
					if (target.transform.localScale.y >= 1.5f) {
						effectObject.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
					}
					Util.Layer.SetSortingLayer(effectObject, "EffectLower");
				}
				break;
			case EffectType.Revive: {
					effectObject = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(effectName, ".prefab"), target.GetEffectRootRevive());
					if (null == effectObject) {
						Debug.Log("ShowCreatureEffect : effectObject is null - effectName = " + effectName);
						return null;
					}
					effectObject.transform.localPosition = Vector3.zero;
				}
				break;
			case EffectType.HealAbility: {
					effectObject = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(effectName, ".prefab"), target.GetEffectRoot());
					if (null == effectObject) {
						Debug.Log("ShowCreatureEffect : effectObject is null - effectName = " + effectName);
						return null;
					}
					effectObject.transform.localPosition = Vector3.zero;
				}
				break;
			default:
				effectObject = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(effectName, ".prefab"), pos);
				if (null == effectObject) {
					Debug.Log("ShowCreatureEffect : effectObject is null - effectName = " + effectName);
					return null;
				}
				Util.Layer.SetSortingLayer(effectObject, "EffectUpper");
				SetEffectParentByTeam(effectObject, target);
				break;
			}

			if (isApplyBigBossScale && target.IsBigBoss()) {
				effectObject.transform.localScale = GameHandler.direction.creatureValue._bigBossScale;
			}
			// A value tween acts as a timer whose completion destroys the effect passed in
			// OnCompleteParams after playTime seconds.
			if (playTime > 0.0f) {
				iTween.ValueTo(base.gameObject,
							   iTween.Hash("from", 0.0f,
										   "to", playTime,
										   "time", playTime,
										   "onupdate", "OnUpateShowEffect",
										   "OnComplete", "OnCompelteShowEffect",
										   "OnCompleteTarget", base.gameObject,
										   "OnCompleteParams", effectObject
							   ));
			}
			return effectObject;
		}
		private void OnUpdateShowEffect() {
		}
		private void OnCompelteShowEffect(object effect) {
			Object.Destroy((GameObject)effect);
		}
		/// <summary>
		/// Picks how long the banner stays before auto-hiding. Types without a case, such as
		/// ChallengeArenaClear, get 0; end-of-game banners are never auto-hidden anyway.
		/// </summary>
		public void ShowAnimationText(AnimTextType animtexttype) {
			// 텍스트 에니메이션 시간 설정.
			float wait_time = 0.0f;
			switch (animtexttype) {
			case AnimTextType.BossAreaWarning:
				wait_time = textValue._bossWarningTextTime;
				break;
			case AnimTextType.ClearDungeon:
				wait_time = textValue._dungeonClearTextTime;
				break;
			case AnimTextType.Defeat:
				wait_time = textValue._dungeonClearTextTime;
				break;
			case AnimTextType.EnemyTurn:
				wait_time = textValue._setTeamTurnTextTime;
				break;
			case AnimTextType.GiveUp:
				wait_time = textValue._dungeonClearTextTime;
				break;
			case AnimTextType.NextArea:
				wait_time = textValue._bossWarningTextTime;
				break;
			case AnimTextType.PlayerTurn:
				wait_time = textValue._setTeamTurnTextTime;
				break;
			case AnimTextType.StartGame:
				wait_time = textValue._startGameTextTime;
				break;
			case AnimTextType.BattleStart:
				wait_time = textValue._startGameTextTime;
				break;
			case AnimTextType.WinPvP:
				wait_time = textValue._dungeonClearTextTime;
				break;
			case AnimTextType.LosePvP:
				wait_time = textValue._dungeonClearTextTime;
				break;
			case AnimTextType.DrawPvP:
				wait_time = textValue._dungeonClearTextTime;
				break;
			case AnimTextType.ChallengeArenaTimeOver:
				wait_time = textValue._dungeonClearTextTime;
				break;
			case AnimTextType.NextWave:
				wait_time = textValue._bossWarningTextTime;
				break;
			case AnimTextType.Blitz:
				wait_time = 1.5f;
				break;
			}

			StartCoroutine(ShowAnimationTextCoroutine(animtexttype, wait_time));
		}
		/// <summary>
		/// NextWave rewrites its digits from the wave count each time: 125 shows 1, 2, 5, while 7
		/// hides the hundreds and tens. Every banner is then activated and its sound refreshed, and
		/// turn banners also update the top indicator.
		/// </summary>
		private IEnumerator ShowAnimationTextCoroutine(AnimTextType animtexttype, float waitTime) {
			if (animtexttype == AnimTextType.NextWave) {
				int temp = GameHandler.data.waveCount % 100;
				int hundred = GameHandler.data.waveCount / 100;
				int ten = temp / 10;
				int one = temp % 10 / 1;

				if (hundred == 0) {
					if (this._animImageTextList[(int)animtexttype]._spriteText100 != null) {
						this._animImageTextList[(int)animtexttype]._spriteText100.gameObject.SetActive(false);
					}

					if (ten == 0) {
						if (this._animImageTextList[(int)animtexttype]._spriteText10 != null) {
							this._animImageTextList[(int)animtexttype]._spriteText10.gameObject.SetActive(false);
						}
					}
					else {
						string uiSpriteTextName10 = GetNumberSpriteForChallengeMode(ten);
						if (this._animImageTextList[(int)animtexttype]._spriteText10 != null) {
							this._animImageTextList[(int)animtexttype]._spriteText10.spriteName = uiSpriteTextName10;
							this._animImageTextList[(int)animtexttype]._spriteText10.gameObject.SetActive(true);
						}
					}
				}
				else {
					string uiSpriteTextName100 = GetNumberSpriteForChallengeMode(hundred);
					if (this._animImageTextList[(int)animtexttype]._spriteText100 != null) {
						this._animImageTextList[(int)animtexttype]._spriteText100.spriteName = uiSpriteTextName100;
						this._animImageTextList[(int)animtexttype]._spriteText100.gameObject.SetActive(true);
					}

					string uiSpriteTextName10 = GetNumberSpriteForChallengeMode(ten);
					if (this._animImageTextList[(int)animtexttype]._spriteText10 != null) {
						this._animImageTextList[(int)animtexttype]._spriteText10.spriteName = uiSpriteTextName10;
						this._animImageTextList[(int)animtexttype]._spriteText10.gameObject.SetActive(true);
					}
				}

				string uiSpriteTextName1 = GetNumberSpriteForChallengeMode(one);
				if (this._animImageTextList[(int)animtexttype]._spriteText1 != null) {
					this._animImageTextList[(int)animtexttype]._spriteText1.spriteName = uiSpriteTextName1;
				}
				this._animImageTextList[(int)animtexttype]._uiGrid.enabled = true;
			}

			this._animImageTextList[(int)animtexttype]._animTextGObject.SetActive(true);
			if (this._animImageTextList[(int)animtexttype]._soundSource != null) {
				this._animImageTextList[(int)animtexttype]._soundSource.UpdateSoundState();
			}

			if ((animtexttype == AnimTextType.PlayerTurn) || (animtexttype == AnimTextType.EnemyTurn)) {
				this.ShowTeamIndicator();
			}

			// ClearDungeon, Defeat, DrawPvP, GiveUp, LosePvP, WinPvP and ChallengeArenaClear stay
			// on screen; EnableDungeonTextRoot(true) deactivates them later.
			if ((animtexttype != AnimTextType.ClearDungeon)
			  && (animtexttype != AnimTextType.Defeat)
			  && (animtexttype != AnimTextType.DrawPvP)
			  && (animtexttype != AnimTextType.GiveUp)
			  && (animtexttype != AnimTextType.LosePvP)
			  && (animtexttype != AnimTextType.WinPvP)
			  && (animtexttype != AnimTextType.ChallengeArenaClear)) {
				yield return new WaitForSeconds(waitTime);
				this._animImageTextList[(int)animtexttype]._animTextGObject.SetActive(false);
			}
			else {
				yield break;
			}
		}
		/// <summary>
		/// Shows the player indicator when the current team is the player's team, otherwise the
		/// enemy indicator.
		/// </summary>
		public void ShowTeamIndicator() {
			if (GameHandler.data.currentTeam == GameHandler.data.playerTeam) {
				this._playerTurnTop.SetActive(true);
				this._enemyTurnTop.SetActive(false);
			}
			else {
				this._playerTurnTop.SetActive(false);
				this._enemyTurnTop.SetActive(true);
			}
		}
		public void HideTeamIndicator() {
			this._playerTurnTop.SetActive(false);
			this._enemyTurnTop.SetActive(false);
		}
		/// <summary>
		/// Builds a separate counted start or wave banner for challenge regions and returns true
		/// once created. It returns false for other regions or banner types. Digits are split as in
		/// InitializeDungeonImageText. A prefab without the digit node logs an error but still
		/// returns true.
		/// </summary>
		private bool ShowChallengeModeAnimationText(AnimTextType animtextType) {
			if (GameHandler.data.regionType != RegionType.ChallengeArena && GameHandler.data.regionType != RegionType.ChallengeTower) {
				return false;
			}
			if (animtextType != AnimTextType.StartGame && animtextType != AnimTextType.NextWave) {
				return false;
			}

			string nameImageText = string.Empty;
			int challengeCount = 0;
			if (animtextType == AnimTextType.StartGame) {
				if (GameHandler.data.regionType == RegionType.ChallengeTower) {
					nameImageText = "ui_chtower_start_01";
					string dungeonName = TableDungeon.GetDungeonName(GameHandler.data._currentDungeonNo);
					challengeCount = System.Convert.ToInt32(dungeonName);
				}
				else {
					nameImageText = "ui_charena_start_01";
					challengeCount = GameHandler.data.waveCount;
				}
			}
			else if (animtextType == AnimTextType.NextWave) {
				nameImageText = "ui_charena_start_01";
				challengeCount = GameHandler.data.waveCount;
			}

			GameObject effectObject = ResourceLoader.CreatePrefab(Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName(nameImageText, true));
			
			Vector3 scale = effectObject.transform.localScale;
			Vector3 pos = effectObject.transform.localPosition;

			effectObject.transform.parent = this._dungeonProcessTextRoot;
			effectObject.transform.localPosition = pos;
			effectObject.transform.localScale = scale;

			Transform _numbers = effectObject.transform.Find(achievementNumberName);
			if (_numbers == null) {
				Debug.LogError("transform find error > ChallengeMode text effect : " + achievementNumberName + " is not founc");
				return true;
			}

			UIGrid _uiGrid = _numbers.GetComponent<UIGrid>();
			Transform _number100 = _numbers.FindChild("ui_area_start_start_1");
			Transform _number10 = _numbers.FindChild("ui_area_start_start_2");
			Transform _number1 = _numbers.FindChild("ui_area_start_start_3");

			UISprite _spriteText100 = _number100.GetComponent<UISprite>();
			UISprite _spriteText10 = _number10.GetComponent<UISprite>();
			UISprite _spriteText1 = _number1.GetComponent<UISprite>();

			int temp = challengeCount % 100;
			int hundred = challengeCount / 100;
			int ten = temp / 10;
			int one = temp % 10 / 1;

			if (hundred == 0) {
				_spriteText100.gameObject.SetActive(false);
			}
			else {
				string uiSpriteTextName100 = GetNumberSpriteForChallengeMode(hundred);
				_spriteText100.spriteName = uiSpriteTextName100;
			}

			if (ten == 0) {
				_spriteText10.gameObject.SetActive(false);
			}
			else {
				string uiSpriteTextName10 = GetNumberSpriteForChallengeMode(ten);
				_spriteText10.spriteName = uiSpriteTextName10;
			}

			string uiSpriteTextName1 = GetNumberSpriteForChallengeMode(one);
			_spriteText1.spriteName = uiSpriteTextName1;

			_uiGrid.cellWidth = 54.0f;

			return true;
		}
		/// <summary>
		/// Parents an effect under its team root so DestroyAllEffect and
		/// DestroyEffectByCreatureTurn can clear it by team. A null target uses the current team,
		/// and a target on neither team leaves the effect at the scene root.
		/// </summary>
		public void SetEffectParentByTeam(GameObject effectObject, CreatureActivatior target) {
			Transform parentObj = null;
			if (target != null) {
				if (target.GetCreatureGameData().teamSide == TeamEnum.BlueTeam) {
					parentObj = this._blueEffectRoot;
				}
				else if (target.GetCreatureGameData().teamSide == TeamEnum.RedTeam) {
					parentObj = this._redEffectRoot;
				}
			}
			else {
				if (GameHandler.data.currentTeam == TeamEnum.BlueTeam) {
					parentObj = this._blueEffectRoot;
				}
				else {
					parentObj = this._redEffectRoot;
				}
			}
			effectObject.transform.parent = parentObj;
		}
		/// <summary>
		/// Point on the attacker-to-defender line at fraction gap: 0 is the attacker, 1 the
		/// defender, and above 1 lies beyond the defender.
		/// </summary>
		private Vector3 GetUnderAttackEffectPosition(GameObject attacker, GameObject defender, float gap) {
			Vector3 direction = defender.transform.position - attacker.transform.position;
			Vector3 effPos = attacker.transform.position;
			effPos += direction * gap;
			return effPos;
		}
		/// <summary>
		/// Combo points of 1 or less print in the NGUI white color tag; higher values take their
		/// color from the battle-assist table.
		/// </summary>
		public void PrintExpectComboText(Vector3 position, string text, int comboPoint) {
			const string defaultColor = "[ffffff]";
			string colorString = defaultColor;
			if (1 < comboPoint) {
				colorString = TableBattleAssist.GetExpectComboColorString(comboPoint);
			}
			GameHandler.damage.PrintNormalText(position, text, colorString);
		}
		/// <summary>
		/// Shows the castable field skill's description and schedules the hide after
		/// _fieldSkillWarningTextTime. It returns false without showing anything when there is no
		/// dungeon, no field skill set or no castable skill. Invoke finds HideFieldSkillWarning by
		/// name, so renaming that method breaks the hide.
		/// </summary>
		public bool PrintFieldSkillWarning() {
			if (null == GameHandler.dungeon) {
				return false;
			}
			if (null == GameHandler.data.gameProcessData.fieldSkillSet) {
				return false;
			}
			int skillId = GameHandler.data.gameProcessData.fieldSkillSet.GetCastableSkillId();
			if (skillId == -1) {
				return false;
			}
			string skillDescription = TableCreatureSkill.GetDescription(skillId);
			this._fieldSkillWarningLabel.text = skillDescription;
			this._fieldSkillWarning.SetActive(true);
			base.Invoke("HideFieldSkillWarning", GameHandler.direction.textValue._fieldSkillWarningTextTime);
			return true;
		}
		/// <summary>
		/// Reuses the field warning for the localized rage message, kept up 0.5 s longer than the
		/// rage warning time.
		/// </summary>
		public void PrintRaidBossBerserkWarning() {
			this._fieldSkillWarningLabel.text = Localization.Get("RaidBossRage");
			this._fieldSkillWarning.SetActive(true);
			base.Invoke("HideFieldSkillWarning", GameHandler.direction.textValue._bossRageWarningTextTime + 0.5f);
		}
		private void HideFieldSkillWarning() {
			this._fieldSkillWarning.SetActive(false);
		}
		/// <summary>
		/// Maps a digit 0 to 9 to the arena or tower digit sprite for the current region; any other
		/// number, or any other region, leaves the name as string.Empty.
		/// </summary>
		private string GetNumberSpriteForChallengeMode(int number) {
			string numberSpriteName = string.Empty;
			switch (number) {
				case 0:
					if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						numberSpriteName = "ui_charena_start_01_00";
					}
					else if (GameHandler.data.regionType == RegionType.ChallengeTower) {
						numberSpriteName = "ui_chtower_start_01_00";
					}
					break;
				case 1:
					if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						numberSpriteName = "ui_charena_start_01_01";
					}
					else if (GameHandler.data.regionType == RegionType.ChallengeTower) {
						numberSpriteName = "ui_chtower_start_01_01";
					}
					break;
				case 2:
					if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						numberSpriteName = "ui_charena_start_01_02";
					}
					else if (GameHandler.data.regionType == RegionType.ChallengeTower) {
						numberSpriteName = "ui_chtower_start_01_02";
					}
					break;
				case 3:
					if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						numberSpriteName = "ui_charena_start_01_03";
					}
					else if (GameHandler.data.regionType == RegionType.ChallengeTower) {
						numberSpriteName = "ui_chtower_start_01_03";
					}
					break;
				case 4:
					if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						numberSpriteName = "ui_charena_start_01_04";
					}
					else if (GameHandler.data.regionType == RegionType.ChallengeTower) {
						numberSpriteName = "ui_chtower_start_01_04";
					}
					break;
				case 5:
					if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						numberSpriteName = "ui_charena_start_01_05";
					}
					else if (GameHandler.data.regionType == RegionType.ChallengeTower) {
						numberSpriteName = "ui_chtower_start_01_05";
					}
					break;
				case 6:
					if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						numberSpriteName = "ui_charena_start_01_06";
					}
					else if (GameHandler.data.regionType == RegionType.ChallengeTower) {
						numberSpriteName = "ui_chtower_start_01_06";
					}
					break;
				case 7:
					if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						numberSpriteName = "ui_charena_start_01_07";
					}
					else if (GameHandler.data.regionType == RegionType.ChallengeTower) {
						numberSpriteName = "ui_chtower_start_01_07";
					}
					break;
				case 8:
					if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						numberSpriteName = "ui_charena_start_01_08";
					}
					else if (GameHandler.data.regionType == RegionType.ChallengeTower) {
						numberSpriteName = "ui_chtower_start_01_08";
					}
					break;
				case 9:
					if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						numberSpriteName = "ui_charena_start_01_09";
					}
					else if (GameHandler.data.regionType == RegionType.ChallengeTower) {
						numberSpriteName = "ui_chtower_start_01_09";
					}
					break;
				default:
					break;
			}
			return numberSpriteName;
		}
		/// <summary>
		/// Shows the cut-in object when one is set and hides it 1.5 s later, the same time
		/// ShowAnimationText gives the Blitz banner.
		/// </summary>
		public void ShowBlitzCutIn() {
			if (this._blitzCutIn != null) {
				this._blitzCutIn.SetActive(true);
			}

			Invoke("HideBlitzCutIn", 1.5f);
		}
		private void HideBlitzCutIn() {
			if (this._blitzCutIn != null) {
				this._blitzCutIn.SetActive(false);
			}
		}
		/// <summary>
		/// One banner entry per AnimTextType, indexed by its integer value; filled by
		/// InitializeDungeonImageText.
		/// </summary>
		private List<AnimImageText> _animImageTextList = new List<AnimImageText>();
	}
}
