/*
 * A popup that shows one guild ability at a given level and the gold cost of changing the
 * represented ability, and closes through its done button. SetPopup maps the ability index to a
 * skill index, then fills the icon, name, description and cost from the tables. The description is
 * a format string that receives the skill's value, multiplier and ratio as arguments 0, 1 and 2.
 */
using UnityEngine;

namespace Creatures
{
public class GuildAbilityEquipPopup : PopupBase
{
	private enum Parts
	{
		AbilityIcon,
		AbilityName,
		AbilityInfo,
        DoneButton,
        CostInfo,
	}

	private UISprite    _abilityIcon;
	private UILabel     _abilityName;
	private UILabel     _abilityInfo;
    private UIButton    _doneButton;
    private UILabel _costInfo;

	/// <summary>
	/// Raises the initialize event.
	/// </summary>
	public override void OnInitialize()
	{
        _abilityIcon = GetPart<UISprite>(Parts.AbilityIcon);
		_abilityName = GetPart<UILabel>(Parts.AbilityName);
		_abilityInfo = GetPart<UILabel>(Parts.AbilityInfo);
        _doneButton = GetPart<UIButton>(Parts.DoneButton);
        _costInfo = GetPart<UILabel>(Parts.CostInfo);
	}

	/// <summary>
	/// Opens the popup.
	/// </summary>
	/// <param name="isIndependent">If set to <c>true</c> is independent.</param>
	public override void OpenPopup(bool isIndependent)
	{
		base.OpenPopup(isIndependent);

        // Adds ClosePopup on every open. SetConfirmationFunc clears this list and rebuilds it.
        EventDelegate.Add(_doneButton.onClick, ClosePopup);
	}

	public void SetPopup(int abilityIndex, int abilityLevel)
	{
        int GuildSkillIndex = TableGuildAbility.GetGuildAbilityIndex(abilityIndex);
        _abilityIcon.spriteName = TableGuildAbility.GetAbilityicon(abilityIndex);
        _abilityName.text = Util.Text.StringFormat("LV.", abilityLevel.ToString(), " ", TableCreatureSkill.GetName(GuildSkillIndex));
        _abilityInfo.text = string.Format(TableCreatureSkill.GetDescription(GuildSkillIndex), Util.GameContents.GetSkillValue(GuildSkillIndex, abilityLevel), Util.GameContents.GetSkillMulti(GuildSkillIndex, abilityLevel), Util.GameContents.GetSkillRatio(GuildSkillIndex, abilityLevel));

        _costInfo.text = Util.Localize.GetLocalizeText("Cont_RepresentAbilityChangeValue", TableGuildLevel.GetGuildAbilityChangeGold(GSingleton<StorageUser>.instance.guildData.guildLevel));
    }

    public virtual void SetConfirmationFunc(EventDelegate.Callback func)
    {

        _doneButton.onClick.Clear();

        // Delegate equality compares target and method, so passing null or ClosePopup adds nothing
        // extra. Any other func is added first and ClosePopup last, so a click runs func and then
        // closes the popup.
        if (func != new EventDelegate.Callback(ClosePopup) && func != null)
        {
            EventDelegate.Add(_doneButton.onClick, func);            
        }

        EventDelegate.Add(_doneButton.onClick, ClosePopup);
    }
}

}
