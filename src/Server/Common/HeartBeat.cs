using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;


namespace Internal
{
		[global::System.Serializable]
	public class HeartBeat 
	{
			public const int SerialFieldID = 1;

			public int Serial { get; set; }

		#region Methods
		
		/// <summary>
		/// Serialize to the stream
		/// </summary>
		static public void Serialize(System.IO.Stream stream, HeartBeat instance)
		{
			using (var ms = new System.IO.MemoryStream(0))
			{
								stream.WriteByte(8);
								ProtocolParser.WriteUInt64(stream, (ulong)instance.Serial);
			}
		}
		
		/// <summary>
		/// Helper: Serialize to a byte array
		/// </summary>
		static public byte[] SerializeToBytes(HeartBeat instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Helper: Serialize with a preceeding length
		/// </summary>
		static public void SerializeLengthDelimited(Stream stream, HeartBeat instance)
		{
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
		/// <summary>
		/// Parse from stream
		/// </summary>
		static public HeartBeat Deserialize(Stream stream)
		{
			var instance = new HeartBeat();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Helper: Parse from stream with preceeding length
		/// </summary>
		static public HeartBeat DeserializeLengthDelimited(Stream stream)
		{
			var instance = new HeartBeat();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Helper: Parse from stream with length
		/// </summary>
		static public HeartBeat DeserializeLength(Stream stream, int length)
		{
			var instance = new HeartBeat();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		/// <summary>
		/// Helper: Parse from byte array
		/// </summary>
		static public HeartBeat Deserialize(byte[] buffer)
		{
			var instance = new HeartBeat();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		
		/// <summary>
		/// Helper: Merge into from byte array
		/// </summary>
		static public HeartBeat Deserialize(byte[] buffer, HeartBeat instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Merge into from stream
		/// </summary>
		static public HeartBeat Deserialize(Stream stream, HeartBeat instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
													instance.Serial = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
					{
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
						}
						continue;
					}
				}
			}
				
			return instance;
		}
		
		/// <summary>
		/// Helper: Parse length prefixed from stream 
		/// </summary>
		static public HeartBeat DeserializeLengthDelimited(Stream stream, HeartBeat instance)
		{
			long length = (long)ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);;
		}
		
		/// <summary>
		/// Read from a limited length stream
		/// </summary>
		static public HeartBeat DeserializeLength(Stream stream, int length, HeartBeat instance)
		{
			long endPosition = stream.Position + length;
			while (stream.Position < endPosition)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
													instance.Serial = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
					{
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
						}
						continue;
					}
				}
			}
			
			if (stream.Position != endPosition)
				throw new InvalidOperationException("Read past max limit");
			return instance;
		}


		#endregion

	}
	
}
