/*
 * Holds one guild activity log entry and displays it as its message plus a relative age. The write
 * time is a count of seconds from the Unix epoch; it is converted to local time and compared with
 * the current local time.
 */
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 길드 활동 로그 데이터.
    /// </summary>
    public class GuildActivityLogData : DataStructBase
    {
        public long _chatId;
        public string _message;
        public long _writeTime;

        public GuildActivityLogData(long chatId, string message, long writeTime)
        {
            _chatId = chatId;
            _message = message;
            _writeTime = writeTime;
        }
    }

    /// <summary>
    /// 길드 활동 로그 심플 인포.
    /// </summary>
    public class GuildActivityLogSimpleInfo : SimpleInfoBase
    {
        public static GuildActivityLogSimpleInfo current
        {
            get { return (GuildActivityLogSimpleInfo)_current; }
        }

        private enum Parts
        {
            Message,
            WriteTime,
        }

        private UILabel _message;
        private UILabel _writeTime;

        protected override void OnInitialize()
        {
            _message = GetPart<UILabel>(Parts.Message);
            _writeTime = GetPart<UILabel>(Parts.WriteTime);
        }

        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            GuildActivityLogData logData = (GuildActivityLogData)data;
            _message.text = logData._message;

            // The epoch DateTime has an unspecified kind, and ToLocalTime treats that as UTC,
            // which matches Unix seconds.
            System.DateTime timeOrigin;
            timeOrigin = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            System.DateTime writeTime = timeOrigin.AddSeconds(logData._writeTime).ToLocalTime();

            // The age uses the largest whole unit: 26 hours gives DaysAgo with 1, 90 minutes gives
            // HoursAgo with 1, and 45 minutes gives MinsAgo with 45.
            System.TimeSpan btwTime = System.DateTime.Now.Subtract(writeTime);

            if (btwTime.Days > 0)
            {
                _writeTime.text = Util.Localize.GetLocalizeText("DaysAgo", btwTime.Days);
            }
            else if (btwTime.Hours > 0)
            {
                _writeTime.text = Util.Localize.GetLocalizeText("HoursAgo", btwTime.Hours);
            }
            else
            {
                _writeTime.text = Util.Localize.GetLocalizeText("MinsAgo", btwTime.Minutes);
            }
        }
    }
}
