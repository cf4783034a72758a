//-----------------------------
using System.IO;
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// Reads and writes the patch-info text format: one '#patch version' line, then blocks from
    /// '#bundle start' to '#bundle end'. Each block holds '#key&lt;&gt;value' field lines and
    /// '-AssetName&lt;&gt;name' lines. All members are static.
    /// </summary>
    public class PatchInfoFileParser
    {
        #region key setting
        /// <summary>
        /// The value of a line is whatever follows the first "&lt;&gt;".
        /// </summary>
        public static string[] _seperators = new string[] { "<>" };

        static string _patchVersionKey = "#patch version";
        static string _bundleStartKey = "#bundle start";
        static string _bundleEndKey = "#bundle end";
        static string _bundleNameKey = "#bundle name";
        static string _bundleLanguageKey = "#bundle language";
        static string _bundleCrcKey = "#bundle crc";
        static string _bundleVersionKey = "#bundle version";
        static string _bundleSizeKey = "#bundle size";
        static string _bundleUrlKey = "#bundle url";
        static string _assetNameKey = "-AssetName";

        #endregion
        #region object variables

        /// <summary>
        /// Shared static buffer for WritePatchInfoFile, cleared at the start of each write.
        /// </summary>
        private static List<string> _patchInfoLines = new List<string>();

        #endregion
        #region public functions

        /// <summary>
        /// Fills bundleInfos from a text resource. It does not total sizes. Field lines must follow
        /// a '#bundle start', because before that patchInfo is null. A repeated bundle name makes
        /// Dictionary.Add throw.
        /// </summary>
        public static void ParseAssetBundleInfo(TextAsset textAsset, string url, ref int patchVersion, Dictionary<string, PatchInfo> bundleInfos)
        {
            bundleInfos.Clear();

            string line = string.Empty;
            PatchInfo patchInfo = null;

            StringReader reader = new StringReader(textAsset.text);
            while ((line = reader.ReadLine()) != null)
            {
                LineType lineType = ParseLineType(line);
                switch (lineType)
                {
                    case LineType.PatchVersion:
                        patchVersion = ReadPatchVersion(line);
                        break;
                    case LineType.BundleStart:
                        patchInfo = new PatchInfo();
                        break;
                    case LineType.BundleName:
                        patchInfo._bundleName = ReadBundleName(line);
                        break;
                    case LineType.BundleLanguage:
                        patchInfo._language = ReadBundleLanguage(line);
                        break;
                    case LineType.BundleCrc:
                        patchInfo._crc = ReadBundleCrc(line);
                        break;
                    case LineType.BundleVersion:
                        patchInfo._version = ReadBundleVersion(line);
                        // The URL is built when the version line is read, so only fields from
                        // earlier lines of the block are set at that point. In the written format
                        // those are name, language and crc.
                        patchInfo.MakeBundleUrl(url);
                        break;
                    case LineType.BundleSize:
                        patchInfo._size = ReadBundleSize(line);
                        break;
                    case LineType.AssetName:
                        patchInfo._assetNames.Add(ReadAssetName(line));
                        break;
                    case LineType.BundleEnd:
                        bundleInfos.Add(patchInfo._bundleName, patchInfo);
                        break;
                }
            }
        }

        /// <summary>
        /// Same parse as the TextAsset overload, but from a file, and it also returns the sum of
        /// all bundle sizes. A missing file logs an error, returns 0 and leaves bundleInfos as it
        /// was.
        /// </summary>
        public static long ParseAssetBundleInfo(string filePath, string url, ref int patchVersion, Dictionary<string, PatchInfo> bundleInfos)
        {
            if (!File.Exists(filePath))
            {
                Debug.LogError("ParseAssetBundleInfo() - File not found... : " + filePath);
                return 0;
            }
            bundleInfos.Clear();

            long totalsize = 0;

            FileStream file = new FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);

            if (file == null)
            {
                Debug.LogError("ParseAssetBundleInfo - FileStream is null");
                return 0;
            }

            using (StreamReader sr = File.OpenText(filePath))
            {
                string line;
                PatchInfo patchInfo = null;

                while ((line = sr.ReadLine()) != null)
                {
                    LineType type = ParseLineType(line);
                    switch (type)
                    {
                        case LineType.PatchVersion:
                            patchVersion = ReadPatchVersion(line);
                            break;
                        case LineType.BundleStart:
                            patchInfo = new PatchInfo();
                            break;
                        case LineType.BundleName:
                            patchInfo._bundleName = ReadBundleName(line);
                            break;
                        case LineType.BundleLanguage:
                            patchInfo._language = ReadBundleLanguage(line);
                            break;
                        case LineType.BundleCrc:
                            patchInfo._crc = ReadBundleCrc(line);
                            break;
                        case LineType.BundleVersion:
                            patchInfo._version = ReadBundleVersion(line);
                            patchInfo.MakeBundleUrl(url);
                            break;
                        case LineType.BundleSize:
                            patchInfo._size = ReadBundleSize(line);
                            // Sizes add across every block: bundles of 100 and 300 give a total of
                            // 400.
                            totalsize += patchInfo._size;
                            break;
                        case LineType.AssetName:
                            patchInfo._assetNames.Add(ReadAssetName(line));
                            break;
                        case LineType.BundleEnd:
                            bundleInfos.Add(patchInfo._bundleName, patchInfo);
                            break;
                    }
                }

                sr.Close();
                file.Close();			// 2015-07-16 메모리 릭
            }
            return totalsize;
        }

        /// <summary>
        /// Writes "&lt;localPath&gt;&lt;patchInfoFileName&gt;", backing up any existing copy first.
        /// It then moves each listed bundle from localPath into a five-digit version folder, with a
        /// language subfolder for language bundles. localPath is joined by plain concatenation, so
        /// it must end with "/".
        /// </summary>
        public static void WritePatchInfoFile(
            string localPath,
            string patchInfoFileName,
            int patchVersion,
            Dictionary<string, PatchInfo> bundleInfos,
            List<string> patchList,
            bool isTargetiOS,
            ServiceNations serviceNation)
        {
            // An empty patch list stops before anything is written, moved or backed up.
            if (patchList.Count == 0)
            {
                Debug.LogError("Patch list is empty.");
                return;
            }

            if (!Directory.Exists(localPath))
            {
                Directory.CreateDirectory(localPath);
            }

            string infoFilePath = string.Empty;
            StringBuilder builder = new StringBuilder();
            builder.Append(localPath);
            builder.Append(patchInfoFileName);	//"patchinfo.info"
            infoFilePath = builder.ToString();

            StringBuilder patchVersionDir = new StringBuilder();
            patchVersionDir.Append(localPath);
            // "{0:D5}" pads the version to five digits: version 7 gives folder "00007/".
            patchVersionDir.AppendFormat("{0:D5}/", patchVersion);
            if (!Directory.Exists(patchVersionDir.ToString()))
            {
                Directory.CreateDirectory(patchVersionDir.ToString());
            }

            // The file being replaced is saved under the previous version's number: for version 7
            // it becomes "_patchinfo_backup/00006_" plus the file name, overwriting any copy
            // already there.
            if (File.Exists(infoFilePath))
            {
                StringBuilder patchInfoBackupPath = new StringBuilder();
                patchInfoBackupPath.Append(localPath);
                patchInfoBackupPath.Append("_patchinfo_backup/");
                if (!Directory.Exists(patchInfoBackupPath.ToString()))
                {
                    Directory.CreateDirectory(patchInfoBackupPath.ToString());
                }
                patchInfoBackupPath.AppendFormat("{0:D5}_", patchVersion - 1);
                patchInfoBackupPath.Append(patchInfoFileName);
                File.Copy(infoFilePath, patchInfoBackupPath.ToString(), true);
            }

            PatchInfo bundleInfo = null;
            _patchInfoLines.Clear();
            // These strings end in "\n" and WriteLine adds another, so a blank line follows the
            // version line and each '#bundle end'. ParseLineType reads those blank lines as None.
            _patchInfoLines.Add(string.Format("{0}<>{1:G}\n", _patchVersionKey, patchVersion));
            foreach (var kvp in bundleInfos)
            {
                bundleInfo = kvp.Value;
                _patchInfoLines.Add(string.Format("{0}", _bundleStartKey));
                _patchInfoLines.Add(string.Format("\t{0}<>{1}", _bundleNameKey, bundleInfo._bundleName));
                // A bundle with no language is written as "None". ReadBundleLanguage finds no
                // match for it and returns Language.None.
                _patchInfoLines.Add(string.Format("\t{0}<>{1}", _bundleLanguageKey, bundleInfo._language.ToString()));
                _patchInfoLines.Add(string.Format("\t{0}<>{1:G}", _bundleCrcKey, bundleInfo._crc));
                _patchInfoLines.Add(string.Format("\t{0}<>{1:G}", _bundleVersionKey, bundleInfo._version));
                _patchInfoLines.Add(string.Format("\t{0}<>{1:G}", _bundleSizeKey, bundleInfo._size));
                for (int i = 0; i < bundleInfo._assetNames.Count; i++)
                {
                    _patchInfoLines.Add(string.Format("\t\t{0}<>{1}", _assetNameKey, bundleInfo._assetNames[i]));
                }
                _patchInfoLines.Add(string.Format("{0}\n", _bundleEndKey));
            }

            using (StreamWriter sw = new StreamWriter(infoFilePath))
            {
                for (int i = 0; i < _patchInfoLines.Count; ++i)
                {
                    sw.WriteLine(_patchInfoLines[i]);
                }
            }

            // move file
            for (int i = 0; i < patchList.Count; ++i)
            {
                // Only files that exist in localPath are moved. A bundle with language Korean goes
                // to "00007/Korean/", and one without a language goes to "00007/".
                if (File.Exists(localPath + patchList[i]))
                {
                    //Bundle 파일 정보
                    PatchInfo outBundleInfo = null;
                    bundleInfos.TryGetValue(patchList[i], out outBundleInfo);
                    //언어 디렉토리 만들기
                    if (outBundleInfo._language != Language.None)
                    {
                        StringBuilder pathBuilder = new StringBuilder(patchVersionDir.ToString());
                        pathBuilder.AppendFormat("{0}/", outBundleInfo._language.ToString());
                        if (!Directory.Exists(pathBuilder.ToString()))
                        {
                            Directory.CreateDirectory(pathBuilder.ToString());
                        }

                        File.Move(localPath + patchList[i], pathBuilder.ToString() + patchList[i]);
                    }
                    else
                    {
                        File.Move(localPath + patchList[i], patchVersionDir.ToString() + patchList[i]);
                    }
                }
            }

            // Slashes are turned into backslashes so the path works as the explorer argument.
            string parsedString = patchVersionDir.ToString();
            parsedString = parsedString.Replace("/", "\\");

            // 탐색기는 윈도우에만 있다
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                System.Diagnostics.Process.Start("explorer.exe", "/select," + parsedString);
        }

        /// <summary>
        /// Skips null or empty text. Otherwise it writes the UTF-8 bytes of value at the stream's
        /// current position.
        /// </summary>
        public static void AddText(FileStream fs, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            byte[] info = new UTF8Encoding(true).GetBytes(value);
            fs.Write(info, 0, info.Length);
        }

        /// <summary>
        /// Matches by substring, in this order, and the first key found wins. A line containing
        /// none of the keys, such as a blank line, gives None, which every reader ignores.
        /// </summary>
        public static LineType ParseLineType(string line)
        {
            if (line.Contains(_patchVersionKey))
                return LineType.PatchVersion;
            if (line.Contains(_bundleStartKey))
                return LineType.BundleStart;
            if (line.Contains(_bundleNameKey))
                return LineType.BundleName;
            if (line.Contains(_bundleLanguageKey))
                return LineType.BundleLanguage;
            if (line.Contains(_bundleCrcKey))
                return LineType.BundleCrc;
            if (line.Contains(_bundleVersionKey))
                return LineType.BundleVersion;
            if (line.Contains(_bundleSizeKey))
                return LineType.BundleSize;
            if (line.Contains(_bundleUrlKey))
                return LineType.BundleUrl;
            if (line.Contains(_assetNameKey))
                return LineType.AssetName;
            if (line.Contains(_bundleEndKey))
                return LineType.BundleEnd;
            return LineType.None;
        }

        public static int ReadPatchVersion(string line)
        {
            return Parseint(line, _patchVersionKey, _seperators);
        }

        public static string ReadBundleName(string line)
        {
            return ParseString(line, _bundleNameKey, _seperators);
        }

        /// <summary>
        /// "#bundle language&lt;&gt;Korean" yields "Korean", which matches Language.Korean. The
        /// search covers Korean up to Max_Count, and any text outside that range returns None.
        /// </summary>
        public static Language ReadBundleLanguage(string line)
        {
            string outlang = ParseString(line, _bundleLanguageKey, _seperators);
            for (Language lang = Language.Korean; lang < Language.Max_Count; ++lang)
            {
                if (lang.ToString().Equals(outlang))
                    return lang;
            }

            return Language.None;
        }

        public static uint ReadBundleCrc(string line)
        {
            return ParseUint(line, _bundleCrcKey, _seperators);
        }

        public static int ReadBundleVersion(string line)
        {
            return Parseint(line, _bundleVersionKey, _seperators);
        }

        public static long ReadBundleSize(string line)
        {
            return ParseLong(line, _bundleSizeKey, _seperators);
        }

        public static string ReadBundleUrl(string line)
        {
            return ParseString(line, _bundleUrlKey, _seperators);
        }

        public static string ReadAssetName(string line)
        {
            return ParseString(line, _assetNameKey, _seperators);
        }

        #endregion
        #region private functions

        /// <summary>
        /// Returns the text after the first "&lt;&gt;": "\t#bundle name&lt;&gt;ui_main" gives
        /// "ui_main". An empty line, or one without the key, gives an empty string. A line that has
        /// the key but no separator makes splits[1] throw IndexOutOfRangeException.
        /// </summary>
        static private string ParseString(string line, string key, string[] seperator)
        {
            if (string.IsNullOrEmpty(line))
                return string.Empty;
            if (!line.Contains(key))
                return string.Empty;
            string[] splits = line.Split(seperator, StringSplitOptions.None);
            return splits[1];
        }

        static private int Parseint(string line, string key, string[] seperator)
        {
            if (string.IsNullOrEmpty(line))
                return 0;
            if (!line.Contains(key))
                return 0;
            string[] splits = line.Split(seperator, StringSplitOptions.None);
            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // for values outside the Int32 range.
            return Convert.ToInt32(splits[1]);
        }

        static private uint ParseUint(string line, string key, string[] seperator)
        {
            if (string.IsNullOrEmpty(line))
                return 0;
            if (!line.Contains(key))
                return 0;
            string[] splits = line.Split(seperator, StringSplitOptions.None);
            // A negative or out-of-range CRC text makes Convert.ToUInt32 throw OverflowException.
            return Convert.ToUInt32(splits[1]);
        }

        static private long ParseLong(string line, string key, string[] seperator)
        {
            if (string.IsNullOrEmpty(line))
                return 0;
            if (!line.Contains(key))
                return 0;
            string[] splits = line.Split(seperator, StringSplitOptions.None);
            // Bundle sizes are read as Int64, so values above the Int32 range still parse.
            return Convert.ToInt64(splits[1]);
        }
        #endregion
    }
}
