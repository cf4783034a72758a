using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Creatures
{
    public class PatchInfo : IDisposable
    {
        public string _bundleName = string.Empty;
        public int _version = 1;
        public string _url = string.Empty;
        public List<string> _assetNames = new List<string>();

        public uint _crc = 0;
        public long _size = 0;
        public Language _language;
        public bool _isExpandSelf = false;
        public bool _isExpandAssets = false;

        public PatchInfo()
        {
        }

        public PatchInfo(string bundleName, int version, long size, uint crc, UnityEngine.Object[] assets, Language language)
        {
            _bundleName = bundleName;
            _version = version;
            _size = size;
            _crc = crc;
            _language = language;

            for (int i = 0; i < assets.Length; ++i)
            {
                if (bundleName.Equals(assets[i].name))
                {
                    continue;
                }
                _assetNames.Add(assets[i].name);
            }

            if (_assetNames.Count > 0)
            {
                _assetNames.Sort();
            }
        }

        public PatchInfo(string bundleName, int version, long size, uint crc, string assetName, Language language)
        {
            _bundleName = bundleName;
            _version = version;
            _size = size;
            _crc = crc;
            _language = language;
            _assetNames.Add(assetName);
        }

        public void Dispose()
        {
            _assetNames.Clear();
        }

        public void UpdateInfo(int version, long size, uint crc, string assetName, Language language)
        {
            _version = version;
            _size = size;
            _crc = crc;
            _language = language;

            _assetNames.Clear();
            _assetNames.Add(assetName);
        }

        public void UpdateInfo(int version, long size, uint crc, UnityEngine.Object[] assets, Language language)
        {
            _version = version;
            _size = size;
            _crc = crc;
            _language = language;

            int iCount = 0;

            iCount = _assetNames.Count;

            _assetNames.Clear();
            if (iCount > 0)
            {
                for (int i = 0; i < assets.Length; ++i)
                {
                    _assetNames.Add(assets[i].name);
                }
            }

            if (_assetNames.Count > 0)
            {
                _assetNames.Sort(); 
            }
        }

        public void ReplaceInfo(int version, long size, uint crc, UnityEngine.Object[] assets, Language language)
        {
            _version = version;
            _size = size;
            _crc = crc;


            int iCount = 0;

            iCount = _assetNames.Count;

            _assetNames.Clear();
            if (iCount > 0)
            {
                for (int i = 0; i < assets.Length; ++i)
                {
                    _assetNames.Add(assets[i].name);
                }
            }

            if (_assetNames.Count > 0)
            {
                _assetNames.Sort();
            }
        }

        public void MakeBundleUrl(string baseUrl)
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append(baseUrl);
            sBuilder.AppendFormat("{0:D5}/", _version);

            if (_language != Language.None)
            {
                sBuilder.Append(_language.ToString());
                sBuilder.Append("/");
            }
            sBuilder.Append(_bundleName);
            _url = sBuilder.ToString();
        }
    }

    public class AssetNameInfo
    {
        public string _bundleName = string.Empty;
        public int _version = 1;

        public AssetNameInfo(string bundleName, int version)
        {
            _bundleName = bundleName;
            _version = version;
        }

        public string GetAssetBundleName()
        {
            return _bundleName;
        }
    }
}
