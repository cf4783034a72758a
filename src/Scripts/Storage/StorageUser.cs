/*
 * Holds plain data: a record of dungeon progress within a region, and a set of content-open flags
 * copied from the server's ContentsControl message.
 */
using System;

namespace Creatures
{
	[Serializable]
	public class DataStructBase
	{
	}

	public class DungeonProgressInfo
	{
		public int _regionIndex;

		public int _progressDungeonIndex;

		public bool _isCleared;

		/// <summary>
		/// isClear defaults to false, so a new record starts uncleared unless the caller says
		/// otherwise.
		/// </summary>
		public DungeonProgressInfo(int regionIndex, int progressDungeonIndex, bool isClear = false)
		{
			_regionIndex = regionIndex;
			_progressDungeonIndex = progressDungeonIndex;
			_isCleared = isClear;
		}
	}

	public class ContentsOnOff
	{
		public bool _isOpen_Advent;

		public bool _isOpen_Ruins;

		public bool _isOpen_Challenge_arena;

		public bool _isOpen_Challenge_tower;

		public bool _isOpen_Hard_mode;

		public bool _isOpen_Hell_mode;

		/// <summary>
		/// Overwrites all six flags from the message, so no earlier value survives the call.
		/// </summary>
		public void SetContentsOnOff(creatures.Response.ContentsControl contentsControl)
		{
			_isOpen_Advent = contentsControl.advent;
			_isOpen_Ruins = contentsControl.ruins;
			_isOpen_Challenge_arena = contentsControl.challenge_arena;
			_isOpen_Challenge_tower = contentsControl.challenge_tower;
			_isOpen_Hard_mode = contentsControl.hard_mode;
			_isOpen_Hell_mode = contentsControl.hell_mode;
		}
	}
}
