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
using System.Collections.Generic;
using System.IO;

//proto_csharp_out=Network/Protocol/

namespace creatures 
{
	/// <summary>
	/// SyncCheck message holding one int, serial, and two repeated int lists, blue_hp and red_hp.
	/// Each element of a list travels under its own key.
	/// </summary>
	[global::System.Serializable]
	public class SyncCheck
	{
		/// <summary>
		/// Keys are field number times 8 with wire type 0: serial is 8, blue_hp elements are 16 and
		/// red_hp elements are 24.
		/// </summary>
		public const int serialFieldID = 1;
		public const int blue_hpFieldID = 2;
		public const int red_hpFieldID = 3;

		/// <summary>
		/// Leaves both lists null. The Deserialize methods create them on demand, but code building
		/// a SyncCheck by hand must assign them before adding elements.
		/// </summary>
		public SyncCheck()
		{
		}

	    
		public static SyncCheck Deserialize(Stream stream)
		{
			SyncCheck instance = new SyncCheck();
			Deserialize(stream, instance);
			return instance;
		}

		public static SyncCheck DeserializeLengthDelimited(Stream stream)
		{
			SyncCheck instance = new SyncCheck();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SyncCheck DeserializeLength(Stream stream, int length)
		{
			SyncCheck instance = new SyncCheck();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SyncCheck Deserialize(byte[] buffer)
		{
			SyncCheck instance = new SyncCheck();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SyncCheck Deserialize(byte[] buffer, SyncCheck instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Unlike the other fields, list elements accumulate: reading into an instance that already
		/// has list contents appends to them instead of replacing them.
		/// </summary>
		public static SyncCheck Deserialize(Stream stream, SyncCheck instance)
		{
			// Creating missing lists up front lets the switch call Add without null checks. A list
			// that already exists is kept as it is.
			if(instance.blue_hp == null)
				instance.blue_hp = new List<int>();
			if(instance.red_hp == null)
				instance.red_hp = new List<int>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					case 8:
						instance.serial = (int)pb::ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// Each occurrence of key 16 appends one element, preserving arrival order.
						// For example, 10 0A 10 14 yields blue_hp = [10, 20].
						instance.blue_hp.Add((int)pb::ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						instance.red_hp.Add((int)pb::ProtocolParser.ReadUInt64(stream));
						continue;
					default:
						// An unknown key is decoded and its value skipped. Field number 0 signals
						// corrupt data and stops the read.
						var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						pb::ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

		
			return instance;
		}

		
		public static SyncCheck DeserializeLengthDelimited(Stream stream, SyncCheck instance)
		{
			if(instance.blue_hp == null)
				instance.blue_hp = new List<int>();
			if(instance.red_hp == null)
				instance.red_hp = new List<int>();
			// The prefix gives the body length. The loop ends only when Position lands exactly on
			// the start offset plus that length.
			long pos_ = pb::ProtocolParser.ReadUInt32(stream);
			pos_ += stream.Position;
			while (true)
			{
				if (stream.Position >= pos_)
				{
				    if (stream.Position == pos_)
				        break;
				    else
				        throw new System.InvalidOperationException("Read past max limit");
				}
                
		        // Hitting end of stream inside the declared length throws, since the message is
		        // then incomplete.
		        int keyByte = stream.ReadByte();
		        if (keyByte == -1)
		            throw new System.IO.EndOfStreamException();
		        switch (keyByte)
				{
					case 8:
						instance.serial = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 16:
						instance.blue_hp.Add((int)pb::ProtocolParser.ReadUInt64(stream));
						break;
					case 24:
						instance.red_hp.Add((int)pb::ProtocolParser.ReadUInt64(stream));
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

		public static SyncCheck DeserializeLength(Stream stream, int length, SyncCheck instance)
		{
			if(instance.blue_hp == null)
				instance.blue_hp = new List<int>();
			if(instance.red_hp == null)
				instance.red_hp = new List<int>();
			// The caller-supplied length sets the end offset. With length 0 the lists are still
			// created, so they come back empty rather than null.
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
						instance.serial = (int)pb::ProtocolParser.ReadUInt64(stream);
						break;
					case 16:
						instance.blue_hp.Add((int)pb::ProtocolParser.ReadUInt64(stream));
						break;
					case 24:
						instance.red_hp.Add((int)pb::ProtocolParser.ReadUInt64(stream));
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


		public static void Serialize(Stream stream, SyncCheck instance)
		{
			using (var ms = new MemoryStream(0))			
			{
				// serial is always written, so even an empty SyncCheck serializes to at least two
				// bytes.
				stream.WriteByte(8);
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.serial);
				// A null list and an empty list both write nothing, and either one reads back as
				// an empty list.
				if (instance.blue_hp != null)
				{
					// Elements are not packed: each is written as its own key byte plus varint,
					// which is exactly what the Add cases on the read side expect.
					foreach (var itemblue_hp in instance.blue_hp) 
					{
						stream.WriteByte(16);
						pb::ProtocolParser.WriteUInt64(stream, (ulong)itemblue_hp);
					}
				}
				if (instance.red_hp != null)
				{
					foreach (var itemred_hp in instance.red_hp) 
					{
						stream.WriteByte(24);
						pb::ProtocolParser.WriteUInt64(stream, (ulong)itemred_hp);
					}
				}

			}
		}

		public static byte[] SerializeToBytes(SyncCheck instance)
		{
			using (var ms = new MemoryStream())			
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}				
		}

		public static void SerializeLengthDelimited(Stream stream, SyncCheck instance)
		{
			// Buffering the body first supplies the byte count for the varint prefix that
			// DeserializeLengthDelimited reads.
			byte[] buffer = SerializeToBytes(instance);
			pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	    


		#region Implement Property

        
		#region serial
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int serial
		{
			get;
			set;
		}
		#endregion
        
        
		#region blue_hp
		/// <summary>
		/// Null on a newly constructed instance; it is set to a list only by deserialization or by
		/// the caller.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public List<int> blue_hp
		{
			get;
			set;
		}
		#endregion
        
        
		#region red_hp
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public List<int> red_hp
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
