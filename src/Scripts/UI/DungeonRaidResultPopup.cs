/*
 * Shows the result screen when a raid dungeon ends. OnInitialize caches the parts, hides all rank
 * badges, empties the gauge and disables the exit button. OpenPopup, which expects totalDamage to
 * be set by the owner beforehand, hides the dungeon text, marks the boss eliminated when it is
 * missing or at 0 HP, loads its portrait, and prints total and current damage before enabling
 * exit. Half a second later RaidResutDirection fetches the grade thresholds and SetGrade shows a
 * rank badge and fills the gauge. The exit button moves on to the contents scene.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 인게임에서 레이드 던전을 클리어 했을때 나오는 UI
	/// 결과 UI
	/// </summary>
	public class DungeonRaidResultPopup : PopupBase 
	{
		public enum Parts
		{
			Eliminate = 1,
			BossPortrait,
			Rank,
			TotalDamage,
			CurrentDamage,
			GaugeRankC,
			GaugeRankB,
			GaugeRankA,
			GaugeRankS,
			GaugeRank,
			ExitButton
		}

		UISprite		_eliminateSprite;
		UISprite		_bossPortraitImage;
		GameObject		_rankC;
		GameObject		_rankB;
		GameObject		_rankA;
		GameObject		_rankS;
		UILabel			_totalDamageLabel;
		UILabel			_currentDamageLabel;
		UISprite		_checkMarkRankC;
		UISprite		_checkMarkRankB;
		UISprite		_checkMarkRankA;
		UISprite		_checkMarkRankS;
		UISprite		_gaugeRank;

		UIButton		_exitButton;

		/// <summary>
		/// _totalDamage is supplied through totalDamage; _currentDamage is worked out in OpenPopup
		/// from the boss HP.
		/// </summary>
		int				_totalDamage;
		int				_currentDamage;

		public DungeonRaidResultPopup(){}
		

		public int		totalDamage
		{
			get{return _totalDamage;}
			set{_totalDamage = value;}
		}

		/// <summary>
		/// 초기화
		/// </summary>
		public override void OnInitialize()
		{
			_eliminateSprite = GetPart<UISprite>(Parts.Eliminate);

			GameObject bossPortraitFrame = GetPart<GameObject>(Parts.BossPortrait);

			// Takes the second UISprite under the frame as the portrait image; the sprite at index
			// 0 is left alone.
			_bossPortraitImage  = UI.GetUIChildList<UISprite>(bossPortraitFrame)[1];
			

			Transform rank = GetPart<Transform>(Parts.Rank);
			// Badge children are found by name, and all start hidden so SetGrade can switch on at
			// most one.
			_rankC = rank.FindChild("01_C").gameObject;
			_rankB = rank.FindChild("02_B").gameObject;
			_rankA = rank.FindChild("03_A").gameObject;
			_rankS = rank.FindChild("04_S").gameObject;
			_rankC.gameObject.SetActive(false);
			_rankB.gameObject.SetActive(false);
			_rankA.gameObject.SetActive(false);
			_rankS.gameObject.SetActive(false);

			_totalDamageLabel = GetPart<UILabel>(Parts.TotalDamage);
			_currentDamageLabel = GetPart<UILabel>(Parts.CurrentDamage);

			_checkMarkRankC = GetPart<UISprite>(Parts.GaugeRankC).transform.FindChild("CheckMark").GetComponent<UISprite>();
			_checkMarkRankB = GetPart<UISprite>(Parts.GaugeRankB).transform.FindChild("CheckMark").GetComponent<UISprite>();
			_checkMarkRankA = GetPart<UISprite>(Parts.GaugeRankA).transform.FindChild("CheckMark").GetComponent<UISprite>();
			_checkMarkRankS = GetPart<UISprite>(Parts.GaugeRankS).transform.FindChild("CheckMark").GetComponent<UISprite>();

			//display gauge
			_gaugeRank = GetPart<UISprite>(Parts.GaugeRank);
			_gaugeRank.fillAmount = 0f;

			

			_exitButton = GetPart<UIButton>(Parts.ExitButton);
			EventDelegate.Add(_exitButton.onClick, NextContentsUIScene);
			// Stays disabled until OpenPopup has filled in the results.
			_exitButton.isEnabled = false;
		}

		/// <summary>
		/// 오픈
		/// </summary>
		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);

			// 던지전 UI를 비활성화
			GameHandler.direction.EnableDungeonTextRoot(false);

			// The first red team creature is treated as the boss; an empty red team counts as an
			// eliminated boss.
			CreatureActivatior bossCreature = GameHandler.data.redTeamCreatures.Count > 0 ? GameHandler.data.redTeamCreatures[0] : null;


			if(bossCreature != null && bossCreature.GetCreatureHp() >0)
				_eliminateSprite.gameObject.SetActive(false);
			else
				_eliminateSprite.gameObject.SetActive(true);
			

			//보스 포트레이트 이미지 데이터에 따라 변경
			if(bossCreature != null)
			{
				string atlasName = TableCreature.GetIngamePotraitAtlasName(bossCreature.GetCreatureGameData().tableIndex);
				string imageName = TableCreature.GetInGamePortraitName(bossCreature.GetCreatureGameData().tableIndex);

				//IF IMAGE NAME IS NULL, SEARCH FOR NONE IMAGE
				if(string.IsNullOrEmpty(imageName) == true)
				{
					// Falls back to a placeholder sprite name when the table gives none; the atlas
					// name is used as it comes.
					imageName = "ui_portrait_none";
				}


				//변경
				Util.ATLAS.ChangeAtlasWithSprite(_bossPortraitImage, atlasName, imageName);
			}

			//dealing
			_totalDamageLabel.text = string.Format("{0:#,###0}",_totalDamage);

			//set current damage
			float totalBossHpValue	= GSingleton<StorageDungeon>.instance.raidBossHp;


			//현재 까지의 데미지 계산
			if(GameHandler.data.redTeamCreatures.Count == 0)
			{
				// Damage done is boss HP minus remaining HP, e.g. raidBossHp 50000 with 12000 left
				// gives 38000; with no red team left the full HP counts.
				_currentDamage = (int)totalBossHpValue;
			}
			else
			{
				_currentDamage = (int)totalBossHpValue - bossCreature.GetCreatureHp();
			}

			// The format adds group separators, e.g. 1234567 prints as 1,234,567 and 0 as 0.
			_currentDamageLabel.text = string.Format("{0:#,###0}",_currentDamage);
			_gaugeRank.fillAmount = 0f;

			_exitButton.isEnabled = true;

			List<int> bossHpValues = TableInitData.GetDealingForGradeList(1);
			List<int> damageGrades = new List<int>();

			float totalHp = GSingleton<StorageDungeon>.instance.raidBossHp;

			// Grades appear 0.5 s later through Invoke by method name, so renaming
			// RaidResutDirection stops the call without a compile error.
			Invoke("RaidResutDirection",0.5f);
		}

		void RaidResutDirection()
		{
			List<int> bossHpValues = TableInitData.GetDealingForGradeList(1);
			List<int> damageGrades = new List<int>();

			// Fills damageGrades with thresholds ordered from S down to C, the order SetGrade
			// reads them in.
			Util.GameContents.GetRaidDamageGradeList(ref damageGrades);

			SetGrade(_totalDamage, damageGrades);
		}

		/// <summary>
		/// Shows the badge for the highest threshold reached: index 0 is S, 1 A, 2 B, 3 C. With
		/// thresholds 1000, 600, 300, 100 and 700 damage, only A shows and the gauge fills 700/1000
		/// = 0.7. Below the last threshold no badge shows, and the gauge is always scaled against
		/// the S threshold.
		/// </summary>
		void SetGrade(int totalDamage, List<int> damageGrades)
		{
			if(totalDamage >= damageGrades[0])
			{
				_rankS.gameObject.SetActive(true);
			}
			else if(totalDamage >= damageGrades[1] && totalDamage < damageGrades[0])
			{
				_rankA.gameObject.SetActive(true);
			}
			else if(totalDamage >= damageGrades[2] && totalDamage < damageGrades[1])
			{
				_rankB.gameObject.SetActive(true);
			}
			else if(totalDamage >= damageGrades[3] && totalDamage < damageGrades[2])
			{
				_rankC.gameObject.SetActive(true);
			}

			_gaugeRank.fillAmount = (float)totalDamage/(float)damageGrades[0];
		}

		/// <summary>
		/// Exit button handler; leaves the result screen for the contents scene.
		/// </summary>
		public void NextContentsUIScene()
		{
			GameHandler.dungeonUI.GotoContentsScene();
		}
	}
}
