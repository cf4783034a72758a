/*
 * Shows one claimable reward per play-time table row and keeps each row's state in step with how
 * long the user has played. OnInitialize runs once: it reads the table, binds each row to a button
 * taken from consecutive part ids, and draws the row's fixed visuals. OpenPopup then calls Refresh
 * and starts PlayTimeCheck, which calls Refresh every second until ClosePopup stops it. Play time
 * is the stored seconds in StorageUser plus its running stopwatch. A click goes to GetReward,
 * which checks the row locally and sends a claim request. ResponseGetReward then marks the row
 * claimed, applies the rewards and server balances, and may play a direction popup that reopens
 * this one.
 */
namespace Creatures
{
    public class PlayTimeRewardPopup : PopupBase
    {
        /// <summary>
        /// Part ids on this popup. The reward buttons must stay consecutive because OnInitialize
        /// reaches them as i + RewardButton01, so row 0 is id 10 and row 3 is id 13.
        /// </summary>
        enum Parts
        {
            PlayTime = 1,

            RewardButton01 = 10,
            RewardButton02 = 11,
            RewardButton03 = 12,
            RewardButton04 = 13,
            RewardButton05 = 14,
            RewardButton06 = 15
        }

        /// <summary>
        /// Indices used to pick a button's children out of UI.GetUIChildList results.
        /// </summary>
        enum ChildParts
        {
            Value = 0,
            ShopIcon = 1,
            Icon = 2,
            Portrait = 3,
            Time = 4,
            CheckIcon = 5,
            BackGround = 6
        }

        private UILabel _playTime = null;

        public UnityEngine.AudioClip _basicClickSound;
        public UnityEngine.AudioClip _getClickSound;

        private UnityEngine.AudioSource _audioSource;

        /// <summary>
        /// Table no values in the sheet's enumeration order. Position i here is row i in every list
        /// below, and those lists are filled in lockstep so they stay parallel.
        /// </summary>
        System.Collections.Generic.List<int> _tableIndexList = new System.Collections.Generic.List<int>();

        System.Collections.Generic.List<UIButton> _getRewardButtonList = new System.Collections.Generic.List<UIButton>();
        System.Collections.Generic.List<UILabel> _valueList = new System.Collections.Generic.List<UILabel>();
        System.Collections.Generic.List<UISprite> _shopIconList = new System.Collections.Generic.List<UISprite>();
        System.Collections.Generic.List<UISprite> _iconList = new System.Collections.Generic.List<UISprite>();
        System.Collections.Generic.List<UnityEngine.GameObject> _portraitList = new System.Collections.Generic.List<UnityEngine.GameObject>();
        System.Collections.Generic.List<UILabel> _timeList = new System.Collections.Generic.List<UILabel>();
        System.Collections.Generic.List<UnityEngine.GameObject> _checkIconList = new System.Collections.Generic.List<UnityEngine.GameObject>();
        System.Collections.Generic.List<UISprite> _backgroundList = new System.Collections.Generic.List<UISprite>();

        /// <summary>
        /// Taken from the first two buttons' backgrounds as laid out in the prefab, before
        /// OnInitialize overwrites them, so the table needs at least two rows.
        /// </summary>
        string _normalSpriteName = string.Empty;
        string _disabledSpriteName = string.Empty;

        /// <summary>
        /// Table no of the last claim sent; ResponseGetReward marks it claimed, and -1 means no
        /// claim has been sent.
        /// </summary>
        int _lastGetRewardIndex = -1;

        /// <summary>
        /// One cached wait reused by every PlayTimeCheck iteration.
        /// </summary>
        private UnityEngine.WaitForSeconds wfs = new UnityEngine.WaitForSeconds(1.0f);

