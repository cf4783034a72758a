/*
 * Static helpers that give the UI its fixed colors and short NGUI and iTween tweens for lists,
 * chat, panels, icons and the dungeon map. They also provide coroutines that build animated popups
 * for rank, league, achievement, tutorial reward and max level events. Tween methods start their
 * tweens and return at once, and the tweens play over the following frames. The popup methods are
 * IEnumerators, so their bodies run only when driven as coroutines. Each one instantiates a popup
 * prefab under the given parent, fills its children by fixed position, and keeps the popup's root
 * close button disabled until its waits have passed; most also turn off the tutorial back collider
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
	public static class UIDirectionHandler
	{
		#region CreatureUI
		/// <summary>
		/// Every color here is opaque (alpha 255), and each call builds a new Color32 value; the
		/// hex bytes below equal the decimal triplets written beside them.
		/// </summary>
		public static Color32 GetPortraitMaxLevelColor()
		{
			//170 220 20
			return new Color32( 0xAA, 0xDC, 0x14, 255 );
		}

		public static Color32 GetPortraitLevelColor()
		{
			//254 196 66
			return new Color32( 0xfe, 0xc4, 0x42, 255 );
		}

		public static Color32 GetPortraitCostColor()
		{
			//255 56 56
			return new Color32( 0xff, 0x38, 0x38, 255 );
		}

		#endregion

		#region CreateUI

		/// <summary>
		/// The selected and not-selected colors of the create scene form one pair, and both are
		/// fully opaque.
		/// </summary>
		public static Color32 GetCreateSceneSelectColor()
		{
			return new Color32( 213, 255, 0, 255 );
		}

		public static Color32 GetCreateSceneNotSelectColor()
		{
			return new Color32( 255, 149, 41, 255 );
		}

		#endregion

		#region MainUI

		/// <summary>
		/// iTween.RotateBy multiplies the amount by 360, so this turns the target a quarter turn
		/// (90 degrees) about its Y axis over 2 seconds, relative to its current rotation.
		/// </summary>
		public static void MainViewCreatureRotationDirection( GameObject target )
		{
			iTween.RotateBy( target, Vector3.up * 0.25f, 2 );
		}

		#endregion

		#region ListViewer

		/// <summary>
		/// Pops each item open from a flat strip: the scale is set to (1, 0.01, 0) and tweens to
		/// one over 0.15 s, so items appear one after another in list order.
		/// </summary>
		public static void ListViewerDirection( List<SimpleInfoBase> list )
		{
			int index = 0;
			foreach( var item in list ) {
				item.transform.localScale = Vector3.right * 1f + Vector3.up * 0.01f;
				TweenScale scale = TweenScale.Begin( item.gameObject, 0.15f, Vector3.one );
				// The delay grows by 0.02 s per item: item 0 starts at 0.05 s and item 3 at 0.11
				// s. An empty list starts nothing.
				scale.delay = 0.05f + index*0.02f;
				scale.method = UITweener.Method.EaseInOut;
				index++;
			}
		}

		#endregion

		#region Chatting

		public static void ChattingOpenDirection( GameObject chatView )
		{
			// Open slides the view to its local origin and close slides it to y = -1000, so the
			// view only returns to place through the open call.
			TweenPosition pos = TweenPosition.Begin( chatView, 0.2f, Vector3.zero );
			pos.method = UITweener.Method.EaseInOut;
		}

		public static void ChattingCloseDirection( GameObject chatView )
		{
			TweenPosition pos = TweenPosition.Begin( chatView, 0.15f, Vector3.up * -1000 );
			pos.method = UITweener.Method.EaseInOut;
		}

		/// <summary>
		/// This is the same flat-to-full pop as the list viewer, for a single message and with no
		/// delay.
		/// </summary>
		public static void ChatMessageDiretion( Transform trs )
		{
			trs.localScale = Vector3.right * 1f + Vector3.up * 0.01f;
			TweenScale scale = TweenScale.Begin( trs.gameObject, 0.15f, Vector3.one );
			scale.method = UITweener.Method.EaseInOut;
		}

		#endregion

		#region Combine

		public static void OpenDeckView( GameObject parent )
		{
			// The deck and inventory views are switched by sliding the shared parent: down by 130
			// for the deck, back to local zero for the inventory, both over 0.3 s.
			TweenPosition pos = TweenPosition.Begin( parent, 0.3f, Vector3.down * 130 );
			pos.method = UITweener.Method.EaseOut;
		}

		public static void OpenInvenView( GameObject parent )
		{
			TweenPosition pos = TweenPosition.Begin( parent, 0.3f, Vector3.zero );
			pos.method = UITweener.Method.EaseIn;
		}

		#endregion

		#region MapSelect
		public static void RegionListViewerDirection<T>( List<T> list ) where T : Component
		{
		}

		public static void DungeonListViewerDirection<T>( List<T> list ) where T : Component
		{
			// Reverse works in place, so the caller's list stays reversed after the call and the
			// formerly last item animates first.
			list.Reverse();
			int index = 0;
			foreach( var item in list ) {
				item.transform.localScale = Vector3.right * 1f + Vector3.up * 0.01f;
				TweenScale scale = TweenScale.Begin( item.gameObject, 0.15f, Vector3.one );
                // There is no base delay here: the first item after reversing starts at once and
                // each next one 0.06 s later, e.g. index 2 at 0.12 s.
                scale.delay = 0.06f * index;
				scale.method = UITweener.Method.EaseInOut;
				index++;
			}
		}

		#endregion

		#region APBP
		public static void APBPDirection( UISprite gage, ItemType type )
		{
			if( type == ItemType.Ap ) {
			}
			else if( type == ItemType.Bp ) {
			}

		}
		#endregion

		#region TopUserInfo
		public static void TopUserInfoGoodsDirection( UISprite icon )
		{
			// Four chained steps of 0.2 s each, with delays 0, 0.2, 0.4 and 0.6 s, make two pulses
			// to 1.2 and back within 0.8 s; the delays keep each step from overlapping the one
			// before.
			iTween.ScaleTo( icon.gameObject, iTween.Hash( "scale", new Vector3( 1.2f, 1.2f, 1 ), "time", 0.2f, "easeType", iTween.EaseType.easeOutQuad ) );
			iTween.ScaleTo( icon.gameObject, iTween.Hash( "scale", new Vector3( 1, 1, 1 ), "time", 0.2f, "easeType", iTween.EaseType.easeInQuad, "delay", 0.2f ) );
			iTween.ScaleTo( icon.gameObject, iTween.Hash( "scale", new Vector3( 1.2f, 1.2f, 1 ), "time", 0.2f, "easeType", iTween.EaseType.easeOutQuad, "delay", 0.4f ) );
			iTween.ScaleTo( icon.gameObject, iTween.Hash( "scale", new Vector3( 1, 1, 1 ), "time", 0.2f, "easeType", iTween.EaseType.easeInQuad, "delay", 0.6f ) );
		}
		#endregion

		public static void PortraitTouchDirection( SlotBase slot )
		{
			// isAnimation blocks overlapping touches: it stays true until ResetIsAnimation is
			// called on the slot's object when the shrink-back tween completes.
			if( !slot.isAnimation ) {
				slot.isAnimation = true;
				// Both target scales are read from the current scale before either tween runs, so
				// a slot at 1 grows to 1.1 and returns to 1; z is set to 1 in both.
				iTween.ScaleTo( slot.gameObject, iTween.Hash( "scale", new Vector3( slot.transform.localScale.x + .1f, slot.transform.localScale.y + .1f, 1 ), "time", 0.2f, "easeType", iTween.EaseType.easeOutQuad ) );
				iTween.ScaleTo( slot.gameObject, iTween.Hash( "scale", new Vector3( slot.transform.localScale.x, slot.transform.localScale.y, 1 ), "time", 0.2f, "easeType", iTween.EaseType.easeInQuad, "delay", 0.2f, "OnComplete", "ResetIsAnimation", "OnCompleteTarget", slot.gameObject ) );
			}
		}

		#region RankUp
		/// <summary>
		/// The rank-up popup compares rank with rank - 1. For example, rank 5 shows rank 5's
		/// maximum values as new and rank 4's as old, and the close button stays disabled for 2.1
		/// s.
		/// </summary>
		public static IEnumerator RankUpDirection( Transform parent, int rank )
		{
			if (MonoSingleton<TutorialHandler>.instance.backCollider.activeSelf) MonoSingleton<TutorialHandler>.instance.backCollider.SetActive(false);

			string strNewAp = TableUserRank.GetMaxAp( rank ).ToString();
			string strNewBp = TableUserRank.GetMaxBp( rank ).ToString();
			string strNewCost = TableUserRank.GetMaxCost( rank ).ToString();

			string strOldAp = TableUserRank.GetMaxAp( rank - 1 ).ToString();
			string strOldBp = TableUserRank.GetMaxBp( rank - 1 ).ToString();
			string strOldCost = TableUserRank.GetMaxCost( rank - 1 ).ToString();

			GameObject RankUpPre = ResourceLoader.CreatePrefab( "UI/AniPopup/RankUpPopup.prefab", parent );
			Animator RankUpAni = UI.GetUIChildList<Animator>( RankUpPre.gameObject )[0];
			UIButton closeButton = RankUpPre.GetComponent<UIButton>();
			closeButton.enabled = false;

			// Labels are taken by position. Indices 0 to 4 receive the rank number, new rank text
			// and new values, and 5 to 8 the old ones, so the prefab's label order must stay in
			// step with these indices.
			UILabel topRank = UI.GetUIChildList<UILabel>( RankUpAni.gameObject )[0];
			topRank.text = rank.ToString();
			UILabel newRank = UI.GetUIChildList<UILabel>( RankUpAni.gameObject )[1];
			// Rank lines join the localized rank word, a space and the number.
			newRank.text = Util.Text.StringFormat( new string[] { Localization.Get( "Cont_GuildSetupRank" ), " ", rank.ToString() } );
			UILabel newAp = UI.GetUIChildList<UILabel>( RankUpAni.gameObject )[2];
			newAp.text = strNewAp;
			UILabel newBp = UI.GetUIChildList<UILabel>( RankUpAni.gameObject )[3];
			newBp.text = strNewBp;
			UILabel newCost = UI.GetUIChildList<UILabel>( RankUpAni.gameObject )[4];
			newCost.text = strNewCost;

			UILabel oldRank = UI.GetUIChildList<UILabel>( RankUpAni.gameObject )[5];
			oldRank.text = Util.Text.StringFormat( new string[] { Localization.Get( "Cont_GuildSetupRank" ), " ", ( rank - 1 ).ToString() } );
			UILabel oldAp = UI.GetUIChildList<UILabel>( RankUpAni.gameObject )[6];
			oldAp.text = strOldAp;
			UILabel oldBp = UI.GetUIChildList<UILabel>( RankUpAni.gameObject )[7];
			oldBp.text = strOldBp;
			UILabel oldCost = UI.GetUIChildList<UILabel>( RankUpAni.gameObject )[8];
			oldCost.text = strOldCost;

			// The two waits total 2.1 s before the close button is enabled; the final yield ends
			// the coroutine one frame later.
			yield return new WaitForSeconds( 0.1f );

			yield return new WaitForSeconds( 2f );

			closeButton.enabled = true;

			yield return 0;
		}
		#endregion

		#region LeagueUp
		/// <summary>
		/// isUp only chooses the up or down prefab, and both are filled the same way. Rewards come
		/// from curLeague, while the emblem first shows prevLeague and swaps to curLeague after 1.6
		/// s; close is enabled at 2.6 s.
		/// </summary>
		public static IEnumerator LeagueUpDirection( Transform parent, int prevLeague, int curLeague, bool isUp )
		{
			if( MonoSingleton<TutorialHandler>.instance.backCollider.activeSelf ) MonoSingleton<TutorialHandler>.instance.backCollider.SetActive( false );

			string addedGoldReward = TableLeague.GetBonusRewardGold( curLeague ).ToString();
			string addedCpReward = TableLeague.GetBonusRewardCp( curLeague ).ToString();

			GameObject leagueUpPrefab = null;

			if( isUp ) {
				leagueUpPrefab = ResourceLoader.CreatePrefab( "UI/AniPopup/LeagueUpPopup.prefab", parent );
			}
			else {
				leagueUpPrefab = ResourceLoader.CreatePrefab( "UI/AniPopup/LeagueDownPopup.prefab", parent );
			}

			Animator LeagueUpAni = UI.GetUIChildList<Animator>( leagueUpPrefab.gameObject )[0];
			UIButton closeButton = leagueUpPrefab.GetComponent<UIButton>();
			closeButton.enabled = false;

			UISprite leagueUpIcon = UI.GetUIChildList<UISprite>( LeagueUpAni.gameObject )[0];
			UISprite leagueUpTier = UI.GetUIChildList<UISprite>( LeagueUpAni.gameObject )[1];
			UISprite leagueUpText = UI.GetUIChildList<UISprite>( LeagueUpAni.gameObject )[2];
			// Child object 3 of the animator holds the reward labels: gold at 0 and the other
			// reward at 1, each shown with a leading +.
			GameObject popupBg = UI.GetUIChildList<GameObject>( LeagueUpAni.gameObject )[3];
			UILabel labelGold = UI.GetUIChildList<UILabel>( popupBg )[0];
			UILabel labelCp = UI.GetUIChildList<UILabel>( popupBg )[1];
			labelGold.text = "+" + addedGoldReward;
			labelCp.text = "+" + addedCpReward;

			leagueUpIcon.spriteName = TableLeague.GetIconName( prevLeague );
			leagueUpTier.spriteName = TableLeague.GetIconTierName( prevLeague );
			// The first text change also switches the sprite's atlas, and the later swap sets only
			// the sprite name, so it depends on the atlas chosen here. MakePixelPerfect resizes
			// the sprite to its new image.
			Util.ATLAS.ChangeImageTextAtlas( leagueUpText, "Laubched_ImageText_PVP", "img_text_league_" + TableLeague.GetName( prevLeague ).ToLower() );

			leagueUpText.MakePixelPerfect();

			yield return new WaitForSeconds( 0.1f );

			yield return new WaitForSeconds( 1.5f );
			leagueUpIcon.spriteName = TableLeague.GetIconName( curLeague );
			leagueUpTier.spriteName = TableLeague.GetIconTierName( curLeague );
			leagueUpText.spriteName = "img_text_league_" + TableLeague.GetName( curLeague ).ToLower();
			leagueUpText.MakePixelPerfect();
			yield return new WaitForSeconds( 1f );

			closeButton.enabled = true;

			yield return 0;
		}
		#endregion

		#region Achievement
		/// <summary>
		/// Shows the achievement's name and description. The move and close buttons stay hidden and
		/// the root button disabled for 1.2 s, then all three become usable together.
		/// </summary>
		public static IEnumerator AchievementDirection( Transform parent, int achievementTableNo )
		{
			if (MonoSingleton<TutorialHandler>.instance.backCollider.activeSelf) MonoSingleton<TutorialHandler>.instance.backCollider.SetActive(false);

			GameObject achievementPre = ResourceLoader.CreatePrefab( "UI/AniPopup/AchievementPopup.prefab", parent );
			Animator achievementAni = UI.GetUIChildList<Animator>( achievementPre.gameObject )[0];
			UIButton closeBack = achievementPre.GetComponent<UIButton>();
			closeBack.enabled = false;
			UIButton moveButton = UI.GetUIChildList<UIButton>( achievementAni.gameObject )[0];
			moveButton.gameObject.SetActive( false );
			UIButton closeButton = UI.GetUIChildList<UIButton>( achievementAni.gameObject )[2];
			closeButton.gameObject.SetActive( false );

			// Child transform 1 of the animator holds the name label at 0 and the description at
			// 1.
			Transform trs = UI.GetUIChildList<Transform>( achievementAni.gameObject )[1];
			UILabel achievementNeme = UI.GetUIChildList<UILabel>( trs.gameObject )[0];
			UILabel achievementDescription = UI.GetUIChildList<UILabel>( trs.gameObject )[1];
			achievementNeme.text = TableAchievement.GetName( achievementTableNo );
			achievementDescription.text = TableAchievement.GetAcheivementDescription( achievementTableNo );

			yield return new WaitForSeconds( 1.2f );
			moveButton.gameObject.SetActive( true );
			closeButton.gameObject.SetActive( true );

			closeBack.enabled = true;

			yield return 0;
		}
		#endregion

		#region TutorialReward

		/// <summary>
		/// Text and illustration are set first, and reward portraits after 0.1 s. After a further
		/// 1.5 s each slot gets an effect and is activated 0.1 s apart, then user info is refreshed
		/// and the close button enabled.
		/// </summary>
		public static IEnumerator TutoriaRewardDirection( Transform parent, int tutorialTableNo )
		{
			if (MonoSingleton<TutorialHandler>.instance.backCollider.activeSelf) MonoSingleton<TutorialHandler>.instance.backCollider.SetActive(false);

			GameObject tutorialPrefab = ResourceLoader.CreatePrefab( "UI/AniPopup/TutorialPopup", parent );
			UIButton closeButton = tutorialPrefab.GetComponent<UIButton>();
			closeButton.enabled = false;

			GameObject tutorialpopup = UI.GetUIChildList<GameObject>( tutorialPrefab )[0];

			if( tutorialpopup == null ) {
				yield break;
			}

			GameObject img_bonus_bg = UI.GetUIChildList<GameObject>( tutorialpopup )[0];
			UILabel tutorialName = UI.GetUIChildList<UILabel>( img_bonus_bg )[1];
			tutorialName.text = TableTutorialReward.GetName( tutorialTableNo ).ToString();
			UILabel tutorialInfo = UI.GetUIChildList<UILabel>( img_bonus_bg )[2];
			tutorialInfo.text = TableTutorialReward.GetTutorialDescription( tutorialTableNo ).ToString();
			UISprite popupIllust = UI.GetUIChildList<UISprite>( tutorialpopup )[1];
			Util.ATLAS.ChangeAtlasWithSprite( popupIllust, "DialogIllustAtlas_02", "ui_dialogillust_0341" );

			int rewardCount = 0;
			GameObject itemRoot = UI.GetUIChildList<GameObject>( tutorialPrefab )[1];
			List<ItemType> rewardTypeList = TableTutorialReward.GetRewardTypeList( tutorialTableNo );
			List<int> rewardAmountList = TableTutorialReward.GetRewardAmountList( tutorialTableNo );
			List<int> rewardTableIndexList = TableTutorialReward.GetRewardNoList( tutorialTableNo );
			Dictionary<int, GameObject> slotParents = UI.GetUIChildList<GameObject>( itemRoot );
			List<ParentPortraitUI> parentPortraitUIs = new List<ParentPortraitUI>();

			foreach( var obj in slotParents.Values ) {
				parentPortraitUIs.Add( new ParentPortraitUI( obj ) );
			}

			// rewardCount counts the entries that are not None, and the loops below use indices 0
			// to rewardCount - 1.
			for( int i = 0; i < rewardTypeList.Count; i++ ) {
				if( rewardTypeList[i] != ItemType.None ) rewardCount++;
			}

			yield return new WaitForSeconds( 0.1f );

			if( rewardCount != 0 ) {
				// count walks the table number list separately from i, since only creature and
				// creature item rewards consume it. Example: types [Ap, Creature, CreatureItem]
				// give Ap the amount at 0, Creature table number 0 and CreatureItem table number
				// 1; -1 fills the unused argument.
				int count = 0;
				for( int i = 0; i < rewardCount; i++ ) {
					if( rewardTypeList[i] == ItemType.Creature || rewardTypeList[i] == ItemType.CreatureItem ) {
						parentPortraitUIs[i].SetPortrait( rewardTypeList[i], rewardTableIndexList[count], -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, tutorialPrefab.layer, true );
						count++;
					}
					else {
						parentPortraitUIs[i].SetPortrait( rewardTypeList[i], -1, rewardAmountList[i], PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, tutorialPrefab.layer, true );
					}
				}
			}

			yield return new WaitForSeconds( 1.5f );

			for( int i = 0; i < rewardCount; i++ ) {
				// slotParents is read by key i, so it needs keys 0 to rewardCount - 1.
				GameObject getCreature = ResourceLoader.CreatePrefab( "EffectCombat/", "eff_ui_getcreature_01.prefab", slotParents[i].transform);
				Util.Layer.SetSortingLayer(getCreature, "UI");
				slotParents[i].SetActive(true);
				yield return new WaitForSeconds( 0.1f );
			}

			ContentsViewBase._topUserInfo.RefreshData();

			closeButton.enabled = true;

			if( CreaturesConfig.serviceNation == ServiceNations.MJ && tutorialTableNo == 16 ) {
				GSingleton<DirectionFlags>.instance.isAppRevewSystemPopup = true;
			}
			yield return 0;
		}

		#endregion

		#region MaxLevelReward

		/// <summary>
		/// A CreatureData is built here only to display the creature at its table maximum level,
		/// with the other fields at fixed values. It goes into a new portrait under child transform
		/// 1 with the max level icon on. This popup leaves the tutorial collider as it is, and
		/// close is enabled after 2.1 s.
		/// </summary>
		public static IEnumerator MaxLevelRewardDirection( Transform parent, int creatureTableNo )
		{
			GameObject maxLevelPrefab = ResourceLoader.CreatePrefab( "UI/AniPopup/MaxlevelPopup.prefab", parent );
			Animator maxLevelAni = UI.GetUIChildList<Animator>( maxLevelPrefab.gameObject )[0];
			UIButton closeButton = maxLevelPrefab.GetComponent<UIButton>();
			closeButton.enabled = false;

			Transform trs = UI.GetUIChildList<Transform>( maxLevelAni.gameObject )[0];
			UILabel maxLevelCreatureName = UI.GetUIChildList<UILabel>( trs.gameObject )[0];
			UILabel maxLevelDescription = UI.GetUIChildList<UILabel>( trs.gameObject )[1];

			Transform portraitPos = UI.GetUIChildList<Transform>( maxLevelAni.gameObject )[1];
			IconPortrait iconPortrait = ResourceLoader.CreatePrefab( "UI/", "Portrait.prefab", portraitPos ).GetComponent<IconPortrait>();
			CreatureData creatureData = new CreatureData( 0, creatureTableNo, TableCreature.GetMaxLevel( creatureTableNo ), 1, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 0, 0 );

			iconPortrait.SetPortrait( creatureData );
			iconPortrait.EnableMaxLevelIcon( true );
			maxLevelCreatureName.text = Util.GameContents.GetCreatureGradeColorName( creatureTableNo );
			maxLevelDescription.text = TableCreature.GetSpeechAppear( creatureTableNo );

			yield return new WaitForSeconds( 0.1f );

			yield return new WaitForSeconds( 2f );

			closeButton.enabled = true;

			yield return 0;
		}
		#endregion

		/// <summary>
		/// Zooms the map background to twice its size and moves it to a fixed local position per
		/// element within 0.2 s, while None returns it to unit scale at the origin (z 1). Water
		/// eases in and out, None eases in and the rest ease out; element values without a case
		/// start no tween.
		/// </summary>
		public static void OpenDungeonWithMapDirection( GameObject background, ElementalType elemental )
		{
			switch( elemental ) {
				case ElementalType.Fire: {
						TweenScale scale = TweenScale.Begin( background, 0.2f, Vector3.one * 2f );
						TweenPosition pos = TweenPosition.Begin( background, 0.2f, new Vector3( -116f, 162f, 1f ) );
						scale.method = UITweener.Method.EaseOut;
						pos.method = UITweener.Method.EaseOut;
						break;
					}
				case ElementalType.Water: {
						TweenScale scale = TweenScale.Begin( background, 0.2f, Vector3.one * 2f );
						TweenPosition pos = TweenPosition.Begin( background, 0.2f, new Vector3( -314f, -86f, 1f ) );
						scale.method = UITweener.Method.EaseInOut;
						pos.method = UITweener.Method.EaseInOut;
						break;
					}
				case ElementalType.Forest: {
						TweenScale scale = TweenScale.Begin( background, 0.2f, Vector3.one * 2f );
						TweenPosition pos = TweenPosition.Begin( background, 0.2f, new Vector3( 192f, -112f, 1f ) );
						scale.method = UITweener.Method.EaseOut;
						pos.method = UITweener.Method.EaseOut;
						break;
					}
				case ElementalType.Light: {
						TweenScale scale = TweenScale.Begin( background, 0.2f, Vector3.one * 2f );
						TweenPosition pos = TweenPosition.Begin( background, 0.2f, new Vector3( -245f, -662f, 1f ) );
						scale.method = UITweener.Method.EaseOut;
						pos.method = UITweener.Method.EaseOut;
						break;
					}
				case ElementalType.Dark: {
						TweenScale scale = TweenScale.Begin( background, 0.2f, Vector3.one * 2f );
						TweenPosition pos = TweenPosition.Begin( background, 0.2f, new Vector3( -95f, 726f, 1f ) );
						scale.method = UITweener.Method.EaseOut;
						pos.method = UITweener.Method.EaseOut;
						break;
					}
				case ElementalType.Neutral: {
						TweenScale scale = TweenScale.Begin( background, 0.2f, Vector3.one * 2f );
						TweenPosition pos = TweenPosition.Begin( background, 0.2f, new Vector3( 304f, -503f, 1f ) );
						scale.method = UITweener.Method.EaseOut;
						pos.method = UITweener.Method.EaseOut;
						break;
					}
				case ElementalType.None: {
						TweenScale scale = TweenScale.Begin( background, 0.2f, Vector3.one );
						TweenPosition pos = TweenPosition.Begin( background, 0.2f, new Vector3( 0f, 0f, 1f ) );
						scale.method = UITweener.Method.EaseIn;
						pos.method = UITweener.Method.EaseIn;
						break;
					}
			}
		}
	}
}
