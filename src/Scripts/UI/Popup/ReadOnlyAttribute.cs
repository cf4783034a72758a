using System;

namespace Creatures
{
	/// <summary>
	/// 인스펙터에서 보기만 하는 필드 표시 (실행 중에는 아무 일도 하지 않는다)
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ReadOnlyAttribute : Attribute
	{
	}
}
