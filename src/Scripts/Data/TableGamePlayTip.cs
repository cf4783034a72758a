/*
 * Holds one game-play tip row: a row number and tip text parsed from tab-split columns, with the
 * text replaceable by a localized string taken from index 0 of a list.
 */
#define ENABLE_LOG

using System.Collections.Generic;
namespace Creatures
{
    public class TableGamePlayTipData
    {
        protected int _no;
        protected string _gameTipDescription;

        public int no { get { return _no; } }
        public string gameTipDescription { get { return _gameTipDescription; } }

        public TableGamePlayTipData(string[] splitData)
        {
            _no = System.Convert.ToInt32(splitData[0]);
            _gameTipDescription = splitData[1];
        }

        public void ChangeLocalizeData(List<string> localizeString)
        {
            _gameTipDescription = localizeString[0];
        }
    }
}
