// Stands in for the SilentOrbit.ProtocolBuffers runtime: reads and writes the protobuf encoding
// (varints, length-delimited bytes and strings, keys, skipping of unknown fields) for the generated code.
using System.IO;
using System.Text;

namespace SilentOrbit.ProtocolBuffers
{
	public static class ProtocolParser
	{
		// varint, up to 64 bits
		public static ulong ReadUInt64(Stream stream)
		{
			ulong value = 0;
			for (int shift = 0; shift < 70; shift += 7)
			{
				int b = stream.ReadByte();
				if (b < 0)
				{
					throw new EndOfStreamException("Stream ended inside a varint");
				}
				value |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0)
				{
					return value;
				}
			}
			throw new InvalidDataException("Varint longer than 10 bytes");
		}

		public static void WriteUInt64(Stream stream, ulong value)
		{
			while (value > 0x7F)
			{
				stream.WriteByte((byte)((value & 0x7F) | 0x80));
				value >>= 7;
			}
			stream.WriteByte((byte)value);
		}

		// varint kept to 32 bits (lengths, uint fields)
		public static uint ReadUInt32(Stream stream)
		{
			return (uint)ReadUInt64(stream);
		}

		public static void WriteUInt32(Stream stream, uint value)
		{
			WriteUInt64(stream, value);
		}

		public static bool ReadBool(Stream stream)
		{
			return ReadUInt64(stream) != 0;
		}

		public static void WriteBool(Stream stream, bool value)
		{
			stream.WriteByte(value ? (byte)1 : (byte)0);
		}

		// length-delimited
		public static byte[] ReadBytes(Stream stream)
		{
			uint length = ReadUInt32(stream);
			byte[] buffer = new byte[length];
			int read = 0;
			while (read < buffer.Length)
			{
				int n = stream.Read(buffer, read, buffer.Length - read);
				if (n <= 0)
				{
					throw new EndOfStreamException("Stream ended inside a length-delimited field");
				}
				read += n;
			}
			return buffer;
		}

		public static void WriteBytes(Stream stream, byte[] value)
		{
			WriteUInt32(stream, (uint)value.Length);
			stream.Write(value, 0, value.Length);
		}

		public static string ReadString(Stream stream)
		{
			return Encoding.UTF8.GetString(ReadBytes(stream));
		}

		// key = (field << 3) | wire type, a varint whose first byte the caller has already read
		public static Key ReadKey(byte firstByte, Stream stream)
		{
			ulong value = firstByte;
			if ((firstByte & 0x80) != 0)
			{
				value = (ulong)(firstByte & 0x7F) | (ReadUInt64(stream) << 7);
			}
			return new Key((uint)(value >> 3), (Wire)(value & 0x07));
		}

		// passes over a field that the reader does not know
		public static void SkipKey(Stream stream, Key key)
		{
			switch (key.WireType)
			{
				case Wire.Varint:
					ReadUInt64(stream);
					return;
				case Wire.Fixed64:
					SkipBytes(stream, 8);
					return;
				case Wire.LengthDelimited:
					SkipBytes(stream, ReadUInt32(stream));
					return;
				case Wire.Fixed32:
					SkipBytes(stream, 4);
					return;
				default:
					throw new InvalidDataException("Unknown wire type: " + key.WireType);
			}
		}

		static void SkipBytes(Stream stream, long count)
		{
			if (stream.CanSeek)
			{
				if (stream.Position + count > stream.Length)
				{
					throw new EndOfStreamException("Stream ended inside a skipped field");
				}
				stream.Seek(count, SeekOrigin.Current);
				return;
			}
			byte[] buffer = new byte[4096];
			while (count > 0)
			{
				int n = stream.Read(buffer, 0, (int)System.Math.Min(count, buffer.Length));
				if (n <= 0)
				{
					throw new EndOfStreamException("Stream ended inside a skipped field");
				}
				count -= n;
			}
		}
	}
}
