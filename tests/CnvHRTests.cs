/*
 * Tests the two hourly history conversion forms: CnvHRForm works from a configured source and its
 * tags, while CnvHR_InsForm takes its destination from a text box and its tags from the picked
 * files. Convert appends paths to the file list, invokes the private convert handler and returns
 * the result list entries. Ech names the expected output file for a UTC hour on 2024-05-01 in
 * local time. Rows flattens an ech file into comma-joined columns, one row per bar-separated part.
 * Ghr writes two single-tag source files with readings in hours 10 and 11.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EapConverter.Data;
using EapConverter.UI;
using Xunit;
using static EapConverter.Tests.TestDir;

namespace EapConverter.Tests
{
    public class CnvHRTests
    {
        const string Head = "PointName,TimeStamp,Status,Value\n";

        // ファイル一覧に足して変換ボタンの処理を呼び、結果一覧を返す
        static string[] Convert(Form f, params string[] files)
        {
            // Items are appended to whatever the list already holds, which is why
            // NothingPickedConvertsNothing clears it between calls.
            Field<ListBox>(f, "lstFile").Items.AddRange(files);
            Call(f, "btnConvert_Click", null, EventArgs.Empty);
            return Field<ListBox>(f, "lstResult").Items.Cast<string>().ToArray();
        }

        static string Ech(string dir, int utcHour) => Path.Combine(dir, Config.EchDataFile.FileName(TimeZoneInfo.ConvertTimeFromUtc(new DateTime(2024, 5, 1, utcHour, 0, 0), TimeZoneInfo.Local)));

        /// <summary>
        /// Example: rows (9.1, empty) and (empty, 8.2) give "9.1,|,8.2", because an empty column
        /// keeps its comma.
        /// </summary>
        static string Rows(string path) => string.Join("|", new EchFile().Read(path).Select(x => string.Join(",", x.DataList)));

        /// <summary>
        /// Each file has one reading inside hour 10 and one exactly at 11:00, which belongs to the
        /// hour 11 file.
        /// </summary>
        static string[] Ghr(TestDir d) => new[]
        {
            d.File("ghr/TI101.csv", Head + "S:A.TI101,2024-05-01 10:01:00,OK,9.1\nS:A.TI101,2024-05-01 11:00:00,OK,9.3\n"),
            d.File("ghr/FI201.csv", Head + "S:A.FI201,2024-05-01 10:02:00,OK,8.2\nS:A.FI201,2024-05-01 11:00:00,OK,8.3\n"),
        };

        [Fact]
        public void SourceJobMergesIntoGdeEchFiles()
        {
            using (var d = new TestDir())
            {
                string dst = Directory.CreateDirectory(Path.Combine(d.Path, "dst")).FullName;
                var tags = new List<TagData>
                {
                    new TagData { PointName = "S:A.TI101", DataName = "TI101", Index = 0 },
                    new TagData { PointName = "S:A.FI201", DataName = "FI201", Index = 1 },
                };
                // Seeds the hour 10 ech file with a 10:00 row holding TI101=1 and FI201=2, and a
                // 10:01 row holding only TI101=1.1.
                new GdeFileConverter().ConvertToEchFile(d.File("gde.csv", Head + "S:A.TI101,2024-05-01 10:00:00,OK,1\nS:A.FI201,2024-05-01 10:00:00,OK,2\nS:A.TI101,2024-05-01 10:01:00,OK,1.1\n"), Ech(dst, 10), tags);
                // SrcDirPath is the test root, and TagList is the same list used for the seed, so
                // the column order matches.
                var src = new CnvSrcData { Name = "P", SrcDirPath = d.Path, DstDirPath = dst, TagList = tags };

                using (var f = new CnvHRForm(new List<CnvSrcData> { src }))
                {
                    f.Show();
                    // Every entry is expected to start with the done message.
                    Assert.All(Convert(f, Ghr(d)), x => Assert.StartsWith(Resource.CnvHRForm.Msg_Done, x));
                }

                // The 10:00 row stays, 1.1 at 10:01 is replaced by the GHR value 9.1, and 10:02
                // adds a row holding only FI201.
                Assert.Equal("1,2|9.1,|,8.2", Rows(Ech(dst, 10)));
                Assert.Equal("9.3,8.3", Rows(Ech(dst, 11)));
            }
        }

        [Fact]
        public void OneOffJobTakesTagsFromFilesInOrder()
        {
            using (var d = new TestDir())
            using (var f = new CnvHR_InsForm())
            {
                string dst = Directory.CreateDirectory(Path.Combine(d.Path, "new")).FullName;
                string[] files = Ghr(d);
                Field<TextBox>(f, "txtDstDir").Text = dst;
                // TI101 is picked twice, which gives three entries, one per list item.
                Assert.Equal(3, Convert(f, files[0], files[1], files[0]).Length);

                // Header columns follow the first appearance of each tag across the picked files:
                // TI101, then FI201.
                Assert.Equal("DateTime,TI101,FI201", File.ReadLines(Ech(dst, 10)).First());
                Assert.Equal("9.1,|,8.2", Rows(Ech(dst, 10)));
                Assert.Equal("9.3,8.3", Rows(Ech(dst, 11)));
                // The one-off form is expected to leave the saved source list unwritten.
                Assert.False(File.Exists(Config.CnvSrcFile.FilePath));
            }
        }

        [Fact]
        public void NothingPickedConvertsNothing()
        {
            using (var d = new TestDir())
            using (var f = new CnvHR_InsForm())
            {
                // The destination is checked before the files: even with files listed, only the
                // no-destination message appears.
                Assert.Equal(new[] { Resource.CnvHRForm.Msg_NoDstDir }, Convert(f, Ghr(d)));
                Field<TextBox>(f, "txtDstDir").Text = d.Path;
                // Clears the files added by the previous call, since Convert appends.
                Field<ListBox>(f, "lstFile").Items.Clear();
                Assert.Equal(new[] { Resource.CnvHRForm.Msg_NoFiles }, Convert(f));
                Assert.Empty(Directory.GetFiles(d.Path, "*.ech"));
            }
        }

        [Fact]
        public void ConvertErrorIsListedWithPath()
        {
            using (var d = new TestDir())
            using (var f = new CnvHR_InsForm())
            {
                // The destination folder does not exist, so writing fails and the entry is the
                // write error plus the expected ech path in angle brackets.
                string dst = Path.Combine(d.Path, "missing");
                Field<TextBox>(f, "txtDstDir").Text = dst;
                Assert.Equal(Resource.FileConvertException.Err_WriteDstFile + " <" + Ech(dst, 10) + ">", Convert(f, Ghr(d)[0]).Single());
            }
        }
    }
}
