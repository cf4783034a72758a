/*
 * Fills the daily reward groups once, at initialization, from daily reward table rows numbered
 * consecutively from _startIndex. Each group gets a name and an amount label, plus either a
 * creature portrait prefab or an item sprite, depending on the row's reward type. Opening adds
 * nothing beyond the base popup.
 */
using UnityEngine;

namespace Creatures
{
	public class PvpDailyRewardPopup : PopupBase
	{
		enum Parts
		{
			RewardGroup01 = 1,
			RewardGroup02,
			RewardGroup03,
			RewardGroup04
		}
		enum ChildParts
		{
			NameLabel = 0,
			CostLabel,
			ItemIcon,
			PortaritPos
		}

		/// <summary>
		/// Row number of the first reward; group i reads row _startIndex + i, so the third group (i
		/// = 2) reads 410000003.
		/// </summary>
		private int _startIndex = 410000001;

		public PvpDailyRewardPopup()
		{

		}
		public override void OnInitialize()
		{
			GameObject tmpGroupObj = null;
			for( int i = 0; i < TableLeagueDailyReward.GetTableCount(); i++ )
			{
				// Group parts are numbered from 1, so loop index i maps to part number i + 1.
				tmpGroupObj = GetPart<GameObject>( Parts.RewardGroup01 + i );
				UI.GetUIChildList<UILabel>(tmpGroupObj)[(int)ChildParts.NameLabel].text = TableLeagueDailyReward.GetName( _startIndex + i );
				// The amount label is built from "x" and the reward amount.
				UI.GetUIChildList<UILabel>(tmpGroupObj)[(int)ChildParts.CostLabel].text = Util.Text.StringFormat( new string[]{ "x", TableLeagueDailyReward.GetRewardAmount( _startIndex + i ).ToString() } );

				// Creature rewards hide the item icon and show a portrait; every other type does
				// the reverse, so only one of the two is visible per group.
				if( TableLeagueDailyReward.GetRewardType( _startIndex + i ) == ItemType.Creature )
				{
					UI.GetUIChildList<UISprite>(tmpGroupObj)[(int)ChildParts.ItemIcon].gameObject.SetActive( false );
					UI.GetUIChildList<GameObject>(tmpGroupObj)[(int)ChildParts.PortaritPos].SetActive( true );

					// A new portrait is instantiated under the portrait position each time this
					// runs.
					IconPortrait tmpIconPortrit = ResourceLoader.CreatePrefab( "UI/", "Portrait.prefab",
						UI.GetUIChildList<Transform>( tmpGroupObj )[(int)ChildParts.PortaritPos] ).GetComponent<IconPortrait>();
					// The reward amount is passed as the second CreatureData argument, and the
					// portrait is drawn from that value; all other arguments are fixed.
					tmpIconPortrit.SetPortrait( new CreatureData( -1, TableLeagueDailyReward.GetRewardAmount( _startIndex + i ), 1, 1, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 0, 0 ) );
				}
				else
				{
					UI.GetUIChildList<GameObject>(tmpGroupObj)[(int)ChildParts.PortaritPos].SetActive( false );
					UI.GetUIChildList<UISprite>(tmpGroupObj)[(int)ChildParts.ItemIcon].gameObject.SetActive( true );
					UI.GetUIChildList<UISprite>(tmpGroupObj)[(int)ChildParts.ItemIcon].spriteName = Util.GameContents.GetItemTypeSpriteName( TableLeagueDailyReward.GetRewardType( _startIndex + i ), -1 );
				}

			}
		}
		public override void OpenPopup( bool isIndependent )
		{
			base.OpenPopup( isIndependent );
		}

	}
}
