/*
 * Converts files for a chosen period on demand. The user picks a source in the grid and a date
 * range; every file GdeDir returns for that range is then converted into an ech file in the
 * source's destination folder. Unlike automatic conversion, this form does not check for existing
 * ech files: it calls ConvertToEchFile for every listed file. Results go to the text box, one line
 * per file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using EapConverter.Controls;
using EapConverter.Data;

namespace EapConverter.UI
{
    /// <summary>
    /// 手動変換。選択した変換元の期間内のGDEファイルをechファイルに変換し、結果を一覧に表示する
    /// </summary>
    public class CnvDEForm : Form
    {
        #region フィールド

        private List<CnvSrcData> _cnvSrcList;

        private Label lblCnvSrc;
        private CnvSrcGrid grdCnvSrc;
        private Label lblPeriod;
        private DateTimePicker dtpFrom;
        private Label lblTo;
        private DateTimePicker dtpTo;
        private Button btnConvert;
        private TextBox txtResult;
        private CommonLinkLabel lnkMenu;

        #endregion

        #region コントロールイベントメソッド

        public CnvDEForm(List<CnvSrcData> cnvSrcList)
        {
            InitializeComponent();

            _cnvSrcList = cnvSrcList;
        }

        private void CnvDEForm_Load(object sender, EventArgs e)
        {
            // The grid is filled on Load from the list given to the constructor.
            grdCnvSrc.SetCnvSrcList(_cnvSrcList);
        }

        private void lnkMenu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 変換。1ファイルの変換エラーは一覧に表示して次のファイルに進む
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            CnvSrcData cnvSrc = grdCnvSrc.SelectedCnvSrc;

            // With no source selected, the click does nothing and the previous results stay on
            // screen.
            if (cnvSrc == null)
            {
                return;
            }

            // Results are cleared only after a source is confirmed, so each run shows only its own
            // lines.
            txtResult.Clear();

            GdeDir gdeDir = new GdeDir(cnvSrc.SrcDirPath);
            // Both picker values are passed as they are, time-of-day part included.
            List<string> fileList = gdeDir.SearchFileList(dtpFrom.Value, dtpTo.Value);
            if (fileList.Count == 0)
            {
                txtResult.AppendText(Resource.CnvDEForm.Msg_NoFile + Environment.NewLine);
                return;
            }

            // ファイル名（UTCの開始時刻）順に変換する
            fileList.Sort();

            GdeFileConverter converter = new GdeFileConverter();
            foreach (string file in fileList)
            {
                // ファイル名の開始時刻（UTC）の現地時刻
                string fileName = Path.GetFileName(file);
                // This uses the same naming rule as automatic conversion: the first 11 characters
                // of the name give the UTC start, and its local time gives the hourly file name.
                string echFileName = Config.EchDataFile.FileName(gdeDir.ToDateTimeLocal(fileName.Substring(0, 11)).Value);

                try
                {
                    // A FileConvertException from one file is shown as a single line, and the loop
                    // continues with the next file.
                    converter.ConvertToEchFile(file, Path.Combine(cnvSrc.DstDirPath, echFileName), cnvSrc.TagList);
                    txtResult.AppendText(string.Format(Resource.CnvDEForm.Msg_Converted, fileName, echFileName) + Environment.NewLine);
                }
                catch (FileConvertException ex)
                {
                    // エラー文とパスを1ファイル1行で表示する
                    txtResult.AppendText(ex.Message.Replace("\n", " ") + Environment.NewLine);
                }
            }
        }

        #endregion // コントロールイベントメソッド

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CnvDEForm));
            this.lblCnvSrc = new Label();
            this.grdCnvSrc = new CnvSrcGrid();
            this.lblPeriod = new Label();
            this.dtpFrom = new DateTimePicker();
            this.lblTo = new Label();
            this.dtpTo = new DateTimePicker();
            this.btnConvert = new Button();
            this.txtResult = new TextBox();
            this.lnkMenu = new CommonLinkLabel();
            this.SuspendLayout();
            // 
            // lblCnvSrc
            // 
            this.lblCnvSrc.AutoSize = true;
            resources.ApplyResources(this.lblCnvSrc, "lblCnvSrc");
            this.lblCnvSrc.Name = "lblCnvSrc";
            // 
            // grdCnvSrc
            // 
            resources.ApplyResources(this.grdCnvSrc, "grdCnvSrc");
            this.grdCnvSrc.Name = "grdCnvSrc";
            // 
            // lblPeriod
            // 
            this.lblPeriod.AutoSize = true;
            resources.ApplyResources(this.lblPeriod, "lblPeriod");
            this.lblPeriod.Name = "lblPeriod";
            // 
            // dtpFrom
            // 
            this.dtpFrom.Format = DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtpFrom, "dtpFrom");
            this.dtpFrom.Name = "dtpFrom";
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            resources.ApplyResources(this.lblTo, "lblTo");
            this.lblTo.Name = "lblTo";
            // 
            // dtpTo
            // 
            this.dtpTo.Format = DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtpTo, "dtpTo");
            this.dtpTo.Name = "dtpTo";
            // 
            // btnConvert
            // 
            resources.ApplyResources(this.btnConvert, "btnConvert");
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new EventHandler(this.btnConvert_Click);
            // 
            // txtResult
            // 
            this.txtResult.Multiline = true;
            this.txtResult.ReadOnly = true;
            this.txtResult.ScrollBars = ScrollBars.Vertical;
            resources.ApplyResources(this.txtResult, "txtResult");
            this.txtResult.Name = "txtResult";
            // 
            // lnkMenu
            // 
            this.lnkMenu.ActiveLinkColor = System.Drawing.Color.FromArgb(0, 149, 217);
            this.lnkMenu.AutoSize = true;
            resources.ApplyResources(this.lnkMenu, "lnkMenu");
            this.lnkMenu.LinkBehavior = LinkBehavior.NeverUnderline;
            this.lnkMenu.LinkColor = System.Drawing.Color.FromArgb(30, 80, 162);
            this.lnkMenu.Name = "lnkMenu";
            this.lnkMenu.TabStop = true;
            this.lnkMenu.VisitedLinkColor = System.Drawing.Color.FromArgb(30, 80, 162);
            this.lnkMenu.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkMenu_LinkClicked);
            // 
            // CnvDEForm
            // 
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lnkMenu);
            this.Controls.Add(this.txtResult);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.dtpTo);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.lblPeriod);
            this.Controls.Add(this.grdCnvSrc);
            this.Controls.Add(this.lblCnvSrc);
            this.MaximizeBox = false;
            this.Name = "CnvDEForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.CnvDEForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
