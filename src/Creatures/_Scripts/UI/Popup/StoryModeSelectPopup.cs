/*
 * Story mode chooser that opens the world map for normal, hard or hell worlds and can also jump
 * straight to a given dungeon. OpenPopup and the hard and hell button handlers apply the same
 * gate: a mode must be switched on in contentsOnOff and the previous difficulty cleared, normal
 * for hard and hard for hell. GetPlayWorldIndex and GetWorldIndex turn a region into the world
 * that holds it by walking the linked world chain, and each world's linked region chain, from that
 * difficulty's start world.
 */
using UnityEngine;

namespace Creatures
{
    public class StoryModeSelectPopup : PopupBase
    {
        public StoryModeSelectPopup()
        { }

        private enum Parts
        {
            /// <summary>
            /// Values are grouped by difficulty in tens: the button sits at the base value, the
            /// lock icon at +2 and the coming-soon marker at +3.
            /// </summary>
            NormalButton = 0,
            HardButton = 10,
            HardLockIcon = 12,
            HardComingSoon = 13,
            HellButton = 20,
            HellLockIcon = 22,
            HellComingSoon = 23,
        }

        private UIButton _normalButton = null;

        private UIButton _hardButton = null;
        /// <summary>
        /// Lock icons and coming-soon markers are toggled in OpenPopup to show why a mode cannot be
        /// entered.
        /// </summary>
        private GameObject _hardLock = null;
        private GameObject _hardComingSoon = null;

        private UIButton _hellButton = null;
        private GameObject _hellLock = null;
        private GameObject _hellComingSoon = null;

        public override void OnInitialize()
        {
            _normalButton = this.GetPart<UIButton>(Parts.NormalButton);
            EventDelegate.Add(_normalButton.onClick, OpenNormalWorld);

            _hardButton = this.GetPart<UIButton>(Parts.HardButton);
            EventDelegate.Add(_hardButton.onClick, OpenHardWorld);

            _hardLock = this.GetPart<GameObject>(Parts.HardLockIcon);
            _hardComingSoon = this.GetPart<GameObject>(Parts.HardComingSoon);

            _hellButton = this.GetPart<UIButton>(Parts.HellButton);
            EventDelegate.Add(_hellButton.onClick, OpenHellWorld);

            _hellLock = this.GetPart<GameObject>(Parts.HellLockIcon);
            _hellComingSoon = this.GetPart<GameObject>(Parts.HellComingSoon);
        }

