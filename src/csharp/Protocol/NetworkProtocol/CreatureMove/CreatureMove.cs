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
	/// CreatureMove message with two int fields, both varints: creature_index under key 8 and
	/// position under key 16.
	/// </summary>
	[global::System.Serializable]
	public class CreatureMove
	{
		public const int creature_indexFieldID = 1;
		public const int positionFieldID = 2;

		public CreatureMove()
		{
		}

	    
		/// <summary>
		/// Consumes the stream to its end and treats all of it as one CreatureMove.
		/// </summary>
		public static CreatureMove Deserialize(Stream stream)
		{
			CreatureMove instance = new CreatureMove();
			Deserialize(stream, instance);
			return instance;
		}

		public static CreatureMove DeserializeLengthDelimited(Stream stream)
		{
			CreatureMove instance = new CreatureMove();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CreatureMove DeserializeLength(Stream stream, int length)
		{
			CreatureMove instance = new CreatureMove();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// The buffer is wrapped in a MemoryStream that is disposed once reading finishes, and the
		/// whole buffer is read as a single message.
		/// </summary>
		public static CreatureMove Deserialize(byte[] buffer)
		{
			CreatureMove instance = new CreatureMove();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CreatureMove Deserialize(byte[] buffer, CreatureMove instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// If the same key appears twice, the later value overwrites the earlier one, so the last
		/// occurrence wins.
		/// </summary>
		public static CreatureMove Deserialize(Stream stream, CreatureMove instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					case 8:
						instance.creature_index = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.position = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Keys other than 8 and 16 are decoded in full and their values skipped,
						// so newer senders with extra fields can still be read. A key with field
						// number 0 means the stream is out of step and stops the read.
						var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						pb::ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

		
			return instance;
		}

		
		public static CreatureMove DeserializeLengthDelimited(Stream stream, CreatureMove instance)
		{
			// Example: creature_index 5 and position 3 encode as the four bytes 08 05 10 03, so
			// the stream holds 04 08 05 10 03. After the prefix, Position is 1 and the end offset
			// is 5.
			long pos_ = pb::ProtocolParser.ReadUInt32(stream);
			pos_ += stream.Position;
			while (true)
			{
				// Checked before each key, so a message whose last value ends exactly at the
				// offset stops cleanly, and one that overshoots throws.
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
						instance.creature_index = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 16:
						instance.position = (int)pb::ProtocolParser.ReadUInt64(stream);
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

		public static CreatureMove DeserializeLength(Stream stream, int length, CreatureMove instance)
		{
			// The end offset is taken from the current Position. A length of 0 returns the
			// instance untouched without reading anything.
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
						instance.creature_index = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 16:
						instance.position = (int)pb::ProtocolParser.ReadUInt64(stream);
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


		public static void Serialize(Stream stream, CreatureMove instance)
		{
			using (var ms = new MemoryStream(0))			
			{
				// Both fields are always written, even when zero, so even a default CreatureMove
				// serializes to four bytes.
				stream.WriteByte(8);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.creature_index);
				stream.WriteByte(16);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.position);

			}
		}

		public static byte[] SerializeToBytes(CreatureMove instance)
		{
			using (var ms = new MemoryStream())			
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}				
		}

		public static void SerializeLengthDelimited(Stream stream, CreatureMove instance)
		{
			// The body is built first so that its byte count can precede it as a varint.
			// DeserializeLengthDelimited reads that prefix back.
			byte[] buffer = SerializeToBytes(instance);
			pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	    


		#region Implement Property

        
		#region creature_index
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int creature_index
		{
			get;
			set;
		}
		#endregion
        
		#region position
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int position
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
