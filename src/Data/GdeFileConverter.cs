/*
 * Converts one GDE source file into one of three outputs: an ech file of per-minute rows with one
 * column per configured tag, an echtype file with one entry per configured tag, or a tag list
 * built from the point names found. Each public method checks its inputs, reads the file through
 * GdeFile, reshapes the rows with a private helper and hands them to the matching writer. Failures
 * surface as FileConvertException in the order missing tags, missing source, read error, no rows,
 * no matching tags, write error; the tag-list path has no tag checks, and read and write errors
 * wrap the original exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EapConverter.Data
{
    /// <summary>
    /// GDEファイル変換処理
    /// </summary>
    public class GdeFileConverter
    {
        /// <summary>
        /// 変換（ech形式）
        /// </summary>
        /// <param name="srcFilePath">変換元ファイルパス</param>
        /// <param name="dstFilePath">変換先ファイルパス</param>
        /// <param name="tagList">タグ一覧</param>
        public void ConvertToEchFile(string srcFilePath, string dstFilePath, List<TagData> tagList)
        {
            // Checked before touching the file, so an empty tag list fails with NoTagSettings even
            // when the source is also missing.
            if (tagList == null || tagList.Count == 0)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoTagSettings);
            }

            if (!File.Exists(srcFilePath))
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoSrcFile, srcFilePath);
            }

            List<GdeData> gdeDataList;
            List<EchData> echDataList;

            try
            {
                // gdeファイル読込み
                var gdeFile = new GdeFile();
                gdeDataList = gdeFile.Read(srcFilePath);
            }
            catch (Exception e)
            {
                // Any parse or I/O failure becomes ReadSrcFile, with the source path and the
                // original exception attached.
                throw new FileConvertException(FileConvertException.ErrorKindEnum.ReadSrcFile, srcFilePath, e);
            }

            // Also reached when every row was dropped for a short column count or a bad timestamp.
            if (gdeDataList.Count == 0)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoSrcData, srcFilePath);
            }

            // echデータ変換
            echDataList = this.ToEchDataList(gdeDataList, tagList);
            // Rows were read, but none of their point names matched a tag.
            if (echDataList.Count == 0)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoTagsToConvert, srcFilePath);
            }

            try
            {
                // echファイル書込み
                var echFile = new EchFile();
                echFile.Write(dstFilePath, tagList, echDataList);
            }
            catch (Exception e)
            {
                // Write failures report the destination path, not the source path.
                throw new FileConvertException(FileConvertException.ErrorKindEnum.WriteDstFile, dstFilePath, e);
            }
        }

        /// <summary>
        /// gdeデータ → echデータに変換
        /// </summary>
        /// <param name="gdeDataList">gdeデータ一覧</param>
        /// <param name="tagList">タグ一覧</param>
        /// <returns>echデータ一覧</returns>
        private List<EchData> ToEchDataList(List<GdeData> gdeDataList, List<TagData> tagList)
        {
            var echDataList = new List<EchData>();

            foreach (var gdeData in gdeDataList)
            {
                // Point names match case-insensitively, and the first tag in the list wins if two
                // share a point name.
                var tag = tagList.FirstOrDefault(x => string.Compare(x.PointName, gdeData.PointName, true) == 0);
                if (tag != null)
                {
                    // The parsed timestamp is treated as UTC and moved to local time, then seconds
                    // and smaller parts are dropped so that rows within the same minute share one
                    // ech row.
                    var dt = TimeZoneInfo.ConvertTimeFromUtc(gdeData.DataDateTimeUtc, TimeZoneInfo.Local);
                    dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);

                    EchData echData = null;

                    if (echDataList.Count > 0)
                    {
                        // A linear search for this minute's row; the list stays unsorted until the
                        // end.
                        echData = echDataList.FirstOrDefault(x => x.DataDateTime == dt);
                    }

                    if (echData != null)
                    {
                        // Example: two rows for the tag with Index 2 at 10:00:15 and 10:00:45
                        // local time give one row stamped 10:00, whose slot 2 holds the value from
                        // the row that comes later in the file.
                        echData.DataList[tag.Index] = gdeData.Value;
                    }
                    else
                    {
                        // Each new row starts with one empty string per configured tag, so
                        // tag.Index must lie between 0 and tagList.Count - 1; tags with no data in
                        // that minute keep an empty column.
                        echData = new EchData(tagList.Count);
                        echData.DataDateTime = dt;
                        echData.DataList[tag.Index] = gdeData.Value;

                        echDataList.Add(echData);
                    }
                }
            }

            if (echDataList.Count > 0)
            {
                // Sorting by time gives the writer rows in chronological order whatever the order
                // of the source file; each row has a distinct minute, so ties do not arise.
                echDataList.Sort((a, b) => a.DataDateTime.CompareTo(b.DataDateTime));
            }

            return echDataList;
        }

        /// <summary>
        /// 変換（echtype形式）
        /// </summary>
        /// <param name="srcFilePath">変換元ファイルパス</param>
        /// <param name="dstFilePath">変換先ファイルパス</param>
        /// <param name="tagList">タグ一覧</param>
        public void ConvertToEchTypeFile(string srcFilePath, string dstFilePath, List<TagData> tagList)
        {
            if (tagList == null || tagList.Count == 0)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoTagSettings);
            }

            if (!File.Exists(srcFilePath))
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoSrcFile, srcFilePath);
            }

            List<GdeData> gdeDataList;
            List<EchTypeData> echTypeDataList;

            try
            {
                // gdeファイル読込み
                var gdeFile = new GdeFile();
                gdeDataList = gdeFile.Read(srcFilePath);
            }
            catch (Exception e)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.ReadSrcFile, srcFilePath, e);
            }

            if (gdeDataList.Count == 0)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoSrcData, srcFilePath);
            }

            // echtypeデータ変換
            echTypeDataList = this.ToEchTypeDataList(gdeDataList, tagList);
            if (echTypeDataList.Count == 0)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoTagsToConvert, srcFilePath);
            }

            try
            {
                // echtypeファイル書込み
                var echTypeFile = new EchTypeFile();
                echTypeFile.Write(dstFilePath, echTypeDataList);
            }
            catch (Exception e)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.WriteDstFile, dstFilePath, e);
            }
        }

        /// <summary>
        /// gdeデータ → echtypeデータに変換
        /// </summary>
        /// <param name="gdeDataList">gdeデータ一覧</param>
        /// <param name="tagList">タグ一覧</param>
        /// <returns>echtypeデータ一覧</returns>
        private List<EchTypeData> ToEchTypeDataList(List<GdeData> gdeDataList, List<TagData> tagList)
        {
            var echTypeDataList = new List<EchTypeData>();
            bool found = false;

            // One entry is created per configured tag up front, in tag-list order, so tags without
            // matching rows still appear in the output whenever at least one tag matched.
            foreach (var tag in tagList)
            {
                var echTypeData = new EchTypeData();
                echTypeData.DataName = tag.DataName;
                echTypeDataList.Add(echTypeData);
            }

            foreach (var gdeData in gdeDataList)
            {
                var tag = tagList.FirstOrDefault(x => string.Compare(x.PointName, gdeData.PointName, true) == 0);
                if (tag != null)
                {
                    found = true;
                    // The entry is found by data name, case-insensitively; when two tags share a
                    // data name, the first entry receives the values for both.
                    var echTypeData = echTypeDataList.FirstOrDefault(x => string.Compare(x.DataName, tag.DataName, true) == 0);
                    if (echTypeData != null)
                    {
                        // Called once per matching row, so a tag with several rows passes each
                        // value in file order.
                        echTypeData.SetDecimals(gdeData.Value);
                    }
                }
            }

            // 変換対象のタグが一つも無ければ空の一覧を返す
            return found ? echTypeDataList : new List<EchTypeData>();
        }

        /// <summary>
        /// タグ一覧ファイル作成
        /// </summary>
        /// <param name="srcFilePath">変換元ファイルパス</param>
        /// <param name="dstFilePath">変換先ファイルパス</param>
        public void ConvertToTagFile(string srcFilePath, string dstFilePath)
        {
            // Unlike the other conversions, no tag list is needed, because this one builds the tag
            // list from the data.
            if (!File.Exists(srcFilePath))
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoSrcFile, srcFilePath);
            }

            List<GdeData> gdeDataList;
            List<TagData> tagList;

            try
            {
                // gdeファイル読込み
                var gdeFile = new GdeFile();
                gdeDataList = gdeFile.Read(srcFilePath);
            }
            catch (Exception e)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.ReadSrcFile, srcFilePath, e);
            }

            if (gdeDataList.Count == 0)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.NoSrcData, srcFilePath);
            }

            // tagデータ変換
            tagList = this.ToTagList(gdeDataList);

            try
            {
                // tagファイル書込み
                var tagFile = new TagFile();
                tagFile.Create(dstFilePath, tagList);
            }
            catch (Exception e)
            {
                throw new FileConvertException(FileConvertException.ErrorKindEnum.WriteDstFile, dstFilePath, e);
            }
        }

        /// <summary>
        /// gdeデータ → tagデータに変換
        /// </summary>
        /// <param name="gdeDataList">gdeデータ一覧</param>
        /// <returns>tagデータ一覧</returns>
        private List<TagData> ToTagList(List<GdeData> gdeDataList)
        {
            var tagList = new List<TagData>();

            foreach (var gdeData in gdeDataList)
            {
                // Point names are deduplicated case-insensitively, keeping the first spelling seen
                // and the order of first appearance.
                if (!tagList.Exists(x => string.Compare(x.PointName, gdeData.PointName, true) == 0))
                {
                    var tag = new TagData();
                    tag.PointName = gdeData.PointName;
                    // DataName is the part after the last dot, so "A.B.C" becomes "C". Index
                    // numbers the tags 0, 1, 2 in order, matching the column slots the ech
                    // conversion fills.
                    tag.DataName = gdeData.TagName;
                    tag.Index = tagList.Count;

                    tagList.Add(tag);
                }
            }

            return tagList;
        }
    }
}
