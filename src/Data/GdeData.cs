/*
 * Holds one row of a GDE source file: a point name, a timestamp string, a status and a value.
 * Setting TimeStamp parses it at once with the configured exact format and caches the result,
 * which DataDateTimeUtc and IsTimeStampInvalid then report; an unparseable timestamp leaves the
 * cache null. TagName and TagNameWithFullPath derive shorter names from PointName by cutting at
 * its last dot or its first colon.
 */
using System;
using System.Globalization;

namespace EapConverter.Data
{
    /// <summary>
    /// GDEデータ
    /// </summary>
    public class GdeData
    {
        /// <summary>
        /// タイムスタンプ
        /// </summary>
        private string _timeStamp;

        /// <summary>
        /// データ日時
        /// </summary>
        private DateTime? _dataDateTimeUtc;

        /// <summary>
        /// タグ名
        /// </summary>
        public string PointName { get; set; }

        /// <summary>
        /// タイムスタンプ
        /// </summary>
        public string TimeStamp
        {
            get
            {
                return _timeStamp;
            }
            set
            {
                _timeStamp = value;

                DateTime dt;

                // タイムスタンプフォーマット確認
                if (DateTime.TryParseExact(
                    _timeStamp,
                    Config.GdeFile.TimeStampFormat,
                    DateTimeFormatInfo.InvariantInfo,
                    DateTimeStyles.None,
                    out dt))
                {
                    // The parsed value has an unspecified kind; the converters treat it as UTC
                    // when they change it to local time.
                    _dataDateTimeUtc = dt;
                }
                else
                {
                    // Reset to null so that a later bad timestamp does not keep the date of an
                    // earlier good one.
                    _dataDateTimeUtc = null;
                }
            }
        }

        /// <summary>
        /// ステータス
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 値
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// データ日時（標準時間UTC）
        /// </summary>
        public DateTime DataDateTimeUtc
        {
            get
            {
                if (_dataDateTimeUtc == null)
                {
                    // Returned when the timestamp did not parse; GdeFile.Read drops such rows, so
                    // the converters do not receive it.
                    return DateTime.MinValue;
                }
                else
                {
                    return _dataDateTimeUtc.Value;
                }
            }
        }

        /// <summary>
        /// タグ名称（フルパスの末尾）
        /// </summary>
        public string TagName
        {
            get
            {
                if (string.IsNullOrEmpty(this.PointName))
                {
                    return this.PointName;
                }

                // Example: PointName "A.B.C" gives "C". A name ending in a dot gives an empty
                // string, and a name without a dot is returned whole.
                int pos = this.PointName.LastIndexOf('.');
                if (pos < 0)
                {
                    return this.PointName;
                }

                return this.PointName.Substring(pos + 1);
            }
        }

        /// <summary>
        /// タグ名称（フルパス - 機銘だけを取る）
        /// </summary>
        public string TagNameWithFullPath
        {
            get
            {
                if (string.IsNullOrEmpty(this.PointName))
                {
                    return this.PointName;
                }

                // Cuts at the first colon and keeps everything after it: "X:A.B" gives "A.B", and
                // "X:Y:Z" gives "Y:Z".
                int pos = this.PointName.IndexOf(':');
                if (pos < 0)
                {
                    return this.PointName;
                }

                return this.PointName.Substring(pos + 1);
            }
        }
        /// <summary>
        /// タイムスタンプ不正
        /// </summary>
        public bool IsTimeStampInvalid
        {
            get
            {
                return this._dataDateTimeUtc == null;
            }
        }
    }
}
