namespace Creatures
{
    /// <summary>
    /// 패키지 판촉 팝업 종류 (서버 popup_list 의 popup_type)
    /// </summary>
    public enum PackagePopupType
    {
        None = 0,
        Force = 1,                                      // 로비 진입 때 (MainPackagePopup_)
        CashShopBefore = 2,                             // 상점 들어가기 전
        CashShopFail = 3,                               // 전투 실패 뒤 (FailPackagePopup_)
    }
}
