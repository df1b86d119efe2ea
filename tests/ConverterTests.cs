/*
 * Tests the data layer without any forms. GdeFileConverter turns a GDE csv into an ech data file,
 * a per-tag decimals file and a tag list, and GhrFileConverter merges rows into per-hour ech files
 * in a folder. Other tests check a CnvSrcFile round trip, GdeDir lookup by file name date, and the
 * FileConvertException kind and path each failure raises. Source text is a fixed
 * PointName,TimeStamp,Status,Value header plus rows written through TestDir. Local maps a UTC time
 * on 2024-01-01 to local time, the way the converters are expected to read timestamps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EapConverter.Data;
using Xunit;

namespace EapConverter.Tests
{
    /// <summary>
    /// データ層と変換処理（GDE・GHR）
    /// </summary>
    public class ConverterTests
    {
        private const string Header = "PointName,TimeStamp,Status,Value\n";

        private static DateTime Local(int hour, int minute) =>
            TimeZoneInfo.ConvertTimeFromUtc(new DateTime(2024, 1, 1, hour, minute, 0), TimeZoneInfo.Local);

        /// <summary>
        /// Example: srv:a.TI1 gives DataName TI1 and Index is list position; a name with no dot is
        /// kept whole, since LastIndexOf returns -1 and Substring(0) is the full string.
        /// </summary>
        private static List<TagData> Tags(params string[] points) =>
            points.Select((p, i) => new TagData { PointName = p, DataName = p.Substring(p.LastIndexOf('.') + 1), Index = i }).ToList();

        [Fact]
        public void GdeToEchFile_FillsTagColumnsInLocalTimeOrder()
        {
            using (var dir = new TestDir())
            {
                // Rows are out of time order and include a point not in the tags (XX9) and an
                // unparsable time; the converter is expected to sort the rows and drop both odd
                // rows.
                string src = dir.File("gde.csv", Header
                    + "srv:a.TI2,2024-01-01 09:01:10,OK,7\n"
                    + "srv:a.TI1,2024-01-01 09:00:00,OK,1.5\n"
                    + "srv:a.XX9,2024-01-01 09:00:00,OK,99\n"
                    + "srv:a.TI1,2024-01-01 09:01:50,OK,2.5\n"
                    + "srv:a.TI1,bad time,OK,3\n");
                string dst = dir.File("out.ech");

                new GdeFileConverter().ConvertToEchFile(src, dst, Tags("srv:a.TI1", "srv:a.TI2"));

                var rows = new EchFile().Read(dst);
                // The header may start with a UTF-8 byte order mark, so it is trimmed before
                // comparing.
                Assert.Equal("DateTime,TI1,TI2", File.ReadLines(dst).First().TrimStart('\uFEFF'));
                // Rows are per minute: 09:00:00 gives 09:00, while 09:01:10 and 09:01:50 both give
                // 09:01.
                Assert.Equal(new[] { Local(9, 0), Local(9, 1) }, rows.Select(x => x.DataDateTime));
                Assert.Equal(new[] { "1.5", "" }, rows[0].DataList);
                // TI1's 09:01:50 reading and TI2's 09:01:10 reading share the 09:01 row.
                Assert.Equal(new[] { "2.5", "7" }, rows[1].DataList);
            }
        }

        [Fact]
        public void GdeToEchTypeFile_KeepsLargestDecimalsPerTag()
        {
            using (var dir = new TestDir())
            {
                string src = dir.File("gde.csv", Header
                    + "a.TI1,2024-01-01 09:00:00,OK,1.5\n"
                    + "a.TI1,2024-01-01 09:01:00,OK,2.125\n"
                    + "a.TI1,2024-01-01 09:02:00,OK,3\n"
                    + "a.TI2,2024-01-01 09:00:00,OK,10\n");
                string dst = dir.File("type.csv");

                new GdeFileConverter().ConvertToEchTypeFile(src, dst, Tags("a.TI1", "a.TI2", "a.TI3"));

                // Decimals is the most digits after the point seen for a tag: 1.5, 2.125 and 3
                // give 3, TI2's 10 gives 0, and TI3 has no data but still gets a row with 0.
                Assert.Equal(new[] { "DataName,Decimals", "TI1,3", "TI2,0", "TI3,0" }, File.ReadAllLines(dst).Select(x => x.TrimStart('\uFEFF')));
            }
        }

        [Fact]
        public void GdeToTagFile_ListsDistinctPointsInOrder()
        {
            using (var dir = new TestDir())
            {
                // The third row differs from the first only in case.
                string src = dir.File("gde.csv", Header
                    + "srv:a.TI2,2024-01-01 09:00:00,OK,1\n"
                    + "srv:a.TI1,2024-01-01 09:00:00,OK,1\n"
                    + "SRV:A.ti2,2024-01-01 09:01:00,OK,1\n");
                string dst = dir.File("Tag.csv");

                new GdeFileConverter().ConvertToTagFile(src, dst);

                var tags = new TagFile().Read(dst);
                // Points match regardless of case and keep the first spelling; order is first
                // appearance and Index counts from 0.
                Assert.Equal(new[] { "srv:a.TI2", "srv:a.TI1" }, tags.Select(x => x.PointName));
                Assert.Equal(new[] { "TI2", "TI1" }, tags.Select(x => x.DataName));
                Assert.Equal(new[] { 0, 1 }, tags.Select(x => x.Index));
            }
        }

        [Fact]
        public void GhrToEchFile_MergesIntoExistingHourFiles()
        {
            using (var dir = new TestDir())
            {
                var tags = Tags("srv:a.TI1", "srv:a.TI2");
                string echDir = Path.GetDirectoryName(dir.File("ech/x"));
                // The hour file is named from the local time of 09:00 UTC, the same name
                // GhrFileConverter is expected to use for those rows.
                string echPath = Path.Combine(echDir, Config.EchDataFile.FileName(Local(9, 0)));
                // Seeds the 09:00 file with one row holding only TI1=1.
                new GdeFileConverter().ConvertToEchFile(dir.File("gde.csv", Header + "srv:a.TI1,2024-01-01 09:00:00,OK,1\n"), echPath, tags);

                // 別サーバ名でも機銘（':' 以降）で一致する
                string ghr = dir.File("ghr.csv", Header
                    + "other:a.TI2,2024-01-01 09:00:00,OK,5\n"
                    + "other:a.TI2,2024-01-01 09:30:00,OK,6\n"
                    + "other:a.TI2,2024-01-01 10:00:00,OK,7\n");
                // The 09:00 row gets TI2=5 in the seeded row, 09:30 adds a row, and 10:00 goes to
                // a newly created file for the next hour.
                new GhrFileConverter().ConvertToEchFile(ghr, echDir, tags);

                var rows = new EchFile().Read(echPath);
                Assert.Equal(new[] { "1", "5" }, rows[0].DataList);
                // The added 09:30 row has no TI1 value.
                Assert.Equal(new[] { "", "6" }, rows[1].DataList);
                var next = new EchFile().Read(Path.Combine(echDir, Config.EchDataFile.FileName(Local(10, 0))));
                Assert.Equal(Local(10, 0), next.Single().DataDateTime);

                // 変換対象でないポイントはスキップされ、ファイルは変わらない
                new GhrFileConverter().ConvertToEchFile(dir.File("ghr2.csv", Header + "x:b.ZZ,2024-01-01 09:00:00,OK,8\n"), echDir, tags);
                // Still two rows: ZZ matches no tag, so the file is left as it was.
                Assert.Equal(2, new EchFile().Read(echPath).Count);
            }
        }

        [Fact]
        public void CnvSrcFile_WritesAndReadsBack()
        {
            using (var dir = new TestDir())
            {
                var file = new CnvSrcFile();
                // Create writes a file that reads back as an empty list; the path lies under the
                // config folder that TestDir redirects.
                file.Create(Config.CnvSrcFile.FilePath);
                Assert.Empty(file.Read(Config.CnvSrcFile.FilePath));

                file.Write(Config.CnvSrcFile.FilePath, new List<CnvSrcData>
                {
                    new CnvSrcData { Name = "Plant_1", SrcDirPath = "/in/1", DstDirPath = "/out/1" },
                    new CnvSrcData { Name = "Plant_2", SrcDirPath = "/in/2", DstDirPath = "/out/2" },
                });

                // Entries read back in the order they were written.
                var list = file.Read(Config.CnvSrcFile.FilePath);
                Assert.Equal(new[] { "Plant_1", "Plant_2" }, list.Select(x => x.Name));
                Assert.Equal("/out/2", list[1].DstDirPath);
                Assert.Equal("/in/1", list[0].SrcDirPath);
            }
        }

        [Fact]
        public void GdeDir_FindsHourlyFilesByLocalDate()
        {
            using (var dir = new TestDir())
            {
                string a = dir.File("gde/20240101T09-00-00_20240101T10-00-00.csv", Header);
                string b = dir.File("gde/20240105T09-00-00_20240105T10-00-00.csv", Header);
                // The 09-30 file is not on the hour, and month 13 is not a valid date; neither is
                // expected in the results.
                dir.File("gde/20240101T09-30-00_20240101T10-30-00.csv", Header);
                dir.File("gde/20241301T09-00-00_20241301T10-00-00.csv", Header);
                var gdeDir = new GdeDir(Path.GetDirectoryName(a));

                // The order of SearchFileList is not asserted, hence the sort.
                Assert.Equal(new[] { a, b }, gdeDir.SearchFileList().OrderBy(x => x));
                // The range runs from two to four days after the local time of 09:00 UTC on Jan 1,
                // and only the Jan 5 file falls in it.
                Assert.Equal(new[] { b }, gdeDir.SearchFileList(Local(9, 0).AddDays(2), Local(9, 0).AddDays(4)));
                // A folder that does not exist gives an empty list, not an exception.
                Assert.Empty(new GdeDir(dir.File("none")).SearchFileList());
            }
        }

        [Fact]
        public void Converters_ThrowEachErrorKind()
        {
            using (var dir = new TestDir())
            {
                var tags = Tags("a.TI1");
                string good = dir.File("good.csv", Header + "a.TI1,2024-01-01 09:00:00,OK,1\n");
                var conv = new GdeFileConverter();

                // Message layout: LogText alone when the path is empty, otherwise LogText, a
                // newline and the path in angle brackets.
                void Expect(FileConvertException.ErrorKindEnum kind, string path, Action action)
                {
                    var e = Assert.Throws<FileConvertException>(action);
                    Assert.Equal(kind, e.ErrorKind);
                    Assert.Equal(path, e.FilePath);
                    Assert.False(string.IsNullOrEmpty(e.LogText));
                    Assert.Equal(path == "" ? e.LogText : $"{e.LogText}\n<{path}>", e.Message);
                }

                // An empty tag list raises NoTagSettings with no path attached.
                Expect(FileConvertException.ErrorKindEnum.NoTagSettings, "", () => conv.ConvertToEchFile(good, dir.File("o.ech"), new List<TagData>()));
                Expect(FileConvertException.ErrorKindEnum.NoSrcFile, dir.File("missing.csv"), () => conv.ConvertToEchFile(dir.File("missing.csv"), dir.File("o.ech"), tags));
                // An unclosed quote makes the csv unreadable.
                string broken = dir.File("broken.csv", Header + "a.TI1,\"2024-01-01 09:00:00,OK,1\n");
                Expect(FileConvertException.ErrorKindEnum.ReadSrcFile, broken, () => conv.ConvertToTagFile(broken, dir.File("t.csv")));
                // The only row has an unparsable time, so no data remains.
                string empty = dir.File("empty.csv", Header + "a.TI1,not a time,OK,1\n");
                Expect(FileConvertException.ErrorKindEnum.NoSrcData, empty, () => conv.ConvertToEchTypeFile(empty, dir.File("t.csv"), tags));
                // No row's point matches tag b.XX.
                Expect(FileConvertException.ErrorKindEnum.NoTagsToConvert, good, () => conv.ConvertToEchFile(good, dir.File("o.ech"), Tags("b.XX")));
                string noDir = Path.Combine(dir.Path, "no", "o.ech");
                // Writing into a folder that does not exist reports the destination file path.
                Expect(FileConvertException.ErrorKindEnum.WriteDstFile, noDir, () => conv.ConvertToEchFile(good, noDir, tags));
                // For GHR, the reported path is the hour file it tried to write: the folder plus
                // the name for the row's local hour.
                Expect(FileConvertException.ErrorKindEnum.WriteDstFile, Path.Combine(Path.GetDirectoryName(noDir), Config.EchDataFile.FileName(Local(9, 0))), () => new GhrFileConverter().ConvertToEchFile(good, Path.GetDirectoryName(noDir), tags));
            }
        }
    }
}
