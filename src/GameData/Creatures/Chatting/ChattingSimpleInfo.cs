/*
 * Builds one row of the chat list from a ChatData and sizes the row for stacking. Awake binds
 * every child widget by index from UI.GetUIChildList, wires the button handlers, and hides every
 * layout. InitChatSimpleInfo is then called for each message. It hides all layouts again, decides
 * whether the current user wrote the message, picks a system, normal or special layout, fills its
 * labels, and computes _chatHeight and the box collider. The owner can read chatHeight and call
 * SetPosition to place the row. Each button handler either opens a popup or view or sends a server
 * request, and most of them close the ChattingView and register its OpenChat as the close-after
 * callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using static Util;

using creatures;

namespace Creatures
{
	public class ChattingSimpleInfo : MonoBehaviour
	{
		#region EnumVariable
		/// <summary>
		/// Values are used as keys into the dictionary that UI.GetUIChildList returns for this
		/// object, so changing a value changes which child each root field is bound to. The
		/// writer's own layouts use 0 to 2 and the other layouts use 10 and up.
		/// </summary>
		enum Parts
		{
			CommonMe = 0,
			SupportMe=1,
			ReplayMe=2,
			Common=10,
			Support=11,
			Replay=12,
			GuildJoin=13,
			System=20,
			SystemInfo=21,
		}
		
		/// <summary>
		/// The same keys are used for both the other-user root and the own-message root.
		/// VisitButton is read only from the other-user root.
		/// </summary>
		enum CommonParts
		{
			Message=0,
			NickName=1,
			InputTime=2,
			CreatureIcon=10,
			GuildSataues=20,
			PvpIcon=21,
			VisitButton=30,
		}

		/// <summary>
		/// SupportButton is looked up only under the other-user support root, so the own-message
		/// support layout has no button bound.
		/// </summary>
		enum SupportParts
		{
			CreatureName=0,
			CreatureIcon=1,
			SupportCount=4,
			SupportGauge=5,
			SupportButton=6,
		}
		
		enum GuildJoinParts
		{
			OkButton=0,
			CancelButton=1,
			Message=2,
			FixedMessage=3,
		}
		
		/// <summary>
		/// Shared by the System and SystemInfo roots, although System only reads Message.
		/// </summary>
		enum SystemParts
		{
			Message=0,
			InfoButton=1,
		}
		
		/// <summary>
		/// PvpResult is bound in Awake, but InitChatSimpleInfo never writes it.
		/// </summary>
		enum ReplayParts
		{
			NickName=0,
			PvpIcon=1,
			PvpResult=2,
			AddLadder=3,
			ReplayButton=4,
		}
		#endregion
		#region VariableDeclaration
		/// <summary>
		/// Root objects, one per layout. AllDisable hides all of them, and InitChatSimpleInfo turns
		/// on only the ones the current message needs.
		/// </summary>
		GameObject _partsNormal;
		GameObject _partsNormalMe;
		GameObject _partsSupport;
		GameObject _partsSupportMe;
		GameObject _partsReplay;
		GameObject _partsReplayMe;
		GameObject _partsGuildJoin;
		GameObject _partsSystem;
		GameObject _partsSystemInfo;

		// Normal
		UILabel _chatMessage;
		/// <summary>
		/// Bound under _partsNormal; the matching _me fields below are bound under _partsNormalMe.
		/// </summary>
		UILabel _nickName;
		UILabel _inputTime;
		ParentPortraitUI _creaturePortrait;
		UISprite _guildStatues;
		UISprite _pvpIcon;
		/// <summary>
		/// Exists only in the other-user layout and triggers OpenUserInfo outside the Dungeon
		/// scene.
		/// </summary>
		UIButton _userInfoButton;
		
		UILabel _meChatMessage;
		UILabel _meNickName;
		UILabel _meInputTime;
		ParentPortraitUI _meCreaturePortrait;
		UISprite _meGuildStatues;
		UISprite _mePvpIcon;
		
		// Support
		UILabel _supportCreatureName;
		ParentPortraitUI _supportCreaturePortrait;
		UILabel _supportCount;
		UISprite _supportGauge;
		UIButton _supportButton;
		
		UILabel _meSupportCreatureName;
		ParentPortraitUI _meSupportCreaturePortrait;
		UILabel _meSupportCount;
		UISprite _meSupportGauge;
		
		// Replay
		UILabel _replayNickName;
		UISprite _replayPvpIcon;
		UILabel _replayResult;
		UILabel _replayAddLadder;
		UIButton _replayButton;
		
		UILabel _meReplayNickName;
		UISprite _meReplayPvpIcon;
		UILabel _meReplayResult;
		UILabel _meReplayAddLadder;
		UIButton _meReplayButton;
		
		// GuildJoin
		UIButton _guildOkButton;
		UIButton _guildCancelButton;
		UILabel _guildMessage;
		GameObject _guildFixedMessage;
		
		// System
		UILabel _systemMessage;
		
		// SystemInfo
		UILabel _systemInfoMessage;
		UIButton _systemInfoButton;

		// BoxColliderSize
		private BoxCollider _boxCollider;
		
		// 채팅 메시지 인덱스
		private int _chatIndex;
		/// <summary>
		/// Stored for the owner; nothing in this class reads it.
		/// </summary>
		public int chatIndex
		{
			set
			{
				_chatIndex = value;
			}
			get
			{
				return _chatIndex;
			}
		}
		
		// 채팅 메시지 데이터
		ChatData _chatData;
		/// <summary>
		/// Set only by InitChatSimpleInfo. A null argument returns before the assignment, so the
		/// previous value stays in place.
		/// </summary>
		public ChatData chatData
		{
			get
			{
				return _chatData;
			}
		}
		
		// 채팅뷰 상의 정보
		ChattingView _chatView;
		
		#region PositionConstant
		/// <summary>
		/// Row heights used by InitChatSimpleInfo: 70 for a normal chat, 140 when a support, replay
		/// or guild-join part is added, 50 for log rows, and 4 as padding.
		/// </summary>
		private readonly float _defaultChatHeight = 70.0f;
		private readonly float _infoChatHeight = 140.0f;
		private readonly float _systemHeight = 50.0f;
		private readonly float _padding = 4.0f;

		/// <summary>
		/// Full gauge width read in Awake from the own-message gauge. It is the 100% width for both
		/// support gauges.
		/// </summary>
		private int _ageSize;
		private Vector3 _chatPosition = Vector3.zero;
		/// <summary>
		/// Number of plain characters ChangeLine allows before it inserts a newline.
		/// </summary>
		private int _limitLength = 20;
		/// <summary>
		/// Result of the last InitChatSimpleInfo call; the box collider is sized from it.
		/// </summary>
		private float _chatHeight = 50.0f;

		public float chatHeight
		{
			set
			{
				_chatHeight = value;
			}
			get
			{
				return _chatHeight;
			}
		}
		#endregion
		
		#endregion

		#region Unity_Funtions
		
		/// <summary>
		/// The dictionary indexers throw KeyNotFoundException if a child with the expected key is
		/// missing, so the prefab's child keys must match the enums above.
		/// </summary>
		void Awake()
		{
			Dictionary<int, GameObject> objList = UI.GetUIChildList<GameObject>(gameObject);
			_partsNormal = objList[(int)Parts.Common];
			_partsNormalMe = objList[(int)Parts.CommonMe];
			_partsSupport = objList[(int)Parts.Support];
			_partsSupportMe = objList[(int)Parts.SupportMe];
			_partsReplay = objList[(int)Parts.Replay];
			_partsReplayMe = objList[(int)Parts.ReplayMe];
			_partsGuildJoin = objList[(int)Parts.GuildJoin];
			_partsSystem = objList[(int)Parts.System];
			_partsSystemInfo = objList[(int)Parts.SystemInfo];
			
			// Normal Child Objs
			_chatMessage = UI.GetUIChildList<UILabel>(_partsNormal)[(int)CommonParts.Message];
			_nickName = UI.GetUIChildList<UILabel>(_partsNormal)[(int)CommonParts.NickName];
			_inputTime = UI.GetUIChildList<UILabel>(_partsNormal)[(int)CommonParts.InputTime];
			_creaturePortrait = new ParentPortraitUI(UI.GetUIChildList<GameObject>(_partsNormal)[(int)CommonParts.CreatureIcon]);
			_guildStatues = UI.GetUIChildList<UISprite>(_partsNormal)[(int)CommonParts.GuildSataues];
			_pvpIcon = UI.GetUIChildList<UISprite>(_partsNormal)[(int)CommonParts.PvpIcon];
			_userInfoButton = UI.GetUIChildList<UIButton>(_partsNormal)[(int)CommonParts.VisitButton];
			
			// NormalMe Child Objs
			_meChatMessage = UI.GetUIChildList<UILabel>(_partsNormalMe)[(int)CommonParts.Message];
			_meNickName = UI.GetUIChildList<UILabel>(_partsNormalMe)[(int)CommonParts.NickName];
			_meInputTime = UI.GetUIChildList<UILabel>(_partsNormalMe)[(int)CommonParts.InputTime];
			_meCreaturePortrait = new ParentPortraitUI(UI.GetUIChildList<GameObject>(_partsNormalMe)[(int)CommonParts.CreatureIcon]);
			_meGuildStatues = UI.GetUIChildList<UISprite>(_partsNormalMe)[(int)CommonParts.GuildSataues];
			_mePvpIcon = UI.GetUIChildList<UISprite>(_partsNormalMe)[(int)CommonParts.PvpIcon];
			
			// Support Child Objs
			_supportCreatureName = UI.GetUIChildList<UILabel>(_partsSupport)[(int)SupportParts.CreatureName];
			_supportCreaturePortrait = new ParentPortraitUI(UI.GetUIChildList<GameObject>(_partsSupport)[(int)SupportParts.CreatureIcon]);
			_supportCount = UI.GetUIChildList<UILabel>(_partsSupport)[(int)SupportParts.SupportCount];
			_supportGauge = UI.GetUIChildList<UISprite>(_partsSupport)[(int)SupportParts.SupportGauge];
			_supportButton = UI.GetUIChildList<UIButton>(_partsSupport)[(int)SupportParts.SupportButton];
			
			// SupportMe Child Objs
			_meSupportCreatureName = UI.GetUIChildList<UILabel>(_partsSupportMe)[(int)SupportParts.CreatureName];
			_meSupportCreaturePortrait = new ParentPortraitUI(UI.GetUIChildList<GameObject>(_partsSupportMe)[(int)SupportParts.CreatureIcon]);
			_meSupportCount = UI.GetUIChildList<UILabel>(_partsSupportMe)[(int)SupportParts.SupportCount];
			_meSupportGauge = UI.GetUIChildList<UISprite>(_partsSupportMe)[(int)SupportParts.SupportGauge];
			
			// Replay Child Objs
			_replayNickName = UI.GetUIChildList<UILabel>(_partsReplay)[(int)ReplayParts.NickName];
			_replayPvpIcon = UI.GetUIChildList<UISprite>(_partsReplay)[(int)ReplayParts.PvpIcon];
			_replayResult = UI.GetUIChildList<UILabel>(_partsReplay)[(int)ReplayParts.PvpResult];
			_replayAddLadder = UI.GetUIChildList<UILabel>(_partsReplay)[(int)ReplayParts.AddLadder];
			_replayButton = UI.GetUIChildList<UIButton>(_partsReplay)[(int)ReplayParts.ReplayButton];
			
			// ReplayMe Child Objs
			_meReplayNickName = UI.GetUIChildList<UILabel>(_partsReplayMe)[(int)ReplayParts.NickName];
			_meReplayPvpIcon = UI.GetUIChildList<UISprite>(_partsReplayMe)[(int)ReplayParts.PvpIcon];
			_meReplayResult = UI.GetUIChildList<UILabel>(_partsReplayMe)[(int)ReplayParts.PvpResult];
			_meReplayAddLadder = UI.GetUIChildList<UILabel>(_partsReplayMe)[(int)ReplayParts.AddLadder];
			_meReplayButton = UI.GetUIChildList<UIButton>(_partsReplayMe)[(int)ReplayParts.ReplayButton];
			
			// GuildJoin Child Objs
			_guildOkButton = UI.GetUIChildList<UIButton>(_partsGuildJoin)[(int)GuildJoinParts.OkButton];
			_guildCancelButton = UI.GetUIChildList<UIButton>(_partsGuildJoin)[(int)GuildJoinParts.CancelButton];
			_guildMessage = UI.GetUIChildList<UILabel>(_partsGuildJoin)[(int)GuildJoinParts.Message];
			_guildFixedMessage = UI.GetUIChildList<GameObject>(_partsGuildJoin)[(int)GuildJoinParts.FixedMessage];
			
			// System Child Objs
			_systemMessage = UI.GetUIChildList<UILabel>(_partsSystem)[(int)SystemParts.Message];
			
			// SystemInfo Child Objs
			_systemInfoMessage = UI.GetUIChildList<UILabel>(_partsSystemInfo)[(int)SystemParts.Message];
			_systemInfoButton = UI.GetUIChildList<UIButton>(_partsSystemInfo)[(int)SystemParts.InfoButton];
			
			// Read here, before InitChatSimpleInfo ever changes the gauge width, so it holds the
			// prefab's full width.
			_ageSize = _meSupportGauge.width;
			_boxCollider = GetComponent<BoxCollider>();
			
			// In the Dungeon scene these buttons are disabled and get no click handlers at all.
			// Enabling them later, as the replay branch does outside the dungeon, cannot start
			// these actions there.
			if( SceneChanger.curScene == SceneList.Dungeon )
			{
				_userInfoButton.isEnabled = false;
				_supportButton.isEnabled = false;
				_replayButton.isEnabled = false;
				_meReplayButton.isEnabled = false;
			}
			else
			{
				EventDelegate.Add(_userInfoButton.onClick, OpenUserInfo);
				EventDelegate.Add(_supportButton.onClick, OpenSupportingView);
				EventDelegate.Add(_replayButton.onClick, PlayReplay);
				EventDelegate.Add(_meReplayButton.onClick, PlayReplay);
			}
			// The guild buttons get their handlers in every scene; InitChatSimpleInfo decides
			// whether they are enabled.
			EventDelegate.Add(_guildOkButton.onClick, RequestJoinAccept);
			EventDelegate.Add(_guildCancelButton.onClick, RequestJoinDenied);
			
			AllDisable();
		}
		#endregion

		#region PrivateFunction
		/// <summary>
		/// Needed because a row object is reused for different messages, and any layout left active
		/// would show stale content.
		/// </summary>
		private void AllDisable()
		{
			_partsNormal.SetActive(false);
			_partsNormalMe.SetActive(false);
			_partsSupport.SetActive(false);
			_partsSupportMe.SetActive(false);
			_partsGuildJoin.SetActive(false);
			_partsReplay.SetActive(false);
			_partsReplayMe.SetActive(false);
			_partsSystem.SetActive(false);
			_partsSystemInfo.SetActive(false);
		}
		#endregion

		#region PublicFunction
		/// <summary>
		/// Steps run in a fixed order: reset, classify, fill the labels, compute the height, then
		/// size the collider. The height step reads each label's height after its text has been
		/// set. On null data the method returns with every layout hidden, and _chatHeight and the
		/// collider keep their previous values.
		/// </summary>
		public void InitChatSimpleInfo(ChattingView chatView, ChatData data)
		{
			AllDisable();
			if( data == null ) return;
			
			_chatView = chatView;
			_chatData = data;
			
			bool isMe = false;
			// isMe chooses between the own-message and the other-user layouts in every non-log
			// branch below.
			if( chatData.writerId == GSingleton<StorageUser>.instance.userId )
				isMe = true;
			
			ChatMessageType type;
			// A Normal parsing type counts as Log when typeChatId is zero or negative and as Chat
			// otherwise. Every other parsing type gets its category from TableMessageParser.
			if( chatData.parsingType == MessageParsingType.Normal)
			{
				if( chatData.typeChatId <= 0 )
				{
					type = ChatMessageType.Log;
				}
				else
				{
					type = ChatMessageType.Chat;
				}
			}
			else
			{
				type = TableMessageParser.GetChatMessageType((int)chatData.parsingType);
			}
			
			// Log rows use only the System or SystemInfo root and get a fixed height.
			if( type == ChatMessageType.Log )
			{
				// Creature announcements show an info button that opens a creature popup.
				if( chatData.parsingType == MessageParsingType.GetGoodCreature 
				   || chatData.parsingType == MessageParsingType.HighUpgradeSuccess 
				   || chatData.parsingType == MessageParsingType.TranscendSuccess )
				{
					// 시스템 인포 크리쳐
					_partsSystemInfo.SetActive(true);
					// Cleared before re-adding because the row is reused. Without this, handlers
					// would pile up and one click would open the popup several times.
					_systemInfoButton.onClick.Clear();
					if( SceneChanger.curScene == SceneList.Dungeon )
					{
						_systemInfoButton.isEnabled = false;
					}
					else
					{
						_systemInfoButton.isEnabled = true;
						EventDelegate.Add(_systemInfoButton.onClick, OpenCreaturePopup);
					}

					// parsing_string holds tab-separated fields whose positions depend on the
					// type. For GetGoodCreature the name is at 0, the table number at 1 and the
					// third argument at 2. For HighUpgradeSuccess and TranscendSuccess the first
					// argument is at 0, the name at 1, the table number at 2 and the last argument
					// at 3. int.Parse throws on a non-numeric field, and too few fields throw
					// IndexOutOfRangeException.
					string[] msgs = chatData.originData.parsing_string.Split('\t');
					int tableNo = -1;
					if( chatData.parsingType == MessageParsingType.GetGoodCreature )
						tableNo = int.Parse(msgs[1]);
					else if( chatData.parsingType == MessageParsingType.HighUpgradeSuccess )
						tableNo = int.Parse(msgs[2]);
					else if( chatData.parsingType == MessageParsingType.TranscendSuccess )
						tableNo = int.Parse(msgs[2]);
					
					// Only the four listed grades map to a color tag; any other grade leaves
					// gradeColor empty.
					CreatureGrade grade = TableCreature.GetGradeType(tableNo);
					string gradeColor = string.Empty;
					if( grade == CreatureGrade.GradeNormal )
						gradeColor = "[ffffff]";
					else if( grade == CreatureGrade.GradeHero )
						gradeColor = "[22d4ff]";
					else if( grade == CreatureGrade.GradeUnique )
						gradeColor = "[ee37e2]";
					else if( grade == CreatureGrade.GradeLegend )
						gradeColor = "[ea6f10]";
					
					string nameColored = string.Empty;
					if( chatData.parsingType == MessageParsingType.GetGoodCreature )
					{
						nameColored = Text.StringFormat(gradeColor, msgs[0]);
					}
					else if( chatData.parsingType == MessageParsingType.HighUpgradeSuccess )
					{
						nameColored = Text.StringFormat(gradeColor, msgs[1]);
					}
					else if( chatData.parsingType == MessageParsingType.TranscendSuccess )
					{
						nameColored = Text.StringFormat(gradeColor, msgs[1]);
					}

					// The grade name comes from GetCreatureGradeColorName and is combined with a
					// fixed tag. Unlike the item branch, it is not wrapped with gradeColor.
					string gradeNameColored = Text.StringFormat(Util.GameContents.GetCreatureGradeColorName(tableNo), "[ffffff]");

					if( chatData.parsingType == MessageParsingType.GetGoodCreature )
					{	// 획득
						// The template comes from TableMessageParser. Here {0} is the colored
						// name, {1} the grade name and {2} the third field, so the template must
						// not use more placeholders than the arguments given.
						_systemInfoMessage.text = string.Format(TableMessageParser.GetContents((int)chatData.parsingType), nameColored, gradeNameColored, msgs[2]);
					}
					else if( chatData.parsingType == MessageParsingType.HighUpgradeSuccess )
					{	// 특진 성공
						_systemInfoMessage.text = string.Format(TableMessageParser.GetContents((int)chatData.parsingType), msgs[0], nameColored, gradeNameColored, msgs[3]);
					}
					else if( chatData.parsingType == MessageParsingType.TranscendSuccess )
					{	// 초월 성공
						_systemInfoMessage.text = string.Format(TableMessageParser.GetContents((int)chatData.parsingType), msgs[0], nameColored, gradeNameColored, msgs[3]);
					}
				}
				else if( chatData.parsingType == MessageParsingType.GetGoodItem
						|| chatData.parsingType == MessageParsingType.HighItemUpgradeSuccess
						|| chatData.parsingType == MessageParsingType.ItemEvoSuccess )
				{
					// 시스템 인포 아이템
					_partsSystemInfo.SetActive(true);
					// Cleared for the same reason as in the creature branch, so exactly one
					// OpenItemPopup handler stays attached.
					_systemInfoButton.onClick.Clear();
					if( SceneChanger.curScene == SceneList.Dungeon )
					{
						_systemInfoButton.isEnabled = false;
					}
					else
					{
						_systemInfoButton.isEnabled = true;
						EventDelegate.Add(_systemInfoButton.onClick, OpenItemPopup);
					}
										
					// The field layout differs from the creature one. GetGoodItem has the name at
					// 1 and the table number at 2. ItemEvoSuccess has the table number at 1 and
					// the name at 2. HighItemUpgradeSuccess has the name at 1, the table number at
					// 2 and an extra argument at 3.
					string[] msgs = chatData.originData.parsing_string.Split('\t');
					int tableNo = -1;
					if( chatData.parsingType == MessageParsingType.GetGoodItem)
						tableNo = int.Parse(msgs[2]);
					else if( chatData.parsingType == MessageParsingType.ItemEvoSuccess)
						tableNo = int.Parse(msgs[1]);
					else if( chatData.parsingType == MessageParsingType.HighItemUpgradeSuccess)
						tableNo = int.Parse(msgs[2]);
					                                
					CreatureItemGrade grade = TableCreatureItem.GetItemGradeType(tableNo);
					string gradeColor = string.Empty;
					if( grade == CreatureItemGrade.GradeNormal )
						gradeColor = "[ffffff]";
					else if( grade == CreatureItemGrade.GradeHero )
						gradeColor = "[22d4ff]";
					else if( grade == CreatureItemGrade.GradeUnique )
						gradeColor = "[ee37e2]";
					else if( grade == CreatureItemGrade.GradeLegend )
						gradeColor = "[ea6f10]";
					
					string nameColored = string.Empty;
					if( chatData.parsingType == MessageParsingType.GetGoodItem )
					{
						nameColored = Text.StringFormat(gradeColor, msgs[1]);
					}
					else if( chatData.parsingType == MessageParsingType.ItemEvoSuccess )
					{
						nameColored = Text.StringFormat(gradeColor, msgs[2]);
					}
					else if( chatData.parsingType == MessageParsingType.HighItemUpgradeSuccess )
					{
						nameColored = Text.StringFormat(gradeColor, msgs[1]);
					}
					
					// The item grade name is wrapped twice: first by the fixed tag, then by the
					// grade color tag.
					string gradeNameColored = Text.StringFormat(gradeColor, Text.StringFormat(Util.GameContents.GetItemGradeColorName(tableNo), "[ffffff]"));
					
					if( chatData.parsingType == MessageParsingType.GetGoodItem )
					{	// 획득
						_systemInfoMessage.text = string.Format(TableMessageParser.GetContents((int)chatData.parsingType), msgs[0], nameColored, gradeNameColored);
					}
					else if( chatData.parsingType == MessageParsingType.ItemEvoSuccess )
					{	// 진화 성공
						// ItemEvoSuccess passes the grade name before the item name, the reverse
						// of the other two item templates.
						_systemInfoMessage.text = string.Format(TableMessageParser.GetContents((int)chatData.parsingType), msgs[0], gradeNameColored, nameColored);
					}
					else if( chatData.parsingType == MessageParsingType.HighItemUpgradeSuccess )
					{	// 초월 성공
						_systemInfoMessage.text = string.Format(TableMessageParser.GetContents((int)chatData.parsingType), msgs[0], nameColored, gradeNameColored, msgs[3]);
					}					
				}
				else
				{
					// 시스템
					_partsSystem.SetActive(true);
					// A plain system row shows the raw contents when typeChatId is zero or
					// negative, and parsingMessage otherwise.
					if( chatData.typeChatId <= 0 )
					{
						_systemMessage.text = chatData.contents;
					}
					else
					{
						_systemMessage.text = chatData.parsingMessage;
					}
				}
				// Every log row gets the fixed 50 height no matter how long its text is, and 54
				// after the padding below.
				_chatHeight = _systemHeight;
			}
			else
			{
				#region 입력한 채팅의 표시
				// The time label shows whole days when there is at least one day. Otherwise it
				// shows hours when there is at least one, and otherwise minutes. For example, 1
				// day 5 hours shows 1 day, and 40 seconds shows 0 minutes.
				TimeSpan timeGap = chatData.GetAddedTime();
				// The own-message and other-user blocks below are the same except for which fields
				// they fill and how they compute the height.
				if(isMe == true)
				{
					_partsNormalMe.SetActive(true);
					// 이름표시
					_meNickName.text = chatData.writerName;
					// 메시지
					if( string.IsNullOrEmpty(chatData.contents) )
					{
						// An empty contents string falls back to parsingMessage. Either way the
						// text goes through ChangeLine for color tags and line breaks.
						_meChatMessage.text = ChangeLine(chatData.parsingMessage);
					}
					else
					{
						_meChatMessage.text = ChangeLine(chatData.contents);
					}
					
					
					// 리그에 따른 pvp아이콘 표시
					if (0 < chatData.league)
					{
						// A positive league shows the league PvP icon in place of the guild icon.
						// Otherwise the guild icon sprite is named from the lowercase string form
						// of guildMemberLevel.
						_meGuildStatues.gameObject.SetActive(false);
						_mePvpIcon.gameObject.SetActive(true);

						_mePvpIcon.spriteName = TableLeague.GetIconName(chatData.league);
					}
					// 리그가 없으면 직급에 따른 길드아이콘 표시
					else
					{
						_mePvpIcon.gameObject.SetActive(false);
						_meGuildStatues.gameObject.SetActive(true);
						
						_meGuildStatues.spriteName = "icon_guild_member_class_" + 
														chatData.guildMemberLevel.ToString().ToLower();
					}
					
					// 시간표시
					if( timeGap.Days > 0 )
					{
						_meInputTime.text = Localize.GetLocalizeText("DaysAgo", timeGap.Days );
					}
					else if( timeGap.Hours > 0 )
					{
						_meInputTime.text = Localize.GetLocalizeText("HoursAgo", timeGap.Hours );
					}
					else
					{
						_meInputTime.text = Localize.GetLocalizeText("MinsAgo", timeGap.Minutes );
					}
					// 크리처 아이콘
					_meCreaturePortrait.SetPortrait(ItemType.Creature, 
					                                chatData.leaderCreatureId, -1, 
					                                PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, 
					                                gameObject.layer,
					                                false);
					
					// 위치 계산
					if(32 <= _meChatMessage.height)
					{
						// A message label 32 or taller adds its height minus 16. For example,
						// height 48 gives 4 + 70 + 32 = 106, and 110 after the final padding. A
						// shorter label gives 74, then 78.
						_chatHeight = _padding + _defaultChatHeight + (_meChatMessage.height - 16);
					}
					else
					{
						_chatHeight = _padding + _defaultChatHeight;
					}
				}
				else
				{
					_partsNormal.SetActive(true);
					// 이름표시
					_nickName.text = chatData.writerName;
					// 메시지
					if( string.IsNullOrEmpty(chatData.contents) )
					{
						_chatMessage.text = ChangeLine(chatData.parsingMessage);
					}
					else
					{
						_chatMessage.text = ChangeLine(chatData.contents);
					}
					// 리그에 따른 pvp아이콘 표시
					if (0 < chatData.league)
					{
						_guildStatues.gameObject.SetActive(false);
						_pvpIcon.gameObject.SetActive(true);
						
						_pvpIcon.spriteName = TableLeague.GetIconName(chatData.league);
					}
					else // 리그가 없으면 직급에 따른 길드아이콘 표시
					{
						_pvpIcon.gameObject.SetActive(false);
						_guildStatues.gameObject.SetActive(true);
						
						_guildStatues.spriteName = "icon_guild_member_class_" + 
							chatData.guildMemberLevel.ToString().ToLower();
					}

					// 시간표시
					if( timeGap.Days > 0 )
					{
						_inputTime.text = Localize.GetLocalizeText("DaysAgo", timeGap.Days );
					}
					else if( timeGap.Hours > 0 )
					{
						_inputTime.text = Localize.GetLocalizeText("HoursAgo", timeGap.Hours );
					}
					else
					{
						_inputTime.text = Localize.GetLocalizeText("MinsAgo", timeGap.Minutes );
					}
					
					// 크리처 아이콘
					_creaturePortrait.SetPortrait(ItemType.Creature, 
					                                chatData.leaderCreatureId, -1,
					                                PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, 
					                                gameObject.layer,
					                                false);

					// 위치 계산
					if(32 <= _chatMessage.height)
					{
						// The other-user height has no leading padding. Height 48 gives 70 + 32 =
						// 102, then 106 after the final padding.
						_chatHeight = _defaultChatHeight + (_chatMessage.height - 16);
					}
					else
					{
						_chatHeight = _defaultChatHeight;
					}
				}
				#endregion
				
				#region 특수한 채팅의 표시
				// Special types turn on an extra part group on top of the normal chat layout and
				// replace _chatHeight, which is based on the 140 info height. All other types keep
				// the normal height computed above.
				switch(chatData.parsingType)
				{
				case MessageParsingType.SupportRequest:
					// 서포트 요청
					if(isMe == true)
					{
						_partsSupportMe.SetActive(true);
						// 크리쳐 이름
						StringBuilder name = new StringBuilder();
						// Builds a colored level prefix, the level, a color reset and the
						// creature's table name into one label string.
						name.Append("[ffd776]");
						name.Append(Localization.Get("Lv"));
						name.Append(".");
						name.Append(chatData.upgradingCreatureLevel);
						name.Append(" [ffffff]");
						name.Append(TableCreature.GetName(chatData.upgradingCreatureTableNo));
						_meSupportCreatureName.text = name.ToString();
						
						// 크리쳐 아이콘
						_meSupportCreaturePortrait.SetPortrait(ItemType.Creature, 
					                                chatData.upgradingCreatureTableNo, -1, 
					                                PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, 
					                                gameObject.layer);
						
						// 서포트 카운트
						_meSupportCount.text = string.Format("{0}/{1}", chatData.receivedCount, TableInitData.GetGuildEnforceRequestMaxCount(1));
						// The gauge is switched on before its width is set and is hidden again
						// below when nothing has been received.
						_meSupportGauge.gameObject.SetActive(true);
						// Percentage of received support against the maximum from TableInitData.
						// For example, 3 of 5 gives 60, so the width is the int part of _ageSize *
						// 0.6. At 100 or more the width is capped at _ageSize.
						float ratio = ((float)chatData.receivedCount / TableInitData.GetGuildEnforceRequestMaxCount(1)) * 100;
						if( ratio >= 100 )
							_meSupportGauge.width = _ageSize;
						else
							_meSupportGauge.width = (int) (_ageSize * (ratio / 100));
						
						if( chatData.receivedCount <= 0 )
						{
							_meSupportGauge.gameObject.SetActive(false);
						}

						// A label 32 or taller adds its height minus 16; a shorter one adds its
						// full height. For example, height 20 gives 140 + 20 = 160, and 164 after
						// padding.
						if(32 <= _meChatMessage.height)
						{
							_chatHeight = _infoChatHeight + (_meChatMessage.height - 16);
						}
						else
						{
							_chatHeight = _infoChatHeight + _meChatMessage.height;
						}
					}
					else
					{
						_partsSupport.SetActive(true);
						// 크리쳐 이름
						StringBuilder name = new StringBuilder();
						name.Append("[ffd776]");
						name.Append(Localization.Get("Lv"));
						name.Append(".");
						name.Append(chatData.upgradingCreatureLevel);
						name.Append(" [ffffff]");
						name.Append(TableCreature.GetName(chatData.upgradingCreatureTableNo));
						_supportCreatureName.text = name.ToString();
						
						// 크리쳐 아이콘
						_supportCreaturePortrait.SetPortrait(ItemType.Creature, 
						                                chatData.upgradingCreatureTableNo, -1, 
						                                PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, 
						                                gameObject.layer);
						
						// 서포트 카운트
						_supportCount.text = string.Format("{0}/{1}", chatData.receivedCount, TableInitData.GetGuildEnforceRequestMaxCount(1));
						_supportGauge.gameObject.SetActive(true);
						float ratio = ((float)chatData.receivedCount / TableInitData.GetGuildEnforceRequestMaxCount(1)) * 100;
						if( ratio >= 100 )
							_supportGauge.width = _ageSize;
						else
							_supportGauge.width = (int) (_ageSize * (ratio / 100));
						
						if( chatData.receivedCount <= 0 )
						{
							_supportGauge.gameObject.SetActive(false);
						}
						
						// Support is blocked in the Dungeon scene and once the received count
						// reaches the maximum.
						if( SceneChanger.curScene == SceneList.Dungeon
						|| TableInitData.GetGuildEnforceRequestMaxCount(1) <= chatData.receivedCount)
						{
							_supportButton.isEnabled = false;
						}
						else
						{
							_supportButton.isEnabled = true;
						}

						if(32 <= _chatMessage.height)
						{
							_chatHeight = _infoChatHeight + (_chatMessage.height - 16);
						}
						else
						{
							_chatHeight = _infoChatHeight + _chatMessage.height;
						}
					}
					break;
				
				// The replay layout shows the opponent's nickname and ladder gain. The PvP icon is
				// always hidden here.
				case MessageParsingType.ReplayShare:
					// 리플레이
					if(isMe == true)
					{
						_partsReplayMe.SetActive(true);
						_meReplayNickName.text = chatData.enemyNickName;
						_meReplayAddLadder.text = chatData.gainLadderScore.ToString();
						
						// The button stays in its current enabled state inside the Dungeon scene,
						// which Awake set to disabled.
						_meReplayPvpIcon.gameObject.SetActive(false);

						if(SceneChanger.curScene != SceneList.Dungeon)
						{
							_meReplayButton.isEnabled = true;
						}
						
						if(32 <= _meChatMessage.height)
						{
							_chatHeight = _infoChatHeight + (_meChatMessage.height - 16);
						}
						else
						{
							_chatHeight = _infoChatHeight + _meChatMessage.height;
						}
					}
					else
					{
						_partsReplay.SetActive(true);
						_replayNickName.text = chatData.enemyNickName;
						_replayAddLadder.text = chatData.gainLadderScore.ToString();

						_replayPvpIcon.gameObject.SetActive(false);

						if(SceneChanger.curScene != SceneList.Dungeon)
						{
							_replayButton.isEnabled = true;
						}

						if(32 <= _chatMessage.height)
						{
							_chatHeight = _infoChatHeight + (_chatMessage.height - 16);
						}
						else
						{
							_chatHeight = _infoChatHeight + _chatMessage.height;
						}
					}
					break;
				
				// Both guild buttons are shown but start disabled. Only a current user with a
				// guild member type other than None and at or below Officer in the enum's order
				// can press them.
				case MessageParsingType.JoinRequest:
					// 길드 가입요청
					_partsGuildJoin.SetActive(true);
					_guildOkButton.gameObject.SetActive(true);
					_guildCancelButton.gameObject.SetActive(true);
					_guildOkButton.isEnabled = false;
					_guildCancelButton.isEnabled = false;
					_guildFixedMessage.gameObject.SetActive(true);
					_guildMessage.gameObject.SetActive(false);

					GuildMemberLevel memberLevel = GSingleton<StorageUser>.instance.guildData.memberType;
					if( GuildMemberLevel.None != memberLevel 
						&& GuildMemberLevel.Officer >= memberLevel)
					{
						_guildOkButton.isEnabled = true;
						_guildCancelButton.isEnabled = true;
					}
					
					if(isMe == true)
					{
						if(32 <= _meChatMessage.height)
						{
							_chatHeight = _infoChatHeight + (_meChatMessage.height - 16);
						}
						else
						{
							_chatHeight = _infoChatHeight + _meChatMessage.height;
						}
					}
					else
					{
						if(32 <= _chatMessage.height)
						{
							_chatHeight = _infoChatHeight + (_chatMessage.height - 16);
						}
						else
						{
							_chatHeight = _infoChatHeight + _chatMessage.height;
						}
					}
					break;
				
				// Accept and reject messages reuse the guild-join layout with the buttons and
				// fixed text hidden, showing only parsingMessage.
				case MessageParsingType.AcceptRequest:
				case MessageParsingType.RejectRequest:
					// 길드 가입 수락 or 반려
					_partsGuildJoin.SetActive(true);
					_guildOkButton.gameObject.SetActive(false);
					_guildCancelButton.gameObject.SetActive(false);
					_guildFixedMessage.gameObject.SetActive(false);
					_guildMessage.gameObject.SetActive(true);
					_guildMessage.text = chatData.parsingMessage;
					if(isMe == true)
					{
						if(32 <= _meChatMessage.height)
						{
							_chatHeight = _infoChatHeight + (_meChatMessage.height - 16);
						}
						else
						{
							_chatHeight = _infoChatHeight + _meChatMessage.height;
						}
					}
					else
					{
						if(32 <= _chatMessage.height)
						{
							_chatHeight = _infoChatHeight + (_chatMessage.height - 16);
						}
						else
						{
							_chatHeight = _infoChatHeight + _chatMessage.height;
						}
					}
					break;
				}
				#endregion
			}
			// 채팅 사이즈 보정
			_chatHeight += _padding;
			
			// 크기 보정
			_boxCollider.size = new Vector3(480, _chatHeight, 1);
			// Padding is added to every row, log rows included, before the collider is sized. The
			// collider is 480 wide and centred half its height below the pivot, so it reaches
			// downward from the row's top. For example, a height of 78 puts the centre at y = -39.
			_boxCollider.center = new Vector3(0, -(_chatHeight * 0.5f), 0);
		}
		
		// 크리쳐 정보 보기
		void OpenCreaturePopup()
		{
			// GetOriginWord returns the creature table number as text. Convert.ToInt32 throws on a
			// non-numeric value.
			CreaturePopup popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
			string originWord = _chatData.GetOriginWord(WordParsingType.CreatureName);
			int tableNo = Convert.ToInt32(originWord);

			// Builds a display-only creature with id -1 and fixed placeholder stats, so the popup
			// shows table data rather than an owned creature.
			CreatureData data = new CreatureData(-1, tableNo, 1, 1, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);
			popup.OpenPopup(data, CreaturePopupStyle.LAYOUT_INFO);

			// The callback is registered before the chat closes, so closing the popup brings the
			// chat back.
			popup.SetCloseAfterFunc( _chatView.OpenChat );
			_chatView.CloseChat();
		}
		
		// 아이템 정보 보기
		void OpenItemPopup()
		{
			// Same flow as OpenCreaturePopup, but the table number comes from the item-name word
			// and opens an info-style ItemPopup.
			ItemPopup popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
			string originWord = _chatData.GetOriginWord(WordParsingType.ItemName);
			int tableNo = Convert.ToInt32(originWord);
			
			// Display-only item with id -1 and placeholder values.
			ItemData data = new ItemData(-1, tableNo, 1, 0, 0, 0, 0, false);
			popup.OpenPopup(data, false, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
			
			popup.SetCloseAfterFunc( _chatView.OpenChat );
			_chatView.CloseChat();
		}
		
		/// <summary>
		/// 채팅뷰에서 유저 정보 보기 통신
		/// </summary>
		void OpenUserInfo()
		{
			// Asks the server for the writer's profile; ResponseGetUserInfo handles the reply.
			Request request = new Request();
			request.user_id = _chatData.writerId;
			
			NetSingleton<GameNetHandler_Clone>.instance.Send
				(C2S_Command.GET_USER_INFO, request, ResponseGetUserInfo, true);
		}

		/// <summary>
		///  유저 정보 수신(방문 UI로 연결)
		/// </summary>
		/// <param name="msg">Message.GET_USER_INFO.Response</param>
		void ResponseGetUserInfo(Response msg)
		{
			// The chat closes only once the reply arrives, and the visit view reopens it when it
			// closes.
			_chatView.CloseChat();
			
			UserData visitUserData = new UserData(msg.user_info);
			// The user id is taken from the chat message rather than from the response data.
			visitUserData._userId = _chatData.writerId;
			FormationDeck visitFormationData = new FormationDeck(msg.user_info.creature_list);
			
			VisitUIView view = (VisitUIView)ContentsViewBase.GetView(ViewNo.VisitUIView);
			view.OpenView();
			view.SetCloseAfterFunc( _chatView.OpenChat );
			
			// Guild management options are offered only in guild chat and only when the visited
			// user has a guild name. Otherwise all three flags are false.
			if( GSingleton<StorageGameOption>.instance.chattingviewType == ChattingViewType.GuildChat
				&& !string.IsNullOrEmpty(visitUserData._guildName))
			{
				bool isLeaderOrAttendant = false;
				// True when the current user's member type is not None and is at or below Officer
				// in the enum's order.
				if( false == isLeaderOrAttendant
					&& GuildMemberLevel.None != GSingleton<StorageUser>.instance.guildData.memberType
					&& GuildMemberLevel.Officer >= GSingleton<StorageUser>.instance.guildData.memberType)
				{
					isLeaderOrAttendant = true;
				}
				
				bool isGuildVisitMemberLeaderOrAttendant = false;
				// The same rank test, applied to the visited user.
				if( GuildMemberLevel.None != visitUserData._memberLevel
				   && GuildMemberLevel.Officer >= visitUserData._memberLevel)
				{
					isGuildVisitMemberLeaderOrAttendant = true;
				}
				
				view.SetVisitView(visitUserData, visitFormationData, msg.user_info.guild_mark,
				                  true, isLeaderOrAttendant, isGuildVisitMemberLeaderOrAttendant);
			}
			else    view.SetVisitView(visitUserData, visitFormationData, msg.user_info.guild_mark, false, false, false);
		}
		
		/// <summary>
		/// 채팅 서포트 보기
		/// </summary>
		void OpenSupportingView()
		{
			// The chat closes before the popup opens, and the popup's close-after callback reopens
			// it.
			_chatView.CloseChat();
			RequestData requestData = new RequestData(_chatData);
			
			LevelUpSupportPopup popup = (LevelUpSupportPopup)PopupBase.GetPopup(PopupUINo.LevelUpSupportPopup);
			popup.OpenPopup(false);
			popup.SetPopup(requestData);
			popup.SetCloseAfterFunc(_chatView.OpenChat);
		}
		
		// 리플레이 서버에 요청 보내서 재생
		void PlayReplay()
		{
			// The chat closes as soon as the request is sent, before the replay data arrives.
			_chatView.CloseChat();
			
			Request request = new Request();
			request.duel_id = _chatData.duelId;
			NetSingleton<GameNetHandler_Clone>.instance.Send
				(C2S_Command.DOWNLOAD_REPLAY, request, ResponseDownloadReplay, true);
		}
		
		// 리플레이 서버에 요청 결과 받음
		void ResponseDownloadReplay(Response msg)
		{
			// The replay must be loaded and the processor type set before the scene change, so the
			// Dungeon scene starts in replay mode.
			GSingleton<ReplayHandler>.instance.LoadReplay(msg.replay_data);
			GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.ReplayDungeon;
			SceneChanger.ChangeScene(SceneList.Dungeon);
		}
		
		// 가입 신청 수락
		void RequestJoinAccept()
		{
			// Sends ACCEPT_GUILD_MEMBER for this message's chatId without the reject flag.
			Request request = new Request();
			request.chat_id = _chatData.chatId;
			
			NetSingleton<GameNetHandler_Clone>.instance.Send
				(C2S_Command.ACCEPT_GUILD_MEMBER, request,  ResponseJoinAccept, true);
		}
		
		// 가입 신청 수락 응답
		void ResponseJoinAccept(Response msg)
		{
			// Switches the row to its message state locally using the current user's nickname.
			// _chatData is not changed, so rebuilding the row from the same data shows the buttons
			// again.
			_guildOkButton.gameObject.SetActive(false);
			_guildCancelButton.gameObject.SetActive(false);
			_guildFixedMessage.gameObject.SetActive(false);
			_guildMessage.gameObject.SetActive(true);
			_guildMessage.text = Localize.GetLocalizeText("Chat_AcceptJoin", 
			                                                  GSingleton<StorageUser>.instance.nickName);
		}
		
		// 가입 신청 수락 거절
		void RequestJoinDenied()
		{
			// Uses the same command as accepting; the reject flag is the only difference.
			Request request = new Request();
			request.chat_id = _chatData.chatId;
			request.reject = true;
			NetSingleton<GameNetHandler_Clone>.instance.Send
				(C2S_Command.ACCEPT_GUILD_MEMBER, request,  ResponseJoinDenied, true);
		}
		
		// 가입 신청 수락 거절 응답
		void ResponseJoinDenied(Response msg)
		{
			// Besides updating the row, this writes the rejection text into _chatData.contents and
			// refreshes the guild chat, so the change survives a rebuild.
			_guildOkButton.gameObject.SetActive(false);
			_guildCancelButton.gameObject.SetActive(false);
			_guildFixedMessage.gameObject.SetActive(false);
			_guildMessage.gameObject.SetActive(true);
			_guildMessage.text = Localize.GetLocalizeText("Chat_RejectJoin", 
			                                                  GSingleton<StorageUser>.instance.nickName);
			_chatData.contents = Localize.GetLocalizeText("Chat_RejectJoin", 
			                                                   GSingleton<StorageUser>.instance.nickName);

			_chatView.RefreshChat(ChattingViewType.GuildChat);
		}

		/// <summary>
		/// Only y comes from the caller. x and z always stay zero from _chatPosition, which
		/// overrides any other local position.
		/// </summary>
		public void SetPosition(float positionY)
		{
			_chatPosition.y = positionY;
			transform.localPosition = _chatPosition;
		}
		#endregion
		
		#region ProtectedFunction
		/// <summary>
		/// Wraps text so that no line has more than _limitLength plain characters. Bracketed color
		/// tags are counted separately and never split. For example, a 25-character plain message
		/// becomes its first 20 characters, a newline, then the last 5.
		/// </summary>
		string ChangeLine(string inputText)
		{
			int checkCount = 0;
			int length = inputText.Length;
			bool isInColor = false;
			int colorFormatLength = 0;
			
			// Runs first so that <cN> codes become bracket tags the scanner below can recognise.
			inputText = ChangeColor(inputText);
			string checkColor = string.Empty;
			
			for (int index = 0; index < length; index++)
			{
				// Inside a tag, characters are counted in colorFormatLength. The tag ends at ']',
				// but that closing character is still processed in this iteration.
				if(isInColor == true)
				{
					if(string.Equals("]", inputText[index].ToString(), StringComparison.OrdinalIgnoreCase)) isInColor = false;
					if(_limitLength == (checkCount + colorFormatLength))
					{
						// index - colorFormatLength - 1 is the position of the '[' that opened the
						// tag. The newline therefore goes before the whole tag, and index++ skips
						// over the inserted character.
						inputText = inputText.Insert(index - colorFormatLength - 1, "\n");
						index++;
						checkCount = 0;
						colorFormatLength = 0;
					}
					else
					{
						colorFormatLength++;
					}
					continue;
				}
				
				if(string.Equals("[", inputText[index].ToString(), StringComparison.OrdinalIgnoreCase))
				{
					// A '[' opens tag mode only if a ']' appears somewhere after it; otherwise it
					// falls through uncounted as neither tag nor plain text.
					checkColor = inputText.Substring(index);
					if(checkColor.Contains("]"))
					{
						isInColor = true;
						colorFormatLength = 0;
					}
				}
				else
				{
					if(_limitLength == checkCount)
					{
						// The newline goes in front of the current character. The count restarts
						// and then counts that character as the first on the new line.
						inputText = inputText.Insert(index, "\n");
						checkCount = 0;
					}
					checkCount++;
				}
			}
			return inputText;
		}
		
		/// <summary>
		/// Replaces the ten codes &lt;c0&gt; to &lt;c9&gt; with fixed bracketed hex color tags. Any
		/// other text, including other angle-bracket codes, is left unchanged.
		/// </summary>
		string ChangeColor(string inputText)
		{
			inputText = inputText.Replace("<c0>", "[000000]");
			inputText = inputText.Replace("<c1>", "[ffffff]");
			inputText = inputText.Replace("<c2>", "[ff0000]");
			inputText = inputText.Replace("<c3>", "[00ff00]");
			inputText = inputText.Replace("<c4>", "[0000ff]");
			inputText = inputText.Replace("<c5>", "[f15f5f]");
			inputText = inputText.Replace("<c6>", "[abf200]");
			inputText = inputText.Replace("<c7>", "[00d8ff]");
			inputText = inputText.Replace("<c8>", "[ff5e00]");
			inputText = inputText.Replace("<c9>", "[8041d9]");
			return inputText;
		}
		#endregion
	}
}
