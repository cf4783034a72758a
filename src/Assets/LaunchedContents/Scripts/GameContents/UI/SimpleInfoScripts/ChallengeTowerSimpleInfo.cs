/*
 * Shows one entry of the challenge-tower list, either as a floor banner or as a plain tower-top
 * image. OnInitialize caches the banner's child widgets by index, including the repeat-reward
 * grade backgrounds and gold labels. OnSetSimpleInfo casts the data to DungeonSimpleData and finds
 * the user's tower record for that dungeon. It then fills the banner, or hides it, and sizes the
 * tower sprite, recording the floor in _floorInt. SetCurrent pushes the dungeon number into
 * StorageDungeon. ShowTestEffect shows an effect that HideTestEffect turns off 0.75 seconds later,
 * and each new data set cancels any pending hide.
 */
namespace Creatures
{
	using UnityEngine;
	using System.Collections.Generic;
	using static creatures.Response;

	public class ChallengeTowerSimpleInfo : SimpleInfoBase
    {
		#region SimpleInfoBase Property / Method
		private enum Parts
		{
			ListBanner	= 0,
			TowerSprite	= 1,
			Test		= 2,
		}

		private enum ChildParts
		{
			Background		= 0,
			FloorNumber		= 2,
			DungeonElemental= 3,
			DungeonState	= 4,
			BossBackground	= 10,
			BossPortrait	= 11,
			BossName		= 12,
			Lock			= 20,
			Reward			= 30,
			RepeatReward	= 31,
		}
		/// <summary>
		/// The first three entries are the grade backgrounds. They are picked by clear grade minus
		/// one, so grade 1 shows RankBg01.
		/// </summary>
		enum RepeatRewardChildParts
		{
			RankBg01		= 1,
			RankBg02		= 2,
			RankBg03		= 3,
			GoldCount01		= 4,
			GoldCount02		= 5,
			GoldCount03		= 6,
		}

		private const string DUNGEON_ATLAS_NAME = "Launched_DungeonAtlas";
		private const string ICON_ATLAS_NAME = "Launched_IconAtlas";

			
		private GameObject _banner;
		
		private UISprite _spriteTower;
		
		private GameObject _testEffect;
		#endregion

		private UISprite			_backgroundImg;
		private UILabel				_floorNumber;
		private UISprite			_dungeonElemental;
		private UISprite			_dungeonState;
		private UISprite			_bossBackground;
		private UISprite			_bossPortrait;
		private UILabel				_bossName;
		private GameObject			_lock;
		
		private ParentPortraitUI		_firestReward;
		private GameObject			_repeatReward;
		private List<GameObject>	_rankBgList = new List<GameObject>();
		private UILabel				_goldCountBronze;
		private UILabel				_goldCountSliver;
		private UILabel				_goldCountGold;
		
		private DungeonSimpleData   _data;

		/// <summary>
		/// Stays -1 for an entry with no banner. Otherwise it holds the floor parsed from the
		/// dungeon name, and GetFloorInt returns it.
		/// </summary>
		private int					_floorInt = -1;
		
