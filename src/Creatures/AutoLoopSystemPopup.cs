using System.Collections;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 반복 전투 중에 떠 있는 팝업 : 반복한 횟수와 안내를 보이고, 멈추기 버튼으로 반복 전투를 끝낸다.
	/// 준비 화면(던전 선택, 대전)으로 돌아오면 StartCountDown 으로 잠시 세고 다음 전투를 시작한다.
	/// </summary>
	public class AutoLoopSystemPopup : PopupBase
	{
		enum Parts
		{
			Desc = 1,
			Count = 2,
			StopButton = 3,
			CountDown = 4,
		}

		const int CountDownSeconds = 3;

		UILabel _desc;
		UILabel _count;
		UILabel _countDown;

		bool _isNotBackKey = false;
		IEnumerator _countDownRoutine;

		public override void OnInitialize()
		{
			_desc = GetPart<UILabel>(Parts.Desc);
			_count = GetPart<UILabel>(Parts.Count);
			_countDown = GetPart<UILabel>(Parts.CountDown);
			EventDelegate.Add(GetPart<UIButton>(Parts.StopButton).onClick, StopAutoLoop);
		}

		public override void OpenPopup(bool isIndependent = false)
		{
			base.OpenPopup(isIndependent);

			_count.text = GSingleton<StorageUser>.instance.repetitionCount.ToString();
			_countDown.gameObject.SetActive(false);
		}

		// 다음 전투는 그때의 준비 화면이 정한다 (StartCountDown) : mode 는 보이는 것을 바꾸지 않는다
		public void OpenAutoLoopSystemPopup(bool isIndependent, AutoLoopMode mode)
		{
			OpenPopup(isIndependent);
		}

		public void SetLabelDesc(string key)
		{
			_desc.text = Localization.Get(key);
		}

		// 반복 전투 중에는 뒤로 가기 키를 막는다
		public void SetBackKey(bool isNotBackKey)
		{
			_isNotBackKey = isNotBackKey;
			ContentsViewBase._backController.isNotBackKey = isNotBackKey;
		}

		/// <summary>
		/// 잠시 센 뒤 지금 준비 화면에서 다음 전투를 시작한다 (대전 : 상대 찾기, 던전 : 입장)
		/// </summary>
		public void StartCountDown()
		{
			// 준비 화면으로 돌아온 것은 반복 전투 하나를 마친 것이다
			GSingleton<StorageUser>.instance.repetitionCount++;
			if (!isOpen)
			{
				OpenPopup(true);
			}
			_count.text = GSingleton<StorageUser>.instance.repetitionCount.ToString();

			StopCountDown();
			_countDownRoutine = CountDown();
			StartCoroutine(_countDownRoutine);
		}

		IEnumerator CountDown()
		{
			_countDown.gameObject.SetActive(true);
			for (int i = CountDownSeconds; i > 0; i--)
			{
				_countDown.text = i.ToString();
				yield return new WaitForSeconds(1f);
			}
			_countDown.gameObject.SetActive(false);
			_countDownRoutine = null;

			if (!GSingleton<StorageUser>.instance.IsRepetitionBattle)
			{
				yield break;
			}

			ContentsViewBase view = ContentsViewBase.currentView;
			if (view is PvPMainView)
			{
				((PvPMainView)view).SearchBattle();
			}
			else if (view is SupporterSelectListViewer)
			{
				EventDelegate.Execute(((SupporterSelectListViewer)view).GetEnterEnterDungeonButton().onClick);
			}
		}

		void StopCountDown()
		{
			if (null != _countDownRoutine)
			{
				StopCoroutine(_countDownRoutine);
				_countDownRoutine = null;
			}
		}

		// 멈추기 : 반복 전투를 끝낸다 (지금 전투는 끝까지 하고, 다음 전투를 하지 않는다)
		void StopAutoLoop()
		{
			GSingleton<StorageUser>.instance.IsRepetitionBattle = false;
			ClosePopup();
		}

		public override void ClosePopup()
		{
			StopCountDown();
			// 반복 전투가 끝나면 다음 반복은 0 부터 센다
			if (!GSingleton<StorageUser>.instance.IsRepetitionBattle)
			{
				GSingleton<StorageUser>.instance.repetitionCount = 0;
			}
			if (_isNotBackKey)
			{
				SetBackKey(false);
			}
			base.ClosePopup();
		}
	}
}
