using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 로비 덱의 3D 크리처가 늘 카메라를 바라보게 한다
	/// </summary>
	public class CreatureBillBoard : MonoBehaviour
	{
		public Transform _creatureCameraTrs;

		void LateUpdate()
		{
			if (null == _creatureCameraTrs)
			{
				return;
			}
			transform.rotation = _creatureCameraTrs.rotation;
		}
	}
}
