/*
 * Routes a content link to its screen after checking unlock conditions. GoLink switches on the
 * content type. Each gated case reads rank, guild id, tutorial progress or on/off flags from
 * StorageUser and StorageScenario, then either fills a GlobalSystemPopup with a lock or
 * coming-soon message or opens the target. Cases that open a ContentsViewBase view then close all
 * popups. Cases that go through StoryModeSelectPopup or ShopPopup open that popup instead and
 * leave other popups open. Content types with no case do nothing.
 */
using UnityEngine;

namespace Creatures
{
    public class QuestLinkController : MonoSingleton<QuestLinkController>
    {
        /// <summary>
        /// index is read only by the DungeonClearView case. Every message in this method follows
        /// the same order: OpenPopup first, then SetPopup fills its title and text.
        /// </summary>
        public void GoLink(ContentsType type, int index = 0)
        {
            switch (type)
            {
                case ContentsType.PVPMainView:
                    // PvP opens once rank reaches unlockPvpRank, and an equal rank passes: rank 5
                    // with unlockPvpRank 5 opens the view.
                    if (GSingleton<StorageUser>.instance.rank < GSingleton<StorageUser>.instance.unlockPvpRank)
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("Title_LockPvp", "Cont_LockPvp");
                    }
                    else
                    {
                        PvPMainView view = ContentsViewBase.GetView<PvPMainView>(ViewNo.PVP);
                        view.OpenView();
                        // All popups are closed only after OpenView, so any popup open at that
                        // point is dismissed and the new view is left in front.
                        PopupBase.CloseAllPopup();
                    }
                    break;
                case ContentsType.RaidView:
                    // If neither guild tutorial is complete, the link returns silently with no
                    // popup. Completing either one is enough to continue.
                    if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstGuild) == false
                        && GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.GuildJoin) == false)
                    {
                        return;
                    }

                    // A guildId of zero or below means no guild. Below unlockGuildRank the user
                    // gets a lock message; otherwise a prompt whose confirmation opens the guild
                    // main view rather than the raid.
                    if (0 >= GSingleton<StorageUser>.instance.guildId)
                    {
                        if (GSingleton<StorageUser>.instance.rank < GSingleton<StorageUser>.instance.unlockGuildRank)
                        {
                            GlobalSystemPopup.OpenPopup();
                            GlobalSystemPopup.SetPopup("Title_LockGuild", "Cont_LockGuild");
                        }
                        else
                        {
                            GlobalSystemPopup.OpenPopup();
                            // The extra true argument goes with the confirmation handler, and
                            // SetConfirmationFunc then hooks OpenGuildMain to it.
                            GlobalSystemPopup.SetPopup("Title_NotGuildMember", "Cont_NotGuildMember", true);
                            GlobalSystemPopup.SetConfirmationFunc(OpenGuildMain);
                        }
                    }
                    else
                    {
                        RaidView view = ContentsViewBase.GetView<RaidView>(ViewNo.GuildRaidView);
                        view.OpenView();
                        PopupBase.CloseAllPopup();
                    }
                    break;
                // Runs the same tutorial, guild and rank checks as the raid case. A guild member
                // lands on GuildMainView instead.
                case ContentsType.GuildMainView:
                    if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstGuild) == false
                        && GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.GuildJoin) == false)
                    {
                        return;
                    }

                    if (0 >= GSingleton<StorageUser>.instance.guildId)
                    {
                        if (GSingleton<StorageUser>.instance.rank < GSingleton<StorageUser>.instance.unlockGuildRank)
                        {
                            GlobalSystemPopup.OpenPopup();
                            GlobalSystemPopup.SetPopup("Title_LockGuild", "Cont_LockGuild");
                        }
                        else
                        {
                            GlobalSystemPopup.OpenPopup();
                            GlobalSystemPopup.SetPopup("Title_NotGuildMember", "Cont_NotGuildMember", true);
                            GlobalSystemPopup.SetConfirmationFunc(OpenGuildMain);
                        }
                    }
                    else
                    {
                        GuildMainView view = ContentsViewBase.GetView<GuildMainView>(ViewNo.GuildMain);
                        view.OpenView();
                        PopupBase.CloseAllPopup();
                    }
                    break;
                case ContentsType.CreatureInvView:
                    // The creature, friends and weapon inventory views have no gate and open
                    // directly.
                    CreatureContentsView creatureView = ContentsViewBase.GetView<CreatureContentsView>(ViewNo.Creature);
                    creatureView.OpenView();
                    PopupBase.CloseAllPopup();
                    break;
                case ContentsType.WorldMapNormalView:
                    // World map links open no view directly. The story mode popup is opened with
                    // false, then told which world to show, and existing popups stay open.
                    StoryModeSelectPopup normalPopup = 
                        (StoryModeSelectPopup)PopupBase.GetPopup(PopupUINo.StoryModeSelectPopup);
                    normalPopup.OpenPopup(false);
                    normalPopup.OpenNormalWorld();
                    break;
                case ContentsType.ShopItemListView:
                    ShopPopup shopPopup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
                    // Shop links land on the Charge category with true as the second argument.
                    shopPopup.OpenPopup(ShopCategory.Charge, true);
                    break;
                case ContentsType.ChallengeArenaView:
                    // Gated content checks two things in order: the on/off flag first, showing
                    // ComingSoon when it is off, then the rank from TableInitData. For example, if
                    // GetOpenChallengeArenaRank(1) returns 10 and rank is 7, the lock text is
                    // built from the LockContents key and 10.
                    if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Challenge_arena)
                    {
                        if (TableInitData.GetOpenChallengeArenaRank(1) > GSingleton<StorageUser>.instance.rank)
                        {
                            GlobalSystemPopup.OpenPopup();
                            GlobalSystemPopup.SetPopup
                                ("!", Util.Localize.GetLocalizeText("LockContents", TableInitData.GetOpenChallengeArenaRank(1)));
                        }
                        else
                        {
                            ChallengeArenaView challengeView = (ChallengeArenaView)ContentsViewBase.GetView(ViewNo.ChallengeArenaView);
                            // The arena view is entered through AgainChallengeArena rather than
                            // OpenView.
                            challengeView.AgainChallengeArena();
                            PopupBase.CloseAllPopup();
                        }
                    }
                    else
                    {
                        GlobalSystemPopup.OpenPopup();
                        // ComingSoon is shown whenever the flag is false, whatever the rank.
                        GlobalSystemPopup.SetPopup("!", "ComingSoon");
                    }
                    break;
                case ContentsType.ChallengeTowerListView:
                    // Tower follows the arena pattern with its own flag and table rank. A rank
                    // equal to the table value opens the list.
                    if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Challenge_tower)
                    {
                        if (TableInitData.GetOpenChallengeTowerRank(1) > GSingleton<StorageUser>.instance.rank)
                        {
                            GlobalSystemPopup.OpenPopup();
                            GlobalSystemPopup.SetPopup
                                ("!", Util.Localize.GetLocalizeText("LockContents", TableInitData.GetOpenChallengeTowerRank(1)));
                        }
                        else
                        {
                            ChallengeTowerListView newTowerView =
                                (ChallengeTowerListView)ContentsViewBase.GetView(ViewNo.ChallengeTowerListView);
                            newTowerView.OpenView();
                            PopupBase.CloseAllPopup();
                        }
                    }
                    else
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("!", "ComingSoon");
                    }
                    break;
                case ContentsType.FriendsSearchView:
                    FriendsListViewer friendView = (FriendsListViewer)ContentsViewBase.GetView(ViewNo.FriendsListView);
                    friendView.OpenView();
                    PopupBase.CloseAllPopup();
                    break;
                case ContentsType.ItemWeaponInvView:
                    ItemWeaponInvView weaponView =
                        (ItemWeaponInvView)ContentsViewBase.GetView(ViewNo.WeaponInventory);
                    weaponView.OpenView();
                    PopupBase.CloseAllPopup();
                    break;
                case ContentsType.WorldMapRuinsView:
                    // Ruins and Advent share EventDungeonModeView. They differ only in the flag,
                    // the rank fields and which dungeon list is opened.
                    if(GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Ruins)
                    {
                        if(GSingleton<StorageUser>.instance.rank < GSingleton<StorageUser>.instance.unlockRuinsRank)
                        {
						    GlobalSystemPopup.OpenPopup();
						    GlobalSystemPopup.SetPopup(
                                "!", Util.Localize.GetLocalizeText("LockContents", TableInitData.GetOpenRuinsRank(1)));
                        }
                        else
                        {
                            EventDungeonModeView storyView = (EventDungeonModeView)ContentsViewBase.GetView(ViewNo.EventDungeonModeView);
				            storyView.OpenRuinsDungeonList();
                            PopupBase.CloseAllPopup();
                        }
                    }
                    else
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("!", "ComingSoon");
                    }
                    break;
                case ContentsType.WorldMapAdventView:
                    if(GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Advent)
                    {
                        if(GSingleton<StorageUser>.instance.rank < GSingleton<StorageUser>.instance.unlockAdventRank)
                        {
						    GlobalSystemPopup.OpenPopup();
						    GlobalSystemPopup.SetPopup(
                                "!", Util.Localize.GetLocalizeText("LockContents", TableInitData.GetOpenAdventRank(1)));
                        }
                        else
                        {
                            EventDungeonModeView storyView = (EventDungeonModeView)ContentsViewBase.GetView(ViewNo.EventDungeonModeView);
				            storyView.OpenAdventDungeonList();
                            PopupBase.CloseAllPopup();
                        }
                    }
                    else
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("!", "ComingSoon");
                    }
                    break;
                case ContentsType.WorldMapHardView:
                    if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Hard_mode)
                    {
                        // Hard mode is gated on clearing the normal dungeons rather than on rank.
                        if(false == GSingleton<StorageUser>.instance.IsClearNormalDungeon())
                        {
						    GlobalSystemPopup.OpenPopup();
						    GlobalSystemPopup.SetPopup("!", "NotClearHardMode");
                        }
                        else
                        {
                            StoryModeSelectPopup hardPopup = 
                                (StoryModeSelectPopup)PopupBase.GetPopup(PopupUINo.StoryModeSelectPopup);
                            hardPopup.OpenPopup(false);
                            hardPopup.OpenHardWorld();
                        }
                    }
                    else
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("!", "ComingSoon");
                    }
                    break;
                case ContentsType.WorldMapHellView:
                    if (GSingleton<StorageUser>.instance.contentsOnOff._isOpen_Hell_mode)
                    {
                        // Hell mode is gated on clearing the hard dungeons.
                        if(false == GSingleton<StorageUser>.instance.IsClearHardDungeon())
                        {
						    GlobalSystemPopup.OpenPopup();
						    GlobalSystemPopup.SetPopup("!", "NotClearHellMode");
                        }
                        else
                        {
                            StoryModeSelectPopup hellPopup = 
                                (StoryModeSelectPopup)PopupBase.GetPopup(PopupUINo.StoryModeSelectPopup);
                            hellPopup.OpenPopup(false);
                            hellPopup.OpenHellWorld();
                        }
                    }
                    else
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("!", "ComingSoon");
                    }
                    break;
                case ContentsType.DungeonClearView:
                    // index defaults to 0, so a DungeonClearView link without a positive index
                    // returns with no popup. For index 3, normalDungeonList[3] is checked and
                    // dungeon 3 is opened.
                    if (0 >= index)
                        return;

                    // A locked dungeon shows a caution message and stops before the story popup
                    // opens.
                    if (GSingleton<StorageUser>.instance.normalDungeonList[index].state == DungeonState.Lock)
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("Title_Caution", "kDungeonOver");
                        return;
                    }

                    // Dungeon links reuse the story popup: OpenPopup(false), then OpenDungeon with
                    // the same index that was checked above.
                    StoryModeSelectPopup dungeonPopup =
                        (StoryModeSelectPopup)PopupBase.GetPopup(PopupUINo.StoryModeSelectPopup);
                    dungeonPopup.OpenPopup(false);
                    dungeonPopup.OpenDungeon(index);
                    break;
            } 
        }

        /// <summary>
        /// This is the confirmation handler for the not-a-guild-member prompt. Unlike the GoLink
        /// paths, it opens the view without closing popups.
        /// </summary>
        private void OpenGuildMain()
        {
            GuildMainView view = ContentsViewBase.GetView<GuildMainView>(ViewNo.GuildMain);
            view.OpenView();
        }
    }
}
