/*
 * Gives each creature a floating health bar under the UI root's HealthGauge node and keeps it
 * following the creature. Start builds the bar for creatures that are not big bosses. Update then
 * moves it to the creature's jump-position child every frame. The HP, max-HP and death methods
 * forward to the bar's UIHealthGauge once it is cached. For big bosses, they also drive the
 * dungeon UI's boss gauge. OnDestroy removes the bar, because it lives outside the creature's
 * hierarchy.
 */
using UnityEngine;

namespace Creatures
{
    public class CreatureHealthGauge : CreatureBase
    {
        private GameObject        _healthGaugeObject;
        private GameObject        _jumpObject;

        /// <summary>
        /// Filled lazily by GetUIHealthGauge; stays null until CreateHealthGauge has run, so
        /// methods reading the field directly do nothing before then.
        /// </summary>
        private UIHealthGauge     _uiHealthGauge;
        private InGameCreatureStateViewer _creatureStateViewer;

        private readonly string   _redTeamHealthGaugeName = "ngui_creatureStateViewer_enemy";
        private readonly string   _blueTeamHealthGaugeName = "ngui_creatureStateViewer_player";

        private Vector3 _healthGaugePos = new Vector3(0, 0, 0);

        public GameObject healthGaugeObject { get { return _healthGaugeObject; } }
        public UIHealthGauge uiHealthGauge { get { return GetUIHealthGauge(); } }
        public InGameCreatureStateViewer creatureStateViewer { get { return _creatureStateViewer; } }

        private void OnDestroy()
        {
            // The gauge is parented under the UI root, not this creature, so destroying the
            // creature would otherwise leave it behind.
            Destroy(_healthGaugeObject);
            _healthGaugeObject = null;
            _jumpObject = null;
            _uiHealthGauge = null;
            _creatureStateViewer = null;

            base.OnDestroy();
        }

        void Awake()
        {
            _creatureHealthGaugeScript = this;
        }

        void Start()
        {
            // Big bosses get no bar here; their HP is shown through the dungeon UI's boss portrait
            // instead.
            if( !IsBigBoss() )
            {
                CreateHealthGauge(GetCreatureActivation().GetCreatureHp(), GetCreatureGameData().maxHP);
                UpdateHPGauge(GetCreatureActivation().GetCreatureHp());
            }
        }

        void Update()
        {
            // Both are null until CreateHealthGauge succeeds.
            if( null != _healthGaugeObject && null != _jumpObject )
            {
                _healthGaugePos = _jumpObject.transform.position;
                // The jump point's world position is written as the gauge's local position under
                // the HealthGauge node.
                _healthGaugeObject.transform.localPosition = _healthGaugePos;
            }
        }

        public GameObject CreateHealthGauge(int hp, int maxHP)
        {
            // A second call returns null rather than the existing gauge, so callers must not treat
            // null as a failure.
            if( null != _healthGaugeObject )
                return null;

            string strTeamSideName = string.Empty;

            if (GetCreatureGameData().teamSide == TeamEnum.BlueTeam)
                strTeamSideName = _blueTeamHealthGaugeName;
            else if (GetCreatureGameData().teamSide == TeamEnum.RedTeam)
                strTeamSideName = _redTeamHealthGaugeName;

            _healthGaugeObject = ResourceLoader.CreatePrefab("EffectUI/", strTeamSideName + ".prefab");
            _creatureStateViewer = _healthGaugeObject.AddComponent<InGameCreatureStateViewer>();

            UIHealthGauge healthGauge = _creatureStateViewer.healthGague;
            // The gauge receives the creature's Die method as its death callback.
            healthGauge.SetDieFunc(GetCreatureActivation().Die);

            _healthGaugeObject.name = this.gameObject.name + "_HealthGauge";
            _healthGaugeObject.transform.parent = GameObject.Find("UI Root").transform.FindChild("HealthGauge").transform;
            _healthGaugeObject.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

            Transform tt = this.gameObject.transform.FindChild("creature_jump_position");
            _jumpObject = tt.gameObject;

            _healthGaugePos = _jumpObject.transform.position;

            _healthGaugeObject.transform.localPosition = _healthGaugePos;

            // Only reachable when CreateHealthGauge is called from outside, since Start skips big
            // bosses; doubles the x and y scale, leaving z unchanged.
            if (IsBigBoss())
            {
                Vector3 tempScale = _creatureStateViewer.transform.localScale;
                tempScale.x *= 2;
                tempScale.y *= 2;

                _creatureStateViewer.transform.localScale = tempScale;
            }

            // Reading uiHealthGauge here fills the _uiHealthGauge cache used by the update and
            // death methods.
            uiHealthGauge.SetCharacterHealthBar(hp, maxHP, GetCreatureGameData().elemental, GetCreatureGameData().creatureType);

            CreatureSkill creatureSkill = this.gameObject.GetComponent<CreatureSkill>();
            // Runs after the viewer exists; a missing CreateSkill component would throw here.
            creatureSkill.RenewBuffUI();

            return _healthGaugeObject;
        }

        public void UpdateHPGauge(int hp)
        {
            if( null != _uiHealthGauge )
                _uiHealthGauge.SetGauge(hp, GetCreatureActivation());

            if (IsBigBoss())
            {
                // Missing dungeon UI or boss portrait skips the boss bar silently.
                if (GameHandler.dungeonUI == null)
                    return;

                if (GameHandler.dungeonUI.bossPortrait == null)
                    return;

                GameHandler.dungeonUI.UpdateBigBossHPGauge(hp);
            }
        }

        /// <summary>
        /// Shows the bar as empty, zeroes any boss bar, then runs the creature's Die.
        /// </summary>
        public void SetHPGaugeToDieAndCallDieFunc()
        {
            if (_uiHealthGauge != null)
                _uiHealthGauge.SetHPGaugeToDie();

            if (IsBigBoss())
            {
                if (GameHandler.dungeonUI != null && GameHandler.dungeonUI.bossPortrait != null)
                    GameHandler.dungeonUI.UpdateBigBossHPGauge(0);
            }

            GetCreatureActivation().Die();
        }

        /// <summary>
        /// Visual only; unlike the method above it does not call Die.
        /// </summary>
        public void SetHPGaugeToDie()
        {
            if (_uiHealthGauge != null)
                _uiHealthGauge.SetHPGaugeToDie();
        }

        public void SetActiveHPGauge(bool isActive)
        {
            if( null == _healthGaugeObject )
                return;

            _healthGaugeObject.SetActive(isActive);
        }

        public void UpdateMaxHpGauge(int maxHp)
        {
            if( null != GetUIHealthGauge() )
            {
                GetUIHealthGauge().UpdateCharacterHealthBarMax(maxHp, GetCreatureActivation());
            }
        }

        private UIHealthGauge GetUIHealthGauge()
        {
            if ( null == _uiHealthGauge && null != _creatureStateViewer)
            {
                _uiHealthGauge = _creatureStateViewer.healthGague;
            }
            return _uiHealthGauge;
        }
    }
}
