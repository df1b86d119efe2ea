/*
 * Shows the main menu and opens each of the converter's other windows from it. Each conversion and
 * settings button first calls ReadCnvSrcFile, which loads the conversion-source list and each
 * source's tag list from disk into _cnvSrcList; that list is then handed to the chosen window,
 * which is shown modally. While the window is open the menu is hidden, and it is shown again in a
 * finally block. AutoCnv also requires every source to have at least one tag, and its result
 * decides whether the menu closes or comes back. On Load, auto conversion runs at once when
 * Config.AutoCnvAtStartup is set and the form was not opened as a reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using EapConverter.Data;
using EapConverter.Resource;
using EapConverter.UI;
using EapConverter.Util;
using Application = EapConverter.Resource.Application;

namespace EapConverter.UI
{
    public class MenuForm : Form
    {
        #region プロパティ

        /// <summary>
        /// True when passed in by the constructor, which skips auto conversion at startup. Set true
        /// by the language button just before it closes the form. Reset to false in Load whenever
        /// auto conversion does not run at startup.
        /// </summary>
        public bool Reload { get; set; }

        #endregion

        #region フィールド

        /// <summary>
        /// Replaced on each successful ReadCnvSrcFile and passed to the child forms as the same
        /// object. SettingForm's Add and Remove calls therefore change this list directly.
        /// </summary>
        private List<CnvSrcData> _cnvSrcList;

        private IContainer components;
        private Button btnVersion;
        private Button btnLanguage;
        private Button btnAutoCnv;
        private Button btnCnvDE;
        private Button btnSettings;
        private Button btnCnvHR;
        private Button btnCnvHR_Instant;
        private Label lblGrp_Conversion;
        private Label lblCnvDE_Auto;
        private Label lblGrp_Settings;
        private Label lblGrp_Option;
        private Label lblCnvDE;
        private Label lblCnvHR;
        private Label lblSettings;
        private Label lblCnvHR_Instant;
        private FlowLayoutPanel pnlMain;
        private FlowLayoutPanel pnlBottom;

        #endregion

        #region コントロールイベントメソッド

        public MenuForm(bool reload)
        {
            InitializeComponent();

            Reload = reload;
        }

        private void MenuForm_Load(object sender, EventArgs e)
        {
            // Traced cases: Reload=false with AutoCnvAtStartup=true runs auto conversion;
            // Reload=true, or AutoCnvAtStartup=false, takes the else branch instead.
            if (!Reload && Config.AutoCnvAtStartup)
            {
                // Passes hideMenu=false because the form has not been shown yet during Load. If
                // this returns false, control falls through and the menu opens normally.
                if (AutoCnv(false))
                {
                    // Because the form is still shown once after Load, this makes it appear only
                    // minimized before the queued Close runs.
                    WindowState = FormWindowState.Minimized;
                    // Closed after Load returns: Mono's Application.Run shows the form after Load
                    // and throws ObjectDisposedException on a form closed inside it.
                    BeginInvoke(new MethodInvoker(Close));
                    return;
                }
            }
            else
            {
                // Ensures Reload reads true only after the language button closes the form.
                Reload = false;
            }

            Text = Application.ProductName;
        }

        private void btnLanguage_Click(object sender, EventArgs e)
        {
            try
            {
                // A true result marks Reload and closes the menu; a false result leaves the menu
                // open as it is.
                if (Program.ShowLanguageForm())
                {
                    Reload = true;
                    Close();
                }
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(ex);
            }
        }

        private void btnVersion_Click(object sender, EventArgs e)
        {
            using (VersionForm frm = new VersionForm())
            {
                frm.ShowDialog();
            }
        }

        private void btnAutoCnv_Click(object sender, EventArgs e)
        {
            // Starts as false so that, after an exception, the finally block shows the menu again
            // even though AutoCnv may already have hidden it.
            bool exitApp = false;

            try
            {
                exitApp = AutoCnv(true);
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(ex);
            }
            finally
            {
                if (exitApp)
                {
                    Close();
                }
                else
                {
                    Show();
                }
            }
        }

        /// <summary>
        /// Returns true only when CnvAutoForm reports ExitApp. It returns false, without showing
        /// the dialog, when reading fails, the list is empty, or any source has no tags. hideMenu
        /// hides the menu only for the button path; the menu is never shown again here, so callers
        /// must do that.
        /// </summary>
        private bool AutoCnv(bool hideMenu)
        {
            bool exitApp = false;

            if (!ReadCnvSrcFile())
            {
                return exitApp;
            }

            if (_cnvSrcList.Count == 0)
            {
                AppMessage.ShowWarning(Resource.MenuForm.Msg_NoCnvSrc);
                return exitApp;
            }

            // タグファイルの存在チェック
            CnvSrcData data = _cnvSrcList.FirstOrDefault(x => x.TagList.Count == 0);
            // Picks the first source whose tag list is empty. For example, with sources A (3 tags)
            // and B (0 tags), the warning names B and no conversion starts.
            if (data != null)
            {
                AppMessage.ShowWarning(string.Format("{0}\n({1})", Resource.MenuForm.Msg_NoTags, data.Name));
                return exitApp;
            }

            // Suspend is disabled only around the modal dialog, and enabled again even when the
            // dialog throws.
            ExecutionStateUtil.DisableSuspend();

            try
            {
                if (hideMenu)
                {
                    Hide();
                }

                using (CnvAutoForm frm = new CnvAutoForm(_cnvSrcList))
                {
                    frm.ShowDialog();
                    exitApp = frm.ExitApp;
                }
            }
            finally
            {
                ExecutionStateUtil.EnableSuspend();
            }

            return exitApp;
        }

        /// <summary>
        /// Unlike AutoCnv, there is no tag check here. ReadCnvSrcFile has already shown its own
        /// error when it returns false.
        /// </summary>
        private void btnCnvDE_Click(object sender, EventArgs e)
        {
            if (!ReadCnvSrcFile())
            {
                return;
            }

            if (_cnvSrcList.Count == 0)
            {
                AppMessage.ShowWarning(Resource.MenuForm.Msg_NoCnvSrc);
                return;
            }

            // Hide is inside the try so the finally Show also runs after an exception from
            // creating or showing the dialog.
            try
            {
                // 変換メニュー画面を隠す
                Hide();

                using (CnvDEForm frm = new CnvDEForm(_cnvSrcList))
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(ex);
            }
            finally
            {
                // 変換メニュー画面を表示する
                Show();
            }
        }

        private void btnCnvHR_Click(object sender, EventArgs e)
        {
            if (!ReadCnvSrcFile())
            {
                return;
            }

            if (_cnvSrcList.Count == 0)
            {
                AppMessage.ShowWarning(Resource.MenuForm.Msg_NoCnvSrc);
                return;
            }

            try
            {
                // 変換メニュー画面を隠す
                Hide();

                using (CnvHRForm frm = new CnvHRForm(_cnvSrcList))
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(ex);
            }
            finally
            {
                // 変換メニュー画面を表示する
                Show();
            }
        }

        /// <summary>
        /// There is no empty-list check, because this window is where the first source gets added.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            if (!ReadCnvSrcFile())
            {
                return;
            }

            try
            {
                // 変換メニュー画面を隠す
                Hide();

                using (SettingForm frm = new SettingForm(_cnvSrcList))
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(ex);
            }
            finally
            {
                // 変換メニュー画面を表示する
                Show();
            }
        }

        /// <summary>
        /// Needs no source list, so no files are read before opening.
        /// </summary>
        private void btnCnvHR_Instant_Click(object sender, EventArgs e)
        {
            try
            {
                // 変換メニュー画面を隠す
                Hide();

                using (CnvHR_InsForm frm = new CnvHR_InsForm())
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(ex);
            }
            finally
            {
                // 変換メニュー画面を表示する
                Show();
            }
        }

        #region プライベートメソッド

        /// <summary>
        /// 変換元ファイルを読み込む
        /// </summary>
        private bool ReadCnvSrcFile()
        {
            // Stops at the first missing or unreadable file and returns false after showing an
            // error. By then _cnvSrcList may already be replaced, with tags loaded for only the
            // earlier sources.
            string srcFile = Config.CnvSrcFile.FilePath;

            if (!System.IO.File.Exists(srcFile))
            {
                AppMessage.ShowError(string.Format("{0}\n<{1}>", Resource.MenuForm.Err_NoCnvSrcFile, srcFile));
                return false;
            }

            try
            {
                CnvSrcFile file = new CnvSrcFile();
                _cnvSrcList = file.Read(srcFile);
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(Resource.MenuForm.Err_ReadCnvSrcFile, ex);
                return false;
            }

            // One TagFile reader is reused for every source. Each tag file path is derived from
            // the source's Name.
            TagFile tagFile = new TagFile();
            foreach (CnvSrcData cnvSrc in _cnvSrcList)
            {
                string srcTagFile = Config.TagFile.FilePath(cnvSrc.Name);

                if (!System.IO.File.Exists(srcTagFile))
                {
                    AppMessage.ShowError(string.Format("{0}\n<{1}>", Resource.MenuForm.Err_NoTagFile, srcTagFile));
                    return false;
                }

                try
                {
                    cnvSrc.TagList = tagFile.Read(srcTagFile);
                }
                catch (Exception ex)
                {
                    AppMessage.ShowError(Resource.MenuForm.Err_ReadTagFile, ex);
                    return false;
                }
            }

            return true;
        }

        #endregion

        #endregion

        private void pnlMain_Resize(object sender, EventArgs e)
        {
            // Scrolling is off while the window is minimized and back on at any other size.
            pnlMain.AutoScroll = (WindowState != FormWindowState.Minimized);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the Controls.Add calls on pnlMain sets the flow order: each group label,
        /// then its button and description label, with pnlBottom (language and version) last.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MenuForm));
            this.btnAutoCnv = new Button();
            this.btnCnvDE = new Button();
            this.btnCnvHR = new Button();
            this.btnSettings = new Button();
            this.btnCnvHR_Instant = new Button();
            this.btnLanguage = new Button();
            this.btnVersion = new Button();
            this.lblGrp_Conversion = new Label();
            this.lblCnvDE_Auto = new Label();
            this.lblGrp_Settings = new Label();
            this.lblGrp_Option = new Label();
            this.lblCnvDE = new Label();
            this.lblCnvHR = new Label();
            this.lblSettings = new Label();
            this.lblCnvHR_Instant = new Label();
            this.pnlMain = new FlowLayoutPanel();
            this.pnlBottom = new FlowLayoutPanel();
            this.pnlMain.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAutoCnv
            // 
            resources.ApplyResources(this.btnAutoCnv, "btnAutoCnv");
            this.btnAutoCnv.Image = Properties.Resources.Auto_Cnv;
            this.btnAutoCnv.Name = "btnAutoCnv";
            this.btnAutoCnv.UseVisualStyleBackColor = true;
            this.btnAutoCnv.Click += new EventHandler(this.btnAutoCnv_Click);
            // 
            // btnCnvDE
            // 
            this.btnCnvDE.Image = Properties.Resources.Manual_Cnv;
            resources.ApplyResources(this.btnCnvDE, "btnCnvDE");
            this.btnCnvDE.Name = "btnCnvDE";
            this.btnCnvDE.UseVisualStyleBackColor = true;
            this.btnCnvDE.Click += new EventHandler(this.btnCnvDE_Click);
            // 
            // btnCnvHR
            // 
            this.btnCnvHR.Image = Properties.Resources.History_Cnv;
            resources.ApplyResources(this.btnCnvHR, "btnCnvHR");
            this.btnCnvHR.Name = "btnCnvHR";
            this.btnCnvHR.UseVisualStyleBackColor = true;
            this.btnCnvHR.Click += new EventHandler(this.btnCnvHR_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Image = Properties.Resources.Settings;
            resources.ApplyResources(this.btnSettings, "btnSettings");
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new EventHandler(this.btnSettings_Click);
            // 
            // btnCnvHR_Instant
            // 
            this.btnCnvHR_Instant.Image = Properties.Resources.Instant_Cnv;
            resources.ApplyResources(this.btnCnvHR_Instant, "btnCnvHR_Instant");
            this.btnCnvHR_Instant.Name = "btnCnvHR_Instant";
            this.btnCnvHR_Instant.UseVisualStyleBackColor = true;
            this.btnCnvHR_Instant.Click += new EventHandler(this.btnCnvHR_Instant_Click);
            // 
            // btnLanguage
            // 
            this.btnLanguage.BackgroundImage = Properties.Resources.Language;
            resources.ApplyResources(this.btnLanguage, "btnLanguage");
            this.btnLanguage.FlatAppearance.BorderSize = 0;
            this.btnLanguage.Name = "btnLanguage";
            this.btnLanguage.UseVisualStyleBackColor = true;
            this.btnLanguage.Click += new EventHandler(this.btnLanguage_Click);
            // 
            // btnVersion
            // 
            this.btnVersion.BackgroundImage = Properties.Resources.Version;
            resources.ApplyResources(this.btnVersion, "btnVersion");
            this.btnVersion.FlatAppearance.BorderSize = 0;
            this.btnVersion.Name = "btnVersion";
            this.btnVersion.UseVisualStyleBackColor = true;
            this.btnVersion.Click += new EventHandler(this.btnVersion_Click);
            // 
            // lblGrp_Conversion
            // 
            resources.ApplyResources(this.lblGrp_Conversion, "lblGrp_Conversion");
            this.lblGrp_Conversion.Name = "lblGrp_Conversion";
            // 
            // lblCnvDE_Auto
            // 
            resources.ApplyResources(this.lblCnvDE_Auto, "lblCnvDE_Auto");
            this.lblCnvDE_Auto.Name = "lblCnvDE_Auto";
            // 
            // lblGrp_Settings
            // 
            resources.ApplyResources(this.lblGrp_Settings, "lblGrp_Settings");
            this.lblGrp_Settings.Name = "lblGrp_Settings";
            // 
            // lblGrp_Option
            // 
            resources.ApplyResources(this.lblGrp_Option, "lblGrp_Option");
            this.lblGrp_Option.Name = "lblGrp_Option";
            // 
            // lblCnvDE
            // 
            resources.ApplyResources(this.lblCnvDE, "lblCnvDE");
            this.lblCnvDE.Name = "lblCnvDE";
            // 
            // lblCnvHR
            // 
            resources.ApplyResources(this.lblCnvHR, "lblCnvHR");
            this.lblCnvHR.Name = "lblCnvHR";
            // 
            // lblSettings
            // 
            resources.ApplyResources(this.lblSettings, "lblSettings");
            this.lblSettings.Name = "lblSettings";
            // 
            // lblCnvHR_Instant
            // 
            resources.ApplyResources(this.lblCnvHR_Instant, "lblCnvHR_Instant");
            this.lblCnvHR_Instant.Name = "lblCnvHR_Instant";
            // 
            // pnlMain
            // 
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Controls.Add(this.lblGrp_Conversion);
            this.pnlMain.Controls.Add(this.btnAutoCnv);
            this.pnlMain.Controls.Add(this.lblCnvDE_Auto);
            this.pnlMain.Controls.Add(this.btnCnvDE);
            this.pnlMain.Controls.Add(this.lblCnvDE);
            this.pnlMain.Controls.Add(this.btnCnvHR);
            this.pnlMain.Controls.Add(this.lblCnvHR);
            this.pnlMain.Controls.Add(this.lblGrp_Settings);
            this.pnlMain.Controls.Add(this.btnSettings);
            this.pnlMain.Controls.Add(this.lblSettings);
            this.pnlMain.Controls.Add(this.lblGrp_Option);
            this.pnlMain.Controls.Add(this.btnCnvHR_Instant);
            this.pnlMain.Controls.Add(this.lblCnvHR_Instant);
            this.pnlMain.Controls.Add(this.pnlBottom);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Resize += new EventHandler(this.pnlMain_Resize);
            // 
            // pnlBottom
            // 
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.Controls.Add(this.btnLanguage);
            this.pnlBottom.Controls.Add(this.btnVersion);
            this.pnlBottom.Name = "pnlBottom";
            // 
            // MenuForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlMain);
            this.MaximizeBox = false;
            this.Name = "MenuForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Load += new EventHandler(this.MenuForm_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
