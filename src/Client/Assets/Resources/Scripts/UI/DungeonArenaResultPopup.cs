/*
 * Shows the result screen after an arena match: victory, defeat or draw art, the gold, CP and
 * ladder gained, the league marks before and after, and both players' leader portraits, nicknames
 * and result text. OnInitialize caches the widgets and hides the exit button, the backgrounds, the
 * second league mark and the bonus objects. OpenPopup then fills everything from GameHandler.data
 * and the storage singletons, binds an exit handler for the result, and starts
 * LeagueDiretionCoroutine. The coroutine shows the win bonus, plays the league animation and then
 * reveals the exit button, or in a repetition battle leaves the dungeon by itself.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
namespace Creatures
{
public class DungeonArenaResultPopup : PopupBase
	{
		#region Enum
		/// <summary>
		/// Keys for GetPart, so each value must match the index of its widget. Implicit members
		/// count on from the previous one: LeagueMark is 2 and EnemyInfo is 10. After the explicit
		/// jumps, VipIcon is 17 and EventIcon is 18.
		/// </summary>
		public enum Parts
		{
			ResultSprite = 1,
			LeagueMark,
			GainLadder,
			GainGold,
			GainCP,
			WinBonusGold,
			WinBonusCP,
			ExitButton,
			UserInfo,
			EnemyInfo,
			VipIcon = 17,
			EventIcon,
			BonusGold = 30,
			BonusCp = 33,
			BonusLadder = 34,
		}

		/// <summary>
		/// Keys into the child dictionary of each player info panel: Portrait 1, Name 2, Result 3.
		/// </summary>
		public enum playerInfo
		{
			Portrait = 1,
			Name,
			Result,
		}
		#endregion

		#region Variable
		private Transform _leagueMark;
		private Animator _leagueMarkAnimator;
		private UISprite _resultImage;
		private UISprite _leagueIcon_prev;
		private UISprite _leagueIconTier_prev;
		private UISprite _leagueName_prev;
		private UISprite _leagueIcon_cur;
		private UISprite _leagueIconTier_cur;
		private UISprite _leagueName_cur;
		private UILabel _gainLadderLabel;
		private UILabel _gainGoldLabel;
		private UILabel _gainCpLabel;
		private UILabel _winBonusGoldLabel;
		private UILabel _winBonusCpLabel;
		private UIButton _exitButton;
		private UISprite _winBg;
		private UISprite _defeatBg;
		private UISprite _backGlowBg;

		private int _currentLadder;
		private long _currentGold;
		private int _currentCP;
		private int _gainLadder;
		private int _gainGold;
		private int _gainCP;
		/// <summary>
		/// Filled from DirectionFlags in OpenPopup. The coroutine compares the two ids: equal plays
		/// nothing, a greater current id plays league-up and a smaller one plays league-down.
		/// </summary>
		private int _prevLeagueId;
		private int _curLeagueId;

		private UISprite _userLeaderPortrait;
		private UILabel _userName;
		private UISprite _userResultText;

		private UISprite _enemyLeaderPortrait;
		private UILabel _enemyName;
		private UISprite _enemyResultText;

		private GameObject _vipIcon;
		private GameObject _eventIcon;

		private GameObject _bonusGoldObj;
		private GameObject _bonusCpObj;
		private GameObject _bonusLadderObj;

		private UILabel _bonusGoldLabel;
		private UILabel _bonusCpLabel;
		private UILabel _bonusLadderLabel;
		#endregion

		public override void OnInitialize()
		{
			_resultImage = GetPart<UISprite>(Parts.ResultSprite);
			Util.ATLAS.ChangeImageTextAtlas(_resultImage, AtlasName.Laubched_ImageText_PVP, AtlasName.img_title_pvp_victory);
			_leagueMark = GetPart<Transform>(Parts.LeagueMark);
			_leagueMarkAnimator = _leagueMark.GetComponent<Animator>();
			// Kept off until OpenPopup has set both league sprites, and only then enabled to play
			// the idle clip.
			_leagueMarkAnimator.enabled = false;
			_leagueIcon_prev = _leagueMark.FindChild("LeagueIcon_01").GetComponent<UISprite>();
			_leagueIconTier_prev = _leagueIcon_prev.transform.FindChild("TierImage_01").GetComponent<UISprite>();
			_leagueName_prev = _leagueMark.FindChild("LeagueName_01").GetComponent<UISprite>();
			_leagueIcon_cur = _leagueMark.FindChild("LeagueIcon_02").GetComponent<UISprite>();
			_leagueIconTier_cur = _leagueIcon_cur.transform.FindChild("TierImage_02").GetComponent<UISprite>();
			_leagueName_cur = _leagueMark.FindChild("LeagueName_02").GetComponent<UISprite>();
			// The new-league mark stays hidden until the coroutine finds that the league changed.
			_leagueIcon_cur.enabled = false;
			_leagueIconTier_cur.enabled = false;
			_leagueName_cur.enabled = false;
			_gainLadderLabel = GetPart<UILabel>(Parts.GainLadder);
			_gainGoldLabel = GetPart<UILabel>(Parts.GainGold);
			_gainCpLabel = GetPart<UILabel>(Parts.GainCP);
			_winBonusGoldLabel = GetPart<UILabel>(Parts.WinBonusGold);
			_winBonusCpLabel = GetPart<UILabel>(Parts.WinBonusCP);
			_exitButton = GetPart<UIButton>(Parts.ExitButton);
			// The button stays hidden until the coroutine ends, and Update also reads it as the
			// gate for the back key.
			_exitButton.gameObject.SetActive(false);
			Transform bgRoot = transform.FindChild("Background");
			_winBg = bgRoot.FindChild("WinBg").GetComponent<UISprite>();
			_winBg.gameObject.SetActive(false);
			_defeatBg = bgRoot.FindChild("DefeatBg").GetComponent<UISprite>();
			_defeatBg.gameObject.SetActive(false);
			_backGlowBg = bgRoot.FindChild("backGlowBg").GetComponent<UISprite>();
			_backGlowBg.gameObject.SetActive(false);

			GameObject _userInfo = GetPart<GameObject>(Parts.UserInfo);
			Dictionary<int, GameObject> list = UI.GetUIChildList<GameObject>(_userInfo);
			// Children are looked up by playerInfo value. A panel without that child throws
			// KeyNotFoundException.
			_userLeaderPortrait = list [(int)playerInfo.Portrait].GetComponent<UISprite>();
			_userName = list [(int)playerInfo.Name].GetComponent<UILabel>();
			_userResultText = list [(int)playerInfo.Result].GetComponent<UISprite>();
			Util.ATLAS.ChangeImageTextAtlas(_userResultText, "ui_dungeon_image_font_01", AtlasName.img_win);

			GameObject enemyInfo = GetPart<GameObject>(Parts.EnemyInfo);
			list = UI.GetUIChildList<GameObject>(enemyInfo);
			_enemyLeaderPortrait = list[(int)playerInfo.Portrait].GetComponent<UISprite>();
			_enemyName = list[(int)playerInfo.Name].GetComponent<UILabel>();
			_enemyResultText = list[(int)playerInfo.Result].GetComponent<UISprite>();
			Util.ATLAS.ChangeImageTextAtlas(_enemyResultText, "ui_dungeon_image_font_01", AtlasName.img_win);

			_vipIcon = GetPart<GameObject>(Parts.VipIcon);
			_eventIcon = GetPart<GameObject>(Parts.EventIcon);

			UISprite eventIcon = _eventIcon.GetComponent<UISprite>();
			if (eventIcon != null)
			{
				Util.ATLAS.ChangeImageTextAtlas(eventIcon, "ui_dungeon_image_font_01", AtlasName.btn_hot_time);
			}

			// The bonus parts are optional. Each one found is hidden and its label cached; when a
			// part is absent, its label field stays null.
			_bonusGoldObj = GetPart<GameObject>(Parts.BonusGold);
			if (_bonusGoldObj != null)
			{
				_bonusGoldObj.SetActive(false);
				_bonusGoldLabel = _bonusGoldObj.GetComponent<UILabel>();
			}
			_bonusCpObj = GetPart<GameObject>(Parts.BonusCp);
			if (_bonusCpObj != null)
			{
				_bonusCpObj.SetActive(false);
				_bonusCpLabel = _bonusCpObj.GetComponent<UILabel>();
			}
			_bonusLadderObj = GetPart<GameObject>(Parts.BonusLadder);
			if (_bonusLadderObj != null)
			{
				_bonusLadderObj.SetActive(false);
				_bonusLadderLabel = _bonusLadderObj.GetComponent<UILabel>();
			}
		}

		void Update()
		{
			// Back-key handling starts only once the exit button is visible. If no exit button was
			// found at all, the check passes.
			if (_exitButton != null && !_exitButton.gameObject.activeSelf)
			{
				return;
			}

			// Escape is handled only in the Windows and macOS editors and on Android.
			if (Application.platform == RuntimePlatform.WindowsEditor
			    || Application.platform == RuntimePlatform.OSXEditor
				|| Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					// During a repetition battle, the back key shows a notice popup for 3 seconds
					// instead of leaving. The coroutine performs the exit in that mode.
					if( GSingleton<StorageUser>.instance.IsRepetitionBattle )
					{
						InstancePopup.OpenAndSetPopup( "AutoLoopBackKey", true, 3.0f );
						return;
					}

					LeavePvPDungeon();
				}
			}
		}

		private void LeavePvPDungeon()
		{
			// The arena server connection is dropped before the scene change.
			NetSingleton<ArenaNetHandler_Clone>.instance.DisconnectServer();
			GameHandler.dungeonUI.GotoContentsScene();
		}

		private void ReturnBattleRecordListView()
		{
			GameHandler.dungeonUI.GotoContentsScene();
		}

		public override void OpenPopup (bool isOverlapped)
		{
			base.OpenPopup(isOverlapped);

			// The VIP badge shows only for level 1 and above. Its first UILabel child gets "VIP "
			// joined with the level.
			if (1 <= GSingleton<StorageUser>.instance.vipLevel)
			{
				_vipIcon.SetActive(true);
				UI.GetUIChildList<UILabel>(_vipIcon)[0].text = Util.Text.StringFormat("VIP ", GSingleton<StorageUser>.instance.vipLevel.ToString());
			}
			else
			{
				_vipIcon.SetActive(false);
			}

			if (GSingleton<StorageDungeon>.instance.isPvpEvent)
			{
				_eventIcon.SetActive(true);
			}
			else
			{
				_eventIcon.SetActive(false);
			}

			// Each result picks a background, a title sprite and an exit handler. In an arena
			// dungeon, victory and draw leave the PvP dungeon, while defeat opens the purchase
			// help popup. Every other processor type returns through ReturnBattleRecordListView. A
			// draw reuses the win background but has no glow.
			if (ResultState.Victory == GameHandler.data.resultState)
			{
				_winBg.gameObject.SetActive(true);
				_backGlowBg.gameObject.SetActive(true);
				_resultImage.spriteName = AtlasName.img_title_pvp_victory;
				if (DungeonProcessorType.ArenaDungeon == GSingleton<StorageDungeon>.instance.dungeonProcessorType)
				{
					EventDelegate.Add(_exitButton.onClick, new EventDelegate.Callback(LeavePvPDungeon));
				}
				else
				{
					EventDelegate.Add(_exitButton.onClick, new EventDelegate.Callback(ReturnBattleRecordListView));
				}
			}
			else if (ResultState.Defeat == GameHandler.data.resultState)
			{
				_defeatBg.gameObject.SetActive(true);
				_backGlowBg.gameObject.SetActive(false);
				_resultImage.spriteName = AtlasName.img_title_pvp_defeat;
				if (DungeonProcessorType.ArenaDungeon == GSingleton<StorageDungeon>.instance.dungeonProcessorType)
				{
					EventDelegate.Add(_exitButton.onClick, new EventDelegate.Callback(GameHandler.dungeonUI.OpenPurcaseHelpPopupByPvPResultPopup));
				}
				else
				{
					EventDelegate.Add(_exitButton.onClick, new EventDelegate.Callback(ReturnBattleRecordListView));
				}
			}
			else
			{
				if (DungeonProcessorType.ArenaDungeon == GSingleton<StorageDungeon>.instance.dungeonProcessorType)
				{
					EventDelegate.Add(_exitButton.onClick, new EventDelegate.Callback(LeavePvPDungeon));
				}
				else
				{
					EventDelegate.Add(_exitButton.onClick, new EventDelegate.Callback(ReturnBattleRecordListView));
				}
				_winBg.gameObject.SetActive(true);
				_backGlowBg.gameObject.SetActive(false);
				_resultImage.spriteName = AtlasName.img_title_pvp_draw;
			}
				
			// acquireGold and acquireCp include the league win bonus. On victory the bonus is
			// subtracted here, so the base label shows only the match reward. Example: 1200 gold
			// with a 200 bonus is shown as 1000.
			int currentLeagueId = GameHandler.data.currentLeagueId;
			int gainGold = GameHandler.data.acquireGold;
			int gainCp = GameHandler.data.acquireCp;
			// 승리시 보너스 골드, CP는 gainGold에서 제거한다.
			if (ResultState.Victory == GameHandler.data.resultState)//승리
			{
				gainGold -= TableLeague.GetBonusRewardGold(currentLeagueId);
				gainCp -= TableLeague.GetBonusRewardCp(currentLeagueId);
			}
			_gainLadderLabel.text = GameHandler.data.ladderScore.ToString();
			_gainGoldLabel.text = gainGold.ToString();
			_gainCpLabel.text = gainCp.ToString();

			// The league marks use the ids in DirectionFlags. The bonus lookup above uses
			// GameHandler.data.currentLeagueId instead.
			_prevLeagueId = GSingleton<DirectionFlags>.instance.previousLeague;
			_curLeagueId = GSingleton<DirectionFlags>.instance.currentLeague; 

			_leagueIcon_prev.spriteName = TableLeague.GetIconName(_prevLeagueId);
			_leagueIconTier_prev.spriteName = TableLeague.GetIconTierName(_prevLeagueId);
			Util.ATLAS.ChangeImageTextAtlas(_leagueName_prev, AtlasName.Laubched_ImageText_PVP, TableLeague.GetImgLeagueText(_prevLeagueId));

			_leagueIcon_cur.spriteName = TableLeague.GetIconName (_curLeagueId);
			_leagueIconTier_cur.spriteName = TableLeague.GetIconTierName (_curLeagueId);
			Util.ATLAS.ChangeImageTextAtlas(_leagueName_cur, AtlasName.Laubched_ImageText_PVP, TableLeague.GetImgLeagueText(_curLeagueId));

			// Enabled only after both marks have sprites, so the idle clip never runs on empty
			// images.
			_leagueMarkAnimator.enabled = true;
			_leagueMarkAnimator.Play("ani_leagueidle");

			//유저, 적 프로필 정보 세팅
			if( 0 < GSingleton<StorageArena>.instance.playerCreatureList.Count )
			{
				// The leader portrait comes from the first creature in the list. An empty sprite
				// name falls back to "ui_portrait_none". With an empty list, the portrait is left
				// unchanged.
				string portraitAtlasName = TableCreature.GetIngamePotraitAtlasName( GSingleton<StorageArena>.instance.playerCreatureList[0].creature_data_id );
				string portraitSpriteName = TableCreature.GetInGamePortraitName( GSingleton<StorageArena>.instance.playerCreatureList[0].creature_data_id );
				if( string.IsNullOrEmpty( portraitSpriteName ) ) portraitSpriteName = "ui_portrait_none";
				Util.ATLAS.ChangeAtlasWithSprite( _userLeaderPortrait, portraitAtlasName, portraitSpriteName );
			}

			// The nickname is set only when the duel info exists; otherwise the prefab text stays.
			if( null != GSingleton<StorageArena>.instance.duelPlayerInfo )
			{
				_userName.text = GSingleton<StorageArena>.instance.duelPlayerInfo.nickname;
			}
			
			if( ResultState.Victory == GameHandler.data.resultState )
			{
				_userResultText.spriteName = AtlasName.img_win;
			}
			else if( ResultState.Defeat == GameHandler.data.resultState )
			{
				_userResultText.spriteName = AtlasName.img_lose;
			}
			else
			{
				_userResultText.spriteName = AtlasName.img_draw;
			}

			if( 0 < GSingleton<StorageArena>.instance.enemyCreatureList.Count )
			{
				string portraitAtlasName = TableCreature.GetIngamePotraitAtlasName( GSingleton<StorageArena>.instance.enemyCreatureList[0].creature_data_id );
				string portraitSpriteName = TableCreature.GetInGamePortraitName( GSingleton<StorageArena>.instance.enemyCreatureList[0].creature_data_id );
				if( string.IsNullOrEmpty( portraitSpriteName ) ) portraitSpriteName = "ui_portrait_none";
				Util.ATLAS.ChangeAtlasWithSprite( _enemyLeaderPortrait, portraitAtlasName, portraitSpriteName );
			}
			
			if( null != GSingleton<StorageArena>.instance.duelEnemyInfo )
			{
				_enemyName.text = GSingleton<StorageArena>.instance.duelEnemyInfo.nickname;
			}
			
			// The enemy result mirrors the user's: victory gives the enemy "lose", defeat gives it
			// "win", and anything else gives "draw".
			if( ResultState.Victory == GameHandler.data.resultState )
			{
				_enemyResultText.spriteName = AtlasName.img_lose;
			}
			else if( ResultState.Defeat == GameHandler.data.resultState )
			{
				_enemyResultText.spriteName = AtlasName.img_win;
			}
			else
			{
				_enemyResultText.spriteName = AtlasName.img_draw;
			}
		
			StartCoroutine(LeagueDiretionCoroutine());
		}

		/// <summary>
		/// Runs after OpenPopup has set the league ids and bound the exit handler. Total wait
		/// before the exit: 0.1 s, plus 0.5 s if the league changed, plus 2.5 s in a repetition
		/// battle.
		/// </summary>
		private IEnumerator LeagueDiretionCoroutine()
		{
			// A short pause so the popup is on screen before the bonus values change.
			yield return new WaitForSeconds(0.1f);

			int gainGold = GameHandler.data.acquireGold;
			int gainCp = GameHandler.data.acquireCp;

			if( ResultState.Victory == GameHandler.data.resultState )
			{
				int currentLeagueId = GameHandler.data.currentLeagueId;

				int victorySumBonusValue = 0;
				// The bonus labels are filled and shown only when gold, CP and ladder gained sum
				// above zero. Example: 1000 + 50 + 20 = 1070 shows "+bonus" for gold and CP. A sum
				// of 0 leaves the labels untouched.
				victorySumBonusValue = GameHandler.data.acquireGold
					+ GameHandler.data.acquireCp
					+ GameHandler.data.ladderScore;

				if (victorySumBonusValue > 0)
				{
					_winBonusGoldLabel.text = string.Format ("+{0}", TableLeague.GetBonusRewardGold (currentLeagueId).ToString());
					_winBonusCpLabel.text = string.Format ("+{0}", TableLeague.GetBonusRewardCp (currentLeagueId).ToString());
					_winBonusGoldLabel.gameObject.SetActive(true);
					_winBonusCpLabel.gameObject.SetActive(true);
				}
			}
				
			// The labels are rewritten with the full totals from GameHandler.data, without the
			// bonus subtraction made in OpenPopup.
			_gainGoldLabel.text = gainGold.ToString();
			_gainCpLabel.text = gainCp.ToString();

			// With no league change, the exit button is shown at once (except in a repetition
			// battle). The check further down repeats this for all cases.
			if( _curLeagueId == _prevLeagueId )
			{
				if( false == GSingleton<StorageUser>.instance.IsRepetitionBattle )
				{
					_exitButton.gameObject.SetActive (true);
				}
			}
			else if( _curLeagueId > _prevLeagueId )
			{
				// The clip is played first and the new mark shown with it. The 0.5 s wait lets the
				// animation run before the exit button appears.
				_leagueMarkAnimator.Play("ani_leagueup");
				_leagueIcon_cur.enabled = true;
				_leagueIconTier_cur.enabled = true;
				_leagueName_cur.enabled = true;
				yield return new WaitForSeconds(0.5f);
			}
			else if( _curLeagueId < _prevLeagueId )
			{
				_leagueMarkAnimator.Play("ani_leaguedown");
				_leagueIcon_cur.enabled = true;
				_leagueIconTier_cur.enabled = true;
				_leagueName_cur.enabled = true;
				yield return new WaitForSeconds(0.5f);
			}
	
			if( false == GSingleton<StorageUser>.instance.IsRepetitionBattle )
			{
				_exitButton.gameObject.SetActive (true);
			}

			// In a repetition battle the button is never shown. After 2.5 s the dungeon is left as
			// if exit had been pressed.
			if( GSingleton<StorageUser>.instance.IsRepetitionBattle )
			{
				yield return new WaitForSeconds(2.5f);
				LeavePvPDungeon();
			}
		}
	}
}
