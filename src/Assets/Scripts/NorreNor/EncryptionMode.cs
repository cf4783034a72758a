namespace NorreNor
{
	/// <summary>
	/// 패킷 암호화 방식 (헤더의 encryption 값)
	/// </summary>
	public enum EncryptionMode
	{
		kNone = 0,
	}
}
