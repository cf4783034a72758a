namespace Creatures
{
	/// <summary>
	/// 스토리 시나리오 번호 (튜토리얼 스크립트의 "scenariono" 값). 지금 정의된 시나리오는 없다.
	/// </summary>
	public enum ScenarioNo
	{
		Count = 0,
	}
}
