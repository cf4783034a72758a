using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 스킬 연출 중 수치 적용이 끝났는지 추적한다.
	/// SkillHandlerEffect 가 추가/완료하고, CreatureSkill 이 완료를 기다린 뒤 지운다.
	/// </summary>
	public class SkillProcessTracker
	{
		private List<SkillProcessTrackingData> _trackingDataList = new List<SkillProcessTrackingData>();

		public List<SkillProcessTrackingData> trackingDataList { get { return _trackingDataList; } }

		/// <summary>
		/// 스킬 연출 시작. 넉백 스킬은 넉백 착지(CompleteAfterSkillTracking)까지 기다린다.
		/// </summary>
		public void AddTrackingData(int skillId)
		{
			//이미 끝난 같은 스킬의 기록은 지운다 (필드/오브젝트 스킬은 기다리는 쪽이 없다)
			_trackingDataList.RemoveAll(x => x._skillId == skillId && x._isCompleteApplyValue);

			bool isWaitAfter = TableCreatureSkill.GetSecondaryType(skillId) == SkillSecondaryType.KnockBack;
			_trackingDataList.Add(new SkillProcessTrackingData(skillId, isWaitAfter));
		}

		/// <summary>
		/// 스킬 수치 적용 완료
		/// </summary>
		public void CompleteSkillTracking(int skillId)
		{
			SkillProcessTrackingData data = FindProcessingData(skillId);
			if (null == data)
				return;

			data._isCompleteSkill = true;
			data.UpdateComplete();
		}

		/// <summary>
		/// 스킬 후속 처리(넉백) 완료
		/// </summary>
		public void CompleteAfterSkillTracking(int skillId)
		{
			SkillProcessTrackingData data = FindProcessingData(skillId);
			if (null == data)
				return;

			data._isCompleteAfter = true;
			data.UpdateComplete();
		}

		private SkillProcessTrackingData FindProcessingData(int skillId)
		{
			for (int i = 0; i < _trackingDataList.Count; i++)
			{
				if (_trackingDataList[i]._skillId == skillId && !_trackingDataList[i]._isCompleteApplyValue)
					return _trackingDataList[i];
			}

			return null;
		}
	}
}
