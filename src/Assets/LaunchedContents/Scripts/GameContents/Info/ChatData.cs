/*
 * Wraps a server chat message for display and keeps guild chat history on disk between sessions.
 * SetChatData stores the message, builds its display text through TableMessageParser and advances
 * guildChatLastOrder for guild chat or allChatLastOrder for other chat. WriteChatData serializes
 * the user's guildChatList to a per-user file, and LoadChatData reads it back into an empty list,
 * so both must agree on the record layout. ChatDataBinder limits which types the loader will
 * create.
 */
namespace Creatures
{
	using UnityEngine;

	using System;
	using System.Text;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using static creatures.Response;

	public class ChatData : DataStructBase
	{
		/// <summary>
		/// Word types of the message template, in the same order as the tab-separated fields of
		/// parsing_string; filled only when parsing_type is above NORMAL.
		/// </summary>
		private List<WordParsingType> _parsingTypeOrder;
		
		public static int _maxMsgCount = 100;
		/// <summary>
		/// Chat id of the last message replaced through SetModifyChat; stays -1 until the first
		/// replacement.
		/// </summary>
		public static long modifiedChatDataId = -1;
		/// <summary>
		/// Chat id as received, taken before SetChatData renumbers non-guild messages.
		/// </summary>
		public long typeChatId = -1;
		/// <summary>
		/// Highest guild chat id seen so far; saved as the last field of the chat file.
		/// </summary>
		public static long guildChatLastOrder;
		/// <summary>
		/// Local sequence that numbers non-guild messages; it starts at 0, so the first such
		/// message gets 1.
		/// </summary>
		public static long allChatLastOrder;

		static ChatData()
		{
			// BinaryFormatter 는 이 스위치가 켜져야 쓸 수 있다 (System.Runtime.Serialization.Formatters 패키지)
			AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
		}
		
		private ChatMessage  _originData;
		private string _parsedString;
		private DateTime _date;
		
		public ChatData(ChatMessage origin, bool isGuildChat = true)
		{
			SetChatData(origin, isGuildChat);
		}
		
		/// <summary>
		/// Finds the position of wordType in the template order and returns the tab-separated field
		/// at that position. For order [A, B] and parsing_string "x\ty", asking for B returns "y";
		/// a type not in the order returns an empty string.
		/// </summary>
		public string GetOriginWord(WordParsingType wordType)
		{
			for(int i = 0; i < _parsingTypeOrder.Count; i++)
			{
				if(this._parsingTypeOrder[i] == wordType)
				{
					string[] sentences = originData.parsing_string.Split('\t');
					return sentences[i];
				}
			}
			return string.Empty;
		}
		
		public ChatMessage originData{	get{	return this._originData; }	}
		public long chatId{	get{ return this._originData.chat_id; }	}
		public string contents{	get{ return this._originData.ment; }set{ this._originData.ment = value; }	}
		public int writerId{ get{ return this._originData.writer_id; }	}
		public string writerName{ get{ return this._originData.writer_name; }	}
		public long writeTime{ get{ return this._originData.written_time; }	}
		public MessageParsingType parsingType{ get{ return (MessageParsingType)this._originData.parsing_type; } }
		public string parsingMessage{ get{ return this._parsedString; } set{ this._parsedString = value; }   }
		public GuildMemberLevel guildMemberLevel{ get{ return (GuildMemberLevel)this._originData.guild_member_level; } }
		public int league{ get{ return this._originData.league; } }
		public int creatureId{ get{ return this._originData.creature_data_id; } }
		public int leaderCreatureId{ get{ return this._originData.leader_creature_data_id; } }
		public long duelId{ get{ return this._originData.duel_id; } }
		public int currentLadderScore{ get{ return this._originData.ladder_score; } }
		public int gainLadderScore{ get{ return this._originData.reward_ladder_score; } }
		public string enemyNickName{ get{ return this._originData.opponent_nickname; } }
		public int receivedCount{ get { return this._originData.received_creature_count; } }
		
		//  리소스 강화 채팅 항목관련.
		public int upgradingCreatureTableNo { get{ return this._originData.creature_data_id; } }
		public int upgradingCreatureLevel { get{ return this._originData.level; } }

