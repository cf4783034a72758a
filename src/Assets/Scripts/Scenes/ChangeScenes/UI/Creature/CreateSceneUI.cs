/*
 * Drives a creature-selection screen where the player picks a starting creature and enters a
 * nickname. Awake wires the buttons to their handlers and fills the labels. Selecting by button,
 * Prev or Next goes through CreatureSelect into SetCreatureInfoByOrder, which keeps the detail
 * panel and the highlighted name in step. The select button opens a nickname popup, and Update
 * enables its done button only while text is present; confirming validates the name and sends an
 * init request. The response sets a flag that Update polls, and the scene changes once the
 * tutorial dialog has closed.
 */
using UnityEngine;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
	public class CreateSceneUI : MonoBehaviour
	{
		/// <summary>
		/// These values are used as int keys into _dicParts, so each must equal the key the child
		/// lookup yields for that part. The explicit 5 and 20 leave gaps in the sequence.
		/// </summary>
		enum Parts
		{
			SelectCreatureList,
			Elemental = 5,
			CreatureName,
			CreatureDescription,
			SelectButton,
			InputSmallPopup,
			Illust_01,
			Illust_02,
			Illust_03,
			Illust_04,
			Illust_05,
			PrevButton,
			NextButton,
			CreatureButtonNameList = 20,
		}

		/// <summary>
		/// Guards the lookup and event wiring in Awake, so a second call does not add duplicate
		/// click handlers.
		/// </summary>
		bool _initialize;
		Dictionary<int, GameObject> _dicParts;
		/// <summary>
		/// Zero-based order index of the highlighted entry, not a creature number. It starts at 0
		/// to match the default that Awake shows.
		/// </summary>
		int _selectedCreature;
		string _nickName;
		List<Transform> _avatarParentList = new List<Transform>();
		Dictionary<int, UIButton> _selectCreatureList = new Dictionary<int, UIButton>();
		Dictionary<int, UILabel> _creatureButtonNameList = new Dictionary<int, UILabel>();

		bool _isFirstNickNamePopupOpen;	// 최초의 InputPopup인지 판단.

		/// <summary>
		/// Set by the init response and consumed by Update, which waits for the dialog to close
		/// before leaving the scene.
		/// </summary>
		bool _isCreateComplete;

		UILabel _creatureName;
		UILabel _creatureDescription;
		UIButton _selectButton;
		InputPopup _inputPopup;
		UISprite _elemental;

		UISprite _main_Illust_01;
		UISprite _main_Illust_02;
		UISprite _main_Illust_03;
		UISprite _main_Illust_04;
		UISprite _main_Illust_05;

		UIButton _prevButton;
		UIButton _nextButton;

		public void Awake()
        {
			// 튜토리얼 테스트
			MonoSingleton<DialogPopup>.instance.LoadDialog("TutorialCreatureCreate_001");
			// These dialog calls come before the guard, so the tutorial dialog opens on every
			// Awake call, even one that skips setup.
			MonoSingleton<DialogPopup>.instance.OpenDialogBox();

			if( _initialize == true )
				return;

			_dicParts = UI.GetUIChildList<GameObject>(gameObject);
			_initialize = true;

			_selectCreatureList		= UI.GetUIChildList<UIButton>(_dicParts[(int)Parts.SelectCreatureList].gameObject);

			// Indexes the dictionary by 0..Count-1, so the button keys must run contiguously from
			// zero or the lookup throws.
			for( int i = 0; i < _selectCreatureList.Count; i++ )
			{
				// The delegate binds the method by its name and passes i as its single argument,
				// so button i calls CreatureSelect(i). Renaming the method breaks this binding.
				EventDelegate ed = new EventDelegate(this, "CreatureSelect");
				ed.parameters[0].value = i;
				EventDelegate.Add(_selectCreatureList[i].onClick, ed);
			}

			_creatureName			= _dicParts[(int)Parts.CreatureName].GetComponent<UILabel>();
			_elemental				= _dicParts[(int)Parts.Elemental].GetComponent<UISprite>();
			_creatureDescription	= _dicParts[(int)Parts.CreatureDescription].GetComponent<UILabel>();
			_selectButton			= _dicParts[(int)Parts.SelectButton].GetComponent<UIButton>();

			EventDelegate.Add(_selectButton.onClick, OpenDialogBySelectedCreature);
			_inputPopup				= _dicParts[(int)Parts.InputSmallPopup].GetComponent<InputPopup>();
			_inputPopup.gameObject.SetActive(false);

			// Illust
			_main_Illust_01			= _dicParts[(int)Parts.Illust_01].GetComponent<UISprite>();
			Util.ATLAS.ChangeAtlasWithSprite(_main_Illust_01, "DialogIllustAtlas_01", "ui_dialogillust_0335");

			_main_Illust_02			= _dicParts[(int)Parts.Illust_02].GetComponent<UISprite>();
			Util.ATLAS.ChangeAtlasWithSprite(_main_Illust_02, "DialogIllustAtlas_01", "ui_dialogillust_0337");

			_main_Illust_03			= _dicParts[(int)Parts.Illust_03].GetComponent<UISprite>();
			Util.ATLAS.ChangeAtlasWithSprite(_main_Illust_03, "DialogIllustAtlas_01", "ui_dialogillust_0339");

			_main_Illust_04			= _dicParts[(int)Parts.Illust_04].GetComponent<UISprite>();
			Util.ATLAS.ChangeAtlasWithSprite(_main_Illust_04, "DialogIllustAtlas_02", "ui_dialogillust_0613");

			_main_Illust_05			= _dicParts[(int)Parts.Illust_05].GetComponent<UISprite>();
			Util.ATLAS.ChangeAtlasWithSprite(_main_Illust_05, "DialogIllustAtlas_01", "ui_dialogillust_0343");

			_prevButton				= _dicParts[(int)Parts.PrevButton].GetComponent<UIButton>();
			EventDelegate.Add(_prevButton.onClick, PrevCreature);
			
			_nextButton				= _dicParts[(int)Parts.NextButton].GetComponent<UIButton>();
			EventDelegate.Add(_nextButton.onClick, NextCreature);

			int creatureWithRank = 0;

			_creatureButtonNameList	= UI.GetUIChildList<UILabel>(_dicParts[(int)Parts.CreatureButtonNameList].gameObject);
			// Each label shows the name for its order. Only index 0 starts highlighted, which
			// matches the SetCreatureInfoByOrder(0) call below.
			for (int i = 0; i < _creatureButtonNameList.Count; i++)
			{
                creatureWithRank = TableStartSetting.GetSelectCreatureNoByOrder(1, i);

				_creatureButtonNameList[i].text = TableCreature.GetName(creatureWithRank);

				// 첫 번째 원소를 Selected
				if (i == 0)
				{
					_creatureButtonNameList[i].color = UIDirectionHandler.GetCreateSceneSelectColor();
				}
				else
				{
					_creatureButtonNameList[i].color = UIDirectionHandler.GetCreateSceneNotSelectColor();
				}
			}

			// 1 번째 원소를 기본으로 설정.
			SetCreatureInfoByOrder(0);
		}

		void CreatureSelect(int selectNo)
		{
			_selectedCreature = selectNo;
			SetCreatureInfoByOrder(selectNo);
		}

		/// <summary>
		/// The tutorial dialog is shown only on the first press. The flag is never cleared, so
		/// later presses go straight to the popup.
		/// </summary>
		void OpenDialogBySelectedCreature()
		{
			// 튜토리얼 테스트
			if (_isFirstNickNamePopupOpen == false)
			{
				_isFirstNickNamePopupOpen = true;

				MonoSingleton<DialogPopup>.instance.LoadDialog("TutorialCreatureCreate_002");
				MonoSingleton<DialogPopup>.instance.OpenDialogBox();
			}

			OpenInputPopup();
		}

		void OpenInputPopup()
		{
			_inputPopup.OpenPopup(false);

			// Add callback
			_inputPopup.SetConfirmationFunc(OnConfirmNicknameForStart);
			// Starts disabled; Update re-enables it each frame once the input field holds text.
			_inputPopup.doneButton.isEnabled = false;
		}

		/// <summary>
		/// Runs when the popup's done button confirms. The popup closes before validation, so after
		/// any rejection it stays closed and the player must press select again.
		/// </summary>
		void OnConfirmNicknameForStart()
		{
			_nickName = InputPopup.GetValue(0);
			_nickName = _nickName.Trim();
			_inputPopup.ClosePopup();

			// Whitespace-only input passes Update's check and enables the button, but here it
			// trims to empty and the method returns with no message.
			if( string.IsNullOrEmpty(_nickName) == true )
				return;

			if (Util.Text.IsRegexMatch(_nickName) == false)
			{
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_UnableTextInput", "Cont_UnableTextInput");

				InstancePopup.OpenAndSetPopup("Cont_UnableTextInput", true, 3f);
				return;
			}

			if (Util.Text.IsStringCheckToByte(ChatType.UserNickNameInput, _nickName) == false)
			{
				InstancePopup.OpenAndSetPopup("Cont_OverText", true, 3f);
				return;
			}

			// Reaching this check means the name matched the pattern and fit the byte limit. Only
			// the forbidden-word check remains before sending.
			if (Util.Text.IsFreeOfForbiddenWords(_nickName))
			{
				Request msg = new Request();

				msg.init_user = new Request.InitUser();
				msg.init_user.nickname = _nickName;
				// Sends the order index chosen on screen, not the number looked up from the table.
				msg.init_user.selected_creature = _selectedCreature;

				NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.INIT_USER, msg, ResponseInitUser, true, NorreNor.EncryptionMode.kNone);
			}
			else
			{
				// 생성 실패
				InstancePopup.OpenAndSetPopup("Cont_ForbiddenWord", true, 3f);
			}
		}

		/// <summary>
		/// The response content is not read. Its arrival alone stores the trimmed nickname, shows
		/// the closing tutorial dialog and marks the tutorial complete.
		/// </summary>
		void ResponseInitUser(Response msg)
		{
			GSingleton<StorageUser>.instance.nickName = _nickName;
			_nickName = null;

			// 튜토리얼 테스트
			MonoSingleton<DialogPopup>.instance.LoadDialog("TutorialCreatureCreate_003");
			MonoSingleton<DialogPopup>.instance.OpenDialogBox();
			GSingleton<StorageScenario>.instance.CompleteTutorial(TutorialNo.CreatureCreate);
			_isCreateComplete = true;

			// The SDK user call is made only in a built player and only for the two listed market
			// platforms.
			if( Application.isEditor == false )
			{
			if (CreaturesConfig.MarketPlatform == MarketPlatform.PG ||
				CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
					LoginBoxSDK.instance.UserCreate();
			}
		}

		void Update()
		{
			// Waiting for the dialog to close lets the player read it before the scene change. The
			// flag is cleared first, so the change is requested once.
			if( _isCreateComplete == true && MonoSingleton<DialogPopup>.instance.isOpen == false )
			{
				_isCreateComplete = false;
				SceneChanger.ChangeScene(SceneList.Contents);
				return;
			}

			// NickName Input 체크
			if ( _inputPopup.isOpen == true )
			{
				// Overwrites _nickName with the raw, untrimmed text every frame while the popup is
				// open. The confirm handler re-reads the value and trims it.
				_nickName = InputPopup.GetValue(0);

				if( string.IsNullOrEmpty(_nickName) == true )
				{
					_inputPopup.doneButton.isEnabled = false;
				}
				else
				{
					_inputPopup.doneButton.isEnabled = true;
				}
			}
		}

		/// <summary>
		/// Steps to the previous entry and wraps from 0 to the last button. For example, with three
		/// buttons, order 0 moves to 2.
		/// </summary>
		void PrevCreature()
		{
			if (_selectedCreature > 0)
			{
				// Sets both the first and the second UIToggle on the target button, so each button
				// must carry at least two toggles.
				_selectCreatureList[_selectedCreature - 1].GetComponents<UIToggle>()[0].Set(true);
				_selectCreatureList[_selectedCreature - 1].GetComponents<UIToggle>()[1].Set(true);

				CreatureSelect(_selectedCreature - 1);
			}
			else
			{
				_selectCreatureList[_selectCreatureList.Count - 1].GetComponents<UIToggle>()[0].Set(true);
				_selectCreatureList[_selectCreatureList.Count - 1].GetComponents<UIToggle>()[1].Set(true);

				CreatureSelect(_selectCreatureList.Count - 1);
			}
		}

		void NextCreature()
		{
			// Wraps from the last entry back to 0. For example, with three names, order 2 moves to
			// 0.
			if (_selectedCreature < _creatureButtonNameList.Count - 1)
			{
				_selectCreatureList[_selectedCreature + 1].GetComponents<UIToggle>()[0].Set(true);
				_selectCreatureList[_selectedCreature + 1].GetComponents<UIToggle>()[1].Set(true);

				CreatureSelect(_selectedCreature + 1);
			}
			else
			{
				_selectCreatureList[0].GetComponents<UIToggle>()[0].Set(true);
				_selectCreatureList[0].GetComponents<UIToggle>()[1].Set(true);

				CreatureSelect(0);
			}
		}

		/// <summary>
		/// Fills the detail panel for the given order, then rewrites every name label and recolors
		/// them so only the entry at that order is highlighted. It does not change
		/// _selectedCreature; handlers that move the selection go through CreatureSelect.
		/// </summary>
		public void SetCreatureInfoByOrder(int order)
		{
			int creatureWithRank = TableStartSetting.GetSelectCreatureNoByOrder(1, order);

			_creatureName.text = Util.GameContents.GetCreatureGradeColorName(creatureWithRank);
			_creatureDescription.text = TableCreature.GetSimpleDescription(creatureWithRank);
			_elemental.spriteName = UIFindFileName.GetElementalIconFileName(TableCreature.GetElemental(creatureWithRank));

			// set Text Color.
			for (int i = 0; i < _creatureButtonNameList.Count; i++)
			{
				creatureWithRank = TableStartSetting.GetSelectCreatureNoByOrder(1, i);

				_creatureButtonNameList[i].text = TableCreature.GetName(creatureWithRank);

				if (order == i)
				{
					_creatureButtonNameList[i].color = UIDirectionHandler.GetCreateSceneSelectColor();
				}
				else
				{
					_creatureButtonNameList[i].color = UIDirectionHandler.GetCreateSceneNotSelectColor();
				}
			}
		}
	}
}
