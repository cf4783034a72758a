/*
 * Builds and runs the battle board: CreateDungeonBackground loads the dungeon art, lays out a grid
 * of tile collider objects, registers each tile in GameHandler.data.tileInfos by index, and then
 * creates the tile grid sprite. Later calls place terrain and consumable objects on those tiles,
 * pick the field-skill set for the current mode, and answer questions about empty tiles. The class
 * relies on that ordering. Initialize must find the object root before any object is created, and
 * the tile registry must be filled before any method looks tiles up by index. Most work goes
 * through the GameHandler static handlers and the shared data object.
 */
using System.Collections.Generic;
using System;
using creatures;
using UnityEngine;
using static Util;

//던젼에 대해서 처리한다.
namespace Creatures
{
    public class DungeonHandler : MonoBehaviour
    {
        //던젼 데이터
        private GameObject _dungeonObject;//던젼 Root오브젝트.

        /// <summary>
        /// Parent passed to every CreateTileObject call; it is null until Initialize runs and is
        /// cleared again in OnDestroy.
        /// </summary>
        private Transform _dungeonObjectRoot;

        /// <summary>
        /// First sprite renderer found in the tile grid prefab; the fade methods and their iTween
        /// callbacks write its alpha, so they need CreateTileGrid to have run.
        /// </summary>
        private SpriteRenderer _tileGridRenderer;

        private ParticleSystem[] _particleSystemArray = null;//연출 파티클
        private Animator[] _animatorArray = null;            //연출 애니매이션
        /// <summary>
        /// Animator speeds saved at creation, index-aligned with _animatorArray, so that
        /// EnableDungeonAnimation(true) can restore the speed each animator had before it was
        /// paused.
        /// </summary>
        private float[] _animationSpeedArray = null;

        /// <summary>
        /// 던젼 테이블 생성에 필요한 데이터
        /// </summary>
        private Vector3 _scrollTileStartPos = new Vector3(0, 0, 0);
        private Vector3 _baseTileStartPos = new Vector3(0, 0, 0);

        /// <summary>
        /// 오브젝트 스폰/타일 index 값
        /// </summary>
        private Dictionary<int, int> _spawnObjectIndexes = new Dictionary<int, int>();

        public Transform dungeonObjectRoot
        {
            get { return _dungeonObjectRoot; }
        }

        public Vector3 baseTileStartPos
        {
            get { return _baseTileStartPos; }
        }

        private void OnDestroy()
        {
            this._dungeonObjectRoot = null;
        }

        /// <summary>
        /// Must run before any of the object-creating methods, because they all parent new objects
        /// under _dungeonObjectRoot.
        /// </summary>
        public void Initialize()
        {
            _dungeonObjectRoot = transform.FindChild("DungeonObjectRoot");
        }

