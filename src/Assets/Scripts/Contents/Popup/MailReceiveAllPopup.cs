/*
 * Shows a batch of received mail rewards in a grid of prebuilt portrait slots, and credits each
 * reward to the user's storage as it is shown. OnInitialize turns every child of the list parent
 * into a hidden slot. SetRewardData fills and reveals one slot by index. Closing hides all slots,
 * then runs at most one queued callback.
 */
using creatures;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class MailReceiveAllPopup : PopupBase
	{
		enum Parts
		{
			/// <summary>
			/// DoneButton takes the next value, 3.
			/// </summary>
			itemListparent = 2,
			DoneButton,
		};

		private UIGrid _uigrid;

		private	UIButton _doneButton;
		private List<ParentPortraitUI> _portraitUIList = new List<ParentPortraitUI>();

		private Queue<EventDelegate.Callback> _callbackFuncQueue = new Queue<EventDelegate.Callback> ();

		public override void OnInitialize()
		{
			GameObject _targetParent = GetPart<GameObject>(Parts.itemListparent);
			_uigrid = _targetParent.GetComponent<UIGrid>();
			
			Dictionary<int, GameObject> targetdic = UI.GetUIChildList<GameObject>(_targetParent);
			Dictionary<int,GameObject>.Enumerator enumtor = targetdic.GetEnumerator();
			GameObject waitingGo = null;
			
			while(enumtor.MoveNext())
			{
				waitingGo = enumtor.Current.Value;
				// A slot's list index follows the dictionary's enumeration order, and
				// SetRewardData's index refers to that order.
				ParentPortraitUI waitingPortrait = new ParentPortraitUI(waitingGo);
				waitingPortrait._parent.SetActive(false);
				_portraitUIList.Add(waitingPortrait);
			}

			_doneButton = GetPart<UIButton>(Parts.DoneButton);
			EventDelegate.Add(_doneButton.onClick, ClosePopup);
		}
		
		public override void OpenPopup (bool isIndependent)
		{		
			base.OpenPopup(isIndependent);

		}

		public override void ClosePopup ()
		{
			RemoveAllPortrait();

			base.ClosePopup();

			// Only one callback is dequeued per close, so callbacks from AddCallback run first in,
			// first out, one for each close.
			if(_callbackFuncQueue.Count > 0)
			{
				EventDelegate.Callback func = _callbackFuncQueue.Dequeue();
				func();
			}
		}

		public void SetRewardData(Response.Reward reward, int indeex)
		{
			// An index outside the slot count throws before anything is credited.
			_portraitUIList[indeex]._parent.SetActive(true);
			if( _uigrid != null)
			{
				_uigrid.enabled = true;
			}
			ItemType type = ((ItemType)reward.type);
			switch(type)
			{
			// For these types, reward.value is the second SetPortrait argument with 1 as the
			// third; other types pass 0 and reward.value as the third.
			case ItemType.Creature:
			case ItemType.CreatureItem:
				_portraitUIList[indeex].SetPortrait(type, reward.value, 1 , PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
				break;
			default:
				_portraitUIList[indeex].SetPortrait(type, 0 , reward.value ,PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
				break;
			}	
			
			// The reward is credited here, so calling this twice for one reward adds it twice.
			GSingleton<StorageUser>.instance.AddReward(reward);
			ContentsViewBase._topUserInfo.RefreshData(new ItemType[1]{type});
			
		}

		public void RemoveAllPortrait()
		{
			if(_portraitUIList == null)
			{
				return;
			}
			
			for(int i = 0; i < _portraitUIList.Count; i++)
			{
				_portraitUIList[i].RemovePortrait();
				_portraitUIList[i]._parent.SetActive(false);
			}
		}

		public void SetDoenButtonText(string str)
		{	
			// Indexes the child map by key 0, which throws if no such key exists.
			UI.GetUIChildList<UILabel>(_doneButton.gameObject)[0].text = str;
		}


		public void AddCallback(EventDelegate.Callback callbackfunc)
		{
			_callbackFuncQueue.Enqueue(callbackfunc);
		}	
	}
}
