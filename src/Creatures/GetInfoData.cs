/*
 * Describes one acquisition entry in two shapes: by index, world and region, or by gain type and
 * value. Whichever constructor is used, the other shape's fields keep their defaults of -1, or
 * true for _isCreature.
 */
namespace Creatures
{
	public class GetInfoData : DataStructBase
	{
		public GainType _gainType;
		public int _index = -1;
		public int _worldNo = -1;
		public int _regionNo = -1;
		public int _value = -1;
		public bool _isCreature = true;
		public bool _isOpenByDirection;

		public GetInfoData(int index, int worldNo, int regionNo, bool isOpenByDirection)
		{
			this._index = index;
			this._worldNo = worldNo;
			this._regionNo = regionNo;
			this._isOpenByDirection = isOpenByDirection;
		}
		
		public GetInfoData(GainType gainType, int value, bool isCreature, bool isOpenByDirection)
		{
			this._gainType = gainType;
			this._value = value;
			this._isCreature = isCreature;
			this._isOpenByDirection = isOpenByDirection;
		}
	}
}