        public override void OpenPopup(bool isIndependent = false)
        {
            base.OpenPopup(isIndependent);

            // Each mode ends in one of three looks. Switched off shows grayscale with coming-soon
            // and no lock. Switched on with the previous mode not cleared shows grayscale with the
            // lock. Switched on and cleared shows normal colour with neither marker.
            if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Hell_mode)
            {
                _hellComingSoon.SetActive(false);
                if (GSingleton<StorageUser>.instance.IsClearHardDungeon())
                {
                    Util.ATLAS.ChangeAtlasGrayscale(_hellButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", false);
                    _hellLock.SetActive(false);
                }
                else
                {
                    Util.ATLAS.ChangeAtlasGrayscale(_hellButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
                    _hellLock.SetActive(true);
                }
            }
            else
            {
                Util.ATLAS.ChangeAtlasGrayscale(_hellButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
                _hellComingSoon.SetActive(true);
                _hellLock.SetActive(false);
            }

            if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Hard_mode)
            {
                _hardComingSoon.SetActive(false);
                if (GSingleton<StorageUser>.instance.IsClearNormalDungeon())
                {
                    Util.ATLAS.ChangeAtlasGrayscale(_hardButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", false);
                    _hardLock.SetActive(false);
                }
                else
                {
                    Util.ATLAS.ChangeAtlasGrayscale(_hardButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
                    _hardLock.SetActive(true);
                }
            }
            else
            {
                Util.ATLAS.ChangeAtlasGrayscale(_hardButton.GetComponent<UISprite>(), "UI/UIGrayscaleAtlas/", true);
                _hardComingSoon.SetActive(true);
                _hardLock.SetActive(false);
            }
        }

        /// <summary>
        /// Closes this popup, opens the world map and shows the world holding the dungeon's region
        /// before entering the dungeon; the region type picks which difficulty's world chain is
        /// searched.
        /// </summary>
        public void OpenDungeon(int dungeonIndex)
        {
            this.ClosePopup();

            WorldMapView view = ContentsViewBase.GetView(ViewNo.WorldMapView) as WorldMapView;

            view.OpenView();

            int inRegionIndex = TableDungeon.GetRegionNo(dungeonIndex);
            var regionType = TableRegion.GetType(inRegionIndex);

            // A region type outside these three sets no world map, but the dungeon is still
            // entered.
            switch (regionType)
            {
                case RegionType.Normal:
                    view.SetWorldMap(GetWorldIndex(WorldType.NormalWorld, inRegionIndex), inRegionIndex);
                    break;
                case RegionType.Hard:
                    view.SetWorldMap(GetWorldIndex(WorldType.HardWorld, inRegionIndex), inRegionIndex);
                    break;
                case RegionType.Hell:
                    view.SetWorldMap(GetWorldIndex(WorldType.HellWorld, inRegionIndex), inRegionIndex);
                    break;
            }
            view.worldMap.EnterDungeon(dungeonIndex);
        }

        public void OpenNormalWorld()
        {
            this.ClosePopup();

            WorldMapView view = ContentsViewBase.GetView(ViewNo.WorldMapView) as WorldMapView;

            view.OpenWorldMapView(WorldMapView.WorldMapViewType.STORY);
            // The normal world has no gate, and the map opens on the world of the last played
            // normal region.
            view.SetWorldMap(GetPlayWorldIndex(WorldType.NormalWorld));
        }

        public void OpenHardWorld()
        {
            // A refusal leaves this popup open and shows the reason; only a passed check closes it
            // and opens the map.
            if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Hard_mode)
            {
                if (!GSingleton<StorageUser>.instance.IsClearNormalDungeon())
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("!", "NotClearHardMode", false);
                    return;
                }
            }
            else
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("!", "ComingSoon", false);
                return;
            }

            this.ClosePopup();

            WorldMapView view = ContentsViewBase.GetView(ViewNo.WorldMapView) as WorldMapView;

            view.OpenWorldMapView(WorldMapView.WorldMapViewType.STORY);
            view.SetWorldMap(GetPlayWorldIndex(WorldType.HardWorld));
        }

