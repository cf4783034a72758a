/*
 * Raid and chat response messages are converted to and from the Protocol Buffers wire format
 * through SilentOrbit's ProtocolParser. Each reader takes one key byte at a time and switches on
 * it to fill one property. A key byte is the field number shifted left three bits, or-ed with the
 * wire type, and keys the switch does not list are skipped. The whole-stream reader stops at end
 * of stream, while the bounded readers stop at a byte limit and throw if the last value ran past
 * it. RaidInfo nests RaidMemberInfo entries as length-prefixed sub-messages, so its reader and
 * writer call into RaidMemberInfo. The writers in RaidMemberInfo and RaidInfo emit every scalar
 * field even when it is zero, and RaidInfo writes its repeated lists after the scalars they follow
 * in field order.
 */
using System;
using System.IO;

namespace creatures {
    public partial class Response {

        /// <summary>
        /// 레이드 멤버 인포
        /// </summary>
        public partial class RaidMemberInfo {
            /// <summary>
            /// Field 1, varint, read under key byte 8 and narrowed from the 64-bit varint to int.
            /// </summary>
            public int user_id { get; set; }

            /// <summary>
            /// Field 2, length-delimited UTF-8 under key byte 18 (2 &lt;&lt; 3 | 2); Serialize
            /// throws if this is null.
            /// </summary>
            public string nickname { get; set; }

            /// <summary>
            /// Field 3, varint, key byte 24.
            /// </summary>
            public int rank { get; set; }

            /// <summary>
            /// Field 4, varint, key byte 32.
            /// </summary>
            public int leader_creature_data_id { get; set; }

            /// <summary>시도 횟수</summary>
            public int attack_count { get; set; }

            /// <summary>대미지(횟수의 대미지 합)</summary>
            public int damage { get; set; }

            /// <summary>대미지로 구해진 등급</summary>
            public int damage_grade { get; set; }

            /// <summary>최근에 소환수를 기부를 했는가</summary>
            public bool donated_creature { get; set; }

            /// <summary>길드원 레벨</summary>
            public int guild_member_level { get; set; }
        
