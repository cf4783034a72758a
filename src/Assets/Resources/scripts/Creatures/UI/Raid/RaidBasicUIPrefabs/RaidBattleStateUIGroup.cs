/*
 * Shows the current raid's boss HP, its remaining battle time and the raid's date range, and picks
 * which widgets are visible from the raid state. OnInit caches the child widgets once, by
 * position. OpenUI reads _raidview.curRaidData on every call and closes the group when there is no
 * data or the state is not one of the four it handles. RefreshUI and UpdateCloseTime both end in
 * OpenUI. UpdateCloseTime therefore sets only the timer widgets and lets OpenUI redraw the HP and
 * dates.
 */
using UnityEngine;
using creatures;
using static creatures.Response.RaidInfo;

namespace Creatures
{
    public class RaidBattleStateUIGroup : RaidViewUIGroup
    {

        UILabel _labelHP; //보스HP Text
        UISlider _sliderHP; //보스HP 슬라이더

        UILabel _labelCloseTime; //레이드 남은시간 Text
        UISlider _sliderCloseTime; //레이드 남은시간 슬라이더

        UILabel _labelRaidLeftTime; //레이드 유효시간 Text

        public override void OnInit()
        {
            if (_isInitialize == true)
                return;

            base.OnInit();

            // Each widget is picked by its index in the UI.GetUIChildList results for this object,
            // so reordering the prefab's children changes which widget each field gets. Label
            // index 0 is never used here.
            _labelHP = UI.GetUIChildList<UILabel>(gameObject)[1];
            _sliderHP = UI.GetUIChildList<UISlider>(gameObject)[2];
            _labelCloseTime = UI.GetUIChildList<UILabel>(gameObject)[3];
            _sliderCloseTime = UI.GetUIChildList<UISlider>(gameObject)[4];
            _labelRaidLeftTime = UI.GetUIChildList<UILabel>(gameObject)[5];
            // The timer label shows zeros until UpdateCloseTime first writes a real value.
            _labelCloseTime.text = string.Format("00:00:00");

        }

        public override void OpenUI(bool isApplyOpenStyle = true)
        {
            if (_raidview.curRaidData == null)
            {
                CloseUI();
                return;
            }

            int creatureHP = 0;
            // This is the Unix epoch. limited_start_time and limited_end_time are added to it as
            // seconds, and ToLocalTime treats the unspecified-kind result as UTC before converting
            // it.
            System.DateTime SERVER_DATE = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);

            switch (_raidview.curRaidData.state)
            {
                // Before and after the fight only the date range is shown, and the HP and timer
                // widgets are hidden.
                case RaidState.Summoning:
                case RaidState.Successed:
                    _labelHP.gameObject.SetActive(false);
                    _sliderHP.gameObject.SetActive(false);
                    _labelCloseTime.gameObject.SetActive(false);
                    _sliderCloseTime.gameObject.SetActive(false);

                    System.DateTime raidStartTime = SERVER_DATE.AddSeconds(_raidview.curRaidData._raidInfo.limited_start_time).ToLocalTime();
                    System.DateTime raidEndTime = SERVER_DATE.AddSeconds(_raidview.curRaidData._raidInfo.limited_end_time).ToLocalTime();

                    // The parts are not zero-padded, so the label reads year. month. day ~ year.
                    // month. day, for example a month of 3 shows as "3".
                    _labelRaidLeftTime.text = string.Format("{0}. {1}. {2} ~ {3}. {4}. {5}", raidStartTime.Year, raidStartTime.Month, raidStartTime.Day, raidEndTime.Year, raidEndTime.Month, raidEndTime.Day);
                    base.OpenUI(isApplyOpenStyle);
                    break;

                // During the fight and while rewards are being worked out, the HP and timer
                // widgets are shown as well.
                case RaidState.Battle:
                case RaidState.CalculatingReward:
                    _labelHP.gameObject.SetActive(true);
                    _sliderHP.gameObject.SetActive(true);
                    _labelCloseTime.gameObject.SetActive(true);
                    _sliderCloseTime.gameObject.SetActive(true);

                    // This is the boss's full HP for its table ID and level. It is the denominator
                    // for both the label and the slider.
                    creatureHP = TableCreature.GetCreatureHP(
                                              _raidview.curRaidData.creatureTableID,
                                              _raidview.curRaidData.creatureLevel,
                                              0);

                    _labelHP.text = Util.Text.StringFormat(_raidview.curRaidData.bossCurrentHP.ToString(), " / ", creatureHP.ToString());
                    // The cast to float avoids integer division: 2500 of 10000 gives 0.25, not 0.
                    // If creatureHP is 0, the float division gives infinity or NaN rather than
                    // throwing.
                    _sliderHP.value = (float)_raidview.curRaidData.bossCurrentHP / creatureHP;

                    System.DateTime raidStartTime2 = SERVER_DATE.AddSeconds(_raidview.curRaidData._raidInfo.limited_start_time).ToLocalTime();
                    System.DateTime raidEndTime2 = SERVER_DATE.AddSeconds(_raidview.curRaidData._raidInfo.limited_end_time).ToLocalTime();
                    _labelRaidLeftTime.text = string.Format("{0}. {1}. {2} ~ {3}. {4}. {5}", raidStartTime2.Year, raidStartTime2.Month, raidStartTime2.Day, raidEndTime2.Year, raidEndTime2.Month, raidEndTime2.Day);

                    base.OpenUI(isApplyOpenStyle);
                    break;

                // Any other state hides the whole group.
                default:
                    CloseUI();
                    break;
            }
        }


        public override void RefreshUI()
        {
            // Redraws everything from the current raid data with the open style applied.
            OpenUI(true);
        }

        /// <summary>
        /// Only the slider is reset; the timer label keeps its last text.
        /// </summary>
        public void SetCloseTimeToZero()
        {
            _sliderCloseTime.value = 0;
        }

        /// <summary>
        /// Takes the remaining time, updates the timer widgets, then redraws the rest. Only Battle
        /// keeps the group open here, so CalculatingReward closes it even though OpenUI would show
        /// it.
        /// </summary>
        public void UpdateCloseTime(System.TimeSpan span)
        {
            if (_raidview.curRaidData == null)
            {
                return;
            }

            if (_raidview.curRaidData.state != RaidState.Battle)
            {
                CloseUI();
                return;
            }

            // A negative span leaves the label and slider as they were, but OpenUI still runs.
            if (span.TotalSeconds >= 0)
            {
                // Each field is padded to two digits, for example 1 h 5 min 9 s becomes
                // "01:05:09".
                _labelCloseTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
                float timeLimit = TableRaidList.GetRaidTimeLimit(_raidview.curRaidData.raidTableID);
                // This is the fraction of the table's time limit still left, for example 1800 s
                // remaining of 3600 gives 0.5.
                _sliderCloseTime.value = (float)span.TotalSeconds / timeLimit;
            }

            // The open style is skipped so that repeated timer updates only refresh the contents.
            OpenUI(false);
        }
    }
}
