using UnityEngine;
using System.IO;

namespace Creatures
{
	/// <summary>
	/// 파일 버전.
	/// </summary>
	public static class FileVersion
	{
		#region Variable
		// 계정 버전.
		public static readonly int _accountDataVersion 						= 2;
		
		// 환경설정 버전.
		public static readonly int _optionDataVersion 						= 6;
		
		// 리플레이 버전.
		public static readonly int _replayDataVersion 						= 5;

		// 유저 정보 버전.
		public static readonly int _userDataVersion							= 3;
		
		// 채팅 데이터 버전.
		public static readonly int _chatDataVersion;
			
		// 메일 데이터 버전.
		public static readonly int _mailDataVersion;
		
		// One-day 웹 이미지 버전.
		public static readonly int _oneDayWebVersion;
						
		// 크리쳐 프로세스 버전.
		public static readonly int _creatureProcessDataVersion 				= 1;
		
		// 게임 진행(튜토리얼) 버전.
		public static readonly int _gameProcessDataVersion;
		
		// new 메시지 버전.
		public static readonly int _newMarkInfoDataVersion 					= 3;
		#endregion // Variable
		
		#region Static Function
		/// <summary>
		/// 데이터 버전 확인.
		/// </summary>
		public static bool CheckVersion(GameDataType dataType, int version)
		{
			switch(dataType)
			{
				case GameDataType.Account :
					return _accountDataVersion == version ? true : false;
				
				case GameDataType.Chat :
					return _chatDataVersion == version ? true : false;
				
				case GameDataType.Mail :
					return _mailDataVersion == version ? true : false;
				
				case GameDataType.Option :
					return _optionDataVersion == version ? true : false;
				
				case GameDataType.Replay :
					return _replayDataVersion == version ? true : false;
				
				case GameDataType.OneDay :
					return _oneDayWebVersion == version ? true : false;
																
				case GameDataType.UserData :
					return _userDataVersion == version ? true : false;
					
				case GameDataType.GameSaveDataForCreature :
					return _creatureProcessDataVersion == version ? true : false;
					
				case GameDataType.GameSaveDataForProcess :
					return _gameProcessDataVersion == version ? true : false;
					
				case GameDataType.NewMarkInfo :
					return _newMarkInfoDataVersion == version ? true : false;
					
				default :
					return false;
			}
		}
		
		/// <summary>
		/// 데이터 버전 확인.
		/// </summary>
		public static bool CheckVersion(string fullPath)
		{
			FileStream fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read);
			if(fs == null)
			{
				Debug.LogError("FileVersion::LoadFile() - FileStream is null");
				return false;
			}
			
			BinaryReader binReader = new BinaryReader(fs);
			GameDataType type = (GameDataType)binReader.ReadInt32();
			int version =  binReader.ReadInt32();
			binReader.Close();
			
			return CheckVersion(type, version);
		}
		
		/// <summary>
		/// 데이터 버전 기록.
		/// </summary>
		public static void SetVersion(GameDataType dataType, ref int version)
		{
			switch(dataType)
			{
				case GameDataType.Account :
					version = _accountDataVersion;
					break;
				
				case GameDataType.Chat :
					version = _chatDataVersion;
					break;
				
				case GameDataType.Mail :
					version = _mailDataVersion;
					break;
				
				case GameDataType.Option :
					version = _optionDataVersion;
					break;
				
				case GameDataType.Replay :
					version = _replayDataVersion;
					break;
				
				case GameDataType.OneDay :
					version = _oneDayWebVersion;
					break;
																
				case GameDataType.UserData :
					version = _userDataVersion;
					break;
					
				case GameDataType.GameSaveDataForCreature :
					version = _creatureProcessDataVersion;
					break;
					
				case GameDataType.GameSaveDataForProcess :
					version = _gameProcessDataVersion;
					break;
					
				case GameDataType.NewMarkInfo :
					version = _newMarkInfoDataVersion;
					break;
			}
		}
		#endregion // Static Function
	}
}
