/*
 * Turns one pre-split text row of a data table into a read-only record that holds an upgrade
 * multiplier and a material ID for each of four item kinds: weapon, protection, accessory and
 * rune. The constructor sets every field once, and the properties only read them back.
 */
using UnityEngine;

namespace Creatures
{
    // 테이블 클래스
    public class TableCreatureItemUpgradeFormulaData
    {
        protected int      _no;
        /// <summary>
        /// Columns alternate multiplier then material ID for each kind, so this pair comes from
        /// indexes 1 and 2.
        /// </summary>
        protected float    _weaponItemUpgradeMulti;
        protected int      _weaponMaterialID;
        protected float    _protectionItemUpgradeMulti;
        protected int      _protectionMaterialID;
        protected float    _accessoryItemUpgradeMulti;
        protected int      _accessoryMaterialID;
        protected float    _runeItemUpgradeMulti;
        protected int      _runeMaterialID;

        /// <summary>
        /// Needs at least nine entries: fewer throws IndexOutOfRangeException, and non-numeric text
        /// throws FormatException. Floats use the invariant culture, so "1.5" reads as 1.5 on any
        /// device locale. For example, "3","1.5","1001" gives no 3, multiplier 1.5f and material
        /// 1001.
        /// </summary>
        public TableCreatureItemUpgradeFormulaData( string[] splitData )
        {
            _no = System.Convert.ToInt32(splitData[0]);
            _weaponItemUpgradeMulti = System.Convert.ToSingle(splitData[1], System.Globalization.CultureInfo.InvariantCulture);
            _weaponMaterialID = System.Convert.ToInt32(splitData[2]);
            _protectionItemUpgradeMulti = System.Convert.ToSingle(splitData[3], System.Globalization.CultureInfo.InvariantCulture);
            _protectionMaterialID = System.Convert.ToInt32(splitData[4]);
            _accessoryItemUpgradeMulti = System.Convert.ToSingle(splitData[5], System.Globalization.CultureInfo.InvariantCulture);
            _accessoryMaterialID = System.Convert.ToInt32(splitData[6]);
            _runeItemUpgradeMulti = System.Convert.ToSingle(splitData[7], System.Globalization.CultureInfo.InvariantCulture);
            _runeMaterialID = System.Convert.ToInt32(splitData[8]);
        }

        // 프로퍼티
        public int      no { get { return _no; } }
        /// <summary>
        /// These properties have getters only, so values stay as parsed.
        /// </summary>
        public float    weaponItemUpgradeMulti { get { return _weaponItemUpgradeMulti; } }
        public int      weaponMaterialID { get { return _weaponMaterialID; } }
        public float    protectionItemUpgradeMulti { get { return _protectionItemUpgradeMulti; } }
        public int      protectionMaterialID { get { return _protectionMaterialID; } }
        public float    accessoryItemUpgradeMulti { get { return _accessoryItemUpgradeMulti; } }
        public int      accessoryMaterialID { get { return _accessoryMaterialID; } }
        public float    runeItemUpgradeMulti { get { return _runeItemUpgradeMulti; } }
        public int      runeMaterialID { get { return _runeMaterialID; } }
    }
}
