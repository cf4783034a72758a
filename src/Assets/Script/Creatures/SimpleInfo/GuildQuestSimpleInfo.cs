/*
 * Fills one guild quest row from a GuildQuestData record and its TableGuildQuest entry.
 * OnInitialize caches the child widgets once. OnSetSimpleInfo then picks how the reward is shown
 * from the table's reward type and draws the progress bar and counter, with a separate text path
 * for gold-donation quests. Last, it switches the row to a completed state when the value is -1.
 * SetRewardButtonFunc installs the reward click handlers, and the info button opens linked content
 * of the type stored by the most recent OnSetSimpleInfo call.
 */
using UnityEngine;

namespace Creatures {
        public class GuildQuestSimpleInfo : SimpleInfoBase {
                /// <summary>
                /// Parts values select widgets through GetPart. Background through DonationGold
                /// number 0 to 8, and Info is pinned to 10, so 9 is never used here.
                /// </summary>
                private enum Parts {
                        Background,
                        Title,
                        Contetns,
                        RewardButton,
                        Prograss,
                        CompleteLabel,
                        Portrait,
                        Contribution,

                        DonationGold,
                        Info = 10
                }

                private UILabel _title;
                private UILabel _contents;

                private UIButton _rewardButton;
                private UILabel _rewardLabel;
                private UILabel _rewardCount;
                private UISprite _rewardIcon;

                private GameObject _progress;
                private UISprite _progressBar;
                private UILabel _progressCount;

                private UILabel _completeLabel;

                private GameObject _portraitPos;
                private UILabel _contribution;

                private GameObject _donationGoldParent;
                private UILabel _donationGoldLabel;
                private UISprite _donationGoldIcon;
                private UILabel _donationGoldValue;

                private UIButton _infoButton;
                private ContentsType _infoType;

                private ItemType _rewardItemType;

                private int _progressSizeX;

                /// <summary>
                /// The as cast yields null when _current holds some other SimpleInfoBase subclass.
                /// </summary>
                public static GuildQuestSimpleInfo current {
                        get {
                                return _current as GuildQuestSimpleInfo;
                        }
                }

                protected override void OnInitialize ()
                {
                        _title = GetPart<UILabel>(Parts.Title);
                        _contents = GetPart<UILabel>(Parts.Contetns);

                        _rewardButton = GetPart<UIButton>(Parts.RewardButton);
                        // The list indices depend on the child order inside the reward button's
                        // prefab, so reordering that hierarchy breaks these lookups.
                        _rewardLabel = UI.GetUIChildList<UILabel>(_rewardButton.gameObject)[0];
                        _rewardCount = UI.GetUIChildList<UILabel>(_rewardButton.gameObject)[1];
                        _rewardIcon = UI.GetUIChildList<UISprite>(_rewardButton.gameObject)[2];

                        _progress = GetPart<GameObject>(Parts.Prograss);
                        _progressBar = UI.GetUIChildList<UISprite>(_progress)[1];
                        _progressCount = UI.GetUIChildList<UILabel>(_progress)[2];
                        // The full bar width is captured before anything resizes it. Every later
                        // fill width is a fraction of this value, and a completed quest resets the
                        // bar to exactly this width.
                        _progressSizeX = _progressBar.width;

                        _completeLabel = GetPart<UILabel>(Parts.CompleteLabel);

                        _portraitPos = GetPart<GameObject>(Parts.Portrait);
                        _contribution = GetPart<UILabel>(Parts.Contribution);

                        _donationGoldLabel = GetPart<UILabel>(Parts.DonationGold);
                        _donationGoldParent = GetPart<GameObject>(Parts.DonationGold);
                        _donationGoldIcon = UI.GetUIChildList<UISprite>(_donationGoldParent)[0];
                        _donationGoldValue = UI.GetUIChildList<UILabel>(_donationGoldParent)[1];

                        _infoButton = GetPart<UIButton>(Parts.Info);
                        // The info click handler is registered once, at initialization, and never
                        // cleared.
                        EventDelegate.Add(_infoButton.onClick, OnContentsView);
                }

                public void SetRewardButtonFunc (EventDelegate del)
                {
                        // Clearing first drops earlier handlers, including a delegate from a
                        // previous call, so repeated calls replace handlers instead of stacking
                        // them. SetCurrent is added ahead of del, so it runs before the caller's
                        // handler.
                        _rewardButton.onClick.Clear();

                        EventDelegate.Add(_rewardButton.onClick, SetCurrent);
                        EventDelegate.Add(_rewardButton.onClick, del);
                }

                protected override void OnSetSimpleInfo (DataStructBase pure)
                {
                        // The caller must pass a GuildQuestData. Any other type makes data null,
                        // and the next line then throws.
                        var data = pure as GuildQuestData;
                        var tableData = TableGuildQuest.GetData(data.tableNo);

                        _title.text = tableData.name;
                        _contents.text = tableData.description;

                        _rewardButton.gameObject.SetActive(true);
                        _portraitPos.SetActive(true);
                        _rewardItemType = tableData.guildRewardType;

                        // The portrait slot is emptied before a new portrait prefab is created
                        // under it, so a reused row shows only the current reward.
                        UI.RemoveAllChildObject(_portraitPos);

                        if (_rewardItemType == ItemType.Creature) {
                                _completeLabel.gameObject.SetActive(false);
                                var creaturePotrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", _portraitPos.transform).GetComponent<IconPortrait>();
                                // For creature and creature-item rewards, rewardAmount is passed
                                // as a table index to the portrait, not used as a count.
                                creaturePotrait.SetPortraitFromTableIndex(tableData.rewardAmount);
                                creaturePotrait.gameObject.SetActive(true);

                        } else if (_rewardItemType == ItemType.CreatureItem) {
                                _completeLabel.gameObject.SetActive(false);
                                var itemPotrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _portraitPos.transform).GetComponent<ItemPortrait>();
                                itemPotrait.SetPortraitFromTableIndex(tableData.rewardAmount);
                                itemPotrait.gameObject.SetActive(true);

                        } else {
                                // Other reward types show rewardAmount as a count after "x". Gacha
                                // tickets take their icon from the shop product image for
                                // rewardNo, and all other types use a per-type sprite.
                                _rewardCount.text = Util.Text.StringFormat("x", tableData.rewardAmount.ToString());
                                if (_rewardItemType == ItemType.GachaTicket || _rewardItemType == ItemType.ItemGachaTicket) {
                                        _rewardIcon.spriteName = TableShop.GetProductImage(tableData.rewardNo);
                                } else {
                                        _rewardIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(_rewardItemType);
                                }
                                _completeLabel.gameObject.SetActive(false);

                        }

