/*
 * Shows a random gameplay tip on a label and replaces it every configured number of seconds,
 * avoiding the same tip twice in a row when more than one exists.
 */
using System.Collections;
using UnityEngine;

namespace Creatures
{
	public class TipChanger : MonoBehaviour
	{
		private UILabel _tipLabel;
		private int _tipCount;
		private int _changeTime;
		private int _randomNum;		//연속으로 같은 것이 나오는 것을 방지
		
		void Start ()
		{
			_tipLabel = GetComponent<UILabel>();

			_tipCount = TableGamePlayTip.GetTableCount();
			_changeTime = TableInitData.GetGameTipRenewalTime(1);

			// Integer Range excludes its upper bound, so any tip from 1 through _tipCount can be
			// picked.
			int random = Random.Range(1, _tipCount+1);
			_tipLabel.text = TableGamePlayTip.GetGameTipDescription(random);

			StartCoroutine(TipChange());
		}

		private IEnumerator TipChange()
		{
			while(true)
			{
				int random = Random.Range(1, _tipCount+1);

				// A repeat is redrawn at once without waiting; with only one tip, the repeat is
				// accepted.
				if(_randomNum == random && _tipCount > 1)
				{
					continue;
				}
				else
				{
					_randomNum = random;
					_tipLabel.text = TableGamePlayTip.GetGameTipDescription(_randomNum);
				}

				yield return new WaitForSeconds(_changeTime);
			}
		}
	}
}