		public bool isDeleted { get{ return this._originData.deleted; } }
		
		ChatData SetChatData(ChatMessage origin, bool isGuildChat = true)
		{
			this._originData = origin;
			this._parsedString = this._originData.parsing_string;
			// written_time is treated as seconds since the message was written, so the stored date
			// is set back by that amount. With written_time 30, GetAddedTime returns about 30
			// seconds right after construction.
			this._date = DateTime.Now.AddSeconds(-this._originData.written_time);
			this.typeChatId = this._originData.chat_id;
			// Guild messages keep their server id and only raise the high-water mark. Other
			// messages get the next local number, so with allChatLastOrder at 5 the message's
			// chat_id becomes 6.
			if(isGuildChat)
			{
				if(guildChatLastOrder < this._originData.chat_id)
				{
					guildChatLastOrder = this._originData.chat_id;
				}
			}
			else
			{
				allChatLastOrder++;
				this._originData.chat_id = allChatLastOrder;
			}
			// Templated messages take their display text from the table message. Nickname changes
			// fill the template from writer_name and others from the raw parsing string; an empty
			// result leaves the raw parsing_string in place.
			if(origin.parsing_type > (int)MessageParsingType.NORMAL)
			{
				this._parsingTypeOrder = TableMessageParser.GetValueList(origin.parsing_type);
				string messageBase = string.Empty;
				if(origin.parsing_type == (int)MessageParsingType.CHANGE_NICKNAME)
				{
					messageBase = TableMessageParser.GetParsingMessage(origin.parsing_type, _originData.writer_name);
				}
				else
				{
					messageBase = TableMessageParser.GetParsingMessage(origin.parsing_type, this._parsedString);	
				}
				
				if(!string.IsNullOrEmpty(messageBase))
				{
					this._parsedString = messageBase;
				}
			}
			return this;
		}
		
		/// <summary>
		/// 리소스 강화 채팅 항목 수정시 가져온 정보로 변경.
		/// </summary>
		/// <param name="modifyChat">Modify chat.</param>
		public void SetModifyChat(ChatMessage modifyChat)
		{
			// The replacement must carry the same chat id; a mismatch is logged and the entry
			// stays unchanged.
			if(modifyChat.chat_id != this._originData.chat_id)
			{
				Debug.LogWarning("No match chat ID");
				return;
			}
			this._originData = modifyChat;
			// Only the two upgrade message types are re-rendered; other types keep their earlier
			// display text, and _parsingTypeOrder and the date are not refreshed.
			if(this._originData.parsing_type == (int)MessageParsingType.UPGRADE_BEST_ONLY || this._originData.parsing_type == (int)MessageParsingType.ALL_UPGRADE)
			{
				this._parsedString = TableMessageParser.GetParsingMessage(this._originData.parsing_type, this._originData.parsing_string);
			}
			modifiedChatDataId = modifyChat.chat_id;
		}
		
		/// <summary>
		/// 현재 시간을 다시 측정.
		/// </summary>
		public void ResetDateTime()
		{
            // Restarts elapsed time from now, dropping the offset applied in SetChatData.
            this._date = DateTime.Now;
		}
		
		public TimeSpan GetAddedTime()
		{
			return DateTime.Now.Subtract(this._date);
		}
		
		/// <summary>
		/// Deletes the current user's chat file if present and resets the guild high-water mark to
		/// 0.
		/// </summary>
		public static void RemoveFile()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(Application.persistentDataPath);
			sb.Append("/chatdata_");
			sb.Append(GSingleton<StorageUser>.instance.userId);
			sb.Append(".data");
			if(System.IO.File.Exists(sb.ToString()))
			{
				System.IO.File.Delete(sb.ToString());
			}
			guildChatLastOrder = 0;
		}
		
