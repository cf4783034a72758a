/*
 * Loads the creature skill table from a tab-separated text resource into a dictionary of
 * TableCreatureSkillData keyed by each row's no column, and serves its columns through static
 * getters on the shared instance. Localized strings come from a second, per-language resource and
 * are written into the existing records by ReloadStringSheet. The constructor does this once.
 * GetData, GetSheet, GetName and GetDescription do it again whenever StringTableLoader's current
 * language differs from the one last loaded. The GetResult methods at the end turn a skill's
 * value, multi or ratio column into an effect amount.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Creatures
{
    /// <summary>
    /// Every static member reads through instance, so all callers share one parsed sheet and one
    /// loaded language.
    /// </summary>
    internal class TableCreatureSkill : GSingleton<TableCreatureSkill>
    {
        #region Variables
        /// <summary>
        /// Language whose strings were last applied to the records; it holds the enum's default
        /// until ReloadStringSheet accepts a language, and the getters compare it with the current
        /// language to decide on a reload.
        /// </summary>
        private Language _localize;
        /// <summary>
        /// Localized columns of each row, keyed by row number, with the number column removed; it
        /// is rebuilt from scratch on each accepted reload.
        /// </summary>
        private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
        /// <summary>
        /// Parsed rows keyed by their no column; ReloadStringSheet writes localized strings into
        /// these same objects instead of replacing them.
        /// </summary>
        private Dictionary<int, TableCreatureSkillData> _sheet = new Dictionary<int, TableCreatureSkillData>();
        #endregion

        #region Properties
        public Language localize { get { return _localize; } }
        #endregion

        #region Constructor
        /// <summary>
        /// The base table must be fully parsed before the strings are applied, because
        /// ReloadStringSheet writes into rows that already exist.
        /// </summary>
        public TableCreatureSkill()
        {
            TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/120_CreatureSkill", typeof(TextAsset));
            string[] lineSplit = textAsset.text.Split('\n');
            // Starts at 1 because the first line holds column headers.
            for (int i = 1; i < lineSplit.Length; i++)
            {
                // Keeping only the text before the first '\r' drops the carriage return of CRLF
                // line endings, so the last column parses the same for LF and CRLF files.
                string[] line = lineSplit[i].Split('\r');
                string[] splitData = line[0].Split('\t');
                // A line with one or no tab-separated field is not a data row, for example the
                // empty string after a trailing newline.
                if (splitData.Length <= 1) { continue; }
                TableCreatureSkillData data = new TableCreatureSkillData(splitData);
                // Dictionary.Add throws ArgumentException on a repeated no, so each row number
                // must appear only once in the file.
                _sheet.Add(data.no, data);
            }

            // Runs only after every row is in _sheet, because ReloadStringSheet indexes _sheet by
            // each localized row number.
            ReloadStringSheet(StringTableLoader.instance.curLanguage);
        }
#endregion
        #region Table data controll functions
        /// <summary>
        /// Counts parsed rows only and does not check the language.
        /// </summary>
        public static int GetTableCount()
        {
            return instance._sheet.Count;
        }

        /// <summary>
        /// Strings are reloaded first when the language has changed, so the returned record carries
        /// current text. A missing tableNo throws KeyNotFoundException with no log.
        /// </summary>
        public static TableCreatureSkillData GetData(int tableNo)
        {
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo];
        }

        /// <summary>
        /// Returns the live dictionary itself, so changes made by the caller affect every later
        /// lookup. Strings are refreshed first, as in GetData.
        /// </summary>
        public static Dictionary<int, TableCreatureSkillData> GetSheet()
        {
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet;
        }

        /// <summary>
        /// The key check only logs. For a missing tableNo the indexer below still throws
        /// KeyNotFoundException right after the error is written. Every column getter from here to
        /// GetSound follows this pattern.
        /// </summary>
        public static int GetNo(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].no;
        }

        public static string GetID(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].iD;
        }

        /// <summary>
        /// GetName and GetDescription are the only column getters that refresh strings before
        /// reading; the rest never compare languages.
        /// </summary>
        public static string GetName(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo].name;
        }

        public static SkillCasterType GetCaster(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].caster;
        }

        public static SkillPrimaryType GetPrimaryType(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].primaryType;
        }

        public static SkillSecondaryType GetSecondaryType(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].secondaryType;
        }

        public static ElementalType GetElemental(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].elemental;
        }

        public static int GetRange(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].range;
        }

        public static int GetMaxEnergy(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].maxEnergy;
        }

        public static int GetMaxEnergyStackCount(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].maxEnergyStackCount;
        }

        public static int GetMaxSkillLevel(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].maxSkillLevel;
        }

        public static int GetDuration(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].duration;
        }

        /// <summary>
        /// Read by GetResultByValue.
        /// </summary>
        public static int GetValue(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].value;
        }

        /// <summary>
        /// Read by GetResultByMulti, which scales a base value by it.
        /// </summary>
        public static float GetMulti(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].multi;
        }

        /// <summary>
        /// Read by both GetResultByRatio and GetResultHealRatio.
        /// </summary>
        public static float GetRatio(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].ratio;
        }

        public static int GetIncreaseValue(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].increaseValue;
        }

        public static float GetIncreaseMulti(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].increaseMulti;
        }

        public static float GetIncreaseRatio(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].increaseRatio;
        }

        public static int GetUpgradeValue(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].upgradeValue;
        }

        public static float GetUpgradeMulti(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].upgradeMulti;
        }

        public static float GetUpgradeRatio(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].upgradeRatio;
        }

        public static int GetChainedSkillNo(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].chainedSkillNo;
        }

        public static int GetChainSkillActiveProb(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].chainSkillActiveProb;
        }

        public static int GetDuelSkillEffNo(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].duelSkillEffNo;
        }

        public static int GetSkillActivePoint(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].skillActivePoint;
        }

        public static int GetSkillRunCount(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].skillRunCount;
        }

        public static int GetMultiHitCount(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].multiHitCount;
        }

        public static ActiveType GetActivePoint(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].activePoint;
        }

        public static RaceType GetTargetRace(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].targetRace;
        }

        public static ElementalType GetTargetElemental(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].targetElemental;
        }

        public static CreatureStatType GetTargetClass(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].targetClass;
        }

        public static int GetActiveCombo(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].activeCombo;
        }

        public static int GetInterval(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].interval;
        }

        public static float GetTargetHpRatioAbove(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].targetHpRatioAbove;
        }

        public static float GetTargetHpRatioBelow(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].targetHpRatioBelow;
        }

        public static GradeType GetCreatureAbilityGrade(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].creatureAbilityGrade;
        }

        /// <summary>
        /// Like GetName, this reloads before reading, so a language switch shows up here even if no
        /// other refreshing getter ran since the switch.
        /// </summary>
        public static string GetDescription(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo].description;
        }

        public static string GetCastingEffect(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].castingEffect;
        }

        public static EffectTargetType GetActiveEffectTarget(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].activeEffectTarget;
        }

        public static EffectActionType GetActiveEffectAction(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].activeEffectAction;
        }

        public static float GetActiveEffectTime(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].activeEffectTime;
        }

        public static float GetActiveEffectDestroyTime(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].activeEffectDestroyTime;
        }

        public static EffectSprayType GetActiveEffectSpray(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].activeEffectSpray;
        }

        public static string GetActiveEffect(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].activeEffect;
        }

        public static EffectTargetType GetAfterEffectTarget(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].afterEffectTarget;
        }

        public static float GetAfterEffectTime(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].afterEffectTime;
        }

        public static float GetAfterEffectDestroyTime(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].afterEffectDestroyTime;
        }

        public static string GetAfterEffect(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].afterEffect;
        }

        public static string GetDurationEffect(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].durationEffect;
        }

        public static string GetPreturnEffect(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].preturnEffect;
        }

        public static string GetDurationIconName(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].durationIconName;
        }

        public static float GetAddEffectTime(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].addEffectTime;
        }

        public static string GetAddEffectName(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].addEffectName;
        }

        public static string GetDeactiveEffect(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].deactiveEffect;
        }

        public static string GetSound(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].sound;
        }
#endregion
        #region Localization functions
        /// <summary>
        /// Replaces the localized text of every row listed in the per-language file. Language.None
        /// and the language already loaded both return at once, so the language checks in the
        /// getters cost only a comparison until the language actually changes.
        /// </summary>
        public void ReloadStringSheet(Language nation)
        { 
            if (nation == Language.None)
            {
                return;
            }

            if (_localize == nation)
            {
                return;
            }

            // The new language is recorded and the previous language's strings are discarded
            // before the new file is read.
            _localize = nation;
            _stringSheet.Clear();
            // The resource name ends with the enum value's name as produced by string
            // concatenation, so each selectable Language needs a matching file under
            // TableDataLocalize.
            string textPath = "TableDataLocalize/120_CreatureSkill_" + nation;
            TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource(textPath, typeof(TextAsset));
            string[] lineSplit = textAsset.text.Split('\n');
            // Same line handling as the constructor: the header is skipped, '\r' is trimmed and
            // lines with one field are ignored.
            for (int i = 1; i < lineSplit.Length; i++)
            {
                string[] line = lineSplit[i].Split('\r');
                string[] splitData = line[0].Split('\t');
                if (splitData.Length <= 1) { continue; }
                // Column 0 must be an integer row number; otherwise Convert.ToInt32 throws
                // FormatException.
                int lineNo = Convert.ToInt32(splitData[0]);
                List<string> localData = new List<string>();
                // Copies the remaining columns in order. For a line "1001<tab>Fire Bolt<tab>Hits
                // one enemy", lineNo is 1001 and localData is ["Fire Bolt", "Hits one enemy"];
                // ChangeLocalizeData receives them by position.
                for (int tempIndex = 1; tempIndex < splitData.Length; tempIndex++)
                {
                    localData.Add(splitData[tempIndex]);
                }
                // A row number repeated in the localized file throws here. One that is absent from
                // the base table throws KeyNotFoundException on the next line. So the localized
                // file may hold only numbers the base table has, each once.
                _stringSheet.Add(lineNo, localData);
                // The record receives the same list object that is stored in _stringSheet.
                _sheet[lineNo].ChangeLocalizeData(localData);
            }
        }
#endregion

        #region Result Multi By Table Data
        /// <summary>
        /// Skill Table의 값으로 효과를 계산한다.
        /// </summary>
        /// <param name="skillTableIndex">Skill Table Index</param>
        public static float GetResultByValue(int skillTableIndex)
        {
            // Returns the value column unchanged, widened to float, with no base value involved;
            // value 150 gives 150.0.
            return TableCreatureSkill.GetValue(skillTableIndex);
        }

        /// <summary>
        /// Skill Table의 값으로 효과를 계산한다.
        /// </summary>
        /// <param name="skillTableIndex">Skill Table Index</param>
        /// <param name="baseValue">증폭할 기본값(예: 공격력, 체력, 방어력)</param>
        public static float GetResultByMulti(int skillTableIndex, float baseValue)
        {
            // Scales baseValue by the multi column: baseValue 200 with multi 1.5 gives 300.
            return baseValue * TableCreatureSkill.GetMulti(skillTableIndex);
        }

        /// <summary>
        /// Skill Table의 값으로 효과를 계산한다.
        /// </summary>
        /// <param name="skillTableIndex">Skill Table Index</param>
        /// <param name="baseValue">증폭할 기본값(예: 공격력, 체력, 방어력)</param>
        public static float GetResultByRatio(int skillTableIndex, float baseValue)
        {
            // Same shape as GetResultByMulti but uses the ratio column: baseValue 200 with ratio
            // 0.25 gives 50.
            return baseValue * TableCreatureSkill.GetRatio(skillTableIndex);
        }

        /// <summary>
        /// 회복일 경우 RATIO에 맵핑한다.
        /// </summary>
        /// <param name="skillTableIndex">Skill Table Index</param>
        public static float GetResultHealRatio(int skillTableIndex, float maxHP)
        {
            // The heal amount is the ratio share of maxHP: maxHP 1000 with ratio 0.2 heals 200.
            // Like the other GetResult methods, this goes through a getter that never reloads
            // strings.
            return maxHP * TableCreatureSkill.GetRatio(skillTableIndex);
        }
#endregion
    }
}
