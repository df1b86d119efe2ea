/*
 * Merges the data of one GHR source file, which carries a single tag, into ech files in a
 * destination directory. The file's tag is matched against the tag list by full-path name, and
 * each data point is then routed to the ech file whose name Config.EchDataFile.FileName derives
 * from its time. Consecutive points for the same file are buffered, starting from that file's
 * existing rows when it exists. The buffer is sorted and written whenever the file name changes,
 * and once more at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EapConverter.Data
{
    /// <summary>
    /// GHRファイル変換処理
    /// </summary>
    public class GhrFileConverter
    {
        /// <summary>
        /// 変換（ech形式）
        /// </summary>
        /// <param name="srcFilePath">変換元ファイルパス</param>
        /// <param name="dstDirPath">変換先ディレクトリパス</param>
        /// <param name="tagList">タグ一覧</param>
        public void ConvertToEchFile(string srcFilePath, string dstDirPath, List<TagData> tagList)
        {
            if (tagList == null || tagList.Count == 0)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoTagSettings);
            }

            if (!File.Exists(srcFilePath))
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoSrcFile, srcFilePath);
            }

            GhrFileData ghrFileData;
            try
            {
                // ghrファイル読込み
                var ghrFile = new GhrFile();
                ghrFileData = ghrFile.Read(srcFilePath);
            }
            catch (Exception e)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.ReadSrcFile, srcFilePath, e);
            }

            // 変換対象のタグかどうかチェックする 変換対象でない場合SKIP
            TagData tag = tagList.FirstOrDefault(x => string.Compare(x.TagNameWithFullPath, ghrFileData.TagNameWithFullPath, true) == 0);

            // A source whose tag is not in the list is skipped without error, unlike the other
            // failure cases, which throw.
            if (tag == null)
            {
                return;
            }

            // ech形式のファイル名となるように変換
            List <EchData> echDataList = new List<EchData>();
            // Starts empty so the first data point always takes the file-change branch; nothing is
            // buffered yet, so no write happens then.
            string preEchFileName = string.Empty;

            foreach (var ghrData in ghrFileData.DataList)
            {
                var echFileName = Config.EchDataFile.FileName(ghrData.DateTime);
                var echFilePath = Path.Combine(dstDirPath, echFileName);

                // echファイルが変わるタイミングで、現在保持しているデータをファイルに出力する。
                if (echFileName != preEchFileName)
                {
                    // ECH出力
                    if (echDataList.Count > 0)
                    {
                        // Written under the previous name, because the buffer belongs to the file
                        // before the change.
                        this.WriteEchFile(Path.Combine(dstDirPath, preEchFileName), tagList, echDataList);
                        echDataList.Clear();
                    }

                    // 次の変換対象のファイルを検索し、存在すれば読み込む。
                    if (File.Exists(echFilePath))
                    {
                        //ech読込み
                        var echFile = new EchFile();
                        // Starting from the rows already in the destination file keeps the other
                        // tags' columns alongside this source's values.
                        echDataList = echFile.Read(echFilePath);
                    }

                    preEchFileName = echFileName;
                }

                EchData echData = null;

                //ECHデータから目的のものを見つける。
                if (echDataList.Count > 0)
                {
                    // Times are matched exactly, with no rounding to the minute as in the GDE
                    // conversion.
                    echData = echDataList.FirstOrDefault(x => x.DataDateTime == ghrData.DateTime);
                }

                if (echData != null)
                {
                    echData.DataList[tag.Index] = ghrData.Value;
                }
                else
                {
                    // A new row gets one empty slot per tag, so tag.Index must lie within the tag
                    // list.
                    echData = new EchData(tagList.Count);
                    echData.DataDateTime = ghrData.DateTime;
                    echData.DataList[tag.Index] = ghrData.Value;

                    echDataList.Add(echData);
                }
            }

            // 残りのデータを出力する。
            if (echDataList.Count > 0)
            {
                this.WriteEchFile(Path.Combine(dstDirPath, preEchFileName), tagList, echDataList);
            }
        }


        /// <summary>
        /// ECHデータファイル出力
        /// </summary>
        /// <param name="filePath">ECHデータファイルのパス</param>
        /// <param name="tagList">ECHのタグリスト</param>
        /// <param name="echDataList">ECHデータ</param>
        private void WriteEchFile(string filePath, List<TagData> tagList, List<EchData> echDataList)
        {
            try
            {
                // Rows loaded from the file and rows appended afterwards are mixed, so sorting
                // puts the whole buffer back in time order before writing.
                echDataList.Sort((a, b) => a.DataDateTime.CompareTo(b.DataDateTime));

                var echFile = new EchFile();
                echFile.Write(filePath, tagList, echDataList);
            }
            catch (Exception e)
            {
                // Write failures are wrapped here, and the reported path is the ech file being
                // written.
                throw new FileConvertException(FileConvertException.ErrorKindEnum.WriteDstFile, filePath, e);
            }
        }
    }
}
