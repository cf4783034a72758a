/*
 * Forwards a click on this object to the parent's CreatureFormationView, opening its selection
 * talk box with the view's speech text.
 */
using UnityEngine;

namespace Creatures
{
	public class OnClickAvatar : MonoBehaviour
	{
		private CreatureFormationView _creatureFormationView;

		private void Awake()
		{
			// The view is looked up once here; with no parent or no such component, clicks do
			// nothing.
			if( transform.parent != null ) _creatureFormationView = transform.parent.GetComponent<CreatureFormationView>();
		}
		
		private void OnClick()
		{
			if( _creatureFormationView != null && _creatureFormationView.selectionTalkBox != null ) _creatureFormationView.selectionTalkBox.OpenTalkBox(Vector2.zero, _creatureFormationView.speechText, 2f, TalkBoxType.MainUI);
		}
	}
}
