/*
 * Shows the user's guild points, raid points and key creature count, plus a key creature portrait.
 * Initialization binds labels to child indices 1 to 3 and the portrait to child 4, and starts each
 * label at zero. Opening fills the points from StorageUser. With no raid it uses the bronze key
 * creature from the init table. With a raid in Summoning, Battle or CalculatingReward, it asks the
 * raid view using -1 and shows the raid's key creature. RefreshUI updates only the key count.
 */
using UnityEngine;

namespace Creatures
{
	public class RaidWealthInfoUIGroup : RaidViewUIGroup
	{
		UILabel _labelAmountGP;
		UILabel _labelAmountRP;
		UILabel _labelAmountKey;

		ParentPortraitUI _portrait;

		public override void OnInit()
		{
			if (_isInitialize)
				return;

			base.OnInit();

			_labelAmountGP = UI.GetUIChildList<UILabel>(gameObject)[1];
			_labelAmountRP = UI.GetUIChildList<UILabel>(gameObject)[2];
			_labelAmountKey = UI.GetUIChildList<UILabel>(gameObject)[3];
			_portrait = new ParentPortraitUI(UI.GetUIChildList<GameObject>(gameObject)[4]);

			_labelAmountGP.text = 0.ToString();
			_labelAmountRP.text = 0.ToString();
			_labelAmountKey.text = 0.ToString();

		}

		public override void OpenUI (bool isApplyOpenStyle = true)
		{
			_labelAmountGP.text = StorageUser.instance.guildPoint.ToString();
			_labelAmountRP.text = StorageUser.instance.guildRaidPoint.ToString();

			// curRaidData가 없으면(rank.guild 이하인 경우 없다) 브론즈 keyCreature를 기본값으로 만들어준다
			if (null == _raidview.curRaidData)
			{
				int id = TableInitData.GetRaidKeyBronze (1);
				// The count comes from the raid view, given the bronze key ID explicitly.
				_labelAmountKey.text = _raidview.RefreshKeyCreatureInfo (id).ToString() ;
				_portrait.SetPortrait(ItemType.Creature, id, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, this.gameObject.layer, false);
			}
			else
			{
				// 레이드 정보가 있을 때만 KeyCreature Portrait을 열어준다
				switch (_raidview.curRaidData.state)
				{
				case creatures.Response.RaidInfo.RaidState.Summoning:
				case creatures.Response.RaidInfo.RaidState.Battle:
				// In any other raid state, the key label and portrait keep their previous values.
				case creatures.Response.RaidInfo.RaidState.CalculatingReward:
					// keyCreature 개수 및 Portrait 정보 갱신
					_labelAmountKey.text = _raidview.RefreshKeyCreatureInfo(-1).ToString() ;
					_portrait.SetPortrait(ItemType.Creature, _raidview.curRaidData.keyCreatureTableID, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, 
						this.gameObject.layer , false );
					break;
				}
			}

			base.OpenUI (isApplyOpenStyle);
		}

		// 서버에 새로 요청하지 않고, 기존 로컬에 있는 데이터에 바로 표시해줄 용도
		public override void RefreshUI ()
		{
			// Unlike OpenUI, this leaves the point labels and portrait as they are and does not
			// check the raid state.
			if (null == _raidview.curRaidData)
			{
				int id = TableInitData.GetRaidKeyBronze (1);
				_labelAmountKey.text = _raidview.RefreshKeyCreatureInfo (id).ToString();
			}
			else
			{
				// keyCreature 개수 및 Portrait 정보 갱신
				_labelAmountKey.text = _raidview.RefreshKeyCreatureInfo(-1).ToString();
			}
		}

	}


}
