/*
 * Runs the in-dungeon pause menu. OnInitialize looks up the buttons and sound toggles once, wires
 * their clicks, and sets each ON/OFF toggle pair from the stored sound options. OpenPopup and
 * ClosePopup bracket the time the menu is shown: a tile selection is parked in
 * CombatState.OpenPopup and restored on close, tutorial hints are hidden meanwhile, and options
 * are saved on close outside the tutorial. The give-up button goes through a confirmation popup
 * whose confirm action is GiveUp, which runs the callback the owner assigned to giveUpFunc. On
 * battlefields, FixedUpdate keeps the give-up button enabled while the current team is the player
 * team and disabled otherwise, tracking turns through _pvpCurrentTeam.
 */
using UnityEngine;

namespace Creatures
{
	public class DungeonMenuPopup : PopupBase
	{
		CombatState _combatStateOnMenuOpen = CombatState.None;
		/// <summary>
		/// Team whose turn was last seen on a battlefield; FixedUpdate compares against it so the
		/// button is only touched when the turn changes.
		/// </summary>
		private TeamEnum _pvpCurrentTeam = TeamEnum.None;


		/// <summary>
		/// Part ids passed to GetPart; numbering starts at 1, and each sound option is a pair of ON
		/// and OFF toggles.
		/// </summary>
		public enum Parts
		{
			EffectSoundLevel_ON = 1,
			EffectSoundLevel_OFF,

			BackgroundSoundLevel_ON,
			BackgroundSoundLevel_OFF,

			GiveUpButton,
			ReturnGameButton,
			
			DungeonHelpButton,
		}
		
		UIToggle _sfxSoundToggle_ON;
		UIToggle _sfxSoundToggle_OFF;
		UIToggle _bgmSoundToggle_ON;
		UIToggle _bgmSoundToggle_OFF;

		UIButton _btnGiveup;

		/// <summary>
		/// Assigned by the owning screen; GiveUp and OpenDungeonHelp call these only when non-null,
		/// so leaving them unset makes the buttons do nothing beyond their own steps.
		/// </summary>
		EventDelegate.Callback _giveUpFunc;
		EventDelegate.Callback _dungeonHelpFunc;

		/// <summary>
		/// False until the first onChange callback after wiring; that first callback is consumed
		/// without changing the stored option, and later callbacks flip it.
		/// </summary>
		bool _isInitializeSfxToggle     = false;
		bool _isInitializeBgmToggle     = false;

		public EventDelegate.Callback giveUpFunc
		{
			get{ return _giveUpFunc; }
			set{ _giveUpFunc = value; }
		}

		public EventDelegate.Callback dungeonHelpFunc
		{
			get{ return _dungeonHelpFunc; }
			set{ _dungeonHelpFunc = value; }
		}

		#region Initialize

		public override void OnInitialize()
		{
			_btnGiveup = GetPart<UIButton>(Parts.GiveUpButton);

			// In the tutorial dungeon the give-up button is disabled and never gets a click
			// handler, so re-enabling it later still cannot open the confirmation.
			if(GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon)
			{
				_btnGiveup.enabled = false;
				_btnGiveup.state = UIButtonColor.State.Disabled;
			}
			else
			{
				EventDelegate.Add(_btnGiveup.onClick, OnQuestionPopup);
			}

			EventDelegate.Add(GetPart<UIButton>(Parts.ReturnGameButton).onClick, ClosePopup);
			EventDelegate.Add(GetPart<UIButton>(Parts.DungeonHelpButton).onClick, OpenDungeonHelp);

			_sfxSoundToggle_ON          = GetPart<UIToggle>(Parts.EffectSoundLevel_ON);
			EventDelegate.Add(_sfxSoundToggle_ON.onChange, OnSfxSoundToggle);
			
			_sfxSoundToggle_OFF         = GetPart<UIToggle>(Parts.EffectSoundLevel_OFF);
			EventDelegate.Add(_sfxSoundToggle_ON.onChange, OnSfxSoundToggle);
			
			_bgmSoundToggle_ON          = GetPart<UIToggle>(Parts.BackgroundSoundLevel_ON);
			EventDelegate.Add(_bgmSoundToggle_ON.onChange, OnBgmSoundToggle);

			_bgmSoundToggle_OFF         = GetPart<UIToggle>(Parts.BackgroundSoundLevel_OFF);
			EventDelegate.Add(_bgmSoundToggle_ON.onChange, OnBgmSoundToggle);

			// startsActive only sets the state each toggle starts in; the stored options change
			// only through the toggle handlers below.
			if(GSingleton<StorageGameOption>.instance.stateSfx == GameOptionState.ON )
			{
				_sfxSoundToggle_ON.startsActive     = true;
				_sfxSoundToggle_OFF.startsActive    = false;
			}
			else
			{
				_sfxSoundToggle_ON.startsActive     = false;
				_sfxSoundToggle_OFF.startsActive    = true;
			}

			if(GSingleton<StorageGameOption>.instance.stateBgm == GameOptionState.ON )
			{
				_bgmSoundToggle_ON.startsActive     = true;
				_bgmSoundToggle_OFF.startsActive    = false;
			}
			else
			{
				_bgmSoundToggle_ON.startsActive     = false;
				_bgmSoundToggle_OFF.startsActive    = true;
			}

		}


