/*
 * Switches the raid information area between child panels according to the current raid data held
 * by the shared raid view. OnInit attaches one panel component to each indexed child object and
 * wires the switch button. OpenUI and RefreshUI then open or close every panel for the same cases:
 * no raid data, NotOpened, Summoning, Successed, Battle and CalculatingReward. In Battle and
 * CalculatingReward the button toggles between the assault and skill panels, and the panel on show
 * is tracked in _curRaidInfoGroupUI. OnInit has to run before either open path, since a few calls
 * assume its panels exist.
 */
using UnityEngine;
using RaidState = creatures.Response.RaidInfo.RaidState;
using static Util;

namespace Creatures
{
    public class RaidInfoUIGroup : RaidViewUIGroup
    {
        /// <summary>
        /// The values are positions in the child lists returned by UI.GetUIChildList:
        /// Button_InfoSwitching is 1 in the UIButton list, and the rest, 2 through 9 in declaration
        /// order, index the GameObject list. Reordering members or child objects breaks the
        /// lookups.
        /// </summary>
        private enum Child
        {
            Button_InfoSwitching = 1,

            RaidInfoBasic_Parent,
            RaidBossAbilityIconParent,
            RaidInfoAssault_Parent,
            RaidInfoSkill_Parent,

            RaidInfoNoRaid_Parent,
            LockState,
            EndState,
            WaitingState
        };

        /// <summary>
        /// Shown only in Battle and CalculatingReward, the states where OnClickSwitchingRaidInfo
        /// does anything.
        /// </summary>
        private UIButton _btnRaidInfoSwitching;

        // 기본 정보
        private RaidInfoBasicUIGroup _raidInfoBasicUIGroup;

        // 보스 어빌리티
        private RaidAbilityUIGroup _abilityUIGroup;

        // 생존 정보
        private RaidInfoAssaultUIGroup _raidInfoAssaultUIGroup;

        // 스킬 정보
        private RaidInfoSkillUIGroup _raidInfoSkillUIGroup;
        
        // 레이드 없음
        private RaidInfoNoRaid _raidInfoNoRaid;

        // 레이드 열리기 전
        private RaidInfoLockState _raidInfoLockState;

        // 레이드 종료
        private RaidInfoEndState _raidInfoEndState;

        // 대기중
        private RaidInfoWaitingState _raidInfoWaitingState;

        // 현재 레이드 정보
        private UIBaseObject _curRaidInfoGroupUI;

        /// <summary>
        /// Lets other code reach the assault panel that OnInit created.
        /// </summary>
        public RaidInfoAssaultUIGroup raidInfoAssaultUIGroup
        {
            get
            {
                return _raidInfoAssaultUIGroup;
            }
        }

        /// <summary>
        /// Initialises in Awake so the panels exist before any OpenUI or RefreshUI call, then
        /// activates the object.
        /// </summary>
        void Awake()
        {
            OnInit();

            gameObject.SetActive(true);
        }

        /// <summary>
        /// The _isInitialize guard makes repeat calls return early, so no component is added twice
        /// to the same child.
        /// </summary>
        public override void OnInit()
        {
            if (_isInitialize == true)
                return;

            base.OnInit();

            // The button is the one at index 1 among the UIButton children, not among the
            // GameObject children used below.
            _btnRaidInfoSwitching = UI.GetUIChildList<UIButton>(gameObject)[(int)Child.Button_InfoSwitching];
            EventDelegate.Add(_btnRaidInfoSwitching.onClick, OnClickSwitchingRaidInfo);

            // Each panel is created at runtime with AddComponent on its indexed child, so the
            // children need not carry these components beforehand.
            _abilityUIGroup = UI.GetUIChildList<GameObject>(gameObject)[(int)Child.RaidBossAbilityIconParent].AddComponent<RaidAbilityUIGroup>();
            _raidInfoBasicUIGroup = UI.GetUIChildList<GameObject>(gameObject)[(int)Child.RaidInfoBasic_Parent].AddComponent<RaidInfoBasicUIGroup>();
            _raidInfoAssaultUIGroup = UI.GetUIChildList<GameObject>(gameObject)[(int)Child.RaidInfoAssault_Parent].AddComponent<RaidInfoAssaultUIGroup>();
            _raidInfoSkillUIGroup = UI.GetUIChildList<GameObject>(gameObject)[(int)Child.RaidInfoSkill_Parent].AddComponent<RaidInfoSkillUIGroup>();
            _raidInfoNoRaid = UI.GetUIChildList<GameObject>(gameObject)[(int)Child.RaidInfoNoRaid_Parent].AddComponent<RaidInfoNoRaid>();
            _raidInfoLockState = UI.GetUIChildList<GameObject>(gameObject)[(int)Child.LockState].AddComponent<RaidInfoLockState>();
            _raidInfoEndState = UI.GetUIChildList<GameObject>(gameObject)[(int)Child.EndState].AddComponent<RaidInfoEndState>();
            _raidInfoWaitingState = UI.GetUIChildList<GameObject>(gameObject)[(int)Child.WaitingState].AddComponent<RaidInfoWaitingState>();
        }

