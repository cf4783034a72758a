using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	// Creatures 에서 사용하는 Config 정의.
	public class CreaturesConfig
	{
		#region variable
		// 언어 설정.
		public static Language _language = Language.None;
		public static string _languageCode = string.Empty;
		public static string _countryCode = string.Empty;
		
		// 서비스 국가 설정.
		static ServiceNations _serviceNationCode = ServiceNations.KOR;
		#endregion // variable

		#region function - serviceNation
		/// <summary>
		/// Sets/Gets the service nation code.
		/// </summary>
		/// <value>The service nation.</value>
		public static ServiceNations serviceNation
		{
			get { return _serviceNationCode; }
			set { _serviceNationCode = value; }
		}
		
		#endregion // function - serviceNation

		#region Forece Ver Check
		public static string _targetAppVersion = string.Empty;
		public static bool _isForceUpdate = false;
		public static bool _isLoadAppVersionName = false;
		public static string _appVersion = "1.0.0";
		#endregion

		#region Connection
		// 접속 대상 설정.
		public static ConnectTarget _connectTarget = ConnectTarget.None;
		#endregion // Connection

		#region OBB
		/// <summary>
		/// OBB를 사용하는지 유무.
		/// OBB 패킹을 할것이 아니면 Asset 폴더로 대체함.
		/// </summary>
		public static bool _isUsingOBB = false;
		#endregion
	        
		#region MarketURL
		/// <summary>
		/// Market URL는 마켓의 App 다운로드 접속 주소.
		/// </summary>
		public static string _marketURL = string.Empty;
        #endregion

		#region WebServer
		/// <summary>
		/// 패치 CDN 주소. 비어 있지 않으면 서비스 국가의 CDN 대신 쓴다 (LogoSceneUI 의 설정).
		/// </summary>
		public static string _cdnURL = string.Empty;

		/// <summary>
		/// Godlike 웹 로그인 주소 (sg/login_api.php, sg/token.php 가 그 아래).
		/// </summary>
		public static string _godlikeLoginURL = "https://login.starfall.example/";

		/// <summary>
		/// 결제 영수증 검증 서버 주소 (LogoSceneUI 의 설정). 결제 모듈이 코드의 검증 주소 대신 그 경로를 이 주소 아래로 보낸다.
		/// </summary>
		public static string _receiptCheckURL = "http://127.0.0.1:20180/";

		public static string ReceiptCheckURL(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return url;
			}
			return _receiptCheckURL + url.Substring(url.IndexOf('/', url.IndexOf("//") + 2) + 1);
		}
		#endregion

		#region Market Currency Code
		private static string _marketCurrencyCode = "USD";
		#endregion

		#region WebNotice
		public static List<string> _noticeUrlList = new List<string>();
		public static List<bool> _noticeActiveList = new List<bool>();
		#endregion

		#region Review
		// Appirater에서 App 별점 요청이 가능한지 유무.
		public static bool _isEnableAppReview = true;
		#endregion

		#region ResetLoginServerInfo
		static bool _isResetLoginServerInfo = false;
		#endregion

		
		#region loginServerInfo
		static LoginServerInfo _loginServerInfo;
		static LoginServerInfo resetServerInfo;


		/// <summary>
		/// Gets the login server ip.
		/// </summary>
		/// <value>The login server ip.</value>
		public static string _loginServerIP
		{
			 get { return _loginServerInfo._ip; }
		}

		/// <summary>
		/// Gets the login server port.
		/// </summary>
		/// <value>The login server port.</value>
		public static int _loginServerPort
		{
			get { return _loginServerInfo._port; }
		}

		/// <summary>
		/// Gets the protocol version.
		/// </summary>
		/// <value>The protocol version.</value>
		public static string _protocolVersion
		{
			get { return _loginServerInfo._protocolVersion; }
		}

		public static string marketCurrencyCode
		{
			set
			{
				if(!_marketCurrencyCode.Equals(value, StringComparison.OrdinalIgnoreCase))
				{
                    _marketCurrencyCode = value;
                    Util.LOG.DebugUI(" CreatureConfig.cs> Change Market Currency Code : " + value);
                }
			}
			get { return _marketCurrencyCode; }
		}
        #endregion

        #region DoResetLoginServerInfo
        public static void DoResetLoginServerInfo(string ip, int port, string protocolVer)
        {
            ServiceModule.NativeLog(" Log> ip : " + ip);
            ServiceModule.NativeLog(" Log> port : " + port);
            ServiceModule.NativeLog(" Log> version : " + protocolVer);

            _isResetLoginServerInfo = true;
            resetServerInfo._ip = ip;
            resetServerInfo._port = port;
            resetServerInfo._protocolVersion = protocolVer;
        }
        #endregion


        // 로그인서버 정보 초기화.
		public static void InitializeLoginServerInfo()
		{
			switch(_connectTarget)
			{
				case ConnectTarget.live:
			        {
			            _loginServerInfo._port = 10571;

                        switch (serviceNation)
                        {
                            case ServiceNations.KOR:
                                _loginServerInfo._ip = "kor-live-login.example";
                                _loginServerInfo._protocolVersion = "1.19.0";
                                break;

                            case ServiceNations.Global:
                                _loginServerInfo._ip = "global-live-login.example";
                                _loginServerInfo._port = 20571;
                                _loginServerInfo._protocolVersion = "1.17.0";
                                break;

                            case ServiceNations.PG:
                                _loginServerInfo._ip = "pg-live-login.example";
                                _loginServerInfo._port = 10571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.MJ:
                                _loginServerInfo._ip = "mj-live-login.example";
                                _loginServerInfo._protocolVersion = "1.19.0";
                                break;				
							
							case ServiceNations.TWN:
                                _loginServerInfo._ip = "twn-live-login.example";
                                _loginServerInfo._protocolVersion = "0.3.1";
                                break;
                            case ServiceNations.VNM:
                                _loginServerInfo._ip = "vnm-live-login.example";
                                _loginServerInfo._protocolVersion = "1.6.0";
                                break;
                            case ServiceNations.SEA:
                                _loginServerInfo._ip = "sea-live-login.example";
                                _loginServerInfo._protocolVersion = "1.6.0";
                                break;
                            case ServiceNations.AUDIT :
                                _loginServerInfo._ip = "203.0.113.13";
                                _loginServerInfo._protocolVersion = "1.5.0";
                                break;
                            case ServiceNations.GODLIKE :
                                _loginServerInfo._ip = "th-live-login.example";
                                _loginServerInfo._port = 10571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;
                        }
			        }
					break;
				            
				case ConnectTarget.qc:
			        {
                        switch (serviceNation)
                        {
                            case ServiceNations.KOR:
                                _loginServerInfo._ip = "kor-qc-login.example";
                                _loginServerInfo._port = 30571;
                                _loginServerInfo._protocolVersion = "1.19.0";
                                break;

                            case ServiceNations.Global:
                                _loginServerInfo._ip = "global-qc-login.example";
                                _loginServerInfo._port = 21571;
                                _loginServerInfo._protocolVersion = "1.17.0";
                                break;

                            case ServiceNations.PG:
                                _loginServerInfo._ip = "pg-qc-login.example";
                                _loginServerInfo._port = 12571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.MJ:
                                _loginServerInfo._ip = "mj-qc-login.example";
                                _loginServerInfo._port = 12571;
                                _loginServerInfo._protocolVersion = "1.19.0";
                                break;

                            case ServiceNations.VNM :
                                _loginServerInfo._ip = "vnm-qc-login.example";
                                _loginServerInfo._port = 10571;
                                _loginServerInfo._protocolVersion = "1.6.0";
                                break;

                            case ServiceNations.SEA :
                                _loginServerInfo._ip = "vnm-qc-login.example";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.6.0";
                                break;
                            case ServiceNations.AUDIT :
                                _loginServerInfo._ip = "203.0.113.13";
                                _loginServerInfo._port = 10571;
                                _loginServerInfo._protocolVersion = "1.5.0";
                                break;
                            case ServiceNations.GODLIKE :
                                _loginServerInfo._ip = "th-qc-login.example";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.HWAN:
                                _loginServerInfo._ip = "203.0.113.11";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.JOON:
                                _loginServerInfo._ip = "203.0.113.12";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;
                        }
			        }
					break;
					
                case ConnectTarget.develop:
                    {
                        #region TempCode
                        switch (serviceNation)
                        {
                            case ServiceNations.KOR:
                                _loginServerInfo._ip = "203.0.113.10";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.19.0";
                                break;

                            case ServiceNations.GODLIKE:
                                _loginServerInfo._ip = "dev-login.example";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.AUDIT:
                                _loginServerInfo._ip = "203.0.113.13";
                                _loginServerInfo._port = 10571;
                                _loginServerInfo._protocolVersion = "1.5.0";
                                break;

                            case ServiceNations.TWN:
                                _loginServerInfo._ip = "203.0.113.10";
                                _loginServerInfo._port = 13571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.PG:
                                _loginServerInfo._ip = "203.0.113.14";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.MJ:
                                _loginServerInfo._ip = "mj-qc-login.example";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.19.0";
                                break;

                            case ServiceNations.MJ_PANHO:
                                _loginServerInfo._ip = "203.0.113.15";
                                _loginServerInfo._port = 13571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.MARKETING:
                                _loginServerInfo._ip = "203.0.113.10";
                                _loginServerInfo._port = 12571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.HWAN:
                                _loginServerInfo._ip = "203.0.113.11";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.JOON:
                                _loginServerInfo._ip = "203.0.113.12";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                            case ServiceNations.Global:
                            default:
                                _loginServerInfo._ip = "203.0.113.10";
                                _loginServerInfo._port = 11571;
                                _loginServerInfo._protocolVersion = "1.18.0";
                                break;

                        }
                        #endregion
                    }
					break;
			}


            if (_isResetLoginServerInfo)
            {
                ServiceModule.NativeLog(" Log> Reset Login Server Info");
                _loginServerInfo._ip = resetServerInfo._ip;
                _loginServerInfo._port = resetServerInfo._port;
                _loginServerInfo._protocolVersion = resetServerInfo._protocolVersion;
            }

        }

        #region MarketPlatform
        private static MarketPlatform _marketPlatform = MarketPlatform.None;

        public static MarketPlatform MarketPlatform
        {
            get { return _marketPlatform; }
            set
            {
                _marketPlatform = value;
                Util.LOG.DebugUI(" CreaturesConfig.cs> Market Platform Set : " + value.ToString());
            }
        }
        #endregion

    }
}
