/*
 * Runs the matchmaking wait popup. While enabled, it receives game and arena server notifications
 * through OnNotifyDelegate, and its open methods send a match request to the game server. A
 * Matching notification connects to the given arena server and starts a coroutine that retries the
 * connection until opponent info arrives, which then opens the PvP deck selection view. Update
 * spins the loading image while _isPlay is set.
 */
using System.Collections;
using creatures;
using UnityEngine;

using System.Collections.Generic;

namespace Creatures
{
	public class SearchPopup : PopupBase
	{
		/// <summary>
		/// Static, so the friend-match flag is shared by every instance and outlives the popup;
		/// within this class only ResponseCancelMatching clears it.
		/// </summary>
		private static bool _isFriendMatch = false;
		public static bool isFriendMatch { get { return _isFriendMatch; } set { _isFriendMatch = value; } }

		public enum Construction
		{
			LoadingImage = 1,
			PopupText = 2,
			PopupTitleLabel = 4,
		}

		private UISprite _loadingImage;
		private UILabel _popupText;
		private UILabel _popupTitle;

		private bool _isPlay;
		/// <summary>
		/// Set by the opponent info notification and polled by WaitConnectingArena to end its retry
		/// loop.
		/// </summary>
		private bool _isReceiveNotifyOpponentInfo = false;

		private float rotateValue;
		private float speed = 100;

		/// <summary>
		/// Registering here and resetting in OnDisable ties notification handling to the popup
		/// being active.
		/// </summary>
		public void OnEnable()
		{
			NetSingleton<GameNetHandler_Clone>.instance.SetNotifyDelegate(OnNotifyDelegate);
			NetSingleton<ArenaNetHandler_Clone>.instance.SetNotifyDelegate(OnNotifyDelegate);
		}

		public void OnDisable()
		{
			NetSingleton<GameNetHandler_Clone>.instance.ResetNotifyDelegate();
			NetSingleton<ArenaNetHandler_Clone>.instance.ResetNotifyDelegate();
		}

		public override void OnInitialize()
		{
			var ui = new Dictionary<int, GameObject>();
			UI.GetUIChildList(ui, gameObject);

			// Indexing the dictionary directly means a missing child throws KeyNotFoundException
			// here instead of leaving a null field.
			_loadingImage = ui[(int)Construction.LoadingImage].GetComponent<UISprite>();
			_popupText = ui[(int)Construction.PopupText].GetComponent<UILabel>();
			_popupTitle = ui[(int)Construction.PopupTitleLabel].GetComponent<UILabel>();

			_cancelButton.onClick.Clear();
			EventDelegate.Add(_cancelButton.onClick, MatchingCancel);
		}

		public void SetSearchPopup(string value)
		{
			_popupText.text = Localization.Get(value);
			_isPlay = true;
		}

		public void SetSearchPopup(string title, string value)
		{
			_popupTitle.text = Localization.Get(title);
			_popupText.text = Localization.Get(value);
			_isPlay = true;
		}

		public override void OpenPopup(bool isOvelapped)
		{
			base.OpenPopup(isOvelapped);
		}

		public void MatchingCancel()
		{
			// No cancel request is sent once an arena connection is in progress.
			if (NetSingleton<ArenaNetHandler_Clone>.instance.isConnecting)
				return;

			var request = new creatures.Request();
			request.serial = 1;

            SendGameServer(C2S_Command.CANCEL_MATCHING, request, ResponseCancelMatching);
		}

		public void OpenPopupWithRequestMatch(bool isOvelapped)
		{
			OpenPopup(isOvelapped);
			creatures.Request request = new creatures.Request();
			request.serial = 1;

			// Until the first PvP tutorial is finished, the request is flagged as a tutorial match
			// and cancelling is disabled.
			if(GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstPvPEnd) == false)
			{
				request.tutorial_match = true;
				_cancelButton.isEnabled = false;
			}

			SendGameServer(C2S_Command.REQUEST_MATCH, request, ResponseRequestMatch);
		}

		public void OpenPopupWithFriendMatch(int userid)
		{
			OpenPopup(false);
			_isFriendMatch = true;
			creatures.Request request = new creatures.Request();
			request.user_id = userid;
			request.friendly_match = true;
			request.tutorial_match = false;

			SendGameServer(C2S_Command.REQUEST_MATCH, request, ResponseRequestMatch);
		}

		public void OpenPopupWithFriendMatchCheck()
		{
			OpenPopup(false);
			_isFriendMatch = true;			
		}

		void Update()
		{
			if (_isPlay)
			{
				// Subtracts speed times frame time, which is 100 degrees per second; at 60 frames
				// per second that is about 1.7 degrees per frame around the z axis.
				rotateValue -= UnityEngine.Time.deltaTime * speed;
				_loadingImage.transform.localRotation = UnityEngine.Quaternion.Euler(new Vector3(0, 0, rotateValue));
			}
		}

