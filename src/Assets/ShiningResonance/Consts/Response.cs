/*
 * Reads and writes three nested messages of Response (Mail, DuelRecord and ShopItem) in the
 * protocol buffers wire format, using SilentOrbit's ProtocolParser. Each reader loops over key
 * bytes. A one-byte key of a known field sets a property or appends to a list, and any other key
 * goes to ReadKey and SkipKey so unknown fields are passed over. Readers fill an instance they are
 * given and change only fields found in the bytes, apart from a few defaults they set first, so
 * one instance can be filled in steps. The unbounded Deserialize stops at end of stream, while the
 * bounded forms stop at a byte limit and fail if a field runs past it. Writers emit fields in
 * field-number order straight into the target stream, and SerializeLengthDelimited buffers a
 * message through SerializeToBytes so its byte count can go in front.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace creatures
{

	/// <summary>holder for nested messages</summary>
	public partial class Response {


		/// <summary>holder for nested messages</summary>
		public partial class Mail
		{
			/// <summary>
			/// Reads a varint byte count, then fields until the position reaches the start plus
			/// that count. is_package_mail is reset to false first, so it ends false unless field 6
			/// is present, while other scalars keep the instance's earlier values when absent. The
			/// lists are created only if null and never cleared, so reading into a used instance
			/// appends to item_type and item_value. Both bounded readers depend on stream.Position,
			/// so the stream must support it.
			/// </summary>
			public static Response.Mail DeserializeLengthDelimited(global::System.IO.Stream stream, Response.Mail instance)
			{
				instance.is_package_mail = false;
				if(instance.item_type == null)
					instance.item_type = new global::System.Collections.Generic.List<int>();
				if(instance.item_value == null)
					instance.item_value = new global::System.Collections.Generic.List<int>();
				// The prefix is an unsigned varint, and adding the position after it turns the
				// count into an absolute end offset. Example: a prefix byte 10 read at offset 0
				// leaves position 1, so limit is 11.
				long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (stream.Position < limit)
				{
					// One byte holds the whole key for fields 1 to 15. A result of -1 means the
					// stream ended before limit, which is an error in a bounded read.
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					// Each case value is (field number << 3) | wire type: 8 is field 1 varint, 26
					// is field 3 length-delimited (3 << 3 | 2), and 48 is field 6 varint.
					switch (keyByte)
					{
					
						case 8:
							instance.mail_id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							// The cast to int keeps the low 32 bits in the default unchecked
							// context. A negative int that Serialize wrote as a 64-bit varint
							// therefore reads back unchanged, and any higher bits are dropped.
							instance.type = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
								instance.title = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 34:
								instance.content = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 40:
							instance.date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.is_package_mail = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						case 56:
							// Each occurrence of key 56 appends exactly one value. A packed form
							// of field 7 would arrive under key 58, which matches no case and is
							// skipped below.
							instance.item_type.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						case 64:
							instance.item_value.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
					}
					
					// Any key not matched above, including keys longer than one byte, is decoded
					// from this first byte plus the bytes after it, and its value is skipped, so
					// unknown fields do not stop the read.
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					// Field number 0 is never valid in protobuf, so it is treated as corrupt input
					// rather than skipped.
					if (key.Field == 0)
						throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); continue; 
				}
				
				// The loop stops once position is at or beyond limit. A field whose value ran
				// across the boundary leaves position greater than limit and is rejected here.
				if (stream.Position != limit)
					throw new global::System.InvalidOperationException("Read past max limit");
				return instance;
			}
			/// <summary>
			/// Decodes the same way as DeserializeLengthDelimited, except the caller supplies the
			/// byte count instead of it being read from the stream. limit is counted from the
			/// current position, so the stream must already be at the first key.
			/// </summary>
			public static Response.Mail DeserializeLength(global::System.IO.Stream stream, int length, Response.Mail instance)
			{
				instance.is_package_mail = false;
				if(instance.item_type == null)
					instance.item_type = new global::System.Collections.Generic.List<int>();
				if(instance.item_value == null)
					instance.item_value = new global::System.Collections.Generic.List<int>();
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					switch (keyByte)
					{
					
						case 8:
							instance.mail_id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.type = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
								instance.title = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 34:
								instance.content = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 40:
							instance.date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.is_package_mail = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						case 56:
							instance.item_type.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						case 64:
							instance.item_value.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
					}
					
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); continue; 
				}
				
				if (stream.Position != limit)
					throw new global::System.InvalidOperationException("Read past max limit");
				return instance;
			}
		
			/// <summary>
			/// Writes every scalar field in field order, even when it is zero. title and content
			/// must be non-null. The null check runs after mail_id and type are written, so the
			/// exception leaves those bytes in stream.
			/// </summary>
			public static void Serialize(global::System.IO.Stream stream, Response.Mail instance)
			{
				using(var memStream = new global::System.IO.MemoryStream())
					{
									stream.WriteByte(8);
				// A negative long cast to ulong has its top bit set, so it goes out as a ten-byte
				// varint.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.mail_id);
				stream.WriteByte(16);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.type);
				if(instance.title == null)
					throw new global::System.ArgumentNullException("title", "Required by proto specification.");
				
				stream.WriteByte(26);
				// The title is encoded as UTF-8 and passed to WriteBytes under key 26 (field 3,
				// length-delimited), the key the readers match for ReadString.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.title));
				
				if(instance.content == null)
					throw new global::System.ArgumentNullException("content", "Required by proto specification.");
				
				stream.WriteByte(34);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.content));
				
				stream.WriteByte(40);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.date);
				stream.WriteByte(48);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.is_package_mail);
				// A null list writes nothing, the same as an empty one. Each element gets its own
				// key byte, the unpacked layout that case 56 in the readers expects.
				if(instance.item_type != null)
					foreach(var elem in instance.item_type)
					{
						stream.WriteByte(56);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
					
					}
				if(instance.item_value != null)
					foreach(var elem in instance.item_value)
					{
						stream.WriteByte(64);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
					
					}
				
					}
			}
		
			/// <summary>
			/// Buffers the whole message in memory. The returned array has no length prefix.
			/// </summary>
			public static byte[] SerializeToBytes(Response.Mail instance)
			{
				using(var ms = new global::System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Writes the message size as a varint before its bytes, the layout
			/// DeserializeLengthDelimited reads back. Example: a 20-byte message is written as the
			/// byte 20 followed by those 20 bytes.
			/// </summary>
			public static void SerializeLengthDelimited(global::System.IO.Stream stream, Response.Mail instance)
			{
				var data = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		
			//property mail_id
			
			private long _mail_id;
			public long mail_id
			{
				get { return _mail_id; }
				set { _mail_id = value; }
			}
			

			//property type
			
			private int _type;
			public int type
			{
				get { return _type; }
				set { _type = value; }
			}
			

			//property title
			
			private string _title;
			public string title
			{
				get { return _title; }
				set { _title = value; }
			}

			//property content
			
			private string _content;
			public string content
			{
				get { return _content; }
				set { _content = value; }
			}

			//property date
			
			private long _date;
			public long date
			{
				get { return _date; }
				set { _date = value; }
			}
			

			//property is_package_mail
			
			private bool _is_package_mail = default(bool);
			public bool is_package_mail
			{
				get { return _is_package_mail; }
				set { _is_package_mail = value; }
			}

			//property item_type
			
			private global::System.Collections.Generic.List<int> _item_type;
			public global::System.Collections.Generic.List<int> item_type
			{
				get { return _item_type; }
				set { _item_type = value; }
			}
		

			//property item_value
			
			private global::System.Collections.Generic.List<int> _item_value;
			public global::System.Collections.Generic.List<int> item_value
			{
				get { return _item_value; }
				set { _item_value = value; }
			}
		

			// the one-argument reader the Response readers call
			public static Mail DeserializeLengthDelimited(System.IO.Stream stream)
			{
				// A fresh instance means nothing carries over from earlier reads. The two-argument
				// reader creates the lists empty.
				var instance = new Mail();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
		}
                    

		/// <summary>holder for nested messages</summary>
		[global::System.Serializable]
		public partial class DuelRecord
		{
			
			/// <summary>Field numbers for serialization</summary>
			public const int duel_idFieldID = 1;
			public const int leagueFieldID = 2;
			public const int nicknameFieldID = 3;
			/// <summary>
			/// Each field number combined with its wire type gives the case values in the readers.
			/// For example, ladder_score 4 with varint type 0 gives 4 &lt;&lt; 3 = 32, and nickname
			/// 3 with length-delimited type 2 gives 26.
			/// </summary>
			public const int ladder_scoreFieldID = 4;
			public const int leader_data_idFieldID = 5;
			public const int victory_of_defeatFieldID = 6;
			public const int reward_ladder_scoreFieldID = 7;
			public const int dateFieldID = 8;
		
		  /// <summary>
		  /// A new record has nickname null, which Serialize rejects with an exception.
		  /// </summary>
		  public DuelRecord() {}
		  /// <summary>
		  /// Reads until end of stream rather than to a limit, so the stream must hold only this
		  /// record. Any bytes after it would be read as more fields of the same record.
		  /// </summary>
		  public static Response.DuelRecord Deserialize(global::System.IO.Stream stream)
		  {
				var instance = new Response.DuelRecord();
				Deserialize(stream, instance);
				return instance;
		  }

		public static Response.DuelRecord DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new Response.DuelRecord();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// length counts bytes from the stream's current position.
		/// </summary>
		public static Response.DuelRecord DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new Response.DuelRecord();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Wraps buffer in a MemoryStream and reads it with the unbounded reader, so buffer must
		/// hold one message with no length prefix.
		/// </summary>
		public static Response.DuelRecord Deserialize(byte[] buffer)
		{
			var instance = new Response.DuelRecord();
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Fills the given instance instead of a new one, so fields absent from buffer keep their
		/// earlier values.
		/// </summary>
		public static Response.DuelRecord Deserialize(byte[] buffer, Response.DuelRecord instance)
		{
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Used to merge additional bytes into an instance
		/// </summary>
		public static Response.DuelRecord Deserialize(global::System.IO.Stream stream, Response.DuelRecord instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				// Here -1 at a key boundary is the normal end of the message, not an error as it
				// is in the bounded readers.
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
				   
					case 8:
						instance.duel_id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.league = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 32:
						instance.ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.leader_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						// The varint is cast to Result with no range check, so values other than
						// 1, 2 or 3 are stored as unnamed enum values.
						instance.victory_of_defeat = (Response.DuelRecord.Result)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.reward_ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); continue; 
			}

			// There is no limit check here, because this loop only ends at end of stream.
			return instance;
		}

		public static Response.DuelRecord DeserializeLengthDelimited(global::System.IO.Stream stream, Response.DuelRecord instance)
		{
			// limit is absolute: the varint count plus the position just after the prefix.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
				
					case 8:
						instance.duel_id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.league = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
							instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 32:
						instance.ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.leader_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.victory_of_defeat = (Response.DuelRecord.Result)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.reward_ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); continue; 
			}

			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			return instance;
		}

		public static Response.DuelRecord DeserializeLength(global::System.IO.Stream stream, int length, Response.DuelRecord instance)
		{
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
				
					case 8:
						instance.duel_id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.league = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
							instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 32:
						instance.ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.leader_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.victory_of_defeat = (Response.DuelRecord.Result)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.reward_ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); continue; 
			}

			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			return instance;
		}
		
		/// <summary>
		/// Writes all eight fields in order, zero values included. A null nickname throws after
		/// duel_id and league are already in stream.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, Response.DuelRecord instance)
		{
			using(var memStream = new global::System.IO.MemoryStream())
				{
								stream.WriteByte(8);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.duel_id);
				stream.WriteByte(16);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.league);
				if(instance.nickname == null)
					throw new global::System.ArgumentNullException("nickname", "Required by proto specification.");
				
				stream.WriteByte(26);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.nickname));
				
				stream.WriteByte(32);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ladder_score);
				stream.WriteByte(40);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_data_id);
				stream.WriteByte(48);
				// The enum is written as its underlying number, so a record whose result was never
				// set writes 0 for field 6.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.victory_of_defeat);
				stream.WriteByte(56);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.reward_ladder_score);
				stream.WriteByte(64);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.date);
				
					}
		}

		public static byte[] SerializeToBytes(Response.DuelRecord instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Uses the same prefix-then-bytes layout as Mail.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, Response.DuelRecord instance)
		{
			var data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

			
			/// <summary>
			/// Values start at 1, so the default 0 of a new DuelRecord matches none of them.
			/// </summary>
			public enum Result
			{
				
				VICTORY = 1,
				DEFEAT = 2,
				DRAW = 3
			}
			
			//property duel_id
			
			private long _duel_id;
			public long duel_id
			{
				get { return _duel_id; }
				set { _duel_id = value; }
			}
			

			//property league
			
			private int _league;
			public int league
			{
				get { return _league; }
				set { _league = value; }
			}
			

			//property nickname
			
			private string _nickname;
			public string nickname
			{
				get { return _nickname; }
				set { _nickname = value; }
			}

			//property ladder_score
			
			private int _ladder_score;
			public int ladder_score
			{
				get { return _ladder_score; }
				set { _ladder_score = value; }
			}
			

			//property leader_data_id
			
			private int _leader_data_id;
			public int leader_data_id
			{
				get { return _leader_data_id; }
				set { _leader_data_id = value; }
			}
			

			//property victory_of_defeat
			
			private Response.DuelRecord.Result _victory_of_defeat;
			public Response.DuelRecord.Result victory_of_defeat
			{
				get { return _victory_of_defeat; }
				set { _victory_of_defeat = value; }
			}
			

			//property reward_ladder_score
			
			private int _reward_ladder_score;
			public int reward_ladder_score
			{
				get { return _reward_ladder_score; }
				set { _reward_ladder_score = value; }
			}
			

			//property date
			
			private long _date;
			public long date
			{
				get { return _date; }
				set { _date = value; }
			}
			
		}
                    

		/// <summary>holder for nested messages</summary>
		[global::System.Serializable]
		public partial class ShopItem
		{
			
			/// <summary>Field numbers for serialization</summary>
			public const int shop_data_idFieldID = 1;
			public const int end_timeFieldID = 2;
			public const int sold_outFieldID = 3;
			public const int enabledFieldID = 4;
			public const int priceFieldID = 5;
			public const int urlFieldID = 6;
			public const int shop_typeFieldID = 7;
			public const int event_idFieldID = 8;
			/// <summary>
			/// Fields 1 to 12 all fit in a single key byte, which is why every case in the readers
			/// is one byte. Field 9 is a repeated nested message: 9 &lt;&lt; 3 | 2 = 74.
			/// </summary>
			public const int reward_listFieldID = 9;
			public const int sell_start_timeFieldID = 10;
			public const int sell_end_timeFieldID = 11;
			public const int product_nameFieldID = 12;
		
		  /// <summary>
		  /// Auto-properties start at their defaults, so a ShopItem built here has enabled false
		  /// and reward_list null, unlike one returned by a reader.
		  /// </summary>
		  public ShopItem() {}
		  public static Response.ShopItem Deserialize(global::System.IO.Stream stream)
		  {
				var instance = new Response.ShopItem();
				Deserialize(stream, instance);
				return instance;
		  }

		public static Response.ShopItem DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new Response.ShopItem();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Response.ShopItem DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new Response.ShopItem();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static Response.ShopItem Deserialize(byte[] buffer)
		{
			var instance = new Response.ShopItem();
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static Response.ShopItem Deserialize(byte[] buffer, Response.ShopItem instance)
		{
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Used to merge additional bytes into an instance
		/// </summary>
		public static Response.ShopItem Deserialize(global::System.IO.Stream stream, Response.ShopItem instance)
		{
			// enabled is set to true before reading, so it stays true when field 4 is absent, and
			// a false value on the wire overrides it. sold_out gets no such default and keeps its
			// earlier value.
			instance.enabled = true;
			// reward_list is created when null but never cleared, so merging into an existing
			// instance appends rewards.
			if(instance.reward_list == null)
				instance.reward_list = new global::System.Collections.Generic.List<creatures.Response.EventReward>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
				   
					case 8:
						instance.shop_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.sold_out = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 32:
						instance.enabled = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 40:
						instance.price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
						instance.url = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 56:
						instance.shop_type = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.event_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 74:
						// Each key 74 carries one EventReward as a length-prefixed submessage.
						// EventReward.DeserializeLengthDelimited reads it, and the result is
						// appended, so list order follows wire order.
						instance.reward_list.Add(Response.EventReward.DeserializeLengthDelimited(stream));
						continue;
					case 80:
						instance.sell_start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 88:
						instance.sell_end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 98:
						instance.product_name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); continue; 
			}

			return instance;
		}

		public static Response.ShopItem DeserializeLengthDelimited(global::System.IO.Stream stream, Response.ShopItem instance)
		{
			instance.enabled = true;
			if(instance.reward_list == null)
				instance.reward_list = new global::System.Collections.Generic.List<creatures.Response.EventReward>();
			// The nested reader in case 74 consumes its own prefix and body, so those bytes count
			// toward this outer limit as well.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
				
					case 8:
						instance.shop_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.sold_out = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 32:
						instance.enabled = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 40:
						instance.price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
							instance.url = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 56:
						instance.shop_type = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.event_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 74:
						instance.reward_list.Add(Response.EventReward.DeserializeLengthDelimited(stream));
						continue;
					case 80:
						instance.sell_start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 88:
						instance.sell_end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 98:
							instance.product_name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); continue; 
			}

			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			return instance;
		}

		public static Response.ShopItem DeserializeLength(global::System.IO.Stream stream, int length, Response.ShopItem instance)
		{
			instance.enabled = true;
			if(instance.reward_list == null)
				instance.reward_list = new global::System.Collections.Generic.List<creatures.Response.EventReward>();
			// length is counted from the current position, so the stream must already be at the
			// first key.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
				
					case 8:
						instance.shop_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.sold_out = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 32:
						instance.enabled = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 40:
						instance.price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
							instance.url = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 56:
						instance.shop_type = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.event_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 74:
						instance.reward_list.Add(Response.EventReward.DeserializeLengthDelimited(stream));
						continue;
					case 80:
						instance.sell_start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 88:
						instance.sell_end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 98:
							instance.product_name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); continue; 
			}

			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			return instance;
		}
		

			// the fields and the writer of the shop item message
			public int shop_data_id { get; set; }
			public long end_time { get; set; }
			public bool sold_out { get; set; }
			public bool enabled { get; set; }
			public int price { get; set; }
			public string url { get; set; }
			public int shop_type { get; set; }
			public int event_id { get; set; }
			public System.Collections.Generic.List<EventReward> reward_list { get; set; }
			public long sell_start_time { get; set; }
			public long sell_end_time { get; set; }
			public string product_name { get; set; }

			/// <summary>
			/// Unlike Mail and DuelRecord, a null string is not an error here: url and product_name
			/// are simply left out, and a reader then leaves those properties unchanged. All
			/// numeric and bool fields are always written.
			/// </summary>
			public static void Serialize(System.IO.Stream stream, ShopItem instance)
			{
				using (var msField = new System.IO.MemoryStream())
				{
					stream.WriteByte(8);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.shop_data_id);
					stream.WriteByte(16);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.end_time);
					stream.WriteByte(24);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.sold_out);
					stream.WriteByte(32);
					// enabled is always written, so a false value survives a round trip even
					// though readers default it to true.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.enabled);
					stream.WriteByte(40);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.price);
					if (instance.url != null)
					{
						stream.WriteByte(50);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.url));
					}
					stream.WriteByte(56);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.shop_type);
					stream.WriteByte(64);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.event_id);
					// Each reward is written as key 74, a varint byte count, then its bytes.
					// Example: a reward that serializes to 6 bytes gives 74, 6, then those 6
					// bytes.
					if (instance.reward_list != null)
					{
						foreach (var item in instance.reward_list)
						{
							stream.WriteByte(74);
							// msField is reused for every reward. Without this reset, the previous
							// reward's bytes would stay in it and be counted and copied again.
							msField.SetLength(0);
							EventReward.Serialize(msField, item);
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
							// WriteTo copies the whole buffer regardless of its current position,
							// so the bytes written match the length written just before.
							msField.WriteTo(stream);
						}
					}
					stream.WriteByte(80);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.sell_start_time);
					stream.WriteByte(88);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.sell_end_time);
					if (instance.product_name != null)
					{
						stream.WriteByte(98);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.product_name));
					}
				}
			}

			public static byte[] SerializeToBytes(ShopItem instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			/// <summary>
			/// The prefix is the byte count of the whole item, including nested rewards and their
			/// own prefixes.
			/// </summary>
			public static void SerializeLengthDelimited(System.IO.Stream stream, ShopItem instance)
			{
				byte[] data = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
                    
	}
	
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
