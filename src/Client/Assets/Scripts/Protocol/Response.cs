/*
 * Writes a creatures.Response to the given stream in Protocol Buffers wire format, one region per
 * field, in the fixed order the regions appear. Numeric and bool fields are always written with
 * their key, even when zero or false. Strings, byte arrays, nested messages and lists are written
 * only when non-null, and every list writes one keyed entry per element rather than a packed
 * block. Each nested message is first encoded by its own static Serialize into one shared scratch
 * MemoryStream, so its byte length is known and can be written as a varint prefix before the
 * payload is copied out. Keys are written as one or two raw bytes, some literal and some taken
 * from named constants, and nothing is flushed or framed around the whole message.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		/// <summary>
		/// Both arguments must be non-null. A null stream fails with a NullReferenceException on
		/// the first WriteByte. A null instance fails only when instance.serial is read, so one key
		/// byte has already reached the stream. Output goes straight to the caller's stream with no
		/// outer buffering, so any exception part-way through leaves a partial message behind.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, creatures.Response instance)
		{
			// A single scratch stream serves every nested message and list element in this call,
			// one payload at a time. Its capacity grows to the largest payload and is kept for
			// reuse. The using block disposes it even if a nested Serialize throws.
			using (var ms = new System.IO.MemoryStream ())
			{
				#region serial

				{
					// A key is the varint (field << 3) | wire type. Here 8 = (1 << 3) | 0 gives
					// field 1 with wire type 0 (varint). It fits in one byte because the field
					// number is below 16.
					stream.WriteByte((byte)8);

					// The cast to ulong sign-extends a negative signed value. For example, -1
					// becomes 0xFFFFFFFFFFFFFFFF, which takes ten varint bytes. Zero is still
					// written, as one key byte plus one 0x00 byte.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.serial);
				}

				#endregion

				#region error_code

				{
					// The explicit byte cast keeps only the low 8 bits of the constant. Because no
					// second byte follows, that byte must be the complete key, so its value has to
					// be below 128.
					stream.WriteByte((byte)guild_listFieldID);

					// There is no default-value skip, so a zero error code is still sent
					// explicitly as a key followed by a single 0x00 byte.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.error_code);
				}

				#endregion

				#region server_info

				// When the reference is null, the field is left out entirely, with no key and no
				// length. When it is non-null, a key and a length prefix are always written, even
				// if the nested Serialize writes nothing and the length is 0.
				if (instance.server_info != null)
				{
					stream.WriteByte((byte)event_dungeon_listFieldID);

					// Truncating to zero drops the previous payload. MemoryStream also pulls its
					// position back to the new length, so the next Serialize writes from offset 0.
					// Without this step, size would also count the earlier payload, and those
					// stale bytes would be sent again.
					ms.SetLength (0);
					// The nested message goes into the scratch stream instead of the output,
					// because the length-delimited format needs the byte count before the payload.
					// That count is only known after encoding.
					creatures.Response.ServerInfo.Serialize (ms, instance.server_info);
					// ms.Length is a long, and the cast narrows it to the uint that the varint
					// length writer takes.
					uint size = (uint)ms.Length;
					// The length is a varint. For example, a 300-byte payload has low 7 bits 44
					// plus a continuation bit, giving 0xAC, and then 300 >> 7 = 2, so the prefix
					// is the two bytes 172, 2.
					ProtocolParser.WriteUInt32 (stream, size);
					// GetBuffer returns the underlying array, which can be longer than Length
					// after an earlier, larger payload. Copying exactly size bytes from offset 0
					// keeps those stale tail bytes out of the output.
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region my_info

				if (instance.my_info != null)
				{
					// The key byte comes from a named constant, not a literal. Because the payload
					// that follows is length-prefixed, that constant's low three bits must encode
					// wire type 2 for a decoder to read it correctly.
					stream.WriteByte((byte)commandFieldID);

					ms.SetLength (0);
					// Every nested Serialize writes into ms and must leave it open. A disposed
					// MemoryStream would make the next SetLength(0) throw ObjectDisposedException.
					creatures.Response.MyInfo.Serialize (ms, instance.my_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region user_info

				if (instance.user_info != null)
				{
					stream.WriteByte((byte)creature_bookFieldID);

					ms.SetLength (0);
					// The same UserInfo serializer also encodes each element of ranking_list
					// further down, so a single user record and a ranked list share one nested
					// layout.
					creatures.Response.UserInfo.Serialize (ms, instance.user_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region upgrade_creature

				if (instance.upgrade_creature != null)
				{
					stream.WriteByte((byte)creature_cheat_resultFieldID);

					ms.SetLength (0);
					// creatures.Creature lives outside the Response nesting. It also encodes
					// creature_list, creature_cheat_result, received_creatures and
					// levelup_creature_info, so those five fields share one nested layout.
					creatures.Creature.Serialize (ms, instance.upgrade_creature);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region nickname

				if (instance.nickname != null)
				{
					stream.WriteByte((byte)server_tokenFieldID);

					// A string needs no scratch stream, because its UTF-8 byte array already gives
					// the payload length. The prefix counts bytes, not characters: two characters
					// of three UTF-8 bytes each produce a length of 6.
					ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.nickname));
				}

				#endregion

				#region creature_list

				if (instance.creature_list != null)
				{
					// An empty list and a null list both produce no bytes at all. A decoder
					// therefore cannot tell them apart, and both arrive as a list with no entries.
					foreach (var item in instance.creature_list)
					{
						// The key 66 = (8 << 3) | 2 means field 8 with wire type 2. It is repeated
						// before each element, so the elements reach the stream in list order,
						// each with its own length prefix.
						stream.WriteByte((byte)66);

						ms.SetLength (0);
						creatures.Creature.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region item

				if (instance.item != null)
				{
					stream.WriteByte((byte)vip_creature_receiveFieldID);

					ms.SetLength (0);
					// The single item and each element of item_list further down both use
					// Item.Serialize. They differ on the wire only by their key byte.
					creatures.Item.Serialize (ms, instance.item);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region item_list

				if (instance.item_list != null)
				{
					foreach (var item in instance.item_list)
					{
						// This key also comes from a named constant cast to byte, and it is
						// written once per element. A list of n items therefore costs n key bytes
						// plus n length prefixes on top of the payloads.
						stream.WriteByte((byte)need_reconnectionFieldID);

						ms.SetLength (0);
						creatures.Item.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region chatting_server_info

				if (instance.chatting_server_info != null)
				{
					stream.WriteByte((byte)connected_opponentFieldID);

					ms.SetLength (0);
					// ServerInfo is encoded for three fields here: server_info,
					// chatting_server_info and arena_server_info. Only the key tells a decoder
					// which server description it is reading.
					creatures.Response.ServerInfo.Serialize (ms, instance.chatting_server_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region my_guild_info

				if (instance.my_guild_info != null)
				{
					stream.WriteByte((byte)quest_progressFieldID);

					ms.SetLength (0);
					// GuildInfo is used for both the single my_guild_info and every entry of
					// guild_list, which is written later under a two-byte key.
					creatures.Response.GuildInfo.Serialize (ms, instance.my_guild_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region member_list

				if (instance.member_list != null)
				{
					foreach (var item in instance.member_list)
					{
						// 106 = (13 << 3) | 2 gives field 13, length-delimited, and the key is
						// emitted once per member.
						stream.WriteByte((byte)106);

						ms.SetLength (0);
						creatures.Response.OneLineUserInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region raid_damage

				{
					stream.WriteByte((byte)112);

					// The literal key 112 = (14 << 3) | 0 gives field 14 as a varint. This value
					// is written on every call, whatever the response carries.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.raid_damage);
				}

				#endregion

				#region changed_level

				{
					stream.WriteByte((byte)event_quest_progressFieldID);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.changed_level);
				}

				#endregion

				#region guild_list

				if (instance.guild_list != null)
				{
					foreach (var item in instance.guild_list)
					{
						// This is the first two-byte key. The low byte comes from the constant,
						// and the second byte 1 adds 128 to the key value. A byte array
						// initializer accepts the constant only if it converts to byte at compile
						// time, and its value must be at least 128 so that the 1 is read as part
						// of the key.
						stream.Write(new byte[]{challenge_rank_listFieldID, 1}, 0, 2);

						ms.SetLength (0);
						creatures.Response.GuildInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region raid_list

				if (instance.raid_list != null)
				{
					foreach (var item in instance.raid_list)
					{
						// Both the single raid_info and raid_record fields and every raid_list
						// element use RaidInfo.Serialize. The decoder separates them only by key.
						stream.Write(new byte[]{roulette_reward_noFieldID, 1}, 0, 2);

						ms.SetLength (0);
						creatures.Response.RaidInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region try_raid_info

				if (instance.try_raid_info != null)
				{
					// For {146, 1}: the low 7 bits of 146 give 18, plus 1 × 128, so the key value
					// is 146. That is field 146 >> 3 = 18 with wire type 146 & 7 = 2,
					// length-delimited.
					stream.Write(new byte[]{146, 1}, 0, 2);

					ms.SetLength (0);
					creatures.Response.TryRaidInfo.Serialize (ms, instance.try_raid_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region raid_record

				if (instance.raid_record != null)
				{
					// For {154, 1}: 26 + 128 = 154, which is field 19 with wire type 2.
					stream.Write(new byte[]{154, 1}, 0, 2);

					ms.SetLength (0);
					creatures.Response.RaidInfo.Serialize (ms, instance.raid_record);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region guild_id

				{
					stream.Write(new byte[]{macro_chat_noFieldID, 1}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_id);
				}

				#endregion

				#region donation_count

				{
					// For {168, 1}: 40 + 128 = 168, which is field 21 with wire type 0. The count
					// is always present, even at zero.
					stream.Write(new byte[]{168, 1}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.donation_count);
				}

				#endregion

				#region donator_nickname

				if (instance.donator_nickname != null)
				{
					foreach (var item in instance.donator_nickname)
					{
						// For {178, 1}: 50 + 128 = 178, which is field 22 with wire type 2. Each
						// nickname gets its own key. A null element makes Encoding.UTF8.GetBytes
						// throw ArgumentNullException after its key bytes are already written.
						stream.Write(new byte[]{178, 1}, 0, 2);

						ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(item));
					}
				}

				#endregion

				#region raid_info

				if (instance.raid_info != null)
				{
					// For {186, 1}: 58 + 128 = 186, which is field 23 with wire type 2.
					stream.Write(new byte[]{186, 1}, 0, 2);

					ms.SetLength (0);
					creatures.Response.RaidInfo.Serialize (ms, instance.raid_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region dungeon_info

				if (instance.dungeon_info != null)
				{
					stream.Write(new byte[]{is_first_purchase_eventFieldID, 1}, 0, 2);

					ms.SetLength (0);
					// The field is named dungeon_info but is encoded with CombatInfo.Serialize, so
					// its payload follows CombatInfo's layout.
					creatures.Response.CombatInfo.Serialize (ms, instance.dungeon_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region rewards

				if (instance.rewards != null)
				{
					foreach (var item in instance.rewards)
					{
						// For {202, 1}: 74 + 128 = 202, which is field 25 with wire type 2. It is
						// written once per reward, in list order.
						stream.Write(new byte[]{202, 1}, 0, 2);

						ms.SetLength (0);
						creatures.Response.Reward.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region event_dungeon_list

				if (instance.event_dungeon_list != null)
				{
					foreach (var item in instance.event_dungeon_list)
					{
						stream.Write(new byte[]{invited_idsFieldID, 1}, 0, 2);

						ms.SetLength (0);
						creatures.Response.EventDungeon.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region account_create_date

				{
					// For {216, 1}: 88 + 128 = 216, which is field 27 with wire type 0.
					stream.Write(new byte[]{216, 1}, 0, 2);

					// A value of 1,000,000 lies between 2^14 and 2^21, so it takes three varint
					// bytes. Larger values grow by one byte for every 7 more bits.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.account_create_date);
				}

				#endregion

				#region arena_server_info

				if (instance.arena_server_info != null)
				{
					// For {242, 1}: 114 + 128 = 242, which is field 30 with wire type 2.
					stream.Write(new byte[]{242, 1}, 0, 2);

					ms.SetLength (0);
					creatures.Response.ServerInfo.Serialize (ms, instance.arena_server_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region duel_snapshot

				if (instance.duel_snapshot != null)
				{
					// For {250, 1}: 122 + 128 = 250, which is field 31 with wire type 2.
					stream.Write(new byte[]{250, 1}, 0, 2);

					ms.SetLength (0);
					creatures.Response.DuelSnapshot.Serialize (ms, instance.duel_snapshot);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region changed_deck_info

				if (instance.changed_deck_info != null)
				{
					// With the second byte 2, the key value is the constant's low 7 bits plus 256.
					// This is one of several fields that pair the same named low byte with a
					// different second byte.
					stream.Write(new byte[]{challenge_rank_listFieldID, 2}, 0, 2);

					ms.SetLength (0);
					creatures.Response.ChangedDeckInfo.Serialize (ms, instance.changed_deck_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region duel_result

				if (instance.duel_result != null)
				{
					stream.Write(new byte[]{roulette_reward_noFieldID, 2}, 0, 2);

					ms.SetLength (0);
					creatures.Response.DuelResult.Serialize (ms, instance.duel_result);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region command

				if (instance.command != null)
				{
					// For {146, 2}: 18 + 256 = 274, which is field 34 with wire type 2. The
					// payload comes from creatures.Command.Serialize.
					stream.Write(new byte[]{146, 2}, 0, 2);

					ms.SetLength (0);
					creatures.Command.Serialize (ms, instance.command);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region matching_cancelled_reason

				{
					stream.Write(new byte[]{152, 2}, 0, 2);

					// For {152, 2} on the preceding line: 24 + 256 = 280, which is field 35 with
					// wire type 0. The reason value is sent even when zero.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.matching_cancelled_reason);
				}

				#endregion

				#region ranking_list

				if (instance.ranking_list != null)
				{
					foreach (var item in instance.ranking_list)
					{
						stream.Write(new byte[]{friend_info_listFieldID, 2}, 0, 2);

						ms.SetLength (0);
						creatures.Response.UserInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region battle_field_no

				{
					// For {176, 2}: 48 + 256 = 304, which is field 38 with wire type 0.
					stream.Write(new byte[]{176, 2}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.battle_field_no);
				}

				#endregion

				#region collection_book_point

				{
					stream.Write(new byte[]{purchase_event_infoFieldID, 2}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.collection_book_point);
				}

				#endregion

				#region creature_book_point

				{
					// For {200, 2}: 72 + 256 = 328, which is field 41 with wire type 0.
					stream.Write(new byte[]{200, 2}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.creature_book_point);
				}

				#endregion

				#region creature_book

				if (instance.creature_book != null)
				{
					foreach (var item in instance.creature_book)
					{
						// For {208, 2}: 80 + 256 = 336, which is field 42 with wire type 0. Each
						// book entry is a separate key and value, not a packed run.
						stream.Write(new byte[]{208, 2}, 0, 2);

						// There is no cast here, so each element must convert implicitly to uint.
						// Values are written as 32-bit varints of one to five bytes.
						ProtocolParser.WriteUInt32(stream, item);
					}
				}

				#endregion

				#region item_book_point

				{
					// For {216, 2}: 88 + 256 = 344, which is field 43 with wire type 0.
					stream.Write(new byte[]{216, 2}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.item_book_point);
				}

				#endregion

				#region item_book

				if (instance.item_book != null)
				{
					foreach (var item in instance.item_book)
					{
						stream.Write(new byte[]{gem_free_gacha_remain_timeFieldID, 2}, 0, 2);

						ProtocolParser.WriteUInt32(stream, item);
					}
				}

				#endregion

				#region creature_cheat_result

				if (instance.creature_cheat_result != null)
				{
					// For {146, 3}: 18 + 384 = 402, which is field 50 with wire type 2. It is
					// encoded with Creature.Serialize, like upgrade_creature.
					stream.Write(new byte[]{146, 3}, 0, 2);

					ms.SetLength (0);
					creatures.Creature.Serialize (ms, instance.creature_cheat_result);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region server_gold

				{
					// For {152, 3}: 24 + 384 = 408, which is field 51 with wire type 0. The
					// server_* currency values that follow are all unconditional varints like this
					// one.
					stream.Write(new byte[]{152, 3}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_gold);
				}

				#endregion

				#region server_gem

				{
					stream.Write(new byte[]{macro_chat_noFieldID, 3}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_gem);
				}

				#endregion

				#region server_cp

				{
					// For {168, 3}: 40 + 384 = 424, which is field 53 with wire type 0.
					stream.Write(new byte[]{168, 3}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_cp);
				}

				#endregion

				#region server_ap

				{
					stream.Write(new byte[]{176, 3}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_ap);
				}

				#endregion

				#region server_bp

				{
					// For {184, 3}: 56 + 384 = 440, which is field 55 with wire type 0.
					stream.Write(new byte[]{184, 3}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_bp);
				}

				#endregion

				#region server_raid_point

				{
					stream.Write(new byte[]{purchase_event_infoFieldID, 3}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_raid_point);
				}

				#endregion

				#region server_sweep_ticket

				{
					stream.Write(new byte[]{200, 3}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_sweep_ticket);
				}

				#endregion

				#region server_token

				{
					// For {208, 3}: 80 + 384 = 464, which is field 58 with wire type 0.
					stream.Write(new byte[]{208, 3}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_token);
				}

				#endregion

				#region server_guild_point

				{
					// For {216, 3}: 88 + 384 = 472, which is field 59 with wire type 0.
					stream.Write(new byte[]{216, 3}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_guild_point);
				}

				#endregion

				#region mails

				if (instance.mails != null)
				{
					foreach (var item in instance.mails)
					{
						stream.Write(new byte[]{gem_free_item_gacha_remain_timeFieldID, 3}, 0, 2);

						ms.SetLength (0);
						creatures.Response.Mail.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region achievement_progress

				if (instance.achievement_progress != null)
				{
					foreach (var item in instance.achievement_progress)
					{
						stream.Write(new byte[]{purchase_bonus_end_dateFieldID, 3}, 0, 2);

						ms.SetLength (0);
						// Achievement.Serialize is shared by achievement_progress, quest_progress
						// and guild_quest_progress, and by the single main, sub and contents quest
						// progress fields. All six have one nested layout.
						creatures.Response.Achievement.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region new_achieve_data_id

				{
					stream.Write(new byte[]{is_recipe_creatureFieldID, 3}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.new_achieve_data_id);
				}

				#endregion

				#region duel_records

				if (instance.duel_records != null)
				{
					foreach (var item in instance.duel_records)
					{
						// With the second byte 4, the key value is the constant's low 7 bits plus
						// 512. It is written once per duel record.
						stream.Write(new byte[]{challenge_rank_listFieldID, 4}, 0, 2);

						ms.SetLength (0);
						creatures.Response.DuelRecord.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region replay_data

				if (instance.replay_data != null)
				{
					stream.Write(new byte[]{roulette_reward_noFieldID, 4}, 0, 2);

					// The byte array is handed to WriteBytes as-is, with no text encoding. A null
					// array is skipped by the check above.
					ProtocolParser.WriteBytes(stream, instance.replay_data);
				}

				#endregion

				#region chat_msg

				if (instance.chat_msg != null)
				{
					// For {178, 4}: 50 + 512 = 562, which is field 70 with wire type 2.
					// ChatMessage also encodes each entry of guild_log_list and
					// lucky_ruby_log_list.
					stream.Write(new byte[]{178, 4}, 0, 2);

					ms.SetLength (0);
					creatures.Response.ChatMessage.Serialize (ms, instance.chat_msg);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region received_creatures

				if (instance.received_creatures != null)
				{
					foreach (var item in instance.received_creatures)
					{
						// For {186, 4}: 58 + 512 = 570, which is field 71 with wire type 2.
						stream.Write(new byte[]{186, 4}, 0, 2);

						ms.SetLength (0);
						creatures.Creature.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region shop_items

				if (instance.shop_items != null)
				{
					foreach (var item in instance.shop_items)
					{
						stream.Write(new byte[]{is_first_purchase_eventFieldID, 4}, 0, 2);

						ms.SetLength (0);
						creatures.Response.ShopItem.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region vip_purchase_result

				{
					// For {200, 4}: 72 + 512 = 584, which is field 73 with wire type 0.
					stream.Write(new byte[]{200, 4}, 0, 2);

					// WriteBool emits a single byte, 1 or 0. A false result is therefore still
					// sent as three bytes: two key bytes and one 0x00.
					ProtocolParser.WriteBool(stream, instance.vip_purchase_result);
				}

				#endregion

				#region vip_creature_receive

				if (instance.vip_creature_receive != null)
				{
					foreach (var item in instance.vip_creature_receive)
					{
						// For {208, 4}: 80 + 512 = 592, which is field 74 with wire type 0. This
						// key is repeated for every element.
						stream.Write(new byte[]{208, 4}, 0, 2);

						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region season_start_time

				{
					// For {216, 4}: 88 + 512 = 600, which is field 75 with wire type 0.
					stream.Write(new byte[]{216, 4}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.season_start_time);
				}

				#endregion

				#region season_remain_time

				{
					stream.Write(new byte[]{gem_free_gacha_remain_timeFieldID, 4}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.season_remain_time);
				}

				#endregion

				#region upgrade_type

				{
					// For {128, 5}: the low 7 bits are 0, plus 5 × 128 = 640, which is field 80
					// with wire type 0. The 128 carries only the continuation bit.
					stream.Write(new byte[]{128, 5}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.upgrade_type);
				}

				#endregion

				#region levelup_creature_info

				if (instance.levelup_creature_info != null)
				{
					foreach (var item in instance.levelup_creature_info)
					{
						stream.Write(new byte[]{roulette_reward_noFieldID, 5}, 0, 2);

						ms.SetLength (0);
						creatures.Creature.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region need_reconnection

				{
					// For {144, 5}: 16 + 640 = 656, which is field 82 with wire type 0. It is
					// followed by a one-byte bool.
					stream.Write(new byte[]{144, 5}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.need_reconnection);
				}

				#endregion

				#region url_info

				if (instance.url_info != null)
				{
					// For {154, 5}: 26 + 640 = 666, which is field 83 with wire type 2. The string
					// is UTF-8 encoded as its payload.
					stream.Write(new byte[]{154, 5}, 0, 2);

					ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.url_info));
				}

				#endregion

				#region guest_serial

				if (instance.guest_serial != null)
				{
					// For {162, 5}: 34 + 640 = 674, which is field 84 with wire type 2.
					stream.Write(new byte[]{162, 5}, 0, 2);

					ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.guest_serial));
				}

				#endregion

				#region guest_info

				if (instance.guest_info != null)
				{
					stream.Write(new byte[]{friend_info_listFieldID, 5}, 0, 2);

					ms.SetLength (0);
					creatures.Response.Guest.Serialize (ms, instance.guest_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region connected_opponent

				{
					// For {208, 5}: 80 + 640 = 720, which is field 90 with wire type 0.
					stream.Write(new byte[]{208, 5}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.connected_opponent);
				}

				#endregion

				#region server_notice

				if (instance.server_notice != null)
				{
					foreach (var item in instance.server_notice)
					{
						// For {218, 5}: 90 + 640 = 730, which is field 91 with wire type 2. It is
						// written once per notice.
						stream.Write(new byte[]{218, 5}, 0, 2);

						ms.SetLength (0);
						creatures.Response.ServerNotice.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region new_mail_size

				{
					stream.Write(new byte[]{gem_free_gacha_remain_timeFieldID, 5}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.new_mail_size);
				}

				#endregion

				#region ladder_score

				{
					stream.Write(new byte[]{event_achieve_countFieldID, 5}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.ladder_score);
				}

				#endregion

				#region hottime_event_list

				if (instance.hottime_event_list != null)
				{
					foreach (var item in instance.hottime_event_list)
					{
						// For {242, 5}: 114 + 640 = 754, which is field 94. The next list uses
						// {250, 5}, which is field 95. Both encode EventRegion, so only these keys
						// keep the two lists apart.
						stream.Write(new byte[]{242, 5}, 0, 2);

						ms.SetLength (0);
						creatures.Response.EventRegion.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region active_event_regions

				if (instance.active_event_regions != null)
				{
					foreach (var item in instance.active_event_regions)
					{
						stream.Write(new byte[]{250, 5}, 0, 2);

						ms.SetLength (0);
						creatures.Response.EventRegion.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region option_view

				if (instance.option_view != null)
				{
					stream.Write(new byte[]{challenge_rank_listFieldID, 6}, 0, 2);

					ms.SetLength (0);
					creatures.Response.OptionView.Serialize (ms, instance.option_view);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region popup_item_list

				if (instance.popup_item_list != null)
				{
					foreach (var item in instance.popup_item_list)
					{
						stream.Write(new byte[]{roulette_reward_noFieldID, 6}, 0, 2);

						ms.SetLength (0);
						// PopupItem encodes this list. PopupItemList, a different type, encodes
						// popup_list further down.
						creatures.Response.PopupItem.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region quest_progress

				if (instance.quest_progress != null)
				{
					foreach (var item in instance.quest_progress)
					{
						// For {146, 6}: 18 + 768 = 786, which is field 98 with wire type 2.
						stream.Write(new byte[]{146, 6}, 0, 2);

						ms.SetLength (0);
						creatures.Response.Achievement.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region new_quest_data_id

				{
					// For {152, 6}: 24 + 768 = 792, which is field 99 with wire type 0.
					stream.Write(new byte[]{152, 6}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.new_quest_data_id);
				}

				#endregion

				#region remain_time

				{
					stream.Write(new byte[]{macro_chat_noFieldID, 6}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_time);
				}

				#endregion

				#region parsing_type

				{
					// For {168, 6}: 40 + 768 = 808, which is field 101 with wire type 0.
					stream.Write(new byte[]{168, 6}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.parsing_type);
				}

				#endregion

				#region support_count

				{
					stream.Write(new byte[]{176, 6}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.support_count);
				}

				#endregion

				#region pvp_event_list

				if (instance.pvp_event_list != null)
				{
					foreach (var item in instance.pvp_event_list)
					{
						// For {186, 6}: 58 + 768 = 826, which is field 103 with wire type 2.
						stream.Write(new byte[]{186, 6}, 0, 2);

						ms.SetLength (0);
						creatures.Response.PvpEvent.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region mycard_auth_info

				if (instance.mycard_auth_info != null)
				{
					// For {242, 6}: 114 + 768 = 882, which is field 110 with wire type 2.
					stream.Write(new byte[]{242, 6}, 0, 2);

					ms.SetLength (0);
					creatures.Response.MyCardAuthInfo.Serialize (ms, instance.mycard_auth_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region event_quest_progress

				if (instance.event_quest_progress != null)
				{
					foreach (var item in instance.event_quest_progress)
					{
						// With the second byte 7, the key value is the constant's low 7 bits plus
						// 896.
						stream.Write(new byte[]{is_first_purchase_eventFieldID, 7}, 0, 2);

						ms.SetLength (0);
						creatures.Response.EventQuest.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region challenge_rank_list

				if (instance.challenge_rank_list != null)
				{
					foreach (var item in instance.challenge_rank_list)
					{
						// For {146, 8}: 18 + 1024 = 1042, which is field 130 with wire type 2.
						stream.Write(new byte[]{146, 8}, 0, 2);

						ms.SetLength (0);
						creatures.Response.ChallengeArenaRankInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region my_ranking

				{
					// For {152, 8}: 24 + 1024 = 1048, which is field 131 with wire type 0.
					stream.Write(new byte[]{152, 8}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.my_ranking);
				}

				#endregion

				#region challenge_tower_frined_count

				{
					stream.Write(new byte[]{macro_chat_noFieldID, 8}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.challenge_tower_frined_count);
				}

				#endregion

				#region challenge_tower_clear_grade

				{
					stream.Write(new byte[]{176, 8}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.challenge_tower_clear_grade);
				}

				#endregion

				#region is_clear_grade_increased

				{
					stream.Write(new byte[]{purchase_event_infoFieldID, 8}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.is_clear_grade_increased);
				}

				#endregion

				#region is_challenge_tower_first_reward

				{
					// For {200, 8}: 72 + 1024 = 1096, which is field 137 with wire type 0. The
					// bool is always written.
					stream.Write(new byte[]{200, 8}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.is_challenge_tower_first_reward);
				}

				#endregion

				#region roulette_reward_no

				{
					stream.Write(new byte[]{208, 8}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.roulette_reward_no);
				}

				#endregion

				#region sweep_dungeon_result

				if (instance.sweep_dungeon_result != null)
				{
					// For {218, 8}: 90 + 1024 = 1114, which is field 139 with wire type 2.
					stream.Write(new byte[]{218, 8}, 0, 2);

					ms.SetLength (0);
					creatures.Response.SweepDungeonResult.Serialize (ms, instance.sweep_dungeon_result);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region user_rank_list

				if (instance.user_rank_list != null)
				{
					foreach (var item in instance.user_rank_list)
					{
						stream.Write(new byte[]{gem_free_item_gacha_remain_timeFieldID, 8}, 0, 2);

						ms.SetLength (0);
						creatures.Response.UserRankInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region top100_my_ranking

				{
					stream.Write(new byte[]{event_achieve_countFieldID, 8}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.top100_my_ranking);
				}

				#endregion

				#region new_mark_info

				if (instance.new_mark_info != null)
				{
					// For {178, 9}: 50 + 1152 = 1202, which is field 150 with wire type 2.
					stream.Write(new byte[]{178, 9}, 0, 2);

					ms.SetLength (0);
					creatures.Response.NewMarkInfo.Serialize (ms, instance.new_mark_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region macro_chat_no

				{
					// Here the named constant is the second key byte. With low byte 128, the key
					// value is 128 × c, which is field 16 × c with wire type 0. The constant must
					// be below 128, or the varint key would run on into the value bytes.
					stream.Write(new byte[]{128, item_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.macro_chat_no);
				}

				#endregion

				#region friend_info_list

				if (instance.friend_info_list != null)
				{
					foreach (var item in instance.friend_info_list)
					{
						// Both key bytes come from named constants. The first must be at least 128
						// and the second below 128 for the key to end after two bytes.
						stream.Write(new byte[]{invited_idsFieldID, item_listFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.FriendInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region friend_delete_count

				{
					stream.Write(new byte[]{216, item_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.friend_delete_count);
				}

				#endregion

				#region recommend_friend_request_count

				{
					stream.Write(new byte[]{gem_free_gacha_remain_timeFieldID, item_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.recommend_friend_request_count);
				}

				#endregion

				#region gain_star

				{
					stream.Write(new byte[]{macro_chat_noFieldID, chatting_server_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.gain_star);
				}

				#endregion

				#region zalo_purchase_txn_id

				{
					stream.Write(new byte[]{event_achieve_countFieldID, chatting_server_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.zalo_purchase_txn_id);
				}

				#endregion

				#region purchase_txn_id

				if (instance.purchase_txn_id != null)
				{
					// For {242, c}: the key value is 114 + 128 × c, which is field 14 + 16 × c
					// with wire type 2, matching the length-prefixed UTF-8 payload.
					stream.Write(new byte[]{242, chatting_server_infoFieldID}, 0, 2);

					ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.purchase_txn_id));
				}

				#endregion

				#region purchase_event_banner

				if (instance.purchase_event_banner != null)
				{
					stream.Write(new byte[]{250, chatting_server_infoFieldID}, 0, 2);

					ms.SetLength (0);
					creatures.Response.PurchaseEventBanner.Serialize (ms, instance.purchase_event_banner);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region purchase_event_info

				if (instance.purchase_event_info != null)
				{
					foreach (var item in instance.purchase_event_info)
					{
						stream.Write(new byte[]{challenge_rank_listFieldID, my_guild_infoFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.PurchaseEvent.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region remain_purchase_end_date

				{
					stream.Write(new byte[]{is_clear_grade_increasedFieldID, my_guild_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_purchase_end_date);
				}

				#endregion

				#region is_first_purchase_event

				{
					// For {144, c}: the key value is 16 + 128 × c, which is field 2 + 16 × c with
					// wire type 0, followed by the one-byte bool.
					stream.Write(new byte[]{144, my_guild_infoFieldID}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.is_first_purchase_event);
				}

				#endregion

				#region purchase_event_achieve_count

				{
					stream.Write(new byte[]{152, my_guild_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.purchase_event_achieve_count);
				}

				#endregion

				#region first_purchase_index

				if (instance.first_purchase_index != null)
				{
					foreach (var item in instance.first_purchase_index)
					{
						// Each index is cast to ulong and written under its own key. A list of n
						// small values (each below 128) costs 3n bytes.
						stream.Write(new byte[]{macro_chat_noFieldID, my_guild_infoFieldID}, 0, 2);

						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region daily_purchase_event_achieve_count

				if (instance.daily_purchase_event_achieve_count != null)
				{
					foreach (var item in instance.daily_purchase_event_achieve_count)
					{
						stream.Write(new byte[]{168, my_guild_infoFieldID}, 0, 2);

						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region daily_purchase_event_day

				{
					stream.Write(new byte[]{176, my_guild_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.daily_purchase_event_day);
				}

				#endregion

				#region contents_control

				if (instance.contents_control != null)
				{
					stream.Write(new byte[]{purchase_bonus_end_dateFieldID, my_guild_infoFieldID}, 0, 2);

					ms.SetLength (0);
					creatures.Response.ContentsControl.Serialize (ms, instance.contents_control);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region is_first_gacha

				{
					stream.Write(new byte[]{is_recipe_creatureFieldID, my_guild_infoFieldID}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.is_first_gacha);
				}

				#endregion

				#region is_first_item_gacha

				{
					// For {248, c}: the key value is 120 + 128 × c, which is field 15 + 16 × c
					// with wire type 0.
					stream.Write(new byte[]{248, my_guild_infoFieldID}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.is_first_item_gacha);
				}

				#endregion

				#region invited_ids

				if (instance.invited_ids != null)
				{
					foreach (var item in instance.invited_ids)
					{
						// For {146, c}: the key value is 18 + 128 × c, which is field 2 + 16 × c
						// with wire type 2. A null id in the list throws from GetBytes after its
						// key is written.
						stream.Write(new byte[]{146, member_listFieldID}, 0, 2);

						ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(item));
					}
				}

				#endregion

				#region invited_count

				{
					stream.Write(new byte[]{152, member_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.invited_count);
				}

				#endregion

				#region shop_data_id

				{
					stream.Write(new byte[]{gem_free_gacha_remain_timeFieldID, member_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.shop_data_id);
				}

				#endregion

				#region popup_seq

				{
					stream.Write(new byte[]{event_achieve_countFieldID, member_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.popup_seq);
				}

				#endregion

				#region server_vip_grade

				{
					stream.Write(new byte[]{is_recipe_creatureFieldID, member_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_vip_grade);
				}

				#endregion

				#region server_vip_point

				{
					stream.Write(new byte[]{248, member_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_vip_point);
				}

				#endregion

				#region gem_free_gacha_remain_time

				{
					// For {128, c}: the low byte adds nothing, so the key value is 128 × c, which
					// is field 16 × c with wire type 0.
					stream.Write(new byte[]{128, raid_damageFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.gem_free_gacha_remain_time);
				}

				#endregion

				#region cp_free_gacha_remain_time

				{
					stream.Write(new byte[]{is_clear_grade_increasedFieldID, raid_damageFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.cp_free_gacha_remain_time);
				}

				#endregion

				#region gem_free_item_gacha_remain_time

				{
					stream.Write(new byte[]{144, raid_damageFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.gem_free_item_gacha_remain_time);
				}

				#endregion

				#region event_info

				if (instance.event_info != null)
				{
					foreach (var item in instance.event_info)
					{
						// For {178, c}: the key value is 50 + 128 × c, which is field 6 + 16 × c
						// with wire type 2. It is written once per event entry.
						stream.Write(new byte[]{178, raid_damageFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.EventInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region remain_event_end_date

				{
					stream.Write(new byte[]{184, raid_damageFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_event_end_date);
				}

				#endregion

				#region event_achieve_count

				{
					stream.Write(new byte[]{purchase_event_infoFieldID, raid_damageFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.event_achieve_count);
				}

				#endregion

				#region purchase_bonus_percent

				{
					stream.Write(new byte[]{200, raid_damageFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.purchase_bonus_percent);
				}

				#endregion

				#region purchase_bonus_end_date

				{
					stream.Write(new byte[]{208, raid_damageFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.purchase_bonus_end_date);
				}

				#endregion

				#region is_recipe_creature

				{
					// This bool also uses a 128 low byte, so its field number is 16 times the
					// named constant.
					stream.Write(new byte[]{128, changed_levelFieldID}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.is_recipe_creature);
				}

				#endregion

				#region pvp_quest

				if (instance.pvp_quest != null)
				{
					stream.Write(new byte[]{roulette_reward_noFieldID, changed_levelFieldID}, 0, 2);

					ms.SetLength (0);
					creatures.Response.PvpQuest.Serialize (ms, instance.pvp_quest);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region server_special_roulette_point

				{
					stream.Write(new byte[]{216, changed_levelFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_special_roulette_point);
				}

				#endregion

				#region free_special_roulette

				{
					stream.Write(new byte[]{gem_free_gacha_remain_timeFieldID, changed_levelFieldID}, 0, 2);

					// A false flag is still written as its two key bytes followed by 0x00.
					ProtocolParser.WriteBool(stream, instance.free_special_roulette);
				}

				#endregion

				#region special_roulette_index

				{
					stream.Write(new byte[]{event_achieve_countFieldID, changed_levelFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.special_roulette_index);
				}

				#endregion

				#region special_roulette_start_date

				{
					stream.Write(new byte[]{is_recipe_creatureFieldID, changed_levelFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.special_roulette_start_date);
				}

				#endregion

				#region special_roulette_end_date

				{
					stream.Write(new byte[]{248, changed_levelFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.special_roulette_end_date);
				}

				#endregion

				#region special_roulette_remain_time

				{
					stream.Write(new byte[]{128, guild_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.special_roulette_remain_time);
				}

				#endregion

				#region special_roulette_reward_no

				{
					stream.Write(new byte[]{is_clear_grade_increasedFieldID, guild_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.special_roulette_reward_no);
				}

				#endregion

				#region get_special_roulette_point

				{
					stream.Write(new byte[]{144, guild_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.get_special_roulette_point);
				}

				#endregion

				#region end_popup_web_view_url

				if (instance.end_popup_web_view_url != null)
				{
					stream.Write(new byte[]{162, guild_listFieldID}, 0, 2);

					ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.end_popup_web_view_url));
				}

				#endregion

				#region end_popup_more_game_url

				if (instance.end_popup_more_game_url != null)
				{
					stream.Write(new byte[]{friend_info_listFieldID, guild_listFieldID}, 0, 2);

					ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.end_popup_more_game_url));
				}

				#endregion

				#region is_pvp_hp_revision

				{
					stream.Write(new byte[]{176, guild_listFieldID}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.is_pvp_hp_revision);
				}

				#endregion

				#region hp_revision_data

				if (instance.hp_revision_data != null)
				{
					stream.Write(new byte[]{186, guild_listFieldID}, 0, 2);

					ms.SetLength (0);
					// The payload comes from creatures.SyncCheck.Serialize, a type outside the
					// Response nesting, encoded through the same scratch stream.
					creatures.SyncCheck.Serialize (ms, instance.hp_revision_data);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region popup_list

				if (instance.popup_list != null)
				{
					foreach (var item in instance.popup_list)
					{
						stream.Write(new byte[]{242, guild_listFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.PopupItemList.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region guild_rank_list

				if (instance.guild_rank_list != null)
				{
					foreach (var item in instance.guild_rank_list)
					{
						stream.Write(new byte[]{is_first_purchase_eventFieldID, raid_listFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.GuildRankInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region my_guild_rank

				{
					stream.Write(new byte[]{200, raid_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.my_guild_rank);
				}

				#endregion

				#region server_guild_gold

				{
					stream.Write(new byte[]{208, raid_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_guild_gold);
				}

				#endregion

				#region guild_quest_progress

				if (instance.guild_quest_progress != null)
				{
					foreach (var item in instance.guild_quest_progress)
					{
						stream.Write(new byte[]{218, raid_listFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.Achievement.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region guild_log_list

				if (instance.guild_log_list != null)
				{
					foreach (var item in instance.guild_log_list)
					{
						stream.Write(new byte[]{gem_free_item_gacha_remain_timeFieldID, raid_listFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.ChatMessage.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region ability_slot

				if (instance.ability_slot != null)
				{
					foreach (var item in instance.ability_slot)
					{
						stream.Write(new byte[]{event_achieve_countFieldID, raid_listFieldID}, 0, 2);

						// The four ability lists are written one after another, each in full,
						// never interleaved. Any pairing of their i-th entries depends only on
						// every list keeping its own order.
						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region last_ability_time

				if (instance.last_ability_time != null)
				{
					foreach (var item in instance.last_ability_time)
					{
						stream.Write(new byte[]{is_recipe_creatureFieldID, raid_listFieldID}, 0, 2);

						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region ability_index

				if (instance.ability_index != null)
				{
					foreach (var item in instance.ability_index)
					{
						stream.Write(new byte[]{248, raid_listFieldID}, 0, 2);

						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region ability_level

				if (instance.ability_level != null)
				{
					foreach (var item in instance.ability_level)
					{
						stream.Write(new byte[]{128, try_raid_infoFieldID}, 0, 2);

						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region donation_gold

				{
					stream.Write(new byte[]{is_clear_grade_increasedFieldID, try_raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.donation_gold);
				}

				#endregion

				#region remain_join_guild_time

				{
					stream.Write(new byte[]{144, try_raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_join_guild_time);
				}

				#endregion

				#region server_guild_exp

				{
					stream.Write(new byte[]{152, try_raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_guild_exp);
				}

				#endregion

				#region server_guild_level

				{
					stream.Write(new byte[]{macro_chat_noFieldID, try_raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_guild_level);
				}

				#endregion

				#region guild_master_id

				{
					stream.Write(new byte[]{168, try_raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_master_id);
				}

				#endregion

				#region guild_master_name

				if (instance.guild_master_name != null)
				{
					stream.Write(new byte[]{178, try_raid_infoFieldID}, 0, 2);

					// For {178, c}: the key value is 50 + 128 × c, which is field 6 + 16 × c with
					// wire type 2, matching the length-prefixed name bytes.
					ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.guild_master_name));
				}

				#endregion

				#region dungeon_gain_user_exp

				{
					stream.Write(new byte[]{gem_free_gacha_remain_timeFieldID, try_raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_gain_user_exp);
				}

				#endregion

				#region dungeon_gain_creature_exp

				{
					stream.Write(new byte[]{event_achieve_countFieldID, try_raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_gain_creature_exp);
				}

				#endregion

				#region dungeon_gain_gold

				{
					stream.Write(new byte[]{is_recipe_creatureFieldID, try_raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_gain_gold);
				}

				#endregion

				#region dungeon_gain_crystal

				{
					stream.Write(new byte[]{248, try_raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_gain_crystal);
				}

				#endregion

				#region dungeon_gain_crystal_bonus

				{
					// The named high byte changes from here on, while the 128 low byte keeps the
					// field number at 16 times that constant.
					stream.Write(new byte[]{128, raid_recordFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_gain_crystal_bonus);
				}

				#endregion

				#region dungeon_gain_advent_point

				{
					stream.Write(new byte[]{is_clear_grade_increasedFieldID, raid_recordFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_gain_advent_point);
				}

				#endregion

				#region buy_package_info

				if (instance.buy_package_info != null)
				{
					foreach (var item in instance.buy_package_info)
					{
						stream.Write(new byte[]{178, raid_recordFieldID}, 0, 2);

						ms.SetLength (0);
						// AchievePackage.Serialize encodes each purchased package entry, in list
						// order.
						creatures.Response.AchievePackage.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region has_event_gacha_event_reward

				{
					stream.Write(new byte[]{128, guild_idFieldID}, 0, 2);

					// This is a bool under a 128 low byte, written unconditionally.
					ProtocolParser.WriteBool(stream, instance.has_event_gacha_event_reward);
				}

				#endregion

				#region last_buy_index

				{
					stream.Write(new byte[]{208, guild_idFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.last_buy_index);
				}

				#endregion

				#region lucky_ruby_start_time

				{
					stream.Write(new byte[]{216, guild_idFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.lucky_ruby_start_time);
				}

				#endregion

				#region lucky_ruby_end_time

				{
					stream.Write(new byte[]{gem_free_gacha_remain_timeFieldID, guild_idFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.lucky_ruby_end_time);
				}

				#endregion

				#region lucky_ruby_log_list

				if (instance.lucky_ruby_log_list != null)
				{
					foreach (var item in instance.lucky_ruby_log_list)
					{
						stream.Write(new byte[]{purchase_bonus_end_dateFieldID, guild_idFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.ChatMessage.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region play_time

				{
					stream.Write(new byte[]{macro_chat_noFieldID, donation_countFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.play_time);
				}

				#endregion

				#region receive_play_time_rewards

				if (instance.receive_play_time_rewards != null)
				{
					foreach (var item in instance.receive_play_time_rewards)
					{
						// For {168, c}: the key value is 40 + 128 × c, which is field 5 + 16 × c
						// with wire type 0. It is written once per reward value.
						stream.Write(new byte[]{168, donation_countFieldID}, 0, 2);

						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region server_crystal

				{
					stream.Write(new byte[]{is_recipe_creatureFieldID, donation_countFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_crystal);
				}

				#endregion

				#region collection_book_point_rank_list

				if (instance.collection_book_point_rank_list != null)
				{
					foreach (var item in instance.collection_book_point_rank_list)
					{
						stream.Write(new byte[]{is_first_purchase_eventFieldID, donator_nicknameFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.CollectionBookPointRankInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region user_raid_rank_list

				if (instance.user_raid_rank_list != null)
				{
					foreach (var item in instance.user_raid_rank_list)
					{
						stream.Write(new byte[]{146, raid_infoFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.UserRaidRankInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region guild_raid_rank_list

				if (instance.guild_raid_rank_list != null)
				{
					foreach (var item in instance.guild_raid_rank_list)
					{
						stream.Write(new byte[]{154, raid_infoFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.GuildRaidRankInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region mix_recipe_list

				if (instance.mix_recipe_list != null)
				{
					foreach (var item in instance.mix_recipe_list)
					{
						stream.Write(new byte[]{162, raid_infoFieldID}, 0, 2);

						ms.SetLength (0);
						// MixRecipeInfo encodes each recipe entry under the same key, in list
						// order.
						creatures.Response.MixRecipeInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region challenge_tower_progress_index

				{
					stream.Write(new byte[]{gem_free_gacha_remain_timeFieldID, raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.challenge_tower_progress_index);
				}

				#endregion

				#region challenge_tower_enter_count

				{
					stream.Write(new byte[]{event_achieve_countFieldID, raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.challenge_tower_enter_count);
				}

				#endregion

				#region challenge_tower_sweep_count

				{
					stream.Write(new byte[]{is_recipe_creatureFieldID, raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.challenge_tower_sweep_count);
				}

				#endregion

				#region challenge_tower_enter_count_buy_count

				{
					stream.Write(new byte[]{248, raid_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.challenge_tower_enter_count_buy_count);
				}

				#endregion

				#region challenge_tower_reward_reset_time

				{
					stream.Write(new byte[]{128, dungeon_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.challenge_tower_reward_reset_time);
				}

				#endregion

				#region challenge_tower_reward_id

				{
					stream.Write(new byte[]{is_clear_grade_increasedFieldID, dungeon_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.challenge_tower_reward_id);
				}

				#endregion

				#region challenge_tower_info_list

				if (instance.challenge_tower_info_list != null)
				{
					foreach (var item in instance.challenge_tower_info_list)
					{
						stream.Write(new byte[]{146, dungeon_infoFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.ChallengeTowerInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region server_advent_point

				{
					stream.Write(new byte[]{176, dungeon_infoFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.server_advent_point);
				}

				#endregion

				#region challenge_arena_info

				if (instance.challenge_arena_info != null)
				{
					stream.Write(new byte[]{challenge_rank_listFieldID, rewardsFieldID}, 0, 2);

					ms.SetLength (0);
					// This is a single nested ChallengeArena, written only when non-null, like the
					// other single sub-messages.
					creatures.Response.ChallengeArena.Serialize (ms, instance.challenge_arena_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region received_quest_achievement_rewards

				if (instance.received_quest_achievement_rewards != null)
				{
					foreach (var item in instance.received_quest_achievement_rewards)
					{
						stream.Write(new byte[]{208, rewardsFieldID}, 0, 2);

						// For {208, c}: the key value is 80 + 128 × c, which is field 10 + 16 × c
						// with wire type 0. It is written once per reward id.
						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region main_shop_banner_url

				if (instance.main_shop_banner_url != null)
				{
					stream.Write(new byte[]{162, event_dungeon_listFieldID}, 0, 2);

					ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.main_shop_banner_url));
				}

				#endregion

				#region monthly_item_remain_days

				{
					stream.Write(new byte[]{is_recipe_creatureFieldID, event_dungeon_listFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.monthly_item_remain_days);
				}

				#endregion

				#region has_purchased_grown_up_package

				{
					stream.Write(new byte[]{248, event_dungeon_listFieldID}, 0, 2);

					// For {248, c}: this is field 15 + 16 × c with wire type 0. It is followed by
					// one bool byte.
					ProtocolParser.WriteBool(stream, instance.has_purchased_grown_up_package);
				}

				#endregion

				#region has_purchased_adventure_package

				{
					stream.Write(new byte[]{128, account_create_dateFieldID}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.has_purchased_adventure_package);
				}

				#endregion

				#region has_purchased_substance_package

				{
					stream.Write(new byte[]{is_clear_grade_increasedFieldID, account_create_dateFieldID}, 0, 2);

					ProtocolParser.WriteBool(stream, instance.has_purchased_substance_package);
				}

				#endregion

				#region substance_package_event_id

				{
					stream.Write(new byte[]{144, account_create_dateFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.substance_package_event_id);
				}

				#endregion

				#region upgrade_plus_bonus_event_list

				if (instance.upgrade_plus_bonus_event_list != null)
				{
					foreach (var item in instance.upgrade_plus_bonus_event_list)
					{
						stream.Write(new byte[]{is_first_purchase_eventFieldID, account_create_dateFieldID}, 0, 2);

						ms.SetLength (0);
						creatures.Response.UpgradePlusBonusEvent.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region substance_package_info

				if (instance.substance_package_info != null)
				{
					// For {146, 28}: 18 + 28 × 128 = 3602, which is field 450 with wire type 2.
					stream.Write(new byte[]{146, 28}, 0, 2);

					ms.SetLength (0);
					creatures.Response.SubstancePackageInfo.Serialize (ms, instance.substance_package_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region ruby_king_rank_list

				if (instance.ruby_king_rank_list != null)
				{
					foreach (var item in instance.ruby_king_rank_list)
					{
						stream.Write(new byte[]{gem_free_item_gacha_remain_timeFieldID, 28}, 0, 2);

						ms.SetLength (0);
						creatures.Response.RubyKingRankInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region my_purchased_ruby_amount

				{
					stream.Write(new byte[]{event_achieve_countFieldID, 28}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.my_purchased_ruby_amount);
				}

				#endregion

				#region ruby_king_reward_list

				if (instance.ruby_king_reward_list != null)
				{
					foreach (var item in instance.ruby_king_reward_list)
					{
						// For {242, 28}: 114 + 3584 = 3698, which is field 462 with wire type 2.
						stream.Write(new byte[]{242, 28}, 0, 2);

						ms.SetLength (0);
						creatures.Response.RubyKingRewardInfo.Serialize (ms, item);
						uint size = (uint)ms.Length;
						ProtocolParser.WriteUInt32 (stream, size);
						stream.Write (ms.GetBuffer (), 0, (int)size);
					}
				}

				#endregion

				#region ruby_king_event_start_time

				{
					// For {248, 28}: 120 + 3584 = 3704, which is field 463 with wire type 0.
					stream.Write(new byte[]{248, 28}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.ruby_king_event_start_time);
				}

				#endregion

				#region ruby_king_event_end_time

				{
					// For {128, 29}: 0 + 29 × 128 = 3712, which is field 464 with wire type 0.
					stream.Write(new byte[]{128, 29}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.ruby_king_event_end_time);
				}

				#endregion

				#region gem_payback_info

				if (instance.gem_payback_info != null)
				{
					// For {178, 29}: 50 + 3712 = 3762, which is field 470 with wire type 2.
					stream.Write(new byte[]{178, 29}, 0, 2);

					ms.SetLength (0);
					creatures.Response.GemPaybackInfo.Serialize (ms, instance.gem_payback_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region gacha_payback_event_info

				if (instance.gacha_payback_event_info != null)
				{
					stream.Write(new byte[]{challenge_rank_listFieldID, arena_server_infoFieldID}, 0, 2);

					ms.SetLength (0);
					creatures.Response.GachaPaybackEventInfo.Serialize (ms, instance.gacha_payback_event_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region special_achieve_event_info

				if (instance.special_achieve_event_info != null)
				{
					stream.Write(new byte[]{invited_idsFieldID, arena_server_infoFieldID}, 0, 2);

					ms.SetLength (0);
					creatures.Response.SpecialAchieveEventInfo.Serialize (ms, instance.special_achieve_event_info);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region main_quest_state

				{
					stream.Write(new byte[]{macro_chat_noFieldID, duel_snapshotFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.main_quest_state);
				}

				#endregion

				#region main_quest_progress

				if (instance.main_quest_progress != null)
				{
					stream.Write(new byte[]{friend_info_listFieldID, duel_snapshotFieldID}, 0, 2);

					ms.SetLength (0);
					// A single Achievement is written here, not a list. It is skipped when null,
					// just as sub_quest_progress and contents_quest_progress are.
					creatures.Response.Achievement.Serialize (ms, instance.main_quest_progress);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region sub_quest_state

				{
					stream.Write(new byte[]{176, duel_snapshotFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.sub_quest_state);
				}

				#endregion

				#region sub_quest_progress

				if (instance.sub_quest_progress != null)
				{
					stream.Write(new byte[]{186, duel_snapshotFieldID}, 0, 2);

					ms.SetLength (0);
					creatures.Response.Achievement.Serialize (ms, instance.sub_quest_progress);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region contents_quest_state

				{
					stream.Write(new byte[]{purchase_event_infoFieldID, duel_snapshotFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.contents_quest_state);
				}

				#endregion

				#region contents_quest_progress

				if (instance.contents_quest_progress != null)
				{
					stream.Write(new byte[]{202, duel_snapshotFieldID}, 0, 2);

					ms.SetLength (0);
					creatures.Response.Achievement.Serialize (ms, instance.contents_quest_progress);
					uint size = (uint)ms.Length;
					ProtocolParser.WriteUInt32 (stream, size);
					stream.Write (ms.GetBuffer (), 0, (int)size);
				}

				#endregion

				#region display_main_ui_icon_list

				if (instance.display_main_ui_icon_list != null)
				{
					foreach (var item in instance.display_main_ui_icon_list)
					{
						stream.Write(new byte[]{is_recipe_creatureFieldID, duel_snapshotFieldID}, 0, 2);

						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region enable_daily_retention_rewards

				if (instance.enable_daily_retention_rewards != null)
				{
					foreach (var item in instance.enable_daily_retention_rewards)
					{
						stream.Write(new byte[]{purchase_event_infoFieldID, changed_deck_infoFieldID}, 0, 2);

						// Each bool takes two key bytes and one value byte. A seven-entry list
						// therefore costs 21 bytes, with false entries included.
						ProtocolParser.WriteBool(stream, item);
					}
				}

				#endregion

				#region received_daily_retention_rewards

				if (instance.received_daily_retention_rewards != null)
				{
					foreach (var item in instance.received_daily_retention_rewards)
					{
						stream.Write(new byte[]{200, changed_deck_infoFieldID}, 0, 2);

						ProtocolParser.WriteBool(stream, item);
					}
				}

				#endregion

				#region received_user_rank_achieve_rewards

				if (instance.received_user_rank_achieve_rewards != null)
				{
					foreach (var item in instance.received_user_rank_achieve_rewards)
					{
						stream.Write(new byte[]{144, duel_resultFieldID}, 0, 2);

						// For {144, c}: the key value is 16 + 128 × c, which is field 2 + 16 × c
						// with wire type 0. It is written once per element.
						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}

				#endregion

				#region welcome_reward_days

				{
					stream.Write(new byte[]{gem_free_gacha_remain_timeFieldID, duel_resultFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.welcome_reward_days);
				}

				#endregion

				#region received_welcome_rewards

				if (instance.received_welcome_rewards != null)
				{
					foreach (var item in instance.received_welcome_rewards)
					{
						stream.Write(new byte[]{event_achieve_countFieldID, duel_resultFieldID}, 0, 2);

						ProtocolParser.WriteBool(stream, item);
					}
				}

				#endregion

				#region transcend_level_increased_value

				{
					// This is the last field. After it the scratch stream is disposed, and no
					// terminator or total length is written, so a reader can find the end only
					// from the stream ending or from framing the caller adds.
					stream.Write(new byte[]{176, commandFieldID}, 0, 2);

					ProtocolParser.WriteUInt64(stream, (ulong)instance.transcend_level_increased_value);
				}

				#endregion
			}
		}
	}
}