		#endregion

		/// <summary>
		/// Opens the shared system popup with battle or dungeon wording picked by region type; both
		/// paths register GiveUp as the confirm action.
		/// </summary>
		public void OnQuestionPopup()
		{			
			GlobalSystemPopup.OpenPopup(true);

			if(GameHandler.data.regionType == RegionType.BattleField)
			{
				GlobalSystemPopup.SetPopup("Title_GiveupBattle", "Cont_GiveupBattle", true);
				GlobalSystemPopup.SetConfirmationFunc(GiveUp);
			}
			else
			{
				GlobalSystemPopup.SetPopup("Title_GiveupDungeon", "Cont_GiveupDungeon", true);
				GlobalSystemPopup.SetConfirmationFunc(GiveUp);
			}
		}

		#region open & close

		public override void OpenPopup(bool isIndependent)
		{
			// Replays never show the menu: returning before base.OpenPopup leaves combat state and
			// tutorial hints untouched.
			if(GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ReplayDungeon)
				return;

			base.OpenPopup(isIndependent);

			// 선택 중인 타일 일시 중단
			if (GameHandler.data.combatState == CombatState.SelectTile)
			{
				// Only SelectTile is parked; ClosePopup restores SelectTile only from OpenPopup,
				// so other combat states pass through unchanged.
				GameHandler.data.combatState = CombatState.OpenPopup;		
			}

			
			if(GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon)
			{
				if(MonoSingleton<TutorialHandler>.instance.IsOpenTutorialArrow() == true)
				{
					MonoSingleton<TutorialHandler>.instance.tutorialArrowAlpha.ShowArrowTemp(false);
				}

				if (MonoSingleton<TutorialHandler>.instance.tutorialFingerAnimation.isPlaying == true)
				{
					MonoSingleton<TutorialHandler>.instance.tutorialFingerAnimation.ShowFingerTemp(false);
				}
			}

			// Repeat battles lock give-up; on a battlefield the team check below runs afterwards
			// and sets the button again.
			if(GSingleton<StorageUser>.instance.IsRepetitionBattle == true && _btnGiveup != null)
			{
				_btnGiveup.enabled = false;
				_btnGiveup.state = UIButtonColor.State.Disabled;
			}

			if(GameHandler.data.regionType == RegionType.BattleField)
			{
				// Records the team on turn so FixedUpdate reacts only to later turn changes.
				_pvpCurrentTeam = GameHandler.data.currentTeam;

				if(GameHandler.data.currentTeam != GameHandler.data.playerTeam)
				{
					_btnGiveup.enabled = false;
					_btnGiveup.state = UIButtonColor.State.Disabled;
				}
				else
				{
					_btnGiveup.enabled = true;
					_btnGiveup.state = UIButtonColor.State.Normal;
				}
			}


		}
		
		/// <summary>
		/// Lets the owner enable or disable give-up from outside; calls made before OnInitialize,
		/// while the button is null, are ignored.
		/// </summary>
		public void SetEnableGiveupButton(bool isEnable)
		{
			if(_btnGiveup != null)
			{
				_btnGiveup.enabled = isEnable;

				if(isEnable == true)
				{
					_btnGiveup.state = UIButtonColor.State.Normal;
				}
				else
				{
					_btnGiveup.state = UIButtonColor.State.Disabled;
				}
			}
		}


