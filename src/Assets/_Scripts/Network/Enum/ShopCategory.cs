namespace Creatures
{
    /// <summary>
    /// 상점 분류 (TableShopMain 의 행 번호, TableStoreInfo 의 storeType)
    /// </summary>
    public enum ShopCategory
    {
        None = 0,
        Gamble = 1,                     // 영웅 뽑기
        ItemGamble = 2,                 // 아이템 뽑기
        Cp = 3,                         // CP 뽑기
        Charge = 4,                     // 루비 충전 (마켓별 목록은 ChargeXXX)
        Vip = 5,
        PackageShop = 6,
        SpecialBoxShop = 7,
        GoldShop = 8,
        ApBp = 9,
        Event = 10,
        HardMode = 11,
        DCShop = 12,
        ADShop = 13,
        ADGMToolShop = 14,
        Guild = 15,
        RpShop = 16,
        MasterGuild = 17,
        ArtifactEvolutionMaterial = 18, // 상품에 연결할 수 있는 마지막 상점
        ChargeKorGoogle = 19,
        ChargeGlobal = 20,
        TutorialGamble = 21,
        TutorialCpGamble = 22,
        TutorialItemGamble = 23,        // TableShopMain 23 번 (튜토리얼 상품)
        ChargePG = 24,
        ChargeGL = 25,
        ChargeMJ = 26,
    }
}