            /// <summary>
            /// Fills an existing instance from exactly length bytes starting at the current
            /// position; no length prefix is read here, so the caller must already know the size.
            /// Nothing is reset first, so a property absent from these bytes keeps the value the
            /// instance already had. A field that appears twice is overwritten by its later
            /// occurrence. With length 0 the loop never runs and the instance comes back unchanged.
            /// </summary>
            public static RaidMemberInfo DeserializeLength(global::System.IO.Stream stream, int length, RaidMemberInfo instance) {
                // limit is an absolute position: with Position 10 and length 7, fields are read
                // until Position reaches 17.
                long limit = stream.Position + length;
                while (stream.Position < limit) {
                    int num;
                    // Every field here is numbered below 16, so each expected key fits in one
                    // byte; 8 is field 1 varint, 18 is field 2 length-delimited, 64 is field 8
                    // varint.
                    switch (num = stream.ReadByte()) {
                        // Running out of data before limit means the stated length is larger than
                        // the bytes actually present.
                        case -1:
                            throw new global::System.IO.EndOfStreamException();
                        case 8: {
                                // A negative int written as a sign-extended ulong occupies ten
                                // varint bytes; narrowing back to int keeps the low 32 bits, so -1
                                // reads back as -1.
                                instance.user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 18: {
                                // ReadString reads a varint byte count and then decodes that many
                                // bytes as UTF-8.
                                instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                continue;
                            }
                        case 24: {
                                instance.rank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 32: {
                                instance.leader_creature_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 40: {
                                instance.attack_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 48: {
                                instance.damage = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 56: {
                                instance.damage_grade = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 64: {
                                // Field 8 is a bool carried as a varint.
                                instance.donated_creature = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                continue;
                            }
                        case 72: {
                                instance.guild_member_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        default: {
                                // Any other byte starts a key that is either unknown or has an
                                // unexpected wire type; ReadKey combines it with any following key
                                // bytes into a field number and wire type.
                                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
                                uint field = key.Field;
                                // Field number 0 is never valid in protobuf, so seeing it means
                                // the reader is no longer aligned on a key boundary.
                                if (field == 0) {
                                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                                }
                                // SkipKey uses the wire type to step over the value, so an unknown
                                // field is consumed without being stored and parsing continues
                                // with the next key.
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                            }
                    }
                }
                // Position beyond limit means the last value straddled the boundary, so the bytes
                // do not match the length the caller supplied.
                if (stream.Position != limit)
                    throw new global::System.InvalidOperationException("Read past max limit");

                return instance;
            }
        
            /// <summary>
            /// Writes the nine properties in declaration order straight into stream, each as a
            /// one-byte key followed by its value, with no length prefix in front of the message.
            /// Zero and false values are still written. When the bytes must sit inside another
            /// message, use SerializeLengthDelimited so a reader knows where they end.
            /// </summary>
            public static void Serialize(global::System.IO.Stream stream, RaidMemberInfo instance) {
                using (var ms = new MemoryStream(0))
                {
                    // Key byte 8 is field 1 with varint wire type, the key DeserializeLength maps
                    // to user_id.
                    stream.WriteByte((byte)0x8);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
                    // This check runs after user_id is already on the stream, so an exception here
                    // leaves those bytes written.
                    if (instance.nickname == null)
                        throw new ArgumentNullException("nickname", "Required by proto specification.");
                    stream.WriteByte((byte)try_raid_infoFieldID);
                    // The nickname is encoded as UTF-8 and written as a varint byte count followed
                    // by those bytes, the shape ReadString reads back.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.nickname));
                    stream.WriteByte((byte)dungeon_infoFieldID);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
                    stream.WriteByte((byte)changed_deck_infoFieldID);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_creature_data_id);
                    stream.WriteByte((byte)collection_book_pointFieldID);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.attack_count);
                    // 48 is 6 << 3 | 0, field 6 as a varint, the key DeserializeLength stores into
                    // damage.
                    stream.WriteByte((byte)48);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.damage);
                    stream.WriteByte((byte)server_raid_pointFieldID);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.damage_grade);
                    stream.WriteByte((byte)duel_recordsFieldID);
                    // The bool goes out as a one-byte varint, matching ReadBool on the reading
                    // side.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.donated_creature);
                    stream.WriteByte((byte)shop_itemsFieldID);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_member_level);
                }
            }
        
            /// <summary>
            /// Serializes into a fresh MemoryStream and returns ToArray, which copies only the
            /// written bytes and not the stream's spare capacity.
            /// </summary>
            public static byte[] SerializeToBytes(RaidMemberInfo instance) {
                using (var ms = new global::System.IO.MemoryStream()) {
                    RaidMemberInfo.Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
        
            /// <summary>
            /// Frames the message as a varint byte count followed by the message; for example a
            /// 12-byte message is written as the byte 12 and then those 12 bytes.
            /// </summary>
            public static void SerializeLengthDelimited(global::System.IO.Stream stream, RaidMemberInfo instance) {
                // Building the array first is what makes the length known before anything reaches
                // stream.
                byte[] buffer = RaidMemberInfo.SerializeToBytes(instance);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
        }        

      /// <summary>
      /// Raid snapshot with boss, timing, donation and member data. Three readers (whole stream,
      /// varint length prefix, caller-given length) share the same field switch, and one writer
      /// produces the matching bytes.
      /// </summary>
      [global::System.Serializable]
      public class RaidInfo {

          /// <summary>
          /// Field numbers as used on the wire; the key is the number shifted left three bits plus
          /// the wire type, so raid_id (field 1, varint) is keyed 8 and raid_data_id (field 2) is
          /// keyed 16.
          /// </summary>
          public const int raid_idFieldID = 1;

          public const int raid_data_idFieldID = 2;

          public const int typeFieldID = 3;

          public const int stateFieldID = 4;

          public const int donation_countFieldID = 5;

          /// <summary>
          /// No constant here uses 6, and no reader case matches key 48, so a field 6 in the input
          /// falls to the default branch and is skipped.
          /// </summary>
          public const int raid_pointFieldID = 7;

          public const int boss_hpFieldID = 8;

          public const int boss_data_idFieldID = 9;

          public const int boss_levelFieldID = 10;

          /// <summary>
          /// Field 11 is a bool read and written under key 88 (11 &lt;&lt; 3 | 0).
          /// </summary>
          public const int recordFieldID = 11;

          public const int remain_timeFieldID = 12;

          public const int limited_remain_timeFieldID = 13;

          public const int history_sizeFieldID = 14;

          /// <summary>
          /// members is field 15 with wire type 2, giving key 122 (15 &lt;&lt; 3 | 2), the highest
          /// field number whose key still fits in one byte.
          /// </summary>
          public const int membersFieldID = 15;

          /// <summary>
          /// From field 16 on, the key value is at least 128 and so needs two varint bytes; the
          /// readers match these fields after ReadKey in their default branches rather than by a
          /// single key byte.
          /// </summary>
          public const int donator_nicknameFieldID = 16;

          public const int trying_raid_user_countFieldID = 17;

          public const int remain_level_down_countFieldID = 18;

          public const int limited_start_timeFieldID = 19;

          public const int limited_end_timeFieldID = 20;

          /// <summary>
          /// Arrives as the raw varint of field 4 and is cast without a range check, so a number
          /// outside 1 to 6 is kept as an unnamed RaidState value.
          /// </summary>
          public enum RaidState {

            Summoning = 1,

            Battle = 2,

            Successed = 3,

            Failed = 4,

            NotOpened = 5,

            CalculatingReward = 6
          }

          /// <summary>
          /// Field 1, read as ulong and cast to long.
          /// </summary>
          public long raid_id { get; set; }

          public int raid_data_id { get; set; }

          public int type { get; set; }

          /// <summary>
          /// Every reader sets this to Summoning before parsing, so a message without field 4
          /// yields Summoning rather than the enum's zero value.
          /// </summary>
          public RaidInfo.RaidState state { get; set; }

          public int donation_count { get; set; }

          public int raid_point { get; set; }

          public int boss_hp { get; set; }

          public int boss_data_id { get; set; }

          public int boss_level { get; set; }

          public bool record { get; set; }

          /// <summary>
          /// Field 12, varint, key 96.
          /// </summary>
          public long remain_time { get; set; }

          /// <summary>
          /// Field 13, varint, key 104.
          /// </summary>
          public long limited_remain_time { get; set; }

          /// <summary>
          /// Field 14, varint, key 112.
          /// </summary>
          public int history_size { get; set; }

          /// <summary>
          /// Repeated field 15: each occurrence is one length-prefixed RaidMemberInfo. Readers
          /// create the list when it is null and otherwise append to it, so entries already present
          /// are kept.
          /// </summary>
          public global::System.Collections.Generic.List<Response.RaidMemberInfo> members { get; set; }

          /// <summary>
          /// Repeated field 16: each length-delimited occurrence adds one string, in input order
          /// and with duplicates kept.
          /// </summary>
          public global::System.Collections.Generic.List<string> donator_nickname { get; set; }

          /// <summary>
          /// Field 17; the readers reset it to 0 before parsing, so it reads as 0 when absent.
          /// </summary>
          public int trying_raid_user_count { get; set; }

          public int remain_level_down_count { get; set; }

          /// <summary>
          /// Field 19, varint, written and read behind a two-byte key.
          /// </summary>
          public long limited_start_time { get; set; }

          public long limited_end_time { get; set; }

          /// <summary>
          /// Reads a new RaidInfo from the current position to the end of the stream, so the stream
          /// must hold this message and nothing after it.
          /// </summary>
          public static Response.RaidInfo Deserialize(Stream stream) {
              RaidInfo raidInfo = new RaidInfo();
              Deserialize(stream, raidInfo);
              return raidInfo;
          }

          /// <summary>
          /// Reads a varint byte count first and then exactly that many bytes, leaving the stream
          /// positioned just after the message.
          /// </summary>
          public static RaidInfo DeserializeLengthDelimited(Stream stream) {
              RaidInfo raidInfo = new RaidInfo();
              DeserializeLengthDelimited(stream, raidInfo);
              return raidInfo;
          }

          /// <summary>
          /// For callers that have already read the byte count themselves; reads exactly length
          /// bytes from the current position.
          /// </summary>
          public static RaidInfo DeserializeLength(Stream stream, int length) {
              RaidInfo raidInfo = new RaidInfo();
              DeserializeLength(stream, length, raidInfo);
              return raidInfo;
          }

          /// <summary>
          /// Parses the whole buffer as one message through a MemoryStream.
          /// </summary>
          public static RaidInfo Deserialize(byte[] buffer) {
              RaidInfo raidInfo = new RaidInfo();

              using (var raidInfo1 = new MemoryStream(buffer))
                  Deserialize(raidInfo1, raidInfo);

              return raidInfo;
          }

          /// <summary>
          /// Fills the caller's instance instead of a new one; any lists it already holds receive
          /// the parsed entries appended.
          /// </summary>
          public static RaidInfo Deserialize(byte[] buffer, RaidInfo instance) {
              using (var raidInfo = new MemoryStream(buffer))
                  Deserialize(raidInfo, instance);

              return instance;
          }

          /// <summary>
          /// Reads key/value pairs until ReadByte returns -1 at a key position, which is the normal
          /// exit since no length bounds this form. Only state, trying_raid_user_count and the null
          /// lists are reset beforehand, so every other property keeps its earlier value when the
          /// input omits it.
          /// </summary>
          public static RaidInfo Deserialize(Stream stream, RaidInfo instance) {
              // Gives state a defined value when field 4 is absent from the input.
              instance.state = RaidState.Summoning;
              // Lists are created only when null; an existing list is reused, so parsing twice
              // into one instance doubles its entries.
              if (instance.members == null)
                  instance.members = new global::System.Collections.Generic.List<Response.RaidMemberInfo>();
              if (instance.donator_nickname == null)
                  instance.donator_nickname = new global::System.Collections.Generic.List<string>();
              // Of the fields numbered 17 to 20, only this one is reset; remain_level_down_count
              // and the two limited times keep any earlier value.
              instance.trying_raid_user_count = 0;

              while (true) {
                  int num = stream.ReadByte();
                  // End of data at a key boundary ends the message here, so an empty stream yields
                  // an instance holding only the resets above.
                  if (num == -1)
                      return instance;
                  
                  switch (num) {
                      case 8: {
                          instance.raid_id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 16: {
                          instance.raid_data_id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 24: {
                          instance.type = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 32: {
                          // The varint is cast straight to the enum, so any number is accepted,
                          // including ones RaidState does not name.
                          instance.state = (RaidInfo.RaidState) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 40: {
                          instance.donation_count = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 56: {
                          instance.raid_point = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 64: {
                          instance.boss_hp = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 72: {
                          instance.boss_data_id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 80: {
                          instance.boss_level = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 88: {
                          // Field 11 arrives as a varint bool.
                          instance.record = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                          continue;
                      }

                      case 96: {
                          instance.remain_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 104: {
                          instance.limited_remain_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 112: {
                          instance.history_size = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 122: {
                          // Each key 122 adds one member, parsed from its own length prefix, so
                          // members keep the order in which they appear in the input.
                          instance.members.Add(Response.RaidMemberInfo.DeserializeLengthDelimited(stream));
                          continue;
                      }

                      default: {
                          // Keys for fields 16 to 20 begin with a byte that has its high bit set
                          // (for field 16 length-delimited, the key 130 is sent as 0x82 0x01), so
                          // they land here and ReadKey reads the rest of the key varint.
                          var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);

                          switch (key.Field) {
                              case 0:
                                  // Field number 0 is never valid, so the stream is no longer
                                  // aligned on a key boundary.
                                  throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                             
                              case 16: {
                                  // Field 16 is accepted only as a length-delimited string.
                                  if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                                      break;
                                  // Each key adds one nickname; duplicates are kept and order
                                  // follows the input.
                                  instance.donator_nickname.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
                                  continue;
                              }

                              case 17: {
                                  // Fields 17 to 20 are accepted only as varints.
                                  if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                      break;
                                  instance.trying_raid_user_count = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                  continue;
                              }

                              case 18: {
                                  if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                      break;
                                  instance.remain_level_down_count = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                  continue;
                              }

                              case 19: {
                                  if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                      break;
                                  instance.limited_start_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                  continue;
                              }

                              case 20: {
                                  if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                      break;
                                  instance.limited_end_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                  continue;
                              }

                              default: {
                                  // Any other field number, including a field 6, is consumed by
                                  // SkipKey according to its wire type and not stored.
                                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                  continue;
                              }
                          }
                          break;
                      }
                  }
              }
          }

          /// <summary>
          /// Same field handling and resets as the whole-stream reader, but bounded by a varint
          /// length read from the stream first; the stream is left just after the message.
          /// </summary>
          public static RaidInfo DeserializeLengthDelimited(Stream stream, RaidInfo instance) {
            instance.state = RaidState.Summoning;
            if (instance.members == null)
                instance.members = new global::System.Collections.Generic.List<Response.RaidMemberInfo>();
            if (instance.donator_nickname == null)
                instance.donator_nickname = new global::System.Collections.Generic.List<string>();
            instance.trying_raid_user_count = 0;

            // The prefix is a varint, not a fixed four bytes; a 300-byte message has the prefix
            // bytes 0xAC 0x02 (44 with the continuation bit, then 2 × 128).
            long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            // num is the absolute end position: a length of 40 read when Position becomes 5 stops
            // the loop at 45.
            long num = length + stream.Position;
            while (stream.Position < num) {
                int num1 = stream.ReadByte();
                // Unlike the unbounded reader, running out of data inside the declared length is
                // an error here.
                if (num1 == -1)
                    throw new global::System.IO.EndOfStreamException();
                
                switch (num1) {
                    case 8: {
                        instance.raid_id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 16: {
                        instance.raid_data_id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 24: {
                        instance.type = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 32: {
                        instance.state = (RaidInfo.RaidState) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 40: {
                        instance.donation_count = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 56: {
                        instance.raid_point = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 64: {
                        instance.boss_hp = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 72: {
                        instance.boss_data_id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 80: {
                        instance.boss_level = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 88: {
                        instance.record = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    }

                    case 96: {
                        instance.remain_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 104: {
                        instance.limited_remain_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 112: {
                        instance.history_size = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }

                    case 122: {
                        // Nested members consume their own length prefix, so the outer bound only
                        // has to cover the whole member.
                        instance.members.Add(Response.RaidMemberInfo.DeserializeLengthDelimited(stream));
                        continue;
                    }

                    default: {
                        // Multi-byte keys for fields 16 to 20 and any unknown keys are resolved
                        // here, as in the unbounded reader.
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num1, stream);

                        switch (key.Field) {
                            case 0:
                                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                           
                            case 16: {
                                if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                                    break;
                                instance.donator_nickname.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
                                continue;
                            }

                            case 17: {
                                if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                    break;
                                instance.trying_raid_user_count = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }

                            case 18: {
                                if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                    break;
                                instance.remain_level_down_count = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }

                            case 19: {
                                if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                    break;
                                instance.limited_start_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }

                            case 20: {
                                if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                    break;
                                instance.limited_end_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }

                            default: {
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                            }
                        }
                        break;
                    }
                }
            }
         
            // Position beyond num means the last value crossed the declared end, so the prefix and
            // the data disagree.
            if (stream.Position != num)
                throw new global::System.InvalidOperationException("Read past max limit");

            return instance;
          }

          /// <summary>
          /// Same as DeserializeLengthDelimited except that the caller supplies the length and no
          /// prefix is read.
          /// </summary>
          public static RaidInfo DeserializeLength(Stream stream, int length, RaidInfo instance) {
              instance.state = RaidState.Summoning;
              if (instance.members == null)
                  instance.members = new global::System.Collections.Generic.List<Response.RaidMemberInfo>();
              if (instance.donator_nickname == null)
                  instance.donator_nickname = new global::System.Collections.Generic.List<string>();
              instance.trying_raid_user_count = 0;

              // limit is absolute: Position 20 and length 15 give 35.
              long limit = stream.Position + length;
              while (stream.Position < limit) {
                  int num = stream.ReadByte();
                  // End of data before limit means length promised more bytes than the stream
                  // holds.
                  if (num == -1)
                      throw new global::System.IO.EndOfStreamException();
                  
                  switch (num) {
                      case 8: {
                          instance.raid_id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 16: {
                          instance.raid_data_id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 24: {
                          instance.type = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 32: {
                          instance.state = (RaidInfo.RaidState) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 40: {
                          instance.donation_count = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 56: {
                          instance.raid_point = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 64: {
                          instance.boss_hp = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 72: {
                          instance.boss_data_id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 80: {
                          instance.boss_level = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 88: {
                          instance.record = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                          continue;
                      }

                      case 96: {
                          instance.remain_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 104: {
                          instance.limited_remain_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 112: {
                          instance.history_size = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      }

                      case 122: {
                          instance.members.Add(Response.RaidMemberInfo.DeserializeLengthDelimited(stream));
                          continue;
                      }

                      default: {
                          var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);

                          switch (key.Field) {
                              case 0:
                                  throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                             
                              case 16: {
                                  if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                                      break;
                                  instance.donator_nickname.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
                                  continue;
                              }

                              case 17: {
                                  if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                      break;
                                  instance.trying_raid_user_count = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                  continue;
                              }

                              case 18: {
                                  if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                      break;
                                  instance.remain_level_down_count = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                  continue;
                              }

                              case 19: {
                                  if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                      break;
                                  instance.limited_start_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                  continue;
                              }

                              case 20: {
                                  if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                      break;
                                  instance.limited_end_time = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                  continue;
                              }

                              default: {
                                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                  continue;
                              }
                          }
                          break;
                      }
                  }
              }

              // Overshooting limit means the final value extended past the given length.
              if (stream.Position != limit)
                  throw new global::System.InvalidOperationException("Read past max limit");

              return instance;
          }

          /// <summary>
          /// Writes the scalars in field-number order, then one length-prefixed entry per member,
          /// then one entry per donator nickname, then trying_raid_user_count,
          /// remain_level_down_count, limited_start_time and limited_end_time, each behind a
          /// two-byte key. Null lists are skipped entirely, and zero scalars are still written. No
          /// length prefix goes in front of the whole message.
          /// </summary>
          public static void Serialize(Stream stream, RaidInfo instance) {
              // memoryStream serves as a scratch buffer, reused for every member, so each member's
              // size is known before its bytes are copied out.
              using (var memoryStream = new MemoryStream(0)) {
                  // Key 8 is field 1 varint; raid_id is cast to ulong, so a negative value takes
                  // ten varint bytes.
                  stream.WriteByte((byte) 8);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.raid_id);

                  stream.WriteByte((byte) 16);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.raid_data_id);

                  stream.WriteByte((byte) dungeon_infoFieldID);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.type);

                  stream.WriteByte((byte) changed_deck_infoFieldID);
                  // The enum is written as its underlying number, the same value the readers cast
                  // back.
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.state);

                  stream.WriteByte((byte) collection_book_pointFieldID);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.donation_count);

                  stream.WriteByte((byte) server_raid_pointFieldID);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.raid_point);

                  stream.WriteByte((byte) duel_recordsFieldID);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.boss_hp);

                  stream.WriteByte((byte) shop_itemsFieldID);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.boss_data_id);

                  stream.WriteByte((byte) upgrade_typeFieldID);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.boss_level);

                  // 88 is field 11 with varint wire type.
                  stream.WriteByte((byte) 88);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.record);

                  stream.WriteByte((byte) option_viewFieldID);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.remain_time);

                  // 104 is 13 << 3 | 0, field 13 as a varint.
                  stream.WriteByte((byte) 104);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.limited_remain_time);

                  // 112 is 14 << 3 | 0, field 14 as a varint.
                  stream.WriteByte((byte) 112);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.history_size);

                  // A null list writes nothing, and readers then produce an empty list for it.
                  if (instance.members != null)
                      foreach (RaidMemberInfo member in instance.members) {
                          // 122 is field 15 length-delimited, the key the readers route to
                          // members.
                          stream.WriteByte((byte) 122);
                          // Truncating the scratch stream drops the previous member's bytes;
                          // without it each length would also count every earlier member.
                          memoryStream.SetLength(0L);
                          Response.RaidMemberInfo.Serialize(memoryStream, member);
                          // Measured after serializing, so the varint prefix written next is
                          // exactly the member's size.
                          uint length = (uint) memoryStream.Length;
                          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                          // GetBuffer returns the internal array, which can be longer than the
                          // data, so only the first length bytes are copied.
                          stream.Write(memoryStream.GetBuffer(), 0, (int) length);
                      }

                  if (instance.donator_nickname != null)
                      foreach (string str in instance.donator_nickname) {
                          // Keys for fields 16 to 31 span two varint bytes whose second byte is 1,
                          // which is why the key is written as a two-byte array.
                          stream.Write(new byte[2] {challenge_rank_listFieldID, (byte) 1}, 0, 2);
                          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(str));
                      }

                  stream.Write(new byte[2] {is_clear_grade_increasedFieldID, (byte) 1}, 0, 2);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.trying_raid_user_count);

                  // 144 is 18 << 3 | 0, field 18 as a varint; as a varint it becomes 144 & 0x7F =
                  // 16 with the continuation bit set, which is 144 again, followed by 144 >> 7 =
                  // 1.
                  stream.Write(new byte[2] {144, (byte) 1}, 0, 2);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.remain_level_down_count);

                  // 152 is 19 << 3 | 0, field 19 as a varint, encoded the same way as 152 then 1.
                  stream.Write(new byte[2] {152, (byte) 1}, 0, 2);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.limited_start_time);

                  stream.Write(new byte[2] {macro_chat_noFieldID, (byte) 1}, 0, 2);
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.limited_end_time);
              }
          }

          /// <summary>
          /// Serializes into a fresh MemoryStream and returns only the written bytes, without the
          /// stream's spare capacity.
          /// </summary>
          public static byte[] SerializeToBytes(RaidInfo instance) {
              using (var memoryStream = new MemoryStream()) {
                  RaidInfo.Serialize(memoryStream, instance);
                  return memoryStream.ToArray();
              }
          }

          /// <summary>
          /// Produces the framing DeserializeLengthDelimited reads back: a varint byte count, then
          /// the message.
          /// </summary>
          public static void SerializeLengthDelimited(Stream stream, RaidInfo instance) {
              byte[] buffer = RaidInfo.SerializeToBytes(instance);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
              stream.Write(buffer, 0, buffer.Length);
          }
        }
    
                
        /// <summary>
        /// 채팅 인포
        /// </summary>
        [global::System.Serializable]
        public partial class ChatMessage {

          /// <summary>
          /// Field numbers for the chat message; the wire key is the number shifted left three bits
          /// plus the wire type, so chat_id (1) sent as a varint would be keyed 8. Numbers 2, 3, 14
          /// to 19 and 27 to 29 have no constant here.
          /// </summary>
          public const int chat_idFieldID = 1;

          public const int writer_idFieldID = 4;

          public const int writer_nameFieldID = 5;

          public const int written_timeFieldID = 6;

          public const int parsing_typeFieldID = 7;

          public const int parsing_stringFieldID = 8;

          public const int mentFieldID = 9;

          public const int guild_nameFieldID = 10;

          public const int guild_member_levelFieldID = 11;

          public const int leagueFieldID = 12;

          public const int leader_creature_data_idFieldID = 13;

          /// <summary>
          /// From 20 on, keys take two bytes, since a single key byte only holds field numbers up
          /// to 15.
          /// </summary>
          public const int creature_data_idFieldID = 20;

          public const int levelFieldID = 21;

          public const int skill_levelFieldID = 22;

          public const int expFieldID = 23;

          public const int received_creature_countFieldID = 24;

          public const int deletedFieldID = 25;

          public const int plus_levelFieldID = 26;

          /// <summary>
          /// Numbers 30 to 34 form a separate block after 26, with 27 to 29 left unused.
          /// </summary>
          public const int duel_idFieldID = 30;

          public const int ladder_scoreFieldID = 31;

          public const int reward_ladder_scoreFieldID = 32;

          public const int opponent_nicknameFieldID = 33;

          public const int history_typeFieldID = 34;

          /// <summary>
          /// Creates a new ChatMessage and fills it from the current position using the overload
          /// that takes an instance.
          /// </summary>
          public static Response.ChatMessage Deserialize(Stream stream) {
              ChatMessage chatMessage = new ChatMessage();
              Deserialize(stream, chatMessage);
              return chatMessage;
          }

          /// <summary>
          /// Creates a new ChatMessage and passes it to the length-prefixed overload, which reads
          /// the byte count from the stream itself.
          /// </summary>
          public static ChatMessage DeserializeLengthDelimited(Stream stream) {
              ChatMessage chatMessage = new ChatMessage();
              DeserializeLengthDelimited(stream, chatMessage);
              return chatMessage;
          }

          /// <summary>
          /// Creates a new ChatMessage and passes it, with the caller's byte count, to the overload
          /// that takes an explicit length.
          /// </summary>
          public static ChatMessage DeserializeLength(Stream stream, int length) {
              ChatMessage chatMessage = new ChatMessage();
              DeserializeLength(stream, length, chatMessage);
              return chatMessage;
          }

          /// <summary>
          /// Wraps buffer in a MemoryStream and parses it into a new ChatMessage; the stream is
          /// disposed once parsing returns.
          /// </summary>
          public static ChatMessage Deserialize(byte[] buffer) {
              ChatMessage chatMessage = new ChatMessage();

              using (var chatMessage1 = new MemoryStream(buffer))
                  Deserialize(chatMessage1, chatMessage);

              return chatMessage;
          }

          /// <summary>
          /// Parses buffer into the caller's instance and returns that same instance, so the caller
          /// can chain the call.
          /// </summary>
          public static ChatMessage Deserialize(byte[] buffer, ChatMessage instance) {
              using (var chatMessage = new MemoryStream(buffer))
                  Deserialize(chatMessage, instance);
              return instance;
          }
        }
    }
}
