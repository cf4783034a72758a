/*
 * Runs the challenge mode menu, which has entry buttons for the tower and the arena. OpenView
 * first requests the new-mark list, and only its response calls base.OpenView and sets each
 * button's look. Each button is checked against a content switch and a required rank. A
 * switched-off mode is grayed with "coming soon". A mode above the user's rank is grayed and
 * locked. Otherwise it is shown normally with its new-mark icon. The click handlers repeat the
 * same checks before opening ChallengeTowerListView or, after fetching arena info,
 * ChallengeArenaView.
 */
using UnityEngine;
using Creatures;
using creatures;
using NorreNor;

namespace Creatures
{
    public class ChallengeModeView : ContentsViewBase
    {
        private UIButton _enterTowerButton = null;
        private GameObject _newIconCTower = null;
        private GameObject _towerLock = null;
        private GameObject _towerComingSoon = null;
        private UIButton _enterArenaButton = null;
        private GameObject _newIconCArena = null;
        private GameObject _arenaLock = null;
        private GameObject _arenaComingSoon = null;

        public UIButton enterTowerButton { get { return _enterTowerButton; } }
        public UIButton enterArenaButton { get { return _enterArenaButton; } }

        public override void OnInitialize()
        {
            _enterTowerButton = GetPart<UIButton>((int)Parts.ChallengeTowerButton);
            EventDelegate.Add(_enterTowerButton.onClick, OpenTowerList);

            // Index 99 from the NewIcon enum selects the new-mark object among the button's
            // children; the arena button uses the same index.
            _newIconCTower = _enterTowerButton.gameObject.GetUIChildList<GameObject>()[(int)NewIcon.NewIcon];

            _towerLock = GetPart<GameObject>((int)Parts.ChallengeTowerLock);
            _towerComingSoon = GetPart<GameObject>((int)Parts.ChallengeTowerComingSoon);

            _enterArenaButton = GetPart<UIButton>((int)Parts.ChallengeArenaButton);
            EventDelegate.Add(_enterArenaButton.onClick, OpenArenaView);

            _newIconCArena = _enterArenaButton.gameObject.GetUIChildList<GameObject>()[(int)NewIcon.NewIcon];

            _arenaLock = GetPart<GameObject>((int)Parts.ChallengeArenaLock);
            _arenaComingSoon = GetPart<GameObject>((int)Parts.ChallengeArenaComingSoon);

            Transform fixedGroup = GetPart<Transform>((int)Parts.FixedGroup);
        }

        /// <summary>
        /// The base OpenView is deferred until the new-mark list arrives, so the icons are set from
        /// fresh data. The request is sent with EncryptionMode.kNone.
        /// </summary>
        public override void OpenView()
        {
            creatures.Request req = new creatures.Request();
            req.serial = 1;

            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_NEW_MARK_LIST, req, ResponseNewMark, false, EncryptionMode.kNone);
        }

        public void ResponseNewMark(creatures.Response msg)
        {
            GSingleton<StorageUser>.instance.SetNewMarkInfo(msg);

            OpenModeView();
        }

