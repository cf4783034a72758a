using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Creatures
{
	/// <summary>
	/// 로고 씬 (빌드 인덱스 0, 재시작도 여기로 온다).
	/// 서비스 설정 (국가, 마켓, 접속 대상, 지원 언어, 패치 여부, 로그인 서버)을 하고 타이틀 씬으로 간다.
	/// 로그인 서버, 국가, 마켓, 언어, 패치 여부, 패치 CDN, Godlike 웹 로그인과 영수증 검증 주소는 설정으로 바꿀 수 있다. 찾는 순서:
	/// 환경 변수 > 데이터 폴더(persistentDataPath)의 creatures.cfg > 프로그램 옆의 creatures.cfg > 아래 기본값.
	/// creatures.cfg 는 한 줄에 "키 = 값" ('#' 으로 시작하면 주석).
	/// </summary>
	public class LogoSceneUI : MonoBehaviour
	{
		public ServiceNations	_serviceNation		= ServiceNations.KOR;
		public MarketPlatform	_marketPlatform		= MarketPlatform.GOOGLE;
		public ConnectTarget	_connectTarget		= ConnectTarget.develop;
		public Language[]		_supportLanguages	= { Language.Korean };
		public bool				_isEnablePatch		= false;
		public string			_loginServerIP		= "127.0.0.1";
		public int				_loginServerPort	= 20100;
		public string			_cdnURL				= "http://127.0.0.1:20180/";	//! 패치 파일 (connectinfo, patchinfo, 번들)
		public string			_godlikeLoginURL	= "http://127.0.0.1:20180/";	//! Godlike 웹 로그인 (sg/login_api.php, sg/token.php)
		public string			_receiptCheckURL	= "http://127.0.0.1:20180/";	//! 결제 영수증 검증 (UMGooglePurchase, UMIosPurchase)

		public float			_logoTime			= 1f;	//! 로고 보여주는 시간.

		public const string SettingFileName = "creatures.cfg";

		Dictionary<string, string> _settingFile;

		void Awake()
		{
			string value = GetSetting("ServiceNation", "CREATURES_SERVICE_NATION");
			if (value != null)
			{
				_serviceNation = (ServiceNations)Enum.Parse(typeof(ServiceNations), value);
			}

			value = GetSetting("MarketPlatform", "CREATURES_MARKET_PLATFORM");
			if (value != null)
			{
				_marketPlatform = (MarketPlatform)Enum.Parse(typeof(MarketPlatform), value);
			}

			value = GetSetting("SupportLanguages", "CREATURES_SUPPORT_LANGUAGES");
			if (value != null)
			{
				string[] languages = value.Split(',');
				_supportLanguages = new Language[languages.Length];
				for (int i = 0; i < languages.Length; i++)
				{
					_supportLanguages[i] = (Language)Enum.Parse(typeof(Language), languages[i].Trim());
				}
			}

			value = GetSetting("LoginServerIP", "CREATURES_LOGIN_SERVER_IP");
			if (value != null)
			{
				_loginServerIP = value;
			}

			value = GetSetting("LoginServerPort", "CREATURES_LOGIN_SERVER_PORT");
			if (value != null)
			{
				_loginServerPort = int.Parse(value);
			}

			value = GetSetting("EnablePatch", "CREATURES_ENABLE_PATCH");
			if (value != null)
			{
				_isEnablePatch = bool.Parse(value);
			}

			_cdnURL = GetSetting("CdnURL", "CREATURES_CDN_URL") ?? _cdnURL;
			_godlikeLoginURL = GetSetting("GodlikeLoginURL", "CREATURES_GODLIKE_LOGIN_URL") ?? _godlikeLoginURL;
			_receiptCheckURL = GetSetting("ReceiptCheckURL", "CREATURES_RECEIPT_CHECK_URL") ?? _receiptCheckURL;

			CreaturesConfig.serviceNation = _serviceNation;
			CreaturesConfig.MarketPlatform = _marketPlatform;
			CreaturesConfig._connectTarget = _connectTarget;

			SelectLanguagePopup._supportLanguageList.Clear();
			SelectLanguagePopup._supportLanguageList.AddRange(_supportLanguages);

			PatchDownloadController._isEnablePatch = _isEnablePatch;
			CreaturesConfig._cdnURL = _cdnURL;
			CreaturesConfig._godlikeLoginURL = _godlikeLoginURL;
			CreaturesConfig._receiptCheckURL = _receiptCheckURL;

			// 프로토콜 버전은 접속 대상과 국가에 정해진 것을 쓰고, 주소와 포트만 설정으로 바꾼다.
			// (PatchDownloadController 가 InitializeLoginServerInfo 를 다시 부르면 바꾼 값이 들어간다)
			CreaturesConfig.InitializeLoginServerInfo();
			CreaturesConfig.DoResetLoginServerInfo(_loginServerIP, _loginServerPort, CreaturesConfig._protocolVersion);
			CreaturesConfig.InitializeLoginServerInfo();
		}

		void Start()
		{
			StartCoroutine(StartLogoSceneCoroutine());
		}

		IEnumerator StartLogoSceneCoroutine()
		{
			yield return new WaitForSeconds(_logoTime);

			SceneChanger.ChangeSceneDirect(SceneList.Title);
		}

		string GetSetting(string key, string environmentName)
		{
			string value = Environment.GetEnvironmentVariable(environmentName);
			if (!string.IsNullOrEmpty(value))
			{
				return value.Trim();
			}

			if (_settingFile == null)
			{
				_settingFile = new Dictionary<string, string>();
				ReadSettingFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SettingFileName));
				ReadSettingFile(Path.Combine(Application.persistentDataPath, SettingFileName));
			}

			return _settingFile.TryGetValue(key, out value) ? value : null;
		}

		// 뒤에 읽은 파일의 값이 앞의 값을 덮는다.
		void ReadSettingFile(string path)
		{
			if (!File.Exists(path))
			{
				return;
			}

			foreach (string line in File.ReadAllLines(path))
			{
				string text = line.Trim();
				int index = text.IndexOf('=');
				if (text.StartsWith("#") || index <= 0)
				{
					continue;
				}

				_settingFile[text.Substring(0, index).Trim()] = text.Substring(index + 1).Trim();
			}
		}
	}
}
