/*
 * Popup that shows VIP status: the player's grade, progress toward the next grade, a pageable list
 * of benefit texts for each grade, and one-time rewards tied to some grades. OnInitialize reads
 * the VIP table to build the reward slots, keyed by grade, and wires their info and claim buttons.
 * OpenPopup moves the page to the player's grade and asks the server for each reward's state.
 * Claiming sends the grade, adds the returned rewards to the stored user data, and then refreshes
 * the new-mark state in the main view.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Creatures
{
	public class VipBenefitPopup : PopupBase
	{
		/// <summary>
		/// Indexes for GetPart: PopupTitle 1 through SelectedVIPGrade 8, the buttons 11 and 12, and
		/// the reward slots 21 to 23, which OnInitialize reads in order.
		/// </summary>
		public enum Parts
		{
			PopupTitle = 1,
			ListParent,
			CurrentVIP,
			NextVIP,
			VIPProgress,
			NeedPointPerTargetPoint,
			NeedPointDescription,
			SelectedVIPGrade,
			
			PrevButton = 11,
			NextButton,
			
			RewardCreature01 = 21,
			RewardCreature02,
			RewardCreature03
		};
		
		/// <summary>
		/// Highest VIP grade, equal to the table row count minus one. Set in OnInitialize.
		/// </summary>
		private int _maxVipCount = -1;
		/// <summary>
		/// Grade whose benefits are listed. The prev and next buttons move it.
		/// </summary>
		private int _currentBenefitNo = 1;
		
		private List<GameObject> _rewardCreautreList = new List<GameObject>();
		
		private int _maxBenefitCount;
		
		/// <summary>
		/// Benefit labels keyed by child index. RefreshBenefitList writes benefit line i to key
		/// i+1.
		/// </summary>
		private Dictionary<int, UILabel> _benefitList;
		
		private UILabel _currentVipLabel;
		private UILabel _nextVipLabel;
		private UISprite _vipProgress;
		private UILabel _needPointPerTargetPoint;
		private UILabel _needPointDescription;
		private UILabel _selectedVIP;
		
		private UIButton _prevButton;
		private UIButton _nextButton;
		
		/// <summary>
		/// Full width of the progress sprite, captured once before any resizing, so the gauge is
		/// always scaled against it.
		/// </summary>
		private int _progressSizeX;
		
		/// <summary>
		/// Keyed by the VIP grade whose table row has a reward, not by slot position.
		/// </summary>
		private Dictionary<int, UIButton> _rewardButtonList = new Dictionary<int, UIButton>();
		private Dictionary<int, GameObject> _checkIconList = new Dictionary<int, GameObject>();
		
		/// <summary>
		/// Every gacha ticket reward received is added here, and the whole list is passed to the
		/// direction popup.
		/// </summary>
		private List<creatures.Response.Reward> _gachaDirectionList = new List<creatures.Response.Reward>();
		
		/// <summary>
		/// Grade key of the reward being claimed, or -1 when no claim is pending.
		/// </summary>
		private int _clickButtonNo = -1;
		
		/// <summary>
		/// Child indexes inside each reward slot.
		/// </summary>
		private enum RewardChildParts
		{
			Portrait = 0,
			InfoButton,
			RewardOn,
			CheckIcon,
			VipLabel
		}
		
		public override void OnInitialize()
		{
			_maxBenefitCount = TableVipBenefit.GetVipGradeBonusScriptList(1).Count; // 1은 아무거나 넣은 숫자임. 실제로는 의미없음
			_maxVipCount = TableVipBenefit.GetTableCount() - 1;
			
			GameObject vipListParent = GetPart<GameObject>(Parts.ListParent);
			_benefitList = UI.GetUIChildList<UILabel>(vipListParent);
			
			_prevButton = GetPart<UIButton>(Parts.PrevButton);
			EventDelegate.Add(_prevButton.onClick, RefreshPrevBenefit);
			
			_nextButton = GetPart<UIButton>(Parts.NextButton);
			EventDelegate.Add(_nextButton.onClick, RefreshNextBenefit);
			
			_currentVipLabel = GetPart<UILabel>(Parts.CurrentVIP);
			_nextVipLabel = GetPart<UILabel>(Parts.NextVIP);
			_needPointPerTargetPoint = GetPart<UILabel>(Parts.NeedPointPerTargetPoint);
			_needPointDescription = GetPart<UILabel>(Parts.NeedPointDescription);
			_vipProgress = GetPart<UISprite>(Parts.VIPProgress);
			_progressSizeX = _vipProgress.width;
			
			_selectedVIP = GetPart<UILabel>(Parts.SelectedVIPGrade);
			
			// Runs after _maxVipCount is set, because SetVIPView compares against it.
			SetVIPView(GSingleton<StorageUser>.instance.vipLevel);
			
			for(int i = 0; i < 3; ++i)
			{
				_rewardCreautreList.Add(GetPart<GameObject>((Parts.RewardCreature01+i)));
			}
			
			int currentSceneCount = 0;
			// Goes through grades 0 to _maxVipCount. A grade with a reward index of 0 or less has
			// no reward and uses no slot. Each grade with a reward takes the next of the three
			// slots in order.
			for(int i = 0; i < _maxVipCount + 1; ++i)
			{
				int vipRewardIndex = TableVipBenefit.GetVipAchieveRewardIndex(i);
				if(0 >= vipRewardIndex)
				{
					continue;
				}
				
				Dictionary<int, GameObject> rewardUIList = UI.GetUIChildList<GameObject>(_rewardCreautreList[currentSceneCount]);
				UI.RemoveAllChildObject(rewardUIList[(int)RewardChildParts.Portrait]);
				
				ItemType rewardItemType = TableVipBenefit.GetVipAchieveRewardType(i);
				
				// Bound by method name. Its two parameters become OpenInfoPopup's type and
				// tableNo.
				EventDelegate infoOpenFunction = new EventDelegate(this, "OpenInfoPopup");
				infoOpenFunction.parameters[0].value = rewardItemType;
				infoOpenFunction.parameters[1].value = vipRewardIndex;
				EventDelegate.Add(rewardUIList[(int)RewardChildParts.InfoButton].GetComponent<UIButton>().onClick, infoOpenFunction);
				
				if(rewardItemType == ItemType.Creature)
				{
					IconPortrait iconPortrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", rewardUIList[(int)RewardChildParts.Portrait].transform).GetComponent<IconPortrait>();
					iconPortrait.SetPortraitFromTableIndex(vipRewardIndex, -1);
					iconPortrait.SetSlotCallFunc(infoOpenFunction);
				}
				else if(rewardItemType == ItemType.CreatureItem)
				{
					ItemPortrait itemPortrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", rewardUIList[(int)RewardChildParts.Portrait].transform).GetComponent<ItemPortrait>();
					itemPortrait.SetPortraitFromTableIndex(vipRewardIndex, -1, 0, 0, 0, 0);
					itemPortrait.SetSlotCallFunc(infoOpenFunction);
				}
				
				_rewardButtonList.Add(i, rewardUIList[(int)RewardChildParts.RewardOn].GetComponent<UIButton>());
				
				EventDelegate rewardGotFunction = new EventDelegate(this, "GetRewardCreature");
				// The claim delegate receives i - 1, and GetRewardCreature adds 1 to get this key
				// back. Example: grade 3 sends 2 to the server, and the response then updates key
				// 3.
				rewardGotFunction.parameters[0].value = i - 1;
				EventDelegate.Add(_rewardButtonList[i].onClick, rewardGotFunction);
				
				_checkIconList.Add(i, rewardUIList[(int)RewardChildParts.CheckIcon]);
				
				rewardUIList[(int)RewardChildParts.VipLabel].GetComponent<UILabel>().text = Localization.Get("Vip" + i.ToString());
				// Both the claim button and the check icon start hidden. ResponseVipRewardCreature
				// shows the right one.
				_rewardButtonList[i].gameObject.SetActive(false);
				_checkIconList[i].SetActive(false);
				
				++currentSceneCount;
			}
			
			foreach(KeyValuePair<int, GameObject> iconElement in _checkIconList)
			{
				UISprite checkIconSprite = iconElement.Value.GetComponent<UISprite>();
				Util.ATLAS.ChangeImageTextAtlas(checkIconSprite, "ui_dungeon_image_font_01", "img_item_check");
			}
			
			RefreshBenefitList(_currentBenefitNo);
		}
		
		/// <summary>
		/// Shows the grade, points toward the next grade and a width gauge. At the top grade, the
		/// target is the top grade's own requirement. Example: 150 points toward 200 shows 150/200,
		/// 50 remaining and a bar at 75% of full width. Points above the target are shown capped at
		/// the target, and the description is emptied.
		/// </summary>
		private void SetVIPView(int vipLevel)
		{
			_currentVipLabel.text = string.Format("{0}", vipLevel);
			
			if(TableVipBenefit.GetTableCount() - 1 <= vipLevel)
			{
				_nextVipLabel.text = Localization.Get("Max");
			}
			else
			{
				_nextVipLabel.text = string.Format("VIP {0}", vipLevel + 1);
			}
			
			float requireValue = 0.0f;
			if(vipLevel < TableVipBenefit.GetTableCount() - 1)
			{
				requireValue = TableVipBenefit.GetVipRequirePoint(vipLevel + 1);
			}
			else
			{
				requireValue = TableVipBenefit.GetVipRequirePoint(TableVipBenefit.GetTableCount() - 1);
			}
			
			int currentPointValue = GSingleton<StorageUser>.instance.vipPoint;
			
			if(currentPointValue > requireValue)
			{
				currentPointValue = (int)requireValue;
			}
			
			_needPointPerTargetPoint.text = string.Format("{0}/{1}", currentPointValue, (int)requireValue);
			
			if(GSingleton<StorageUser>.instance.vipPoint > requireValue)
			{
				_needPointDescription.text = string.Empty;
			}
			else
			{
				_needPointDescription.text = Util.Text.StringFormat(
					new string[] {
						"[60ff60]",
						(requireValue - GSingleton<StorageUser>.instance.vipPoint).ToString(),
						" [ffffff]",
						Localization.Get("Cont_VipBenefit")
					});
			}
			
			_vipProgress.GetComponent<UISprite>().enabled = true;
			float progressGage = GSingleton<StorageUser>.instance.vipPoint / requireValue * 100.0f;
			if(progressGage >= 100.0f)
			{
				_vipProgress.width = _progressSizeX;
			}
			else
			{
				_vipProgress.width = (int)((float)_progressSizeX * (progressGage / 100.0f));
			}
			
			// With no points the sprite is disabled instead of being drawn at zero width.
			if(progressGage <= 0.0f)
			{
				_vipProgress.GetComponent<UISprite>().enabled = false;
			}
			
			_prevButton.gameObject.SetActive(true);
			_nextButton.gameObject.SetActive(true);
			
			// Prev is hidden at grade 0 or below, and next at _maxVipCount or above. The two are
			// never hidden together.
			if(vipLevel <= 0)
			{
				_prevButton.gameObject.SetActive(false);
			}
			else if(vipLevel >= _maxVipCount)
			{
				_nextButton.gameObject.SetActive(false);
			}
		}
		
		public override void OpenPopup(bool isIndependant)
		{
			base.OpenPopup(isIndependant);
			
			// Each open resets the benefit page to the player's grade.
			_currentBenefitNo = GSingleton<StorageUser>.instance.vipLevel;
			SetVIPView(_currentBenefitNo);
			RefreshBenefitList(_currentBenefitNo);
			
			creatures.Request msg = new creatures.Request();
			msg.serial = 1;
			
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_RECEIVED_VIP_CREATURE, msg, ResponseVipRewardCreature);
		}
		
		/// <summary>
		/// Entry i describes grade key i+1. -1 hides both the button and the check, 0 shows the
		/// check, and any other value shows the claim button. Only the -1 branch tests that the key
		/// exists. The other branches need a slot for that grade.
		/// </summary>
		private void ResponseVipRewardCreature(creatures.Response msg)
		{
			for(int i = 0; i < msg.vip_creature_receive.Count; ++i)
			{
				if(msg.vip_creature_receive[i] == -1)
				{
					if(_rewardButtonList.ContainsKey(i + 1))
						_rewardButtonList[i + 1].gameObject.SetActive(false);
					if(_checkIconList.ContainsKey(i + 1))
						_checkIconList[i + 1].gameObject.SetActive(false);
				}
				else if(msg.vip_creature_receive[i] == 0)
				{
					_rewardButtonList[i + 1].gameObject.SetActive(false);
					_checkIconList[i + 1].gameObject.SetActive(true);
				}
				else
				{
					_rewardButtonList[i + 1].gameObject.SetActive(true);
					_checkIconList[i + 1].gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Steps back one grade, stopping at 0, where prev is hidden.
		/// </summary>
		private void RefreshPrevBenefit()
		{
			_currentBenefitNo--;
			if(_currentBenefitNo <= 0)
			{
				_currentBenefitNo = 0;
				_prevButton.gameObject.SetActive(false);
			}
			else
			{
				_prevButton.gameObject.SetActive(true);
			}
			
			_nextButton.gameObject.SetActive(true);
			
			RefreshBenefitList(_currentBenefitNo);
		}
		
		/// <summary>
		/// Steps forward one grade, stopping at _maxVipCount, where next is hidden.
		/// </summary>
		private void RefreshNextBenefit()
		{
			_currentBenefitNo++;
			if(_currentBenefitNo >= _maxVipCount)
			{
				_currentBenefitNo = _maxVipCount;
				_nextButton.gameObject.SetActive(false);
			}
			else
			{
				_nextButton.gameObject.SetActive(true);
			}
			
			_prevButton.gameObject.SetActive(true);
			
			RefreshBenefitList(_currentBenefitNo);
		}
		
		/// <summary>
		/// Clamps the grade to 0 through 8, then writes each benefit line to label i+1. Labels with
		/// no matching line keep their earlier text, and lines with no label are dropped.
		/// </summary>
		public void RefreshBenefitList(int benefitNum)
		{
			if(benefitNum < 0)
				benefitNum = 0;

			if(benefitNum > 8)
				benefitNum = 8;

			var text = string.Format("VIP {0}", benefitNum.ToString());
			_selectedVIP.text = text;
			
			List<string> allocDescription = TableVipBenefit.GetVipGradeBonusScriptList(benefitNum);
			for(int i = 0; i < allocDescription.Count; ++i)
			{
				if(_benefitList.ContainsKey(i + 1))
				{
					_benefitList[i + 1].text = allocDescription[i];
				}
			}
		}
		
		/// <summary>
		/// Invoked by name through EventDelegate. It builds data with id -1 from the table number
		/// so the info popup can show it.
		/// </summary>
		private void OpenInfoPopup(ItemType type, int tableNo)
		{
			if(type == ItemType.Creature)
			{
				// 캐릭터 정보
				CreaturePopup popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
				popup.OpenPopup( new CreatureData(-1, tableNo, 1), CreaturePopupStyle.LAYOUT_INFO);
			}
			else if(type == ItemType.CreatureItem)
			{
				// 변신구 정보
				ItemPopup popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
				popup.OpenPopup( new ItemData(-1, tableNo, 1, 0), true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO );
			}
		}
		
		/// <summary>
		/// Stores the slot key (grade + 1) so that ResponseVipReward can update that slot after the
		/// server replies.
		/// </summary>
		private void GetRewardCreature(int rewardVipGrade)
		{
			_clickButtonNo = rewardVipGrade + 1;
			creatures.Request msg = new creatures.Request();
			msg.vip_grade_no = rewardVipGrade;
			
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.RECEIVE_VIP_CREATURE, msg, ResponseVipReward);
		}
		
		/// <summary>
		/// User experience rewards are skipped. Gacha tickets are stored, added to
		/// _gachaDirectionList, and start the ticket direction each time. Other rewards are stored
		/// and open the generic reward popup. Afterwards the claimed slot shows its check icon,
		/// _clickButtonNo returns to -1, and the new-mark list is requested.
		/// </summary>
		private void ResponseVipReward(creatures.Response msg)
		{
			ItemType rewardType = ItemType.None;
			for(int i = 0; i < msg.rewards.Count; ++i)
			{
				rewardType = (ItemType)msg.rewards[i].type;
				
				if(rewardType == ItemType.User_Exp)
					continue;
				
				if(rewardType == ItemType.GachaTicket || rewardType == ItemType.ItemGachaTicket)
				{
					GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
					_gachaDirectionList.Add(msg.rewards[i]);
					
					DisableReceiveButton();
				}
				else
				{
					GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
					GlobalSystemPopup.OpenPopup(true);
					GlobalSystemPopup.SetPopup("Title_GetReward", "Cont_GetPurchaseReward", false);
				}
			}
			
			_rewardButtonList[_clickButtonNo].gameObject.SetActive(false);
			_checkIconList[_clickButtonNo].SetActive(true);
			_clickButtonNo = -1;
			
			creatures.Request getNewIconIdListReq = new creatures.Request();
			getNewIconIdListReq.serial = 1;
			
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_NEW_MARK_LIST, getNewIconIdListReq, RefreshNewIcon, false);
		}
		
		/// <summary>
		/// Updates the VIP reward mark from the server flag, then refreshes the main view's icons
		/// if that view exists.
		/// </summary>
		private void RefreshNewIcon(creatures.Response msg)
		{
			GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.VIP_REWARD, msg.new_mark_info.has_receive_vip_creature);
			
			MainUIView view = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
			if(view != null)
			{
				view.RefreshNewIcon();
			}
		}
		
		/// <summary>
		/// Hides the purchase event popup and plays the ticket direction with every gacha reward
		/// collected so far.
		/// </summary>
		private void DisableReceiveButton()
		{
			PurchaseEventPopup view = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
			view.gameObject.SetActive(false);

			GachaTicketDirectionPopup directionPopup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
			directionPopup.OpenDirection(_gachaDirectionList);
		}
	}
}
