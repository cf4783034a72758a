/*
 * Turns a client request into protocol buffer bytes using the SilentOrbit ProtocolParser helpers,
 * and both reads and writes the nested account message. Request.Serialize visits the properties in
 * a fixed sequence and writes each field's key followed by its value. Scalar fields are always
 * written, while strings, lists and nested messages are written only when they are non-null. Each
 * nested message is first encoded into one shared scratch MemoryStream, so its byte length can be
 * written ahead of its body. Account.Deserialize loops over key bytes and passes each to
 * ReadField, and Account.Serialize writes the same layout back out. SerializeToBytes and
 * SerializeLengthDelimited wrap Serialize for callers that need a byte array or a length-prefixed
 * frame.
 */
using System;
using System.IO;
namespace creatures
{
	[global::System.Serializable]
	public partial class Request
	{
		/// <summary>
		/// Always written first, as field 1 with key byte 0x08, so a zero serial still appears on
		/// the wire. Every int property is cast to ulong before writing, so a negative value such
		/// as -1 becomes 2^64-1 and takes a ten-byte varint.
		/// </summary>
		public int serial {get; set;}
		/// <summary>
		/// Written as a length-delimited sub-message only when non-null, with the body produced by
		/// Account.Serialize.
		/// </summary>
		public creatures.Request.Account account_info {get; set;}
		/// <summary>
		/// Strings like this one are UTF-8 encoded and skipped entirely when null, but an empty
		/// string is still written as a key plus a zero length.
		/// </summary>
		public string auth_id {get; set;}
		public creatures.Request.InitUser init_user {get; set;}
		public int user_id {get; set;}
		public int tutorial_index {get; set;}
		public bool refuse_tutorial_reward {get; set;}
		public int deck_id {get; set;}
		public int creature_id {get; set;}
		/// <summary>
		/// Each element gets its own two-byte key and varint rather than one packed block. A null
		/// list and an empty list both write nothing, so a reader cannot tell them apart.
		/// </summary>
		public System.Collections.Generic.List<int> creature_list {get; set;}
		public System.Collections.Generic.List<int> formation {get; set;}
		public int feed_id {get; set;}
		public int special_feed_id {get; set;}
		public int item_slot_id {get; set;}
		public int item_id {get; set;}
		public System.Collections.Generic.List<int> item_list {get; set;}
		/// <summary>
		/// Cast straight to ulong when written, so it is encoded by its numeric value and is always
		/// emitted.
		/// </summary>
		public creatures.ItemSlot item_slot {get; set;}
		public string guild_name {get; set;}
		public creatures.Request.SearchGuild search_guild {get; set;}
		public int guild_id {get; set;}
		public int changed_level {get; set;}
		public creatures.Request.ChangedGuildSetting changed_guild_setting {get; set;}
		public string changed_guild_notice {get; set;}
		public bool reject {get; set;}
		public string changed_guild_name {get; set;}
		public long raid_id {get; set;}
		public int raid_history_index {get; set;}
		public int damage {get; set;}
		public creatures.Request.Dungeon dungeon_info {get; set;}
		public int event_dungeon_type {get; set;}
		/// <summary>
		/// Already a ulong, so it is written without a cast. Large values still fit, using up to
		/// ten varint bytes.
		/// </summary>
		public ulong facebook_id {get; set;}
		/// <summary>
		/// Uses the same per-element layout as the int lists, with key bytes 0xA8 0x03 before every
		/// entry.
		/// </summary>
		public System.Collections.Generic.List<ulong> facebook_ids {get; set;}
		public string sns_id {get; set;}
		public creatures.Request.SnsType sns_type {get; set;}
		public long mail_id {get; set;}
		public int achieve_func {get; set;}
		public bool friendly_match {get; set;}
		public creatures.Request.ArenaLoginInfo arena_login_info {get; set;}
		/// <summary>
		/// Command and SyncCheck are top-level types in the namespace rather than nested in
		/// Request, so Serialize reaches them through creatures.* instead of Request.*.
		/// </summary>
		public creatures.Command command {get; set;}
		public creatures.SyncCheck sync_check {get; set;}
		public creatures.Request.SimpleSnapshot simple_snapshot {get; set;}
		public creatures.Request.ReplayInfo replay_info {get; set;}
		public long duel_id {get; set;}
		public long chat_id {get; set;}
		public string chat_ment {get; set;}
		public creatures.Request.SupportCreatureInfo support_creature_info {get; set;}
		/// <summary>
		/// Unlike the other enum-typed properties, this one is left out of the output when it
		/// equals GUILD_CHAT, so the encoded request then carries no chat_type field at all.
		/// </summary>
		public creatures.Request.ChatType chat_type {get; set;}
		public creatures.Request.BuyItemInfo buy_item_info {get; set;}
		public creatures.Request.MyCardBuyInfo mycard_buy_info {get; set;}
		public bool top_ranking {get; set;}
		public string version {get; set;}
		public creatures.Request.Guest guest_info {get; set;}
		public string guest_serial {get; set;}
		public string coupon_code {get; set;}
		public int region_id {get; set;}
		public int quest_func {get; set;}
		public bool creature_lock {get; set;}
		public bool item_lock {get; set;}
		public bool tutorial_match {get; set;}
		public int event_seq {get; set;}
		public creatures.Request.ChallengeArena challenge_arena_info {get; set;}
		public int macro_chat_no {get; set;}
		public creatures.Request.Cheat cheat {get; set;}
		public creatures.Request.GetChallengeTowerFriendInfo get_challenge_tower_friend_info {get; set;}
		public creatures.Request.ChallengeTower challenge_tower_info {get; set;}
		public creatures.Request.SweepDungeon sweep_dungeon_info {get; set;}
		public System.Collections.Generic.List<int> user_buff_list {get; set;}
		public string search_friend_nickname {get; set;}
		public int recommend_friend_request_count {get; set;}
		public int star_func {get; set;}
		public string recommend_nickname {get; set;}
		public int purchase_event_reward_no {get; set;}
		public int vip_grade_no {get; set;}
		/// <summary>
		/// Each element is UTF-8 encoded and written with its own key and length prefix. Elements
		/// must be non-null, because Encoding.GetBytes throws on a null string.
		/// </summary>
		public System.Collections.Generic.List<string> invite_ids {get; set;}
		/// <summary>
		/// Each entry becomes its own length-delimited sub-message, encoded through the shared
		/// scratch stream one at a time.
		/// </summary>
		public System.Collections.Generic.List<creatures.Request.ReadData> read_data {get; set;}
		public creatures.Request.WriteData write_data {get; set;}
		public bool receive_mail_all {get; set;}
		public int receive_event_reward_count {get; set;}
		public int gold_index {get; set;}
		public int ability_index {get; set;}
		public int ability_slot_no {get; set;}
		public int log_remain_type {get; set;}
		public int package_type {get; set;}
		public int achieve_package_index {get; set;}
		public int receive_reward_index {get; set;}
		public int inventory_expansion_type {get; set;}
		public int gem_payback_event_id {get; set;}
		public int special_achieve_event_reward_tier_no {get; set;}
		public bool receive_special_achieve_event_complete_reward {get; set;}
		public int welcome_reward_tier {get; set;}
		public int select_ticket_creature_id {get; set;}
		public int select_ticket_item_id {get; set;}

