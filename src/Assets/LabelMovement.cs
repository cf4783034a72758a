/*
 * Scrolls a UILabel horizontally as a ticker, in two modes. MoveNotice works through a shared
 * queue, StorageUser.moveNoticeList: it shows the first entry, slides it left and removes it once
 * it passes a limit. AddGameTip and AddTestText add to that queue on timers. StartAndSetLabelList
 * instead loops over a local text list, showing a random entry on each pass and moving left or
 * right according to _movementType. Both movers restart from the position captured in Awake and
 * share the _isMoveCoroutine flag, which OnDisable clears so the Start methods can launch them
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
    public class LabelMovement : MonoSingleton<LabelMovement>
    {
        public UILabel _label;
        public MovementType _movementType;
        public float _moveSpeed;
        public bool _isPause;
        public float _pauseTime;

        /// <summary>
        /// Rest position of the label, captured in Awake; every pass restarts from here.
        /// </summary>
        private Vector3 _basicPosition;
        /// <summary>
        /// X position past which the text has fully scrolled out: the start x plus the label width
        /// plus a 10-unit margin.
        /// </summary>
        private float _limitValue;

        private List<string> _textList = new List<string>();

        /// <summary>
        /// Set by whichever mover coroutine is running, so the Start methods do not launch a second
        /// copy.
        /// </summary>
        private bool _isMoveCoroutine;
        private bool _isAddTipCoroutine;

        /// <summary>
        /// View that last supplied a text list; a repeat call from the same view resumes movement
        /// instead of rebuilding the list.
        /// </summary>
        private ViewNo _lastViewNo = ViewNo.None;

        private WaitForSeconds wfs_0_01 = new WaitForSeconds(0.01f);
        private int _tipAddSecond = 10;

        public void Awake()
        {
            if (_label != null)
            {
                _basicPosition = _label.transform.localPosition;
            }
        }

        /// <summary>
        /// Clearing the flags lets the Start methods launch their coroutines again after the object
        /// is re-enabled.
        /// </summary>
        private void OnDisable()
        {
            _isMoveCoroutine = false;
            _isAddTipCoroutine = false;
        }

        public void StartMoveNotice()
        {
            if (!_isMoveCoroutine)
            {
                // Empty text tells MoveNotice to load the next queued entry.
                _label.text = string.Empty;
                StartCoroutine("MoveNotice");
            }
        }

        public void StartAddTestText()
        {
            StartCoroutine("AddTestText");
        }

        IEnumerator AddTestText()
        {
            WaitForSeconds wfs = new WaitForSeconds(3);
            while (true)
            {
                GSingleton<StorageUser>.instance.moveNoticeList.Add(Localization.Get("RestrictWarningMesseges"));
                yield return wfs;
            }
        }

        public void StartAddGameTip()
        {
            if (!_isAddTipCoroutine)
            {
                // Queues a tip at once so the ticker has something to show before the first timer
                // runs out.
                RandomGameTip();
                StartCoroutine("AddGameTip");
            }
        }

        IEnumerator AddGameTip()
        {
            _isAddTipCoroutine = true;

            WaitForSeconds wfs = new WaitForSeconds(1);
            WaitForSeconds wfsWait = new WaitForSeconds(_tipAddSecond * 0.5f);
            int time = 0;

            while (true)
            {
                // Counts seconds up to _tipAddSecond; with the default of 10 the loop yields 11
                // times, about 11 seconds. When isMoveNotice is set, the flag is cleared and the
                // count restarts from zero, so each new notice delays the next tip.
                while (time <= _tipAddSecond)
                {
                    if (GSingleton<StorageUser>.instance.isMoveNotice)
                    {
                        GSingleton<StorageUser>.instance.isMoveNotice = false;
                        time = 0;
                    }
                    else
                    {
                        time++;
                        yield return wfs;
                    }
                }
                // Caps the backlog at three entries so tips do not pile up ahead of other notices.
                if (GSingleton<StorageUser>.instance.moveNoticeList.Count < 3)
                {
                    RandomGameTip();
                }
                time = 0;
                // Extra pause of half _tipAddSecond, which is 5 seconds with the default of 10.
                yield return wfsWait;
            }
        }

        private void RandomGameTip()
        {
            int startIndex = 1;
            int lineChangeIndex = -1;
            string randomTip = string.Empty;

            // The int overload of Random.Range excludes its upper bound, so the index runs from 1
            // to the table count minus one.
            startIndex = Random.Range(1, TableGamePlayTip.GetTableCount());
            randomTip = TableGamePlayTip.GetGameTipDescription(startIndex);
            // Remove deletes the backslash and the character after it.
            lineChangeIndex = randomTip.IndexOf('\\');

            if (lineChangeIndex != -1)
            {
                randomTip = randomTip.Remove(lineChangeIndex, 2);
            }
            GSingleton<StorageUser>.instance.moveNoticeList.Add(randomTip);
        }

        IEnumerator MoveNotice()
        {
            _isMoveCoroutine = true;

            while (true)
            {
                if (GSingleton<StorageUser>.instance.moveNoticeList.Count > 0)
                {
                    if (_label.text == string.Empty)
                    {
                        _label.text = GSingleton<StorageUser>.instance.moveNoticeList[0];
                        // Computed after the text is set so that localSize reflects the new
                        // string. Example: a start x of 300 and a width of 500 give a limit of
                        // -810.
                        _limitValue = (_basicPosition.x + _label.localSize.x + 10) * -1;
                    }

                    // Moves at _moveSpeed times 100 units per second, scaled by frame time; the
                    // 0.01-second wait only limits how often this step runs.
                    this._label.transform.Translate(Vector3.left * (_moveSpeed * 100) * Time.deltaTime);

                    if (this._label.transform.localPosition.x < _limitValue)
                    {
                        GSingleton<StorageUser>.instance.moveNoticeList.RemoveAt(0);
                        this._label.transform.localPosition = _basicPosition;
                        _label.text = string.Empty;
                    }
                }

                yield return wfs_0_01;
            }
        }

        public void StartAndSetLabelList(params string[] textList)
        {
            // Same view as the last call: the list and position are kept, and only movement
            // resumes.
            if (_lastViewNo != ViewNo.None && ContentsViewBase.currentView.viewNo == _lastViewNo)
            {
                gameObject.SetActive(true);

                if (!_isMoveCoroutine)
                {
                    StartCoroutine("StartMovementLabel");
                }
                return;
            }
            else
            {
                _lastViewNo = ContentsViewBase.currentView.viewNo;
            }

            _textList.Clear();
            // Stopping by name works because the coroutine was started by name.
            StopCoroutine("StartMovementLabel");

            _label.text = string.Empty;
            _label.transform.localPosition = _basicPosition;

            for (int i = 0; i < textList.Length; i++)
            {
                _textList.Add(textList[i]);
            }

            // textList must hold at least one entry, because indexing an empty list throws.
            _label.text = _textList[Random.Range(0, _textList.Count)];

            if (_movementType == MovementType.Left)
            {
                _limitValue = (_basicPosition.x + _label.localSize.x + 10) * -1;
            }
            else if (_movementType == MovementType.Right)
            {
                // The rightward limit uses the absolute start x; for example, a start x of -300
                // and a width of 500 give 810.
                _limitValue = Mathf.Abs(_basicPosition.x) + _label.localSize.x + 10;
            }

            gameObject.SetActive(true);
            StartCoroutine("StartMovementLabel");
        }

        public void AddText(string text)
        {
            _textList.Add(text);
        }

        IEnumerator StartMovementLabel()
        {
            while (true)
            {
                _isMoveCoroutine = true;

                if (_movementType == MovementType.Left)
                {
                    _label.transform.Translate(Vector3.left * (_moveSpeed * 100) * Time.deltaTime);

                    if (_label.transform.localPosition.x < _limitValue)
                    {
                        _label.transform.localPosition = _basicPosition;
                        // Each pass picks a random entry, which may repeat the last one, and the
                        // limit is recomputed for the new width.
                        _label.text = _textList[Random.Range(0, _textList.Count)];
                        _limitValue = (_basicPosition.x + _label.localSize.x + 10) * -1;
                    }
                }
                else if (_movementType == MovementType.Right)
                {
                    _label.transform.Translate(Vector3.right * (_moveSpeed * 100) * Time.deltaTime);

                    if (_label.transform.localPosition.x > _limitValue)
                    {
                        _label.transform.localPosition = _basicPosition;
                        _label.text = _textList[Random.Range(0, _textList.Count)];
                        _limitValue = Mathf.Abs(_basicPosition.x) + _label.localSize.x + 10;
                    }
                }

                yield return wfs_0_01;
            }
        }
    }
}
