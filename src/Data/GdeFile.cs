/*
 * Parses a GDE source file into GdeData rows, skipping the header line and keeping only rows that
 * have all four columns and a timestamp in the configured format.
 */
using Microsoft.VisualBasic.FileIO;
using System.Collections.Generic;

namespace EapConverter.Data
{
    /// <summary>
    /// GDEファイル
    /// </summary>
    public class GdeFile
    {
        #region 定数定義

        /// <summary>
        /// 列
        /// </summary>
        private enum ColumnEnum {PointName, TimeStamp, Status, Value, ColumnCount}

        #endregion

        /// <summary>
        /// 読込み
        /// </summary>
        /// <param name="srcFilePath">変換元ファイルパス</param>
        /// <returns>gdeデータ一覧</returns>
        public List<GdeData> Read(string srcFilePath)
        {
            var list = new List<GdeData>();

            using (var reader = new TextFieldParser(srcFilePath, Config.GdeFile.Enc))
            {
                reader.SetDelimiters(Config.GdeFile.Delimiter);
                reader.TrimWhiteSpace = false;

                // header
                reader.ReadLine();

                // data
                while (!reader.EndOfData)
                {
                    var record = reader.ReadFields();
                    // Rows with fewer than four fields are dropped silently; extra fields are
                    // ignored.
                    if (record.Length >= (int)ColumnEnum.ColumnCount)
                    {
                        var gde = new GdeData();
                        gde.PointName = record[(int)ColumnEnum.PointName];
                        // TimeStamp must be set before the validity check below, because its
                        // setter is what parses the timestamp.
                        gde.TimeStamp = record[(int)ColumnEnum.TimeStamp];

                        // Rows with an unparseable timestamp are dropped here, so every returned
                        // row has a valid DataDateTimeUtc.
                        if (!gde.IsTimeStampInvalid)
                        {
                            gde.Status = record[(int)ColumnEnum.Status];
                            gde.Value = record[(int)ColumnEnum.Value];

                            list.Add(gde);
                        }
                    }
                }
            }

            return list;
        }
    }
}