        /// <summary>
        /// Open path: panels shown here get isApplyOpenStyle, but the basic panel is always opened
        /// with its default argument.
        /// </summary>
        public override void OpenUI(bool isApplyOpenStyle = true)
        {
            // Without a raid view there is no data to choose from, so every panel is left as it
            // is.
            if (_raidview == null)
                return;

            // With no raid data the no-raid and waiting panels are opened and all the others are
            // closed.
            if (_raidview.curRaidData == null)
            {
                if (_btnRaidInfoSwitching != null)
                    _btnRaidInfoSwitching.gameObject.SetActive(false);

                if (_abilityUIGroup != null)
                    _abilityUIGroup.CloseUI();

                if (_raidInfoBasicUIGroup != null)
                    _raidInfoBasicUIGroup.CloseUI();

                if (_raidInfoAssaultUIGroup != null)
                    _raidInfoAssaultUIGroup.CloseUI();

                if (_raidInfoSkillUIGroup != null)
                    _raidInfoSkillUIGroup.CloseUI();

                if (_raidInfoNoRaid != null)
                    _raidInfoNoRaid.OpenUI(isApplyOpenStyle);

                if (_raidInfoWaitingState != null)
                    _raidInfoWaitingState.OpenUI(isApplyOpenStyle);

                if (_raidInfoLockState != null)
                    _raidInfoLockState.CloseUI();

                if (_raidInfoEndState != null)
                    _raidInfoEndState.CloseUI();
            }
            else
            {
                // A state not listed in this switch changes no panel at all.
                switch (_raidview.curRaidData.state)
                {
                    // Not yet opened: the no-raid panel is shown together with the lock panel.
                    case RaidState.NotOpened:
                        if (_btnRaidInfoSwitching != null)
                            _btnRaidInfoSwitching.gameObject.SetActive(false);

                        if (_abilityUIGroup != null)
                            _abilityUIGroup.CloseUI();

                        if (_raidInfoBasicUIGroup != null)
                            _raidInfoBasicUIGroup.CloseUI();

                        if (_raidInfoAssaultUIGroup != null)
                            _raidInfoAssaultUIGroup.CloseUI();

                        if (_raidInfoSkillUIGroup != null)
                            _raidInfoSkillUIGroup.CloseUI();

                        if (_raidInfoNoRaid != null)
                            _raidInfoNoRaid.OpenUI(isApplyOpenStyle);

                        if (_raidInfoWaitingState != null)
                            _raidInfoWaitingState.CloseUI();

                        if (_raidInfoLockState != null)
                            _raidInfoLockState.OpenUI(isApplyOpenStyle);

                        if (_raidInfoEndState != null)
                            _raidInfoEndState.CloseUI();
                        break;

                    // Summoning shows the basic information over the no-raid panel, with no
                    // ability icons and no switch button.
                    case RaidState.Summoning:
                        if (_btnRaidInfoSwitching != null)
                            _btnRaidInfoSwitching.gameObject.SetActive(false);

                        if (_abilityUIGroup != null)
                            _abilityUIGroup.CloseUI();

                        if (_raidInfoBasicUIGroup != null)
                            _raidInfoBasicUIGroup.OpenUI();

                        if (_raidInfoAssaultUIGroup != null)
                            _raidInfoAssaultUIGroup.CloseUI();

                        if (_raidInfoSkillUIGroup != null)
                            _raidInfoSkillUIGroup.CloseUI();

                        if (_raidInfoNoRaid != null)
                            _raidInfoNoRaid.OpenUI(isApplyOpenStyle);

                        if (_raidInfoWaitingState != null)
                            _raidInfoWaitingState.CloseUI();

                        if (_raidInfoLockState != null)
                            _raidInfoLockState.CloseUI();

                        if (_raidInfoEndState != null)
                            _raidInfoEndState.CloseUI();
                        break;

                    // Successed is laid out like Summoning, plus the end panel.
                    case RaidState.Successed:
                        if (_btnRaidInfoSwitching != null)
                            _btnRaidInfoSwitching.gameObject.SetActive(false);

                        if (_abilityUIGroup != null)
                            _abilityUIGroup.CloseUI();

                        if (_raidInfoBasicUIGroup != null)
                            _raidInfoBasicUIGroup.OpenUI();

                        if (_raidInfoAssaultUIGroup != null)
                            _raidInfoAssaultUIGroup.CloseUI();

                        if (_raidInfoSkillUIGroup != null)
                            _raidInfoSkillUIGroup.CloseUI();

                        if (_raidInfoNoRaid != null)
                            _raidInfoNoRaid.OpenUI(isApplyOpenStyle);

                        if (_raidInfoWaitingState != null)
                            _raidInfoWaitingState.CloseUI();

                        if (_raidInfoLockState != null)
                            _raidInfoLockState.CloseUI();

                        if (_raidInfoEndState != null)
                            _raidInfoEndState.OpenUI(isApplyOpenStyle);
                        break;

                    // Battle is the only case that shows the switch button and ability icons and
                    // closes the end panel.
                    case RaidState.Battle:
                        if (_btnRaidInfoSwitching != null)
                            _btnRaidInfoSwitching.gameObject.SetActive(true);

                        if (_abilityUIGroup != null)
                            _abilityUIGroup.OpenUI(isApplyOpenStyle);

                        if (_raidInfoBasicUIGroup != null)
                            _raidInfoBasicUIGroup.OpenUI();

                        // Every open resets the toggle to the assault panel, so a switch to the
                        // skill panel is undone by the next OpenUI.
                        _curRaidInfoGroupUI = _raidInfoAssaultUIGroup;

                        if (_curRaidInfoGroupUI != null)
                            _curRaidInfoGroupUI.OpenUI(isApplyOpenStyle);

                        if (_raidInfoSkillUIGroup != null)
                            _raidInfoSkillUIGroup.CloseUI();

                        if (_raidInfoNoRaid != null)
                            _raidInfoNoRaid.CloseUI();

                        if (_raidInfoWaitingState != null)
                            _raidInfoWaitingState.CloseUI();

                        if (_raidInfoLockState != null)
                            _raidInfoLockState.CloseUI();

                        if (_raidInfoEndState != null)
                            _raidInfoEndState.CloseUI();
                        break;

                    // CalculatingReward matches Battle except that the end panel is opened here.
                    case RaidState.CalculatingReward:
                        if (_btnRaidInfoSwitching != null)
                            _btnRaidInfoSwitching.gameObject.SetActive(true);

                        if (_abilityUIGroup != null)
                            _abilityUIGroup.OpenUI(isApplyOpenStyle);

                        if (_raidInfoBasicUIGroup != null)
                            _raidInfoBasicUIGroup.OpenUI();

                        // Resetting here too means OnClickSwitchingRaidInfo always starts from the
                        // assault panel after an open.
                        _curRaidInfoGroupUI = _raidInfoAssaultUIGroup;

                        if (_curRaidInfoGroupUI != null)
                            _curRaidInfoGroupUI.OpenUI(isApplyOpenStyle);

                        if (_raidInfoSkillUIGroup != null)
                            _raidInfoSkillUIGroup.CloseUI();

                        if (_raidInfoNoRaid != null)
                            _raidInfoNoRaid.CloseUI();

                        if (_raidInfoWaitingState != null)
                            _raidInfoWaitingState.CloseUI();

                        if (_raidInfoLockState != null)
                            _raidInfoLockState.CloseUI();

                        if (_raidInfoEndState != null)
                            _raidInfoEndState.OpenUI(isApplyOpenStyle);
                        break;
                }
            }
        }

