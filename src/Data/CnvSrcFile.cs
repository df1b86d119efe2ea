/*
 * Reads and writes the list of conversion settings as a delimited text file with one header line
 * and one row per setting: name, source directory and destination directory. Read turns each data
 * row into a CnvSrcData. Write rewrites the whole file from a list, and Create writes a file
 * holding only the header; all three use the encoding from Config.CnvSrcFile. Tag lists are
 * neither read nor written here, so loaded entries keep the empty TagList their constructor made.
 */
using Microsoft.VisualBasic.FileIO;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EapConverter.Data
{
    /// <summary>
    /// 変換設定ファイル
    /// </summary>
    public class CnvSrcFile
    {
        #region 定数定義

        /// <summary>
        /// 列
        /// </summary>
        private enum ColumnEnum { Name, SrcDirPath, DstDirPath, ColumnCount }

        #endregion

        #region CnvSrcFile members

        /// <summary>
        /// 読込み
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>データ一覧</returns>
        public List<CnvSrcData> Read(string filePath)
        {
            var list = new List<CnvSrcData>();

            // TextFieldParser splits each line into fields and handles quoted fields; disposing it
            // closes the file.
            using (var reader = new TextFieldParser(filePath, Config.CnvSrcFile.Enc))
            {
                reader.SetDelimiters(Config.TagFile.Delimiter);
                // Whitespace around fields is kept, so paths with leading or trailing spaces
                // survive.
                reader.TrimWhiteSpace = false;

                // header
                reader.ReadLine();

                // data
                while (!reader.EndOfData)
                {
                    var record = reader.ReadFields();
                    // Rows with fewer than three fields are skipped silently, and fields after the
                    // destination directory are ignored; a row holding only a name and a source
                    // path adds nothing.
                    if (record.Length >= (int)ColumnEnum.ColumnCount)
                    {
                        var cnvSrc = new CnvSrcData();
                        cnvSrc.Name = record[(int)ColumnEnum.Name];
                        cnvSrc.SrcDirPath = record[(int)ColumnEnum.SrcDirPath];
                        cnvSrc.DstDirPath = record[(int)ColumnEnum.DstDirPath];

                        list.Add(cnvSrc);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// 書込み
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="cnvSrcList">変換設定一覧</param>
        public void Write(string filePath, List<CnvSrcData> cnvSrcList)
        {
            // FileMode.Create truncates an existing file, so it ends up holding exactly the header
            // plus the given entries.
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (var writer = new StreamWriter(fileStream, Config.CnvSrcFile.Enc))
                {
                    writer.WriteLine(Config.CnvSrcFile.Header);

                    foreach (CnvSrcData cnvSrc in cnvSrcList)
                    {
                        writer.WriteLine(ToLine(cnvSrc));
                    }
                }
            }
        }

        /// <summary>
        /// 作成
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        public void Create(string filePath)
        {
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (var writer = new StreamWriter(fileStream, Config.CnvSrcFile.Enc))
                {
                    writer.WriteLine(Config.CnvSrcFile.Header);
                }
            }
        }

        /// <summary>
        /// 行データ作成
        /// </summary>
        /// <param name="cnvSrc">変換設定</param>
        /// <returns>行データ</returns>
        private string ToLine(CnvSrcData cnvSrc)
        {
            var line = new List<string>();

            line.Add(cnvSrc.Name);
            line.Add(cnvSrc.SrcDirPath);
            line.Add(cnvSrc.DstDirPath);

            // Fields are written in the column order Read expects: name, source directory,
            // destination directory.
            return string.Join(Config.CnvSrcFile.Delimiter, line);
        }

        #endregion
    }
}
