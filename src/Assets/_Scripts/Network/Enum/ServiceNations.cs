namespace Creatures
{
    /// <summary>
    /// 서비스 국가 (빌드마다 하나, 로고 씬이 정한다)
    /// </summary>
    public enum ServiceNations
    {
        KOR = 0,        // 한국
        Global,         // 글로벌
        PG,             // 대만 (PG 마켓)
        MJ,             // 중국 (MJ 마켓)
        MJ_PANHO,       // 중국 심의 빌드
        TWN,            // 대만
        VNM,            // 베트남
        SEA,            // 동남아
        AUDIT,          // 심의 빌드
        GODLIKE,        // Godlike (태국)
        HWAN,           // 개발 서버
        JOON,           // 개발 서버
        MARKETING,      // 홍보 빌드
        USA,
        CHN,
        THA,

        GLOBAL = Global,
    }
}
