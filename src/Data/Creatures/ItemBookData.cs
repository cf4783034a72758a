using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 아이템 도감 (서버의 item_book / item_max_level).
	/// uint 단위 비트: 아이템 번호(도감 번호, TableCreatureItem.GetItemNo) n 이면 [n / 32] 의 (n % 32) 번째 비트.
	/// IsOpenedItem 은 아이템 테이블 번호를 받아 아이템 번호로 바꾼다.
	/// </summary>
	public class ItemBookData
	{
		List<uint> _bookBits = new List<uint>();
		int _trueBitCount;

		public void SetItemBookData(List<uint> bookBits)
		{
			_bookBits = new List<uint>(bookBits);
			RefreshTrueBitCount();
		}

		public bool IsOpenedItem(int tableIndex)
		{
			return HasItemByNo(TableCreatureItem.GetItemNo(tableIndex));
		}

		public bool HasItemByNo(int itemNo)
		{
			if (itemNo < 0 || itemNo / 32 >= _bookBits.Count)
				return false;

			return (_bookBits[itemNo / 32] & (1u << (itemNo % 32))) != 0;
		}

		/// <summary>
		/// 켜진 비트(도감에 오른 아이템) 수를 다시 센다
		/// </summary>
		public void RefreshTrueBitCount()
		{
			_trueBitCount = 0;
			for (int i = 0; i < _bookBits.Count; i++)
			{
				for (uint bits = _bookBits[i]; bits != 0; bits &= bits - 1)
				{
					_trueBitCount++;
				}
			}
		}
	}
}
