/*
 * Shows the guild ranking list together with a summary of the player's own guild. OnInitialize
 * caches the done button, the no-data marker and the widgets under the own-guild panel, so it must
 * run before OpenPopup. OpenPopup hands StorageUser's guildRankingList to the base list and copies
 * fields of StorageUser's guildData into those cached widgets. Nothing is kept between openings:
 * each OpenPopup rereads both values from StorageUser.
 */
using UnityEngine;
using System;
using creatures;

namespace Creatures
{
    /**
     * 길드 랭킹 정보
     */ 
	public class GuildRankingPopup : ListPopupBase {

		private UIButton    _doneButton;                // done버튼

        /// <summary>
        /// Own-guild panel; every label and sprite field below is looked up among its children.
        /// </summary>
        GameObject          _myInfo;                    // Ranking Info
        UILabel             _ranking;
		UISprite            _mark;
        UILabel             _level;
        UILabel             _name;
        UILabel             _masterName;

        UILabel             _public;
        UILabel             _member;
        UISprite            _ability1st;
        UISprite            _ability2nd;

		GameObject			_noData;					// No Data

		// Parts
        private enum Parts
		{
			DoneButton		= 1,						// OK버튼
            MyRankingInfo   = 2,
			NoData			= 4,						//no Data
		}

        /// <summary>
        /// Follows the child order under the own-guild panel; the indexes used in OnInitialize use
        /// the same numbers.
        /// </summary>
        private enum MyRankingInfo
        {
            Ranking         = 0,
            Mark            = 1,
            Level           = 2,
            Name            = 3,
            MasterName      = 4,
            Public          = 5,
            Member          = 6,
            Ability1st      = 7,
            Ability2nd      = 8,

        }

		/**
         * 초기화
         */
		public override void OnInitialize()
        {
			base.OnInitialize();

			SetSimpleInfoGap(73, 1);

			_doneButton         = GetPart<UIButton>(Parts.DoneButton);
            EventDelegate.Add(_doneButton.onClick, ClosePopup);

			_noData				= GetPart<GameObject>(Parts.NoData);

            _myInfo = GetPart<GameObject>(Parts.MyRankingInfo);
            // Each widget is taken by its position in the child list of its own component type
            // under the panel, so reordering children in the prefab changes which widget a field
            // receives.
            _ranking = UI.GetUIChildList<UILabel>(_myInfo)[0];
			_mark = UI.GetUIChildList<UISprite>(_myInfo)[1];
            _level = UI.GetUIChildList<UILabel>(_myInfo)[2];
            _name = UI.GetUIChildList<UILabel>(_myInfo)[3];
            _masterName = UI.GetUIChildList<UILabel>(_myInfo)[4];

            _public = UI.GetUIChildList<UILabel>(_myInfo)[5];
            _member = UI.GetUIChildList<UILabel>(_myInfo)[6];
            _ability1st = UI.GetUIChildList<UISprite>(_myInfo)[7];
            _ability2nd = UI.GetUIChildList<UISprite>(_myInfo)[8];
		}

		/**
         * 길드 랭킹 정보를 띄운다
         */ 
		public override void OpenPopup(bool isIndependent)
        {
			base.OpenPopup(isIndependent);

			// 유저 길드 ranking 정보
			SetDataListWithRefresh<GuildRankingData>(ListPopupType.GuildRankingSimpleInfo, GSingleton<StorageUser>.instance.guildRankingList);

			// The list is refreshed before this check, so old rows are replaced even when the new
			// list is empty; an empty list only adds the no-data marker.
			if (GSingleton<StorageUser>.instance.guildRankingList.Count <= 0)
			{
				_noData.SetActive(true);		// No Data
			}
			else
			{
				_noData.SetActive(false);
			}

			// A ranking of zero or below is shown as a dash instead of a number.
			if (GSingleton<StorageUser>.instance.guildData.ranking <= 0)
				_ranking.text = "-";
			else
				_ranking.text = GSingleton<StorageUser>.instance.guildData.ranking.ToString();

			// The emblem id is zero-padded to two digits, e.g. emblem 7 gives sprite name
			// icon_guildicon_07.
			_mark.spriteName = string.Format("icon_guildicon_{0:D2}", GSingleton<StorageUser>.instance.guildData.emblem);
			_level.text = Util.Text.StringFormat(new[] {"LV.", GSingleton<StorageUser>.instance.guildData.guildLevel.ToString()});
            _name.text = GSingleton<StorageUser>.instance.guildData.name;
			_masterName.text = GSingleton<StorageUser>.instance.guildData.masterName;
			// Shows current over maximum members, e.g. 12 members at a level whose table maximum
			// is 30 gives 12/30.
			_member.text = Util.Text.StringFormat(new[] {GSingleton<StorageUser>.instance.guildData.memberCount.ToString(), "/", 
														 TableGuildLevel.GetMemberMaxCount(GSingleton<StorageUser>.instance.guildData.guildLevel).ToString()});

			if (GSingleton<StorageUser>.instance.guildData.isPublic)
				_public.text = Localization.Get("PUBLIC");
			else
				_public.text = Localization.Get("PRIVATE");

			// An ability id of zero or below hides that icon; equipAbilityList needs at least two
			// entries because both index 0 and index 1 are read.
			if (GSingleton<StorageUser>.instance.guildData.equipAbilityList[0] > 0)
			{
				_ability1st.gameObject.SetActive(true);
				_ability1st.spriteName = TableGuildAbility.GetAbilityicon(GSingleton<StorageUser>.instance.guildData.equipAbilityList[0]);
			}
			else
				_ability1st.gameObject.SetActive(false);

			if (GSingleton<StorageUser>.instance.guildData.equipAbilityList[1] > 0)
			{
				_ability2nd.gameObject.SetActive(true);
                _ability2nd.spriteName = TableGuildAbility.GetAbilityicon(GSingleton<StorageUser>.instance.guildData.equipAbilityList[1]);
			}
			else
				_ability2nd.gameObject.SetActive(false);
		}
	}
}
