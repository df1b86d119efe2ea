/*
 * Converts history files the user picks into a chosen output folder without using a saved
 * conversion setting. The folder button fills the destination box. The file button fills lstFile
 * through CnvHRForm.SelectFiles. Convert then builds a tag list from those files and passes the
 * files, the result list, the folder and the tags to CnvHRForm.ConvertFiles. Each Convert rebuilds
 * the tag list from the current lstFile items, so the list box is the only state the steps share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using EapConverter.Controls;
using EapConverter.Data;

namespace EapConverter.UI
{
    /// <summary>
    /// 単発履歴変換。変換設定を使わず、選んだGHRファイルのポイント（ファイル順）をタグとして
    /// 選んだ出力先フォルダに変換する
    /// </summary>
    public class CnvHR_InsForm : Form
    {
        #region フィールド

        private Label lblDstDir;
        private TextBox txtDstDir;
        private Button btnDstDir;
        private Button btnSelectFile;
        private ListBox lstFile;
        private Button btnConvert;
        private ListBox lstResult;
        private CommonLinkLabel lnkMenu;

        #endregion

        #region コントロールイベントメソッド

        public CnvHR_InsForm()
        {
            InitializeComponent();
        }

        private void lnkMenu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Close();
        }

        private void btnDstDir_Click(object sender, EventArgs e)
        {
            string dirPath = FolderSelection.SelectDir(this, txtDstDir.Text);
            // A zero-length result means the dialog was cancelled, so the folder already in the
            // box is kept.
            if (dirPath.Length > 0)
            {
                txtDstDir.Text = dirPath;
            }
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            CnvHRForm.SelectFiles(lstFile, null);
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only folder stops the conversion, and the result list then
            // holds only the missing-folder message.
            if (string.IsNullOrWhiteSpace(txtDstDir.Text))
            {
                lstResult.Items.Clear();
                lstResult.Items.Add(Resource.CnvHRForm.Msg_NoDstDir);
                return;
            }

            CnvHRForm.ConvertFiles(lstFile, lstResult, txtDstDir.Text, CreateTagList());
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// 選んだファイルのポイントからタグ一覧を作る（ファイル順、同じポイントは1つ）。
        /// データ名はポイント名の最後の '.' より後
        /// </summary>
        private List<TagData> CreateTagList()
        {
            List<TagData> tagList = new List<TagData>();

            foreach (string file in lstFile.Items)
            {
                string name;
                try
                {
                    // Each file is opened here only to read its tag name. A file that throws is
                    // left out of the tag list but stays in lstFile, so ConvertFiles still
                    // receives it.
                    name = new GhrFile().Read(file).TagNameWithFullPath;
                }
                catch (Exception)
                {
                    // 読めないファイルは変換のときにエラーとして一覧に出る
                    continue;
                }

                // Names are compared ignoring case, so P1 and p1 from two files give one tag, and
                // Index is the count at insertion (0, 1, 2 in file order). For 'Plant.Area.Temp'
                // the DataName is 'Temp'. A name with no '.' gives LastIndexOf -1, so the
                // substring starts at 0 and keeps the whole name.
                if (name != null && !tagList.Exists(x => string.Compare(x.PointName, name, true) == 0))
                {
                    tagList.Add(new TagData { PointName = name, DataName = name.Substring(name.LastIndexOf('.') + 1), Index = tagList.Count });
                }
            }

            return tagList;
        }

        #endregion

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CnvHR_InsForm));
            this.lblDstDir = new Label();
            this.txtDstDir = new TextBox();
            this.btnDstDir = new Button();
            this.btnSelectFile = new Button();
            this.lstFile = new ListBox();
            this.btnConvert = new Button();
            this.lstResult = new ListBox();
            this.lnkMenu = new CommonLinkLabel();
            this.SuspendLayout();
            resources.ApplyResources(this.lblDstDir, "lblDstDir");
            resources.ApplyResources(this.txtDstDir, "txtDstDir");
            resources.ApplyResources(this.btnDstDir, "btnDstDir");
            this.btnDstDir.Click += this.btnDstDir_Click;
            resources.ApplyResources(this.btnSelectFile, "btnSelectFile");
            this.btnSelectFile.Click += this.btnSelectFile_Click;
            resources.ApplyResources(this.lstFile, "lstFile");
            this.lstFile.HorizontalScrollbar = true;
            resources.ApplyResources(this.btnConvert, "btnConvert");
            this.btnConvert.Click += this.btnConvert_Click;
            resources.ApplyResources(this.lstResult, "lstResult");
            this.lstResult.HorizontalScrollbar = true;
            resources.ApplyResources(this.lnkMenu, "lnkMenu");
            this.lnkMenu.LinkBehavior = LinkBehavior.NeverUnderline;
            this.lnkMenu.LinkColor = System.Drawing.Color.FromArgb(30, 80, 162);
            this.lnkMenu.LinkClicked += this.lnkMenu_LinkClicked;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.AddRange(new Control[] { this.lblDstDir, this.txtDstDir, this.btnDstDir, this.btnSelectFile, this.lstFile, this.btnConvert, this.lstResult, this.lnkMenu });
            this.MaximizeBox = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