        /// <summary>
        /// Builds the visual background and the logical tile grid in one pass; the tile indexes
        /// assigned here are the ids every other method passes to GetTileInfo.
        /// </summary>
        public void CreateDungeonBackground()
        {
            int tileXCount = GameHandler.data.tileXCount;
            int tileYCount = GameHandler.data.tileYCount;
            float tileWidth = GameHandler.data.tileWidth;
            float tileHeight = GameHandler.data.tileHeight;
            float spacing = GameHandler.data.spacing;


            //던젼은 데이터 테이블 참조 필요.
            _dungeonObject = ResourceLoader.CreatePrefab(TableDungeon.GetDungeonFolder(GameHandler.data._currentDungeonNo),
                TableDungeon.GetDungeonBg(GameHandler.data._currentDungeonNo) + ".prefab");

            // The background is parented under Logic_Game/Dungeon rather than under this handler,
            // while the collider tiles created below go under this handler's TileColliderRoot.
            _dungeonObject.transform.parent = GameObject.Find("Logic_Game").transform.FindChild("Dungeon");
            Transform bgTrans = null;
            Transform fgTrans = null;


            //프리팹 내부 오브젝트 이름에서 배경/전경 구분
            for (int idx = 0; idx < _dungeonObject.transform.childCount; ++idx)
            {
                Transform tempTrans = _dungeonObject.transform.GetChild(idx);

                //배경 체크
                if ((tempTrans.name.Contains("bg")))
                {
                    bgTrans = tempTrans;
                }
                //전경 체크
                if ((tempTrans.name.Contains("fg")))
                {
                    fgTrans = tempTrans;
                }
            }

            // The prefab needs a child whose name contains "bg" and one whose name contains "fg";
            // if several children match, the last one in child order wins, and a name containing
            // both sets both.
            Layer.SetSortingLayer(bgTrans.gameObject, "GameBg");
            Layer.SetSortingLayer(fgTrans.gameObject, "Tile");

            string objectName = string.Empty;
            float x = 0;
            float y = 0;
            int effectiveCount = 0;

            GameObject logicRoot = GameObject.Find("Logic_Game");
            Transform handlerRoot = logicRoot.transform.FindChild("GameHandler");

            //콜리더용 타일 프리팹 생성
            Transform tileRoot = handlerRoot.FindChild("DungeonHandler").FindChild("TileColliderRoot");

            // Starts at the centre of the top row: half the full grid height, less one spacing and
            // half a tile, then shifted down 20. For example, with 4 rows of height 100 and
            // spacing 10, the grid is 4*100+5*10=450 high, so y=225-60-20=145, and later rows
            // follow at 35, -75 and -185.
            y = (tileYCount * tileHeight + (tileYCount + 1) * spacing) * 0.5f;
            y -= spacing + tileHeight * 0.5f;
            y -= 20.0f;
            // The registry is rebuilt from scratch, so the ids restart at 0 and match the running
            // effectiveCount below.
            GameHandler.data.tileInfos.Clear();
            for (int dungeonCol = 0; dungeonCol < tileYCount; ++dungeonCol)
            {
                // Starts at the centre of the leftmost tile. With 4 columns of width 100 and
                // spacing 10, x=-225+60=-165, and each step adds 110, giving -165, -55, 55 and
                // 165.
                x = -(tileXCount * tileWidth + (tileXCount + 1) * spacing) * 0.5f;
                x += tileWidth * 0.5f + spacing;
                for (int dungeonRow = 0; dungeonRow < tileXCount; ++dungeonRow)
                {
                    //오브젝트 이름 규칙 : 순서-열x행(3 -> 0번줄 3번열)
                    objectName = Text.StringFormat(effectiveCount.ToString(), "-", dungeonRow.ToString(), "x", dungeonCol.ToString());

                    //콜리더용 타일 생성
                    GameObject tileObject = new GameObject(objectName);
                    tileObject.transform.parent = tileRoot.transform;
                    tileObject.transform.position = new Vector3(x, y, 0);
                    // Turning 90 degrees about the left axis lays the collider's width-by-height
                    // face in the XY plane where the tiles are placed, with its thickness of 1
                    // along Z.
                    tileObject.transform.Rotate(Vector3.left, 90);
                    tileObject.tag = "Tile";
                    tileObject.layer = LayerMask.NameToLayer("Tile");

                    //이동/공격 이펙트용 오브젝트 생성
                    GameObject moveObject = ResourceLoader.CreatePrefab("EffectUI/", "ui_mark_movable.prefab");
                    // Both marker prefabs are created on every tile as children, so they move and
                    // get destroyed with the tile object.
                    moveObject.transform.parent = tileObject.transform;
                    moveObject.transform.position = tileObject.transform.position;

                    GameObject attackablObject = ResourceLoader.CreatePrefab("EffectUI/", "ui_mark_target.prefab");
                    attackablObject.transform.parent = tileObject.transform;
                    attackablObject.transform.position = tileObject.transform.position;
                    attackablObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    // The x advance comes after the markers have copied the tile's position, so it
                    // only affects the next tile in the row.
                    x += spacing + tileWidth;

                    // Ids run row by row from the top: with 4 tiles per row, the second tile of
                    // the second row gets id 1*4+1=5.
                    Tile tileInfo = tileObject.AddComponent(typeof(Tile)) as Tile;
                    tileInfo.Initialize(effectiveCount);

                    TileObject tileObjectInfo = tileObject.AddComponent(typeof(TileObject)) as TileObject;

                    // Other methods reach a tile's placed object through this link, for example in
                    // IsEmptyTile and in every CreateTileObject call.
                    tileInfo._tileObjectInfo = tileObjectInfo;

                    // The collider size uses tileWidth and tileHeight, and after the rotation
                    // above it covers exactly one tile's footprint; as a trigger it reports
                    // overlaps without blocking anything.
                    BoxCollider collider = tileObject.AddComponent<BoxCollider>();
                    collider.size = new Vector3(tileWidth, 1.0f, tileHeight);
                    collider.isTrigger = true;

                    // Dictionary.Add throws on a repeated key, which is why the registry is
                    // cleared before this loop.
                    GameHandler.data.tileInfos.Add(effectiveCount, tileInfo);

                    effectiveCount++;
                }

                // Moves down one tile pitch (spacing plus height) to the next row; x restarts at
                // the left edge on the next pass.
                y -= spacing + tileHeight;
            }

            // The grid sprite is created here, after all tiles, and starts fully transparent.
            CreateTileGrid();

            // The effect arrays are gathered only at this point, so EnableDungeonAnimation does
            // nothing before CreateDungeonBackground has run.
            _particleSystemArray = _dungeonObject.GetComponentsInChildren<ParticleSystem>();
            _animatorArray = _dungeonObject.GetComponentsInChildren<Animator>();
            _animationSpeedArray = new float[_animatorArray.Length];
            for (int idx = 0; idx < _animationSpeedArray.Length; ++idx)
            {
                _animationSpeedArray[idx] = _animatorArray[idx].speed;
            }
        }


