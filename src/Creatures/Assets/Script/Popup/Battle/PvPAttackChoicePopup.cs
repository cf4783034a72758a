/*
 * Plays the PvP turn-order reveal: opening starts the intro animation and sound, then schedules
 * the card flip after _delayForCardFlipAnimation seconds. The flip compares the selected side with
 * the player's side to decide which card reads first and which second. It then schedules
 * RunCloseCallback after _delayForGoToDungeon more seconds. SetCardSide has to run before the flip
 * fires, because the flip reads the stored sides. The shared back controller's flag is set on open
 * and cleared only when the close callback step runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class PvPAttackChoicePopup : PopupBase
	{
		private     AudioSource                             _audioSource;
		public      AudioClip                               _choiceAniStartSound;
		public      AudioClip                               _choiceCardFlipSound;
		
		private     Animator                                _attackChoiceAni;
		private     UISprite                                _uiSpritePlayerCard;
		private     UISprite                                _uiSpriteEnemyCard;
		private     UILabel                                 _uiLabelPlayerCard;
		private     UILabel                                 _uiLabelEnemyCard;

        public      EventDelegate.Callback                  _closeCallback;

		private     creatures.Response.DuelSnapshot.CoinSide _selectedSide;
		private     creatures.Response.DuelSnapshot.CoinSide _playerSide;
		private     creatures.Response.DuelSnapshot.CoinSide _enemySide;

		/// <summary>
		/// Seconds from OpenPopup to the card flip; with both delays at 1.5 the close callback runs
		/// 3 seconds after opening.
		/// </summary>
		public float _delayForCardFlipAnimation = 1.5f;
        public float _delayForGoToDungeon = 1.5f;

		enum Parts
		{
			AttackChoice_Ani
		}

		enum CardSprite
		{
			Player,
			Enemy,
		}

		public override void OnInitialize()
		{
			_attackChoiceAni = GetPart<Animator>( Parts.AttackChoice_Ani );
			// The dictionary is keyed by child index, so the Player and Enemy values 0 and 1 pick
			// the first two sprites under the animator, and the prefab's hierarchy order decides
			// which card is which.
			Dictionary<int,UISprite> tmpList = UI.GetUIChildList<UISprite>( _attackChoiceAni.gameObject );
			_uiSpritePlayerCard = tmpList[(int)CardSprite.Player];
			_uiSpriteEnemyCard = tmpList[(int)CardSprite.Enemy];

			Transform tmpTransform = null;
			// The label is optional: if no child of that name exists the label field stays null
			// and the flip skips setting its text.
			tmpTransform = _uiSpritePlayerCard.transform.FindChild("00_Label_01");
			if( tmpTransform != null )
			{
				_uiLabelPlayerCard = tmpTransform.GetComponent<UILabel>();

				// Only for this service nation value is the player card label resized and moved;
				// the enemy card label keeps its prefab layout.
				if( CreaturesConfig.serviceNation == ServiceNations.GODLIKE )
				{
					_uiLabelPlayerCard.SetRect( 0, 0, 70, 100 );
					_uiLabelPlayerCard.transform.localPosition = new Vector3( -10, -40, 0 );

				}
			}

			tmpTransform = _uiSpriteEnemyCard.transform.FindChild("00_Label_01");
			if( tmpTransform != null )
			{
				_uiLabelEnemyCard = tmpTransform.GetComponent<UILabel>();
			}

			// May be null; both sound calls check it before playing.
			_audioSource = this.transform.GetComponent<AudioSource>();
		}

		public override void OpenPopup( bool isIndependent )
		{
			base.OpenPopup( isIndependent );

            ContentsViewBase._backController.isNaverBackKey = true;

			_attackChoiceAni.Play("ani_pvp_attack_choice_01");
			if( _audioSource != null )
			{
                Util.SOUND.PlaySound( _audioSource, _choiceAniStartSound, true );
			}

			// Invoke binds by method name string, so renaming PlayCardFlipAnimation would stop the
			// flip and everything after it without a compile error.
			Invoke( "PlayCardFlipAnimation", _delayForCardFlipAnimation );
		}

		public void SetCardSide( creatures.Response.DuelSnapshot.CoinSide selectedSide, creatures.Response.DuelSnapshot.CoinSide playerSide,
							  	 creatures.Response.DuelSnapshot.CoinSide enemySide )
		{
			_selectedSide = selectedSide;
			_playerSide = playerSide;
			_enemySide = enemySide;
		}

		private void PlayCardFlipAnimation()
		{
			// The player goes first only when the selected side equals the player's side; any
			// other value puts the enemy first.
			if( _selectedSide == _playerSide )
			{
				if( _uiSpritePlayerCard != null )
				{
					_uiSpritePlayerCard.spriteName = "pvp_attackchoice_1st";
				}
				if( _uiSpriteEnemyCard )
				{
					_uiSpriteEnemyCard.spriteName = "pvp_attackchoice_2nd";
				}

				if( _uiLabelPlayerCard != null )
				{
					_uiLabelPlayerCard.text = Localization.Get( "TurnFirst" );
				}
				if( _uiLabelEnemyCard != null )
				{
					_uiLabelEnemyCard.text = Localization.Get( "TurnAfter" );
				}
			}
			else
			{
				if( _uiSpritePlayerCard != null )
				{
					_uiSpritePlayerCard.spriteName = "pvp_attackchoice_2nd";
				}
				if( _uiSpriteEnemyCard )
				{
					_uiSpriteEnemyCard.spriteName = "pvp_attackchoice_1st";
				}

				if( _uiLabelPlayerCard != null )
				{
					_uiLabelPlayerCard.text = Localization.Get( "TurnAfter" );
				}
				if( _uiLabelEnemyCard != null )
				{
					_uiLabelEnemyCard.text = Localization.Get( "TurnFirst" );
				}
			}

			if( _attackChoiceAni != null )
			{
				_attackChoiceAni.Play( "ani_pvp_attack_choice_p" );

				if( _audioSource != null )
				{
					Util.SOUND.PlaySound( _audioSource, _choiceCardFlipSound, true );
				}
			}

			// Scheduled even when the animator is null, so the close callback still runs.
			Invoke( "RunCloseCallback", _delayForGoToDungeon );
		}

		private void RunCloseCallback()
		{
            ContentsViewBase._backController.isNaverBackKey = false;

			if( _closeCallback != null )
			{
				_closeCallback.Invoke();
				// Cleared after one run, so each opening needs the caller to assign the callback
				// again.
				_closeCallback = null;
			}
		}
	}
}
