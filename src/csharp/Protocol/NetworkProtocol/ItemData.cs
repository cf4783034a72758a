#region Summary
/**************************************************
* DO NOT MODIFY
*
* ProtocolBuffer Generate Tool
* Generate Version: 20150712
* GenerateTime: 2016-12-19 23:41:57U
**************************************************/
#endregion
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.IO;

//proto_csharp_out=Network/Protocol/

namespace creatures 
{
	/// <summary>
	/// Item message with eight fields: seven int varints and one bool. The static methods convert
	/// between this object and its wire bytes.
	/// </summary>
	[global::System.Serializable]
	public class Item
	{
		/// <summary>
		/// Field numbers 1 to 8 give key bytes 8 through 64 in steps of 8. Every field number is
		/// below 16, so every key fits in one byte and the switch can match on the first byte read.
		/// </summary>
		public const int item_idFieldID = 1;
		public const int item_data_idFieldID = 2;
		public const int levelFieldID = 3;
		public const int expFieldID = 4;
		public const int option_data_idFieldID = 5;
		public const int item_lockFieldID = 6;
		public const int plus_levelFieldID = 7;
		public const int plus_bonus_rateFieldID = 8;

		public Item()
		{
		}

	    
		/// <summary>
		/// Reads to end of stream; anything after the Item in the same stream would be parsed as
		/// more Item fields.
		/// </summary>
		public static Item Deserialize(Stream stream)
		{
			Item instance = new Item();
			Deserialize(stream, instance);
			return instance;
		}

		public static Item DeserializeLengthDelimited(Stream stream)
		{
			Item instance = new Item();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Item DeserializeLength(Stream stream, int length)
		{
			Item instance = new Item();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Convenience form for a complete buffer; the MemoryStream is scoped to this call.
		/// </summary>
		public static Item Deserialize(byte[] buffer)
		{
			Item instance = new Item();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Item Deserialize(byte[] buffer, Item instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fields may arrive in any order. Each recognised key sets one property, and a repeated
		/// key overwrites the earlier value.
		/// </summary>
		public static Item Deserialize(Stream stream, Item instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					case 8:
						instance.item_id = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.item_data_id = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						// Varints store 7 bits per byte, so for example a level of 300 arrives as
						// AC 02 and decodes to 300.
						instance.level = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.exp = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.option_data_id = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						// item_lock is the only non-int field and is read with ReadBool rather
						// than ReadUInt64.
						instance.item_lock = pb::ProtocolParser.ReadBool(stream);
						continue;
					case 56:
						instance.plus_level = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.plus_bonus_rate = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Unrecognised keys are decoded and their values skipped by wire type,
						// leaving the stream positioned at the next key. Field number 0 cannot
						// occur in valid data and aborts parsing.
						var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						pb::ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

		
			return instance;
		}

		
		public static Item DeserializeLengthDelimited(Stream stream, Item instance)
		{
			// The length prefix counts only body bytes, so the end offset is the Position just
			// after the prefix plus that count.
			long pos_ = pb::ProtocolParser.ReadUInt32(stream);
			pos_ += stream.Position;
			while (true)
			{
				// Stops exactly at the end offset. Overshooting it means a value straddled the
				// declared boundary, and that is reported as an error.
				if (stream.Position >= pos_)
				{
				    if (stream.Position == pos_)
				        break;
				    else
				        throw new System.InvalidOperationException("Read past max limit");
				}
                
		        // End of stream before the end offset is an error here, unlike in the unbounded
		        // Deserialize.
		        int keyByte = stream.ReadByte();
		        if (keyByte == -1)
		            throw new System.IO.EndOfStreamException();
		        switch (keyByte)
				{
					case 8:
						instance.item_id = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 16:
						instance.item_data_id = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 24:
						instance.level = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 32:
						instance.exp = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 40:
						instance.option_data_id = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 48:
						instance.item_lock = pb::ProtocolParser.ReadBool(stream);
						break;
					case 56:
						instance.plus_level = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 64:
						instance.plus_bonus_rate = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					default:
						var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						pb::ProtocolParser.SkipKey(stream, key);
						break;
				}
			}

			
			return instance;
		}

		public static Item DeserializeLength(Stream stream, int length, Item instance)
		{
			// Same loop as the length-delimited form, but the length comes from the caller; the
			// stream must support Position.
			long pos_ = stream.Position + length;
			while (true)
			{
				if (stream.Position >= pos_)
				{
				    if (stream.Position == pos_)
				        break;
				    else
				        throw new System.InvalidOperationException("Read past max limit");
				}
                
		        int keyByte = stream.ReadByte();
		        if (keyByte == -1)
		            throw new System.IO.EndOfStreamException();
		        switch (keyByte)
				{
					case 8:
						instance.item_id = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 16:
						instance.item_data_id = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 24:
						instance.level = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 32:
						instance.exp = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 40:
						instance.option_data_id = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 48:
						instance.item_lock = pb::ProtocolParser.ReadBool(stream);
						break;
					case 56:
						instance.plus_level = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 64:
						instance.plus_bonus_rate = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					default:
						var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						pb::ProtocolParser.SkipKey(stream, key);
						break;
				}
			}

			return instance;
		}


		public static void Serialize(Stream stream, Item instance)
		{
			using (var ms = new MemoryStream(0))			
			{
				// Every field is written even when it holds its default, so an all-zero Item still
				// takes 16 bytes: eight one-byte keys, each followed by a one-byte zero value.
				stream.WriteByte(8);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.item_id);
				stream.WriteByte(16);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.item_data_id);
				stream.WriteByte(24);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.level);
				stream.WriteByte(32);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.exp);
				stream.WriteByte(40);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.option_data_id);
				stream.WriteByte(48);
				// Written with WriteBool to mirror ReadBool on the read side; keep the two in step
				// if the field type changes.
				pb::ProtocolParser.WriteBool(stream, instance.item_lock);
				stream.WriteByte(56);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.plus_level);
				stream.WriteByte(64);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.plus_bonus_rate);

			}
		}

		public static byte[] SerializeToBytes(Item instance)
		{
			using (var ms = new MemoryStream())			
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}				
		}

		public static void SerializeLengthDelimited(Stream stream, Item instance)
		{
			// The whole body is serialized before the prefix is written, because the prefix must
			// state its exact length.
			byte[] buffer = SerializeToBytes(instance);
			pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	    


		#region Implement Property

        
		#region item_id
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_id
		{
			get;
			set;
		}
		#endregion
        
		#region item_data_id
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_data_id
		{
			get;
			set;
		}
		#endregion
        
		#region level
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get;
			set;
		}
		#endregion
        
		#region exp
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int exp
		{
			get;
			set;
		}
		#endregion
        
		#region option_data_id
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int option_data_id
		{
			get;
			set;
		}
		#endregion
        
		#region item_lock
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool item_lock
		{
			get;
			set;
		}
		#endregion
        
		#region plus_level
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int plus_level
		{
			get;
			set;
		}
		#endregion
        
		#region plus_bonus_rate
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int plus_bonus_rate
		{
			get;
			set;
		}
		#endregion
		#endregion

	}
	
}

#endregion

#pragma warning restore 1591, 0612