		/// <summary>
		/// Writes every field of instance to stream and appends at the stream's current position,
		/// never seeking or resetting it. instance must be non-null, because its properties are
		/// read unconditionally. Key bytes follow the protobuf rule key = (field number &lt;&lt; 3)
		/// | wire type, varint-encoded. For example, 0x08 is field 1 with wire type 0, and 0x52 is
		/// (10 &lt;&lt; 3) | 2, field 10 as a length-delimited value.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, creatures.Request instance)
		{
			// A single scratch buffer serves every nested message in this call. Each use begins
			// with SetLength(0), so bytes left over from the previous sub-message never count
			// toward the next one's length.
			using (var memStream = new MemoryStream())
			{
				// Field 1, varint. It is written without any condition, so every encoded request
				// starts with byte 0x08.
				stream.WriteByte(0x8);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.serial);
				if (instance.account_info != null)
				{
					stream.WriteByte(0x52);
					// The reset must come before encoding the sub-message. Without it, the length
					// written below would also include the previous sub-message's bytes.
					memStream.SetLength(0);
					Request.Account.Serialize(memStream, instance.account_info);
					// The body length has to be known before anything for this field goes to
					// stream, because a length-delimited field places its varint length ahead of
					// its bytes.
					uint KeyaccountInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeyaccountInfoSzGen);
					// GetBuffer returns the whole internal array, which can be longer than the
					// data written, so only the first Length bytes are copied. GetBuffer is
					// allowed here because the scratch stream was created with the parameterless
					// constructor.
					stream.Write(memStream.GetBuffer(), 0, (int)KeyaccountInfoSzGen);
				}
				if (instance.auth_id != null)
				{
					// 0x5A is (11 << 3) | 2, field 11 as a length-delimited value. WriteBytes
					// places the byte count in front of the UTF-8 bytes.
					stream.WriteByte(0x5A);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.auth_id));
				}
				if (instance.init_user != null)
				{
					stream.WriteByte(0x62);
					memStream.SetLength(0);
					Request.InitUser.Serialize(memStream, instance.init_user);
					uint KeyinitUserSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeyinitUserSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeyinitUserSzGen);
				}
				// 0x68 is field 13 with wire type 0. Like every scalar below, it is written
				// without a default check, so a zero user_id still costs two bytes.
				stream.WriteByte(0x68);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
				stream.WriteByte(0x70);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.tutorial_index);
				stream.WriteByte(0x78);
				// WriteBool writes a single varint byte, 1 for true and 0 for false.
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.refuse_tutorial_reward);
				// Field numbers from 16 upward need a two-byte key. Here 0xA0 0x01 is the varint
				// 0x20 + 1×128 = 160, and 160 >> 3 gives field 20 with wire type 0.
				stream.Write(new byte[]{ 0xA0, 0x01 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.deck_id);
				stream.Write(new byte[]{ 0xA8, 0x01 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.creature_id);
				if (instance.creature_list != null)
				{
					// One key precedes each element, and list order is kept on the wire. A list of
					// three creatures therefore produces three key-value pairs in sequence.
					foreach (var elem in instance.creature_list)
					{
						// A new two-byte key array is allocated on every pass through the loop.
						stream.Write(new byte[]{ 0xB0, 0x01 }, 0, 2);
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
					}
				}
				if (instance.formation != null)
				{
					foreach (var elem in instance.formation)
					{
						stream.Write(new byte[]{ 0xB8, 0x01 }, 0, 2);
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
					}
				}
				// Key 0xC0 0x01 is 64 + 128 = 192, which is field 24 as a varint.
				stream.Write(new byte[]{ 0xC0, 0x01 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.feed_id);
				stream.Write(new byte[]{ 0xC8, 0x01 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.special_feed_id);
				stream.Write(new byte[]{ 0xD0, 0x01 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.item_slot_id);
				stream.Write(new byte[]{ 0xD8, 0x01 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.item_id);
				if (instance.item_list != null)
				{
					foreach (var elem in instance.item_list)
					{
						stream.Write(new byte[]{ 0xE0, 0x01 }, 0, 2);
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
					}
				}
				stream.Write(new byte[]{ 0xE8, 0x01 }, 0, 2);
				// The enum's numeric value is written as a varint, so values outside the declared
				// members are still encoded unchanged.
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.item_slot);
				if (instance.guild_name != null)
				{
					// 0xF2 0x01 is 0x72 + 128 = 242, which is (30 << 3) | 2: field 30,
					// length-delimited.
					stream.Write(new byte[]{ 0xF2, 0x01 }, 0, 2);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.guild_name));
				}
				if (instance.search_guild != null)
				{
					stream.Write(new byte[]{ 0xFA, 0x01 }, 0, 2);
					memStream.SetLength(0);
					Request.SearchGuild.Serialize(memStream, instance.search_guild);
					uint KeysearchGuildSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeysearchGuildSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeysearchGuildSzGen);
				}
				// 0x80 0x02 is 0 + 2×128 = 256, which is field 32 as a varint.
				stream.Write(new byte[]{ 0x80, 0x02 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_id);
				stream.Write(new byte[]{ 0x98, 0x02 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.changed_level);
				// Encoded through the scratch stream like every other nested message, so the reset
				// step must stay before the Serialize call.
				if (instance.changed_guild_setting != null)
				{
					stream.Write(new byte[]{ 0xA2, 0x02 }, 0, 2);
					memStream.SetLength(0);
					Request.ChangedGuildSetting.Serialize(memStream, instance.changed_guild_setting);
					uint KeychangedGuildSettingSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeychangedGuildSettingSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeychangedGuildSettingSzGen);
				}
				if (instance.changed_guild_notice != null)
				{
					stream.Write(new byte[]{ 0xAA, 0x02 }, 0, 2);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.changed_guild_notice));
				}
				// reject is always written, false included, as key 0xB0 0x02 followed by one byte.
				stream.Write(new byte[]{ 0xB0, 0x02 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.reject);
				if (instance.changed_guild_name != null)
				{
					stream.Write(new byte[]{ 0xC2, 0x02 }, 0, 2);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.changed_guild_name));
				}
				// raid_id is a long cast to ulong, so a negative id is sent as its
				// two's-complement bit pattern in ten bytes.
				stream.Write(new byte[]{ 0xE0, 0x02 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.raid_id);
				stream.Write(new byte[]{ 0xE8, 0x02 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.raid_history_index);
				stream.Write(new byte[]{ 0xF0, 0x02 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.damage);
				if (instance.dungeon_info != null)
				{
					// 0x92 0x03 is 0x12 + 3×128 = 402, which is (50 << 3) | 2: field 50,
					// length-delimited.
					stream.Write(new byte[]{ 0x92, 0x03 }, 0, 2);
					memStream.SetLength(0);
					Request.Dungeon.Serialize(memStream, instance.dungeon_info);
					uint KeydungeonInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeydungeonInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeydungeonInfoSzGen);
				}
				stream.Write(new byte[]{ 0x98, 0x03 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.event_dungeon_type);
				stream.Write(new byte[]{ 0xA0, 0x03 }, 0, 2);
				// No cast is needed because facebook_id is already unsigned.
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, instance.facebook_id);
				if (instance.facebook_ids != null)
				{
					foreach (var elem in instance.facebook_ids)
					{
						stream.Write(new byte[]{ 0xA8, 0x03 }, 0, 2);
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, elem);
					}
				}
				if (instance.sns_id != null)
				{
					stream.Write(new byte[]{ 0xB2, 0x03 }, 0, 2);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.sns_id));
				}
				stream.Write(new byte[]{ 0xB8, 0x03 }, 0, 2);
				// sns_type is always written, even when it holds the enum's zero value.
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.sns_type);
				stream.Write(new byte[]{ 0xC0, 0x03 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.mail_id);
				stream.Write(new byte[]{ 0xC8, 0x03 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.achieve_func);
				stream.Write(new byte[]{ 0xD8, 0x03 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.friendly_match);
				if (instance.arena_login_info != null)
				{
					stream.Write(new byte[]{ 0xE2, 0x03 }, 0, 2);
					memStream.SetLength(0);
					Request.ArenaLoginInfo.Serialize(memStream, instance.arena_login_info);
					uint KeyarenaLoginInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeyarenaLoginInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeyarenaLoginInfoSzGen);
				}
				if (instance.command != null)
				{
					// 0x82 0x04 is 2 + 4×128 = 514, which is (64 << 3) | 2: field 64, holding the
					// Command sub-message.
					stream.Write(new byte[]{ 0x82, 0x04 }, 0, 2);
					memStream.SetLength(0);
					creatures.Command.Serialize(memStream, instance.command);
					uint KeycommandSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeycommandSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeycommandSzGen);
				}
				if (instance.sync_check != null)
				{
					stream.Write(new byte[]{ 0x8A, 0x04 }, 0, 2);
					memStream.SetLength(0);
					creatures.SyncCheck.Serialize(memStream, instance.sync_check);
					uint KeysyncCheckSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeysyncCheckSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeysyncCheckSzGen);
				}
				if (instance.simple_snapshot != null)
				{
					stream.Write(new byte[]{ 0x92, 0x04 }, 0, 2);
					memStream.SetLength(0);
					Request.SimpleSnapshot.Serialize(memStream, instance.simple_snapshot);
					uint KeysimpleSnapshotSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeysimpleSnapshotSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeysimpleSnapshotSzGen);
				}
				if (instance.replay_info != null)
				{
					stream.Write(new byte[]{ 0xA2, 0x04 }, 0, 2);
					memStream.SetLength(0);
					Request.ReplayInfo.Serialize(memStream, instance.replay_info);
					uint KeyreplayInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeyreplayInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeyreplayInfoSzGen);
				}
				stream.Write(new byte[]{ 0xA8, 0x04 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.duel_id);
				stream.Write(new byte[]{ 0xB0, 0x04 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.chat_id);
				if (instance.chat_ment != null)
				{
					stream.Write(new byte[]{ 0xBA, 0x04 }, 0, 2);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.chat_ment));
				}
				if (instance.support_creature_info != null)
				{
					stream.Write(new byte[]{ 0xC2, 0x04 }, 0, 2);
					memStream.SetLength(0);
					Request.SupportCreatureInfo.Serialize(memStream, instance.support_creature_info);
					uint KeysupportCreatureInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeysupportCreatureInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeysupportCreatureInfoSzGen);
				}
				// This is the only scalar in the method with a condition. When chat_type is
				// GUILD_CHAT, neither key nor value is written.
				if (instance.chat_type != creatures.Request.ChatType.GUILD_CHAT)
				{
				    stream.Write(new byte[]{ 0xC8, 0x04 }, 0, 2);
				    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.chat_type);
				}
				if (instance.buy_item_info != null)
				{
					stream.Write(new byte[]{ 0xDA, 0x04 }, 0, 2);
					memStream.SetLength(0);
					Request.BuyItemInfo.Serialize(memStream, instance.buy_item_info);
					uint KeybuyItemInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeybuyItemInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeybuyItemInfoSzGen);
				}
				if (instance.mycard_buy_info != null)
				{
					stream.Write(new byte[]{ 0xE2, 0x04 }, 0, 2);
					memStream.SetLength(0);
					Request.MyCardBuyInfo.Serialize(memStream, instance.mycard_buy_info);
					uint KeymycardBuyInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeymycardBuyInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeymycardBuyInfoSzGen);
				}
				// top_ranking is always emitted as one key and a single 0 or 1 byte.
				stream.Write(new byte[]{ 0x80, 0x05 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.top_ranking);
				if (instance.version != null)
				{
					// 0xAA 0x05 is 0x2A + 5×128 = 682, which is (85 << 3) | 2: field 85 as a
					// string.
					stream.Write(new byte[]{ 0xAA, 0x05 }, 0, 2);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.version));
				}
				if (instance.guest_info != null)
				{
					stream.Write(new byte[]{ 0xB2, 0x05 }, 0, 2);
					memStream.SetLength(0);
					Request.Guest.Serialize(memStream, instance.guest_info);
					uint KeyguestInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeyguestInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeyguestInfoSzGen);
				}
				if (instance.guest_serial != null)
				{
					stream.Write(new byte[]{ 0xBA, 0x05 }, 0, 2);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.guest_serial));
				}
				if (instance.coupon_code != null)
				{
					stream.Write(new byte[]{ 0xC2, 0x05 }, 0, 2);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.coupon_code));
				}
				// The run of scalars that follows is written unconditionally, so each costs at
				// least three bytes even when zero or false.
				stream.Write(new byte[]{ 0xC8, 0x05 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.region_id);
				stream.Write(new byte[]{ 0xD0, 0x05 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.quest_func);
				stream.Write(new byte[]{ 0xD8, 0x05 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.creature_lock);
				stream.Write(new byte[]{ 0xE0, 0x05 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.item_lock);
				stream.Write(new byte[]{ 0xE8, 0x05 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.tutorial_match);
				stream.Write(new byte[]{ 0xF0, 0x05 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.event_seq);
				if (instance.challenge_arena_info != null)
				{
					stream.Write(new byte[]{ 0xFA, 0x05 }, 0, 2);
					memStream.SetLength(0);
					Request.ChallengeArena.Serialize(memStream, instance.challenge_arena_info);
					uint KeychallengeArenaInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeychallengeArenaInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeychallengeArenaInfoSzGen);
				}
				// 0xA0 0x06 is 32 + 768 = 800, which is field 100. It is written here ahead of
				// field 99 (0x9A 0x06) just below. Protocol buffer readers accept fields in any
				// order, so this only affects byte layout.
				stream.Write(new byte[]{ 0xA0, 0x06 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.macro_chat_no);
				if (instance.cheat != null)
				{
					stream.Write(new byte[]{ 0x9A, 0x06 }, 0, 2);
					memStream.SetLength(0);
					Request.Cheat.Serialize(memStream, instance.cheat);
					uint KeycheatSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeycheatSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeycheatSzGen);
				}
				// 0xF2 0x06 is 0x72 + 768 = 882, which is (110 << 3) | 2: field 110, a
				// sub-message.
				if (instance.get_challenge_tower_friend_info != null)
				{
					stream.Write(new byte[]{ 0xF2, 0x06 }, 0, 2);
					memStream.SetLength(0);
					Request.GetChallengeTowerFriendInfo.Serialize(memStream, instance.get_challenge_tower_friend_info);
					uint KeygetChallengeTowerFriendInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeygetChallengeTowerFriendInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeygetChallengeTowerFriendInfoSzGen);
				}
				if (instance.challenge_tower_info != null)
				{
					stream.Write(new byte[]{ 0xFA, 0x06 }, 0, 2);
					memStream.SetLength(0);
					Request.ChallengeTower.Serialize(memStream, instance.challenge_tower_info);
					uint KeychallengeTowerInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeychallengeTowerInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeychallengeTowerInfoSzGen);
				}
				if (instance.sweep_dungeon_info != null)
				{
					stream.Write(new byte[]{ 0x8A, 0x07 }, 0, 2);
					memStream.SetLength(0);
					Request.SweepDungeon.Serialize(memStream, instance.sweep_dungeon_info);
					uint KeysweepDungeonInfoSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeysweepDungeonInfoSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeysweepDungeonInfoSzGen);
				}
				// The buff ids get one key per element, the same unpacked layout as creature_list.
				if (instance.user_buff_list != null)
				{
					foreach (var elem in instance.user_buff_list)
					{
						stream.Write(new byte[]{ 0xC0, 0x07 }, 0, 2);
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
					}
				}
				if (instance.search_friend_nickname != null)
				{
					stream.Write(new byte[]{ 0x92, 0x08 }, 0, 2);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.search_friend_nickname));
				}
				stream.Write(new byte[]{ 0x98, 0x08 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.recommend_friend_request_count);
				stream.Write(new byte[]{ 0xE0, 0x08 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.star_func);
				if (instance.recommend_nickname != null)
				{
					stream.Write(new byte[]{ 0xB2, 0x09 }, 0, 2);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.recommend_nickname));
				}
				stream.Write(new byte[]{ 0x80, 0x0A }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.purchase_event_reward_no);
				stream.Write(new byte[]{ 0x88, 0x0A }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.vip_grade_no);
				// invite_ids holds strings, so each element is written with wire type 2. 0xD2 0x0A
				// is 0x52 + 1280 = 1362, which is (170 << 3) | 2: field 170.
				if (instance.invite_ids != null)
				{
					foreach (var elem in instance.invite_ids)
					{
						stream.Write(new byte[]{ 0xD2, 0x0A }, 0, 2);
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(elem));
					}
				}
				// The scratch stream is cleared inside the loop, once per element, so each entry's
				// length covers only that entry.
				if (instance.read_data != null)
				{
					foreach (var elem in instance.read_data)
					{
						stream.Write(new byte[]{ 0xA2, 0x0B }, 0, 2);
						memStream.SetLength(0);
						Request.ReadData.Serialize(memStream, elem);
						uint KeyreadDataSzGen = (uint)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeyreadDataSzGen);
						stream.Write(memStream.GetBuffer(), 0, (int)KeyreadDataSzGen);
					}
				}
				// A single sub-message, unlike read_data, which is a list of them.
				if (instance.write_data != null)
				{
					stream.Write(new byte[]{ 0xAA, 0x0B }, 0, 2);
					memStream.SetLength(0);
					Request.WriteData.Serialize(memStream, instance.write_data);
					uint KeywriteDataSzGen = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, KeywriteDataSzGen);
					stream.Write(memStream.GetBuffer(), 0, (int)KeywriteDataSzGen);
				}
				// 0xF0 0x0B is 0x70 + 11×128 = 1520, which is field 190 as a varint.
				stream.Write(new byte[]{ 0xF0, 0x0B }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.receive_mail_all);
				stream.Write(new byte[]{ 0xF8, 0x0B }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.receive_event_reward_count);
				stream.Write(new byte[]{ 0xC0, 0x0C }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gold_index);
				stream.Write(new byte[]{ 0xC8, 0x0C }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ability_index);
				stream.Write(new byte[]{ 0xD0, 0x0C }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ability_slot_no);
				stream.Write(new byte[]{ 0xD8, 0x0C }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.log_remain_type);
				stream.Write(new byte[]{ 0x90, 0x0D }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.package_type);
				stream.Write(new byte[]{ 0x98, 0x0D }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.achieve_package_index);
				stream.Write(new byte[]{ 0xE0, 0x0D }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.receive_reward_index);
				stream.Write(new byte[]{ 0xB0, 0x0E }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.inventory_expansion_type);
				stream.Write(new byte[]{ 0x80, 0x0F }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gem_payback_event_id);
				stream.Write(new byte[]{ 0xD0, 0x0F }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.special_achieve_event_reward_tier_no);
				stream.Write(new byte[]{ 0xD8, 0x0F }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.receive_special_achieve_event_complete_reward);
				stream.Write(new byte[]{ 0xA0, 0x10 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.welcome_reward_tier);
				stream.Write(new byte[]{ 0xF0, 0x10 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.select_ticket_creature_id);
				// This is the last field written. Leaving the using block disposes only the
				// scratch stream; the caller's stream stays open.
				stream.Write(new byte[]{ 0xF8, 0x10 }, 0, 2);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.select_ticket_item_id);
			}
		}

		/// <summary>
		/// Encodes into a fresh MemoryStream. ToArray returns exactly the bytes written, with none
		/// of the stream's spare capacity.
		/// </summary>
		public static byte[] SerializeToBytes(creatures.Request instance)
		{
			using(var stream = new MemoryStream())
			{
				Serialize(stream, instance);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Frames the message as a varint byte count followed by the body, so several messages can
		/// share one stream. A 300-byte body gets the prefix 0xAC 0x02, because 300 = 44 + 2×128
		/// and the low group carries the continuation bit.
		/// </summary>
		public static void SerializeLengthDelimited(System.IO.Stream stream, creatures.Request instance)
		{
			// The body is built in full first because its length must be written ahead of it,
			// which costs one extra copy of the message.
			var data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		[global::System.Serializable]
		public partial class Account
		{
			/// <summary>
			/// These are the account message's field numbers. The key bytes in ReadField and
			/// Serialize equal (field ID &lt;&lt; 3) | wire type. For example, email is (1 &lt;&lt;
			/// 3) | 2 = 10, store_code is (3 &lt;&lt; 3) | 0 = 24, and sns_type is (8 &lt;&lt; 3) |
			/// 0 = 64.
			/// </summary>
			public const int emailFieldID = 1;
			public const int store_codeFieldID = 3;
			public const int phone_numberFieldID = 4;
			public const int device_modelFieldID = 5;
			public const int push_tokenFieldID = 6;
			public const int sns_idFieldID = 7;
			public const int sns_typeFieldID = 8;
			public const int sdk_tokenFieldID = 9;

			/// <summary>
			/// Parses from the current position to the end of stream into a new instance, so fields
			/// that never appear keep their default values.
			/// </summary>
			public static Account Deserialize(System.IO.Stream stream)
			{
				var instance = new Account();
				Deserialize(stream, instance);
				return instance;
			}

			/// <summary>
			/// Reads a varint length first and stops after exactly that many bytes, which lets an
			/// Account sit inside a larger stream.
			/// </summary>
			public static Account DeserializeLengthDelimited(System.IO.Stream stream)
			{
				Account instance = new Account();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			/// <summary>
			/// For callers that already know the body length, such as after reading an enclosing
			/// key and size themselves.
			/// </summary>
			public static Account DeserializeLength(System.IO.Stream stream, int length)
			{
				Account instance = new Account();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			// the fields, reader and writer of the account message
			public string email { get; set; }
			/// <summary>
			/// An enum read and written as a raw varint, so any numeric value received is stored as
			/// is.
			/// </summary>
			public StoreCode store_code { get; set; }
			public string phone_number { get; set; }
			public string device_model { get; set; }
			public string push_token { get; set; }
			public string sns_id { get; set; }
			/// <summary>
			/// Like store_code, it is always written by Serialize, even at its zero value.
			/// </summary>
			public SnsType sns_type { get; set; }
			public string sdk_token { get; set; }

			/// <summary>
			/// Keeps reading key bytes until ReadByte reports end of stream with -1, so everything
			/// after the start position is treated as this one message. A field that appears twice
			/// is assigned twice, so the later value wins. The instance passed in is filled and
			/// returned.
			/// </summary>
			public static Account Deserialize(System.IO.Stream stream, Account instance)
			{
				while (true)
				{
					// Only the first key byte is read here. If the key turns out to span more
					// bytes, ReadField finishes decoding it with ReadKey.
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					ReadField(stream, keyByte, instance);
				}
				return instance;
			}

			public static Account DeserializeLengthDelimited(System.IO.Stream stream, Account instance)
			{
				// The length is cast from uint to int, so a prefix above int.MaxValue becomes
				// negative. The limit then lies behind the current position and the loop below
				// does not run.
				int length = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			/// <summary>
			/// Reads fields until stream.Position reaches the start position plus length. Because
			/// it relies on Position, the stream must support it. For example, starting at position
			/// 10 with length 5 gives limit 15.
			/// </summary>
			public static Account DeserializeLength(System.IO.Stream stream, int length, Account instance)
			{
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					// Running out of data before the limit means the declared length promised more
					// bytes than the stream holds.
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					ReadField(stream, keyByte, instance);
				}
				// A field whose value crosses the limit leaves Position beyond it. That case is
				// reported as an error rather than accepted.
				if (stream.Position != limit)
					throw new System.InvalidOperationException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// The first switch handles known one-byte keys directly, without a full key decode.
			/// Any other key falls through to the generic path below.
			/// </summary>
			static void ReadField(System.IO.Stream stream, int keyByte, Account instance)
			{
				switch (keyByte)
				{
					// 10 is (1 << 3) | 2, email as a length-delimited string.
					case 10:
						instance.email = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					// 24 is (3 << 3) | 0, store_code as a varint.
					case 24:
						instance.store_code = (StoreCode)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						return;
					case 34:
						instance.phone_number = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 42:
						instance.device_model = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 50:
						instance.push_token = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 58:
						instance.sns_id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					// 64 is (8 << 3) | 0, sns_type as a varint.
					case 64:
						instance.sns_type = (SnsType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						return;
					case 74:
						instance.sdk_token = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
				}
				// For a key that is not recognised, ReadKey combines the first byte with any
				// following key bytes to get the field number and wire type.
				global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					// Field number 0 is never valid in protocol buffers. Meeting it usually means
					// the reader has lost its place in the stream.
					case 0:
						throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				}
				// Unknown fields are skipped according to their wire type instead of rejected, so
				// messages carrying fields this reader does not know still parse.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}

			/// <summary>
			/// Every field number here is below 16, so each key fits in one byte. The strings are
			/// written only when non-null, while store_code and sns_type are always written.
			/// instance must be non-null.
			/// </summary>
			public static void Serialize(System.IO.Stream stream, Account instance)
			{
				if (instance.email != null)
				{
					stream.WriteByte(10);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.email));
				}
				// store_code is written even when zero, so every encoded Account contains key 24.
				stream.WriteByte(24);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.store_code);
				if (instance.phone_number != null)
				{
					stream.WriteByte(34);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.phone_number));
				}
				if (instance.device_model != null)
				{
					stream.WriteByte(42);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.device_model));
				}
				if (instance.push_token != null)
				{
					stream.WriteByte(50);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.push_token));
				}
				if (instance.sns_id != null)
				{
					stream.WriteByte(58);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.sns_id));
				}
				// sns_type is likewise unconditional, so every encoded Account contains key 64.
				stream.WriteByte(64);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.sns_type);
				if (instance.sdk_token != null)
				{
					stream.WriteByte(74);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.sdk_token));
				}
			}

			/// <summary>
			/// Produces a standalone Account body with no length prefix. This matches what
			/// Request.Serialize expects when it adds its own length.
			/// </summary>
			public static byte[] SerializeToBytes(Account instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			/// <summary>
			/// The varint prefix written here is the same one DeserializeLengthDelimited reads back
			/// before parsing the body.
			/// </summary>
			public static void SerializeLengthDelimited(System.IO.Stream stream, Account instance)
			{
				byte[] data = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
