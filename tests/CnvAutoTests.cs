/*
 * xUnit tests for the automatic conversion screen. They run CnvAutoForm handlers by name through
 * Call and read its controls through Field. The first test works in a TestDir, and the two helpers
 * at the top give the input files and the expected output paths.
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
    public class CnvAutoTests
    {
        /// <summary>
        /// Writes one input CSV for the given hour, with one row for the point at hh:05 and value
        /// 1.5, and returns what dir.File gives back. For example, hour 0 gives
        /// gde/20240101T00-00-00_20240101T01-00-00.csv.
        /// </summary>
        private static string Gde(TestDir dir, int hour, string point) =>
            dir.File($"gde/20240101T{hour:00}-00-00_20240101T{hour + 1:00}-00-00.csv", $"PointName,TimeStamp,Status,Value\n{point},2024-01-01 {hour:00}:05:00,OK,1.5\n");

        /// <summary>
        /// The expected output path for a UTC hour. The hour is converted to local time before
        /// Config.EchDataFile.FileName builds the name, so the expectation follows the machine's
        /// time zone.
        /// </summary>
        private static string Ech(TestDir dir, int hour) =>
            Path.Combine(dir.Path, "ech", Config.EchDataFile.FileName(TimeZoneInfo.ConvertTimeFromUtc(new DateTime(2024, 1, 1, hour, 0, 0), TimeZoneInfo.Local)));

        /// <summary>
        /// 開いた時の変換、2回目は未変換の時間だけ変換し、変換エラーは一覧に出して次に進む
        /// </summary>
        [Fact]
        public void ConvertsOnlyHoursWithoutEchFile()
        {
            using (var dir = new TestDir())
            {
                Directory.CreateDirectory(Path.Combine(dir.Path, "ech"));
                var src = new CnvSrcData { Name = "S1", SrcDirPath = Path.Combine(dir.Path, "gde"), DstDirPath = Path.Combine(dir.Path, "ech") };
                src.TagList.Add(new TagData { PointName = "P1", DataName = "A", Index = 0 });
                Gde(dir, 0, "P1");

                using (var frm = new CnvAutoForm(new List<CnvSrcData> { src }))
                {
                    // AutoCnvMin is in minutes and the timer interval in milliseconds, so 5
                    // minutes would be 300000.
                    Assert.Equal(Config.AutoCnvMin * 60000, Field<Timer>(frm, "tmrCnv").Interval);

                    Call(frm, "CnvAutoForm_Shown", frm, EventArgs.Empty);
                    Assert.Contains("1.5", File.ReadAllText(Ech(dir, 0)));

                    // Overwriting the first output marks it: a reconversion of hour 0 on the next
                    // tick would replace 'kept'.
                    File.WriteAllText(Ech(dir, 0), "kept");
                    Gde(dir, 1, "P1");
                    // Hour 2 names point P9, which is not in the tag list. Its conversion is
                    // expected to fail and to be listed with the input path in angle brackets,
                    // while hour 1 still converts.
                    string bad = Gde(dir, 2, "P9");
                    Call(frm, "tmrCnv_Tick", frm, EventArgs.Empty);

                    Assert.Equal("kept", File.ReadAllText(Ech(dir, 0)));
                    Assert.True(File.Exists(Ech(dir, 1)));
                    Assert.False(File.Exists(Ech(dir, 2)));
                    var items = Field<ListBox>(frm, "lstResult").Items.Cast<string>();
                    Assert.Equal(3, items.Count());
                    Assert.Contains(items, x => x.EndsWith($"<{bad}>"));
                    Assert.NotEmpty(Field<Label>(frm, "lblNextCnvTime").Text);
                }
            }
        }

        /// <summary>
        /// モーダル表示中の最小化：設定ありならアイコンを出し、画面は開いたまま（タスクバー表示も変えず）変換を続け、アイコンのクリックで元に戻る
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MinimizeKeepsModalScreenOpen(bool dspInTaskTray)
        {
            // Config is static, so the setting is saved here and restored in finally, leaving
            // other tests unaffected.
            bool saved = Config.AutoCnvDspInTaskTray;
            Config.AutoCnvDspInTaskTray = dspInTaskTray;
            try
            {
                using (var frm = new CnvAutoForm(new List<CnvSrcData>()))
                {
                    var icon = Field<NotifyIcon>(frm, "ntfTaskTray");
                    bool iconShown = false, openAndConverting = false;
                    var next = new Timer { Interval = 100 };
                    // This timer ticks inside the ShowDialog message loop, so the checks see the
                    // form while it is still modal. It restores the form through the icon when the
                    // icon is shown, then closes the form to end ShowDialog.
                    next.Tick += (s, e) =>
                    {
                        next.Stop();
                        iconShown = icon.Visible;
                        openAndConverting = frm.Visible && frm.ShowInTaskbar && Field<Timer>(frm, "tmrCnv").Enabled;
                        if (iconShown)
                        {
                            Call(frm, "ntfTaskTray_MouseClick", icon, null);
                        }
                        frm.Close();
                    };
                    frm.Shown += (s, e) =>
                    {
                        // Mono はウィンドウマネージャのない Xvfb では最小化で Resize を起こさないため、ここで起こす
                        frm.WindowState = FormWindowState.Minimized;
                        Call(frm, "OnResize", EventArgs.Empty);
                        next.Start();
                    };
                    frm.ShowDialog();

                    Assert.Equal(dspInTaskTray, iconShown);
                    Assert.True(openAndConverting);
                    // After closing, the icon must be hidden in both cases.
                    Assert.False(icon.Visible);
                }
            }
            finally
            {
                Config.AutoCnvDspInTaskTray = saved;
            }
        }

        [Fact]
        public void ExitAndBackSetExitApp()
        {
            // Only the exit button sets ExitApp; returning to the menu must leave it false.
            var exit = new CnvAutoForm(new List<CnvSrcData>());
            Call(exit, "btnExit_Click", exit, EventArgs.Empty);
            Assert.True(exit.ExitApp);

            var back = new CnvAutoForm(new List<CnvSrcData>());
            Call(back, "lnkMenu_LinkClicked", back, null);
            Assert.False(back.ExitApp);
        }
    }
}
