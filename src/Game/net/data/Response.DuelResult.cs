using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// the result of a PvP duel
		[Serializable]
		public partial class DuelResult
		{
			public enum Result
			{
				VICTORY = 1,
				DEFEAT = 2,
			}

			public const int duel_idFieldID = 1;
			public const int victory_of_defeatFieldID = 2;
			public const int ladder_scoreFieldID = 3;
			public const int leagueFieldID = 4;
			public const int winFieldID = 5;
			public const int loseFieldID = 6;
			public const int straight_winFieldID = 7;
			public const int straight_countFieldID = 8;
			public const int reward_goldFieldID = 9;
			public const int reward_cpFieldID = 10;

			public long duel_id { get; set; }
			public Result victory_of_defeat { get; set; }
			public int ladder_score { get; set; }
			public int league { get; set; }
			public int win { get; set; }
			public int lose { get; set; }
			public bool straight_win { get; set; }
			public int straight_count { get; set; }
			public int reward_gold { get; set; }
			public int reward_cp { get; set; }

			public DuelResult()
			{
			}

			public static DuelResult Deserialize(Stream stream)
			{
				var instance = new DuelResult();
				Deserialize(stream, instance);
				return instance;
			}

			public static DuelResult DeserializeLengthDelimited(Stream stream)
			{
				var instance = new DuelResult();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static DuelResult DeserializeLength(Stream stream, int length)
			{
				var instance = new DuelResult();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static DuelResult Deserialize(byte[] buffer)
			{
				var instance = new DuelResult();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static DuelResult Deserialize(byte[] buffer, DuelResult instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static DuelResult Deserialize(Stream stream, DuelResult instance)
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

			public static DuelResult DeserializeLengthDelimited(Stream stream, DuelResult instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static DuelResult DeserializeLength(Stream stream, int length, DuelResult instance)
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

			static void ReadField(Stream stream, int keyByte, DuelResult instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.duel_id = (long)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.victory_of_defeat = (Result)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.ladder_score = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 32:
						instance.league = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 40:
						instance.win = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 48:
						instance.lose = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 56:
						instance.straight_win = ProtocolParser.ReadBool(stream);
						return;
					case 64:
						instance.straight_count = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 72:
						instance.reward_gold = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 80:
						instance.reward_cp = (int)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, DuelResult instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.duel_id);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.victory_of_defeat);
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.ladder_score);
				stream.WriteByte(32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.league);
				stream.WriteByte(40);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.win);
				stream.WriteByte(48);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.lose);
				stream.WriteByte(56);
				ProtocolParser.WriteBool(stream, instance.straight_win);
				stream.WriteByte(64);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.straight_count);
				stream.WriteByte(72);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.reward_gold);
				stream.WriteByte(80);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.reward_cp);
			}

			public static byte[] SerializeToBytes(DuelResult instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, DuelResult instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
