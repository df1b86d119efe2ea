/*
 * Tests the settings screens without waiting on real dialogs. Answer starts a 50 ms WinForms timer
 * that waits for a CnvSrcEditForm or MessageBoxForm to open, then fills in or answers it, so the
 * modal call inside an add, edit or delete handler returns. Edit queues an answer that types a
 * name and both folders, then presses OK. The tests then check the saved source list, the
 * per-source config folder and tag file, the CheckInput messages, and that options survive a
 * settings reload.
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
using R = EapConverter.Resource.CnvSrcEditForm;

namespace EapConverter.Tests
{
    /// <summary>
    /// 変換設定（SettingForm・CnvSrcEditForm）。ダイアログを出さない経路だけを呼ぶ
    /// </summary>
    public class SettingTests
    {
        /// <summary>
        /// 次に開くモーダル画面（変換元の編集画面・確認メッセージ）に、開いたところで答える
        /// </summary>
        private static void Answer(Action<Form> answer)
        {
            // A timer is used because the handler under test blocks in a modal dialog, and the
            // dialog's own message loop keeps firing Tick.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form frm in Application.OpenForms)
                {
                    // MessageBoxForm is matched by type name, as a string.
                    if (frm is CnvSrcEditForm || frm.GetType().Name == "MessageBoxForm")
                    {
                        // Disposed before answering, so it acts once and cannot answer a later
                        // dialog.
                        timer.Dispose();
                        answer(frm);
                        return;
                    }
                }
            };
            timer.Start();
        }

        private static void Edit(string name, string srcDir, string dstDir)
        {
            Answer(frm =>
            {
                Field<TextBox>(frm, "txtName").Text = name;
                Field<TextBox>(frm, "txtSrcDir").Text = srcDir;
                Field<TextBox>(frm, "txtDstDir").Text = dstDir;
                Call(frm, "btnOK_Click", null, EventArgs.Empty);
            });
        }

        [Fact]
        public void SettingForm_AddRenameDelete()
        {
            using (var dir = new TestDir())
            {
                var list = new List<CnvSrcData>();
                var file = new CnvSrcFile();
                using (var frm = new SettingForm(list))
                {
                    frm.Show();
                    // Adds with Config.DirPath as the destination, which the rename below changes.
                    Edit("Plant_1", dir.Path, Config.DirPath);
                    Call(frm, "btnAdd_Click", null, EventArgs.Empty);
                    // Adding saves the source list and creates an empty tag file under the new
                    // name.
                    Assert.Equal("Plant_1", file.Read(Config.CnvSrcFile.FilePath).Single().Name);
                    Assert.Empty(new TagFile().Read(Config.TagFile.FilePath("Plant_1")));

                    // 名称変更: 設定フォルダがタグファイルごと移る
                    File.WriteAllText(Config.TagFile.FilePath("Plant_1"), "PointName,DataName\na.TI1,TI1\n");
                    // Renames the source to Plant_2 and changes the destination to the test
                    // folder.
                    Edit("Plant_2", dir.Path, dir.Path);
                    Call(frm, "btnEdit_Click", null, EventArgs.Empty);
                    Assert.Equal(("Plant_2", dir.Path), (list[0].Name, file.Read(Config.CnvSrcFile.FilePath).Single().DstDirPath));
                    // The old folder is gone, and the tag row written before the rename is found
                    // under the new name.
                    Assert.False(Directory.Exists(Config.CnvSrcDirPath("Plant_1")));
                    Assert.Single(new TagFile().Read(Config.TagFile.FilePath("Plant_2")));

                    // Answers the confirm message with Yes so the delete goes ahead.
                    Answer(msg => msg.DialogResult = DialogResult.Yes);
                    Call(frm, "btnDelete_Click", null, EventArgs.Empty);
                    Assert.Empty(list);
                    Assert.Empty(file.Read(Config.CnvSrcFile.FilePath));
                    // Deleting removes the entry from the in-memory list and the saved file, and
                    // removes its folder.
                    Assert.False(Directory.Exists(Config.CnvSrcDirPath("Plant_2")));
                    frm.Close();
                }
            }
        }

        [Fact]
        public void EditForm_Checks()
        {
            using (var dir = new TestDir())
            {
                // bad contains a NUL character, which is not allowed in a path.
                string ok = dir.Path, bad = "a\0b", none = Path.Combine(dir.Path, "none");
                var list = new List<CnvSrcData> { new CnvSrcData { Name = "Old" }, new CnvSrcData { Name = "Other" } };
                // Each case has one bad field and expects its message, while null means accepted.
                // 21 chars is over the limit of 20, and OTHER duplicates Other regardless of case.
                // old is accepted because it matches the source being edited.
                var cases = new (string Name, string Src, string Dst, string Msg)[]
                {
                    ("", ok, ok, R.Msg_Name_Empty),
                    ("a-b", ok, ok, R.Msg_Name_Invalid),
                    (new string('a', 21), ok, ok, string.Format(R.Msg_Name_OutOfRange, 20)),
                    ("OTHER", ok, ok, string.Format(R.Msg_Name_Duplicate, "OTHER")),
                    ("New", "", ok, R.Msg_SrcDir_Empty),
                    ("New", bad, ok, R.Msg_SrcDir_Invalid),
                    ("New", none, ok, string.Format(R.Msg_SrcDir_NotExist, none)),
                    ("New", ok, "", R.Msg_DstDir_Empty),
                    ("New", ok, bad, R.Msg_DstDir_Invalid),
                    ("New", ok, none, string.Format(R.Msg_DstDir_NotExist, none)),
                    ("old", ok, ok, null),
                    (new string('a', 20), ok, ok, null),
                };
                using (var frm = new CnvSrcEditForm(new CnvSrcData { Name = "Old" }, list))
                {
                    foreach (var c in cases)
                    {
                        // The three strings become CheckInput's arguments, and the result is null
                        // or a message.
                        Assert.Equal(c.Msg, (string)Call(frm, "CheckInput", c.Name, c.Src, c.Dst));
                    }
                }
            }
        }

        [Fact]
        public void SettingForm_OptionsAreSavedAndReloaded()
        {
            using (var dir = new TestDir())
            {
                using (var frm = new SettingForm(new List<CnvSrcData>()))
                {
                    frm.Show();
                    // SelectedItem is set in code, and that does not raise
                    // SelectionChangeCommitted, so the handler is called by hand.
                    Field<ComboBox>(frm, "cmbAutoCnv_Min").SelectedItem = 30;
                    Call(frm, "cmbAutoCnv_Min_SelectionChangeCommitted", null, EventArgs.Empty);
                    Field<CheckBox>(frm, "chkAutoCnv_DspInTaskTray").Checked = true;
                    Field<CheckBox>(frm, "chkAutoCnv_Startup").Checked = true;
                    frm.Close();
                }

                // 保存していない変更は読み直しで消え、保存した値が戻る
                Config.AutoCnvMin = 1;
                Config.AutoCnvAtStartup = false;
                // Reload rereads the saved settings and drops the unsaved 1 and false; getting 30,
                // true and true back shows the form saved them.
                Properties.Settings.Default.Reload();
                Assert.Equal((30, true, true), (Config.AutoCnvMin, Config.AutoCnvDspInTaskTray, Config.AutoCnvAtStartup));

                // Restores default settings for later tests.
                Properties.Settings.Default.Reset();
            }
        }
    }
}
