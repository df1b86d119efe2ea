/*
 * Converts history files. The user picks a source, chooses GHR files with a dialog, and converts
 * them using that source's destination folder and tag list. SelectFiles and ConvertFiles take the
 * controls as parameters so that another form can share them. The chosen file paths pass from one
 * step to the next only as lstFile's items.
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
    /// 履歴変換。選んだ変換元の出力先とタグで、選んだGHRファイルをechファイルに変換する
    /// （同じ時間のechファイルがあればそこへ取り込む）
    /// </summary>
    public class CnvHRForm : Form
    {
        #region フィールド

        private List<CnvSrcData> _cnvSrcList;

        private Label lblCnvSrc;
        private CnvSrcGrid grdCnvSrc;
        private Button btnSelectFile;
        private ListBox lstFile;
        private Button btnConvert;
        private ListBox lstResult;
        private CommonLinkLabel lnkMenu;

        #endregion

        #region コントロールイベントメソッド

        public CnvHRForm(List<CnvSrcData> cnvSrcList)
        {
            InitializeComponent();

            _cnvSrcList = cnvSrcList;
        }

        private void CnvHRForm_Load(object sender, EventArgs e)
        {
            grdCnvSrc.SetCnvSrcList(_cnvSrcList);
        }

        private void lnkMenu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Close();
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            // The dialog opens in the source folder of the source selected at click time.
            SelectFiles(lstFile, grdCnvSrc.SelectedCnvSrc.SrcDirPath);
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            CnvSrcData cnvSrc = grdCnvSrc.SelectedCnvSrc;
            // The destination and tags come from the source selected when Convert is clicked,
            // which may differ from the one used when choosing files.
            ConvertFiles(lstFile, lstResult, cnvSrc.DstDirPath, cnvSrc.TagList);
        }

        #endregion

        #region 共通メソッド（単発履歴変換と共用）

        /// <summary>
        /// GHRファイルを選び（複数可）、ファイル一覧を置き換える。キャンセルでは変えない
        /// </summary>
        internal static void SelectFiles(ListBox lstFile, string initialDirPath)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Multiselect = true;
                dlg.Filter = Resource.CnvHRForm.FileFilter;
                dlg.InitialDirectory = initialDirPath;
                // Cancel leaves the list untouched; OK replaces the whole list with the new
                // selection.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    lstFile.Items.Clear();
                    lstFile.Items.AddRange(dlg.FileNames);
                }
            }
        }

        /// <summary>
        /// ファイル一覧の各ファイルを変換し、結果を1ファイル1行で結果一覧に出す。
        /// タグに無いポイントのファイルは変換処理と同じく何もせず完了となる
        /// </summary>
        internal static void ConvertFiles(ListBox lstFile, ListBox lstResult, string dstDirPath, List<TagData> tagList)
        {
            // The results are cleared at the start of every run, including runs that stop at the
            // empty-list message.
            lstResult.Items.Clear();

            // An empty file list gives a single message line and no conversion.
            if (lstFile.Items.Count == 0)
            {
                lstResult.Items.Add(Resource.CnvHRForm.Msg_NoFiles);
                return;
            }

            GhrFileConverter converter = new GhrFileConverter();
            // The items are the path strings that SelectFiles added; foreach casts each one to
            // string.
            foreach (string file in lstFile.Items)
            {
                try
                {
                    // A folder is passed, not a file path, so the converter decides the output
                    // file names itself.
                    converter.ConvertToEchFile(file, dstDirPath, tagList);
                    // A success line shows the done message followed by the full path in angle
                    // brackets.
                    lstResult.Items.Add(string.Format("{0} <{1}>", Resource.CnvHRForm.Msg_Done, file));
                }
                catch (FileConvertException ex)
                {
                    // Message は本文とパスの2行なので1行にする
                    lstResult.Items.Add(ex.Message.Replace('\n', ' '));
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds the controls from resources, hides the grid's source-folder column, and wires the
        /// click, link and Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CnvHRForm));
            this.lblCnvSrc = new Label();
            this.grdCnvSrc = new CnvSrcGrid();
            this.btnSelectFile = new Button();
            this.lstFile = new ListBox();
            this.btnConvert = new Button();
            this.lstResult = new ListBox();
            this.lnkMenu = new CommonLinkLabel();
            this.SuspendLayout();
            resources.ApplyResources(this.lblCnvSrc, "lblCnvSrc");
            resources.ApplyResources(this.grdCnvSrc, "grdCnvSrc");
            this.grdCnvSrc.SrcDirPathColumnVisible = false;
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
            this.Controls.AddRange(new Control[] { this.lblCnvSrc, this.grdCnvSrc, this.btnSelectFile, this.lstFile, this.btnConvert, this.lstResult, this.lnkMenu });
            this.MaximizeBox = false;
            this.Load += this.CnvHRForm_Load;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