        /// <summary>
        /// Mirrors OpenHardWorld one tier up: hell needs hell mode switched on and a cleared hard
        /// dungeon.
        /// </summary>
        public void OpenHellWorld()
        {
            if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Hell_mode)
            {
                if (!GSingleton<StorageUser>.instance.IsClearHardDungeon())
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("!", "NotClearHellMode", false);
                    return;
                }
            }
            else
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("!", "ComingSoon", false);
                return;
            }
            this.ClosePopup();

            WorldMapView view = ContentsViewBase.GetView(ViewNo.WorldMapView) as WorldMapView;

            view.OpenWorldMapView(WorldMapView.WorldMapViewType.STORY);
            view.SetWorldMap(GetPlayWorldIndex(WorldType.HellWorld));
        }

        /// <summary>
        /// Finds the world to show for a difficulty. It takes the region last played in this
        /// session, or else the one in saved game data, and looks for it in the world chain that
        /// begins at that difficulty's start world. It returns the start world when there is no
        /// last region, and -1 when the chain runs out without a match.
        /// </summary>
        private int GetPlayWorldIndex(WorldType worldType)
        {
            int refRegionInex = 0;
            int refWorldIndex = 0;
            int lastPlayRegionIndex = 0;

            if (worldType == WorldType.NormalWorld)
            {
                lastPlayRegionIndex = GSingleton<StorageUser>.instance.lastNormalRegionNo;
                // -1 means StorageUser has no region recorded, so the saved game data value is
                // used instead.
                if (lastPlayRegionIndex == -1)
                {
                    lastPlayRegionIndex = GSingleton<UserSaveGameData>.instance.lastPlayNormalRegionIndex;
                    // A saved tutorial start region is replaced by the regular normal start
                    // region, so the map opens there and not on the tutorial.
                    if (TableInitData.GetStartTutorialRegionNo(1) == lastPlayRegionIndex)
                    {
                        lastPlayRegionIndex = TableInitData.GetStartRegion(1);
                    }
                }
                refWorldIndex = TableInitData.GetStartWorldNo(1);
            }
            else if (worldType == WorldType.HardWorld)
            {
                lastPlayRegionIndex = GSingleton<StorageUser>.instance.lastHardRegionNo;
                if (lastPlayRegionIndex == -1)
                {
                    lastPlayRegionIndex = GSingleton<UserSaveGameData>.instance.lastPlayHardRegionIndex;
                }
                refWorldIndex = TableInitData.GetStartHardModeWorldNo(1);
            }
            else
            {
                lastPlayRegionIndex = GSingleton<StorageUser>.instance.lastHellRegionNo;
                if (lastPlayRegionIndex == -1)
                {
                    lastPlayRegionIndex = GSingleton<UserSaveGameData>.instance.lastPlayHellRegionIndex;
                }
                refWorldIndex = TableInitData.GetStartHellModeWorldNo(1);
            }

            if (lastPlayRegionIndex == -1)
            {
                return refWorldIndex;
            }

            // Example: if the start world's start region is 101 with a region count of 3, and
            // linking gives 102 and 103, those three are compared. A last region of 105 fails
            // there, so the search moves to the linked world, which is returned once it contains
            // 105.
            bool valid = false;
            while (refWorldIndex != -1)
            {
                refRegionInex = TableWorld.GetStartRegionNo(refWorldIndex);
                // A world with no start region stops the search, and the world index reached so
                // far is returned unchanged.
                if (refRegionInex == -1)
                {
                    break;
                }

                // The comparison happens before advancing, so exactly GetRegionCount regions are
                // checked, beginning with the start region.
                for (int i = 0; i < TableWorld.GetRegionCount(refWorldIndex); ++i)
                {
                    if (refRegionInex == lastPlayRegionIndex)
                    {
                        valid = true;
                        break;
                    }
                    refRegionInex = TableRegion.GetLinkedRegionNo(refRegionInex);
                }
                if (valid == true)
                {
                    break;
                }
                refWorldIndex = TableWorld.GetLinkedWorldNo(refWorldIndex);
            }

            return refWorldIndex;
        }

        /// <summary>
        /// Same search as GetPlayWorldIndex, but for a given region. Only an input of -1 falls back
        /// to saved game data, and the session values in StorageUser are not consulted.
        /// </summary>
        private int GetWorldIndex(WorldType worldType, int inRegionIndex)
        {
            int refRegionIndex = 0;
            int refWorldIndex = 0;

            if (worldType == WorldType.NormalWorld)
            {
                if (inRegionIndex == -1)
                {
                    inRegionIndex = GSingleton<UserSaveGameData>.instance.lastPlayNormalRegionIndex;
                    if (TableInitData.GetStartTutorialRegionNo(1) == inRegionIndex)
                    {
                        inRegionIndex = TableInitData.GetStartRegion(1);
                    }
                }
                refWorldIndex = TableInitData.GetStartWorldNo(1);
            }
            else if (worldType == WorldType.HardWorld)
            {
                if (inRegionIndex == -1)
                {
                    inRegionIndex = GSingleton<UserSaveGameData>.instance.lastPlayHardRegionIndex;
                }
                refWorldIndex = TableInitData.GetStartHardModeWorldNo(1);
            }
            else
            {
                if (inRegionIndex == -1)
                {
                    inRegionIndex = GSingleton<UserSaveGameData>.instance.lastPlayHellRegionIndex;
                }
                refWorldIndex = TableInitData.GetStartHellModeWorldNo(1);
            }

            if (inRegionIndex == -1)
            {
                return refWorldIndex;
            }

            bool valid = false;
            while (refWorldIndex != -1)
            {
                refRegionIndex = TableWorld.GetStartRegionNo(refWorldIndex);
                if (refRegionIndex == -1)
                {
                    break;
                }

                for (int i = 0; i < TableWorld.GetRegionCount(refWorldIndex); ++i)
                {
                    if (refRegionIndex == inRegionIndex)
                    {
                        valid = true;
                        break;
                    }
                    refRegionIndex = TableRegion.GetLinkedRegionNo(refRegionIndex);
                }
                if (valid == true)
                {
                    break;
                }
                refWorldIndex = TableWorld.GetLinkedWorldNo(refWorldIndex);
            }

            return refWorldIndex;
        }
    }
}
