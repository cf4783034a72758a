/*
 * Shows one guild ability slot: its icon, its lock state with the guild level needed to open it,
 * its current level, and the selected and equipped markers. Awake caches the child objects by
 * position, so the children must stay in the order of the Parts enum. SetSimpleInfo reads the
 * current user's guild data to set each state. A caller can then toggle the markers directly
 * through SelectSimpleInfo and EquipSimpleInfo.
 */
using UnityEngine;

namespace Creatures
{
    public class GuildAbilitySimpleInfo : MonoBehaviour
    {
        private enum Parts
        {
            AbilityIcon,
            Lock,
            OpenLevel,
            Select,
            Equip,
            AbilityLevel
        }

        private Color _abilityOpenColor = new Color(1f, 1f, 1f, 1f);
        private Color _abilityNotOpenColor = new Color(0.3f, 0.3f, 0.3f, 1f);

        private UISprite _abilityIcon;
        private GameObject _lock;
        private UILabel _openLevel;
        private GameObject _selectAbility;
        private GameObject _equipAbility;
        private UILabel _abilityLevel;

        private EventDelegate.Callback _callFunc;

        /// <summary>
        /// GetChild uses the enum's integer value as the child index; for example, Parts.Equip is
        /// 4, so the fifth child must carry the equip marker.
        /// </summary>
        private void Awake()
        {
            _abilityIcon = transform.GetChild((int)Parts.AbilityIcon).GetComponent<UISprite>();
            _lock = transform.GetChild((int)Parts.Lock).gameObject;
            _openLevel = transform.GetChild((int)Parts.OpenLevel).GetComponent<UILabel>();
            _selectAbility = transform.GetChild((int)Parts.Select).gameObject;
            _equipAbility = transform.GetChild((int)Parts.Equip).gameObject;
            _abilityLevel = transform.GetChild((int)Parts.AbilityLevel).GetComponent<UILabel>();
        }

        /// <summary>
        /// Always clears the selection first. An index of -1 clears the texts and markers through
        /// HideSimpleInfo but leaves the icon sprite as it was.
        /// </summary>
        public void SetSimpleInfo(int abilityIndex)
        {
            _selectAbility.SetActive(false);

            if (-1 == abilityIndex)
            {
                HideSimpleInfo();
            }
            else
            {
                if (GSingleton<StorageUser>.instance.guildData.equipAbilityList.Contains(abilityIndex) == true)
                {
                    _equipAbility.SetActive(true);
                }
                else
                {
                    _equipAbility.SetActive(false);
                }

                // The ability is unlocked once the guild level reaches its open level. For
                // example, with an open level of 5, guild level 5 unlocks it, while guild level 4
                // shows the lock and "LV." with 5. An unlocked ability with no entry in
                // guildAbilityList shows level 0.
                if (TableGuildAbility.GetOpenAbilityLevel(abilityIndex) <= GSingleton<StorageUser>.instance.guildData.guildLevel)
                {
                    _lock.SetActive(false);
                    _openLevel.text = string.Empty;

                    if (GSingleton<StorageUser>.instance.guildData.guildAbilityList.ContainsKey(abilityIndex) == true)
                    {
                        _abilityLevel.text = GSingleton<StorageUser>.instance.guildData.guildAbilityList[abilityIndex].ToString();
                    }
                    else
                    {
                        _abilityLevel.text = "0";
                    }

                    Util.ATLAS.ChangeAtlasGrayscale(_abilityIcon, "UI/UIGrayscaleAtlas/", false);
                    _abilityIcon.color = _abilityOpenColor;
                }
                else
                {
                    _lock.SetActive(true);
                    _openLevel.text = Util.Text.StringFormat("LV.", TableGuildAbility.GetOpenAbilityLevel(abilityIndex).ToString());
                    _abilityLevel.text = string.Empty;

                    Util.ATLAS.ChangeAtlasGrayscale(_abilityIcon, "UI/UIGrayscaleAtlas/", true);
                    _abilityIcon.color = _abilityNotOpenColor;
                }

                // The sprite name is set after the atlas swap above, so it is looked up in
                // whichever atlas, grayscale or normal, was just chosen.
                _abilityIcon.spriteName = TableGuildAbility.GetAbilityicon(abilityIndex);
            }
        }

        public void SetFunction(EventDelegate.Callback call)
        {
            _callFunc = call;
        }

        public void HideSimpleInfo()
        {
            _lock.SetActive(false);
            _openLevel.text = string.Empty;
            _selectAbility.SetActive(false);
            _equipAbility.SetActive(false);
            _abilityLevel.text = string.Empty;
        }

        public void SelectSimpleInfo(bool isSelect)
        {
            _selectAbility.SetActive(isSelect);
        }

        public void EquipSimpleInfo(bool isEquip)
        {
            _equipAbility.SetActive(isEquip);
        }
    }
}
