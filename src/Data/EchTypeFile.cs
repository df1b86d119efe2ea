/*
 * Writes a type-definition file with a "DataName,Decimals" header and one line per entry. It
 * reuses the ech data file's encoding and delimiter, and overwrites any existing file at the path.
 */
using System.Collections.Generic;
using System.IO;

namespace EapConverter.Data
{
    /// <summary>
    /// 変数型定義ファイル
    /// </summary>
    public class EchTypeFile
    {
        /// <summary>
        /// 書込み（データ名ごとに小数桁数を1行）
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="echTypeDataList">変数型定義データ一覧</param>
        public void Write(string filePath, List<EchTypeData> echTypeDataList)
        {
            using (var writer = new StreamWriter(filePath, false, Config.EchDataFile.Enc))
            {
                // This header is built here rather than taken from Config.
                writer.WriteLine(string.Join(Config.EchDataFile.Delimiter, "DataName", "Decimals"));

                foreach (var echTypeData in echTypeDataList)
                {
                    writer.WriteLine(string.Join(Config.EchDataFile.Delimiter, echTypeData.DataName, echTypeData.Decimals));
                }
            }
        }
    }
}
