/*
 * Carries a conversion failure as a kind plus an optional file path, and builds its user-facing
 * text from those rather than from a message string. The converters throw it with the kind
 * matching the step that failed, wrapping the underlying exception where a read or write failed.
 * LogText maps the kind to a localized resource string, and Message appends the file path on a new
 * line when one is set.
 */
using System;

namespace EapConverter.Data
{
    public class FileConvertException : Exception
    {
        /// <summary>
        /// 変換エラー種別
        /// </summary>
        public enum ErrorKindEnum
        {
            NoTagSettings,      // タグ設定無し
            /// <summary>
            /// The converters raise this when source rows were read but none matched a configured
            /// tag, as opposed to NoSrcData, which means no usable rows at all.
            /// </summary>
            NoTagsToConvert,    // 変換対象無し
            NoSrcFile,          // 変換元無し
            ReadSrcFile,        // 変換元read失敗
            NoSrcData,          // 変換元なし
            WriteDstFile,       // 変換先write失敗
            UnsupportedTag,     // 非対応要求タグ
        }

        /// <summary>
        /// 変換エラー種別
        /// </summary>
        public ErrorKindEnum ErrorKind { get; set; }

        /// <summary>
        /// ファイルパス
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorKind">変換エラー種別</param>
        public FileConvertException(ErrorKindEnum errorKind) : base(string.Empty)
        {
            this.ErrorKind = errorKind;
            // The path is set to empty rather than left null, so Message adds no path line for
            // this kind of error.
            this.FilePath = string.Empty;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorKind">変換エラー種別</param>
        /// <param name="filePath">ファイルパス</param>
        public FileConvertException(ErrorKindEnum errorKind, string filePath) : base(string.Empty)
        {
            this.ErrorKind = errorKind;
            this.FilePath = filePath;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorKind">変換エラー種別</param>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="innerException">内部例外</param>
        public FileConvertException(ErrorKindEnum errorKind, string filePath, Exception innerException)
            : base(string.Empty, innerException)
        {
            // The inner exception keeps the original read or write error available to callers,
            // while Message still shows only the mapped text.
            this.ErrorKind = errorKind;
            this.FilePath = filePath;
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public override string Message
        {
            get
            {
                // Example: kind NoSrcFile with a path set gives the NoSrcFile resource text, a
                // newline, then the path inside angle brackets; with an empty path only the
                // resource text is returned.
                string message = this.LogText;

                if (!string.IsNullOrEmpty(this.FilePath))
                {
                    message = $"{message}\n<{this.FilePath}>";
                }

                return message;
            }
        }

        /// <summary>
        /// ログ用テキスト
        /// </summary>
        public string LogText
        {
            get
            {
                // Starts empty, so a kind with no case below yields an empty text instead of
                // throwing; a new enum member needs its own case and resource entry to get a
                // message.
                string text = string.Empty;

                switch (this.ErrorKind)
                {
                    case ErrorKindEnum.NoTagSettings:
                        // タグ設定無し
                        text = Resource.FileConvertException.Err_NoTagSettings;
                        break;
                    case ErrorKindEnum.NoTagsToConvert:
                        // 変換対象無し
                        text = Resource.FileConvertException.Err_NoTagsToConvert;
                        break;
                    case ErrorKindEnum.NoSrcFile:
                        // 変換元無し
                        text = Resource.FileConvertException.Err_NoSrcFile;
                        break;
                    case ErrorKindEnum.ReadSrcFile:
                        // 変換元read失敗
                        text = Resource.FileConvertException.Err_ReadSrcFile;
                        break;
                    case ErrorKindEnum.NoSrcData:
                        // 変換元なし
                        text = Resource.FileConvertException.Err_NoSrcData;
                        break;
                    case ErrorKindEnum.WriteDstFile:
                        // 変換先write失敗
                        text = Resource.FileConvertException.Err_WriteDstFile;
                        break;
                    case ErrorKindEnum.UnsupportedTag:
                        // 非対応要求タグ
                        text = Resource.FileConvertException.Err_UnsupportedTag;
                        break;
                }

                return text;
            }
        }
    }
}
