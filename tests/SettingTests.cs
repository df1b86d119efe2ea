using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EapConverter.Data;
using EapConverter.UI;
using Xunit;
using R = EapConverter.Resource.CnvSrcEditForm;

namespace EapConverter.Tests
{
    /// <summary>
    /// 変換設定（SettingForm・CnvSrcEditForm）。ダイアログを出さない経路だけを呼ぶ
    /// </summary>
    public class SettingTests
    {
        private static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
        }

        private static T Get<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        [Fact]
        public void EditForm_OkWritesNewSource()
        {
            using (var dir = new TestDir())
            {
                var data = new CnvSrcData();
                using (var frm = new CnvSrcEditForm(data, new List<CnvSrcData>()))
                {
                    Get<TextBox>(frm, "txtName").Text = "Plant_1";
                    Get<TextBox>(frm, "txtSrcDir").Text = dir.Path;
                    Get<TextBox>(frm, "txtDstDir").Text = Config.DirPath;
                    Call(frm, "btnOK_Click", null, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, frm.DialogResult);
                }
                Assert.Equal(("Plant_1", dir.Path, Config.DirPath), (data.Name, data.SrcDirPath, data.DstDirPath));
            }
        }

        [Fact]
        public void EditForm_RenameLoadsCopyAndKeepsOwnNameFree()
        {
            using (var dir = new TestDir())
            {
                var list = new List<CnvSrcData> { new CnvSrcData { Name = "Old", SrcDirPath = dir.Path, DstDirPath = dir.Path } };
                var copy = new CnvSrcData { Name = "Old", SrcDirPath = dir.Path, DstDirPath = dir.Path };
                using (var frm = new CnvSrcEditForm(copy, list))
                {
                    Call(frm, "CnvSrcEditForm_Load", null, EventArgs.Empty);
                    Assert.Equal("Old", Get<TextBox>(frm, "txtName").Text);
                    Assert.Equal(string.Format(R.Lbl_Name_MaxLength, 20), Get<Label>(frm, "lblName_MaxLength").Text);

                    Get<TextBox>(frm, "txtName").Text = "OLD_2";
                    Call(frm, "btnOK_Click", null, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, frm.DialogResult);
                }
                Assert.Equal("OLD_2", copy.Name);
                Assert.Equal("Old", list[0].Name);
            }
        }

        [Fact]
        public void EditForm_Checks()
        {
            using (var dir = new TestDir())
            {
                string ok = dir.Path, bad = "a\0b", none = Path.Combine(dir.Path, "none");
                var list = new List<CnvSrcData> { new CnvSrcData { Name = "Old" }, new CnvSrcData { Name = "Other" } };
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
                    Get<ComboBox>(frm, "cmbAutoCnv_Min").SelectedItem = 30;
                    Call(frm, "cmbAutoCnv_Min_SelectionChangeCommitted", null, EventArgs.Empty);
                    Get<CheckBox>(frm, "chkAutoCnv_DspInTaskTray").Checked = true;
                    Get<CheckBox>(frm, "chkAutoCnv_Startup").Checked = true;
                    frm.Close();
                }

                // 保存していない変更は読み直しで消え、保存した値が戻る
                Config.AutoCnvMin = 1;
                Config.AutoCnvAtStartup = false;
                Properties.Settings.Default.Reload();
                Assert.Equal((30, true, true), (Config.AutoCnvMin, Config.AutoCnvDspInTaskTray, Config.AutoCnvAtStartup));

                Properties.Settings.Default.Reset();
            }
        }
    }
}
