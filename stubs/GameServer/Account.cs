// Stand-in servers: the one account, kept in memory. State holds what the client sees, in the protocol's own fields
// (a creatures.Response: my_info, creature_list, item_list, creature_book, contents_control ...); ServerData holds what
// only the server keeps (user id, the guest's device id, the market url, the Starfall web account ...).
// Seeded from Data/*.json in name order, each {"state": {...Response fields...}, "server": {...}}: objects are
// merged, lists joined, so an area adds its part of the account with a file of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
	using creatures;
	using Newtonsoft.Json.Linq;
	using ItemType = Creatures.ItemType;

	public sealed class Account
	{
		public Response State { get; private set; }
		public JObject ServerData { get; private set; }

		/// <summary> issued by LOGIN, checked by the game, chat and arena logins </summary>
		public string AuthId { get; set; }

		public static Account Load(string folder)
		{
			JObject state = new JObject();
			JObject server = new JObject();
			JsonMergeSettings merge = new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat };
			foreach (string file in Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
			{
				JObject seed = JObject.Parse(File.ReadAllText(file));
				JObject part = seed["state"] as JObject;
				if (part != null)
				{
					state.Merge(part, merge);
				}
				part = seed["server"] as JObject;
				if (part != null)
				{
					server.Merge(part, merge);
				}
			}

			// the seed's dates (Unix times: a date, *_time or *_date of 10^9 s or more) are written for its seeded_at
			// (Data/account.json); they move to this clock, so that what the seed shows running runs now
			JToken seededAt = server["seeded_at"];
			if (seededAt != null)
			{
				long shift = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (long)seededAt;
				foreach (JProperty date in state.Descendants().Concat(server.Descendants()).OfType<JProperty>().ToList())
				{
					if ((date.Name == "date" || date.Name.EndsWith("_time") || date.Name.EndsWith("_date")) && date.Value.Type == JTokenType.Integer && (long)date.Value >= 1000000000)
					{
						date.Value = (long)date.Value + shift;
					}
				}
			}

			Account account = new Account();
			account.State = state.ToObject<Response>();
			account.ServerData = server;
			if (account.State.my_info == null)
			{
				account.State.my_info = new Response.MyInfo();
			}
			if (account.State.creature_list == null)
			{
				account.State.creature_list = new List<Creature>();
			}
			if (account.State.item_list == null)
			{
				account.State.item_list = new List<Item>();
			}
			if (account.State.creature_book == null)
			{
				account.State.creature_book = new List<uint>();
			}
			if (account.State.item_book == null)
			{
				account.State.item_book = new List<uint>();
			}
			return account;
		}

		public int UserId
		{
			get { return Get("user_id", 1); }
		}

		public Response.MyInfo MyInfo
		{
			get { return State.my_info; }
		}

		public T Get<T>(string key, T fallback)
		{
			JToken token = ServerData[key];
			if (token == null || token.Type == JTokenType.Null)
			{
				return fallback;
			}
			return token.ToObject<T>();
		}

		public void Set(string key, object value)
		{
			ServerData[key] = (value == null) ? JValue.CreateNull() : JToken.FromObject(value);
		}

		/// <summary> a new creature of that table row (110_Creature), level 1; it enters the creature book </summary>
		public Creature AddCreature(int creatureDataId)
		{
			Creature creature = new Creature();
			creature.creature_id = State.creature_list.Count == 0 ? 1 : State.creature_list.Max(c => c.creature_id) + 1;
			creature.creature_data_id = creatureDataId;
			creature.level = 1;
			creature.skill_level = 1;
			creature.buff_list = new List<Creature.Buff>();
			State.creature_list.Add(creature);
			SetBookBit(State.creature_book, Tables.Int("110_Creature", creatureDataId, "creatureNo"));
			return creature;
		}

		/// <summary> a new item of that table row (160_CreatureItem), level 1; it enters the item book </summary>
		public Item AddItem(int itemDataId)
		{
			Item item = new Item();
			item.item_id = State.item_list.Count == 0 ? 1 : State.item_list.Max(i => i.item_id) + 1;
			item.item_data_id = itemDataId;
			item.level = 1;
			State.item_list.Add(item);
			SetBookBit(State.item_book, Tables.Int("160_CreatureItem", itemDataId, "itemNo"));
			return item;
		}

		/// <summary>
		/// gives a reward of the tables' form (type = Creatures.ItemType, no = table row, amount) to the account and
		/// returns it as the client reads it (Response.rewards). Types with no account field are only handed back.
		/// </summary>
		public List<Response.Reward> Give(int type, int no, int amount)
		{
			List<Response.Reward> rewards = new List<Response.Reward>();
			Response.MyInfo info = State.my_info;
			switch ((ItemType)type)
			{
				case ItemType.Creature:
					for (int i = 0; i < amount; i++)
					{
						rewards.Add(new Response.Reward { type = type, value = 1, creature = AddCreature(no) });
					}
					return rewards;

				case ItemType.CreatureItem:
					for (int i = 0; i < amount; i++)
					{
						rewards.Add(new Response.Reward { type = type, value = 1, item = AddItem(no) });
					}
					return rewards;

				case ItemType.Ap: info.action_point += amount; break;
				case ItemType.Bp: info.battle_point += amount; break;
				case ItemType.Cp: info.creature_point += amount; break;
				case ItemType.Gem: info.gem += amount; break;
				case ItemType.Gold: info.gold += amount; break;
				case ItemType.Gp: info.guild_point += amount; break;
				case ItemType.User_Exp: info.exp += amount; break;
				case ItemType.SweepTicket: info.sweep_ticket += amount; break;
			}
			rewards.Add(new Response.Reward { type = type, value = amount });
			return rewards;
		}

		static void SetBookBit(List<uint> bits, int no)
		{
			if (no < 0)
			{
				return;
			}
			while (bits.Count <= no / 32)
			{
				bits.Add(0);
			}
			bits[no / 32] |= 1u << (no % 32);
		}
	}
}
