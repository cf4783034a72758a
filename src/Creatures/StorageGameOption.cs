/*
 * Holds the user's game options. The persisted ones live in the nested GameOptionData, a binary
 * file per user under the app's persistent data path, and the outer properties forward reads and
 * writes to it. The isOnOff flags and previousLanguage are kept only in memory. Setters change
 * memory only, and nothing reaches disk until Save. Load rebuilds the file path for the current
 * user before reading and deletes the file when loading does not succeed. Setting bgm also mutes
 * or unmutes SoundManager at once.
 */
namespace Creatures
{
	/// <summary>
	/// 게임 옵션.
	/// </summary>
	public class StorageGameOption : GSingleton<StorageGameOption>
	{
		public class GameOptionData : GAMEDATA_FILE
		{
			/// <summary>
			/// Fields without an initializer, such as _stateLeftMenu, the four auto states and
			/// _isMaxChat, start at their type's default value.
			/// </summary>
			public GameOptionState	_stateSfx		= GameOptionState.ON;
			public GameOptionState	_stateBgm		= GameOptionState.ON;
			public GameOptionState	_statePush		= GameOptionState.ON;
			public GameOptionState	_stateLeftMenu	;
			public GameOptionState	_stateLowEnd	= GameOptionState.ON;

			public AutoButtonStep	_autoStateStory ;
			public AutoButtonStep	_autoStateRaid  ;
			public AutoButtonStep	_autoStateCArena;
			public AutoButtonStep	_autoStatePvP	;

			public bool				_isMaxChat		;
			public ChattingViewType _chattingviewType = ChattingViewType.GuildChat; 

			public int _dungeonHelpPopupPageNum = 1;
			public GameOptionData() : base( GameDataType.Option )
			{ 
			
			}

			/// <summary>
			/// The path is built once and cached in _fileFullPath with the user id current at that
			/// moment, giving persistentDataPath/gameoption_&lt;userId&gt;.data; the cache must be
			/// emptied whenever the user changes, or the old user's file is used.
			/// </summary>
			protected override string GetFileFullPath()
			{
				if ( true == string.IsNullOrEmpty( _fileFullPath ) )
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append ( UnityEngine.Application.persistentDataPath );
					sb.Append("/gameoption_");
					sb.Append(GSingleton<StorageUser>.instance.userId);
					sb.Append(".data");

					_fileFullPath = sb.ToString();
				}
				return _fileFullPath;
			}

			/// <summary>
			/// Writes nine ints (five option states, then four auto states), a one-byte bool, the
			/// chat view type and the help page number, 45 bytes of payload in all. LoadData must
			/// read the same types in exactly this order, so any new field has to go at the same
			/// position in both.
			/// </summary>
			protected override void SaveData( System.IO.BinaryWriter binWriter )
			{
				binWriter.Write( (int)_stateSfx );
				binWriter.Write( (int)_stateBgm );
				binWriter.Write( (int)_statePush );
				binWriter.Write( (int)_stateLeftMenu );
				binWriter.Write( (int)_stateLowEnd );
				
				binWriter.Write( (int)_autoStateStory );
				binWriter.Write( (int)_autoStateRaid );
				binWriter.Write( (int)_autoStateCArena );
				binWriter.Write( (int)_autoStatePvP );

                binWriter.Write( _isMaxChat );

                binWriter.Write((int)_chattingviewType);
				binWriter.Write(_dungeonHelpPopupPageNum);
			}

			/// <summary>
			/// Reads back in SaveData's order; the ints are cast to enums with no range check, and
			/// the method returns true once every read has completed.
			/// </summary>
			protected override bool LoadData( System.IO.BinaryReader binReader )
			{
				int stateSfx = binReader.ReadInt32();
				_stateSfx = (GameOptionState)stateSfx;

				int stateBgm = binReader.ReadInt32();
				_stateBgm = (GameOptionState)stateBgm;

				int statePush = binReader.ReadInt32();
				_statePush = (GameOptionState)statePush;

				int stateLeftMenu = binReader.ReadInt32();
				_stateLeftMenu = (GameOptionState)stateLeftMenu;

				int stateLowEnd = binReader.ReadInt32();
				_stateLowEnd = (GameOptionState)stateLowEnd;

				int state_Story = binReader.ReadInt32();
				_autoStateStory = (AutoButtonStep)state_Story;

				int state_Raid = binReader.ReadInt32();
				_autoStateRaid = (AutoButtonStep)state_Raid;

				int state_CArena = binReader.ReadInt32();
				_autoStateCArena = (AutoButtonStep)state_CArena;

				int state_PvP = binReader.ReadInt32();
				_autoStatePvP = (AutoButtonStep)state_PvP;

				bool isMaxChat = binReader.ReadBoolean();
				_isMaxChat = isMaxChat;

                int _minChatView = binReader.ReadInt32();
                _chattingviewType = (ChattingViewType)_minChatView;

				int tmpPage = binReader.ReadInt32();
				_dungeonHelpPopupPageNum = tmpPage;
				return true;
			}
		}


