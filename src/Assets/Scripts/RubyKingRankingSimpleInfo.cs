/*
 * Turns one ruby-king ranking entry from a server response into a plain data object and draws it
 * as one list row. RubyKingRankingSimpleData copies the response fields when it is built.
 * OnInitialize caches the background sprites, the labels and the portrait anchor from the prefab
 * parts. OnSetSimpleInfo then reads the data object to tint the row for the signed-in user, show a
 * medal or a numbered label, fill the labels and rebuild the portrait. Each portrait or sprite
 * slot is rebuilt from scratch: the old slot's children are destroyed before a new prefab is
 * created under the same anchor.
 */
using System.Collections.Generic;
using creatures;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 집계간 유저 데이터
	/// </summary>
	public class RubyKingRankingSimpleData : DataStructBase
	{
		/// <summary>
		/// Ranking position: values 1 to 3 get a medal sprite in OnSetSimpleInfo, and any other
		/// value gets a formatted number.
		/// </summary>
		public int _rank = 0;
		public int _userId = 0;
		public string _nickName = string.Empty;
		/// <summary>
		/// Stays -1 only until the constructor copies the leader id from the response.
		/// </summary>
		public int _leaderCreatureTableId = -1;
		public int _userRank = 0;
		public string _guildName = string.Empty;
		public int _guildMark = 0;
		public int _vipGrade = 0;
		public int _purchasedRubyAmount = 0;
		
		/// <summary>
		/// Copies the entry field by field, so the entry must be non-null because every line reads
		/// from it.
		/// </summary>
		public RubyKingRankingSimpleData( creatures.Response.RubyKingRankInfo rubykingrankInfo )
		{
			_rank						= rubykingrankInfo.rank;
			_userId						= rubykingrankInfo.user_id;
			_leaderCreatureTableId		= rubykingrankInfo.leader_creature_data_id;
			_nickName					= rubykingrankInfo.nickname;
			_userRank					= rubykingrankInfo.user_rank;
			
			_guildMark					= rubykingrankInfo.guild_mark;
			_vipGrade					= rubykingrankInfo.vip_grade;
			_purchasedRubyAmount		= rubykingrankInfo.purchased_ruby_amount;
			
		}
	}
	
	public class RubyKingRankingSimpleInfo : SimpleInfoBase
	{
		/// <summary>
		/// Part indices passed to GetPart: BG is 0 and LABEL_RANK is 1, so the rest follow as 2
		/// through 7.
		/// </summary>
		private	enum Parts
		{
			BG = 0,
			LABEL_RANK = 1,
			PORTRAIT_POS,
			MEDAL_ICON,
			LABEL_NICK,
			LABEL_VIP,
			LABEL_USERRANK,
			LABEL_GEMAMOUNT,
		}
		/// <summary>
		/// Only key 0 is ever added, in OnInitialize, and it holds the portrait anchor, so any
		/// other slot number makes the indexer lookups below throw KeyNotFoundException.
		/// </summary>
		protected Dictionary< int, GameObject > _slotParents = new Dictionary< int, GameObject >();
		/// <summary>
		/// Holds the live slot component for each slot number and is replaced whenever that slot is
		/// rebuilt.
		/// </summary>
		protected SortedDictionary< int, SlotBase > _slots = new SortedDictionary< int, SlotBase >();

		private UISprite _userBg;
		private UISprite _rankingBg;
		private UISprite _portraitBg;
		private UISprite _simpleinfoBg;
		
		private UILabel _label_Ranking;
		private UISprite _medalIcon;
		private UILabel _label_Nick;
		private UILabel _label_VipGrade;
		private UILabel _label_UserRank;
		private UILabel _label_GemAmount;
		
		public RubyKingRankingSimpleInfo()
			: base()
		{
		}
		
		protected override void OnInitialize()
		{
			GameObject bg = GetPart<GameObject>((int)Parts.BG);
			// Background children are read by index 0 to 3, and a missing index leaves that sprite
			// field null, which later fails when OnSetSimpleInfo dereferences it.
			Dictionary<int, GameObject> sprites = UI.GetUIChildList<GameObject>( bg );
			GameObject spritesGameObject = null;
			if( sprites.TryGetValue( 0, out spritesGameObject ) )
			{
				_userBg = spritesGameObject.GetComponent<UISprite>();
			}
			if( sprites.TryGetValue( 1, out spritesGameObject ) )
			{
				_rankingBg = spritesGameObject.GetComponent<UISprite>();
			}
			if( sprites.TryGetValue( 2, out spritesGameObject ) )
			{
				_portraitBg = spritesGameObject.GetComponent<UISprite>();
			}
			if( sprites.TryGetValue( 3, out spritesGameObject ) )
			{
				_simpleinfoBg = spritesGameObject.GetComponent<UISprite>();
			}
			
			_label_Ranking = GetPart<UILabel>((int)Parts.LABEL_RANK);
			if( _slotParents != null )
			{
				_slotParents.Add(0, GetPart<GameObject>((int)Parts.PORTRAIT_POS));
			}
			_medalIcon = GetPart<UISprite>((int)Parts.MEDAL_ICON);
			_label_Nick = GetPart<UILabel>((int)Parts.LABEL_NICK);
			_label_VipGrade = GetPart<UILabel>((int)Parts.LABEL_VIP);
			_label_UserRank = GetPart<UILabel>((int)Parts.LABEL_USERRANK);
			_label_GemAmount = GetPart<UILabel>((int)Parts.LABEL_GEMAMOUNT);
		}
		
		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			// Direct cast, so passing any other DataStructBase throws InvalidCastException.
			RubyKingRankingSimpleData rankData = (RubyKingRankingSimpleData)data;

			// The signed-in user's row gets the "_my" slot sprites and a different tint pair so it
			// stands out from the other rows.
			if( GSingleton<StorageUser>.instance.userId == rankData._userId )
			{
				_userBg.color = new Color32( 193, 202, 165, 255 );
				_rankingBg.spriteName = "img_specialevent_slot_my";
				_portraitBg.spriteName = "img_specialevent_slot_my";
				_simpleinfoBg.color = new Color32( 218, 231, 195, 255 );
			}
			else
			{
				_userBg.color = new Color32( 202, 195, 165, 255 );
				_rankingBg.spriteName = "img_specialevent_slot";
				_portraitBg.spriteName = "img_specialevent_slot";
				_simpleinfoBg.color = new Color32( 231, 224, 195, 255 );
			}
			
			// Uses level 0 and slot 0, which is the portrait anchor registered in OnInitialize.
			SetPortraitFromTable( rankData._leaderCreatureTableId, 0, 0 );
			
			// Medal and label are switched together in every case so a reused row never shows
			// both. For example, rank 2 hides the label and shows the second medal, while rank 4
			// hides the medal and shows the localized "RankNumber" format filled with 4.
			switch( rankData._rank )
			{
			case 1:
				_medalIcon.enabled = true;
				_label_Ranking.enabled = false;
				_medalIcon.spriteName = "img_SimpleInfo_Rank_01";
				break;
			case 2:
				_medalIcon.enabled = true;
				_label_Ranking.enabled = false;
				_medalIcon.spriteName = "img_SimpleInfo_Rank_02";
				break;
			case 3:
				_medalIcon.enabled = true;
				_label_Ranking.enabled = false;
				_medalIcon.spriteName = "img_SimpleInfo_Rank_03";
				break;
			default:
				_medalIcon.enabled = false;
				_label_Ranking.enabled = true;
				_label_Ranking.text = string.Format(Localization.Get("RankNumber"), rankData._rank);
				break;
			}
			_label_Nick.text = rankData._nickName;
			_label_VipGrade.text = rankData._vipGrade.ToString();
			_label_UserRank.text = rankData._userRank.ToString();
			_label_GemAmount.text = rankData._purchasedRubyAmount.ToString();
		}
		
		
		public void SetSlotFromSprite( ItemType itemtype, int value, int slotNumber, string atlasName = null )
		{
			MakeSpriteSlot( slotNumber );
			
			// The cast holds because MakeSpriteSlot has just stored a SlotSprite under this
			// number.
			SlotSprite slot = (SlotSprite)_slots[slotNumber];
			slot.SetSpriteSlot( itemtype, value, null  );
		}
		
		public void SetPortraitFromTable( int creatureTableIndex, int creatureLevel, int slotNumber )
		{
			MakePortrait( slotNumber );
			IconPortrait portrait = (IconPortrait)_slots[slotNumber];
			portrait.SetPortraitFromTableIndex( creatureTableIndex, creatureLevel );
		}
		
		public void SetPortraitFromTableItem( int itemTableIndex, int slotNumber )
		{
			// Passing true selects the ItemPortrait prefab, which matches the cast on the next
			// line.
			MakePortrait( slotNumber, true );
			ItemPortrait portrait = (ItemPortrait)_slots[slotNumber];
			portrait.SetPortraitFromTableIndex( itemTableIndex );
		}
		
		private void MakeSpriteSlot ( int slotIndex )
		{
			RemoveSlot( slotIndex );
			
			GameObject uiResource = ResourceLoader.CreatePrefab( "UI/", "SlotSprite.prefab", _slotParents[slotIndex].transform );
			_slots.Add( slotIndex, uiResource.GetComponent<SlotSprite>() );
		}
		
		private void MakePortrait( int slotIndex, bool isItem = false )
		{
			RemoveSlot( slotIndex );
			
			if( isItem )
			{
				GameObject uiResource = ResourceLoader.CreatePrefab( "UI/", "ItemPortrait.prefab", _slotParents[slotIndex].transform );
				_slots.Add( slotIndex, uiResource.GetComponent<ItemPortrait>() );
			}
			else
			{
				GameObject uiResource = ResourceLoader.CreatePrefab( "UI/", "Portrait.prefab", _slotParents[slotIndex].transform );
				_slots.Add( slotIndex, uiResource.GetComponent<IconPortrait>() );
			}
		}
		
		/// <summary>
		/// Removes the dictionary entry and destroys every child under the slot's anchor, so the
		/// next prefab is the only one there. Does nothing if the slot was never built.
		/// </summary>
		private void RemoveSlot( int slot )
		{
			if( _slots.ContainsKey( slot ) )
			{
				_slots.Remove(slot);
				UI.RemoveAllChildObject( _slotParents[slot].gameObject );
			}
		}
		
	}
}