        /// <summary>
        /// Refresh path: it uses the same case choices as OpenUI but passes false where a style
        /// flag is given. It leaves the ability and basic panels to the calls at the end instead of
        /// opening or closing them per case.
        /// </summary>
        public override void RefreshUI()
        {
            if (_raidview == null)
                return;

            if (_raidview.curRaidData == null)
            {
                if (_btnRaidInfoSwitching != null)
                    _btnRaidInfoSwitching.gameObject.SetActive(false);

                if (_abilityUIGroup != null)
                    _abilityUIGroup.CloseUI();

                if (_raidInfoBasicUIGroup != null)
                    _raidInfoBasicUIGroup.CloseUI();

                if (_raidInfoAssaultUIGroup != null)
                    _raidInfoAssaultUIGroup.CloseUI();

                if (_raidInfoSkillUIGroup != null)
                    _raidInfoSkillUIGroup.CloseUI();

                // Passing false opens the panel without the open style, so a refresh redraws the
                // panel without replaying it.
                if (_raidInfoNoRaid != null)
                    _raidInfoNoRaid.OpenUI(false);

                if (_raidInfoWaitingState != null)
                    _raidInfoWaitingState.OpenUI();

                if (_raidInfoLockState != null)
                    _raidInfoLockState.CloseUI();

                if (_raidInfoEndState != null)
                    _raidInfoEndState.CloseUI();
            }
            else
            {
                // As in OpenUI, a state missing from this switch leaves the per-case panels
                // untouched, but the ability and basic panels are still refreshed below.
                switch (_raidview.curRaidData.state)
                {
                    // NotOpened mirrors the OpenUI case, minus the ability and basic panels.
                    case RaidState.NotOpened:
                        if (_btnRaidInfoSwitching != null)
                            _btnRaidInfoSwitching.gameObject.SetActive(false);

                        if (_raidInfoAssaultUIGroup != null)
                            _raidInfoAssaultUIGroup.CloseUI();

                        if (_raidInfoSkillUIGroup != null)
                            _raidInfoSkillUIGroup.CloseUI();

                        if (_raidInfoNoRaid != null)
                            _raidInfoNoRaid.OpenUI(false);

                        if (_raidInfoWaitingState != null)
                            _raidInfoWaitingState.CloseUI();

                        if (_raidInfoLockState != null)
                            _raidInfoLockState.OpenUI(false);

                        if (_raidInfoEndState != null)
                            _raidInfoEndState.CloseUI();
                        break;
                    // Summoning and Successed share one branch; only the end panel differs, opened
                    // for Successed and closed for Summoning.
                    case RaidState.Summoning:
                    case RaidState.Successed:
                        if (_btnRaidInfoSwitching != null)
                            _btnRaidInfoSwitching.gameObject.SetActive(false);

                        if (_raidInfoAssaultUIGroup != null)
                            _raidInfoAssaultUIGroup.CloseUI();

                        if (_raidInfoSkillUIGroup != null)
                            _raidInfoSkillUIGroup.CloseUI();

                        if (_raidInfoNoRaid != null)
                            _raidInfoNoRaid.OpenUI(false);

                        if (_raidInfoWaitingState != null)
                            _raidInfoWaitingState.CloseUI();

                        // No null check here: the lock and end panels must have been set by OnInit
                        // before this branch runs.
                        _raidInfoLockState.CloseUI();
                        if (_raidview.curRaidData.state == RaidState.Successed)
                            _raidInfoEndState.OpenUI(false);
                        else
                            _raidInfoEndState.CloseUI();
                        break;

                    // Battle closes the end panel, as in OpenUI.
                    case RaidState.Battle:
                        if (_btnRaidInfoSwitching != null)
                            _btnRaidInfoSwitching.gameObject.SetActive(true);

                        if (_raidInfoNoRaid != null)
                            _raidInfoNoRaid.CloseUI();

                        if (_raidInfoWaitingState != null)
                            _raidInfoWaitingState.CloseUI();
                        
                        if (_raidInfoLockState != null)
                            _raidInfoLockState.CloseUI();

                        if (_raidInfoEndState != null)
                            _raidInfoEndState.CloseUI();

                        // A refresh in Battle also returns the view to the assault panel, even if
                        // the player had switched to skills.
                        _curRaidInfoGroupUI = _raidInfoAssaultUIGroup;

                        if (_curRaidInfoGroupUI != null)
                            _curRaidInfoGroupUI.OpenUI();

                        if (_raidInfoSkillUIGroup != null)
                            _raidInfoSkillUIGroup.CloseUI();
                        break;

                    // CalculatingReward differs from Battle in opening the end panel.
                    case RaidState.CalculatingReward:
                        if (_btnRaidInfoSwitching != null)
                            _btnRaidInfoSwitching.gameObject.SetActive(true);

                        _curRaidInfoGroupUI = _raidInfoAssaultUIGroup;

                        if (_curRaidInfoGroupUI != null)
                            _curRaidInfoGroupUI.OpenUI();

                        if (_raidInfoSkillUIGroup != null)
                            _raidInfoSkillUIGroup.CloseUI();

                        if (_raidInfoNoRaid != null)
                            _raidInfoNoRaid.CloseUI();
                        
                        if (_raidInfoWaitingState != null)
                            _raidInfoWaitingState.CloseUI();

                        if (_raidInfoLockState != null)
                            _raidInfoLockState.CloseUI();

                        // With false passed as isApplyOpenStyle, the end panel is redrawn without
                        // the open style on each refresh.
                        if (_raidInfoEndState != null)
                            _raidInfoEndState.OpenUI(false);
                        break;
                }
            }

            // The ability group's RefreshUI reruns its OpenUI, which closes it outside Summoning,
            // Battle and CalculatingReward. Its visibility is therefore chosen there rather than
            // in the switch above; no null check, so OnInit must have run.
            _abilityUIGroup.RefreshUI();
            if (_raidInfoBasicUIGroup != null)
                _raidInfoBasicUIGroup.RefreshUI();
        }