		private IEnumerator WaitConnectingArena()
		{
			// waitTime counts toward the next reconnect and totalWaitTime toward the overall
			// limit. In 0.1 second steps, the arena connection is retried about every 4 seconds.
			// At about 20 seconds the popup gives way to an error popup whose confirm action
			// depends on the market platform.
			float waitTime = 0f;
			float totalWaitTime = 0f;

			while (true)
			{
				if (_isReceiveNotifyOpponentInfo == true)
				{
					break;
				}

				yield return new WaitForSeconds(0.1f);
				waitTime += 0.1f;
				totalWaitTime += 0.1f;

				if (waitTime >= 4f && totalWaitTime < 20f)
				{
					NetSingleton<ArenaNetHandler_Clone>.instance.ConnectServer();
					waitTime = 0f;
				}

				if (totalWaitTime >= 20f)
				{
					ClosePopup();
					GlobalSystemPopup.OpenPopup(true);
					GlobalSystemPopup.SetPopup("Title_Error", "Cont_PvpArenaUnaccessile");

					if (CreaturesConfig.MarketPlatform == MarketPlatform.PG)
						GlobalSystemPopup.SetConfirmationFunc(YcAccount.YcLogout);
					else if (CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
						GlobalSystemPopup.SetConfirmationFunc(MJAccount.MJLogout);
					else
						GlobalSystemPopup.SetConfirmationFunc(
							NetSingleton<ArenaNetHandler_Clone>.instance.ReStartGame);
					break;
				}
			}
		}

		private void OpenPvPSelectDeckView(creatures.Response notify)
		{
			_popupText.text = Localization.Get("Cont_WiatFriendBattle01");

			ClosePopup();

			_popupText.text = Localization.Get("SucceedMatching");
			// SetEnemyData below reads StorageArena's stored duelSnapshot after SetBattleFieldData
			// has received this notification's snapshot.
			GSingleton<StorageArena>.instance.SetBattleFieldData(notify.duel_snapshot);

			var pvpSelectDeckView = (PvpSelectDeckView)ContentsViewBase.GetView(ViewNo.PvpSelectDeckView);
			pvpSelectDeckView.OpenView();

			// 상대편 데이터 받기
			LadderUserData tmpUserData = null;
			tmpUserData = GSingleton<StorageArena>.instance.SetEnemyData(GSingleton<StorageArena>.instance.duelSnapshot);

			if (tmpUserData != null)
			{
				pvpSelectDeckView.pvpEnemySimpleInfo.SetSimpleInfo(tmpUserData);
			}
		}

		private void ResponseRequestMatch(creatures.Response msg)
		{
		}

		private void ResponseCancelMatching(creatures.Response msg)
		{
			if (_isFriendMatch)
			{
				_isFriendMatch = false;
			}

			// Opens the wait collider; the CANCELED_MATCHING notification closes it again along
			// with the popup.
			_popupText.text = Localization.Get("CancelMatch");
			
			WaitCollider.Open();
		}

		/// <summary>
		/// Returns true for the notifications handled here. Any other id returns false, after first
		/// closing the popup on a TooFast or MatchingCanceled error.
		/// </summary>
		public bool OnNotifyDelegate(int rmiId, creatures.Response msg)
		{
			switch (rmiId)
			{
				case (int)RMIProtocol.CancelMatching:
					{
						// 호출 안함.
						break;
					}

				case (int)S2C_Command.CANCELED_MATCHING:
					{
						// 매칭 성공을 받은 뒤엔 취소가 불가능합니다(클라에서 버튼 비활성 조치)
						// 비활성화된 버튼을 강제로 누른게 아니라면 팝업이 켜지는 일은 없습니다(성공 혹은 실패 상황에 팝업  닫기)
						WaitCollider.Close();
						ClosePopup();
						break;
					}
				// 서버 인증 레스폰스 (매칭 성공)
				case (int)RMIProtocol.Matching:
					{
						NetSingleton<ArenaNetHandler_Clone>.instance.SetServerInfo(msg.arena_server_info);
						// 아레나 서버 접속
						NetSingleton<ArenaNetHandler_Clone>.instance.ConnectServer(null);
						_popupText.text = Localization.Get("SucceedMatching");
						WaitCollider.Close();

						// Cancelling is disabled once a match is found, so the popup stays open
						// until the opponent info arrives or the timeout closes it.
						_cancelButton.isEnabled = false;

						StartCoroutine(WaitConnectingArena());
						break;
					}

				case (int)RMIProtocol.MatchingSuccess:
					{
						break;
					}

				case (int)S2C_Command.NOTIFY_OPPONENT_INFO:
					{
						// 서버 인증 성공  - 상대편 정보 받음.
						_isReceiveNotifyOpponentInfo = true;

						_popupText.text = Localization.Get("Cont_SearchingOpponent_02");

						OpenPvPSelectDeckView(msg);
						break;
					}
				default:
					if (msg.error_code == (int)ErrorCode.TooFast || msg.error_code == (int)ErrorCode.MatchingCanceled)
					{
						ClosePopup();
					}
					return false;
			}
			return true;
		}
	}
}
