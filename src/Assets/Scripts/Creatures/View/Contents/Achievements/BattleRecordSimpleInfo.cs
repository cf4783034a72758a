/*
 * Draws one duel-history row: opponent name and portrait, ladder points, a coloured WIN/LOSE/DRAW
 * label and how long ago the replay was saved. Its replay button loads the stored replay and fades
 * into the dungeon scene to play it. Its share button sends the replay to the guild after a
 * message prompt, guarded by a cooldown that starts when the share response arrives. Both buttons
 * are disabled when no replay file exists for the duel.
 */
using UnityEngine;
using System;
using System.Collections;

namespace Creatures
{
	public class BattleRecordSimpleInfo : SimpleInfoBase 
	{
		private enum Parts
		{
			Background = 0,
			Rank = 1,
			UserName = 2,
			PortraitParent = 3,
			ResultAddedPoint = 4,
			ResultType = 5,
			TimeAgo = 6,
			ReplayButton = 8,
			ShareButton = 9,
		}

		private BattleRecordData	_recordData;
		private UILabel				_rank;
		private UILabel				_userName;
		private Transform			_portraitParent;
		private UILabel				_resultPoint;
		private UILabel				_resultType;
		private UILabel				_timeAgo;
		private UIButton			_replayButton;
		private UIButton			_shareButton;

		private IconPortrait _portrait;
		/// <summary>
		/// Holds the earliest time another share is allowed; a time in the past means no cooldown
		/// is running.
		/// </summary>
		private DateTime _shareCooltime = new DateTime();

		protected void StartCoolTime()
		{
			// One second is added to the table cooldown, so a table value of 30 blocks sharing for
			// 31 seconds.
			double coolTime = TableInitData.GetGuildShareCooldown(1) + 1;

			_shareCooltime = System.DateTime.Now.AddSeconds(coolTime);
		}

		protected override void OnInitialize()
		{
			_rank			= GetPart<UILabel>(Parts.Rank);
			_userName		= GetPart<UILabel>(Parts.UserName);

			_portraitParent	= GetPart<Transform>(Parts.PortraitParent);

			_resultPoint	= GetPart<UILabel>(Parts.ResultAddedPoint);
			_resultType		= GetPart<UILabel>(Parts.ResultType);
			_timeAgo		= GetPart<UILabel>(Parts.TimeAgo);

			_replayButton	= GetPart<UIButton>(Parts.ReplayButton);
			// Clearing first keeps RunReplay from being added twice if this runs more than once.
			_replayButton.onClick.Clear();
			EventDelegate.Add(_replayButton.onClick, RunReplay);

			_shareButton	= GetPart<UIButton>(Parts.ShareButton);

			// The share handler is chosen once, here, from guild membership at that moment; it is
			// not re-chosen on later binds.
			if(0 < StorageUser.instance.guildId)
			{
				EventDelegate.Add(_shareButton.onClick, OpenRequestInputPopup);
			}
			else
			{
				EventDelegate.Add(_shareButton.onClick, OpenNoGuildPopup);    
			}

			_shareCooltime = System.DateTime.Now;
		}
		
		protected override void OnSetSimpleInfo(DataStructBase data)
		{
            _recordData		= (BattleRecordData)data;

			_userName.text = _recordData.enemyNickName;

			// The portrait prefab is created on the first bind only and reused when the row is
			// bound to other records.
			if (_portrait == null)
			{
				_portrait = ResourceLoader.CreatePrefab("UI", "Portrait", _portraitParent.transform).GetComponent<IconPortrait>();
			}

			_portrait.SetPortraitFromTableIndex(_recordData.leaderDataID, -1);


			_resultPoint.text = _recordData.rewardLadderScore.ToString();

			// WIN is the default, so any result other than DEFEAT or DRAW shows as a win.
			string resultTypeStr = "[9ad5ff]WIN";
            Color col;
            col = new Color();
			col.r = 0.15f;
			col.g = 0.28f;
			col.b = 0.53f;
			col.a = 1.0f;

			if(_recordData.resultType == creatures.Response.DuelRecord.Result.DEFEAT)
			{
				resultTypeStr = "[ffa6a6]LOSE";
				col.r = 0.39f;
				col.g = 0.21f;
				col.b = 0.0f;
			}
			else if(_recordData.resultType == creatures.Response.DuelRecord.Result.DRAW)
			{
				resultTypeStr = "[94ff80]DRAW";
				col.r = 0.07f;
				col.g = 0.39f;
				col.b = 0.0f;
			}

			_resultType.text = resultTypeStr;
			// The colour goes to the label's effect colour, not its text colour.
			_resultType.effectColor = col;

			// Both buttons are re-enabled on every bind because the row may have been disabled for
			// an earlier record.
			_replayButton.isEnabled = true;
			_shareButton.isEnabled = true;
			
			DateTime writedDate;
			if(ReplayHandler.instance.IsExistReplayFile(_recordData.duelID, out writedDate))
			{
				System.TimeSpan resultDateTime = new TimeSpan(DateTime.Now.Ticks - writedDate.Ticks);
				
				// Only the largest whole unit is shown: 1 day 3 hours gives DaysAgo with 1, 2
				// hours 10 minutes gives HoursAgo with 2, and 45 minutes gives MinsAgo with 45.
				if(0 < resultDateTime.Days)
				{
					_timeAgo.text = Util.Localize.GetLocalizeText("DaysAgo", resultDateTime.Days);
				}
				else if(0 < resultDateTime.Hours)
				{
					_timeAgo.text = Util.Localize.GetLocalizeText("HoursAgo", resultDateTime.Hours);
				}
				else
				{
					_timeAgo.text = Util.Localize.GetLocalizeText("MinsAgo", resultDateTime.Minutes);
				}			
			}
			else
			{
				_timeAgo.text = string.Empty;
				_replayButton.isEnabled = false;
				_shareButton.isEnabled = false;
			}
		}