        public override void OnInitialize()
        {
            // Source for both click sounds played in GetReward.
            _audioSource = transform.GetComponent<UnityEngine.AudioSource>();

            _playTime = GetPart<UILabel>(Parts.PlayTime);

            var tableList = TablePlayTimeReward.GetSheet();
            foreach (TablePlayTimeRewardData table in tableList.Values)
            {
                _tableIndexList.Add(table.no);
            }

            for (int i = 0; i < _tableIndexList.Count; ++i)
            {
                UIButton getRewardButton = GetPart<UIButton>(i + (int)Parts.RewardButton01);
                // NGUI resolves GetReward by name; binding parameter 0 to this row's table no
                // makes the click call GetReward(no).
                EventDelegate onClick = new EventDelegate(this, "GetReward");
                onClick.parameters[0].value = _tableIndexList[i];
                EventDelegate.Add(getRewardButton.onClick, onClick);

                _getRewardButtonList.Add(getRewardButton);

                // Each child is looked up afresh from the button and appended, keeping all lists
                // aligned with _tableIndexList.
                UILabel value = UI.GetUIChildList<UILabel>(getRewardButton.gameObject)[(int)ChildParts.Value];
                _valueList.Add(value);

                UISprite shopIcon = UI.GetUIChildList<UISprite>(getRewardButton.gameObject)[(int)ChildParts.ShopIcon];
                _shopIconList.Add(shopIcon);

                UISprite icon = UI.GetUIChildList<UISprite>(getRewardButton.gameObject)[(int)ChildParts.Icon];
                _iconList.Add(icon);

                UnityEngine.GameObject portrait = UI.GetUIChildList<UnityEngine.GameObject>(getRewardButton.gameObject)[(int)ChildParts.Portrait];
                _portraitList.Add(portrait);

                UILabel time = UI.GetUIChildList<UILabel>(getRewardButton.gameObject)[(int)ChildParts.Time];
                _timeList.Add(time);

                UnityEngine.GameObject checkIcon = UI.GetUIChildList<UnityEngine.GameObject>(getRewardButton.gameObject)[(int)ChildParts.CheckIcon];
                _checkIconList.Add(checkIcon);

                UISprite background = UI.GetUIChildList<UISprite>(getRewardButton.gameObject)[(int)ChildParts.BackGround];
                _backgroundList.Add(background);
            }

            UISprite checkSprite = null;
            for (int i = 0; i < _checkIconList.Count; ++i)
            {
                checkSprite = _checkIconList[i].GetComponent<UISprite>();
                Util.ATLAS.ChangeImageTextAtlas(checkSprite, "ui_dungeon_image_font_01", "img_item_check");
            }

            // Must run before the loop below sets every background to the disabled sprite, or both
            // names would read the same.
            _normalSpriteName = _backgroundList[0].spriteName;
            _disabledSpriteName = _backgroundList[1].spriteName;

            for (int i = 0; i < _tableIndexList.Count; ++i)
            {
                _valueList[i].text = Util.Text.StringFormat("x", TablePlayTimeReward.GetPlayTimeRewardAmount(_tableIndexList[i]).ToString());
                // The reward type picks one of three visuals and hides the other two. Creature and
                // creature item rewards get a portrait prefab under the portrait slot, with its
                // button disabled so it only displays. Tickets use the icon sprite, and every
                // other type uses the shop icon.
                if (TablePlayTimeReward.GetPlayTimeRewardType(_tableIndexList[i]) == ItemType.Creature)
                {
                    _portraitList[i].SetActive(true);
                    IconPortrait portrait = ResourceLoader.CreatePrefab("UI", "Portrait", _portraitList[i].transform).GetComponent<IconPortrait>();
                    portrait.SetPortraitFromTableIndex(TablePlayTimeReward.GetPlayTimeRewardNo(_tableIndexList[i]), -1);
                    portrait.GetComponent<UIButton>().isEnabled = false;

                    _iconList[i].gameObject.SetActive(false);
                    _shopIconList[i].gameObject.SetActive(false);
                    continue;
                }
                else if (TablePlayTimeReward.GetPlayTimeRewardType(_tableIndexList[i]) == ItemType.CreatureItem)
                {
                    _portraitList[i].SetActive(true);
                    ItemPortrait portrait = ResourceLoader.CreatePrefab("UI", "ItemPortrait", _portraitList[i].transform).GetComponent<ItemPortrait>();
                    portrait.SetPortraitFromTableIndex(TablePlayTimeReward.GetPlayTimeRewardNo(_tableIndexList[i]), -1, 0, 0, 0, 0);
                    portrait.GetComponent<UIButton>().isEnabled = false;

                    _iconList[i].gameObject.SetActive(false);
                    _shopIconList[i].gameObject.SetActive(false);
                    continue;
                }
                else if (TablePlayTimeReward.GetPlayTimeRewardType(_tableIndexList[i]) == ItemType.GachaTicket ||
                    TablePlayTimeReward.GetPlayTimeRewardType(_tableIndexList[i]) == ItemType.ItemGachaTicket)
                {
                    _iconList[i].gameObject.SetActive(true);
                    _iconList[i].spriteName = TablePlayTimeReward.GetRewardImage(_tableIndexList[i]);
                    _portraitList[i].SetActive(false);
                    _shopIconList[i].gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    _shopIconList[i].gameObject.SetActive(true);
                    _shopIconList[i].spriteName = TablePlayTimeReward.GetRewardImage(_tableIndexList[i]);
                    _iconList[i].gameObject.SetActive(false);
                    _portraitList[i].SetActive(false);
                    continue;
                }
            }

            for (int i = 0; i < _tableIndexList.Count; ++i)
            {
                // Need time is in seconds, the same unit Refresh compares against, and is shown in
                // minutes: 1800 shows 30.
                _timeList[i].text = Util.Localize.GetLocalizeText("Min", TablePlayTimeReward.GetNeedPlayTime(_tableIndexList[i]) / 60);
                _checkIconList[i].SetActive(false);
                // Every row starts disabled and unchecked; Refresh sets the real state on each
                // open.
                _backgroundList[i].spriteName = _disabledSpriteName;
            }
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);

