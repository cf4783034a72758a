using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 크리처 카메라 흐림 효과 (치명타 연출 때 켜고 끈다). 화면 효과는 렌더링 쪽이며 켜짐 여부만 가진다.
	/// </summary>
	public class BlurEffectForCreatures : MonoBehaviour
	{
	}
}
