/*
 * Keeps one received mail, with its reward item types and amounts, and saves or loads the current
 * user's whole mail list as a binary file under the persistent data path. The server-response
 * constructor turns the mail's age in seconds into a local receipt time and raises the shared
 * _lastOrder to the highest mail id seen. WriteMailData writes a format mark, a count, each record
 * and then _lastOrder. LoadMailData reads that same layout back into StorageUser's mailList,
 * skipping mail older than _maxKeepingDays. WriteTo/ReadFrom and the string and array helpers must
 * stay in the same field order.
 */
using UnityEngine;
using System;

namespace Creatures
{
	[System.Serializable]	
	public class MailData : DataStructBase
	{
		/// <summary>
		/// Age limit in whole days: mail aged exactly 7 days 0 hours counts as over and is dropped
		/// on load.
		/// </summary>
		public static readonly int	_maxKeepingDays	= 7;
		
		/// <summary>
		/// Highest mail id seen. The constructor raises it, WriteMailData stores it after the
		/// records, and LoadMailData overwrites it with the stored value.
		/// </summary>
		public static long	_lastOrder		= 0;

		/// <summary>
		/// Leading int32 of the file. LoadMailData rejects any file whose first int differs.
		/// </summary>
		private const int	_fileFormatMark	= -1;

		public long		_mailId;
		public bool		_is_package_mail;
		public int		_parsingMsgTableNo;	// 메일 문구 파싱용
		public string	_title;
		public string	_content;
		/// <summary>
		/// Local receipt time rebuilt from the server's age value rather than a server timestamp.
		/// </summary>
		public DateTime	_date;
		
		public bool		_isInfinifyMail;
		public bool		isNew = true;
		
		/// <summary>
		/// Parallel arrays: entry n of the types pairs with entry n of the values. rewardCount
		/// reads only the types length.
		/// </summary>
		private int[]	_itemTypes;
		private int[]	_itemValues;

		/// <summary>
		/// Used by ReadFrom, which fills every field straight from the file.
		/// </summary>
		private MailData()
		{
		}

		public MailData(creatures.Response.Mail data)
		{
			_mailId = data.mail_id;
			_is_package_mail = data.is_package_mail;
			if (_lastOrder < _mailId)
				_lastOrder = _mailId;
			
			_title = data.title;
			_content = data.content;
			_parsingMsgTableNo = data.type;
			if (data.date == -1)
				_isInfinifyMail = true;
			else
				_isInfinifyMail = false;

			// Example: date 3600 gives a time one hour before now, while the -1 marker gives one
			// second after now.
			_date = DateTime.Now.AddSeconds(-data.date);

			_itemTypes = data.item_type.ToArray();
			_itemValues = data.item_value.ToArray();
		}
		
		/// <summary>
		/// order must be below rewardCount, and both arrays are indexed by the same order.
		/// </summary>
		public ItemType GetItemType(int order)	{ return (ItemType)_itemTypes[order]; }
		public int		GetItemValue(int order)	{ return _itemValues[order];}

		public int rewardCount
		{
			get { return _itemTypes.Length; }
		}
		
		public TimeSpan GetAddedTime()
		{
			return DateTime.Now.Subtract(_date);
		}
		
		/// <summary>
		/// TimeSpan.Days truncates, so an age of 6 days 23 hours gives 6 and the mail is kept.
		/// </summary>
		public static bool IsOverKeepingTime(MailData data)
		{
			if(data.GetAddedTime().Days >= _maxKeepingDays)
				return true;
			return false;
		}

		#region State

		/// <summary>
		/// Returns false on an empty file or a wrong mark. On success both the mail list contents
		/// and _lastOrder are replaced.
		/// </summary>
		public static bool LoadMailData()
		{
			string filepath = Application.persistentDataPath + "/mail_" + GSingleton<StorageUser>.instance.userId + ".dfd";
			System.IO.FileMode fmode;
			System.IO.FileAccess faccess;
			// OpenOrCreate makes an empty file when none exists, so a first run ends in the
			// zero-length branch below.
			fmode = System.IO.FileMode.OpenOrCreate;
			faccess = System.IO.FileAccess.Read;
			System.IO.FileStream stream = new System.IO.FileStream(filepath, fmode, faccess);
			if(null == stream)
			{
				Debug.Log("LoadMailData() - FileStream is null");		// 파일이 없는 경우
				return false;
			}

			if(0 >= stream.Length)
			{
				stream.Close();
				return false;
			}
			
			// The list is cleared before the mark check, so a file with the wrong mark leaves the
			// list empty.
			GSingleton<StorageUser>.instance.mailList.Clear();
			var mailList = GSingleton<StorageUser>.instance.mailList;
			mailList.Clear();

			System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

			if(br.ReadInt32() != _fileFormatMark)
			{
				br.Close();
				stream.Close();
				return false;
			}

			int listCount = br.ReadInt32();
			for(int i = 0; i < listCount; ++i)
			{
				MailData data = ReadFrom(br);
				
				// A skipped record has still been fully read, so the stream stays aligned for the
				// next record and the trailing value.
				if(IsOverKeepingTime(data) == true)
					continue;
				
				mailList.Add(data._mailId, data);
			}
			
			// Stored after all records, including skipped ones.
			long lastOrder = br.ReadInt64();

			br.Close();
			stream.Close();

			_lastOrder = lastOrder;
			return true;
		}

