using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 대화 상자 (스토리, 튜토리얼 대사). 씬이 바뀌어도 남는다.
	/// LoadDialog 로 대화를 고르고 OpenDialogBox 로 연다. 누를 때마다 다음 대사, 마지막 대사 뒤에 닫히며 끝 함수를 부른다.
	/// isPause 면 열려 있는 동안 게임 시간을 멈춘다.
	/// </summary>
	public class DialogPopup : MonoSingleton<DialogPopup>
	{
		private enum Parts
		{
			Speaker = 1,
			Text = 2,
			NextButton = 3,
		}

		GameObject						_dialogBox;
		UILabel							_speakerLabel;
		UILabel							_textLabel;

		List<DialogTextLocalize.DialogLine>	_lineList;
		int								_lineIndex;
		EventDelegate.Callback[]		_endFuncs;

		bool							_isOpen;
		bool							_isPause;
		float							_timeScale = 1f;

		public bool isOpen
		{
			get { return _isOpen; }
		}

		void Awake()
		{
			_dialogBox = ResourceLoader.CreatePrefab("UI/Popup/", "DialogPopup.prefab", transform);

			Dictionary<int, GameObject> partDic = UI.GetUIChildList<GameObject>(_dialogBox);
			_speakerLabel = partDic[(int)Parts.Speaker].GetComponent<UILabel>();
			_textLabel = partDic[(int)Parts.Text].GetComponent<UILabel>();
			EventDelegate.Add(partDic[(int)Parts.NextButton].GetComponent<UIButton>().onClick, NextDialog);

			_dialogBox.SetActive(false);
		}

		// 열린 채로 지워지면 (재시작) 멈춘 시간을 되돌린다
		new void OnDestroy()
		{
			if (_isPause)
			{
				Time.timeScale = _timeScale;
			}

			base.OnDestroy();
		}

		public void LoadDialog(string dialogName, params EventDelegate.Callback[] endFuncs)
		{
			_lineList = DialogTextLocalize.GetDialog(dialogName);
			_lineIndex = 0;
			_endFuncs = endFuncs;

			if (_lineList == null)
			{
				Debug.LogWarning("DialogPopup.cs> no dialog : " + dialogName);
			}
		}

		public void OpenDialogBox(bool isPause = true)
		{
			// 대사가 없으면 바로 끝낸다
			if (_lineList == null || _lineList.Count == 0)
			{
				CloseDialogBox();
				return;
			}

			_isOpen = true;

			if (isPause && _isPause == false)
			{
				_isPause = true;
				_timeScale = Time.timeScale;
				Time.timeScale = 0f;
			}

			gameObject.SetActive(true);
			_dialogBox.SetActive(true);

			ShowLine();
		}

		void ShowLine()
		{
			DialogTextLocalize.DialogLine line = _lineList[_lineIndex];
			_speakerLabel.text = line._speaker;
			_textLabel.text = line._text;
		}

		void NextDialog()
		{
			if (_isOpen == false)
				return;

			_lineIndex++;

			if (_lineIndex < _lineList.Count)
			{
				ShowLine();
			}
			else
			{
				CloseDialogBox();
			}
		}

		void CloseDialogBox()
		{
			_isOpen = false;
			_dialogBox.SetActive(false);

			if (_isPause)
			{
				_isPause = false;
				Time.timeScale = _timeScale;
			}

			EventDelegate.Callback[] endFuncs = _endFuncs;
			_endFuncs = null;
			_lineList = null;

			if (endFuncs == null)
				return;

			for (int i = 0; i < endFuncs.Length; i++)
			{
				if (endFuncs[i] != null)
					endFuncs[i]();
			}
		}
	}
}
