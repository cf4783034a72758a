namespace Creatures
{
	/// <summary>
	/// 요청에 대한 서버 응답을 받는 델리게이트 (NetHandler.Send)
	/// </summary>
	public delegate void ResponseDelegate(creatures.Response msg);
}
