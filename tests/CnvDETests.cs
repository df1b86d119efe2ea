/*
 * Drives the manual conversion form for a date range and checks which hourly source files become
 * ech files and what the result box lists. Convert builds one source with two tags and three
 * hourly csv files, shows CnvDEForm, sets both date pickers, invokes the private convert handler
 * by reflection and returns the non-empty result lines. EchPath gives the output file the tests
 * expect for a UTC hour, named from that hour's local time.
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
    public class CnvDETests
    {
        /// <summary>
        /// 手動変換画面で期間を指定して変換し、一覧の結果行を返す
        /// </summary>
        private static string[] Convert(TestDir dir, DateTime from, DateTime to)
        {
            // Both folders sit inside the TestDir, so disposing it removes every file the form
            // writes.
            var src = new CnvSrcData { Name = "S1", SrcDirPath = dir.File("gde"), DstDirPath = dir.File("ech") };
            // Index sets the column position in ech rows, P:A first and P:B second, which the
            // DataList assertions rely on.
            src.TagList.Add(new TagData { PointName = "P:A", DataName = "A", Index = 0 });
            src.TagList.Add(new TagData { PointName = "P:B", DataName = "B", Index = 1 });
            Directory.CreateDirectory(src.SrcDirPath);
            Directory.CreateDirectory(src.DstDirPath);
            // Hour 9 holds P:A and hour 10 holds P:B; hour 11 holds P:X, which matches no tag and
            // is expected to end in the no-tags error.
            foreach (var (hour, point) in new[] { (9, "P:A"), (10, "P:B"), (11, "P:X") })
            {
                // Names carry start and end stamps, e.g. hour 9 gives
                // 20240101T09-00-00_20240101T10-00-00.csv, and each file has one row at five past
                // the hour with value 1.5.
                File.WriteAllText(Path.Combine(src.SrcDirPath, $"20240101T{hour:00}-00-00_20240101T{hour + 1:00}-00-00.csv"),
                    $"PointName,TimeStamp,Status,Value\n{point},2024-01-01 {hour:00}:05:00,0,1.5\n");
            }

            using (var form = new CnvDEForm(new List<CnvSrcData> { src }))
            {
                form.Show();
                // Controls are private fields reached by name, so renaming one breaks the test at
                // run time rather than at compile time.
                Field<DateTimePicker>(form, "dtpFrom").Value = from;
                Field<DateTimePicker>(form, "dtpTo").Value = to;
                // The handler is invoked directly with a null sender, so no real click is needed.
                Call(form, "btnConvert_Click", null, EventArgs.Empty);
                // Blank lines are dropped, leaving one entry per message.
                return Field<TextBox>(form, "txtResult").Lines.Where(x => x.Length > 0).ToArray();
            }
        }

        private static string EchPath(TestDir dir, int hour)
        {
            // The tests expect source times to be read as UTC, so the output file is named from
            // the local time of the UTC hour; at UTC+09:00, hour 9 names the 18:00 file.
            return Path.Combine(dir.File("ech"), Config.EchDataFile.FileName(TimeZoneInfo.ConvertTimeFromUtc(new DateTime(2024, 1, 1, hour, 0, 0), TimeZoneInfo.Local)));
        }

        [Fact]
        public void ConvertsFilesInRangeAndListsErrors()
        {
            using (var dir = new TestDir())
            {
                // 2023-12-31 to 2024-01-02 covers all three source files.
                string[] lines = Convert(dir, new DateTime(2023, 12, 31), new DateTime(2024, 1, 2));

                // Hour 9 had only P:A, so column B is empty; hour 10 is the reverse.
                Assert.Equal(new[] { "1.5", "" }, new EchFile().Read(EchPath(dir, 9)).Single().DataList);
                Assert.Equal(new[] { "", "1.5" }, new EchFile().Read(EchPath(dir, 10)).Single().DataList);
                // The P:X file produces no output at all.
                Assert.False(File.Exists(EchPath(dir, 11)));
                // One line per file in order: two converted messages naming source and ech file,
                // then the error text followed by the full source path in angle brackets.
                Assert.Equal(new[] {
                    string.Format(Resource.CnvDEForm.Msg_Converted, "20240101T09-00-00_20240101T10-00-00.csv", Path.GetFileName(EchPath(dir, 9))),
                    string.Format(Resource.CnvDEForm.Msg_Converted, "20240101T10-00-00_20240101T11-00-00.csv", Path.GetFileName(EchPath(dir, 10))),
                    Resource.FileConvertException.Err_NoTagsToConvert + " <" + dir.File("gde/20240101T11-00-00_20240101T12-00-00.csv") + ">" }, lines);
            }
        }

        [Fact]
        public void EmptyRangeSaysSo()
        {
            using (var dir = new TestDir())
            {
                // There are no source files in February, so the only line is the no-file message.
                Assert.Equal(new[] { Resource.CnvDEForm.Msg_NoFile }, Convert(dir, new DateTime(2024, 2, 1), new DateTime(2024, 2, 1)));
            }
        }
    }
}
