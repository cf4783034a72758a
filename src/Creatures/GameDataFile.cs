using UnityEngine;
using System.IO;

namespace Creatures
{
	/// <summary>
	/// 게임 데이터 정의.
	/// </summary>
	[System.Serializable]
	public abstract class GAMEDATA_FILE
	{
		#region Constructor
		public GAMEDATA_FILE(GameDataType dataType)
		{
			_dataType = dataType;
			FileVersion.SetVersion(_dataType, ref _version);
		}
		#endregion // Constructor
		
		#region Variable
		public GameDataType _dataType;
		public int _version;
		public bool _isMigration = false;
		
		public string _fileFullPath = string.Empty;
		#endregion // Variable
		
		#region Function
		/// <summary>
		/// 마이그레이션.
		/// </summary>
		public virtual bool Migration(BinaryReader binReader)
		{
			return false;
		}
		
		/// <summary>
		/// 파일의 전체 경로 얻기.
		/// </summary>
		protected abstract string GetFileFullPath();
		
		/// <summary>
		/// 파일을 불러옴(파일 포맷).
		/// </summary>
		public GameDataError LoadFile(string fullPath = null)
		{
			string fileFullPath = string.Empty;
			
			if(string.IsNullOrEmpty(fullPath))
			{
				fileFullPath = GetFileFullPath();
			}
			else
			{
				fileFullPath = fullPath;	
			}
			
			if(!File.Exists(fileFullPath))
			{
				return GameDataError.NoExist;  
			}
			
			bool migrationResult = false;
			FileStream fileStream = null;
			BinaryReader binReader = null;
			
			GameDataError result = GameDataError.None;
			
			try
			{
				// 스트림 열고 
				fileStream = new FileStream(fileFullPath, 
											FileMode.Open, FileAccess.Read);
				
				// 바이너리 리더 연결함.
				binReader = new BinaryReader(fileStream);
				
				// 기본 헤드 정보 로드.
				LoadDataHeader(binReader);
				
				// 데이터 버전 검사해서 다르면..
				if(!FileVersion.CheckVersion(_dataType, _version))
				{
					// 마이그레이션 대상이면
					if(_isMigration)
					{
						// 마이그레이션 중이면..
						migrationResult = Migration(binReader);
					}
					else
					{
						// 버전이 다른데 마이그레이션 대상이 아니면...
						
						// 스트림을 닫고...
						fileStream.Close();
						
						// 파일을 지움.
						DeleteFile();
						
						FileVersion.SetVersion(_dataType, ref _version);
						
						// 마이그레이션은 실패!
						migrationResult = false;
					}
					
					result = migrationResult ? GameDataError.Mirgation : GameDataError.NotSameVersion;
				}
				else
				{
					if(LoadData(binReader))
					{
						result = GameDataError.LoadSuccess;
					}
					else
					{
						result = GameDataError.Exception;	
					}
				}
				
				// 사용한 IO 스트림 닫기.
				// binReader.Close()와 fileStream.Close() 두가지 모두 처리함.
				binReader.Close();
				fileStream.Close();
			}
			catch(System.Exception e)
			{
				Util.LOG.DebugError("GameDataFile.cs> Excpetion : " + e.Message);
				Util.LOG.DebugError("GameDataFile.cs> GameDataType : " + _dataType);
				
				if(binReader != null)
					binReader.Close();

				if(fileStream != null)
					fileStream.Close();
				
				result = GameDataError.Exception;  
			}
			
			return result;
		}
		
		
		/// <summary>
		/// 바이너리 리더에서 파일을 불러옴(파일 포맷).
		/// </summary>
		public GameDataError LoadFile(BinaryReader binReader)
		{
			// 데이터 로드 처리 결과.
			GameDataError result = GameDataError.None;
			
			try
			{	
				// 기본 헤드 정보
				LoadDataHeader(binReader);
				
				// 데이터 버전 검사해서 다르면..
				if(!FileVersion.CheckVersion(_dataType, _version))
				{	
					// 마이그레이션...
					if(_isMigration)
					{
						if(Migration(binReader))
							result = GameDataError.Mirgation;
						else
							result = GameDataError.NotSameVersion;
					}
					else
					{							
						Debug.Log("GameDataFile.cs> LoadFile() - version is old");
						result = GameDataError.NotSameVersion;
					}
				}
				else
				{
					// 데이터 타입 별로 불러오기 
					if(LoadData(binReader))
						result = GameDataError.LoadSuccess;
					else
						result = GameDataError.Exception;
				}
			}
			catch(System.Exception e)
			{
				Util.LOG.DebugError("!@# GameDataFile.cs> Excpetion : " + e.Message);
				Util.LOG.DebugError("!@# GameDataFile.cs> DataType : " + _dataType);
				result = GameDataError.Exception;
			}
			
			return result;
		}

