/*
 * Writes and reads hourly ech files as comma-separated text. Write emits a header of "DateTime"
 * plus each tag's data name, then one row per EchData: the timestamp formatted with the invariant
 * culture, followed by that row's values. Read reverses this: it skips the header and parses the
 * first field of each row back to a DateTime.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace EapConverter.Data
{
    /// <summary>
    /// echデータファイル
    /// </summary>
    public class EchFile
    {
        #region EchFile members

        /// <summary>
        /// 書込み
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="tagList">タグ一覧（列）</param>
        /// <param name="echDataList">echデータ一覧（行）</param>
        public void Write(string filePath, List<TagData> tagList, List<EchData> echDataList)
        {
            // Passing false as the append flag overwrites any existing file at the path.
            using (var writer = new StreamWriter(filePath, false, Config.EchDataFile.Enc))
            {
                // header: 時刻列、各タグのデータ名
                var header = new List<string> { "DateTime" };
                // Column order follows tagList order. Each row's DataList is written as is, so its
                // count and order must match tagList for values to sit under the right header.
                header.AddRange(tagList.Select(x => x.DataName));
                writer.WriteLine(string.Join(Config.EchDataFile.Delimiter, header));

                foreach (var echData in echDataList)
                {
                    var line = new List<string> { echData.DataDateTime.ToString(Config.EchDataFile.DateTimeFormat, CultureInfo.InvariantCulture) };
                    line.AddRange(echData.DataList);
                    writer.WriteLine(string.Join(Config.EchDataFile.Delimiter, line));
                }
            }
        }

        /// <summary>
        /// 読込み
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>echデータ一覧</returns>
        public List<EchData> Read(string filePath)
        {
            var list = new List<EchData>();

            using (var reader = new TextFieldParser(filePath, Config.EchDataFile.Enc))
            {
                reader.SetDelimiters(Config.EchDataFile.Delimiter);

                // header
                reader.ReadLine();

                // data
                while (!reader.EndOfData)
                {
                    var record = reader.ReadFields();
                    var echData = new EchData();
                    // ParseExact throws FormatException when the first field does not match the
                    // configured format exactly.
                    echData.DataDateTime = DateTime.ParseExact(record[0], Config.EchDataFile.DateTimeFormat, CultureInfo.InvariantCulture);
                    // All remaining fields are kept as strings, with no check against the header's
                    // column count.
                    echData.DataList.AddRange(record.Skip(1));

                    list.Add(echData);
                }
            }

            return list;
        }

        #endregion
    }
}
