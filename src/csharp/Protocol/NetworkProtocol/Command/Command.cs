#region Summary
/**************************************************
* DO NOT MODIFY
*
* ProtocolBuffer Generate Tool
* Generate Version: 20150712
* GenerateTime: 2016-09-14 17:30:05U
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
	/// Command message with three varint fields. Instances hold only data. All encoding and
	/// decoding goes through the static methods below, which pair up: Serialize with Deserialize,
	/// and SerializeLengthDelimited with DeserializeLengthDelimited.
	/// </summary>
	[global::System.Serializable]
	public class Command
	{
		/// <summary>
		/// Each key byte in the switch statements is the field number times 8 plus wire type 0
		/// (varint), so field 1 is key 8, field 2 is key 16 and field 3 is key 24.
		/// </summary>
		public const int typeFieldID = 1;
		public const int target_creatureFieldID = 2;
		public const int target_posFieldID = 3;

		public Command()
		{
		}

	    
		/// <summary>
		/// Reads until the stream reports end of data, so everything left in the stream is treated
		/// as this one message. Use the length-delimited form when several messages share a stream.
		/// </summary>
		public static Command Deserialize(Stream stream)
		{
			Command instance = new Command();
			Deserialize(stream, instance);
			return instance;
		}

		public static Command DeserializeLengthDelimited(Stream stream)
		{
			Command instance = new Command();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// The caller supplies the byte count instead of reading it from a prefix. The stream must
		/// support Position, because the end offset is computed from it.
		/// </summary>
		public static Command DeserializeLength(Stream stream, int length)
		{
			Command instance = new Command();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static Command Deserialize(byte[] buffer)
		{
			Command instance = new Command();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills the given instance rather than a new one, so fields absent from the buffer keep
		/// the values the instance already had.
		/// </summary>
		public static Command Deserialize(byte[] buffer, Command instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Command Deserialize(Stream stream, Command instance)
		{
			while (true)
			{
				// ReadByte returning -1 is the only normal exit here: end of stream means the
				// message is complete.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					case 8:
						// The number is cast to CommandType without a range check, so a value
						// other than 1, 2 or 3 comes through as an unnamed enum value.
						instance.type = (Command.CommandType)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// Negative ints survive the round trip: -1 is written as the ulong
						// 0xFFFFFFFFFFFFFFFF, which takes ten varint bytes. Reading it back and
						// casting to int gives -1 again in the default unchecked context.
						instance.target_creature = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.target_pos = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// For an unrecognised field, ReadKey decodes the whole key, which may span
						// more bytes than this first one. SkipKey then discards the value
						// according to its wire type, so messages with extra fields still parse.
						// Field number 0 is never valid and aborts the read.
						var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						pb::ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

		
			return instance;
		}

		
		public static Command DeserializeLengthDelimited(Stream stream, Command instance)
		{
			// The varint prefix is the body length; adding the current Position turns it into an
			// absolute end offset. For example, a prefix of 6 read from offset 0 leaves Position
			// at 1, giving an end of 7.
			long pos_ = pb::ProtocolParser.ReadUInt32(stream);
			pos_ += stream.Position;
			while (true)
			{
				// Landing exactly on the end offset finishes the message. Landing beyond it means
				// the last value ran past the declared length, and that raises an exception
				// instead of being accepted.
				if (stream.Position >= pos_)
				{
				    if (stream.Position == pos_)
				        break;
				    else
				        throw new System.InvalidOperationException("Read past max limit");
				}
                
		        int keyByte = stream.ReadByte();
		        // Unlike the unbounded Deserialize, running out of data before the declared end is
		        // an error here.
		        if (keyByte == -1)
		            throw new System.IO.EndOfStreamException();
		        switch (keyByte)
				{
					case 8:
						instance.type = (Command.CommandType)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 16:
						instance.target_creature = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 24:
						instance.target_pos = (int)pb::ProtocolParser.ReadUInt64(stream);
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

		public static Command DeserializeLength(Stream stream, int length, Command instance)
		{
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
						instance.type = (Command.CommandType)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 16:
						instance.target_creature = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 24:
						instance.target_pos = (int)pb::ProtocolParser.ReadUInt64(stream);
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


		public static void Serialize(Stream stream, Command instance)
		{
			using (var ms = new MemoryStream(0))			
			{
				// All three fields are written every time, including zeros, in the order 1, 2, 3.
				// A serialized Command therefore always carries every key.
				stream.WriteByte(8);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.type);
				stream.WriteByte(16);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.target_creature);
				stream.WriteByte(24);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.target_pos);

			}
		}

		public static byte[] SerializeToBytes(Command instance)
		{
			using (var ms = new MemoryStream())			
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}				
		}

		public static void SerializeLengthDelimited(Stream stream, Command instance)
		{
			// Serializing into a byte array first is what provides the length that must be written
			// ahead of the body.
			byte[] buffer = SerializeToBytes(instance);
			pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	    #region enum CommandType
	    [global::System.Serializable]
		public enum CommandType
		{
            SKILL = 1,
            MOVE = 2,
            STAY = 3
            
		}
		#endregion

	    


		#region Implement Property

        
		#region type
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(Command.CommandType))]
		public Command.CommandType type
		{
			get;
			set;
		}
		#endregion
        
		#region target_creature
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int target_creature
		{
			get;
			set;
		}
		#endregion
        
		#region target_pos
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int target_pos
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
