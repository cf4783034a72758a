/*
 * Runs a two-mode prize wheel popup. The basic wheel fills its wedges from a shop item's drop-rate
 * table. The special wheel takes its wedges, point-exchange reward and time limit from a server
 * response. OnInitialize caches child widgets by the integer keys of the enums below and wires the
 * buttons, while SetPopup and UpdatePopup decide which wheel is shown. A spin begins when a
 * purchase or network response reaches ResponseBuyRoulette, which locks the UI and arms the
 * per-frame state; Update then runs three phases in order (fixed spin, correction, slowdown), and
 * the last phase unlocks the UI, grants the stored reward and requests fresh special-wheel info
 * for UpdatePopup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using creatures;
using NorreNor;

namespace Creatures
{
	/// <summary>
	/// Popup component whose spin fields are armed by ResponseBuyRoulette and then consumed, frame
	/// by frame, by the three phase methods called from Update.
	/// </summary>
	public class BonusRoulettePopup : PopupBase
{
		/// <summary>
		/// Number of wedges on either wheel; it sizes the per-wedge arrays, and _angle's 36 degrees
		/// is 360 divided by this count.
		/// </summary>
		private const int ROULETTE_PIECE_COUNT = 10;
		private enum Parts
		{
			BasicRouletteGroup,                      // 基本ルーレットグループ
			SpecialRouletteGroup,                    // 特別ルーレットグループ
			BasicRouletteButton,                     // 基本ルーレット変更ボタン
			SpecialRouletteButton,                   // 特別ルーレット変更ボタン
			SelectRouletteButtonSprite,               // 選択中のボタンのスプライト
		}

		/// <summary>
		/// Keys into the dictionary that UI.GetUIChildList returns for each wheel group;
		/// BackgroundAnimator is pinned to 7, so key 6 is never read and SpecialRewardGroup becomes
		/// 8.
		/// </summary>
		private enum CommonChildParts
		{
			TitleLabel,                              // タイトルラベル
			TurnTableGroup,                          // ルーレットグループ
			FreeStartButton,                         // 無料回転ボタン
			StartButton,                             // 回す
			FirstContentsLabel,                      // （無料の場合）とあと１回(メイン)ラベル     ／（特別の場合）有効期間(メイン)ラベル
			SecondContentsLabel,                     // （無料の場合）とあと１回(サブ)ラベル		 ／（特別の場合）有効期間(サブ)ラベル
			BackgroundAnimator = 7,                  // ルーレットの背景アニメータ
			SpecialRewardGroup,                      // 特別ルーレットの報酬グループ
		}

		/// <summary>
		/// Keys looked up inside each wedge's own child list rather than the group's list, starting
		/// at 10.
		/// </summary>
		private enum TurnTableChildParts
		{
			Value = 10,
			Background = 11,
			SpecialPoint = 12,
		}

		private enum SpecialRewardChildParts
		{
			SpecialPoint,                            // 交換所持ポイント
			SpecialPointProgressBar,                 // ポイントプログレスバー
			TimeLeftLabel,                           // 制限日数ラベル
			RewardButton,                            // 報酬ボタン
			RewardCreatureInfoButton,                // 報酬クリーチャーの情報ボタン
			RewardButtonBackground,                  // 報酬ボタンの背景
		}

		private enum SpecialRewardButtonChildParts
		{
			PortraitPosition,           			 // ポートレート生成位置
			GetRewardEffect,            			 // 交換可能演出
		}

		private enum RouletteType
		{
			BasicRoulette,                          // 基本ルーレット
			SpecialRoulette,                        // 特別ルーレット
		}

		public AudioClip _roulettePlaySound;         // 効果音：ルーレット回転中

		private AudioSource _p_audio;                // AudioSource

		private GameObject         _basicRouletteGroup;             // 基本ルーレットグループ
		private GameObject         _specialRouletteGroup;           // 特別ルーレットグループ
		private UIButton           _changeBasicRouletteButton;      // 基本ルーレット変更ボタン
		private UIButton           _changeSpecialRouletteButton;    // 特別ルーレット変更ボタン
		private GameObject         _selectRouletteButtonSprite;     // 選択中のボタンのスプライト

		private GameObject         _basicTurnTableGroup;            // 基本ルーレットの回転部分
		private UILabel            _basicTitleLabel;                // 基本ルーレットのタイトルラベル
		private UIButton           _basicFreeStartButton;           // 無料回転ボタン
		private UIButton           _basicStartButton;               // 有料回転ボタン
		private GameObject         _basicFreeContents;              // 無料枠
		private Animator           _basicBackgroundAnimator;        // 基本ルーレットの背景アニメータ

		private GameObject         _specialTurnTableGroup;          // 特別ルーレットの回転部分
		private UILabel            _specialTitleLabel;              // 特別ルーレットのタイトルラベル
		private UIButton           _specialFreeStartButton;         // 無料回転ボタン
		private UIButton           _specialStartButton;             // 有料回転ボタン
		private UILabel            _specialFirstContentsLabel;      // （無料の場合）とあと１回(メイン)ラベル     ／（特別の場合）有効期間(メイン)ラベル
		private UILabel            _specialSecondContentsLabel;     // （無料の場合）とあと１回(サブ)ラベル		 ／（特別の場合）有効期間(サブ)ラベル
		private Animator           _specialBackgroundAnimator;      // 特別ルーレットの背景アニメータ

		private GameObject         _specialRewardGroup;             // 特別ルーレットの報酬グループ
		private UILabel            _specialRewardPointLabel;        // 交換所持ポイント
		private UISprite           _specialRewardPointProgressBar;  // ポイントプログレスバー
		private UILabel            _specialRewardTimeLeftLabel;     // 制限日数ラベル
		private UIButton           _specialRewardButton;            // 報酬ボタン
		private UIButton           _specialRewardInfoButton;        // 報酬クリーチャーの情報ボタン
		private UISprite           _specialRewardButtonBackground;  // 報酬ボタンの背景
		private GameObject		   _specialRewardPortraitPosition;	// ポートレート生成位置
		private GameObject		   _specialRewardGetEffect;			// 交換可能演出
		private IconPortrait       _specialRewardCreaturePortrait;  // 報酬クリーチャーのポートレート
		private ItemPortrait       _specialRewardItemPortrait;      // 報酬アイテムのポートレート

		/// <summary>
		/// Filled in OnInitialize in the order the turntable's children are enumerated, so index i
		/// is wedge i, the same index the server's reward number selects.
		/// </summary>
		private UILabel[]          _basicRewardValueArray = new UILabel[ROULETTE_PIECE_COUNT];          // 基本ルーレットの報酬量
		private GameObject[]       _basicBackgroundArray = new GameObject[ROULETTE_PIECE_COUNT];        // 基本ルーレットの背景
		private UILabel[]          _specialRewardValueArray = new UILabel[ROULETTE_PIECE_COUNT];        // 特別ルーレットの報酬量
		private GameObject[]       _specialBackgroundArray = new GameObject[ROULETTE_PIECE_COUNT];      // 特別ルーレットの背景
		private UILabel[]          _specialPointArray = new UILabel[ROULETTE_PIECE_COUNT];              // 特別ルーレットポイント表示
		/// <summary>
		/// Stays -1 until a special wheel response arrives; OpenCreatureInfoPopup treats any value
		/// of 0 or less as nothing loaded.
		/// </summary>
		private int                _specialRouletteIndex = -1;                   // 特別ルーレット交換ポイント抽選No
		private int                _specialRoulettePoint = -1;                   // 特別ルーレットポイント
		/// <summary>
		/// Full bar width captured in OnInitialize; the point progress scales this value to set the
		/// bar's current width.
		/// </summary>
		private int                _pointProgressBarMaxSize = -1;                // ポイントプログレスバーの最大値

		private RouletteType         _rouletteType;                              // ルーレット抽選種類
		private bool           _isSpecialRoulette = false;                       // 特別ルーレット表示フラグ
		private bool           _isRetrySpecialRoulette = false;                  // 無料回転フラグ
		/// <summary>
		/// Degrees per wedge; wedge n sits at n * 36 degrees, so reward number 3 targets 108.
		/// </summary>
		private float          _angle = 36f;                                     // ピース分の角度
		/// <summary>
		/// Spin result held from ResponseBuyRoulette until ReductionRotation grants it, after which
		/// it is set back to null.
		/// </summary>
		private Response       _responseMSG = null;                              // ルーレットの抽選報酬

		private bool _isRoulette = false;
		private RouletteType _isRouletteType;
		/// <summary>
		/// Phase flags polled by Update; each phase clears its own flag and sets the flag of the
		/// next phase.
		/// </summary>
		private bool _isFixedRotation = false;
		private bool _isCorrectionRotation = false;
		private bool _isReductionRotation = false;
		private int _targetIndex = -1;
		private float _targetAngle = 0.0f;
		/// <summary>
		/// Frame counter shared by the fixed and correction phases; each resets it to 0 when
		/// handing off to the next phase.
		/// </summary>
		private int _rotationCount = 0;
		/// <summary>
		/// Degrees rotated per frame at full speed, for example 12 at 60 fps.
		/// </summary>
		private float _criteriaAngle = 0.0f;
		private Vector3 _rotateVec = Vector3.zero;
		private float _correctionAngle = 0.0f;
		/// <summary>
		/// Amount the per-frame step shrinks each frame during the slowdown phase.
		/// </summary>
		private float _reductionAngel = 0.0f;
		private int _reductionRotationCount = 0;
		private float _leafAnimationSpeed = 5.0f;
		private float _reductionSpeed = 0.0f;
		private GameObject _rotaryPlate = null;
		private Animator _leafAnimator = null;

		private List<ParentPortraitUI> _basicParentPortraitUI = new List<ParentPortraitUI>();
		private List<ParentPortraitUI> _specialParentPortraitUI = new List<ParentPortraitUI>();

		/// <summary>
		/// Set by ApplyRouletteReward for creature and creature-item rewards and read by
		/// OpenCreaturePopupForPortraitPopup.
		/// </summary>
		private int _rewardTableIndex = -1;		// 表示ポートレートが保持しているテーブルインデックス

		public BonusRoulettePopup()
		{
		}

		/// <summary>
		/// Caches every widget the popup touches and wires the button handlers; the other methods
		/// dereference these fields without null checks, so this has to run before SetPopup or any
		/// button press.
		/// </summary>
		public override void OnInitialize()
		{
			_p_audio = transform.GetComponent<AudioSource>();

			_basicRouletteGroup = GetPart<GameObject>( Parts.BasicRouletteGroup );
			_specialRouletteGroup = GetPart<GameObject>( Parts.SpecialRouletteGroup );
			_changeBasicRouletteButton = GetPart<UIButton>( Parts.BasicRouletteButton );
			// Both basic start buttons call StartBasicRoulette, which itself decides between the
			// free and paid path.
			EventDelegate.Add( _changeBasicRouletteButton.onClick, OpenBasicRoulette );
			_changeSpecialRouletteButton = GetPart<UIButton>( Parts.SpecialRouletteButton );
			EventDelegate.Add( _changeSpecialRouletteButton.onClick, OpenSpecialRoulette );
			_selectRouletteButtonSprite = GetPart<UnityEngine.GameObject>( Parts.SelectRouletteButtonSprite );

			Dictionary<int, GameObject> childList = UI.GetUIChildList<GameObject>( _basicRouletteGroup );
			_basicTitleLabel = childList[ (int)CommonChildParts.TitleLabel ].GetComponent<UILabel>();
			_basicTurnTableGroup = childList[ (int)CommonChildParts.TurnTableGroup ];
			_basicFreeStartButton = childList[ (int)CommonChildParts.FreeStartButton ].GetComponent<UIButton>();
			EventDelegate.Add( _basicFreeStartButton.onClick, StartBasicRoulette );
			_basicStartButton = childList[ (int)CommonChildParts.StartButton ].GetComponent<UIButton>();
			EventDelegate.Add( _basicStartButton.onClick, StartBasicRoulette );
			_basicFreeContents = childList[ (int)CommonChildParts.SecondContentsLabel ];
			_basicBackgroundAnimator = childList[ (int)CommonChildParts.BackgroundAnimator ].GetComponent<Animator>();

			// 回転ボタンに繋がっているアイテムタイプ情報をセットする
			UI.GetUIChildList<UISprite>(_basicStartButton.gameObject)[0].spriteName = Util.GameContents.GetItemTypeSpriteName(TableShop.GetBuyCostType(TableInitCost.GetUseRouletteGem(1)), -1);
			// The cost label is built from "x" and the shop amount of the paid spin's cost entry;
			// the sprite set just above shows that entry's currency type.
			UI.GetUIChildList<UILabel>(_basicStartButton.gameObject)[1].text = Util.Text.StringFormat("x", TableShop.GetBuyCostAmount(TableInitCost.GetUseRouletteGem(1)).ToString());

			childList = UI.GetUIChildList<GameObject>( _specialRouletteGroup );
			_specialTitleLabel = childList[ (int)CommonChildParts.TitleLabel ].GetComponent<UILabel>();
			_specialTurnTableGroup = childList[ (int)CommonChildParts.TurnTableGroup ];
			_specialFreeStartButton = childList[ (int)CommonChildParts.FreeStartButton ].GetComponent<UIButton>();
			// Special free and paid buttons both pass through OpenSpecialRouletteCheckPopup, which
			// may skip or show a confirmation.
			EventDelegate.Add( _specialFreeStartButton.onClick, OpenSpecialRouletteCheckPopup );
			_specialStartButton = childList[ (int)CommonChildParts.StartButton ].GetComponent<UIButton>();
			EventDelegate.Add( _specialStartButton.onClick, OpenSpecialRouletteCheckPopup );
			_specialFirstContentsLabel = childList[ (int)CommonChildParts.FirstContentsLabel ].GetComponent<UILabel>();
			_specialSecondContentsLabel = childList[ (int)CommonChildParts.SecondContentsLabel ].GetComponent<UILabel>();
			_specialBackgroundAnimator = childList[ (int)CommonChildParts.BackgroundAnimator ].GetComponent<Animator>();
			_specialRewardGroup = childList[ (int)CommonChildParts.SpecialRewardGroup ];

			// 回転ボタンに繋がっているアイテムタイプ情報をセットする
			UI.GetUIChildList<UISprite>(_specialStartButton.gameObject)[0].spriteName = Util.GameContents.GetItemTypeSpriteName(TableShop.GetBuyCostType(TableInitCost.GetUseSpecialRouletteGem(1)), -1);
			UI.GetUIChildList<UILabel>(_specialStartButton.gameObject)[1].text = Util.Text.StringFormat("x", TableShop.GetBuyCostAmount(TableInitCost.GetUseSpecialRouletteGem(1)).ToString());
			
			// ルーレットの回転部分に繋がっている複数のGameObjectを取得する（報酬分）
			childList = UI.GetUIChildList<GameObject>( _basicTurnTableGroup );
			// Cleared so that running initialization again does not append a second set of wedge
			// wrappers.
			_basicParentPortraitUI.Clear();

			// One wrapper per turntable child in dictionary enumeration order; more than
			// ROULETTE_PIECE_COUNT children would overrun the fixed-size arrays filled below.
			foreach(GameObject g in childList.Values)
			{
				_basicParentPortraitUI.Add(new ParentPortraitUI(g));
			}

			for(int i = 0; i < _basicParentPortraitUI.Count; i++)
			{
				_basicRewardValueArray[i] = UI.GetUIChildList<UILabel>(_basicParentPortraitUI[i]._parent)[(int)TurnTableChildParts.Value];
				_basicBackgroundArray[i] = UI.GetUIChildList<GameObject>(_basicParentPortraitUI[i]._parent)[(int)TurnTableChildParts.Background];
			}
			
			// ルーレットの回転部分の複数のGameObjectを取得する（報酬分）
			childList = UI.GetUIChildList<GameObject>( _specialTurnTableGroup );
			_specialParentPortraitUI.Clear();

			foreach(GameObject g in childList.Values)
			{
				_specialParentPortraitUI.Add(new ParentPortraitUI(g));
			}

			for(int i = 0; i < _specialParentPortraitUI.Count; i++)
			{
				_specialRewardValueArray[i] = UI.GetUIChildList<UILabel>(_specialParentPortraitUI[i]._parent)[(int)TurnTableChildParts.Value];
				_specialBackgroundArray[i] = UI.GetUIChildList<GameObject>(_specialParentPortraitUI[i]._parent)[(int)TurnTableChildParts.Background];
				// Only special wedges carry a point label, so the basic loop has no counterpart to
				// this array.
				_specialPointArray[i] = UI.GetUIChildList<UILabel>(_specialParentPortraitUI[i]._parent)[(int)TurnTableChildParts.SpecialPoint];
			}

			// 特別ルーレットの報酬部分を設定する
			childList = UI.GetUIChildList<GameObject>(_specialRewardGroup);
			_specialRewardPointLabel = childList[(int)SpecialRewardChildParts.SpecialPoint].GetComponent<UILabel>();
			_specialRewardPointProgressBar = childList[(int)SpecialRewardChildParts.SpecialPointProgressBar].GetComponent<UISprite>();
			_specialRewardTimeLeftLabel = childList[(int)SpecialRewardChildParts.TimeLeftLabel].GetComponent<UILabel>();
			_specialRewardButton = childList[(int)SpecialRewardChildParts.RewardButton].GetComponent<UIButton>();
			EventDelegate.Add(_specialRewardButton.onClick, GetSpecialPointReward);
			_specialRewardInfoButton = childList[(int)SpecialRewardChildParts.RewardCreatureInfoButton].GetComponent<UIButton>();
			EventDelegate.Add(_specialRewardInfoButton.onClick, OpenCreatureInfoPopup);
			_specialRewardButtonBackground = childList[(int)SpecialRewardChildParts.RewardButtonBackground].GetComponent<UISprite>();
			_specialRewardPortraitPosition = UI.GetUIChildList<GameObject>(_specialRewardButton.gameObject)[(int)SpecialRewardButtonChildParts.PortraitPosition];
			_specialRewardGetEffect = UI.GetUIChildList<GameObject>(_specialRewardButton.gameObject)[(int)SpecialRewardButtonChildParts.GetRewardEffect];
			
			// 報酬ポートレートの作成
			_specialRewardCreaturePortrait = ResourceLoader.CreatePrefab("UI","Portrait.prefab", _specialRewardPortraitPosition.transform).GetComponent<IconPortrait>();
			// Both reward portraits start hidden; SetSpecialRoulette shows the one matching the
			// reward row's type.
			if(_specialRewardCreaturePortrait != null)
			{
				_specialRewardCreaturePortrait.gameObject.SetActive(false);
			}
			_specialRewardItemPortrait = ResourceLoader.CreatePrefab("UI", "ItemPortrait.prefab", _specialRewardPortraitPosition.transform).GetComponent<ItemPortrait>();
			if(_specialRewardItemPortrait != null)
			{
				_specialRewardItemPortrait.gameObject.SetActive(false);
			}

			// プログレスバーの最大サイズを保持しておく
			_pointProgressBarMaxSize = _specialRewardPointProgressBar.width;
		}

		/// <summary>
		/// Only forwards to the base class; the wheel content is filled later by SetPopup.
		/// </summary>
		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);
		}

		// 画面の更新
		public void SetPopup(creatures.Response msg)
		{
			// The special wheel is selectable only with a response whose remaining time is
			// positive; otherwise the mode is forced back to basic, so a null msg never reaches
			// SetSpecialRoulette.
			if(msg == null ||
				0 >= msg.special_roulette_remain_time)
			{
				_isSpecialRoulette = false;
				_changeSpecialRouletteButton.isEnabled = false;
				_rouletteType = RouletteType.BasicRoulette;
			}
			else
			{
				_isSpecialRoulette = true;
				_changeSpecialRouletteButton.isEnabled = true;
			}

			// When the special wheel is available but basic is the selected mode, the basic wheel
			// is rebuilt from local tables and msg is not used.
			if(_rouletteType == RouletteType.BasicRoulette)
			{
				SetBasicRoulette();
			}
			else
			{
				SetSpecialRoulette(msg);
			}
		}

		/// <summary>
		/// Same mode check as SetPopup, but the update variants refresh only tabs, buttons, labels
		/// and points without rebuilding wedges; this is the callback for the info request sent
		/// after a spin.
		/// </summary>
		private void UpdatePopup(creatures.Response msg)
		{
			// 特別ルーレットが遊べるか判定
			if(msg == null ||
				0 >= msg.special_roulette_remain_time)
			{
				_isSpecialRoulette = false;
				_changeSpecialRouletteButton.isEnabled = false;
				_rouletteType = RouletteType.BasicRoulette;
			}
			else
			{
				_isSpecialRoulette = true;
				_changeSpecialRouletteButton.isEnabled = true;
			}

			if( _rouletteType == RouletteType.BasicRoulette)
			{
				UpdateBasicRoulette();
			}
			else
			{
				UpdateSpecialRoulette(msg);
			}
		}

		/// <summary>
		/// The phases are checked in order within one frame, so when a phase sets the next phase's
		/// flag, the next phase also runs in that same frame.
		/// </summary>
		void Update()
		{
			if(_isFixedRotation)
			{
				FixedRotation();
			}

			if(_isCorrectionRotation)
			{
				CorrectionRotation();
			}

			if(_isReductionRotation)
			{
				ReductionRotation();
			}
		}
		
		// 基本枚の回転処理
		void FixedRotation()
		{
			// Rotates one full step every frame; over gameFPS frames that is two full turns, for
			// example 60 frames of 12 degrees is 720.
			_rotaryPlate.transform.Rotate (_rotateVec, Space.Self);
			_rotationCount++;

			// 1秒分回転した場合
			if(_rotationCount >= (GSingleton<FpsManager>.instance.gameFPS))
			{
				_rotationCount = 0;
				_isFixedRotation = false;

				// Forward distance from the current z angle to the target wedge; for example
				// current 300 and target 108 give 360 - 300 + 108 = 168.
				float currentTargetAngle = _rotaryPlate.transform.rotation.eulerAngles.z;
				if(currentTargetAngle < _targetAngle)
				{
					_correctionAngle = _targetAngle - currentTargetAngle;
				}
				else
				{
					_correctionAngle = 360f - currentTargetAngle + _targetAngle;
				}

				// Sums the shrinking per-frame steps the correction handoff and slowdown will
				// rotate, and subtracts that total modulo 360 so the wheel lands near the target
				// once it slows. At 60 fps this is 12 plus the sum of 12 - 0.05k for k = 1 to 240,
				// which is 1446, and 1446 % 360 = 6.
				float correctionAngle = _criteriaAngle;
				float reductionAngel = _criteriaAngle;
				
				for(int i = 0; i < _reductionRotationCount; i++)
				{
					reductionAngel -= _reductionAngel;
					correctionAngle += reductionAngel;
				}
				_correctionAngle -= correctionAngle % 360.0f;

				// 矢印がポートレートに被るので、上手く収める計算する
				int nVal = UnityEngine.Random.Range(0, ((int)(_angle / 2.0f)) - 2);
				int sign = UnityEngine.Random.Range(0, 2);
				if (sign == 0)
				{
					nVal *= -1;
				}
				_correctionAngle -= nVal;

				// A non-positive result wraps by adding 360, for example -20 becomes 340, so the
				// correction phase always turns forward.
				if(0.0f >= _correctionAngle)
				{
					_correctionAngle = 360.0f - Math.Abs(_correctionAngle);
				}

				_isCorrectionRotation = true;
			}
		}

		void CorrectionRotation()
		{
			// Number of full-speed frames that fit into the correction: the rounded angle
			// integer-divided by the floored step, for example 200 / 12 = 16.
			int correctiveNo = Mathf.FloorToInt(Mathf.RoundToInt(_correctionAngle) / Mathf.FloorToInt(_criteriaAngle));
			_rotationCount++;
			
			// Frames 1 to correctiveNo each rotate a full step, and the next frame rotates only
			// the remainder, for example 200 - 16 * 12 = 8, before the slowdown starts.
			if(_rotationCount > correctiveNo)
			{
				_rotationCount = 0;
				_isCorrectionRotation = false;
				float finalCorrectiveValue = _correctionAngle - correctiveNo * _criteriaAngle;
				_rotaryPlate.transform.Rotate(new Vector3(0.0f, 0.0f, finalCorrectiveValue), Space.Self);
				_isReductionRotation = true;
			}
			else
			{
				_rotaryPlate.transform.Rotate (_rotateVec, Space.Self);
			}
		}

		void ReductionRotation()
		{
			// Rotates by the current step and then shrinks it by _reductionAngel, while the leaf
			// animation slows from 5 toward a floor of 1.
			_rotaryPlate.transform.Rotate (_rotateVec, Space.Self);
			_rotateVec.z -= _reductionAngel;
			_leafAnimator.speed -= _reductionSpeed;

			if(1.0f >= _leafAnimator.speed)
			{
				_leafAnimator.speed = 1.0f;
			}

			// Ends once the step falls below one decrement, which takes about
			// _reductionRotationCount frames after the slowdown began.
			if(_rotateVec.z < _reductionAngel)
			{
				_p_audio.Stop();
				_isReductionRotation = false;

				// ルーレットが終わったら、結果を表示する
				if(_rouletteType == RouletteType.BasicRoulette)
				{
					// Highlights the winning wedge's background; ResponseBuyRoulette hid the
					// backgrounds on all wedges before the spin.
					_basicBackgroundArray[_targetIndex].SetActive(true);
				}
				else
				{
					_specialBackgroundArray[_targetIndex].SetActive(true);
				}

				_leafAnimator.speed = 1.0f;

				// ボタンを再び、戻れるように活性化
				ContentsViewBase._backController.isNotBackKey = false;
				// Undoes, for the current mode, the locks ResponseBuyRoulette set, including the
				// back key released just above.
				_cancelButton.isEnabled = true;
				_changeBasicRouletteButton.isEnabled = true;
				_changeSpecialRouletteButton.isEnabled = true;

				if(_rouletteType == RouletteType.BasicRoulette)
				{
					_basicStartButton.isEnabled = true;
					_basicFreeStartButton.isEnabled = true;
				}
				else
				{
					_specialRewardButton.isEnabled = true;
					_specialRewardInfoButton.isEnabled = true;
					_specialStartButton.isEnabled = true;
					_specialFreeStartButton.isEnabled = true;
				}

				// Rewards enter storage only here, after the animation, whereas the balances were
				// already synced from the server when the spin began.
				ApplyRouletteReward(_responseMSG);
				_responseMSG = null;
				ContentsViewBase._topUserInfo.RefreshData();
				((MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView)).RefreshNewIcon();
				_isRoulette = false;

				// ルーレット報酬の交換用ポイント情報の更新を行う
				var carg = new Request();
				carg.serial = 1;
				// Refetches special wheel info with UpdatePopup as the callback; that also swaps
				// the basic free button back to paid once ResponseFreeRolette has cleared the free
				// flag.
				NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_SPECIAL_ROULETTE_INFO, carg, UpdatePopup, true, EncryptionMode.kNone);
			}
		}
		
		// 基本ルーレットの更新
		private void SetBasicRoulette()
		{
			// Moves the selection marker to the basic tab button and shows only the basic group.
			_selectRouletteButtonSprite.transform.localPosition = _changeBasicRouletteButton.transform.localPosition;
			_selectRouletteButtonSprite.SetActive(true);
			_basicRouletteGroup.SetActive(true);
			_specialRouletteGroup.SetActive(false);
			// The free spin event flag decides which start button is visible and which cost
			// entry's drop table fills the wheel.
			_basicFreeStartButton.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.FREE_ROULETTE));
			_basicStartButton.gameObject.SetActive(!GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.FREE_ROULETTE));
			_basicFreeContents.SetActive(false);

			int itemIndex = TableInitCost.GetUseRouletteGem(1);

			if(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.FREE_ROULETTE))
			{
				_basicFreeContents.SetActive(true);
				itemIndex = TableInitCost.GetUseRouletteFree(1);
			}

			// The drop table is found through the shop item of the chosen cost entry, and its list
			// order fixes which wedge shows which reward.
			TableItemDropRateData rateTableData	= TableItemDropRate.GetData(TableShop.GetItemIndex(itemIndex));

			// 報酬のルーレットを作成する
			for(int i = 0; i < rateTableData.getItemTypeList.Count; i++)
			{
				// An ItemType.None entry ends the list, and wedges after it keep whatever they
				// showed before.
				ItemType itemType = rateTableData.getItemTypeList[i];

				if(itemType == ItemType.None)
				{
					break;
				}

				// For creatures and creature items the list value goes into SetPortrait's second
				// argument and the label is fixed at x1; other types pass it as the third argument
				// and show it as the amount.
				if(itemType == ItemType.Creature 
				   || itemType == ItemType.CreatureItem)
				{
					_basicParentPortraitUI[i].SetPortrait(itemType,
					                                      rateTableData.getItemAmountList[i],
					                                      -1,
					                                      PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE,
					                                      gameObject.layer);
					_basicRewardValueArray[i].text = "x1";
				}
				else if(itemType == ItemType.GachaTicket
					|| itemType == ItemType.ItemGachaTicket)
				{
					_basicParentPortraitUI[i].SetPortrait(itemType,
					                                      rateTableData.getItemAmountList[i],
					                                      -1,
					                                      PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE,
					                                      gameObject.layer);
					_basicParentPortraitUI[i].SetSlotPortraitValue(-1);
					_basicRewardValueArray[i].text = "x1";
				}
				else
				{
					_basicParentPortraitUI[i].SetPortrait(itemType,
					                                      -1,
					                                      rateTableData.getItemAmountList[i],
					                                      PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE,
					                                      gameObject.layer);
					_basicParentPortraitUI[i].SetSlotPortraitValue(-1);
					_basicRewardValueArray[i].text = Util.Text.StringFormat("x", rateTableData.getItemAmountList[i].ToString());
				}
			}
		}

		/// <summary>
		/// Performs the same tab and start-button switching as SetBasicRoulette but leaves the
		/// wedges untouched.
		/// </summary>
		private void UpdateBasicRoulette()
		{
			_selectRouletteButtonSprite.transform.localPosition = _changeBasicRouletteButton.transform.localPosition;
			_selectRouletteButtonSprite.SetActive(true);
			_basicRouletteGroup.SetActive(true);
			_specialRouletteGroup.SetActive(false);
			_basicFreeStartButton.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.FREE_ROULETTE));
			_basicStartButton.gameObject.SetActive(!GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.FREE_ROULETTE));
			_basicFreeContents.SetActive(false);

			int itemIndex = TableInitCost.GetUseRouletteGem(1);

			if(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.FREE_ROULETTE))
			{
				_basicFreeContents.SetActive(true);
				itemIndex = TableInitCost.GetUseRouletteFree(1);
			}
		}

		// 特別ルーレットの更新
		private void SetSpecialRoulette(creatures.Response msg)
		{
			if(0 >= msg.special_roulette_remain_time)
			{
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_SpecialRouletteRestrict");
				return;
			}

			_selectRouletteButtonSprite.transform.localPosition = _changeSpecialRouletteButton.transform.localPosition;
			_selectRouletteButtonSprite.SetActive(true);
			_basicRouletteGroup.SetActive(false);
			_specialRouletteGroup.SetActive(true);
			
			// 無料回転情報を更新
			_isRetrySpecialRoulette = msg.free_special_roulette;
			// free_special_roulette decides whether the free or paid button is visible and,
			// through _isRetrySpecialRoulette, whether StartSpecialRoulette charges the retry cost
			// without a balance check.
			_specialFreeStartButton.gameObject.SetActive(_isRetrySpecialRoulette);
			_specialStartButton.gameObject.SetActive(!_isRetrySpecialRoulette); // 回るボタンも更新
			
			// 特別ルーレットの回す設定
			// 開催期間情報を更新
			System.DateTime baseDate = new System.DateTime (1970, 1, 1, 0, 0, 0, 0);
			// Start and end arrive as seconds since the Unix epoch; ToLocalTime treats the
			// Unspecified base value as UTC. The parts are not zero-padded, so month 3 shows as 3.
			System.DateTime startDate = baseDate.AddSeconds(msg.special_roulette_start_date).ToLocalTime();
			System.DateTime endDate = baseDate.AddSeconds(msg.special_roulette_end_date).ToLocalTime();
			_specialSecondContentsLabel.text = Util.Text.StringFormat(startDate.Year.ToString(), ".", startDate.Month.ToString(), ".", startDate.Day.ToString(), " ~ ", endDate.Year.ToString(), ".", endDate.Month.ToString(), ".", endDate.Day.ToString());
			
			// Both ends are based on the current time, so result is about
			// special_roulette_remain_time seconds, and the label uses the largest nonzero unit:
			// 90000 s shows 1 day, 7200 s shows 2 hours and 1800 s shows 30 minutes.
			System.DateTime deadlineDate = System.DateTime.Now.AddSeconds(msg.special_roulette_remain_time);
			System.TimeSpan result = deadlineDate - System.DateTime.Now;
			
			if(1 <= result.Days)
			{
				_specialRewardTimeLeftLabel.text = Util.Localize.GetLocalizeText("DaysLeft", result.Days);
			}
			else if(1 <= result.Hours)
			{
				_specialRewardTimeLeftLabel.text = Util.Localize.GetLocalizeText("HoursLeft", result.Hours);
			}
			else
			{
				_specialRewardTimeLeftLabel.text = Util.Localize.GetLocalizeText("MinsLeft", result.Minutes);
			}
			
			// 報酬表示
			_specialRouletteIndex = msg.special_roulette_index;
			
			// The reward row picked by the server's index drives the exchange portrait, the point
			// target and every wedge.
			TableSpecialRouletteRewardData rewardData = TableSpecialRouletteReward.GetData(_specialRouletteIndex);

			// Only creature and creature-item rewards show a portrait; other types leave both
			// portraits as they were.
			switch(rewardData.rewardItem)
			{
			case ItemType.Creature:
			{
				_specialRewardCreaturePortrait.gameObject.SetActive(true);
				_specialRewardCreaturePortrait.InitSlot();
				_specialRewardCreaturePortrait.SetPortraitFromTableIndex(rewardData.rewardItemNo);
				break;
			}
			case ItemType.CreatureItem:
			{
				_specialRewardItemPortrait.gameObject.SetActive(true);
				_specialRewardItemPortrait.InitSlot();
				_specialRewardItemPortrait.SetPortraitFromTableIndex(rewardData.rewardItemNo);
				break;
			}
			}

			// 交換所持ポイント情報を更新
			_specialRoulettePoint = msg.server_special_roulette_point;
			// Shows held points against the row's buy point, followed by P.
			_specialRewardPointLabel.text = Util.Text.StringFormat(_specialRoulettePoint.ToString(), "/", rewardData.buyPoint.ToString(), "P");

			// プログレスバー情報を更新
			_specialRewardPointProgressBar.enabled = true;
			_specialRewardGetEffect.SetActive(false);
			_specialRewardButtonBackground.GetComponent<UISprite>().spriteName = "WorldMap_bg_01";

			// For example, 30 points of 120 is 25%, so a 200-wide bar becomes 50. At 100% or more
			// the bar is full and the claimable effect and alternate background appear.
			float percentage = ((float)_specialRoulettePoint/(float)rewardData.buyPoint) * 100.0f;

			if(percentage >= 100.0f)
			{
				_specialRewardPointProgressBar.width = _pointProgressBarMaxSize;
				_specialRewardGetEffect.SetActive(true);
				_specialRewardButtonBackground.GetComponent<UISprite>().spriteName = "WorldMap_bg_06";
			}
			else
			{
				_specialRewardPointProgressBar.width = (int)((float)_pointProgressBarMaxSize * (percentage / 100.0f));
			}

			// With zero or fewer points the bar widget is disabled instead of being shown at zero
			// width.
			if(0 >= _specialRoulettePoint)
			{
				_specialRewardPointProgressBar.enabled = false;
			}
			
			// 特別ルーレット報酬を設定する
			for(int i = 0; i < rewardData.rouletteItemTypeList.Count; i++)
			{
				ItemType itemType = rewardData.rouletteItemTypeList[i];
				
				if(itemType == ItemType.None)
				{
					break;
				}
				
				// Uses the same argument split as the basic wheel, but creature entries show the
				// listed amount and retry entries show the localized Retry text.
				switch(itemType)
				{
				case ItemType.Creature:
				case ItemType.CreatureItem:
					_specialParentPortraitUI[i].SetPortrait(itemType,
					                                        rewardData.rouletteItemNoList[i],
					                                        -1,
					                                        PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE,
					                                        gameObject.layer);
					_specialRewardValueArray[i].text = Util.Text.StringFormat("x" ,rewardData.rouletteItemAmountList[i].ToString());
					break;
				case ItemType.GachaTicket:
				case ItemType.ItemGachaTicket:
					_specialParentPortraitUI[i].SetPortrait(itemType,
					                                        rewardData.rouletteItemNoList[i],
					                                        -1,
					                                        PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE,
					                                        gameObject.layer);
					_specialParentPortraitUI[i].SetSlotPortraitValue(-1);
					_specialRewardValueArray[i].text = Util.Text.StringFormat("x" ,rewardData.rouletteItemAmountList[i].ToString());
					break;
				case ItemType.RetryRoulette:
					_specialParentPortraitUI[i].SetPortrait(itemType,
					                                        -1,
					                                        rewardData.rouletteItemAmountList[i],
					                                        PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE,
					                                        gameObject.layer);
					_specialParentPortraitUI[i].SetSlotPortraitValue(-1);
					_specialRewardValueArray[i].text = Localization.Get("Retry");
					break;
				default:
					_specialParentPortraitUI[i].SetPortrait(itemType,
					                                        -1,
					                                        rewardData.rouletteItemAmountList[i],
					                                        PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE,
					                                        gameObject.layer);
					_specialParentPortraitUI[i].SetSlotPortraitValue(-1);
					_specialRewardValueArray[i].text = Util.Text.StringFormat("x" ,rewardData.rouletteItemAmountList[i].ToString());
					break;
				}
				
				// The points a wedge grants are shown only when positive; otherwise the label is
				// cleared.
				if(0 < rewardData.rouletteItemPointList[i])
				{
					_specialPointArray[i].text = Util.Text.StringFormat(rewardData.rouletteItemPointList[i].ToString(), "P");
				}
				else
				{
					_specialPointArray[i].text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Refreshes the tab, buttons, period, time left and points like SetSpecialRoulette, but
		/// leaves the wedges and the exchange portrait as they are.
		/// </summary>
		private void UpdateSpecialRoulette(creatures.Response msg)
		{
			if(0 >= msg.special_roulette_remain_time)
			{
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_SpecialRouletteRestrict");
				return;
			}
			
			_selectRouletteButtonSprite.transform.localPosition = _changeSpecialRouletteButton.transform.localPosition;
			_selectRouletteButtonSprite.SetActive(true);
			_basicRouletteGroup.SetActive(false);
			_specialRouletteGroup.SetActive(true);
			
			// 無料回転情報を更新
			_isRetrySpecialRoulette = msg.free_special_roulette;
			_specialFreeStartButton.gameObject.SetActive(_isRetrySpecialRoulette);
			_specialStartButton.gameObject.SetActive(!_isRetrySpecialRoulette); // 回るボタンも更新
			
			// 特別ルーレットの回す設定
			// 開催期間情報を更新
			System.DateTime baseDate = new System.DateTime (1970, 1, 1, 0, 0, 0, 0);
			System.DateTime startDate = baseDate.AddSeconds(msg.special_roulette_start_date).ToLocalTime();
			System.DateTime endDate = baseDate.AddSeconds(msg.special_roulette_end_date).ToLocalTime();
			_specialSecondContentsLabel.text = Util.Text.StringFormat(startDate.Year.ToString(), ".", startDate.Month.ToString(), ".", startDate.Day.ToString(), " ~ ", endDate.Year.ToString(), ".", endDate.Month.ToString(), ".", endDate.Day.ToString());
			
			System.DateTime deadlineDate = System.DateTime.Now.AddSeconds(msg.special_roulette_remain_time);
			System.TimeSpan result = deadlineDate - System.DateTime.Now;
			
			if(1 <= result.Days)
			{
				_specialRewardTimeLeftLabel.text = Util.Localize.GetLocalizeText("DaysLeft", result.Days);
			}
			else if(1 <= result.Hours)
			{
				_specialRewardTimeLeftLabel.text = Util.Localize.GetLocalizeText("HoursLeft", result.Hours);
			}
			else
			{
				_specialRewardTimeLeftLabel.text = Util.Localize.GetLocalizeText("MinsLeft", result.Minutes);
			}
			
			// 報酬表示
			_specialRouletteIndex = msg.special_roulette_index;
			
			TableSpecialRouletteRewardData rewardData = TableSpecialRouletteReward.GetData(_specialRouletteIndex);
			
			// 交換所持ポイント情報を更新
			_specialRoulettePoint = msg.server_special_roulette_point;
			_specialRewardPointLabel.text = Util.Text.StringFormat(_specialRoulettePoint.ToString(), "/", rewardData.buyPoint.ToString(), "P");
			
			// プログレスバー情報を更新
			_specialRewardPointProgressBar.enabled = true;
			_specialRewardGetEffect.SetActive(false);
			_specialRewardButtonBackground.GetComponent<UISprite>().spriteName = "WorldMap_bg_01";
			
			float percentage = ((float)_specialRoulettePoint/(float)rewardData.buyPoint) * 100.0f;
			
			if(percentage >= 100.0f)
			{
				_specialRewardPointProgressBar.width = _pointProgressBarMaxSize;
				_specialRewardGetEffect.SetActive(true);
				_specialRewardButtonBackground.GetComponent<UISprite>().spriteName = "WorldMap_bg_06";
			}
			else
			{
				_specialRewardPointProgressBar.width = (int)((float)_pointProgressBarMaxSize * (percentage / 100.0f));
			}
			
			if(0 >= _specialRoulettePoint)
			{
				_specialRewardPointProgressBar.enabled = false;
			}
		}

		/// <summary>
		/// 抽選された報酬を渡す
		/// </summary>
		/// <param name="msg">Message.</param>
		private void ApplyRouletteReward(creatures.Response msg)
		{
			// Each reward is added to the user's storage before its result popup opens.
			ItemType rewardType = ItemType.None;
			PortraitPopup portraitPopup = null;

			// 報酬を渡す
			for(int i = 0; i < msg.rewards.Count; i++)
			{
				GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
				rewardType = (ItemType)msg.rewards[i].type;

				switch(rewardType)
				{
				case ItemType.GachaTicket:
				case ItemType.ItemGachaTicket:
					List<creatures.Response.Reward> ticketRewardMsg = new List<creatures.Response.Reward>();
					ticketRewardMsg.Add(msg.rewards[i]);
					// Each ticket reward plays its own direction popup and, once that closes,
					// reopens the roulette popup through the main view.
					GachaTicketDirectionPopup gachaTicketDirectionPopup = (GachaTicketDirectionPopup)GetPopup(PopupUINo.GachaTicketDirectionPopup);
					gachaTicketDirectionPopup.OpenDirection(ticketRewardMsg);
					gachaTicketDirectionPopup.SetCloseAfterFunc(((MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView)).OpenRoulettePopup);
					break;
				case ItemType.Creature:
					// クリーチャーの場合はクリーチャーポップアップを開く
					portraitPopup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
					portraitPopup.OpenPopup();
					if(_rouletteType == RouletteType.BasicRoulette)
					{
						portraitPopup.SetPopupLabel("Title_RouletteUse", "Cont_SpecialRouletteAcquire");
					}
					else
					{
						portraitPopup.SetPopupLabel("Title_SpecialRouletteUse", "Cont_SpecialRouletteAcquire");
					}
					// Saved for OpenCreaturePopupForPortraitPopup.
					_rewardTableIndex = msg.rewards[i].creature.creature_data_id;

					portraitPopup.SetPortraitFromTable(msg.rewards[i].creature.creature_data_id, 0);
					break;
				case ItemType.CreatureItem:
					// クリーチャーアイテムの場合は、アイテムポップアップを開く
					portraitPopup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
					portraitPopup.OpenPopup();
					if(_rouletteType == RouletteType.BasicRoulette)
					{
						portraitPopup.SetPopupLabel("Title_RouletteUse", "Cont_SpecialRouletteAcquire");
					}
					else
					{
						portraitPopup.SetPopupLabel("Title_SpecialRouletteUse", "Cont_SpecialRouletteAcquire");
					}
					_rewardTableIndex = msg.rewards[i].item.item_data_id;

					portraitPopup.SetPortraitFromTableItem(msg.rewards[i].item.item_data_id, 0);
					break;
				// A retry reward returns from the whole method, so any rewards listed after it are
				// neither added nor shown here.
				case ItemType.RetryRoulette:
					// 回転チケットだった場合は何もしない
					return;
				default:
					// For gold, the text switches to the cap notice when stored gold plus this
					// value reaches the limit; only the basic wheel shows the switched text,
					// because the special branch passes the fixed key.
					string acquiredMessage = Localization.Get("Cont_SpecialRouletteAcquire");

					// ゴールドであり、端数以外で上限だった場合はゴールダウンリミットを表示する
					if(rewardType == ItemType.Gold &&
						TableInitData.GetUserGoldMaxLimit(1) <= GSingleton<StorageUser>.instance.gold + msg.rewards[i].value)
					{
						acquiredMessage = Localization.Get("Cont_CannotTakeGold");
					}

					portraitPopup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
					portraitPopup.OpenPopup();

					if(_rouletteType == RouletteType.BasicRoulette)
					{
						portraitPopup.SetPopupLabel("Title_RouletteUse", acquiredMessage);
					}
					else
					{
						portraitPopup.SetPopupLabel("Title_SpecialRouletteUse", "Cont_SpecialRouletteAcquire");
					}

					portraitPopup.SetSlotFromSprite(rewardType, msg.rewards[i].value, 0);
					portraitPopup.RefreshPortrait(1);
					break;
				}
			}
		}


		/// <summary>
		/// ポートレートポップアップからクリーチャーポップアップを開く
		/// </summary>
		private void OpenCreaturePopupForPortraitPopup()
		{
			// Opens the info layout for the table index that ApplyRouletteReward saved from the
			// last creature or creature-item reward.
			CreaturePopup popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
			popup.OpenPopup(new CreatureData(-1, _rewardTableIndex), CreaturePopupStyle.LAYOUT_INFO);
		}

		// ルーレットを回す
		void StartBasicRoulette()
		{
			// With the free event active, the daily spin is requested from the server directly;
			// otherwise a funds check and a confirmation come first, and the purchase happens in
			// GetGoldRoulette.
			if(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.FREE_ROULETTE))
			{
				var msg = new Request();
				msg.serial = 1;
				NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.DAILY_ROULETTE, msg, ResponseFreeRolette, true, EncryptionMode.kNone);
			}
			else
			{
				// ゴールド不足
				if(!Util.GameContents.LackGoodsCheck(TableInitCost.GetUseRouletteGem(1)))
				{
					// Reached when LackGoodsCheck returns false; confirming this popup opens the
					// shop instead of spinning.
					GlobalSystemPopup.OpenPopup();
					GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
					GlobalSystemPopup.SetConfirmationFunc(EnterGoldShop);
					return;
				}

				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_UseGemNotification", true);
				GlobalSystemPopup.SetConfirmationFunc(GetGoldRoulette);
			}
		}

		void GetGoldRoulette()
		{
			// The purchase response goes straight to ResponseBuyRoulette, which starts the
			// animation.
			GSingleton<PurchaseManager>.instance.ProductBuy(TableInitCost.GetUseRouletteGem(1), ResponseBuyRoulette);
		}

		void StartSpecialRoulette()
		{
			// ジェム不足
			int costCount = 0;

			// A free retry uses the retry cost entry and skips the balance check, while a paid
			// spin must pass LackGoodsCheck first.
			if(_isRetrySpecialRoulette)
			{
				costCount = TableInitCost.GetRetrySpecialRoulette(1);
			}
			else
			{
				costCount = TableInitCost.GetUseSpecialRouletteGem(1);

				// ジェム不足
				if(!Util.GameContents.LackGoodsCheck(costCount))
				{
					GlobalSystemPopup.OpenPopup();
					GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
					GlobalSystemPopup.SetConfirmationFunc(EnterGemShop);
					return;
				}
			}
			
			GSingleton<PurchaseManager>.instance.ProductBuy(costCount, ResponseBuyRoulette);
		}

		void OpenSpecialRouletteCheckPopup()
		{
			// Free retries start at once; paid spins show the gem cost, plus a note when gold
			// already sits at its cap, and spin only after confirmation.
			if(_isRetrySpecialRoulette)
			{
				StartSpecialRoulette();
			}
			else
			{
				string message = Util.Localize.GetLocalizeText("Cont_SpecialRouletteUseExplain", TableShop.GetBuyCostAmount(TableInitCost.GetUseSpecialRouletteGem(1)));

				// ゴールドが上限に達している場合はゴールドリミットを表示する
				if(TableInitData.GetUserGoldMaxLimit(1) <= GSingleton<StorageUser>.instance.gold)
				{
					message = Util.Text.StringFormat(message, "\n\n", Localization.Get("Cont_CannotAcquiredGold"));
				}

				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", message, true);
				GlobalSystemPopup.SetConfirmationFunc(StartSpecialRoulette);
			}
		}

		// 無料ルーレット終了後の処理
		void ResponseFreeRolette(creatures.Response msg)
		{
			// Clearing the free flag before the spin means UpdateBasicRoulette shows the paid
			// button again once the spin ends.
			GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.FREE_ROULETTE, false);
			ResponseBuyRoulette(msg);
			MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
			if(mainUIView != null)
			{
				mainUIView.RefreshSpecialBox();
			}
		}

		// ルーレットボタンを押した後の処理
		void ResponseBuyRoulette(creatures.Response msg)
		{
			// Kept until ReductionRotation finishes, so rewards appear only after the wheel stops.
			_responseMSG = msg;

			// ボタンを使用不可にする
			ContentsViewBase._backController.isNotBackKey = true;
			// Locks back navigation, close, tab and start buttons for the whole spin;
			// ReductionRotation restores them.
			_cancelButton.isEnabled = false;
			_changeBasicRouletteButton.isEnabled = false;
			_changeSpecialRouletteButton.isEnabled = false;

			if(_rouletteType == RouletteType.BasicRoulette)
			{
				_basicStartButton.isEnabled = false;
				_basicFreeStartButton.isEnabled = false;
			}
			else
			{
				_specialStartButton.isEnabled = false;
				_specialFreeStartButton.isEnabled = false;
				_specialRewardButton.isEnabled = false;
				_specialRewardInfoButton.isEnabled = false;
			}

			_isRoulette = true;
			
			if(_rouletteType == RouletteType.BasicRoulette)
			{
				// Hides every highlight so that only the winner's highlight is shown again when
				// the spin ends.
				for(int i = 0; i < _basicBackgroundArray.Length; i++)
				{
					_basicBackgroundArray[i].SetActive(false);
				}

				_rotaryPlate = _basicTurnTableGroup;
				_leafAnimator = _basicBackgroundAnimator;
				// Basic and special responses carry the winning wedge in different fields.
				_targetIndex = msg.roulette_reward_no;
			}
			else
			{
				for(int i = 0; i < _specialBackgroundArray.Length; i++)
				{
					_specialBackgroundArray[i].SetActive(false);
				}

				_rotaryPlate = _specialTurnTableGroup;
				_leafAnimator = _specialBackgroundAnimator;
				_targetIndex = msg.special_roulette_reward_no;
			}

			// Target z angle of the winning wedge, for example index 7 gives 252 degrees.
			_targetAngle = _targetIndex * _angle;

			// Four seconds' worth of frames for the slowdown, for example 240 at 60 fps.
			_reductionRotationCount = GSingleton<FpsManager>.instance.gameFPS * 4; // 4秒間で回転を止める
			_correctionAngle = 0.0f;
			// 4秒間で止まる場合の計算
			_criteriaAngle = (360 * 2) / GSingleton<FpsManager>.instance.gameFPS; // 1F当たりの回転数の基準を求める(二周分回す)

			// _criteriaAngle is 720 integer-divided by the frame rate before float conversion, for
			// example 12 at 60 fps or 24 at 30 fps; the decrement spreads it over the slowdown
			// frames, for example 12 / 240 = 0.05.
			_rotateVec.z = _criteriaAngle;
			_reductionAngel = _criteriaAngle / _reductionRotationCount;	// 4秒間で止めるために減算量を計算

			// 演出設定
			_leafAnimator.speed = _leafAnimationSpeed;
			// Speed drops by 4 in total across the slowdown frames, taking the leaf animation from
			// 5 down to the floor of 1.
			_reductionSpeed = 4.0f / _reductionRotationCount;

			_isFixedRotation = true;

			//所持値を更新
			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			// Balances come from the server now, before the reward itself is applied at the end of
			// the spin.
			GSingleton<StorageUser>.instance.gold = msg.server_gold;
			GSingleton<StorageUser>.instance.actionPoint = msg.server_ap;
			GSingleton<StorageUser>.instance.creaturePoint = msg.server_cp;
			GSingleton<StorageUser>.instance.battlePoint = msg.server_bp;

			// SE再生
			Util.SOUND.PlaySound(_p_audio, _roulettePlaySound, false);
		}

		/// <summary>
		/// ポイント交換を行う
		/// </summary>
		private void GetSpecialPointReward()
		{
			// 交換所持ポイントが交換ポイント以上の場合のみ交換できる
			if(TableSpecialRouletteReward.GetBuyPoint(_specialRouletteIndex) > _specialRoulettePoint)
			{
				// Reached when held points are below the row's buy point, so no request is sent.
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", "kInsufficientRoulettePoint");
				return;
			}

			// Points suffice, so the exchange goes to the server, and its response is handled in
			// ResponseSpecialPointReward.
			var carg = new Request();
			carg.serial = 1;
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.BUY_SPECIAL_ROULETTE_ITEM, carg, ResponseSpecialPointReward, true, EncryptionMode.kNone);
		}

		/// <summary>
		/// ポイントを渡す
		/// </summary>
		/// <param name="msg">Message.</param>
		private void ResponseSpecialPointReward(creatures.Response msg)
		{
			// 有効期限切れエラー
			if(520 == msg.error_code)
			{
				// Error code 520 shows the period-restriction message, and nothing else is
				// updated.
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_SpecialRouletteRestrict");
				return;
			}

			// 特別ルーレットの回す設定
			// 交換所持ポイント情報を更新
			TableSpecialRouletteRewardData rewardData = TableSpecialRouletteReward.GetData(_specialRouletteIndex);

			// Refreshes points and the bar the same way SetSpecialRoulette does, then grants the
			// exchanged rewards.
			_specialRoulettePoint = msg.server_special_roulette_point;
			_specialRewardPointLabel.text = Util.Text.StringFormat(_specialRoulettePoint.ToString(), "/", rewardData.buyPoint.ToString(), "P");

			// プログレスバー情報を更新
			_specialRewardPointProgressBar.enabled = true;
			_specialRewardGetEffect.SetActive(false);
			_specialRewardButtonBackground.GetComponent<UISprite>().spriteName = "WorldMap_bg_01";

			float percentage = ((float)_specialRoulettePoint/(float)rewardData.buyPoint) * 100.0f;

			if(percentage >= 100.0f)
			{
				_specialRewardPointProgressBar.width = _pointProgressBarMaxSize;
				_specialRewardGetEffect.SetActive(true);
				_specialRewardButtonBackground.GetComponent<UISprite>().spriteName = "WorldMap_bg_06";
			}
			else
			{
				_specialRewardPointProgressBar.width = (int)((float)_pointProgressBarMaxSize * (percentage / 100.0f));
			}

			if(0 >= _specialRoulettePoint)
			{
				_specialRewardPointProgressBar.enabled = false;
			}

			ApplyRouletteReward(msg);
		}

		/// <summary>
		/// 基本ルーレットで開く
		/// </summary>
		private void OpenBasicRoulette()
		{
			// Switches the mode and rebuilds the basic wedges from local tables without a server
			// call.
			_rouletteType = RouletteType.BasicRoulette;
			SetBasicRoulette();
		}

		/// <summary>
		/// 特別ルーレットで開く
		/// </summary>
		private void OpenSpecialRoulette()
		{
			// The mode is set before the request so that SetPopup, the response handler, builds
			// the special wheel; SetPopup falls back to basic if the period has ended.
			_rouletteType = RouletteType.SpecialRoulette;

			// 特別ルーレットで開くなら、無料回転料等の最新の情報を取得してから開く
			var msg = new Request();
			msg.serial = 1;
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_SPECIAL_ROULETTE_INFO, msg, SetPopup, true, EncryptionMode.kNone);
		}

		/// <summary>
		/// クリーチャーをクリックしたら開く情報ポップアップを開く
		/// </summary>
		private void OpenCreatureInfoPopup()
		{
			// -1 or 0 means no special reward row has been loaded.
			if(_specialRouletteIndex <= 0)
			{
				return;
			}

			TableSpecialRouletteRewardData rewardData = TableSpecialRouletteReward.GetData(_specialRouletteIndex);

			// A creature reward takes its table index from the loaded portrait, while an item
			// reward uses the row's item number directly.
			switch(rewardData.rewardItem)
			{
			case ItemType.Creature:
			{
				// No info popup opens while the portrait has no creature data loaded.
				if(_specialRewardCreaturePortrait.creatureData == null)
				{
					return;
				}

				CreatureData creatureData = new CreatureData(-1, _specialRewardCreaturePortrait.creatureTableIndex);
				CreaturePopup popup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
				popup.OpenPopup(creatureData, CreaturePopupStyle.LAYOUT_CREATUREBOOK);
				break;
			}
			case ItemType.CreatureItem:
			{
				ItemData itemData = new ItemData(-1, rewardData.rewardItemNo);
				ItemPopup popup = PopupBase.GetPopup(PopupUINo.ItemPopup).GetComponent<ItemPopup>();
				popup.OpenPopup(itemData, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
				break;
			}
			}
		}
	}
}