        /// <summary>
        /// Pauses or resumes the background effects. Particle systems are paused or played, and
        /// animators are frozen at speed 0 or given back the speed saved at creation.
        /// </summary>
        public void EnableDungeonAnimation(bool isEnable)
        {
            if (null != _particleSystemArray)
            {
                for (int idx = 0; idx < _particleSystemArray.Length; ++idx)
                {
                    if (isEnable == true)
                    {
                        _particleSystemArray[idx].Play();
                    }
                    else
                    {
                        _particleSystemArray[idx].Pause();
                    }
                }
            }

            if (null != _animatorArray)
            {
                for (int idx = 0; idx < _animatorArray.Length; ++idx)
                {
                    if (isEnable == true)
                    {
                        _animatorArray[idx].speed = _animationSpeedArray[idx];
                    }
                    else
                    {
                        _animatorArray[idx].speed = 0.0f;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the dungeon's tile grid prefab under Logic_Game/Dungeon and hides it by setting
        /// alpha to 0, keeping the rest of the colour.
        /// </summary>
        private void CreateTileGrid()
        {
            GameObject tempObject = null;

            Transform dungeonTransform = GameObject.Find("Logic_Game").transform.FindChild("Dungeon");

            int dungeonNo = GameHandler.data._currentDungeonNo;
            tempObject = ResourceLoader.CreatePrefab(TableDungeon.GetDungeonFolder(dungeonNo), TableDungeon.GetDungeonTileName(dungeonNo) + ".prefab");
            tempObject.transform.parent = dungeonTransform;

            _tileGridRenderer = tempObject.GetComponentInChildren<SpriteRenderer>();

            Color btnColor = _tileGridRenderer.color;
            btnColor.a = 0.0f;
            _tileGridRenderer.color = btnColor;
        }

        public void FadeInTileGrid()
        {
            // iTween tweens a value from 0 to 1 over 2 seconds and calls OnUpdateTileGridAlpha by
            // name on each update, so renaming that callback or the completion callback breaks the
            // fade.
            iTween.ValueTo(this.gameObject,
                iTween.Hash(
                "from", 0.0f,
                "to", 1.0f,
                  "time", 2.0f,
                "onupdate", "OnUpdateTileGridAlpha",
                "OnComplete", "OnCompleteShowTileGridAlpha",
                "OnCompleteTarget", this.gameObject
                ));
        }

        /// <summary>
        /// Fade-out takes 0.5 seconds, from 1 to 0, and uses the same update callback as the
        /// fade-in.
        /// </summary>
        public void FadeOutTileGrid()
        {
            iTween.ValueTo(this.gameObject,
                iTween.Hash(
                "from", 1.0f,
                  "to", 0.0f,
                  "time", 0.5f,
                "onupdate", "OnUpdateTileGridAlpha",
                "OnComplete", "OnCompleteHideTileGridAlpha",
                "OnCompleteTarget", this.gameObject
                ));
        }

        #region iTween

        /// <summary>
        /// Changes only the alpha channel, so any tint set on the renderer is kept.
        /// </summary>
        private void OnUpdateTileGridAlpha(float alpha)
        {
            Color tempColor = _tileGridRenderer.color;
            tempColor.a = alpha;
            _tileGridRenderer.color = tempColor;
        }

        /// <summary>
        /// Sets the alpha to exactly 1 at the end of the tween, so the grid finishes fully opaque
        /// whatever value the last update left.
        /// </summary>
        private void OnCompleteShowTileGridAlpha()
        {
            Color tempColor = _tileGridRenderer.color;
            tempColor.a = 1.0f;
            _tileGridRenderer.color = tempColor;
        }

        /// <summary>
        /// Sets the alpha to exactly 0 at the end of the fade-out.
        /// </summary>
        private void OnCompleteHideTileGridAlpha()
        {
            Color tempColor = _tileGridRenderer.color;
            tempColor.a = 0.0f;
            _tileGridRenderer.color = tempColor;
        }

        #endregion

        /// <summary>
        /// Lays out one column of tile sprites for each outer pass. The outer loop runs tileYCount
        /// times and moves x one pitch to the left each pass, starting from _scrollTileStartPos.x.
        /// The inner loop runs tileXCount times and moves y down from the top-row centre.
        /// </summary>
        private void CreateTileSpriteForScroll()
        {
            float x = _scrollTileStartPos.x;
            float y = 0;

            Transform tileSpriteRoot = transform.parent.FindChild("DirectionHandler").FindChild("ParentRoot").FindChild("TileSpriteslScrollRoot");

            GameObject tempTileObject = null;

            int dungeonNo = GameHandler.data._currentDungeonNo;
            string tileName = TableDungeon.GetDungeonTileName(dungeonNo);

            for (int row = 0; row < GameHandler.data.tileYCount; ++row)
            {
                // y is recomputed at the start of every outer pass with the same formula as the
                // collider grid, so each column starts at the same top position.
                y = (GameHandler.data.tileYCount * GameHandler.data.tileHeight + (GameHandler.data.tileYCount + 1) * GameHandler.data.spacing) * 0.5f;
                y -= GameHandler.data.spacing + GameHandler.data.tileHeight * 0.5f;
                y -= 20.0f;

                for (int col = 0; col < GameHandler.data.tileXCount; ++col)
                {
                    tempTileObject = ResourceLoader.CreatePrefab("Dungeon", tileName + ".prefab");
                    tempTileObject.name = string.Format("scrolltile", row);
                    tempTileObject.tag = "TileSprite";
                    tempTileObject.layer = LayerMask.NameToLayer("Tile");

                    tempTileObject.transform.parent = tileSpriteRoot;
                    tempTileObject.transform.position = new Vector3(x, y, 0);

                    var sr = tempTileObject.GetComponent<SpriteRenderer>();
                    sr.sortingLayerName = "Tile";

                    y -= GameHandler.data.spacing + GameHandler.data.tileHeight;
                }

                // Columns step leftwards by tileWidth plus spacing, unlike the collider grid,
                // which grows rightwards.
                x -= GameHandler.data.tileWidth + GameHandler.data.spacing;
            }

            // The whole scroll root is deactivated once filled, so these sprites stay hidden until
            // something activates it.
            tileSpriteRoot.gameObject.SetActive(false);
        }

        /// <summary>
        /// 던젼 스테이지 지형지물 스킬
        /// 전투지역 지형지물 스킬은 케릭터 불러오기 후에 생성하도록 한다.
        /// </summary>
        public void CreateFieldSkills()
        {
            // Test mode ignores the dungeon type. If test field skills are off, no set is assigned
            // here and fieldSkillSet keeps whatever it held.
            if (GameHandler.rule.isTestMode)
            {
                if (GameHandler.rule._isEnableTestFieldSkill)
                {
                    var idList = TableBattleFieldList.GetFieldSkillNoList(GameHandler.rule._battleFieldListIndex);
                    GameHandler.preLoad.PreLoad_FieldSkillEffect(idList);

                    List<int> list = new List<int>();

                    int randIndex = 0;
                    int listCount = idList.Count;
                    // Builds a sequence of 20 entries drawn uniformly from the test list, with
                    // repeats allowed; the drawn value is used directly as an index into idList.
                    for (int i = 0; i < 20; ++i)
                    {
                        randIndex = Util.RANDOM.GetRandomInGame(0, listCount);
                        list.Add(idList[randIndex]);
                    }

                    GameHandler.data.gameProcessData.fieldSkillSet = new FieldSkillSet(list);
                }
            }
            else
            {
                // Each dungeon kind gets its set from a different source: the challenge arena
                // table, the arena storage, the replay record, or the area's battle field list.
                switch (GSingleton<StorageDungeon>.instance.dungeonProcessorType)
                {
                    case DungeonProcessorType.ChallengeArenaDungeon:

                        List<int> skillNoList = null;
                        List<int> skillRatios = null;

                        Dictionary<int, TableChallengeArenaFieldListData> table = TableChallengeArenaFieldList.GetSheet();
                        foreach (KeyValuePair<int, TableChallengeArenaFieldListData> pair in table)
                        {
                            TableChallengeArenaFieldListData value = pair.Value;
                            // The first table row whose battleFieldNo matches the current dungeon
                            // is used. If no row matches, both lists stay null and the draws below
                            // have nothing to read.
                            if (value.battleFieldNo == GSingleton<StorageDungeon>.instance.currentDungeonNo)
                            {
                                skillNoList = value.fieldSkillNoList;
                                skillRatios = value.fieldSkillRatioList;
                                break;
                            }
                        }

                        GameHandler.preLoad.PreLoad_FieldSkillEffect(skillNoList);

                        List<int> list = new List<int>();

                        int randIndex = 0;
                        int randNo = 0;

                        for (int i = 0; i < 20; ++i)
                        {
                            // skillRatios is index-aligned with skillNoList, so the same randIndex
                            // picks a skill and its chance.
                            randIndex = Util.RANDOM.GetRandomInGame(0, skillNoList.Count);
                            randNo = Util.RANDOM.GetRandomInGame(0, 10000);

                            // The ratio works as a chance in 10000ths of the roll range. With a
                            // ratio of 2500, rolls 1 to 2500 add the skill, while any higher roll,
                            // or a roll of 0, adds -1 instead.
                            if (randNo != 0 && skillRatios[randIndex] >= randNo)
                            {
                                list.Add(skillNoList[randIndex]);
                            }
                            else
                            {
                                // Adding -1 keeps the list at 20 entries when a draw fails, so
                                // each slot still lines up with its position in the sequence.
                                list.Add(-1);
                            }
                        }

                        GameHandler.data.gameProcessData.fieldSkillSet = new FieldSkillSet(list);
                        break;
                    case DungeonProcessorType.ArenaDungeon:
                        // Arena field skills are set up only in the BattleField region; in other
                        // regions fieldSkillSet is left unchanged.
                        if (GameHandler.data.regionType == RegionType.BattleField)
                        {
                            // Once the phase count reaches the sudden-death start turn from the
                            // init table, a sudden-death set replaces the stored list.
                            if (GameHandler.data.phaseCount >= TableInitData.GetSuddenDeathStartTurn(1))
                            {
                                GameHandler.data.gameProcessData.fieldSkillSet = new FieldSkillSet();
                                GameHandler.data.gameProcessData.fieldSkillSet.ComposeSuddenDeathFieldSkill();
                            }
                            else
                            {
                                GameHandler.data.gameProcessData.fieldSkillSet = new FieldSkillSet(GSingleton<StorageArena>.instance.fieldSkillList);
                            }
                            // The stored list is preloaded even when the sudden-death set is used.
                            GameHandler.preLoad.PreLoad_FieldSkillEffect(GSingleton<StorageArena>.instance.fieldSkillList);

                            // On a PvP reconnect, the set resumes at the stored order index
                            // instead of starting from the first entry.
                            if (true == GameHandler.data.isPvPReconnectGame)
                            {
                                GameHandler.data.gameProcessData.fieldSkillSet.SetFieldSkillOrderIndex(GSingleton<StorageArena>.instance.fieldSkillArrayIndex);
                            }
                        }
                        break;
                    case DungeonProcessorType.ReplayDungeon:
                        GameHandler.data.gameProcessData.fieldSkillSet = new FieldSkillSet(GameHandler.replay.currentReplay._fieldSkills);
                        break;
                    default:
                        if (GameHandler.rule._isEnableFieldSkillForSingle)
                        {
                            // A value of -1 from the area table means the area has no field
                            // skills, and then no set is assigned.
                            int battleFieldListNo = TableArea.GetFieldSkillList(GameHandler.data.GetcurrentAreaNo());
                            if (battleFieldListNo != -1)
                            {
                                GameHandler.data.gameProcessData.fieldSkillSet = new FieldSkillSet(battleFieldListNo);
                                GameHandler.preLoad.PreLoad_FieldSkillEffect(TableBattleFieldList.GetFieldSkillNoList(battleFieldListNo));
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// There is no null check here, unlike the methods below, so a field-skill set must already
        /// exist.
        /// </summary>
        public List<int> GetFieldSkillRanges()
        {
            return GameHandler.data.gameProcessData.fieldSkillSet.GetFieldSkillRanges();
        }

        /// <summary>
        /// 턴넘어갈때마다 지형지물 스킬 카운트는 변경시켜준다.
        /// </summary>
        public void UpdateFieldSkillTurn()
        {
            // With no field-skill set, the turn update is skipped, ShowFieldSkillRange returns
            // false and UseFieldSkill returns 0.
            if (GameHandler.data.gameProcessData.fieldSkillSet == null)
            {
                return;
            }

            GameHandler.data.gameProcessData.fieldSkillSet.UpdateFieldSkill();
        }

        public bool ShowFieldSkillRange()
        {
            if (GameHandler.data.gameProcessData.fieldSkillSet == null)
            {
                return false;
            }

            return GameHandler.data.gameProcessData.fieldSkillSet.ShowFieldSkillRange();
        }

        public float UseFieldSkill(bool isChainSkill)
        {
            if (GameHandler.data.gameProcessData.fieldSkillSet == null)
            {
                return 0.0f;
            }

            return GameHandler.data.gameProcessData.fieldSkillSet.UseFieldSkillSet(isChainSkill);
        }

        /// <summary>
        /// Fires the current dungeon's move skill from the dungeon table. It returns 0 when the
        /// dungeon has none (-1); otherwise it returns whatever SkillHandler.UseFieldSkill returns,
        /// using the skill's active point from the creature skill table.
        /// </summary>
        public float UseDungeonReverseElementalSkill(int tileId = -1)
        {
            int skillEffectNo = TableDungeon.GetDungeonSkillForMove(GameHandler.data._currentDungeonNo);
            if (skillEffectNo == -1)
            {
                return 0.0f;
            }

            // The default of -1 means no target tile, and then a null list is passed; any other id
            // is wrapped as a one-tile target list.
            if (-1 != tileId)
            {
                List<int> list = new List<int>();
                list.Add(tileId);

                return GameHandler.skill.UseFieldSkill(skillEffectNo,TableCreatureSkill.GetSkillActivePoint(skillEffectNo), list, true);
            }

            return GameHandler.skill.UseFieldSkill(skillEffectNo, TableCreatureSkill.GetSkillActivePoint(skillEffectNo), null, true);
        }

        /// <summary>
        /// Places the area's fixed terrain objects. The object and spawn-point lists from the
        /// object set are index-aligned, and the spawn-point list must be at least as long as the
        /// object list.
        /// </summary>
        public void CreateConstructObject()
        {
            // A value of -1 means the area has no construct object set, and then nothing is
            // placed.
            int objectSetNo = TableArea.GetConstructObjectSet(GameHandler.data.GetcurrentAreaNo());
            if (objectSetNo == -1)
            {
                return;
            }

            List<int> thingsIdList = TableObjectSet.GetObjectNoList(objectSetNo);
            List<int> spawnPointList = TableObjectSet.GetObjectSpawnPointList(objectSetNo);

            Vector3 transPosition = new Vector3();
            Tile tile = null;
            int idList = -1;
            _spawnObjectIndexes.Clear();
            List<int> randomDataList = new List<int>();
            for (int idx = 0; idx < thingsIdList.Count; ++idx)
            {
                // Spawn points of 16 or more are not tile ids and mean "any empty tile"; those
                // objects are kept for random placement.
                if (16 <= spawnPointList[idx])
                {
                    randomDataList.Add(thingsIdList[idx]);
                }
                else
                {
                    // Each fixed tile may appear only once in the set, because Dictionary.Add
                    // throws when a tile index repeats.
                    _spawnObjectIndexes.Add(spawnPointList[idx], thingsIdList[idx]);
                }
            }


            // The fixed placements run before the random ones, so the emptiness checks in
            // GetRandomEmptyTile run after they are in place.
            foreach (KeyValuePair<int, int> pair in _spawnObjectIndexes)
            {
                int tileIndex = pair.Key;
                int objectNo = pair.Value;

                idList = tileIndex;

                tile = GameHandler.data.GetTileInfo(idList);
                transPosition = tile.transform.position;
                TileObject tileObject = tile._tileObjectInfo;
                tileObject.CreateTileObject(idList, objectNo, transPosition, _dungeonObjectRoot);
            }


            //임의 지정 오브젝트
            for (int idx = 0; idx < randomDataList.Count; ++idx)
            {
                // An object is skipped, not retried, when no empty tile is left.
                idList = GetRandomEmptyTile();
                if (-1 == idList)
                {
                    continue;
                }

                tile = GameHandler.data.GetTileInfo(idList);
                transPosition = tile.transform.position;
                TileObject tileObject = tile._tileObjectInfo;
                tileObject.CreateTileObject(idList, randomDataList[idx], transPosition, _dungeonObjectRoot);
            }
        }

        /// <summary>
        /// Returns true only when a consumable was attempted and placed. It returns false if one
        /// already exists, if the spawn rate is 0, if the roll fails, if the area has no set, or if
        /// no tile is available.
        /// </summary>
        public bool CreateConsumableObject()
        {
            if (IsHaveConsumableObject() == true)
            {
                return false;
            }

            // In test mode the rule's probability replaces the area's rate, including a rule value
            // of 0, which disables spawning.
            int spawnRate = TableArea.GetConsumableObjectSpwanRate(GameHandler.data.GetcurrentAreaNo());
            if (GameHandler.rule.isTestMode == true)
            {
                spawnRate = GameHandler.rule._ObjectProbability;
            }

            if (spawnRate == 0)
            {
                return false;
            }

            // Spawns when the roll falls below the rate. With a rate of 3000, rolls 1 to 2999 pass
            // and every higher roll does not.
            int userRandScore = Util.RANDOM.GetRandomInGame(1, 10000);
            if (userRandScore >= spawnRate)
            {
                return false;
            }
            int objectSetNo = TableArea.GetConsumableObjectSet(GameHandler.data.GetcurrentAreaNo());
            if (objectSetNo == -1)
            {
                return false;
            }

            // The challenge arena places every entry of the set, while other regions place one
            // randomly chosen entry.
            if (GameHandler.data.regionType == RegionType.ChallengeArena)
            {
                List<int> thingsIdList = TableObjectSet.GetObjectNoList(objectSetNo);
                List<int> spawnPointList = TableObjectSet.GetObjectSpawnPointList(objectSetNo);

                // The two lists are read as pairs, so a length mismatch aborts before anything is
                // placed.
                if (thingsIdList.Count != spawnPointList.Count)
                {
                    LOG.DebugError("Not equal GetObjectNoList count and GetObjectSpawnPointList count");
                    return false;
                }

                for (int idx = 0; idx < thingsIdList.Count; ++idx)
                {
                    Vector3 transPosition = new Vector3();
                    Tile tile = null;
                    int idList = -1;

                    // Here only the exact value 16 means a random empty tile; any other value is
                    // used directly as a tile id.
                    if (spawnPointList[idx] == 16)
                    {
                        idList = GetRandomEmptyTile();
                    }
                    else
                    {
                        idList = spawnPointList[idx];
                    }

                    if (-1 == idList)
                    {
                        continue;
                    }

                    tile = GameHandler.data.GetTileInfo(idList);
                    transPosition = tile.transform.position;
                    TileObject tileObject = tile._tileObjectInfo;
                    tileObject.CreateTileObject(idList, thingsIdList[idx], transPosition, _dungeonObjectRoot);
                }
            }
            else
            {
                // Picks one object at random, then uses its index-aligned spawn point from the
                // second list.
                List<int> ThingsIdList = TableObjectSet.GetObjectNoList(objectSetNo);

                int randIndex = Util.RANDOM.GetRandomInGame(0, ThingsIdList.Count);
                int ObjectId = ThingsIdList[randIndex];

                Vector3 transPosition = new Vector3();
                Tile tile = null;
                int idList = -1;


                List<int> spawnPointList = TableObjectSet.GetObjectSpawnPointList(objectSetNo);

                //화면 밖일경우 비어있는 타일로 세팅
                if (spawnPointList[randIndex] == 16)
                {
                    // Falls back to any empty tile; if none is left, the method returns false
                    // without placing anything.
                    idList = GetRandomEmptyTile();
                }
                else
                {
                    idList = spawnPointList[randIndex];
                }

                if (-1 == idList)
                {
                    return false;
                }

                tile = GameHandler.data.GetTileInfo(idList);
                transPosition = tile.transform.position;
                TileObject tileObject = tile._tileObjectInfo;
                tileObject.CreateTileObject(idList, ObjectId, transPosition, _dungeonObjectRoot);
            }
           
            return true;
        }

        /// <summary>
        /// Rebuilds the saved objects on their saved tiles. The object list is emptied first, and
        /// each TileObjectData entry supplies the tile id and object id.
        /// </summary>
        public void CreateTileObjectFromSaveFile()
        {
            GameHandler.data.dungeonObjectList.Clear();

            Tile tile = null;
            TileObject tileObj = null;

            foreach (TileObjectData i in GameHandler.data.dungeonObjectSaveDataList)
            {
                tile = GameHandler.data.GetTileInfo(i._tileId);
                tileObj = tile._tileObjectInfo;
                tileObj.CreateTileObject(i._tileId, i._objectId, tile.transform.position, _dungeonObjectRoot);
            }
        }

        /// <summary>
        /// Construct objects come first so that the consumable placement's empty-tile search and
        /// its existing-consumable check see them, and field skills are chosen last.
        /// </summary>
        public void CreateDungeonObject()
        {
            CreateConstructObject();
            CreateConsumableObject();
            CreateFieldSkills();
        }

        /// <summary>
        /// same Tile/Object for PVP continue or replay game
        /// </summary>
        public void CreateDungeonObjectByContinue()
        {
            // Rebuilds the board from the arena storage so a continued PvP game matches the stored
            // state. Each stored field object's position is a tile id.
            StorageArena storage = GSingleton<StorageArena>.instance;
            var fieldObjList = storage.fieldObjectList;

            foreach (var fieldObj in fieldObjList)
            {
                Tile tile = GameHandler.data.GetTileInfo(fieldObj.position);
                TileObject tileObj = tile._tileObjectInfo;
                tileObj.CreateTileObject(fieldObj.position, fieldObj.data_id, tile.transform.position, _dungeonObjectRoot);
            }

            // CreateFieldSkills must leave a set in place here, because the next line calls into
            // it with no null check.
            CreateFieldSkills();
            GameHandler.data.gameProcessData.fieldSkillSet.SetFieldSkillRangePvPReconnect(GSingleton<StorageArena>.instance.fieldSkillRanges);
        }

        /// <summary>
        /// Runs each placed object's per-turn skill against the creatures of the team whose turn it
        /// is and returns the longest delay. For example, delays of 0, 1.5 and 0.8 give 1.5, and an
        /// empty object list gives 0.
        /// </summary>
        public float UpdateConstructObjcectSkillByTurn(bool isChainSkill)
        {
            float resultDelayTime = 0.0f;
            float delayTime = 0.0f;

            // The loop variable has the same name as the _dungeonObject field and hides it inside
            // the loop; the field itself is not touched.
            foreach (TileObject _dungeonObject in GameHandler.data.dungeonObjectList)
            {
                if (GameHandler.data.currentTeam == TeamEnum.BlueTeam)
                {
                    delayTime = _dungeonObject.UpdateObjectSkillByTurn(GameHandler.data.blueTeamCreatures, isChainSkill);
                }
                else
                {
                    delayTime = _dungeonObject.UpdateObjectSkillByTurn(GameHandler.data.redTeamCreatures, isChainSkill);
                }

                // While the result is still 0, any delay is taken as it comes; after that, only
                // larger delays replace it.
                if (resultDelayTime == 0.0f)
                {
                    resultDelayTime = delayTime;
                }
                else
                {
                    if (delayTime > resultDelayTime)
                    {
                        resultDelayTime = delayTime;
                    }
                }
            }

            return resultDelayTime;
        }

        /// <summary>
        /// True as soon as any placed object reports itself consumable; CreateConsumableObject uses
        /// this to allow only one consumable on the board at a time.
        /// </summary>
        public bool IsHaveConsumableObject()
        {
            foreach (TileObject _dungeonObject in GameHandler.data.dungeonObjectList)
            {
                if (_dungeonObject.IsComsumableObject() == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Destroys the object's GameObject, resets the tile's object info, and removes it from the
        /// placed list, so the tile counts as empty again.
        /// </summary>
        public void DestroyDungeonObject(int tileId)
        {
            Tile tile = GameHandler.data.GetTileInfo(tileId);
            TileObject tileObject = tile._tileObjectInfo;
            Destroy(tileObject.dungeonObject);
            tileObject.ResetObjectInfo();
            GameHandler.data.dungeonObjectList.Remove(tileObject);
        }

        public void DestroyDungeonObjects()
        {
            foreach (TileObject _dungeonObject in GameHandler.data.dungeonObjectList)
            {
                Destroy(_dungeonObject.dungeonObject);
                _dungeonObject.ResetObjectInfo();
            }

            // The list is cleared after the loop because a collection cannot be changed while
            // foreach is iterating it.
            GameHandler.data.dungeonObjectList.Clear();
        }

        /// <summary>
        /// Appends distinct random tile ids from 0 to 15 to tileIndexes until it holds randomCount
        /// ids or no candidate tile remains. Ids already in the list are kept and count toward the
        /// total.
        /// </summary>
        public void GetRandomTileList(int randomCount, List<int> tileIndexes, bool isCheckEmpty)
        {
            while (true)
            {
                if (HasRemainingTile(tileIndexes, isCheckEmpty) == false)
                {
                    break;
                }

                // A draw that repeats an id already in the list, or that hits a non-empty tile
                // when isCheckEmpty is set, is thrown away and drawn again; HasRemainingTile ends
                // the loop once nothing is left to pick.
                int randomTileIndex = Util.RANDOM.GetRandomInGame(0, 16);
                if (tileIndexes.Exists(x => x == randomTileIndex))
                {
                    continue;
                }

                if (isCheckEmpty == true)
                {
                    if (IsEmptyTile(randomTileIndex) == true)
                    {
                        tileIndexes.Add(randomTileIndex);
                    }
                }
                else
                {
                    tileIndexes.Add(randomTileIndex);
                }

                if (tileIndexes.Count >= randomCount)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// True if some tile from 0 to 15 is not yet in the list and, when isCheckEmpty is set, is
        /// also empty.
        /// </summary>
        private bool HasRemainingTile(List<int> tileIndexes, bool isCheckEmpty)
        {
            for (int tile = 0; tile < 16; ++tile)
            {
                if (!tileIndexes.Contains(tile) && (isCheckEmpty == false || IsEmptyTile(tile)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns -1 when no tile is empty; otherwise it keeps drawing ids from 0 to 15 until it
        /// hits an empty one.
        /// </summary>
        public int GetRandomEmptyTile()
        {
            //비어있는 타일이 있는지 체크한다. 없을경우 done!
            bool isHaveEmptyTile = false;
            // This first scan guards the draw loop below, which would otherwise never end on a
            // full board.
            for (int tile = 0; tile < GameHandler.data.GetTileCount(); ++tile)
            {
                if (IsEmptyTile(tile) == true)
                {
                    isHaveEmptyTile = true;
                    break;
                }
            }

            if (isHaveEmptyTile == false)
            {
                return -1;
            }

            bool isOk = true;
            int randomId = -1;

            //비어있는 타일을 찾는다.
            do
            {
                randomId = Util.RANDOM.GetRandomInGame(0, 16);
                isOk = !IsEmptyTile(randomId);
            }
            while (isOk == true);

            return randomId;
        }

        /// <summary>
        /// Same check as the first scan of GetRandomEmptyTile, but against a caller-supplied tile
        /// map instead of the live registry.
        /// </summary>
        public bool IsHaveEmptyTileInVirtual(Dictionary<int, Tile> virtualTileInfos)
        {
            bool ret = false;

            //비어있는 타일이 있는지 체크한다.
            for (int tile = 0; tile < GameHandler.data.GetTileCount(); ++tile)
            {
                if (IsEmptyTileInVirtual(tile, virtualTileInfos) == true)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 지형지물이 없는 타일의 경우는 true 반환
        /// </summary>
        /// <param name="tileId"></param>
        /// <returns></returns>
        public bool IsEmptyTile(int tileId)
        {
            // A tile id that is not in the registry counts as not empty.
            Tile tile = GameHandler.data.GetTileInfo(tileId);
            if (null == tile)
            {
                return false;
            }

            bool isEmptyTile = false;//타일 자체가 비어있는가?
            bool isEmptyObject = false;//타일열의 지형지물이 비어있는가?

            // Only Normal tiles can be empty; any other attribute makes the tile unavailable even
            // with no object on it.
            if (tile._attribute == TileAttr.Normal)
            {
                isEmptyTile = true;
            }

            TileObject tileObject = tile._tileObjectInfo;
            isEmptyObject = tileObject.IsEmptyObject();

            // Both conditions must hold: a Normal tile and no placed object.
            return isEmptyTile && isEmptyObject == true ? true : false;
        }

        /// <summary>
        /// 빅보스 스킬 사용을 위한 체크 함수(강제배치를 가능하게함.)
        /// </summary>
        /// <param name="tileId"></param>
        /// <returns></returns>
        public bool IsEmptyTileAllowBigboss(int tileId)
        {
            Tile tile = GameHandler.data.GetTileInfo(tileId);
            if (null == tile)
            {
                return false;
            }

            bool isEmptyTile = false;//타일 자체가 비어있는가?
            bool isEmptyObject = false;//타일열의 지형지물이 비어있는가?

            // Same as IsEmptyTile, but a BigBoss tile also counts, so big boss placement can use
            // those tiles.
            if (tile._attribute == TileAttr.Normal || tile._attribute == TileAttr.BigBoss)
            {
                isEmptyTile = true;
            }

            TileObject tileObject = tile._tileObjectInfo;
            isEmptyObject = tileObject.IsEmptyObject();

            return isEmptyTile && isEmptyObject == true ? true : false;
        }

        /// <summary>
        /// Same test as IsEmptyTile, applied to a caller-supplied map keyed by tile id; an id
        /// missing from the map counts as not empty.
        /// </summary>
        public bool IsEmptyTileInVirtual(int tileId, Dictionary<int, Tile> virtualTileInfos)
        {
            if (virtualTileInfos.ContainsKey(tileId) == false)
            {
                return false;
            }

            Tile tile = null;
            if (!virtualTileInfos.TryGetValue(tileId, out tile))
            {
                return false;
            }

            bool isEmptyTile = false;//타일 자체가 비어있는가?
            bool isEmptyObject = false;//타일열의 지형지물이 비어있는가?

            if (tile._attribute == TileAttr.Normal)
            {
                isEmptyTile = true;
            }

            TileObject tileObject = tile._tileObjectInfo;
            isEmptyObject = tileObject.IsEmptyObject();

            return isEmptyTile && isEmptyObject == true ? true : false;
        }
    }//end of class
}//end of namespace
