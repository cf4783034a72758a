namespace Creatures
{
	/// <summary>
	/// 타일 오브젝트 데이터 (던전 저장 파일에도 쓰인다)
	/// </summary>
	public class TileObjectData
	{
		public int _tileId = -1;
		public int _objectId = -1;

		public TileObjectData()
		{
		}

		public TileObjectData(int tileId, int objectId)
		{
			_tileId = tileId;
			_objectId = objectId;
		}
	}
}
