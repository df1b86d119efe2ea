/*
 * Reads a GHR file by handing it to GdeFile, because both share one format. The rows are then
 * repackaged as one point's history, with each UTC timestamp converted to local time. The point's
 * name is taken from the first row only.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EapConverter.Data
{
    /// <summary>
    /// GHRデータ（1行）
    /// </summary>
    public class GhrData
    {
        /// <summary>
        /// データ日時（現地時刻）
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 値
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>
    /// GHRファイルデータ（1ポイントの履歴）
    /// </summary>
    public class GhrFileData
    {
        /// <summary>
        /// タグ名称（フルパス - 機銘だけを取る）
        /// </summary>
        public string TagNameWithFullPath { get; set; }

        /// <summary>
        /// データ一覧
        /// </summary>
        public List<GhrData> DataList { get; set; } = new List<GhrData>();
    }

    /// <summary>
    /// GHRファイル（GDEファイルと同じ形式・1ポイント）
    /// </summary>
    public class GhrFile
    {
        /// <summary>
        /// 読込み
        /// </summary>
        /// <param name="srcFilePath">変換元ファイルパス</param>
        /// <returns>GHRファイルデータ</returns>
        public GhrFileData Read(string srcFilePath)
        {
            var gdeDataList = new GdeFile().Read(srcFilePath);

            var ghrFileData = new GhrFileData();
            // For a file with no data rows, the name is null and DataList ends up empty.
            ghrFileData.TagNameWithFullPath = gdeDataList.FirstOrDefault()?.TagNameWithFullPath;
            // ConvertTimeFromUtc throws ArgumentException if DataDateTimeUtc has
            // DateTimeKind.Local. In a UTC+9 zone, 05:00 UTC becomes 14:00 local.
            ghrFileData.DataList = gdeDataList.Select(x => new GhrData
            {
                DateTime = TimeZoneInfo.ConvertTimeFromUtc(x.DataDateTimeUtc, TimeZoneInfo.Local),
                Value = x.Value,
            }).ToList();

            return ghrFileData;
        }
    }
}
