/*
 * Builds creature GameObjects for both teams from several sources: the player's formation deck,
 * area and spawn-point tables, challenge-arena bot tables, PvP server records, continue-save
 * records, and the big boss's split data. Each builder loads a prefab, parents it under a team
 * root, and adds the creature components in a fixed order. It then registers the creature on the
 * tile map and in the shared blue or red list in GameHandler.data, and starts an entrance
 * coroutine on this handler. Awake must run before any builder, because it finds those roots. The
 * remaining methods read the same shared lists to sort creatures into dying and reviving sets,
 * decide whether a side is wiped out or stuck, and destroy creatures.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using creatures;



namespace Creatures
{
    /// <summary>
    /// Component that spawns, classifies and removes battle creatures. Every spawn path ends in one
    /// of the shared team lists in GameHandler.data. Red-side creatures, the ones built with isFlip
    /// set, go to redTeamCreatures and all others to blueTeamCreatures.
    /// </summary>
    public class CreatureHandler : MonoBehaviour
    {
        /// <summary>
        /// Parent transforms for spawned creatures, looked up by name in Awake. Blue spawns are
        /// placed under the first and red spawns under the second.
        /// </summary>
        private Transform _blueTeamRoot;
        private Transform _redTeamRoot;

        /// <summary>
        /// Stat snapshot of the dead blue creature that CreateFreindCreature destroys to make room
        /// for the friend. It is written only in that branch, and the read-only property below
        /// exposes it.
        /// </summary>
        private PrevCreatureGameData _prevCreatureGameData = new PrevCreatureGameData();
        public PrevCreatureGameData prevCreatureGameData { get { return _prevCreatureGameData; } }

        private Transform _preLoadRootTrfm; 
        /// <summary>
        /// Wave step for challenge-arena preloading. PreLoadEnemyCreaturesChallengeArena only does
        /// work when waveCount is a multiple of this value. For example, waves 5 and 10 preload,
        /// while wave 7 just sets the completion flag and returns.
        /// </summary>
        private readonly int _maxPreLoadWaveCount = 5;
        private Dictionary<int, List<GameObject> > _dicPreCreateCreatures = new Dictionary<int, List<GameObject>>();

        /// <summary>
        /// Resolves the team roots and the preload root by scene object name. GameObject.Find
        /// returns null when no active object has that name, so a missing "-----TeamCreature" or
        /// "Logic_Game" object makes the following .transform access throw before any creature can
        /// be spawned.
        /// </summary>
        private void Awake()
        {
            Transform tmpTeamCreaturesTrfm = GameObject.Find("-----TeamCreature").transform;
            _blueTeamRoot = tmpTeamCreaturesTrfm.FindChild("BlueTeam").transform;
            _redTeamRoot = tmpTeamCreaturesTrfm.FindChild("RedTeam").transform;

            Transform tmpLogicGameTrfm = GameObject.Find("Logic_Game").transform;
           _preLoadRootTrfm = tmpLogicGameTrfm.FindChild("PreLoadRoot");
        }

        /// <summary>
        /// Spawns the player's side at the start of a normal dungeon area. Test mode uses the test
        /// id list; otherwise the active formation deck is used. After spawning, one random
        /// creature may show a talk box.
        /// </summary>
        public void CreatePlayerCreatureInGame()
        {
            // Only the list for the player's own color is emptied, so the opposing list keeps
            // whatever it already holds.
            if (GameHandler.data.playerTeam == TeamEnum.BlueTeam)
                GameHandler.data.blueTeamCreatures.Clear();
            if (GameHandler.data.playerTeam == TeamEnum.RedTeam)
                GameHandler.data.redTeamCreatures.Clear();

            List<int> positions = null;
            int areaNo = GameHandler.data.GetcurrentAreaNo();
            // The area's spawn-point set supplies the tiles: the A list is used when the player is
            // blue and the B list when the player is red. The list is indexed by the formation's
            // integer value, so it must have an entry for every slot used.
            int spawnPointNo = TableArea.GetSpawnPointNo(areaNo);
            if (GameHandler.data.playerTeam == TeamEnum.BlueTeam)
            {
                positions = TableCreatureSpawnPoint.GetATeamSpawnPointList(spawnPointNo);
            }
            else
            {
                positions = TableCreatureSpawnPoint.GetBTeamSpawnPointList(spawnPointNo);
            }

            // In test mode each test id takes the next formation, starting at Leader, and the
            // spawn entry with that formation's index. A value of -1 as creatureId tells the
            // builder to use the second argument directly as the table index.
            if (GameHandler.rule.isTestMode)
            {
                Formation formation = Formation.Leader;
                for (int i = 0; i < GameHandler.data.testPlayerCreatureIds.Count; i++)
                {
                    CREATE_CREATURE_PREFAB(-1, GameHandler.data.testPlayerCreatureIds[i], positions[(int)formation], -1, 1, 0, 0, formation, CreatureType.TestPlayer, GameHandler.data.playerTeam);
                    formation++;
                }
            }
            else
            {
                FormationDeck deck = null;
                // The challenge-arena dungeon uses the user's custom deck instead of the currently
                // selected formation deck.
                if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ChallengeArenaDungeon)
                {
                    deck = GSingleton<StorageUser>.instance.customFormationDeck;
                }
                else
                {
                    deck = FormationDeck.current;
                }

                // Rebuilt on every call: it maps each deck creature's table index to the tile
                // where that creature starts.
                GameHandler.data.dicfirstTileIndex.Clear();
                CreatureActivatior refActivator = null;
                // Walks formation slots from Leader up to, but not including, integer value 4.
                // Empty deck slots return null and are skipped, so their spawn tiles stay unused.
                for (Formation fm = Formation.Leader; (int)fm < 4; fm++)
                {
                    CreatureData creatureData = deck.GetCreatureData(fm);
                    if(creatureData == null)
                        continue;
                    refActivator = CREATE_CREATURE_PREFAB(creatureData.creatureId, creatureData.tableIndex, positions[(int)fm], creatureData.level, creatureData.skillLevel, creatureData.plusLevel, creatureData.transcendenceLevel, fm, CreatureType.Player, GameHandler.data.playerTeam);
                    // Dictionary.Add throws ArgumentException on a repeated key, so two deck
                    // creatures with the same table index stop the loop at the second one.
                    GameHandler.data.dicfirstTileIndex.Add(creatureData.tableIndex, positions[(int)fm]);
                }
            }

            // Talk-box pick: with zero or one creature nobody speaks. Otherwise the draw starts at
            // 1, so index 0 never speaks, and a draw equal to Count, which would be out of range,
            // means nobody speaks. For example, with 4 blue creatures a draw of 2 makes the third
            // creature speak and a draw of 4 skips. This method always draws from the blue list,
            // whichever color the player has.
            if (GameHandler.data.blueTeamCreatures.Count <= 1)
                return;

            int idx = Util.RANDOM.GetRandomInGame(1, GameHandler.data.blueTeamCreatures.Count);
            if (idx == GameHandler.data.blueTeamCreatures.Count)
                return;

            GameHandler.data.blueTeamCreatures[idx].AppearTalkBox();
        }

        /// <summary>
        /// Spawns the red-side NPCs of a story area. Enemy ids come from the area table and tiles
        /// from the spawn point's B list. NPCs are numbered with the global npcCreateOrder counter
        /// instead of a user creature id.
        /// </summary>
        public void CreateEnemyCreaturesInStoryDungeon()
        {
            Formation formation = Formation.Leader;

            // Test branch: fixed tiles 8, 4, 0 and 1 are given in list order, so at most four test
            // enemies can be placed before customEnemyPosition[i] runs out of range. It returns
            // without touching the regular area data.
            if (GameHandler.rule.isTestMode && GameHandler.data.testEnemyCreatureIds.Count > 0)
            {
                List<int> customEnemyPosition = new List<int>();
                customEnemyPosition.Add(8);
                customEnemyPosition.Add(4);
                customEnemyPosition.Add(0);
                customEnemyPosition.Add(1);

                for (int i = 0; i < GameHandler.data.testEnemyCreatureIds.Count; i++)
                {
                    CREATE_CREATURE_PREFAB(-1, GameHandler.data.testEnemyCreatureIds[i], customEnemyPosition[i], -1, 1, 0, 0, formation, CreatureType.TestEnemy, GameHandler.data.enemyTeam);
                    formation++;
                }

                return;
            }

            // Entries in this list can be 0; those are skipped below.
            List<int> enemyCreatureIds = TableArea.GetEnemyCreatureListInArea(GameHandler.data.GetcurrentAreaNo());

            List<int> tileList = new List<int>();
            int spawnPointNo = TableArea.GetSpawnPointNo(GameHandler.data.GetcurrentAreaNo());
            tileList = TableCreatureSpawnPoint.GetBTeamSpawnPointList(spawnPointNo);

            // Area types not listed here leave the type as CreatureType.None.
            CreatureType creatureType = CreatureType.None;
            switch (GameHandler.data.GetAreaType())
            {
                case AreaType.Boss:
                case AreaType.Raid:
                case AreaType.Normal:
                case AreaType.Blitz:
                    creatureType = CreatureType.NormalNPC;
                    break;
                case AreaType.BigBoss:
                case AreaType.RaidBoss:
                    creatureType = CreatureType.BigBossNPC;
                    break;
            }

            // Cleared before spawning so the new wave replaces any previous red creatures in the
            // list. The GameObjects themselves are not destroyed here.
            GameHandler.data.redTeamCreatures.Clear();

            int enemyIndex = 0;
            int tileIndex = -1;
            formation = Formation.Leader;
            for (int i = 0; i < enemyCreatureIds.Count; i++)
            {
                // A zero id is skipped without consuming a spawn entry, so the next real enemy
                // still gets the same tile slot.
                if (enemyCreatureIds[i] == 0)
                    continue;

                // A spawn entry of 16 is not used as a tile; a random empty tile is drawn instead.
                if (tileList[enemyIndex] == 16)
                    tileIndex = GameHandler.dungeon.GetRandomEmptyTile();
                else
                    tileIndex = tileList[enemyIndex];
                if (tileList[enemyIndex] == 16)
                    tileIndex = GameHandler.dungeon.GetRandomEmptyTile();

                // -1 means no tile was available. The enemy is dropped and enemyIndex does not
                // advance, so the next enemy retries the same spawn entry.
                if (tileIndex == -1)
                    continue;

                // npcCreateOrder becomes the creature id and keeps rising across waves, so NPC ids
                // stay distinct across calls. enemyIndex and formation only advance for enemies
                // that were actually placed.
                CREATE_CREATURE_PREFAB(GameHandler.data.npcCreateOrder, enemyCreatureIds[i], tileIndex, -1, 1, 0, 0, formation, creatureType, GameHandler.data.enemyTeam);
                ++enemyIndex;
                ++formation;
                ++GameHandler.data.npcCreateOrder;

                // Stops once every spawn entry has been used. For example, with 4 entries and 6
                // ids, the fifth and later ids are never placed.
                if (enemyIndex > tileList.Count - 1)
                    break;
            }

            // Big-boss areas refresh the boss portrait's raid damage grade once the boss exists.
            if (creatureType == CreatureType.BigBossNPC)
            {
                GameHandler.dungeonUI.bossPortrait.UpdateRaidDamageGrade();
            }

            // Same talk-box draw as the player spawn, but over the red list.
            if (GameHandler.data.redTeamCreatures.Count <= 1)
                return;

            int idx = Util.RANDOM.GetRandomInGame(1, GameHandler.data.redTeamCreatures.Count);
            if (idx == GameHandler.data.redTeamCreatures.Count)
                return;

            GameHandler.data.redTeamCreatures[idx].AppearTalkBox();
        }

        /// <summary>
        /// Spawns one challenge-arena wave. The wave's bot set supplies creature ids, levels, skill
        /// levels and upgrade tiers as parallel lists, and those creatures are placed on random
        /// tiles.
        /// </summary>
        public void CreateEnemyCreaturesChallengeArena()
        {
            // waveCount is treated as 1-based. A value below 1 is logged and clamped to the first
            // wave instead of indexing with a negative number.
            int waveIndex = GameHandler.data.waveCount - 1;

            if (waveIndex < 0)
            {
                Util.LOG.DebugError("Err> CreateEnemyCreaturesChallengeArena() : waveCount < 0");
                waveIndex = 0;
            }

            // Maps the wave to its wave-setting row, and that row to the bot set whose lists are
            // read below.
            int waveSetTableIndex = GSingleton<StorageDungeon>.instance.waveTableIndexList[waveIndex];

            int challengeArenaBotIndex = TableChallengeArenaWaveSetting.GetWaveBotSet(waveSetTableIndex);
            List<int> enemyCreatureIds = TableChallengeArenaBot.GetCreatureNoList(challengeArenaBotIndex);
            List<int> enemyLevels = TableChallengeArenaBot.GetCreatureLevelList(challengeArenaBotIndex);
            List<int> enemySkillLevels = TableChallengeArenaBot.GetCreatureSkillLevelList(challengeArenaBotIndex);
            List<int> enemyUpgradeTiers = TableChallengeArenaBot.GetCreatureUpgradeTierList(challengeArenaBotIndex);

            List<int> tilePositions = new List<int>();
            // Exactly four random tiles are requested, so a bot set with more than four creatures
            // runs past tilePositions.
            GameHandler.dungeon.GetRandomTileList(4, tilePositions, true);
            Formation formation = Formation.Leader;
            for (int i = 0; i < enemyCreatureIds.Count; i++)
            {
                // Entry i of every bot list describes the same creature, so the lists must be at
                // least as long as the id list. The upgrade tier is passed as the upgrade level,
                // and transcendence is fixed at 0.
                CREATE_CREATURE_PREFAB(GameHandler.data.npcCreateOrder, enemyCreatureIds[i], tilePositions[i], enemyLevels[i], enemySkillLevels[i], enemyUpgradeTiers[i], 0, formation, CreatureType.NormalNPC, GameHandler.data.enemyTeam);
                ++formation;
            }

            // Field skill level is taken from the same wave-setting row after the creatures exist.
            GameHandler.data.fieldSkillLevel = TableChallengeArenaWaveSetting.GetFieldSkillLevel(waveSetTableIndex);

            if (GameHandler.data.redTeamCreatures.Count <= 1)
                return;

            int idx = Util.RANDOM.GetRandomInGame(1, GameHandler.data.redTeamCreatures.Count);
            if (idx == GameHandler.data.redTeamCreatures.Count)
                return;

            GameHandler.data.redTeamCreatures[idx].AppearTalkBox();
        }

        /// <summary>
        /// Coroutine that warms the prefab and texture caches for challenge-arena enemies and their
        /// elemental critical effects. isCompleteWaveCreaturPreLoad is false only while this is
        /// loading, and it is set true both on early exit and when loading finishes.
        /// </summary>
        public IEnumerator PreLoadEnemyCreaturesChallengeArena()
        {
            // Nothing is preloaded once waveCount equals the maximum wave count from the init
            // table.
            if (GameHandler.data.waveCount == TableInitData.GetChallengeArenaMaxWaveCount(1))
            {
                GameHandler.data.isCompleteWaveCreaturPreLoad = true;
                yield break;
            }

            // Only every fifth wave does work, per _maxPreLoadWaveCount.
            if (GameHandler.data.waveCount % _maxPreLoadWaveCount != 0)
            {
                GameHandler.data.isCompleteWaveCreaturPreLoad = true;
                yield break;
            }

            GameHandler.data.isCompleteWaveCreaturPreLoad = false;
            string prefabName = string.Empty;
            GameObject prefabGObject = null;
            ElementalType elemental = ElementalType.None;

            // The body sets the flag true at its end, so this while loop runs its body once per
            // call.
            while (!GameHandler.data.isCompleteWaveCreaturPreLoad)
            {
                for (int i = 0; i < _maxPreLoadWaveCount; i++)
                {
                    if (i == _maxPreLoadWaveCount)
                    {
                        break;
                    }

                    // The row is chosen from the current waveCount, so every pass of the outer
                    // loop looks up the same wave's bot set.
                    int waveSetTableIndex = GSingleton<StorageDungeon>.instance.waveTableIndexList[GameHandler.data.waveCount - 1];
                    int challengeArenaBotIndex = TableChallengeArenaWaveSetting.GetWaveBotSet(waveSetTableIndex);
                    List<int> enemyCreatureIds = TableChallengeArenaBot.GetCreatureNoList(challengeArenaBotIndex);

                    for (int k = 0; k < enemyCreatureIds.Count; k++)
                    {
                        prefabName = TableCreature.GetResource(enemyCreatureIds[k]);
                        prefabGObject = PreLoadResourceHandler.PRELOAD_PREPAB(prefabName, PRELOAD_TYPE.CREATURE);
                        // Each load step is followed by a one-frame yield, so one creature costs
                        // four frames: its prefab, that prefab's textures, the critical effect for
                        // its elemental type, and the effect's textures.
                        yield return null;

                        PreLoadResourceHandler.PRELOAD_PREFAB_TEXTURE(prefabGObject);
                        yield return null;

                        elemental = TableCreature.GetElemental(enemyCreatureIds[k]);
                        prefabName = TableBattleAssist.GetCriticalEffect((int)elemental);
                        prefabGObject = PreLoadResourceHandler.PRELOAD_PREPAB(prefabName, PRELOAD_TYPE.EFFECTCOMBAT);
                        yield return null;

                        PreLoadResourceHandler.PRELOAD_PREFAB_TEXTURE(prefabGObject);
                        yield return null;
                    }
                }

                GameHandler.data.isCompleteWaveCreaturPreLoad = true;
            }
        }

        /// <summary>
        /// Spawns one tutorial creature at an explicit tile and formation, as TestPlayer on the
        /// player's team.
        /// </summary>
        public void CreatePlayerByTutorial(int tableId, Formation formation, int tileId)
        {
            CREATE_CREATURE_PREFAB(-1, tableId, tileId, -1, 1, 0, 0, formation, CreatureType.TestPlayer, GameHandler.data.playerTeam);
        }

        /// <summary>
        /// Spawns tutorial creatures from the area spawn points: the A list for a blue player and
        /// the B list for a red player. Id i goes to spawn entry i with formation Leader plus i.
        /// </summary>
        public void CreatePlayerByTutorial(List<int> tableIds)
        {
            List<int> positions = null;
            int areaNo = GameHandler.data.GetcurrentAreaNo();
            int spawnPointNo = TableArea.GetSpawnPointNo(areaNo);
            if (GameHandler.data.playerTeam == TeamEnum.BlueTeam)
            {
                positions = TableCreatureSpawnPoint.GetATeamSpawnPointList(spawnPointNo);
            }
            else
            {
                positions = TableCreatureSpawnPoint.GetBTeamSpawnPointList(spawnPointNo);
            }
            Formation formation = Formation.Leader;
            for (int i = 0; i < tableIds.Count; i++)
            {
                CREATE_CREATURE_PREFAB(-1, tableIds[i], positions[i], -1, 1, 0, 0, formation, CreatureType.TestPlayer, GameHandler.data.playerTeam);
                formation++;
            }
        }

        /// <summary>
        /// Spawns one side of a battlefield match from server records. isPlayer chooses between the
        /// player and enemy team; that team's color picks which list is cleared and which spawn
        /// list, A for blue and B for red, is used.
        /// </summary>
        public void CreateCreatureInBattleField(List<creatures.Creature> creatureList, List<creatures.Item> itemList, bool isPlayer)
        {
            // A null creature list is logged and nothing is spawned or cleared.
            if (null == creatureList)
            {
                Debug.LogError("creatureTroops is null...");
                return;
            }

            int areaNo = GameHandler.data.GetcurrentAreaNo();
            int spawnPointNo = TableArea.GetSpawnPointNo(areaNo);

            List<int> positions = null;
            if (isPlayer == true)
            {
                if (GameHandler.data.playerTeam == TeamEnum.BlueTeam)
                {
                    GameHandler.data.blueTeamCreatures.Clear();
                    positions = TableCreatureSpawnPoint.GetATeamSpawnPointList(spawnPointNo);
                }
                else
                {
                    GameHandler.data.redTeamCreatures.Clear();
                    positions = TableCreatureSpawnPoint.GetBTeamSpawnPointList(spawnPointNo);
                }
            }
            else
            {
                if (GameHandler.data.enemyTeam == TeamEnum.BlueTeam)
                {
                    GameHandler.data.blueTeamCreatures.Clear();
                    positions = TableCreatureSpawnPoint.GetATeamSpawnPointList(spawnPointNo);
                }
                else
                {
                    GameHandler.data.redTeamCreatures.Clear();
                    positions = TableCreatureSpawnPoint.GetBTeamSpawnPointList(spawnPointNo);
                }
            }

            for (int j = 0; j < creatureList.Count; j++)
            {
                CreatureData creatureData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(creatureList[j].creature_id);
            }

            // At most four records are used. Slot i always maps to spawn entry i and formation
            // (Formation)i, even when earlier slots are skipped. For example, with three records
            // where slot 1 has data id 0, creatures go to entries 0 and 2 with formations 0 and 2.
            for (int i = 0; i < 4; i++)
            {
                if (i > creatureList.Count - 1)
                    break;

                // A non-positive creature_data_id marks an empty slot; it is logged and left
                // empty.
                if (0 >= creatureList[i].creature_data_id)
                {
                    Debug.Log("CreatureHandler.cs> creatureTroops[i].creature_data_id = " + creatureList[i].creature_data_id);
                    continue;
                }

                // Player records become CreatureType.Player on playerTeam; all others become
                // CreatureType.Enemy on enemyTeam.
                if (true == isPlayer)
                {
                    CREATE_PVP_CREATURE_PREFAB(creatureList[i], itemList, positions[i], (Formation)i, CreatureType.Player, GameHandler.data.playerTeam);
                    continue;
                }

                CREATE_PVP_CREATURE_PREFAB(creatureList[i], itemList, positions[i], (Formation)i, CreatureType.Enemy, GameHandler.data.enemyTeam);
                continue;
            }
        }

        /// <summary>
        /// Restores a continued battle from saved records: enemy records first, then player
        /// records. For each one, the creature is rebuilt, then its skill energy and stack, buffs,
        /// barrier, ability states and HP are restored.
        /// </summary>
        public void CreateSaveCreaturesInGame()
        {
            CreatureActivatior creature = null;
            CreatureData data = null;

            for (int i = 0; i < GameHandler.data.continueEnemyDataList.Count; i++)
            {
                CreatureSaveData saveData = GameHandler.data.continueEnemyDataList[i];

                // A saved friend creature also refills StorageDungeon.friendCreature from its
                // record. Fields the record lacks are passed as zeros or false, and the creature
                // is still spawned like every other record.
                if (saveData._creatureType == CreatureType.Friend)
                {
                    GSingleton<StorageDungeon>.instance.friendCreature = new CreatureData(saveData._creatureId, saveData._tableIndex, saveData._level, saveData._skillLevel, 0, saveData._reinforceLevel, 0, false, saveData._transcedenceLevel, 0, saveData._skillUpgradeLevel, 0, 0, 0, 0, 0);
                }

                // The save-record builder places no tile info itself.
                creature = CREATE_CREATURE_PREFAB(saveData);
                data = creature.GetCreatureGameData().creaturedata;
                // Enemy records get their saved item list composed onto the creature data; the
                // player loop below does not do this.
                data.ComposeItemDataList(saveData._itemList);

                // Energy and stack count are written before UpdateSkillEnergy so the refresh uses
                // the restored values.
                CreatureSkill skill = creature.GetCreatureskill();
                skill.skillEnergy = saveData._skillEnergy;
                skill.skillStackCount = saveData._skillStackCount;
                skill.UpdateSkillEnergy();

                // Each saved buff is re-added with no source creature, and its remaining duration
                // is then overwritten with the saved count.
                for (int j = 0; j < saveData._buffSkillSaveDataList.Count; j++)
                {
                    BuffSkill buffSkill = GameHandler.skill.AddBuffSkillValue(null, creature, saveData._buffSkillSaveDataList[j]._skillId, saveData._buffSkillSaveDataList[j]._skillLevel, saveData._buffSkillSaveDataList[j]._skillUpgradeLevel, saveData._buffSkillSaveDataList[j]._skillDamageIncreaseMulti);
                    buffSkill.durationCount = saveData._buffSkillSaveDataList[j]._durationCount;

                    SkillSecondaryType type = TableCreatureSkill.GetSecondaryType(saveData._buffSkillSaveDataList[j]._skillId);

                    // All barrier-type buffs set both the HP barrier and the gauge barrier to the
                    // single saved _barrier value, so several barrier buffs still leave one
                    // barrier amount.
                    if (type == SkillSecondaryType.BarrierValue || type == SkillSecondaryType.BarrierRatio || type == SkillSecondaryType.HealRatioAndBarrierValueByTarget)
                    {
                        creature.GetCreatureGameData().buffData._hpBarrier = saveData._barrier;
                        creature.GetCreatureGameData().buffData._gaugeBarrier = saveData._barrier;
                    }
                }

                // The buff UI is refreshed once, after every saved buff has been re-added.
                skill.RenewBuffUI();
                creature.GetCreatureGameData().creaturedata.ability.SetAbilityStateList(creature, saveData._abilityStateList);

                // Big bosses get their health gauge before HP is applied, so the sync or death
                // below has a gauge to act on.
                if (saveData._creatureType == CreatureType.BigBossNPC || saveData._creatureType == CreatureType.BigBossCombineNPC)
                {
                    creature.CreateHealthGauge();
                }

                // An enemy whose saved HP equals 0 exactly goes through the save-game death path;
                // any other value is written as current HP and then mirrored to the gauge.
                if (saveData._hp == 0)
                {
                    creature.DieForSaveGame();
                }
                else
                {
                    creature.SetCreatureHP(saveData._hp);
                    creature.SyncHPGauge();
                }

                if (saveData._creatureType == CreatureType.BigBossNPC || saveData._creatureType == CreatureType.BigBossCombineNPC)
                {
                    GameHandler.dungeonUI.bossPortrait.SetBossPortraitGauge();
                }
            }

            // Player records follow the same restore order as enemies, except that no item list is
            // composed.
            for (int i = 0; i < GameHandler.data.continuePlayerDataList.Count; i++)
            {
                CreatureSaveData saveData = GameHandler.data.continuePlayerDataList[i];

                creature = CREATE_CREATURE_PREFAB(saveData);

                CreatureSkill skill = creature.GetCreatureskill();
                skill.skillEnergy = saveData._skillEnergy;
                skill.skillStackCount = saveData._skillStackCount;
                skill.UpdateSkillEnergy();

                for (int j = 0; j < saveData._buffSkillSaveDataList.Count; j++)
                {
                    BuffSkill buffSkill = GameHandler.skill.AddBuffSkillValue(null, creature, saveData._buffSkillSaveDataList[j]._skillId, saveData._buffSkillSaveDataList[j]._skillLevel, saveData._buffSkillSaveDataList[j]._skillUpgradeLevel, saveData._buffSkillSaveDataList[j]._skillDamageIncreaseMulti);
                    buffSkill.durationCount = saveData._buffSkillSaveDataList[j]._durationCount;

                    SkillSecondaryType type = TableCreatureSkill.GetSecondaryType(saveData._buffSkillSaveDataList[j]._skillId);

                    if (type == SkillSecondaryType.BarrierValue || type == SkillSecondaryType.BarrierRatio || type == SkillSecondaryType.HealRatioAndBarrierValueByTarget)
                    {
                        creature.GetCreatureGameData().buffData._hpBarrier = saveData._barrier;
                        creature.GetCreatureGameData().buffData._gaugeBarrier = saveData._barrier;
                    }
                }

                skill.RenewBuffUI();
                creature.GetCreatureGameData().creaturedata.ability.SetAbilityStateList(creature, saveData._abilityStateList);

                // The saved HP is floored before the check. If the saved value has a fraction,
                // anything below 1 becomes 0 and the creature is treated as dead.
                int hp = Mathf.FloorToInt(saveData._hp);
                // A dead player creature also marks its portrait, is deactivated so the Kill
                // methods skip it, frees its first saved tile, and adds to deadCreatureCount.
                if (hp == 0)
                {
                    creature.DieForSaveGame();
                    skill.SetPortraitState(true);
                    creature.gameObject.SetActive(false);
                    GameHandler.data.SetTileInfo(saveData._tileIndex[0], TileAttr.Empty, null);
                    GameHandler.data.deadCreatureCount++;
                }
                else
                {
                    creature.SyncHPGauge();
                    creature.SetCreatureHP(hp);
                }
            }
        }

        /// <summary>
        /// Rebuilds the big boss from bigBossDivideSaveData as one red BigBossCombineNPC at the
        /// first saved tile, using the saved level, skill, upgrade and transcendence values.
        /// </summary>
        public void CreateCombineBigBoss()
        {
            // Clears the divided flag and empties the red list first, so the combined boss becomes
            // the only entry in that list.
            GameHandler.data.bigBossDivideSaveData._isDivide = false;
            GameHandler.data.redTeamCreatures.Clear();
            CREATE_CREATURE_PREFAB(
                GameHandler.data.bigBossDivideSaveData._creatureId,
                GameHandler.data.bigBossDivideSaveData._tableIndex,
                GameHandler.data.bigBossDivideSaveData._tileIndex[0],
                GameHandler.data.bigBossDivideSaveData._level,
                GameHandler.data.bigBossDivideSaveData._skillLevel,
                GameHandler.data.bigBossDivideSaveData._upgradeLevel,
                GameHandler.data.bigBossDivideSaveData._transcedenceLevel,
                Formation.Leader,
                CreatureType.BigBossCombineNPC,
                TeamEnum.RedTeam);
        }

        /// <summary>
        /// Main builder for deck, table, tutorial, arena and combined-boss spawns. It returns the
        /// new activator, or null if the prefab fails to load or has no jump transform. In that
        /// second case the object and its tile entries already exist, but it joins no team list and
        /// gets no entrance.
        /// </summary>
        private CreatureActivatior CREATE_CREATURE_PREFAB(int creatureId, int tableIndex, int tileId, int level, int skillLevel, int upgradeLevel, int transcendenceLevel, Formation formation, CreatureType creatureType, TeamEnum teamSide)
        {
            // A table index of -1 means: look up the user's owned creature by creatureId and take
            // its table index. That lookup needs a real owned id.
            if (tableIndex == -1)
                tableIndex = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(creatureId).tableIndex;

            string prefabName = TableCreature.GetResource(tableIndex);			
            
			// The prefab file is "<resource name>.prefab" inside the creature folder derived from
			// that same resource name.
			GameObject creatureGameObject = ResourceLoader.CreatePrefab(Util.Path.GetCreatureFolder(prefabName) , prefabName + ".prefab");
			
            // A failed load logs the folder and name and returns null before anything is
            // registered.
            if (null == creatureGameObject)
            {
                Debug.LogError("Faield create creature...! : prefabDir = " + Util.Path.GetCreatureFolder(prefabName));
                Debug.LogError("Faield create creature...! : prefabName = " + prefabName);

                return null;
            }



            // Object names take the form "<id>_Blue_<name>" or "<id>_Red_<name>". The id prefix is
            // left out when creatureId is -1. Blue spawns start at x = 800 and red at x = -800
            // under their team root; only red spawns are flipped.
            StringBuilder objectName = new StringBuilder();
            bool isFlip = false;
            if (teamSide == TeamEnum.BlueTeam)
            {
                if (-1 != creatureId)
                {
                    objectName.Append(creatureId.ToString());
                    objectName.Append("_");
                }

                objectName.Append("Blue_");
                objectName.Append(TableCreature.GetName(tableIndex));
                creatureGameObject.name = objectName.ToString();
                creatureGameObject.transform.parent = _blueTeamRoot;
                creatureGameObject.transform.position = new Vector3(800, 0, 0);
                isFlip = false;
            }
            else
            {
                if (-1 != creatureId)
                {
                    objectName.Append(creatureId.ToString());
                    objectName.Append("_");
                }

                objectName.Append("Red_");
                objectName.Append(TableCreature.GetName(tableIndex));
                creatureGameObject.name = objectName.ToString();
                creatureGameObject.transform.parent = _redTeamRoot;
                creatureGameObject.transform.position = new Vector3(-800, 0, 0);
                isFlip = true;
            }

            // The tag depends on whether the side equals playerTeam, not on color, so a red player
            // team is still tagged "Creature Player".
            if (GameHandler.data.playerTeam == teamSide)
                creatureGameObject.tag = "Creature Player";
            else
                creatureGameObject.tag = "Creature Enemy";

            // The activator receives its particle controller before the game data is created and
            // initialized.
            CreatureParticleController creatureParticleController = creatureGameObject.AddComponent<CreatureParticleController>();

            CreatureActivatior creatureActivator = creatureGameObject.AddComponent<CreatureActivatior>();

            creatureActivator.creatureParticleController = creatureParticleController;

            CreatureGameData data = creatureGameObject.AddComponent<CreatureGameData>();
            // The spawn tile is also stored as baseTileId.
            data.InitCreatureGameData(creatureId, tableIndex, tileId, level, skillLevel, upgradeLevel, transcendenceLevel, creatureType, formation, teamSide);
            data.baseTileId = tileId;

            creatureActivator.CreateTalkBox();

            AbilityIcon abilityIcon = creatureGameObject.AddComponent<AbilityIcon>();
            abilityIcon.Initialize();

            CreatureSkill skill = creatureGameObject.AddComponent<CreatureSkill>();
            skill.Initialize();

            // Both big-boss types load their boss pattern and cover a 2×2 block of tiles in
            // row-major indexing: tileId, the tile to its right, and the two tiles one row below.
            // For example, with tileXCount 6 and tileId 8, the boss covers tiles 8, 9, 14 and 15.
            // The last one built becomes GameHandler.data.bigBoss.
            if (creatureType == CreatureType.BigBossNPC || creatureType == CreatureType.BigBossCombineNPC)
            {
                GameHandler.data.bossPattern.InitBossPattern(tableIndex);
                GameHandler.data.bossPattern.ApplyPatternToBigBoss(creatureActivator);

                GameHandler.data.SetTileInfo(tileId, TileAttr.BigBoss, creatureActivator);
                GameHandler.data.SetTileInfo(tileId + 1, TileAttr.BigBoss, creatureActivator);
                GameHandler.data.SetTileInfo(tileId + GameHandler.data.tileXCount, TileAttr.BigBoss, creatureActivator);
                GameHandler.data.SetTileInfo(tileId + 1 + GameHandler.data.tileXCount, TileAttr.BigBoss, creatureActivator);

                GameHandler.data.bigBoss = creatureActivator;
            }
            else
            {
                // Other creatures cover their one tile and set their attack direction, flipped for
                // red. Only CreatureType.Player gets the guild buff skill.
                GameHandler.data.SetTileInfo(tileId, TileAttr.Creature, creatureActivator);
                creatureActivator.UpdateAttackDirection(TableCreature.GetAttackDirection(tableIndex), isFlip);

                if (creatureType == CreatureType.Player)
                    skill.InitializeGuildBuffSkill();
            }

            creatureGameObject.AddComponent<CreatureHealthGauge>();

            CreatureAttackArrow creatureAttackArrow = creatureGameObject.AddComponent<CreatureAttackArrow>();
            creatureAttackArrow.Flip(isFlip);

            // Effect roots and the alpha and color controls hang off the jump transform. Without
            // it the method stops and returns null.
            Transform jumpTransform = creatureActivator.GetJumpTransform();
            if (null == jumpTransform)
            {
                return null;
            }

            CreateEffectRoot(jumpTransform);

            jumpTransform.gameObject.AddComponent<CreatureAlphaControl>();
            jumpTransform.gameObject.AddComponent<CreatureColorControl>();

            // isFlip, which is true only for red, decides the team list.
            if (isFlip)
                GameHandler.data.redTeamCreatures.Add(creatureActivator);
            else
                GameHandler.data.blueTeamCreatures.Add(creatureActivator);

            // The entrance depends on the type. A BigBossNPC gets a non-combined attack arrow and
            // the boss representation entrance. A combined boss gets the combined arrow, is
            // doubled in x and y, and uses the standard entrance. Red creatures in a
            // ChallengeTower region use the tower entrance, and everything else uses the standard
            // entrance.
            if (creatureType == CreatureType.BigBossNPC)
            {
                creatureAttackArrow.CreateAttackArrow(false);

                BossRepresentation.AppearStart(creatureActivator, tileId);
            }
            else if (creatureType == CreatureType.BigBossCombineNPC)
            {
                creatureAttackArrow.CreateAttackArrow(true);

                creatureActivator.transform.localScale = new Vector3(2.0f,2.0f,1.0f);

                StartCoroutine(GameHandler.direction.ProduceAppearCreature(creatureActivator, tileId)); 
            }
            else if(GameHandler.data.regionType == RegionType.ChallengeTower && teamSide == TeamEnum.RedTeam)
            {
                // These coroutines run on this handler, so Unity stops them if this component's
                // GameObject is destroyed or deactivated.
                StartCoroutine(GameHandler.direction.ProduceAppearChallengeTowerCreature(creatureActivator, tileId));
            }
            else 
                StartCoroutine(GameHandler.direction.ProduceAppearCreature(creatureActivator, tileId)); 

            return creatureActivator;
        }

        /// <summary>
        /// Save-record builder used by CreateSaveCreaturesInGame. Identity, stats, type, formation
        /// and team come from the record, and the first saved tile becomes the spawn and base tile.
        /// Unlike the main builder, it writes no tile info and starts no entrance coroutine.
        /// </summary>
        private CreatureActivatior CREATE_CREATURE_PREFAB(CreatureSaveData creaturesavedata)
        {
            string prefabName = TableCreature.GetResource(creaturesavedata._tableIndex);
			
			GameObject creatureGameObject = ResourceLoader.CreatePrefab(Util.Path.GetCreatureFolder(prefabName) , prefabName + ".prefab");

            if (null == creatureGameObject)
            {
                Debug.LogError("Faield create creature...! : prefabDir = " + Util.Path.GetCreatureFolder(prefabName));
                Debug.LogError("Faield create creature...! : prefabName = " + prefabName);

                return null;
            }
			
			

            StringBuilder objectName = new StringBuilder();

            bool isFlip = false;
            if (creaturesavedata._team == TeamEnum.BlueTeam)
            {
                if (creaturesavedata._creatureId != -1)
                {
                    objectName.Append(creaturesavedata._creatureId.ToString());
                    objectName.Append("_");
                }
                
                objectName.Append("Blue_");
                objectName.Append(TableCreature.GetName(creaturesavedata._tableIndex));
                creatureGameObject.name = objectName.ToString();
                
                creatureGameObject.transform.parent = _blueTeamRoot;
                creatureGameObject.transform.position = new Vector3(800, 0, 0);

                isFlip = false;
            }
            else
            {
                if (creaturesavedata._creatureId != -1)
                {
                    objectName.Append(creaturesavedata._creatureId.ToString());
                    objectName.Append("_");
                }

                objectName.Append("Red_");
                objectName.Append(TableCreature.GetName(creaturesavedata._tableIndex));
                creatureGameObject.name = objectName.ToString();
                
                creatureGameObject.transform.parent = _redTeamRoot;
                creatureGameObject.transform.position = new Vector3(-800, 0, 0);

                isFlip = true;
            }

            if (GameHandler.data.playerTeam == creaturesavedata._team)
                creatureGameObject.tag = "Creature Player";
            else
                creatureGameObject.tag = "Creature Enemy";

            CreatureParticleController creatureParticleController = creatureGameObject.AddComponent<CreatureParticleController>();

            CreatureActivatior creatureActivator = creatureGameObject.AddComponent<CreatureActivatior>();
            creatureActivator.creatureParticleController = creatureParticleController;

            CreatureGameData data = creatureGameObject.AddComponent<CreatureGameData>();
            // The saved reinforce level fills the upgrade-level parameter.
            data.InitCreatureGameData(creaturesavedata._creatureId, creaturesavedata._tableIndex, creaturesavedata._tileIndex[ 0 ], creaturesavedata._level, creaturesavedata._skillLevel, creaturesavedata._reinforceLevel, creaturesavedata._transcedenceLevel, creaturesavedata._creatureType, creaturesavedata._formation, creaturesavedata._team);
            data.baseTileId = creaturesavedata._tileIndex[0];

            creatureActivator.CreateTalkBox();

            
            AbilityIcon abilityIcon = creatureGameObject.AddComponent<AbilityIcon>();
            abilityIcon.Initialize();

            CreatureSkill skill = creatureGameObject.AddComponent<CreatureSkill>();
            skill.Initialize();

            // Restored big bosses keep their boss pattern. Their x and y scale is multiplied by
            // the configured big-boss scale, z is left unchanged, and they become
            // GameHandler.data.bigBoss.
            if (creaturesavedata._creatureType == CreatureType.BigBossNPC || creaturesavedata._creatureType == CreatureType.BigBossCombineNPC)
            {
                GameHandler.data.bossPattern.InitBossPattern(creaturesavedata._tableIndex);
                GameHandler.data.bossPattern.ApplyPatternToBigBoss(creatureActivator);

                Vector3 bigBossScale = creatureActivator.transform.localScale;
                bigBossScale.x *= GameHandler.direction.creatureValue._bigBossScale.x;
                bigBossScale.y *= GameHandler.direction.creatureValue._bigBossScale.y;
                creatureActivator.transform.localScale = bigBossScale;

                creatureActivator.UpdateChildParticleScale();
                GameHandler.data.bigBoss = creatureActivator;
            }
            else
            {
                // Non-boss creatures get their attack direction, and restored Player creatures get
                // the guild buff skill again.
                creatureActivator.UpdateAttackDirection(TableCreature.GetAttackDirection(creaturesavedata._tableIndex), isFlip);

                if (creaturesavedata._creatureType == CreatureType.Player)
                    skill.InitializeGuildBuffSkill();
            }

            creatureActivator.UpdateChildParticleScale();

            creatureGameObject.AddComponent<CreatureHealthGauge>();

            CreatureAttackArrow creatureAttackArrow = creatureGameObject.AddComponent<CreatureAttackArrow>();
            creatureAttackArrow.Flip(isFlip);

            Transform jumpTransform = creatureActivator.GetJumpTransform();
            if (null == jumpTransform)
            {
                return null;
            }

            CreateEffectRoot(jumpTransform);

            jumpTransform.gameObject.AddComponent<CreatureAlphaControl>();
			jumpTransform.gameObject.AddComponent<CreatureColorControl>();

            // Team list is chosen by color, as in the main builder.
            if(isFlip)
                GameHandler.data.redTeamCreatures.Add(creatureActivator);
            else
                GameHandler.data.blueTeamCreatures.Add(creatureActivator);

            // A living creature is moved to its first saved tile only when stored save data exists
            // and the area has loaded. Dead creatures, with HP 0 or below, are not moved.
            if (GSingleton<StorageDungeon>.instance.IsHaveSaveData() && GameHandler.data.isLoadedArea && creaturesavedata._hp > 0)
            {
                creatureActivator.Move(creaturesavedata._tileIndex[ 0 ], false);
            }
            return creatureActivator;
        }

        /// <summary>
        /// PvP builder. Game data comes from the server record, and the record's creature_data_id
        /// also serves as the table index. The tile is registered right after the items are set. On
        /// a reconnect, skill energy, buffs, barrier, revive state and death are restored from the
        /// record.
        /// </summary>
        private CreatureActivatior CREATE_PVP_CREATURE_PREFAB(creatures.Creature servercreaturedata, List<creatures.Item> itemList, int tileId, Formation formation, CreatureType creatureType, TeamEnum teamSide)
        {
            // The name has no id prefix here, unlike the other builders.
            string prefabName = TableCreature.GetResource(servercreaturedata.creature_data_id);
            
			GameObject creatureGameObject = ResourceLoader.CreatePrefab(Util.Path.GetCreatureFolder(prefabName) , prefabName + ".prefab");

            if (null == creatureGameObject)
            {
                Debug.LogError("Faield create creature...! : prefabDir = " + Util.Path.GetCreatureFolder(prefabName));
                Debug.LogError("Faield create creature...! : prefabName = " + prefabName);

                return null;
            }

			

            StringBuilder objectName = new StringBuilder();

            bool isFlip = false;
            if (teamSide == TeamEnum.BlueTeam)
            {
                objectName.Append("Blue_");
                objectName.Append(TableCreature.GetName(servercreaturedata.creature_data_id));
                creatureGameObject.name = objectName.ToString();
                
                creatureGameObject.transform.parent = _blueTeamRoot;
                creatureGameObject.transform.position = new Vector3(800, 0, 0);
                isFlip = false;
            }
            else
            {
                objectName.Append("Red_");
                objectName.Append(TableCreature.GetName(servercreaturedata.creature_data_id));
                creatureGameObject.name = objectName.ToString();
                
                creatureGameObject.transform.parent = _redTeamRoot;
                creatureGameObject.transform.position = new Vector3(-800, 0, 0);
                isFlip = true;
            }

            if (GameHandler.data.playerTeam == teamSide)
                creatureGameObject.tag = "Creature Player";
            else
                creatureGameObject.tag = "Creature Enemy";

            CreatureParticleController creatureParticleController = creatureGameObject.AddComponent<CreatureParticleController>();

            CreatureActivatior creatureActivator = creatureGameObject.AddComponent<CreatureActivatior>();
            creatureActivator.creatureParticleController = creatureParticleController;

            CreatureGameData data = creatureGameObject.AddComponent<CreatureGameData>();
            // The reconnect flag is passed on so the game data can initialize from the in-progress
            // state.
            data.InitPvPCreatureGameData(servercreaturedata, tileId, creatureType, formation, teamSide, GameHandler.data.isPvPReconnectGame);

            // Keeps only the items whose id matches one of the four equipped slots (weapon,
            // protection, accessory, rune), then composes them onto the creature data.
            List<creatures.Item> workItemList = new List<creatures.Item>();
            for (int i = 0; i < itemList.Count; i++ )
            {
                if (data.creaturedata.itemEquipWeapon == itemList[i].item_id)
                    workItemList.Add(itemList[i]);

                if (data.creaturedata.itemEquipProtection == itemList[i].item_id)
                    workItemList.Add(itemList[i]);

                if (data.creaturedata.itemEquipAccessory == itemList[i].item_id)
                    workItemList.Add(itemList[i]);

                if (data.creaturedata.itemEquipRune == itemList[i].item_id)
                    workItemList.Add(itemList[i]);
            }

            data.creaturedata.ComposeItemDataList(workItemList);
            data.baseTileId = tileId;
            GameHandler.data.SetTileInfo(tileId, TileAttr.Creature, creatureActivator);

            creatureActivator.CreateTalkBox();

            AbilityIcon abilityIcon = creatureGameObject.AddComponent<AbilityIcon>();
            abilityIcon.Initialize();

            CreatureSkill skill = creatureGameObject.AddComponent<CreatureSkill>();
            skill.Initialize();

            creatureActivator.UpdateAttackDirection(TableCreature.GetAttackDirection(servercreaturedata.creature_data_id), isFlip);

            creatureGameObject.AddComponent<CreatureHealthGauge>();

            CreatureAttackArrow creatureAttackArrow = creatureGameObject.AddComponent<CreatureAttackArrow>();
            creatureAttackArrow.Flip(isFlip);

            Transform jumpTransform = creatureActivator.GetJumpTransform();
            if (null == jumpTransform)
            {
                return null;
            }

            CreateEffectRoot(jumpTransform);

            jumpTransform.gameObject.AddComponent<CreatureAlphaControl>();
            jumpTransform.gameObject.AddComponent<CreatureColorControl>();

            if (isFlip)
                GameHandler.data.redTeamCreatures.Add(creatureActivator);
            else
                GameHandler.data.blueTeamCreatures.Add(creatureActivator);

            // Reconnect path: restores energy and stack, rebuilds buffs from the server buff list,
            // then either plays the entrance at the server-reported position or applies the
            // reconnect death.
            if (GameHandler.data.isPvPReconnectGame)
            {
                skill.skillEnergy = servercreaturedata.skill_energy;
                skill.skillStackCount = servercreaturedata.skill_stack_count;
                skill.UpdateSkillEnergy();

                bool isSetAbilityReive = false;
                List< creatures.Creature.Buff > list = servercreaturedata.buff_list;
                SkillSecondaryType secondaryType = SkillSecondaryType.None;
                foreach (creatures.Creature.Buff buff in list)
                {
                    secondaryType = TableCreatureSkill.GetSecondaryType(buff.skill_data_id);

                    // Heal-over-time buffs are not re-added.
                    if (secondaryType == SkillSecondaryType.HotValue || secondaryType == SkillSecondaryType.HotRatio)
                    {
                        continue;
                    }

                    // A buff whose skill id matches the creature's Revive ability data marks that
                    // ability as still available instead of being added as a buff.
                    TableAbilityData overlappedAbilityData = creatureActivator.GetCreatureGameData().creaturedata.ability.GetOverlappedAbilityData(AbilityType.Revive, RaceType.None);
                    if (null != overlappedAbilityData && buff.skill_data_id == overlappedAbilityData.no)
                    {
                        isSetAbilityReive = true;
                    }
                    else
                    {
                        // Every other buff is re-added with no source and its server duration.
                        // Barrier types copy the record's single barrier value into both the HP
                        // and gauge barrier.
                        BuffSkill buffSkill = GameHandler.skill.AddBuffSkillValue(null, creatureActivator, buff.skill_data_id, buff.skill_level, buff.skill_upgrade_level, buff.skill_damage_increase_multi);
                        buffSkill.durationCount = buff.duration;

                        SkillSecondaryType type = TableCreatureSkill.GetSecondaryType(buff.skill_data_id);

                        if (type == SkillSecondaryType.BarrierValue || type == SkillSecondaryType.BarrierRatio || type == SkillSecondaryType.HealRatioAndBarrierValueByTarget)
                        {
                            data.buffData._hpBarrier = servercreaturedata.barrier;
                            data.buffData._gaugeBarrier = servercreaturedata.barrier;
                        }
                    }
                }

                // Revive is enabled or disabled from the buff list, so a reconnected creature
                // without the matching buff loses its revive.
                creatureActivator.GetCreatureGameData().creaturedata.ability.SetEnableAbility(creatureActivator, AbilityType.Revive, isSetAbilityReive);

                // A living creature appears at servercreaturedata.position rather than at the
                // spawn tile it was registered on.
                if (creatureActivator.GetCreatureHp() > 0)
                {
                    StartCoroutine(GameHandler.direction.ProduceAppearCreature(creatureActivator, servercreaturedata.position));
                }
                else
                {
                    creatureActivator.DieForReconnect();
                }
            }
            else
            {
                // A fresh match uses the standard entrance at the spawn tile.
                StartCoroutine(GameHandler.direction.ProduceAppearCreature(creatureActivator, tileId));
            }

            return creatureActivator;
        }

        /// <summary>
        /// Builds one piece of a divided big boss on the red team. The prefab is the boss's own,
        /// from bigBossDivideSaveData._tableIndex, while the name, stats table and attack direction
        /// come from tableIndex. Level, skill, upgrade and transcendence are taken from the boss's
        /// saved data.
        /// </summary>
        private void CREATE_DIVIDE_CREATURE_PREFAB(int creatureId,int tableIndex, int tileIndex, Formation formation, CreatureType creatureType)
        {
            string prefabName = TableCreature.GetResource(GameHandler.data.bigBossDivideSaveData._tableIndex);
			
			GameObject creatureGameObject = ResourceLoader.CreatePrefab(Util.Path.GetCreatureFolder(prefabName) , prefabName + ".prefab");
            
            if (null == creatureGameObject)
            {
                Debug.LogError("Faield create creature...! : prefabDir = " + Util.Path.GetCreatureFolder(prefabName));
                Debug.LogError("Faield create creature...! : prefabName = " + prefabName);

                return;
            }
			
			

            StringBuilder objectName = new StringBuilder();
            objectName.Append("Red_");
            objectName.Append(TableCreature.GetName(tableIndex));
            creatureGameObject.name = objectName.ToString();
            creatureGameObject.transform.parent = _redTeamRoot;
            creatureGameObject.transform.position = new Vector3(-800, 0, 0);
            
            CreatureParticleController creatureParticleController = creatureGameObject.AddComponent<CreatureParticleController>();
            CreatureActivatior creatureActivator = creatureGameObject.AddComponent<CreatureActivatior>();
            creatureActivator.creatureParticleController = creatureParticleController;

            CreatureGameData data = creatureGameObject.AddComponent<CreatureGameData>();
            
            // Every piece is red, is always flipped, and covers its single tile.
            data.InitCreatureGameData(creatureId, tableIndex, tileIndex, GameHandler.data.bigBossDivideSaveData._level, GameHandler.data.bigBossDivideSaveData._skillLevel, GameHandler.data.bigBossDivideSaveData._upgradeLevel, GameHandler.data.bigBossDivideSaveData._transcedenceLevel, creatureType, formation, TeamEnum.RedTeam);

            data.baseTileId = tileIndex;

            creatureActivator.CreateTalkBox();
            AbilityIcon abilityIcon = creatureGameObject.AddComponent<AbilityIcon>();
            abilityIcon.Initialize();

            CreatureSkill skill = creatureGameObject.AddComponent<CreatureSkill>();
            skill.Initialize();

            GameHandler.data.SetTileInfo(tileIndex, TileAttr.Creature, creatureActivator);
            creatureActivator.UpdateAttackDirection(TableCreature.GetAttackDirection(tableIndex), true);

            if (creatureType == CreatureType.Player)
            {
                skill.InitializeGuildBuffSkill();
            }
            creatureGameObject.AddComponent<CreatureHealthGauge>();

            CreatureAttackArrow creatureAttackArrow = creatureGameObject.AddComponent<CreatureAttackArrow>();
            creatureAttackArrow.Flip(true);

            Transform jumpTransform = creatureActivator.GetJumpTransform();
            if (null == jumpTransform)
            {
                return;
            }

            CreateEffectRoot(jumpTransform);

            jumpTransform.gameObject.AddComponent<CreatureAlphaControl>();
            jumpTransform.gameObject.AddComponent<CreatureColorControl>();

            // Pieces join the red list directly and use the divide entrance.
            GameHandler.data.redTeamCreatures.Add(creatureActivator);
 
            StartCoroutine(GameHandler.direction.ProduceAppearDivideCreature(creatureActivator, tileIndex)); 
        }

        /// <summary>
        /// Adds three empty children named EffectRoot, EffectRootRevive and EffectRootBuff at the
        /// jump transform's local origin, so effects attached to them follow the creature's jump
        /// motion.
        /// </summary>
        private void CreateEffectRoot(Transform jumpPosTramsform)
        {
            GameObject effectRoot = new GameObject("EffectRoot");
            effectRoot.transform.parent = jumpPosTramsform;
            effectRoot.transform.localPosition = new Vector3(0, 0, 0);

            GameObject effectReviveRoot = new GameObject("EffectRootRevive");
            effectReviveRoot.transform.parent = jumpPosTramsform;
            effectReviveRoot.transform.localPosition = new Vector3(0, 0, 0);

            GameObject effectBuffRoot = new GameObject("EffectRootBuff");
            effectBuffRoot.transform.parent = jumpPosTramsform;
            effectBuffRoot.transform.localPosition = Vector3.zero;
            effectBuffRoot.transform.localPosition = new Vector3(0, 0, 0);
        }

        /// <summary>
        /// Rebuilds the dying and reviving lists from both teams and returns how many creatures are
        /// in either one. Creatures in states outside these six are counted in neither list. For
        /// example, one Dying blue creature and one Reviving red creature give 2.
        /// </summary>
        public int CheckCreatureHp()
        {
            // Both lists are cleared first, so a creature that has left those states drops out.
            GameHandler.data.dyingCreatures.Clear();
            GameHandler.data.reviveCreatures.Clear();

            int index = 0;
            CreatureActivatior creature = null;
            index = 0;
            for (; index < GameHandler.data.blueTeamCreatures.Count; index++)
            {
                creature = GameHandler.data.blueTeamCreatures[index];

                // A creature whose HP is 0 while its gauge still shows HP is forced into death
                // first, so this pass classifies it with its new die state.
                if (creature.GetCreatureHp() == 0 && creature.GetGaugeHp() > 0)
                {
                    creature.SetHPToDieAndCallDieFunc();
                }

                switch (creature.dieState)
                {
                    case DieState.DieByHP:
                    case DieState.Dying:
                    case DieState.EndDie:
                        GameHandler.data.dyingCreatures.Add(creature);
                        break;

                    case DieState.ReviveByHP:
                    case DieState.Reviving:
                    case DieState.EndRevive:
                        GameHandler.data.reviveCreatures.Add(creature);
                        break;
                }
            }

            index = 0;
            for (; index < GameHandler.data.redTeamCreatures.Count; index++)
            {

                creature = GameHandler.data.redTeamCreatures[index];

                // The red side does the same forced death and also logs the HP gauge value as an
                // error.
                if (creature.GetCreatureHp() == 0 && creature.GetGaugeHp() > 0)
                {
                    Debug.LogError("체력은 0 이지만 체력게이지는 " + creature.GetGaugeHp() + " 입니다.");
                    creature.SetHPToDieAndCallDieFunc();

                }

                if (creature.dieState == DieState.DieByHP || creature.dieState == DieState.Dying || creature.dieState == DieState.EndDie)
                {
                    GameHandler.data.dyingCreatures.Add(creature);
                }

                if (creature.dieState == DieState.ReviveByHP || creature.dieState == DieState.Reviving || creature.dieState == DieState.EndRevive)
                {
                    GameHandler.data.reviveCreatures.Add(creature);
                }
            }

            // A result of 0 means no creature on either side is dying or reviving.
            return GameHandler.data.dyingCreatures.Count + GameHandler.data.reviveCreatures.Count;
        }

        /// <summary>
        /// Releases every creature on both sides, destroys its talk box and GameObject, then
        /// empties both lists. Unity's Destroy takes effect at the end of the frame, so the
        /// references stay usable during these loops.
        /// </summary>
        public void DestroyAllCreatures()
        {
            foreach (CreatureActivatior creature in GameHandler.data.blueTeamCreatures)
            {
                creature.Release();
                creature.DestroyTalkBox();
                Destroy(creature.gameObject);
            }

            foreach (CreatureActivatior creature in GameHandler.data.redTeamCreatures)
            {
                creature.Release();
                creature.DestroyTalkBox();
                Destroy(creature.gameObject);
            }

            GameHandler.data.blueTeamCreatures.Clear();
            GameHandler.data.redTeamCreatures.Clear();
        }

        /// <summary>
        /// Removes every creature recorded in deadNpcCreatures from the enemy team list and
        /// destroys it together with its talk box. It then empties deadNpcCreatures, which
        /// CheckDeadEnemyCreatures fills.
        /// </summary>
        public void DestroyDeadEnemyCreatures()
        {
            List< CreatureActivatior > enemyCreatureList = GameHandler.data.GetEnemyTeamList();
            foreach (CreatureActivatior deadCreature in GameHandler.data.deadNpcCreatures)
            {
                enemyCreatureList.Remove(deadCreature);
                deadCreature.DestroyTalkBox();
                Destroy(deadCreature.gameObject);
            }

            GameHandler.data.deadNpcCreatures.Clear();
        }

        /// <summary>
        /// Returns true when no creature in the current opposite team has HP above 0; an empty list
        /// also counts as all dead. The revive ability is not considered here.
        /// </summary>
        public bool CheckOppositeTeamsHP()
        {
            bool isAllDead = true;
            List< CreatureActivatior > oppositeCreatureList = GameHandler.data.GetCurrentOppositeTeamList();
            for (int i = 0; i < oppositeCreatureList.Count; i++)
            {
                if (oppositeCreatureList[i].GetCreatureHp() > 0)
                {
                    isAllDead = false;
                    break;
                }
            }

            return isAllDead;
        }

        /// <summary>
        /// Returns true only when no player creature has HP above 0 and none still has a revive
        /// ability; an empty list counts as all dead.
        /// </summary>
        public bool CheckDeadPlayerCreatures()
        {
            bool isAllDead = true;
            List< CreatureActivatior > playerCreatureList = GameHandler.data.GetPlayerTeamList();
            for (int i = 0; i < playerCreatureList.Count; i++)
            {
                if (playerCreatureList[i].GetCreatureHp() > 0)
                {
                    isAllDead = false;
                    break;
                }

                // A creature at 0 HP that can still revive keeps the team alive.
                if (playerCreatureList[i].IsReviveAbility())
                {
                    isAllDead = false;
                    break;
                }
            }

            return isAllDead;
        }

        /// <summary>
        /// Returns whether the enemy team is finished. Outside battlefields it also records newly
        /// dead, non-reviving enemies in deadNpcCreatures for DestroyDeadEnemyCreatures.
        /// </summary>
        public bool CheckDeadEnemyCreatures()
        {
            List< CreatureActivatior > enemyCreatureList = GameHandler.data.GetEnemyTeamList();
            // No enemies at all counts as all dead.
            if (enemyCreatureList.Count == 0)
                return true;

            bool isAllDead = true;
            // In battlefield regions, death is checked just like the player side, and nothing is
            // recorded.
            if (GameHandler.data.regionType == RegionType.BattleField)
            {
                for (int i = 0; i < enemyCreatureList.Count; i++)
                {
                    if (enemyCreatureList[i].GetCreatureHp() > 0)
                    {
                        isAllDead = false;
                        break;
                    }

                    if (enemyCreatureList[i].IsReviveAbility())
                    {
                        isAllDead = false;
                        break;
                    }
                }
            }
            else
            {
                // In other regions the loop does not stop early, so every enemy at 0 HP is
                // examined even after a living one has been found.
                for (int i = 0; i < enemyCreatureList.Count; i++)
                {
                    CreatureActivatior enemyCreature = enemyCreatureList[i];
                    if (enemyCreature.GetCreatureHp() > 0)
                    {
                        isAllDead = false;
                        continue;
                    }

                    // Enemies already recorded are skipped, so repeated calls never add
                    // duplicates.
                    if (GameHandler.data.deadNpcCreatures.Exists(delegate(CreatureActivatior deadCreature) { return deadCreature == enemyCreature; }))
                        continue;

                    // A dead enemy that can still revive and has not reached EndDie keeps the wave
                    // alive and is not recorded. Otherwise it is recorded as dead.
                    if (enemyCreature.IsReviveAbility() && enemyCreature.dieState != DieState.EndDie)
                    {
                        isAllDead = false;
                        Debug.Log("CreatureHandler.cs> CheckDeadEnemyCreatures() : enemyCreature dieState = " + enemyCreature.dieState);
                    }
                    else
                    {
                        GameHandler.data.deadNpcCreatures.Add(enemyCreature);
                    }
                }
            }

            return isAllDead;
        }

        /// <summary>
        /// Returns true when the current team has no creature that can move, and false for an empty
        /// team or as soon as one creature is both in a moveable situation and has at least one
        /// moveable tile.
        /// </summary>
        public bool IsCheckMoveableCreatures()
        {
            List< CreatureActivatior > currentCreatureList = GameHandler.data.GetCurrentTeamList();
            if (0 == currentCreatureList.Count)
            {
                return false;
            }

            for (int i = 0; i < currentCreatureList.Count; i++)
            {
                // FindMoveableTiles is only called when IsMoveableSituation is true, because &&
                // short-circuits.
                if (true == currentCreatureList[i].IsMoveableSituation() && currentCreatureList[i].FindMoveableTiles() > 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Forces death on every active blue creature; deactivated ones, such as dead players
        /// restored from a save, are skipped.
        /// </summary>
        public void KillBlueCreatures()
        {
            for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; i++)
            {
                if (GameHandler.data.blueTeamCreatures[i].gameObject.activeSelf)
                    GameHandler.data.blueTeamCreatures[i].SetHPToDieAndCallDieFunc();
            }
        }

        /// <summary>
        /// Same as KillBlueCreatures for the red list.
        /// </summary>
        public void KillRedCreatures()
        {
            for (int i = 0; i < GameHandler.data.redTeamCreatures.Count; i++)
            {
                if (GameHandler.data.redTeamCreatures[i].gameObject.activeSelf)
                    GameHandler.data.redTeamCreatures[i].SetHPToDieAndCallDieFunc();
            }
        }

        /// <summary>
        /// Brings the stored friend creature onto the blue side, once per battle, during the
        /// player's turn. It takes an empty formation slot if one exists; otherwise it replaces the
        /// first blue creature at 0 HP. It returns null whenever a guard fails or no tile can be
        /// found.
        /// </summary>
        public CreatureActivatior CreateFreindCreature()
        {
            // Guards: it must be the player's turn, a friend must be stored, the friend must not
            // have joined yet, and the player team must not be all dead.
            if (GameHandler.data.currentTeam != GameHandler.data.playerTeam)
                return null;

            if (GSingleton<StorageDungeon>.instance.friendCreature == null)
                return null;

            if (GameHandler.data.isFriendJoinCombat == true)
                return null;

            if (CheckDeadPlayerCreatures())
                return null;

            int tileId = -1;
            Formation deadCreatureFormation = Formation.None;
            // An empty blue formation slot takes its tile from the A-team spawn list at the slot's
            // index. The friend inherits that slot.
            Formation emptyFormation = GameHandler.data.GetEmptyFormation(TeamEnum.BlueTeam);
            if (Formation.None != emptyFormation)
            {
                int areaNo = GameHandler.data.GetcurrentAreaNo();
                int spawnPointNo = TableArea.GetSpawnPointNo(areaNo);
                List<int> positions = null;
                if (GameHandler.data.playerTeam == TeamEnum.BlueTeam)
                {
                    positions = TableCreatureSpawnPoint.GetATeamSpawnPointList(spawnPointNo);
                }

                // If the slot index is beyond the spawn list, tileId stays -1 and the method
                // returns null below.
                for (int i = 0; i < positions.Count; i++)
                {
                    if (i == (int)emptyFormation)
                    {
                        tileId = positions[i];
                        break;
                    }
                }

                deadCreatureFormation = emptyFormation;
            }
            else
            {
                // With no empty slot, the first blue creature at 0 HP gives up its tile and
                // formation. Its stats are copied into _prevCreatureGameData, and then it is
                // destroyed and removed.
                for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; i++)
                {
                    if (GameHandler.data.blueTeamCreatures[i].GetCreatureHp() == 0)
                    {
                        tileId = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().tileIndexArray[ 0 ];
                        deadCreatureFormation = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().formation;

                        _prevCreatureGameData._attack = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().baseAttack;
                        _prevCreatureGameData._creatureId = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().creatureId;
                        _prevCreatureGameData._critical = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().criticalChance;
						_prevCreatureGameData._defence = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().baseDefense;
                        _prevCreatureGameData._hp = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().baseMaxHp;
                        _prevCreatureGameData._level = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().level;
                        _prevCreatureGameData._plusLevel = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().plusLevel;
                        _prevCreatureGameData._transcendenceLevel = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().transcendenceLevel;

                        GameHandler.data.blueTeamCreatures[i].DestroyTalkBox();
                        // Removing inside the loop is followed straight away by break, so the
                        // loop's index is never used after the list shifts.
                        Destroy(GameHandler.data.blueTeamCreatures[i].gameObject);
                        GameHandler.data.blueTeamCreatures.Remove(GameHandler.data.blueTeamCreatures[i]);
                        break;
                    }
                }
            }

            // -1 means there was neither an empty slot with a spawn tile nor a dead creature to
            // replace.
            if (tileId == -1)
                return null;
            // If the chosen tile is occupied, the friend goes to a random empty tile instead.
            if (GameHandler.dungeon.IsEmptyTile(tileId) == false)
            {
                tileId = GameHandler.dungeon.GetRandomEmptyTile();
            }
            CreatureData serverCreaturedata = GSingleton<StorageDungeon>.instance.friendCreature;

            if(null == serverCreaturedata)
                return null;

            string prefabName = TableCreature.GetResource(serverCreaturedata.tableIndex);
			
			GameObject creatureGameObject = ResourceLoader.CreatePrefab(Util.Path.GetCreatureFolder(prefabName) , prefabName + ".prefab");

            if (null == creatureGameObject)
            {
                return null;
            }
			
			

            StringBuilder objectName = new StringBuilder();
            objectName.Append("Blue_");
            objectName.Append(TableCreature.GetName(serverCreaturedata.tableIndex));
            creatureGameObject.name = objectName.ToString();

            creatureGameObject.tag = "Creature Player";
            creatureGameObject.transform.parent = _blueTeamRoot;
            // The friend starts at x = 400, unlike the ±800 used by other spawns, and is always
            // blue, unflipped and tagged as a player creature.
            creatureGameObject.transform.position = new Vector3(400, 0, 0);

            CreatureParticleController creatureParticleController = creatureGameObject.AddComponent<CreatureParticleController>();
            CreatureActivatior creatureActivator = creatureGameObject.AddComponent<CreatureActivatior>();
            creatureActivator.creatureParticleController = creatureParticleController;

            CreatureGameData data = creatureGameObject.AddComponent<CreatureGameData>();
            // The friend is built as CreatureType.Friend with upgrade and transcendence fixed at
            // 0, in the formation it inherited.
            data.InitCreatureGameData(serverCreaturedata.creatureId, serverCreaturedata.tableIndex, tileId, serverCreaturedata.level, serverCreaturedata.skillLevel, 0, 0, CreatureType.Friend, deadCreatureFormation, TeamEnum.BlueTeam);
            data.baseTileId = tileId;

            creatureActivator.CreateTalkBox();

            AbilityIcon abilityIcon = creatureGameObject.AddComponent<AbilityIcon>();
            abilityIcon.Initialize();

            CreatureSkill skill = creatureGameObject.AddComponent<CreatureSkill>();
            skill.Initialize();
            // The guild buff skill is always added for the friend.
            skill.InitializeGuildBuffSkill();

            creatureGameObject.AddComponent<CreatureHealthGauge>();

            CreatureAttackArrow creatureAttackArrow = creatureGameObject.AddComponent<CreatureAttackArrow>();

            Transform jumpTransform = creatureActivator.GetJumpTransform();
            if (null == jumpTransform)
            {
                return null;
            }

            CreateEffectRoot(jumpTransform);

            jumpTransform.gameObject.AddComponent<CreatureAlphaControl>();
			jumpTransform.gameObject.AddComponent<CreatureColorControl>();

            creatureActivator.UpdateAttackDirection(TableCreature.GetAttackDirection(serverCreaturedata.tableIndex), false);
            creatureAttackArrow.Flip(false);

            // The tile is registered only after the components are in place and the jump transform
            // exists.
            GameHandler.data.SetTileInfo(tileId, TileAttr.Creature, creatureActivator);

            GameHandler.data.blueTeamCreatures.Add(creatureActivator);

            // The blue list is re-sorted by formation, so the friend takes the replaced creature's
            // position in list order. List.Sort is not stable for equal formations.
            GameHandler.data.blueTeamCreatures.Sort(
                delegate(CreatureActivatior creature01, CreatureActivatior creature02)
                {
                    return creature01.GetCreatureGameData().formation.CompareTo(creature02.GetCreatureGameData().formation);
                }
            );

            // Set before the entrance starts, so the guard above rejects any later call in this
            // battle.
            GameHandler.data.isFriendJoinCombat = true;

            StartCoroutine(GameHandler.direction.ProduceAppearCreature(creatureActivator, tileId)); 

            // Activates the child at index 4 of the UI children listed under the friend mark
            // object.
            UI.GetUIChildList<GameObject>(GameHandler.dungeonUI.friendMarkObject)[4].SetActive(true);

            return creatureActivator;
        }

        /// <summary>
        /// Recreates an owned creature on the blue side with all renderers at alpha 0 and moves it
        /// onto tileId. It writes no tile info and starts no entrance coroutine.
        /// </summary>
        public CreatureActivatior CreatePrevCreatureForFreind(CreatureData creatureData, int tileId, Formation formation, TeamEnum teamSide)
        {
            string prefabName = TableCreature.GetResource(creatureData.tableIndex);
			
			GameObject creatureGameObject = ResourceLoader.CreatePrefab(Util.Path.GetCreatureFolder(prefabName) , prefabName + ".prefab");

            if (null == creatureGameObject)
            {
                return null;
            }

            StringBuilder objectName = new StringBuilder();

            // The name gets the id prefix unless creatureId is -1, and it always uses the Blue_
            // prefix.
            if (creatureData.creatureId != -1)
            {
                objectName.Append(creatureData.creatureId.ToString());
                objectName.Append("_");
            }

            objectName.Append("Blue_");

            objectName.Append(TableCreature.GetName(creatureData.tableIndex));
            creatureGameObject.name = objectName.ToString();

            // Tag, parent and start position are fixed to the blue player side; teamSide only
            // reaches the game data.
            creatureGameObject.tag = "Creature Player";
            creatureGameObject.transform.parent = _blueTeamRoot;
            creatureGameObject.transform.position = new Vector3(400, 0, 0);
            
            CreatureParticleController creatureParticleController = creatureGameObject.AddComponent<CreatureParticleController>();
            CreatureActivatior creatureActivator = creatureGameObject.AddComponent<CreatureActivatior>();
            creatureActivator.creatureParticleController = creatureParticleController;

            CreatureGameData data = creatureGameObject.AddComponent<CreatureGameData>();
            CreatureType creatureType = CreatureType.None;

            // Test mode builds it as TestPlayer, otherwise as Player.
            if (GameHandler.rule.isTestMode)
            {
                creatureType = CreatureType.TestPlayer;
            }
            else
            {
                creatureType = CreatureType.Player;
            }

            data.InitCreatureGameData(creatureData.creatureId, creatureData.tableIndex, tileId, creatureData.level, creatureData.skillLevel, creatureData.plusLevel, creatureData.transcendenceLevel, creatureType, formation, teamSide);
            data.baseTileId = tileId;
            
            creatureActivator.CreateTalkBox();

            AbilityIcon abilityIcon = creatureGameObject.AddComponent<AbilityIcon>();
            abilityIcon.Initialize();

            CreatureSkill skill = creatureGameObject.AddComponent<CreatureSkill>();
            skill.Initialize();

            skill.InitializeGuildBuffSkill();

            creatureGameObject.AddComponent<CreatureHealthGauge>();

            CreatureAttackArrow creatureAttackArrow = creatureGameObject.AddComponent<CreatureAttackArrow>();

            Transform jumpTransform = creatureActivator.GetJumpTransform();
            if (null == jumpTransform)
            {
                return null;
            }

            CreateEffectRoot(jumpTransform);

            CreatureAlphaControl creatureAlphaControl = jumpTransform.gameObject.AddComponent<CreatureAlphaControl>();
            // Starting fully transparent keeps the creature hidden until something else raises its
            // alpha.
            creatureAlphaControl.SetAllRenderAlpha(0.0f);
            jumpTransform.gameObject.AddComponent<CreatureColorControl>();
            

            creatureActivator.UpdateAttackDirection(TableCreature.GetAttackDirection(creatureData.tableIndex), false);
            creatureAttackArrow.Flip(false);

            // Joins the blue list before Move is called on it.
            GameHandler.data.blueTeamCreatures.Add(creatureActivator);
            
            creatureActivator.Move(tileId, false);

            return creatureActivator;
        }

        /// <summary>
        /// Splits the big boss into divideCount red pieces using the boss's saved tiles. One
        /// randomly chosen piece keeps the boss's creature id and the others get -1. Then one piece
        /// may show a talk box.
        /// </summary>
        public void CreateDivideCreature(int divideCount, int divideCreatureTableId)
        {
            Formation formation = Formation.Leader;
            int dividecreatureId = -1;

            // The draw is clamped to divideCount - 1 so it always names a real piece. For example,
            // with divideCount 3, a draw of 3 becomes 2 and the third piece keeps the id.
            int ownerIndex = Util.RANDOM.GetRandomInGame(0, divideCount);
            if (ownerIndex >= divideCount)
            {
                ownerIndex = divideCount - 1;
            }
            for(int i = 0; i < divideCount; i++)
            {
                if( ownerIndex == i)
                {
                    dividecreatureId = GameHandler.data.bigBossDivideSaveData._creatureId;
                }
                else
                {
                    dividecreatureId = -1;
                }

                // Piece i uses saved tile i, so the save data needs at least divideCount tiles.
                // Formations count up from Leader.
                CREATE_DIVIDE_CREATURE_PREFAB(dividecreatureId, divideCreatureTableId, GameHandler.data.bigBossDivideSaveData._tileIndex[i], formation, CreatureType.DivdeNPC);
                formation++;
            }

            // Same talk-box draw as the other spawns, over the red list, which now includes the
            // new pieces.
            if (GameHandler.data.redTeamCreatures.Count <= 1)
                return;

            int idx = Util.RANDOM.GetRandomInGame(1, GameHandler.data.redTeamCreatures.Count);
            if (idx == GameHandler.data.redTeamCreatures.Count)
                return;

            GameHandler.data.redTeamCreatures[idx].AppearTalkBox();
        }
    }

    
}
