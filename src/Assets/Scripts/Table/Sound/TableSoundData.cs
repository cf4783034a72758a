/*
 * Turns one already-split sound table record of seven text fields into a typed row, parsing its
 * numbers and exposing every field through read-only properties.
 */
namespace Creatures
{
	using System;

	public class TableSoundData
	{		
		protected int _no;
		protected string _type;
		protected int _loopable;
		protected float _startDelay;
		protected float _loopDelay;
		protected float _volume;
		protected string _resourceName;
		
		/// <summary>
		/// Fields are read by fixed position 0 to 6. Fewer than seven entries throws
		/// IndexOutOfRangeException, and non-numeric text in a number column throws
		/// FormatException.
		/// </summary>
		public TableSoundData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_type = splitData[1];
			_loopable = Convert.ToInt32(splitData[2]);
			// Invariant culture makes "0.5" parse as one half even on a locale that uses commas
			// for decimals.
			_startDelay = Convert.ToSingle(splitData[3], System.Globalization.CultureInfo.InvariantCulture);
			_loopDelay = Convert.ToSingle(splitData[4], System.Globalization.CultureInfo.InvariantCulture);
			_volume = Convert.ToSingle(splitData[5], System.Globalization.CultureInfo.InvariantCulture);
			_resourceName = splitData[6];
		}		
		
		public int no { get { return _no; } }
		public string type { get { return _type; } }
		public int loopable { get { return _loopable; } }
		public float startDelay { get { return _startDelay; } }
		public float loopDelay { get { return _loopDelay; } }
		public float volume { get { return _volume; } }
		public string resourceName { get { return _resourceName; } }		
	}	
}
