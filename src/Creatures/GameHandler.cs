/*
 * Holds the game's handlers in static fields, so other classes reach them as GameHandler.creature,
 * GameHandler.data and so on. Initialize must run before any of them is used. It finds most
 * handlers as named children of this object, DungeonData under the parent, the rule on a scene
 * object, the dungeon UI under UI Root, and the replay and tutorial handlers through their
 * singletons. Then it initializes the rule, tutorial, dungeon and damage handlers, in that order.
 */
using creatures;
using UnityEngine;

/// <summary>
/// 게임 진행에 관한 핸들러 클래스
/// </summary>
namespace Creatures
{

    public class GameHandler : MonoSingleton<GameHandler>
    {
        public static CreatureHandler creature = null;
        public static CombatHandler combat = null;
        public static AIHandler aiHandler = null;
        public static DungeonHandler dungeon = null;
        public static DirectionHandler direction = null;
        public static DamageFontHandler damage = null;
        public static PreLoadResourceHandler preLoad = null;
        public static ReplayHandler replay = null;
        public static SkillHandler skill = null;
        public static SkillHandlerEffect skillEffect = null;
        public static SkillHandlerFunc skillFunc = null;
        public static AbilityHandler abilityhandler = null;
        /// <summary>
        /// data holds the board state, such as the tile registry, the placed objects and the
        /// field-skill set, and rule holds the mode switches read throughout DungeonHandler.
        /// </summary>
        public static TutorialHandler tutorial = null;  public static DungeonData data = null;        public static DungeonRule rule = null;        public static DungeonUI dungeonUI = null;
        /// <summary>
        /// Clears the static references listed here, then calls the base singleton's OnDestroy.
        /// </summary>
        private void OnDestroy()
        {
            creature = null;
            combat = null;
            aiHandler = null;
            dungeon = null;
            direction= null;
            damage = null;
            preLoad = null;
            replay = null;
			tutorial = null;
            base.OnDestroy();
        }

        public void Initialize()
        {
            // Unlike the child handlers, the rule is looked up by its scene object name, so
            // renaming that object breaks this lookup.
            rule = GameObject.Find("-----DungeonRule").GetComponent<DungeonRule>();
            creature = transform.FindChild("CreatureHandler").GetComponent<CreatureHandler>();
            combat = transform.FindChild("CombatHandler").GetComponent<CombatHandler>();
            aiHandler = transform.FindChild("AIHandler").GetComponent<AIHandler>();
            dungeon = transform.FindChild("DungeonHandler").GetComponent<DungeonHandler>();
            direction = transform.FindChild("DirectionHandler").GetComponent<DirectionHandler>();
            damage = transform.FindChild("DamageFontHandler").GetComponent<DamageFontHandler>();
            preLoad = transform.FindChild("PreLoadResourceHandler").GetComponent<PreLoadResourceHandler>();
            replay = GSingleton<ReplayHandler>.instance;
            tutorial = MonoSingleton<TutorialHandler>.instance;
            data = transform.parent.FindChild("DungeonData").GetComponent<DungeonData>();
            dungeonUI = GameObject.Find("UI Root").transform.FindChild("DungeonUI").GetComponent<DungeonUI>();
            skill = transform.FindChild("SkillHandler").GetComponent<SkillHandler>();
            skillEffect = transform.FindChild("SkillHandlerEffect").GetComponent<SkillHandlerEffect>();
            skillFunc = transform.FindChild("SkillHandlerFunc").GetComponent<SkillHandlerFunc>();
			abilityhandler = transform.FindChild("AbilityHandler").GetComponent<AbilityHandler>();
            
            // The rule is initialized before the dungeon handler; dungeon.Initialize only finds
            // its object root, and must run before any tile object is created.
            rule.Initialize();
			tutorial.Initialize();
            dungeon.Initialize();
            damage.Initialize();
        }
    }
}
