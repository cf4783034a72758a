/*
 * Shows a raid's stone and background prefabs as child objects and switches them to match the
 * current raid. Awake builds the default pair once through OnInit. OpenUI and RefreshUI then read
 * `_raidview.curRaidData`, look up prefab names in TableRaidList, and swap a child only when its
 * name differs from the one recorded in `_defaultStoneName` or `_defaultBgName`. Those two fields
 * always hold the name of the last prefab requested. The background is opened in every handled
 * state, while the stone is shown only before or after battle.
 */
using UnityEngine;
using static creatures.Response.RaidInfo;

namespace Creatures
{
    public class RaidUIPrefebsUIGroup : RaidViewUIGroup
    {

        /// <summary>
        /// Each component is added to the prefab instance after it loads, so destroying
        /// `component.gameObject` removes the whole instance.
        /// </summary>
        RaidStoneUI _raidStonUI;
        RaidBackgroundUI _raidBgUI;

        /// <summary>
        /// Starts as the default prefab and later holds the last stone name from the table. For
        /// example, if the table also returns "StoneCopper", nothing is reloaded.
        /// </summary>
        string _defaultStoneName = "StoneCopper";
        string _defaultBgName = "BgCopperRaid";

        /// <summary>
        /// Initialises before activating, so the default stone and background exist before anything
        /// can open this group.
        /// </summary>
        void Awake()
        {
            OnInit();
            gameObject.SetActive(true);
        }

        public override void OnInit()
        {
            // The guard keeps repeated calls from loading a second pair of prefabs.
            if (_isInitialize == true)
                return;

            base.OnInit();

            // The prefab is loaded as a child of this transform, so the stone moves and hides
            // together with the group.
            var raidStone_GameObject = ResourceLoader.CreatePrefab("RaidUI/", _defaultStoneName + ".prefab", this.transform);
            if (raidStone_GameObject != null)
                _raidStonUI = raidStone_GameObject.AddComponent<RaidStoneUI>();

            var raidBackground_GameObject = ResourceLoader.CreatePrefab("RaidUI/", _defaultBgName + ".prefab", this.transform);
            if (raidBackground_GameObject != null)
                _raidBgUI = raidBackground_GameObject.AddComponent<RaidBackgroundUI>();
        }

        public override void OpenUI(bool isApplyOpenStyle = true)
        {
            // With no raid selected, only the background is shown.
            if (_raidview.curRaidData == null)
            {
                _raidStonUI.CloseUI();
                _raidBgUI.OpenUI();
                return;
            }

            // States not listed here fall through the switch and leave both children as they are.
            switch (_raidview.curRaidData.state)
            {
                case RaidState.Summoning:
                case RaidState.Successed:
                case RaidState.NotOpened:
                    string raidStonePrefabName = TableRaidList.GetRaidStonePrefabName(_raidview.curRaidData.raidTableID);
                    // Compares against the recorded name, so a raid that uses the same stone keeps
                    // the existing instance and its state.
                    if (!_defaultStoneName.Equals(raidStonePrefabName))
                    {
                        _defaultStoneName = raidStonePrefabName;
                        var raidStone_GameObject = ResourceLoader.CreatePrefab("RaidUI/", _defaultStoneName + ".prefab", this.transform);
                        if (raidStone_GameObject != null)
                        {
                            // The new instance is created before the old one is destroyed, so a
                            // failed load leaves the previous stone in place.
                            if (_raidStonUI != null)
                                UnityEngine.Object.Destroy(_raidStonUI.gameObject);
                            _raidStonUI = raidStone_GameObject.AddComponent<RaidStoneUI>();
                        }
                    }

                    string raidBackgroundPrefabName = TableRaidList.GetRaidBackgroundPrefabName(_raidview.curRaidData.raidTableID);
                    if (!_defaultBgName.Equals(raidBackgroundPrefabName))
                    {
                        _defaultBgName = raidBackgroundPrefabName;
                        var raidBackground_GameObject = ResourceLoader.CreatePrefab("RaidUI/", _defaultBgName + ".prefab", this.transform);
                        if (raidBackground_GameObject != null)
                        {
                            if (_raidBgUI != null)
                                UnityEngine.Object.Destroy(_raidBgUI.gameObject);
                            _raidBgUI = raidBackground_GameObject.AddComponent<RaidBackgroundUI>();
                        }
                    }

                    _raidStonUI.OpenUI(isApplyOpenStyle);
                    _raidBgUI.OpenUI(isApplyOpenStyle);

                    break;
                // During battle and reward calculation the stone is hidden, and only the
                // background is checked against the table.
                case RaidState.Battle:
                case RaidState.CalculatingReward:
                    string raidBackgroundPrefabName2 = TableRaidList.GetRaidBackgroundPrefabName(_raidview.curRaidData.raidTableID);
                    if (!_defaultBgName.Equals(raidBackgroundPrefabName2))
                    {
                        _defaultBgName = raidBackgroundPrefabName2;
                        var raidBackground_GameObject = ResourceLoader.CreatePrefab("RaidUI/", _defaultBgName + ".prefab", this.transform);
                        if (raidBackground_GameObject != null)
                        {
                            if (_raidBgUI != null)
                                UnityEngine.Object.Destroy(_raidBgUI.gameObject);
                            _raidBgUI = raidBackground_GameObject.AddComponent<RaidBackgroundUI>();
                        }
                    }
                    _raidStonUI.CloseUI();
                    _raidBgUI.OpenUI(isApplyOpenStyle);
                    break;

            }

        }


        /// <summary>
        /// Acts only in Battle or CalculatingReward. It opens the group itself through the base
        /// class, hides the stone and refreshes the background. In any other state, or with no
        /// raid, it returns without changes.
        /// </summary>
        public override void RefreshUI()
        {
            if (_raidview.curRaidData == null)
            {
                return;
            }

            if (_raidview.curRaidData.state != RaidState.Battle && _raidview.curRaidData.state != RaidState.CalculatingReward)
            {
                return;
            }

            base.OpenUI(true);

            _raidStonUI.CloseUI();

            string raidBackgroundPrefabName = TableRaidList.GetRaidBackgroundPrefabName(_raidview.curRaidData.raidTableID);
            if (!_defaultBgName.Equals(raidBackgroundPrefabName))
            {
                _defaultBgName = raidBackgroundPrefabName;
                var raidBackground_GameObject = ResourceLoader.CreatePrefab("RaidUI/", _defaultBgName + ".prefab", this.transform);
                if (raidBackground_GameObject != null)
                {
                    if (_raidBgUI != null)
                        UnityEngine.Object.Destroy(_raidBgUI.gameObject);
                    _raidBgUI = raidBackground_GameObject.AddComponent<RaidBackgroundUI>();
                }
            }
            // Called without the style flag, so the parameter's default value is used here.
            _raidBgUI.OpenUI();
        }

    }
}
