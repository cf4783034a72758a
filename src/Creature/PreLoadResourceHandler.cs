/*
 * Loads prefabs, effects and icon resources through ResourceLoader ahead of a scene, so that later
 * code finds them already loaded. PRELOAD_PREPAB maps a preload type to a folder and a file name
 * and returns the loaded GameObject. PRELOAD_PREFAB_TEXTURE then walks that object's renderers,
 * and nearly every preload step calls these two as a pair. PreLoad_Creature chooses its creatures
 * by the next scene and the dungeon processor type, reading arena lists, replay data, table data,
 * the current deck or a battle save file. The other instance methods load fixed sets of UI, skill,
 * boss and popup assets, and several return early depending on SceneChanger.nextScene or
 * StorageDungeon state.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

namespace Creatures
{
    /// <summary>
    /// The instance methods read global state such as StorageDungeon, StorageArena, ReplayHandler
    /// and FormationDeck, so what they load depends on that state being set up for the next scene.
    /// The two static helpers need no instance and can be called from anywhere.
    /// </summary>
    public class PreLoadResourceHandler : MonoBehaviour
    {
        // Inner member
        private readonly int _maxPreLoadWaveCount = 5; // 아레나 PreLoad수.

        /// <summary>
        /// Prefab을 Load하여 PreLoad 합니다.
        /// 해당 Prefab return.
        /// </summary>
        /// <param name="prefabName">preload할 Prefab의 이름.</param>
        public static GameObject PRELOAD_PREPAB(string prefabName, PRELOAD_TYPE preloadType)
        {
            // Stays null when the preload type matches no case below, or when the load or the cast
            // throws. Callers therefore get null for any failure and never an exception.
            GameObject returnGObj = null;

            try
            {
                // Each case picks a folder and builds the file name its own way. CREATURE uses a
                // per-creature folder and appends .prefab. EFFECTCOMBAT combines the name with
                // .prefab through StringFormat. EFFECTNGUI and DUNGEONCOMMON build the name
                // through Util.Path. EFFECTNGUICOMMON, SYSTEMPREFAB and POPUPUI pass prefabName
                // unchanged, so callers add any extension themselves.
                switch (preloadType)
                {
                    case PRELOAD_TYPE.CREATURE:
                        // The explicit cast throws InvalidCastException if the loaded asset is not
                        // a GameObject, and the catch below turns that into a warning. A null load
                        // result casts to null without throwing.
                        returnGObj = (GameObject)ResourceLoader.LoadResource(Util.Path.GetCreatureFolder(prefabName), prefabName + ".prefab");
                        break;
                    case PRELOAD_TYPE.EFFECTCOMBAT:
                        returnGObj = (GameObject)ResourceLoader.LoadResource("EffectCombat/", Util.Text.StringFormat(prefabName, ".prefab"));
                        break;
                    case PRELOAD_TYPE.EFFECTNGUI:
                        returnGObj = (GameObject)ResourceLoader.LoadResource(Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName(prefabName, true));
                        break;
                    case PRELOAD_TYPE.EFFECTNGUICOMMON:
                        returnGObj = (GameObject)ResourceLoader.LoadResource("EffectNGUI/Common", prefabName);
                        break;
                    case PRELOAD_TYPE.DUNGEONCOMMON:
                        returnGObj = (GameObject)ResourceLoader.LoadResource("DungeonCommon/", Util.Path.GetEffectNGUIPrefabName(prefabName, true));
                        break;
                    case PRELOAD_TYPE.SYSTEMPREFAB:
                        returnGObj = (GameObject)ResourceLoader.LoadResource("SystemPrefab/", prefabName);
                        break;
                    case PRELOAD_TYPE.POPUPUI:
                        returnGObj = (GameObject)ResourceLoader.LoadResource("UI/AniPopup/", prefabName);
                        break;
                }

            }
            catch (System.Exception err)
            {
                // The warning names the prefab, the preload type and the exception message. For
                // prefab X of type CREATURE it reads "PRELOAD_PREPAB() : X, CREATURE->" followed
                // by the message.
                StringBuilder sb = new StringBuilder();
                sb.Append("PRELOAD_PREPAB() : ");
                sb.Append(prefabName);
                sb.Append(", ");
                sb.Append(preloadType);
                sb.Append("->");
                sb.Append(err.Message);

                Util.LOG.DebugWarning(sb.ToString());
            }

            return returnGObj;
        }

        /// <summary>
        /// 주어진 prefab으로부터 child들의 texture가지고 옵니다.
        /// </summary>
        /// <param name="prefabGObject">Texture를 가져올 대상의 gameObject (Prefab)</param>
        public static void PRELOAD_PREFAB_TEXTURE(GameObject prefabGObject)
        {
            try
            {
                // A null argument, which PRELOAD_PREPAB returns on any failure, is turned into an
                // exception so that the catch logs it. Callers can therefore pass PRELOAD_PREPAB's
                // result straight in without checking it.
                if (prefabGObject == null)
                {
                    throw new System.Exception("prefabGObject is null");
                }

                // Passing true also collects renderers on inactive children, so every renderer in
                // the prefab's hierarchy is visited and not only the active ones.
                Renderer[] renderers = prefabGObject.GetComponentsInChildren<Renderer>(true);
                for (int i = 0; i < renderers.Length; ++i)
                {
                    // Renderers whose sharedMaterials array is null or empty are skipped before
                    // the inner loop runs.
                    if (renderers[i].sharedMaterials == null || renderers[i].sharedMaterials.Length <= 0) continue;

                    for (int j = 0; j < renderers[i].sharedMaterials.Length; ++j)
                    {
                        // A material slot can be null, so each slot is checked before mainTexture
                        // is read from it.
                        if (renderers[i].sharedMaterials[j] == null) continue;
                        // Only the read of mainTexture happens here. The reference is neither
                        // stored nor returned.
                        Texture tex = renderers[i].sharedMaterials[j].mainTexture;
                    }
                }
            }
            catch (System.Exception err)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("LOAD_PREFAB_TEXTURE() : ");
                if (prefabGObject != null)
                {
                    sb.Append(prefabGObject != null);
                }
                else
                {
                    // With a null object the logged text reads "LOAD_PREFAB_TEXTURE() :
                    // NULL-prefabGObject is null".
                    sb.Append("NULL");
                }

                sb.Append("-");
                sb.Append(err.Message);
                Util.LOG.DebugWarning(sb.ToString());
            }
        }

        /// <summary>
        /// Returns FAIL when the next scene is not Dungeon, or for the CombatBigboss tutorial
        /// without save data. Returns FAIL_LOADGAMEDATA when the battle save file cannot be read.
        /// Returns SUCCESS otherwise, including for processor types that no branch handles.
        /// </summary>
        public PRELOAD_FAIL PreLoad_Creature()
        {
            if (SceneChanger.nextScene != SceneList.Dungeon)
            {
                return PRELOAD_FAIL.FAIL;
            }

            // Scratch values shared by every branch. Each load overwrites them, and only the
            // latest loaded object is passed on to the texture walk.
            string creatureResource = string.Empty;
            GameObject returnGObj = null;
            ElementalType elemental = ElementalType.None;

            if (StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.ArenaDungeon)
            {
                // Loads at most four player creatures. The break ends the loop once i passes the
                // last index, so a list of two loads indices 0 and 1 only. Entries whose
                // creature_data_id is zero or less are skipped.
                for (int i = 0; i < 4; ++i)
                {
                    if (i > StorageArena.instance.playerCreatureList.Count - 1)
                        break;

                    if (StorageArena.instance.playerCreatureList[i].creature_data_id <= 0)
                        continue;

                    creatureResource = TableCreature.GetResource(StorageArena.instance.playerCreatureList[i].creature_data_id);
                    returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                    // texture prefetch
                    PRELOAD_PREFAB_TEXTURE(returnGObj);
                }
                // Enemy side, using the same four-entry limit, the same end-of-list break and the
                // same id check as the player list above.
                for (int i = 0; i < 4; ++i)
                {
                    if (i > StorageArena.instance.enemyCreatureList.Count - 1)
                        break;

                    if (StorageArena.instance.enemyCreatureList[i].creature_data_id <= 0)
                        continue;

                    creatureResource = TableCreature.GetResource(StorageArena.instance.enemyCreatureList[i].creature_data_id);
                    returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                    // texture prefetch
                    PRELOAD_PREFAB_TEXTURE(returnGObj);
                }
            }
            else if (StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.ReplayDungeon)
            {
                // Replays use the same four-entry limit and id check, first on the blue creature
                // list and then on the red one. Unlike the other branches, no critical effect is
                // loaded here.
                for (int i = 0; i < 4; ++i)
                {
                    if (i > ReplayHandler.instance.currentReplay._blueCreatures.Count - 1)
                        break;

                    if (ReplayHandler.instance.currentReplay._blueCreatures[i].creature_data_id <= 0)
                        continue;

                    creatureResource = TableCreature.GetResource(ReplayHandler.instance.currentReplay._blueCreatures[i].creature_data_id);
                    returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                    // texture prefetch
                    PRELOAD_PREFAB_TEXTURE(returnGObj);
                }
                for (int i = 0; i < 4; ++i)
                {
                    if (i > ReplayHandler.instance.currentReplay._redCreatures.Count - 1)
                        break;

                    if (ReplayHandler.instance.currentReplay._redCreatures[i].creature_data_id <= 0)
                        continue;

                    creatureResource = TableCreature.GetResource(ReplayHandler.instance.currentReplay._redCreatures[i].creature_data_id);
                    returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                    // texture prefetch
                    PRELOAD_PREFAB_TEXTURE(returnGObj);
                }
            }
            else if (StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.ChallengeArenaDungeon)
            {
                // Only the remainder of arenaWaveCount modulo 100 is used as the starting wave
                // index. For example, 1203 gives 3.
                int challengeTurn = StorageUser.instance.arenaWaveCount % 100;
                // With challengeTurn 3, ten wave entries and a cap of 5, waves 3 to 7 are loaded.
                // With only five entries the loop stops after index 4 because the list ends. A
                // challengeTurn at or past the list count loads no waves.
                for (int i = challengeTurn; i < StorageDungeon.instance.waveTableIndexList.Count; ++i)
                {
                    if (i >= challengeTurn + this._maxPreLoadWaveCount)
                    {
                        break;
                    }

                    // The wave's table index maps to a bot set, and that bot set supplies the
                    // creature numbers to load for the wave.
                    int botSetId = TableChallengeArenaWaveSetting.GetWaveBotSet(StorageDungeon.instance.waveTableIndexList[i]);
                    List<int> noList = TableChallengeArenaBot.GetCreatureNoList(botSetId);
                    for (int j = 0; j < noList.Count; ++j)
                    {
                        creatureResource = TableCreature.GetResource(noList[j]);
                        returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                        // texture prefetch
                        PRELOAD_PREFAB_TEXTURE(returnGObj);

                        // The creature's elemental type selects the critical effect to load from
                        // EffectCombat. Creatures that share an element request the same effect
                        // again.
                        elemental = TableCreature.GetElemental(noList[j]);

                        creatureResource = TableBattleAssist.GetCriticalEffect((int)elemental);
                        returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.EFFECTCOMBAT);
                        PRELOAD_PREFAB_TEXTURE(returnGObj);
                    }
                }

                // The player's current deck is loaded too. The loop walks formation slots from
                // Formation.Leader while the slot's integer value is below 4, and skips slots that
                // return no creature.
                FormationDeck deck = FormationDeck.current;
                for (Formation i = Formation.Leader; (int)i < 4; ++i)
                {
                    CreatureData creature = deck.GetCreatureData(i);
                    if (creature == null)
                    {
                        continue;
                    }
                    creatureResource = TableCreature.GetResource(creature.tableIndex);
                    returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                    // texture prefetch
                    PRELOAD_PREFAB_TEXTURE(returnGObj);

                    elemental = TableCreature.GetElemental(creature.tableIndex);

                    creatureResource = TableBattleAssist.GetCriticalEffect((int)elemental);
                    returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.EFFECTCOMBAT);
                    PRELOAD_PREFAB_TEXTURE(returnGObj);
                }
            }
            else if (StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.ChallengeTowerDungeon)
            {
                // The tower loads enemies from every area in currentAreaList rather than a window
                // of waves, then loads the deck the same way as the challenge arena branch.
                int currentArea = -1;
                // 던전에 있는 모든 enemy preload
                for (int i = 0; i < StorageDungeon.instance.currentAreaList.Count; ++i)
                {
                    currentArea = StorageDungeon.instance.currentAreaList[i];
                    List<int> noList = TableArea.GetEnemyCreatureListInArea(currentArea);

                    for (int j = 0; j < noList.Count; ++j)
                    {
                        creatureResource = TableCreature.GetResource(noList[j]);
                        returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                        // texture prefetch
                        PRELOAD_PREFAB_TEXTURE(returnGObj);

                        elemental = TableCreature.GetElemental(noList[j]);

                        creatureResource = TableBattleAssist.GetCriticalEffect((int)elemental);
                        returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.EFFECTCOMBAT);
                        PRELOAD_PREFAB_TEXTURE(returnGObj);
                    }
                }

                FormationDeck deck = FormationDeck.current;
                for (Formation i = Formation.Leader; (int)i < 4; ++i)
                {
                    CreatureData creature = deck.GetCreatureData(i);
                    if (creature == null)
                    {
                        continue;
                    }
                    creatureResource = TableCreature.GetResource(creature.tableIndex);
                    returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                    // texture prefetch
                    PRELOAD_PREFAB_TEXTURE(returnGObj);

                    elemental = TableCreature.GetElemental(creature.tableIndex);

                    creatureResource = TableBattleAssist.GetCriticalEffect((int)elemental);
                    returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.EFFECTCOMBAT);
                    PRELOAD_PREFAB_TEXTURE(returnGObj);
                }
            }
            else if (StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.StoryDungeon
                    || StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon)
            {
                // With save data, the battle save file decides which creatures to load. Without
                // it, the area tables, the current deck and the friend creature decide.
                if (StorageDungeon.instance.IsHaveSaveData()) // Load BatterSave File
                {
                    // The path joins the persistent data path and the user id. For example, userId
                    // 42 gives <persistentDataPath>/dungeonsave_creature_42.data.
                    string batterFileName = string.Format("{0}/dungeonsave_creature_{1}.data", Application.persistentDataPath, StorageUser.instance.userId);
                    System.IO.FileStream fs = null;
                    System.IO.BinaryReader br = null;

                    try
                    {
                        fs = new System.IO.FileStream(batterFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        br = new System.IO.BinaryReader(fs);

                        // enemy creature data
                        br.ReadInt32(); // enemySkillSlot 사용안함
                        // The reads must follow the file's layout exactly, because every later
                        // read depends on the stream position. Two leading ints are read and
                        // dropped, then the enemy creature count follows.
                        br.ReadInt32(); // none-used
                        int enemyCreatureCount = br.ReadInt32();
                        for (int i = 0; i < enemyCreatureCount; ++i)
                        {
                            int creatureIndex = -1;
                            // The index is read first. The remaining blocks of the record are read
                            // even when the index is zero or less, so the stream stays aligned
                            // with the next record.
                            CreatureSaveData.ReadIndexDataForPreLoad(br, out creatureIndex);
                            if (creatureIndex > 0)
                            {
                                creatureResource = TableCreature.GetResource(creatureIndex);
                                returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                                // texture prefetch
                                PRELOAD_PREFAB_TEXTURE(returnGObj);

                                elemental = TableCreature.GetElemental(creatureIndex);
                                creatureResource = TableBattleAssist.GetCriticalEffect((int)elemental);

                                returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.EFFECTCOMBAT);
                                PRELOAD_PREFAB_TEXTURE(returnGObj);
                            }

                            // Consumes the basic, buff and ability state blocks in their stored
                            // order. Dropping or reordering one of these reads would misread every
                            // record after it.
                            CreatureSaveData.ReadBasicDataForPreLoad(br);
                            CreatureSaveData.ReadBuffDataForPreLoad(br);
                            CreatureSaveData.ReadAbilityStateForPreLoad(br);
                        }

                        // friend creature data
                        int friendCreatureCount = br.ReadInt32();
                        // Friendly creatures follow the enemy records and use the same per-record
                        // layout: index, basic data, buff data and ability state.
                        for (int i = 0; i < friendCreatureCount; ++i)
                        {
                            int creatureIndex = -1;
                            CreatureSaveData.ReadIndexDataForPreLoad(br, out creatureIndex);
                            if (creatureIndex > 0)
                            {
                                creatureResource = TableCreature.GetResource(creatureIndex);
                                returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                                // texture prefetch
                                PRELOAD_PREFAB_TEXTURE(returnGObj);

                                elemental = TableCreature.GetElemental(creatureIndex);
                                creatureResource = TableBattleAssist.GetCriticalEffect((int)elemental);

                                returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.EFFECTCOMBAT);
                                PRELOAD_PREFAB_TEXTURE(returnGObj);
                            }

                            CreatureSaveData.ReadBasicDataForPreLoad(br);
                            CreatureSaveData.ReadBuffDataForPreLoad(br);
                            CreatureSaveData.ReadAbilityStateForPreLoad(br);
                        }

                        int isFriendValue = -1;
                        // A value of -1 is treated as no creature. Any other value, including 0,
                        // is looked up and loaded as a creature index.
                        CreatureSaveData.ReadFriendCreatureForPreLoad(br, out isFriendValue);
                        if (isFriendValue != -1)
                        {
                            creatureResource = TableCreature.GetResource(isFriendValue);
                            returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                            // texture prefetch
                            PRELOAD_PREFAB_TEXTURE(returnGObj);

                            elemental = TableCreature.GetElemental(isFriendValue);
                            creatureResource = TableBattleAssist.GetCriticalEffect((int)elemental);

                            returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.EFFECTCOMBAT);
                            PRELOAD_PREFAB_TEXTURE(returnGObj);
                        }

                        // These closes run only on the success path. The catch below closes the
                        // streams separately on failure.
                        br.Close();
                        fs.Close();
                    }
                    catch (System.Exception err)
                    {
                        // Catches any exception from opening or reading the file, or from the
                        // table lookups in between. A file that ends partway through a record is
                        // one example.
                        Util.LOG.DebugError("PreLoadResourceHandler.cs> PreLoadCreature() : Exception : " + err.Message);

                        if (br != null) br.Close();
                        if (fs != null) fs.Close();
                        // After a failed read the save file is deleted, so the same unreadable
                        // file is not read again on a later attempt.
                        System.IO.File.Delete(batterFileName);

                        // The method returns here, so the rest of the preload is skipped for this
                        // dungeon.
                        return PRELOAD_FAIL.FAIL_LOADGAMEDATA;
                    }
                }
                else
                {
                    // offline tutorial, 마지막 튜토리얼이면 무시. combatbigboss
                    TutorialNo tutorialNo = TableDungeon.GetGameTutorialNo(StorageDungeon.instance.currentDungeonNo);
                    // For the CombatBigboss tutorial nothing at all is preloaded, and FAIL is
                    // returned.
                    if (tutorialNo == TutorialNo.CombatBigboss)
                    {
                        return PRELOAD_FAIL.FAIL;
                    }

                    // 던전에 있는 모든 enemy preload
                    int currentArea = -1;
                    // Every area in currentAreaList contributes its enemy creature numbers, and
                    // each creature's prefab and elemental critical effect are loaded.
                    for (int i = 0; i < StorageDungeon.instance.currentAreaList.Count; ++i)
                    {
                        currentArea = StorageDungeon.instance.currentAreaList[i];
                        List<int> noList = TableArea.GetEnemyCreatureListInArea(currentArea);

                        for (int j = 0; j < noList.Count; ++j)
                        {
                            creatureResource = TableCreature.GetResource(noList[j]);
                            returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                            // texture prefetch
                            PRELOAD_PREFAB_TEXTURE(returnGObj);

                            elemental = TableCreature.GetElemental(noList[j]);
                            creatureResource = TableBattleAssist.GetCriticalEffect((int)elemental);

                            returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.EFFECTCOMBAT);
                            PRELOAD_PREFAB_TEXTURE(returnGObj);
                        }
                    }

                    // 덱에 있는 모든 crature preload
                    FormationDeck deck = FormationDeck.current;
                    // Walks the same deck slots as the arena and tower branches, starting at
                    // Leader while the integer value is below 4 and skipping empty slots.
                    for (Formation i = Formation.Leader; (int)i < 4; ++i)
                    {
                        CreatureData creature = deck.GetCreatureData(i);
                        if (creature == null)
                        {
                            continue;
                        }
                        creatureResource = TableCreature.GetResource(creature.tableIndex);
                        returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                        // texture prefetch
                        PRELOAD_PREFAB_TEXTURE(returnGObj);

                        elemental = TableCreature.GetElemental(creature.tableIndex);
                        creatureResource = TableBattleAssist.GetCriticalEffect((int)elemental);

                        returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.EFFECTCOMBAT);
                        PRELOAD_PREFAB_TEXTURE(returnGObj);
                    }

                    // 지원크리쳐 preload
                    if (StorageDungeon.instance.friendCreature != null)
                    {
                        // The friend creature is looked up by its tableIndex, and its prefab and
                        // elemental critical effect are loaded like a deck member.
                        creatureResource = TableCreature.GetResource(StorageDungeon.instance.friendCreature.tableIndex);
                        returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.CREATURE);
                        // texture prefetch
                        PRELOAD_PREFAB_TEXTURE(returnGObj);

                        elemental = TableCreature.GetElemental(StorageDungeon.instance.friendCreature.tableIndex);
                        creatureResource = TableBattleAssist.GetCriticalEffect((int)elemental);

                        returnGObj = PRELOAD_PREPAB(creatureResource, PRELOAD_TYPE.EFFECTCOMBAT);
                        PRELOAD_PREFAB_TEXTURE(returnGObj);
                    }
                }
            }

            // Reached by every branch that did not return early, and also by processor types that
            // no branch above handles.
            return PRELOAD_FAIL.SUCCESS;
        }

        /// <summary>
        /// Loads the creature appear effect, a region-dependent start title, the two turn banners,
        /// ability icon resources, damage and action font effects, and talk box prefabs, all from
        /// fixed names.
        /// </summary>
        public void PreLoad_BaseEffect()
        {
            // preload appeareffect
            ResourceLoader.LoadResource("EffectCombat/", "eff_creature_appear_01.prefab");

            string gameStartTitle = string.Empty;

            // Region numbers of zero or less, and region types without a case below, both fall
            // back to ui_game_start_01.
            if (StorageDungeon.instance.currentRegionNo > 0)
            {
                RegionType regionType = TableRegion.GetType(StorageDungeon.instance.currentRegionNo);

                if (regionType == RegionType.BattleField)
                {
                    gameStartTitle = "ui_battle_start";
                }
                else if (regionType == RegionType.Advent)
                {
                    gameStartTitle = "ui_game_start_03";
                }
                else if (regionType == RegionType.Ruins)
                {
                    gameStartTitle = "ui_game_start_02";
                }
                else if (regionType == RegionType.Raid)
                {
                    gameStartTitle = "ui_raid_start";
                }
                else
                {
                    gameStartTitle = "ui_game_start_01";
                }
            }
            else
            {
                gameStartTitle = "ui_game_start_01";
            }

            GameObject returnGObj = null;
            // The chosen title and both turn banners go through EFFECTNGUI, so their file names
            // are built by Util.Path rather than passed as they stand.
            returnGObj = PRELOAD_PREPAB(gameStartTitle, PRELOAD_TYPE.EFFECTNGUI);
            PRELOAD_PREFAB_TEXTURE(returnGObj);

            returnGObj = PRELOAD_PREPAB("ui_enemy_turn", PRELOAD_TYPE.EFFECTNGUI);
            PRELOAD_PREFAB_TEXTURE(returnGObj);
            returnGObj = PRELOAD_PREPAB("ui_player_turn", PRELOAD_TYPE.EFFECTNGUI);
            PRELOAD_PREFAB_TEXTURE(returnGObj);

            // action font 용 atlas
            ResourceLoader.LoadResource("UI/Icon/Ability/", "ui_icon_ability_01");
            // These eight ability icon resources, together with 01 above, are loaded directly
            // through ResourceLoader, so neither the GameObject cast nor the texture walk applies
            // to them.
            ResourceLoader.LoadResource("UI/Icon/Ability/", "ui_icon_ability_02");
            ResourceLoader.LoadResource("UI/Icon/Ability/", "ui_icon_ability_03");
            ResourceLoader.LoadResource("UI/Icon/Ability/", "ui_icon_ability_04");
            ResourceLoader.LoadResource("UI/Icon/Ability/", "ui_icon_ability_05");
            ResourceLoader.LoadResource("UI/Icon/Ability/", "ui_icon_ability_06");
            ResourceLoader.LoadResource("UI/Icon/Ability/", "ui_icon_ability_07");
            ResourceLoader.LoadResource("UI/Icon/Ability/", "ui_icon_ability_08");

            // EFFECTNGUICOMMON passes the name unchanged into EffectNGUI/Common, so these names
            // carry no extension.
            returnGObj = PRELOAD_PREPAB("ui_damage_font_anim", PRELOAD_TYPE.EFFECTNGUICOMMON);
            PRELOAD_PREFAB_TEXTURE(returnGObj);

            returnGObj = PRELOAD_PREPAB("ui_damage_font_combo_new", PRELOAD_TYPE.EFFECTNGUICOMMON);
            PRELOAD_PREFAB_TEXTURE(returnGObj);

            // basic action
            returnGObj = PRELOAD_PREPAB("ui_font_basic", PRELOAD_TYPE.EFFECTNGUICOMMON);
            PRELOAD_PREFAB_TEXTURE(returnGObj);
            returnGObj = PRELOAD_PREPAB("ui_enemy_attack", PRELOAD_TYPE.EFFECTNGUICOMMON);
            PRELOAD_PREFAB_TEXTURE(returnGObj);

            returnGObj = PRELOAD_PREPAB("ui_damage_font_combo_new", PRELOAD_TYPE.EFFECTNGUICOMMON);
            PRELOAD_PREFAB_TEXTURE(returnGObj);

            // talk
            returnGObj = PRELOAD_PREPAB("TalkBox_01_Nomal", PRELOAD_TYPE.SYSTEMPREFAB);
            PRELOAD_PREFAB_TEXTURE(returnGObj);
            returnGObj = PRELOAD_PREPAB("TalkBox_01_Reverse", PRELOAD_TYPE.SYSTEMPREFAB);
            PRELOAD_PREFAB_TEXTURE(returnGObj);
            returnGObj = PRELOAD_PREPAB("TalkBox_02", PRELOAD_TYPE.SYSTEMPREFAB);
            PRELOAD_PREFAB_TEXTURE(returnGObj);
            // The base TalkBox is loaded directly, without the GameObject cast or the texture
            // walk.
            ResourceLoader.LoadResource("SystemPrefab/", "TalkBox");
        }

        /// <summary>
        /// Loads four skill action banners for every dungeon type. Only story and tutorial dungeons
        /// also load the per-enemy critical and attack effects and four ability effects.
        /// </summary>
        public void PreLoad_SkillEffect()
        {
            GameObject returnGObj = null;
            returnGObj = PRELOAD_PREPAB("ui_player_skillaction_01", PRELOAD_TYPE.EFFECTNGUI);
            PRELOAD_PREFAB_TEXTURE(returnGObj);
            returnGObj = PRELOAD_PREPAB("ui_enemy_skillaction_01", PRELOAD_TYPE.EFFECTNGUI);
            PRELOAD_PREFAB_TEXTURE(returnGObj);
            returnGObj = PRELOAD_PREPAB("ui_field_skillaction_01", PRELOAD_TYPE.EFFECTNGUI);
            PRELOAD_PREFAB_TEXTURE(returnGObj);
            returnGObj = PRELOAD_PREPAB("ui_elemental_skillaction_01", PRELOAD_TYPE.EFFECTNGUI);
            PRELOAD_PREFAB_TEXTURE(returnGObj);

            if (StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.StoryDungeon
                || StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon)
            {
                // critical 만큼 preload
                ElementalType elemental = ElementalType.None;
                string resourstr = string.Empty;
                int currentArea = -1;
                for (int i = 0; i < StorageDungeon.instance.currentAreaList.Count; ++i)
                {
                    currentArea = StorageDungeon.instance.currentAreaList[i];
                    List<int> noList = TableArea.GetEnemyCreatureListInArea(currentArea);

                    for (int j = 0; j < noList.Count; ++j)
                    {
                        // For each enemy in every area, both the critical and the attack effect of
                        // its elemental type are loaded. Repeated elements request the same
                        // effects again.
                        elemental = TableCreature.GetElemental(noList[j]);

                        resourstr = TableBattleAssist.GetCriticalEffect((int)elemental);
                        returnGObj = PRELOAD_PREPAB(resourstr, PRELOAD_TYPE.EFFECTCOMBAT);
                        PRELOAD_PREFAB_TEXTURE(returnGObj);

                        resourstr = TableBattleAssist.GetAttackEffect((int)elemental);
                        returnGObj = PRELOAD_PREPAB(resourstr, PRELOAD_TYPE.EFFECTCOMBAT);
                        PRELOAD_PREFAB_TEXTURE(returnGObj);
                    }
                }
                // These four ability effects are loaded once, after all areas have been processed.
                returnGObj = PRELOAD_PREPAB("eff_ability_counter_01", PRELOAD_TYPE.EFFECTCOMBAT);
                PRELOAD_PREFAB_TEXTURE(returnGObj);
                returnGObj = PRELOAD_PREPAB("eff_ability_evasion_01", PRELOAD_TYPE.EFFECTCOMBAT);
                PRELOAD_PREFAB_TEXTURE(returnGObj);
                returnGObj = PRELOAD_PREPAB("eff_ability_pierce_01", PRELOAD_TYPE.EFFECTCOMBAT);
                PRELOAD_PREFAB_TEXTURE(returnGObj);
                returnGObj = PRELOAD_PREPAB("eff_ability_revive_01", PRELOAD_TYPE.EFFECTCOMBAT);
                PRELOAD_PREFAB_TEXTURE(returnGObj);
            }
        }

        /// <summary>
        /// For each skill number, loads its active, after and duration effect prefabs from
        /// EffectCombat. Nothing here catches exceptions, so one thrown by a table lookup or a load
        /// reaches the caller.
        /// </summary>
        public void PreLoad_FieldSkillEffect(List<int> SkillList)
        {
            string resourceStr = string.Empty;
            for (int i = 0; i < SkillList.Count; ++i)
            {
                // Entries equal to -1 are skipped, so no effect lookup is made for them.
                if ((int)SkillList[i] == -1)
                    continue;

                // Each effect name gets .prefab appended here because ResourceLoader is called
                // directly and not through PRELOAD_PREPAB.
                resourceStr = TableCreatureSkill.GetActiveEffect(SkillList[i]);
                ResourceLoader.LoadResource("EffectCombat/", resourceStr + ".prefab");

                resourceStr = TableCreatureSkill.GetAfterEffect(SkillList[i]);
                ResourceLoader.LoadResource("EffectCombat/", resourceStr + ".prefab");

                resourceStr = TableCreatureSkill.GetDurationEffect(SkillList[i]);
                ResourceLoader.LoadResource("EffectCombat/", resourceStr + ".prefab");
            }
        }

        public void PreLoad_DungeonResource()
        {
            // Returns at once when currentDungeonNo is -1, before any table lookup is made.
            if (StorageDungeon.instance.currentDungeonNo == -1) // When PVP Dungeon
            {
                return;
            }

            string bgString = TableDungeon.GetDungeonBg(StorageDungeon.instance.currentDungeonNo);
        }

        /// <summary>
        /// Loads four element-specific boss effects and one shared boss action effect directly from
        /// EffectCombat, without the cast or the texture walk.
        /// </summary>
        public void PreLoadBossAppearEffect()
        {
            ResourceLoader.LoadResource("EffectCombat/", "eff_boss_fire_01.prefab");
            ResourceLoader.LoadResource("EffectCombat/", "eff_boss_water_01.prefab");
            ResourceLoader.LoadResource("EffectCombat/", "eff_boss_forest_01.prefab");
            ResourceLoader.LoadResource("EffectCombat/", "eff_boss_dark_01.prefab");

            ResourceLoader.LoadResource("EffectCombat/", "eff_boss_action_01.prefab");
        }

        public void PreLoadDirectionPopup()
        {
            // 메인 로비 *Scene* 진입 시 ( On Open WebPopup, On Open SettingPopup에서 쓰이는 연출 팝업들에 대해서만 Preload. )
            if (SceneChanger.nextScene != SceneList.Contents)
            {
                return;
            }

            GameObject returnGObj = null;

            // LvUp, LgUp
            returnGObj = PRELOAD_PREPAB("RankUpPopup.prefab", PRELOAD_TYPE.POPUPUI);
            PRELOAD_PREFAB_TEXTURE(returnGObj);

            returnGObj = PRELOAD_PREPAB("LeagueUpPopup.prefab", PRELOAD_TYPE.POPUPUI);
            PRELOAD_PREFAB_TEXTURE(returnGObj);
        }

        public void PreLoadWorldMapResource()
        {
            // Contents Scene 에서만 로드한다
            if (SceneChanger.nextScene != SceneList.Contents)
            {
                return;
            }
        }

        /// <summary>
        /// Follows a chain of worlds through TableWorld.GetLinkedWorldNo, loading WorldMap_ plus
        /// the world number from each world's own prefab folder.
        /// </summary>
        private void LoadWorldMap(int startworldIndex)
        {
            int worldIndex = startworldIndex;

            string prefabname = string.Empty;

            while (true)
            {
                prefabname = Util.Text.StringFormat("WorldMap_", worldIndex.ToString(), ".prefab");

                ResourceLoader.LoadResource(TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", prefabname);

                // The loop stops when the next world number is -1 or when that world's own link is
                // -1. With links 1 to 2, 2 to 3 and 3 to -1, starting at 1 loads worlds 1 and 2,
                // then stops with worldIndex 3.
                worldIndex = TableWorld.GetLinkedWorldNo(worldIndex);

                // 다음 월드가 없으면 끝낸다.
                if (worldIndex == -1 || TableWorld.GetLinkedWorldNo(worldIndex) == -1)
                {
                    break;
                }
            }
        }
    }
}
