namespace Creatures
{
	/// <summary>
	/// 스킬 하나의 진행 상태 (수치 적용 완료 여부)
	/// </summary>
	public class SkillProcessTrackingData
	{
		public int _skillId = -1;
		public bool _isCompleteApplyValue = false;	//수치 적용과 후속 처리(넉백)까지 끝났는지
		public bool _isCompleteSkill = false;		//수치 적용이 끝났는지
		public bool _isCompleteAfter = true;		//후속 처리(넉백 착지)가 끝났는지

		public SkillProcessTrackingData(int skillId, bool isWaitAfter)
		{
			_skillId = skillId;
			_isCompleteAfter = !isWaitAfter;
		}

		public void UpdateComplete()
		{
			_isCompleteApplyValue = _isCompleteSkill && _isCompleteAfter;
		}
	}
}