            Refresh();
            // Started by name so the string StopCoroutine in ClosePopup can stop it.
            StartCoroutine("PlayTimeCheck");
        }

        public override void ClosePopup()
        {
            base.ClosePopup();

            // The main view's special box is refreshed only when GetView returns one.
            MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
            if (mainUIView != null)
            {
                mainUIView.RefreshSpecialBox();
            }

            StopCoroutine("PlayTimeCheck");
        }

        private void Refresh()
        {
            // Stored seconds plus the stopwatch's whole elapsed seconds: 1200 stored and 75.9
            // elapsed give 1275, shown as 21 minutes.
            int playTime = GSingleton<StorageUser>.instance.playTime + (int)GSingleton<StorageUser>.instance.getNowPlayTime.Elapsed.TotalSeconds;
            _playTime.text = Util.Localize.GetLocalizeText("Min", playTime / 60);

            for (int i = 0; i < _tableIndexList.Count; ++i)
            {
                // Claimed rows get the check, the normal background and no press-scale effect.
                // Unclaimed rows are normal once playTime reaches the row's need time and disabled
                // before that, so claimed and claimable rows share a background and only the check
                // tells them apart.
                if (GSingleton<StorageUser>.instance.playTimeGetRewards.Contains(_tableIndexList[i]))
                {
                    _checkIconList[i].SetActive(true);
                    _backgroundList[i].spriteName = _normalSpriteName;
                    _getRewardButtonList[i].GetComponent<UIButtonScale>().enabled = false;
                    continue;
                }


                _checkIconList[i].SetActive(false);
                if (playTime >= TablePlayTimeReward.GetNeedPlayTime(_tableIndexList[i]))
                {
                    _backgroundList[i].spriteName = _normalSpriteName;
                }
                else
                {
                    _backgroundList[i].spriteName = _disabledSpriteName;
                }
            }
        }

        private System.Collections.IEnumerator PlayTimeCheck()
        {
            while (true)
            {
                Refresh();

                yield return wfs;
            }
        }

        private void GetReward(int tableIndex)
        {
            // Already claimed rows ignore clicks without feedback.
            if (GSingleton<StorageUser>.instance.playTimeGetRewards.Contains(tableIndex))
                return;

            int playTime = GSingleton<StorageUser>.instance.playTime + (int)GSingleton<StorageUser>.instance.getNowPlayTime.Elapsed.TotalSeconds;
            // Too little play time: a plain click sound and a caution popup, and no request is
            // sent.
            if (playTime < TablePlayTimeReward.GetNeedPlayTime(tableIndex))
            {
                Util.SOUND.PlaySound(_audioSource, _basicClickSound, true);
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughPlayTime", false);
                return;
            }

            Util.SOUND.PlaySound(_audioSource, _getClickSound, true);

            // Kept here because ResponseGetReward takes the claimed row from this field, not from
            // the response.
            _lastGetRewardIndex = tableIndex;

            creatures.Request msg = new creatures.Request();
            msg.receive_reward_index = tableIndex;
            SendGameServer(creatures.C2S_Command.RECEIVE_PLAY_TIME_REWARD, msg, ResponseGetReward);
        }

