namespace Creatures
{
	///<
	/// @brief 길드 경험치.
	///
	public enum GuildExpFunction
	{
		None = 0,

		ApConsume, //<AP소모 (숫자로 입력된 경험치)
		BpConsume, //<BP소모 (숫자로 입력된 경험치)
		GoldDonate, //<골드기부 (숫자로 입력된 경험치)
		BronzeAmmonDonate, //<동전기부
		SilverAmmonDonate, //<은전기부
		GoldAmmonDonate, //<금전기부
		GuildAttendance, //<연금수령
		CreatureDonateFirst, //<크리쳐기부1
		CreatureDonateSecond, //<크리쳐기부2
		CreatureDonateThird, //<크리쳐기부3
		CreatureDonateForth, //<크리쳐기부4
		CreatureDonateFifth, //<크리쳐기부5
		CreatureDonateSixth, //<>크리쳐기부6
		StageModeClear, //<던전 클리어 (여기는 던전 레벨 * 2500)
		InfiniteTowerEnter, //<무한의 탑 입장(1회당 100)
		BloodyArenaEnter, //<도전의 탑 입장(1회당 100)
		RaidEnter, //<레이드 입장(1회당 100)
		PvpWin, //<PVP승리시(1회당 100)
		Count,
	};
}