		protected override void OnInitialize ()
		{
            this._banner = base.GetPart<GameObject>(Parts.ListBanner);
            this._spriteTower = base.GetPart<UISprite>(Parts.TowerSprite);
			this._testEffect = base.GetPart<GameObject>(Parts.Test);

			// Indices count positions in the list GetUIChildList returns for each component type
			// separately. Reordering children under the banner changes which widget each field
			// binds to.
			this._backgroundImg			= UI.GetUIChildList<UISprite>(_banner)[(int)ChildParts.Background];
			this._floorNumber			= UI.GetUIChildList<UILabel>(_banner)[(int)ChildParts.FloorNumber];
			this._dungeonElemental 		= UI.GetUIChildList<UISprite>(_banner)[(int)ChildParts.DungeonElemental];
			this._dungeonState 			= UI.GetUIChildList<UISprite>(_banner)[(int)ChildParts.DungeonState];
			// The state icon's atlas is set once here. Later updates only switch spriteName
			// between icon_clear and icon_new.
			Util.ATLAS.ChangeImageTextAtlas(this._dungeonState, "ui_dungeon_image_font_01", "icon_clear" );
			this._bossBackground 		= UI.GetUIChildList<UISprite>(_banner)[(int)ChildParts.BossBackground];
			this._bossPortrait 			= UI.GetUIChildList<UISprite>(_banner)[(int)ChildParts.BossPortrait];
			this._bossName 				= UI.GetUIChildList<UILabel>(_banner)[(int)ChildParts.BossName];
			this._lock	 				= UI.GetUIChildList<GameObject>(_banner)[(int)ChildParts.Lock];
			this._firestReward 			= new ParentPortraitUI(UI.GetUIChildList<GameObject>(_banner)[(int)ChildParts.Reward]);
			this._repeatReward 			= UI.GetUIChildList<GameObject>(_banner)[(int)ChildParts.RepeatReward];
			
			this._rankBgList.Clear();
			this._rankBgList.Add( UI.GetUIChildList<GameObject>(this._repeatReward)[(int)RepeatRewardChildParts.RankBg01] );
			this._rankBgList.Add( UI.GetUIChildList<GameObject>(this._repeatReward)[(int)RepeatRewardChildParts.RankBg02] );
			this._rankBgList.Add( UI.GetUIChildList<GameObject>(this._repeatReward)[(int)RepeatRewardChildParts.RankBg03] );
			this._goldCountBronze 		= UI.GetUIChildList<UILabel>(this._repeatReward)[(int)RepeatRewardChildParts.GoldCount01];
			this._goldCountSliver 		= UI.GetUIChildList<UILabel>(this._repeatReward)[(int)RepeatRewardChildParts.GoldCount02];
			this._goldCountGold 		= UI.GetUIChildList<UILabel>(this._repeatReward)[(int)RepeatRewardChildParts.GoldCount03];
		}

		
		protected override void OnSetSimpleInfo (DataStructBase pure)
		{
			// Entries are refilled with new data, so a pending hide is cancelled and the effect is
			// turned off before the new data is shown.
			CancelInvoke("HideTestEffect");
			this._testEffect.SetActive(false);
			
			this._data = (DungeonSimpleData)pure;
			int dungeonNo = this._data.dungeonData.no;
			
			// If no record in enterTowerInfoList matches the dungeon number, this freshly built
			// instance is used, so the grade and first-reward reads below never see null.
			ChallengeTowerInfo challengeTowerInfo = new ChallengeTowerInfo();
			// 유저가 가지고 있는 챌린지 타워 리스트에서 해당 그룹의 정보를 가져온다.
			foreach(ChallengeTowerInfo groupTowerInfo in GSingleton<StorageUser>.instance.enterTowerInfoList)
			{
				if(groupTowerInfo.challenge_tower_dungeon_id == dungeonNo)
				{
					challengeTowerInfo = groupTowerInfo;
					break;
				}
			}

			
			string bannerSpriteName = string.Empty;
			
			Color backgroundColor = new Color( 1f, 1f, 1f );
			
			// 만약 이 버튼이 하나의 배너인 경우 ( 이 그룹이 1 혹은 2 혹은 3 이런 Group이냐 )
			if( this._data.dungeonData.linkedDungeonNo != -1 )
			{
				// A dungeon name of "12" gives floor 12, which becomes reward order 11 in the
				// table lookups below.
				this._floorInt = UI.ToInt( this._data.dungeonData.dungeonName );
				this._banner.SetActive( true );

				this._backgroundImg.spriteName = this._data.dungeonData.dungeonBannerBoardName;

				// 이 던전의 평가 보상이 있을 경우에 클리어 시에 적합한 Rank 아이콘을 현출한다.
				foreach(GameObject rank in this._rankBgList)
				{
					// All grade backgrounds are hidden first, so that at most one stays visible,
					// and none when the grade is NONE.
					rank.SetActive( false );
				}
				if(challengeTowerInfo.challenge_tower_clear_grade != creatures.ChallengeTowerClearGradeType.NONE)
				{
					this._rankBgList[(int)challengeTowerInfo.challenge_tower_clear_grade-1].SetActive( true );
				}

				this._floorNumber.text			= Util.Localize.GetLocalizeText( "ChallengeTowerFloor", this._data.dungeonData.dungeonName );

				this._goldCountGold.text		= this._data.dungeonData.goldGradeGold.ToString();
				this._goldCountSliver.text		= this._data.dungeonData.silverGradeGold.ToString();
				this._goldCountBronze.text		= this._data.dungeonData.bronzeGradeGold.ToString();
				

				// The first area in lastAreaNoList and that area's first creature drive the
				// elemental icon, the boss portrait and the boss name. Both lists must be
				// non-empty.
				int lastAreaNo = this._data.dungeonData.lastAreaNoList[0];
				List<int> creatureNoList = TableArea.GetCreatureNoList( lastAreaNo );

				this._dungeonElemental.spriteName	= UIFindFileName.GetElementalIconFileName( TableCreature.GetElemental( creatureNoList[ 0 ] ) );

				// Both branches set every widget they touch back explicitly, because a reused
				// entry may have been locked or unlocked before.
				if(this._data.state == DungeonState.Lock)
				{
					backgroundColor	= Color.gray;
					
					this._lock.gameObject.SetActive( true );
					this._dungeonState.gameObject.SetActive( false );

					Util.ATLAS.ChangeAtlasWithSprite( this._bossPortrait, TableCreature.GetIngamePotraitAtlasName( creatureNoList[ 0 ] ) + "_Grayscale", TableCreature.GetInGamePortraitName( creatureNoList[ 0 ] ) );
					Util.ATLAS.ChangeAtlasGrayscale( this._backgroundImg, Util.ATLAS.GRAYSCALE_ATLAS_PATH, true );
					Util.ATLAS.ChangeAtlasGrayscale( this._bossBackground, Util.ATLAS.GRAYSCALE_ATLAS_PATH, true );
					Util.ATLAS.ChangeAtlasGrayscale( this._dungeonElemental, Util.ATLAS.GRAYSCALE_ATLAS_PATH, true );
					this._floorNumber.color	= Color.gray;
				}
				else
				{
					this._lock.gameObject.SetActive( false );
					this._dungeonState.gameObject.SetActive( true );
					
					Util.ATLAS.ChangeAtlasWithSprite( this._bossPortrait, TableCreature.GetIngamePotraitAtlasName( creatureNoList[ 0 ] ), TableCreature.GetInGamePortraitName( creatureNoList[ 0 ] ) );
					Util.ATLAS.ChangeAtlasGrayscale( this._backgroundImg, Util.ATLAS.GRAYSCALE_ATLAS_PATH, false );
					Util.ATLAS.ChangeAtlasGrayscale( this._bossBackground, Util.ATLAS.GRAYSCALE_ATLAS_PATH, false );
					Util.ATLAS.ChangeAtlasGrayscale( this._dungeonElemental, Util.ATLAS.GRAYSCALE_ATLAS_PATH, false );
					this._floorNumber.color	= Color.white;
				}

				// States other than Cleared and New keep the previous sprite name. When locked,
				// the icon is hidden anyway.
				if(this._data.state== DungeonState.Cleared)
				{
					this._dungeonState.spriteName = "icon_clear";
				}
				else if(this._data.state== DungeonState.New)
				{
					this._dungeonState.spriteName = "icon_new";
				}

				this._bossBackground.spriteName		= this._data.dungeonData.dungeonBossPotraitBoardName;
				this._bossName.text					= Util.GameContents.GetCreatureGradeColorName( creatureNoList[ 0 ] );

				bannerSpriteName = this._data.dungeonData.dungeonBannerAddName;
				// The tower sprite sits at y 60 above a banner and at y 90 when it is the plain
				// top image.
				this._spriteTower.transform.localPosition = new Vector3(this._spriteTower.transform.localPosition.x, 60f, this._spriteTower.transform.localPosition.z);

				PORTRAIT_RECEIVE_TYPE	firstRewardState = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
				// The first reward shows as received only when the dungeon is cleared and the
				// user's record says it was gained. Otherwise it shows as not receivable.
				if( this._data.state == DungeonState.Cleared && challengeTowerInfo.gain_first_reward == true)
				{
						firstRewardState	= PORTRAIT_RECEIVE_TYPE.RECEIVED; 
				}
					
				
				// All three lookups use the user's towerRewardIndex and the zero-based floor
				// order, so _floorInt must already be set.
				ItemType rewardType		= TableChallengeTowerRewardSet.GetChTwItemTypeByOrder( GSingleton<StorageUser>.instance.towerRewardIndex, this._floorInt - 1 );
				int rewardItemNo    	= TableChallengeTowerRewardSet.GetChTwItemNoByOrder( GSingleton<StorageUser>.instance.towerRewardIndex, this._floorInt - 1 );
				int rewardItemAmount    = TableChallengeTowerRewardSet.GetChTwItemAmountByOrder( GSingleton<StorageUser>.instance.towerRewardIndex, this._floorInt - 1 );
				this._firestReward.SetPortrait( rewardType, rewardItemNo, rewardItemAmount, firstRewardState, this.gameObject.layer, true );

				// BigBoss areas show the boss at full size. Any other area type scales the
				// portrait and its board to 0.8.
				if(TableArea.GetType( lastAreaNo ) == AreaType.BigBoss)
				{
					this._bossBackground.transform.localScale	= Vector3.one;
					this._bossPortrait.transform.localScale		= Vector3.one;
				}
				else
				{
					this._bossBackground.transform.localScale	= new Vector3(0.8f, 0.8f, 1f);
					this._bossPortrait.transform.localScale		= new Vector3(0.8f, 0.8f, 1f);
				}
			}
			// 이 버튼이 배너는 없이 오로지 보상 정보만을 가지고 있는 통짜 이미지일 경우.
			else
			{
				this._floorInt = -1;
				this._banner.SetActive( false );
				bannerSpriteName = "ui_Tower_top";
				this._spriteTower.transform.localPosition = new Vector3(this._spriteTower.transform.localPosition.x, 90f, this._spriteTower.transform.localPosition.z);
			}

			// The sprite is sized to the chosen sprite's own width and height in its atlas. The
			// gray color set for a locked banner also tints the tower sprite.
			this._spriteTower.spriteName = bannerSpriteName;
			this._spriteTower.color = backgroundColor;
			this._spriteTower.width = this._spriteTower.atlas.GetSprite(bannerSpriteName).width;
			this._spriteTower.height = this._spriteTower.atlas.GetSprite(bannerSpriteName).height;
		}
		
		public override void SetCurrent()
		{
			base.SetCurrent();

			DungeonSimpleData dungeonData  = ((DungeonSimpleData)this.infoData);
			// This makes the selected entry's dungeon the current one for StorageDungeon.
			GSingleton< StorageDungeon >.instance.currentDungeonNo = dungeonData.dungeonNo;
		}
		
		public void ShowTestEffect()
		{
			// The effect is shown only for banner entries; plain tower-top entries ignore the
			// call.
			if(this._banner.gameObject.activeSelf == true)
			{
				Invoke("HideTestEffect", 0.75f);
				this._testEffect.SetActive(true);
			}
		}
		
		void HideTestEffect()
		{
			this._testEffect.SetActive(false);
		}

		public int GetFloorInt()
		{
			return this._floorInt;
		}
		
		public UIButton firstRewardButton
		{
			get
			{
				// Exposes the first-reward slot's button.
				return this._firestReward._slotBase.slotButton;
			}
		}
	}
}
