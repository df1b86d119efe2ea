/*
 * Lists the GDE source files in one directory whose names encode an hour range, optionally keeping
 * only those whose start falls within a date range. Each file name is split into two hour stamps,
 * which ToDateTimeLocal reads as UTC and converts to local time. Files whose stamps fail to parse
 * are skipped.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.IO;

namespace EapConverter.Data
{
    /// <summary>
    /// GDEディレクトリ
    /// </summary>
    public class GdeDir
    {
        /// <summary>
        /// ディレクトリパス
        /// </summary>
        public string DirPath { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dirPath">ディレクトリパス</param>
        public GdeDir(string dirPath)
        {
            this.DirPath = dirPath;
        }

        /// <summary>
        /// gdeファイル一覧取得 
        /// </summary>
        /// <returns>gdeファイル一覧</returns>
        public List<string> SearchFileList()
        {
            // MinValue and MaxValue bound the date check, so every file with readable stamps is
            // returned.
            return this.SearchFileList(DateTime.MinValue, DateTime.MaxValue);
        }

        /// <summary>
        /// gdeファイル一覧取得 
        /// </summary>
        /// <param name="period_fm">変換期間開始</param>
        /// <param name="period_to">変換期間終了</param>
        /// <returns>gdeファイル一覧</returns>
        public List<string> SearchFileList(DateTime period_fm, DateTime period_to)
        {
            var list = new List<string>();

            var pattern = "????????T??-00-00_????????T??-00-00.csv";

            if (!Directory.Exists(this.DirPath))
            {
                // A missing directory yields an empty list rather than an exception.
                return list;
            }

            var files = Directory.GetFiles(this.DirPath, pattern, System.IO.SearchOption.TopDirectoryOnly);

            foreach (var file in files)
            {
                // yyyyMMddTHH-00-00_yyyyMMddTHH-00-00.csv
                var fileName = Path.GetFileName(file);

                // The start stamp occupies characters 0 to 10, and the end stamp begins at index
                // 18, after the six-character "-00-00" suffix and the underscore.
                var dt_fm = ToDateTimeLocal(fileName.Substring(0, 11));
                var dt_to = ToDateTimeLocal(fileName.Substring(18, 11));

                if (dt_fm == null || dt_to == null)
                {
                    continue;
                }

                // Only the local calendar date of the start stamp is compared, inclusively at both
                // ends; the end stamp only has to parse.
                if (dt_fm.Value.Date < period_fm.Date || period_to.Date < dt_fm.Value.Date)
                {
                    continue;
                }

                list.Add(file);
            }

            return list;
        }

        /// <summary>
        /// 標準時UTC → 現地時間（ローカル）
        /// </summary>
        /// <param name="yyyyMMddTHH">日時（UTC）</param>
        /// <returns>日時（現地時刻ローカル）</returns>
        internal DateTime? ToDateTimeLocal(string yyyyMMddTHH)
        {
            try
            {
                var yyyy = int.Parse(yyyyMMddTHH.Substring(0, 4));
                var MM = int.Parse(yyyyMMddTHH.Substring(4, 2));
                var dd = int.Parse(yyyyMMddTHH.Substring(6, 2));
                // Index 8 holds the 'T' separator, so the hour is read from index 9.
                var HH = int.Parse(yyyyMMddTHH.Substring(9, 2));

                return TimeZoneInfo.ConvertTimeFromUtc(new DateTime(yyyy, MM, dd, HH, 0, 0), TimeZoneInfo.Local);
            }
            catch
            {
                // Non-digit characters or an impossible date such as month 13 raise an exception
                // above, which becomes null here.
                return null;
            }
        }
    }
}
