/*
 * Holds a dungeon number with its state and opening rank; the table row is fetched on each read
 * rather than stored.
 */
using UnityEngine;

namespace Creatures
{
	public class DungeonSimpleData : DataStructBase
	{
		private DungeonState _state;
		public int dungeonNo { get { return _dungeonNo; } }
		private int _dungeonNo = -1;
		
		/// <summary>
		/// Calls TableDungeon.GetData on every access, so nothing is cached here.
		/// </summary>
		public TableDungeonData dungeonData { get { return TableDungeon.GetData(_dungeonNo); } }
		
		public DungeonState state { get { return _state; } set { _state = value; } }
		
		public int dungeonOpenRank { get { return _dungeonOpenRank; } set { _dungeonOpenRank = value; } }
		/// <summary>
		/// Stays -1 until set, since neither constructor assigns it.
		/// </summary>
		private int _dungeonOpenRank = -1;

		/// <summary>
		/// Leaves state at its default value.
		/// </summary>
		public DungeonSimpleData(int no)
		{
			_dungeonNo = no;
		}

		public DungeonSimpleData(int no, DungeonState state)
		{
			_dungeonNo = no;
			_state = state;
		}
	}
}
