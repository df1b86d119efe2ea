/*
 * Runs automatic conversion when the form first appears and on every timer tick. Each pass goes
 * through every conversion source, takes the files GdeDir lists, and converts each one whose
 * hourly ech file does not exist yet. Every result is logged with a timestamp. The timer is
 * stopped during a pass and restarted after it, so the interval counts from the end of each pass.
 * The menu link just closes the form; the exit button first sets ExitApp for the caller to read.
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
    /// 自動変換。開いた時と Config.AutoCnvMin 分ごとに、各変換元のechファイルが未作成のGDEファイルを変換する
    /// </summary>
    public class CnvAutoForm : Form
    {
        #region プロパティ

        /// <summary>
        /// 終了要求
        /// </summary>
        public bool ExitApp { get; set; }

        #endregion

        #region フィールド

        private List<CnvSrcData> _cnvSrcList;

        private IContainer components;
        private Label lblNextCnvTime;
        private Label lblResult;
        private ListBox lstResult;
        private CommonLinkLabel lnkMenu;
        private Button btnExit;
        private Timer tmrCnv;
        private NotifyIcon ntfTaskTray;

        #endregion

        #region コントロールイベントメソッド

        public CnvAutoForm(List<CnvSrcData> cnvSrcList)
        {
            InitializeComponent();

            _cnvSrcList = cnvSrcList;
            // Minutes become milliseconds, so 5 gives 300000. A setting of 0 or less would make
            // the Timer.Interval setter throw ArgumentOutOfRangeException.
            tmrCnv.Interval = Config.AutoCnvMin * 60 * 1000;
            ntfTaskTray.Text = Resource.Application.ProductName;
        }

        private void CnvAutoForm_Shown(object sender, EventArgs e)
        {
            // The first pass runs on Shown rather than Load, so the window is already visible
            // while it works.
            CnvAuto();
        }

        private void tmrCnv_Tick(object sender, EventArgs e)
        {
            CnvAuto();
        }

        private void lnkMenu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Close();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // The caller reads ExitApp after the form closes to tell quitting apart from returning
            // to the menu.
            ExitApp = true;
            Close();
        }

        /// <summary>
        /// 最小化でタスクトレイにアイコンを表示する（モーダル表示中の Hide や ShowInTaskbar 変更は画面を終了させるため、最小化のままにする）
        /// </summary>
        private void CnvAutoForm_Resize(object sender, EventArgs e)
        {
            // The icon appears only when the setting is on; clicking it hides the icon again and
            // restores the window.
            if (Config.AutoCnvDspInTaskTray && WindowState == FormWindowState.Minimized)
            {
                ntfTaskTray.Visible = true;
            }
        }

        private void ntfTaskTray_MouseClick(object sender, MouseEventArgs e)
        {
            ntfTaskTray.Visible = false;
            WindowState = FormWindowState.Normal;
            Activate();
        }

        #region プライベートメソッド

        /// <summary>
        /// 変換。echファイルがある時間は変換しない。1ファイルの変換エラーは一覧に表示して次に進む
        /// </summary>
        private void CnvAuto()
        {
            // Stopping here and starting again at the end means the next tick comes a full
            // interval after this pass finishes.
            tmrCnv.Stop();

            GdeFileConverter converter = new GdeFileConverter();
            foreach (CnvSrcData cnvSrc in _cnvSrcList)
            {
                GdeDir gdeDir = new GdeDir(cnvSrc.SrcDirPath);
                foreach (string file in gdeDir.SearchFileList())
                {
                    // ファイル名の開始時刻（UTC）の現地時刻
                    string fileName = Path.GetFileName(file);
                    // The first 11 characters of the file name are the UTC start-time text.
                    // ToDateTimeLocal's local result chooses the hourly ech file name.
                    string echFilePath = Path.Combine(cnvSrc.DstDirPath, Config.EchDataFile.FileName(gdeDir.ToDateTimeLocal(fileName.Substring(0, 11)).Value));

                    // The ech file's existence is the only record of a finished conversion, so
                    // deleting an ech file makes the next pass convert that file again.
                    if (File.Exists(echFilePath))
                    {
                        continue;
                    }

                    // Only FileConvertException is caught, so one bad file is logged and the loop
                    // moves on to the next.
                    try
                    {
                        converter.ConvertToEchFile(file, echFilePath, cnvSrc.TagList);
                        AddResult(string.Format(Resource.CnvAutoForm.Msg_Converted, fileName, Path.GetFileName(echFilePath)));
                    }
                    catch (FileConvertException ex)
                    {
                        // Message は本文とパスの2行なので1行にする
                        AddResult(ex.Message.Replace('\n', ' '));
                    }
                }
            }

            // The displayed time is the current time plus the interval, matching when the
            // restarted timer will tick.
            lblNextCnvTime.Text = string.Format(Resource.CnvAutoForm.Lbl_NextCnvTime, DateTime.Now.AddMilliseconds(tmrCnv.Interval));
            tmrCnv.Start();
        }

        /// <summary>
        /// 結果を時刻付きで一覧の末尾に追加する
        /// </summary>
        private void AddResult(string text)
        {
            lstResult.Items.Add(string.Format("{0:yyyy/MM/dd HH:mm:ss}  {1}", DateTime.Now, text));
            // Scrolls the list so that the newest line stays visible.
            lstResult.TopIndex = lstResult.Items.Count - 1;
        }

        #endregion // プライベートメソッド

        #endregion // コントロールイベントメソッド

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CnvAutoForm));
            this.lblNextCnvTime = new Label();
            this.lblResult = new Label();
            this.lstResult = new ListBox();
            this.lnkMenu = new CommonLinkLabel();
            this.btnExit = new Button();
            this.tmrCnv = new Timer(this.components);
            this.ntfTaskTray = new NotifyIcon(this.components);
            this.SuspendLayout();
            // 
            // lblNextCnvTime
            // 
            resources.ApplyResources(this.lblNextCnvTime, "lblNextCnvTime");
            this.lblNextCnvTime.Name = "lblNextCnvTime";
            // 
            // lblResult
            // 
            resources.ApplyResources(this.lblResult, "lblResult");
            this.lblResult.Name = "lblResult";
            // 
            // lstResult
            // 
            this.lstResult.HorizontalScrollbar = true;
            resources.ApplyResources(this.lstResult, "lstResult");
            this.lstResult.Name = "lstResult";
            // 
            // lnkMenu
            // 
            this.lnkMenu.ActiveLinkColor = System.Drawing.Color.FromArgb(0, 149, 217);
            resources.ApplyResources(this.lnkMenu, "lnkMenu");
            this.lnkMenu.LinkBehavior = LinkBehavior.NeverUnderline;
            this.lnkMenu.LinkColor = System.Drawing.Color.FromArgb(30, 80, 162);
            this.lnkMenu.Name = "lnkMenu";
            this.lnkMenu.TabStop = true;
            this.lnkMenu.VisitedLinkColor = System.Drawing.Color.FromArgb(30, 80, 162);
            this.lnkMenu.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkMenu_LinkClicked);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // tmrCnv
            // 
            this.tmrCnv.Tick += new EventHandler(this.tmrCnv_Tick);
            // 
            // ntfTaskTray
            // 
            this.ntfTaskTray.Icon = System.Drawing.SystemIcons.Application;
            this.ntfTaskTray.MouseClick += new MouseEventHandler(this.ntfTaskTray_MouseClick);
            // 
            // CnvAutoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lnkMenu);
            this.Controls.Add(this.lstResult);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.lblNextCnvTime);
            this.MaximizeBox = false;
            this.Name = "CnvAutoForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Shown += new EventHandler(this.CnvAutoForm_Shown);
            this.Resize += new EventHandler(this.CnvAutoForm_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
