/*
 * Draws a boss portrait HP bar built from stacked steps: a main bar and a trailing background bar,
 * each backed by its own list of step objects that drain from the last index toward index 0.
 * InitGaugeData must run first. In the RaidBoss area it splits the boss's maximum HP into one
 * bottom step plus equal upper steps, colours them and applies any damage already taken; in other
 * areas it builds a single step. UpdateGauge records each HP drop as pending damage for both bars
 * and starts a coroutine that animates the main bar at once and the background bar after a short
 * delay. When the background animation ends, both step totals are checked against the boss's live
 * HP, and the lists are rebuilt if they differ.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using System.Text;
using UnityEngine;
using static Util;

namespace Creatures
{
    /// <summary>
    /// 거대보스전 전투 포트레잇 체력게이지의 제어 스크립트
    /// </summary>
    public class BigBossPortraitGauge : MonoBehaviour
    {
        /// <summary>
        /// Ends up as the HP of step index 0, the bottom step. InitGaugeData sets it last to maxHP
        /// minus all equal upper steps, so it takes whatever those steps leave over.
        /// SyncGaugeToBigBossHp reuses it.
        /// </summary>
        int _redTotalHP = 0;                      // 게이지 1step의 HP 총량
        /// <summary>
        /// HP of each equal upper step; set only in the RaidBoss branch of InitGaugeData.
        /// </summary>
        int _gaugeStepHP = 0;                     // 게이지 1step의 HP 수치
        /// <summary>
        /// Number of equal upper steps, so in the RaidBoss area each list holds _stepCnt + 1
        /// entries.
        /// </summary>
        int _stepCnt = 0;                         // 게이지가 몇단계 있는지
        /// <summary>
        /// Steps drain from the last index down to 0, so this starts at Count - 1 and only moves
        /// down while damage is applied.
        /// </summary>
        private int _curMainGaugeIndex = 0;       // 현재 Index가 가리키는 게이지
        /// <summary>
        /// Moves on its own schedule behind the main index, because the background bar animates
        /// after a delay; gaugeCount is derived from this index, not the main one.
        /// </summary>
        private int _curBgGaugeIndex = 0;         // 현재 BG Index가 가리키는 게이지        

        UISlider _uiSliderHP;                     // 게이지 전용 Slider
        UISlider _uiSliderHPBg;                   // 배경 게이지 Slider
        UISprite _sprMainGauge;                   // 게이지
        UISprite _sprBgGague;                     // 배경 게이지
        UISprite _sprSubGague;                    // 보조 게이지
        UILabel _labelBossHp;                     // 보스 체력
        UILabel _labelGaugeCount;                 // 현재 게이지 단계
        /// <summary>
        /// Last boss HP passed in. UpdateGauge measures each new drop against it, and the HP label
        /// shows it.
        /// </summary>
        private int _bossGaugeHp;                  // 거대보스 HP

        int _destMainGaugeHp;                      // 게이지 연출시 목표 HP
        int _destBgGaugeHp;                        // BG 게이지 연출시 목표 HP

        /// <summary>
        /// True from the first frame of MainGaugeProcessCoroutine until BgGaugeProcessCoroutine
        /// finishes. While it is true, UpdateGauge only adds to the pending damage and starts no
        /// second animation.
        /// </summary>
        bool _isGaugeProcessing;                   // 게이지 연출 중임을 체크
        /// <summary>
        /// Damage not yet drawn on the main bar; UpdateGauge adds to it and
        /// MainGaugeProcessCoroutine drains it to zero.
        /// </summary>
        int _mainGaugeDamage;                      // 보스에게 입힌 데미지량
        /// <summary>
        /// Damage not yet drawn on the background bar, drained by BgGaugeProcessCoroutine.
        /// </summary>
        int _bgGaugeDamage;                        // 보스에게 입힌 데미지량
        /// <summary>
        /// Seconds between the start of the main animation and the start of the background one.
        /// </summary>
        float _bgGaugeDelay = 0.25f;               // 배경 게이지 딜레이
        /// <summary>
        /// Fraction of the pending damage removed per frame: 1000 pending gives a frame step of
        /// 250, floored and never under 10.
        /// </summary>
        float _deltaValue = 0.25f;                 // 기준 델타값

        /// <summary>
        /// Main bar colours, one per colour step; the matching Bg fields colour the background bar,
        /// and several main colours also serve as sub-gauge colours in UpdateGaugeBgColor.
        /// </summary>
        Color _colorStepO1 = new Color(1.0f, 0.23f, 0.0f);
        Color _colorStepO1Bg = new Color(0.51f, 0.0f, 0.1f);

        Color _colorStepO2 = new Color(1.0f, 0.77f, 0.0f);
        Color _colorStepO2Bg = new Color(0.51f, 0.247f, 0.0f);

        Color _colorStepO3 = new Color(0.47f, 0.76f, 0.03f);
        Color _colorStepO3Bg = new Color(0.019f, 0.29f, 0.08f);

        Color _colorStepO4 = new Color(0.0f, 0.61f, 1.0f);
        Color _colorStepO4Bg = new Color(0.0f, 0.16f, 0.51f);

        Color _colorStepO5 = new Color(0.0f, 0.23f, 1.0f);
        Color _colorStepO5Bg = new Color(0.21f, 0.0f, 0.45f);

        Color _colorStepO6 = new Color(0.51f, 0.0f, 1.0f);
        Color _colorStepO6Bg = new Color(0.26f, 0.0f, 0.51f);

        /// <summary>
        /// Index 0 is the bottom step. Both lists are built in parallel with the same HP at each
        /// index but are drained independently by their own coroutine.
        /// </summary>
        List<MainGaugeStep> _mainGaugeList = new List<MainGaugeStep>();
        List<BgGaugeStep> _bgGaugeList = new List<BgGaugeStep>();


        /// <summary>
        /// Reused for the "x" count text so the label can be rebuilt every frame without creating a
        /// new builder.
        /// </summary>
        StringBuilder _sbGaugeCount = new StringBuilder();


        /// <summary>
        /// 메인 게이지 Index
        /// </summary>
        MainGaugeStep curMainGauge { get { return _mainGaugeList[_curMainGaugeIndex]; } }
        /// <summary>
        /// BG 게이지 Index
        /// </summary>
        BgGaugeStep curBgGauge { get { return _bgGaugeList[_curBgGaugeIndex]; } }

        /// <summary>
        /// 게이지 단계(갯수)로 표시해야하는 값
        /// </summary>
        int gaugeCount
        {
            get
            {
                // The count drops to 0 only when the background bar is on its last step and that
                // step is empty; otherwise it is the index plus one, e.g. index 3 is shown as
                // "x4".
                if (_curBgGaugeIndex == 0 && _bgGaugeList[_curBgGaugeIndex].hp <= 0)
                {
                    return 0;
                }
                else
                {
                    return _curBgGaugeIndex + 1;
                }
            }
        }

        /// <summary>
        /// 게이지 체력의 총합
        /// </summary>
        int mainGaugeHp
        {
            get
            {
                int returnValue = 0;

                // Sum of remaining hp over every main step; BgGaugeProcessCoroutine compares it
                // with the boss's live HP after each animation.
                for (int i = 0; i < _mainGaugeList.Count; i++)
                    returnValue += _mainGaugeList[i].hp;

                return returnValue;
            }
        }

        /// <summary>
        /// 게이지 체력의 총합
        /// </summary>
        int bgGaugeHp
        {
            get
            {
                int returnValue = 0;

                // Same sum for the background steps, checked against the live HP in the same
                // place.
                for (int i = 0; i < _bgGaugeList.Count; i++)
                    returnValue += _bgGaugeList[i].hp;

                return returnValue;
            }
        }
        /// <summary>
        /// GaugeColor Enum
        /// </summary>
        private enum GAUGE_COLOR
        {
            /// <summary>
            /// UpdateGaugeColor has no case for NONE or COUNT, so passing either leaves the step's
            /// colour unchanged.
            /// </summary>
            NONE,
            STEP_01,
            STEP_02,
            STEP_03,
            STEP_04,
            STEP_05,
            STEP_06,
            /// <summary>
            /// COUNT is the wrap point of the main colour loops; on reaching it they restart at
            /// STEP_02, so STEP_01 only ever colours step 0.
            /// </summary>
            COUNT
        }
        /// <summary>
        /// GaugeBgColor Enum
        /// </summary>
        private enum GAUGE_BG_COLOR
        {
            NONE,
            STEP_01,
            STEP_02,
            STEP_03,
            STEP_04,
            STEP_05,
            STEP_06,
            STEP_07,
            /// <summary>
            /// Same role for the background loops, which restart at STEP_03, so STEP_01 and STEP_02
            /// only colour steps 0 and 1.
            /// </summary>
            COUNT
        }

        /// <summary>
        /// 게이지 UI 요소 배열에서 몇 번째 요소인지를 나타냄
        /// </summary>
        private enum Parts
        {
            /// <summary>
            /// Values are positions in the child lists returned by UI.GetUIChildList, so they
            /// depend on the order of those children; the sprite, slider and label lists are
            /// indexed separately with the same numbers.
            /// </summary>
            MainGauge = 1,
            BgGauge,
            SubGauge,

            Label_BossHP = 4,
            Label_GaugeCnt,
           
            GaugeTweenObject = 6,
            GaugeBgTweenObject
        }

        void Awake()
        {
            // Each Parts value indexes a fresh child list per component type, e.g. MainGauge picks
            // element 1 of both the UISprite and the UISlider lists.
            _sprMainGauge = UI.GetUIChildList<UISprite>(gameObject)[(int)Parts.MainGauge];
            _uiSliderHP = UI.GetUIChildList<UISlider>(gameObject)[(int)Parts.MainGauge];

            _sprBgGague = UI.GetUIChildList<UISprite>(gameObject)[(int)Parts.BgGauge];
            _uiSliderHPBg = UI.GetUIChildList<UISlider>(gameObject)[(int)Parts.BgGauge];

            _sprSubGague = UI.GetUIChildList<UISprite>(gameObject)[(int)Parts.SubGauge];

            _labelBossHp = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_BossHP];
            _labelGaugeCount = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_GaugeCnt];
            // The count label starts blank; only the RaidBoss path of UpdateGaugeCount ever writes
            // to it.
            _labelGaugeCount.text = string.Empty;
        }
        
        /// <summary>
        /// 포트레잇에서 사용할 체력게이지 데이터 초기화
        /// </summary>
        /// <param name="creaturegamedata"></param>
        public void InitGaugeData(CreatureGameData creaturegamedata)
        {          
            // The area decides the whole layout: stacked steps for RaidBoss, one step covering all
            // HP otherwise.
            if( GameHandler.data.GetAreaType() == AreaType.RaidBoss)// 거대보스일경우
            {
                int nRaidBossLevel = StorageDungeon.instance.raidBossLevel;
                // Worked with maxHP 7000 and a K of 2: 7000 / 7 = 1000, plus remainder 0, divided
                // by K gives 500, plus 500 % 2 = 0, so 500, and value becomes 6500.
                _redTotalHP = creaturegamedata.maxHP / 7;

                _redTotalHP = _redTotalHP + (creaturegamedata.maxHP % 7);
                _redTotalHP = _redTotalHP / GetConstValueK(nRaidBossLevel);
                _redTotalHP = _redTotalHP + (_redTotalHP % GetConstValueK(nRaidBossLevel));

                //2단계~7단계 
                int value = creaturegamedata.maxHP - _redTotalHP;
                // Continuing the example: 6500 / 6 = 1083, and dividing by K gives 541 HP per
                // upper step.
                _gaugeStepHP = value / 6;         // assist에 남은 값을 6등분한 한 단계의 HP값
                _redTotalHP = _redTotalHP + (value % 6);
                _gaugeStepHP = _gaugeStepHP / GetConstValueK(nRaidBossLevel);
                _redTotalHP = _redTotalHP + (_gaugeStepHP % GetConstValueK(nRaidBossLevel));

                // Continuing: 6500 / 541 gives 12 upper steps, and the bottom step becomes 7000 -
                // 12 * 541 = 508, so the bottom step and all upper steps add up to exactly maxHP.
                _stepCnt = value / _gaugeStepHP;
                _redTotalHP = creaturegamedata.maxHP - (_stepCnt * _gaugeStepHP);

                // The bottom step goes in first, at index 0, so it is the last to drain.
                MainGaugeStep firstMainGauge = new MainGaugeStep(_redTotalHP, _redTotalHP);
                BgGaugeStep firstBgGauge = new BgGaugeStep(_redTotalHP, _redTotalHP);
                _mainGaugeList.Add(firstMainGauge);
                _bgGaugeList.Add(firstBgGauge);


                for (int i = 0; i < _stepCnt; i++)
                {
                    MainGaugeStep mainGauge = new MainGaugeStep(_gaugeStepHP, _gaugeStepHP);
                    BgGaugeStep portraitGauge = new BgGaugeStep(_gaugeStepHP, _gaugeStepHP);
                    _mainGaugeList.Add(mainGauge);
                    _bgGaugeList.Add(portraitGauge);
                }

                // Colours rise with the index from STEP_01 and wrap to STEP_02 after STEP_06; with
                // 13 steps, indexes 0 to 5 get STEP_01 to STEP_06 and index 6 gets STEP_02 again.
                GAUGE_COLOR ecolor = GAUGE_COLOR.STEP_01;
                for (int i = 0; i < _mainGaugeList.Count; i++)
                {
                    UpdateGaugeColor(_mainGaugeList[i], ecolor);
                    ecolor += 1;
                    if (ecolor == GAUGE_COLOR.COUNT)
                    {
                        ecolor = GAUGE_COLOR.STEP_02;
                    }
                }
                // Background colours wrap after STEP_07 to STEP_03: index 6 gets STEP_07 and index
                // 7 gets STEP_03.
                GAUGE_BG_COLOR ebgColor = GAUGE_BG_COLOR.STEP_01;
                for (int i = 0; i < _bgGaugeList.Count; i++)
                {
                    UpdateGaugeBgColor(_bgGaugeList[i], ebgColor);
                    ebgColor += 1;
                    if (ebgColor == GAUGE_BG_COLOR.COUNT)
                    {
                        ebgColor = GAUGE_BG_COLOR.STEP_03;
                    }
                }

                // Both bars start at the top step, the first to drain.
                _curMainGaugeIndex = _mainGaugeList.Count - 1;
                _curBgGaugeIndex = _bgGaugeList.Count - 1;

                // 쉴드 체력이 게이지를 모두 소모했을 가능성을 염두해야 함.
                if (creaturegamedata.GetHp() < creaturegamedata.maxHP)
                {
                    // Damage taken before the portrait appears is applied from the top step
                    // downward. Each loop stops at the first step whose SetCurrentHP returns a
                    // positive value and makes that step current; the same damage is fed to both
                    // bars so they start in step.
                    int totalDmg = (creaturegamedata.maxHP - creaturegamedata.GetHp());
                    int bgGaugeDmg = totalDmg;
                    for (int i = _curMainGaugeIndex; i >= 0; i--)
                    {
                        if (_mainGaugeList[i].SetCurrentHP(ref totalDmg) > 0)
                        {
                            _curMainGaugeIndex = i;
                            break;
                        }
                    }
                    for (int i = _curBgGaugeIndex; i >= 0; i--)
                    {
                        if (_bgGaugeList[i].SetCurrentHP(ref bgGaugeDmg) > 0)
                        {
                            _curBgGaugeIndex = i;
                            break;
                        }
                    }
                }
            }
            else                                             // 거대보스가 아닌경우(히든거대보스)
            {
                // Outside RaidBoss there is one step and no count, so the HP label is centred at x
                // = 144 and the sub sprite is hidden.
                UIWidget labelWidget = _labelBossHp.GetComponent<UIWidget>();
                labelWidget.pivot = UIWidget.Pivot.Center;
                Vector3 labelPositon = _labelBossHp.transform.localPosition;
                labelPositon.x = 144.0f;
                _labelBossHp.transform.localPosition = labelPositon;
                
                // A single step spanning the whole HP, already set to the boss's current HP.
                MainGaugeStep firstMainGauge = new MainGaugeStep(creaturegamedata.GetHp(), creaturegamedata.maxHP); // 단계별 게이지 데이터
                UpdateGaugeColor(firstMainGauge, GAUGE_COLOR.STEP_01);                                              // 단계별 게이지 데이터
                BgGaugeStep firstBgGauge = new BgGaugeStep(creaturegamedata.GetHp(), creaturegamedata.maxHP);
                UpdateGaugeBgColor(firstBgGauge, GAUGE_BG_COLOR.STEP_01);
                _mainGaugeList.Add(firstMainGauge);
                _bgGaugeList.Add(firstBgGauge);
                _curMainGaugeIndex = 0;
                _curBgGaugeIndex = 0;

                _sprSubGague.enabled = false;
            }
            // Both paths then draw the count, label, sliders and colours from the current steps,
            // so the indexes must be final before this point.
            UpdateGaugeCount();
            UpdateBossHPLabel();
            UpdateGaugeSlider();
            UpdateBgSlider();
            _sprMainGauge.color = curMainGauge.gaugeColor;
            _sprBgGague.color = curBgGauge.gaugeColorBg;
            _sprSubGague.color = curBgGauge.gaugeColorSub;

            // The label first drew the previous _bossGaugeHp, so the current HP is stored and
            // drawn again; UpdateGauge later measures drops from this value.
            _bossGaugeHp = creaturegamedata.GetHp();
            UpdateBossHPLabel();

            // With the background bar on the bottom step there is no step beneath it, so the sub
            // sprite is hidden.
            if (_curBgGaugeIndex == 0)
            {
                _sprSubGague.enabled = false;
            }
        }

        /// <summary>
        /// 보스의 피가 깎였을때 게이지 계산 체크
        /// </summary>
        /// <param name="creaturegamedata"></param>
        public void SetBossHPGauge(CreatureGameData creaturegamedata)
        {
            // Total damage since full HP. The loops below subtract what the steps from the top
            // down to the current index already show, leaving only the part still to apply.
            int totalDmg = (creaturegamedata.maxHP - creaturegamedata.GetHp());
            int bgGaugeDmg = totalDmg;
            if( GameHandler.data.GetAreaType() == AreaType.RaidBoss)
             {
                // Example with 1000-HP steps at indexes 0 to 6 and current index 5 at 600 hp: 1000
                // + 400 is already shown, so a total of 1700 leaves 300 to pass on from index 5
                // downward.
                for (int i = _mainGaugeList.Count - 1; i >= _curMainGaugeIndex; i--)
                    totalDmg -= _mainGaugeList[i].maxHP - _mainGaugeList[i].hp;
                for (int i = _bgGaugeList.Count - 1; i >= _curBgGaugeIndex; i--)
                    bgGaugeDmg -= _bgGaugeList[i].maxHP - _bgGaugeList[i].hp;
                for (int i = _curMainGaugeIndex; i >= 0; i--)
                {
                    if (_mainGaugeList[i].SetCurrentHP(ref totalDmg) > 0)
                    {
                        _curMainGaugeIndex = i;
                        break;
                    }
                }
                for (int i = _curBgGaugeIndex; i >= 0; i--)
                {
                    if (_bgGaugeList[i].SetCurrentHP(ref bgGaugeDmg) > 0)
                    {
                        _curBgGaugeIndex = i;
                        break;
                    }
                }
            }
            else
            {
                // With a single step outside RaidBoss, the whole damage goes to index 0 for both
                // bars.
                curMainGauge.SetCurrentHP(ref totalDmg);
                curBgGauge.SetCurrentHP(ref bgGaugeDmg);
            }

            UpdateGaugeCount();
            UpdateBossHPLabel();
            UpdateGaugeSlider();
            UpdateBgSlider();
            // Stored so the next UpdateGauge measures its drop from this HP.
            _bossGaugeHp = creaturegamedata.GetHp();            
        }


        /// <summary>
        /// 보스 포트레잇 체력 게이지 강제 동기화(버그 체크)
        /// </summary>
        private void SyncGaugeToBigBossHp()
        {
            // Rebuilds both lists from the step sizes InitGaugeData stored, so InitGaugeData must
            // have run first; the live HP is read from the first red-team creature.
            _mainGaugeList.Clear();
            _bgGaugeList.Clear();

            CreatureGameData creaturegamedata = GameHandler.data.redTeamCreatures[0].GetCreatureGameData();

            if (GameHandler.data.GetAreaType() == AreaType.RaidBoss)
            {
                MainGaugeStep firstMainGauge = new MainGaugeStep(_redTotalHP, _redTotalHP);  // 첫단계의 게이지 데이터
                BgGaugeStep firstBgGauge = new BgGaugeStep(_redTotalHP, _redTotalHP);
                _mainGaugeList.Add(firstMainGauge);
                _bgGaugeList.Add(firstBgGauge);

                for (int i = 0; i < _stepCnt; i++)
                {
                    MainGaugeStep mainGauge = new MainGaugeStep(_gaugeStepHP, _gaugeStepHP);
                    BgGaugeStep portraitGauge = new BgGaugeStep(_gaugeStepHP, _gaugeStepHP);
                    _mainGaugeList.Add(mainGauge);
                    _bgGaugeList.Add(portraitGauge);
                }

                GAUGE_COLOR ecolor = GAUGE_COLOR.STEP_01;
                for (int i = 0; i < _mainGaugeList.Count; i++)
                {
                    UpdateGaugeColor(_mainGaugeList[i], ecolor);
                    ecolor += 1;
                    if (ecolor == GAUGE_COLOR.COUNT)
                    {
                        ecolor = GAUGE_COLOR.STEP_02;
                    }
                }
                GAUGE_BG_COLOR ebgColor = GAUGE_BG_COLOR.STEP_01;
                for (int i = 0; i < _bgGaugeList.Count; i++)
                {
                    UpdateGaugeBgColor(_bgGaugeList[i], ebgColor);
                    ebgColor += 1;
                    if (ebgColor == GAUGE_BG_COLOR.COUNT)
                    {
                        ebgColor = GAUGE_BG_COLOR.STEP_03;
                    }
                }
                _curMainGaugeIndex = _mainGaugeList.Count - 1;
                _curBgGaugeIndex = _bgGaugeList.Count - 1;

                // 쉴드 체력이 게이지를 모두 소모했을 가능성을 염두해야 함.
                if (creaturegamedata.GetHp() < creaturegamedata.maxHP)
                {
                    int totalDmg = (creaturegamedata.maxHP - creaturegamedata.GetHp());
                    int bgGaugeDmg = totalDmg;
                    for (int i = _curMainGaugeIndex; i >= 0; i--)
                    {
                        if (_mainGaugeList[i].SetCurrentHP(ref totalDmg) > 0)
                        {
                            _curMainGaugeIndex = i;
                            break;
                        }
                        else if (i == 0)
                        {
                            // Unlike InitGaugeData, reaching index 0 without a positive result
                            // pins the index to 0, the case where damage used up every step.
                            _curMainGaugeIndex = 0;
                        }
                    }
                    for (int i = _curBgGaugeIndex; i >= 0; i--)
                    {
                        if (_bgGaugeList[i].SetCurrentHP(ref bgGaugeDmg) > 0)
                        {
                            _curBgGaugeIndex = i;
                            break;
                        }
                        else if (i == 0)
                        {
                            // Same pinning for the background bar.
                            _curBgGaugeIndex = 0;
                        }
                    }
                }
            }
            else
            {
                // The non-RaidBoss rebuild matches InitGaugeData but leaves the label position and
                // sub sprite as they are.
                MainGaugeStep firstMainGauge = new MainGaugeStep(creaturegamedata.GetHp(), creaturegamedata.maxHP); // 단계별 게이지 데이터
                UpdateGaugeColor(firstMainGauge, GAUGE_COLOR.STEP_01);                                              // 단계별 게이지 데이터
                BgGaugeStep firstBgGauge = new BgGaugeStep(creaturegamedata.GetHp(), creaturegamedata.maxHP);
                UpdateGaugeBgColor(firstBgGauge, GAUGE_BG_COLOR.STEP_01);
                _mainGaugeList.Add(firstMainGauge);
                _bgGaugeList.Add(firstBgGauge);
                _curMainGaugeIndex = 0;
                _curBgGaugeIndex = 0;
            }

            UpdateGaugeCount();
            UpdateBossHPLabel();
            UpdateGaugeSlider();
            UpdateBgSlider();
            _sprMainGauge.color = curMainGauge.gaugeColor;
            _sprBgGague.color = curBgGauge.gaugeColorBg;
            _sprSubGague.color = curBgGauge.gaugeColorSub;
            _bossGaugeHp = creaturegamedata.GetHp();
        }


        /// <summary>
        /// Turns a new boss HP into pending damage for both bars: stored 5000 and new 4200 adds
        /// 800. Equal HP returns at once; a rise in HP adds a negative amount.
        /// </summary>
        public void UpdateGauge(int bossHp)
        {
            if (_bossGaugeHp == bossHp)
                return;

            _mainGaugeDamage += (_bossGaugeHp - bossHp);
            _bgGaugeDamage += (_bossGaugeHp - bossHp);


            _bossGaugeHp = bossHp;
            // While an animation runs, its loops pick up the added damage on their next frame, so
            // no second coroutine is started.
            if (_isGaugeProcessing)
            {
                return;
            }

            // Coroutines cannot start on an inactive object; in that case the damage stays pending
            // until a later call starts the animation.
            if (gameObject.activeSelf)
            {
                StartCoroutine(StartGaugeProcessCoroutine());
            }
        }

        IEnumerator StartGaugeProcessCoroutine()
        {
            // The main loop runs up to its first yield inside this call, so _isGaugeProcessing is
            // already true when UpdateGauge returns; the background bar starts _bgGaugeDelay
            // seconds later and trails behind.
            StartCoroutine(MainGaugeProcessCoroutine());
            yield return new WaitForSeconds(_bgGaugeDelay);
            StartCoroutine(BgGaugeProcessCoroutine());
        }

        IEnumerator MainGaugeProcessCoroutine()
        {
            
            // Set here rather than in UpdateGauge, and cleared only at the end of
            // BgGaugeProcessCoroutine, so the flag spans both animations.
            _isGaugeProcessing = true;

            int minusValue = 0;
            while (_mainGaugeDamage > 0)
            {
                // Each frame removes a share of the pending damage, with at least 10 per frame so
                // small amounts still finish.
                minusValue = Mathf.FloorToInt((float)_bgGaugeDamage * (GameHandler.direction.uiValue._hpGaugeTime * _deltaValue) / GameHandler.direction.uiValue._hpGaugeTime);
                if (minusValue < 10)
                    minusValue = 10;

                _mainGaugeDamage -= minusValue;
                // The last frame step is trimmed to what was pending: pending 6 with a step of 10
                // leaves -4, so only 6 is taken off and pending becomes 0.
                if (_mainGaugeDamage < 0)
                {
                    minusValue -= Mathf.Abs(_mainGaugeDamage);
                    _mainGaugeDamage = 0;
                }

                curMainGauge.hp -= minusValue;
                // When a step empties, the overshoot carries to the next lower step: a step at 30
                // hit by 50 goes to 0 and the step below loses 20. At index 0 the overshoot is
                // dropped and the index stays 0.
                if (curMainGauge.hp <= 0)
                {
                    int remainHp = Mathf.Abs(curMainGauge.hp);
                    curMainGauge.hp = 0;
                    _curMainGaugeIndex--;

                    if (_curMainGaugeIndex < 0)
                    {
                        _curMainGaugeIndex = 0;
                    }
                    else
                    {
                        curMainGauge.hp -= remainHp;
                    }
                }

                // The bar colour follows the current step, so it changes as each step empties; the
                // label already shows the final HP from UpdateGauge.
                UpdateGaugeColor();
                UpdateGaugeCount();
                UpdateBossHPLabel();
                UpdateGaugeSlider();

                // One frame step per rendered frame, so the bar visibly shrinks.
                yield return null;
            }
        }

        IEnumerator BgGaugeProcessCoroutine()
        {
            int minusValue = 0;
            while (_bgGaugeDamage > 0)
            {
                // Example: 1000 pending gives 250, then 750 gives 187, then 563 gives 140,
                // shrinking until the minimum of 10 applies; the _hpGaugeTime factors cancel out.
                minusValue = Mathf.FloorToInt((float)_bgGaugeDamage * (GameHandler.direction.uiValue._hpGaugeTime * _deltaValue) / GameHandler.direction.uiValue._hpGaugeTime);
                if (minusValue < 10)
                    minusValue = 10;

                _bgGaugeDamage -= minusValue;
                if (_bgGaugeDamage < 0)
                {
                    minusValue -= Mathf.Abs(_bgGaugeDamage);
                    _bgGaugeDamage = 0;
                }

                // Same carry into the next lower step as on the main bar.
                curBgGauge.hp -= minusValue;
                if (curBgGauge.hp <= 0)
                {
                    int remainHp = Mathf.Abs(curBgGauge.hp);
                    curBgGauge.hp = 0;
                    _curBgGaugeIndex--;

                    if (_curBgGaugeIndex < 0)
                    {
                        _curBgGaugeIndex = 0;
                    }
                    else
                    {
                        curBgGauge.hp -= remainHp;
                    }
                }

                // Background and sub colours follow the current background step, and the sub
                // sprite is hidden once index 0 is reached.
                UpdateBgColor();
                UpdateGaugeCount();
                UpdateBossHPLabel();
                UpdateBgSlider();


                yield return null;
            }

            // Once drained, both step totals must equal the boss's live HP; a mismatch triggers a
            // full rebuild from that HP, and a mismatch that survives the rebuild is logged.
            if (mainGaugeHp != GameHandler.data.bigBoss.GetCreatureGameData().GetHp() ||
                bgGaugeHp != GameHandler.data.bigBoss.GetCreatureGameData().GetHp())
            {
                SyncGaugeToBigBossHp();

                if (mainGaugeHp != GameHandler.data.bigBoss.GetCreatureGameData().GetHp() ||
                    bgGaugeHp != GameHandler.data.bigBoss.GetCreatureGameData().GetHp())
                {
                    LOG.DebugError("거대보스 체력 = " + GameHandler.data.redTeamCreatures[0].GetCreatureGameData().GetHp());
                    LOG.DebugError("mainGaugeHp = " + mainGaugeHp);
                    LOG.DebugError("bgGaugeHp = " + bgGaugeHp);
                }                
            }

            // Pending damage is cleared and the flag dropped only here, after both bars and the
            // check are done.
            _mainGaugeDamage = 0;
            _bgGaugeDamage = 0;
            _isGaugeProcessing = false;
        }

        /// <summary>
        /// Maps a colour step to one of the six main colours; NONE and COUNT leave the step
        /// unchanged.
        /// </summary>
        private void UpdateGaugeColor(MainGaugeStep gaugeStep, GAUGE_COLOR eGaugeColor)
        {
            switch (eGaugeColor)
            {
                case GAUGE_COLOR.STEP_01:
                    gaugeStep.gaugeColor = _colorStepO1;
                    break;
                case GAUGE_COLOR.STEP_02:
                    gaugeStep.gaugeColor = _colorStepO2;
                    break;
                case GAUGE_COLOR.STEP_03:
                    gaugeStep.gaugeColor = _colorStepO3;
                    break;
                case GAUGE_COLOR.STEP_04:
                    gaugeStep.gaugeColor = _colorStepO4;
                    break;
                case GAUGE_COLOR.STEP_05:
                    gaugeStep.gaugeColor = _colorStepO5;
                    break;
                case GAUGE_COLOR.STEP_06:
                    gaugeStep.gaugeColor = _colorStepO6;
                    break;
            }
        }

        /// <summary>
        /// Sets the background colour and the sub-gauge colour shown with it; for STEP_03 to
        /// STEP_07 the sub colour is a main-bar colour, for STEP_01 and STEP_02 it is the first
        /// background colour.
        /// </summary>
        private void UpdateGaugeBgColor(BgGaugeStep gaugebgStep, GAUGE_BG_COLOR eGaugeBgColor)
        {
            switch (eGaugeBgColor)
            {
                case GAUGE_BG_COLOR.STEP_01:
                    gaugebgStep.gaugeColorBg = _colorStepO1Bg;
                    gaugebgStep.gaugeColorSub = _colorStepO1Bg;
                    break;
                case GAUGE_BG_COLOR.STEP_02:
                    gaugebgStep.gaugeColorBg = _colorStepO2Bg;
                    gaugebgStep.gaugeColorSub = _colorStepO1Bg;
                    break;
                case GAUGE_BG_COLOR.STEP_03:
                    gaugebgStep.gaugeColorBg = _colorStepO2Bg;
                    gaugebgStep.gaugeColorSub = _colorStepO6;
                    break;
                case GAUGE_BG_COLOR.STEP_04:
                    gaugebgStep.gaugeColorBg = _colorStepO3Bg;
                    gaugebgStep.gaugeColorSub = _colorStepO2;
                    break;
                case GAUGE_BG_COLOR.STEP_05:
                    gaugebgStep.gaugeColorBg = _colorStepO4Bg;
                    gaugebgStep.gaugeColorSub = _colorStepO3;
                    break;
                case GAUGE_BG_COLOR.STEP_06:
                    gaugebgStep.gaugeColorBg = _colorStepO5Bg;
                    gaugebgStep.gaugeColorSub = _colorStepO4;
                    break;
                case GAUGE_BG_COLOR.STEP_07:
                    gaugebgStep.gaugeColorBg = _colorStepO6Bg;
                    gaugebgStep.gaugeColorSub = _colorStepO5;
                    break;
            }
        }

        /// <summary>
        /// 게이지 갯수(몇 단계인지) 텍스트 갱신
        /// </summary>
        private void UpdateGaugeCount()
        {
            // Writes only in the RaidBoss area with the label enabled; the text is "x" plus
            // gaugeCount, or empty when gaugeCount is 0.
            if (_labelGaugeCount.enabled)
            {
                AreaType areaType = GameHandler.data.GetAreaType();

                if (areaType == AreaType.RaidBoss)
                {
                    if (gaugeCount == 0)
                    {
                        _labelGaugeCount.text = string.Empty;
                    }
                    else
                    {
                        // Clears the reused builder before appending the new count.
                        _sbGaugeCount.Remove(0, _sbGaugeCount.Length);
                        _sbGaugeCount.Append("x");
                        _sbGaugeCount.Append(gaugeCount);
                        _labelGaugeCount.text = _sbGaugeCount.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 게이지 슬라이더 갱신
        /// </summary>
        private void UpdateGaugeSlider()
        {
            // Fill fraction of the current step only, e.g. 250 hp of 1000 gives 0.25, so the
            // slider jumps back to a full value when the index moves to the next full step.
            _uiSliderHP.value = (float)curMainGauge.hp / (float)curMainGauge.maxHP;
        }

        /// <summary>
        /// BG 게이지 슬라이더 갱신
        /// </summary>
        private void UpdateBgSlider()
        {
            // Same per-step fraction for the background bar, using its own current step.
            _uiSliderHPBg.value = (float)curBgGauge.hp / (float)curBgGauge.maxHP;
        }

        /// <summary>
        /// 게이지 색상 변경
        /// </summary>
        private void UpdateGaugeColor()
        {
            _sprMainGauge.color = curMainGauge.gaugeColor;
        }

        /// <summary>
        /// BG Gauge 관련 색상 변경
        /// </summary>
        private void UpdateBgColor()
        {
            _sprBgGague.color = curBgGauge.gaugeColorBg;
            _sprSubGague.color = curBgGauge.gaugeColorSub;
            if (_curBgGaugeIndex == 0)
            {
                _sprSubGague.enabled = false;
            }
        }

        /// <summary>
        /// 체력 라벨 설정
        /// </summary>
        /// <param name="labelText"></param>
        private void SetBigBossHPLabel(string labelText)
        {
            _labelBossHp.text = labelText;
        }

        /// <summary>
        /// 체력 라벨 갱신
        /// </summary>
        private void UpdateBossHPLabel()
        {
            // Shows _bossGaugeHp, the latest HP passed in, with thousands separators from
            // UI.AddThousandComma, not the HP the bars are still animating toward.
            _labelBossHp.text = UI.AddThousandComma(_bossGaugeHp);
        }

        /// <summary>
        /// 레이드 보스 k값(상수)을 가져온다
        /// </summary>
        /// <param name="raidBossLevel"></param>
        /// <returns></returns>
        private int GetConstValueK(int raidBossLevel)
        {
            // The K divisor used to size the steps in InitGaugeData comes from
            // TableRaidHpConstantValue for the given raid boss level.
            return TableRaidHpConstantValue.GetHpConstantValue(raidBossLevel);
        }
    }
}
