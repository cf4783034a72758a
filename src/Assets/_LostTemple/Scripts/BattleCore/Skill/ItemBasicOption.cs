/*
 * Computes the stat bonus that one item gives for a single ability type, which is read from the
 * item table. Refresh rebinds the option to another item, level and plus level. The GetOpitonValue
 * overloads turn these into a sum of the base value, growth per level and growth per upgrade.
 */
using UnityEngine;

namespace Creatures
{
	public class ItemBasicOption
	{
		private int _itemTableIndex = -1;
		private int _level = 1;
		private int _plusLevel = 0;
		private AbilityType _type;

		public AbilityType type
		{
			get
			{
				return _type;
			}
		}

		public ItemBasicOption(int itemTableIndex, int level, int pluslevel)
		{
			this.Refresh(itemTableIndex, level, pluslevel);
		}

		public void Refresh(int itemTableIndex, int level, int pluslevel)
		{
			this._itemTableIndex = itemTableIndex;
			this._level = level;
			this._plusLevel = pluslevel;
			// Only the ability type is cached here. The numeric values are looked up in the table
			// again on each GetOpitonValue call.
			this._type = TableCreatureItem.GetAbility(itemTableIndex);
		}

		public float GetOpitonValue(AbilityType abilitytype)
		{
			// A request for a different ability type gives 0, so asking every option for one
			// ability and adding the results gives only matching items.
			if (abilitytype != this.type)
			{
				return 0f;
			}
			float num = 0f;
			switch (this._type)
			{
			case AbilityType.AtkValue:
				num = TableCreatureItem.GetItemBaseValue(this._itemTableIndex);
				// Level 1 adds no level growth. For example, base 10, increase 2, upgrade 5, level
				// 3 and plus level 1 give 10 + 2*2 + 5*1 = 19.
				num += TableCreatureItem.GetItemIncreaseValue(this._itemTableIndex) * (float)(this._level - 1);
				num += TableCreatureItem.GetItemUpgradeValue(this._itemTableIndex) * (float)this._plusLevel;
				break;
			case AbilityType.DefValue:
				num = TableCreatureItem.GetItemBaseValue(this._itemTableIndex);
				num += TableCreatureItem.GetItemIncreaseValue(this._itemTableIndex) * (float)(this._level - 1);
				num += TableCreatureItem.GetItemUpgradeValue(this._itemTableIndex) * (float)this._plusLevel;
				break;
			case AbilityType.HpValue:
				num = TableCreatureItem.GetItemBaseValue(this._itemTableIndex);
				num += TableCreatureItem.GetItemIncreaseValue(this._itemTableIndex) * (float)(this._level - 1);
				num += TableCreatureItem.GetItemUpgradeValue(this._itemTableIndex) * (float)this._plusLevel;
				break;
			}
			// Ability types other than the attack, defense and HP value types fall through the
			// switch and return 0.
			return num;
		}

		/// <summary>
		/// Computes the same sum with customLevel in place of the stored level, while the stored
		/// plus level still applies. With level 4, the example above gives 10 + 2*3 + 5 = 21.
		/// </summary>
		public float GetOpitonValue(AbilityType abilitytype, int customLevel)
		{
			if (abilitytype != this.type)
			{
				return 0f;
			}
			float num = 0f;
			switch (this._type)
			{
			case AbilityType.AtkValue:
				num = TableCreatureItem.GetItemBaseValue(this._itemTableIndex);
				num += TableCreatureItem.GetItemIncreaseValue(this._itemTableIndex) * (float)(customLevel - 1);
				num += TableCreatureItem.GetItemUpgradeValue(this._itemTableIndex) * (float)this._plusLevel;
				break;
			case AbilityType.DefValue:
				num = TableCreatureItem.GetItemBaseValue(this._itemTableIndex);
				num += TableCreatureItem.GetItemIncreaseValue(this._itemTableIndex) * (float)(customLevel - 1);
				num += TableCreatureItem.GetItemUpgradeValue(this._itemTableIndex) * (float)this._plusLevel;
				break;
			case AbilityType.HpValue:
				num = TableCreatureItem.GetItemBaseValue(this._itemTableIndex);
				num += TableCreatureItem.GetItemIncreaseValue(this._itemTableIndex) * (float)(customLevel - 1);
				num += TableCreatureItem.GetItemUpgradeValue(this._itemTableIndex) * (float)this._plusLevel;
				break;
			}
			return num;
		}
	}
}
