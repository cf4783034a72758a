using UnityEngine;
using System;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    /// <summary>
    /// 기기 서비스 모듈: 로그, 마켓 상품 ID, 로컬 푸시 예약, 로그인 때 받은 패키지 판촉 팝업 목록.
    /// 로컬 푸시는 예약 목록에 (ID, 알릴 시각, 문구 키) 로 남고, 취소하면 빠진다.
    /// </summary>
    public class ServiceModule : GSingleton<ServiceModule>
    {
        public class PackagePopup
        {
            public int popupId;
            public string url;
            public int popupType;
            public int firstPeriod;
            public int secondPeriod;
            public long lastPurchasedTime;
            public List<PackagePopupReward> packageList;
        }

        public class PackagePopupReward
        {
            public long seq;
            public int shopIndex;
            public List<Response.EventReward> rewardList;
        }

        class LocalNotification
        {
            public int id;
            public DateTime fireTime;
            public string messageKey;
        }

        public List<PackagePopup> packagePopupMainOpenList = new List<PackagePopup>();
        public List<PackagePopup> packagePopupShopOpenList = new List<PackagePopup>();
        public List<PackagePopup> packagePopupFailOpenList = new List<PackagePopup>();

        static List<LocalNotification> _reservedNotificationList = new List<LocalNotification>();
        static int _lastNotificationId = 0;
        static int _actionPointPushId = -1;
        static int _battlePointPushId = -1;

        #region Log
        public static void NativeLog(string log)
        {
            Debug.Log(log);
        }

        public static void NativeLogError(string log)
        {
            Debug.LogError(log);
        }
        #endregion

        /// <summary>
        /// 스토어 테이블의 마켓 상품 ID
        /// </summary>
        public static string GetProductID(int storeTableId)
        {
            if (CreaturesConfig.MarketPlatform == MarketPlatform.IOS)
                return TableStoreInfo.GetProductIdForIOS(storeTableId);

            return TableStoreInfo.GetProductIdForAndroid(storeTableId);
        }

        #region Local Push
        public static void AddLocalPushActionPoint(int waitingSecond)
        {
            CancelLocalPushActionPoint();
            _actionPointPushId = ReserveNotification(waitingSecond, "Push_ActionPointFull");
        }

        public static void CancelLocalPushActionPoint()
        {
            CancelReservedNotification(_actionPointPushId);
            _actionPointPushId = -1;
        }

        public static void AddLocalPushBattlePoint(int waitingSecond)
        {
            CancelLocalPushBattlePoint();
            _battlePointPushId = ReserveNotification(waitingSecond, "Push_BattlePointFull");
        }

        public static void CancelLocalPushBattlePoint()
        {
            CancelReservedNotification(_battlePointPushId);
            _battlePointPushId = -1;
        }

        // 무료 뽑기는 하루에 한 번 다시 열린다
        public static void AddLocalPushFreeGemGacha()
        {
            ReserveNotification(24 * 60 * 60, "Push_FreeGemGacha");
        }

        public static void AddLocalPushFreeCpGacha()
        {
            ReserveNotification(24 * 60 * 60, "Push_FreeCpGacha");
        }

        // 다시 접속하지 않은 사용자에게 (하루 뒤, 일주일 뒤)
        public static void AddLocalPushRetention24h()
        {
            UserSaveGameData userSaveGameData = UserSaveGameData.instance;
            CancelReservedNotification(userSaveGameData.localPushId24h);
            userSaveGameData.localPushId24h = ReserveNotification(24 * 60 * 60, "Push_Retention24h");
        }

        public static void AddLocalPushRetention7day()
        {
            UserSaveGameData userSaveGameData = UserSaveGameData.instance;
            CancelReservedNotification(userSaveGameData.localPushId7Day);
            userSaveGameData.localPushId7Day = ReserveNotification(7 * 24 * 60 * 60, "Push_Retention7day");
        }

        public static void CancelReservedNotification(int notificationId)
        {
            _reservedNotificationList.RemoveAll(notification => notification.id == notificationId);
        }

        public static void CancelAllLocalNotification()
        {
            _reservedNotificationList.Clear();
        }

        static int ReserveNotification(int waitingSecond, string messageKey)
        {
            LocalNotification notification = new LocalNotification();
            notification.id = ++_lastNotificationId;
            notification.fireTime = DateTime.Now.AddSeconds(waitingSecond);
            notification.messageKey = messageKey;
            _reservedNotificationList.Add(notification);

            NativeLog(" Log> Local push " + notification.id + " : " + messageKey + " at " + notification.fireTime);
            return notification.id;
        }
        #endregion
    }
}
