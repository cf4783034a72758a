/*
 * Fills the player's own ranking row. OnInit finds the Grid_MyInfo child, reads the remaining
 * widgets from that grid's own child list, and registers the leader creature object as portrait
 * slot 0. SetData draws the current formation leader into that slot and shows the ranking as
 * either a medal or text. It then copies the name, VIP level and rank from the stored user, plus
 * the given purchase amount, into labels. SetData relies on OnInit having found every widget.
 */
using System.Text;
using System.Collections.Generic;
using creatures;

using UnityEngine;


namespace Creatures
{
	internal class RubyKingRankingUI : UIBaseObject
	{
		private enum Construction
		{
			Grid_MyInfo = 1,
			Lable_MyRanking = 1,
			Creature = 2,
			Spr_MedalIcon = 3,
			Label_UserName = 5,
			Label_Vip = 6,
			Label_UserRank = 7,
			Label_TotalGemChargingCount = 8,
		}

		// 내 랭킹
		private UILabel _label_MyRanking;

		// 리더 크리쳐 
		private GameObject _gobjLeaderCreature;

		// 메달 아이콘
		private UISprite _medalIcon;

		// 유저 이름
		private UILabel _label_UserName;

		// VIP
		private UILabel _label_Vip;

		// 유저 랭크
		private UILabel _label_UserRank;

		// 보석 양
		private UILabel _label_TotalGemChargingCount;

		public RubyKingRankingUI() { }

		public override void OnInit()
		{
			if (_isInitialize)
				return;

			base.OnInit();

			Dictionary<int, GameObject> uiDic = UI.GetUIChildList<GameObject>(gameObject);

			GameObject goParam = null;
			
			// Only Grid_MyInfo is looked up in the outer list; every other Construction value is
			// an index into the grid's children, so a missing grid leaves all the widget fields
			// null.
			if (uiDic.TryGetValue((int)Construction.Grid_MyInfo, out goParam))
			{
				//바깥쪽 Grid에 있는 Child들을 순서대로 가져와 Dictionary에 저장합니다.
				GameObject goInner = null;
				Dictionary<int, GameObject> InneruiDic = UI.GetUIChildList<GameObject>(goParam);

				if (InneruiDic.TryGetValue((int)Construction.Lable_MyRanking, out goInner) == true)
				{
					_label_MyRanking = goInner.GetComponent<UILabel>();
				}

				if (InneruiDic.TryGetValue((int)Construction.Creature, out goInner) == true)
				{
					_gobjLeaderCreature = goInner;
					_slotParents.Add(0, _gobjLeaderCreature);
				}

				if (InneruiDic.TryGetValue((int)Construction.Spr_MedalIcon, out goInner) == true)
				{
					_medalIcon = goInner.GetComponent<UISprite>();
				}

				if (InneruiDic.TryGetValue((int)Construction.Label_UserName, out goInner) == true)
				{
					_label_UserName = goInner.GetComponent<UILabel>();
				}

				if (InneruiDic.TryGetValue((int)Construction.Label_Vip, out goInner) == true)
				{
					_label_Vip = goInner.GetComponent<UILabel>();
				}

				if (InneruiDic.TryGetValue((int)Construction.Label_UserRank, out goInner) == true)
				{
					_label_UserRank = goInner.GetComponent<UILabel>();
				}

				if (InneruiDic.TryGetValue((int)Construction.Label_TotalGemChargingCount, out goInner) == true)
				{
					_label_TotalGemChargingCount = goInner.GetComponent<UILabel>();
				}
			}
		}

		public void SetData(int myRanking, int purchasedLubyAmount)
		{
			// 리더 크리쳐
			CreatureData data = FormationDeck.current.GetCreatureData(Formation.Leader);
			SetPortraitFromTable(data.tableIndex, true, data.level, 0); 

			// Ranking 0 means no rank and shows "-". Rankings 1 to 3 hide the label and show the
			// matching medal sprite. Any other value, for example 7, shows the localized "Rank"
			// text followed by ". 7".
			switch(myRanking)
			{
				case 0:
					{
						_label_MyRanking.enabled = true;
						_medalIcon.enabled = false;

						_label_MyRanking.text = "-";

						break;
					}
				case 1:
					{
						_label_MyRanking.enabled = false;
						_medalIcon.enabled = true;

						_medalIcon.spriteName = "img_SimpleInfo_Rank_01";

						break;
					}
				case 2:
					{
						_label_MyRanking.enabled = false;
						_medalIcon.enabled = true;

						_medalIcon.spriteName = "img_SimpleInfo_Rank_02";

						break;
					}
				case 3:
					{
						_label_MyRanking.enabled = false;
						_medalIcon.enabled = true;

						_medalIcon.spriteName = "img_SimpleInfo_Rank_03";

						break;
					}
				default:
					{
						_label_MyRanking.enabled = true;
						_medalIcon.enabled = false;

						var localValue = new StringBuilder(Localization.Get("Rank"));
						localValue.Append(". ");
						localValue.Append(myRanking);
						_label_MyRanking.text = localValue.ToString();

						break;
					}
			}

			// These three labels come from the stored user singleton; only the amount written last
			// comes from the caller.
			_label_UserName.text = GSingleton<StorageUser>.instance.nickName;

			_label_Vip.text = GSingleton<StorageUser>.instance.vipLevel.ToString();

			_label_UserRank.text = GSingleton<StorageUser>.instance.rank.ToString();

			_label_TotalGemChargingCount.text = purchasedLubyAmount.ToString();
		}
	}
}
