/*
 * Loads the player's achievement progress from the game server when the view opens, sorts it and
 * shows it as a list of rows. Each row's reward button calls RequestAchievementReward, which sends
 * a claim for the selected achievement. A successful claim reloads the list, shows the gems gained
 * and stores the new gem total. StorageUser.instance.achievementCount ends each load as 1 if any
 * listed achievement has reached its target, and 0 otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class AchievementsListViewer : ListViewerBase
	{
		enum ChildParts
		{
			AchievementsCount = 4,
		}

		private UILabel _completeCount;

		public override void OnInitialize()
		{
			base.OnInitialize();
			SetSimpleInfoGap(93, 1);

			// ChildParts.AchievementsCount selects the label at part index 4.
			_completeCount = GetPart<UILabel>(ChildParts.AchievementsCount);
		}

		public override void OpenView()
		{
			base.OpenView();
			RequestAchievementsList();
		}

		public override void Refresh()
		{
			base.Refresh();
			SetSimpleInfoFunc(null);
		}

		private void RequestAchievementsList()
		{
			creatures.Request msg = new creatures.Request();
			msg.serial = 1;
			SendGameServer(creatures.C2S_Command.GET_ACHIEVEMENT_PROGRESS, msg, ResponseGetAchievementProgress);
		}

		public void RequestAchievementReward()
		{
			// Acts on whichever row AchievementsSimpleInfo.current points to, so it must be set
			// before the button fires.
			AchievementsData achieveData = (AchievementsData)AchievementsSimpleInfo.current.infoData;

			int achieveTableValue = TableAchievement.GetValue(achieveData.tableNo);
			
			// The claim is only sent once the progress value reaches the table target, so with a
			// target of 10 a value of 9 returns here and a value of 10 or more sends.
			if(achieveTableValue > achieveData.value)
			{
				return;
			}

			creatures.Request sendMsg = new creatures.Request();
			AchievementsData pooData = ((AchievementsData)AchievementsSimpleInfo.current.infoData);
			sendMsg.achieve_func = (int)pooData.funcNo;

			SendGameServer(creatures.C2S_Command.RECEIVE_ACHIEVEMENT_REWARD, sendMsg, ResponseRecieveAchievementReward);
		}

		private void ResponseGetAchievementProgress(creatures.Response msg)
		{
			if(msg == null)
				return;
			
			// Achievements that have reached their target go first, unfinished ones next, and
			// those with value -1 last.
			List<AchievementsData> achieveList = new List<AchievementsData>();
			List<AchievementsData> achieveInvalidValueList = new List<AchievementsData>();
			StorageUser.instance.achievementCount = 0;
			for(int i = 0; i < msg.achievement_progress.Count; ++i)
			{
				creatures.Response.Achievement achieveData = msg.achievement_progress[i];

				// Entries with a tier of zero or below are left out.
				if(0 >= achieveData.tier)
					continue;

				AchievementsData achieveItem = new AchievementsData(achieveData);
				if(achieveItem.tableNo == 191005001)
					continue;

				if(achieveItem.value == -1)
				{
					achieveInvalidValueList.Add(achieveItem);
					continue;
				}
				else
				{
					int tableValue = TableAchievement.GetValue(achieveItem.tableNo);
					if(tableValue <= achieveItem.value)
					{						
						// Inserting at index 0 puts finished achievements before unfinished ones
						// but reverses their order among themselves: A then B arriving both
						// finished ends as B, A.
						achieveList.Insert(0, achieveItem);
						StorageUser.instance.achievementCount = 1;
					}
					else
					{
						achieveList.Add(achieveItem);
					}
				}
			}

			if(0 < achieveInvalidValueList.Count)
			{
				for(int i = 0; i < achieveInvalidValueList.Count; ++i)
				{
					achieveList.Add(achieveInvalidValueList[i]);
				}
			}

			SetDataListWithRefresh<AchievementsData>(ResponsePacketType.AchievementsSimpleInfo, achieveList);

			// The reward callback is bound again after each refresh so every row, including new
			// ones, claims through this viewer.
			foreach( AchievementsSimpleInfo simpleInfo in _simpleInfoList )
			{
				simpleInfo.SetRewardButtonFunc( new EventDelegate( RequestAchievementReward ) );
			}

			ShowNewIcon();
		}

		private void ResponseRecieveAchievementReward( creatures.Response msg )
		{
			if(msg == null)
				return;

			RequestAchievementsList();

			GlobalSystemPopup.OpenPopup(true);
			// The gem gain is the server total minus the local total, which must be read before
			// gem is overwritten below: a server total of 150 against a local 100 shows 50.
			GlobalSystemPopup.SetPopup("Title_AchieveReward",
			                           Util.Localize.GetLocalizeText("Cont_AchieveReward",
			                                                    (msg.server_gem - StorageUser.instance.gem)), false);
			GlobalSystemPopup.SetCloseAfterFunc(MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection);
			StorageUser.instance.gem = msg.server_gem;
			_topUserInfo.RefreshData();
			_contentsFrame.HideNewIcon(1);
		}

		private void ShowNewIcon()
		{
			_contentsFrame.AllHideNewIcon();
		}
	}
}
