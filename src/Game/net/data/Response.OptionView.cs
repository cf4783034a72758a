using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// which option menus are shown (1 = shown)
		[Serializable]
		public partial class OptionView
		{
			public const int option_viewFieldID = 1;
			public const int info_viewFieldID = 2;
			public const int provision_viewFieldID = 3;
			public const int popup_viewFieldID = 4;
			public const int sms_purchase_viewFieldID = 5;
			public const int sns_friend_viewFieldID = 6;

			public int option_view { get; set; }
			public int info_view { get; set; }
			public int provision_view { get; set; }
			public int popup_view { get; set; }
			public int sms_purchase_view { get; set; }
			public int sns_friend_view { get; set; }

			public OptionView()
			{
			}

			public static OptionView Deserialize(Stream stream)
			{
				var instance = new OptionView();
				Deserialize(stream, instance);
				return instance;
			}

			public static OptionView DeserializeLengthDelimited(Stream stream)
			{
				var instance = new OptionView();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static OptionView DeserializeLength(Stream stream, int length)
			{
				var instance = new OptionView();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static OptionView Deserialize(byte[] buffer)
			{
				var instance = new OptionView();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static OptionView Deserialize(byte[] buffer, OptionView instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static OptionView Deserialize(Stream stream, OptionView instance)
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

			public static OptionView DeserializeLengthDelimited(Stream stream, OptionView instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static OptionView DeserializeLength(Stream stream, int length, OptionView instance)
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

			static void ReadField(Stream stream, int keyByte, OptionView instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.option_view = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.info_view = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.provision_view = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 32:
						instance.popup_view = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 40:
						instance.sms_purchase_view = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 48:
						instance.sns_friend_view = (int)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, OptionView instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.option_view);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.info_view);
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.provision_view);
				stream.WriteByte(32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.popup_view);
				stream.WriteByte(40);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.sms_purchase_view);
				stream.WriteByte(48);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.sns_friend_view);
			}

			public static byte[] SerializeToBytes(OptionView instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, OptionView instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
