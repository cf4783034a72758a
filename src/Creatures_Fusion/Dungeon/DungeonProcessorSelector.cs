/*
 * Chooses which dungeon processor component drives the scene and attaches it at startup. When no
 * next scene is recorded, which the code treats as a test scene, the inspector fields fill
 * StorageDungeon with the processor type, the region and dungeon numbers, and a random area list;
 * a challenge arena instead picks a random field. It then initialises the GameHandler under
 * "Logic_Game", sets test mode, and adds the processor subclass matching the stored type to the
 * "DungeonProcessor" child. GameHandler setup and test mode come before AddComponent, so the new
 * processor's Awake already sees them.
 */
using UnityEngine;

namespace Creatures
{
    public class DungeonProcessorSelector : MonoBehaviour
    {
        /// <summary>
        /// Inspector settings. An index of -1 means unset and stops test-scene setup, and
        /// `_replayFileName` is applied whenever the type is ReplayDungeon.
        /// </summary>
        public DungeonProcessorType _processorType;
        public string _replayFileName = string.Empty;

        public int _regionIndex = -1;
        public int _dungeonIndex = -1;

        #region MONO

        private void Awake()
        {
            // 테스트용 씬인 경우 
            if (SceneChanger.nextScene == SceneList.None)
            {
                GSingleton<StorageDungeon>.instance.dungeonProcessorType = _processorType;
                // Returning here skips GameHandler initialisation, so no processor gets added.
                if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.None)
                {
                    Debug.LogError("=====> processor type is None : Please set processor type to InGameProcessorSelector");
                    return;
                }

                if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ChallengeArenaDungeon)
                {
                    // Region and field numbers come from the table data for the challenge arena.
                    // The field index is random and starts at 1.
                    GSingleton<StorageDungeon>.instance.currentRegionNo = TableInitData.GetStartChallengeArenaRegionNo(1);

                    {
                        int randDungeonIndex = Util.RANDOM.GetRandomInGame(1, TableInitData.GetChallengeArenaMaxFieldCount(1));
                        GSingleton<StorageDungeon>.instance.currentDungeonNo = TableChallengeArenaFieldList.GetBattleFieldNo(randDungeonIndex);
                    }

                    GSingleton<StorageDungeon>.instance.currentAreaList = TableDungeon.ComposeRandomArea(GSingleton<StorageDungeon>.instance.currentDungeonNo);
                }
                else
                {
                    if (_regionIndex == -1)
                    {
                        Debug.LogError("=====> region index is -1 : Please set region index to InGameProcessorSelector");
                        return;
                    }
                    if (_dungeonIndex == -1)
                    {
                        Debug.LogError("=====> dungeon index is -1 : Please set dungeon index to InGameProcessorSelector");
                        return;
                    }
                    GSingleton<StorageDungeon>.instance.currentRegionNo = _regionIndex;
                    GSingleton<StorageDungeon>.instance.currentDungeonNo = _dungeonIndex;
                    GSingleton<StorageDungeon>.instance.currentAreaList = TableDungeon.ComposeRandomArea(GSingleton<StorageDungeon>.instance.currentDungeonNo);
                }
            }

            Transform logicGameTrans = GameObject.Find("Logic_Game").transform;

            // bring game handler
            Transform gameHandlerTrans = logicGameTrans.FindChild("GameHandler");
            GameHandler gameHandler = gameHandlerTrans.GetComponent<GameHandler>();
            gameHandler.Initialize();

            // Test mode is set after Initialize and before the processor is added, so the
            // processor's Awake reads it.
            if (SceneChanger.nextScene == SceneList.None)
            {
                GameHandler.rule.isTestMode = true;
            }

            // add type
            GameObject processorObj = logicGameTrans.FindChild("DungeonProcessor").gameObject;

            // StoryDungeon and ChallengeTowerDungeon share the base DungeonProcessor. Any type not
            // listed here gets no processor at all.
            switch (GSingleton<StorageDungeon>.instance.dungeonProcessorType)
            {
                case DungeonProcessorType.StoryDungeon:
                case DungeonProcessorType.ChallengeTowerDungeon:     
                    processorObj.AddComponent<DungeonProcessor>();
                    break;

                case DungeonProcessorType.ArenaDungeon:
                    processorObj.AddComponent<DungeonProcessorPvP>();
                    break;

                case DungeonProcessorType.ReplayDungeon:

                    // A non-empty inspector file name overrides the stored test replay name before
                    // the replay processor's Awake reads it.
                    if (string.IsNullOrEmpty(_replayFileName) == false)
                    {
                        GSingleton<StorageDungeon>.instance.testReplayFileName = _replayFileName;
                    }

                    processorObj.AddComponent<DungeonProcessorReplay>();
                    break;

                case DungeonProcessorType.TutorialDungeon:
                    processorObj.AddComponent<DungeonProcessorTutorial>();
                    break;

                case DungeonProcessorType.ChallengeArenaDungeon:
                    processorObj.AddComponent<DungeonProcessorChallengeArena>();
                    break;
            }
        }

        #endregion
    }
}