		private void OpenRequestInputPopup()
		{
			InputPopup pppop = (InputPopup)PopupBase.GetPopup(PopupUINo.InputMiddlePopup);
			pppop.OpenPopup(false);
			pppop.SetConfirmationFunc(RequestShareReplay);
			pppop.SetPopupLabel("Tilte_ShareReplay", "Input_ShareReplay", "Cont_ShareReplay");
		}
		
		private void OpenNoGuildPopup()
		{
			GuildMainView gView = (GuildMainView)ContentsViewBase.GetView(ViewNo.GuildMain);
			
			GlobalSystemPopup.OpenPopup(true);
			
			// A player below the guild unlock rank only gets a notice; otherwise confirming opens
			// the guild main view.
			if (StorageUser.instance.rank < StorageUser.instance.unlockGuildRank)
			{
				GlobalSystemPopup.SetPopup("Title_NotGuildMember", "Cont_LockGuild", false);
			}
			else
			{
				GlobalSystemPopup.SetConfirmationFunc(gView.OpenView);
				GlobalSystemPopup.SetPopup("Title_NotGuildMember", "Cont_NotGuildMember", true);
			}
		}


		private void RequestShareReplay()
		{
			// Reads the first field of the input popup; a blank or all-space message is replaced
			// by the localized default prompt text.
			string Msg = InputPopup.GetValue(0);
			Msg = Msg.Trim();

			if(Msg.Length <= 0)
			{
				Msg = Localization.Get("Input_ShareReplay");
			}

			// A positive gap between the cooldown end and now means the last share is still
			// cooling down, so nothing is sent.
			if(_shareCooltime.Subtract(System.DateTime.Now).TotalSeconds > 0)
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_CoolTime", "Cont_CoolTime", false);

				return;
			}

			// Messages too long in bytes for the replay-share chat type are turned away with a
			// popup.
			if(false == Util.Text.IsStringCheckToByte( ChatType.ReplayShareInput, Msg ))
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_OverText", "Cont_OverText", false);

				return;
			}

			if(string.IsNullOrEmpty(Msg))
			{
				Msg = Localization.Get("Input_ShareReplay");
			}

			// The stored replay file for this duel is read and sent as the snapshot along with the
			// message and score.
			byte[] replayData = ReplayHandler.instance.GetReplayData(_recordData.duelID);
			
			creatures.Request msg = new creatures.Request();
			msg.replay_info = new creatures.Request.ReplayInfo();
			msg.replay_info.duel_id = _recordData.duelID;
			msg.replay_info.ment = Msg;
			msg.replay_info.nickname = "[ef5e5f]" + _recordData.enemyNickName;
			msg.replay_info.reward_ladder_score = _recordData.rewardLadderScore;
			msg.replay_info.snapshot = replayData;
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.SHARE_REPLAY, msg, ResponseShareReplay, true);
		}

		private void RunReplay()
		{
			//	재생 후 돌아가기 위해 설정
			StorageDungeon.instance.lastViewNo = ViewNo.BattleRecordListViewer;
			
			// The duel ID is read from the base class's infoData, the record this row was last
			// bound to.
			BattleRecordData drd = (BattleRecordData)infoData;
			
			GameDataError error = ReplayHandler.instance.LoadReplay(drd.duelID);
			// Only NotSameVersion stops here; any other result goes on into the replay dungeon.
			if (error == GameDataError.NotSameVersion)
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_ReplayDataError", "Cont_ReplayDataError", false);
				// Confirming the error disables the buttons and clears the time text, the same
				// state as a row without a replay file.
				GlobalSystemPopup.SetConfirmationFunc(DisableRunReplya);
				return;
			}
			
			// The dungeon scene checks this processor type to run the loaded replay rather than a
			// normal dungeon.
			StorageDungeon.instance.dungeonProcessorType = DungeonProcessorType.ReplayDungeon;
			
			StartCoroutine(GoToDungeonCoroutine());
		}

		private void DisableRunReplya()
		{
			_timeAgo.text = string.Empty;
			_replayButton.isEnabled = false;
			_shareButton.isEnabled = false;
		}

		private IEnumerator GoToDungeonCoroutine()
		{
			Color colFrom = new Color(0f, 0f, 0f, 0f);
			Color colTo = new Color(0f, 0f, 0f, 1f);
			Directors.instance.ScreenColorTo(colFrom, colTo, 0.1f, 0f);
			
			Directors._isFadeOut = true;
			
			// The 0.2-second wait gives the fade to black, started with 0.1 above, time to run
			// before the scene changes.
			yield return new WaitForSeconds(0.2f);			
			SceneChanger.ChangeScene(SceneList.Dungeon);
		}

		private void ResponseShareReplay(creatures.Response msg)
		{
			StartCoolTime();
		}
	}
}