		/// <summary>
		/// Only the in-memory list is cleared; the file on disk is left as it is.
		/// </summary>
		public static void RemoveFile()
		{
			if(null != GSingleton<StorageUser>.instance.mailList)
			{
				GSingleton<StorageUser>.instance.mailList.Clear();
			}
		}
		
		/// <summary>
		/// An empty list deletes the file and returns false, so the next load starts from scratch.
		/// </summary>
		public static bool WriteMailData()
		{
			string filepath = Application.persistentDataPath + "/mail_" + GSingleton<StorageUser>.instance.userId + ".dfd";

			if(GSingleton<StorageUser>.instance.mailList.Count <= 0)
			{
				if(System.IO.File.Exists(filepath))
					System.IO.File.Delete(filepath);

				return false;
			}
				
			System.IO.FileMode fmode;
			System.IO.FileAccess faccess;
			// Create truncates any existing file before the new layout is written.
			fmode = System.IO.FileMode.Create;
			faccess = System.IO.FileAccess.Write;
			System.IO.FileStream stream = new System.IO.FileStream(filepath, fmode, faccess);
			if(null == stream)
			{
			  Debug.Log("WriteMailData() - FileStream is null");			// 파일이 없는 경우
				stream.Close();
				return false;
			}

			var mailList = GSingleton<StorageUser>.instance.mailList;
			System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);
			bw.Write(_fileFormatMark);
			bw.Write(mailList.Count);

			foreach(MailData data in mailList.Values)
			{
				data.WriteTo(bw);
			}

			// Written last; LoadMailData reads it after the record loop.
			bw.Write(_lastOrder);

			bw.Close();
			stream.Close();
			return true;
		}

		/// <summary>
		/// Field order must match ReadFrom exactly, or every later field is misread.
		/// </summary>
		private void WriteTo(System.IO.BinaryWriter bw)
		{
			bw.Write(_mailId);
			bw.Write(_is_package_mail);
			bw.Write(_parsingMsgTableNo);
			WriteString(bw, _title);
			WriteString(bw, _content);
			// ToBinary keeps the DateTimeKind, so FromBinary restores the same kind of time.
			bw.Write(_date.ToBinary());
			bw.Write(_isInfinifyMail);
			bw.Write(isNew);
			WriteIntArray(bw, _itemTypes);
			WriteIntArray(bw, _itemValues);
		}

		private static MailData ReadFrom(System.IO.BinaryReader br)
		{
			MailData data = new MailData();
			data._mailId = br.ReadInt64();
			data._is_package_mail = br.ReadBoolean();
			data._parsingMsgTableNo = br.ReadInt32();
			data._title = ReadString(br);
			data._content = ReadString(br);
			data._date = DateTime.FromBinary(br.ReadInt64());
			data._isInfinifyMail = br.ReadBoolean();
			data.isNew = br.ReadBoolean();
			data._itemTypes = ReadIntArray(br);
			data._itemValues = ReadIntArray(br);
			return data;
		}

		/// <summary>
		/// A presence flag comes before the text so that null survives the round trip, since
		/// BinaryWriter.Write(string) rejects null.
		/// </summary>
		private static void WriteString(System.IO.BinaryWriter bw, string value)
		{
			bw.Write(value != null);
			if(value != null)
				bw.Write(value);
		}

		private static string ReadString(System.IO.BinaryReader br)
		{
			if(br.ReadBoolean() == false)
				return null;
			return br.ReadString();
		}

		/// <summary>
		/// Length -1 stands for null. For example, {3, 5} is written as 2, 3, 5.
		/// </summary>
		private static void WriteIntArray(System.IO.BinaryWriter bw, int[] values)
		{
			if(values == null)
			{
				bw.Write(-1);
				return;
			}

			bw.Write(values.Length);
			for(int i = 0; i < values.Length; ++i)
				bw.Write(values[i]);
		}

		private static int[] ReadIntArray(System.IO.BinaryReader br)
		{
			int length = br.ReadInt32();
			// Any negative length maps back to null, matching the -1 that WriteIntArray writes.
			if(length < 0)
				return null;

			int[] values = new int[length];
			for(int i = 0; i < length; ++i)
				values[i] = br.ReadInt32();
			return values;
		}
		#endregion
	}
}
