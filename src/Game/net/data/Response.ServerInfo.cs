/*
 * Converts the server-info message nested in Response between protocol-buffer wire bytes and its
 * eight properties. Reading goes through one of three loops: one bounded by the end of the stream,
 * one by a varint length prefix, and one by a length the caller gives. Each loop matches one-byte
 * keys directly and skips any other field. Writing runs the other way: Serialize emits the fields
 * in field-number order, SerializeToBytes buffers that output, and SerializeLengthDelimited
 * prefixes the buffer with its length for DeserializeLengthDelimited to read back.
 */
using System;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{

		[System.Serializable]
		public class ServerInfo
		{
			/// <summary>
			/// Each key byte below is the field number times eight plus the wire type. server_ip is
			/// field 1 with length-delimited type 2, giving 10, and server_port is field 2 with
			/// varint type 0, giving 16. The readers and the writer use those bytes as literals
			/// rather than these constants, so the two must be kept in step by hand.
			/// </summary>
			public const int server_ipFieldID = 1;
			public const int server_portFieldID = 2;
			public const int user_idFieldID = 3;
			public const int auth_idFieldID = 4;
			public const int duel_idFieldID = 5;
			public const int has_user_infoFieldID = 6;
			public const int guild_idFieldID = 7;
			public const int host_idFieldID = 8;

			public string server_ip { get; set; }

			public int server_port { get; set; }

			public int user_id { get; set; }

			public string auth_id { get; set; }

			public int duel_id { get; set; }

			public bool has_user_info { get; set; }

			public int guild_id { get; set; }

			/// <summary>
			/// 告知Client連接的Host ID
			/// </summary>
			public int host_id { get; set; }

    #region Serialize / Deserialize Methods
    public static ServerInfo Deserialize(System.IO.Stream stream)
    {
      var instance = new ServerInfo();
      Deserialize(stream, instance);
      return instance;
    }

    public static ServerInfo DeserializeLengthDelimited(System.IO.Stream stream)
    {
      var instance = new ServerInfo();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ServerInfo DeserializeLength(System.IO.Stream stream, int length)
    {
      var instance = new ServerInfo();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ServerInfo Deserialize(byte[] buffer)
    {
      var instance = new ServerInfo();
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Fills an existing object: fields present in the buffer overwrite it, and absent ones keep
    /// their earlier values.
    /// </summary>
    public static ServerInfo Deserialize(byte[] buffer, ServerInfo instance)
    {
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ServerInfo Deserialize(System.IO.Stream stream, ServerInfo instance)
    {
		// Stops only when ReadByte returns -1, so every byte up to the end of the stream is parsed
		// as part of this one message.
		while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				
				// A key that appears twice overwrites the earlier value, so the last occurrence
				// wins.
				switch (keyByte)
				{
					case 10:
            instance.server_ip = ProtocolParser.ReadString(stream);
						continue;
					case 16:
            // Ints travel as varints of the value widened to ulong, and the cast keeps the low 32
            // bits, so -1, sent as 0xFFFFFFFFFFFFFFFF, reads back as -1.
            instance.server_port = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
            instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
            instance.auth_id = ProtocolParser.ReadString(stream);
						continue;
					case 40:
            instance.duel_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
            instance.has_user_info = ProtocolParser.ReadBool(stream);
						continue;
					case 56:
            instance.guild_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
            instance.host_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other key, such as a field above 15 or a known field with an
						// unexpected wire type, is decoded in full and its value skipped, so extra
						// fields do not break parsing. Field 0 cannot occur in valid data and
						// means the read is out of step with the bytes.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		


			return instance;		
    }

    public static ServerInfo DeserializeLengthDelimited(System.IO.Stream stream, ServerInfo instance)
    {
      // The varint count becomes an absolute end offset by adding the position just after it: a
      // prefix of 20 taking one byte at offset 0 gives an end of 21. The stream must therefore
      // support Position.
      long length = (long)ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length)
      {
				int keyByte = stream.ReadByte();
				// Inside a bounded message, running out of bytes is an error rather than a normal
				// stop.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				
				switch (keyByte)
				{
					case 10:
            instance.server_ip = ProtocolParser.ReadString(stream);
						continue;
					case 16:
            instance.server_port = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
            instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
            instance.auth_id = ProtocolParser.ReadString(stream);
						continue;
					case 40:
            instance.duel_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
            instance.has_user_info = ProtocolParser.ReadBool(stream);
						continue;
					case 56:
            instance.guild_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
            instance.host_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
      }
      
			// A last field that crosses the end leaves Position past it; its value is already
			// stored by the time this throws.
			if (stream.Position != length)
				throw new System.InvalidOperationException("Read past max limit");



			return instance;
    }

		public static ServerInfo DeserializeLength(System.IO.Stream stream, int length, ServerInfo instance)
		{
			long limit = stream.Position + length;
      while (stream.Position < limit)
      {
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
            instance.server_ip = ProtocolParser.ReadString(stream);
						continue;
					case 16:
            instance.server_port = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
            instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
            instance.auth_id = ProtocolParser.ReadString(stream);
						continue;
					case 40:
            instance.duel_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
            instance.has_user_info = ProtocolParser.ReadBool(stream);
						continue;
					case 56:
            instance.guild_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
            instance.host_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
      }
      
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");



			return instance;
		}

		public static void Serialize(System.IO.Stream stream, ServerInfo instance)
		{
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream(0))
			{
						// server_ip must be set, or this throws before anything is written.
						// auth_id is simply left out when null, while numeric and bool fields are
						// always written, zero or false included.
						if (instance.server_ip == null)
							throw new ArgumentNullException("server_ip", "Required by proto specification.");
				stream.WriteByte(10);
        // WriteBytes adds the varint byte-length prefix that ReadString expects on the reading
        // side.
        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.server_ip));
				stream.WriteByte(16);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.server_port);
				stream.WriteByte(24);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
						if (instance.auth_id != null)
				{
				stream.WriteByte(34);
        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.auth_id));
						}
				stream.WriteByte(40);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.duel_id);
				stream.WriteByte(48);
        ProtocolParser.WriteBool(stream, instance.has_user_info);
				stream.WriteByte(56);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_id);
				stream.WriteByte(64);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.host_id);
				
			}
		}

		public static byte[] SerializeToBytes(ServerInfo instance)
		{
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
			{
				Serialize(stream, instance);
				return stream.ToArray();
			}
		}

    /// <summary>
    /// Writes the count, then the bytes: a 30-byte message takes 31 bytes on the wire, since counts
    /// under 128 fit in one varint byte.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, ServerInfo instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
}
}
}
