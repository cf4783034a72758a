namespace Creatures
{
	// 테이블 문자열 시트의 현재 언어 (게임 설정 CreaturesConfig._language 를 따른다)
	public class StringTableLoader : GSingleton<StringTableLoader>
	{
		public Language curLanguage
		{
			get { return CreaturesConfig._language; }
		}
	}
}
