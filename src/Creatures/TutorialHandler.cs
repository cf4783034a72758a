/*
 * Runs scripted tutorials by reading a text file line by line in a coroutine and acting on tags in
 * each line: it opens dialogs, waits on flags or game states, and calls registered functions with
 * typed parameters. Initialize builds the overlay UI (arrow, finger, proxy button, back collider,
 * help text) and fills two delegate tables indexed by NoParamsFuncType and ParamsFuncType. The
 * -callfunc tag looks entries up in those tables by lowercased enum name. Many waits poll fields
 * here that other game code, or the script functions themselves, set and clear. CheckRunTutorial
 * picks which script to start for a view from completed-tutorial records and user rank, and a
 * running script can end itself early and chain another through _isExitTutorial and
 * _runNextTutorial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class TutorialHandler : MonoSingleton<TutorialHandler>
    {
        public delegate void SetArrowToListViewerDelegate(params object[] parameters);

        private delegate void CallbackMakedSimpleinfo(params object[] parameters);

        private delegate void CallbackWaitTargetViewOpen(params object[] parameters);

        public delegate void funcNoParamsDelegate();

        /// <summary>
        /// Every function a script can call fits one of these two shapes. Functions with parameters
        /// receive values already decoded and boxed by GetParameterValue as int, float, string,
        /// bool or one of the parsed enums, so each function must unbox with the exact type the
        /// script wrote.
        /// </summary>
        public delegate void funcParamsDelegate(params object[] parameters);

        /// <summary>
        /// Hooks into combat code, exposed as public fields for other code to assign. ChangeTurn,
        /// CombatStateNone, SetPlayerTurnEffect, SetEnemyTurnEffect and ReviveAllPlayerCreature
        /// invoke theirs directly, so these must be assigned before a script calls those functions.
        /// </summary>
        public delegate void ChangeCombatStateDelegate(CombatState state);

        public delegate void ResetPickingDataDelegate();

        public delegate void ReviveAllPlayerCreatureDelegate();

        public delegate void CheckDeadEnemyFreeCombatFunc();

        /// <summary>
        /// Shape of the follow-up action kept in _runNextTutorial. It runs once, from the end of
        /// the script coroutine, after a script has exited through _isExitTutorial.
        /// </summary>
        private delegate void RunNextTutorial();

        public TutorialNo _testTutorialNo;
        public TutorialUINo _testTutorialUINo = TutorialUINo.None;

        /// <summary>
        /// Script tags, matched with string.Contains against each line. All of them except
        /// _openDialogTag and _comment are tested on the lowercased line, so they must stay
        /// lowercase to match. _openDialogTag is tested on the original text, which is case
        /// sensitive, so scripts must also write it in lowercase.
        /// </summary>
        private readonly string _openDialogTag = "-opendialog";
        private readonly string _waitForSecTag = "-waitsec";
        private readonly string _waitForCloseDialogSecTag = "-waitforclosedialog";
        private readonly string _waitForTutorialState = "-waitfortutorialstate";
        private readonly string _waitForTutorialMoveState = "-waitfortutorialmovestate";
        private readonly string _waitCombatResultTag = "-waitcombatresult";
        private readonly string _waitforclosetutorialbtn = "-waitforclosetutorialbtn";
        private readonly string _waitforclosegambleTag = "-waitforclosegamble";
        private readonly string _waitforcloseImage = "-waitforcloseimage";
        private readonly string _waitforcloseDirection = "-waitforclosedirection";
        private readonly string _waitforBossAppearTag = "-waitforbossapeear";
        private readonly string _waitForResponseMsg = "-waitforresponsemsg";
        private readonly string _waitForTargetViewOpen = "-waitfortargetviewopen";
        private readonly string _waitForBigBossApeear = "-waitforbigbossappear";
        private readonly string _checkTutorialNoTag = "-check_tutorialno";
        private readonly string _checkExitTutorial = "-check_tutorialexit";
        private readonly string _callFuncTag = "-callfunc";
        private readonly string _comment = "//";
        /// <summary>
        /// Type prefixes that come before the first '_' of a parameter, as in "combatstate_result".
        /// GetParameterValue tests them with Contains in a fixed order, and the first prefix that
        /// matches wins.
        /// </summary>
        private readonly string _tutorialStateTypeTag = "tutorialstate";
        private readonly string _animTextTypeTag = "animtexttype";
        private readonly string _combatStateTypeTag = "combatstate";
        private readonly string _scenarioEnumTag = "scenariono";
        private readonly string _tutorialNoEnumTag = "tutorialno";
        private readonly string _animTextTypeEnum = "animtexttype";

        private int _curLineNum = -1;

        private List<string> _allLineTxt;
        public ChangeCombatStateDelegate _changeCombatStateFunc;
        public ResetPickingDataDelegate _resetPickingDataFunc;
        public ReviveAllPlayerCreatureDelegate _ReviveAllPlayerCreatureFunc;
        public CheckDeadEnemyFreeCombatFunc _checkDeadEnemyFreeCombatFunc;
        private SetArrowToListViewerDelegate _setArrowToListViewerDelegateFunc;
        private RunNextTutorial _runNextTutorial;
        /// <summary>
        /// Dispatch tables filled by Initialize, with one slot per enum value up to Count. The
        /// -callfunc parser indexes them by the enum value whose lowercase name matches the script
        /// text, so a slot left empty throws when a script names it.
        /// </summary>
        private funcNoParamsDelegate[] _funcNoParamsDelegates;
        private funcParamsDelegate[] _funcParamsDelegates;

        private GameObject _tutorialUI;
        private GameObject _tutorialArrow;                      //화살표
        private TutorialArrowAlpha _tutorialArrowAlpha;         //방향성 알파
        private TweenPosition _tutorialArrowTweenPos;           //화살표
        private Vector2 _tutorialArrowLocalSize = Vector2.zero; //화살포크기
        private Vector2 _tutorialFingerLocalSize = Vector2.zero;//손가락 사이즈
        private GameObject _tutorialArrowBG;                    //화살쵸 배경
        private GameObject _tutorialFinger;                    //손가락
        private TutorialFingerAnimation _tutorialFingerAnimation;
        private UIButton _tutorialButton;                       //UI킨다
        private GameObject _backCollider;                       //백그라운드 동작 안되게하는 백 콜라이더
        private GameObject _tutorialHelpText;                   //설
        private UILabel _tutorialHelpTextLabel;                 //설명창
        private UISprite _tutorialHelpTextBg;                   //배경
        private GameObject _focusUI;                            //포커싱 UI

        /// <summary>
        /// Raised by the -waitforclosetutorialbtn tag and lowered by OnClickEmptyButton,
        /// ForceCloseTutorialButton or CloseTutorialButton. The script stays parked on that tag
        /// until one of these runs, normally in response to a touch on the proxy button.
        /// </summary>
        private bool _isOpenTutorialButton;                     //튜토리얼 버튼이 true일때문 동작되게 한다
        private bool _isOpenGambleDirection;
        private bool _isOpenDirection;                          //팝업
        private bool _isBigBossAppearComplete;                  //빅보스 나타남 종료신호

        /// <summary>
        /// Tutorial named by a -check_tutorialno line. A later -callfunc line with a fourth part
        /// check_tutorialno runs its function only if this tutorial is already recorded as
        /// completed.
        /// </summary>
        private TutorialNo _checkTutorialNo = TutorialNo.None;  //튜토리얼 체크
        private bool _isWaitTutorialResult = false;             //결과창까지 대기
        private bool _isRunTutorial = false;                    //튜토리얼 실행 중
        /// <summary>
        /// Incremented for each started run. A coroutine compares it with the id it took at start;
        /// if they differ, a newer script has replaced it, and it stops without the end-of-run
        /// cleanup so it cannot clear the newer run's state.
        /// </summary>
        private int _tutorialRunId = 0;
        private TutorialState _tutorialState = TutorialState.None; //튜토리얼 상태별
        private TutorialMoveState _tutorialMoveState = TutorialMoveState.None; //튜토리얼 상태별
        private bool _isShowMoveableMark = true;
        /// <summary>
        /// Tile that a move or finger hint points to. It stays -1 until SetMoveTarget or
        /// SetMoveTargetHealPotion sets it; ShowTutorialFinger, ShowSelectTileMark and
        /// ShowFingerToHealPotion read it, so one of those setters must run first.
        /// </summary>
        private int _tutorialTargetTile = -1;                   //튜토리얼에서 가르키는 타일1

        private CreatureActivatior _tutorialTargetCreature;          //튜토리얼에서 가르키는 아이
        private InGamePortrait _tutorialTargetPortrait;    //튜토리얼에서 가르킨는 인게임 하단창에 초상화
        private UISprite _tutorialTargetSprite;             //튜토리얼에서 가르킨는 인게임 하단창에 초상화 중 NGUI용 스프라이트
        private Vector3 _targetPortraitPos = Vector3.zero;  //가르킨는 인게임 하단창에 초상화 의 포지션

        /// <summary>
        /// Extra seconds to wait after the AfterUseSkill state is reached. AfterTutorialUseSkill
        /// supplies the value together with the state change.
        /// </summary>
        private float _skillRunWaitTime = 0f;
        private bool _isShowImage;

        private bool _isInitialize = false;

        private bool _isResponseMsg = false; //메시지 도착함
        private bool _isCompleteResponseItemEqup = false;   //응답 완료

        /// <summary>
        /// Raised by a script function to end the current script early. The coroutine breaks at the
        /// next -check_tutorialexit line, or stops at the end of the file. It then clears the flag
        /// and runs _runNextTutorial once.
        /// </summary>
        private bool _isExitTutorial = false;
        /// <summary>
        /// Name of the last script file started. RunTutorial refuses to start a file whose name
        /// equals it.
        /// </summary>
        private string _lastPlayTutorial = string.Empty;
        /// <summary>
        /// Tutorial chosen by CheckRunTutorial before it starts the shared continue-style scripts.
        /// ContinueTutorial reads it to decide which tab button to point at.
        /// </summary>
        private TutorialNo _continueTutorial = TutorialNo.None;

        /// <summary>
        /// View, parameters and callback used by the -waitfortargetviewopen tag. That tag waits
        /// until the view is the current one, calls the callback once with the parameters, and then
        /// clears all three.
        /// </summary>
        private ContentsViewBase _targetConetentsView; //튜토리얼 뷰
        private object[] _targetParameters;
        private CallbackWaitTargetViewOpen _callbackwaitTargetViewOpen;
        /// <summary>
        /// Real button that the proxy covers. OnClickOriginalButton forwards one click to it and
        /// then drops it. The position-only SetTutorialButton sets it to null so that no click is
        /// forwarded.
        /// </summary>
        private UIButton _originalButton;                   // NGUI에서 쓰던원래 버튼을 기억했다가 클릭이벤트를 발생시킴
        private Queue<string> _rankupTutorialQueue = new Queue<string>();

        private RegionSimpleInfo _tutorialRegion;

        /// <summary>
        /// Single pending callback shared by the list-wait coroutines. A newer SetArrowTo... list
        /// call replaces it before an older wait finishes. Whichever wait finishes first runs the
        /// stored callback and clears it, so the other wait finds nothing to run.
        /// </summary>
        private CallbackMakedSimpleinfo _Callback_MakedSimpleinfo;

        /// <summary>
        /// Set by SetArrowToItemInventory when the chosen item's plusLevel equals the maximum
        /// upgrade tier for its rarity. CheckReinforceValueSetArrowToItemInventory reads it to
        /// decide whether to switch scripts.
        /// </summary>
        private bool _isMaxReinforceItem_SetArrowToItemInventory;       //강화 Max여부

        //===================================================================================
        //초기화
        //===================================================================================
        public GameObject backCollider { get { return _backCollider; } }

        private TutorialNo _currentTutorialNo;
        public TutorialNo currentTutorialNo
        {
            get
            {
                return _currentTutorialNo;
            }
            set
            {
                _currentTutorialNo = value;
            }
        }

        public bool isOpenGambleDirection
        {
            get
            {
                return _isOpenGambleDirection;
            }
            set
            {
                _isOpenGambleDirection = value;
            }
        }

        public TutorialState tutorialState { get { return _tutorialState; } set { _tutorialState = value; } }
        public TutorialMoveState tutorialMoveState { get { return _tutorialMoveState; } set { _tutorialMoveState = value; } }
        public bool isWaitTutorialResult { get { return _isWaitTutorialResult; } set { _isWaitTutorialResult = value; } }
        public bool isRunTutorial { get { return _isRunTutorial; } }
        public bool isShowMoveableMark { get { return _isShowMoveableMark; } set { _isShowMoveableMark = value; } }
        public int tutorialTargetTile { get { return _tutorialTargetTile; } set { _tutorialTargetTile = value; } }
        public CreatureActivatior tutorialTargetCreature { get { return _tutorialTargetCreature; } set { _tutorialTargetCreature = value; } }
        public InGamePortrait tutorialTargetPortrait { get { return _tutorialTargetPortrait; } set { _tutorialTargetPortrait = value; } }
        /// <summary>
        /// Written only by ShowTutorialArrowToPortrait, which lifts it above the portrait sprite.
        /// </summary>
        public Vector3 targetPortraitPos { get { return _targetPortraitPos; } }
        public UISprite tutorialTargetSprite { get { return _tutorialTargetSprite; } set { _tutorialTargetSprite = value; } }
        public bool isShowImage { get { return _isShowImage; } set { _isShowImage = value; } }
        public TutorialArrowAlpha tutorialArrowAlpha { get { return _tutorialArrowAlpha; } }
        public TutorialFingerAnimation tutorialFingerAnimation { get { return _tutorialFingerAnimation; } }
        public bool isOpenDirection { get { return _isOpenDirection; } set { _isOpenDirection = value; } }
        /// <summary>
        /// A -waitforresponsemsg wait stays parked while this is true. SetWaitForResponseMsg raises
        /// it, and this setter is how other code releases the wait.
        /// </summary>
        public bool isResponseMsg { get { return _isResponseMsg; } set { _isResponseMsg = value; } }

        /// <summary>
        /// 빅보스 나타났는지 여부
        /// </summary>
        public bool isBigBossAppearComplete { get { return _isBigBossAppearComplete; } set { _isBigBossAppearComplete = value; } }

        /// <summary>
        /// 마지막 튜토리얼을 완료했는지 여부
        /// </summary>
        public bool isCompleteLastTutorial
        {
            get
            {
                // Read fresh from StorageScenario on every access. It is true once the
                // RevengeBigboss tutorial is recorded as completed.
                return StorageScenario.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss);
            }
        }

        //===================================================================================
        //승급 튜토리얼
        //===================================================================================
        public Queue<string> rankupTutorialQueue { get { return _rankupTutorialQueue; } }

        /// <summary>
        /// Empties every dispatch slot and the script lines and drops the UI references before the
        /// base singleton's destroy handling runs.
        /// </summary>
        private void OnDestroy()
        {
            if (_funcNoParamsDelegates != null)
            {
                for (int i = 0; i < _funcNoParamsDelegates.Length; i++)
                {
                    _funcNoParamsDelegates[i] = null;
                }
            }

            if (_funcParamsDelegates != null)
            {
                for (int i = 0; i < _funcParamsDelegates.Length; i++)
                {
                    _funcParamsDelegates[i] = null;
                }
            }
            if (_allLineTxt != null)
            {
                _allLineTxt.Clear();
            }
            _tutorialUI = null;
            _tutorialButton = null;
            _backCollider = null;
            _tutorialHelpText = null;
            _tutorialHelpTextLabel = null;
            _tutorialHelpTextBg = null;
            _focusUI = null;
            _tutorialTargetCreature = null;

            base.OnDestroy();
        }

        #region 초기화

        /// <summary>
        /// 초기화
        /// </summary>
        public void Initialize()
        {
            // Returns early only when both the flag is set and the UI object still exists. If the
            // UI object was destroyed, the prefab is created again and every reference is looked
            // up anew.
            if (_isInitialize && _tutorialUI != null)
                return;

            // The tables are allocated once. The Register calls below run on every rebuild and
            // overwrite the same slots, and within one pass a later registration for a slot
            // replaces an earlier one.
            if (_funcNoParamsDelegates == null)
            {
                _funcNoParamsDelegates = new funcNoParamsDelegate[(int)NoParamsFuncType.Count];
            }

            if (_funcParamsDelegates == null)
            {
                _funcParamsDelegates = new funcParamsDelegate[(int)ParamsFuncType.Count];
            }

            //공용
            RegisterCommonFunc();

            //게임내에서만 사용하는 함수
            RegisterInGameCallFuncs();

            //컨텐츠에서만 사용하는 함수
            RegisterContentsCallFuncs();

            // Instantiates the overlay under the object named "UI Root" and finds its parts by
            // child name. If a child is renamed, the lookups that follow throw before
            // _isInitialize is set, so the next call tries again.
            _tutorialUI = ResourceLoader.CreatePrefab("SystemPrefab/", "TutorialUI", GameObject.Find("UI Root").transform);
            var tutorialArrowTransform = _tutorialUI.transform.FindChild("Arrow");
            _tutorialArrow = tutorialArrowTransform.gameObject;
            _tutorialArrowAlpha = tutorialArrowTransform.GetComponent<TutorialArrowAlpha>();
            _tutorialArrowTweenPos = tutorialArrowTransform.GetComponent<TweenPosition>();
            _tutorialArrowLocalSize = tutorialArrowTransform.GetComponent<UISprite>().localSize;
            var tutorialArrowBGTransform = _tutorialUI.transform.FindChild("ArrowBack");
            _tutorialArrowBG = tutorialArrowBGTransform.gameObject;
            // Hands the arrow's alpha component the background object it controls along with the
            // arrow.
            _tutorialArrowAlpha.BG = _tutorialArrowBG;

            _tutorialFinger = _tutorialUI.transform.FindChild("Finger").gameObject;
            // The finger animation component is added at runtime rather than read from the prefab.
            _tutorialFingerAnimation = _tutorialFinger.AddComponent<TutorialFingerAnimation>();
            _tutorialFingerLocalSize = _tutorialFinger.GetComponent<UISprite>().localSize;

            _tutorialButton = _tutorialUI.transform.FindChild("Button").GetComponent<UIButton>();
            _backCollider = _tutorialUI.transform.FindChild("BackCollider").gameObject;
            _tutorialHelpText = _tutorialUI.transform.FindChild("TutorialHelpText").gameObject;
            _tutorialHelpTextLabel = _tutorialHelpText.transform.FindChild("01_HelpTextLabel").GetComponent<UILabel>();
            _tutorialHelpTextBg = _tutorialHelpText.transform.FindChild("02_HelpTextBg").GetComponent<UISprite>();
            _focusUI = _tutorialUI.transform.FindChild("FocusUI").gameObject;

            _isInitialize = true;
        }
        #endregion

        #region 튜토리얼 스크립트 파싱

        /// <summary>
        /// Loads the script lines with ReadLineTXT from "TutorialData" and starts the line runner.
        /// The guards run in order. A user who has passed the tutorials only gets files whose name
        /// contains TutorialCombatBigboss. The last file started is refused, as is any start while
        /// a script is running or a start whose number equals the current one. TutorialNo.None
        /// skips the number check, so several None scripts can follow each other.
        /// isEnableBackCollider decides whether touches outside the proxy button are blocked.
        /// </summary>
        public void RunTutorial(TutorialNo tutorialno, string fileName, bool isEnableBackCollider = true)
        {
            //듀토리얼을 완료해뒀다면 강제로 실행시키지 않는다.
            if (!fileName.Contains("TutorialCombatBigboss") && StorageUser.instance.isPassTutorial)
                return;

            //다른 컨텐츠에서 튜토리얼 실행시키면 강제로 스토리 튜토리얼을 중단시킨다.
            if (string.Equals(_lastPlayTutorial, fileName))
                return;

            //튜토리얼 중이었다면 실행하지 않는다.
            if (_isRunTutorial)
                return;

            //이미 실행되고있는 튜토리얼은 실행시키지 않는다.
            if (tutorialno != TutorialNo.None)
            {
                if (_currentTutorialNo == tutorialno)
                    return;
            }

            //반복전투중이었다면 강제로 중단시킨다.
            if (StorageUser.instance.IsRepetitionBattle)
            {
                var loop = (AutoLoopSystemPopup)PopupBase.GetPopup(PopupUINo.AutoLoopSystemPopup);
                if (loop.isOpen)
                {
                    loop.ClosePopup();
                }
            }

            // Stored before the coroutine starts, so CheckNCompleteTutorial and the duplicate
            // check above see this number while the script runs.
            _currentTutorialNo = tutorialno;

            // FirstPvP also marks the PvP tutorial state as RUNNING in StorageScenario.
            if (_currentTutorialNo == TutorialNo.FirstPvP)
            {
                StorageScenario.instance.pvpTutorialState = PVPTUTO_STATE.RUNNING;
            }

            Util.LOG.DebugInGame("RunTutorial() : TutorialNo = " + tutorialno + " , fileName = " + fileName);

            SetActiveBackCollider(isEnableBackCollider);

            // Both are reset because a new run replaces whatever script was loaded. An older
            // coroutine that is still running notices the replacement through _tutorialRunId.
            _curLineNum = -1;
            _allLineTxt = null;
            _allLineTxt = ReadLineTXT.LoadTxtForLines("TutorialData", fileName);

            _lastPlayTutorial = fileName;
            // StartCoroutine runs the coroutine at once up to its first yield, so _isRunTutorial
            // is already true when this returns, unless the script finished without waiting.
            // Because of this, later RunTutorial calls in the same CheckRunTutorial pass are
            // refused.
            StartCoroutine(RunTutorialSceneCoroutine());
        }

        /// <summary>
        /// Processes one line per loop turn. Instant actions run and the loop moves on within the
        /// same frame. Wait tags yield in 0.1 s steps until their condition holds; the big-boss
        /// wait checks every frame instead. The run ends at the end of the file, at a break tag,
        /// when _isRunTutorial is cleared, or when a newer run takes over.
        /// </summary>
        IEnumerator RunTutorialSceneCoroutine()
        {
            _isRunTutorial = true;
            int runId = ++_tutorialRunId;
            // One WaitForSeconds object is reused by every 0.1 s poll.
            var wfs0_1 = new WaitForSeconds(0.1f);

            while (_isRunTutorial && runId == _tutorialRunId)
            {
                // Reaching past the last line ends the run normally and falls through to the
                // cleanup below.
                _curLineNum++;
                if (_curLineNum >= _allLineTxt.Count)
                {
                    break;
                }

                // Blank and whitespace-only lines are skipped without any further checks.
                String trimLine = _allLineTxt[_curLineNum].Trim();
                if (!string.IsNullOrEmpty(trimLine))
                {
                    string upperLine = _allLineTxt[_curLineNum];
                    // Any line containing // anywhere, not only at its start, is skipped as a
                    // comment, dialog tag included.
                    if (upperLine.Contains(_comment))
                    {
                        continue;
                    }

                    // Tested on the original text so the dialog key keeps its case. After opening
                    // the dialog, the same line still passes through the tag chain below, so it
                    // should contain no other tag.
                    if (upperLine.Contains(_openDialogTag))
                    {
                        ParseOpenDialog(upperLine);
                    }

                    // From here on, tags and arguments are lowercased, so function names, string
                    // parameters and enum names all reach the parsers in lowercase.
                    string line = upperLine.ToLower().Trim();

                    Util.LOG.DebugUI(line);
                    // The else-if order decides which tag wins when a line contains several. The
                    // check tag is tested before -callfunc, so a -callfunc line must write its
                    // fourth part as check_tutorialno without the leading dash; otherwise the
                    // whole line is taken as a check line.
                    if (line.Contains(_checkTutorialNoTag))
                    {
                        ParseCheckTutorialNo(line);
                    }
                    else if (line.Contains(_callFuncTag))
                    {
                        ParseFunctionTag(line);
                    }
                    else if (line.Contains(_waitForSecTag))
                    {
                        // Waits in 0.1 s steps until the summed time reaches the value. For
                        // example, "-waitsec:1.5" yields about 15 times. A missing or unreadable
                        // number gives 0, and there is no wait.
                        float waitSec = ParseWaitSecTag(line);
                        float processTime = 0f;

                        while (processTime < waitSec)
                        {
                            yield return wfs0_1;
                            processTime += 0.1f;
                        }
                    }
                    else if (line.Contains(_waitForCloseDialogSecTag))
                    {
                        // Parks until the shared DialogPopup reports itself closed, for example
                        // one opened by an earlier -opendialog line.
                        while (MonoSingleton<DialogPopup>.instance.isOpen)
                        {
                            yield return wfs0_1;
                        }
                    }
                    else if (line.Contains(_waitForTutorialState))
                    {
                        // The part after ':' is matched with Contains against each lowercase
                        // TutorialState name from Move up to Count, and the first match wins. A
                        // line without ':' throws on splitStr[1]. An unknown name leaves None, so
                        // the wait then ends only when the state is None.
                        var splitStr = line.Trim().Split(':');
                        TutorialState targetState = TutorialState.None;

                        for (var state = TutorialState.Move; state < TutorialState.Count; ++state)
                        {
                            if (splitStr[1].Contains(state.ToString().ToLower()))
                            {
                                targetState = state;
                                break;
                            }
                        }

                        while (_tutorialState != targetState)
                        {
                            yield return wfs0_1;
                        }

                        // AfterUseSkill adds the delay stored by AfterTutorialUseSkill, so the
                        // skill gets that many more seconds before the next line runs.
                        if (targetState == TutorialState.AfterUseSkill)
                        {
                            yield return new WaitForSeconds(_skillRunWaitTime);
                        }
                    }
                    else if (line.Contains(_waitForTutorialMoveState))
                    {
                        // Matches the same way as the state wait, but over TutorialMoveState from
                        // FirstMove. Other code sets the value through the public
                        // tutorialMoveState property.
                        var splitStr = line.Trim().Split(':');
                        TutorialMoveState targetMoveState = TutorialMoveState.None;

                        for (var state = TutorialMoveState.FirstMove; state < TutorialMoveState.Count; ++state)
                        {
                            if (splitStr[1].Contains(state.ToString().ToLower()))
                            {
                                targetMoveState = state;
                                break;
                            }
                        }

                        while (_tutorialMoveState != targetMoveState)
                        {
                            yield return wfs0_1;
                        }
                    }
                    else if (line.Contains(_waitCombatResultTag))
                    {
                        // Raises the flag so other code can see that a result is awaited, then
                        // polls until combat reaches Result. Any result other than None ends the
                        // script here and skips its remaining lines. With None, the flag stays set
                        // and the script continues.
                        _isWaitTutorialResult = true;
                        while (GameHandler.data.combatState != CombatState.Result)
                        {
                            yield return wfs0_1;
                        }

                        if (GameHandler.data.resultState != ResultState.None)
                        {
                            isWaitTutorialResult = false;
                            break;
                        }
                    }
                    else if (line.Contains(_waitforclosetutorialbtn))
                    {
                        // Raises the flag itself and waits for a close path to lower it, normally
                        // a touch on the proxy button placed by an earlier SetArrowTo... line.
                        _isOpenTutorialButton = true;
                        while (_isOpenTutorialButton)
                        {
                            yield return wfs0_1;
                        }
                    }
                    else if (line.Contains(_waitforclosegambleTag))
                    {
                        // Waits while the gamble direction flag is up. SetGambleDirection raises
                        // it, and the public isOpenGambleDirection setter lowers it.
                        while (_isOpenGambleDirection)
                        {
                            yield return wfs0_1;
                        }
                    }
                    else if (line.Contains(_waitforcloseImage))
                    {
                        // ShowImagePrefab raises this flag, and the wait ends when the isShowImage
                        // setter lowers it.
                        while (_isShowImage)
                        {
                            yield return wfs0_1;
                        }
                    }
                    else if (line.Contains(_waitforcloseDirection))
                    {
                        // EnableOpenDirection raises this flag, and it is lowered through the
                        // isOpenDirection setter.
                        while (_isOpenDirection)
                        {
                            yield return wfs0_1;
                        }
                    }
                    else if (line.Contains(_waitforBossAppearTag))
                    {
                        // Polls the direction handler's boss-appear flag, not a field of this
                        // class.
                        while (!GameHandler.direction.isCompleteBossApeear)
                        {
                            yield return wfs0_1;
                        }
                    }
                    else if (line.Contains(_waitForResponseMsg))
                    {
                        // Passes at once unless SetWaitForResponseMsg ran earlier; otherwise it
                        // waits until isResponseMsg is set false.
                        while (_isResponseMsg)
                        {
                            yield return wfs0_1;
                        }
                    }
                    else if (line.Contains(_waitForTargetViewOpen))
                    {
                        // With no target view set, the view wait is skipped, but a stored callback
                        // still runs. The callback and fields are cleared afterwards so they fire
                        // only once.
                        if (_targetConetentsView != null)
                        {
                            while (_targetConetentsView != ContentsViewBase.currentView)
                            {
                                yield return wfs0_1;
                            }
                        }

                        if (_callbackwaitTargetViewOpen != null)
                        {
                            _callbackwaitTargetViewOpen(_targetParameters);
                            _callbackwaitTargetViewOpen = null;
                        }
                        _targetConetentsView = null;
                        _targetParameters = null;
                    }
                    else if (line.Contains(_waitForBigBossApeear))
                    {
                        // Clears the flag first, so only a signal that arrives after this line
                        // ends the wait. Polling here is every frame, not every 0.1 s.
                        _isBigBossAppearComplete = false;

                        while (!_isBigBossAppearComplete)
                        {
                            yield return null;
                        }
                    }
                    else if (line.Contains(_checkExitTutorial) && _isExitTutorial)
                    {
                        // Breaks only when a function has requested an exit. Otherwise the
                        // exit-check line is ignored and the script goes on.
                        break;
                    }
                }
            }

            // A replaced run leaves here without cleanup, so it cannot clear the newer run's
            // flags, number or help text.
            if (runId != _tutorialRunId)
                yield break;

            // Cleared before _runNextTutorial runs, because RunTutorial refuses while a script is
            // running or while the requested number equals the current one.
            _isRunTutorial = false;
            _currentTutorialNo = TutorialNo.None;

            if (_tutorialHelpText.activeSelf)
            {
                _tutorialHelpText.SetActive(false);
            }

            // The follow-up runs once and is then cleared. Its RunTutorial call still passes
            // through all the usual guards, including the same-file check.
            if (_isExitTutorial)
            {
                _isExitTutorial = false;

                if (_runNextTutorial != null)
                {
                    _runNextTutorial();
                    _runNextTutorial = null;
                }
            }
        }

        /// <summary>
        /// Loads and opens the dialog named after the first ':', for example "-opendialog:Key"
        /// loads "Key". Text after a second ':' is dropped, and a line without ':' does nothing.
        /// </summary>
        void ParseOpenDialog(string line)
        {
            var strTrim = line.Trim();
            var strSplit = strTrim.Split(':');
            if (strSplit.Length > 1)
            {
                MonoSingleton<DialogPopup>.instance.LoadDialog(strSplit[1].Trim());
                MonoSingleton<DialogPopup>.instance.OpenDialogBox();
            }
        }

        /// <summary>
        /// Returns the number after the first ':', or 0 when it is absent or not a valid float.
        /// </summary>
        float ParseWaitSecTag(string line)
        {
            var strTrim = line.Trim();
            var strSplit = strTrim.Split(':');
            float waitSec = 0f;
            if (strSplit.Length > 1)
            {
                float.TryParse(strSplit[1], out waitSec);
            }
            return waitSec;
        }

        /// <summary>
        /// Reads "-check_tutorialno:tutorialno_&lt;name&gt;" into _checkTutorialNo. The value goes
        /// through GetParameterValue, so its prefix must select the tutorialno branch and the name
        /// must equal a lowercase enum name exactly. Otherwise the value is null and the cast
        /// throws. A line without ':' leaves the previous value in place.
        /// </summary>
        void ParseCheckTutorialNo(string line)
        {
            var strTrim = line.Trim();
            var parameter = strTrim.Split(':');
            if (parameter.Length == 1)
                return;

            var paramValue = parameter[1].Trim().Split('_');
            _checkTutorialNo = (TutorialNo)GetParameterValue(paramValue);
        }

        /// <summary>
        /// Splits the lowercased line on ':' and dispatches by part count. "-callfunc:name" runs
        /// no-parameter functions, "-callfunc:name:params" runs a parameter function, and
        /// "-callfunc:name:params:check_tutorialno" runs it only when the checked tutorial is
        /// complete. Two parts, or five or more, go to the no-parameter path with the second part.
        /// </summary>
        void ParseFunctionTag(string line)
        {
            var functionString = line.Split(':');
            if (functionString.Length < 2)
            {
                return;
            }

            if (functionString.Length == 3)     // 2개
            {
                SubParseParamFunc(functionString[1].Trim(), functionString[2].Trim());
            }
            else if (functionString.Length == 4)    // 3개
            {
                SubParseParamFunc(functionString[1].Trim(), functionString[2].Trim(), functionString[3].Trim());
            }
            else
            {
                SubParseNoParamFunc(functionString[1]);
            }
        }

        /// <summary>
        /// Runs every registered function whose lowercase enum name occurs inside funcName, in enum
        /// order starting from CloseTutorialHelpText. A name that contains another registered name
        /// therefore triggers both. The surrounding spaces left on funcName do not matter for
        /// Contains.
        /// </summary>
        void SubParseNoParamFunc(string funcName)
        {
            for (NoParamsFuncType funcType = NoParamsFuncType.CloseTutorialHelpText; funcType < NoParamsFuncType.Count; funcType++)
            {
                if (funcName.Contains(funcType.ToString().ToLower()))
                {
                    _funcNoParamsDelegates[(int)funcType]();
                }
            }
        }

        /// <summary>
        /// Matches the function name exactly against lowercase ParamsFuncType names, then builds
        /// the argument array from comma-separated type_value items. For example, "float_38"
        /// becomes 38f and "bool_true" becomes true. Each value is cut at its first '_', so a
        /// string value cannot contain one, and commas always start a new argument. A checkText
        /// runs the function only when it contains check_tutorialno and _checkTutorialNo is
        /// completed; any other checkText skips the call.
        /// </summary>
        void SubParseParamFunc(string funcName, string paramterText, string checkText = null)
        {
            var parameterStr = paramterText.Trim().Split(',');
            for (ParamsFuncType funcType = ParamsFuncType.ChargingEnergy; funcType < ParamsFuncType.Count; funcType++)
            {
                if (funcName.Equals(funcType.ToString().ToLower()))
                {
                    object[] parameterArray = new object[parameterStr.Length];
                    for (int i = 0; i < parameterStr.Length; i++)
                    {
                        var paramValue = parameterStr[i].Trim().Split('_');
                        parameterArray[i] = GetParameterValue(paramValue);
                    }

                    // With no condition part, the function is called unconditionally.
                    if (checkText == null)
                    {
                        _funcParamsDelegates[(int)funcType](parameterArray);
                    }
                    else
                    {
                        if (checkText.Contains("check_tutorialno"))
                        {
                            if (StorageScenario.instance.IsCompletedTutorial(_checkTutorialNo))
                            {
                                _funcParamsDelegates[(int)funcType](parameterArray);
                            }
                        }
                    }
                }
            }
        }

        Type GetParameterType(string[] strValues)
        {
            Type parameterType = typeof(int);
            if (strValues[0].Equals("int"))
            {
                parameterType = typeof(int);
            }
            else if (strValues[0].Equals("float"))
            {
                parameterType = typeof(float);
            }
            return parameterType;
        }

        /// <summary>
        /// Decodes one split item, where strValues[0] is the type and strValues[1] is the value.
        /// Types are tested with Contains in the order written. Enums match the first member, in
        /// enum order, whose lowercase name occurs in the value; tutorialno instead needs an exact
        /// match. An unmatched enum name or an unknown type returns null. An item with no '_'
        /// throws on strValues[1].
        /// </summary>
        object GetParameterValue(string[] strValues)
        {
            object value = null;
            if (strValues[0].Contains("int"))
            {
                // Convert.ToInt32 throws on text that is not a whole number, so a bad int value
                // stops the whole script line.
                value = Convert.ToInt32(strValues[1]);
            }
            else if (strValues[0].Contains("float"))
            {
                // A float that fails to parse becomes 0 silently. Callers unbox with exact casts,
                // so a value read as (float) must be written as float_... in the script; a boxed
                // int does not unbox to float.
                float f_value = 0f;
                float.TryParse(strValues[1], out f_value);
                value = f_value;
            }
            else if (strValues[0].Contains("string"))
            {
                value = strValues[1];
            }
            else if (strValues[0].Contains("bool"))
            {
                // Convert.ToBoolean accepts "true" or "false" in any case and throws on other
                // text.
                value = Convert.ToBoolean(strValues[1]);
            }
            else if (strValues[0].Contains(_tutorialStateTypeTag))
            {
                for (TutorialState i = TutorialState.Move; i < TutorialState.Count; ++i)
                {
                    if (strValues[1].Contains(i.ToString().ToLower()))
                    {
                        value = i;
                        break;
                    }
                }
            }
            else if (strValues[0].Contains(_animTextTypeTag))
            {
                for (AnimTextType i = AnimTextType.StartGame; i < AnimTextType.Count; ++i)
                {
                    if (strValues[1].Contains(i.ToString().ToLower()))
                    {
                        value = i;
                        break;
                    }
                }
            }
            else if (strValues[0].Contains(_combatStateTypeTag))
            {
                for (CombatState i = CombatState.None; i < CombatState.Count; ++i)
                {
                    if (strValues[1].Contains(i.ToString().ToLower()))
                    {
                        value = i;
                        break;
                    }
                }
            }
            else if (strValues[0].Contains(_scenarioEnumTag))
            {
                for (ScenarioNo i = (ScenarioNo)0; i < ScenarioNo.Count; ++i)
                {
                    if (strValues[1].Contains(i.ToString().ToLower()))
                    {
                        value = i;
                        break;
                    }
                }
            }
            else if (strValues[0].Contains(_tutorialNoEnumTag))
            {
                for (TutorialNo i = TutorialNo.CombatBigboss; i < TutorialNo.Count; ++i)
                {
                    if (strValues[1].Equals(i.ToString().ToLower()))
                    {
                        value = i;
                        break;
                    }
                }
            }
            else if (strValues[0].Contains(_animTextTypeEnum))
            {
                for (AnimTextType i = AnimTextType.StartGame; i < AnimTextType.Count; ++i)
                {
                    if (strValues[1].Contains(i.ToString().ToLower()))
                    {
                        value = i;
                        break;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// 전투 씬에서 실행해야하는 튜토리얼이 있는지 확인
        /// 여기서 말하는 튜토리얼은 컨텐츠 오픈 튜토리얼일뿐 아직 진행하지 않은
        /// 튜토리얼이 남아있다면 true를 리턴
        /// </summary>
        /// <param name="tutorialUINo"></param>
        /// <returns></returns>
        public bool IsHaveTutorial(TutorialUINo tutorialUINo)
        {
            // Only reports whether the given UI still has an uncompleted tutorial from its fixed
            // list; it starts nothing. FriendListViewer asks the dungeon table for the current
            // dungeon's tutorial number, and None there means false. UI numbers without a case
            // also return false.
            switch (tutorialUINo)
            {
                case TutorialUINo.MainUIView:
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstContents))
                    {
                        return true;
                    }
                    break;
                case TutorialUINo.CreatureContentsView:
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCpGamble))
                    {
                        return true;
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstGemGamble))
                    {
                        return true;
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCreatureDeck))
                    {
                        return true;
                    }
                    break;
                case TutorialUINo.RegionListViewer:

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCpGamble))
                    {
                        return true;
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstGemGamble))
                    {
                        return true;
                    }
                    break;
                case TutorialUINo.ShopMainView:
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCpGamble))
                    {
                        return true;
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstGemGamble))
                    {
                        return true;
                    }

                    // ShopMainView also counts the item tutorial, but only once the user's rank
                    // reaches the rank the table gives for starting the item gacha tutorial.
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.ItemTutorial) &&
                        StorageUser.instance.rank >= TableUserRank.instance.GetRankByStartTutorial(GameTutorial.TutorialItemGachaBegin))
                    {
                        return true;
                    }
                    break;
                case TutorialUINo.FriendListViewer:
                    TutorialNo tutorialNo = TableDungeon.GetGameTutorialNo(StorageDungeon.instance.currentDungeonNo);
                    if (tutorialNo != TutorialNo.None)
                    {
                        var completeTutorial = StorageScenario.instance.IsCompletedTutorial(tutorialNo);
                        if (!completeTutorial)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
            }

            return false;
        }

        /// <summary>
        /// 컨텐츠에 해당하는 튜토리얼이 있는지?
        /// </summary>
        public bool CheckRunTutorial(ViewNo conetentsViewNo)
        {
            // Walks a priority list for the view and starts the first matching script. It returns
            // true when it started one or deliberately left a running one alone. Some branches
            // start a script without returning, so later branches are still tested, but their
            // RunTutorial calls are normally refused because the first script is already running.
            // It returns false when nothing matched or when only such non-returning branches
            // fired.
            switch (conetentsViewNo)
            {
                case ViewNo.MainUIView:
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstContents))
                    {
                        RunTutorial(TutorialNo.FirstContents, "TutorialContentsBegin", true);
                        return true;
                    }

                    //3,4,5 튜토리얼 Continue 형태로 시작한다
                    int continueTutorial = -1;
                    // The first uncompleted one of the TutorialNo values 3, 4 and 5, in that
                    // order, is resumed through the shared TutorialContinue script.
                    // ContinueTutorial then reads _continueTutorial to point at the right tab.
                    for (int i = 3; i <= 5; ++i)
                    {
                        if (!StorageScenario.instance.IsCompletedTutorial((TutorialNo)i))
                        {
                            continueTutorial = i;
                            break;
                        }
                    }

                    if (continueTutorial != -1)
                    {
                        _continueTutorial = (TutorialNo)continueTutorial;
                        RunTutorial(TutorialNo.None, "TutorialContinue", true);
                        return true;
                    }

                    //이쪽에서 실행해주는 이유는 Continue 시 강제로 컨텐츠 오픈 
                    //100 : 튜토리얼은 바일 기사님 레벨업 튜토리얼 개시 전에.
                    //비전 완료, 덱 구성 튜토리얼 완료, 첫 바일 기사님 레벨업 실시 완료
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstEnterDungeon) &&
                        StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCreatureDeck))
                    {
                        // Returns true without starting anything while a script is already
                        // running, so the caller treats the view as handled.
                        if (isRunTutorial)
                            return true;

                        RunTutorial(TutorialNo.FirstEnterDungeon, "TutorialFirstEnterDungeon", true);
                        return true;
                    }

                    //비전 튜토리얼, 던젼 Continue 튜토리얼 (비전 튜토리얼이 안끝났다면?)
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.CombatShowElemental))
                    {
                        RunTutorial(TutorialNo.None, "TutorialDungeonContinue01", true);
                        return true;
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureLevelUp) &&
                        StorageScenario.instance.IsCompletedTutorial(TutorialNo.CombatShowElemental))
                    {
                        RunTutorial(TutorialNo.None, "TutorialContentsCreatureLevelUp01", true);
                        return true;
                    }

                    //바일 기사 레벨업만 안했다면 Straight 진행
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureEvolve) &&
                        StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureLevelUp))
                    {
                        _continueTutorial = TutorialNo.CreatureEvolve;
                        RunTutorial(TutorialNo.None, "TutorialContinue", true);
                        return true;
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureReinforce) &&
                        StorageScenario.instance.IsCompletedTutorial(TutorialNo.CombatUseSkill))
                    {
                        bool isCompleteReinforceTutorial = false;
                        bool isCompleteSkillLevelUpTutorial = false;
                        // Infers progress from the inventory. Any creature with plusLevel 1 or
                        // more counts as reinforced, and any with skillLevel above 1 counts as
                        // skill-levelled. For example, one creature at plusLevel 1 and skillLevel
                        // 1 selects the Exception01 script with CreatureSkillLevelUp as the
                        // continue target; no reinforced creature selects the regular reinforce
                        // script.
                        foreach (CreatureData createData in StorageUser.instance.invenCreatures.Values)
                        {
                            if (1 <= createData.plusLevel)
                                isCompleteReinforceTutorial = true;

                            if (1 < createData.skillLevel)
                                isCompleteSkillLevelUpTutorial = true;
                        }

                        //스킬 레벨업을 했는데 강화를 하지 않았다면
                        if (isCompleteReinforceTutorial && isCompleteSkillLevelUpTutorial)
                        {
                            // When both steps are already done, an exception script runs under
                            // TutorialNo.None, so no tutorial number is tracked for it.
                            RunTutorial(TutorialNo.None, "TutorialReinforceAndSkillUpException", true);
                        }
                        else if (isCompleteReinforceTutorial && !isCompleteSkillLevelUpTutorial)
                        {
                            _continueTutorial = TutorialNo.CreatureSkillLevelUp;
                            RunTutorial(TutorialNo.None, "TutorialReinforceAndSkillUpException01", true);
                        }
                        else
                        {
                            RunTutorial(TutorialNo.CreatureReinforce, "TutorialContentsCreatureReinforce", true);
                        }
                        return true;
                    }

                    //바일 기사 강화만 안끝냈을 경우 Straight
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureSkillLevelUp) &&
                        StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureReinforce))
                    {
                        bool isCompleteSkillLevelUpTutorial = false;
                        // A skill level above 1 on any creature means the skill step was already
                        // done, so the ...02 script runs directly instead of the continue route.
                        foreach (CreatureData createData in StorageUser.instance.invenCreatures.Values)
                        {
                            if (1 < createData.skillLevel)
                                isCompleteSkillLevelUpTutorial = true;
                        }

                        //스킬 레벨업을 안했다면
                        if (!isCompleteSkillLevelUpTutorial)
                        {
                            _continueTutorial = TutorialNo.CreatureSkillLevelUp;
                            RunTutorial(TutorialNo.None, "TutorialContinue", true);
                        }
                        else
                        {
                            RunTutorial(TutorialNo.CreatureSkillLevelUp, "TutorialContentsSkillLevelUp02", true);
                        }
                        return true;
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureMix) &&
                        StorageScenario.instance.IsCompletedTutorial(TutorialNo.CombatAuto))
                    {
                        RunTutorial(TutorialNo.CreatureMix, "TutorialContentsCreatureMix", true);
                        return true;
                    }

                    // The item gacha start script runs only once the rank is high enough. After
                    // ItemTutorial is complete, the equip start script is tested instead.
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.ItemTutorial))
                    {
                        if (StorageUser.instance.rank >= TableUserRank.instance.GetRankByStartTutorial(GameTutorial.TutorialItemGachaBegin))
                        {
                            RunTutorial(TutorialNo.ItemGachaBegin, "TutorialItemGachaBegin", true);
                            return true;
                        }
                    }
                    else
                    {
                        if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.ItemEquipTutorial) &&
                            StorageScenario.instance.IsCompletedTutorial(TutorialNo.ItemTutorial) &&
                            StorageUser.instance.rank >= TableUserRank.instance.GetRankByStartTutorial(GameTutorial.TutorialItemGachaBegin))  //아이템뽑기 튜토리얼 완료한 상태만
                        {
                            RunTutorial(TutorialNo.ItemEquipBegin, "TutorialItemEquipBegin", true);
                            return true;
                        }
                    }

                    //유적 오픈
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.RuinsOpen) && StorageUser.instance.contentsOnOff._isOpen_Ruins)
                    {
                        // Meeting the ruins threshold in either table is enough. This branch and
                        // the next three do not return, so once a ruins script has started, the
                        // later RunTutorial calls are refused while it runs.
                        if (StorageUser.instance.rank >= TableInitData.GetOpenRuinsRank(1) ||
                            StorageUser.instance.rank >= TableUserRank.instance.GetRankByStartTutorial(GameTutorial.TutorialFirstRuins))
                        {
                            RunTutorial(TutorialNo.RuinsOpen, "TutorialFirstRuins", true);
                        }
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.ItemReinforceTutorial) && StorageScenario.instance.IsCompletedTutorial(TutorialNo.RuinsOpen))
                    {
                        RunTutorial(TutorialNo.ItemReinforceTutorial, "TutorialItemReinforceBegin", true);
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.TowerOpen) && StorageUser.instance.contentsOnOff._isOpen_Challenge_tower && StorageUser.instance.rank >= TableInitData.GetOpenChallengeTowerRank(1))
                    {
                        RunTutorial(TutorialNo.TowerOpen, "TutorialFirstChTower", true);
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.AdventOpen) && StorageUser.instance.contentsOnOff._isOpen_Challenge_arena && StorageUser.instance.rank >= TableInitData.GetOpenAdventRank(1))
                    {
                        RunTutorial(TutorialNo.AdventOpen, "TutorialFirstAdvent", true);
                    }

                    // The PvP branches return true whenever their condition holds, even when a
                    // script started above caused this RunTutorial call to be refused.
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstPvP) && StorageUser.instance.rank >= TableInitData.GetOpenPvpRank(1))
                    {
                        RunTutorial(TutorialNo.FirstPvP, "TutorialFirstPvP", true);
                        return true;
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstPvPEnd) &&
                        StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstPvP))
                    {
                        RunTutorial(TutorialNo.FirstPvPEnd, "TutorialFirstPvPEnd", true);
                        return true;
                    }

                    //혈투장 오픈
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.ArenaOpen) && StorageUser.instance.contentsOnOff._isOpen_Challenge_arena && StorageUser.instance.rank >= TableInitData.GetOpenChallengeArenaRank(1))
                    {
                        RunTutorial(TutorialNo.ArenaOpen, "TutorialFirstChArena", true);
                        return true;
                    }

                    break;
                // For the creature view, the gamble, deck and first-dungeon steps are taken
                // strictly in order. Only when FirstEnterDungeon is done does the else branch test
                // the levelling, evolve, skill and equip steps.
                case ViewNo.Creature:
                    //캐릭터 컨텐츠 열었을 때 튜토리얼 (캐릭터, 덱구성, 게임시작 여부에 따라서 튜토리얼이 진행안될수 있으니 검색해봐야 함)
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCpGamble))
                    {
                        RunTutorial(TutorialNo.FirstCpGamble, "TutorialFirstGambleByCreature", true);
                        return true;
                    }
                    else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstGemGamble))
                    {
                        RunTutorial(TutorialNo.FirstGemGamble, "TutorialFirstGambleByCreature", true);
                        return true;
                    }
                    else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCreatureDeck))
                    {
                        RunTutorial(TutorialNo.FirstCreatureDeck, "TutorialFirstCreatureDeck", true);
                        return true;
                    }
                    else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstEnterDungeon))
                    {
                        if (StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCreatureDeck))
                        {
                            if (isRunTutorial)
                                return true;

                            RunTutorial(TutorialNo.FirstEnterDungeon, "TutorialFirstEnterDungeon02", true);
                            return true;
                        }
                    }
                    else
                    {
                        if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureLevelUp) &&
                                StorageScenario.instance.IsCompletedTutorial(TutorialNo.CombatShowElemental))
                        {
                            RunTutorial(TutorialNo.CreatureLevelUp, "TutorialContentsCreatureLevelUp02", true);
                            return true;
                        }
                        else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureEvolve) &&
                                    StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureLevelUp))
                        {
                            RunTutorial(TutorialNo.CreatureEvolve, "TutorialContentsCreatureEvolution", true);
                            return true;
                        }

                        if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureSkillLevelUp) &&
                            StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureReinforce))
                        {
                            bool isCompleteSkillLevelUpTutorial = false;
                            // Same inventory test as in the main view. A skill level above 1
                            // anywhere selects the ...02 script under TutorialNo.None instead of
                            // the numbered skill tutorial.
                            foreach (CreatureData createData in StorageUser.instance.invenCreatures.Values)
                            {
                                if (1 < createData.skillLevel)
                                    isCompleteSkillLevelUpTutorial = true;
                            }

                            //스킬 레벨업을 안했다면
                            if (!isCompleteSkillLevelUpTutorial)
                            {
                                RunTutorial(TutorialNo.CreatureSkillLevelUp, "TutorialContentsSkillLevelUp", true);
                            }
                            else
                            {
                                RunTutorial(TutorialNo.None, "TutorialContentsSkillLevelUp02", true);
                            }
                            return true;
                        }

                        if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.ItemEquipTutorial) &&
                            StorageScenario.instance.IsCompletedTutorial(TutorialNo.ItemTutorial) &&
                            StorageUser.instance.rank >= TableUserRank.instance.GetRankByStartTutorial(GameTutorial.TutorialItemGachaBegin))  //아이템뽑기 튜토리얼 완료한 상태만
                        {
                            RunTutorial(TutorialNo.ItemEquipTutorial, "TutorialItemEquip", true);
                            return true;
                        }
                    }

                    //유적 오픈
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.RuinsOpen) && StorageUser.instance.contentsOnOff._isOpen_Ruins)
                    {
                        if (StorageUser.instance.rank >= TableInitData.GetOpenRuinsRank(1) ||
                            StorageUser.instance.rank >= TableUserRank.instance.GetRankByStartTutorial(GameTutorial.TutorialFirstRuins))
                        {
                            RunTutorial(TutorialNo.RuinsOpen, "TutorialFirstRuins01", true);
                        }
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.ItemReinforceTutorial) && StorageScenario.instance.IsCompletedTutorial(TutorialNo.RuinsOpen))
                    {
                        RunTutorial(TutorialNo.ItemReinforceTutorial, "TutorialItemReinforce", true);
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.TowerOpen) && StorageUser.instance.contentsOnOff._isOpen_Challenge_tower && StorageUser.instance.rank >= TableInitData.GetOpenChallengeTowerRank(1))
                    {
                        RunTutorial(TutorialNo.TowerOpen, "TutorialFirstChTower01", true);
                    }

                    break;
                // World map and supporter list share one chain. The gamble, ruins and
                // item-reinforce steps form an else-if chain that returns true, while the tower
                // and advent steps start without returning.
                case ViewNo.WorldMapView:
                case ViewNo.SupporterSelectListViewer:
                    //이 둘 중 하나의 컨텐츠가 열릴 경우 튜토리얼 (이 시기에 친구소환과 던젼 자동진행 튜토리얼)
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCpGamble))
                    {
                        RunTutorial(TutorialNo.FirstCpGamble, "TutorialFirstGambleByDungeon", true);
                        return true;
                    }
                    else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstGemGamble))
                    {
                        RunTutorial(TutorialNo.FirstGemGamble, "TutorialFirstGambleByDungeon", true);
                        return true;
                    }
                    else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.RuinsOpen) && StorageUser.instance.rank >= TableUserRank.instance.GetRankByStartTutorial(GameTutorial.TutorialFirstRuins))
                    {
                        RunTutorial(TutorialNo.RuinsOpen, "TutorialFirstRuins01", true);
                        return true;
                    }
                    else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.ItemReinforceTutorial) && StorageScenario.instance.IsCompletedTutorial(TutorialNo.RuinsOpen))
                    {
                        RunTutorial(TutorialNo.ItemReinforceTutorial, "TutorialItemReinforce", true);
                        return true;
                    }
                    else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.TowerOpen) && StorageUser.instance.contentsOnOff._isOpen_Challenge_tower && StorageUser.instance.rank >= TableInitData.GetOpenChallengeTowerRank(1))
                    {
                        RunTutorial(TutorialNo.TowerOpen, "TutorialFirstChTower01", true);
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.AdventOpen) && StorageUser.instance.contentsOnOff._isOpen_Challenge_arena && StorageUser.instance.rank >= TableInitData.GetOpenAdventRank(1))
                    {
                        RunTutorial(TutorialNo.AdventOpen, "TutorialFirstAdvent01", true);
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstPvP) && StorageUser.instance.rank >= TableInitData.GetOpenPvpRank(1))
                    {
                        RunTutorial(TutorialNo.FirstPvP, "TutorialFirstPvP", true);
                        return true;
                    }

                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstPvPEnd) &&
                        StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstPvP))
                    {
                        RunTutorial(TutorialNo.FirstPvPEnd, "TutorialFirstPvPEnd", true);
                        return true;
                    }

                    //혈투장 오픈
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.ArenaOpen) && StorageUser.instance.contentsOnOff._isOpen_Challenge_arena && StorageUser.instance.rank >= TableInitData.GetOpenChallengeArenaRank(1))
                    {
                        RunTutorial(TutorialNo.ArenaOpen, "TutorialFirstChArena01", true);
                        return true;
                    }

                    break;
                // In the shop item view, the two gamble steps come in order, then the item gacha
                // once the rank allows it.
                case ViewNo.ShopItemView:
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstCpGamble))
                    {
                        RunTutorial(TutorialNo.FirstCpGamble, "TutorialFirstGambleCp", true);
                        return true;
                    }
                    else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstGemGamble))
                    {
                        RunTutorial(TutorialNo.FirstGemGamble, "TutorialFirstGambleGem", true);
                        return true;
                    }
                    else if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.ItemTutorial) &&
                        StorageUser.instance.rank >= TableUserRank.instance.GetRankByStartTutorial(GameTutorial.TutorialItemGachaBegin))
                    {
                        RunTutorial(TutorialNo.ItemTutorial, "TutorialItemGacha", true);
                        return true;
                    }

                    break;
                // Starts the tower script when it applies but still returns false, since this case
                // only breaks.
                case ViewNo.ChallengeTowerListView:
                    //챌린지 타워 튜토리얼(타워가 열린 뒤 처음 챌린지 타워를 진입했을때 진행)
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.TowerOpen) && StorageUser.instance.contentsOnOff._isOpen_Challenge_tower && StorageUser.instance.rank >= TableInitData.GetOpenChallengeTowerRank(1))
                    {
                        RunTutorial(TutorialNo.TowerOpen, "TutorialFirstChTower01", true);
                    }
                    break;
                case ViewNo.PVP:
                    if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstPvPEnd) &&
                        StorageScenario.instance.IsCompletedTutorial(TutorialNo.FirstPvP))
                    {
                        RunTutorial(TutorialNo.FirstPvPEnd, "TutorialFirstPvPEnd", true);
                        return true;
                    }
                    break;
            }
            return false;
        }
        #endregion

        #region 튜토리얼 함수
        /// <summary>
        /// Hides the arrow and moves the state to AfterUseSkill with the given delay. A script
        /// waiting for that state then waits the extra seconds before its next line.
        /// </summary>
        public void AfterTutorialUseSkill(float waitTime)
        {
            HideTutorialArrow();
            _skillRunWaitTime = waitTime;
            _tutorialState = TutorialState.AfterUseSkill;
        }

        /// <summary>
        /// Puts both state fields back to None, which also releases any state wait whose target
        /// resolved to None.
        /// </summary>
        public void ReseTutorialState()
        {
            _tutorialState = TutorialState.None;
            _tutorialMoveState = TutorialMoveState.None;
        }

        #region 화살표, 손가락 기능
        //표시-------------------------------------------------------------------------
        /// <summary>
        /// 표시 하지않고 방향도 숨김
        /// </summary>
        public void HideDirect()
        {
            _tutorialArrowAlpha.HideDirect();
            _tutorialArrowBG.SetActive(false);
        }


        /// <summary>
        /// 화살표 위치 표시
        /// </summary>
        public void ShowTutorialArrow(Vector3 arrowPos, float gapX, float gapY, bool isShowDirect = true)
        {
            // The background stays at arrowPos while the arrow is offset by the gaps and bobs 5
            // units upward. For example, arrowPos (100, 200) with gaps (0, 10) puts the background
            // at (100, 200) and tweens the arrow between y 210 and 215. isShowDirect goes to the
            // arrow and also sets whether the background is visible.
            _tutorialArrowBG.transform.localPosition = arrowPos;
            arrowPos.x += gapX;
            arrowPos.y += gapY;
            _tutorialArrowAlpha.transform.localPosition = arrowPos;
            var toPos = arrowPos;
            _tutorialArrowTweenPos.from = toPos;
            toPos.y += 5f;
            _tutorialArrowTweenPos.to = toPos;

            _tutorialArrowAlpha.ShowArrow(isShowDirect);
            _tutorialArrowBG.SetActive(isShowDirect);
        }

        /// <summary>
        /// Sets the arrow's local rotation from Euler angles. ResetArrowRotation passes zero to
        /// undo a script's ArrowChangeRotation.
        /// </summary>
        public void TutorialArrowRotation(Vector3 arrowRot)
        {
            _tutorialArrow.transform.localRotation = Quaternion.Euler(new Vector3(arrowRot.x, arrowRot.y, arrowRot.z));
        }

        /// <summary>
        /// Repositions the arrow the same way as ShowTutorialArrow, but with a vertical gap only
        /// and without changing what is visible.
        /// </summary>
        public void MoveTutorialArrow(Vector3 arrowPos, float gapY)
        {
            //방향이 밑에 있는 판넬의 시작위치, 화살표의 위치는 방향보다 위에 약간 떠있다. 방오 방향이 안뜨는 문제 수정
            _tutorialArrowBG.transform.localPosition = arrowPos;
            arrowPos.y += gapY;
            _tutorialArrowAlpha.transform.localPosition = arrowPos;
            var toPos = arrowPos;
            _tutorialArrowTweenPos.from = toPos;
            toPos.y += 5f;
           _tutorialArrowTweenPos.to = toPos;
        }
        /// <summary>
        /// Points at a blue-team creature's skill portrait and records it as the tutorial target.
        /// The arrow goes half the sprite height plus 10 above the portrait centre, then 5 more
        /// from ShowTutorialArrow. For example, an 80-high sprite at y -300 gives -250 before the
        /// gap. Without a UISprite a flat 50 is added. formation indexes blueTeamCreatures
        /// directly, and the finger is hidden first.
        /// </summary>
        public void ShowTutorialArrowToPortrait(int formation, bool isShowDirect)
        {
            _tutorialFinger.SetActive(false);

            _tutorialTargetPortrait = GameHandler.data.blueTeamCreatures[formation].GetCreatureskill().portrait;
            _tutorialTargetSprite = _tutorialTargetPortrait.GetComponent<UISprite>();
            _targetPortraitPos = _tutorialTargetPortrait.transform.localPosition;
            var uiSprite = _tutorialTargetPortrait.GetComponent<UISprite>();
            if (uiSprite != null)
            {
                var localSize = uiSprite.localSize;
                _targetPortraitPos.y += localSize.y * 0.5f;
                _targetPortraitPos.y += 10;  //화살표 크기에 따라 살짝 위로 올려줌
            }
            else
            {
                _targetPortraitPos.y += 50;
            }

            ShowTutorialArrow(_targetPortraitPos, 0f, 5f, isShowDirect);
        }

        //하이드-------------------------------------------------------------------------
        /// <summary>
        /// 방향 숨김
        /// </summary>
        public void HideTutorialArrow()
        {
            _tutorialArrowAlpha.HideArrow();
        }

	    /// <summary>
	    /// Returns false before Initialize has created the arrow, instead of touching a missing
	    /// object.
	    /// </summary>
	    public bool IsOpenTutorialArrow()
	    {
            if(_tutorialArrow == null)
            {
                return false;
            }

		    return _tutorialArrow.activeSelf;
	    }
        public void HideTutorialFinger()
        {
            _tutorialFingerAnimation.StopHandAnimation();
        }
        #region 백그라운드 콜라이더
        /// <summary>
        /// Finds the collider again by name if the reference was lost; this needs _tutorialUI from
        /// Initialize. While active, it blocks touches that miss the proxy button.
        /// </summary>
        public void SetActiveBackCollider(bool isEnable)
        {
            if (_backCollider == null)
            {
                _backCollider = _tutorialUI.transform.FindChild("BackCollider").gameObject;
            }
            _backCollider.SetActive(isEnable);
        }
        #endregion


        /// <summary>
        /// 튜토리얼 완료 처리
        /// </summary>
        public void SetCompleteTutorial(TutorialNo tutorialNo)
        {
            // Wraps the params-style CompleteTutorial so callers can pass a TutorialNo directly.
            CompleteTutorial(tutorialNo);
        }

        /// <summary>
        /// 체크 완료 처리
        /// </summary>
        public void CheckNCompleteTutorial(TutorialNo tutorialno)
        {
            // Completes only the tutorial of the running script, and only once. Calls for another
            // number, or while nothing runs, are ignored.
            if (_isRunTutorial && tutorialno == _currentTutorialNo)
            {
                if (!StorageScenario.instance.IsCompletedTutorial(tutorialno))
                {
                    StorageScenario.instance.CompleteTutorial(tutorialno);
                }
            }
        }

        /// <summary>
        /// Animates the finger from the given tile toward _tutorialTargetTile, so the target tile
        /// must be set first. The fade point and the end point sit 15 units below the start tile
        /// position and the target tile's world position; for example, a start at y 40 fades at y
        /// 25.
        /// </summary>
        void ShowTutorialFinger(int tileId)
        {
            var fingerPos = GameHandler.data.GetTilePos(tileId);
            var fadePos = fingerPos;
            fadePos.y -= 15f;
            var endPos = GameHandler.data.GetTileInfo(_tutorialTargetTile).transform.position;
            endPos.y -= 15f;
            _tutorialFingerAnimation.gameObject.SetActive(true);
            _tutorialFingerAnimation.StartFingerAnimation(fingerPos, fadePos, endPos);
        }

        /// <summary>
        /// Places the proxy button over a real button: same world position and same BoxCollider
        /// size, with the back collider on and the arrow shown without its direction background.
        /// The proxy's onClick is cleared and given only onClickFunc, so repeated calls never stack
        /// handlers. OnClickOriginalButton forwards the touch to the real button, while
        /// OnClickEmptyButton only closes the proxy. A null button logs an error and changes
        /// nothing.
        /// </summary>
        void SetTutorialButton(UIButton originalBtn, float gapX, float gapY, EventDelegate.Callback onClickFunc)
        {
            if (originalBtn == null)
            {
                Util.LOG.DebugError("Err> TutorialHandler.cs : SetTutorialButton() : originalBtn is null");
                return;
            }

            SetActiveBackCollider(true);
            ShowTutorialArrow(originalBtn.transform.position, gapX, gapY, false);

            _tutorialButton.transform.position = originalBtn.transform.position;
            // The original button must have a BoxCollider. Its size is copied so the proxy catches
            // touches over the same area.
            var originalBC = originalBtn.GetComponent<BoxCollider>();
            var originalSize = originalBC.size;
            var tutorialBC = _tutorialButton.GetComponent<BoxCollider>();
            tutorialBC.size = originalSize;
            _originalButton = originalBtn;

            _tutorialButton.onClick.Clear();
            EventDelegate.Add(_tutorialButton.onClick, onClickFunc);      //원래 눌렀던 버튼을 찾아 클릭 이벤트를 발생시킨다
            _tutorialButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// Position-only variant for targets that are not buttons. A touch only closes the proxy
        /// and releases a -waitforclosetutorialbtn wait. The collider keeps whatever size the last
        /// button variant gave it.
        /// </summary>
        void SetTutorialButton(Vector3 arrowPos, float gapX, float gapY)
        {
            SetActiveBackCollider(true);
            ShowTutorialArrow(arrowPos, gapX, gapY, false);
            _tutorialButton.transform.position = arrowPos;
            _originalButton = null;

            _tutorialButton.onClick.Clear();
            EventDelegate.Add(_tutorialButton.onClick, OnClickEmptyButton);
            _tutorialButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// Closes the proxy first, then runs the real button's onClick handlers once and forgets
        /// the button. If CloseTutorialButton returned early because a gamble direction is open,
        /// the touch is still forwarded but the button flag stays raised.
        /// </summary>
        void OnClickOriginalButton()
        {
            CloseTutorialButton();
            if (_originalButton != null)
            {
                EventDelegate.Execute(_originalButton.onClick);
                _originalButton = null;
            }
        }

        /// <summary>
        /// Lowers the button flag, which ends a -waitforclosetutorialbtn wait, and hides the arrow
        /// and proxy without forwarding the touch.
        /// </summary>
        void OnClickEmptyButton()
        {
            _isOpenTutorialButton = false;
            HideTutorialArrow();
            _tutorialButton.gameObject.SetActive(false);
        }
        #endregion

        #endregion

        #region 공용 함수

        /// <summary>
        /// 공용 CallFunc 파싱
        /// 게임내와 컨텐츠에서 모두 사용하는 함수
        /// </summary>
        void RegisterCommonFunc()
        {
            //inGame Contents 쓰지 않지만 공용으로 분류한 것들
            //튜토리얼 도움말 창 닫음
            RegisterNoParamFunc(CloseTutorialHelpText, NoParamsFuncType.CloseTutorialHelpText);

            //튜토리얼에서 사용하는 화살표 숨김- 인게임
            RegisterNoParamFunc(HideArrow, NoParamsFuncType.HideArrow);

            // Runs first in Initialize, before the in-game and contents sets. A slot that a later
            // set fills again, such as CompleteTutorial in the contents set, ends up holding the
            // later delegate.
            RegisterParamFunc(ShowImagePrefab, ParamsFuncType.ShowImagePrefab);        //이펙트 UI 이미지 출력  

            RegisterParamFunc(CompleteScenario, ParamsFuncType.CompleteScenario);      //튜토리얼이 아닌 스토리 진행시 시나리오 완료처리 파라미터 - (시나리오 타입)

            RegisterParamFunc(CompleteTutorial, ParamsFuncType.CompleteTutorial);      //튜토리얼 완료처리 파라미터 - (튜토리얼 타입)

            RegisterParamFunc(OpenTutorialHelpText, ParamsFuncType.OpenTutorialHelpText);    //튜토리얼 도움말 창 출력 파라미터 - (문자열, 배경여부, x값, y값)

            RegisterParamFunc(ArrowChangeRotation, ParamsFuncType.ArrowChangeRotation);   //화살표 돌리기
        }
        #region NoParameter  공용 Ver

        /// <summary>
        /// 튜토리얼 도움말 창 숨김
        /// </summary>
        public void CloseTutorialHelpText()
        {
            // Does nothing before Initialize has created the help text.
            if (_tutorialHelpText != null)
                _tutorialHelpText.gameObject.SetActive(false);
        }

        /// <summary>
        /// 튜토리얼 화살표 숨김
        /// </summary>
        void HideArrow()
        {
            HideTutorialArrow();
        }

        #endregion

        #region YesParameter Common
        /// <summary>
        /// 이미지 출력
        /// </summary>
        void ShowImagePrefab(params object[] parameters)
        {
            // The parameter is a prefab name under EffectUI, lowercased by the script parser. If
            // the prefab has Help/Img_Help_01 with a sprite, that sprite's atlas is switched. A
            // ShowImagePrefab component is then added, and _isShowImage is raised for
            // -waitforcloseimage to wait on.
            string prefabName = (string)parameters[0];

            GameObject helpPrefab = ResourceLoader.CreatePrefab("EffectUI/", prefabName + ".prefab");
            if (helpPrefab != null)
            {
                var helpPopup = helpPrefab.transform.FindChild("Help");
                if (helpPopup != null)
                {
                    var helpObject = helpPopup.FindChild("Img_Help_01");
                    if (helpObject != null)
                    {
                        var uiSprite = helpObject.GetComponent<UISprite>();
                        if (uiSprite != null)
                        {
                            Util.ATLAS.ChangeImageTextAtlas(uiSprite, "Launched_DungeonHelpAtlas", "Img_Help_01");
                        }
                    }
                }
            }

            helpPrefab.AddComponent<ShowImagePrefab>();
            _isShowImage = true;
        }

        void CompleteScenario(params object[] parameters)
        {
            // Parameter 0 must be a ScenarioNo, produced in a script by the scenariono type
            // prefix.
            var scenario = (ScenarioNo)parameters[0];
            StorageScenario.instance.CompleteScenario(scenario);
        }

        public void CompleteTutorial(params object[] parameters)
        {
            // Parameter 0 must be a boxed TutorialNo, for example from "tutorialno_<name>".
            // SetCompleteTutorial and ClearTutorialGuildJoin pass one directly.
            var tutorialno = (TutorialNo)parameters[0];
            StorageScenario.instance.CompleteTutorial(tutorialno);
        }

        /// <summary>
        /// 튜토리얼 도움말 창 출력
        /// params: "튜토리얼 텍스트 키", 배경여부(true/false), 포지션x, 포지션y
        /// </summary>
        public void OpenTutorialHelpText(params object[] parameters)
        {
            // CancelInvoke stops any pending Invoke calls on this component before the new text is
            // shown.
            CancelInvoke();

            string helpText = (string)parameters[0];
            bool isBg = (bool)parameters[1];
            // Positions must be written as float_... in the script, and a zero keeps the current
            // coordinate. For example, float_0,float_-200 keeps x and moves the box to y -200. The
            // text key, lowercased by the parser, goes through Localization.Get.
            float x = (float)parameters[2];
            float y = (float)parameters[3];

            _tutorialHelpTextLabel.text = Localization.Get(helpText);
            if (isBg)
            {
                _tutorialHelpTextBg.enabled = true;
            }
            else
            {
                _tutorialHelpTextBg.enabled = false;
            }

            var localPos = _tutorialHelpText.transform.localPosition;
            if (x != 0)
                localPos.x = x;
            if (y != 0)
                localPos.y = y;
            _tutorialHelpText.transform.localPosition = localPos;

            _tutorialHelpText.SetActive(true);
        }

        void ArrowChangeRotation(params object[] parameters)
        {
            // Three floats in degrees, for X, Y and Z, passed to TutorialArrowRotation.
            var rotX = (float)parameters[0];
            var rotY = (float)parameters[1];
            var rotZ = (float)parameters[2];

            var rotation = new Vector3(rotX, rotY, rotZ);
            TutorialArrowRotation(rotation);
        }
        #endregion
        #endregion

        #region 컨텐츠 Function

        #region NoParameter Contents
        public RegionSimpleInfo tutorialRegion { get { return _tutorialRegion; } }

        /// <summary>
        /// 컨텐츠에서 사용하는 CallFunc 파싱
        /// </summary>
        void RegisterContentsCallFuncs()
        {
            // Contents functions point the proxy at view and popup elements. Most of them take
            // their vertical arrow offset as a float parameter.
            RegisterNoParamFunc(GoToMainMenu, NoParamsFuncType.GoToMainMenu);
            RegisterNoParamFunc(ForceCloseTutorialButton, NoParamsFuncType.ForceCloseTutorialButton);
            RegisterNoParamFunc(CheckWithDirection, NoParamsFuncType.CheckWithDirection);
            RegisterNoParamFunc(HideContentArrow, NoParamsFuncType.HideContentArrow);
            RegisterNoParamFunc(ContinueTutorial, NoParamsFuncType.ContinueTutorial);       //너무 어려워서 튜토리얼을 못했을 경우 처리해주는 함수
            RegisterNoParamFunc(EnableOpenDirection, NoParamsFuncType.EnableOpenDirection);    //게임시작팝업 강제오픈을 하지않고 파일내에서 Direction변경만 해줌
            RegisterNoParamFunc(SetGambleDirection, NoParamsFuncType.SetGambleDirection);
            RegisterNoParamFunc(ClearTutorialGuildJoin, NoParamsFuncType.ClearTutorialGuildJoin);
            RegisterNoParamFunc(OpenRecommendEventPopup, NoParamsFuncType.OpenRecommendEventPopup);
            RegisterNoParamFunc(SetWaitForResponseMsg, NoParamsFuncType.SetWaitForResponseMsg);
            RegisterNoParamFunc(CloseAllPopup, NoParamsFuncType.CloseAllPopup);
            //스토리 이동 튜토리얼 --> 튜토리얼 리셋시---->  시나리오 1번부터 시작함
            RegisterNoParamFunc(ShowStoryArrow, NoParamsFuncType.ShowStoryArrow);

            //처음 스토리 넘버2개 튜토리얼 종료 -> 메인퀘스트 시나리오로 이동 튜토리얼
            RegisterNoParamFunc(ShowMainQuestArrow, NoParamsFuncType.ShowMainQuestArrow);
            RegisterNoParamFunc(SetArrowToGambleDirectionCloseButton,NoParamsFuncType.SetArrowToGambleDirectionCloseButton);

            //히로인 착용 아이템 보호 못한 인원 튜토리얼
            RegisterNoParamFunc(CheckEquipItemForHeroine, NoParamsFuncType.CheckEquipItemForHeroine);

            RegisterParamFunc(SetArrowToTabBtn, ParamsFuncType.SetArrowToTabBtn);
            RegisterParamFunc(SetArrowToTopTabBtn, ParamsFuncType.SetArrowToTopTabBtn);
            RegisterParamFunc(SetArrowToViewButton, ParamsFuncType.SetArrowToViewButton);
            RegisterParamFunc(SetArrowToListViewer, ParamsFuncType.SetArrowToListViewer);
            RegisterParamFunc(SetArrowToFriendSeleteButton, ParamsFuncType.SetArrowToFriendSeleteButton);
            RegisterParamFunc(SetArrowToCreatureDeck, ParamsFuncType.SetArrowToCreatureDeck);
            RegisterParamFunc(SetArrowToCreaturePopupButton, ParamsFuncType.SetArrowToCreaturePopupButton);
            RegisterParamFunc(SetArrowToPortraitPopup, ParamsFuncType.SetArrowToPortraitPopup);
            RegisterParamFunc(SetArrowToCreatureInventory, ParamsFuncType.SetArrowToCreatureInventory);
            RegisterParamFunc(SetArrowToCreatureInventoryByType, ParamsFuncType.SetArrowToCreatureInventoryByType);
            RegisterParamFunc(SetArrowToDungeonButton, ParamsFuncType.SetArrowToDungeonButton);
            RegisterParamFunc(SetArrowToEnterDungeon, ParamsFuncType.SetArrowToEnterDungeon);
            RegisterParamFunc(SetArrowToLevelUpAndEvolutionButton, ParamsFuncType.SetArrowToLevelUpAndEvolutionButton);
            RegisterParamFunc(SetArrowToSystemPopupButton, ParamsFuncType.SetArrowToSystemPopupButton);
            RegisterParamFunc(SetArrowToSkillLevelUpPopupDoneButton, ParamsFuncType.SetArrowToSkillLevelUpPopupDoneButton);
            RegisterParamFunc(SetArrowToRegion, ParamsFuncType.SetArrowToRegion);
            RegisterParamFunc(SetArrowToDungeon, ParamsFuncType.SetArrowToDungeon);
            RegisterParamFunc(SetArrowToEnterChTowerButton, ParamsFuncType.SetArrowToEnterChTowerButton);
            RegisterParamFunc(SetArrowToEnterBloodArenaButton, ParamsFuncType.SetArrowToEnterBloodArenaButton);
            RegisterParamFunc(SetArrowToChTowerListViewTouch, ParamsFuncType.SetArrowToChTowerListViewTouch);
            RegisterParamFunc(SetArrowToChTowerSweepButtonTouch, ParamsFuncType.SetArrowToChTowerSweepButtonTouch);
            RegisterParamFunc(SetArrowToChArenaRewardButtonTouch, ParamsFuncType.SetArrowToChArenaRewardButtonTouch);
            RegisterParamFunc(SetArrowToShopPopupTabButton, ParamsFuncType.SetArrowToShopPopupTabButton);
            RegisterParamFunc(SetArrowToListPopup, ParamsFuncType.SetArrowToListPopup);
            RegisterParamFunc(SetArrowToPopupCloseButton, ParamsFuncType.SetArrowToPopupCloseButton);
            RegisterParamFunc(SetArrowToViewTouch, ParamsFuncType.SetArrowToViewTouch);
            RegisterParamFunc(SetArrowToItemProtectionSlot, ParamsFuncType.SetArrowToItemProtectionSlot);
            RegisterParamFunc(SetArrowToItemEquipTarget, ParamsFuncType.SetArrowToItemEquipTarget);
            RegisterParamFunc(SetArrowToItemEquipButton, ParamsFuncType.SetArrowToItemEquipButton);
            RegisterParamFunc(SetArrowToItemPopupButton, ParamsFuncType.SetArrowToItemPopupButton);
            RegisterParamFunc(SetArrowToShopGambleButton, ParamsFuncType.SetArrowToShopGambleButton);
            RegisterParamFunc(SetArrowToSelectEventDungeon, ParamsFuncType.SetArrowToSelectEventDungeon);
            RegisterParamFunc(SetArrowToBackButton, ParamsFuncType.SetArrowToBackButton);
            RegisterParamFunc(SetArrowToItemInventory, ParamsFuncType.SetArrowToItemInventory);
            RegisterParamFunc(CheckReinforceValueSetArrowToItemInventory, ParamsFuncType.CheckReinforceValueSetArrowToItemInventory);
            RegisterParamFunc(SetArrowToItemReinforceInventory, ParamsFuncType.SetArrowToItemReinforceInventory);
            RegisterParamFunc(SetArrowToReinforceButton_ItemMixAndReinforceView, ParamsFuncType.SetArrowToReinforceButton_ItemMixAndReinforceView);
            RegisterParamFunc(SetArrowToPortraitLargePopupDoneButton, ParamsFuncType.SetArrowToPortraitLargePopupDoneButton);
            RegisterParamFunc(SetArrowToPvPBattleStart, ParamsFuncType.SetArrowToPvPBattleStart);
            RegisterParamFunc(CompleteTutorial, ParamsFuncType.CompleteTutorial);
            RegisterParamFunc(ClosePopup, ParamsFuncType.ClosePopup);
            RegisterParamFunc(RunUIDirection, ParamsFuncType.RunUIDirection);
            RegisterParamFunc(SetArrowToPos, ParamsFuncType.SetArrowToPos);
            RegisterParamFunc(EnableBackCollider, ParamsFuncType.EnableBackCollider);
            RegisterParamFunc(CheckMaterialCreature, ParamsFuncType.CheckMaterialCreature);
        }

        /// <summary>
        /// 메인 메뉴 화면으로 이동
        /// </summary>
        void GoToMainMenu()
        {
            ContentsViewBase.GetView(ViewNo.MainUIView).OpenView();
        }

        /// <summary>
        /// 강제로 튜토리얼 버튼 닫기
        /// </summary>
        public void ForceCloseTutorialButton()
        {
            // Same as the normal close path, but it ignores an open gamble direction and leaves
            // the help text shown.
            _isOpenTutorialButton = false;
            HideTutorialArrow();
            _tutorialButton.gameObject.SetActive(false);
        }

        #region 튜토리얼 팝업 창 제 위치에 출력

        void CheckWithDirection()
        {
            // Ends the script at its next -check_tutorialexit line, or at the end of the file,
            // then hands over to the popup direction handler's check.
            _isExitTutorial = true; //현재 튜토리얼을 종료시키고
            _runNextTutorial = UIPopupDirectionHandler.instance.CheckWithDirection; //다음 연출 실행
        }
        #endregion

        void HideContentArrow()
        {
            HideTutorialArrow();
        }

        /// <summary>
        /// 너무 어려워서 튜토리얼을 못했을 경우 처리해주는 함수
        /// 현재 각 튜토리얼이 진행되는 스토리에 따라 목표는 없음
        /// </summary>
        void ContinueTutorial()
        {
            // Points at the shop tab for the gamble and item numbers, and at the inventory tab for
            // the deck, evolve, equip and skill numbers, with an offset of 38. Other values of
            // _continueTutorial do nothing.
            switch (_continueTutorial)
            {
                case TutorialNo.FirstCpGamble:
                case TutorialNo.FirstGemGamble:
                case TutorialNo.ItemTutorial:
                    {
                        SetArrowToTabBtn(ContentsTabView.Parts.ShopButton, 38f);
                        break;
                    }
                case TutorialNo.FirstCreatureDeck:
                case TutorialNo.CreatureEvolve:
                case TutorialNo.ItemEquipTutorial:
                case TutorialNo.CreatureSkillLevelUp:
                    {
                        SetArrowToTabBtn(ContentsTabView.Parts.InvenButton, 38f);
                        break;
                    }
            }
        }

        //처음 시작시 enumParam팝업을 Contents에서 강제오픈 하지 않음, 이때만 방향 팝업을 강제로 오픈함
        void EnableOpenDirection()
        {
            _isOpenDirection = true;
        }

        void SetGambleDirection()
        {
            _isOpenGambleDirection = true;
        }

        void ClearTutorialGuildJoin()
        {
            CompleteTutorial(TutorialNo.GuildJoin);
        }

        public void OpenRecommendEventPopup()
        {
            DirectionFlags.instance.isRecommendEventPopup = true;
        }

        public void SetWaitForResponseMsg() // true면 메시지 도착으로 넘어감
        {
            _isResponseMsg = true;
        }

        public void CloseAllPopup()
        {
            // Closes every popup, plus the chat view when it is open.
            PopupBase.CloseAllPopup();
            if( ContentsViewBase._chatView.isOpen )
                ContentsViewBase._chatView.CloseChat();
        }

        public void ShowStoryArrow()
        {
            MainUIView view = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
            view.ShowStoryArrow();
        }

        public void ShowMainQuestArrow()
        {
            MainUIView view = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
            view.ShowMainQuestArrow();
        }

        void SetArrowToGambleDirectionCloseButton()
        {
            // Targets the gamble direction popup's done button, 10 units up, and forwards the
            // touch to it.
            GambleDirectionPopup gambleDirectionPopup = (GambleDirectionPopup)PopupBase.GetPopup(PopupUINo.GambleDirectionPopup);
            var target = gambleDirectionPopup._done.transform.position;
            SetTutorialButton(gambleDirectionPopup._done, 0, 10, OnClickOriginalButton);
        }

        /// <summary>
        /// 히로인 착용 아이템 보호 못한 인원 튜토리얼
        /// </summary>
        void CheckEquipItemForHeroine()
        {
            // Chooses which equip script should continue. It finds the first creature from the
            // start-setting lists that is in the inventory, falling back to the first portrait. An
            // open CreaturePopup with its upgrading layout active chains the CreatureSupport
            // exception script; otherwise, a creature with itemEquipProtection above 0 chains the
            // general exception script. In either chained case the current script exits at its
            // next exit check; with neither, it just continues.
            List<int> completeTutoHeroList = TableStartSetting.GetSelectCreatureNoList();
            completeTutoHeroList.AddRange(TableStartSetting.GetEnforceCreatureNoList());

            CreatureInventory creatureInvenViewUI = (CreatureInventory)ContentsViewBase.GetAttachUI(AttachUINo.CreatureInventory);
            IconPortrait iconPortrait = null;
            bool isFind = false;

            for (int i = 0; i < completeTutoHeroList.Count; i++)
            {
                iconPortrait = creatureInvenViewUI.GetPortraitByTableId(completeTutoHeroList[i]);
                if (null != iconPortrait)
                {
                    isFind = true;
                    break;
                }
            }

            if(!isFind)
            {
                iconPortrait = creatureInvenViewUI.GetPortrait(0);
            }
            CreaturePopup creaturePopup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
            if (creaturePopup != null && creaturePopup.isOpen)
            {
                if ((creaturePopup.upgradingLayout.gameObject.activeSelf == true))
                {
                    _isExitTutorial = true;
                    _runNextTutorial = RunItemEquipTutorialExceptionCreatureSupport;
                    return;  //다른 튜토리얼이 등록되야 하니 더이상 진행하지 않는다.                 
                }
            }
            // A portrait is needed here, and GetPortrait(0) is the fallback when no listed
            // creature was found.
            if(iconPortrait.creatureData.itemEquipProtection > 0)
            {
                _isExitTutorial = true; //현재 튜토리얼을 종료시키고
                _runNextTutorial = RunItemEquipTutorialException; //다음 튜토리얼 실행
            }
        }

        /// <summary>
        /// Started from the coroutine cleanup once the current script has ended.
        /// </summary>
        void RunItemEquipTutorialExceptionCreatureSupport()
        {
            RunTutorial(TutorialNo.ItemEquipTutorial, "TutorialItemEquipExceptionCreatureSupport", true);
        }

        void RunItemEquipTutorialException()
        {
            RunTutorial(TutorialNo.ItemEquipTutorial, "TutorialItemEquipException", true);
        }
        #endregion

        #region func Contents
        #endregion

        #region YesParameter Contents

        /// <summary>
        /// Parameters are an int tab index and a float vertical offset. Points at the bottom tab's
        /// real UIButton and forwards the touch to it.
        /// </summary>
        void SetArrowToTabBtn(params object[] parameters)
        {
            SetActiveBackCollider(true);
            var index = (int)parameters[0];
            var addYpos = (float)parameters[1];
            var target = ContentsViewBase._tabView.GetUIGameObject(index).transform;
            SetTutorialButton(target.GetComponent<UIButton>(), 0f, addYpos, OnClickOriginalButton);
        }

        /// <summary>
        /// Same as SetArrowToTabBtn, but for the top content-frame tab button chosen by index.
        /// </summary>
        void SetArrowToTopTabBtn(params object[] parameters)
        {
            SetActiveBackCollider(true);
            var index = (int)parameters[0];
            var addYpos = (float)parameters[1];
            var tabButton = ContentsViewBase._contentsFrame.GetTabButtonByIndex(index);
            SetTutorialButton(tabButton, 0f, addYpos, OnClickOriginalButton);
        }

        /// <summary>
        /// Parameters are an int view number, an int UI id and a float offset. The touch only
        /// closes the proxy and is not forwarded, unlike SetArrowToViewButton.
        /// </summary>
        void SetArrowToViewTouch(params object[] parameters)
        {
            int viewNo = (int)parameters[0];
            int uiId = (int)parameters[1];
            float addYPos = (float)parameters[2];
            var currentView = ContentsViewBase.GetView((ViewNo)viewNo);
            var target = currentView.GetUIGameObject(uiId).transform;
            SetTutorialButton(target.GetComponent<UIButton>(), 0, addYPos, OnClickEmptyButton);
        }

        void SetArrowToViewButton(params object[] parameters)
        {
            SetActiveBackCollider(true);
            int viewNo = (int)parameters[0];
            int uiId = (int)parameters[1];
            float addYPos = (float)parameters[2];
            var currentView = ContentsViewBase.GetView((ViewNo)viewNo);
            var target = currentView.GetUIGameObject(uiId).transform;
            SetTutorialButton(target.GetComponent<UIButton>(), 0, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// Parameters are an int view number, an int item index, a float offset and an optional
        /// bool. The view's items may still be under construction, so the callback runs once
        /// WaitListViewMakingSimpleInfo sees them complete or 10 seconds pass.
        /// </summary>
        void SetArrowToListViewer(params object[] parameters)
        {
            _Callback_MakedSimpleinfo = SetArrowToListViewerCallback;

            int viewNo = (int)parameters[0];
            ListViewerBase currentView = (ListViewerBase)ContentsViewBase.GetView((ViewNo)viewNo);
            StartCoroutine(WaitListViewMakingSimpleInfo(currentView, parameters));
        }

        /// <summary>
        /// Finds the child whose name contains "999_SimpleInfoParent" and points at its item at the
        /// given index, forwarding the touch. If that child is missing, or the index is past its
        /// children, the lookup throws.
        /// </summary>
        void SetArrowToListViewerCallback(params object[] parameters)
        {
            int viewNo = (int)parameters[0];
            int index = (int)parameters[1];
            float addYPos = (float)parameters[2];
            bool isOriginal = false;

            if (4 <= parameters.Length)
            {
                isOriginal = (bool)parameters[3];
            }

            ListViewerBase currentView = (ListViewerBase)ContentsViewBase.GetView((ViewNo)viewNo);

            Transform parentsSimpleinfoRootTrans = null;
            Transform childTrans = null;
            for (int i = 0; i < currentView.transform.childCount; i++)
            {
                childTrans = currentView.transform.GetChild(i);
                if (childTrans.name.Contains("999_SimpleInfoParent"))
                {
                    parentsSimpleinfoRootTrans = childTrans;
                    break;
                }
            }

            var target = parentsSimpleinfoRootTrans.GetChild(index);
            SetTutorialButton(target.GetComponent<UIButton>(), 0f, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// Same wait-then-point flow for the supporter list. The target is the select button of the
        /// item under "999_FriendsListParent".
        /// </summary>
        void SetArrowToFriendSeleteButton(params object[] parameters)
        {
            _Callback_MakedSimpleinfo = SetArrowToFriendSeletButtonCallback;

            int viewNo = (int)parameters[0];
            ListViewerBase currentView = (ListViewerBase)ContentsViewBase.GetView((ViewNo)viewNo);

            StartCoroutine(WaitListViewMakingSimpleInfo(currentView, parameters));
        }

        void SetArrowToFriendSeletButtonCallback(params object[] parameters)
        {
            int viewNo = (int)parameters[0];
            int index = (int)parameters[1];
            float addYPos = (float)parameters[2];
            bool isOriginal = false;

            if (4 <= parameters.Length)
            {
                isOriginal = (bool)parameters[3];
            }

            ListViewerBase currentView = (ListViewerBase)ContentsViewBase.GetView((ViewNo)viewNo);

            Transform parentsSimpleinfoRootTrans = null;
            Transform childTrans = null;
            for (int i = 0; i < currentView.transform.childCount; i++)
            {
                childTrans = currentView.transform.GetChild(i);
                if (childTrans.name.Contains("999_FriendsListParent"))
                {
                    parentsSimpleinfoRootTrans = childTrans;
                    break;
                }
            }

            //선택버튼
            var target = parentsSimpleinfoRootTrans.GetChild(index).GetComponent<SupporterSimpleInfo>().GetSelectButton();
            SetTutorialButton(target, 0f, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// Parameters are a float offset and an optional int creature table number. Without the
        /// number, it points at the portrait GetNotMaterialFreePortrait returns; with it, at that
        /// creature's portrait.
        /// </summary>
        void SetArrowToCreatureInventory(params object[] parameters)
        {
            SetActiveBackCollider(true);

            var addYPos = (float)parameters[0];
            int indexCreatureNo = -1;  //선택할 필요 없을 시 

            if (1 < parameters.Length)
            {
                indexCreatureNo = (int)parameters[1];
            }

            CreatureInventory popup = (CreatureInventory)ContentsViewBase.GetAttachUI(AttachUINo.CreatureInventory);

            var portrait = popup.GetNotMaterialFreePortrait();

            if (indexCreatureNo != -1)
            {
                portrait = popup.GetPortraitByTableId(indexCreatureNo);
            }

            SetTutorialButton(portrait.GetComponent<UIButton>(), 0, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// Parameters are a float offset, an int mode from 1 to 7, and an int creature table number
        /// read by modes 4 and 5. Mode 1 takes a free portrait with no list, 2 takes one from the
        /// select list, and 3 takes the first start-setting creature present, else portrait 0.
        /// Modes 4 and 5 scroll to the creature and point after a delay, and 6 and 7 take the two
        /// creature-mix targets. Any other mode leaves no portrait.
        /// </summary>
        void SetArrowToCreatureInventoryByType(params object[] parameters)
        {
            SetActiveBackCollider(true);

            var addYPos = (float)parameters[0];
            int completeTutoHeroType = (int)parameters[1];
            int queryCreatureNo = (int)parameters[2];
            List<int> completeTutoHeroList = null;


            CreatureInventory popup = (CreatureInventory)ContentsViewBase.GetAttachUI(AttachUINo.CreatureInventory);
            IconPortrait portrait = null;
            int totalCreatureCount = popup.GetThisTotalInventoryCreature();
            int gap = 0;


            switch (completeTutoHeroType)
            {
                case 1:
                    portrait = popup.GetFreePortrait(completeTutoHeroList);
                    break;
                case 2:
                    completeTutoHeroList = TableStartSetting.GetSelectCreatureNoList();
                    portrait = popup.GetFreePortrait(completeTutoHeroList);
                    break;
                case 3:     //스타팅 셋팅 + 미 스타팅 셋팅 같이 무식한 해결
                    completeTutoHeroList = TableStartSetting.GetSelectCreatureNoList();
                    completeTutoHeroList.AddRange(TableStartSetting.GetEnforceCreatureNoList());
                    bool isFind = false;
                    for(int i = 0; i < completeTutoHeroList.Count; i++)
                    {
                        portrait = popup.GetPortraitByTableId(completeTutoHeroList[i]);
                        if(null != portrait)
                        {
                            isFind = true;
                            break;
                        }
                    }

                    if(!isFind)
                    {
                        portrait = popup.GetPortrait(0);
                    }
                    break;
                case 4:
                    // Finds the list position of the first owned creature with that table number;
                    // for example, position 12 scrolls by 12. If none is found, the scroll count
                    // stays 0. The portrait is looked up again after 0.1 s, following the scroll
                    // request.
                    foreach (var creatureData in StorageUser.instance.invenCreatures.Values)
                    {
                        if (creatureData.tableIndex == queryCreatureNo)
                        {
                            for (int i = 0; i < popup.invenIds.Count; i++)
                            {
                                if (popup.invenIds[i] == creatureData.creatureId)
                                {
                                    gap = i;
                                    break;
                                }
                            }
                            break;
                        }
                    }

                    popup.SetScrollPositionMoveCount(gap);
                    StartCoroutine(EnumeratorSetTutorialButton(portrait, popup, queryCreatureNo, addYPos));
                    return;
                case 5:
                    foreach (var creatureData in StorageUser.instance.invenCreatures.Values)
                    {
                        if (creatureData.tableIndex == queryCreatureNo)
                        {
                            for (int i = 0; i < popup.invenIds.Count; i++)
                            {
                                if (popup.invenIds[i] == creatureData.creatureId)
                                {
                                    gap = i;
                                    break;
                                }
                            }
                            break;
                        }
                    }

                    popup.SetScrollPositionMoveCount(gap);
                    StartCoroutine(EnumeratorSetTutorialButton(portrait, popup, queryCreatureNo, addYPos));
                    return;
                case 6:
                    portrait = popup.GetCreatureMixTutorialTargetPortrait(0);
                    break;
                case 7:
                    portrait = popup.GetCreatureMixTutorialTargetPortrait(1);
                    break;
            }
            SetTutorialButton(portrait.GetComponent<UIButton>(), 0, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// Ignores the portrait passed in and reads the current one by table number after the
        /// delay.
        /// </summary>
        IEnumerator EnumeratorSetTutorialButton(IconPortrait portrait, CreatureInventory popup, int index, float gapY)
        {
            yield return new WaitForSeconds(0.1f);
            portrait = popup.GetPortraitByTableId(index);
            SetTutorialButton(portrait.GetComponent<UIButton>(), 0, gapY, OnClickOriginalButton);
        }

        /// <summary>
        /// Parameters are a float offset and a string side. center, right and left are tested with
        /// Contains in that order. Any other word leaves the target null, which SetTutorialButton
        /// logs and ignores.
        /// </summary>
        void SetArrowToDungeonButton(params object[] parameters)
        {
            SetActiveBackCollider(true);

            var addYPos = (float)parameters[0];
            var arrowPos = (string)parameters[1];
            MainUIView view = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
            UIButton target = null;
            if (arrowPos.Contains("center"))
            {
                target = view.GetEnterStoryDungeonButton();
            }
            else if (arrowPos.Contains("right"))
            {
                target = view.GetEnterRightButton();
            }
            else if (arrowPos.Contains("left"))
            {
                target = view.GetEnterLeftButton();
            }

            SetTutorialButton(target, 0f, addYPos, OnClickOriginalButton);
        }

        void SetArrowToEnterDungeon(params object[] parameters)
        {
            SetActiveBackCollider(true);
            var addYPos = (float)parameters[0];
            SupporterSelectListViewer view = (SupporterSelectListViewer)ContentsViewBase.GetView(ViewNo.SupporterSelectListViewer);
            var target = view.GetEnterEnterDungeonButton();
            SetTutorialButton(target, 0f, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// 레벨업 전환 버튼(진화 전환 버튼)
        /// </summary>
        /// <param name="parameters"></param>
        void SetArrowToLevelUpAndEvolutionButton(params object[] parameters)
        {
            // Parameters are a float offset and a string target. levelup, evolution, reinforce and
            // mix pick the button from the matching view; mix reads the reinforce button of the
            // Mix view.
            var addYPos = (float)parameters[0];
            var arrowPos = (string)parameters[1];
            UIButton target = null;
            if (arrowPos.Contains("levelup"))
            {
                UpgradeView view = (UpgradeView)ContentsViewBase.GetView(ViewNo.Upgrade);
                target = view.GetLevelUpButton();
            }
            else if (arrowPos.Contains("evolution"))
            {
                EvolutionView view = (EvolutionView)ContentsViewBase.GetView(ViewNo.Evolution);
                target = view.GetEvolutionButton();
            }
            else if (arrowPos.Contains("reinforce"))
            {
                MixAndReinforceView view = (MixAndReinforceView)ContentsViewBase.GetView(ViewNo.Reinforce);
                target = view.GetReinforceButton();
            }
            else if (arrowPos.Contains("mix"))
            {
                MixAndReinforceView view = (MixAndReinforceView)ContentsViewBase.GetView(ViewNo.Mix);
                target = view.GetReinforceButton();
            }

            SetTutorialButton(target, 0f, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// 진화, 레벨업, 아이템 후 결과창의 Done 버튼
        /// 레벨업, 0-5단계 이상 진화, 일반, 전설 뽑기
        /// </summary>
        /// <param name="parameters"></param>
        void SetArrowToSystemPopupButton(params object[] parameters)
        {
            // The current popup must be a SystemPopup. A popup without a done button is skipped.
            SetActiveBackCollider(true);

            var addYPos = (float)parameters[0];
            SystemPopup systemPopup = (SystemPopup)PopupBase.current;
            UIButton target = systemPopup.GetDoneButton();
            if (null == target)
            {
                return;
            }
            SetTutorialButton(target, 0f, addYPos, OnClickOriginalButton);
        }

        void SetArrowToSkillLevelUpPopupDoneButton(params object[] parameters)
        {
            var addYPos = (float)parameters[0];
            SkillLevelUpPopup systemPopup = (SkillLevelUpPopup)PopupBase.current;
            UIButton target = systemPopup.GetDoneButton();
            if (null == target)
            {
                return;
            }
            SetTutorialButton(target, 0f, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// 덱 윈도우의 전사/마법사/제사 버튼
        /// </summary>
        /// <param name="parameters"></param>
        void SetArrowToCreatureDeck(params object[] parameters)
        {
            // Parameters are an int formation and a float offset. Points at that formation's
            // portrait animation in the deck UI.
            SetActiveBackCollider(true);

            var formation = (int)parameters[0];
            var addYPos = (float)parameters[1];
            var create = (CreatureDeck)ContentsViewBase.GetAttachUI(AttachUINo.CreatureDeck);
            var target = create.GetPortraitAnimation((Formation)formation);

            SetTutorialButton(target.GetComponent<UIButton>(), 0f, addYPos, OnClickOriginalButton);
        }

        //캐릭터 상세 팝업(강화, 진화, 스킬레벨업 ...)의 특정 버튼
        void SetArrowToCreaturePopupButton(params object[] parameters)
        {
            // Parameters are an int popup number, a float offset and a string button name. The
            // name arrives lowercased from the script and cut at its first '_'.
            var popupNo = (int)parameters[0];
            var addYPos = (float)parameters[1];
            var buttonType = (string)parameters[2];   //버튼 이름에 "_" 포함시 int형으로 받아서 못넣어서 string으로 찾음
            var popup = (CreaturePopup)PopupBase.GetPopup((PopupUINo)popupNo);
            var target = popup.GetPopupButton(buttonType);
            if (null == target)
            {
                return;
            }
            SetTutorialButton(target, 0f, addYPos, OnClickOriginalButton);

        }


        //캐릭터 상세 팝업(강화, 진화, 스킬레벨업 ...)의 특정 버튼
        void SetArrowToPortraitPopup(params object[] parameters)
        {
            var popupNo = (int)parameters[0];
            var addYPos = (float)parameters[1];
            var popup = (PortraitPopup)PopupBase.GetPopup((PopupUINo)popupNo);
            var target = popup.GetDoneButton();
            if (null == target)
            {
                return;
            }
            SetTutorialButton(target, 0f, addYPos, OnClickOriginalButton);
        }

        //던젼 그룹에서 왼쪽 인덱스(배열번호 기준)
        void SetArrowToRegion(params object[] parameters)
        {
            // Parameters are an int row index and a float offset. A missing region button is
            // skipped.
            var leftRowIndex = (int)parameters[0];
            var addYPos = (float)parameters[1];
            WorldMapView worldMapView = (WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView);
            var target = worldMapView.worldMap.GetRegionButton(leftRowIndex);
            if (null == target)
            {
                return;
            }
            SetTutorialButton(target, 0f, addYPos, OnClickOriginalButton);
        }

        //월드 그룹 - 던젼(일반 던젼)
        void SetArrowToDungeon(params object[] parameters)
        {
            // Parameters are an int row index, a float offset, and an int dungeon type passed to
            // the world map's button lookup.
            var indexRowIndex = (int)parameters[0];
            var addYPos = (float)parameters[1];
            var dungeonType = (int)parameters[2];
            WorldMapView worldMapView = (WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView);
            SetTutorialButton(worldMapView.worldMap.GetDungeonButton(indexRowIndex, dungeonType), 0f, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// 챌린지 : 진입하기(타워)
        /// </summary>
        /// <param name="parameters"></param>
        void SetArrowToEnterChTowerButton(params object[] parameters)
        {
            float addYPos = (float)parameters[0];
            var modeView = (ChallengeModeView)ContentsViewBase.GetView(ViewNo.ChallengeModeView);
            if (null == modeView)
            {
                Util.LOG.DebugError("Err> ChallengeModeView is null");
                return;
            }
            SetTutorialButton(modeView.enterTowerButton, 0f, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// 챌린지 : 진입하기(혈투장)
        /// </summary>
        /// <param name="parameters"></param>
        void SetArrowToEnterBloodArenaButton(params object[] parameters)
        {
            float addYPos = (float)parameters[0];
            var modeView = (ChallengeModeView)ContentsViewBase.GetView(ViewNo.ChallengeModeView);
            if (null == modeView)
            {
                Util.LOG.DebugError("Err> ChallengeModeView is null");
                return;
            }
            SetTutorialButton(modeView.enterArenaButton, 0f, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// 챌린지 : 타워 리스트에서 리스트뷰 터치(터치하면 제일 위에 있는 리스트 1층을 선택하고 하단의 튜토리얼 버튼 출력)
        /// </summary>
        /// <param name="parameters"></param>
        void SetArrowToChTowerListViewTouch(params object[] parameters)
        {
            // Waits for the tower list items in the same way as the list viewers. The callback
            // points at the floor's first-reward button and does not forward the touch.
            _Callback_MakedSimpleinfo = SetArrowToChTowerListViewTouchCallback;

            int viewNo = (int)parameters[0];
            ListViewerBase currentView = (ListViewerBase)ContentsViewBase.GetView((ViewNo)viewNo);

            StartCoroutine(WaitListViewMakingSimpleInfo(currentView, parameters));
        }

        void SetArrowToChTowerListViewTouchCallback(params object[] parameters)
        {
            int viewNo = (int)parameters[0];
            int index = (int)parameters[1];
            float addYPos = (float)parameters[2];
            var towerListView = (ChallengeTowerListView)ContentsViewBase.GetView((ViewNo)viewNo);
            ChallengeTowerSimpleInfo challengeTowerSimpleInfo = towerListView.GetChTowerFloorTransform(index); //index 누적되니 주의
            SetTutorialButton(challengeTowerSimpleInfo.firstRewardButton, 0f, addYPos, OnClickEmptyButton);
        }

        /// <summary>
        /// 챌린지 : 타워 리스트에서 한번에 클리어 터치
        /// </summary>
        /// <param name="parameters"></param>
        void SetArrowToChTowerSweepButtonTouch(params object[] parameters)
        {
            var addYPos = (float)parameters[0];
            var towerListView = (ChallengeTowerListView)ContentsViewBase.GetView(ViewNo.ChallengeTowerListView);
            SetTutorialButton(towerListView.GetChTowerSweepButton(), 0f, addYPos, OnClickEmptyButton);
        }

        /// <summary>
        /// 챌린지 : 보상 버튼 터치(혈투장 1층)
        /// </summary>
        /// <param name="parameters"></param>
        void SetArrowToChArenaRewardButtonTouch(params object[] parameters)
        {
            // Parameters are an int tag for arenaView.GetButton and a float offset. A missing
            // button is logged, and the touch is not forwarded.
            int findTag = (int)parameters[0];
            var addYPos = (float)parameters[1];
            var arenaView = (ChallengeArenaView)ContentsViewBase.GetView(ViewNo.ChallengeArenaView);
            var rewardButton = arenaView.GetButton(findTag);
            if(rewardButton == null)
            {
                Util.LOG.DebugError("Err> TutorialHandlerFuncContents.cs : SetArrowToChArenaRewardButton() : button is null");
                return;
            }
            SetTutorialButton(rewardButton, 0f, addYPos, OnClickEmptyButton);
        }

        /// <summary>
        /// 튜토리얼 버튼 숨김 (OriginalButton 활성화 부)
        /// </summary>
        void CloseTutorialButton()
        {
            // Leaves everything as it is while a gamble direction is open, so the proxy, the arrow
            // and the button flag remain. Otherwise it closes like OnClickEmptyButton and also
            // hides the help text.
            if (_isOpenGambleDirection)
                return;

            _isOpenTutorialButton = false;
            HideTutorialArrow();
            _tutorialButton.gameObject.SetActive(false);
            CloseTutorialHelpText();
        }

        void ClosePopup(params object[] parameters)
        {
            // Parameter 0 is an int popup number, and that popup is closed directly.
            var popupNo = (int)parameters[0];
            var popup = PopupBase.GetPopup((PopupUINo)popupNo);
            popup.ClosePopup();
        }

        void RunUIDirection(params object[] parameters)
        {
            // Parameter 0 is a prefab path, instantiated under the popup direction handler.
            var path = (string)parameters[0];
            ResourceLoader.CreatePrefab(path, UIPopupDirectionHandler.instance.transform);
        }

        void SetArrowToPos(params object[] parameters)
        {
            // Parameters are float x, float y and a float offset. Uses the position-only proxy, so
            // the touch is not forwarded.
            var target = new Vector3((float)parameters[0], (float)parameters[1], 0f);
            var addYPos = (float)parameters[2];
            SetTutorialButton(target, 0f, addYPos);
        }

        void EnableBackCollider(params object[] parameters)
        {
            // Parameter 0 is a bool that lets a script release or block touches outside the proxy.
            SetActiveBackCollider((bool)parameters[0]);
        }

        void CheckMaterialCreature(params object[] parameters)
        {
            // Parameters are a string view name and an int index into tutorial reward list 14. It
            // acts only for a mix view with more than 15 inventory creatures: the chosen entry
            // goes into the reinforce material slot, then the deck state and position are
            // refreshed. For example, 16 creatures and index 0 place the list's first entry; 15
            // creatures do nothing.
            string currentView = (string)parameters[0];
            int selectMaterialIndex = (int)parameters[1];

            CreatureInventory view = (CreatureInventory)ContentsViewBase.GetAttachUI(AttachUINo.CreatureInventory);

            int totalCreatureCount = view.GetThisTotalInventoryCreature();

            if (currentView.Contains("mix") && totalCreatureCount > 15)
            {
                List<int> autoSkipMaterialIndexList = TableTutorialReward.GetRewardNoList(14);
                view.SetReinforceMatSolt(autoSkipMaterialIndexList[selectMaterialIndex]);
                view.RefreshAllDeckWithCheckState();
                view.ResetPosition();
            }
        }

        void SetArrowToShopPopupTabButton(params object[] parameters)
        {
            // Waits for the shop popup's list for up to 10 seconds, then points at the entry of
            // _tab3ButtonList at the given index. Parameters are an int index and a float offset.
            _Callback_MakedSimpleinfo = SetArrowToShopPopupTabButtonCallback;

            ListPopupBase currentView = (ListPopupBase)PopupBase.GetPopup(PopupUINo.ShopPopup);

            StartCoroutine(WaitPopupListViewMakingSimpleInfo(currentView, parameters));
        }

        void SetArrowToShopPopupTabButtonCallback(params object[] parameters)
        {
            int index = (int)parameters[0];
            float addYPos = (float)parameters[1];

            ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);

            SetTutorialButton(popup._tab3ButtonList[index], 0f, addYPos, OnClickOriginalButton);
        }

        void SetArrowToListPopup(params object[] parameters)
        {
            // Waits on the shop popup's list, but the callback reads the popup number from
            // parameter 0. The parameters are an int popup number, an int item index and a float
            // offset.
            _Callback_MakedSimpleinfo = SetArrowToListPopupCallback;

            ListPopupBase currentView = (ListPopupBase)PopupBase.GetPopup(PopupUINo.ShopPopup);

            StartCoroutine(WaitPopupListViewMakingSimpleInfo(currentView, parameters));
        }

        void SetArrowToListPopupCallback(params object[] parameters)
        {
            int popupNo = (int)parameters[0];
            int index = (int)parameters[1];
            float addYPos = (float)parameters[2];

            ListPopupBase listPopup = (ListPopupBase)PopupBase.GetPopup((PopupUINo)popupNo);

            Transform parentsSimpleinfoRootTrans = null;
            Transform childTrans = null;
            for (int i = 0; i < listPopup.transform.childCount; i++)
            {
                childTrans = listPopup.transform.GetChild(i);
                if (childTrans.name.Contains("999_SimpleInfoParent"))
                {
                    parentsSimpleinfoRootTrans = childTrans;
                    break;
                }
            }

            var target = parentsSimpleinfoRootTrans.GetChild(index);
            SetTutorialButton(target.GetComponent<UIButton>(), 0f, addYPos, OnClickOriginalButton);
        }

        void SetArrowToPopupCloseButton(params object[] parameters)
        {
            // Parameters are an int popup number and a float offset. Targets the popup's Cancel
            // part button and forwards the touch.
            int popupNo = (int)parameters[0];
            float addYPos = (float)parameters[1];
            PopupBase popup = PopupBase.GetPopup((PopupUINo)popupNo);
            var target = popup.GetBasePartsButton(PopupBase.ButtonType.Cancel);
            SetTutorialButton(target, 0f, addYPos, OnClickOriginalButton);
        }

        void SetArrowToItemProtectionSlot(params object[] parameters)
        {
            var addYPos = (float)parameters[0];
            var popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
            SetTutorialButton(popup.itemProtectionButton, 0f, addYPos, OnClickOriginalButton);

        }

        void SetArrowToItemEquipTarget(params object[] parameters)
        {
            // Finds the item the tutorial gacha gave: the last product of shop main list 23, that
            // product's item group, and the first item of that gacha group. It then points at that
            // item's portrait in the equip view's inventory.
            var addYPos = (float)parameters[0];
            var productIndexList = TableShopMain.GetProductNoList(23);//튜토리얼에서 사용한 상품번호
            var productIndex = productIndexList[productIndexList.Count - 1];
            var groupIndex = TableShop.GetItemIndex(productIndex);
            var resultItemIndexList = TableItemGachaRate.GetGetItemNoList(groupIndex);
            var resultItemIndex = resultItemIndexList[0];

            var popup = (ItemEquipView)ContentsViewBase.GetView(ViewNo.ItemEquipView);
            var inventory = (ItemInventory)popup.inventory;

            var portrait = inventory.GetPortraitByTableId(resultItemIndex);

            SetTutorialButton(portrait.GetComponent<UIButton>(), 0f, addYPos, OnClickOriginalButton);

        }

        void SetArrowToItemEquipButton(params object[] parameters)
        {
            var addYPos = (float)parameters[0];
            var popup = (ItemEquipView)ContentsViewBase.GetView(ViewNo.ItemEquipView);
            SetTutorialButton(popup.doneButton, 0f, addYPos, OnClickOriginalButton);
        }

        void SetArrowToItemPopupButton(params object[] parameters)
        {
            // Parameters are an int button number, a bool and a float offset. true forwards the
            // touch to the default layout button; false only closes the proxy.
            var popupNo = (int)parameters[0];
            var isDefault = (bool)parameters[1];
            var addYPos = (float)parameters[2];
            var popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
            if (isDefault)
            {
                SetTutorialButton(popup.GetDefaultLayoutButton(popupNo), 0f, addYPos, OnClickOriginalButton);
            }
            else
            {
                SetTutorialButton(popup.GetDefaultLayoutButton(popupNo), 0f, addYPos, OnClickEmptyButton);
            }

        }

        void SetArrowToItemPopupCloseButton(params object[] parameters)
        {
            var type = (string)parameters[0];
            var addYPos = (float)parameters[1];
            var popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
            SetTutorialButton(popup.GetPopupButton(type), 0f, addYPos, OnClickOriginalButton);
        }

        void SetArrowToShopGambleButton(params object[] parameters)
        {
            var addYPos = (float)parameters[0];
            var popup = (ShopItemView)ContentsViewBase.GetView(ViewNo.ShopItemView);
            var originalButton = popup._gambleShopButton;
            SetTutorialButton(originalButton, 0f, addYPos, OnClickOriginalButton);
        }

        void SetArrowToSelectEventDungeon(params object[] parameters)
        {
            var addYPos = (float)parameters[0];
            var popup = (EventDungeonModeView)ContentsViewBase.GetView(ViewNo.EventDungeonModeView);
            var originalButton = popup.enterRuninsButton;
            SetTutorialButton(originalButton, 0f, addYPos, OnClickOriginalButton);
        }


        void SetArrowToBackButton(params object[] parameters)
        {
            // Parameters are a float x offset and a float y offset. Targets the shared back
            // button.
            var addXPos = (float)parameters[0];
            var addYPos = (float)parameters[1];
            SetTutorialButton(ContentsViewBase._backController.btnBack, addXPos, addYPos, OnClickOriginalButton);
        }
        /// <summary>
        /// Parameters are an int attach UI number, an int item table number and a float offset. A
        /// number of 0 or less, or one not found, falls back to the first portrait. It also records
        /// whether that item is already at the maximum plusLevel for its rarity; for example,
        /// plusLevel 5 with a maximum tier of 5 sets the flag.
        /// </summary>
        void SetArrowToItemInventory(params object[] parameters)
        {
            int invenType = (int)parameters[0];
            int itemTableIndex = (int)parameters[1];
            var addYPos = (float)parameters[2];
            ItemInventory iventory = (ItemInventory)ContentsViewBase.GetAttachUI((AttachUINo)invenType);
            ItemPortrait target = null;

            if (itemTableIndex <= 0)
            {
                target = iventory.GetPortrait(0);
            }
            else
            {
                target = iventory.GetPortraitByTableId(itemTableIndex);

                if (target == null)
                {
                    target = iventory.GetPortrait(0);
                }
            }

            var rarity = TableCreatureItem.GetItemRarity(target.itemData.tableIndex);
            var maxUpgradeTier = TableCreatureItemUpgrade.GetMaxUpgradeItemTier(rarity);
            if (maxUpgradeTier == target.itemData.plusLevel)
            {
                _isMaxReinforceItem_SetArrowToItemInventory = true;
            }
            else
            {
                _isMaxReinforceItem_SetArrowToItemInventory = false;
            }

            SetTutorialButton(target.GetComponent<UIButton>(), 0, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// Parameter 0 is a file name. When SetArrowToItemInventory found a maxed item, the current
        /// run is abandoned by clearing _isRunTutorial, so RunTutorial's running check passes, and
        /// the given file starts as ItemEquipTutorial. The new run id makes the old coroutine stop.
        /// </summary>
        void CheckReinforceValueSetArrowToItemInventory(params object[] parameters)
        {
            string filePath = (string)parameters[0];

            if (_isMaxReinforceItem_SetArrowToItemInventory)
            {
                _isRunTutorial = false;
                RunTutorial(TutorialNo.ItemEquipTutorial, filePath, true);
            }
        }

        /// <summary>
        /// Parameters are an int item table number and a float offset. The number is replaced by
        /// the first entry of tutorial reward list 22 when that list is not empty. An item missing
        /// from the inventory falls back to the first portrait.
        /// </summary>
        void SetArrowToItemReinforceInventory(params object[] parameters)
        {
            int itemTableIndex = (int)parameters[0];
            var addYPos = (float)parameters[1];

            List<int> itemIndexList = TableTutorialReward.GetRewardNoList(22);
            if (itemIndexList.Count > 0)
            {
                itemTableIndex = itemIndexList[0];
            }

            ItemMixAndReinforceView popup = (ItemMixAndReinforceView)ContentsViewBase.GetView(ViewNo.ItemReinforce);
            var portrait = popup.inventory.GetPortraitByTableId(itemTableIndex);

            if (portrait == null)
            {
                portrait = popup.inventory.GetPortrait(0);
            }

            SetTutorialButton(portrait.GetComponent<UIButton>(), 0, addYPos, OnClickOriginalButton);
        }

        void SetArrowToReinforceButton_ItemMixAndReinforceView(params object[] parameters)
        {
            var addYPos = (float)parameters[0];
            ItemMixAndReinforceView popup = (ItemMixAndReinforceView)ContentsViewBase.GetView(ViewNo.ItemReinforce);
            SetTutorialButton(popup.confirmButton, 0, addYPos, OnClickOriginalButton);
        }

        void SetArrowToPortraitLargePopupDoneButton(params object[] parameters)
        {
            var addYPos = (float)parameters[0];

            PortraitPopup popup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitLargePopup);
            SetTutorialButton(popup.doneButton, 0, addYPos, OnClickOriginalButton);
        }

        void SetArrowToPvPBattleStart(params object[] parameters)
        {
            var addYPos = (float)parameters[0];

            var pvpView = (PvPMainView)ContentsViewBase.GetView(ViewNo.PVP);

            SetTutorialButton(pvpView.oneBattleButton, 0, addYPos, OnClickOriginalButton);
        }

        /// <summary>
        /// Polls every frame until the list reports its items built or 10 seconds pass. It then
        /// runs and clears the pending callback with the original parameters, so a timeout still
        /// runs it.
        /// </summary>
        IEnumerator WaitListViewMakingSimpleInfo(ListViewerBase listViewerBase, params object[] parameters)
        {
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start();

            while (!listViewerBase.IsMakeCompleteSimpleInfo())
            {
                if (watch.Elapsed.TotalSeconds > 10)
                {
                    break;
                }

                yield return null;
            }

            watch.Stop();
            if(_Callback_MakedSimpleinfo != null)
            {
                _Callback_MakedSimpleinfo(parameters);
                _Callback_MakedSimpleinfo = null;
            }
        }

        /// <summary>
        /// Popup variant of the list wait. After 10 seconds it opens the restart error popup, whose
        /// confirm button restarts the game, and still runs the callback. A 0.25 s pause always
        /// comes before the callback.
        /// </summary>
        IEnumerator WaitPopupListViewMakingSimpleInfo(ListPopupBase listpopupBase, params object[] parameters)
        {
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start();

            while (!listpopupBase.IsMakeCompleteSimpleInfo())
            {
                if (watch.Elapsed.TotalSeconds > 10)
                {
                    GlobalSystemPopup.OpenPopup();

                    GlobalSystemPopup.SetPopup(
                                     "Title_ConnectError_Restart",
                                     "Cont_ConnectError_Restart",
                                     false);

                    GlobalSystemPopup.SetConfirmationFunc(NetSingleton<GameNetHandler_Clone>.instance.ReStartGame);
                    break;
                }

                yield return null;
            }

            yield return new WaitForSeconds(0.25f);

            watch.Stop();
            if (_Callback_MakedSimpleinfo != null)
            {
                _Callback_MakedSimpleinfo(parameters);
                _Callback_MakedSimpleinfo = null;
            }
        }
        #endregion
        #endregion

        #region InGame Function
        #region NoParameter InGame

        /// <summary>
        /// 게임내에서 사용하는 CallFunc 파싱
        /// </summary>
        void RegisterInGameCallFuncs()
        {
            // In-game functions act on GameHandler's teams, tiles and UI. The comment after each
            // registration gives its parameters in order.
            RegisterNoParamFunc(CreateDungeonObject, NoParamsFuncType.CreateDungeonObject);                     //임의 던젼 오브젝트 배치
            RegisterNoParamFunc(CreateNpcEnemy, NoParamsFuncType.CreateNpcEnemy);                               //임의 적크리쳐 배치
            RegisterNoParamFunc(CreatePlayer, NoParamsFuncType.CreatePlayer);                                   //기존 플레이어 + 서브 플레이어
            RegisterNoParamFunc(CreateFriend, NoParamsFuncType.CreateFriend);                                   //친구 배치
            RegisterNoParamFunc(ApplyLeaderSkill, NoParamsFuncType.ApplyLeaderSkill);                           //리더스킬 동작(사용되는 곳이 없을 듯)
            RegisterNoParamFunc(ChangeTurn, NoParamsFuncType.ChangeTurn);                                       //같은 팀 두번째 턴부터 내부 로직 실행        
            RegisterNoParamFunc(SetPlayerTurnEffect, NoParamsFuncType.SetPlayerTurnEffect);                     //플레이어 팀 턴 시작 연출
            RegisterNoParamFunc(SetEnemyTurnEffect, NoParamsFuncType.SetEnemyTurnEffect);                       //찐적 팀 턴 시작 연출
            RegisterNoParamFunc(CombatStateNone, NoParamsFuncType.CombatStateNone);                             //컴뱃 스테이트 None으로.. 
            RegisterNoParamFunc(ReviveAllPlayerCreature, NoParamsFuncType.ReviveAllPlayerCreature);             //모든 크리쳐 사망시 게임 결과창 까지 오게됨 다시 부활
            RegisterNoParamFunc(DestroyAllDeadPlayer, NoParamsFuncType.DestroyAllDeadPlayer);                   //모든 클라이언트 위치 크리쳐 삭제함
            RegisterNoParamFunc(RunResult, NoParamsFuncType.RunResult);                                         //승리, 패배 등
            RegisterNoParamFunc(ChargingEnergyAllPlayer, NoParamsFuncType.ChargingEnergyAllPlayer);             //모든 플레이어 궁극기 게이지 모두 채워줌
            RegisterNoParamFunc(ShowMoveableMark, NoParamsFuncType.ShowMoveableMark);                           //이동가능 표시 보여줌
            RegisterNoParamFunc(ShowSelectTileMark, NoParamsFuncType.ShowSelectTileMark);                       //선택타일 표시
            RegisterNoParamFunc(CheckDeadEnemyFreeCombat, NoParamsFuncType.CheckDeadEnemyFreeCombat);           //적크리쳐 모두 사망시 결과창 이동
            RegisterNoParamFunc(ResetArrowRotation, NoParamsFuncType.ResetArrowRotation);                       //화살표 회전값 초기화
            RegisterNoParamFunc(CheckAutoButton, NoParamsFuncType.CheckAutoButton);                             //자동진행 버튼 클릭시 튜토리얼 종료

            //파라미터 필요 - 인자 ()괄호 안은 해당 파라미터 번호
            RegisterParamFunc(ChargingEnergy, ParamsFuncType.ChargingEnergy);                                   //해당(플레이어/몬스터 위치) 크리쳐(파라미터) 궁극기 게이지 채움
            RegisterParamFunc(CreateInputPlayer, ParamsFuncType.CreateInputPlayer);
            RegisterParamFunc(CreateIntputListPlayers, ParamsFuncType.CreateIntputListPlayers);
            RegisterParamFunc(CreateInputDungeonObject, ParamsFuncType.CreateInputDungeonObject);               //0. -1 이나 무작위 지형 생성시 빈 타일에, 1. 0: 몬스터, 1: 기사, 2: 마법사, 3:사제, 4:아이템
            RegisterParamFunc(OpenTalkBox, ParamsFuncType.OpenTalkBox);                                         //0. 플레이어, 1. 몬스터, 2. 플레이어 팀멤버 위치, 3. \n을 인식하지 못하여 ; 로 해줌
            RegisterParamFunc(UseSkill, ParamsFuncType.UseSkill);                                               //0. 플레이어, 1. 몬스터, 2. 팀멤버 위치에서 해당 (0,1,2(사제의 경우 1, 2))스킬 사용
            RegisterParamFunc(UseSkillBySkillIdNoClearDungeon, ParamsFuncType.UseSkillBySkillIdNoClearDungeon); //0. 플레이어, 1. 몬스터, 2. 팀멤버 위치에서 해당 스킬아이디 스킬 사용
            RegisterParamFunc(UseSkillBySkillId, ParamsFuncType.UseSkillBySkillId);                             //0. 플레이어, 1. 몬스터, 2. 팀멤버 위치에서 해당 스킬아이디 스킬 사용
            RegisterParamFunc(SetMoveTarget, ParamsFuncType.SetMoveTarget);                                     //이동 연출(이동 가능 표시 활성화 포함): 0. 팀 1. 형상 2. 위치할 타일번호
            RegisterParamFunc(SetMoveTargetHealPotion, ParamsFuncType.SetMoveTargetHealPotion);                 //물약 이동 타겟
            RegisterParamFunc(ShowArrowToHealPotion, ParamsFuncType.ShowArrowToHealPotion);                     //화살표
            RegisterParamFunc(ShowFingerToHealPotion, ParamsFuncType.ShowFingerToHealPotion);                   //손가락
            RegisterParamFunc(SetIndicateSkillBtn, ParamsFuncType.SetIndicateSkillBtn);                         //하단 UI 형상초상화 숨기고 방향 가르침
            RegisterParamFunc(SetTutorialState, ParamsFuncType.SetTutorialState);                               //튜토리얼 스테이트 변경
            RegisterParamFunc(ShowAnimationText, ParamsFuncType.ShowAnimationText);                             //애니메이션 텍스트 출력
            RegisterParamFunc(ShowAllUI, ParamsFuncType.ShowAllUI);                                             //인게임UI 표시
            RegisterParamFunc(ChangeCombatState, ParamsFuncType.ChangeCombatState);                             //전투 상태 변화
            RegisterParamFunc(PrintWarningMessage, ParamsFuncType.PrintWarningMessage);                         //경고 메시지 출력
            RegisterParamFunc(ShowAnimText, ParamsFuncType.ShowAnimText);                                       //애니메이션 텍스트 출력
            RegisterParamFunc(DeadAllPlayerCreatureBySkill, ParamsFuncType.DeadAllPlayerCreatureBySkill);       //상대편에서 스킬로 플레이어 땅에 데미지 0.15 초간격으로 죽임
            RegisterParamFunc(PreLoadCreature, ParamsFuncType.PreLoadCreature);                                 //크리쳐 미리 불러오기
            RegisterParamFunc(SetArrowToInGame, ParamsFuncType.SetArrowToInGame);                               //인게임에서 화살표 표시 : 각각의 좌표(주로 클라이언트 위치에서 일부 변경해 쓰므로)
            RegisterParamFunc(ShowAutoButton, ParamsFuncType.ShowAutoButton);                                   //자동진행 버튼 띄우기
            RegisterParamFunc(RunResult, ParamsFuncType.RunResult);                                             //결과창  0. 승리, 1. 패배, 2. 도주금지, 3. 가방부족. 4. 무승부, 5. 결투 포기(도주), 6. 강제로 승리 시킴, 7. 콘티뉴 열기
            RegisterParamFunc(SetHP, ParamsFuncType.SetHP);                                                     //0. 팀구성, 1. 형상, 2. hp(0.2는 20퍼센트)
        }

        /// <summary>
        /// Public so that other code can add or replace a slot. A later registration for the same
        /// type overwrites the earlier one.
        /// </summary>
        public void RegisterNoParamFunc(funcNoParamsDelegate func, NoParamsFuncType funcType)
        {
            _funcNoParamsDelegates[(int)funcType] = func;
        }

        public void RegisterParamFunc(funcParamsDelegate func, ParamsFuncType funcType)
        {
            _funcParamsDelegates[(int)funcType] = func;
        }

        #region function 함수 NoParameter

        /// <summary>
        /// 임의 던젼 오브젝트 배번
        /// </summary>
        void CreateDungeonObject()
        {
            GameHandler.dungeon.CreateDungeonObject();
        }

        /// <summary>
        /// 임의 적크리쳐 배치
        /// </summary>
        void CreateNpcEnemy()
        {
            GameHandler.creature.CreateEnemyCreaturesInStoryDungeon();
        }

        /// <summary>
        /// 기존 플레이어 + 서브 플레이어
        /// </summary>
        void CreatePlayer()
        {
            GameHandler.creature.CreatePlayerCreatureInGame();
        }

        /// <summary>
        /// 친구 배치
        /// </summary>
        void CreateFriend()
        {
            GameHandler.creature.CreateFreindCreature();
        }

        /// <summary>
        /// 리더스킬 동작(사용되는 곳이 없을 듯)
        /// </summary>
        void ApplyLeaderSkill()
        {
            CreatureSkill.UseLeaderSkillForTeam(TeamEnum.None);
        }

        /// <summary>
        /// 같은팀+SubPlayer(-1) 이면 내부 로직 실행
        /// </summary>
        void ChangeTurn()
        {
            // _changeCombatStateFunc must be assigned by combat code before a script calls this.
            _changeCombatStateFunc(CombatState.ChangeTurn);
        }

        /// <summary>
        /// 플레이어팀 턴 시작 연출
        /// </summary>
        void SetPlayerTurnEffect()
        {
            // Resets the picking data, clears combat data, makes the blue team current, stops the
            // current team's attack arrows and shows the turn text. _resetPickingDataFunc must
            // already be assigned.
            _resetPickingDataFunc();

            CreatureActivatior.ClearAllCreatureCombatData();
            GameHandler.data.currentTeam = TeamEnum.BlueTeam;
            CreatureAttackArrow.StopArrowAnimationCurrentTeam();
            GameHandler.direction.ShowAnimationText(AnimTextType.PlayerTurn);
        }

        /// <summary>
        /// 찐적팀 턴 시작 연출
        /// </summary>
        void SetEnemyTurnEffect()
        {
            // Mirror of SetPlayerTurnEffect for the red team.
            _resetPickingDataFunc();

            CreatureActivatior.ClearAllCreatureCombatData();
            GameHandler.data.currentTeam = TeamEnum.RedTeam;
            CreatureAttackArrow.StopArrowAnimationCurrentTeam();
            GameHandler.direction.ShowAnimationText(AnimTextType.EnemyTurn);
        }

        /// <summary>
        /// 컴뱃 스테이트 None으로..
        /// </summary>
        void CombatStateNone()
        {
            _changeCombatStateFunc(CombatState.None);
        }

        /// <summary>
        /// 모든 크리쳐 사망시 게임 결과창 까지 오게됨 다시 부활
        /// </summary>
        void ReviveAllPlayerCreature()
        {
            // _ReviveAllPlayerCreatureFunc must already be assigned.
            _ReviveAllPlayerCreatureFunc();
        }

        /// <summary>
        /// 모든 클라이언트 위치 크리쳐 삭제함
        /// </summary>
        void DestroyAllDeadPlayer()
        {
            // Nulls each entry, then empties the list. Formation indexes into blueTeamCreatures
            // are invalid until players are created again.
            for (var i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
            {
                GameHandler.data.blueTeamCreatures[i] = null;
            }
            GameHandler.data.blueTeamCreatures.Clear();
        }

        /// <summary>
        /// 승리, 패배 등
        /// </summary>
        void RunResult()
        {
            // Runs the ending that matches the result already stored in GameHandler.data. Other
            // result values do nothing.
            switch (GameHandler.data.resultState)
            {
                case ResultState.Victory:
                    GameHandler.direction.ProduceWin();
                    break;
                case ResultState.Defeat:
                    StartCoroutine(GameHandler.direction.ProduceDefeatCoroutine());
                    break;
                case ResultState.Draw:
                    StartCoroutine(GameHandler.direction.ProduceDrawCoroutine());
                    break;
                case ResultState.Giveup:
                    StartCoroutine(GameHandler.direction.ProduceGiveupCoroutine());
                    break;
                case ResultState.Continue:
                    GameHandler.direction.ContinueGameByGEM();
                    break;
            }
        }

        /// <summary>
        /// 모든 플레이어 궁극기 게이지 모두 채워줌
        /// </summary>
        void ChargingEnergyAllPlayer()
        {
            for (var i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
            {
                GameHandler.data.blueTeamCreatures[i].GetCreatureskill().DirectChargeSkillEnergy(true);
            }
        }

        /// <summary>
        /// 이동가능 표시 보여줌
        /// </summary>
        void ShowMoveableMark()
        {
            // Needs a target creature from SetMoveTarget or SetMoveTargetHealPotion. The flag is
            // raised for other code to read.
            if (_tutorialTargetCreature == null)
            {
                return;
            }

            TileHandler.ShowMovableMark(_tutorialTargetCreature, true);
            _isShowMoveableMark = true;
        }

        /// <summary>
        /// 선택타일 표시
        /// </summary>
        void ShowSelectTileMark()
        {
            // Uses _tutorialTargetTile, so a move target must be set first.
            var tile = GameHandler.data.GetTileInfo(_tutorialTargetTile);
            GameHandler.direction.ShowSelectedTileMark(tile, true);
        }

        /// <summary>
        /// 적크리쳐 모두 사망시 결과창 이동
        /// </summary>
        void CheckDeadEnemyFreeCombat()
        {
            if (_checkDeadEnemyFreeCombatFunc != null)
            {
                _checkDeadEnemyFreeCombatFunc();
            }
        }

        //화살표 회전값 초기화
        void ResetArrowRotation()
        {
            TutorialArrowRotation(Vector3.zero);
        }

        /// <summary>
        /// 자동진행버튼 누른다면 튜토리얼 도움말 창 닫음 (결과창 등장 시까지 손가락 움직일 수도 있으니 Tutorial_FingerAndArrow에 별도 처리해줌)
        /// </summary>
        void CheckAutoButton()
        {
            // Closes the help text once the auto button has left its None tutorial step.
            if (GameHandler.dungeonUI.autoButtonStepForTutorial != DungeonUI.AutoButtonStepForTutorial.None)
            {
                GameHandler.tutorial.CloseTutorialHelpText();
            }
        }
        #endregion

        #region func InGame

        #endregion

        #region yesParameter InGame

        /// <summary>
        /// Parameters are an int team (0 for blue, anything else for red) and an int formation
        /// index.
        /// </summary>
        void ChargingEnergy(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;

            var teamType = (int)parameters[0];
            var indexCreature = (int)parameters[1];

            if (teamType == 0)
                GameHandler.data.blueTeamCreatures[indexCreature].GetCreatureskill().DirectChargeSkillEnergy(true);
            else
                GameHandler.data.redTeamCreatures[indexCreature].GetCreatureskill().DirectChargeSkillEnergy(true);
        }
        /// <summary>
        /// Parameters are an int tile, an int formation and the int table number of the sub player.
        /// </summary>
        void CreateInputPlayer(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            var createTileIndex = (int)parameters[0];
            var indexCreature = (Formation)(int)parameters[1];
            var subPlayerTableNo = (int)parameters[2];

            GameHandler.creature.CreatePlayerByTutorial(subPlayerTableNo, indexCreature, createTileIndex);
        }

        /// <summary>
        /// Every parameter is an int formation, and all of them are passed as one list.
        /// </summary>
        void CreateIntputListPlayers(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            List<int> formationList = new List<int>();
            for (int i = 0; i < parameters.Length; ++i)
            {
                formationList.Add((int)parameters[i]);
            }
            GameHandler.creature.CreatePlayerByTutorial(formationList);
        }

        /// <summary>
        /// Parameters are an int tile (-1 for a random empty tile) and an int object type. If no
        /// empty tile is found, nothing is created.
        /// </summary>
        void CreateInputDungeonObject(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            int tileIndex = (int)parameters[0];
            int objType = (int)parameters[1];

            if (tileIndex == -1)
                tileIndex = GameHandler.dungeon.GetRandomEmptyTile();

            if (tileIndex == -1)
                return;

            Tile tile = GameHandler.data.GetTileInfo(tileIndex);
            Vector3 tilePos = tile.transform.position;
            TileObject tileObj = tile._tileObjectInfo;

            tileObj.CreateTileObject(tileIndex, objType, tilePos, GameHandler.dungeon.dungeonObjectRoot);
        }

        /// <summary>
        /// Parameters are an int team (0 for blue), an int formation and a string message. An index
        /// past the team's last creature is ignored. The message arrives lowercased and cut at its
        /// first '_', and any comma in it would start a new parameter.
        /// </summary>
        void OpenTalkBox(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            int teamType = (int)parameters[0];
            int creatureFormation = (int)parameters[1];
            string message = (string)parameters[2];

            if (teamType == 0)
            {
                if (creatureFormation > GameHandler.data.blueTeamCreatures.Count - 1)
                    return;

                GameHandler.data.blueTeamCreatures[creatureFormation].OpenTalkBox(message);
            }
            else
            {
                if (creatureFormation > GameHandler.data.redTeamCreatures.Count - 1)
                    return;

                GameHandler.data.redTeamCreatures[creatureFormation].OpenTalkBox(message);
            }
        }

        /// <summary>
        /// Parameters are an int team and an int formation. -1 or an index past the team size is
        /// ignored. Blue fires as Player and red as AI, and the help text is closed first.
        /// </summary>
        void UseSkill(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            CloseTutorialHelpText();

            var teamType = (int)parameters[0];
            var formation = (int)parameters[1];

            if (formation == -1)
                return;//팀에 서브 포지션으로 참여한적이 한번도 없었을 경우 ?

            if (formation >= (teamType == 0 ? GameHandler.data.blueTeamCreatures : GameHandler.data.redTeamCreatures).Count)
                return;

            if (teamType == 0)
                GameHandler.data.blueTeamCreatures[formation].GetCreatureskill().UseActiveSkill(SkillUserType.Player);
            else
                GameHandler.data.redTeamCreatures[formation].GetCreatureskill().UseActiveSkill(SkillUserType.AI);
        }

        /// <summary>
        /// Parameters are an int team, an int formation and an int skill id. Either team fires the
        /// skill as SkillUserType.Tutorial.
        /// </summary>
        void UseSkillBySkillIdNoClearDungeon(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            CloseTutorialHelpText();

            var teamType = (int)parameters[0];
            var formation = (int)parameters[1];
            var skillId = (int)parameters[2];

            CreatureActivatior creature = null;
            SkillUserType skillUserType = SkillUserType.Player;

            if (teamType == 0)
                creature = GameHandler.data.blueTeamCreatures[formation];
            else
                creature = GameHandler.data.redTeamCreatures[formation];
            skillUserType = SkillUserType.Tutorial;
            CreatureSkill skill = creature.GetCreatureskill();
            skill.SetCreatureSkillIndex(skillId);
            skill.UseActiveSkill(skillUserType);
        }

        /// <summary>
        /// Same as UseSkillBySkillIdNoClearDungeon, except that blue fires as Player and red as AI.
        /// </summary>
        void UseSkillBySkillId(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            CloseTutorialHelpText();

            var teamType = (int)parameters[0];
            var formation = (int)parameters[1];
            var skillId = (int)parameters[2];

            CreatureActivatior creature = null;
            SkillUserType skillUserType = SkillUserType.Player;

            if (teamType == 0)
            {
                creature = GameHandler.data.blueTeamCreatures[formation];
                skillUserType = SkillUserType.Player;
            }
            else
            {
                creature = GameHandler.data.redTeamCreatures[formation];
                skillUserType = SkillUserType.AI;
            }

            CreatureSkill skill = creature.GetCreatureskill();
            skill.SetCreatureSkillIndex(skillId);
            skill.UseActiveSkill(skillUserType);
        }

        /// <summary>
        /// Parameters are an int team, an int formation and an int target tile. Stores the target
        /// creature and tile, puts the arrow on the tile, animates the finger from the creature's
        /// first tile to it, and marks the creature's current tile.
        /// </summary>
        void SetMoveTarget(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            var teamType = (TeamEnum)(int)parameters[0];
            var formation = (int)parameters[1];
            var tileIndex = (int)parameters[2];
            _tutorialTargetTile = tileIndex;

            if (teamType == TeamEnum.BlueTeam)
            {
                _tutorialTargetCreature = GameHandler.data.blueTeamCreatures[formation];
            }
            else
            {
                _tutorialTargetCreature = GameHandler.data.redTeamCreatures[formation];
            }

            Tile tile = GameHandler.data.GetTileInfo(_tutorialTargetTile);
            var arrowPos = tile.transform.localPosition;
            ShowTutorialArrow(arrowPos, 0f, 0f, false);
            ShowTutorialFinger(_tutorialTargetCreature.GetCreatureGameData().tileIndexArray[0]);
            GameHandler.direction.ShowCurrentTileMark(_tutorialTargetCreature.GetCreatureGameData().tileIndexArray[0]);
        }

        /// <summary>
        /// Like SetMoveTarget, but the target tile is the heal object's tile from TileHandler, and
        /// only the current tile is marked, with no arrow or finger.
        /// </summary>
        void SetMoveTargetHealPotion(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            var teamType = (TeamEnum)(int)parameters[0];
            var formation = (int)parameters[1];

            int healPotionTileIndex = TileHandler.FindHealObjectTile();
            _tutorialTargetTile = healPotionTileIndex;
            if (teamType == TeamEnum.BlueTeam)
            {
                _tutorialTargetCreature = GameHandler.data.blueTeamCreatures[formation];
            }
            else
            {
                _tutorialTargetCreature = GameHandler.data.redTeamCreatures[formation];
            }
            GameHandler.direction.ShowCurrentTileMark(_tutorialTargetCreature.GetCreatureGameData().tileIndexArray[0]);
        }
        /// <summary>
        /// Puts the arrow 40 above the heal object's tile. Does nothing when there is none (-1).
        /// </summary>
        void ShowArrowToHealPotion(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            var teamType = (TeamEnum)(int)parameters[0];
            var formation = (int)parameters[1];
            int healPotionTileIndex = TileHandler.FindHealObjectTile();
            if (healPotionTileIndex == -1)
                return;
            Tile tile = GameHandler.data.GetTileInfo(healPotionTileIndex);
            var arrowPos = tile.transform.localPosition;
            ShowTutorialArrow(arrowPos, 0f, 40f, false);
        }

        /// <summary>
        /// The finger ends at _tutorialTargetTile, not at the heal tile it checks, so
        /// SetMoveTargetHealPotion must run first for the finger to aim at the potion.
        /// </summary>
        void ShowFingerToHealPotion(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            var teamType = (TeamEnum)(int)parameters[0];
            var formation = (int)parameters[1];
            CreatureActivatior creature = null;
            if (teamType == TeamEnum.BlueTeam)
            {
                creature = GameHandler.data.blueTeamCreatures[formation];
            }
            else
            {
                creature = GameHandler.data.redTeamCreatures[formation];
            }
            int healPotionTileIndex = TileHandler.FindHealObjectTile();
            if (healPotionTileIndex == -1)
                return;
            Tile targetTile = GameHandler.data.GetTileInfo(_tutorialTargetTile);
            var arrowPos = targetTile.transform.localPosition;

            if (creature == null)
                return;
            ShowTutorialFinger(creature.GetCreatureGameData().tileIndexArray[0]);
        }

        /// <summary>
        /// Parameter 0 is the int formation of the blue creature whose skill portrait gets the
        /// arrow.
        /// </summary>
        void SetIndicateSkillBtn(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            var formation = (int)parameters[0];
            ShowTutorialArrowToPortrait(formation, false);
        }

        void SetTutorialState(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            // Parameter 0 is the state value. Setting it releases a -waitfortutorialstate wait for
            // that state.
            var state = (TutorialState)(int)parameters[0];
            _tutorialState = state;
        }

        void ShowAnimationText(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            // Parameter 0 is the AnimTextType value to show.
            var animType = (AnimTextType)(int)parameters[0];
            GameHandler.direction.ShowAnimationText(animType);
        }

        void ShowAllUI(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            // Parameter 0 is a bool. Fades the top UI, the portraits and the boss portrait
            // together over 0.5.
            var isShow = (bool)parameters[0];
            GameHandler.dungeonUI.ShowTopUI(isShow, 0.5f);
            GameHandler.dungeonUI.ShowPortraits(isShow, 0.5f);
            GameHandler.dungeonUI.ShowBossPortrait(isShow, 0.5f);
        }

        void ChangeCombatState(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;

            // Parameter 0 is the CombatState value. It is ignored when no combat callback is
            // assigned.
            var state = (CombatState)(int)parameters[0];
            if (_changeCombatStateFunc != null)
            {
                _changeCombatStateFunc(state);
            }
        }

        void PrintWarningMessage(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            string valueKeyword = (string)parameters[0];
            var message = Localization.Get(valueKeyword);

            GameObject atkTextPrefab = ResourceLoader.CreatePrefab(Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName("ui_field_warning"), GameHandler.damage.fontRootDamage);
        }

        void ShowAnimText(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            AnimTextType textType = (AnimTextType)(int)parameters[0];
            GameHandler.direction.ShowAnimationText(textType);
        }

        void DeadAllPlayerCreatureBySkill(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            // Parameter 0 indexes redTeamCreatures, and parameter 1 is the skill id.
            var redTeamTableno = (int)parameters[0];
            var skillno = (int)parameters[1];
            StartCoroutine(DeadAllPlayerCreatureCoroutine(redTeamTableno, skillno));
        }

        /// <summary>
        /// Each blue creature in turn loses its max HP, updates its gauge, plays the skill hit and
        /// shows max HP times 10 as damage, 0.15 s apart. For example, three creatures take about
        /// 0.45 s, and 500 max HP shows 5000.
        /// </summary>
        IEnumerator DeadAllPlayerCreatureCoroutine(int formation, int skillId)
        {
            CreatureActivatior redCreature = GameHandler.data.redTeamCreatures[formation];
            CreatureActivatior blueCreature = null;

            for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
            {
                blueCreature = GameHandler.data.blueTeamCreatures[i];
                blueCreature.DecreaseHP(blueCreature.GetCreatureGameData().maxHP);
                blueCreature.SyncHPGauge();

                blueCreature.UnderAttackBySkill(skillId);
                GameHandler.damage.ShowSkillDamage(skillId, blueCreature.transform.position, blueCreature.GetCreatureGameData().maxHP * 10, 0.75f);
                yield return new WaitForSeconds(0.15f);
            }
        }

        /// <summary>
        /// Every parameter is an int creature table number whose model prefab is loaded ahead of
        /// use.
        /// </summary>
        void PreLoadCreature(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            int tableno = -1;
            for (int i = 0; i < parameters.Length; ++i)
            {
                tableno = (int)parameters[i];
                string modelName = TableCreature.GetResource(tableno);
                ResourceLoader.LoadResource(Util.Path.GetCreatureFolder(modelName), modelName + ".prefab");
            }
        }

        /// <summary>
        /// Parameters are float x, float y and a float gap. The gap is added to y once for the base
        /// point and again for the arrow. For example, (0, 100, 20) puts the background at (0, 120)
        /// and the arrow at (0, 140), bobbing to 145.
        /// </summary>
        void SetArrowToInGame(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;

            float left = (float)parameters[0];
            float center = (float)parameters[1];
            float right = (float)parameters[2];

            var arrowPos = new Vector3(left, center + right, 0f);
            ShowTutorialArrow(arrowPos, 0f, right, false);
        }

        void ShowAutoButton(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            bool isShow = (bool)parameters[0];
            GameHandler.dungeonUI.ShowAutoButton(isShow, 0.5f);
        }

        /// <summary>
        /// Parameter 0 is an int code: 0 win, 1 defeat, 4 draw, 5 give up, 7 continue by gem. Other
        /// codes do nothing.
        /// </summary>
        public void RunResult(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            int victory_state = (int)parameters[0];
            switch (victory_state)
            {
                case 0://승리
                    GameHandler.direction.ProduceWin();
                    break;
                case 1://패배
                    StartCoroutine(GameHandler.direction.ProduceDefeatCoroutine());
                    break;
                case 4://무승부
                    StartCoroutine(GameHandler.direction.ProduceDrawCoroutine());
                    break;
                case 5://결투포기(도망)
                    StartCoroutine(GameHandler.direction.ProduceGiveupCoroutine());
                    break;
                case 7:
                    GameHandler.direction.ContinueGameByGEM();
                    break;
            }
        }

        /// <summary>
        /// Parameters are an int team, an int formation and a float fraction. Removes that fraction
        /// of GetCreatureHp's value, rounded down; for example, 800 with 0.25 removes 200.
        /// </summary>
        void SetHP(params object[] parameters)
        {
            if (!CheckParameter(parameters))
                return;
            var teamNumber = (TeamEnum)(int)parameters[0];
            var formation = (int)parameters[1];
            var percentHP = (float)parameters[2];

            CreatureActivatior target = null;
            if (teamNumber == TeamEnum.BlueTeam)
            {
                target = GameHandler.data.blueTeamCreatures[formation];
            }
            else
            {
                target = GameHandler.data.redTeamCreatures[formation];
            }

            if (target == null)
                return;

            var damage = target.GetCreatureHp() * percentHP;
            target.DecreaseHP(Mathf.FloorToInt(damage));
            target.SyncHPGauge();
        }
        #endregion
        #endregion
        #endregion

        #region Common Func
        /// <summary>
        /// Shared guard for the parameter functions. It returns false for a null or empty array, so
        /// the calling function does nothing.
        /// </summary>
        bool CheckParameter(params object[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            if (parameters.Length == 0)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
