using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 앱을 연 링크 (creatureslink://쿠폰번호). 링크는 PlayerPrefs "scheme_creatures_link" 에 남아 있다.
    /// 로그인(재접속) 후 GET_MY_INFO 에 쿠폰 번호를 실어 보내고 링크를 지운다.
    /// </summary>
    public static class SchemeController
    {
        const string SchemeLinkKey = "scheme_creatures_link";
        const string SchemePrefix = "creatureslink://";

        /// <summary> 링크의 쿠폰 번호, 링크가 없으면 null </summary>
        public static string CouponNumber
        {
            get
            {
                string schemeLink = PlayerPrefs.GetString(SchemeLinkKey);
                if (string.IsNullOrEmpty(schemeLink) || schemeLink.StartsWith(SchemePrefix) == false)
                    return null;

                return schemeLink.Replace(SchemePrefix, string.Empty);
            }
        }

        public static void CleanUrl()
        {
            PlayerPrefs.DeleteKey(SchemeLinkKey);
        }
    }
}