        private void ResponseGetReward(creatures.Response msg)
        {
            if (_lastGetRewardIndex != -1)
            {
                // Marked claimed before Refresh so the row shows its check right away.
                GSingleton<StorageUser>.instance.playTimeGetRewards.Add(_lastGetRewardIndex);
            }

            Refresh();

            // Creature and creature item rewards each open the direction popup with a one-item
            // list and ReOpenPopup as its close callback, so this popup opens again afterwards.
            // One with a null payload is logged and skipped, which also skips AddReward.
            for (int i = 0; i < msg.rewards.Count; ++i)
            {
                if (msg.rewards[i].type == (int)ItemType.Creature)
                {
                    if (msg.rewards[i].creature == null)
                    {
                        UnityEngine.Debug.LogError("PushEventRewardSimpleInof.cs > Reward creature is null.");
                        continue;
                    }

                    var rewardList = new System.Collections.Generic.List<creatures.Response.Reward>();
                    rewardList.Add(msg.rewards[i]);

                    GachaTicketDirectionPopup popup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
                    popup.OpenDirection(rewardList);
                    popup.SetCloseAfterFunc(ReOpenPopup);
                }
                else if (msg.rewards[i].type == (int)ItemType.CreatureItem)
                {
                    if (msg.rewards[i].item == null)
                    {
                        UnityEngine.Debug.LogError("PushEventRewardSimpleInof.cs > Reward item is null.");
                        continue;
                    }

                    var rewardList = new System.Collections.Generic.List<creatures.Response.Reward>();
                    rewardList.Add(msg.rewards[i]);

                    GachaTicketDirectionPopup popup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
                    popup.OpenDirection(rewardList);
                    popup.SetCloseAfterFunc(ReOpenPopup);
                }

                // Every reward that gets here is added to the local store, including those shown
                // in the direction popup.
                GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
            }

            // Balances are overwritten with the server's totals rather than incremented.
            GSingleton<StorageUser>.instance.gold = msg.server_gold;
            GSingleton<StorageUser>.instance.gem = msg.server_gem;
            GSingleton<StorageUser>.instance.creaturePoint = msg.server_cp;
            GSingleton<StorageUser>.instance.actionPoint = msg.server_ap;
            GSingleton<StorageUser>.instance.battlePoint = msg.server_bp;
            GSingleton<StorageUser>.instance.sweep_ticket = msg.server_sweep_ticket;
            GSingleton<StorageUser>.instance.guildPoint = msg.server_guild_point;
            GSingleton<StorageUser>.instance.token = msg.server_token;
            GSingleton<StorageUser>.instance.guildRaidPoint = msg.server_raid_point;
            GSingleton<StorageUser>.instance.crystal = msg.server_crystal;
            GSingleton<StorageUser>.instance.adventPoint = msg.server_advent_point;

            ContentsViewBase._topUserInfo.RefreshData();

            InstancePopup.OpenAndSetPopup("Cont_GetReward", true);

            // Explicit cast: throws InvalidCastException unless the current view is a MainUIView.
            MainUIView mainUIView = (MainUIView)ContentsViewBase.currentView;
            mainUIView.RefreshNewIcon();
        }

        private void ReOpenPopup()
        {
            // Reopening reruns Refresh and starts PlayTimeCheck again.
            OpenPopup(false);
        }

        private void ResponseGetPlayTime(creatures.Response msg)
        {
            // Server play time replaces the stored value and the stopwatch restarts from zero, so
            // stored plus elapsed in Refresh stays the true total.
            GSingleton<StorageUser>.instance.playTime = msg.play_time;

            GSingleton<StorageUser>.instance.getNowPlayTime.Reset();
            GSingleton<StorageUser>.instance.getNowPlayTime.Start();

            OpenPopup(false);
        }
    }
}
