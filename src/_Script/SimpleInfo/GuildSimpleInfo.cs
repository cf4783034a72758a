/*
 * Shows one guild in the guild list from a GuildSimpleData and wires its join button. OnInitialize
 * caches the parts. OnSetSimpleInfo stores the data in _currentGuildData, clears the text fields
 * and then fills them, and Refresh sends that stored data back through SetSimpleInfo.
 * SetSimpleInfoFuncUnit makes the join button share the base class's info button callbacks, and
 * disabling the object blanks the text again.
 */
using UnityEngine;

namespace Creatures
{
    /** 길드 */
    public class GuildSimpleInfo : Creatures.SimpleInfoBase
    {
        /// <summary>
        /// Null when the base class's _current is not a GuildSimpleInfo.
        /// </summary>
        public static GuildSimpleInfo current { get { return _current as GuildSimpleInfo; } }

        ///<summary> 파트 종류 </summary>  
        public enum Parts
        {
            GuildMarkImage = 1,
            GuildName,
            MasterLeagueIcon,
            MasterName,
            Member,
            isPublic,
            JoinButton,
            GuildLevel = 10,                    //길드 레벨
            Ability1st,                         //해금된 길드 능력 1
            Ability2nd,                         //해금된 길드 능력 2
        }

        private UISprite _guildMarkImage;
        private UILabel _guildNameLabel;
        private UISprite _masterLeagueIcon;
        private UILabel _masterNameLabel;
        private UILabel _memberLabel;
        private UILabel _isPublicLabel;
        private UIButton _joinButton;

        /// <summary>
        /// Public, and kept after display so that Refresh can redraw the same guild.
        /// </summary>
        public Creatures.GuildSimpleData _currentGuildData;
        private UILabel _guildLevel;
        private UISprite _ability1st;
        private UISprite _ability2nd;

        /// <summary>
        /// Blanks the mark, names, member count and open status whenever the object is disabled, so
        /// no stale text shows if it is enabled again before new data arrives.
        /// </summary>
        private void OnDisable()
        {
            ResetSimpleInfo();
        }

        protected override void OnInitialize()
        {
            _guildMarkImage = GetPart<UISprite>(Parts.GuildMarkImage);
            _guildNameLabel = GetPart<UILabel>(Parts.GuildName);
            _masterLeagueIcon = GetPart<UISprite>(Parts.MasterLeagueIcon);
            _masterNameLabel = GetPart<UILabel>(Parts.MasterName);
            _memberLabel = GetPart<UILabel>(Parts.Member);
            _isPublicLabel = GetPart<UILabel>(Parts.isPublic);
            _joinButton = GetPart<UIButton>(Parts.JoinButton);

            _guildLevel = GetPart<UILabel>(Parts.GuildLevel);
            _ability1st = GetPart<UISprite>(Parts.Ability1st);
            _ability2nd = GetPart<UISprite>(Parts.Ability2nd);
        }

        public void Refresh()
        {
            SetSimpleInfo(_currentGuildData);
        }
        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            // A direct cast rather than as: null data passes through, but any other subtype
            // throws.
            _currentGuildData = (GuildSimpleData)data;

            //초기화를 한번 해주고
            ResetSimpleInfo();

            // With null data the row stays blank from the reset above.
            if (_currentGuildData == null)
                return;

            _guildMarkImage.spriteName = string.Format("icon_guildicon_{0:D2}", _currentGuildData._mark);
            _guildNameLabel.text = _currentGuildData._name;
            _masterNameLabel.text = _currentGuildData._masterName.ToString();
            // The GuildMemberCount localized text receives the member count and the cap looked up
            // for the guild's level.
            _memberLabel.text = Util.Localize.GetLocalizeText("GuildMemberCount", _currentGuildData._memberCount, TableGuildLevel.GetMemberMaxCount(_currentGuildData._guildLevel));


            string isPublic = string.Empty;
            if (_currentGuildData._isPublic)
            {
                isPublic = Localization.Get("PUBLIC");
            }
            else
            {
                isPublic = Localization.Get("PRIVATE");
            }

            _isPublicLabel.text = isPublic;


            _guildLevel.text = Util.Text.StringFormat("LV.", _currentGuildData._guildLevel.ToString());

            // An ability is shown only if its id is a key in the ability table, so any id missing
            // from the table hides the icon.
            if (TableGuildAbility.GetSheet().ContainsKey(_currentGuildData._ability1st))
            {
                _ability1st.gameObject.SetActive(true);
                _ability1st.spriteName = TableGuildAbility.GetAbilityicon(_currentGuildData._ability1st);
            }
            else
            {
                _ability1st.gameObject.SetActive(false);
            }

            if (TableGuildAbility.GetSheet().ContainsKey(_currentGuildData._ability2nd))
            {
                _ability2nd.gameObject.SetActive(true);
                _ability2nd.spriteName = TableGuildAbility.GetAbilityicon(_currentGuildData._ability2nd);
            }
            else
            {
                _ability2nd.gameObject.SetActive(false);
            }
        }

        public override void SetSimpleInfoFuncUnit(EventDelegate.Callback func)
        {
            base.SetSimpleInfoFuncUnit(func);

            // Clears the join button's old list, then points it at the info button's list object.
            // Both buttons then run the same callbacks, and later changes to one list appear in
            // both.
            _joinButton.onClick.Clear();
            _joinButton.onClick = _infoFuncButton.onClick;
        }

        /// <summary>
        /// Level and ability parts are not touched here; they are rewritten on the next
        /// OnSetSimpleInfo.
        /// </summary>
        public void ResetSimpleInfo()
        {
            _guildMarkImage.spriteName = null;
            _guildNameLabel.text = string.Empty;
            _masterNameLabel.text = string.Empty;
            _memberLabel.text = string.Empty;
            _isPublicLabel.text = string.Empty;
        }
    }
}
