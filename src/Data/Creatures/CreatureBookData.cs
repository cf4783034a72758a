using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 크리쳐 도감 (서버의 creature_book / creature_max_level).
	/// uint 단위 비트: 크리쳐 번호(도감 번호, TableCreature.GetCreatureNo) n 이면 [n / 32] 의 (n % 32) 번째 비트.
	/// IsOpenedCreature, SetChangeBookData 는 크리쳐 테이블 번호를 받아 크리쳐 번호로 바꾼다.
	/// </summary>
	public class CreatureBookData
	{
		List<uint> _bookBits = new List<uint>();
		int _trueBitCount;

		public void SetCreatureBookData(List<uint> bookBits)
		{
			_bookBits = new List<uint>(bookBits);
			RefreshTrueBitCount();
		}

		public bool IsOpenedCreature(int tableIndex)
		{
			return HasCreatureByNo(TableCreature.GetCreatureNo(tableIndex));
		}

		public bool HasCreatureByNo(int creatureNo)
		{
			if (creatureNo < 0 || creatureNo / 32 >= _bookBits.Count)
				return false;

			return (_bookBits[creatureNo / 32] & (1u << (creatureNo % 32))) != 0;
		}

		public void SetChangeBookData(int tableIndex)
		{
			int creatureNo = TableCreature.GetCreatureNo(tableIndex);
			if (creatureNo < 0)
				return;

			while (_bookBits.Count <= creatureNo / 32)
			{
				_bookBits.Add(0);
			}

			_bookBits[creatureNo / 32] |= 1u << (creatureNo % 32);
			RefreshTrueBitCount();
		}

		/// <summary>
		/// 켜진 비트(도감에 오른 크리쳐) 수를 다시 센다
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
