/*
 * Encodes and decodes a purchase request in the protocol buffer wire format using the SilentOrbit
 * ProtocolParser helpers. Serialize writes each field as a key byte (field number times eight plus
 * wire type), followed by either a varint or a UTF-8 length-prefixed string. SerializeToBytes and
 * SerializeLengthDelimited wrap it to produce a plain byte array or a length-prefixed frame. On
 * the reading side every entry point passes each key byte to ReadField, which handles single-byte
 * keys directly and decodes longer keys before matching field numbers 16 to 18. The readers fill
 * the instance they are given, and each creates creature_list first because ReadField appends to
 * it.
 */
namespace creatures
{
public partial class Request {
    
    public partial class BuyItemInfo {
        
        /// <summary>
        /// Writes the fields in ascending field-number order with no length prefix of its own.
        /// Integer and enum fields are written even when zero, while null strings and a null
        /// creature_list are left out entirely. Negative int values are widened to ulong with sign
        /// extension, so -1 takes ten varint bytes, and the int cast in ReadField truncates them
        /// back to the original value.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, Request.BuyItemInfo instance) {
            using (new global::System.IO.MemoryStream(0)) {
                // Key 8 is field 1 with wire type 0 (1 * 8 + 0), the varint form used for every
                // numeric field here.
                stream.WriteByte((byte)8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.shop_data_id);
                if (instance.change_name != null) {
                    // Key 18 is field 2 with wire type 2 (2 * 8 + 2), so a length-delimited UTF-8
                    // string follows. An empty string is still written, as key 18 and length 0.
                    stream.WriteByte((byte)18);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.change_name));
                }
                stream.WriteByte((byte)24);
                // The enum is cast to int before ulong, so negative members sign-extend the same
                // way as the plain int fields.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.store_code);
                if (instance.receipt_code != null) {
                    stream.WriteByte((byte)34);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.receipt_code));
                }
                stream.WriteByte((byte)40);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
                stream.WriteByte((byte)48);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.vip_order_id);
                stream.WriteByte((byte)56);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.popup_seq);
                stream.WriteByte((byte)64);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.event_id);
                stream.WriteByte((byte)72);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.base_creature_id);
                stream.WriteByte((byte)80);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.feed_creature_id);
                if (instance.signature_data != null) {
                    // Key 98 is field 12 as a string (12 * 8 + 2); this writer has no entry for
                    // field number 11.
                    stream.WriteByte((byte)98);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.signature_data));
                }
                stream.WriteByte((byte)104);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ability_slot_no);
                stream.WriteByte((byte)112);
                // raid_id is a long, so its full 64-bit value is written, unlike the int fields
                // that ReadField narrows back to 32 bits.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.raid_id);
                if (instance.creature_list != null) {
                    // Each element gets its own key 120 (field 15, varint) rather than a packed
                    // block. An empty list writes nothing, and ReadField appends one element per
                    // key in the same order.
                    foreach (int creatureId in instance.creature_list) {
                        stream.WriteByte((byte)120);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)creatureId);
                    }
                }
                // Field numbers from 16 up need a two-byte key. Field 16 varint gives 16 * 8 =
                // 128, whose varint encoding is 0x80 0x01, hence {128, 1}; field 17 gives 136 as
                // {136, 1} and field 18 gives 144 as {144, 1}.
                stream.Write(new byte[] { 128, 1 }, 0, 2);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.mix_recipe_id);
                stream.Write(new byte[] { 136, 1 }, 0, 2);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.equip_creature_id);
                stream.Write(new byte[] { 144, 1 }, 0, 2);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.equip_item_slot);
            }
        }
        
        /// <summary>
        /// Serializes into a fresh growable MemoryStream and returns a copy of its contents,
        /// without a length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(Request.BuyItemInfo instance) {
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
                Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }
        
        /// <summary>
        /// Frames the message as a uint32 varint byte count followed by the bytes, the layout
        /// DeserializeLengthDelimited expects. The message is built in full first because its
        /// length must be known before the prefix is written.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Request.BuyItemInfo instance) {
            byte[] bytes = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
        
        public int shop_data_id {
            get;
            set;
        }
        
        public string change_name {
            get;
            set;
        }
        
        /// <summary>
        /// Wire field 3, carried as the enum's int value in a varint.
        /// </summary>
        public StoreCode store_code {
            get;
            set;
        }
        
        public string receipt_code {
            get;
            set;
        }
        
        public int user_id {
            get;
            set;
        }
        
        public int vip_order_id {
            get;
            set;
        }
        
        public int popup_seq {
            get;
            set;
        }
        
        public int event_id {
            get;
            set;
        }
        
        public int base_creature_id {
            get;
            set;
        }
        
        public int feed_creature_id {
            get;
            set;
        }
        
        public string signature_data {
            get;
            set;
        }
        
        public int ability_slot_no {
            get;
            set;
        }
        
        /// <summary>
        /// Wire field 14, the only 64-bit integer among the fields.
        /// </summary>
        public long raid_id {
            get;
            set;
        }
        
        /// <summary>
        /// Wire field 15. Null and empty both serialize to nothing, and the readers replace null
        /// with an empty list before appending decoded entries.
        /// </summary>
        public global::System.Collections.Generic.List<int> creature_list {
            get;
            set;
        }
        
        public int mix_recipe_id {
            get;
            set;
        }
        
        public int equip_creature_id {
            get;
            set;
        }
        
        /// <summary>
        /// Wire field 18, written with the two-byte key {144, 1} and read back through the
        /// decoded-key branch of ReadField.
        /// </summary>
        public ItemSlot equip_item_slot {
            get;
            set;
        }

        // the reader of the buy message
        public static BuyItemInfo Deserialize(System.IO.Stream stream, BuyItemInfo instance)
        {
            // ReadField appends to creature_list for key 120, so the list must exist before the
            // first key is read. An existing list is kept, and new entries are appended after its
            // contents.
            if (instance.creature_list == null)
                instance.creature_list = new System.Collections.Generic.List<int>();
            // Reads until the stream ends, so the stream must hold this message and nothing after
            // it. End of stream at a key boundary is the only normal exit.
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                ReadField(stream, keyByte, instance);
            }
            return instance;
        }

        public static BuyItemInfo DeserializeLengthDelimited(System.IO.Stream stream, BuyItemInfo instance)
        {
            // The uint32 prefix counts the message bytes that follow it; for example, a prefix of
            // 5 bounds the read to the next five bytes.
            int length = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return DeserializeLength(stream, length, instance);
        }

        public static BuyItemInfo DeserializeLength(System.IO.Stream stream, int length, BuyItemInfo instance)
        {
            if (instance.creature_list == null)
                instance.creature_list = new System.Collections.Generic.List<int>();
            // Needs a stream that reports Position. limit is the absolute position where this
            // message ends.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // End of stream inside the declared length means the frame was truncated, unlike
                // Deserialize, where end of stream is the normal stop.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                ReadField(stream, keyByte, instance);
            }
            // A field whose value runs past the limit leaves Position beyond it, which is reported
            // instead of silently consuming bytes of the next message.
            if (stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }

        static void ReadField(System.IO.Stream stream, int keyByte, BuyItemInfo instance)
        {
            // Fast path: keys for fields 1 to 15 fit in one byte, so the raw byte is compared with
            // the exact field-and-wire-type pair that Serialize writes. A byte with an unexpected
            // wire type does not match and falls through to the general decoding below.
            switch (keyByte)
            {
                case 8:
                    // The varint is read as ulong and cast to int, keeping only the low 32 bits.
                    instance.shop_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 18:
                    instance.change_name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    return;
                case 24:
                    instance.store_code = (StoreCode)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 34:
                    instance.receipt_code = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    return;
                case 40:
                    instance.user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 48:
                    instance.vip_order_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 56:
                    instance.popup_seq = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 64:
                    instance.event_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 72:
                    instance.base_creature_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 80:
                    instance.feed_creature_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 98:
                    instance.signature_data = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    return;
                case 104:
                    instance.ability_slot_no = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 112:
                    instance.raid_id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 120:
                    // This is a repeated field: each key adds one entry, so reading into a reused
                    // instance accumulates entries.
                    instance.creature_list.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                    return;
            }
            // Decodes the full key, reading any continuation bytes; for {128, 1} it yields field
            // 16 with the varint wire type.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            // These cases are field numbers, not key bytes, so case 18 here is equip_item_slot
            // while key byte 18 above is change_name.
            switch (key.Field)
            {
                // Field 0 is not a valid protobuf field number, so a zero here means the reader is
                // out of step with the stream.
                case 0:
                    throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                case 16:
                    // Fields 16 to 18 are read only in varint form. Any other wire type breaks out
                    // to SkipKey, which consumes the value without storing it.
                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        break;
                    instance.mix_recipe_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 17:
                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        break;
                    instance.equip_creature_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 18:
                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        break;
                    instance.equip_item_slot = (ItemSlot)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
            }
            // Unknown fields, including field 11 and mismatched wire types for fields 16 to 18,
            // are skipped by their wire type so reading can continue with the next key.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }


        // the one-argument reader the Request reader calls
        public static BuyItemInfo DeserializeLengthDelimited(System.IO.Stream stream)
        {
            // Starts from a fresh instance whose creature_list is null until DeserializeLength
            // creates it.
            var instance = new BuyItemInfo();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
    }
}
}
