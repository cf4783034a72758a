using System.Collections;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// MonoBehaviour 가 아닌 곳(결제 모듈 등)에서 코루틴을 돌린다.
	/// </summary>
	public class StaticCoroutine : MonoSingleton<StaticCoroutine>
	{
		public static Coroutine DoCoroutine(IEnumerator routine)
		{
			return instance.StartCoroutine(routine);
		}

		public static void DoStopCoroutine(Coroutine routine)
		{
			instance.StopCoroutine(routine);
		}
	}
}