		/// <summary>
		/// Every persisted property below reads and writes this one instance, which Save and Load
		/// pass to and from disk.
		/// </summary>
		private GameOptionData					_gameOptionData = new GameOptionData();

		private Language						_previousLanguage = Language.None;

		private bool							_isOnOffOptionAccount = false;
		private bool							_isOnOffOptionInfo = false;
		private bool							_isOnOffTermsPopup = true;
		private bool							_isOnOffEventPopup = false;
		private bool							_isOnOffSMSPurchase = false;
		private bool							_isOnOffSNSInvite = false;

		public	GameOptionState					stateSfx				{ get { return _gameOptionData._stateSfx; } set { _gameOptionData._stateSfx = value; } }
		/// <summary>
		/// Any value other than ON mutes SoundManager; ON unmutes it.
		/// </summary>
		public	GameOptionState					stateBgm				{ get { return _gameOptionData._stateBgm; } set { _gameOptionData._stateBgm = value; 
																					if ( GameOptionState.ON == _gameOptionData._stateBgm ) 
																						GSingleton<SoundManager>.instance.Mute( false );
																					else
																						GSingleton<SoundManager>.instance.Mute( true );
																				}}
		public	GameOptionState					statePush				{ get { return _gameOptionData._statePush; } set { _gameOptionData._statePush = value; } }
		public	GameOptionState					stateLeftMenu			{ get { return _gameOptionData._stateLeftMenu; } set { _gameOptionData._stateLeftMenu = value; } }
		public	GameOptionState					stateLowEnd				{ get { return _gameOptionData._stateLowEnd; } set { _gameOptionData._stateLowEnd = value; } }

		public	AutoButtonStep					autoStateStory			{ get { return _gameOptionData._autoStateStory; } set { _gameOptionData._autoStateStory = value; } }
		public	AutoButtonStep					autoStateRaid			{ get { return _gameOptionData._autoStateRaid;  } set { _gameOptionData._autoStateRaid = value; } }
		public	AutoButtonStep					autoStateCArena			{ get { return _gameOptionData._autoStateCArena;} set { _gameOptionData._autoStateCArena = value; } }
		public	AutoButtonStep					autoStatePvP			{ get { return _gameOptionData._autoStatePvP;   } set { _gameOptionData._autoStatePvP = value; } }

		public  bool							isMaxChat				{ get { return _gameOptionData._isMaxChat; } set { _gameOptionData._isMaxChat = value; } }
        public ChattingViewType                 chattingviewType        { get { return _gameOptionData._chattingviewType; } set { _gameOptionData._chattingviewType = value; } }

		public int								dungeonHelpPopupPageNum	{ get { return _gameOptionData._dungeonHelpPopupPageNum; } set { _gameOptionData._dungeonHelpPopupPageNum = value; } }

		public Language							previousLanguage		{ get { return _previousLanguage; } set { _previousLanguage = value; } } // 서버와 게임옵션 동기화 할때 사용하는 변수

		/// <summary>
		/// These getters treat only ON as on; every other state reads as off.
		/// </summary>
		public bool								isBgmOn					{ get { return GameOptionState.ON == _gameOptionData._stateBgm ? true : false; } }
		public bool								isSfxOn					{ get { return GameOptionState.ON == _gameOptionData._stateSfx ? true : false; } }
		public bool								isPushOn				{ get { return GameOptionState.ON == _gameOptionData._statePush ? true : false; } }
		public bool								isLeftMenu				{ get { return GameOptionState.ON == _gameOptionData._stateLeftMenu ? true : false; } }
		public bool								isLowEnd				{ get { return GameOptionState.ON == _gameOptionData._stateLowEnd ? true : false; } }

		/// <summary>
		/// Looks at the story auto state only, and counts any step other than OFF as on.
		/// </summary>
		public bool								isAutoButtonOn			{ get { return AutoButtonStep.OFF != _gameOptionData._autoStateStory ? true : false; } }

		public bool								isOnOffOptionAccount	{ get { return _isOnOffOptionAccount; } set { _isOnOffOptionAccount = value; } }
		public bool								isOnOffOptionInfo		{ get { return _isOnOffOptionInfo; } set { _isOnOffOptionInfo = value; } }
		public bool								isOnOffTermsPopup		{ get { return _isOnOffTermsPopup; } set { _isOnOffTermsPopup = value; } }
		public bool								isOnOffEventPopup		{ get { return _isOnOffEventPopup; } set { _isOnOffEventPopup = value; } }
		public bool								isOnOffSMSPurchase		{ get { return _isOnOffSMSPurchase; } set { _isOnOffSMSPurchase = value; } }
		public bool								isOnOffSNSInvite		{ get { return _isOnOffSNSInvite; } set { _isOnOffSNSInvite = value; } }

		public void Save()
		{
			_gameOptionData.SaveFile();
		}

		public void Load()
		{
			_gameOptionData._fileFullPath = string.Empty;	// 로그인한 유저의 파일로
			// 로드 에러시 삭제
			if ( _gameOptionData.LoadFile() != GameDataError.LoadSuccess )
				_gameOptionData.DeleteFile();
		}

		public void DeleteFile()
		{
			_gameOptionData.DeleteFile();
		}
	}
}
