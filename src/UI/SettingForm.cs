/*
 * Edits the list of conversion sources and the auto-conversion options. The list is the caller's
 * own object, so additions and removals made here are seen by MenuForm. Add, Edit and Delete keep
 * three things in step: the source file written by UpdateCnvSrcFile, each source's config
 * directory, and the in-memory list. Each handler writes the source file before touching the
 * directory and again after changing the list; on any failure it shows an error and stops at that
 * step. SetCnvSrcGrid refreshes the grid and button states after every change, while the option
 * controls write to Config and save right away.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EapConverter.Controls;
using EapConverter.Data;
using EapConverter.Resource;
using EapConverter.UI;
using EapConverter.Util;
using System.ComponentModel;

namespace EapConverter.UI
{
    public class SettingForm : Form
    {
        #region プロパティ

        public CnvSrcData CnvSrc { get; set; }

        #endregion

        #region フィールド

        /// <summary>
        /// Not copied, so the Add and Remove calls in this form change the list owned by the
        /// caller.
        /// </summary>
        private List<CnvSrcData> _cnvSrcList;

        private IContainer components;
        private CnvSrcGrid grdCnvSrc;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;
        private Label lblCnvSrc;
        private Label lblAutoCnv;
        private ComboBox cmbAutoCnv_Min;
        private Button btnTagSettings;
        private CommonLinkLabel lnkMenu;
        private Label lblAutoCnv_CnvTime;
        private CheckBox chkAutoCnv_DspInTaskTray;
        private CheckBox chkAutoCnv_Startup;

        #endregion

        #region コントロールイベントメソッド

        public SettingForm(List<CnvSrcData> cnvSrcList)
        {
            InitializeComponent();

            _cnvSrcList = cnvSrcList;
        }

        /// <summary>
        /// DataSource is set before SelectedItem so that the configured minute value can be found
        /// among the items. Setting Checked raises CheckedChanged when the value differs from the
        /// unchecked default; that writes the same value back and saves.
        /// </summary>
        private void SettingForm_Load(object sender, EventArgs e)
        {
            SetCnvSrcGrid();

            cmbAutoCnv_Min.DataSource = Config.AutoCnvMinList;
            cmbAutoCnv_Min.SelectedItem = Config.AutoCnvMin;

            chkAutoCnv_DspInTaskTray.Checked = Config.AutoCnvDspInTaskTray;
            chkAutoCnv_Startup.Checked = Config.AutoCnvAtStartup;
        }

        private void lnkMenu_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The first UpdateCnvSrcFile writes the list before newData is added. The second write,
        /// after Add, stores the list with the new entry.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // CnvSrcEditForm fills newData in place. It receives the current list for its check for
            // duplicate names.
            CnvSrcData newData = new CnvSrcData();

            // CnvSrcEditForm receives the current list along with newData.
            using (CnvSrcEditForm frm = new CnvSrcEditForm(newData, _cnvSrcList))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            // 変換元ファイルの更新
            if (!UpdateCnvSrcFile())
            {
                return;
            }

            // 変換元設定ディレクトリを作る
            string dirPath = Config.CnvSrcDirPath(newData.Name);
            // An existing directory for the name is kept; it is only created when absent.
            try
            {
                if (!System.IO.Directory.Exists(dirPath))
                {
                    System.IO.Directory.CreateDirectory(dirPath);
                }
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(Resource.SettingForm.Err_CreateCnvSrcConfigDir, ex);
                return;
            }

            // タグファイルの作成
            try
            {
                TagFile tagFile = new TagFile();
                // The tag file is created at the new name's path before the entry joins the list.
                // That way ReadCnvSrcFile in MenuForm finds one for every listed source.
                tagFile.Create(Config.TagFile.FilePath(newData.Name));
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(Resource.SettingForm.Err_CreateTagFile, ex);
                return;
            }

            // Reached only after the directory and tag file both succeed, so an earlier failure
            // leaves the list unchanged.
            _cnvSrcList.Add(newData);

            // 変換元ファイルの更新
            if (!UpdateCnvSrcFile())
            {
                return;
            }

            // 変換元一覧を更新して新規に設定した行を選択する
            SetCnvSrcGrid();
            // Rows are selected by name after the grid is rebuilt.
            grdCnvSrc.SelectRow(newData.Name);
        }

        /// <summary>
        /// Edits a copy, and the selected entry changes only after the dialog returns OK and any
        /// directory move succeeds.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            CnvSrcData selectedData = grdCnvSrc.SelectedCnvSrc;

            if (selectedData == null)
            {
                return;
            }

            // Only Name, SrcDirPath and DstDirPath are copied and later written back, so the
            // selected entry keeps its TagList.
            CnvSrcData cnvSrc = new CnvSrcData();
            cnvSrc.Name = selectedData.Name;
            cnvSrc.SrcDirPath = selectedData.SrcDirPath;
            cnvSrc.DstDirPath = selectedData.DstDirPath;

            using (CnvSrcEditForm frm = new CnvSrcEditForm(cnvSrc, _cnvSrcList))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            // The comparison ignores case, so renaming "a" to "A" counts as the same name and no
            // directory is moved.
            if (string.Compare(selectedData.Name, cnvSrc.Name, true) != 0)
            {
                // 変換元ファイルの更新
                if (!UpdateCnvSrcFile())
                {
                    return;
                }

                string dirPath = Config.CnvSrcDirPath(cnvSrc.Name);
                try
                {
                    // 変換元設定ディレクトリがあれば削除する
                    if (System.IO.Directory.Exists(dirPath))
                    {
                        // Any directory already at the new name is deleted with its contents
                        // before the move, because Directory.Move throws when the destination
                        // exists.
                        System.IO.Directory.Delete(dirPath, true);
                    }

                    // 変換元設定ディレクトリ名の変更
                    System.IO.Directory.Move(Config.CnvSrcDirPath(selectedData.Name), dirPath);
                }
                catch (Exception ex)
                {
                    AppMessage.ShowError(Resource.SettingForm.Err_RenameCnvSrcConfigDir, ex);
                    return;
                }
            }

            selectedData.Name = cnvSrc.Name;
            selectedData.SrcDirPath = cnvSrc.SrcDirPath;
            selectedData.DstDirPath = cnvSrc.DstDirPath;

            // 変換元ファイルの更新
            if (!UpdateCnvSrcFile())
            {
                return;
            }

            // 変換元一覧の更新
            SetCnvSrcGrid();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            CnvSrcData selectedData = grdCnvSrc.SelectedCnvSrc;

            if (selectedData == null)
            {
                return;
            }

            // The default button is the second one (No).
            if (AppMessage.Show(Resource.SettingForm.Msg_ConfirmDeleteCnvSrc, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                != DialogResult.Yes)
            {
                return;
            }

            // 変換元ファイルの更新
            if (!UpdateCnvSrcFile())
            {
                return;
            }

            // 変換元設定ディレクトリ削除
            try
            {
                // The delete is recursive and throws if the directory is missing; in that case the
                // error is shown and the entry stays in the list.
                System.IO.Directory.Delete(Config.CnvSrcDirPath(selectedData.Name), true);
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(Resource.SettingForm.Err_DeleteCnvSrcConfigDir, ex);
                return;
            }

            // The entry is removed only after its directory has been deleted.
            _cnvSrcList.Remove(selectedData);

            // 変換元ファイルの更新
            if (!UpdateCnvSrcFile())
            {
                return;
            }

            // 変換元一覧の更新
            SetCnvSrcGrid();
        }

        /// <summary>
        /// Reloads the tag list from file however the dialog was closed. If the read fails, the
        /// previous TagList stays, but the grid is still refreshed.
        /// </summary>
        private void btnTagSettings_Click(object sender, EventArgs e)
        {
            CnvSrcData selectedData = grdCnvSrc.SelectedCnvSrc;

            if (selectedData == null)
            {
                return;
            }

            using (TagSettingForm frm = new TagSettingForm(selectedData))
            {
                frm.ShowDialog();
            }

            string tagFile = Config.TagFile.FilePath(selectedData.Name);

            try
            {
                TagFile file = new TagFile();
                selectedData.TagList = file.Read(tagFile);
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(Resource.SettingForm.Err_ReadTagFile, ex);
            }

            SetCnvSrcGrid();
        }

        #region プライベートメソッド

        /// <summary>
        /// Edit, Delete and Tags are enabled only with at least one row. Add stays enabled while
        /// Count is below Config.MaxCnvSrc and turns off once Count reaches it.
        /// </summary>
        private void SetCnvSrcGrid()
        {
            grdCnvSrc.SetCnvSrcList(_cnvSrcList);

            if (_cnvSrcList.Count > 0)
            {
                btnEdit.Enabled = true;
                btnDelete.Enabled = true;
                btnTagSettings.Enabled = true;
            }
            else
            {
                btnEdit.Enabled = false;
                btnDelete.Enabled = false;
                btnTagSettings.Enabled = false;
            }

            if (_cnvSrcList.Count < Config.MaxCnvSrc)
            {
                btnAdd.Enabled = true;
            }
            else
            {
                btnAdd.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the whole list to the configured path. It returns false after showing the error,
        /// and callers then stop their remaining steps.
        /// </summary>
        private bool UpdateCnvSrcFile()
        {
            try
            {
                CnvSrcFile file = new CnvSrcFile();
                file.Write(Config.CnvSrcFile.FilePath, _cnvSrcList);
                return true;
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(Resource.SettingForm.Err_UpdateCnvSrcFile, ex);
                return false;
            }
        }

        #endregion // プライベートメソッド

        #endregion // コントロールイベントメソッド

        private void cmbAutoCnv_Min_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The cast requires the items from Config.AutoCnvMinList to be boxed ints. This event
            // fires only on user selection, so the programmatic SelectedItem in Load saves
            // nothing.
            Config.AutoCnvMin = (int)cmbAutoCnv_Min.SelectedItem;
            Config.SaveDefaultSettings();
        }

        private void chkAutoCnv_DspInTaskTray_CheckedChanged(object sender, EventArgs e)
        {
            // Saved immediately; the form has no OK or Cancel for these options.
            Config.AutoCnvDspInTaskTray = chkAutoCnv_DspInTaskTray.Checked;
            Config.SaveDefaultSettings();
        }

        private void chkAutoCnv_Startup_CheckedChanged(object sender, EventArgs e)
        {
            // Read by MenuForm's Load the next time the menu opens without reload.
            Config.AutoCnvAtStartup = chkAutoCnv_Startup.Checked;
            Config.SaveDefaultSettings();
        }

        private void grdCnvSrc_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, so header double-clicks do nothing.
            if (e.RowIndex >= 0)
            { 
                btnEdit_Click(sender, e);
            }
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
        /// The resources applied by ApplyResources supply text and layout; the lnkMenu colours are
        /// set here in code.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingForm));
            this.btnAdd = new Button();
            this.btnEdit = new Button();
            this.btnDelete = new Button();
            this.lblCnvSrc = new Label();
            this.lblAutoCnv = new Label();
            this.cmbAutoCnv_Min = new ComboBox();
            this.btnTagSettings = new Button();
            this.lblAutoCnv_CnvTime = new Label();
            this.chkAutoCnv_DspInTaskTray = new CheckBox();
            this.chkAutoCnv_Startup = new CheckBox();
            this.lnkMenu = new CommonLinkLabel();
            this.grdCnvSrc = new CnvSrcGrid();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // lblCnvSrc
            // 
            resources.ApplyResources(this.lblCnvSrc, "lblCnvSrc");
            this.lblCnvSrc.Name = "lblCnvSrc";
            // 
            // lblAutoCnv
            // 
            resources.ApplyResources(this.lblAutoCnv, "lblAutoCnv");
            this.lblAutoCnv.Name = "lblAutoCnv";
            // 
            // cmbAutoCnv_Min
            // 
            this.cmbAutoCnv_Min.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAutoCnv_Min.FormattingEnabled = true;
            resources.ApplyResources(this.cmbAutoCnv_Min, "cmbAutoCnv_Min");
            this.cmbAutoCnv_Min.Name = "cmbAutoCnv_Min";
            this.cmbAutoCnv_Min.SelectionChangeCommitted += new EventHandler(this.cmbAutoCnv_Min_SelectionChangeCommitted);
            // 
            // btnTagSettings
            // 
            resources.ApplyResources(this.btnTagSettings, "btnTagSettings");
            this.btnTagSettings.Name = "btnTagSettings";
            this.btnTagSettings.UseVisualStyleBackColor = true;
            this.btnTagSettings.Click += new EventHandler(this.btnTagSettings_Click);
            // 
            // lblAutoCnv_CnvTime
            // 
            resources.ApplyResources(this.lblAutoCnv_CnvTime, "lblAutoCnv_CnvTime");
            this.lblAutoCnv_CnvTime.Name = "lblAutoCnv_CnvTime";
            // 
            // chkAutoCnv_DspInTaskTray
            // 
            resources.ApplyResources(this.chkAutoCnv_DspInTaskTray, "chkAutoCnv_DspInTaskTray");
            this.chkAutoCnv_DspInTaskTray.Name = "chkAutoCnv_DspInTaskTray";
            this.chkAutoCnv_DspInTaskTray.UseVisualStyleBackColor = true;
            this.chkAutoCnv_DspInTaskTray.CheckedChanged += new EventHandler(this.chkAutoCnv_DspInTaskTray_CheckedChanged);
            // 
            // chkAutoCnv_Startup
            // 
            resources.ApplyResources(this.chkAutoCnv_Startup, "chkAutoCnv_Startup");
            this.chkAutoCnv_Startup.Name = "chkAutoCnv_Startup";
            this.chkAutoCnv_Startup.UseVisualStyleBackColor = true;
            this.chkAutoCnv_Startup.CheckedChanged += new EventHandler(this.chkAutoCnv_Startup_CheckedChanged);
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
            // grdCnvSrc
            // 
            resources.ApplyResources(this.grdCnvSrc, "grdCnvSrc");
            this.grdCnvSrc.Name = "grdCnvSrc";
            this.grdCnvSrc.CellDoubleClick += new CnvSrcGrid.CellDoubleClickEventHandler(this.grdCnvSrc_CellDoubleClick);
            // 
            // SettingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkAutoCnv_Startup);
            this.Controls.Add(this.chkAutoCnv_DspInTaskTray);
            this.Controls.Add(this.lblAutoCnv_CnvTime);
            this.Controls.Add(this.lnkMenu);
            this.Controls.Add(this.btnTagSettings);
            this.Controls.Add(this.cmbAutoCnv_Min);
            this.Controls.Add(this.lblAutoCnv);
            this.Controls.Add(this.lblCnvSrc);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.grdCnvSrc);
            this.MaximizeBox = false;
            this.Name = "SettingForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Load += new EventHandler(this.SettingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
