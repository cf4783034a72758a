/*
 * Tracks which tutorials and scenarios the player has finished. Tutorial flags live in a bool
 * array indexed by TutorialNo, finished ScenarioNo values live in a list, and finished dialog
 * names live in a separate string list. On construction the object reads the flag at index 1 and
 * the dialog list from two save files named after StorageUser's userId, so that id must be set
 * before this singleton is first created. Most tutorials become complete only after a
 * CLEAR_TUTORIAL request is answered, and a shared field carries the pending tutorial from the
 * send to the response handler. Dialog names reach disk only when SaveScenarioProcess is called.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Creatures
{
	public class StorageScenario : GSingleton<StorageScenario>
	{
		/// <summary>
		/// Indexed by casting TutorialNo to int and sized to 36 in the constructor, so every
		/// TutorialNo used here must cast to 0 through 35.
		/// </summary>
		private bool[] _completedTutorial;

		private List<ScenarioNo> _completedScenario = new List<ScenarioNo>();

		/// <summary>
		/// Holds one value, so it names whichever tutorial was sent last; ResponseCompleteTutorial
		/// reads it and then resets it to None.
		/// </summary>
		private TutorialNo _completeTutorialNo;

		/// <summary>
		/// AddScenarioProcess keeps these names unique, and SaveScenarioProcess writes them in list
		/// order.
		/// </summary>
		private List<string> _completeScenarioDialogs = new List<string>();

		private PVPTUTO_STATE _pvpTutorialState;

		public bool[] completedTutorial
		{
			get
			{
				return _completedTutorial;
			}
			set
			{
				_completedTutorial = value;
			}
		}

		public PVPTUTO_STATE pvpTutorialState
		{
			get
			{
				return _pvpTutorialState;
			}
			set
			{
				_pvpTutorialState = value;
			}
		}

		public StorageScenario()
		{
			_completedTutorial = new bool[36];
			for (int i = 0; i < _completedTutorial.Length; i++)
			{
				_completedTutorial[i] = false;
			}
			// Both loaders build their file names from StorageUser's userId.
			LoadTutorialInfo();
			LoadScenarioProcess();
		}

		public bool IsCompletedTutorial(TutorialNo tutorNo)
		{
			// A value cast outside 0 to 35 throws IndexOutOfRangeException rather than returning
			// false.
			if (_completedTutorial[(int)tutorNo])
			{
				return true;
			}
			return false;
		}

		public bool IsCompletedScenario(ScenarioNo no)
		{
			return _completedScenario.Contains(no);
		}

		public void SetTutorialCompleteState(TutorialNo tutorNo, bool isComplete)
		{
			_completedTutorial[(int)tutorNo] = isComplete;
		}

		public void CompleteTutorial(TutorialNo tutorNo)
		{
			_completeTutorialNo = tutorNo;
			// CombatBigboss is marked locally with no server request, even if already set.
			// WriteTutorialInfo stores only the flag at index 1, so this flag is saved only if
			// CombatBigboss casts to 1.
			if (tutorNo == TutorialNo.CombatBigboss)
			{
				_completedTutorial[(int)tutorNo] = true;
				WriteTutorialInfo();
			}
			else if (!IsCompletedTutorial(tutorNo))
			{
				// An already-completed tutorial sends nothing; otherwise the flag stays false
				// until ResponseCompleteTutorial runs.
				creatures.Request request = new creatures.Request();
				request.serial = 1;
				request.tutorial_index = (int)tutorNo;
				request.refuse_tutorial_reward = false;
				NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.CLEAR_TUTORIAL, request, ResponseCompleteTutorial, true, NorreNor.EncryptionMode.kNone);
			}
		}

		/// <summary>
		/// Sends the request even if AppReview is already complete and lets the caller decline the
		/// reward.
		/// </summary>
		public void CompleteAppRateTutorial(bool isRefuseReceiveReward)
		{
			_completeTutorialNo = TutorialNo.AppReview;
			creatures.Request request = new creatures.Request();
			request.serial = 1;
			request.tutorial_index = (int)_completeTutorialNo;
			request.refuse_tutorial_reward = isRefuseReceiveReward;
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.CLEAR_TUTORIAL, request, ResponseCompleteTutorial, true, NorreNor.EncryptionMode.kNone);
		}

		private void ResponseCompleteTutorial(creatures.Response msg)
		{
			_completedTutorial[(int)_completeTutorialNo] = true;
			// DirectionFlags is told about the tutorial only when its reward type by order is
			// nonzero.
			if (TableTutorialReward.GetRewardTypeByOrder((int)_completeTutorialNo) != 0)
			{
				GSingleton<DirectionFlags>.instance.AddTutorial((int)_completeTutorialNo);
			}
			if (_completeTutorialNo == TutorialNo.ItemTutorial)
			{
				MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection();
			}
			// Routes each reward by type. Type 8 adds a creature built from the reward's creature
			// fields, type 56 adds the item and marks it as new, and any other type goes to
			// AddReward.
			for (int i = 0; i < msg.rewards.Count; i++)
			{
				if (msg.rewards[i].type == 8)
				{
					GSingleton<StorageUser>.instance.AddCreature(msg.rewards[i].creature.creature_id, msg.rewards[i].creature.creature_data_id, msg.rewards[i].creature.level, msg.rewards[i].creature.exp, msg.rewards[i].creature.skill_level);
				}
				else if (msg.rewards[i].type == 56)
				{
					GSingleton<StorageUser>.instance.AddItem(msg.rewards[i].item);
					GSingleton<StorageUser>.instance.AddCreatureItemForNewMark(msg.rewards[i].item);
				}
				else
				{
					GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
				}
			}
			_completeTutorialNo = TutorialNo.None;
		}

		public void CompleteScenario(ScenarioNo no)
		{
			// Duplicates are ignored, so each ScenarioNo appears at most once.
			if (!_completedScenario.Contains(no))
			{
				_completedScenario.Add(no);
			}
		}

		/// <summary>
		/// Returns false for an empty file, which is what OpenOrCreate leaves on first use.
		/// Otherwise it reads one boolean into index 1 and leaves every other flag unchanged.
		/// </summary>
		public bool LoadTutorialInfo()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(Application.persistentDataPath);
			stringBuilder.Append("/tutorFlag_");
			stringBuilder.Append(GSingleton<StorageUser>.instance.userId);
			stringBuilder.Append(".save");
			FileStream fileStream = new FileStream(stringBuilder.ToString(), FileMode.OpenOrCreate, FileAccess.Read);
			if (fileStream == null)
			{
				Debug.Log("LoadUserAccount() - FileStream is null");
				return false;
			}
			if (0 >= fileStream.Length)
			{
				fileStream.Close();
				return false;
			}
			BinaryReader binaryReader = new BinaryReader(fileStream);
			_completedTutorial[1] = binaryReader.ReadBoolean();
			binaryReader.Close();
			fileStream.Close();
			return true;
		}

		/// <summary>
		/// FileMode.Create truncates the file, so afterwards it holds exactly one boolean, the flag
		/// at index 1.
		/// </summary>
		public bool WriteTutorialInfo()
		{
			string path = Application.persistentDataPath + "/tutorFlag_" + GSingleton<StorageUser>.instance.userId + ".save";
			FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
			if (fileStream == null)
			{
				Debug.Log("WriteTutorialInfo() - FileStream is null");
				return false;
			}
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			binaryWriter.Write(_completedTutorial[1]);
			binaryWriter.Close();
			fileStream.Close();
			return true;
		}

		/// <summary>
		/// Resets the tutorial flags and the ScenarioNo list in memory only; the dialog-name list
		/// and both save files stay as they are.
		/// </summary>
		public void ClearCompleteList()
		{
			if (_completedTutorial != null)
			{
				for (int i = 0; i < _completedTutorial.Length; i++)
				{
					_completedTutorial[i] = false;
				}
				_completedScenario.Clear();
			}
		}

		/// <summary>
		/// Clears the in-memory state first, then deletes the tutorial file if it exists; the
		/// scenario dialog file is kept.
		/// </summary>
		public static void DeleteTutorialInfo()
		{
			GSingleton<StorageScenario>.instance.ClearCompleteList();
			string path = Application.persistentDataPath + "/tutorFlag_" + GSingleton<StorageUser>.instance.userId + ".save";
			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}

		/// <summary>
		/// Searches the dialog-name list, which is separate from the ScenarioNo list checked by
		/// IsCompletedScenario.
		/// </summary>
		public bool IsCompleteScenario(string dialogName)
		{
			if (_completeScenarioDialogs.Contains(dialogName))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true only when the name is new; the change stays in memory until
		/// SaveScenarioProcess runs.
		/// </summary>
		public bool AddScenarioProcess(string dialogName)
		{
			if (!_completeScenarioDialogs.Contains(dialogName))
			{
				_completeScenarioDialogs.Add(dialogName);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes an Int32 count followed by each name as a length-prefixed BinaryWriter string,
		/// the layout LoadScenarioProcess reads back.
		/// </summary>
		public void SaveScenarioProcess()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(Application.persistentDataPath);
			stringBuilder.Append("/scenario_");
			stringBuilder.Append(GSingleton<StorageUser>.instance.userId);
			stringBuilder.Append(".save");
			FileStream fileStream = new FileStream(stringBuilder.ToString(), FileMode.OpenOrCreate, FileAccess.Write);
			if (fileStream == null)
			{
				Debug.LogError("SaveScenarioProcess>> Save() - FileStream is null");
			}
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			binaryWriter.Write(_completeScenarioDialogs.Count);
			for (int i = 0; i < _completeScenarioDialogs.Count; i++)
			{
				binaryWriter.Write(_completeScenarioDialogs[i]);
			}
			fileStream.Close();
			fileStream = null;
		}

		/// <summary>
		/// Does nothing if the file is missing or its count is 0. Otherwise it appends each stored
		/// name to the list, which is still empty when called from the constructor.
		/// </summary>
		public void LoadScenarioProcess()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(Application.persistentDataPath);
			stringBuilder.Append("/scenario_");
			stringBuilder.Append(GSingleton<StorageUser>.instance.userId);
			stringBuilder.Append(".save");
			if (!File.Exists(stringBuilder.ToString()))
			{
				return;
			}
			FileStream fileStream = new FileStream(stringBuilder.ToString(), FileMode.Open, FileAccess.Read);
			if (fileStream == null)
			{
				return;
			}
			BinaryReader binaryReader = new BinaryReader(fileStream);
			int num = binaryReader.ReadInt32();
			if (num == 0)
			{
				fileStream.Close();
				fileStream = null;
				return;
			}
			for (int i = 0; i < num; i++)
			{
				string item = binaryReader.ReadString();
				_completeScenarioDialogs.Add(item);
			}
			fileStream.Close();
			fileStream = null;
		}
	}
}