        private void OpenModeView()
        {
            base.OpenView();

            // Example: if the tower needs rank 10 and the user is rank 9, the button is grayed and
            // locked and its new icon hidden. At rank 10 or above it uses the normal atlas and
            // shows the icon only if the tower notice mark is set.
            if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Challenge_tower == true)
            {
                _towerComingSoon.SetActive(false);
                if (TableInitData.GetOpenChallengeTowerRank(1) <= GSingleton<StorageUser>.instance.rank)
                {
                    Util.ATLAS.ChangeAtlasGrayscale(_enterTowerButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", false);
                    _towerLock.SetActive(false);
                    _newIconCTower.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.CTOWER_NOTICE) == true);
                }
                else
                {
                    Util.ATLAS.ChangeAtlasGrayscale(_enterTowerButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
                    _towerLock.SetActive(true);
                    _newIconCTower.SetActive(false);
                }
            }
            else
            {
                Util.ATLAS.ChangeAtlasGrayscale(_enterTowerButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
                _towerComingSoon.SetActive(true);
                _newIconCTower.SetActive(false);
            }

            // Same three-way choice as the tower above, using the arena switch, the arena open
            // rank and the arena notice mark.
            if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Challenge_arena == true)
            {
                _arenaComingSoon.SetActive(false);
                if (TableInitData.GetOpenChallengeArenaRank(1) <= GSingleton<StorageUser>.instance.rank)
                {
                    Util.ATLAS.ChangeAtlasGrayscale(_enterArenaButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", false);
                    _arenaLock.SetActive(false);
                    _newIconCArena.SetActive(GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.CARENA_NOTICE) == true);
                }
                else
                {
                    Util.ATLAS.ChangeAtlasGrayscale(_enterArenaButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
                    _arenaLock.SetActive(true);
                    _newIconCArena.SetActive(false);
                }
            }
            else
            {
                Util.ATLAS.ChangeAtlasGrayscale(_enterArenaButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
                _arenaComingSoon.SetActive(true);
                _newIconCArena.SetActive(false);
            }
        }

        /// <summary>
        /// Repeats the display checks at click time, since the button stays clickable when grayed.
        /// A locked tower shows the required rank through the LockContents text; a switched-off
        /// tower shows ComingSoon.
        /// </summary>
        public void OpenTowerList()
        {
            if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Challenge_tower == true)
            {
                if (TableInitData.GetOpenChallengeTowerRank(1) > GSingleton<StorageUser>.instance.rank)
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("!", Util.Localize.GetLocalizeText("LockContents", TableInitData.GetOpenChallengeTowerRank(1)), false);
                    return;
                }
            }
            else
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("!", "ComingSoon", false);
                return;
            }

            ChallengeTowerListView _towerListView = (ChallengeTowerListView)GetView(ViewNo.ChallengeTowerListView);
            _towerListView.OpenView();
        }

        /// <summary>
        /// Fetches the arena info first, so ChallengeArenaView opens with current data; the open
        /// and rank checks run only in the response.
        /// </summary>
        public void OpenArenaView()
        {
            creatures.Request req = new creatures.Request();
            req.serial = 1;

            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_CHALLENGE_ARENA_INFO, req, ResponseGetChallengeArenaInfo, true);
        }

        private void ResponseGetChallengeArenaInfo(creatures.Response msg)
        {
            // The arena data is stored before the checks, so it is saved even when entry is
            // refused.
            GSingleton<StorageUser>.instance.SetChallengeArenaData(msg);

            if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Challenge_arena == true)
            {
                if (TableInitData.GetOpenChallengeArenaRank(1) > GSingleton<StorageUser>.instance.rank)
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("!", Util.Localize.GetLocalizeText("LockContents", TableInitData.GetOpenChallengeArenaRank(1)), false);
                    return;
                }
            }
            else
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("!", "ComingSoon", false);
                return;
            }

            // Sets the arena start region and its start dungeon before opening the arena view,
            // which reads currentDungeonNo for its entry counts and buffs.
            GSingleton<StorageDungeon>.instance.currentRegionNo = TableInitData.GetStartChallengeArenaRegionNo(1);
            GSingleton<StorageDungeon>.instance.currentDungeonNo = TableRegion.GetStartDungeonNo(GSingleton<StorageDungeon>.instance.currentRegionNo);

            ChallengeArenaView _challengeArenaView = (ChallengeArenaView)GetView(ViewNo.ChallengeArenaView);
            _challengeArenaView.OpenView();
        }

        /// <summary>
        /// Fixed part indexes for GetPart. Tower parts are 14 to 16 and arena parts 24 to 26.
        /// </summary>
        private enum Parts
        {
            FixedGroup = 0,
            ChallengeTowerButton = 14,
            ChallengeTowerLock = 15, 
            ChallengeTowerComingSoon = 16,
            ChallengeArenaButton = 24,
            ChallengeArenaLock = 25,
            ChallengeArenaComingSoon = 26
        }

        private enum NewIcon
        {
            NewIcon = 99,
        }
    }
}
