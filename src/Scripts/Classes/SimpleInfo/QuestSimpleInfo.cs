/*
 * Fills a quest panel from a QuestData entry and its daily-quest table row: title, description,
 * reward visual, progress bar, and reward and info buttons. OnInitialize caches the child widgets
 * once and wires the info button. OnSetSimpleInfo then repaints them on each call, and
 * SetRewardButtonFunc swaps the reward button's handlers. A value of -1 marks a finished quest;
 * the info button links using the contents type stored by the last set call.
 */
using UnityEngine;

namespace Creatures
{
	public class QuestSimpleInfo : SimpleInfoBase
	{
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
		private UIButton _infoButton;
		private ContentsType _infoType;
		private ItemType _rewardItemType;
		private int _progressSizeX;

		/// <summary>
		/// Casts the shared base instance, so it yields null when that instance is another
		/// SimpleInfoBase subtype.
		/// </summary>
		public static QuestSimpleInfo current { get { return ( SimpleInfoBase._current as QuestSimpleInfo); } }

		protected override void OnInitialize()
		{
			_title = GetPart<UILabel>(Parts.Title);
			_contents = GetPart<UILabel>(Parts.Contetns);
			_rewardButton = GetPart<UIButton>(Parts.RewardButton);
			// Reward children are taken by index in the returned lists, so reordering the button's
			// children changes which widget each field gets.
			_rewardLabel = UI.GetUIChildList<UILabel>(_rewardButton.gameObject)[0];
			_rewardCount = UI.GetUIChildList<UILabel>(_rewardButton.gameObject)[1];
			_rewardIcon = UI.GetUIChildList<UISprite>(_rewardButton.gameObject)[2];
			_progress = GetPart<GameObject>(Parts.Prograss);
			_progressBar = UI.GetUIChildList<UISprite>(_progress)[1];
			_progressCount = UI.GetUIChildList<UILabel>(_progress)[2];
            // Full bar width is captured once, before any update shrinks it, so every later fill
            // scales from the same maximum.
            _progressSizeX = _progressBar.width;
			_completeLabel = GetPart<UILabel>(Parts.CompleteLabel);
			_portraitPos = GetPart<GameObject>(Parts.Portrait);
			_infoButton = GetPart<UIButton>(Parts.Info);

			EventDelegate.Add(_infoButton.onClick, new EventDelegate.Callback(OnContentsView));
		}

		public void SetRewardButtonFunc(EventDelegate del)
		{
			// Clearing first keeps repeated calls from stacking handlers; SetCurrent is added
			// before del so it runs first on click.
			_rewardButton.onClick.Clear();
			EventDelegate.Add(_rewardButton.onClick, new EventDelegate.Callback(SetCurrent));
			EventDelegate.Add(_rewardButton.onClick, del);
		}

		protected override void OnSetSimpleInfo(DataStructBase pure)
		{
			QuestData info = pure as QuestData;

			TableDailyQuestData dailyQuestData = TableDailyQuest.GetData(info.tableNo);
			_title.text = dailyQuestData.name;
			_contents.text = dailyQuestData.description;

			_rewardButton.gameObject.SetActive(true);
			_portraitPos.SetActive(true);

			_rewardItemType = dailyQuestData.rewardType;
			// Removing the previous portrait keeps a reused panel from piling up prefabs when the
			// reward changes.
			UI.RemoveAllChildObject(_portraitPos);
			if (_rewardItemType == ItemType.Creature)
			{
				_completeLabel.gameObject.SetActive(false);

				IconPortrait portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", _portraitPos.transform).GetComponent<IconPortrait>();
				portrait.SetPortraitFromTableIndex(dailyQuestData.rewardNo, -1);
			}
			else if (_rewardItemType == ItemType.CreatureItem)
			{
				_completeLabel.gameObject.SetActive(false);

				ItemPortrait itemPortrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _portraitPos.transform).GetComponent<ItemPortrait>();
				itemPortrait.SetPortraitFromTableIndex(dailyQuestData.rewardNo, -1, 0, 0, 0, 0);
			}
			else if (_rewardItemType == ItemType.GachaTicket || _rewardItemType == ItemType.ItemGachaTicket)
			{
				_rewardIcon.spriteName = TableShop.GetProductImage(dailyQuestData.rewardNo);
				_completeLabel.gameObject.SetActive(false);
			}
			else
			{
				_rewardIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(_rewardItemType, -1);
				_completeLabel.gameObject.SetActive(false);
			}

			_rewardCount.text = Util.Text.StringFormat("x", dailyQuestData.rewardAmount.ToString());
			_progressBar.gameObject.SetActive(true);

			// Example: value 3 of functionValue 5 gives 60, so a 200-wide bar becomes 120; values
			// at or past the target clamp to full width.
			float progress = (float)info.value / (float)dailyQuestData.functionValue * 100.0f;

			if (progress >= 100.0f)
			{
				_progressBar.width = _progressSizeX;
			}
			else
			{
				_progressBar.width = (int)(_progressSizeX * (progress / 100.0f));
			}

			// Zero or negative progress hides the bar; the -1 case below shows it again at full
			// width.
			if (info.value <= 0) {
				_progressBar.gameObject.SetActive (false);
			}

			_progressCount.text = Util.Text.StringFormat(info.value.ToString(), "/", dailyQuestData.functionValue.ToString());
			
			// -1 overrides the earlier setup: reward and portrait hidden, complete label shown,
			// count reads target/target.
			if (info.value == -1)
			{
				_rewardButton.gameObject.SetActive(false);
				_portraitPos.SetActive(false);
				_completeLabel.gameObject.SetActive(true);
				_progressCount.text = Util.Text.StringFormat(dailyQuestData.functionValue.ToString(), "/", dailyQuestData.functionValue.ToString());
				_progressBar.gameObject.SetActive(true);				
				_progressBar.width = _progressSizeX;
			}
			else if (dailyQuestData.functionValue > info.value)
			{
				// The reward button stays disabled until value reaches functionValue.
				_rewardButton.isEnabled = false;
			}
			else
			{
				_rewardButton.isEnabled = true;
			}

			_infoType = info.contentsViewType;

			if (_infoType == ContentsType.None)
				_infoButton.gameObject.SetActive(false);
			else
				_infoButton.gameObject.SetActive(true);
		}

		private void OnContentsView()
		{
			// Same guard as the button visibility, in case the handler fires while the type is
			// None.
			if (_infoType == ContentsType.None)
			{
				return;
			}

			QuestLinkController.instance.GoLink(_infoType, 0);
		}

		private enum Parts
		{
			Background = 0,
			Title = 1,
			Contetns = 2,
			RewardButton = 3,
			Prograss = 4,
			CompleteLabel = 5,
			Portrait = 6,
			Info = 10,
		}
	}
}