		public static bool LoadChatData()
		{
			// Loading only fills an empty list; if guild chat is already present, the file is
			// ignored and false is returned.
			if(0 < GSingleton<StorageUser>.instance.guildChatList.Count)
			{
				return false;
			}
			StringBuilder sb = new StringBuilder();
			sb.Append(Application.persistentDataPath);
			sb.Append("/chatdata_");
			sb.Append(GSingleton<StorageUser>.instance.userId);
			sb.Append(".data");
			// OpenOrCreate leaves an empty file when none exists, and the length check below
			// treats that as nothing to load.
			System.IO.FileStream FileStr_guildChatList = new System.IO.FileStream(sb.ToString(), System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);
			if(FileStr_guildChatList == null)
			{
				Debug.Log("LoadChatData() - FileStr_guildChatListatList");
				return false;
			}
			if(FileStr_guildChatList.Length <= 0)
			{
				FileStr_guildChatList.Close();
				return false;
			}
			SortedDictionary<long, ChatData> list = GSingleton<StorageUser>.instance.guildChatList;
			System.IO.BinaryReader BinR = new System.IO.BinaryReader(FileStr_guildChatList);
			// File layout: an Int32 count, then a serialized ChatMessage and a serialized DateTime
			// for each entry, then an Int64 last guild order.
			int count = BinR.ReadInt32();
			for(int i = 0; i < count; i++)
			{
				BinaryFormatter BinF = new BinaryFormatter();
				BinF.Binder = new ChatDataBinder();
				ChatMessage tempChat = (ChatMessage)BinF.Deserialize(BinR.BaseStream);
				// The constructor treats each record as guild chat, raising guildChatLastOrder and
				// rebuilding the date from now; both are overwritten with stored values
				// afterwards. A duplicate chat id makes SortedDictionary.Add throw.
				ChatData tempData = new ChatData(tempChat);
				list.Add(tempData.chatId, tempData);
				tempData._date = (DateTime)BinF.Deserialize(BinR.BaseStream);
			}
			long lastIndex = BinR.ReadInt64();
			BinR.Close();
			FileStr_guildChatList.Close();
			
			guildChatLastOrder = lastIndex;
			
			return true;
		}
		
		public static bool WriteChatData()
		{
			// An empty list writes nothing, so a file from an earlier save stays as it was.
			if(GSingleton<StorageUser>.instance.guildChatList.Count <= 0)
			{
				return false;
			}
			string strFileName = Application.persistentDataPath + "/chatdata_" + GSingleton<StorageUser>.instance.userId + ".data";
			// FileMode.Create truncates any earlier file, so each save rewrites the whole history.
			System.IO.FileStream FileStr_guildChatList = new System.IO.FileStream( strFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write );
			if(FileStr_guildChatList == null)
			{
				Debug.Log("WriteChatData() - FileStream is null");
				FileStr_guildChatList.Close();
				return false;
			}
			SortedDictionary<long, ChatData> list = GSingleton<StorageUser>.instance.guildChatList;
			System.IO.BinaryWriter BinW = new System.IO.BinaryWriter(FileStr_guildChatList);
			// Record order and types must match what LoadChatData reads: count, then message and
			// date per entry, then the last order.
			BinW.Write(list.Count);
			foreach(ChatData data in list.Values)
			{
				BinaryFormatter BinF = new BinaryFormatter();
				ChatMessage origin = data.originData;
				BinF.Serialize(BinW.BaseStream, origin);
				BinF.Serialize(BinW.BaseStream, data._date);
			}
			BinW.Write(guildChatLastOrder);
			BinW.Close();
			FileStr_guildChatList.Close();
			
			return true;
		}

		/// <summary>
		/// Resolves type names during deserialization. DateTime, nested types of
		/// creatures.Response, and generic Lists of those or of System types are loaded from the
		/// named assembly. Any other name throws SerializationException, which ends LoadChatData
		/// with that exception.
		/// </summary>
		private sealed class ChatDataBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if(typeName == typeof(DateTime).FullName
					|| typeName.StartsWith("creatures.Response+")
					|| typeName.StartsWith("System.Collections.Generic.List`1[[creatures.Response+")
					|| typeName.StartsWith("System.Collections.Generic.List`1[[System."))
				{
					return Type.GetType(typeName + ", " + assemblyName);
				}
				throw new SerializationException("Unexpected type in chat data: " + typeName);
			}
		}
	}
}