		public override void ClosePopup()
		{
			// Outside the tutorial the sound options changed by the toggles are saved here; in the
			// tutorial they are not saved.
			if(GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.TutorialDungeon)
			{
				GSingleton<StorageGameOption>.instance.Save();
			}

			base.ClosePopup();

			// 타일이 선택 중단 상태였다면 선택 상태로 돌린다.
			if (GameHandler.data.combatState == CombatState.OpenPopup)
			{
				GameHandler.data.combatState = CombatState.SelectTile;
			}

			_combatStateOnMenuOpen = CombatState.None;

			if(GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon)
			{
				if(MonoSingleton<TutorialHandler>.instance.IsOpenTutorialArrow() == true)
				{
					MonoSingleton<TutorialHandler>.instance.tutorialArrowAlpha.ShowArrowTemp(true);
				}

				if (MonoSingleton<TutorialHandler>.instance.tutorialFingerAnimation.isPlaying == true)
				{
					MonoSingleton<TutorialHandler>.instance.tutorialFingerAnimation.ShowFingerTemp(true);
				}
			}

			// The dungeon is unpaused on close except on battlefields and in the challenge arena.
			if(GameHandler.data.regionType != RegionType.BattleField && GameHandler.data.regionType != RegionType.ChallengeArena)
			{
				GameHandler.dungeonUI.UnPauseGame();
			}
		}
		#endregion

		/// <summary>
		/// Polled every physics step, but acts only when the battlefield turn differs from
		/// _pvpCurrentTeam. When the turn passes away from the player, the button is disabled and
		/// any open system popup, such as a pending give-up confirmation, is closed so it cannot be
		/// confirmed out of turn.
		/// </summary>
		void FixedUpdate()
		{
			if(GameHandler.data.regionType == RegionType.BattleField && _pvpCurrentTeam != GameHandler.data.currentTeam)
			{
				if(GameHandler.data.currentTeam != GameHandler.data.playerTeam)
				{
					_btnGiveup.enabled = false;
					_btnGiveup.state = UIButtonColor.State.Disabled;

					if(GlobalSystemPopup.popup.isOpen == true)
					{
						GlobalSystemPopup.ClosePopup();
					}
				}
				else
				{
					_btnGiveup.enabled = true;
					_btnGiveup.state = UIButtonColor.State.Normal;
				}

				_pvpCurrentTeam = GameHandler.data.currentTeam;
			}
		}

		/// <summary>
		/// Confirm action of the give-up popup: runs the owner's callback, then clears
		/// isPlayerAIMode.
		/// </summary>
		void GiveUp()
		{
			if( _giveUpFunc != null)
			{
				_giveUpFunc();
			}

			GameHandler.data.isPlayerAIMode = false;
		}

		void OpenDungeonHelp()
		{
			if(_dungeonHelpFunc != null)
			{
				_dungeonHelpFunc();
			}
		}

		/// <summary>
		/// Flips stateSfx between ON and OFF whichever toggle raised the event; the new value is
		/// saved by ClosePopup.
		/// </summary>
		void OnSfxSoundToggle()
		{
			if (_isInitializeSfxToggle == false)
			{
				_isInitializeSfxToggle = true;
				return;
			}

			if(GSingleton<StorageGameOption>.instance.stateSfx == GameOptionState.ON)
			{
				GSingleton<StorageGameOption>.instance.stateSfx = GameOptionState.OFF;
			}
			else
			{
				GSingleton<StorageGameOption>.instance.stateSfx = GameOptionState.ON;
			}
		}

		/// <summary>
		/// Same flip for stateBgm, with its own first-call flag.
		/// </summary>
		void OnBgmSoundToggle()
		{
			if (_isInitializeBgmToggle == false)
			{
				_isInitializeBgmToggle = true;
				return;
			}

			if(GSingleton<StorageGameOption>.instance.stateBgm == GameOptionState.ON)
			{
				GSingleton<StorageGameOption>.instance.stateBgm = GameOptionState.OFF;				
			}
			else
			{
				GSingleton<StorageGameOption>.instance.stateBgm = GameOptionState.ON;
			}
		}



	}
}
