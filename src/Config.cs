/*
 * Holds the file locations, encodings, delimiters, header lines and date formats used by the
 * converter's comma-separated files, and wraps the persisted user settings. Every path starts from
 * a per-user folder under the roaming application data directory, and each conversion source gets
 * its own subfolder that holds its tag file. The user-setting properties only read and write
 * Properties.Settings.Default in memory. Changes reach disk only when SaveDefaultSettings is
 * called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EapConverter
{
    /// <summary>
    /// 設定
    /// </summary>
    public static class Config
    {
        #region 設定ディレクトリ

        /// <summary>
        /// 設定ディレクトリ（ユーザーごと）
        /// </summary>
        public static string DirPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EapConverter");

        /// <summary>
        /// 変換元設定ディレクトリ
        /// </summary>
        /// <param name="name">変換元名称</param>
        /// <returns>ディレクトリパス</returns>
        public static string CnvSrcDirPath(string name)
        {
            // The name is combined as given, so it must be a plain folder name: Path.Combine
            // returns name alone when it is rooted. For example, "SiteA" gives
            // "<AppData>\EapConverter\SiteA".
            return Path.Combine(DirPath, name);
        }

        /// <summary>
        /// 変換元の最大数
        /// </summary>
        public const int MaxCnvSrc = 10;

        #endregion

        #region ファイル

        /// <summary>
        /// 変換設定ファイル
        /// </summary>
        public static class CnvSrcFile
        {
            /// <summary>
            /// This is recomputed on each access because DirPath is itself a computed property.
            /// </summary>
            public static string FilePath => Path.Combine(DirPath, "CnvSrc.csv");
            /// <summary>
            /// With StreamWriter, Encoding.UTF8 writes a byte-order mark at the start of a new
            /// file.
            /// </summary>
            public static readonly Encoding Enc = Encoding.UTF8;
            public const string Delimiter = ",";
            /// <summary>
            /// The header names three columns in this order: source name, source directory and
            /// destination directory.
            /// </summary>
            public const string Header = "Name,SrcDirPath,DstDirPath";
        }

        /// <summary>
        /// タグファイル
        /// </summary>
        public static class TagFile
        {
            /// <summary>
            /// The tag file sits in the source's own folder. For example, "SiteA" gives
            /// "&lt;AppData&gt;\EapConverter\SiteA\Tag.csv".
            /// </summary>
            public static string FilePath(string name) => Path.Combine(CnvSrcDirPath(name), "Tag.csv");
            public static readonly Encoding Enc = Encoding.UTF8;
            public const string Delimiter = ",";
            /// <summary>
            /// TagFile.Create writes this line first, and TagFile.Read skips the first line without
            /// checking it.
            /// </summary>
            public const string Header = "PointName,DataName";
        }

        /// <summary>
        /// GDEファイル（GHRファイルも同じ形式）
        /// </summary>
        public static class GdeFile
        {
            public static readonly Encoding Enc = Encoding.UTF8;
            public const string Delimiter = ",";
            /// <summary>タイムスタンプ書式（UTC）</summary>
            public const string TimeStampFormat = "yyyy-MM-dd HH:mm:ss";
        }

        /// <summary>
        /// echデータファイル（現地時刻の1時間ごと）
        /// </summary>
        public static class EchDataFile
        {
            public static readonly Encoding Enc = Encoding.UTF8;
            public const string Delimiter = ",";
            /// <summary>
            /// EchFile formats and parses this with InvariantCulture, so "/" stays a slash whatever
            /// the OS locale.
            /// </summary>
            public const string DateTimeFormat = "yyyy/MM/dd HH:mm:ss";
            /// <summary>
            /// Minutes and seconds are dropped, so every local time from 14:00:00 to 14:59:59 on
            /// one day maps to the same name ending in "_14.ech".
            /// </summary>
            public static string FileName(DateTime localTime) => localTime.ToString("yyyyMMdd_HH") + ".ech";
        }

        /// <summary>
        /// 変数型定義ファイル
        /// </summary>
        public static class EchDataTypeFile
        {
            public const string DirName = "Type";
            public const string FileName = "EchType.csv";
        }

        #endregion

        #region ユーザー設定

        /// <summary>
        /// 自動変換間隔（分）の選択肢
        /// </summary>
        public static List<int> AutoCnvMinList => new List<int> { 1, 5, 10, 15, 30, 60 };

        /// <summary>
        /// 自動変換間隔（分）
        /// </summary>
        public static int AutoCnvMin
        {
            // The value comes from the user settings, which default to 5 when nothing is saved.
            get => Properties.Settings.Default.AutoCnvMin;
            // The new value is held only in memory until SaveDefaultSettings runs.
            set => Properties.Settings.Default.AutoCnvMin = value;
        }

        /// <summary>
        /// 自動変換中、最小化でタスクトレイに表示する
        /// </summary>
        public static bool AutoCnvDspInTaskTray
        {
            get => Properties.Settings.Default.AutoCnvDspInTaskTray;
            set => Properties.Settings.Default.AutoCnvDspInTaskTray = value;
        }

        /// <summary>
        /// 起動時に自動変換する
        /// </summary>
        public static bool AutoCnvAtStartup
        {
            get => Properties.Settings.Default.AutoCnvAtStartup;
            set => Properties.Settings.Default.AutoCnvAtStartup = value;
        }

        /// <summary>
        /// 表示言語（空は日本語）
        /// </summary>
        public static string Language
        {
            // An empty value makes Program.ApplyLanguage use ja-JP.
            get => Properties.Settings.Default.Language;
            set => Properties.Settings.Default.Language = value;
        }

        /// <summary>
        /// ユーザー設定の保存
        /// </summary>
        public static void SaveDefaultSettings()
        {
            // Writes the current user-scoped values to the user's configuration file.
            Properties.Settings.Default.Save();
        }

        #endregion
    }
}
