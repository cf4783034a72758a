/*
 * Shows patch download progress in a popup, with a label for the current file and a progress bar.
 * Callers set the total file count, call UpdateFileCount after each file finishes, and call
 * UpdateProgressByFileCount repeatedly. Between completions the bar creeps forward on its own but
 * is capped at 0.9 times the next file number. With 10 files and 2 done, the cap is 2.7, so the
 * bar stops at 0.27 until the next file completes.
 */
using UnityEngine;
using System;
using System.Text;

namespace Creatures
{
    public class SystemPopupPatch : PopupBase
    {
        public enum Parts
        {
            Message         = 1,
            Progress        = 2,
        }
        
        UILabel             _message;
        UIProgressBar       _progressBar;
        float               _totalCount = 0.0f;
        /// <summary>
        /// Displayed progress in file units. It creeps up in UpdateProgressByFileCount and jumps to
        /// _downloadCount when a file completes.
        /// </summary>
        float               _currentCount = 0.0f;
        /// <summary>
        /// Number of finished files. It is increased only by UpdateFileCount.
        /// </summary>
        float               _downloadCount = 0.0f;

        public override void OnInitialize()
        {
            _message        = GetPart<UILabel>(Parts.Message);
            _progressBar    = GetPart<UIProgressBar>(Parts.Progress);
        }

        public void SetProgress(float value)
        {
            _progressBar.value = value;
        }

        public void SetDownloadingDesc(string fileName, int currentCount, int totalCount)
        {
            // The raw file name is compared with the whole label text, so this only matches when
            // the label holds exactly that string and no formatted counts.
            if (_message.text.Equals(fileName))
            {
                // 같은 파일을 패치하는 경우 텍스트 변경을 하지 않음
                return;
            }
            StringBuilder sb = new StringBuilder();
            // D2 pads each count to at least two digits, so "a.bin" with 3 of 12 shows
            // "a.bin(03/12)". A count of 123 stays "123".
            sb.AppendFormat("{0}({1:D2}/{2:D2})", fileName, currentCount, totalCount);
            _message.text = sb.ToString();
        }

        public void SetDownloadingDesc(string desc)
        {
            _message.text = desc;
        }

        public void SetTotalCount(int count)
        {
            // Set this before polling progress. While it is zero, UpdateProgressByFileCount pins
            // the bar at 0.
            _totalCount = (float)count;
        }

        /// <summary>
        /// 파일개수로 프로그레스표시 파일 다운로드완료후 호출
        /// </summary>
        public void UpdateFileCount()
        {
            _downloadCount++;
            // Snaps the displayed count up to the completed count and drops any partial creep.
            _currentCount = _downloadCount;
        }

        public void UpdateProgressByFileCount()
        {   
            // Guards the division below when no total has been set.
            if (_totalCount == 0)
            {
                _progressBar.value = 0;
                return;
            }

            // fixedDeltaTime is the constant physics step, not frame time, so each call adds the
            // same amount. With a 0.02 step that is 0.002, and speed depends on how often the
            // caller polls.
            _currentCount += Time.fixedDeltaTime * 0.1f;
            if (_currentCount >= (_downloadCount + 1) * 0.9f)
            {
                _currentCount = (_downloadCount + 1) * 0.9f;
            }
            _progressBar.value = _currentCount / _totalCount;
        }
    }
}
