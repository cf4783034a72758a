/*
 * Builds and refreshes the main lobby screen. OnInitialize looks up every widget by part number or
 * child index, wires each click handler and hides each new-mark icon. OpenView then fills in the
 * user info and runs the Refresh methods, which read StorageUser, NewMarkInfo and the data tables
 * to decide which buttons and new icons are visible. Many features have two copies of their
 * button, one in the collapsible special box and one in the left column, and several Refresh
 * methods set both and return whether a new mark is lit so the box's own toggle icon can follow.
 * Click handlers either open a popup or view directly, or send a server request whose response
 * callback opens it. OpenView also replays the screen the player came from before a dungeon
 * through ReturnToLastView, which reads and then clears StorageDungeon.lastViewNo and
 * dungeonResultState.
 */
using creatures;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// Lobby view built on ContentsViewBase. Every widget field is assigned in OnInitialize, and
    /// most Refresh and Open methods dereference those fields without null checks, so OnInitialize
    /// must run before any of them.
    /// </summary>
    public class MainUIView : ContentsViewBase
    {

        private UISprite _leaderPortrait;               // 포트레이트
        private UILabel _rankLabel;                     // 유저 랭크
        private UILabel _nickNameLabel;                 // 닉네임
        /// <summary>
        /// RefreshUserInfo narrows this sprite's width against _expProgressMaxSize to draw the
        /// experience bar, and hides it when exp is zero or below.
        /// </summary>
        private UISprite _userExpLabel;                 // 유저 경험치 % - 경험치를 보여주는 것은 구현이 되었으나 getter -> 이벤트와 ?
        private UIButton _userExpButton;                // 유저 경험치 툴팁 버튼
        private UIButton _vipLevelButton;               // 유저 vip 버토 -> VIP 화면을 보여준다?
        private UILabel _vipLevelLabel;                 // 유저 vip lv
        /// <summary>
        /// RefreshUserInfo sets its spriteName from TableLeague using the user's league table
        /// number.
        /// </summary>
        private UISprite _pvpIcon;                      // 유저 팁 
        private UIButton _questionButton;               // 도움말 버튼
        /// <summary>
        /// Fetched from the same part number as _guildIcon, only as a different component type.
        /// RefreshUserInfo keeps the button's normalSprite equal to the sprite's spriteName so the
        /// button's hover and press states do not switch back to stale art.
        /// </summary>
        private UIButton _btnGuildFlag;                 // 길드 마크
        private UISprite _guildIcon;                    // 길드 마크 이미지
        private UIButton _btnDailyGemInfo;              // 데일리 확정젬 정보

        //--------------------------------------------------
        //퀘스트
        private UIButton _btnQuestExpose;               // 퀘스트 ( 데일리 퀘스트, 길드퀘스트, 이벤트퀘스트)
        /// <summary>
        /// Every new-icon GameObject in this class is the child at index NewIcon.NewIcon of its
        /// button's GameObject list.
        /// </summary>
        private GameObject _newIconQuestExpose;         // 퀘스트 아이콘 New Icon

        //--------------------------------------------------
        //이벤트
        private UIButton _btnEventExpose;               // 이벤트
        private GameObject _newIconEventExpose;         // 이벤트 New Icon

        //--------------------------------------------------
        //특별상자
        private UIButton _btnSpecialExpose;             // 특별상자
        private GameObject _newIconSpecialExpose;       // 특별상자 아이콘 New Icon

        //--------------------------------------------------
        //특별상자 - Box
        private GameObject _specialBoxParent;           // 특별상자 하위 버튼들 오브젝트

        //  특별상자 - Box - Btns
        private UIGrid _gridSpecialBox;                 // 특별상자 Grid

        /// <summary>
        /// In the special box, the hot-time button takes its art from RefreshLeftButton's sibling
        /// logic only at init: its sprite is swapped to the hot-time image in InitSpecialBox.
        /// </summary>
        private UIButton _specialBtnHotTime;            // HOTTIME 버튼
        private GameObject _specialNewIconHotTime;      // HOTTIME 버튼 New Icon
        private UIButton _specialBtnSpecialMix;         // 특별상자 special mix 버튼
        private GameObject _specialNewIconSpecialMix;   // 특별상화 special mix 버튼 icon
        private UIButton _specialBtnDailyRetentionReward;  // 특별상자 매일매일 리텐션 보상 버튼
        private GameObject _specialNewIconDailyRetentionReward;// 리텐션 보상 new icon
        private UIButton _specialBtnDailyReward;
        private GameObject _specialNewIconDailyReward;
        private UIButton _specialBtnNewUser7dayReward;
        private GameObject _specialNewIconNewUser7dayReward;
        private UIButton _specialBtnEventDayReward;
        private GameObject _specialNewIconEventDayReward;
        /// <summary>
        /// Serves both as the banner shown in PurchaseEventPopup and as the download target for the
        /// attendance event. GetEventView treats a non-null mainTexture as already downloaded and
        /// skips the server request.
        /// </summary>
        private UITexture _specialEventDayBanner;           // 출석 이벤트 web banner
        private UIButton _specialBtnPlayTime;
        private GameObject _specialNewIconPlayTime;
        private UIButton _specialBtnRoulette;
        private GameObject _specialNewIconRoulette;

        private UIButton _specialBtnDailyGem;               // 특별상자 데일리젬 - newPachage.monthlyItemeEvent
        private GameObject _specialNewIconDailyGem;         // 데일리젬 new icon
        private UIButton _specialBtnFirstPurchaseEvent;     // 특별상자 첫 구매 이벤트
        private GameObject _specialNewIconFirstPurchaseEvent; // 첫 구매 이벤트 new icon
        private UIButton _specialBtnAdventurePackage;       // 특별상자 모험패키지
        private GameObject _specialNewIconAdventurePackage; // 모험패지지 new icon
        private UIButton _specialBtnRankUpPackage;          // 특별상자 성장 패키지
        private GameObject _specialNewIconRankUpPackage;    // 성장 패지지 new Icon
        private UIButton _specialBtnSubstancePackage;       // 특별상자 합성패키지
        private GameObject _specialNewIconSubstancePackage; // 합성 패지지 new Icon

        private UIButton _specialBtnRubyKing;               // 특별상자 루비킹 이벤트
        private GameObject _specialNewIconRubyKing;         // 루비킹 new icon
        private UIButton _specialBtnGachaPayBack;           // 특별상자 결석 가차 돌려주는 이벤트
        private GameObject _specialNewIconGachaPayBack;     // 결석 가차 돌려주는 이벤트 new icon
        private UIButton _specialBtnLuckySlotMachine;       // 특별상자 럭키루비
        private GameObject _specialNewIconLuckySlot;        // 특별상자 럭키루비 new icon
        private UIButton _specialBtnSpecialQuest;           // 특별상자 스페셜 퀘스트
        private GameObject _specialNewIconSpecialQuest;     // 특별상자 스페셜 퀘스트 new icon
        /// <summary>
        /// Same role as _specialEventDayBanner, but for the EVENT_SPECIAL_ARCHIEVE category.
        /// </summary>
        private UITexture _specialSpecialQuestBanner;       // 스페셜 퀘스트 web banner
        private UIButton _specialBtnRankEvent;              // 특별상자 랭크이벤트
        private GameObject _specialNewIconRankEvent;        // 특별상자 랭크이벤트 new icon
        /// <summary>
        /// OpenRankAchievementSystem passes this texture to the popup as it is. Nothing in this
        /// class downloads into it.
        /// </summary>
        private UITexture _specialRankEventBanner;          // 랭크 이벤트 web banner

        private UIButton _specialBtnPackageShop;            // 특별상자 패키지 상점
        private GameObject _specialNewIconPackageShop;      // 패키지 상점 new icon

        //--------------------------------------------------
        //메뉴
        private UIButton _btnMenuBox;               // 메뉴
        /// <summary>
        /// RefreshMenuBox lights it when any menu child icon it checks is lit.
        /// </summary>
        private GameObject _newIconMenu;            // 메뉴 아이콘 New Icon

        //메뉴 - box
        private GameObject _menuBoxParent;          // 메뉴 하위 버튼들 오브젝트

        //메뉴 - box - btns
        private UIButton _menuBtnNotice;                // 공지
        private GameObject _menuNewIconNotice;          // 공지 아이콘 New Icon

        private UIButton _menuBtnAchievement;           // 업적
        private GameObject _menuNewIconAchieve;         // 업적 아이콘 New Icon

        private UIButton _menuBtnMail;                  // 우편
        private GameObject _menuNewIconMail;            // 우편 아이콘 New Icon

        private UIButton _menuBtnCreatureBook;          // 크리처 도감
        private GameObject _menuNewIconCreatureBook;        // 크리처 도감 아이콘 New Icon

        private UIButton _menuBtnFriends;               // 친구
        private GameObject _menuNewIconFriend;          // 친구 아이콘 New Icon

        private UIButton _menuBtnSns;                   // SNS 초대
        private GameObject _menuNewIconSNS;             // sns 아이콘 new icon

        private UIButton _menuBtnRecommend;             // 추천이벤트
        private GameObject _menuNewIconRecommend;       // 추천이벤트 아이콘 New Icon

        private UIButton _menuBtnRanking;               // 랭킹
        private GameObject _menuNewIconRanking;         // 랭킹 아이콘 New Icon

        private UIButton _menuBtnVip;                   // vip 화면
        private GameObject _menuNewVipIcon;             // vip new icon

        private UIButton _menuBtnOption;                // 옵션. 설정

        //--------------------------------------------------
        //왼쪽

        //왼쪽 - grid
        private UIGrid _leftGroupGrid;
        //왼쪽 - btns
        private UIButton _leftBtnHotTime;               // 왼쪽 hot time 버튼
        private GameObject _leftNewIconHotTime;         // hot time icon
        private UIButton _leftBtnSpecialMix;            // 왼쪽 special mix 버튼
        private GameObject _leftNewIconSpecialMix;      // 왼쪽 special mix icon
        private UIButton _leftBtnDayReward;             // 왼쪽 보상 버튼
        private GameObject _leftNewIconDayReward;       // 보상 new icon
        private UIButton _leftBtnNewUserDayReward;      // 왼쪽 메인 배치(게임시작 첫 7일) 보상 버튼
        private GameObject _leftNewIconNewUserDayReward;    // 메인 배치(게임시작 첫 7일) 보상 new icon
        private UIButton _leftBtnEventDayReward;        // 왼쪽 이벤트 출석 보상 버튼
        private GameObject _leftNewIconEventDayReward;  // 이벤트 출석 보상 new icon
        private UIButton _leftBtnPlayTimeReward;        // 누적 시간 버튼
        private GameObject _leftNewIconPlayTimeReward;  // 누적 시간 new icon
        private UIButton _leftBtnRoulette;              // 룰렛 버튼
        private GameObject _leftNewIconRoulette;        // 룰릿 new icon

        private UIButton _leftBtnDailyGem;              // 데일리젬 버튼
        private GameObject _leftNewIconDailyGem;        // 데일리젬 new icon
        private UIButton _leftBtnFirstPurchaseEvent;    // 첫구매 이벤트 버튼
        private GameObject _leftNewIconFirstPurchaseEvent;  // 첫구매 이벤트 new icon
        private UIButton _leftBtnAdventurePackage;      // 왼쪽 모험패키지 버튼
        private GameObject _leftNewiconAdventurePackage;    // 모험패키지 new icon
        private UIButton _leftBtnRankUpPackage;         // 왼쪽 성장패키지 버튼
        private GameObject _leftNewIconRankUpPackage;       // 성장패키지 new icon
        private UIButton _leftBtnSubstancePackage;          // 합성패키지 버튼
        private GameObject _leftNewIconSubstancePackage;        // 합성패키지 new icon
        private UIButton _leftBtnRubyKing;                  // 루비킹 이벤트 버튼
        private GameObject _leftNewIconRubyKing;        // 루비킹 이벤트 icon
        private UIButton _leftBtnPayBack;               // 결석돌려주는 이벤트
        private GameObject _leftNewIconPayBack;         // 결석돌려주는 이벤트 icon
        private UIButton _leftBtnLuckySlotMachine;      // 왼쪽 럭키루비
        private GameObject _leftNewIconLuckySlotMachine;    // 럭키루비 new icon
        private UIButton _leftBtnSpecialQuest;          // 스페셜 퀘스트
        private GameObject _leftNewIconSpecialQuest;    // 스페셜 퀘스트 new icon
        private UIButton _leftBtnRankUpAcheiveSystem;   // 랭크업 업적
        private GameObject _leftNewIconRankUpAcheiveSystem; // 랭크업 업적 new icon
        private UIButton _leftBtnDailyRetentionReward;      // 매일 리텐션 보상
        private GameObject _leftNewIconDailyRetentionReward;    // 리텐션 보상 new icon
        private UIButton _leftBtnPackageShop;           // 패키지 상점
        private GameObject _leftNewIconPackageShop;     // 패키지 상점 new icon

        //--------------------------------------------------
        //오른쪽
        //오른쪽 - grid
        private UIGrid _rightGroupGrid;
        //오른쪽 - btns
        private UIButton _rightBtnRaid;                 // 오른쪽 버튼 (레이드)
        private GameObject _rightNewIconBtnRaid;        // 레이드 icon
        private UIButton _rightBtnMainQuest;            // 오른쪽 버튼 (가이드미션 - 메인)
        private GameObject _rightNewIconMainQuest;      // 가이드미션 - 메인 New Icon
        private UIButton _rightBtnSubQuest;             // 오른쪽 버튼 (가이드미션 - 일반1)
        private GameObject _rightNewIconSubQuest;       // 가이드미션 - 일반1 New Icon
        private UIButton _rightBtnContentsQuest;        // 오른쪽 버튼 (가이드미션 - 일반2)
        private GameObject _rightNewIconContentsQuest;      // 가이드미션 - 일반2 New Icon

        /// <summary>
        /// Remembers which guide mission button was pressed last. OpenGuideMission sets it before
        /// opening the dialog, because GuideDialogComplete and QuestSystemPopup read it later from
        /// callbacks that get no quest type of their own.
        /// </summary>
        private QuestType _rightGuideMissionType;

        //--------------------------------------------------
        //모험할 지역 선택 버튼 및 NEW ICON

        private UIButton _storyDungeonButton;               // 스토리 던젼 진입 버튼
        private GameObject _newStoryDungeonIcon;            // 스토리 던전 new icon
        private UIButton _ChallengeModeButton;              // 챌린지 모드 진입
        private GameObject _newChallengeModeIcon;           // 챌린지 모드 new icon
        private UIButton _EventDungeonModeButton;           // 이벤트 모드 진입 버튼
        private GameObject _newEventModeIcon;               // 이벤트 모드 new icon
        private GameObject _storyDungeonArrow;              // 스토리던전 튜토리얼용 화살표
        private GameObject _mainQuestArrow;                 // 가이드미션 메인 튜토리얼용 화살표

        //
        //--------------------------------------------------
        //UI 길이 조정 변수
        private int _expProgressMaxSize;

        /// <summary>
        /// 오픈 특별패키지 타입
        /// </summary>
        private AttainmentPackagePopup.AttainmentPopupType _attainmentPopupType = AttainmentPackagePopup.AttainmentPopupType.RankUpType;

        /// <summary>
        /// Holds the event category across GetEventView, the server reply in
        /// ResponseAttendanceEvent and the OpenEventPopup coroutine. Each of these reads the field
        /// when it runs, so the value at that moment decides which banner is filled and shown.
        /// </summary>
        private NM_CATEGORY _btnCategoryType = NM_CATEGORY.NONE;

        /// <summary>
        /// Part numbers passed to GetPart. The values have gaps, so each value must match what
        /// GetPart resolves, not a position. GuildFlagIcon and UserExp are each fetched twice, as a
        /// button and as a sprite.
        /// </summary>
        private enum Parts
        {
            Portrait = 1,               // 1 포트레이트
            GuildFlagIcon = 2,          // 2 길드마크
            PVPIcon = 3,                // 3 pvp 이미지
            NickName = 4,               // 4 닉네임
            Rank = 5,                   // 5 유저 랭크
            UserExp = 6,                // 6 유저 경험치
            VipButton = 7,              // 7 vip 버튼
            QuestionButton = 8,         // 8 도움말 버튼
            BtnDailyGemInfo = 9,        // 9 데일리 확정젬 정보
            BtnMenu = 11,               // 11 메뉴 버튼
            BtnSpecial = 12,            // 12 특별상자 버튼
            BtnEvent = 13,              // 13 이벤트 버튼
            BtnQuest = 14,              // 14 퀘스트 버튼

            MenuBox = 15,               // 15 메뉴 하위 오브젝트
            SpecialBox = 16,            // 16 특별상자 하위 오브젝트
            LeftBtns = 21,              // 21 왼쪽 버튼들

            StoryDungeonButton = 31,    // 31 스토리 던전 버튼
            ChallengeModeButton = 32,   // 32 챌린지 모드 버튼
            EventDungeonModeButton = 33,// 33 이벤트 던전 버튼
            RightBtns = 34,             // 34 오른쪽 버튼들
        }

        /// <summary>
        /// Used as indices into the button list that UI.GetUIChildList returns for the left column.
        /// Reordering the members changes which button each field receives.
        /// </summary>
        private enum LeftBtnParts
        {
            BtnDayReward,                   // 0 출석 체크 보상 버튼
            BtnSpecialMix,                  // 1 특별합성 버튼
            BtnDailyRetentionReward,        // 2 리텐션 보상 버튼.
            BtnPlayTimeReward,              // 3 누적접속 보상 버튼
            BtnRoulette,                    // 4 룰렛 버튼
            BtnRankUp,                      // 5
            BtnAdventure,                   // 6
            BtnAcheiveRank,                 // 7
            BtnDailyGem,                    // 8
            BtnSpecialQuest,                // 9
            BtnNewUserDayReward,            // 10
            BtnRubyKing,                    // 11
            BtnPayBack,                     // 12
            BtnHotTime,                     // 13
            BtnEventDayReward,              // 14
            BtnSubstancePackage,            // 15
            BtnLuckySlotMachine,            // 16
            BtnFirstPurchaseEvent,          // 17
            BtnPackageShop,                 // 18
        }

        /// <summary>
        /// Indices into the right column's button list. The raid button is index 0, followed by the
        /// three guide mission buttons.
        /// </summary>
        private enum RightBtnParts
        {
            Btn_Raid,           // 0 가이드미션 - 레이드
            Btn_GuideMission_Main,  // 1 가이드미션 - 메인
            Btn_GuideMission_Sub1,  // 2 가이드미션 - 일반1
            Btn_GuideMission_Sub2,  // 3 가이드미션 - 일반2
        }

        /// <summary>
        /// Title and Info index a right button's UILabel list. Clear indexes the same button's
        /// GameObject list. Both GuideMissionSetting and RaidButtonSetting rely on this layout.
        /// </summary>
        private enum RightBtnInfoParts
        {
            Title = 1,          // 1
            Info = 2,           // 2
            Clear = 3,          // 3
        }

        /// <summary>
        /// Indices into the button list of the menu box container. InitMenuBox fetches all ten
        /// entries.
        /// </summary>
        private enum MenuBoxParts
        {
            BtnNotice,          // 0 공지
            BtnAchievement,     // 1 업적
            BtnMail,            // 2 우편
            BtnCreatureBook,    // 3 크리처 도감
            BtnFriends,         // 4 친구
            BtnSNS,             // 5 SNS 초대
            BtnRecommend,       // 6 추천이벤트
            BtnRanking,         // 7 랭킹
            BtnVIP,             // 8 VIP 화면
            BtnOption,          // 9 옵션
        }

        /// <summary>
        /// Indices into the special box container's button list. The order matches LeftBtnParts
        /// position for position, so the same feature has the same index in both columns.
        /// </summary>
        private enum SpecialBoxParts
        {
            BtnDayReward,               // 0 출석 버튼
            BtnSpecialMix,              // 1 특별 합성 버튼
            BtnDailyRetentionReward,    // 2 리텐션 보상 버튼.
            BtnPlayTimeReward,          // 3 누적접속 보상 버튼
            BtnRoulette,                // 4 포춘 버튼
            BtnRankupPackage,           // 5 성장 패키지
            BtnAdventurePackage,        // 6 모험 패키지
            BtnAcheiveRank,             // 7 업적 랭크
            BtnDailyGemReward,          // 8 매일 확정젬 받는 보상
            BtnSpecialQuest,            // 9 이벤트 퀘스트
            BtnNewUser7DayReward,       // 10 매일 출석 보상
            BtnRubyKing,                // 11 루비킹 이벤트
            BtnGachaPayBack,            // 12 결석 돌려주는 이벤트
            BtnHotTime,                 // 13 핫타임
            BtnEventDayReward,          // 14 이벤트 출석 보상
            BtnSubstancePackage,        // 15 합성 패키지
            BtnLuckySlotMachine,        // 16 행운 루비 슬롯머신 이벤트
            BtnFirstPurchaseEvent,      // 17 첫구매 할인 이벤트
            BtnPackageShop,             // 18 패키지 상점
        }
        /// <summary>
        /// Indices used with UI.GetUIChildList&lt;GameObject&gt; to reach a button's new-mark
        /// object (NewIcon) and tutorial arrow (Arrow). The child list must have more entries than
        /// the index used.
        /// </summary>
        private enum NewIcon
        {
            NewIcon = 99,
            Arrow = 123,
        }
        #region UI 모듈화
        /// <summary>
        /// Fetches the menu toggle and the ten buttons under the menu box, binds each click, and
        /// hides each new icon except on the option button, which has none. Whether the box itself
        /// is open is left alone here; OpenMenuBox and OffBox control it.
        /// </summary>
        private void InitMenuBox()
        {           //메뉴
            
            _btnMenuBox = GetPart<UIButton>(MainUIView.Parts.BtnMenu);   //메뉴
            EventDelegate.Add(_btnMenuBox.onClick, OpenMenuBox);
            // The menu toggle's icon is driven only by RefreshMenuBox's combined result.
            _newIconMenu = UI.GetUIChildList<GameObject>(_btnMenuBox.gameObject)[(int)NewIcon.NewIcon];

            //메뉴 하위 오브젝트

            _menuBoxParent = GetPart<GameObject>(MainUIView.Parts.MenuBox);
            // Index 1 of the box's child list is the container holding the buttons, and the
            // MenuBoxParts indices are applied to that container's list.
            GameObject temp = UI.GetUIChildList<GameObject>(_menuBoxParent)[1];          //뎁스 1

            #region 공지

            // Each menu button below follows the same steps: look it up by index, add the click
            // delegate, take its new icon, hide the icon.
            _menuBtnNotice = UI.GetUIChildList<UIButton>(temp)[(int)MenuBoxParts.BtnNotice];        //공지 버튼

            EventDelegate.Add(_menuBtnNotice.onClick, OpenGameEvent);
            // The notice button is enabled from the event popup option only here. None of the
            // Refresh methods re-read the option.
            _menuBtnNotice.isEnabled = GSingleton<StorageGameOption>.instance.isOnOffEventPopup;
            _menuNewIconNotice = UI.GetUIChildList<GameObject>(_menuBtnNotice.gameObject)[(int)NewIcon.NewIcon];      //뉴아이콘

            _menuNewIconNotice.SetActive(false);


            #endregion

            #region 업적한당

            _menuBtnAchievement = UI.GetUIChildList<UIButton>(temp)[(int)MenuBoxParts.BtnAchievement];   //업적

            // GetView is resolved at init, so the click is bound to that view instance's OpenView
            // and is not looked up again on each click.
            EventDelegate.Add(_menuBtnAchievement.onClick, ContentsViewBase.GetView<AchievementsListViewer>(ViewNo.AchievementsView).OpenView);
            _menuNewIconAchieve = UI.GetUIChildList<GameObject>(_menuBtnAchievement.gameObject)[(int)NewIcon.NewIcon];  //뉴아이콘
            _menuNewIconAchieve.SetActive(false);

            #endregion

            #region 우편

            _menuBtnMail = UI.GetUIChildList<UIButton>(temp)[(int)MenuBoxParts.BtnMail];        //우편

            EventDelegate.Add(_menuBtnMail.onClick, ContentsViewBase.GetView<MailListViewer>(ViewNo.Mail).OpenView);
            _menuNewIconMail = UI.GetUIChildList<GameObject>(_menuBtnMail.gameObject)[(int)NewIcon.NewIcon]; //뉴아이콘
            _menuNewIconMail.SetActive(false);
            #endregion

            #region 크리처 도감

            _menuBtnCreatureBook = UI.GetUIChildList<UIButton>(temp)[(int)MenuBoxParts.BtnCreatureBook];        //크리처 도감

            EventDelegate.Add(_menuBtnCreatureBook.onClick, ContentsViewBase.GetView<CreatureBookView>(ViewNo.CreatureBook).OpenView);
            _menuNewIconCreatureBook = UI.GetUIChildList<GameObject>(_menuBtnCreatureBook.gameObject)[(int)NewIcon.NewIcon];        //뉴 아이콘
            _menuNewIconCreatureBook.SetActive(false);
            #endregion

            #region 친구
            _menuBtnFriends = UI.GetUIChildList<UIButton>(temp)[(int)MenuBoxParts.BtnFriends];        //친구

            EventDelegate.Add(_menuBtnFriends.onClick, ContentsViewBase.GetView<FriendsListViewer>(ViewNo.FriendsListView).OpenView);
            _menuNewIconFriend = UI.GetUIChildList<GameObject>(_menuBtnFriends.gameObject)[(int)NewIcon.NewIcon];          //뉴 아이콘
            _menuNewIconFriend.SetActive(false);
            #endregion

            #region sns초대
            _menuBtnSns = UI.GetUIChildList<UIButton>(temp)[(int)MenuBoxParts.BtnSNS];              // sns 초대

            EventDelegate.Add(_menuBtnSns.onClick, OpenSnsView);
            _menuNewIconSNS = UI.GetUIChildList<GameObject>(_menuBtnSns.gameObject)[(int)NewIcon.NewIcon];          //뉴 아이콘
            _menuNewIconSNS.SetActive(false);
            // Hidden at start. RefreshSnsIcon returns false while this object is inactive, so the
            // SNS new mark stays off unless the button is activated again.
            _menuBtnSns.gameObject.SetActive(false);    //일단.. 초기에 특별상자 배치 하면서 사용하지 않게되었는대 오픈해야 될수도 있어서 막아둔다.
            #endregion

            #region  추천이벤트
            _menuBtnRecommend = UI.GetUIChildList<UIButton>(temp)[(int)MenuBoxParts.BtnRecommend];// 추천 이벤트

            EventDelegate.Add(_menuBtnRecommend.onClick, OpenRecommendPopupButton);
            _menuNewIconRecommend = UI.GetUIChildList<GameObject>(_menuBtnRecommend.gameObject)[(int)NewIcon.NewIcon];      //뉴아이콘
            _menuNewIconRecommend.SetActive(false);
            // The recommend button is removed for the MJ service nation. Its click handler still
            // checks rank in the other builds.
            if (CreaturesConfig.serviceNation == ServiceNations.MJ)
            {
                _menuBtnRecommend.gameObject.SetActive(false);
            }
            #endregion

            #region 랭킹
            _menuBtnRanking = UI.GetUIChildList<UIButton>(temp)[(int)MenuBoxParts.BtnRanking];    //랭킹 리스트

            EventDelegate.Add(_menuBtnRanking.onClick, OpenRankingPopup);
            _menuNewIconRanking = UI.GetUIChildList<GameObject>(_menuBtnRanking.gameObject)[(int)NewIcon.NewIcon]; //뉴 아이콘
            _menuNewIconRanking.SetActive(false);
            #endregion

            #region vip
            _menuBtnVip = UI.GetUIChildList<UIButton>(temp)[(int)MenuBoxParts.BtnVIP];      // vip 화면 이동

            EventDelegate.Add(_menuBtnVip.onClick, OpenVipButton);
            _menuNewVipIcon = UI.GetUIChildList<GameObject>(_menuBtnVip.gameObject)[(int)NewIcon.NewIcon];  //뉴 아이콘
            _menuNewVipIcon.SetActive(false);
            #endregion

            #region 환경설정
            _menuBtnOption = UI.GetUIChildList<UIButton>(temp)[(int)MenuBoxParts.BtnOption];        // 옵션

            // The option button has no new icon, so it is the only menu entry without an icon
            // field.
            EventDelegate.Add(_menuBtnOption.onClick, ContentsViewBase.GetView<OptionSettingView>(ViewNo.OptionSettingView).OpenView);
            #endregion
        }

        /// <summary>
        /// Guards against the box not being fetched yet. IsOpenBox and OffBox do not guard the same
        /// way.
        /// </summary>
        private void OpenMenuBox()
        {
            if (_menuBoxParent != null)
            {
                _menuBoxParent.SetActive(true);
            }
        }

        /// <summary>
        /// Opens the special box. Re-enabling the grid lets it lay out again over whichever buttons
        /// are active at that moment.
        /// </summary>
        public void OpenSpecialBox()
        {
            if (_specialBoxParent != null)
            {
                _specialBoxParent.SetActive(true);
                // RefreshSpecialBox also re-enables this grid after it shows or hides buttons, for
                // the same layout reason.
                _gridSpecialBox.enabled = true;
            }
        }

        /// <summary>
        /// True when either the menu box or the special box is active.
        /// </summary>
        public bool IsOpenBox()  
        {
            if( _menuBoxParent.activeSelf || _specialBoxParent.activeSelf)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Closes at most one box per call, with the menu box first. If both are open, a second
        /// call is needed to close the special box.
        /// </summary>
        public void OffBox()
        {
            if (_menuBoxParent.activeSelf)
            {
                _menuBoxParent.SetActive(false);
            }
            else if (_specialBoxParent.activeSelf)
            {
                _specialBoxParent.SetActive(false);
            }
        }

        /// <summary>
        /// Fetches the special box toggle, its container and grid, and each feature button by
        /// SpecialBoxParts index. It binds each click, hides each new icon, and for the GODLIKE
        /// service nation resizes the title labels. The ruby king, substance package and gacha
        /// payback buttons start hidden; RefreshSpecialBox shows them later from event state.
        /// </summary>
        private void InitSpecialBox()
        {
            #region 특별상자 메뉴
            // OnInitialize has already fetched this toggle and _specialBoxParent; these lines
            // assign the same parts again.
            _btnSpecialExpose = GetPart<UIButton>(MainUIView.Parts.BtnSpecial);  //특별상자

            EventDelegate.Add(_btnSpecialExpose.onClick, OpenSpecialBox);
            _newIconSpecialExpose = UI.GetUIChildList<GameObject>(_btnSpecialExpose.gameObject)[(int)NewIcon.NewIcon];

            _specialBoxParent = GetPart<GameObject>(MainUIView.Parts.SpecialBox);

            // The container at child index 1 holds both the UIGrid and the buttons that the
            // SpecialBoxParts indices point to.
            GameObject temp = UI.GetUIChildList<GameObject>(_specialBoxParent)[1];          //뎁스 1

            // Kept so OpenSpecialBox and RefreshSpecialBox can re-enable layout after buttons
            // change visibility.
            _gridSpecialBox = temp.GetComponent<UIGrid>();

            #endregion
            // This button shares OpenDayReward with the left column's day-reward button.
            _specialBtnDailyReward = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnDayReward];        //출석 버튼

            EventDelegate.Add(_specialBtnDailyReward.onClick, OpenDayReward);
            _specialNewIconDailyReward = UI.GetUIChildList<GameObject>(_specialBtnDailyReward.gameObject)[(int)NewIcon.NewIcon]; //뉴 아이콘
            _specialNewIconDailyReward.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                // For GODLIKE only, the title label gets a fixed box and is moved 30 units below
                // the button centre. With ResizeHeight, the 75-unit width stays fixed and the
                // height grows to fit the text. The same pattern repeats below with different
                // widths per button.
                UILabel _btnTitle = _specialBtnDailyReward.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle.overflowMethod = UILabel.Overflow.ResizeHeight;
                _btnTitle.SetRect(0, 0, 75, 16);
                _btnTitle.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnSpecialMix = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnSpecialMix];      // 특별합성 버튼 

            EventDelegate.Add(_specialBtnSpecialMix.onClick, OpenSpecialMixView);
            _specialNewIconSpecialMix = UI.GetUIChildList<GameObject>(_specialBtnSpecialMix.gameObject)[(int)NewIcon.NewIcon];   // 특별합성 버튼 new icon
            _specialNewIconSpecialMix.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle2 = _specialBtnSpecialMix.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle2.overflowMethod = UILabel.Overflow.ResizeHeight;
                _btnTitle2.SetRect(0, 0, 75, 16);
                _btnTitle2.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnDailyRetentionReward = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnDailyRetentionReward];          // 리텐션 보상
            EventDelegate.Add(_specialBtnDailyRetentionReward.onClick, OpenRetentionReward);
            _specialNewIconDailyRetentionReward = UI.GetUIChildList<GameObject>(_specialBtnDailyRetentionReward.gameObject)[(int)NewIcon.NewIcon];  // 리텐션 보상 new icon
            _specialNewIconDailyRetentionReward.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle3 = _specialBtnDailyRetentionReward.transform.FindChild("Label_Title").GetComponent<UILabel>();
                // ShrinkContent keeps the 85 by 16 box and scales the text down to fit, instead of
                // growing the height like ResizeHeight.
                _btnTitle3.overflowMethod = UILabel.Overflow.ShrinkContent;
                _btnTitle3.SetRect(0, 0, 85, 16);
                _btnTitle3.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnPlayTime = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnPlayTimeReward];        // 누적접속보상
            EventDelegate.Add(_specialBtnPlayTime.onClick, RequestGetPlayTime);
            _specialNewIconPlayTime = UI.GetUIChildList<GameObject>(_specialBtnPlayTime.gameObject)[(int)NewIcon.NewIcon];          // 누적접속보상 new icon
            _specialNewIconPlayTime.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle4 = _specialBtnPlayTime.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle4.overflowMethod = UILabel.Overflow.ResizeHeight;
                // This label starts 32 high, twice the height the other special box titles use.
                _btnTitle4.SetRect(0, 0, 75, 32);
                _btnTitle4.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnRoulette = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnRoulette];              // 포춘버튼
            EventDelegate.Add(_specialBtnRoulette.onClick, OpenRoulettePopup);
            _specialNewIconRoulette = UI.GetUIChildList<GameObject>(_specialBtnRoulette.gameObject)[(int)NewIcon.NewIcon];  //포춘 new icon
            _specialNewIconRoulette.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle5 = _specialBtnRoulette.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle5.overflowMethod = UILabel.Overflow.ShrinkContent;
                _btnTitle5.SetRect(0, 0, 85, 16);
                _btnTitle5.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnRankUpPackage = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnRankupPackage];// 성장 패키지
            EventDelegate.Add(_specialBtnRankUpPackage.onClick, OpenRankUpPackagePopup);
            _specialNewIconRankUpPackage = UI.GetUIChildList<GameObject>(_specialBtnRankUpPackage.gameObject)[(int)NewIcon.NewIcon];    // 성장패키지 뉴 아이콘
            _specialNewIconRankUpPackage.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle6 = _specialBtnRankUpPackage.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle6.overflowMethod = UILabel.Overflow.ResizeHeight;
                _btnTitle6.SetRect(0, 0, 67, 16);
                _btnTitle6.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnAdventurePackage = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnAdventurePackage];         // 모험 패키지
            EventDelegate.Add(_specialBtnAdventurePackage.onClick, OpenAdventurePackagePopup);
            _specialNewIconAdventurePackage = UI.GetUIChildList<GameObject>(_specialBtnAdventurePackage.gameObject)[(int)NewIcon.NewIcon];   //뉴 아이콘
            _specialNewIconAdventurePackage.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle7 = _specialBtnAdventurePackage.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle7.overflowMethod = UILabel.Overflow.ResizeHeight;
                _btnTitle7.SetRect(0, 0, 76, 16);
                _btnTitle7.transform.localPosition = new Vector3(0, -30, 0);
            }
            

            _specialBtnRankEvent = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnAcheiveRank];       // 업적 랭크
            EventDelegate.Add(_specialBtnRankEvent.onClick, OpenRankAchievementSystem);
            _specialNewIconRankEvent = UI.GetUIChildList<GameObject>(_specialBtnRankEvent.gameObject)[(int)NewIcon.NewIcon];       //업적 랭크 뉴 아이콘
            _specialNewIconRankEvent.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle8 = _specialBtnRankEvent.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle8.overflowMethod = UILabel.Overflow.ResizeHeight;
                _btnTitle8.SetRect(0, 0, 85, 16);
                _btnTitle8.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnSpecialQuest = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnSpecialQuest];// 이벤트 퀘스트
            // The delegate is bound to GetEventView by its name as a string, so the compiler does
            // not check it; renaming GetEventView breaks this binding without a build error.
            EventDelegate del1 = new EventDelegate(this, "GetEventView");
            // Parameter 0 is GetEventView's category argument. This one opens the special quest
            // event.
            del1.parameters[0].value = NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE;
            EventDelegate.Add(_specialBtnSpecialQuest.onClick, del1);
            _specialNewIconSpecialQuest = UI.GetUIChildList<GameObject>(_specialBtnSpecialQuest.gameObject)[(int)NewIcon.NewIcon]; //이벤트 퀘스트 뉴 아이콘
            _specialNewIconSpecialQuest.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle9 = _specialBtnSpecialQuest.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle9.overflowMethod = UILabel.Overflow.ResizeHeight;
                _btnTitle9.SetRect(0, 0, 92, 16);
                _btnTitle9.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnNewUser7dayReward = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnNewUser7DayReward];      // 메인 배치(게임시작 첫 7일) 보상.
            EventDelegate.Add(_specialBtnNewUser7dayReward.onClick, OpenNewUser7dayReward);
            _specialNewIconNewUser7dayReward = UI.GetUIChildList<GameObject>(_specialBtnNewUser7dayReward.gameObject)[(int)NewIcon.NewIcon];
            _specialNewIconNewUser7dayReward.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle10 = _specialBtnNewUser7dayReward.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle10.overflowMethod = UILabel.Overflow.ResizeHeight;
                _btnTitle10.SetRect(0, 0, 94, 16);
                _btnTitle10.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnRubyKing = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnRubyKing];              // 루비킹 이벤트
            EventDelegate.Add(_specialBtnRubyKing.onClick, OpenRubyKingPopup);
            // Hidden at start. RefreshSpecialBox shows it while NewMarkInfo reports the ruby king
            // event as enabled.
            _specialBtnRubyKing.gameObject.SetActive(false);
            _specialNewIconRubyKing = UI.GetUIChildList<GameObject>(_specialBtnRubyKing.gameObject)[(int)NewIcon.NewIcon];  //루비킹 new icon
            _specialNewIconRubyKing.SetActive(false);
            
            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle11 = _specialBtnRubyKing.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle11.overflowMethod = UILabel.Overflow.ResizeHeight;
                _btnTitle11.SetRect(0, 0, 72, 16);
                _btnTitle11.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnHotTime = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnHotTime];    // 핫타임 버튼. 포춘 버튼 모양으로 핫타임으로 수정.
            EventDelegate.Add(_specialBtnHotTime.onClick, OpenHotTimePopup);
            // The sprite is switched to btn_hot_time in the named atlas, replacing whatever sprite
            // the button had, so both hot-time buttons look the same.
            UISprite _sprite = _specialBtnHotTime.GetComponent<UISprite>();
            Util.ATLAS.ChangeImageTextAtlas(_sprite, "ui_dungeon_image_font_01", "btn_hot_time");    // ? 텍스트 아틀라스를 버튼에 사용하다니...?
            _specialNewIconHotTime = UI.GetUIChildList<GameObject>(_specialBtnHotTime.gameObject)[(int)NewIcon.NewIcon];    // 핫타임 버튼 new icon
            _specialNewIconHotTime.SetActive(false);

            _specialBtnEventDayReward = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnEventDayReward];   // 이벤트출석
            EventDelegate del3 = new EventDelegate(this, "GetEventView");
            // Same GetEventView binding as above, with the attendance category instead.
            del3.parameters[0].value = NM_CATEGORY.EVENT_ATTANDANCE;
            EventDelegate.Add(_specialBtnEventDayReward.onClick, del3);
            _specialNewIconEventDayReward = UI.GetUIChildList<GameObject>(_specialBtnEventDayReward.gameObject)[(int)NewIcon.NewIcon];  // 이벤트출석 new icon
            _specialNewIconEventDayReward.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle12 = _specialBtnEventDayReward.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle12.overflowMethod = UILabel.Overflow.ShrinkContent;
                _btnTitle12.SetRect(0, 0, 75, 32);
                _btnTitle12.transform.localPosition = new Vector3(0, -30, 0);
            }

            // 이벤트 출석 banner
            _specialEventDayBanner = UI.GetUIChildList<UITexture>(_specialBtnEventDayReward.gameObject)[0];
            // Each banner is the first UITexture under its button. GetEventView and
            // ResponseAttendanceEvent use the first two as download targets.
            _specialSpecialQuestBanner = UI.GetUIChildList<UITexture>(_specialBtnSpecialQuest.gameObject)[0];
            _specialRankEventBanner = UI.GetUIChildList<UITexture>(_specialBtnRankEvent.gameObject)[0];

            _specialBtnDailyGem = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnDailyGemReward];       // 데일리확정젬 보상버튼
            EventDelegate.Add(_specialBtnDailyGem.onClick, OpenRubyBoxPopup);
            _specialNewIconDailyGem = UI.GetUIChildList<GameObject>(_specialBtnDailyGem.gameObject)[(int)NewIcon.NewIcon];    // 데일리확정잼 new icon
            _specialNewIconDailyGem.SetActive(false);

            _specialBtnSubstancePackage = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnSubstancePackage];       // 합성 패키지
            EventDelegate.Add(_specialBtnSubstancePackage.onClick, OpenSubStancePopup);
            // Hidden at start. RefreshSpecialBoxSubstancePackageButton shows it when the substance
            // package event is enabled.
            _specialBtnSubstancePackage.gameObject.SetActive(false);
            _specialNewIconSubstancePackage = UI.GetUIChildList<GameObject>(_specialBtnSubstancePackage.gameObject)[(int)NewIcon.NewIcon];  // 합성 패키지
            _specialNewIconSubstancePackage.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle13 = _specialBtnSubstancePackage.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle13.overflowMethod = UILabel.Overflow.ResizeHeight;
                _btnTitle13.SetRect(0, 0, 80, 16);
                _btnTitle13.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnFirstPurchaseEvent = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnFirstPurchaseEvent];       //첫 구매 이벤트 이동 버튼
            EventDelegate.Add(_specialBtnFirstPurchaseEvent.onClick, FirstPurchaseEventPopup);
            _specialNewIconFirstPurchaseEvent = UI.GetUIChildList<GameObject>(_specialBtnFirstPurchaseEvent.gameObject)[(int)NewIcon.NewIcon];    // 첫 구매 이벤트 new icon
            _specialNewIconFirstPurchaseEvent.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle14 = _specialBtnFirstPurchaseEvent.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle14.overflowMethod = UILabel.Overflow.ShrinkContent;
                _btnTitle14.SetRect(0, 0, 85, 16);
                _btnTitle14.transform.localPosition = new Vector3(0, -30, 0);
            }

            _specialBtnGachaPayBack = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnGachaPayBack];
            EventDelegate.Add(_specialBtnGachaPayBack.onClick, OpenGachaPayBackPopup);
            // Hidden at start. RefreshSpecialBox toggles it from the payback gacha event state.
            _specialBtnGachaPayBack.gameObject.SetActive(false);    //첨에 이벤트 3종 배치 한 후 버튼 위치 정렬 문제로 가려둠.
            _specialNewIconGachaPayBack = UI.GetUIChildList<GameObject>(_specialBtnGachaPayBack.gameObject)[(int)NewIcon.NewIcon];  // 결석 돌려주는 이벤트 new icon
            _specialNewIconGachaPayBack.SetActive(false);

            _specialBtnLuckySlotMachine = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnLuckySlotMachine];              // 럭키 루비 슬롯머신
            EventDelegate.Add(_specialBtnLuckySlotMachine.onClick, OpenLuckyRubyPopup);
            _specialNewIconLuckySlot = UI.GetUIChildList<GameObject>(_specialBtnLuckySlotMachine.gameObject)[(int)NewIcon.NewIcon];  //럭키 루비 new icon
            _specialNewIconLuckySlot.SetActive(false);


            _specialBtnPackageShop = UI.GetUIChildList<UIButton>(temp)[(int)SpecialBoxParts.BtnPackageShop];                     //패키지 상점
            EventDelegate.Add(_specialBtnPackageShop.onClick, OpenPackageShop);
            _specialNewIconPackageShop = UI.GetUIChildList<GameObject>(_specialBtnPackageShop.gameObject)[(int)NewIcon.NewIcon]; //패키지 상점 New Icon.
            _specialNewIconPackageShop.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _btnTitle15 = _specialBtnPackageShop.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _btnTitle15.overflowMethod = UILabel.Overflow.ResizeHeight;
                _btnTitle15.SetRect(0, 0, 70, 16);
                _btnTitle15.transform.localPosition = new Vector3(0, -30, 0);
            }

        }

        /// <summary>
        /// Fetches the left column buttons by LeftBtnParts index, binds clicks and hides new icons.
        /// Each button starts visible only if StorageUser.mainUIIconTypeList contains its
        /// MainUiIconType. RefreshLeftButton and the shared Refresh helpers later re-evaluate
        /// several of them against event state.
        /// </summary>
        private void InitLeftButton()
        {
            GameObject _box = GetPart<GameObject>(MainUIView.Parts.LeftBtns);

            _leftGroupGrid = _box.GetComponent<UIGrid>();

            // Reused for every button below. Each assignment overwrites it before use, so no value
            // carries over between buttons.
            bool isActiveBtn = false;

            // 리텐션 보상 버튼
            _leftBtnDailyRetentionReward = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnDailyRetentionReward];
            EventDelegate.Add(_leftBtnDailyRetentionReward.onClick, OpenRetentionReward);
            _leftNewIconDailyRetentionReward = UI.GetUIChildList<GameObject>(_leftBtnDailyRetentionReward.gameObject)[(int)NewIcon.NewIcon];
            _leftNewIconDailyRetentionReward.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel2 = _leftBtnDailyRetentionReward.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel2.overflowMethod = UILabel.Overflow.ShrinkContent;
                _leftbtnLabel2.SetRect(0, 0, 80, 14);
                _leftbtnLabel2.transform.localPosition = new Vector3(0, -24, 0);
            }

            // Contains is the only gate here. The button stays hidden until something adds
            // DailyRetentionReward to the list and a refresh shows it.
            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.DailyRetentionReward);
            _leftBtnDailyRetentionReward.gameObject.SetActive(isActiveBtn);

            // 핫타임 버튼
            _leftBtnHotTime = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnHotTime];
            EventDelegate.Add(_leftBtnHotTime.onClick, OpenHotTimePopup);
            // Same art swap as the special box hot-time button.
            UISprite _hotsprite = _leftBtnHotTime.GetComponent<UISprite>();
            Util.ATLAS.ChangeImageTextAtlas(_hotsprite, "ui_dungeon_image_font_01", "btn_hot_time");    // ? 텍스트 아틀라스를 버튼에 사용하다니...?
            _leftNewIconHotTime = UI.GetUIChildList<GameObject>(_leftBtnHotTime.gameObject)[(int)NewIcon.NewIcon];
            _leftNewIconHotTime.SetActive(false);

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.HotTimeEvent);
            // RefreshLeftButton later overrides this from the hot-time and upgrade bonus lists,
            // but only when HotTimeEvent is in the icon list.
            _leftBtnHotTime.gameObject.SetActive(isActiveBtn);

            // 특별합성 버튼 
            _leftBtnSpecialMix = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnSpecialMix];
            EventDelegate.Add(_leftBtnSpecialMix.onClick, OpenSpecialMixView);
            _leftNewIconSpecialMix = UI.GetUIChildList<GameObject>(_leftBtnSpecialMix.gameObject)[(int)NewIcon.NewIcon];
            _leftNewIconSpecialMix.SetActive(false);

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.SpecialMix);
            _leftBtnSpecialMix.gameObject.SetActive(isActiveBtn);
                        
            //왼쪽 출석 버튼
            _leftBtnDayReward = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnDayReward];
            EventDelegate.Add(_leftBtnDayReward.onClick, OpenDayReward);
            _leftNewIconDayReward = UI.GetUIChildList<GameObject>(_leftBtnDayReward.gameObject)[(int)NewIcon.NewIcon];
            _leftNewIconDayReward.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel = _leftBtnDayReward.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
                _leftbtnLabel.SetRect(0, 0, 70, 14);
                _leftbtnLabel.transform.localPosition = new Vector3(0, -24, 0);
            }

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.DailyReward);
            _leftBtnDayReward.gameObject.SetActive(isActiveBtn);

            // 뉴유저 출석 보상 버튼
            _leftBtnNewUserDayReward = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnNewUserDayReward];
            EventDelegate.Add(_leftBtnNewUserDayReward.onClick, OpenNewUser7dayReward);
            _leftNewIconNewUserDayReward = UI.GetUIChildList<GameObject>(_leftBtnNewUserDayReward.gameObject)[(int)NewIcon.NewIcon];
            _leftNewIconNewUserDayReward.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel4 = _leftBtnNewUserDayReward.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel4.overflowMethod = UILabel.Overflow.ResizeHeight;
                _leftbtnLabel4.SetRect(0, 0, 75, 14);
                _leftbtnLabel4.transform.localPosition = new Vector3(0, -24, 0);
            }

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.NewUserDayReward);
            _leftBtnNewUserDayReward.gameObject.SetActive(isActiveBtn);

            // 왼쪽 이벤트 출석 버튼
            _leftBtnEventDayReward = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnEventDayReward];
            // Name-bound delegate. Its parameter 0 passes the attendance category to GetEventView.
            EventDelegate del = new EventDelegate(this, "GetEventView");
            del.parameters[0].value = NM_CATEGORY.EVENT_ATTANDANCE;
            EventDelegate.Add(_leftBtnEventDayReward.onClick, del);
            _leftNewIconEventDayReward = UI.GetUIChildList<GameObject>(_leftBtnEventDayReward.gameObject)[(int)NewIcon.NewIcon];
            _leftNewIconEventDayReward.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel5 = _leftBtnEventDayReward.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel5.overflowMethod = UILabel.Overflow.ShrinkContent;
                _leftbtnLabel5.SetRect(0, 0, 75, 32);
                _leftbtnLabel5.transform.localPosition = new Vector3(0, -24, 0);
            }

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.EventAttendanceReward);
            _leftBtnEventDayReward.gameObject.SetActive(isActiveBtn);

            // 왼쪽 이벤트 퀘스트 버튼
            _leftBtnSpecialQuest = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnSpecialQuest];
            EventDelegate del2 = new EventDelegate(this, "GetEventView");
            del2.parameters[0].value = NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE;
            EventDelegate.Add(_leftBtnSpecialQuest.onClick, del2);
            _leftNewIconSpecialQuest = UI.GetUIChildList<GameObject>(_leftBtnSpecialQuest.gameObject)[(int)NewIcon.NewIcon];
            _leftNewIconSpecialQuest.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel6 = _leftBtnSpecialQuest.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel6.overflowMethod = UILabel.Overflow.ShrinkContent;
                _leftbtnLabel6.SetRect(0, 0, 75, 28);
                _leftbtnLabel6.transform.localPosition = new Vector3(0, -24, 0);
            }

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.SpecialQuestEvent);
            _leftBtnSpecialQuest.gameObject.SetActive(isActiveBtn);

            // 왼쪽 랭크업 업적 시스템 버튼
            _leftBtnRankUpAcheiveSystem = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnAcheiveRank];
            EventDelegate.Add(_leftBtnRankUpAcheiveSystem.onClick, OpenRankAchievementSystem);
            _leftNewIconRankUpAcheiveSystem = UI.GetUIChildList<GameObject>(_leftBtnRankUpAcheiveSystem.gameObject)[(int)NewIcon.NewIcon];
            _leftNewIconRankUpAcheiveSystem.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel7 = _leftBtnRankUpAcheiveSystem.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel7.overflowMethod = UILabel.Overflow.ResizeHeight;
                _leftbtnLabel7.SetRect(0, 0, 65, 14);
                _leftbtnLabel7.transform.localPosition = new Vector3(0, -24, 0);
            }

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.AchieveRank);
            _leftBtnRankUpAcheiveSystem.gameObject.SetActive(isActiveBtn);

            // The play-time button gets no GODLIKE label adjustment.
            _leftBtnPlayTimeReward = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnPlayTimeReward];
            EventDelegate.Add(_leftBtnPlayTimeReward.onClick, RequestGetPlayTime);
            _leftNewIconPlayTimeReward = UI.GetUIChildList<GameObject>(_leftBtnPlayTimeReward.gameObject)[(int)NewIcon.NewIcon];
            _leftNewIconPlayTimeReward.SetActive(false);

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.PlayTimeReward);
            _leftBtnPlayTimeReward.gameObject.SetActive(isActiveBtn);

            _leftBtnRoulette = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnRoulette];
            EventDelegate.Add(_leftBtnRoulette.onClick, OpenRoulettePopup);
            _leftNewIconRoulette = UI.GetUIChildList<GameObject>(_leftBtnRoulette.gameObject)[(int)NewIcon.NewIcon];
            _leftNewIconRoulette.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel8 = _leftBtnRoulette.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel8.overflowMethod = UILabel.Overflow.ShrinkContent;
                _leftbtnLabel8.SetRect(0, 0, 80, 14);
                _leftbtnLabel8.transform.localPosition = new Vector3(0, -24, 0);
            }

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.SpecialRoulette);
            _leftBtnRoulette.gameObject.SetActive(isActiveBtn);

            _leftBtnDailyGem = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnDailyGem];       // 데일리젬
            EventDelegate.Add(_leftBtnDailyGem.onClick, OpenRubyBoxPopup);
            _leftNewIconDailyGem = UI.GetUIChildList<GameObject>(_leftBtnDailyGem.gameObject)[(int)NewIcon.NewIcon];    // 데일리젬 new icon
            _leftNewIconDailyGem.SetActive(false);

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.MonthlyItemReward);
            _leftBtnDailyGem.gameObject.SetActive(isActiveBtn);

            _leftBtnFirstPurchaseEvent = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnFirstPurchaseEvent];        // 첫구매 이벤트 페이지로 이동 버튼
            EventDelegate.Add(_leftBtnFirstPurchaseEvent.onClick, FirstPurchaseEventPopup);
            _leftNewIconFirstPurchaseEvent = UI.GetUIChildList<GameObject>(_leftBtnFirstPurchaseEvent.gameObject)[(int)NewIcon.NewIcon]; // 첫구매 이벤트 new icon
            _leftNewIconFirstPurchaseEvent.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel13 = _leftBtnFirstPurchaseEvent.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel13.overflowMethod = UILabel.Overflow.ShrinkContent;
                _leftbtnLabel13.SetRect(0, 0, 70, 14);
                _leftbtnLabel13.transform.localPosition = new Vector3(0, -24, 0);
            }

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.FirstTimePurchase);
            _leftBtnFirstPurchaseEvent.gameObject.SetActive(isActiveBtn);

            // 모험 패키지
            _leftBtnAdventurePackage = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnAdventure];      // 버튼
            EventDelegate.Add(_leftBtnAdventurePackage.onClick, OpenAdventurePackagePopup);
            _leftNewiconAdventurePackage = UI.GetUIChildList<GameObject>(_leftBtnAdventurePackage.gameObject)[(int)NewIcon.NewIcon];    // 모험 패키지 new icon

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel14 = _leftBtnAdventurePackage.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel14.overflowMethod = UILabel.Overflow.ResizeHeight;
                _leftbtnLabel14.SetRect(0, 0, 70, 14);
                _leftbtnLabel14.transform.localPosition = new Vector3(0, -24, 0);
            }

            // The icon is hidden after the label change. The order does not matter, since the two
            // steps touch different objects.
            _leftNewiconAdventurePackage.SetActive(false);

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.AdventurePackage);
            _leftBtnAdventurePackage.gameObject.SetActive(isActiveBtn);

            // 성장 패키지
            _leftBtnRankUpPackage = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnRankUp];  //버튼
            EventDelegate.Add(_leftBtnRankUpPackage.onClick, OpenRankUpPackagePopup);
            _leftNewIconRankUpPackage = UI.GetUIChildList<GameObject>(_leftBtnRankUpPackage.gameObject)[(int)NewIcon.NewIcon];  //뉴아이콘

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel12 = _leftBtnRankUpPackage.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel12.overflowMethod = UILabel.Overflow.ResizeHeight;
                _leftbtnLabel12.SetRect(0, 0, 60, 14);
                _leftbtnLabel12.transform.localPosition = new Vector3(0, -24, 0);
            }

            _leftNewIconRankUpPackage.SetActive(false);
            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.RankUpPackage);
            _leftBtnRankUpPackage.gameObject.SetActive(isActiveBtn);

            //합성 패키지
            _leftBtnSubstancePackage = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnSubstancePackage];    //버튼.
            EventDelegate.Add(_leftBtnSubstancePackage.onClick, OpenSubStancePopup);
            _leftNewIconSubstancePackage = UI.GetUIChildList<GameObject>(_leftBtnSubstancePackage.gameObject)[(int)NewIcon.NewIcon];        // 뉴 아이콘
            _leftNewIconSubstancePackage.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel16 = _leftBtnSubstancePackage.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel16.overflowMethod = UILabel.Overflow.ResizeHeight;
                _leftbtnLabel16.SetRect(0, 0, 80, 14);
                _leftbtnLabel16.transform.localPosition = new Vector3(0, -24, 0);
            }

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.SubstancePackage);
            _leftBtnSubstancePackage.gameObject.SetActive(isActiveBtn);

            // 루비킹 이벤트 버튼
            _leftBtnRubyKing = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnRubyKing];
            EventDelegate.Add(_leftBtnRubyKing.onClick, OpenRubyKingPopup);
            _leftNewIconRubyKing = UI.GetUIChildList<GameObject>(_leftBtnRubyKing.gameObject)[(int)NewIcon.NewIcon];  //루비킹 new icon
            _leftNewIconRubyKing.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel9 = _leftBtnRubyKing.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel9.overflowMethod = UILabel.Overflow.ResizeHeight;    // 떨어졌을때 글씨가 안뜸.
                _leftbtnLabel9.SetRect(0, 0, 65, 14);
                _leftbtnLabel9.transform.localPosition = new Vector3(0, -24, 0);
            }

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.RubyKingEvent);
            _leftBtnRubyKing.gameObject.SetActive(isActiveBtn);

            // 결석 돌려주는 이벤트 버튼
            _leftBtnPayBack = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnPayBack];      //버튼
            EventDelegate.Add(_leftBtnPayBack.onClick, OpenGachaPayBackPopup);
            _leftNewIconPayBack = UI.GetUIChildList<GameObject>(_leftBtnPayBack.gameObject)[(int)NewIcon.NewIcon];  //뉴아이콘
            _leftNewIconPayBack.SetActive(false);

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel10 = _leftBtnPayBack.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel10.overflowMethod = UILabel.Overflow.ShrinkContent;
                _leftbtnLabel10.SetRect(0, 0, 70, 14);
                _leftbtnLabel10.transform.localPosition = new Vector3(0, -24, 0);
            }

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.GachaPaybackEvent);
            _leftBtnPayBack.gameObject.SetActive(isActiveBtn);

            //럭키 루비
            _leftBtnLuckySlotMachine = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnLuckySlotMachine];
            EventDelegate.Add(_leftBtnLuckySlotMachine.onClick, OpenLuckyRubyPopup);
            _leftNewIconLuckySlotMachine = UI.GetUIChildList<GameObject>(_leftBtnLuckySlotMachine.gameObject)[(int)NewIcon.NewIcon];  //럭키 루비 new icon
            _leftNewIconLuckySlotMachine.SetActive(false);

            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.LuckySlotMachine);
            _leftBtnLuckySlotMachine.gameObject.SetActive(isActiveBtn);

            //패키지 상점
            _leftBtnPackageShop = UI.GetUIChildList<UIButton>(_box)[(int)LeftBtnParts.BtnPackageShop];                  //패키지 상점
            EventDelegate.Add(_leftBtnPackageShop.onClick, OpenPackageShop);
            _leftNewIconPackageShop = UI.GetUIChildList<GameObject>(_leftBtnPackageShop.gameObject)[(int)NewIcon.NewIcon]; //패키지 상점 New Icon.

            //글씨 사이즈 조절
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel _leftbtnLabel11 = _leftBtnPackageShop.transform.FindChild("Label_Title").GetComponent<UILabel>();
                _leftbtnLabel11.overflowMethod = UILabel.Overflow.ShrinkContent;
                _leftbtnLabel11.SetRect(0, 0, 70, 14);
                _leftbtnLabel11.transform.localPosition = new Vector3(0, -24, 0);
            }

            _leftNewIconPackageShop.SetActive(false);

            // The package shop button is gated by the LimitedPackage icon type.
            isActiveBtn = GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.LimitedPackage);
            _leftBtnPackageShop.gameObject.SetActive(isActiveBtn);
        }

        /// <summary>
        /// Sets up the right column: the raid button and three guide mission buttons. Each guide
        /// button passes its QuestType to OpenGuideMission through a delegate bound by name, and
        /// its fourth UISprite child is switched to icon_clear. GuideMissionSetting later shows or
        /// hides that child.
        /// </summary>
        private void InitRightButton()
        {
            GameObject _box = GetPart<GameObject>(MainUIView.Parts.RightBtns);

            _rightGroupGrid = _box.GetComponent<UIGrid>();

            // RefreshRaidOpenButton controls whether this button is visible.
            _rightBtnRaid = UI.GetUIChildList<UIButton>(_box)[(int)RightBtnParts.Btn_Raid];
            EventDelegate.Add(_rightBtnRaid.onClick, OpenRaidView);
            _rightNewIconBtnRaid = UI.GetUIChildList<GameObject>(_rightBtnRaid.gameObject)[(int)NewIcon.NewIcon];
            _rightNewIconBtnRaid.SetActive(false);

            _rightBtnMainQuest = UI.GetUIChildList<UIButton>(_box)[(int)RightBtnParts.Btn_GuideMission_Main];
            // Binds to OpenGuideMission by name; renaming that method breaks the click without a
            // build error.
            EventDelegate del = new EventDelegate(this, "OpenGuideMission");
            del.parameters[0].value = QuestType.MainQuest;
            EventDelegate.Add(_rightBtnMainQuest.onClick, del);

            // The sprite at child index 3 gets its art replaced here. Its visibility is set later
            // through the Clear entry of the GameObject list.
            UISprite _GuideMissionSprite = UI.GetUIChildList<UISprite>(_rightBtnMainQuest.gameObject)[3];
            Util.ATLAS.ChangeImageTextAtlas(_GuideMissionSprite, "ui_dungeon_image_font_01", "icon_clear");

            _rightNewIconMainQuest = UI.GetUIChildList<GameObject>(_rightBtnMainQuest.gameObject)[(int)NewIcon.NewIcon];
            _rightNewIconMainQuest.SetActive(false);

            // Only the main quest button has a tutorial arrow. ShowMainQuestArrow turns it on, and
            // the first OpenGuideMission call hides it.
            _mainQuestArrow = UI.GetUIChildList<GameObject>(_rightBtnMainQuest.gameObject)[(int)NewIcon.Arrow];
            _mainQuestArrow.SetActive(false);

            _rightBtnSubQuest = UI.GetUIChildList<UIButton>(_box)[(int)RightBtnParts.Btn_GuideMission_Sub1];
            EventDelegate del2 = new EventDelegate(this, "OpenGuideMission");
            del2.parameters[0].value = QuestType.SubQuest;
            EventDelegate.Add(_rightBtnSubQuest.onClick, del2);

            UISprite _GuideMissionSprite2 = UI.GetUIChildList<UISprite>(_rightBtnSubQuest.gameObject)[3];
            Util.ATLAS.ChangeImageTextAtlas(_GuideMissionSprite2, "ui_dungeon_image_font_01", "icon_clear");

            _rightNewIconSubQuest = UI.GetUIChildList<GameObject>(_rightBtnSubQuest.gameObject)[(int)NewIcon.NewIcon];
            _rightNewIconSubQuest.SetActive(false);

            _rightBtnContentsQuest = UI.GetUIChildList<UIButton>(_box)[(int)RightBtnParts.Btn_GuideMission_Sub2];
            EventDelegate del3 = new EventDelegate(this, "OpenGuideMission");
            del3.parameters[0].value = QuestType.ContentsQuest; // 컨텐츠 가이드 미션
            EventDelegate.Add(_rightBtnContentsQuest.onClick, del3);

            UISprite _GuildMissionSprite = UI.GetUIChildList<UISprite>(_rightBtnContentsQuest.gameObject)[3];
            Util.ATLAS.ChangeImageTextAtlas(_GuildMissionSprite, "ui_dungeon_image_font_01", "icon_clear");

            _rightNewIconContentsQuest = UI.GetUIChildList<GameObject>(_rightBtnContentsQuest.gameObject)[(int)NewIcon.NewIcon];
            _rightNewIconContentsQuest.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Wires the header widgets (portrait, rank, name, exp bar, VIP, PvP icon, guild, help) and
        /// the three dungeon entry buttons, then the quest, special and event toggles. It ends with
        /// the four Init helpers. Each Refresh method touches fields from all of these groups, so
        /// every step here must finish before the first Refresh call.
        /// </summary>
        public override void OnInitialize()
        {
            //유저 포트레이트
            _leaderPortrait = GetPart<UISprite>(MainUIView.Parts.Portrait);        // 포트레이트

            //유저랭크, 이름
            _rankLabel = GetPart<UILabel>(MainUIView.Parts.Rank);        // 유저 랭크
            _nickNameLabel = GetPart<UILabel>(MainUIView.Parts.NickName);    // 닉네임

            //유저 경헝치 처리
            _userExpLabel = GetPart<UISprite>(MainUIView.Parts.UserExp); // 유저 경험치 % - 경험치를 보여주는 것은 구현이 되었으나 getter -> 이벤트와 ?
            // Records the full bar width before any scaling. RefreshUserInfo computes every later
            // width as a fraction of this value.
            _expProgressMaxSize = _userExpLabel.width;
            // The same part is fetched as a UIButton, so the bar also acts as the tooltip button.
            _userExpButton = GetPart<UIButton>(MainUIView.Parts.UserExp);
            EventDelegate.Add(_userExpButton.onClick, OpenExpTooltip);

            //유저 vip
            _vipLevelButton = GetPart<UIButton>(MainUIView.Parts.VipButton);
            EventDelegate.Add(_vipLevelButton.onClick, OpenVipButton);
            // The VIP text label is the first UILabel under the VIP button.
            _vipLevelLabel = UI.GetUIChildList<UILabel>(_vipLevelButton.gameObject)[0];

            //유저 팁 아이콘
            _pvpIcon = GetPart<UISprite>(MainUIView.Parts.PVPIcon);      // 유저 팁 

            //길드
            _btnGuildFlag = GetPart<UIButton>(MainUIView.Parts.GuildFlagIcon);   // 길드 마크
            EventDelegate.Add(_btnGuildFlag.onClick, OpenGuildView);

            // Same part number as _btnGuildFlag, fetched as a sprite.
            _guildIcon = GetPart<UISprite>(MainUIView.Parts.GuildFlagIcon);      // 길드 마크 이미지

            //도움말
            _questionButton = GetPart<UIButton>(MainUIView.Parts.QuestionButton);    // 도움말 버튼
            EventDelegate.Add(_questionButton.onClick, OpenDungeonHelp);
            _btnDailyGemInfo = GetPart<UIButton>(MainUIView.Parts.BtnDailyGemInfo);    // 데일리 확정젬 정보
            EventDelegate.Add(_btnDailyGemInfo.onClick, OpenRetentionTooltip);

            //--------------------------------------------------
            //모험할 지역 선택버튼
            _storyDungeonButton = GetPart<UIButton>(MainUIView.Parts.StoryDungeonButton);    // 스토리 던젼 버튼
            EventDelegate.Add(_storyDungeonButton.onClick, OpenStoryDungeon);
            _newStoryDungeonIcon = UI.GetUIChildList<GameObject>(_storyDungeonButton.gameObject)[(int)NewIcon.NewIcon]; //New Icon
            _newStoryDungeonIcon.SetActive(false);
            _storyDungeonArrow = UI.GetUIChildList<GameObject>(_storyDungeonButton.gameObject)[(int)NewIcon.Arrow];   // 화살표
            _storyDungeonArrow.SetActive(false);

            _ChallengeModeButton = GetPart<UIButton>(MainUIView.Parts.ChallengeModeButton);  //챌린지 모드 버튼
            EventDelegate.Add(_ChallengeModeButton.onClick, OpenChallengeMode);
            _newChallengeModeIcon = UI.GetUIChildList<GameObject>(_ChallengeModeButton.gameObject)[(int)NewIcon.NewIcon]; //New Icon
            _newChallengeModeIcon.SetActive(false);

            // For GODLIKE, the challenge new icon's sprite is set to depth 32, its Label_New to 33
            // and New_eff to 30. In NGUI, higher depth draws on top, so the label sits above the
            // icon and the effect below it.
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                //new 라벨 표시 문제로 뎁스 수정함.
                UISprite _newIconChallengeModeSprite = _newChallengeModeIcon.GetComponent<UISprite>();
                _newIconChallengeModeSprite.depth = 32;
                UISprite _newChallenge_New = _newChallengeModeIcon.transform.FindChild("Label_New").GetComponent<UISprite>();
                _newChallenge_New.depth = 33;
                UISprite _newChallenge_Effect = _newChallengeModeIcon.transform.FindChild("New_eff").GetComponent<UISprite>();
                _newChallenge_Effect.depth = 30;
            }

            _EventDungeonModeButton = GetPart<UIButton>(MainUIView.Parts.EventDungeonModeButton);        // 이벤트 던전
            EventDelegate.Add(_EventDungeonModeButton.onClick, OpenEventDungeonMode);    // 이벤트 모드 오픈
            _newEventModeIcon = UI.GetUIChildList<GameObject>(_EventDungeonModeButton.gameObject)[(int)NewIcon.NewIcon]; // New Icon
            _newEventModeIcon.SetActive(false);

            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                //new 라벨 표시 문제로 뎁스 수정함.
                UISprite _newIconEventModeSprite = _newEventModeIcon.GetComponent<UISprite>();
                _newIconEventModeSprite.depth = 32;
                UISprite _newIconEventMode_New = _newEventModeIcon.transform.FindChild("Label_New").GetComponent<UISprite>();
                _newIconEventMode_New.depth = 33;
                UISprite _newIconEventMode_Effect = _newEventModeIcon.transform.FindChild("New_eff").GetComponent<UISprite>();
                _newIconEventMode_Effect.depth = 30;
            }

            #region 퀘스트
            _btnQuestExpose = GetPart<UIButton>(MainUIView.Parts.BtnQuest);  //퀘스트
            // The popup is fetched once, and the click is bound to that instance's OpenPopup.
            QuestBoxPopup _questBoxPopup = (QuestBoxPopup)PopupBase.GetPopup(PopupUINo.QuestBoxPopup);
            EventDelegate.Add(_btnQuestExpose.onClick, _questBoxPopup.OpenPopup);
            _newIconQuestExpose = UI.GetUIChildList<GameObject>(_btnQuestExpose.gameObject)[(int)NewIcon.NewIcon]; //New Icon
            _newIconQuestExpose.SetActive(false);
            #endregion

            #region 특별상자 메뉴
            // IsOpenBox and OffBox need _specialBoxParent. InitSpecialBox fetches the same parts
            // again.
            _btnSpecialExpose = GetPart<UIButton>(MainUIView.Parts.BtnSpecial);  //특별상자

            EventDelegate.Add(_btnSpecialExpose.onClick, OpenSpecialBox);
            _newIconSpecialExpose = UI.GetUIChildList<GameObject>(_btnSpecialExpose.gameObject)[(int)NewIcon.NewIcon]; //New Icon
            _newIconSpecialExpose.SetActive(false);

            _specialBoxParent = GetPart<GameObject>(MainUIView.Parts.SpecialBox);
            #endregion

            #region 이벤트 메뉴
            _btnEventExpose = GetPart<UIButton>(MainUIView.Parts.BtnEvent);  //이벤트
            EventDelegate.Add(_btnEventExpose.onClick, OpenEventView);
            _newIconEventExpose = UI.GetUIChildList<GameObject>(_btnEventExpose.gameObject)[(int)NewIcon.NewIcon]; //New Icon
            _newIconEventExpose.SetActive(false);
            #endregion
            
            // These helpers fill all remaining button fields. After this point, RefreshLeftButton,
            // RefreshRightButton and the rest may run.
            InitSpecialBox();
            InitMenuBox();
            InitLeftButton();
            InitRightButton();
        }

        /// <summary>
        /// Shows current exp over the next rank's requirement as plain numbers.
        /// </summary>
        private void OpenExpTooltip()
        {
            long userExp = GSingleton<StorageUser>.instance.exp;        // 현재
            int nextRankExp = TableUserRank.GetNextExp(GSingleton<StorageUser>.instance.rank);
            // Example: exp 450 at a rank whose next requirement is 1000 shows "450/1000".
            string descText = string.Format("{0}/{1}", userExp, nextRankExp);
            GlobalTooltip.OpenTooltip(descText, ToolTipAlign.Right);
        }


        /// <summary>
        /// A remainMonthlyItemDays of -1 or below shows the default buff text. Any other value
        /// shows the first monthly reward's name with a days-left count.
        /// </summary>
        private void OpenRetentionTooltip()
        {
            string monthlyItemText = string.Empty;

            // 아무런 패키지도 구입하지 않은 경우
            if (GSingleton<StorageUser>.instance.remainMonthlyItemDays <= -1)
            {
                monthlyItemText = Localization.Get("DefaultBuffText");
            }
            else if (GSingleton<StorageUser>.instance.remainMonthlyItemDays > -1)
            {
                // The displayed count is remainMonthlyItemDays + 1, so 0 remaining shows 1 day
                // left and 6 remaining shows 7.
                monthlyItemText = Util.Text.StringFormat(TableRetentionItem.GetName(TableInitData.GetMonthlyRewardNo(1))
                    , " (", Util.Localize.GetLocalizeText("DaysLeft", GSingleton<StorageUser>.instance.remainMonthlyItemDays + 1), ")");
            }

            GlobalTooltip.OpenTooltip(monthlyItemText, ToolTipAlign.Right);
        }

        /// <summary>
        /// The raid view opens only in ResponseGetRaid, after the GET_RAIDS reply arrives.
        /// </summary>
        private void OpenRaidView()
        {
            GetRaidViewData();
        }

        /// <summary>
        /// Opens the purchase event list view without any server call here.
        /// </summary>
        private void OpenEventView()
        {
            PurchaseEventListViewer _purchaseEventListView = (PurchaseEventListViewer)ContentsViewBase.GetView(ViewNo.PurchaseEventListViewer);
            _purchaseEventListView.OpenView();
        }

        /// <summary>
        /// Uses the rank event banner texture in whatever state it is in; no download is started
        /// for it.
        /// </summary>
        private void OpenRankAchievementSystem()
        {
            PurchaseEventPopup popup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
            popup.OpenPurchaseEventPopup(_specialRankEventBanner, NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM);
        }

        /// <summary>
        /// Opens the purchase event popup for the attendance or special quest category. If that
        /// category's banner texture is already loaded, it starts the OpenEventPopup coroutine
        /// directly. Otherwise it asks the server for banner URLs, and ResponseAttendanceEvent
        /// starts the download and the coroutine.
        /// </summary>
        private void GetEventView(NM_CATEGORY category)
        {
            _btnCategoryType = category;

            // 배너가 이미 로드되었으면 바로 팝업을 연다
            bool isLoadedBanner = false;

            // Any other category leaves isLoadedBanner false and always goes to the server.
            switch (_btnCategoryType)
            {
                case NM_CATEGORY.EVENT_ATTANDANCE:
                    if (null != _specialEventDayBanner.mainTexture)
                        isLoadedBanner = true;
                    break;
                case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
                    if (null != _specialSpecialQuestBanner.mainTexture)
                        isLoadedBanner = true;
                    break;
            }

            // A loaded banner skips the network round trip entirely.
            if (isLoadedBanner)
            {
                // The coroutine is started by its name as a string, so a rename breaks it without
                // a build error.
                StartCoroutine("OpenEventPopup");
            }
            else
            {
                // serial is set to 1, as in the other requests in this class that carry no other
                // data.
                creatures.Request request = new creatures.Request();
                request.serial = 1;
                NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_PURCHASE_EVENT_BANNER, request, ResponseAttendanceEvent, true);
            }
        }

        /// <summary>
        /// Picks the URL and target texture for the stored category, then starts the download and
        /// the popup coroutine. If the reply has no URL for the category, nothing opens and no
        /// message is shown.
        /// </summary>
        private void ResponseAttendanceEvent(Response msg)
        {
            string webbannerUrl = string.Empty;
            UITexture textureBanner = null;

            switch (_btnCategoryType)
            {
                case NM_CATEGORY.EVENT_ATTANDANCE:
                    webbannerUrl = msg.purchase_event_banner.attendance_event;
                    textureBanner = _specialEventDayBanner;
                    break;
                case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
                    webbannerUrl = msg.purchase_event_banner.special_achieve_event_banner;
                    textureBanner = _specialSpecialQuestBanner;
                    break;
            }

            // The coroutine starts right after the download request without waiting. It waits on
            // its own until the texture appears.
            if (!string.IsNullOrEmpty(webbannerUrl))
            {
                // The category's enum name is passed as the first argument alongside the URL, and
                // the texture arrives in the banner when the download finishes.
                MonoSingleton<UrlDownloader>.instance.LoadTextureByUrl(_btnCategoryType.ToString(), webbannerUrl, textureBanner);
                StartCoroutine("OpenEventPopup");
            }
   
        }

        /// <summary>
        /// Waits until the category's banner has a texture, then opens the purchase event popup
        /// with it. The category is read again here, so a later GetEventView call before the wait
        /// ends changes which banner is awaited.
        /// </summary>
        private IEnumerator OpenEventPopup()
        {
            UITexture textureBanner = null;

            switch (_btnCategoryType)
            {
                case NM_CATEGORY.EVENT_ATTANDANCE:
                    textureBanner = _specialEventDayBanner;
                    break;
                case NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE:
                    textureBanner = _specialSpecialQuestBanner;
                    break;
            }
            
            // Polls once per frame with no timeout. The popup opens only after mainTexture is
            // assigned.
            while (textureBanner.mainTexture == null)
            {
                yield return null;
            }

            // The popup gets the stored category along with the texture.
            PurchaseEventPopup popup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
            popup.OpenPurchaseEventPopup(textureBanner, _btnCategoryType);
        }

       //addfriend 구현
        public void OpenSnsView()
        {
            // Does nothing while the SNS invite option is off.
            if (!GSingleton<StorageGameOption>.instance.isOnOffSNSInvite)
                return;

            InviteSNSFriendsListPopup popup = (InviteSNSFriendsListPopup)PopupBase.GetPopup(PopupUINo.InviteSNSFriendsListPopup);
            popup.OpenPopup(false);
            // Marks the SNS popup as seen for this user id. RefreshSnsIcon reads this key to keep
            // the icon off for the rest of the day; it then refreshes the icon immediately.
            PlayerPrefs.SetInt("Creatures_SNS_NewIcon_Select_" + GSingleton<StorageUser>.instance.userId.ToString(), 1);
            RefreshSnsIcon();

        }
        #region 럭키루비 이벤트
        /// <summary>
        /// 럭키루비  - 버튼
        /// </summary>
        private void OpenLuckyRubyPopup()
        {
            // Sends the stored lucky ruby chat id. The popup opens in StartLuckyRubyPopup only if
            // the reply carries a real start time.
            creatures.Request request = new Request();
            request.chat_id = GSingleton<StorageUser>.instance.luckyRubyChatID;

            SendGameServer(C2S_Command.GET_LUCKY_RUBY_INFO, request, StartLuckyRubyPopup);
        }

        private void StartLuckyRubyPopup(Response msg)
        {
            // A start time of -1 in the reply means no popup is opened.
            if (msg.lucky_ruby_start_time == -1) return;
            LuckyRubyFestivalPopup _moneyPopup = (LuckyRubyFestivalPopup)PopupBase.GetPopup(PopupUINo.LuckyRubyFestivalPopup);
            _moneyPopup.OpenPopup(false);
            // Filled after opening, so the popup shows the reply's data.
            _moneyPopup.RefrashInfo(msg);
        }
        #endregion

        /// <summary>
        /// Opens the daily gem purchase popup. RefreshDailyGemButton shows the buttons that lead
        /// here only while no monthly package is active.
        /// </summary>
        private void OpenRubyBoxPopup()
        {
            RubyBoxPopup _moneyPopup = (RubyBoxPopup)PopupBase.GetPopup(PopupUINo.RubyBoxPopup);
            _moneyPopup.OpenPopup(false);
        }

        // 합성버튼이벤트
        public void OpenSpecialMixView()
        {
            SpecialMixListView _specialMixView = (SpecialMixListView)ContentsViewBase.GetView(ViewNo.SpecialMixListView);
            _specialMixView.OpenView();
        }
        // 합성버튼이벤트 갱신하기
        public void OpenSpecialMixViewRefresh()
        {
            // Asks the special mix view to resend its limited list request without opening it.
            SpecialMixListView _specialMixView = (SpecialMixListView)ContentsViewBase.GetView(ViewNo.SpecialMixListView);
            _specialMixView.SendLimitedSpecialMixListRefresh();
        }


        // get SMS 버튼
        private void OpenSMSPurchase()
        {
            SMSPurchasePopup _moneyPopup = (SMSPurchasePopup)PopupBase.GetPopup(PopupUINo.SMSPurchasePopup);
            _moneyPopup.OpenPopup(false);
        }

        //리텐션.
        private void OpenRetentionReward()
        {
            // Both the left and the special box retention buttons call this.
            DailyRetentionRewardPopup dailyRetentionRewardPopup = (DailyRetentionRewardPopup)PopupBase.GetPopup(PopupUINo.DailyRetentionRewardPopup);
            dailyRetentionRewardPopup.DailyRetentionRewardOpenPopup();
        }

        /// <summary>
        /// 핫타임 이벤트 버튼
        /// </summary>
        private void OpenHotTimePopup()
        {
            // Both hot-time buttons open this popup with no server request first.
            HotTimePopup _moeneyPopup = (HotTimePopup)PopupBase.GetPopup(PopupUINo.HotTimePopup);
            _moeneyPopup.OpenPopup(false);
        }

        private void OpenSubStancePopup()
        {
            // The substance popup uses its own open method instead of OpenPopup.
            SubstancePackPopup _substance = (SubstancePackPopup)PopupBase.GetPopup(PopupUINo.SubstancePackagePopup);
            _substance.OpenSubstancePackPopup();
        }

        private void OpenRubyKingPopup()
        {
            RubyKingEventPopup _moneyPopup = (RubyKingEventPopup)PopupBase.GetPopup(PopupUINo.RubyKingEventPopup);
            _moneyPopup.OpenPopup(false);
        }

        private void OpenGachaPayBackPopup()
        {
            GachaPayBackEventPopup _substance = (GachaPayBackEventPopup)PopupBase.GetPopup(PopupUINo.GachaPayBackEventPopup);
            _substance.OpenSubstancePackPopup();
        }

        private void OpenDungeonHelp()
        {
            DungeonHelpPopup _windowPopup = (DungeonHelpPopup)PopupBase.GetPopup(PopupUINo.DungeonHelpPopup);
            _windowPopup.OpenPopup(false);
        }

        /// <summary>
        /// Opens the shop on the package tab and clears the unpurchased-limited-package new mark.
        /// </summary>
        private void OpenPackageShop()
        {
            ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            popup.OpenPopup(ShopCategory.PackageShop, false);

            // The mark is cleared before the refreshes below, so both the left and the special box
            // package shop icons turn off in the same call.
            GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.UNPURCHASED_LIMITEDPACKAGE, false);

            // Both refreshes run so every copy of the package shop icon and the special toggle
            // icon update together.
            RefreshLeftButton();
            RefreshSpecialBox();
        }

        /// <summary>
        /// Builds a tooltip listing each hot-time event's hours and its non-zero bonuses. Each
        /// bonus line gets a newline before it only when an earlier bonus in the same event was
        /// printed, and events are separated by a blank line. An empty event list opens an empty
        /// tooltip.
        /// </summary>
        private void OpenHotTimeTooltip()
        {
            string tempText = string.Empty;
            List<EventRegion> hotTimeEventList = GSingleton<StorageDungeon>.instance.hotTimeEventList;
            for (int i = 0; i < hotTimeEventList.Count; i++)
            {
                // Example: startTime 12 and endTime 14 give "12:00 ~ 14:00" followed by a blank
                // line.
                tempText = tempText + hotTimeEventList[i].startTime + ":00 ~ " + hotTimeEventList[i].endTime + ":00\n\n";
                if (hotTimeEventList[i].apBonus != 0)
                {
                    tempText = tempText + Util.Localize.GetLocalizeText("APBonus", hotTimeEventList[i].apBonus);
                }
                if (hotTimeEventList[i].expBonus != 0)
                {
                    // With apBonus 10, expBonus 0 and goldBonus 20, the text is the AP line, a
                    // newline, then the gold line. Exp adds nothing because it is zero.
                    if (hotTimeEventList[i].apBonus != 0)
                        tempText = tempText + "\n";
                    tempText = tempText + Util.Localize.GetLocalizeText("ExpBonus", hotTimeEventList[i].expBonus);
                }
                if (hotTimeEventList[i].goldBonus != 0)
                {
                    if (hotTimeEventList[i].apBonus != 0 || hotTimeEventList[i].expBonus != 0)
                        tempText = tempText + "\n";
                    tempText = tempText + Util.Localize.GetLocalizeText("GoldBonus", hotTimeEventList[i].goldBonus);
                }
                if (hotTimeEventList[i].dropBonus != 0)
                {
                    if (hotTimeEventList[i].apBonus != 0 || hotTimeEventList[i].expBonus != 0 || hotTimeEventList[i].goldBonus != 0)
                        tempText = tempText + "\n";
                    tempText = tempText + Util.Localize.GetLocalizeText("DropRateBonus", hotTimeEventList[i].dropBonus);
                }
                // No separator is added after the last event, so the text does not end in blank
                // lines.
                if (i != hotTimeEventList.Count - 1)
                {
                    tempText = tempText + "\n\n";
                }
            }
            // Opens the tooltip with the text built from all events.
            GlobalTooltip.OpenTooltip(tempText, ToolTipAlign.Right);
        }

        /// <summary>
        /// The arrow is only ever hidden here, so the first click after ShowStoryArrow removes it.
        /// </summary>
        private void OpenStoryDungeon() //! 스토리 던젼
        {
            // Story dungeon entry depends on tutorial progress. Players who have not completed
            // RevengeBigboss go straight to the tutorial world map; everyone else gets the story
            // mode selection popup.
            if (_storyDungeonArrow.activeSelf)  // 튜토리얼 화살표가 나타난후 처음 누를 때만 화살표를 숨김
            {
                _storyDungeonArrow.SetActive(false);
            }

            // 튜토리얼을 완료하지 않은 유저는 튜토리얼 지역의 세계지도로 이동
            if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss) == false)
            {
                // The view is opened in STORY mode before SetWorldMap moves it to the tutorial
                // world and region from TableInitData.
                WorldMapView _view = (WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView);
                _view.OpenWorldMapView(WorldMapView.WorldMapViewType.STORY);

                _view.SetWorldMap(TableInitData.GetStartTutorialWorldNo(1), TableInitData.GetStartTutorialRegionNo(1), -1, false);
            }
            //마지막 튜토리얼을 완료한 유저 대상
            else
            {
                // Players who finished the tutorial choose a story mode in this popup instead of
                // going to a fixed map.
                StoryModeSelectPopup popup = (StoryModeSelectPopup)PopupBase.GetPopup(PopupUINo.StoryModeSelectPopup);
                popup.OpenPopup(false);
            }
        }

        /// <summary>
        /// Also called by ReturnToLastView when coming back from challenge tower or arena.
        /// </summary>
        public void OpenChallengeMode()   //! 챌린지던젼
        {
            ChallengeModeView _challengeModeView = (ChallengeModeView)ContentsViewBase.GetView(ViewNo.ChallengeModeView);
            _challengeModeView.OpenView();
        }

        /// <summary>
        /// Opens the event dungeon view. RefreshAdventDungeonIcon drives this button's new icon.
        /// </summary>
        public void OpenEventDungeonMode() //! 이벤트던젼
        {
            EventDungeonModeView _eventDungeonModeView = (EventDungeonModeView)ContentsViewBase.GetView(ViewNo.EventDungeonModeView);
            _eventDungeonModeView.OpenView();
        }

        private void OpenAdventDungeonListView()
        {
        }

        private void OpenRuinsDungeonListView()
        {
        }

        // 첫 구매 이벤트 이동
        public void FirstPurchaseEventPopup()
        {

            // Both first-purchase buttons call this, and it passes true to OpenPopup.
            FirstPurchaseEventPopup popup = (FirstPurchaseEventPopup)PopupBase.GetPopup(PopupUINo.FirstPurchaseEventPopup);
            popup.OpenPopup(true);
        }

        /// <summary>
        /// Opens the attainment package popup for the type in _attainmentPopupType. It uses the
        /// last entry of that type's stored package list, or null when the list is empty. SetPopup
        /// is called after OpenPopup, so the popup is filled once it is open.
        /// </summary>
        public void OpenAttainmentPackagePopup()
        {
            creatures.Response.AchievePackage _packageInfo = null;

            // Any type other than RankUpType and AdventureType leaves _packageInfo null.
            if (_attainmentPopupType == AttainmentPackagePopup.AttainmentPopupType.RankUpType)
            {
                if (0 < GSingleton<StorageUser>.instance.rankupPackageDataList.Count)
                {
                    _packageInfo = GSingleton<StorageUser>.instance.rankupPackageDataList[GSingleton<StorageUser>.instance.rankupPackageDataList.Count - 1];
                }
            }
            else if (_attainmentPopupType == AttainmentPackagePopup.AttainmentPopupType.AdventureType)
            {
                if (0 < GSingleton<StorageUser>.instance.adventurePackageDataList.Count)
                {
                    _packageInfo = GSingleton<StorageUser>.instance.adventurePackageDataList[GSingleton<StorageUser>.instance.adventurePackageDataList.Count - 1];
                }
            }

            // The popup receives null when the user owns no package of that type.
            AttainmentPackagePopup popup = (AttainmentPackagePopup)PopupBase.GetPopup(PopupUINo.AttainmentPackagePopup);
            popup.OpenPopup(false);
            popup.SetPopup(_attainmentPopupType, _packageInfo);
        }


        /// <summary>
        /// Refetches package ownership from the server before reopening, and
        /// ResponseAttainmentPackageData opens the popup afterwards.
        /// </summary>
        public void ReOpenAttainmentPackagePopup()
        {
            creatures.Request request = new Request();
            request.serial = 1;
            SendGameServer(creatures.C2S_Command.GET_ACHIEVE_PACKAGE, request, ResponseAttainmentPackageData);
        }

        /// <summary>
        /// Rebuilds both stored package lists from the reply, clears the purchase-prompt event for
        /// the current type, refreshes the package icons, then opens the popup with the newest
        /// package of that type.
        /// </summary>
        private void ResponseAttainmentPackageData(Response msg)
        {

            GSingleton<StorageUser>.instance.rankupPackageDataList.Clear();
            GSingleton<StorageUser>.instance.adventurePackageDataList.Clear();
            for (int i = 0; i < msg.buy_package_info.Count; i++)
            {
                // package_type 1 goes to the rank-up list and 2 to the adventure list. Entries
                // with any other type are dropped.
                if (msg.buy_package_info[i].package_type == 1)
                {
                    GSingleton<StorageUser>.instance.rankupPackageDataList.Add(msg.buy_package_info[i]);
                }
                else if (msg.buy_package_info[i].package_type == 2)
                {
                    GSingleton<StorageUser>.instance.adventurePackageDataList.Add(msg.buy_package_info[i]);
                }
            }

            // As in OpenAttainmentPackagePopup, the last list entry is used, or null when the list
            // is empty.
            Response.AchievePackage _packageInfo = null;

            if (_attainmentPopupType == AttainmentPackagePopup.AttainmentPopupType.RankUpType)
            {
                if (0 < GSingleton<StorageUser>.instance.rankupPackageDataList.Count)
                {
                    _packageInfo = GSingleton<StorageUser>.instance.rankupPackageDataList[GSingleton<StorageUser>.instance.rankupPackageDataList.Count - 1];
                }

                // Turning this event off changes what RefreshPackageIcon reads when the rank-up
                // list is empty.
                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_PACKAGE_BUY_RANKUP, false);
            }
            else if (_attainmentPopupType == AttainmentPackagePopup.AttainmentPopupType.AdventureType)
            {
                if (0 < GSingleton<StorageUser>.instance.adventurePackageDataList.Count)
                {
                    _packageInfo = GSingleton<StorageUser>.instance.adventurePackageDataList[GSingleton<StorageUser>.instance.adventurePackageDataList.Count - 1];
                }

                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_PACKAGE_BUY_ADVENT, false);
            }

            // Runs after the lists and events are updated, so the icons reflect the new data.
            RefreshPackageIcon();

            AttainmentPackagePopup popup = (AttainmentPackagePopup)PopupBase.GetPopup(PopupUINo.AttainmentPackagePopup);
            popup.OpenPopup(false);
            popup.SetPopup(_attainmentPopupType, _packageInfo);
        }

        /// <summary>
        /// Records the day and switches to the adventure type before opening.
        /// OpenAttainmentPackagePopup reads _attainmentPopupType, so the assignment must come
        /// first.
        /// </summary>
        private void OpenAdventurePackagePopup()
        {
            // Stores only the day of the month (1 to 31) under a per-user key, and saves it at
            // once.
            PlayerPrefs.SetInt(GSingleton<StorageUser>.instance.userId.ToString() + "_AdventurePackageNewIcon", System.DateTime.Now.Day);
            PlayerPrefs.Save();
            // Setting the type here also affects a later ReOpenAttainmentPackagePopup, which
            // reuses the stored type.
            _attainmentPopupType = AttainmentPackagePopup.AttainmentPopupType.AdventureType;
            OpenAttainmentPackagePopup();
        }

        /// <summary>
        /// Same as OpenAdventurePackagePopup, for the rank-up type and its own per-user key.
        /// </summary>
        private void OpenRankUpPackagePopup()
        {
            PlayerPrefs.SetInt(GSingleton<StorageUser>.instance.userId.ToString() + "_RankUpPackageNewIcon", System.DateTime.Now.Day);
            PlayerPrefs.Save();
            _attainmentPopupType = AttainmentPackagePopup.AttainmentPopupType.RankUpType;
            OpenAttainmentPackagePopup();
        }
        // 계정 연동
        public void OpenAccountPopup()
        {
            // Starts account linking with the FACEBOOK SNS type.
            AccountManager.AccountConnect(creatures.Request.SnsType.FACEBOOK);
        }
        //==============================
        #region 유저 버튼 버튼 이벤트
        /// 버튼 이벤트 - 길드
        public void OpenGuildView()
        {
            // 길드 가입 여부 체크하여 팝업 UI 띄우기.
            if (GSingleton<StorageUser>.instance.rank < GSingleton<StorageUser>.instance.unlockGuildRank && GSingleton<StorageUser>.instance.guildId <= 0)
            {
                // Blocked only when the rank is below the unlock rank and the user has no guild
                // (guildId 0 or less). A guild member below the unlock rank still reaches the
                // guild view.
                GlobalSystemPopup.OpenPopup(true);
                // 시스템 팝업에 텍스트 정보 입력
                GlobalSystemPopup.SetPopup("Title_LockGuild", "Cont_LockGuild", false);
                return;
            }

            // The view is fetched without a typed cast and opened directly.
            ContentsViewBase.GetView(ViewNo.GuildMain).OpenView();
        }

        /// 버튼 이벤트 - 출석
        public void OpenDayReward()
        {
            // Both day-reward buttons call this, and it passes true to OpenPopup.
            DailyRewardPopup _dailyReward = (DailyRewardPopup)PopupBase.GetPopup(PopupUINo.DailyRewardPopup);
            _dailyReward.OpenPopup(true);
        }

        public void OpenNewUser7dayReward()
        {
            NewUserDailyRewardPopup _dailyReward = (NewUserDailyRewardPopup)PopupBase.GetPopup(PopupUINo.NewUserDailyRewardpopup);
            _dailyReward.OpenPopup(true);
        }

        // 룰렛 버튼
        public void OpenRoulettePopup()
        {
            // Fetches the roulette state first. OpenBonusRoulettePopup opens the popup with the
            // reply.
            creatures.Request _request = new creatures.Request();
            _request.serial = 1;
            NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_SPECIAL_ROULETTE_INFO, _request, OpenBonusRoulettePopup, true);
        }

        /// <summary>
        /// Opens the popup and then fills it with the server reply.
        /// </summary>
        private void OpenBonusRoulettePopup(Response msg)
        {
            BonusRoulettePopup _popup = (BonusRoulettePopup)PopupBase.GetPopup(PopupUINo.BonusRoulettePopup);  //BonusRoulettePopup
            _popup.OpenPopup(true);
            _popup.SetPopup(msg);
        }

        /// 버튼 이벤트 - 이벤트
        public void OpenGameEvent()
        {
            // An empty notice URL list shows a system popup with "!" as the title key instead of
            // opening the web view.
            if (0 >= CreaturesConfig._noticeUrlList.Count)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("!", "Cont_NoEvent", false);
                return;
            }

            // Opens the web view list with every notice URL under the advertise title key.
            MonoSingleton<WebViewPopupList>.instance.OpenNormalWebViewList("Title_WebviewAdvertise", CreaturesConfig._noticeUrlList, null);
        }
        #endregion

        private void OpenPlayTimeRewardPopup()
        {
            PlayTimeRewardPopup popup = (PlayTimeRewardPopup)PopupBase.GetPopup(PopupUINo.PlayTimeRewardPopup);
            popup.OpenPopup(false);
        }

        /// 버튼 이벤트 - 오른쪽메뉴  우측 지시 버튼 이벤트
        private void OpenGuideMission(QuestType type)
        {
            // Hides the main quest arrow on the first press. The response depends on the state of
            // the pressed mission type. States 1 and 3 show the start or end dialog, whose
            // completion goes through GuideDialogComplete and the server before the quest popup
            // opens. States 2 and 4 open the quest popup directly. Any other state does nothing.
            if (_mainQuestArrow.activeSelf)
            {
                _mainQuestArrow.SetActive(false);       // 튜토리얼 화살표가 뜬 후 처음 눌렀을 때 화살표가 숨겨지게 하기 위한 코드
            }

            // Stored before any dialog opens, because GuideDialogComplete and QuestSystemPopup
            // read it later.
            _rightGuideMissionType = type;

            // All three mission types follow the same state mapping and differ only in which
            // StorageUser fields they read.
            switch (type)
            {
                case QuestType.MainQuest:
                    {
                        // The state value decides between the dialog path (1, 3) and the direct
                        // popup (2, 4).
                        switch (GSingleton<StorageUser>.instance.mainQuestState)
                        {
                            case 1:
                                // The dialog is chosen by the mission's tier, and
                                // GuideDialogComplete runs when it finishes.
                                MonoSingleton<DialogPopup>.instance.LoadDialog(TableMainQuest.GetQuestDialogStart(GSingleton<StorageUser>.instance.mainQuestProgress.tier), new EventDelegate.Callback(GuideDialogComplete));
                                MonoSingleton<DialogPopup>.instance.OpenDialogBox(false);
                                break;
                            // State 2 skips the dialog and opens the quest popup at once.
                            case 2:
                                QuestSystemPopup();
                                break;
                            case 3:
                                MonoSingleton<DialogPopup>.instance.LoadDialog(TableMainQuest.GetQuestDialogEnd(GSingleton<StorageUser>.instance.mainQuestProgress.tier), new EventDelegate.Callback(GuideDialogComplete));
                                MonoSingleton<DialogPopup>.instance.OpenDialogBox(false);
                                break;
                            case 4:
                                QuestSystemPopup();
                                break;
                        }
                        break;
                    }
                case QuestType.SubQuest:
                    {
                        switch (GSingleton<StorageUser>.instance.subQuestState)
                        {
                            case 1:
                                MonoSingleton<DialogPopup>.instance.LoadDialog(TableMainQuest.GetQuestDialogStart(GSingleton<StorageUser>.instance.subQuestProgress.tier), new EventDelegate.Callback(GuideDialogComplete));
                                MonoSingleton<DialogPopup>.instance.OpenDialogBox(false);
                                break;
                            case 2:
                                QuestSystemPopup();
                                break;
                            case 3:
                                MonoSingleton<DialogPopup>.instance.LoadDialog(TableMainQuest.GetQuestDialogEnd(GSingleton<StorageUser>.instance.subQuestProgress.tier), new EventDelegate.Callback(GuideDialogComplete));
                                MonoSingleton<DialogPopup>.instance.OpenDialogBox(false);
                                break;
                            case 4:
                                QuestSystemPopup();
                                break;
                        }
                        break;
                    }
                case QuestType.ContentsQuest:
                    {
                        switch (GSingleton<StorageUser>.instance.contentsQuestState)
                        {
                            case 1:
                                MonoSingleton<DialogPopup>.instance.LoadDialog(TableMainQuest.GetQuestDialogStart(GSingleton<StorageUser>.instance.contentsQuestProgress.tier), new EventDelegate.Callback(GuideDialogComplete));
                                MonoSingleton<DialogPopup>.instance.OpenDialogBox(false);
                                break;
                            case 2:
                                QuestSystemPopup();
                                break;
                            case 3:
                                MonoSingleton<DialogPopup>.instance.LoadDialog(TableMainQuest.GetQuestDialogEnd(GSingleton<StorageUser>.instance.contentsQuestProgress.tier), new EventDelegate.Callback(GuideDialogComplete));
                                MonoSingleton<DialogPopup>.instance.OpenDialogBox(false);
                                break;
                            case 4:
                                QuestSystemPopup();
                                break;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Sends the tier of the mission last pressed as quest_func to get its updated progress. If
        /// _rightGuideMissionType matches none of the cases, quest_func is left at its default.
        /// </summary>
        private void GuideDialogComplete()
        {
            creatures.Request request = new Request();

            switch (_rightGuideMissionType)
            {
                case QuestType.MainQuest:
                    // The tier sent is the one whose dialog just finished.
                    request.quest_func = GSingleton<StorageUser>.instance.mainQuestProgress.tier;
                    break;
                case QuestType.SubQuest:
                    request.quest_func = GSingleton<StorageUser>.instance.subQuestProgress.tier;
                    break;
                case QuestType.ContentsQuest:
                    request.quest_func = GSingleton<StorageUser>.instance.contentsQuestProgress.tier;
                    break;
            }

            // ResponseQuestProgress handles the reply.
            SendGameServer(C2S_Command.GET_MAIN_QUEST_PROGRESS, request, ResponseQuestProgress);
        }

        /// <summary>
        /// Stores the new mission state first, so the button refresh, new marks and popup all see
        /// the updated data.
        /// </summary>
        private void ResponseQuestProgress(Response msg)
        {
            // The StorageUser method reads the guide mission state from the reply.
            GSingleton<StorageUser>.instance.SetGuideMisstionState(msg);
            RefreshRightButton();
            RefreshNewMark_GuideMission();
            QuestSystemPopup();
        }

        /// <summary>
        /// Opens the quest popup on the tab for _rightGuideMissionType.
        /// </summary>
        private void QuestSystemPopup()
        {
            QuestSystemPopup _questPopup = (QuestSystemPopup)PopupBase.GetPopup(PopupUINo.QuestSystemPopup);
            _questPopup.QuestOpenPopup(_rightGuideMissionType);
        }
        //누적접속보상  , Request and Response
        private void RequestGetPlayTime()
        {
            // Fetches fresh play time from the server before showing rewards.
            creatures.Request request = new creatures.Request();
            request.serial = 1;
            SendGameServer(C2S_Command.GET_PLAY_TIME_INFO, request, ResponseGetPlayTime);
        }

        /// <summary>
        /// Stores the server's play time and restarts the stopwatch, so that playTime plus the
        /// elapsed seconds approximates the current total. Both refresh methods use that sum.
        /// </summary>
        private void ResponseGetPlayTime(Response msg)
        {
            GSingleton<StorageUser>.instance.playTime = msg.play_time;
            // Reset then Start sets the elapsed time back to zero at the moment the server value
            // arrives.
            GSingleton<StorageUser>.instance.getNowPlayTime.Reset();
            GSingleton<StorageUser>.instance.getNowPlayTime.Start();

            OpenPlayTimeRewardPopup();
        }
        //=============== RefreshLeftButtons & NewIcons ==============
        /// <summary>
        /// 왼쪽 버튼들 갱신(UIButton Enable 값과, newIcon Active 값 - 버튼 위에 떠 다니는 아이콘)
        /// </summary>
        public void RefreshLeftButton()
        {
            //일단 활성화 되있는 버튼만 갱신하자
            //출석보상
            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.DailyRetentionReward) == true)
            {
                // The icon is cleared first and then lit if any day is unlocked
                // (isDailyRetentionRewards) but not received. The two lists are read at the same
                // index, so the received list must be at least as long as the unlocked one.
                _leftNewIconDailyRetentionReward.SetActive(false);

                // The loop does not break after a match, but the result is the same.
                for (int i = 0; i < GSingleton<StorageUser>.instance.isDailyRetentionRewards.Count; i++)
                {
                    if (GSingleton<StorageUser>.instance.isDailyRetentionRewards[i] == true
                        && GSingleton<StorageUser>.instance.isReceivedDailyRetentionRewards[i] == false)
                    {
                        _leftNewIconDailyRetentionReward.SetActive(true);
                    }
                }
            }

            //hot time
            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.HotTimeEvent) == true)
            {
                // Overrides the init visibility: the button shows while either the hot-time event
                // list or the upgrade bonus event list is non-empty.
                if (GSingleton<StorageDungeon>.instance.hotTimeEventList.Count > 0 || GSingleton<StorageUser>.instance.upgradePlusBonusEventList.Count > 0)
                {
                    _leftBtnHotTime.gameObject.SetActive(true);
                }
                else
                {
                    _leftBtnHotTime.gameObject.SetActive(false);
                }
            }

            //신규 유저 7일 출석 보상
            RefreshNewUser7DayRewardIcon();

            //이벤트 출석 보상
            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.EventAttendanceReward))
            {
                // The button follows whether the attendance event is enabled, while its icon
                // follows the separate reward new mark.
                _leftBtnEventDayReward.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_ATTANDANCE));
                if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_ATTANDANCE_REWARD))
                {
                    _leftNewIconEventDayReward.SetActive(true);
                }
                else
                {
                    _leftNewIconEventDayReward.SetActive(false);
                }
                
            }
            //특별 퀘스트요 
            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.SpecialQuestEvent))
            {
                // 튜토리얼 퀘스트 완료 하기 전은 버튼만 켜짐. 튜토리얼 완료 후는 정상적으로 출력
                _leftBtnSpecialQuest.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE));
                // In both branches the left icon ends up equal to
                // IsShowNewMark(EVENT_SPECIAL_ARCHIEVE), so the reward event alone does not light
                // it. RefreshSpecialBox lights the special box copy in that case.
                if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE)
                    || GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE_REWARD))
                {
                    _leftNewIconSpecialQuest.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE));
                }
                else
                {
                    _leftNewIconSpecialQuest.SetActive(false);
                }
            }

            //랭크어업 업적
            _leftNewIconRankUpAcheiveSystem.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.RANK_ACHIEVEMENT_REWARD));

            // These two icons are set whether or not their buttons are in mainUIIconTypeList.
            _leftNewIconPackageShop.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.UNPURCHASED_LIMITEDPACKAGE));

            //플레이타임
            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.PlayTimeReward))
            {
                // The icon is cleared and then lit by the first unclaimed table row whose required
                // time has been reached.
                _leftNewIconPlayTimeReward.SetActive(false);

                // Example: a server playTime of 3600 with 120 s elapsed gives 3600 + 120 - 5 =
                // 3715, so an unclaimed row needing 3700 lights the icon and one needing 3720 does
                // not.
                int nowTime = GSingleton<StorageUser>.instance.playTime + (int)GSingleton<StorageUser>.instance.getNowPlayTime.Elapsed.TotalSeconds - 5;// 시간오차 5초 보정

                Dictionary<int, TablePlayTimeRewardData> sheet = TablePlayTimeReward.GetSheet();

                // Rows already in playTimeGetRewards are skipped. The loop stops at the first
                // match, so one ready reward is enough.
                foreach (TablePlayTimeRewardData sd in sheet.Values)
                {
                    if (GSingleton<StorageUser>.instance.playTimeGetRewards.Contains(sd.no))
                    {
                        continue;
                    }

                    if (nowTime >= sd.needPlayTime)
                    {
                        _leftNewIconPlayTimeReward.SetActive(true);
                        break;
                    }
                }
            }

            //룰렛
            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.SpecialRoulette))
            {
                // The icon is lit while the free roulette event is enabled.
                _leftNewIconRoulette.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.FREE_ROULETTE));
            }

            //데일리 보상
            RefreshDailyGemButton();    // 데일리젬 버튼 관리

            //첫구매 이벤트
            RefreshFirstPurchaseEventNewIcon();

            //패키지
            RefreshPackageIcon();

            //합성 패키지
            RefreshLeftSubstancePackageButton();

            //루비킹 이벤트
            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.RubyKingEvent))
            {
                //루비 킹
                _leftBtnRubyKing.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_RUBYKING));
                // The icon follows the ruby king new mark, while the button follows whether the
                // event is enabled.
                _leftNewIconRubyKing.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_RUBYKING));
            }
            //페이백 이벤트
            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.GachaPaybackEvent))
            {
                #region 결석 돌려주는 이벤트
                //결석 돌려주는 이벤트

                _leftBtnPayBack.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_PAYBACK_GACHA));
                // Same split between button and icon, for the payback gacha event.
                _leftNewIconPayBack.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_PAYBACK_GACHA));
                #endregion
            }

            //럭키 루비
            RefreshLuckyRubyEventButton();
            // Re-enabled last, after all the visibility changes above, so the left grid lays out
            // only the buttons now active.
            _leftGroupGrid.enabled = true;
        }

        /// <summary>
        /// 오른쪽 버튼들 갱신(UIButton Enable 값과, newIcon Active 값 - 버튼 위에 떠 다니는 아이콘)
        /// </summary>
        public void RefreshRightButton()
        {
            // Refreshes more than the right column: the special box first, then raid and guide
            // missions, then the quest, event and menu toggles.
            RefreshSpecialBox();

            //동적 텍스트 삽입
            RefreshRaidOpenButton();

            //가이드 미션 상태가 없으면 가이드 미션 UIButton 비활성화
            
            int state = GSingleton<StorageUser>.instance.mainQuestState; // 가이드 미션 메인
            // A state of 0 or below hides the button. Any positive state shows it and updates its
            // art, texts and clear mark.
            if (state > 0)
            {
                _rightBtnMainQuest.gameObject.SetActive(true);
                GuideMissionSetting(_rightBtnMainQuest, state, GSingleton<StorageUser>.instance.mainQuestProgress);
            }
            else
            {
                _rightBtnMainQuest.gameObject.SetActive(false);
            }

            state = GSingleton<StorageUser>.instance.subQuestState; // 가이드 미션 서브
            if (state > 0)
            {
                _rightBtnSubQuest.gameObject.SetActive(true);
                GuideMissionSetting(_rightBtnSubQuest, state, GSingleton<StorageUser>.instance.subQuestProgress);
            }
            else
            {
                _rightBtnSubQuest.gameObject.SetActive(false);
            }

            state = GSingleton<StorageUser>.instance.contentsQuestState; // 컨텐츠 가이드 미션
            if (state > 0)
            {
                _rightBtnContentsQuest.gameObject.SetActive(true);
                GuideMissionSetting(_rightBtnContentsQuest, state, GSingleton<StorageUser>.instance.contentsQuestProgress);
            }
            else
            {
                _rightBtnContentsQuest.gameObject.SetActive(false);
            }

            // Repositions at once, unlike the left and special grids, which are re-enabled
            // instead.
            _rightGroupGrid.Reposition();
            // These three toggles are refreshed here, so any caller of RefreshRightButton also
            // updates them.
            RefreshQuestIcon();
            RefreshEventExposeButton();
            RefreshMenuBox();
        }

        //이벤트
        public void RefreshEventExposeButton()
        {
            // Lights the event toggle if any one of the checks below passes. The checks mostly
            // read new marks, but the rank achievement check needs both of its events enabled, and
            // the special achievement check also accepts the reward event being enabled.
            bool isNewIcon = false;
            // 적립 이벤트 new icon - 과구매
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_ACCUMULATE_PURCHASE))
                isNewIcon = true;

            // 적립 이벤트 과구매 보상
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_ACCUMULATE_PURCHASE_REWARD))
                isNewIcon = true;

            // 적립 이벤트 과사용
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_ACCUMULATE_USE))
                isNewIcon = true;
            // 적립 이벤트 과사용 보상
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_ACCUMULATE_USE_REWARD))
                isNewIcon = true;

             // 일일 과구매
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_DAILY_PURCHASE))
                isNewIcon = true;

            // 일일 과구매 보상
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_DAILY_PURCHASE_REWARD))
                isNewIcon = true;

            // 일일 과사용
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_DAILY_USE))
                isNewIcon = true;

            // 일일 과사용 보상
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_DAILY_USE_REWARD))
                isNewIcon = true;

            // 랭크업 업적 시스템 진행
            if (GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_RANK_ACHIEVE)
                && GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.RANK_ACHIEVEMENT_REWARD))
                isNewIcon = true;

            // 출석 이벤트
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_ATTANDANCE))
                isNewIcon = true;
            // 출석 이벤트 보상
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_ATTANDANCE_REWARD))
                isNewIcon = true;

            // 젬이벤트
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_PAYBACK_GEM))
                isNewIcon = true;

            // 특별업적 이벤트
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE)
                || GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE_REWARD))
                isNewIcon = true;

            // 업적 - 업적 보상
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.RANK_ACHIEVEMENT_REWARD))
                isNewIcon = true;

            // The single combined result drives the toggle's icon.
            _newIconEventExpose.SetActive(isNewIcon);
        }

        public void RefreshNewUser7DayRewardIcon()
        {
            // Once every welcome reward is received, the left button and both icons are hidden.
            // The special box button itself is left as it is.
            if (GSingleton<StorageUser>.instance.isReceivedAllRewards == true)
            {
                // 모든 보상 받을 시 메인 배치 7일출석보상 보이지 않음
                _leftBtnNewUserDayReward.gameObject.SetActive(false);
                _leftNewIconNewUserDayReward.SetActive(false);
                _specialNewIconNewUser7dayReward.SetActive(false);
                return;
            }

            // Stays false when no unclaimed tier is found within the flag list.
            bool isNewMark = false;

            // 모든 보상 받지 않을 시 메인 배치 7일출석보상 활성화
            Dictionary<int, TableWelcomeRewardData> sheet = TableWelcomeReward.GetSheet();
            // The first unclaimed tier found, in the sheet's enumeration order, decides the
            // result. It lights the icon only if the user has reached that many welcome days.
            foreach (TableWelcomeRewardData data in sheet.Values)
            {
                // userWelcomeTier starts at 1, so subtracting 1 gives the flag list index. Tiers
                // past the end of the list stop the loop.
                int tier = data.userWelcomeTier - 1;
                if (tier >= GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList.Count)
                    break;

                // Example: flags [true, true, false] make tier 3 the first unclaimed one.
                if (data.userWelcomeTier - 1 >= 0 && data.userWelcomeTier - 1 < GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList.Count
                        && !GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList[data.userWelcomeTier - 1])
                {
                    // With welcome_reward_days at 3, tier 3 gives true. With 2 days, it gives
                    // false, and the loop still stops there.
                    if (data.userWelcomeTier <= GSingleton<StorageUser>.instance.welcome_reward_days)
                    {
                        isNewMark = true;
                    }
                    else
                    {
                        isNewMark = false;
                    }
                    break;
                }

            }

            // Both copies get the same value. RefreshSpecialBox reads the special copy's
            // activeSelf, so this method must run before it; RefreshLeftButton calls it before
            // RefreshRightButton's special box refresh.
            _leftNewIconNewUserDayReward.SetActive(isNewMark);
            _specialNewIconNewUser7dayReward.SetActive(isNewMark);
        }
        /// <summary>
        /// 레이드 정보 갱신
        /// </summary>
        private void RaidButtonSetting(UIButton btn, int raidIndex)
        {
            // A raid index of 0 or below leaves the button's current art and text unchanged.
            if (0 >= raidIndex)
                return;

            // The boss creature number drives both the portrait atlas and the sprite name.
            int bossNum = TableRaidList.GetRaidBossNo(raidIndex);

            Util.ATLAS.ChangeAtlasWithSprite(btn.GetComponent<UISprite>(), TableCreature.GetIngamePotraitAtlasName(bossNum)
                , TableCreature.GetInGamePortraitName(bossNum));
            // normalSprite is set too, so the button does not fall back to its old sprite when its
            // state resets.
            btn.normalSprite = TableCreature.GetInGamePortraitName(bossNum);
            // The Info label gets the localized raid notice with the raid's name in place of the
            // format argument.
            UI.GetUIChildList<UILabel>(btn.gameObject)[(int)RightBtnInfoParts.Info].text = string.Format(Localization.Get("Notify_RaidEncountInfo"), TableRaidList.GetRaidName(raidIndex));
        }

        /// <summary>
        /// 가이드미션 정보 갱신
        /// </summary>
        private void GuideMissionSetting(UIButton btn, int state, Response.Achievement achievement)
        {
            // A state of 0 returns early. RefreshRightButton only calls this for positive states.
            if (0 == state)
                return;

            // Every icon, NPC name and mission name below is looked up in TableMainQuest by this
            // tier.
            int questTier = achievement.tier;           // 퀘스트 티어 (메인 + 서브1 + 서브2 = 합쳐서 3개)

            Util.ATLAS.ChangeAtlasWithSprite(btn.GetComponent<UISprite>(), TableMainQuest.GetQuestIconAtlasName(questTier)
                , TableMainQuest.GetQuestIconName(questTier));
            btn.normalSprite = TableMainQuest.GetQuestIconName(questTier);
            UI.GetUIChildList<UILabel>(btn.gameObject)[(int)RightBtnInfoParts.Title].text = TableMainQuest.GetNPCName(questTier);
            UI.GetUIChildList<UILabel>(btn.gameObject)[(int)RightBtnInfoParts.Info].text = TableMainQuest.GetName(questTier);

            // States 3 and above show the clear mark; 1 and 2 hide it. This matches
            // OpenGuideMission, where 3 is the end-dialog state.
            if (state >= 3)
                UI.GetUIChildList<GameObject>(btn.gameObject)[(int)RightBtnInfoParts.Clear].SetActive(true);
            else
                UI.GetUIChildList<GameObject>(btn.gameObject)[(int)RightBtnInfoParts.Clear].SetActive(false);
        }

        /// <summary>
        /// 스페셜 버튼 오픈시 갱신처리
        /// </summary>
        public void RefreshSpecialBox()
        {
            // Collects whether any special box feature has something new. The result lights the
            // special toggle's icon, and each feature's own icon and button are set along the way.
            bool isNewMark = false;
            _specialNewIconDailyRetentionReward.SetActive(false);

            for (int i = 0; i < GSingleton<StorageUser>.instance.isDailyRetentionRewards.Count; i++)
            {
                if (GSingleton<StorageUser>.instance.isDailyRetentionRewards[i] == true
                    && GSingleton<StorageUser>.instance.isReceivedDailyRetentionRewards[i] == false)
                {
                    _specialNewIconDailyRetentionReward.SetActive(true);
                    isNewMark = true;
                }
            }

            // Depends on RefreshNewUser7DayRewardIcon having already run in this refresh cycle.
            if (_specialNewIconNewUser7dayReward.activeSelf)                //신규배우 7일 출첵보상 
                isNewMark = true;

            // Attendance button visibility follows whether the event is enabled. Its icon and the
            // toggle follow the reward new mark.
            _specialBtnEventDayReward.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_ATTANDANCE));
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_ATTANDANCE_REWARD))
            {
                _specialNewIconEventDayReward.SetActive(true);              //이벤트 출첵보상
                isNewMark = true;
            }
            else
            {
                _specialNewIconEventDayReward.SetActive(false);
            }

            _specialBtnSpecialQuest.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE));
            // Unlike the left copy, this icon lights for either the special quest new mark or the
            // reward event being enabled.
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE) ||
                GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE_REWARD))
            {
                _specialNewIconSpecialQuest.SetActive(true);                //스페셜 퀘스트
                isNewMark = true;
            }
            else
            {
                _specialNewIconSpecialQuest.SetActive(false);
            }

            //랭크업 업적
            if (GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_RANK_ACHIEVE))
            {
                // When the rank achievement event is on, the button shows and its icon follows the
                // reward event. Otherwise the button hides and its icon keeps its last state.
                _specialBtnRankEvent.gameObject.SetActive(true);
                if (GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.RANK_ACHIEVEMENT_REWARD))
                {
                    _specialNewIconRankEvent.SetActive(true);                   //Rank 업적
                    isNewMark = true;
                }
                else
                {
                    _specialNewIconRankEvent.SetActive(false);
                }
            }
            else
            {
                _specialBtnRankEvent.gameObject.SetActive(false);
            }

            // The package shop icon does not feed isNewMark, so it never lights the special toggle
            // by itself.
            _specialNewIconPackageShop.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.UNPURCHASED_LIMITEDPACKAGE));

            //플레이타임
            _specialNewIconPlayTime.SetActive(false);

            // Same play-time calculation and 5-second offset as in RefreshLeftButton.
            int nowTime = GSingleton<StorageUser>.instance.playTime + (int)GSingleton<StorageUser>.instance.getNowPlayTime.Elapsed.TotalSeconds - 5;// 시간오차 5초 보정

            Dictionary<int, TablePlayTimeRewardData> sheet = TablePlayTimeReward.GetSheet();

            foreach (TablePlayTimeRewardData sd in sheet.Values)
            {
                if (GSingleton<StorageUser>.instance.playTimeGetRewards.Contains(sd.no))
                {
                    continue;
                }

                if (nowTime >= sd.needPlayTime)
                {
                    _specialNewIconPlayTime.SetActive(true);       // 플레이타임 보상 New Mark
                    isNewMark = true;
                    break;
                }
            }

            //포춘
            _specialNewIconRoulette.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.FREE_ROULETTE));
            // The roulette also counts toward the toggle icon whenever its free event is enabled.
            if (GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.FREE_ROULETTE))      // 포춘버튼
                isNewMark = true;


            //데일리 보상
            if (RefreshDailyGemButton())            // 데일리젬 버튼 관리
                isNewMark = true;


            //첫구매 이벤트
            if (RefreshFirstPurchaseEventNewIcon())
                isNewMark = true;


            //패키지
            if (RefreshPackageIcon())
                isNewMark = true;


            //합성 패키지
            if (RefreshSpecialBoxSubstancePackageButton())
                isNewMark = true;


            //럭키 루비
            if (RefreshLuckyRubyEventButton())                                                  //!럭키루비
                isNewMark = true;

            //루비 킹
            _specialBtnRubyKing.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_RUBYKING));
            // The ruby king icon and its share of the toggle both follow the ruby king new mark.
            _specialNewIconRubyKing.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_RUBYKING));
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_RUBYKING))     //루비킹 이벤트
                isNewMark = true;

            #region 결석 돌려주는 이벤트
            //결석 돌려주는 이벤트
            _specialBtnGachaPayBack.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_PAYBACK_GACHA));
            _specialNewIconGachaPayBack.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_PAYBACK_GACHA));
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_PAYBACK_GACHA))    // 결석돌려주는 이벤트
                isNewMark = true;

            #endregion
            // RefreshLuckyRubyEventButton returns false on every path, so neither call here sets
            // isNewMark. Lucky ruby's own icons are still updated.
            if (RefreshLuckyRubyEventButton())                      // 럭키루비 버튼 관리
                isNewMark = true;


            // Re-enabled after all toggles so the special box grid lays out the buttons now
            // visible.
            _gridSpecialBox.enabled = true;
            // The toggle icon ends up lit if any feature above contributed.
            _newIconSpecialExpose.SetActive(isNewMark);
        }

        /// <summary>
        /// 메뉴 갱신처리
        /// </summary>
        public void RefreshMenuBox()
        {
            // The menu toggle icon is lit when any of achievements, new creature book entries,
            // mail, friend requests, the SNS icon or VIP rewards has something pending.
            bool isNewMark = false;

            if (GSingleton<StorageUser>.instance.achievementCount > 0)
            {
                _menuNewIconAchieve.SetActive(true);        //업적 보상
                isNewMark = true;
            }
            else
                _menuNewIconAchieve.SetActive(false);

            if (0 < GSingleton<StorageUser>.instance.newBookCreatureList.Count)
            {
                _menuNewIconCreatureBook.SetActive(true);       // 크리처 도감
                isNewMark = true;
            }
            else
                _menuNewIconCreatureBook.SetActive(false);

            if (0 < GSingleton<StorageUser>.instance.mailCount)
            {
                // _menuNewIconMail is already a GameObject, so .gameObject refers to the same
                // object.
                _menuNewIconMail.gameObject.SetActive(true);     // 우편
                isNewMark = true;
            }
            else
                _menuNewIconMail.gameObject.SetActive(false);

            //친구신청
            _menuNewIconFriend.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.FRIEND_REQUEST));
            // The friend icon and its share of the toggle both follow the friend request new mark.
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.FRIEND_REQUEST))     // 친구 신청 처리
                isNewMark = true;

            // addfriend 튜토리얼 구현
            if (RefreshSnsIcon())
                isNewMark = true;

            //vip 관리
            _menuNewVipIcon.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.VIP_REWARD));
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.VIP_REWARD))      //VIP 보상
                isNewMark = true;

            // Drives the menu toggle from the combined result.
            _newIconMenu.SetActive(isNewMark);
        }
        /// <summary>
        /// The special button is shown while the lucky ruby event is enabled. The left button is
        /// shown only if it is also in mainUIIconTypeList, but is hidden whenever the event is off.
        /// Both icons follow the lucky ruby new mark. The method returns false on every path.
        /// </summary>
        public bool RefreshLuckyRubyEventButton()
        {
            //럭키 루비
            
                if (GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_RUCKYRUBY))                //활성화 여부 명 (날짜 겹칠 시 높은 것 출력)
                {
                    // Enabling the event never hides the left button; it keeps whatever state it
                    // already had when its icon type is absent.
                    _specialBtnLuckySlotMachine.gameObject.SetActive(true);
                if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.LuckySlotMachine))
                {
                    _leftBtnLuckySlotMachine.gameObject.SetActive(true);
                }

            }
                else
                {
                    _specialBtnLuckySlotMachine.gameObject.SetActive(false);
                _leftBtnLuckySlotMachine.gameObject.SetActive(false);
            }
                // Both icons follow the new mark, whether or not their buttons are visible.
                if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_RUCKYRUBY))    //보상수령여부(날짜겹칠시 모두 출력) - 수령까지 가능
                {
                    _specialNewIconLuckySlot.SetActive(true);
                _leftNewIconLuckySlotMachine.SetActive(true);

            }
                else
                {
                    _specialNewIconLuckySlot.SetActive(false);
                _leftNewIconLuckySlotMachine.SetActive(false);
            }
            
            // Callers that OR this result into a toggle icon get no contribution from it.
            return false;

        }
        /// <summary>
        /// Runs both column refreshes (the special box, menu, quest and event toggles come along
        /// with the right column), then the guide mission marks and the three dungeon entry icons.
        /// </summary>
        public void RefreshNewIcon()
        {
            //둘다 갱신해줘야함 - special, left
            RefreshLeftButton();
            // Runs after RefreshLeftButton, so the special box sees the welcome reward icon
            // already updated.
            RefreshRightButton();

            // 가이드 미션 new mark 클리이어만 해도 보일 수 있으므로 갱신
            RefreshNewMark_GuideMission();
            // 스토리 던전
            RefreshStoryDungeonIcon();
            // 챌린지 모드
            RefreshChallengeModeIcon();
            //어드밴트 던전
            RefreshAdventDungeonIcon();
        }

        //데일리 확정젬
        public bool RefreshDailyGemButton()
        {
            // A remainMonthlyItemDays of -1 or below means no monthly package: the purchase
            // buttons show and the info button hides. Otherwise the purchase buttons hide and the
            // info button, which opens OpenRetentionTooltip, shows.
            if (-1 >= GSingleton<StorageUser>.instance.remainMonthlyItemDays)
            {
                _specialBtnDailyGem.gameObject.SetActive(true);     // 데일리젬 버튼
                if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.MonthlyItemReward))
                {
                    _leftBtnDailyGem.gameObject.SetActive(true);
                }
                // The left copy appears only when MonthlyItemReward is in the icon list, but is
                // hidden whenever a package is active.
                _btnDailyGemInfo.gameObject.SetActive(false);
            }
            else
            {
                _specialBtnDailyGem.gameObject.SetActive(false);
                _leftBtnDailyGem.gameObject.SetActive(false);

                _btnDailyGemInfo.gameObject.SetActive(true);
            }

            // Both icons and the return value follow the monthly package new mark, regardless of
            // which buttons are visible.
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.MONTHLY_PACKAGE))
            {
                _specialNewIconDailyGem.SetActive(true);
                _leftNewIconDailyGem.SetActive(true);
                return true;
            }

            _specialNewIconDailyGem.SetActive(false);
            _leftNewIconDailyGem.SetActive(false);
            return false;
        }
        //합성 패키지
        public bool RefreshSpecialBoxSubstancePackageButton()
        {
            // The button shows while the substance package event is enabled. The icon, and the
            // return value, are true only when the event's new mark is set and the package has not
            // been bought.
            bool isNewMark = false;

            if (GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE))        // 합성패키지 이벤트 여부
            {
                _specialBtnSubstancePackage.gameObject.SetActive(true);
            }
            else
            {
                _specialBtnSubstancePackage.gameObject.SetActive(false);
            }

            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE))            // 합성패키지에 대한 NEW ICON 관리
            {
                // A purchase suppresses the icon even while the new mark is still set.
                if (GSingleton<StorageUser>.instance.isPurchasedSubstancePackage)
                {
                    _specialNewIconSubstancePackage.SetActive(false);          //합성패키지 구매시 NEW icon 비활성화
                    isNewMark = false;
                }
                else
                {
                    _specialNewIconSubstancePackage.SetActive(true);       //합성패키지 미구매시 NEW icon 활성화
                    isNewMark = true;
                }
            }
            else
            {
                _specialNewIconSubstancePackage.SetActive(false);
                isNewMark = false;
            }

            return isNewMark;
        }
        // 합성 패키지
        public void RefreshLeftSubstancePackageButton()
        {
            // Left copy of the substance package logic. It does nothing unless SubstancePackage is
            // in the icon list, and returns no result.
            if (!GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.SubstancePackage))
            {
                return;
            }

            if (GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE))        // 합성패키지 이벤트 여부
            {
                _leftBtnSubstancePackage.gameObject.SetActive(true);
            }
            else
            {
                _leftBtnSubstancePackage.gameObject.SetActive(false);
            }

            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE))            // 합성패키지에 대한 NEW ICON 관리
            {
                if (GSingleton<StorageUser>.instance.isPurchasedSubstancePackage)
                {
                    _leftNewIconSubstancePackage.SetActive(false);          //합성패키지 구매시 NEW icon 비활성화
                }
                else
                {
                    _leftNewIconSubstancePackage.SetActive(true);       //합성패키지 미구매시 NEW icon 활성화
                }
            }
            else
            {
                _leftNewIconSubstancePackage.SetActive(false);
            }
        }

        /// <summary>
        /// 레이드 오픈 버튼 활성화 여부 관리(레이드 오픈 이벤트가 있는 경우만 활성화하여, 레이드 정보를 보여준다)
        /// </summary>
        public void RefreshRaidOpenButton()
        {
            // The raid button shows only while the raid-open event is enabled.
            _rightBtnRaid.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.RAID_BATTLE_OPEN));

            // Called even when the button is hidden. A raidOpenId of 0 or below leaves the art
            // unchanged.
            RaidButtonSetting(_rightBtnRaid, GSingleton<StorageUser>.instance.raidOpenId);      // 현재 오픈 중인 레이드 (0이면 갱신하지 않고 넘어감)
        }

        /// <summary>
        /// 스토리 던젼 진입 버튼 New 아이콘
        /// </summary>
        private void RefreshStoryDungeonIcon()
        {
            // Follows the story region open new mark.
            _newStoryDungeonIcon.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.STORY_REGION_OPEN));
        }

        /// <summary>
        /// 챌린지 모드 진입 버튼 New 아이콘
        /// </summary>
        private void RefreshChallengeModeIcon()
        {
            // Lit in three cases: the challenge tower is open, the rank has reached its unlock
            // rank and its notice mark is set; or the same for the arena; or the arena reward mark
            // is set, with no open or rank check.
            if ((GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Challenge_tower && (TableInitData.GetOpenChallengeTowerRank(1) <= GSingleton<StorageUser>.instance.rank
                && GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.CTOWER_NOTICE)))
                || (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Challenge_arena && (TableInitData.GetOpenChallengeArenaRank(1) <= GSingleton<StorageUser>.instance.rank
                && GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.CARENA_NOTICE)))
                || GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.CARENA_REWARD))
                _newChallengeModeIcon.SetActive(true);      //챌린지 모드 진입 버튼
            else
                _newChallengeModeIcon.SetActive(false);     //챌린지 모드 진입 버튼
        }

        /// <summary>
        /// 어드밴트 던전 진입 버튼
        /// </summary>
        private void RefreshAdventDungeonIcon()
        {
            // Lights the event dungeon button's icon when the advent dungeon is open, the rank has
            // reached its unlock rank and its open mark is set. All three conditions must hold.
            if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Advent
                && TableInitData.GetOpenAdventRank(1) <= GSingleton<StorageUser>.instance.rank
                && GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.ADVENT_DUNGEON_OPEN))
                _newEventModeIcon.SetActive(true);      //어드밴트 던전 진입 버튼 New Icon
            else
                _newEventModeIcon.SetActive(false);     //어드밴트 던전 진입 버튼 New Icon
        }

        // 성장/모험 패키지 버튼 및 New Icon 갱신
        public bool RefreshPackageIcon()
        {
            // The left package buttons follow mainUIIconTypeList. Each icon then follows one rule.
            // With no purchased package of that type, it follows the purchase-prompt new mark.
            // With a purchase, it lights when some reward row of the matching package type has a
            // standard value at or below the latest package's achieve_value and is not in its
            // received_rewards. Both left and special icons are set, and the result is returned.
            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.RankUpPackage))
            {
                _leftBtnRankUpPackage.gameObject.SetActive(true);
            }
            else
            {
                _leftBtnRankUpPackage.gameObject.SetActive(false);
            }

            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.AdventurePackage))
            {
                _leftBtnAdventurePackage.gameObject.SetActive(true);
            }
            else
            {
                _leftBtnAdventurePackage.gameObject.SetActive(false);
            }

            bool isNewMark = false;
            bool isRankupIcon = false;
            bool isAdventureIcon = false;
            //rankup package

            if (GSingleton<StorageUser>.instance.rankupPackageDataList.Count == 0)
            {
                // With no purchases, the icon is just a prompt to buy, taken from NewMarkInfo.
                isRankupIcon = GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_PACKAGE_BUY_RANKUP);
            }
            else
            {
                Response.AchievePackage packageInfo = null;

                // The row number list is built once from TableAchievePackage and stored in
                // StorageUser. Later calls reuse it while it is non-empty.
                if (0 == GSingleton<StorageUser>.instance.rankUpTableIndexList.Count)
                {
                    Dictionary<int, TableAchievePackageData> achieveSheet_rankup = TableAchievePackage.GetSheet();
                    foreach (TableAchievePackageData item in achieveSheet_rankup.Values)
                    {
                        if (item.packageType == PackageStandardType.UserRankStandard)
                        {
                            GSingleton<StorageUser>.instance.rankUpTableIndexList.Add(item.no);
                        }
                    }
                }

                // The loop leaves packageInfo as the list's last entry.
                for (int i = 0; i < GSingleton<StorageUser>.instance.rankupPackageDataList.Count; i++)
                {
                    packageInfo = GSingleton<StorageUser>.instance.rankupPackageDataList[i];
                }

                for (int i = 0; i < GSingleton<StorageUser>.instance.rankUpTableIndexList.Count; i++)
                {
                    // Example: rows with standard values 10, 20 and 30, achieve_value 25 and
                    // received_rewards holding only the row for 10. The row for 20 qualifies and
                    // is not received, so the icon lights.
                    if (TableAchievePackage.GetPackageStandardValue(GSingleton<StorageUser>.instance.rankUpTableIndexList[i]) <= packageInfo.achieve_value)
                    {
                        if (!packageInfo.received_rewards.Contains(GSingleton<StorageUser>.instance.rankUpTableIndexList[i]))
                        {
                            isRankupIcon = true;
                            break;
                        }
                    }
                }
            }

            // The left and special copies always match.
            _leftNewIconRankUpPackage.SetActive(isRankupIcon);
            _specialNewIconRankUpPackage.SetActive(isRankupIcon);
           

            //adventure package
            if (GSingleton<StorageUser>.instance.adventurePackageDataList.Count == 0)
            {
                // Same prompt rule as the rank-up case, for the adventure purchase mark.
                isAdventureIcon = GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_PACKAGE_BUY_ADVENT);
            }
            else
            {
                // The adventure rows are those whose standard type is AcquiredStarStandard, cached
                // in StorageUser the same way.
                if (GSingleton<StorageUser>.instance.adventureTableIndexList.Count == 0)
                {
                    Dictionary<int, TableAchievePackageData> achieveSheet_advent = TableAchievePackage.GetSheet();
                    foreach (TableAchievePackageData item in achieveSheet_advent.Values)
                    {
                        if (item.packageType == PackageStandardType.AcquiredStarStandard)
                        {
                            GSingleton<StorageUser>.instance.adventureTableIndexList.Add(item.no);
                        }
                    }
                }

                Response.AchievePackage packageInfo = null;

                for (int i = 0; i < GSingleton<StorageUser>.instance.adventurePackageDataList.Count; i++)
                {
                    packageInfo = GSingleton<StorageUser>.instance.adventurePackageDataList[i];
                }

                // Cleared here, then both icons are set again after the loop from isAdventureIcon.
                _specialNewIconAdventurePackage.SetActive(false);
                _leftNewiconAdventurePackage.SetActive(false);

                for (int i = 0; i < GSingleton<StorageUser>.instance.adventureTableIndexList.Count; i++)
                {
                    if (TableAchievePackage.GetPackageStandardValue(GSingleton<StorageUser>.instance.adventureTableIndexList[i]) <= packageInfo.achieve_value)
                    {
                        if (!packageInfo.received_rewards.Contains(GSingleton<StorageUser>.instance.adventureTableIndexList[i]))
                        {
                            isAdventureIcon = true;
                            break;
                        }
                    }
                }
            }
            // The last value set wins on both adventure icons.
            _leftNewiconAdventurePackage.SetActive(isAdventureIcon);
            _specialNewIconAdventurePackage.SetActive(isAdventureIcon);
            // The method returns true if either package type has something to claim or a purchase
            // prompt.
            if (isRankupIcon || isAdventureIcon)
                isNewMark = true;

            return isNewMark;
        }

        //20190313 이벤트 itemid변경으로 함수 변경
        public bool RefreshFirstPurchaseEventNewIcon()
        {
            // The special button follows whether the first-purchase event is enabled.
            _specialBtnFirstPurchaseEvent.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_FIRST_PURCHASE));
            if (GSingleton<StorageUser>.instance.mainUIIconTypeList.Contains(MainUiIconType.FirstTimePurchase))
            {
                // The left copy follows the same event, but only when FirstTimePurchase is in the
                // icon list; otherwise it is left as it is.
                _leftBtnFirstPurchaseEvent.gameObject.SetActive(GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_FIRST_PURCHASE));
            }

            // Both icons and the return value follow the first-purchase new mark.
            bool _IsNewmark = GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_FIRST_PURCHASE);
            _specialNewIconFirstPurchaseEvent.SetActive(_IsNewmark);
            _leftNewIconFirstPurchaseEvent.SetActive(_IsNewmark);
            return _IsNewmark;
        }
        // SNS 초대 New Icon 갱신 (하루 1회 출력)
        private bool RefreshSnsIcon()
        {
            // Shows the SNS icon once per day until the SNS popup is opened. A day different from
            // the stored one stores today, clears the seen flag and lights the icon. The same day
            // lights it only if the seen flag is 0. Returns false early when the menu button is
            // inactive or the invite option is off.
            if (!_menuBtnSns.gameObject.activeSelf)     //sns가 활성화된 유저만 적용
            {
                return false;
            }

            // The invite option gates both this icon and OpenSnsView.
            if (!GSingleton<StorageGameOption>.instance.isOnOffSNSInvite)
                return false;
            // Only the day of the month is compared, so a visit on the same day of a later month
            // counts as the same day.
            if (System.DateTime.Now.Day != PlayerPrefs.GetInt("Creatures_SNS_NewIcon_" + GSingleton<StorageUser>.instance.userId.ToString(), 0)) //무조건 Menu의 account 아이콘 출력
            {

                // The day is stored before the seen flag is checked, so the next call on the same
                // day takes the else path.
                PlayerPrefs.SetInt("Creatures_SNS_NewIcon_" + GSingleton<StorageUser>.instance.userId.ToString(), System.DateTime.Now.Day);
                //(account)팝업을 안보고 날짜가 갱신되었을 때 초기화
                if (PlayerPrefs.GetInt("Creatures_SNS_NewIcon_Select_" + GSingleton<StorageUser>.instance.userId.ToString(), 0) != 0)
                {
                    // A seen flag left over from an earlier day is cleared, so the new day shows
                    // the icon again.
                    PlayerPrefs.SetInt("Creatures_SNS_NewIcon_Select_" + GSingleton<StorageUser>.instance.userId.ToString(), 0);
                    PlayerPrefs.Save();
                }
                _menuNewIconSNS.SetActive(true);
                return true;
            }
            else
            {
                // Same day: the icon stays lit until OpenSnsView sets the seen flag to 1.
                if (PlayerPrefs.GetInt("Creatures_SNS_NewIcon_Select_" + GSingleton<StorageUser>.instance.userId.ToString(), 0) == 0)
                {
                    _menuNewIconSNS.SetActive(true);
                    return true;
                }
                else
                {
                    _menuNewIconSNS.SetActive(false);
                    return false;
                }
            }
        }
        // 퀘스트 New Icon 갱신
        public bool RefreshQuestIcon()
        {
            // Lights the quest toggle if any of the daily, guild or event quest reward marks is
            // set, and returns the same value.
            bool isNewMark = false;
            // 데일리 퀘스트 보상
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.DAILY_QUEST_REWARD))
                isNewMark = true;

            // 길드 퀘스트 보상
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.GUILD_QUEST_REWARD))
                isNewMark = true;

            // 이벤트 퀘스트 보상
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.EVENT_QUEST_REWARD))
                isNewMark = true;

            // The combined result drives the toggle icon.
            _newIconQuestExpose.SetActive(isNewMark);
            return isNewMark;
        }
        /// <summary>
        /// Sets each guide mission button's new icon from its own new mark. RefreshNewIcon and
        /// ResponseQuestProgress call it so the marks follow mission state changes.
        /// </summary>
        public void RefreshNewMark_GuideMission()
        {
            //Guide mission
            _rightNewIconMainQuest.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.NEWMARK_MAINQUEST));
            _rightNewIconSubQuest.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.NEWMARK_SUBQUEST));
            _rightNewIconContentsQuest.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.NEWMARK_CONTENTSQUEST));
        }
        #region public method
        //메인 뷰 사용 버튼 이벤트
        public void OpenVipButton()
        {
            // Both the VIP header button and the menu's VIP button open this popup.
            VipBenefitPopup _viButton = (VipBenefitPopup)PopupBase.GetPopup(PopupUINo.BenefitPopup);
            _viButton.OpenPopup(false);
        }

        //추천 이벤트
        private void OpenRecommendPopupButton()
        {
            // Below the rank from TableInitData, a caution popup shows instead of the recommend
            // event popup.
            if (GSingleton<StorageUser>.instance.rank < TableInitData.GetOpenRecommandUserRank(1))
            {
                // 랭크 조건 체크하여 팝업 UI 띄우기.
                GlobalSystemPopup.OpenPopup(true);
                // 시스템 팝업에 텍스트 정보 입력
                GlobalSystemPopup.SetPopup("Title_RecommendEvent", "Cont_RecommendEventCaution", false);
                return;
            }
            // Opened only once the rank requirement is met.
            RecommendEventPopup _recomdEvent = (RecommendEventPopup)PopupBase.GetPopup(PopupUINo.RecommendEventPopup);
            _recomdEvent.OpenPopup(false);
        }

        //랭킹 팝업
        private void OpenRankingPopup()
        {
            // Opens the ranking list view directly, with no server request here.
            RankingUserRankListView _ranking = (RankingUserRankListView)ContentsViewBase.GetView(ViewNo.RankingUserRankListView);
            _ranking.OpenView();
        }

        /// <summary>
        /// (닉네임, 유저 랭크, 경험치, guildid, viplevel, pvpIcon) 정보를 갱신
        /// </summary>
        public void RefreshUserInfo()
        {
            //left corner
            //유저 닉네임, 유저 rank, 유저 경헝치 갱신 
            _nickNameLabel.text = GSingleton<StorageUser>.instance.nickName;
            // The rank is inserted into the localized Main_UserRank format.
            _rankLabel.text = string.Format(Localization.Get("Main_UserRank"), GSingleton<StorageUser>.instance.rank);
            // Example: vipLevel 3 shows "VIP 3".
            _vipLevelLabel.text = "VIP " + GSingleton<StorageUser>.instance.vipLevel.ToString();

            // 경험치 처리
            _userExpLabel.gameObject.SetActive(true);   // defult
            // When both exp and the next rank's requirement are 0 or below, the bar is drawn full.
            if (GSingleton<StorageUser>.instance.exp <= 0 && TableUserRank.GetNextExp(GSingleton<StorageUser>.instance.rank) <= 0)
            {
                _userExpLabel.width = _expProgressMaxSize;
            }
            else
            {
                // Example: exp 300 of 1200 gives 25%, so a 200-wide bar becomes 50. A next
                // requirement of 0 with positive exp gives infinity, which takes the full-width
                // branch.
                float expPercent = (float)GSingleton<StorageUser>.instance.exp / (float)TableUserRank.GetNextExp(GSingleton<StorageUser>.instance.rank) * 100.0f;

                // Percentages at or above 100 are capped to the full width.
                if (expPercent >= 100f)
                {
                    _userExpLabel.width = _expProgressMaxSize;
                }
                else
                {
                    _userExpLabel.width = (int)(_expProgressMaxSize * (expPercent / 100f));
                }


                // Zero or negative exp hides the bar after its width is set.
                if (GSingleton<StorageUser>.instance.exp <= 0)
                {
                    _userExpLabel.gameObject.SetActive(false);
                }
            }

            //left corner
            // 크리처 포메이션 뷰
            ContentsViewBase._creatureFormationView.SetCreatureFormationView(FormationDeck.current);

            // The PvP icon sprite comes from the user's league table number.
            _pvpIcon.spriteName = TableLeague.GetIconName(GSingleton<StorageUser>.instance.leagueTableNo);     //pvp 이미지
            // Without guild data, both guild widgets use icon_guildicon_00.
            if (GSingleton<StorageUser>.instance.guildData == null)             // 길드마크 정보
            {
                _btnGuildFlag.normalSprite = "icon_guildicon_00";   // "km_guild_default";
                _guildIcon.spriteName = "icon_guildicon_00";      // "km_guild_default";
            }
            else
            {
                // The emblem is padded to two digits: emblem 7 gives icon_guildicon_07.
                string guildIconName = string.Format("icon_guildicon_{0:D2}", GSingleton<StorageUser>.instance.guildData.emblem);
                _btnGuildFlag.normalSprite = guildIconName;
                _guildIcon.spriteName = guildIconName;
            }

            // The portrait is read from the current deck's leader slot, so the deck must have a
            // leader for this call to succeed.
            int _LeaderNo = FormationDeck.current.GetCreatureData(Formation.Leader).tableIndex;
            Util.ATLAS.ChangeAtlasWithSprite(_leaderPortrait, TableCreature.GetIngamePotraitAtlasName(_LeaderNo), TableCreature.GetInGamePortraitName(_LeaderNo));
        }
        #endregion

        /// <summary>
        /// Shows the lobby: turns the formation deck on, refreshes the user info and every button
        /// and icon, closes the currency frame, and starts the ticker. It then either reopens the
        /// repeat-battle popup or runs the induce and direction checks, replays the previous screen
        /// when one is stored, and for AUDIT builds checks the play-time limit.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();

            // The null check guards the deck view, which may not exist yet. CloseView has no such
            // check.
            if (null != ContentsViewBase._creatureFormationView)
            {
                //Deck 창이 자꾸 사라짐... OpenView 시 켜주는 걸로 변경.. 시작 부분 수정
                ContentsViewBase._creatureFormationView.SetActiveFormationDeck(true);
            }

            // (닉네임, 유저 랭크, 경험치, guildid, viplevel, pvpIcon) 정보 갱신
            RefreshUserInfo();

            //leftBtn, RightBtn, SpecialButton, MenuButton에 존재하는 newIcon 갱신
            RefreshLeftButton();
            // RefreshNewIcon calls RefreshLeftButton again, so the left column is refreshed twice
            // on each open.
            RefreshNewIcon();

            //돈
            ContentsViewBase._contentsFrame.CloseFrame();

            //lableMovement, Ticker 
            MonoSingleton<LabelMovement>.instance.StartMoveNotice();

            // AUDIT builds feed the ticker test text; all other builds feed it game tips.
            if (CreaturesConfig.serviceNation == ServiceNations.AUDIT)
                MonoSingleton<LabelMovement>.instance.StartAddTestText();
            else
                MonoSingleton<LabelMovement>.instance.StartAddGameTip();


            //2차 리뉴얼 연속 전투 재오픈 버튼 관리
            if (GSingleton<StorageUser>.instance.IsRepetitionBattle == true)
            {
                //3차 리브랜딩. 한 버튼이 열려야 한다.(로그인 시에 처리하면 여기 처리 필요가 없을 지도 모름.)
                AutoLoopSystemPopup autoLoopBtn = (AutoLoopSystemPopup)PopupBase.GetPopup(PopupUINo.AutoLoopSystemPopup);
                // While repetition battle is on, this popup opens instead of the induce and
                // direction checks.
                autoLoopBtn.OpenPopup(false);
                autoLoopBtn.SetBackKey(true);
            }
            else
            {
                //장비 판매 인덕션

                GSingleton<InducePopupCheck>.instance.InduceCheck();

                // The direction check runs only in the non-repetition branch.
                MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection();
            }


            //스테이지에 다녀온 뒤 돌아오는 뷰 처리(LastView에 저장된 정보를 기반으로 처리)
            if (GSingleton<StorageDungeon>.instance.lastViewNo != ViewNo.None)
            {
                // Runs after the refreshes and popups above, so the replayed view opens over an
                // up-to-date lobby.
                ReturnToLastView();
            }


            #region AUDIT

            //Audit 심의 분들은 인게임에서 점검 Popup이 뜨지 않기에 로비에서 한 번더 체크
            if (CreaturesConfig.serviceNation == ServiceNations.AUDIT)
            {
                // AUDIT only: a missing timer is logged and OpenView ends.
                if (PlayLimitedTimer.instance == null)
                {
                    ServiceModule.NativeLogError(" Err> PlayLimitedTimer is null (MainUIView.cs)");
                    return;
                }

                // Either branch ends OpenView, but only after all earlier steps have run.
                if (PlayLimitedTimer.instance.CheckOverTime() == true)
                {
                    ServiceModule.NativeLog(" Log> PlayLimitedTimer.CheckOverTime (MainUIView.cs)");
                    return;
                }
            }

            #endregion
        }

        /// <summary>
        /// Hides the formation deck before the base close.
        /// </summary>
        public override void CloseView()
        {
            ContentsViewBase._creatureFormationView.SetActiveFormationDeck(false);
            base.CloseView();
        }

        /// <summary>
        /// Dungeon 진입 후 돌아온 경우 돌아가야 할 view로 계산하는 루틴
        /// ex : 파트너 선택 화면 - 일반 스테이지 - 월드맵 이동
        /// </summary>
        private void ReturnToLastView()
        {
            // Replays where the player was before a stage, using StorageDungeon.lastViewNo and
            // dungeonResultState. Every case that breaks or finishes falls through to the reset at
            // the end, which clears both values and closes WaitCollider, so the replay happens
            // once.
            switch (GSingleton<StorageDungeon>.instance.lastViewNo)
            {
                case ViewNo.SupporterSelectListViewer:
                    // None means there is no result to act on, so the view stays on the lobby.
                    if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.None)
                        break;

                    //버튼 이벤트 처리가 되어 의미가 없으므로 강제로 메인뷰로 이동
                    if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.MainView)
                    {
                        // MainView means the player already chose the lobby, so nothing more
                        // opens.
                        break;
                    }

                    else if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.MoveInventory)
                    {
                        // Inventory and shop results open those views instead of the world map.
                        CreatureContentsView creatureContentsView = ContentsViewBase.GetView<CreatureContentsView>(ViewNo.Creature);
                        creatureContentsView.OpenView();
                    }
                    else if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.MoveShop)
                    {
                        ShopItemView shopItemView = (ShopItemView)ContentsViewBase.GetView(ViewNo.ShopItemView);
                        shopItemView.OpenView();
                    }
                    else
                    {
                        // 진입했던 던젼이 없는 경우 메인뷰로 이동
                        if (0 >= GSingleton<StorageDungeon>.instance.currentWorldNo)
                        {
                            // The stored world, region and, where needed, dungeon numbers are each
                            // checked against their tables. Any missing or non-positive value
                            // breaks out, so the player stays on the lobby.
                            break;
                        }

                        // The world number must match a row in TableWorld.
                        bool isInvalidWorldNo = true;
                        Dictionary<int, TableWorldData> sheet = TableWorld.GetSheet();
                        foreach (TableWorldData inData in sheet.Values)
                        {
                            if (inData.no == GSingleton<StorageDungeon>.instance.currentWorldNo)
                            {
                                isInvalidWorldNo = false;
                                break;
                            }
                        }

                        // 월드 맵 번호를 찾지 못하면 메인 뷰로 이동
                        if (isInvalidWorldNo == true)
                        {
                            break;
                        }

                        // 현재 지역 번호가 예외이면 메인뷰로 강제 이동
                        if (0 >= GSingleton<StorageDungeon>.instance.currentRegionNo)
                        {
                            break;
                        }

                        // The region number must match a row in TableRegion.
                        bool isInvalidRegionNo = true;
                        int _startRegionNo = TableInitData.GetStartRegion(1);
                        Dictionary<int, TableRegionData> _sheet = TableRegion.GetSheet();
                        foreach (TableRegionData inData in _sheet.Values)
                        {
                            if (inData.no == GSingleton<StorageDungeon>.instance.currentRegionNo)
                            {
                                isInvalidRegionNo = false;
                                break;
                            }
                        }

                        // 지역 번호를 찾지 못하면 메인 뷰로 이동
                        if (isInvalidRegionNo == true)
                        {
                            break;
                        }

                        // 다시 도전 또는 다음 도전인 경우 던젼 체크
                        if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.AgainDungeon ||
                            GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.NextDungeon)
                        {
                            // 현재 던전 번호가 예외이면 메인뷰로 이동
                            if (0 >= GSingleton<StorageDungeon>.instance.currentDungeonNo)
                            {
                                break;
                            }

                            // Only AgainDungeon and NextDungeon need a valid dungeon number; other
                            // results skip this check.
                            bool isInvalidDungeonNo = true;
                            Dictionary<int, TableDungeonData> dungeonSheet = TableDungeon.GetSheet();

                            foreach (TableDungeonData inData in dungeonSheet.Values)
                            {
                                if (inData.no == GSingleton<StorageDungeon>.instance.currentDungeonNo)
                                {
                                    isInvalidDungeonNo = false;
                                    break;
                                }
                            }

                            // 던전 번호를 찾지 못하면 메인 뷰로 이동
                            if (isInvalidDungeonNo == true)
                            {
                                break;
                            }
                        }


                        // 세계지도로 이동
                        WorldMapView _worldMapView = (WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView);
                        // From here the world map opens for every remaining result state, before
                        // its position is set below.
                        _worldMapView.OpenView();

                        //다시 싸움
                        if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.AbandonDungeon)
                        {
                            // Abandon returns to the current world and region with the world map
                            // buttons locked.
                            GSingleton<StorageUser>.instance.isWorldMapButtonLock = true;
                            _worldMapView.SetWorldMap(GSingleton<StorageDungeon>.instance.currentWorldNo, GSingleton<StorageDungeon>.instance.currentRegionNo);
                        }
                        else if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.AgainDungeon)
                        {
                            // Again returns to the current region with the extra -1 and true
                            // arguments to SetWorldMap.
                            if (GSingleton<StorageDungeon>.instance.currentRegionNo < 0)
                            {

                                return;
                            }

                            GSingleton<StorageUser>.instance.isWorldMapButtonLock = true;
                            _worldMapView.SetWorldMap(GSingleton<StorageDungeon>.instance.currentWorldNo, GSingleton<StorageDungeon>.instance.currentRegionNo, -1, true);
                        }
                        else
                        {
                            // The advent continue result requests the advent list.
                            // ResponseGetAdventDungeonList then reopens the world map in ADVENT
                            // mode.
                            if(GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.AgainAdventDungeonByContinue)
                            {
                                GSingleton<StorageUser>.instance.isWorldMapButtonLock = true;
                                RequestAdventList();
                            }
                            // 다음 전투
                            if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.NextDungeon)
                            {
                                // NextDungeon finds the linked dungeon. At the end of a chain it
                                // moves to the next mode's first dungeon, searches the normal,
                                // hard and then hell region chains for the region holding it, and
                                // finds the world holding that region the same way. The current
                                // world, region and dungeon are updated before the map opens.
                                int nextDungeonNo = TableDungeon.GetLinkedDungeonNo(GSingleton<StorageDungeon>.instance.currentDungeonNo);
                                // Treated as the end of a chain when there is no next dungeon, or
                                // when the next one links to nothing.
                                if (-1 == nextDungeonNo || -1 == TableDungeon.GetLinkedDungeonNo(nextDungeonNo))
                                {
                                    // 최초 시작인 동굴 던전과 이계로 가는 신룡의 동굴 던전인 경우는 예외 처리
                                    if (TableInitData.GetEndDungeonNo(1) == GSingleton<StorageDungeon>.instance.currentDungeonNo)
                                    {
                                        // The last normal dungeon leads to the first hard mode
                                        // dungeon, and the last hard dungeon to the first hell
                                        // mode dungeon. Any other chain end keeps the current
                                        // dungeon.
                                        nextDungeonNo = TableInitData.GetStartHardModeDungeonNo(1);
                                    }
                                    else if (TableInitData.GetEndHardDungeonNo(1) == GSingleton<StorageDungeon>.instance.currentDungeonNo)
                                    {
                                        nextDungeonNo = TableInitData.GetStartHellModeDungeonNo(1);
                                    }
                                    else
                                        nextDungeonNo = GSingleton<StorageDungeon>.instance.currentDungeonNo;   //던전 이동 하여도 던전이 자신의 번호를 유지 하게 함.
                                }

                                // _isexistDungeon first marks that the dungeon's region was found,
                                // then is reused to mark that the region's world was found.
                                bool _isexistDungeon = false;
                                // The search starts at the first normal region, and _worldNo
                                // starts at the first normal world.
                                int _regionNo = TableInitData.GetStartRegion(1);    //해당 지역이 존재하는 경우까지 출력하고 나머지 지정된 패스로 출력
                                int _dungeonNo = -1;

                                int _worldNo = TableInitData.GetStartWorldNo(1);

                                // Staying on the same dungeon reuses the current world and region;
                                // the search is skipped.
                                if (nextDungeonNo == GSingleton<StorageDungeon>.instance.currentDungeonNo)
                                {
                                    // currentRegion, currentWorld로 이동루틴 한번 더 호출
                                    _worldMapView.SetWorldMap(GSingleton<StorageDungeon>.instance.currentWorldNo
                                            , GSingleton<StorageDungeon>.instance.currentRegionNo, -1, true);
                                }
                                else
                                {
                                    // Walks the region chain through GetLinkedRegionNo until -1.
                                    // In each region it follows up to GetDungeonCount dungeons
                                    // through GetLinkedDungeonNo, starting from the region's start
                                    // dungeon.
                                    for (; _regionNo != -1; _regionNo = TableRegion.GetLinkedRegionNo(_regionNo))
                                    {
                                        _dungeonNo = TableRegion.GetStartDungeonNo(_regionNo);
                                        // The inner walk stops early if a dungeon link returns -1
                                        // before the count is reached.
                                        for (int index = 0; index < TableRegion.GetDungeonCount(_regionNo); index++)
                                        {
                                            // A match is recorded, but the inner walk keeps going
                                            // to its count; the region loop then breaks on the
                                            // flag.
                                            if (_dungeonNo == nextDungeonNo)
                                            {
                                                _isexistDungeon = true;
                                            }

                                            // A -1 dungeon number means the chain ended inside
                                            // this region.
                                            if (_dungeonNo == -1)
                                            {
                                                break;
                                            }

                                            _dungeonNo = TableDungeon.GetLinkedDungeonNo(_dungeonNo);
                                        }

                                        if (_isexistDungeon == true)
                                        {
                                            break;
                                        }
                                    }

                                    // Reaching -1 means the dungeon is not in the normal chain, so
                                    // the hard mode chain is searched the same way.
                                    if (_regionNo == -1)
                                    {
                                        _regionNo = TableInitData.GetStartHardModeRegionNo(1);

                                        for (; _regionNo != -1; _regionNo = TableRegion.GetLinkedRegionNo(_regionNo))
                                        {
                                            _dungeonNo = TableRegion.GetStartDungeonNo(_regionNo);
                                            for (int index = 0; index < TableRegion.GetDungeonCount(_regionNo); index++)
                                            {
                                                if (_dungeonNo == nextDungeonNo)
                                                {
                                                    _isexistDungeon = true;
                                                }

                                                if (_dungeonNo == -1)
                                                {
                                                    break;
                                                }

                                                _dungeonNo = TableDungeon.GetLinkedDungeonNo(_dungeonNo);
                                            }

                                            if (_isexistDungeon == true)
                                            {
                                                break;
                                            }
                                        }
                                    }

									// 다음 던전을 Hell모드에서 구함
                                    if (_regionNo == -1)
                                    {
                                        // Still not found, so the hell mode chain is searched
                                        // last.
                                        _regionNo = TableInitData.GetStartHellModeRegionNo(1);

                                        for (; _regionNo != -1; _regionNo = TableRegion.GetLinkedRegionNo(_regionNo))
                                        {
                                            _dungeonNo = TableRegion.GetStartDungeonNo(_regionNo);
                                            for (int index = 0; index < TableRegion.GetDungeonCount(_regionNo); index++)
                                            {
                                                if (_dungeonNo == nextDungeonNo)
                                                {
                                                    _isexistDungeon = true;
                                                }

                                                if (_dungeonNo == -1)
                                                {
                                                    break;
                                                }

                                                _dungeonNo = TableDungeon.GetLinkedDungeonNo(_dungeonNo);
                                            }

                                            if (_isexistDungeon == true)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    // Once the region is found, the world chains are searched in
                                    // the same normal, hard, hell order for the world whose region
                                    // list contains it.
                                    if (_isexistDungeon == true)
                                    {
                                        _isexistDungeon = false;

                                        int _startRegion = -1;

                                        // Each world's regions are walked from its start region
                                        // through GetLinkedRegionNo, for up to GetRegionCount
                                        // steps.
                                        for (; _worldNo != -1; _worldNo = TableWorld.GetLinkedWorldNo(_worldNo))
                                        {
                                            _startRegion = TableWorld.GetStartRegionNo(_worldNo);
                                            for (int index = 0; index < TableWorld.GetRegionCount(_worldNo); index++)
                                            {
                                                if (_startRegion == _regionNo)
                                                {
                                                    _isexistDungeon = true;
                                                }

                                                if (_startRegion == -1)
                                                {
                                                    break;
                                                }

                                                _startRegion = TableRegion.GetLinkedRegionNo(_startRegion);
                                            }

                                            if (_isexistDungeon == true)
                                            {
                                                break;
                                            }
                                        }

                                        // The region is not in any normal world, so the hard mode
                                        // worlds are tried.
                                        if (_worldNo == -1)
                                        {
                                            _worldNo = TableInitData.GetStartHardModeWorldNo(1);

                                            for (; _worldNo != -1; _worldNo = TableWorld.GetLinkedWorldNo(_worldNo))
                                            {
                                                _startRegion = TableWorld.GetStartRegionNo(_worldNo);
                                                for (int index = 0; index < TableWorld.GetRegionCount(_worldNo); index++)
                                                {
                                                    if (_startRegion == _regionNo)
                                                    {
                                                        _isexistDungeon = true;
                                                    }

                                                    if (_startRegion == -1)
                                                    {
                                                        break;
                                                    }

                                                    _startRegion = TableRegion.GetLinkedRegionNo(_startRegion);
                                                }

                                                if (_isexistDungeon == true)
                                                {
                                                    break;
                                                }
                                            }
                                        }

                                        // Hell mode worlds are tried last.
                                        if (_worldNo == -1)
                                        {
                                            _worldNo = TableInitData.GetStartHellModeWorldNo(1);

                                            for (; _worldNo != -1; _worldNo = TableWorld.GetLinkedWorldNo(_worldNo))
                                            {
                                                _startRegion = TableWorld.GetStartRegionNo(_worldNo);
                                                for (int index = 0; index < TableWorld.GetRegionCount(_worldNo); index++)
                                                {
                                                    if (_startRegion == _regionNo)
                                                    {
                                                        _isexistDungeon = true;
                                                    }

                                                    if (_startRegion == -1)
                                                    {
                                                        break;
                                                    }

                                                    _startRegion = TableRegion.GetLinkedRegionNo(_startRegion);
                                                }

                                                if (_isexistDungeon == true)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        // The map is moved here with two arguments, and moved
                                        // again below with the -1 and true arguments.
                                        if (_isexistDungeon == true)
                                        {
                                            _worldMapView.SetWorldMap(_worldNo, _regionNo);
                                        }
                                    }
                                }

                                // The stored world and region change only when the search
                                // succeeded. Otherwise the current values stay as they were.
                                if (_isexistDungeon == true)
                                {
                                    GSingleton<StorageDungeon>.instance.currentWorldNo = _worldNo;
                                    GSingleton<StorageDungeon>.instance.currentRegionNo = _regionNo;
                                }
                                // The dungeon number is always advanced, even when its region was
                                // not found.
                                GSingleton<StorageDungeon>.instance.currentDungeonNo = nextDungeonNo;
                                GSingleton<StorageUser>.instance.isWorldMapButtonLock = true;
                                // The final map move uses the stored world and region with the map
                                // buttons locked.
                                _worldMapView.SetWorldMap(GSingleton<StorageDungeon>.instance.currentWorldNo
                                    , GSingleton<StorageDungeon>.instance.currentRegionNo, -1, true);
                            }
                            else
                            {
                                // Result states not handled above leave the world map open at
                                // whatever position it had.
                                break;
                            }
                        }

                    }
                    break;
                // Tower and arena results reopen the challenge view. Tower again and next runs
                // restart through the tower list view; arena again restarts the arena.
                case ViewNo.ChallengeTowerView:
                case ViewNo.ChallengeArenaView:
                    //버튼 이벤트 처리가 되어 의미가 없으므로 강제로 메인뷰로 이동
                    if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.MainView)
                    {
                        break;
                    }
                    else if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.MoveInventory)
                    {
                        CreatureContentsView creatureContentsView = ContentsViewBase.GetView<CreatureContentsView>(ViewNo.Creature);
                        creatureContentsView.OpenView();
                    }
                    else if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.MoveShop)
                    {
                        ShopItemView shopItemView = (ShopItemView)ContentsViewBase.GetView(ViewNo.ShopItemView);
                        shopItemView.OpenView();
                    }
                    else
                    {
                        // The challenge view opens first, so the tower or arena view is shown on
                        // top of it.
                        OpenChallengeMode();

                        // lastRegion tells which challenge the player came from.
                        if (GSingleton<StorageDungeon>.instance.lastRegion == RegionType.ChallengeTower)
                        {
                            ChallengeTowerListView _towerView = (ChallengeTowerListView)ContentsViewBase.GetView(ViewNo.ChallengeTowerListView);
                            if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.AgainDungeon)
                            {
                                _towerView.AgainTower();
                            }
                            else if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.NextDungeon)
                            {
                                // Next advances to the linked dungeon only if that dungeon also
                                // links onward.
                                int nextDungeonNo = TableDungeon.GetLinkedDungeonNo(GSingleton<StorageDungeon>.instance.currentDungeonNo);
                                // When the next dungeon links to nothing, the case exits with only
                                // the challenge view open.
                                if (TableDungeon.GetLinkedDungeonNo(nextDungeonNo) == -1)
                                    break;

                                GSingleton<StorageDungeon>.instance.currentDungeonNo = nextDungeonNo;
                                _towerView.AgainTower();
                            }
                        }
                        else if (GSingleton<StorageDungeon>.instance.lastRegion == RegionType.ChallengeArena)
                        {
                            // The arena handles only the again result.
                            if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.AgainDungeon)
                            {
                                ChallengeArenaView _arenaView = (ChallengeArenaView)ContentsViewBase.GetView(ViewNo.ChallengeArenaView);
                                _arenaView.AgainChallengeArena();
                            }
                        }
                    }
                    break;
                // PvP results other than inventory or shop return to the PvP main view.
                case ViewNo.PVP:
                    if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.MoveInventory)
                    {
                        CreatureContentsView creatureContentsView = ContentsViewBase.GetView<CreatureContentsView>(ViewNo.Creature);
                        creatureContentsView.OpenView();
                    }
                    else if (GSingleton<StorageDungeon>.instance.dungeonResultState == DungeonResultState.MoveShop)
                    {
                        ShopItemView shopItemView = (ShopItemView)ContentsViewBase.GetView(ViewNo.ShopItemView);
                        shopItemView.OpenView();
                    }
                    else
                    {
                        ContentsViewBase.GetView<PvPMainView>(ViewNo.PVP).OpenView();
                    }
                    break;
                // The PvP main view opens first, then the battle record list over it.
                case ViewNo.BattleRecordListViewer:
                    ContentsViewBase.GetView<PvPMainView>(ViewNo.PVP).OpenView();
                    ContentsViewBase.GetView<BattleRecordListViewer>(ViewNo.BattleRecordListViewer).OpenView();
                    break;
                // Opens the guild view, then requests raid data. The raid view opens when the
                // reply arrives.
                case ViewNo.GuildRaidView:
                    ContentsViewBase.GetView<GuildMainView>(ViewNo.GuildMain).OpenView();
                    GetRaidViewData();
                    break;
            }
            // Clearing both values stops the next OpenView from replaying the same screen.
            GSingleton<StorageDungeon>.instance.lastViewNo = ViewNo.None;
            GSingleton<StorageDungeon>.instance.dungeonResultState = DungeonResultState.None;
            // Closed after the replay starts.
            WaitCollider.Close();
        }

        /// <summary>
        /// Both the raid button and the guild raid return path use this request. ResponseGetRaid
        /// opens the view.
        /// </summary>
        private void GetRaidViewData()
        {
            creatures.Request request = new Request();
            request.serial = 1;
            SendGameServer(C2S_Command.GET_RAIDS, request, ResponseGetRaid);
        }

        /// <summary>
        /// The raid view gets the reply data before it opens.
        /// </summary>
        private void ResponseGetRaid(Response msg)
        {
            ContentsViewBase.GetView<RaidView>(ViewNo.GuildRaidView).ResponseGetRaid(msg);
            ContentsViewBase.GetView<RaidView>(ViewNo.GuildRaidView).OpenView();
        }

        /// <summary>
        /// Requests the event dungeon list that ResponseGetAdventDungeonList turns into advent
        /// regions.
        /// </summary>
        public void RequestAdventList()
        {
            creatures.Request request = new creatures.Request();
            // The request carries an event_dungeon_type of 3.
            request.event_dungeon_type = 3;
            SendGameServer(C2S_Command.GET_EVENT_DUNGEON_LIST, request, ResponseGetAdventDungeonList);
            
        }

        /// <summary>
        /// An empty list shows a caution popup and leaves stored data untouched. Otherwise it
        /// rebuilds the advent region list and the progress dictionary from the reply, then opens
        /// the world map in ADVENT mode at the stored world and region.
        /// </summary>
        public void ResponseGetAdventDungeonList(Response msg)
        {
            //worldMap 정보 (세계 지도 정보)
            if (msg.event_dungeon_list.Count <= 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NoRegion", false);
                return;
            }

            // Both collections are cleared before refilling, so the stored data matches only this
            // reply.
            GSingleton<StorageUser>.instance.adventRegionList.Clear();
            GSingleton<StorageUser>.instance.dicAdventProgressInfo.Clear();

            // Each entry adds one region summary and one progress record keyed by region id.
            for (int index = 0; index < msg.event_dungeon_list.Count; ++index)
            {
                RegionSimpleData data = new RegionSimpleData(
                    msg.event_dungeon_list[index].region_data_id,
                    msg.event_dungeon_list[index].end_time,
                    msg.event_dungeon_list[index].start_time,
                    msg.event_dungeon_list[index].remain_time
                );
                GSingleton<StorageUser>.instance.adventRegionList.Add(data);

                DungeonProgressInfo dungeonProgress = new DungeonProgressInfo(
                    msg.event_dungeon_list[index].region_data_id,
                    msg.event_dungeon_list[index].progress_id,
                    msg.event_dungeon_list[index].is_cleared
                );
                // A duplicate region_data_id in the reply makes Dictionary.Add throw
                // ArgumentException.
                GSingleton<StorageUser>.instance.dicAdventProgressInfo.Add(msg.event_dungeon_list[index].region_data_id, dungeonProgress);
            }

            // The map opens in ADVENT mode before it is positioned.
            WorldMapView _worldMapView = (WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView);
            _worldMapView.OpenWorldMapView(WorldMapView.WorldMapViewType.ADVENT);
            _worldMapView.SetWorldMap(GSingleton<StorageDungeon>.instance.currentWorldNo, GSingleton<StorageDungeon>.instance.currentRegionNo, -1, true);
        }

        
        /// <summary>
        /// Returns the story dungeon entry button itself.
        /// </summary>
        public UIButton GetEnterStoryDungeonButton()
        {
            return _storyDungeonButton;
        }

        /// <summary>
        /// Returns the event dungeon mode button.
        /// </summary>
        public UIButton GetEnterRightButton()
        {
            return _EventDungeonModeButton;
        }

        /// <summary>
        /// Returns the challenge mode button.
        /// </summary>
        public UIButton GetEnterLeftButton()
        {
            return _ChallengeModeButton;
        }

        //
        //튜토리얼 화살표 보여주기
        public void ShowStoryArrow()
        {
            // Shows the story dungeon arrow. The first OpenStoryDungeon click hides it.
            _storyDungeonArrow.SetActive(true);
        }

        /// <summary>
        /// Shows the main quest arrow. The first OpenGuideMission call of any type hides it.
        /// </summary>
        public void ShowMainQuestArrow()
        {
            _mainQuestArrow.SetActive(true);
        }
    }
}
