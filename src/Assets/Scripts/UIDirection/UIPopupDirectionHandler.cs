/*
 * Shows post-battle and login popups and reward effects on the contents screen one at a time,
 * driven by flags on the cached DirectionFlags instance. CheckWithDirection is the entry point: it
 * first tries the post-dungeon boss dialogue, with RunDirection as that dialogue's completion
 * callback; otherwise it passes through the advertisement web views and the package promotion web
 * views before reaching RunDirection. RunDirection handles only the first raised flag in a fixed
 * priority chain. Most handlers clear their flag and then re-enter CheckWithDirection, either
 * directly or as a popup close callback, so the flags drain one popup per pass. Awake must run
 * before any of this, because every handler reads and writes flags through _flagInstance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using creatures;

namespace Creatures
{
    /// <summary>
    /// Singleton component whose transform and coroutine runner are used by all the
    /// UIDirectionHandler effects started below.
    /// </summary>
    public class UIPopupDirectionHandler : MonoSingleton<UIPopupDirectionHandler>
    {
        //앱평가 유도팝업을 띄우기 전에 시스템 팝업이 떳는지 체크해야하는데,
        //유도팝업 하다가 결제 화면으로 넘어가면 빠져나가는지 확인하기 위한 변수
        public static bool _staticIsOpenAppReview = false;

        /// <summary>
        /// Cached once in Awake; every flag read and write in this class goes through this
        /// reference.
        /// </summary>
        DirectionFlags _flagInstance;
        /// <summary>
        /// Cached in Awake and passed to every UIDirectionHandler coroutine started here.
        /// </summary>
        Transform _transform;
        /// <summary>
        /// Becomes true once the post-dungeon dialogue has opened and is never reset here, so
        /// PostDungeonDialogue opens a dialogue at most once for the life of this component.
        /// </summary>
        bool _isShowDialog;

        public void Awake()
        {
            _flagInstance = DirectionFlags.instance;
            _transform = transform;
        }

        /// <summary>
        /// Popups pass this method as their close callback to continue the chain. When a dialogue
        /// opens, RunDirection runs after the dialogue completes; when none opens, control goes
        /// through the advertisement step instead.
        /// </summary>
        public void CheckWithDirection()
        {
            if (!PostDungeonDialogue(RunDirection))
            {
                RunDirectionAfterAdvertise();
            }
        }

        /// <summary>
        /// 연출팝업 연출 순서를 나타냅니다.
        /// </summary>
        public void RunDirection()
        {
            //리벤지빅보스 튜토리얼 시나리오 진행 중
            if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss))
            {
                // While the RevengeBigboss tutorial is unfinished, the SNS lead popup is cancelled
                // so it can never be chosen later in this chain.
                _flagInstance.isSNSLoginPopup = false;
            }
            //리벤지빅보스 튜토리얼 시나리오 종료후 클리어 시
            else if (_flagInstance.isRevengeBigBossClear)
            {
                // The flag is cleared before the tutorial starts so the next pass does not start
                // it again; the return keeps every other popup out of this pass.
                _flagInstance.isRevengeBigBossClear = false;
                TutorialHandler.instance.RunTutorial(TutorialNo.RevengeBigboss, "TutorialContentsBigbossClear");
                return;
            }

            // Each call acts on only the first raised flag, so the branch order is the priority.
            // For example, if isDailyRewardPopup is set and chanagedRank is 3, the daily popup
            // opens first, and the rank-up effect runs only on a later pass after that popup
            // closes and clears its flag. A handler that returns without clearing its flag stops
            // the chain for that pass.
            if (_flagInstance.isStartPresentPopup)
            {
                StartPresentPopupDirection();
            }
            else if (_flagInstance.isComebackPopup)
            {
                ComebackPopupDirection();
            }
            else if (_flagInstance.isDailyRewardPopup)
            {
                DailyPopupDirection();
            }
            else if (_flagInstance.isNewUserWelcomePopup)
            {
                NewUserWelcomeDirection();
            }
            else if (_flagInstance.isNewRubyKingTop3Popup)
            {
                OpenRubyKingTop3();
            }
            else if (_flagInstance.isSNSLoginPopup)
            {
                SNSLoginLeadPopupDirection();
            }
            else if (_flagInstance.chanagedRank > 0)
            {
                RankUpDirection();
            }
            else if (_flagInstance.isActivateMaxLevel)
            {
                MaxLevelDirection();
            }
            else if (_flagInstance.currentLeague > _flagInstance.previousLeague)
            {
                // The sign of currentLeague minus previousLeague picks promotion (true) or
                // demotion (false); equal leagues fall through to the achievement check.
                LeagueUpDirection(true);
            }
            else if (_flagInstance.currentLeague < _flagInstance.previousLeague)
            {
                LeagueUpDirection(false);
            }
            else if (_flagInstance.isActivateAchievement)
            {
                AchievementDirection();
            }
            else if (_flagInstance.isActivateQuest)
            {
                QuestDailyDirection();
            }
            else if (_flagInstance.isEventQuest)
            {
                EventQuestDirection();
            }
            else if (_flagInstance.isGuildQuest)
            {
                GuildQuestDirection();
            }
            else if (_flagInstance.isActivateTutorial)
            {
                TutorialDirection();
            }
            else if(_flagInstance.isAppRevewSystemPopup)
            {
                OpenAppReviewSystemPopup();
            }
            //이벤트 유도 팝업은 AppReview보다 뒤에 와야한다(Localize 문제)
            else if (_flagInstance.isRecommendEventPopup)
            {
                RecommendEventPopupDirection();
            }
            //이벤트 팝업 이후에는 등록 할 팝업들간의 우선순위를 고려해주세요!
            else if (_flagInstance.isInducePopup)
            {
                InducePopupDirection();
            }
            else if (_flagInstance.isMainQuest)
            {
                MainQuestDirection();
            }
            else if (_flagInstance.tutorialRankFlag != -1)
            {
                CheckRankUpTutorial();
            }
            //연출팝업 동적 튜토리얼
            else if (ContentsViewBase.currentView != null)
            {
                // When no flag is raised, this gives the current view a chance to start its own
                // tutorial.
                TutorialHandler.instance.CheckRunTutorial(ContentsViewBase.currentView.viewNo);
            }
        }

        /// <summary>
        /// rankup 튜토리얼 확인, enqueue 실행
        /// </summary>
        void CheckRankUpTutorial()
        {
            // These hold the last rank's tutorial name and its mapped number; each loop iteration
            // overwrites both.
            GameTutorial tName = GameTutorial.None;
            TutorialNo tNo = TutorialNo.None;

            // Checks every rank gained since prevRank, inclusive of the current rank. For example,
            // prevRank 4 and rank 7 checks ranks 5, 6 and 7. If rank is not above prevRank, the
            // loop body never runs.
            for (int i = StorageUser.instance.prevRank + 1; i <= StorageUser.instance.rank; i++)
            {
                tName = TableUserRank.GetStartTutorial(i);

                // Only these eight tutorial kinds map to a TutorialNo; any other value maps to
                // None and is not queued.
                switch (tName)
                {
                    case GameTutorial.TutorialFirstGuild: tNo = TutorialNo.FirstGuild; break;
                    case GameTutorial.TutorialItemGachaBegin: tNo = TutorialNo.ItemTutorial; break;
                    case GameTutorial.TutorialFirstRuins: tNo = TutorialNo.RuinsOpen; break;
                    case GameTutorial.TutorialFirstChTower: tNo = TutorialNo.TowerOpen; break;
                    case GameTutorial.TutorialFirstAdvent: tNo = TutorialNo.AdventOpen; break;
                    case GameTutorial.TutorialFirstPvP: tNo = TutorialNo.FirstPvP; break;
                    case GameTutorial.TutorialFirstRaid: tNo = TutorialNo.FirstRaid; break;
                    case GameTutorial.TutorialFirstChArena: tNo = TutorialNo.ArenaOpen; break;
                    default: tNo = TutorialNo.None; break;
                }

                // A key is queued only for a mapped tutorial that the player has not completed
                // yet.
                if (tNo != TutorialNo.None && !StorageScenario.instance.IsCompletedTutorial(tNo))
                {
                    // The queued key is the enum member name. Outside the main UI view it is
                    // combined with "01", which GetRankUpTutorialNo later strips as a suffix.
                    string tKey = TableUserRank.GetStartTutorial(i).ToString();

                    if (ContentsViewBase.currentView != null && ContentsViewBase.currentView.viewNo != ViewNo.MainUIView)
                    {
                        tKey = Util.Text.StringFormat(new string[] { tKey, "01" });
                    }

                    // The queue belongs to TutorialHandler and persists between calls, so keys
                    // queued here can be consumed on later passes.
                    TutorialHandler.instance.rankupTutorialQueue.Enqueue(tKey);
                }
            }

            if (TutorialHandler.instance.rankupTutorialQueue.Count > 0)
            {
                //One-User-Set로 새로 생긴 컨텐츠들을 메뉴창에 표시하기 위한 갱신
                ContentsViewBase._tabView.MenuIconRefresh();

                // Only one tutorial starts per call; any remaining keys stay queued for later
                // passes through this branch.
                string tutorialKey = TutorialHandler.instance.rankupTutorialQueue.Dequeue();

                // When this key was the last one, the pending rank tutorial marker is reset so
                // RunDirection stops routing to this method.
                if (TutorialHandler.instance.rankupTutorialQueue.Count == 0)
                {
                    _flagInstance.ChangeRankTutorialInfo(-1);
                }

                //튜토리얼이 실행되었다면 MainUI가 MainUI에서 실행된게 아니라면 "01"을 붙여줌
                TutorialHandler.instance.RunTutorial(GetRankUpTutorialNo(tutorialKey), tutorialKey);

                return;
            }
            else if (ContentsViewBase.currentView != null)
            {
                TutorialHandler.instance.CheckRunTutorial(ContentsViewBase.currentView.viewNo);
            }
        }

        /// <summary>
        /// Removes a trailing "01" and parses the rest as a GameTutorial name. For example,
        /// "TutorialFirstPvP01" becomes "TutorialFirstPvP" and maps to FirstPvP. Enum.Parse throws
        /// ArgumentException for a name that is not a GameTutorial member.
        /// </summary>
        TutorialNo GetRankUpTutorialNo(string tutorialKey)
        {
            string name = tutorialKey.EndsWith("01") ? tutorialKey.Substring(0, tutorialKey.Length - 2) : tutorialKey;

            switch ((GameTutorial)Enum.Parse(typeof(GameTutorial), name))
            {
                case GameTutorial.TutorialFirstGuild: return TutorialNo.FirstGuild;
                case GameTutorial.TutorialItemGachaBegin: return TutorialNo.ItemTutorial;
                case GameTutorial.TutorialFirstRuins: return TutorialNo.RuinsOpen;
                case GameTutorial.TutorialFirstChTower: return TutorialNo.TowerOpen;
                case GameTutorial.TutorialFirstAdvent: return TutorialNo.AdventOpen;
                case GameTutorial.TutorialFirstPvP: return TutorialNo.FirstPvP;
                case GameTutorial.TutorialFirstRaid: return TutorialNo.FirstRaid;
                case GameTutorial.TutorialFirstChArena: return TutorialNo.ArenaOpen;
                default: return TutorialNo.None;
            }
        }

        /// <summary>
        /// 현재 씬이 컨텐츠 이거나 리벤지 빅보스를 클리어한 경우에 광고 출력
        /// </summary>
        void RunDirectionAfterAdvertise()
        {
            // Outside the Contents scene, or before the RevengeBigboss tutorial is finished,
            // advertisements and package promotions are skipped and the chain runs at once.
            if (SceneChanger.curScene != SceneList.Contents ||
                !StorageScenario.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss))
            {
                RunDirection();
                return;
            }

            // isOpenAdvertisePopup makes the advertisement step run once; every later call goes
            // straight to the package step.
            if (!_flagInstance.isOpenAdvertisePopup)
            {
                _flagInstance.isOpenAdvertisePopup = true;

                if (StorageGameOption.instance.isOnOffEventPopup)
                {
                    // With no notice URLs configured, the package step follows directly.
                    if (0 >= CreaturesConfig._noticeUrlList.Count)
                    {
                        RunDirectionAfterPackage();
                    }
                    else
                    {
                        // Only URLs whose matching entry in _noticeActiveList is true are shown;
                        // that list is indexed by the same i, so it must be at least as long as
                        // _noticeUrlList.
                        List<string> urlList = new List<string>();

                        for (int i = 0; i < CreaturesConfig._noticeUrlList.Count; i++)
                        {
                            if (CreaturesConfig._noticeActiveList[i]) urlList.Add(CreaturesConfig._noticeUrlList[i]);
                        }

                        // The package step runs as the web view list's callback, after the
                        // advertisements are dismissed.
                        MonoSingleton<WebViewPopupList>.instance.OpenOneDayWebViewList("Title_WebviewAdvertise", urlList, RunDirectionAfterPackage);
                    }
                }
                else
                {
                    // With event popups turned off, the package popup is marked as opened and the
                    // chain runs directly. Later calls then reach the package step with
                    // isOpenPackagePopup true, which leaves out the every-login promotions.
                    _flagInstance.isOpenPackagePopup = true;
                    RunDirection();
                }
            }
            else
            {
                RunDirectionAfterPackage();
            }
        }

        /// <summary>
        /// 광고 후 패키지 판촉에 할당하기 위한 더미함수 테스트 시 index버그때문에 하나 추가한 것
        /// </summary>
        void RunDirectionAfterPackage()
        {
            // Invoke looks the method up by name after a 0.1 second delay, so renaming
            // RunDirectionAfterPackagePopup without updating this string stops the chain.
            Invoke("RunDirectionAfterPackagePopup", 0.1f);
        }

        /// <summary>
        /// 광고 확인 후 패키지 판촉 검사 후 출력 필요하다면 WebView로 띄워준다
        /// </summary>
        void RunDirectionAfterPackagePopup()
        {
            // The URL list and the popup id list are filled in step, so index i of one matches
            // index i of the other.
            List<string> mainUrlList = new List<string>();
            List<int> mainPackagePopupIdList = new List<int>();

            CheckPackagePopupList(ServiceModule.instance.packagePopupMainOpenList, mainUrlList,
                !_flagInstance.isOpenPackagePopup, mainPackagePopupIdList);

            // After a failed battle that did not end by moving to the shop, fail promotions are
            // added. isFailFirstOpen lets the every-login fail entries show only on the first such
            // failure.
            if (StorageDungeon.instance.isBattleFail &&
                StorageDungeon.instance.dungeonResultState != DungeonResultState.MoveShop)
            {
                CheckPackagePopupList(ServiceModule.instance.packagePopupFailOpenList, mainUrlList,
                    StorageUser.instance.isFailFirstOpen, mainPackagePopupIdList);

                // Clearing the failure flag keeps the fail promotions for this failure from being
                // added again on a later pass.
                StorageDungeon.instance.isBattleFail = false;

                if (StorageUser.instance.isFailFirstOpen) StorageUser.instance.isFailFirstOpen = false;
            }

            // With nothing to show, the chain continues at once; otherwise RunDirection runs after
            // the package web views close.
            if (0 >= mainUrlList.Count)
            {
                RunDirection();
            }
            else
            {
                MonoSingleton<WebViewPopupList>.instance.OpenNormalWebViewList
                    ("Title_PackageProduct", mainUrlList, RunDirection, mainPackagePopupIdList);
            }

            //2016-11-04 몰입형 UI 대응
            //메인UI를 경유하지 않았기 때문에 한번더 true로 바꿔 처리를 종결시켜줍니다.
            if (!_flagInstance.isOpenPackagePopup) _flagInstance.isOpenPackagePopup = true;
        }

        /// <summary>
        /// 웹뷰에 출력할 스토어 팝업을 확인합니다.
        /// </summary>
        /// <param name="isWheneverLogin">로그인마다 뜨는 판촉</param>
        void CheckPackagePopupList(List<ServiceModule.PackagePopup> packagePopup, List<string> urlList,
            bool isWheneverLogin, List<int> packagePopupIdList)
        {
            // An entry with firstPeriod 0 is an every-login promotion and is added only when
            // isWheneverLogin is true. Any other entry is time-gated through a PlayerPrefs value
            // keyed by type prefix, user id and popup id.
            for (int i = 0; i < packagePopup.Count; i++)
            {
                if (isWheneverLogin && packagePopup[i].firstPeriod == 0)
                {
                    urlList.Add(packagePopup[i].url); packagePopupIdList.Add(packagePopup[i].popupId);
                    continue;
                }

                if (packagePopup[i].firstPeriod != 0)
                {
                    string popupType = string.Empty;

                    //팝업 종류별로 불러오는 팝업 다름!
                    if (packagePopup[i].popupType == 1) popupType = "MainPackagePopup_";
                    else if (packagePopup[i].popupType == 3) popupType = "FailPackagePopup_";

                    int firstLoginTime = PlayerPrefs.GetInt(
                        Util.Text.StringFormat(new string[] { popupType, StorageUser.instance.userId.ToString(),
                            "_", packagePopup[i].popupId.ToString() }), -1);

                    // -1 is the default returned when no time has been stored yet, so the first
                    // sighting stores the current time and shows the promotion.
                    if (firstLoginTime == -1)
                    {
                        PlayerPrefs.SetInt(
                            Util.Text.StringFormat(new string[] { popupType, StorageUser.instance.userId.ToString(),
                                "_", packagePopup[i].popupId.ToString() }), Util.TimeChange.GetDateTimeNowSecond());

                        urlList.Add(packagePopup[i].url);

                        packagePopupIdList.Add(packagePopup[i].popupId);
                    }
                    else
                    {
                        int time = Util.TimeChange.GetDateTimeNowSecond();

                        // The promotion shows again only after strictly more than firstPeriod has
                        // passed since the stored time, in GetDateTimeNowSecond units. For
                        // example, with firstPeriod 86400 and a stored time of 1000, a current
                        // time of 87401 gives 86401 and the promotion shows with a new stamp,
                        // while 87400 gives exactly 86400 and it is skipped.
                        if (packagePopup[i].firstPeriod < time - firstLoginTime)
                        {
                            PlayerPrefs.SetInt(
                                Util.Text.StringFormat(new string[] { popupType, StorageUser.instance.userId.ToString(),
                                    "_", packagePopup[i].popupId.ToString() }), Util.TimeChange.GetDateTimeNowSecond());

                            urlList.Add(packagePopup[i].url); packagePopupIdList.Add(packagePopup[i].popupId);
                        }
                    }

                    // Saves once for each time-gated entry, whether or not it was shown.
                    PlayerPrefs.Save();
                }
            }
        }

        /// <summary>
        /// 보스전 대사 출력
        /// </summary>
        bool PostDungeonDialogue(params EventDelegate.Callback[] completeFuncs)
        {
            // Returns true only when it actually opened a dialogue: not yet shown, coming from
            // Dungeon and going to Contents, a positive dungeon number, the post-dungeon flag set,
            // and a table entry other than "none". completeFuncs run when the dialogue finishes; a
            // false result sends the caller down the advertisement path.
            if (_isShowDialog) return false;

            if (SceneChanger.preScene != SceneList.Dungeon) return false;

            if (SceneChanger.nextScene != SceneList.Contents) return false;

            if (StorageDungeon.instance.currentDungeonNo <= 0) return false;

            if (StorageDungeon.instance.isOpenPostDungeonDialog)
            {
                string pdd = TableDungeon.GetPostDungeonDialogue(StorageDungeon.instance.currentDungeonNo);

                if (pdd.Equals("none")) return false;

                MonoSingleton<DialogPopup>.instance.LoadDialog(pdd, completeFuncs);

                MonoSingleton<DialogPopup>.instance.OpenDialogBox(false);

                _isShowDialog = true;

                return true;
            }
            return false;
        }

        /// <summary>
        /// 시작의 선물상자 팝업을 띄웁니다.
        /// </summary>
        void StartPresentPopupDirection()
        {
            // Without a reward entry, only a plain system popup with the title and first text is
            // shown.
            if (StorageUser.instance.startItemReward != null)
            {
                // The days remaining are the retention day of start reward 1 minus the days
                // already taken. For example, 7 and 3 give 4, which fills the localized second
                // line.
                int rday = TableRetentionItem.GetRetentionDay(TableInitData.GetStartUserRewardNo(1));

                string popupContentText = Util.Localize.GetLocalizeText(
                    "Cont_StartRewardBox02", rday - StorageUser.instance.startItemDays);

                PortraitPopup startPopup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);

                startPopup.OpenPopup();

                startPopup.SetPopupLabel("Title_StartRewardBox", "Cont_StartRewardBox01", popupContentText);

                // Closing the popup re-enters CheckWithDirection so the next flagged popup can
                // follow.
                startPopup.SetCloseAfterFunc(MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection);

                // A reward value of 8 is shown through SetPortraitFromTable; any other value is
                // shown as an item slot sprite chosen by its type.
                if (StorageUser.instance.startItemReward.value == 8)
                {
                    startPopup.SetPortraitFromTable(StorageUser.instance.startItemReward.value);
                }
                else
                {
                    startPopup.SetSlotFromSprite((ItemType)(StorageUser.instance.startItemReward.type),
                        StorageUser.instance.startItemReward.value);
                }

                startPopup.RefreshPortrait();
            }
            else
            {
                GlobalSystemPopup.OpenPopup();

                GlobalSystemPopup.SetPopup("Title_StartRewardBox", "Cont_StartRewardBox01");

                GlobalSystemPopup.SetCloseAfterFunc(MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection);
            }
            // The flag is cleared on both paths, so the re-entry triggered by closing this popup
            // moves on to the next flag.
            _flagInstance.isStartPresentPopup = false;
        }

        /// <summary>
        /// 복귀유저상자 팝업을 띄웁니다.
        /// </summary>
        void ComebackPopupDirection()
        {
            // Follows the same steps as StartPresentPopupDirection, using the comeback reward,
            // comeback days and retention texts.
            if (StorageUser.instance.comebackItemRward != null)
            {
                int rday = TableRetentionItem.GetRetentionDay(TableInitData.GetComeBackRewardNo(1));

                string addText = Util.Localize.GetLocalizeText(
                    "Cont_RetentionBox02", rday - StorageUser.instance.comebackItemDays);

                PortraitPopup popup =
                    (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);

                popup.OpenPopup();

                popup.SetPopupLabel("Title_RetentionBox", "Cont_RetentionBox01", addText);

                popup.SetCloseAfterFunc(MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection);

                if (StorageUser.instance.comebackItemRward.value == 8)
                {
                    popup.SetPortraitFromTable(StorageUser.instance.comebackItemRward.value);
                }
                else
                {
                    popup.SetSlotFromSprite((ItemType)(StorageUser.instance.comebackItemRward.type),
                        StorageUser.instance.comebackItemRward.value);
                }

                popup.RefreshPortrait();
            }
            else
            {
                GlobalSystemPopup.OpenPopup();

                GlobalSystemPopup.SetPopup("Title_RetentionBox", "Cont_RetentionBox01");

                GlobalSystemPopup.SetCloseAfterFunc(MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection);
            }
            _flagInstance.isComebackPopup = false;
        }

        /// <summary>매일 보상팝업을 등록합니다.</summary>
        void DailyPopupDirection()
        {
            // The daily popup opens only on the main UI view or when no view is current. Elsewhere
            // it returns with the flag still raised, so nothing of lower priority runs in this
            // pass.
            if (ContentsViewBase.currentView != null && ContentsViewBase.currentView.viewNo != ViewNo.MainUIView)
            {
                return;
            }

            DailyRewardPopup popup = (DailyRewardPopup)PopupBase.GetPopup(PopupUINo.DailyRewardPopup);

            // If the popup cannot be fetched, the flag also stays raised.
            if (popup == null) return;

            popup.OpenPopup();

            popup.SetCloseAfterFunc(CheckWithDirection);

            _flagInstance.isDailyRewardPopup = false;
        }

        /// <summary>신규 유저 매일 보상팝업을 등록합니다.</summary>
        void NewUserWelcomeDirection()
        {
            // Uses the same view gate as the daily reward popup.
            if (ContentsViewBase.currentView != null && ContentsViewBase.currentView.viewNo != ViewNo.MainUIView)
            {
                return;
            }

            NewUserDailyRewardPopup popup =
                (NewUserDailyRewardPopup)PopupBase.GetPopup(PopupUINo.NewUserDailyRewardpopup);

            if (popup != null) popup.OpenPopup();
        }

        /// <summary>킹보다 랭킹 상위 3인 이벤트 팝업을 등록합니다.</summary>
        void OpenRubyKingTop3()
        {
            RubyKingEventPopup popup =
                (RubyKingEventPopup)PopupBase.GetPopup(PopupUINo.RubyKingEventPopup);

            popup.OpenPopup();
        }

        /// <summary>메인 UI로 진입했을 때 튜토리얼 리스타트 체크</summary>
        public void TutorialReStart()
        {
            if (!TutorialHandler.instance.CheckRunTutorial(ViewNo.MainUIView))
            {
                //실행할 튜토리얼이 없는데 튜토리얼은 열려버리면 다른 팝업에 팝업설정이 켜져 꺼지지 않음
                //연출 재 호출
                CheckWithDirection();
            }
        }

        /// <summary>sns유도 팝업 출력합니다.</summary>
        void SNSLoginLeadPopupDirection()
        {
            //이미 sns연동이 되어있다면 리턴
            if (AccountInfo.instance.snsType != creatures.Request.SnsType.GUEST)
            {
                // With an SNS account already linked, the flag is dropped and the chain continues
                // straight to the next popup.
                _flagInstance.isSNSLoginPopup = false;
                CheckWithDirection();
                return;
            }

            // On iOS, only an informational popup is shown, with no confirmation action, and the
            // chain is not re-entered from here.
            if (CreaturesConfig.MarketPlatform == MarketPlatform.IOS)
            {
                GlobalSystemPopup.OpenPopup();

                GlobalSystemPopup.SetPopup("Title_GuestLoginPlay", "Cont_GuestLoginPlay", false);

                _flagInstance.isSNSLoginPopup = false;

                return;
            }

            // Despite its name, a true value here means the popup is shown. (int)DayOfWeek runs
            // from Sunday 0 to Saturday 6. For example, a list of {1, 3} shows the popup on Monday
            // and Wednesday.
            bool isRestrictionDay = false;

            List<int> restrictionList =
                TableInitData.GetConnectSNSPopupActivateList(1);

            for (int i = 0; i < restrictionList.Count; i++)
            {
                //현재 요일이 설정값의 요일과 겹친다면 
                if ((int)System.DateTime.Now.DayOfWeek == restrictionList[i])
                {
                    isRestrictionDay = true;
                }
            }

            //출력하지 않는 요일이라면 SNS유도 팝업 출력 없이 연출 종료
            if (!isRestrictionDay)
            {
                // On any other day, the flag is dropped and the method returns without showing a
                // popup or re-entering the chain.
                _flagInstance.isSNSLoginPopup = false;

                return;
            }

            GlobalSystemPopup.OpenPopup();

            GlobalSystemPopup.SetPopup("Title_GuestLoginPlay", "Cont_GuestLoginPlay", true);

            // Confirming starts an account connection through AccountManager using the FACEBOOK
            // type.
            GlobalSystemPopup.SetConfirmationFunc(SNSLoginLeadPopupOpen);

            //연속 출력을 방지하기 위해 꺼준다
            _flagInstance.isSNSLoginPopup = false;
        }

        void SNSLoginLeadPopupOpen()
        {
            AccountManager.AccountConnect(creatures.Request.SnsType.FACEBOOK);
        }

        /// <summary>랭크 변경 연출</summary>
        public void RankUpDirection()
        {
            //One-User-Set로 새로 생긴 컨텐츠들을 메뉴창에 표시하기 위한 갱신
            if (TableUserRank.GetUnlockContents(_flagInstance.chanagedRank) != GameContents.None)
            {
                // The menu icons are refreshed when the new rank unlocks a content.
                ContentsViewBase._tabView.MenuIconRefresh();
            }

            // For each of the main, sub and contents quest slots: if the table gives a quest for
            // the new rank and the slot state is 0, the slot is started at that tier with progress
            // 0.
            bool isNewQuest = false;

            //One-User-Set로 새로 생긴 메인, 서브, 컨텐츠 퀘스트가 있으면 실행시킨다
            if (TableUserRank.GetMainQuest(_flagInstance.chanagedRank) > 0 &&
                StorageUser.instance.mainQuestState == 0)
            {
                StorageUser.instance.mainQuestState = 1;
                StorageUser.instance.mainQuestProgress.tier = TableUserRank.GetMainQuest(_flagInstance.chanagedRank);
                StorageUser.instance.mainQuestProgress.value = 0;
                isNewQuest = true;
            }
            if (TableUserRank.GetSubQuest(_flagInstance.chanagedRank) > 0 &&
                StorageUser.instance.subQuestState == 0)
            {
                StorageUser.instance.subQuestState = 1;
                StorageUser.instance.subQuestProgress.tier = TableUserRank.GetSubQuest(_flagInstance.chanagedRank);
                StorageUser.instance.subQuestProgress.value = 0;
                isNewQuest = true;
            }
            if (TableUserRank.GetContentsQuest(_flagInstance.chanagedRank) > 0 &&
                StorageUser.instance.contentsQuestState == 0)
            {
                StorageUser.instance.contentsQuestState = 1;
                StorageUser.instance.contentsQuestProgress.tier = TableUserRank.GetContentsQuest(_flagInstance.chanagedRank);
                StorageUser.instance.contentsQuestProgress.value = 0;
                isNewQuest = true;
            }

            // The guide mission mark is updated on every rank change. GetView(ViewNo.MainUIView)
            // must return a MainUIView, or the cast below throws InvalidCastException.
            StorageUser.instance.UpdateGuidMissionNewMark();

            ((MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView)).RefreshNewMark_GuideMission();

            if (isNewQuest)
            {
                ((MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView)).RefreshRightButton();
            }

            //랭크 업마다 이벤트 배너노출 팝업 열기
            if (CreaturesConfig.serviceNation != ServiceNations.MJ &&
                    TableInitData.GetOpenRecommandUserRank(1) == StorageUser.instance.rank)
            {
                // Raising this flag lets the recommended event popup appear on a later pass of the
                // chain.
                _flagInstance.isRecommendEventPopup = true;
            }

            // The rank value is read into the coroutine's arguments here, before
            // ChageRankDirectionInfo(-1) below clears the pending rank change.
            StartCoroutine(UIDirectionHandler.RankUpDirection(_transform, _flagInstance.chanagedRank));

            _flagInstance.ChageRankDirectionInfo(-1);
        }

        /// <summary>리그 변경 연출</summary>
        public void LeagueUpDirection(bool isUp)
        {
            // Outside the Contents scene, or while a popup is open, nothing happens and the league
            // flags stay set, which also halts the chain for this pass.
            if (SceneChanger.curScene == SceneList.Contents && !PopupBase.isOpenPopup)
            {
                StartCoroutine(UIDirectionHandler.LeagueUpDirection(_transform,
            _flagInstance.previousLeague, _flagInstance.currentLeague, isUp));

                _flagInstance.ResetLeagueDirectionFlag();
            }
        }
    
        /// <summary>업적 달성 연출</summary>
        public void AchievementDirection()
        {
            // Runs only when no popup is open and PopupBase._isNotCheckAchievementDirection is
            // true; otherwise the achievement stays pending.
            if (!PopupBase.isOpenPopup && PopupBase._isNotCheckAchievementDirection)
            {
                int eventNo = _flagInstance.GetCurrentActivationAchievement();

                if (eventNo > 0)
                {
                    StartCoroutine(UIDirectionHandler.AchievementDirection(_transform, eventNo));

                    _flagInstance.RemoveAchievement();
                }
            }
        }

        /// <summary>일일 퀘스트 완료 연출</summary>
        public void QuestDailyDirection()
        {
            // A positive number shows the quest description, removes that quest and continues the
            // chain at once, without waiting for this popup to close.
            int questNo = _flagInstance.GetCurrentActivationQuest();

            if (questNo > 0)
            {
                InstancePopup.OpenAndSetPopup(TableDailyQuest.GetDescription(questNo));

                _flagInstance.RemoveQuest();

                CheckWithDirection();
            }
        }

        /// <summary>이벤트 퀘스트 완료 연출</summary>
        public void EventQuestDirection()
        {
            // Same pattern as QuestDailyDirection, using the event quest table.
            int questNo = _flagInstance.GetCurrentEventQuest();

            if (questNo > 0)
            {
                InstancePopup.OpenAndSetPopup(TableEventQuest.GetDescription(questNo));

                _flagInstance.RemoveEventQuest();

                CheckWithDirection();
            }
        }

        /// <summary>길드 퀘스트 완료 연출</summary>
        public void GuildQuestDirection()
        {
            // Same pattern as QuestDailyDirection, using the guild quest table.
            int guildQuestNo = _flagInstance.GetCurrentGuildQuest();

            if (guildQuestNo > 0)
            {
                InstancePopup.OpenAndSetPopup(TableGuildQuest.GetDescription(guildQuestNo));

                _flagInstance.RemoveGuildQuest();

                CheckWithDirection();
            }
        }

        public void MainQuestDirection()
        {
            // Same pattern as QuestDailyDirection, using the main quest target description.
            int mainQuestID = _flagInstance.GetCurrentMainQuest();

            if (mainQuestID > 0)
            {
                InstancePopup.OpenAndSetPopup(TableMainQuest.GetQuestTargetDescription(mainQuestID));
                _flagInstance.RemoveMainQuest();

                CheckWithDirection();
            }
        }

        void CheckDirection()
        {
            CheckWithDirection();
        }

        /// <summary>튜토리얼 완료 연출 </summary>
        public void TutorialDirection()
        {
            if (!PopupBase.isOpenPopup)
            {
                int tutorialNo = _flagInstance.GetCurrentActivationTutorial();

                if (tutorialNo > 0)
                {
                    if (tutorialNo == (int)TutorialNo.RevengeBigboss)
                    {
                        // Finishing RevengeBigboss raises isRevengeBigBossClear, which the top of
                        // RunDirection turns into the boss-clear tutorial on its next pass.
                        _flagInstance.isRevengeBigBossClear = true;
                    }

                    StartCoroutine(UIDirectionHandler.TutoriaRewardDirection(_transform, tutorialNo));

                    // The tutorial is removed after its effect starts so the next pass does not
                    // repeat it.
                    _flagInstance.RemoveTutorial();
                }
            }
        }

        /// <summary>크리처 만수치 달성 연출</summary>
        public void MaxLevelDirection()
        {
            int creatureId = _flagInstance.GetCurrentActivationMaxLevelCreature();

            if (creatureId > 0)
            {
                StartCoroutine(UIDirectionHandler.MaxLevelRewardDirection(_transform, creatureId));

                _flagInstance.RemoveMaxLevelCreature();

                // The mail count is raised by one locally for each max-level reward effect.
                StorageUser.instance.mailCount += 1;
            }
        }

        void InducePopupDirection()
        {
            // Waits until no popup and no web view are open; the flag is cleared before opening so
            // a re-entry does not open the popup twice.
            if (!PopupBase.isOpenPopup && !MonoSingleton<WebViewPopupList>.instance.isOpenWebView)
            {
                _flagInstance.isInducePopup = false;
                InducePopupCheck.instance.OpenPopup();
            }
        }

        void RecommendEventPopupDirection()
        {
            // For the MJ service nation, this returns with the flag still raised.
            if (CreaturesConfig.serviceNation == ServiceNations.MJ) return;

            if (!PopupBase.isOpenPopup)
            {
                _flagInstance.isRecommendEventPopup = false;

                RecommendEventPopup popup =
                    (RecommendEventPopup)PopupBase.GetPopup(PopupUINo.RecommendEventPopup);

                // The flag is cleared before opening, and only when no other popup is open.
                popup.OpenPopup(false);
            }
        }

        public void OpenAppReviewSystemPopup()
        {
            // The flag is cleared first, so the request is used up even when review is disabled or
            // the tutorial is already complete.
            _flagInstance.isAppRevewSystemPopup = false;

            if(!CreaturesConfig._isEnableAppReview) return;
            //튜토리얼 완료 후 안보여주기

            if(StorageScenario.instance.IsCompletedTutorial(TutorialNo.AppReview)) return;

            //평가 시스템 팝업은 버튼값을 Localize로 처리해준다.
            string popupConentText = "Title_AppReview";

            GlobalSystemPopup.OpenPopup();

            GlobalSystemPopup.SetPopup(popupConentText, "Cont_AppReview", true);

            // The confirm and cancel buttons get review-specific localization keys, set before
            // their actions are attached.
            GlobalSystemPopup.SetButtonLocalizingKey("Btn_AppReview_Support", "Btn_AppReview_Rejection");

            GlobalSystemPopup.SetConfirmationFunc(OpenAppRreviewURL);

            GlobalSystemPopup.SetCancelFunc(CancelAppReview);
        }

        void OpenAppRreviewURL()
        {
            _staticIsOpenAppReview = true;
            // The store address comes from the localization entry URL_AppReview, so it can differ
            // by language.
            Application.OpenURL(Localization.Get("URL_AppReview"));
        }

        void CancelAppReview()
        {
            StorageScenario.instance.CompleteAppRateTutorial(true);
        }
    }
}