                        if (tableData.questFunction == GuildQuestFunction.DonateGold) {
                            _donationGoldLabel.text = Localization.Get("RemainDonationGold");
                            _donationGoldIcon.gameObject.SetActive(true);
                            _donationGoldValue.gameObject.SetActive(true);
                            _donationGoldParent.SetActive(true);
                            _donationGoldValue.text = UI.AddThousandComma(data.value);
                            // A donation target is met once the donated value reaches
                            // functionValue. The counter then reads 1/1, the bar fills, and the
                            // remaining-gold amount is hidden.
                            if (tableData.functionValue <= data.value) {
                                _progressCount.text = "1/1";
                                _progressBar.gameObject.SetActive(true);
                                _progressBar.width = _progressSizeX;
                                _donationGoldLabel.text = Localization.Get("NotRemainDonationGold");
                                _donationGoldIcon.gameObject.SetActive(false);
                                _donationGoldValue.gameObject.SetActive(false);
                            } else {
                                _progressCount.text = "0/1";
                                _progressBar.gameObject.SetActive(true);
                                // Float division keeps the fraction. For example, value 30 of 120
                                // gives 25, so with a full width of 200 the bar becomes (int)(200
                                // × 0.25) = 50. The int cast truncates.
                                float percentage = (float)data.value / (float)tableData.functionValue * 100f;
                                if (percentage >= 100f) {
                                    _progressBar.width = _progressSizeX;
                                } else {
                                    _progressBar.width = (int)(_progressSizeX * (percentage /100f));
                                }
                                // A value of zero or less hides the fill entirely instead of
                                // drawing it at its computed width.
                                if (data.value <= 0) {
                                    _progressBar.gameObject.SetActive(false);
                                }
                                // This overwrites the donated total set above with the amount
                                // still needed. For example, 120 − 30 shows 90, with thousand
                                // separators.
                                _donationGoldValue.text = UI.AddThousandComma(tableData.functionValue - data.value);
                            }
                        } else {
                            _donationGoldParent.SetActive(false);
                            _progressBar.gameObject.SetActive(true);
                            // Non-donation quests use the same fill math, but the counter shows
                            // the raw value over the target, for example "30/120".
                            float percentage1 = (float)data.value / (float)tableData.functionValue * 100f;
                            if (percentage1 >= 100f) {
                                _progressBar.width = _progressSizeX;
                            } else {
                                _progressBar.width = (int)(_progressSizeX * (percentage1 /100f));
                            }
                            if (data.value <= 0) {
                                _progressBar.gameObject.SetActive(false);
                            }
                            _progressCount.text = Util.Text.StringFormat(data.value.ToString(), "/", tableData.functionValue.ToString());
                        }

                        // -1 marks a finished quest. This block runs after the progress code and
                        // overwrites its results. It hides the reward button and portrait, shows
                        // the complete label, and forces a full bar even though a value at or
                        // below zero hid the bar earlier.
                        if (data.value == -1) {
                                _rewardButton.gameObject.SetActive(false);
                                _portraitPos.SetActive(false);
                                _completeLabel.gameObject.SetActive(true);
                                if (tableData.questFunction == GuildQuestFunction.DonateGold) {
                                    _progressCount.text = "1/1";
                                    _donationGoldLabel.text = Localization.Get("NotRemainDonationGold");
                                    _donationGoldIcon.gameObject.SetActive(false);
                                    _donationGoldValue.gameObject.SetActive(false);
                                } else {
                                    _progressCount.text = Util.Text.StringFormat(tableData.functionValue.ToString(), "/", tableData.functionValue.ToString());
                                }
                                _progressBar.gameObject.SetActive(true);
                                _progressBar.width = _progressSizeX;
                        } else {
                                // The reward button is enabled only once the value reaches
                                // functionValue. For example, 119 of 120 keeps it disabled.
                                if (tableData.functionValue > data.value) {
                                        _rewardButton.isEnabled = false;

                                } else {
                                        _rewardButton.isEnabled = true;
                                }
                        }

                        // The guild contribution shown is the table's guildExpValue, with thousand
                        // separators and an "x" prefix.
                        _contribution.text = Util.Text.StringFormat("x", UI.AddThousandComma(tableData.guildExpValue));

                        _infoType = data.contentsViewType;
                        // The info button is shown only when the record carries a contents type to
                        // link to.
                        if (_infoType == ContentsType.None) {
                                _infoButton.gameObject.SetActive(false);
                        } else {
                                _infoButton.gameObject.SetActive(true);
                        }
                }

                private void OnContentsView ()
                {
                        // This guard matches the visibility rule above, so a click never sends
                        // ContentsType.None to QuestLinkController.
                        if (_infoType == ContentsType.None) {
                                return;
                        }
                        MonoSingleton<QuestLinkController>.instance.GoLink(_infoType);
                }
        }
}
