/*
 * Fills the challenge reward panel once. Each child of the reward list gets a background sprite, a
 * day label, a reward portrait and an item name, all looked up for table index i + 2. The reward's
 * item type decides whether the portrait carries an amount and which name source fills the label.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class ChallengeRewardGroupUI : UIBaseObject
	{
		private enum Parts
		{
			BG = 0,
			CHALLENGE_REWARD_LIST,
		}
		private enum RewardParts
		{
			DAY = 0,
			REWARD,
			ITEM_NAME,
		}
		
		private GameObject _bgObject;
		private GameObject _challengeRewardObject;
		
		public override void OnInit ()
		{
			// Runs once; after the first call, _isInitialize turns later calls into no-ops.
			if (_isInitialize)
				return;
			
			base.OnInit();
			
			_bgObject = UI.GetUIChildList<GameObject>(this.gameObject)[(int)Parts.BG];
			_challengeRewardObject = UI.GetUIChildList<GameObject>(this.gameObject)[(int)Parts.CHALLENGE_REWARD_LIST];
			
			// Children are read from the returned dictionary by position keys 0 to Count - 1.
			Dictionary<int, GameObject> getWeeklyList = UI.GetUIChildList<GameObject>(_challengeRewardObject);
			for(int i = 0;i<getWeeklyList.Count;++i)
			{
				UISprite Background01 = getWeeklyList[i].transform.FindChild("Background").FindChild("Img_Background_01").GetComponent<UISprite>();
				Background01.spriteName = GetDailyDungeonBg( i + 2 );
				
				// The label key is the fixed prefix followed by 4 + i; e.g. child 0 gives
				// "Cont_ArenaClearRewardInfo04".
				string dayString = string.Format("Cont_ArenaClearRewardInfo0" + (4+i) ); 
				UI.GetUIChildList<UILabel>(getWeeklyList[i])[(int)RewardParts.DAY].text = Localization.Get(dayString);
				
				ParentPortraitUI portrait = new ParentPortraitUI( UI.GetUIChildList<GameObject>(getWeeklyList[i])[(int)RewardParts.REWARD] );
				ItemType rewardItemType = TableWeeklyEventDungeonList.GetArenaClearRewardType(i+2);
				int rewardItemNo = TableWeeklyEventDungeonList.GetArenaClearRewardNo(i+2);
				// Creatures and creature items show a grade-colored name, and gacha tickets show
				// the shop product name; all three pass -1 as the amount. Other types show the
				// table amount and no name.
				if( rewardItemType == ItemType.Creature )
				{
					portrait.SetPortrait( rewardItemType, rewardItemNo, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true );
					UI.GetUIChildList<UILabel>(getWeeklyList[i])[(int)RewardParts.ITEM_NAME].text = Util.GameContents.GetCreatureGradeColorName(rewardItemNo);
				}
				else if( rewardItemType == ItemType.CreatureItem )
				{
					portrait.SetPortrait( rewardItemType, rewardItemNo, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true );
					UI.GetUIChildList<UILabel>(getWeeklyList[i])[(int)RewardParts.ITEM_NAME].text = Util.GameContents.GetItemGradeColorName(rewardItemNo);
				}
				else if( rewardItemType == ItemType.GachaTicket || rewardItemType == ItemType.ItemGachaTicket )
				{
					portrait.SetPortrait( rewardItemType, rewardItemNo, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true );
					UI.GetUIChildList<UILabel>(getWeeklyList[i])[(int)RewardParts.ITEM_NAME].text = TableShop.GetProductName(rewardItemNo);
				}
				else
				{
					portrait.SetPortrait( rewardItemType, rewardItemNo, TableWeeklyEventDungeonList.GetArenaClearRewardAmount(i+2), PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true );
					UI.GetUIChildList<UILabel>(getWeeklyList[i])[(int)RewardParts.ITEM_NAME].text = string.Empty;
				}
				
			}
		}
		
		/// <summary>
		/// Maps an index to a background sprite: 1 and 7 give neutral, 2 to 6 give dark, fire,
		/// water, forest and light, and any other value gives an empty string. Child 0 asks for
		/// index 2 and gets dark.
		/// </summary>
		private string GetDailyDungeonBg(int rewardIndex)
		{
			string tempSpriteName = string.Empty;
			switch(rewardIndex)
			{
			case 1:
			case 7:
				tempSpriteName = "ui_battlefield_neutral";
				break;
			case 2:
				tempSpriteName = "ui_battlefield_dark";
				break;
			case 3:
				tempSpriteName = "ui_battlefield_fire";
				break;
			case 4:
				tempSpriteName = "ui_battlefield_water";
				break;
			case 5:
				tempSpriteName = "ui_battlefield_forest";
				break;
			case 6:
				tempSpriteName = "ui_battlefield_light";
				break;
			}
			
			return tempSpriteName;
		}
		
	}
}
