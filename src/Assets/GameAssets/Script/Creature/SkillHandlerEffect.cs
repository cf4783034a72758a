/*
 * Plays the visual side of creature and field skills on a battle board and then applies their
 * numeric results. Initialize builds fixed scatter positions and shuffled index orders, then
 * creates the four cut-in banners. Each Show*SkillEffect entry point starts one coroutine that
 * shows a cut-in, starts the active-effect and after-effect spawners as parallel coroutines, waits
 * a table-driven time, and applies damage or buffs through GameHandler.skill. It then waits again
 * and completes the skill in the shared tracker. Range-mark methods place tile markers under the
 * mark roots found in Awake, and the raid-finish coroutine reuses the scatter points to strike the
 * boss once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
  /// <summary>
  /// Needs a ParentRoot child holding SkillEffectRoot, SkillRangeMark and SkillRangeMarkCharging,
  /// and a scene object named UI Root with NguiPrefabRoot/SkillCutInRoot. Awake resolves these, and
  /// Initialize must run after Awake because the cut-in banners are parented to the cut-in root.
  /// </summary>
  public class SkillHandlerEffect : MonoBehaviour
  {
    /// <summary>
    /// Parent of all four cut-in banners built in InitializeSkillCutIn. It is resolved from the
    /// scene-wide UI Root, not from this object.
    /// </summary>
    private Transform _skillCutInRoot;
    /// <summary>
    /// Container whose children DestroySkillEffect removes; the raid strike parents its effects
    /// here explicitly.
    /// </summary>
    private Transform _skillEffectRoot;
    /// <summary>
    /// Default parent for range and target marks when a caller passes no parent. Only marks placed
    /// here are recorded in _skillRangeList.
    /// </summary>
    private Transform _skillMarkRoot;
    /// <summary>
    /// Parent for marks drawn while a skill charges. Those marks are stored in the attacker's
    /// chargingSkillRangeList, not in _skillRangeList, so HideAllSkillRangeMark does not fade them.
    /// </summary>
    private Transform _skillMarkRootcharging;

    /// <summary>
    /// Banner shown only when ShowSkillCutIn gets no creature, the skill's caster type is Field,
    /// and its secondary type is not MoveRestricrion.
    /// </summary>
    private GameObject _fieldSkillCutIn;
    private UISprite _fieldSkillCuntIn_illustBg;
    private UILabel _fieldSkillNameLabel;
    private UISprite _fieldSkillIcon;

    /// <summary>
    /// Banner for casters on the player team; its illustration sprite is switched to the caster's
    /// atlas each time it is shown.
    /// </summary>
    private GameObject _playerSkillCuntIn;
    private UISprite _playerSkillCuntIn_illust;
    private UISprite _playerSkillCuntIn_illustBg;
    private UILabel _playerSkillNameLabel;

    /// <summary>
    /// Banner for casters on any team other than the player team.
    /// </summary>
    private GameObject _enemySkillCuntIn;
    private UISprite _enemySkillCuntIn_illust;
    private UISprite _enemySkillCuntIn_illustBg;
    private UILabel _enemySkillNameLabel;

    /// <summary>
    /// Banner for Field skills whose secondary type is MoveRestricrion. Unlike the other banners,
    /// it also shows an elemental icon and a formatted description.
    /// </summary>
    private GameObject _moveRestrictionSkillCuntIn;
    private UISprite _moveRestrictionSkillCutIn_illust;
    private UISprite _moveRestrictionSkillCutIn_illust_bg;
    private UISprite _moveRestrictionSkillIcon;
    private UILabel _moveRestrictionSkillName;
    private UILabel _moveRestrictionSkillDesc;

    /// <summary>
    /// Marks created under _skillMarkRoot, in creation order. HideAllSkillRangeMark fades each one
    /// and then empties the list.
    /// </summary>
    public List<SkillRangeMark> _skillRangeList = new List<SkillRangeMark>();
    /// <summary>
    /// Eleven scatter coordinates, -200 to 200 in steps of 40, shared by both axes of wide random
    /// effects. Only Initialize fills it.
    /// </summary>
    private List<float> _posArray = new List<float>();

    /// <summary>
    /// Shuffled orders into _posArray for x and y. Entry i of each list forms the i-th scatter
    /// point, so the pattern is fixed once Initialize has run and repeats on every wide random
    /// effect and the raid strike.
    /// </summary>
    private List<int> _xPosArrayIndexes = new List<int>();
    private List<int> _yPosArrayIndexes = new List<int>();

    /// <summary>
    /// Second coordinate set: x from -20 to 160 in steps of 20 and y from -160 to 110 in steps of
    /// 30, ten values each. Each has its own shuffled index list built in Initialize.
    /// </summary>
    private List<float> _forestXPosArray = new List<float>();
    private List<float> _forestYPosArray = new List<float>();

    private List<int> _forestXPosArrayIndexes = new List<int>();
    private List<int> _forestYPosArrayIndexes = new List<int>();

    /// <summary>
    /// Receives a skill id when its effect coroutine starts and is told to complete it after the
    /// final wait. This gives other code a way to see that skill processing is still running.
    /// </summary>
    private SkillProcessTracker _skillprocessTracker = new SkillProcessTracker();

    public Transform skillMarkRootcharging
    {
      get
      {
        return _skillMarkRootcharging;
      }
    }

    /// <summary>
    /// Returns the live list, so callers see exactly what Initialize appended.
    /// </summary>
    public List<float> posArray
    {
      get
      {
        return _posArray;
      }
    }

    /// <summary>
    /// The same tracker instance that ShowSkillEffectCoroutine adds to and completes.
    /// </summary>
    public SkillProcessTracker skillprocessTracker
    {
      get
      {
        return _skillprocessTracker;
      }
    }

    private void Awake()
    {
      // GameObject.Find returns null when no object has this name, and the transform is read
      // without a check, so a missing or renamed UI Root throws here.
      Transform uiRoot = GameObject.Find("UI Root").transform;

      // FindChild with a plain name matches only direct children, so each root must sit directly
      // under its parent with exactly this name.
      var nguiprefabroot = uiRoot.FindChild("NguiPrefabRoot");
      var parentRoot = gameObject.transform.FindChild("ParentRoot");

      _skillCutInRoot = nguiprefabroot.FindChild("SkillCutInRoot").transform;
      _skillEffectRoot = parentRoot.FindChild("SkillEffectRoot");
      _skillMarkRoot = parentRoot.FindChild("SkillRangeMark");
      _skillMarkRootcharging = parentRoot.FindChild("SkillRangeMarkCharging");
    }

    /// <summary>
    /// Empties and drops the position list, the mark list and the root references when the
    /// component is destroyed; the banners and index lists are left as they are.
    /// </summary>
    private void OnDestroy()
    {
      _posArray.Clear();
      _posArray = null;

      _skillRangeList.Clear();
      _skillRangeList = null;

      _skillCutInRoot = null;
      _skillEffectRoot = null;

      _skillMarkRoot = null;
      _skillMarkRootcharging = null;

      _skillMarkRootcharging = null;
    }

    /// <summary>
    /// Must run once before any wide random effect or the raid strike, because those index
    /// _xPosArrayIndexes and _yPosArrayIndexes by position. A second call appends eleven more
    /// positions instead of replacing them, and the shuffles then continue until each index list
    /// matches the new count.
    /// </summary>
    public void Initialize()
    {
      int randomIndex = 0;
      // The do-while runs while xpos <= 200, producing -200, -160, ... , 160, 200, which is eleven
      // values.
      float xpos = -200;
      do
      {
        _posArray.Add(xpos);
        xpos += 40; // 400 / 10
      } while (xpos <= 200);

      // Draws an index and keeps it only if it is not already present. The loop ends once the list
      // holds as many distinct indices as there are positions. With an exclusive upper bound this
      // gives a random order of 0..10, and the loop keeps drawing until every index has appeared.
      do
      {
        // PvP reconnect games draw from GetRandom and all other games from GetRandomInGame; all
        // four shuffles below split the same way.
        if (GameHandler.data.isPvPReconnectGame)
        {
          randomIndex = Util.RANDOM.GetRandom(0, _posArray.Count);
        }
        else
        {
          randomIndex = Util.RANDOM.GetRandomInGame(0, _posArray.Count);
        }

        // A repeated draw adds nothing, and the loop simply draws again.
        if (_xPosArrayIndexes.Exists(x => x == randomIndex))
        {
        }
        else
        {
          _xPosArrayIndexes.Add(randomIndex);
        }
      } while (_xPosArrayIndexes.Count < _posArray.Count);

      // The y order is shuffled independently, so the x and y of one point come from unrelated
      // slots of _posArray.
      do
      {
        if (GameHandler.data.isPvPReconnectGame)
        {
          randomIndex = Util.RANDOM.GetRandom(0, _posArray.Count);
        }
        else
        {
          randomIndex = Util.RANDOM.GetRandomInGame(0, _posArray.Count);
        }

        if (_yPosArrayIndexes.Exists(x => x == randomIndex))
        {
        }
        else
        {
          _yPosArrayIndexes.Add(randomIndex);
        }
      } while (_yPosArrayIndexes.Count < _posArray.Count);

      // Ten x values: -20, 0, 20, ... , 160.
      xpos = -20;
      do
      {
        _forestXPosArray.Add(xpos);
        xpos += 20; //320 / 16
      } while (xpos <= 160);

      // Ten y values: -160, -130, ... , 80, 110. The next value, 140, exceeds 120 and ends the
      // loop.
      xpos = -160;
      do
      {
        _forestYPosArray.Add(xpos);
        xpos += 30; // 240 / 8
      } while (xpos <= 120);

      // Forest x indices are shuffled with the same draw-and-reject method against the ten-entry
      // forest list.
      do
      {
        if (GameHandler.data.isPvPReconnectGame)
        {
          randomIndex = Util.RANDOM.GetRandom(0, _forestXPosArray.Count);
        }
        else
        {
          randomIndex = Util.RANDOM.GetRandomInGame(0, _forestXPosArray.Count);
        }

        if (_forestXPosArrayIndexes.Exists(x => x == randomIndex))
        {
        }
        else
        {
          _forestXPosArrayIndexes.Add(randomIndex);
        }
      } while (_forestXPosArrayIndexes.Count < _forestXPosArray.Count);

      do
      {
        if (GameHandler.data.isPvPReconnectGame)
        {
          randomIndex = Util.RANDOM.GetRandom(0, _forestYPosArray.Count);
        }
        else
        {
          randomIndex = Util.RANDOM.GetRandomInGame(0, _forestYPosArray.Count);
        }

        if (_forestYPosArrayIndexes.Exists(x => x == randomIndex))
        {
        }
        else
        {
          _forestYPosArrayIndexes.Add(randomIndex);
        }
      } while (_forestYPosArrayIndexes.Count < _forestYPosArray.Count);

      // Banners are created last because they need _skillCutInRoot from Awake.
      InitializeSkillCutIn();
    }

    /// <summary>
    /// Creates each banner prefab once, caches the sprites and labels that ShowSkillCutIn writes
    /// into, and hides every banner until it is needed. The child paths are fixed, so renaming a
    /// node in a prefab breaks the matching lookup.
    /// </summary>
    private void InitializeSkillCutIn()
    {
      // The field banner is created directly under the cut-in root through the CreatePrefab
      // overload that takes a parent.
      _fieldSkillCutIn = ResourceLoader.CreatePrefab(Util.Path.GetEffectNGUIPath(),
                                                     Util.Path.GetEffectNGUIPrefabName("ui_field_skillaction_01", true),
                                                     _skillCutInRoot);
      // The background sprite is the first child of illust_bg_01, not that node itself.
      _fieldSkillCuntIn_illustBg =
        _fieldSkillCutIn.transform.FindChild("pan_skillaction").FindChild("illust_bg_01").GetChild(0).GetComponent<UISprite>();
      _fieldSkillNameLabel = _fieldSkillCutIn.transform.FindChild("pan_skillaction").FindChild("skill_name").FindChild("skill_name_01").
        GetComponent<UILabel>();
      _fieldSkillIcon = _fieldSkillCutIn.transform.FindChild("pan_skillaction").FindChild("skill_name").FindChild("skill_name_01").FindChild(
        "Icon_elemental").GetComponent<UISprite>();
      // Each banner starts hidden; ShowSkillCutIn activates it and DisableCutInObject hides it
      // again.
      _fieldSkillCutIn.SetActive(false);

      //플레이어 스킬 연출UI
      Transform popupTransform = null;
      // The player banner is created without a parent and attached afterwards. Its local position,
      // rotation and scale are then read from the same transform and written back.
      _playerSkillCuntIn = ResourceLoader.CreatePrefab(Util.Path.GetEffectNGUIPath(),
                                                       Util.Path.GetEffectNGUIPrefabName("ui_player_skillaction_01", true));
      popupTransform = _playerSkillCuntIn.transform;
      _playerSkillCuntIn.transform.parent = _skillCutInRoot;
      _playerSkillCuntIn.transform.localPosition = popupTransform.localPosition;
      _playerSkillCuntIn.transform.localRotation = popupTransform.localRotation;
      _playerSkillCuntIn.transform.localScale = popupTransform.localScale;
      _playerSkillCuntIn_illust = _playerSkillCuntIn.transform.FindChild("pan_skillaction").FindChild("illust").FindChild("illust_01").
        GetComponent<UISprite>();
      _playerSkillCuntIn_illustBg =
        _playerSkillCuntIn.transform.FindChild("pan_skillaction").FindChild("illust_bg_01").GetChild(0).GetComponent<UISprite>();
      _playerSkillNameLabel = _playerSkillCuntIn.transform.FindChild("pan_skillaction").FindChild("skill_name").FindChild("skill_name_01").
        GetComponent<UILabel>();
      _playerSkillCuntIn.SetActive(false);

      //적팀 스킬 연출UI 
      _enemySkillCuntIn = ResourceLoader.CreatePrefab(Util.Path.GetEffectNGUIPath(),
                                                      Util.Path.GetEffectNGUIPrefabName("ui_enemy_skillaction_01", true));
      popupTransform = _enemySkillCuntIn.transform;
      _enemySkillCuntIn.transform.parent = _skillCutInRoot;
      _enemySkillCuntIn.transform.localPosition = popupTransform.localPosition;
      _enemySkillCuntIn.transform.localRotation = popupTransform.localRotation;
      _enemySkillCuntIn.transform.localScale = popupTransform.localScale;
      _enemySkillCuntIn_illust = _enemySkillCuntIn.transform.FindChild("pan_skillaction").FindChild("illust").FindChild("illust_01").
        GetComponent<UISprite>();
      _enemySkillCuntIn_illustBg =
        _enemySkillCuntIn.transform.FindChild("pan_skillaction").FindChild("illust_bg_01").GetChild(0).GetComponent<UISprite>();
      _enemySkillNameLabel = _enemySkillCuntIn.transform.FindChild("pan_skillaction").FindChild("skill_name").FindChild("skill_name_01").
        GetComponent<UILabel>();
      _enemySkillCuntIn.SetActive(false);

      //이동 제한 프리팹
      Transform moveRestrictionSkillTransform = null;
      _moveRestrictionSkillCuntIn = ResourceLoader.CreatePrefab(Util.Path.GetEffectNGUIPath(),
                                       Util.Path.GetEffectNGUIPrefabName("ui_elemental_skillaction_01", true), _skillCutInRoot);
      // In this prefab, the first child of illust_bg_01 is the light sprite, and that sprite's own
      // first child is the one whose colour is set per element.
      moveRestrictionSkillTransform = _moveRestrictionSkillCuntIn.transform.FindChild("pan_skillaction");
      _moveRestrictionSkillCutIn_illust = moveRestrictionSkillTransform.FindChild("illust_bg_01").GetChild(0).
        GetComponent<UISprite>();
      _moveRestrictionSkillCutIn_illust_bg = _moveRestrictionSkillCutIn_illust.transform.GetChild(0).GetComponent<UISprite>();
      // Name label, description label and elemental icon all hang under skill_name_01.
      Transform textTransform = moveRestrictionSkillTransform.FindChild("skill_name").FindChild("skill_name_01");
      _moveRestrictionSkillName = textTransform.GetComponent<UILabel>();
      _moveRestrictionSkillDesc = textTransform.FindChild("skill_info_01").GetComponent<UILabel>();
      _moveRestrictionSkillIcon = textTransform.FindChild("Icon_elemental").GetComponent<UISprite>();
      _moveRestrictionSkillCuntIn.SetActive(false);
    }

    /// <summary>
    /// 스킬 이펙트 출력
    /// </summary>
    public void ShowSkillEffect(CreatureActivatior caster, int tileId, int skillId, List<int> rangeTileIds, List<CreatureActivatior> targets,
                                bool isShowCutIn)
    {
      // Creature-skill entry point: when isShowCutIn is set, the banner is shown whether or not
      // there are targets.
      StartCoroutine(ShowSkillEffectCoroutine(caster, tileId, skillId, rangeTileIds, targets, isShowCutIn, false));
    }

    public void ShowFieldSkillEffect(CreatureActivatior caster, int tileId, int skillId, List<int> rangeTileIds, List<CreatureActivatior> targets,
                                     bool isShowCutIn)
    {
      // Field-skill entry point: the banner appears only when targets is non-empty, and
      // ApplySkillValue uses the field skill level instead of a caster's.
      StartCoroutine(ShowSkillEffectCoroutine(caster, tileId, skillId, rangeTileIds, targets, isShowCutIn, true));
    }

    /// <summary>
    /// Runs one skill from start to finish. Active and after effects are started as separate
    /// coroutines, so the waits here count from when they start, not from when they finish. Because
    /// the tracker is completed only at the end, the tracker stays open for both waits.
    /// </summary>
    private IEnumerator ShowSkillEffectCoroutine(CreatureActivatior caster, int tileId, int skillid, List<int> rangeTileIds,
                                                 List<CreatureActivatior> targets, bool isShowCutIn, bool isFieldSkill)
    {
      int effectSkillId = skillid;
      float directionTime = 0.0f;

      /* 이펙트 출력 */
      _skillprocessTracker.AddTrackingData(skillid);

      /* 발동 스킬 컷 인 연출 */
      //Show cut in.
      if (isShowCutIn)
      {
        // A field skill with no targets shows no banner but still waits the full _skillCutInTime
        // below.
        if (isFieldSkill)
        {
          if (targets.Count > 0)
          {
            ShowSkillCutIn(caster, skillid);
          }
        }
        else
        {
          ShowSkillCutIn(caster, skillid);
        } // End of if isFieldSkill.

        // This wait is _skillCutInTime, which is separate from the _skillCutInPlayTime that
        // decides when the banner hides.
        yield return new WaitForSeconds(GameHandler.direction.skillValue._skillCutInTime);
      }
      // Chooses where the active effect goes. Target falls back to the range tiles when nothing is
      // targeted, and WideOnce spawns immediately rather than as a coroutine.
      switch (TableCreatureSkill.GetActiveEffectTarget(effectSkillId))
      {
      case EffectTargetType.Target:
        if (targets.Count > 0)
        {
          StartCoroutine(ActiveEffectToTargets(caster, tileId, skillid, rangeTileIds, targets));
        }
        else
        {
          StartCoroutine(ActiveEffectToTiles(caster, tileId, skillid, rangeTileIds));
        }
        break;
      case EffectTargetType.Tile:
        StartCoroutine(ActiveEffectToTiles(caster, tileId, skillid, rangeTileIds));
        break;
      case EffectTargetType.ExceptOnTile:
        // In this spawner and in AfterEffectToExceptOnTiles the skill id comes before the tile id,
        // unlike the other spawners.
        StartCoroutine(ActiveEffectToExceptOnTiles(caster, skillid, tileId, rangeTileIds));
        break;
      case EffectTargetType.WideRandom:
        StartCoroutine(ActiveEffectToWideRandom(caster, tileId, skillid));
        break;
      case EffectTargetType.WideOnce:
        ActiveEffectToWideOnce(caster, skillid);
        break;
      }

      // After effects start right away too. Each spawn in ShowAfterSkillEffect first waits the
      // active effect time, so after effects appear once the active ones have played.
      switch (TableCreatureSkill.GetAfterEffectTarget(effectSkillId))
      {
      case EffectTargetType.Target:
        if (targets.Count > 0)
        {
          StartCoroutine(AfterEffectToTargets(caster, skillid, tileId, rangeTileIds, targets));
        }
        else
        {
          // With no targets, a Target after effect is drawn on the range tiles minus the caster's
          // tiles. This happens only in the BattleField region and only when the skill's active
          // point is not Dungeon; in every other case nothing is shown.
          if (GameHandler.data.regionType == RegionType.BattleField)
          {
            ActiveType activetype = TableCreatureSkill.GetActivePoint(skillid);
            switch (activetype)
            {
            case ActiveType.Dungeon:
              {
                break;
              }
            default:
              {
                StartCoroutine(AfterEffectToExceptOnTiles(caster, skillid, tileId, rangeTileIds));
              }
              break;
            }
          }
        }
        break;
      case EffectTargetType.Tile:
        StartCoroutine(AfterEffectToTiles(caster, skillid, tileId, rangeTileIds));
        break;
      case EffectTargetType.ExceptOnTile:
        StartCoroutine(AfterEffectToExceptOnTiles(caster, skillid, tileId, rangeTileIds));
        break;
      case EffectTargetType.WideRandom:
        StartCoroutine(AfterEffectToWideRandom(caster, tileId, skillid));
        break;
      case EffectTargetType.WideOnce:
        AfterEffectToWideOnce(caster, skillid);
        break;
      }

      // The wait before values are applied comes from skillFunc for this skill, range and target
      // list. It is not tied to the spawned coroutines finishing.
      directionTime = GameHandler.skillFunc.GetSkillEffectWaitTime(effectSkillId, rangeTileIds, targets);

      yield return new WaitForSeconds(directionTime);

      /* 스킬 수치 반영 */
      directionTime = ApplySkillValue(caster, skillid, tileId, rangeTileIds, targets, isFieldSkill);

      // ApplySkillValue returns extra presentation time, for example a fixed 1.0 for buffs. A
      // result of zero or less skips this wait, so the tracker completes in the same frame.
      if (directionTime > 0.0f)
      {
        yield return new WaitForSeconds(directionTime);
      }

      // A coroutine stops if this component's object is destroyed or deactivated, in which case
      // this completion is never reached.
      _skillprocessTracker.CompleteSkillTracking(skillid);
    }

    /// <summary>
    /// Plays the active effect on each living target in list order. Between spawns it pauses
    /// _skillSerialDelay when the spray type is Serial.
    /// </summary>
    private IEnumerator ActiveEffectToTargets(CreatureActivatior caster, int tileId, int skillId, List<int> rangeTileIds,
                                              List<CreatureActivatior> targets)
    {
      int effectSkillId = skillId;
      int i = 0;

      /* 위치 : 타겟 / 액션 : 일반 */
      for (i = 0; i < targets.Count; i++)
      {
        // Targets at exactly zero HP are skipped without a pause. The pause after a living target
        // is still taken whenever any entry follows, even one that is then skipped.
        if (targets[i].GetCreatureHp() == 0)
        {
          continue;
        }

        DoActiveEffectAction(caster, skillId, tileId, targets[i], -1, Vector3.zero);

        if ((i + 1 < targets.Count)
            && (TableCreatureSkill.GetActiveEffectSpray(effectSkillId) == EffectSprayType.Serial))
        {
          yield return new WaitForSeconds(GameHandler.direction.skillValue._skillSerialDelay);
        }
      }
    }

    /// <summary>
    /// Straight skills place the effect on the range's end tiles from GetSkillRangeLastTiles, and
    /// each copy travels from the caster. Other skills place it on every range tile.
    /// </summary>
    private IEnumerator ActiveEffectToTiles(CreatureActivatior caster, int tileId, int skillId, List<int> rangeTiles)
    {
      int effectSkillId = skillId;
      int i = 0;

      /* 위치 : 타일 */
      if (TableCreatureSkill.GetActiveEffectAction(effectSkillId) == EffectActionType.Straight)
      {
        /* 액션 : 직선 */
        List<int> lastTiles = GameHandler.skillFunc.GetSkillRangeLastTiles(caster, tileId, skillId);

        for (i = 0; i < lastTiles.Count; i++)
        {
          DoActiveEffectAction(caster, skillId, tileId, null, lastTiles[i], Vector3.zero);

          // The serial pause comes only between spawns, never after the last one.
          if ((i + 1 < lastTiles.Count)
              && (TableCreatureSkill.GetActiveEffectSpray(skillId) == EffectSprayType.Serial))
          {
            yield return new WaitForSeconds(GameHandler.direction.skillValue._skillSerialDelay);
          }
        }
      }
      else
      {
        /* 액션 : 일반 */
        for (i = 0; i < rangeTiles.Count; i++)
        {
          DoActiveEffectAction(caster, skillId, tileId, null, rangeTiles[i], Vector3.zero);

          if ((i + 1 < rangeTiles.Count)
              && (TableCreatureSkill.GetActiveEffectSpray(effectSkillId) == EffectSprayType.Serial))
          {
            yield return new WaitForSeconds(GameHandler.direction.skillValue._skillSerialDelay);
          }
        }
      }
    }

    /// <summary>
    /// Works like ActiveEffectToTiles but leaves out every tile in the caster's tileIndexArray, so
    /// the effect is not drawn on the caster's own cells. With no caster nothing is excluded, and a
    /// null tile list ends the coroutine without spawning anything.
    /// </summary>
    private IEnumerator ActiveEffectToExceptOnTiles(CreatureActivatior caster, int skillId, int tileId, List<int> rangeTiles)
    {
      int[] exceptTileIds = null;

      if(caster != null)
      {
        exceptTileIds = caster.GetCreatureGameData().tileIndexArray;
      }

      bool isExceptTile = false;
      List<int> targetTiles = null;
      int i = 0;
      int j = 0;
      int effectSkillId = skillId;

      /* 위치 : 타일 예외 */
      /* 액션 : 일반 or 직선 */

      if (TableCreatureSkill.GetActiveEffectAction(effectSkillId) == EffectActionType.Straight)
      {
        targetTiles = GameHandler.skillFunc.GetSkillRangeLastTiles(caster, tileId, effectSkillId);
      }
      else
      {
        targetTiles = rangeTiles;
      }

      if (targetTiles == null)
      {
        yield break;
      }

      // Each target tile is checked linearly against the caster's tiles. For example, a caster on
      // {12, 13} with targets {11, 12, 14} spawns on 11 and 14 only.
      for (i = 0; i < targetTiles.Count; i++)
      {
        isExceptTile = false;

        if (exceptTileIds != null)
        {
          for (j = 0; j < exceptTileIds.Length; j++)
          {
            if (exceptTileIds[j] == targetTiles[i])
            {
              isExceptTile = true;
              break;
            }
          }
        }

        if (isExceptTile)
        {
          continue;
        }

        DoActiveEffectAction(caster, skillId, tileId, null, targetTiles[i], Vector3.zero);

        // The pause depends only on whether another entry follows, so it is also taken when the
        // remaining entries are all excluded tiles.
        if ((i + 1 < targetTiles.Count)
            && (TableCreatureSkill.GetActiveEffectSpray(effectSkillId) == EffectSprayType.Serial))
        {
          yield return new WaitForSeconds(GameHandler.direction.skillValue._skillSerialDelay);
        }
      }
    }
    /// <summary>
    /// Scatters the active effect over the eleven precomputed points. Before spawning, it shakes
    /// the camera once if the secondary type is one of the listed damage types.
    /// </summary>
    private IEnumerator ActiveEffectToWideRandom(CreatureActivatior caster, int tileId, int skillId)
    {
      int i = 0;
      int effectSkillId = skillId;

      SkillSecondaryType secondaryType = TableCreatureSkill.GetSecondaryType(skillId);

      if (secondaryType == SkillSecondaryType.DamageMulti ||
          secondaryType == SkillSecondaryType.DamageValue ||
          secondaryType == SkillSecondaryType.DamageMultiAndAtkValueByTarget ||
          secondaryType == SkillSecondaryType.DamageMultiAndDefValueByTarget ||
          secondaryType == SkillSecondaryType.DamageMultiAndHealInterruptRatioByTarget ||
          secondaryType == SkillSecondaryType.DamageMultiAndDotValueByTarget ||
          secondaryType == SkillSecondaryType.DamageMultiAndDispellByTarget ||
          secondaryType == SkillSecondaryType.DamageMultiAndEnergyChargeValueByTarget)
      {
        GameHandler.direction.ProduceShakeCamera(CameraShakeType.RangeSkill);
      }

      /* 위치 : 무작위 */
      Vector3 randomPosition = Vector3.zero;

      /* 액션 : 일반 */
      for (i = 0; i < _posArray.Count; i++)
      {
        // Point i pairs the i-th x index with the i-th y index. Since _posArray[k] = -200 + 40k,
        // indices 3 and 7 give (-80, 80). Both index lists need at least eleven entries, which
        // Initialize provides.
        randomPosition.x = _posArray[_xPosArrayIndexes[i]];
        randomPosition.y = _posArray[_yPosArrayIndexes[i]];

        DoActiveEffectAction(caster, skillId, tileId, null, -1, randomPosition);

        if ((i + 1 < _posArray.Count)
            && (TableCreatureSkill.GetActiveEffectSpray(effectSkillId) == EffectSprayType.Serial))
        {
          yield return new WaitForSeconds(GameHandler.direction.skillValue._skillSerialDelay);
        }
      }
    }
    /// <summary>
    /// Spawns one copy of the active effect with no position argument and schedules no destroy
    /// timer. It is parented through SetEffectParentByTeam with a null target.
    /// </summary>
    private void ActiveEffectToWideOnce(CreatureActivatior caster, int skillId)
    {
      /* 위치 : 한번 */
      int effectSkillId = skillId;

      /* 액션 : 일반 */
      GameObject effectObj = ResourceLoader.CreatePrefab("EffectCombat/",
                                                         Util.Text.StringFormat(TableCreatureSkill.GetActiveEffect(effectSkillId), ".prefab"));

      if (effectObj != null)
      {
        Util.Layer.SetSortingLayer(effectObj, "EffectUpper");
        GameHandler.direction.SetEffectParentByTeam(effectObj, null);
      }
    }

    /// <summary>
    /// Chooses how the effect travels; any action type other than Normal, FallDown or Straight
    /// spawns nothing.
    /// </summary>
    private void DoActiveEffectAction(CreatureActivatior caster, int skillId, int tileId, CreatureActivatior target, int targetTileId,
                                      Vector3 targetPos)
    {
      int effectSkillId = skillId;

      switch (TableCreatureSkill.GetActiveEffectAction(effectSkillId))
      {
      case EffectActionType.Normal:
        EffectActionNormal(caster, skillId, tileId, target, targetTileId, targetPos);
        break;
      case EffectActionType.FallDown:
        EffectActionFallDown(caster, skillId, tileId, target, targetTileId, targetPos);
        break;
      case EffectActionType.Straight:
        EffectActionStraight(caster, skillId, tileId, target, targetTileId, targetPos);
        break;
      }
    }

    #region DoActiveEffectAction

    /// <summary>
    /// Spawns the effect in place. The position comes from the target creature if there is one,
    /// else from the tile for targetTileId unless that is -1, else from targetPos, so -1 means no
    /// tile.
    /// </summary>
    private void EffectActionNormal(CreatureActivatior caster, int skillId, int tileId, CreatureActivatior target, int targetTileId,
                                    Vector3 targetPos)
    {
      int effectSkillId = skillId;

      Vector3 effectPos = Vector3.zero;

      if (target != null)
      {
        effectPos = target.transform.position;
      }
      else if (targetTileId != -1)
      {
        effectPos = GameHandler.data.GetTileInfo(targetTileId).transform.position;
      }
      else
      {
        effectPos = targetPos;
      }

      GameObject skillEffect = ResourceLoader.CreatePrefab("EffectCombat/",
                                                           Util.Text.StringFormat(TableCreatureSkill.GetActiveEffect(effectSkillId), ".prefab"),
                                                           effectPos);

      if (skillEffect != null)
      {
        Util.Layer.SetSortingLayer(skillEffect, "EffectUpper");
        GameHandler.direction.SetEffectParentByTeam(skillEffect, target);

        // Big bosses get the configured boss scale in place of the prefab's scale.
        if (target != null && target.IsBigBoss())
        {
          skillEffect.transform.localScale = GameHandler.direction.creatureValue._bigBossScale;
        }

        // A destroy time of zero or less schedules no timed removal; DestroySkillEffect can still
        // remove the effect if it sits under the effect root.
        if (TableCreatureSkill.GetActiveEffectDestroyTime(effectSkillId) > 0)
        {
          DestroyEffectDelay(skillEffect, TableCreatureSkill.GetActiveEffectDestroyTime(effectSkillId));
        }
      }
    }

    private void EffectActionFallDown(CreatureActivatior caster, int skillId, int tileId, CreatureActivatior target, int targetTileId,
                                      Vector3 targetPos)
    {
      EffectMoveTo(caster, skillId, tileId, target, targetTileId, targetPos, true);
    }

    private void EffectActionStraight(CreatureActivatior caster, int skillId, int tileId, CreatureActivatior target, int targetTileId,
                                      Vector3 targetPos)
    {
      EffectMoveTo(caster, skillId, tileId, target, targetTileId, targetPos, false);
    }

    /// <summary>
    /// Spawns the effect at a start point and moves it linearly to the end point over the skill's
    /// active effect time. FallDown drops in diagonally from above the end point. Straight flies
    /// from the caster, or from the tile tileId when there is no caster, to the target.
    /// </summary>
    private void EffectMoveTo(CreatureActivatior caster, int skillId, int tileId, CreatureActivatior target, int targetTileId,
                              Vector3 targetPos, bool isFallDown)
    {
      Vector3 startPos = Vector3.zero;
      Vector3 endPos = Vector3.zero;

      if (isFallDown == true)
      {
        /* 떨어짐 loc 위치는 target creature. 그에 끝 지점은 위로부터 날아오기 때문에 45도니까 x값0일때는 y값300일때 x값350일때 y값300*/
        if (target != null)
        {
          // The end point is chosen with the same precedence as in EffectActionNormal: target,
          // then tile, then targetPos.
          endPos = target.transform.position;
        }
        else if (targetTileId != -1)
        {
          endPos = GameHandler.data.GetTileInfo(targetTileId).transform.position;
        }
        else
        {
          endPos = targetPos;
        }

        // Only x and y are offset, and startPos begins at zero, so the start z is 0 whatever the
        // end z is. For an end of (10, -40) the start is (360, 260), or (-340, 260) for a red-team
        // caster.
        startPos.x = endPos.x + 350f;
        startPos.y = endPos.y + 300f;

        //붉은 팀에 시작점은 왼쪽에서 부터 내려오도록 함.
        if (caster != null && caster.GetCreatureGameData().teamSide == TeamEnum.RedTeam)
        {
          startPos.x = endPos.x - 350f;
          startPos.y = endPos.y + 300f;
        }
      }
      else
      {
        if (caster != null)
        {
          startPos = caster.transform.position;
        }
        else
        {
          // With no caster, the start is the tile given by tileId, so that id must name a valid
          // tile.
          startPos = GameHandler.data.GetTileInfo(tileId).transform.position;
        }

        if (target != null)
        {
          endPos = target.transform.position;
        }
        else if (targetTileId != -1)
        {
          endPos = GameHandler.data.GetTileInfo(targetTileId).transform.position;
        }
        else
        {
          endPos = targetPos;
        }
      }

      int effectSkillId = skillId;
      
      GameObject skillEffect = null;

      //레드팀은 스킬 이펙트를 좌우로 뒤집어서 출력함.
      if (caster != null &&
          caster.GetCreatureGameData().teamSide == TeamEnum.RedTeam)
      {
        // Red-team casters pass this fixed rotation to CreatePrefab; other teams use the overload
        // that takes no rotation.
        Quaternion setQuaternions = new Quaternion(1, 180, 1, 1);
        skillEffect = ResourceLoader.CreatePrefab("EffectCombat/",
                                                  Util.Text.StringFormat(TableCreatureSkill.GetActiveEffect(effectSkillId), ".prefab"), startPos,
                                                  setQuaternions);
      }
      else
      {
        skillEffect = ResourceLoader.CreatePrefab("EffectCombat/",
                                                  Util.Text.StringFormat(TableCreatureSkill.GetActiveEffect(effectSkillId), ".prefab"), startPos);
      }


      if (skillEffect != null)
      {
        GameHandler.direction.SetEffectParentByTeam(skillEffect, target);
        Util.Layer.SetSortingLayer(skillEffect, "EffectUpper");
        // Parenting and the sorting layer are set before the tween starts. The tween time is the
        // same active effect time that ShowAfterSkillEffect waits before its after effect appears.
        iTween.MoveTo(skillEffect, iTween.Hash("position", endPos, "easeType", "linear", "time",
                                               TableCreatureSkill.GetActiveEffectTime(effectSkillId)));

        // The destroy timer starts at spawn, independent of the move. A destroy time shorter than
        // the active effect time removes the effect before it arrives.
        if (TableCreatureSkill.GetActiveEffectDestroyTime(effectSkillId) > 0)
        {
          DestroyEffectDelay(skillEffect, TableCreatureSkill.GetActiveEffectDestroyTime(effectSkillId));
        }
      }
    }
    #endregion

    /// <summary>
    /// 발동 스킬의 효과 시간이 지난 후 해당 스킬에 해당하는 추가 효과 출력
    /// </summary>
    private IEnumerator ShowAfterSkillEffect(CreatureActivatior caster, int skillId, int tileId, CreatureActivatior target, int targetTileId,
                                             Vector3 targetPos)
    {
      // Waits the active effect time so that the after effect follows the active one. It then
      // spawns the after-effect prefab, choosing the position with the same precedence as
      // EffectActionNormal: target, then tile, then targetPos.
      float activeEffectRunTime = TableCreatureSkill.GetActiveEffectTime(skillId);

      yield return new WaitForSeconds(activeEffectRunTime);

      Vector3 effectPos = Vector3.zero;

      if (target != null)
      {
        effectPos = target.transform.position;
      }
      else if (targetTileId != -1)
      {
        effectPos = GameHandler.data.GetTileInfo(targetTileId).transform.position;
      }
      else
      {
        effectPos = targetPos;
      }

      int effectSkillId = skillId;
      GameObject skillEffect = ResourceLoader.CreatePrefab("EffectCombat/",
                                                           Util.Text.StringFormat(TableCreatureSkill.GetAfterEffect(effectSkillId), ".prefab"),
                                                           effectPos);

      if (skillEffect != null)
      {
        // Enemy-team casters draw on the UI sorting layer; every other caster, including a null
        // one, draws on EffectUpper.
        if (caster != null && caster.GetCreatureGameData().teamSide == GameHandler.data.enemyTeam)
        {
          Util.Layer.SetSortingLayer(skillEffect, "UI");
        }
        else
        {
          Util.Layer.SetSortingLayer(skillEffect, "EffectUpper");
        }

       
        GameHandler.direction.SetEffectParentByTeam(skillEffect, target);

        if (target != null && target.IsBigBoss())
        {
          skillEffect.transform.localScale = GameHandler.direction.creatureValue._bigBossScale;
        }
      }

      // Both the destroy time and the prefab name are read from the after-effect column, not the
      // active-effect one.
      float destroyTime = TableCreatureSkill.GetAfterEffectDestroyTime(effectSkillId);

      if (destroyTime > 0)
      {
        DestroyEffectDelay(skillEffect, destroyTime);
      }
    }

    /// <summary>
    /// Starts one ShowAfterSkillEffect per living target. The gap between starts is zero when the
    /// active effect is WideOnce or not Serial, and _skillSerialDelay otherwise. With Serial, delay
    /// d and three targets, the starts fall at 0, d and 2d, and each effect shows an active-effect
    /// time later.
    /// </summary>
    private IEnumerator AfterEffectToTargets(CreatureActivatior caster,
                                             int skillId,
                                             int tileId,
                                             List<int> rangeTileIds,
                                             List<CreatureActivatior> targets)
    {
      int effectSkillId = skillId;
      int i = 0;
      float sprayTypeDelay = 0.0f;

      if (TableCreatureSkill.GetActiveEffectTarget(effectSkillId) == EffectTargetType.WideOnce)
      {
        /* 발동 스킬의 위치 타입이 전체 한번 이라면 지연 없음 */
        sprayTypeDelay = 0.0f;
      }
      else if (TableCreatureSkill.GetActiveEffectSpray(effectSkillId) == EffectSprayType.Serial)
      {
        sprayTypeDelay = GameHandler.direction.skillValue._skillSerialDelay;
      }

      for (i = 0; i < targets.Count; i++)
      {
        if (targets[i].GetCreatureHp() == 0)
        {
          continue;
        }

        StartCoroutine(ShowAfterSkillEffect(caster, skillId, tileId, targets[i], -1, Vector3.zero));

        // Zero-HP targets hit the continue above, so no gap is taken after them.
        if (i + 1 < targets.Count)
        {
          yield return new WaitForSeconds(sprayTypeDelay);
        }
      }
    }

    /// <summary>
    /// Uses the same gap rules as AfterEffectToTargets, applied to the end tiles for Straight
    /// skills or to every range tile otherwise.
    /// </summary>
    private IEnumerator AfterEffectToTiles(CreatureActivatior caster, int skillId, int tileId, List<int> rangeTiles)
    {
      int effectSkillId = skillId;
      float sprayTypeDelay = 0.0f;
      int i = 0;

      if (TableCreatureSkill.GetActiveEffectTarget(effectSkillId) == EffectTargetType.WideOnce)
      {
        /* 발동 스킬의 위치 타입이 전체 한번 이라면 지연 없음 */
        sprayTypeDelay = 0.0f;
      }
      else if (TableCreatureSkill.GetActiveEffectSpray(effectSkillId) == EffectSprayType.Serial)
      {
        sprayTypeDelay = GameHandler.direction.skillValue._skillSerialDelay;
      }

      if (TableCreatureSkill.GetActiveEffectAction(effectSkillId) == EffectActionType.Straight)
      {
        List<int> lastTiles = GameHandler.skillFunc.GetSkillRangeLastTiles(caster, tileId, effectSkillId);

        for (i = 0; i < lastTiles.Count; i++)
        {
          StartCoroutine(ShowAfterSkillEffect(caster, skillId, tileId, null, lastTiles[i], Vector3.zero));

          if (i + 1 < lastTiles.Count)
          {
            yield return new WaitForSeconds(sprayTypeDelay);
          }
        }
      }
      else
      {
        for (i = 0; i < rangeTiles.Count; i++)
        {
          StartCoroutine(ShowAfterSkillEffect(caster, skillId, tileId, null, rangeTiles[i], Vector3.zero));

          if (i + 1 < rangeTiles.Count)
          {
            yield return new WaitForSeconds(sprayTypeDelay);
          }
        }
      }
    }

    /// <summary>
    /// After-effect version of ActiveEffectToExceptOnTiles. Unlike the other after spawners, it
    /// uses only the Serial check and does not zero the gap for WideOnce active effects.
    /// </summary>
    private IEnumerator AfterEffectToExceptOnTiles(CreatureActivatior caster, int skillId, int tileId, List<int> rangeTiles)
    {
      int effectSkillId = skillId;
      int[] exceptTileIds = null;

      if(caster != null)
      {
        exceptTileIds = caster.GetCreatureGameData().tileIndexArray;
      }

      bool isExceptTile = false;
      List<int> targetTiles = null;

      int i = 0;
      int j = 0;

      /* 위치 : 타일 예외 */
      if (TableCreatureSkill.GetActiveEffectAction(effectSkillId) == EffectActionType.Straight)
      {
        targetTiles = GameHandler.skillFunc.GetSkillRangeLastTiles(caster, tileId, effectSkillId);
      }
      else
      {
        targetTiles = rangeTiles;
      }

      if (targetTiles == null)
      {
        yield break;
      }

      for (i = 0; i < targetTiles.Count; i++)
      {
        isExceptTile = false;

        if (exceptTileIds != null)
        {
          for (j = 0; j < exceptTileIds.Length; j++)
          {
            if (exceptTileIds[j] == targetTiles[i])
            {
              isExceptTile = true;
              break;
            }
          }
        }

        if (isExceptTile)
        {
          continue;
        }

        StartCoroutine(ShowAfterSkillEffect(caster, skillId, tileId, null, targetTiles[i], Vector3.zero));

        if ((i + 1 < targetTiles.Count)
            && (TableCreatureSkill.GetActiveEffectSpray(effectSkillId) == EffectSprayType.Serial))
        {
          yield return new WaitForSeconds(GameHandler.direction.skillValue._skillSerialDelay);
        }
      }
    }

    /// <summary>
    /// Visits the same eleven points in the same order as ActiveEffectToWideRandom, so each after
    /// effect lands where an active effect did.
    /// </summary>
    private IEnumerator AfterEffectToWideRandom(CreatureActivatior caster, int tileId, int skillId)
    {
      int effectSkillId = skillId;
      int i = 0;
      float sprayTypeDelay = 0.0f;

      /* 위치 : 무작위 */
      if (TableCreatureSkill.GetActiveEffectTarget(effectSkillId) == EffectTargetType.WideOnce)
      {
        /* 발동 스킬의 위치 타입이 전체 한번 이라면 지연 없음 */
        sprayTypeDelay = 0.0f;
      }
      else if (TableCreatureSkill.GetActiveEffectSpray(effectSkillId) == EffectSprayType.Serial)
      {
        sprayTypeDelay = GameHandler.direction.skillValue._skillSerialDelay;
      }

      Vector3 randomPos = Vector3.zero;

      for (i = 0; i < _posArray.Count; i++)
      {
        randomPos.x = _posArray[_xPosArrayIndexes[i]];
        randomPos.y = _posArray[_yPosArrayIndexes[i]];

        StartCoroutine(ShowAfterSkillEffect(caster, skillId, tileId, null, -1, randomPos));

        if (i + 1 < _posArray.Count)
        {
          yield return new WaitForSeconds(sprayTypeDelay);
        }
      }
    }

    private void AfterEffectToWideOnce(CreatureActivatior caster, int skillId)
    {
      // With no target, tile -1 and a zero vector, ShowAfterSkillEffect spawns this effect at the
      // world origin before SetEffectParentByTeam runs.
      StartCoroutine(ShowAfterSkillEffect(caster, skillId, -1, null, -1, Vector3.zero));
    }


    /// <summary>
    /// Applies the numbers for the skill's primary type and returns the extra time the caller
    /// should wait. Field skills use GameHandler.data.fieldSkillLevel with upgrade 0, and creature
    /// skills use the caster's skill and upgrade levels. Any primary type other than Active, Buff
    /// or Debuff applies nothing and returns 0.
    /// </summary>
    private float ApplySkillValue(CreatureActivatior caster,
                                  int skillId,
                                  int tileId,
                                  List<int> tileIds,
                                  List<CreatureActivatior> targets,
                                  bool isFieldSkill)
    {
      float directionTime = 0.0f;

      /* 스킬 종류 체크 후 적절한 수치 반영 */
      switch (TableCreatureSkill.GetPrimaryType(skillId))
      {
      case SkillPrimaryType.Active:
        if (isFieldSkill)
        {
          directionTime = ApplyActiveSkillValue(caster, tileId, skillId,
                                                GameHandler.data.fieldSkillLevel, 0,
                                                tileIds, targets);
        }
        else
        {
          if (caster != null)
          {
            directionTime = ApplyActiveSkillValue(caster, tileId, skillId,
                                                  caster.GetCreatureGameData().skillLevel, caster.GetCreatureGameData().skillUpgradeLevel,
                                                  tileIds, targets);
          }
          else
          {
            // Without a caster, a creature skill is applied at level 1 with upgrade 0.
            directionTime = ApplyActiveSkillValue(caster, tileId, skillId, 1, 0, tileIds, targets);
          }
        }
        break;
      case SkillPrimaryType.Buff:
      case SkillPrimaryType.Debuff:
        if (isFieldSkill)
        {
          directionTime = AddBuffSkillValueToTargets(tileId, skillId,
                                                     GameHandler.data.fieldSkillLevel, 0,
                                                     caster, targets);
        }
        else
        {
          if (caster != null)
          {
            directionTime = AddBuffSkillValueToTargets(tileId, skillId,
                                                       caster.GetCreatureGameData().skillLevel, caster.GetCreatureGameData().skillUpgradeLevel,
                                                       caster, targets);
          }
          else
          {
            directionTime = AddBuffSkillValueToTargets(tileId, skillId, 1, 0, caster, targets);
          }
        }
        break;
      }

      return directionTime;
    }

    /// <summary>
    /// 적의 생명력을 감소시키거나(공격 스킬) 추가 능력(버프,디버프)를 부여
    /// </summary>
    private float ApplyActiveSkillValue(CreatureActivatior caster,
                                        int tileId,
                                        int skillId,
                                        int skillLevel,
                                        int skillUpgradeLevel,
                                        List<int> tileIds,
                                        List<CreatureActivatior> targets)
    {
      float directionTime = 0.0f;

      SkillSecondaryType secondaryType = TableCreatureSkill.GetSecondaryType(skillId);
      EffectTargetType effectTarget = TableCreatureSkill.GetActiveEffectTarget(skillId);

      /* 카메라 흔들기 여부 */
      bool isShakeCamera = false;

      // Camera shake is considered only when the placement is neither Target nor WideRandom, and
      // only for plain DamageMulti or DamageValue. ActiveEffectToWideRandom handles its own shake.
      if ((effectTarget != EffectTargetType.Target) &&
          (effectTarget != EffectTargetType.WideRandom))
      {
        if (secondaryType == SkillSecondaryType.DamageMulti ||
            secondaryType == SkillSecondaryType.DamageValue)
        {
          isShakeCamera = true;
        }
      }

      // The recovery amount is computed before any damage is applied, and is read back from
      // GameHandler.skill.recoverHp after the loop.
      if (TableCreatureSkill.GetSecondaryType(skillId) == SkillSecondaryType.DamageMultiAndRecovery)
      {
        GameHandler.skill.GetRecoveryDamageMultiAndRecovery(caster, targets, tileIds, skillId, skillLevel, skillUpgradeLevel);
      }

      /* 해당 스킬 타입에 따른 확인 */
      Tile tile = null;
      // Applies the skill once for each pair of range tile and living target where the tile's
      // linked creature is that target. If two range tiles link the same target, it is applied
      // once per tile.
      for (int i = 0; i < tileIds.Count; i++)
      {
        tile = GameHandler.data.GetTileInfo(tileIds[i]);
        for (int v = 0; v < targets.Count; v++)
        {
          // HP is rechecked for every tile, so a target killed by an earlier tile's hit is skipped
          // from then on.
          if (targets[v].GetCreatureHp() == 0)
          {
            continue;
          }

          if (tile._linkedCreature != null && tile._linkedCreature == targets[v])
          {
            // directionTime keeps only the most recent call's value: results of 0.5, then 0.8,
            // then 0.3 leave 0.3.
            directionTime = GameHandler.skill.ApplyActiveSkillTarget(caster, skillId, skillLevel, skillUpgradeLevel, tileId, targets[v], tileIds[i]);

            // Big bosses never trigger this per-hit shake.
            if (!targets[v].IsBigBoss() && isShakeCamera)
            {
              switch (secondaryType)
              {
              case SkillSecondaryType.DamageMultiAndAtkValueByTarget:
              case SkillSecondaryType.DamageMultiAndDefValueByTarget:
              case SkillSecondaryType.DamageMultiAndHealInterruptRatioByTarget:
              case SkillSecondaryType.DamageValueAndHealInterruptRatioByTarget:
              case SkillSecondaryType.DamageMultiAndDotValueByTarget:
              case SkillSecondaryType.DamageMultiAndDispellByTarget:
              case SkillSecondaryType.DamageValueAndDispellByTarget:
              case SkillSecondaryType.DamageMultiAndEnergyChargeValueByTarget:
              case SkillSecondaryType.DamageMulti:
              case SkillSecondaryType.DamageValue:
              case SkillSecondaryType.DamageMultiAndRecovery:
                GameHandler.direction.ProduceShakeCamera(CameraShakeType.NormalAttack);
                break;
              }
            }
          }
        }
      }

      if (TableCreatureSkill.GetSecondaryType(skillId) == SkillSecondaryType.DamageMultiAndRecovery)
      {
        // A positive recovery shows healing numbers and a heal effect on the caster, fires the
        // RecoveryIncrease ability with that amount, and adds _recoverHpTime to the last hit's
        // time.
        if (GameHandler.skill.recoverHp > 0)
        {
          GameHandler.damage.PrintHealing(caster.transform.position, GameHandler.skill.recoverHp);
          GameHandler.direction.ShowCreatureEffect("eff_skill_heal_01", caster, EffectType.Normal, true);
          GameHandler.abilityhandler.UseAbility(caster, null, AbilityType.RecoveryIncrease, GameHandler.skill.recoverHp);

          directionTime += GameHandler.direction.skillValue._recoverHpTime;
        }
      }

      return directionTime;
    }

    /// <summary>
    /// 타겟에게 수행
    /// </summary>
    private float AddBuffSkillValueToTargets(int tileId,
                                             int skillId,
                                             int skillLevel,
                                             int skillUpgradeLevel,
                                             CreatureActivatior caster,
                                             List<CreatureActivatior> targets)
    {
      // Adds the buff or debuff to each living target. The result is a fixed 1.0 seconds of extra
      // wait, even when every target was skipped or the list is empty.
      for (int t = 0; t < targets.Count; t++)
      {
        if (targets[t].GetCreatureHp() == 0)
        {
          continue;
        }

        GameHandler.skill.AddBuffSkillValue(caster, targets[t], skillId, skillLevel, skillUpgradeLevel, 0.0f);
      }

      return 1.0f;
    }

    /// <summary>
    /// Destroys effectObject after time seconds. It runs a 0-to-1 iTween value tween on this
    /// component's own object and destroys the effect in the completion callback. Callbacks are
    /// found by method name, so renaming OnUpateSkillEffect or OnCompelteSkillEffect breaks the
    /// removal.
    /// </summary>
    public void DestroyEffectDelay(GameObject effectObject, float time)
    {
      iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", time,
                                             "onupdate", "OnUpateSkillEffect",
                                             "OnComplete", "OnCompelteSkillEffect",
                                             "OnCompleteTarget", gameObject,
                                             "OnCompleteParams", effectObject));
    }
    /// <summary>
    /// Empty handler named as the tween's per-frame update callback.
    /// </summary>
    private void OnUpateSkillEffect()
    {

    }

    /// <summary>
    /// Receives the effect that DestroyEffectDelay passed as the completion parameter.
    /// </summary>
    private void OnCompelteSkillEffect(object effect)
    {
      Destroy((GameObject)effect);
    }

    /// <summary>
    /// 스킬컷인 연출
    /// </summary> 
    public void ShowSkillCutIn(CreatureActivatior creature, int skillId)
    {
      // Filled per element below. An element outside the switch leaves the names empty and the
      // colour fully transparent.
      string illustBg = string.Empty;			//배경
      string illustLightBg = string.Empty;		//라인라이트배경
      string illustIcon = string.Empty;	//속성아이콘
      Color backgrondLightColor = new Color32(0, 0, 0, 0);


      // A null creature means a field skill. A banner is shown only when the skill's caster type
      // is Field; otherwise this method displays nothing.
      if (creature == null)
      {
        //필드스킬일때
        switch (TableCreatureSkill.GetElemental(skillId))
        {
        case ElementalType.Dark:
          illustBg = "ui_field_skillaction_dark_bg_02";
          illustLightBg = "ui_field_skillaction_dark_bg_03";
          backgrondLightColor = new Color32(119, 46, 153, 255);
          illustIcon = "icon_elemental_dark";
          break;
        case ElementalType.Fire:
          illustBg = "ui_field_skillaction_fire_bg_02";
          illustLightBg = "ui_field_skillaction_fire_bg_03";
          backgrondLightColor = new Color32(153, 46, 51, 255);
          illustIcon = "icon_elemental_fire";
          break;
        case ElementalType.Forest:
          illustBg = "ui_field_skillaction_forest_bg_02";
          illustLightBg = "ui_field_skillaction_forest_bg_03";
          backgrondLightColor = new Color32(94, 153, 46, 255);
          illustIcon = "icon_elemental_forest";
          break;
        case ElementalType.Light:
          illustBg = "ui_field_skillaction_light_bg_02";
          illustLightBg = "ui_field_skillaction_light_bg_03";
          backgrondLightColor = new Color32(196, 160, 9, 255);
          illustIcon = "icon_elemental_light";
          break;
        // Neutral sets no light background and keeps the transparent colour.
        case ElementalType.Neutral:
          illustBg = "ui_field_skillaction_neutral_bg_02";
          illustIcon = "icon_elemental_neutral";
          break;
        case ElementalType.Water:
          illustBg = "ui_field_skillaction_water_bg_02";
          illustLightBg = "ui_field_skillaction_water_bg_03";
          backgrondLightColor = new Color32(46, 97, 153, 255);
          illustIcon = "icon_elemental_water";
          break;
        }

        if (TableCreatureSkill.GetCaster(skillId) == SkillCasterType.Field)
        {
          if (TableCreatureSkill.GetSecondaryType(skillId) == SkillSecondaryType.MoveRestricrion)
          {
            _moveRestrictionSkillCutIn_illust.spriteName = illustLightBg;
            _moveRestrictionSkillCutIn_illust_bg.color = backgrondLightColor;
            _moveRestrictionSkillName.text = TableCreatureSkill.GetName(skillId);
            _moveRestrictionSkillIcon.spriteName = illustIcon;
            // The placeholders {0}, {1} and {2} receive the skill's value, multiplier and ratio at
            // level 1 and upgrade 0, regardless of the field skill level.
            _moveRestrictionSkillDesc.text = string.Format(TableCreatureSkill.GetDescription(skillId), Util.GameContents.GetSkillValue(skillId, 1, 0),
                                                           Util.GameContents.GetSkillMulti(skillId, 1, 0), Util.GameContents.GetSkillRatio(skillId, 1, 0));

            _moveRestrictionSkillCuntIn.SetActive(true);

            // Hides the banner after _skillCutInPlayTime through DisableCutInObject, which
            // receives the banner as the completion parameter.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", GameHandler.direction.skillValue._skillCutInPlayTime,
                                                   "OnUpdate", "UpdateCutInDirection",
                                                   "OnComplete", "DisableCutInObject",
                                                   "OnCompleteTarget", gameObject,
                                                   "OnCompleteParams", _moveRestrictionSkillCuntIn));
          }
          else
          {
            _fieldSkillCuntIn_illustBg.spriteName = illustBg;
            _fieldSkillIcon.spriteName = illustIcon;
            _fieldSkillNameLabel.text = TableCreatureSkill.GetName(skillId);
            _fieldSkillCutIn.SetActive(true);

            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", GameHandler.direction.skillValue._skillCutInPlayTime,
                                                   "OnUpdate", "UpdateCutInDirection",
                                                   "OnComplete", "DisableCutInObject",
                                                   "OnCompleteTarget", gameObject,
                                                   "OnCompleteParams", _fieldSkillCutIn));
          }
        }
      }
      else
      {
        // Creature banners use the _01 background variant of each element, while field banners use
        // _02 and _03.
        switch (TableCreatureSkill.GetElemental(skillId))
        {
        case ElementalType.Dark:
          illustBg = "ui_field_skillaction_dark_bg_01";
          break;
        case ElementalType.Fire:
          illustBg = "ui_field_skillaction_fire_bg_01";
          break;
        case ElementalType.Forest:
          illustBg = "ui_field_skillaction_forest_bg_01";
          break;
        case ElementalType.Light:
          illustBg = "ui_field_skillaction_light_bg_01";
          break;
        case ElementalType.Neutral:
          illustBg = "ui_field_skillaction_neutral_bg_01";
          break;
        case ElementalType.Water:
          illustBg = "ui_field_skillaction_water_bg_01";
          break;
        }

        // Player-team casters use the player banner, and every other team uses the enemy banner.
        // Both switch the illustration to the creature's atlas and sprite from TableCreature by
        // its table index.
        if (creature.GetCreatureGameData().teamSide == GameHandler.data.playerTeam)
        {
          string illustAtlas = TableCreature.GetIllustAtlasName(creature.GetCreatureGameData().tableIndex);
          string illust = TableCreature.GetIllustName(creature.GetCreatureGameData().tableIndex);

          Util.ATLAS.ChangeAtlasWithSprite(_playerSkillCuntIn_illust, illustAtlas, illust);

          _playerSkillCuntIn_illustBg.spriteName = illustBg;
          _playerSkillNameLabel.text = TableCreatureSkill.GetName(skillId);
          _playerSkillCuntIn.SetActive(true);

          iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", GameHandler.direction.skillValue._skillCutInPlayTime,
                                                 "OnUpdate", "UpdateCutInDirection",
                                                 "OnComplete", "DisableCutInObject",
                                                 "OnCompleteTarget", gameObject,
                                                 "OnCompleteParams", _playerSkillCuntIn));
        }

          
        else
        {
          string illustAtlas = TableCreature.GetIllustAtlasName(creature.GetCreatureGameData().tableIndex);
          string illust = TableCreature.GetIllustName(creature.GetCreatureGameData().tableIndex);

          Util.ATLAS.ChangeAtlasWithSprite(_enemySkillCuntIn_illust, illustAtlas, illust);

          _enemySkillCuntIn_illustBg.spriteName = illustBg;
          _enemySkillNameLabel.text = TableCreatureSkill.GetName(skillId);

          _enemySkillCuntIn.SetActive(true);

          iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", GameHandler.direction.skillValue._skillCutInPlayTime,
                                                 "OnUpdate", "UpdateCutInDirection",
                                                 "OnComplete", "DisableCutInObject",
                                                 "OnCompleteTarget", gameObject,
                                                 "OnCompleteParams", _enemySkillCuntIn));
        }
      }
    }

    /// <summary>
    /// Per-frame handler named by the cut-in tweens; it does nothing.
    /// </summary>
    private void UpdateCutInDirection()
    {

    }

    /// <summary>
    /// Completion handler for the cut-in tweens. It only hides the banner, so the same object can
    /// be shown again.
    /// </summary>
    private void DisableCutInObject(GameObject cutInObject)
    {
      cutInObject.SetActive(false);
    }

    /// <summary>
    /// 스킬범위 표시 소멸
    /// </summary> 
    public void HideAllSkillRangeMark(bool isDoDestroy)
    {
      // Fades only the marks registered in _skillRangeList, which are those parented to
      // _skillMarkRoot, and passes isDoDestroy through to each FadeOut. The list is then emptied,
      // so a second call does nothing.
      for (int i = 0; i < _skillRangeList.Count; i++)
      {
        _skillRangeList[i].FadeOut(isDoDestroy);
      }

      _skillRangeList.Clear();
    }

    /// <summary>
    /// 스킬 실행 중 이펙트를 출력하기 전에
    /// 남아있는 스킬 위치 마크를 지움
    /// </summary>
    public void DestroySkillRangeMark()
    {
      // Unity postpones the actual removal from Destroy until after the current update, so
      // childCount stays stable during this loop. _skillRangeList is not cleared here.
      for (int i = 0; i < _skillMarkRoot.childCount; i++)
      {
        Destroy(_skillMarkRoot.GetChild(i).gameObject);
      }
    }

    /// <summary>
    /// 공격자의 기를 모으는 스킬의 범위를 표시함
    /// </summary>
    public void ShowAttackerChargedSkillRangeDirection(CreatureActivatior attacker, int destTileIndex, int skillIndex)
    {
      // Stores the destination tile on the attacker before marking. Every mark created below goes
      // into the attacker's chargingSkillRangeList, and none into _skillRangeList.
      attacker.GetCreatureskill().chargingSkillTileId = destTileIndex;

      List<int> rangeTiles = null;
      List<CreatureActivatior> targets = null;
      List<CreatureActivatior> chainTargets = null;

      rangeTiles = GameHandler.skillFunc.FindSkillRangeTileIndexes(attacker, destTileIndex, skillIndex);
      targets = GameHandler.skillFunc.FindSkillRangeTargets(attacker, rangeTiles, skillIndex);

      int skillchainid = attacker.GetCreatureskill().skillidChain;

      if (skillchainid > 0)
      {
        chainTargets = GameHandler.skillFunc.FindSkillRangeTargets(attacker, rangeTiles, skillchainid);
      }

      SkillRangeMark mark = null;

      for (int i = 0; i < rangeTiles.Count; i++)
      {
        // The attacker's first tile gets the current-tile mark. This check runs before the
        // destination skip, so a destination equal to that tile still gets it.
        if (rangeTiles[i] == attacker.GetCreatureGameData().tileIndexArray[0])
        {
          GameHandler.direction.ShowCurrentTileMark(rangeTiles[i], true);
        }

        // The destination tile itself gets no range or target mark.
        if (rangeTiles[i] == destTileIndex)
        {
          continue;
        }

        Tile thisTile = GameHandler.data.GetTileInfo(rangeTiles[i]);

        if (thisTile == null)
        {
          Debug.Log("tile == null");
          continue;
        }

        // An empty tile gets a plain range mark under the charging root. An occupied tile gets a
        // charging target mark only if its occupant is a target; a non-target occupant gets no
        // mark.
        if (thisTile._linkedCreature == null)
        {
          //아무도 없다면 빨간색 타겟
          mark = ShowSkillRangeMark(thisTile, _skillMarkRootcharging);

          if (mark != null)
          {
            attacker.GetCreatureskill().chargingSkillRangeList.Add(mark);
          }
        }
        else
        {
          for (int v = 0; v < targets.Count; v++)
          {
            if (thisTile._linkedCreature == targets[v])
            {
              // A null result from CheckSkillTargetTileCharging is not recorded on the attacker.
              mark = GameHandler.skillFunc.CheckSkillTargetTileCharging(thisTile._tileId, skillIndex, GameHandler.data.currentTeam, false);

              if (mark != null)
              {
                attacker.GetCreatureskill().chargingSkillRangeList.Add(mark);
              }
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// 공격자의 스킬 범위를 표시함
    /// </summary>
    public void ShowAttackerActiveSkillRangeDirection(CreatureActivatior attacker)
    {
      int skillIndex = attacker.GetCreatureskill().skillId;

      // A skill id of zero or less means no active skill, so nothing is drawn.
      if (skillIndex <= 0)
      {
        return;
      }

      List<int> rangeTiles = null;
      List<CreatureActivatior> targets = null;
      List<CreatureActivatior> chainTargets = null;

      // The range is measured from the attacker's first tile. Marks on empty tiles go under
      // _skillMarkRoot and into _skillRangeList, and target tiles are handed to
      // CheckSkillTargetTile with false.
      rangeTiles = GameHandler.skillFunc.FindSkillRangeTileIndexes(attacker, attacker.GetCreatureGameData().tileIndexArray[0], skillIndex);
      targets = GameHandler.skillFunc.FindSkillRangeTargets(attacker, rangeTiles, skillIndex);

      int skillchainid = attacker.GetCreatureskill().skillidChain;

      if (skillchainid > 0)
      {
        chainTargets = GameHandler.skillFunc.FindSkillRangeTargets(attacker, rangeTiles, skillchainid);
      }

      Tile thisTile = null;

      for (int i = 0; i < rangeTiles.Count; i++)
      {
        if (rangeTiles[i] == attacker.GetCreatureGameData().tileIndexArray[0])
        {
          GameHandler.direction.ShowCurrentTileMark(rangeTiles[i], true);
        }

        thisTile = GameHandler.data.GetTileInfo(rangeTiles[i]);

        if (null == thisTile)
        {
          continue;
        }

        if (thisTile._linkedCreature == null)
        {
          //아무도 없다면 빨간색 타겟
          ShowSkillRangeMark(thisTile, null);
        }
        else
        {
          for (int v = 0; v < targets.Count; v++)
          {
            if (thisTile._linkedCreature == targets[v])
            {
              GameHandler.skillFunc.CheckSkillTargetTile(thisTile._tileId, skillIndex, GameHandler.data.currentTeam, false);
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// 스킬 연쇄 범위를 표시함
    /// </summary>
    public void ShowAttackerChainSkillRangeDirection(CreatureActivatior attacker)
    {
      // Chain-skill counterpart of the active range display. It passes true to
      // CheckSkillTargetTile and leaves occupied tiles unmarked when chainTargets is null.
      int chainid = attacker.GetCreatureskill().skillidChain;

      if (chainid <= 0)
      {
        return;
      }

      List<int> rangeTiles = null;
      List<CreatureActivatior> chainTargets = null;

      rangeTiles = GameHandler.skillFunc.FindSkillRangeTileIndexes(attacker, attacker.GetCreatureGameData().tileIndexArray[0], chainid);
      chainTargets = GameHandler.skillFunc.FindSkillRangeTargets(attacker, rangeTiles, chainid);

      Tile thisTile = null;

      for (int i = 0; i < rangeTiles.Count; i++)
      {
        if (rangeTiles[i] == attacker.GetCreatureGameData().tileIndexArray[0])
        {
          GameHandler.direction.ShowCurrentTileMark(rangeTiles[i], true);
        }

        thisTile = GameHandler.data.GetTileInfo(rangeTiles[i]);

        if (null == thisTile)
        {
          continue;
        }

        if (thisTile._linkedCreature == null)
        {
          //아무도 없다면 빨간색 타겟
          ShowSkillRangeMark(thisTile, null);
        }
        else
        {
          if (chainTargets == null)
          {
            continue;
          }

          for (int v = 0; v < chainTargets.Count; v++)
          {
            if (thisTile._linkedCreature == chainTargets[v])
            {
              GameHandler.skillFunc.CheckSkillTargetTile(thisTile._tileId, chainid, GameHandler.data.currentTeam, true);
            }
          }
        }
      }
    }

    /// <summary>
    /// 필드스킬사용시 스킬 범위 표시 처리(표시 as '현재 타일')
    /// </summary> 
    public void ShowFieldSkillRange(int curTileId, List<int> tileIds, List<CreatureActivatior> targets)
    {
      Tile thisTile = null;

      // Field skills get range marks on empty tiles and enemy-style target marks on tiles whose
      // occupant is in targets. Both kinds go under _skillMarkRoot and are registered for
      // HideAllSkillRangeMark.
      for (int i = 0; i < tileIds.Count; i++)
      {
        thisTile = GameHandler.data.GetTileInfo(tileIds[i]);

        if (null == thisTile)
        {
          continue;
        }

        if (thisTile._linkedCreature == null)
        {
          ShowSkillRangeMark(thisTile, null);
        }
        else
        {
          if (targets == null)
          {
            continue;
          }

          for (int v = 0; v < targets.Count; v++)
          {
            if (thisTile._linkedCreature == targets[v])
            {
              ShowSkillTargetMark(thisTile, null);
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// 스킬의 범위에 포함된 적이 있을 때 표시됨
    /// </summary> 
    public SkillRangeMark ShowSkillTargetMark(Tile targetTile, Transform parent, bool isEnemy = true)
    {
      // The prefab depends on isEnemy. With a null parent, the mark goes under _skillMarkRoot and
      // is registered for HideAllSkillRangeMark; marks under a caller's parent are left for the
      // caller to manage.
      GameObject targetMarkEmitter = null;
      SkillRangeMark targetMarkScript = null;
      Transform parentObject = parent;

      if (null == parent)
      {
        parentObject = _skillMarkRoot;
      }

      if (isEnemy)
      {
        targetMarkEmitter = ResourceLoader.CreatePrefab("EffectUI/", "ui_mark_skilltarget_enemy.prefab", parentObject);
      }
      else
      {
        targetMarkEmitter = ResourceLoader.CreatePrefab("EffectUI/", "ui_mark_skilltarget_player", parentObject);
      }

      // The SkillRangeMark component is added at run time, so the prefab does not need to carry
      // it.
      targetMarkScript = targetMarkEmitter.AddComponent<SkillRangeMark>();

      if (null == parent)
      {
        _skillRangeList.Add(targetMarkScript);
      }

      // The world position is set after parenting, so the mark sits on the tile regardless of the
      // parent's transform.
      targetMarkEmitter.transform.position = targetTile.transform.position;

      return targetMarkScript;
    }

    /// <summary>
    /// 스킬 범위 표시
    /// </summary> 
    public SkillRangeMark ShowSkillRangeMark(Tile targetTile, Transform parent)
    {
      GameObject rangeMarkEmitter = null;
      SkillRangeMark rangeMarkScript = null;
      Transform parentObject = parent;

      if (null == parent)
      {
        parentObject = _skillMarkRoot;
      }

      // Plain range mark; the parent and registration rules match ShowSkillTargetMark.
      rangeMarkEmitter = ResourceLoader.CreatePrefab("EffectUI/", "ui_mark_skillrange.prefab", parentObject);
      rangeMarkScript = rangeMarkEmitter.AddComponent<SkillRangeMark>();

      if (null == parent)
      {
        _skillRangeList.Add(rangeMarkScript);
      }

      rangeMarkEmitter.transform.position = targetTile.transform.position;

      return rangeMarkScript;
    }

    /// <summary>
    /// 출력한 모든 스킬이펙트 삭제
    /// </summary>
    public void DestroySkillEffect()
    {
      // Removes only effects parented under _skillEffectRoot, using the same deferred-destroy loop
      // as DestroySkillRangeMark.
      for (int i = 0; i < _skillEffectRoot.childCount; i++)
      {
        GameObject go = _skillEffectRoot.GetChild(i).gameObject;
        Destroy(go);
      }
    }

    #region -- //레이드 결정 공격 --
    /// <summary>
    /// Starts the raid finishing strike and separately waits _activeSkillWideAreaRunTime before
    /// sending the raid result. The result is not tied to the strike finishing, so it goes out
    /// before the damage whenever the strike's random gaps add up to more than that time.
    /// </summary>
    public IEnumerator RaidLastAttackCoroutine()
    {
      StartCoroutine(ProduceLastAttackSkill());
      yield return new WaitForSeconds(GameHandler.direction.skillValue._activeSkillWideAreaRunTime);

      //결과출력
      GameHandler.dungeonUI.SendRaidResult();
    }

    /// <summary>
    /// 무작위 장소에 이펙트 출력 후 보스에게 공격
    /// </summary>
    private IEnumerator ProduceLastAttackSkill()
    {
      // The first red-team creature is treated as the boss, and the strike's skill id comes from
      // the raid table for the current raid number.
      CreatureActivatior bigBoss = GameHandler.data.redTeamCreatures[0];

      //레이드 - 레이드 마지막 공격
      int skillId = TableRaidList.GetGemAttackIndex(GSingleton<StorageDungeon>.instance.currentRaidTableNo);

      GameObject skillEffect = null;

      int i = 0;

      Vector3 randomPosition = Vector3.zero;
      // Spawns eleven effects at the same scatter points as wide random skills, each followed by a
      // random 0 to 0.3 second wait from UnityEngine.Random. Damage therefore lands up to about
      // 3.3 seconds after the strike starts.
      for (i = 0; i < _posArray.Count; i++)
      {
        randomPosition.x = _posArray[_xPosArrayIndexes[i]];
        randomPosition.y = _posArray[_yPosArrayIndexes[i]];

        skillEffect = ResourceLoader.CreatePrefab("EffectCombat/",
                                                  Util.Text.StringFormat(TableCreatureSkill.GetActiveEffect(skillId), ".prefab"), randomPosition);
        Util.Layer.SetSortingLayer(skillEffect, "EffectUpper");
        // Parenting under _skillEffectRoot lets DestroySkillEffect clear these effects later.
        skillEffect.transform.parent = _skillEffectRoot;

        float delay = UnityEngine.Random.Range(0.0f, 0.3f);

        yield return new WaitForSeconds(delay);
      }

      float resultDamage = 0.0f;
      // Damage is the table value times the elemental rate, minus the boss's defense, passed
      // through the buff damage reduction, plus (boss level − 1) times the increase value. For
      // example, 1000 × 1.5 − 200 = 1300; if the reduction leaves that unchanged, a level 5 boss
      // with increase 50 adds 200, giving 1500.
      float elementalValue = CreatureDamageBase.GetElementalRate(TableCreatureSkill.GetElemental(skillId), bigBoss.GetCreatureGameData().elemental);

      resultDamage = TableCreatureSkill.GetResultByValue(skillId);
      resultDamage *= elementalValue;
      resultDamage -= bigBoss.GetCreatureGameData().defense;
      resultDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(bigBoss, ref resultDamage);

      resultDamage += ((bigBoss.GetCreatureGameData().level - 1) * TableCreatureSkill.GetIncreaseValue(skillId));

      // Any result of zero or less becomes 1, so the strike always deals at least 1 HP.
      if (resultDamage <= 0.0f)
      {
        resultDamage = 1.0f;
      }

      // The HP loss uses the floored integer, while the damage number below shows the unfloored
      // float.
      bigBoss.DecreaseHP(Mathf.FloorToInt(resultDamage));
      bigBoss.SyncHPGauge();
      bigBoss.UnderAttackBySkill(skillId);

      GameHandler.damage.ShowSkillDamage(skillId, bigBoss.transform.position, resultDamage, 0.5f);
    }
    #endregion
  }
}
