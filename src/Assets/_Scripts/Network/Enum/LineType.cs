/*
 * Line kinds are numbered 1 (PatchVersion) to 10 (BundleEnd), with None as 0 and no Count member.
 */
namespace Creatures
{
    /// <summary>
    /// 라인 타입
    /// @brief 
    /// </summary>
    public enum LineType
    {
        None = 0,
        PatchVersion,
        BundleStart,
        BundleName,
        BundleLanguage,
        BundleCrc,
        BundleVersion,
        BundleSize,
        BundleUrl,
        AssetName,
        BundleEnd,
    }
}
