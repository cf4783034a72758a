namespace Creatures
{
	/// <summary>
	/// 서버가 준 시드로 도는 난수 (PvP, 리플레이). 양쪽이 같은 순서로 뽑으면 같은 값이 나온다.
	/// sync_count_ 는 지금까지 뽑은 횟수 (재접속 스냅샷의 random_count).
	/// </summary>
	public class ServerRandom
	{
		public int sync_count_ = 0;

		private ulong _state;

		public ServerRandom(ulong seed)
		{
			_state = seed ^ 0x9E3779B97F4A7C15UL;
			if (_state == 0)
				_state = 0x9E3779B97F4A7C15UL;
		}

		/// <summary>
		/// [minValue, maxValue) 의 정수
		/// </summary>
		public int Next(int minValue, int maxValue)
		{
			ulong value = NextULong();
			if (maxValue <= minValue)
				return minValue;

			ulong range = (ulong)((long)maxValue - minValue);
			return (int)(minValue + (long)(value % range));
		}

		/// <summary>
		/// count 번 뽑은 상태로 만든다.
		/// </summary>
		public void Skip(int count)
		{
			for (int i = 0; i < count; i++)
				NextULong();
		}

		//xorshift64*
		private ulong NextULong()
		{
			_state ^= _state >> 12;
			_state ^= _state << 25;
			_state ^= _state >> 27;
			++sync_count_;
			return _state * 0x2545F4914F6CDD1DUL;
		}
	}
}
