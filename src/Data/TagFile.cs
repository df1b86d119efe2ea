/*
 * Reads and creates the per-source tag file: a header line, then one "PointName,DataName" row per
 * tag. Read numbers the accepted rows from 0 into Index. Create writes only the two names, so
 * Index is rebuilt each time the file is read.
 */
using Microsoft.VisualBasic.FileIO;
using System.Collections.Generic;
using System.IO;

namespace EapConverter.Data
{
    /// <summary>
    /// タグファイル
    /// </summary>
    public class TagFile
    {
        #region 定数定義

        /// <summary>
        /// 列
        /// </summary>
        private enum ColumnEnum { PointName, DataName, ColumnCount }

        #endregion

        #region TagFile members

        /// <summary>
        /// 読込み
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>タグ一覧</returns>
        public List<TagData> Read(string filePath)
        {
            var list = new List<TagData>();

            using (var reader = new TextFieldParser(filePath, Config.TagFile.Enc))
            {
                reader.SetDelimiters(Config.TagFile.Delimiter);

                // header
                reader.ReadLine();

                // data
                while (!reader.EndOfData)
                {
                    var record = reader.ReadFields();
                    // ColumnCount is 2, so a row with one field such as "A" is skipped silently.
                    // Extra fields are ignored: "A,B,C" gives PointName "A" and DataName "B".
                    if (record.Length >= (int)ColumnEnum.ColumnCount)
                    {
                        var tag = new TagData();
                        tag.PointName = record[(int)ColumnEnum.PointName];
                        tag.DataName = record[(int)ColumnEnum.DataName];
                        // Index is taken from list.Count before the Add, so accepted rows get 0,
                        // 1, 2 with no gaps left by skipped rows.
                        tag.Index = list.Count;

                        list.Add(tag);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// 作成（ヘッダのみ）
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        public void Create(string filePath)
        {
            // Produces a file containing only the header line.
            this.Create(filePath, new List<TagData>());
        }

        /// <summary>
        /// 作成
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="tagList">タグ一覧</param>
        public void Create(string filePath, List<TagData> tagList)
        {
            // Passing false as the append flag overwrites any existing tag file.
            using (var writer = new StreamWriter(filePath, false, Config.TagFile.Enc))
            {
                writer.WriteLine(Config.TagFile.Header);

                foreach (var tag in tagList)
                {
                    // Index is not written, so the row order in the file alone decides it on the
                    // next Read.
                    writer.WriteLine(string.Join(Config.TagFile.Delimiter, tag.PointName, tag.DataName));
                }
            }
        }

        #endregion
    }
}
