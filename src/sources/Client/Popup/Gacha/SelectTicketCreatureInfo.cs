/*
 * Fills a creature detail panel from static table data for one table index, showing the creature's
 * grade backgrounds, name, race, element, rarity star, illustration, portrait, level-1 stats and
 * leader and active skill text. OnInit must run first: it binds every widget by its child position
 * and creates the portrait. SetData then builds a transient CreatureData for the index. It reads
 * the rest from TableCreature and TableCreatureSkill, passing the transient record wherever stats
 * or skill levels are needed.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using Creatures;

namespace Creatures
{
	internal class SelectTicketCreatureInfo : UIBaseObject
	{
		/// <summary>
		/// Keyed by child position under the background parent; SetData writes keys 0 to 5, so that
		/// parent needs at least six UISprite children.
		/// </summary>
		Dictionary<int, UISprite>			_dicBgSprite = new Dictionary<int, UISprite>();
		UILabel 							_labelCreatureName;
			
		UILabel 							_labelCreatureType;
		UISprite 							_sprElemental;
		/// <summary>
		/// Star objects under the rarity parent; SetData shows at most one of them and hides the
		/// rest.
		/// </summary>
		Dictionary<int, GameObject>			_rarityStartList = new Dictionary<int,GameObject>();
		UISprite 							_sprIllust;
		IconPortrait						_portrait;
		UILabel 							_labelLevel;
		UILabel 							_labelCost;
		UILabel 							_labelHp;
		UILabel 							_labelAtaack;
		UILabel 							_labelDef;
		
		GameObject							_skillInfoParentGObj;
		UILabel 							_labelLeaderSkillName;
		UISprite 							_sprLeaderSkillIcon;
		UILabel 							_labelLeaderSkillDesc;
		UILabel 							_labelActiveSkillName;
		UILabel 							_labelActiveSkillDesc;
		
		/// <summary>
		/// Binds widgets purely by child index 0 to 12, so reordering the prefab's children binds
		/// the wrong components or throws KeyNotFoundException from the dictionary indexer.
		/// </summary>
		public override void OnInit ()
		{
			Dictionary<int, GameObject> childList = UI.GetUIChildList<GameObject>(this.gameObject);

			GameObject bgParent = childList[0];
			_dicBgSprite = UI.GetUIChildList<UISprite>(bgParent);
			_labelCreatureName = childList[1].GetComponent<UILabel>();
			_labelCreatureType = childList[2].GetComponent<UILabel>();
			_sprElemental = childList[3].GetComponent<UISprite>();
			GameObject rarityParent = childList[4];
			_rarityStartList = UI.GetUIChildList<GameObject>(rarityParent);
			_sprIllust = childList[5].GetComponent<UISprite>();

			Transform option = childList[6].transform;
			// Creates the portrait prefab under child 6 each time OnInit runs.
			_portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", option).GetComponent<IconPortrait>();

			_labelLevel = childList[7].GetComponent<UILabel>();
			_labelCost = childList[8].GetComponent<UILabel>();
			_labelHp = childList[9].GetComponent<UILabel>();
			_labelAtaack = childList[10].GetComponent<UILabel>();
			_labelDef = childList[11].GetComponent<UILabel>();

			_skillInfoParentGObj = childList[12];
			Dictionary<int,GameObject> skillInfoChildList = UI.GetUIChildList<GameObject>(_skillInfoParentGObj);
			// Skill child key 0 is never bound; the five skill widgets sit at keys 1 to 5.
			_labelLeaderSkillName = skillInfoChildList[1].GetComponent<UILabel>();
			_sprLeaderSkillIcon = skillInfoChildList[2].GetComponent<UISprite>();
			_labelLeaderSkillDesc = skillInfoChildList[3].GetComponent<UILabel>();
			_labelActiveSkillName = skillInfoChildList[4].GetComponent<UILabel>();
			_labelActiveSkillDesc = skillInfoChildList[5].GetComponent<UILabel>();

			base.OnInit();
		}
		
		/// <summary>
		/// Needs OnInit to have run, since every field it writes is bound there; it can be called
		/// again to show another index.
		/// </summary>
		public void SetData(int tableIndex)
		{
			// Clears the portrait before it is refilled from the new record further down.
			_portrait.ResetSlot();
			
			// Transient record for tableIndex, with -1 as its first argument and 1 for the next
			// two; the portrait, the three base stats and the active skill's level all read from
			// it.
			CreatureData insCreatureData = new CreatureData(-1, tableIndex, 1, 1, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);
			
			//========================================================================================================
			
			_dicBgSprite[0].spriteName			= string.Format("img_contents_border_0{0}", UI.ToInt(TableCreature.GetGradeType(tableIndex)));
			// The grade number follows a literal 0, so grade 3 gives "img_creaturepopup_bg_03",
			// while a grade of 12 would give "..._012".
			_dicBgSprite[1].spriteName			= string.Format("img_creaturepopup_bg_0{0}", UI.ToInt(TableCreature.GetGradeType(tableIndex)));
			_dicBgSprite[2].spriteName			= string.Format("img_creaturepopup_0{0}", UI.ToInt(TableCreature.GetGradeType(tableIndex)));
			// Keys 2, 3 and 4 all get the same sprite name.
			_dicBgSprite[3].spriteName			= string.Format("img_creaturepopup_0{0}", UI.ToInt(TableCreature.GetGradeType(tableIndex)));
			_dicBgSprite[4].spriteName			= string.Format("img_creaturepopup_0{0}", UI.ToInt(TableCreature.GetGradeType(tableIndex)));
			_dicBgSprite[5].spriteName			= string.Format("img_illust_bg_0{0}", UI.ToInt(TableCreature.GetGradeType(tableIndex)));
			
			_labelCreatureName.text = TableCreature.GetName(tableIndex);
			// The race value's name is the localization key.
			_labelCreatureType.text = Localization.Get(TableCreature.GetRace(tableIndex).ToString());
			_sprElemental.spriteName = UIFindFileName.GetElementalIconFileName(TableCreature.GetElemental(tableIndex));
			
			int rarity = TableCreature.GetRarity(tableIndex);
			Dictionary<int, GameObject>.Enumerator rarityEnumItr = _rarityStartList.GetEnumerator();
			int rarityIndex = 0;
			GameObject childrarityStartObj = null;
			// Matches rarity against a running position counter, not the dictionary key: rarity 3
			// shows the third enumerated star and hides the others, and a rarity of 0 or past the
			// star count hides all of them.
			while(rarityEnumItr.MoveNext())
			{
				childrarityStartObj = rarityEnumItr.Current.Value;
				if(rarity == (rarityIndex + 1))
				{
					childrarityStartObj.SetActive(true);
					Util.GameContents.GetOneStarImgName(childrarityStartObj.transform);
				}
				else
					childrarityStartObj.SetActive(false);
				rarityIndex++;
			}
			
			string atlasFileName = TableCreature.GetIllustAtlasName(tableIndex);
			string illustFileName = TableCreature.GetIllustName(tableIndex);
			// Swaps the illustration sprite's atlas as well as its sprite, as illustrations may
			// live in different atlases.
			Util.ATLAS.ChangeAtlasWithSprite(_sprIllust, atlasFileName, illustFileName);
			_portrait.SetPortrait(insCreatureData);
			// Fixed at 1 to agree with the level-1 record whose stats are shown below.
			_labelLevel.text = "1";
			_labelCost.text = TableCreature.GetCost(tableIndex).ToString();
			int creatureHp = Util.GameContents.GetCreatureBaseHp(insCreatureData, false);
			int creatureAtk = Util.GameContents.GetCreatureBaseAttack(insCreatureData, false);
			int creatureDef = Util.GameContents.GetCreatureBaseDefense(insCreatureData, false);
			_labelHp.text = creatureHp.ToString();
			_labelAtaack.text = creatureAtk.ToString();
			_labelDef.text = creatureDef.ToString();
			
			//========================================================================================================
			
			int intLeaderSkillNum = TableCreature.GetLeaderSkill(tableIndex);
			// A skill number of zero or less means no leader skill.
			if(intLeaderSkillNum > 0)
			{
				// " [ffffff]" is an NGUI colour tag, so the skill name after the localized prefix
				// renders white.
				_labelLeaderSkillName.text = Util.Text.StringFormat(Localization.Get("LSkill"), " [ffffff]", TableCreatureSkill.GetName(intLeaderSkillNum));
				StringBuilder strsbLeaderSkillDesc = new StringBuilder();
				// The description is a format string whose {0}, {1} and {2} take the skill's
				// value, multiplier and ratio, all computed at skill level 1 and upgrade 0.
				strsbLeaderSkillDesc.AppendFormat(TableCreatureSkill.GetDescription(intLeaderSkillNum), Util.GameContents.GetSkillValue(intLeaderSkillNum, 1, 0), Util.GameContents.GetSkillMulti(intLeaderSkillNum, 1, 0), Util.GameContents.GetSkillRatio(intLeaderSkillNum, 1, 0));
				
				//듀얼 스킬에 포함되어 있는 경우 스킬 효과 설명 붙이기
				int skillEffectIndex = TableCreatureSkill.GetDuelSkillEffNo(intLeaderSkillNum);
				// A positive effect number adds that effect's description on a new line with the
				// same level-1 values.
				if(skillEffectIndex > 0)
				{
					strsbLeaderSkillDesc.Append("\n");
					strsbLeaderSkillDesc.AppendFormat(TableCreatureSkill.GetDescription(skillEffectIndex), Util.GameContents.GetSkillValue(skillEffectIndex, 1, 0), Util.GameContents.GetSkillMulti(skillEffectIndex, 1, 0), 
					                                  Util.GameContents.GetSkillRatio(skillEffectIndex, 1, 0));
				}	
				
				_sprLeaderSkillIcon.spriteName = TableCreatureSkill.GetDurationIconName(intLeaderSkillNum);
				_labelLeaderSkillDesc.text = strsbLeaderSkillDesc.ToString();	
			}
			else
			{
				_labelLeaderSkillName.text = Localization.Get("LSkillNameNone");
				_labelLeaderSkillDesc.text = string.Empty;
				// Only this branch touches the icon's active state; the branch above sets only its
				// sprite name.
				_sprLeaderSkillIcon.gameObject.SetActive(false);
			}
			
			// Unlike the leader skill, the active skill's values use the record's skillLevel and
			// skillUpgradeLevel.
			int intUnitSkillNum = TableCreature.GetUnitSkill(tableIndex);
			if(intUnitSkillNum > 0)
			{
				// The name ends with " Lv" and the record's skill level.
				_labelActiveSkillName.text = Util.Text.StringFormat(Localization.Get("ASkill"), " [ffffff]", TableCreatureSkill.GetName(intUnitSkillNum), " Lv", insCreatureData.skillLevel.ToString());
				StringBuilder strsbActiveSkillDesc = new StringBuilder();
				strsbActiveSkillDesc.AppendFormat(TableCreatureSkill.GetDescription(intUnitSkillNum), Util.GameContents.GetSkillValue(intUnitSkillNum, insCreatureData.skillLevel, insCreatureData.skillUpgradeLevel), 
				                                  Util.GameContents.GetSkillMulti(intUnitSkillNum, insCreatureData.skillLevel, insCreatureData.skillUpgradeLevel), Util.GameContents.GetSkillRatio(intUnitSkillNum, insCreatureData.skillLevel, insCreatureData.skillUpgradeLevel) );
				
				int intChainSkillNum = TableCreatureSkill.GetChainedSkillNo(intUnitSkillNum);
				// A chained skill's description is appended on a new line, computed at the same
				// level and upgrade as the main skill.
				if(intChainSkillNum > 0)
				{
					strsbActiveSkillDesc.Append("\n");
					strsbActiveSkillDesc.AppendFormat(TableCreatureSkill.GetDescription(intChainSkillNum), Util.GameContents.GetSkillValue(intChainSkillNum, insCreatureData.skillLevel, insCreatureData.skillUpgradeLevel), 
					                                  Util.GameContents.GetSkillMulti(intChainSkillNum, insCreatureData.skillLevel, insCreatureData.skillUpgradeLevel), Util.GameContents.GetSkillRatio(intChainSkillNum, insCreatureData.skillLevel, insCreatureData.skillUpgradeLevel) );
				}
				
				_labelActiveSkillDesc.text = strsbActiveSkillDesc.ToString();
			}
			else
			{
				// The active skill has no icon, so only the two labels are reset here.
				_labelActiveSkillName.text = Localization.Get("ASkillNameNone");
				_labelActiveSkillDesc.text = string.Empty;
			}
		}
	}
}
