/*
 * Parses one tab-split row of 20 columns into read-only fields for an elemental type: six
 * per-element float values, combo settings, effect and colour strings, and RGB integer components.
 * Float columns are read with the invariant culture. Integer columns use `Convert.ToInt32` and
 * string columns are stored exactly as they appear in the row.
 */
using UnityEngine;

namespace Creatures
{
	public class TableBattleAssistData
	{
		protected int				_no;
		/// <summary>
		/// Cast without range checking; any integer in column 1 is accepted as an `ElementalType`.
		/// </summary>
		protected ElementalType		_elemental;
		protected string			_elementalIcon;
		/// <summary>
		/// Columns 3–8 fill these six floats in the order fire, water, forest, light, dark,
		/// neutral.
		/// </summary>
		protected float				_vsFire;
		protected float				_vsWater;
		protected float				_vsForest;
		protected float				_vsLight;
		protected float				_vsDark;
		protected float				_vsNeutral;
		protected float				_comboRate;
		protected int				_comboEnergyCharge;
		protected string			_attackEffect;
		protected string			_criticalEffect;
		protected string			_elementalColor;
		/// <summary>
		/// The three components are stored as parsed integers with no clamping. A value outside
		/// 0–255 is kept as is.
		/// </summary>
		protected int				_comboColorR;
		protected int				_comboColorG;
		protected int				_comboColorB;
		protected string			_attackColor;
		protected string			_comboColor;
		protected float				_comboBonusScore;

		/// <summary>
		/// Needs at least 20 columns; a shorter row throws `IndexOutOfRangeException`, and
		/// non-numeric text in a numeric column throws `FormatException`.
		/// </summary>
		public TableBattleAssistData(string[] splitData)
		{ 
			_no = System.Convert.ToInt32(splitData[0]);
			_elemental = (ElementalType)System.Convert.ToInt32(splitData[1]);
			_elementalIcon = splitData[2];
			// The invariant culture makes "1.5" parse as 1.5 even on a device whose locale uses a
			// comma as the decimal separator.
			_vsFire = System.Convert.ToSingle(splitData[3], System.Globalization.CultureInfo.InvariantCulture);
			_vsWater = System.Convert.ToSingle(splitData[4], System.Globalization.CultureInfo.InvariantCulture);
			_vsForest = System.Convert.ToSingle(splitData[5], System.Globalization.CultureInfo.InvariantCulture);
			_vsLight = System.Convert.ToSingle(splitData[6], System.Globalization.CultureInfo.InvariantCulture);
			_vsDark = System.Convert.ToSingle(splitData[7], System.Globalization.CultureInfo.InvariantCulture);
			_vsNeutral = System.Convert.ToSingle(splitData[8], System.Globalization.CultureInfo.InvariantCulture);
			_comboRate = System.Convert.ToSingle(splitData[9], System.Globalization.CultureInfo.InvariantCulture);
			_comboEnergyCharge = System.Convert.ToInt32(splitData[10]);
			_attackEffect = splitData[11];
			_criticalEffect = splitData[12];
			// These string columns are kept verbatim, with no trimming or parsing; turning them
			// into colours or assets is left to whoever reads them.
			_elementalColor = splitData[13];
			_comboColorR = System.Convert.ToInt32(splitData[14]);
			_comboColorG = System.Convert.ToInt32(splitData[15]);
			_comboColorB = System.Convert.ToInt32(splitData[16]);
			_attackColor = splitData[17];
			_comboColor = splitData[18];
			// Column 19 is the last one read; any further columns in the row are ignored.
			_comboBonusScore = System.Convert.ToSingle(splitData[19], System.Globalization.CultureInfo.InvariantCulture);
		}

		public int no
		{
			get {return _no;}
		}
		public ElementalType elemental
		{
			get {return _elemental;}
		}
		public string elementalIcon
		{
			get {return _elementalIcon;}
		}
		public float vsFire
		{
			get {return _vsFire;}
		}
		public float vsWater
		{
			get {return _vsWater;}
		}
		public float vsForest
		{
			get {return _vsForest;}
		}
		public float vsLight
		{
			get {return _vsLight;}
		}
		public float vsDark
		{
			get {return _vsDark;}
		}
		public float vsNeutral
		{
			get {return _vsNeutral;}
		}
		public float comboRate
		{
			get {return _comboRate;}
		}
		public int comboEnergyCharge
		{
			get {return _comboEnergyCharge;}
		}
		public string attackEffect
		{
			get {return _attackEffect;}
		}
		public string criticalEffect
		{
			get {return _criticalEffect;}
		}
		public string elementalColor
		{
			get {return _elementalColor;}
		}
		public int comboColorR
		{
			get {return _comboColorR;}
		}
		public int comboColorG
		{
			get {return _comboColorG;}
		}
		public int comboColorB
		{
			get {return _comboColorB;}
		}
		public string attackColor
		{
			get {return _attackColor;}
		}
		public string comboColor
		{
			get {return _comboColor;}
		}
		public float comboBonusScore
		{
			get {return _comboBonusScore;}
		}
	}
}
