/*
 * Keeps one shared replay record for duels. It saves a command list and result to a per-duel file,
 * and loads replays back from that file, from a named file or from a byte array. Each load resets
 * the shared ReplayData first, then calls InitReplayData to copy the replay's dungeon and area
 * into the dungeon storage. It also checks for a replay file, reads it as raw bytes, and deletes
 * every replay file.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class ReplayHandler : GSingleton<ReplayHandler>
    {
        private long _duelId;      // 결투 내역 Id.

        // Replay 오브젝트 관리
        private ReplayData _currentReplay;

        private bool _isReplaying = false;

        #region Property
        public long duelId { get { return _duelId; } set { _duelId = value; } }

        public ReplayData currentReplay { get { return _currentReplay; } }

        public bool isReplaying { get { return _isReplaying; } }

        #endregion Property

        #region Constructor

        // 생성자.
        public ReplayHandler()
        {
            // Created up front so SaveReplay and LoadReplay(byte[]), which skip the null check,
            // have an object to use.
            _currentReplay = new ReplayData(GameDataType.Replay);
        }

        #endregion Constructor

        #region Method
        public void InitReplayData(creatures.Response.DuelSnapshot duelSnapShot)
        {
            if (_currentReplay == null)
            {
                _currentReplay = new ReplayData(GameDataType.Replay);
            }

            _currentReplay.Initialize(duelSnapShot);
        }


        public void SaveReplay(long duelId, List<creatures.Command> commands, ResultState result)
        {
            _duelId = duelId;
            // Sets the per-duel target path before anything is written, so SaveFile writes this
            // duel's file rather than whatever path was last set.
            _currentReplay.SetFileFullPath(duelId);

            _currentReplay.SetCommandList(commands);
            // The result is stored as its integer enum value.
            _currentReplay._resultState = (int)result;
            _currentReplay.SaveFile();
        }


        public GameDataError LoadReplay(long duelId)
        {
            if (_currentReplay == null)
            {
                _currentReplay = new ReplayData(GameDataType.Replay);
            }

            // Reset comes before the path and the read so nothing from the previous replay carries
            // into this one.
            _currentReplay.Reset();
            _currentReplay.SetFileFullPath(duelId);

            GameDataError returnValue = _currentReplay.LoadFile();
            if (returnValue != GameDataError.LoadSuccess)
            {
                // 읽기에 실패한 파일은 삭제한다.
                _currentReplay.DeleteFile();
                // The caller gets the load error, and a later call for the same duel no longer
                // finds the file.
                return returnValue;
            }

            // Reached only on LoadSuccess, so dungeon storage is touched only when a replay was
            // read.
            InitReplayData();

            return returnValue;
        }


        public ReplayData LoadReplayTest(string replayName)
        {
            if (_currentReplay == null)
            {
                _currentReplay = new ReplayData(GameDataType.Replay);
            }

            // The name is appended as given, with no user prefix or extension added.
            string fileFullPath = string.Format("{0}/{1}", Application.persistentDataPath, replayName);

            _currentReplay.Reset();
            // The LoadFile result is ignored, so InitReplayData runs even when the read fails.
            _currentReplay.LoadFile(fileFullPath);

            InitReplayData();

            return _currentReplay;
        }


        public GameDataError LoadReplay(byte[] replayData)
        {
            GameDataError returnValue = GameDataError.None;

            using (MemoryStream ms = new MemoryStream(replayData))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    _currentReplay.Reset();
                    // Unlike the duel-id overload, a failed read here deletes nothing.
                    returnValue = _currentReplay.LoadFile(br);

                    if (returnValue == GameDataError.LoadSuccess)
                    {
                        InitReplayData();
                    }
                    else
                    {
                        br.Close();
                        ms.Close();
                    }
                }
            }

            return returnValue;
        }


        public bool IsExistReplayFile(long duelId, out System.DateTime lastWriteTime)
        {
            // For example, user 7 and duel 42 give "<persistentDataPath>/7_42.replay";
            // GetReplayData builds the same name.
            string fileFullPath = string.Format("{0}/{1}_{2}.replay", Application.persistentDataPath, StorageUser.instance.userId, duelId);
            // For a missing file this returns a placeholder time instead of throwing, so trust it
            // only when the method returns true.
            lastWriteTime = System.IO.File.GetLastWriteTime(fileFullPath);

            return System.IO.File.Exists(fileFullPath);
        }

        public byte[] GetReplayData(long duelId)
        {
            string fileFullPath = string.Format("{0}/{1}_{2}.replay", Application.persistentDataPath, StorageUser.instance.userId, duelId);
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileFullPath);
            if (!fileInfo.Exists)
            {
                return null;
            }

            using (FileStream openFile = new FileStream(fileFullPath, FileMode.Open, FileAccess.Read))
            {
                if (openFile == null)
                {
                    Debug.LogError("InGameData:Load() - FileStream is null");
                    return null;
                }

                BinaryReader reader = new BinaryReader(openFile);
                // Reads the whole file in one call; the length is cast to int.
                return reader.ReadBytes((int)fileInfo.Length);
            }
        }


        private void InitReplayData()
        {
            // The region always comes from the PvP default; only the dungeon and area come from
            // the replay.
            StorageDungeon.instance.currentRegionNo = TableInitData.GetPvpDefaultRegionNo();
            StorageDungeon.instance.currentDungeonNo = _currentReplay._dungeonIndex;
            StorageDungeon.instance.currentAreaList.Clear();
            // The list is cleared first, so it ends up holding exactly the replay's one area.
            StorageDungeon.instance.currentAreaList.Add(_currentReplay._areaIndex);
        }


        public static void DeleteAllReplay()
        {
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(Application.persistentDataPath);
            // Matches top-level .replay files whatever their user prefix.
            System.IO.FileInfo[] fileInfo = di.GetFiles("*.replay", SearchOption.TopDirectoryOnly);

            for (int i = 0; i < fileInfo.Length; ++i)
            {
                // The check matches only when ReadOnly is the file's sole attribute; that flag is
                // cleared before the file is deleted.
                if (fileInfo[i].Attributes == FileAttributes.ReadOnly)
                {
                    fileInfo[i].Attributes = FileAttributes.Normal;
                }

                fileInfo[i].Delete();
            }
        }

        #endregion Method
    }
}