		/// <summary>
		/// 파일 쓰기 포맷.
		/// </summary>
		public void SaveFile(string fullPath = null)
		{
			FileStream fileStream = null;
			BinaryWriter binWriter = null;
			
			string fileFullPath = string.Empty;
			
			if(string.IsNullOrEmpty(fullPath))
			{
				fileFullPath = GetFileFullPath();
			}
			else
			{
				fileFullPath = fullPath;	
			}
			
			try
			{
				/// 스트림 열고, (임시 파일에 다 쓴 뒤에 기존 파일과 바꾼다)
				fileStream = new FileStream(fileFullPath + ".tmp", 
											FileMode.Create, FileAccess.Write);
				
				/// 바이너리 라이터 연결하고 내용 쓰고,
				binWriter = new BinaryWriter(fileStream);
				
				// 기본 헤드 정보.
				SaveDataHeader(binWriter);

				// 데이터 타입 별로 저장하기 
				SaveData(binWriter);
				
				/// 다 사용했으면 해제함.
				binWriter.Close();
				fileStream.Close();

				File.Move(fileFullPath + ".tmp", fileFullPath, true);
			}
			catch(System.Exception e)
			{
				Debug.LogError("GameDataFile.cs> Excpetion : " + e.Message);
				
				if(binWriter != null)
					binWriter.Close();
					
				if(fileStream != null)
					fileStream.Close();

				// 쓰다 만 임시 파일만 지우고 기존 파일은 그대로 둔다.
				if(File.Exists(fileFullPath + ".tmp"))
					File.Delete(fileFullPath + ".tmp");
			}			
		}
			
		/// <summary>
		/// 게임 데이터 쓰기 함수. 
		/// </summary>
		protected abstract void SaveData(BinaryWriter binWriter); 
		
		/// <summary>
		/// 데이터를 쓰는 기본 데이터 포멧.
		/// </summary>
		private void SaveDataHeader(BinaryWriter binWriter)
		{
			binWriter.Write((int)_dataType);
			binWriter.Write(_version);

		}
		
		/// <summary>
		/// 게임 데이터 읽기 함수. 
		/// </summary>
		protected abstract bool LoadData(BinaryReader binReader);
		
		/// <summary>
		/// 데이터를 읽는 기본 데이터 포멧.
		/// </summary>
		private void LoadDataHeader(BinaryReader binReader)
		{
			_dataType = (GameDataType)binReader.ReadInt32();
			_version = binReader.ReadInt32();
		}
		
		/// <summary>
		/// 계정을 삭제.
		/// </summary>
		public static void DeleteAllGameData()
		{	
			MailData._lastOrder = 0;
			GSingleton<StorageUser>.instance.SetGuildData(null);
			
			GSingleton<AccountInfo>.instance.DeleteAccountInfo();
			GameSaveDataForProcess.DeleteSaveFile();
			GameSaveDataForCreature.DeleteSaveFile();
			StorageScenario.DeleteTutorialInfo();			
			ChatData.RemoveFile();
		}
			
		/// <summary>
		/// 현재 데이터 버전이 저장되어있는 버전과 같은지 확인.
		/// </summary>
		public bool CheckVersion()
		{
			return FileVersion.CheckVersion(_dataType, _version);
		}
		
		/// <summary>
		/// 파일이 존재하는지 확인.
		/// </summary>
		public bool IsExist()
		{
			return File.Exists(GetFileFullPath());
		}
		
		/// <summary>
		/// 기존 파일 삭제하기. (파일 포멧을 변경했을 때...)
		/// </summary>
		public void DeleteFile()
		{
			try
			{
				File.Delete(GetFileFullPath());
			}
			catch(System.Exception e)
			{
				Util.LOG.DebugError(e.Message);	
			}
		}
		#endregion // Function
	}
}
