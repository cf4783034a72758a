/*
 * Decides what the guild quest group shows on opening. A player without a guild gets a popup: a
 * locked notice when below the unlock rank, or otherwise a prompt whose confirmation closes the
 * quest box popup and opens the guild main view.
 */
using UnityEngine;

namespace Creatures
{
	internal class GuildQuestGroupUI : UIBaseObject
	{
		private GameObject _noDataGObj;

		public override void OnInit()
		{
			base.OnInit();
			this._noDataGObj = UI.GetUIChildList<GameObject>(base.gameObject)[999];
		}

		public override void OpenUI(bool isApplyOpenStyle = true)
		{
			base.OpenUI(isApplyOpenStyle);
			if (0 >= GSingleton<StorageUser>.instance.guildId)
			{
				// Below the unlock rank, the placeholder's active state is left as it was before.
				if (GSingleton<StorageUser>.instance.rank < GSingleton<StorageUser>.instance.unlockGuildRank)
				{
					GlobalSystemPopup.OpenPopup(true);
					GlobalSystemPopup.SetPopup("Title_LockGuild", "Cont_LockGuild", false);
				}
				else
				{
					GlobalSystemPopup.OpenPopup(true);
					GlobalSystemPopup.SetPopup("Title_NotGuildMember", "Cont_NotGuildMember", true);
					GlobalSystemPopup.SetConfirmationFunc(new EventDelegate.Callback(this.OpenGuildMain));
					this._noDataGObj.SetActive(true);
				}
			}
			else
			{
				this._noDataGObj.SetActive(false);
			}
		}

		private void OpenGuildMain()
		{
			QuestBoxPopup questBoxPopup = (QuestBoxPopup)PopupBase.GetPopup(PopupUINo.QuestBoxPopup);
			// The quest box popup may not be open, hence the null check before closing it.
			if (questBoxPopup != null)
			{
				questBoxPopup.ClosePopup();
			}
			GuildMainView view = ContentsViewBase.GetView<GuildMainView>(ViewNo.GuildMain);
			view.OpenView();
		}
	}
}
