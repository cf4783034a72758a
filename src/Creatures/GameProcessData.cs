namespace Creatures
{
	/// <summary>
	/// 던전 진행 데이터 : 필드 스킬 목록 (없으면 null)
	/// </summary>
	public class GameProcessData
	{
		private FieldSkillSet _fieldSkillSet = null;

		public FieldSkillSet fieldSkillSet { get { return _fieldSkillSet; } set { _fieldSkillSet = value; } }
	}
}
