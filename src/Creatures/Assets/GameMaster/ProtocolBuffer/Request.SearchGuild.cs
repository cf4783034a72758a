using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Request
	{
		// a guild search
		[Serializable]
		public partial class SearchGuild
		{
			public const int typeFieldID = 1;
			public const int like_nameFieldID = 2;

			public Request.SearchType type { get; set; }
			public string like_name { get; set; }

			public SearchGuild()
			{
			}

			public static SearchGuild Deserialize(Stream stream)
			{
				var instance = new SearchGuild();
				Deserialize(stream, instance);
				return instance;
			}

			public static SearchGuild DeserializeLengthDelimited(Stream stream)
			{
				var instance = new SearchGuild();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static SearchGuild DeserializeLength(Stream stream, int length)
			{
				var instance = new SearchGuild();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static SearchGuild Deserialize(byte[] buffer)
			{
				var instance = new SearchGuild();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static SearchGuild Deserialize(byte[] buffer, SearchGuild instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static SearchGuild Deserialize(Stream stream, SearchGuild instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					ReadField(stream, keyByte, instance);
				}
				return instance;
			}

			public static SearchGuild DeserializeLengthDelimited(Stream stream, SearchGuild instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static SearchGuild DeserializeLength(Stream stream, int length, SearchGuild instance)
			{
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					ReadField(stream, keyByte, instance);
				}
				if (stream.Position != limit)
					throw new InvalidOperationException("Read past max limit");
				return instance;
			}

			static void ReadField(Stream stream, int keyByte, SearchGuild instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.type = (Request.SearchType)ProtocolParser.ReadUInt64(stream);
						return;
					case 18:
						instance.like_name = ProtocolParser.ReadString(stream);
						return;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}

			public static void Serialize(Stream stream, SearchGuild instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.type);
				if (instance.like_name != null)
				{
					stream.WriteByte(18);
					ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.like_name));
				}
			}

			public static byte[] SerializeToBytes(SearchGuild instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, SearchGuild instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
