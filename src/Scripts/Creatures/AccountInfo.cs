/*
 * Keeps the current account identity in one shared AccountData instance and forwards field access,
 * saving and file deletion to it. A guest identity comes from the device identifier, which
 * GenerateDeviceID copies into both the email and the SNS id. SetUserAccount, SetMJUserAccount and
 * the Generate methods change fields in memory only, so WriteUserAccount or SaveAccountData must
 * follow for the change to reach the file. LoadUserAccount reads the saved file and reports an
 * account only when a non-empty SNS id was stored.
 */
using UnityEngine;

using System.IO;
using creatures;
using Request = creatures.Request;

namespace Creatures
{
    public class AccountInfo : GSingleton< AccountInfo >
    {
        private AccountData _accountData = new AccountData();
        /// <summary>
        /// Empty until GetDeviceUniqueId first runs; after that the cached value is returned for
        /// the life of the instance.
        /// </summary>
        private string _deviceUniqueId = string.Empty;

        public AccountInfo() { }

        public string email
        {
            get { return _accountData._email; }
        }

        public string mySnsID
        {
            get { return _accountData._mySnsID; }
        }

        public string token
        {
            get { return _accountData._token; }
        }

        //facebook, google-plus, guest 로 구분되서 저장된다.
        public Request.SnsType snsType
        {
            get { return _accountData._snsType; }
        }

        /// <summary>
        /// WriteUserAccount() resets this to false after saving; nothing here sets it to true.
        /// </summary>
        public bool isNeedSaveAccountInfo { get; set; }

        //계정 보관소에 저장데이터 
        public bool isTermsPopupAgree
        {
            get { return _accountData._isTermsPopupAgree; }
            set { _accountData._isTermsPopupAgree = value; }
        }

        public string facebookIdForFriendList
        {
            get { return _accountData._friendFacebookId; }
            set { _accountData._friendFacebookId = value; }

        }


        /// <summary>
        /// Turns the account into a guest whose email and SNS id both equal the device identifier;
        /// the token and the stored file are left untouched.
        /// </summary>
        public string GenerateDeviceID()
        {

            string uniqueId = GetDeviceUniqueId();

            _accountData._email = uniqueId;
            _accountData._mySnsID = uniqueId;
            _accountData._snsType = Request.SnsType.GUEST;

            Debug.Log( "==================== UDID = " + uniqueId );

            return _accountData._mySnsID;
        }


        //앱을 지웠다가 설치할 경우 다시 새로운 번호를 가질 수 있음(Android)
        //접속 하는 유일한 값
        public string GetDeviceUniqueId()
        {
            // Only the first call reads SystemInfo.deviceUniqueIdentifier; later calls skip it and
            // return the cached string.
            if( !string.IsNullOrEmpty( _deviceUniqueId ) )
                return _deviceUniqueId;

            _deviceUniqueId = SystemInfo.deviceUniqueIdentifier;
            return _deviceUniqueId;
        }

        /// <summary>
        /// Does the same as GenerateDeviceID but with the id passed in by the caller instead of the
        /// device identifier.
        /// </summary>
        public string GenerateTestID( string uniqueID )
        {
            _accountData._email = uniqueID;
            _accountData._mySnsID = uniqueID;
            _accountData._snsType = Request.SnsType.GUEST;

            return _accountData._mySnsID;
        }

        public bool isLogonFacebook
        {
            get
            {
                // A Facebook type with an empty or null SNS id still counts as not logged in.
                if( _accountData._snsType == Request.SnsType.FACEBOOK &&
                    !string.IsNullOrEmpty( _accountData._mySnsID ) )
                {
                    return true;
                }

                return false;

            }
        }

        public void ClearAccountInfo()
        {
            // Fields become null, not empty; SaveData treats null like empty and writes its
            // marker. The terms agreement and friend id are kept.
            _accountData._email = null;
            _accountData._mySnsID = null;
            _accountData._token = null;
            _accountData._snsType = Request.SnsType.GUEST;
        }

        public bool LoadUserAccount( )
        {
            // 저장된 파일을 읽어들인다
            if( _accountData.LoadFile( ) != GameDataError.LoadSuccess )
            {
                // Any result other than LoadSuccess removes the saved file, so the next load does
                // not read the same file again.
                _accountData.DeleteFile();
                return false;
            }

            // 만약 저장된 데이터가 없을 때에는 false 리턴
            if( string.IsNullOrEmpty( _accountData._mySnsID ) )
                return false;
            
            return true;
        }

        /// <summary>
        /// Leaves the token as it was.
        /// </summary>
        public void SetUserAccount( string email, string snsID, Request.SnsType snsType )
        {
            _accountData._email = email;
            _accountData._mySnsID = snsID;
            _accountData._snsType = snsType;
        }

        /// <summary>
        /// Leaves the email as it was.
        /// </summary>
        public void SetMJUserAccount( string snsID, string token, Request.SnsType snsType )
        {
            _accountData._mySnsID = snsID;
            _accountData._token = token;
            _accountData._snsType = snsType;
        }

        public bool WriteUserAccount()
        {
            _accountData.SaveFile();
    
            isNeedSaveAccountInfo = false;
            return true;
        }

        /// <summary>
        /// Unlike the parameterless overload, this one removes any existing file first, saves to
        /// the explicit path and leaves isNeedSaveAccountInfo unchanged.
        /// </summary>
        public bool WriteUserAccount( string email, string snsID, Request.SnsType snsType )
        {
            _accountData._email = email;
            _accountData._mySnsID = snsID;
            _accountData._snsType = snsType;

            if( File.Exists( _accountData.GetAccountDataFullpath() ) )
            {
                File.Delete( _accountData.GetAccountDataFullpath() );
            }

            _accountData.SaveFile( _accountData.GetAccountDataFullpath() );
            return true;
        }

        public void SaveAccountData()
        {
            _accountData.SaveFile();
        }

        public void DeleteAccountInfo()
        {

            // Only the file goes; the in-memory fields keep their values until ClearAccountInfo or
            // a new load.
            if( File.Exists( _accountData.GetAccountDataFullpath() ) )
            {
                File.Delete( _accountData.GetAccountDataFullpath() );
            }

        }

    }
}