        /// <summary>
        /// Click handler for the switch button; it swaps between the assault and skill panels.
        /// </summary>
        public void OnClickSwitchingRaidInfo()
        {
            // Both panels must exist, because each one is handed to the other's CloseUI.
            if (_raidInfoAssaultUIGroup == null || _raidInfoSkillUIGroup == null)
                return;

            if (_raidview.curRaidData == null)
                return;

            // Switching only applies in the two states where OpenUI and RefreshUI show the button.
            if (_raidview.curRaidData.state != RaidState.Battle && _raidview.curRaidData.state != RaidState.CalculatingReward)
                return;

            // If _curRaidInfoGroupUI is neither panel, for example before any Battle or
            // CalculatingReward open has set it, the click does nothing.
            if (_curRaidInfoGroupUI == _raidInfoAssaultUIGroup)
            {
                // The CloseUI overload is given the panel to show next, and _curRaidInfoGroupUI is
                // then updated so the following click goes back the other way.
                _raidInfoAssaultUIGroup.CloseUI(_raidInfoSkillUIGroup);
                _curRaidInfoGroupUI = _raidInfoSkillUIGroup;
            }
            else if (_curRaidInfoGroupUI == _raidInfoSkillUIGroup)
            {
                _raidInfoSkillUIGroup.CloseUI(_raidInfoAssaultUIGroup);
                _curRaidInfoGroupUI = _raidInfoAssaultUIGroup;
            }
        }
    }
}
