/*
 * Adds or edits a conversion source: a name, a source folder and a destination folder. The
 * constructor keeps the object to fill and the list of all sources, and Load copies the object's
 * values into the boxes. On OK, CheckInput stops at the first rule that fails and returns its
 * message. Only when it returns null are the three values written back and DialogResult set to OK,
 * which closes the modal dialog. Cancel closes the dialog without touching the object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EapConverter.Data;
using EapConverter.Util;

using ResCnvSrcEditForm = EapConverter.Resource.CnvSrcEditForm;

namespace EapConverter.UI
{
    /// <summary>
    /// 変換元の追加・編集。OK で入力をチェックして、渡された変換元データに書き込む
    /// </summary>
    public class CnvSrcEditForm : Form
    {
        #region フィールド

        /// <summary>名称の最大文字数</summary>
        private const int MaxNameLength = 20;

        /// <summary>
        /// The object written on OK; it is left unchanged when the dialog is cancelled or
        /// validation fails.
        /// </summary>
        private CnvSrcData _cnvSrc;
        /// <summary>
        /// Read only by the duplicate-name check.
        /// </summary>
        private List<CnvSrcData> _cnvSrcList;

        /// <summary>編集前の名称（追加時は null）。コピーが渡されるので、一覧の自分自身はこの名称で見分ける</summary>
        private string _orgName;

        private Label lblName;
        private TextBox txtName;
        private Label lblName_MaxLength;
        private Label lblSrcDir;
        private TextBox txtSrcDir;
        private Button btnSrcDir;
        private Label lblDstDir;
        private TextBox txtDstDir;
        private Button btnDstDir;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        #region コントロールイベントメソッド

        /// <summary>
        /// cnvSrc には OK で入力を書き込む。cnvSrcList は名称の重複チェックに使う
        /// </summary>
        public CnvSrcEditForm(CnvSrcData cnvSrc, List<CnvSrcData> cnvSrcList)
        {
            InitializeComponent();

            _cnvSrc = cnvSrc;
            _cnvSrcList = cnvSrcList;
            _orgName = cnvSrc.Name;
        }

        private void CnvSrcEditForm_Load(object sender, EventArgs e)
        {
            lblName_MaxLength.Text = string.Format(ResCnvSrcEditForm.Lbl_Name_MaxLength, MaxNameLength);
            txtName.Text = _cnvSrc.Name;
            txtSrcDir.Text = _cnvSrc.SrcDirPath;
            txtDstDir.Text = _cnvSrc.DstDirPath;
        }

        private void btnDir_Click(object sender, EventArgs e)
        {
            // Both folder buttons share this handler, and the sender decides which text box
            // receives the path.
            TextBox txt = (sender == btnSrcDir) ? txtSrcDir : txtDstDir;

            // キャンセル時は空文字列
            string dirPath = FolderSelection.SelectDir(this, txt.Text);
            if (dirPath != string.Empty)
            {
                txt.Text = dirPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string msg = CheckInput(txtName.Text, txtSrcDir.Text, txtDstDir.Text);
            // After a warning the dialog stays open with the user's input intact.
            if (msg != null)
            {
                AppMessage.ShowWarning(msg);
                return;
            }

            _cnvSrc.Name = txtName.Text;
            _cnvSrc.SrcDirPath = txtSrcDir.Text;
            _cnvSrc.DstDirPath = txtDstDir.Text;
            DialogResult = DialogResult.OK;
        }

        #region プライベートメソッド

        /// <summary>
        /// 入力チェック。エラーメッセージを返す（問題がなければ null）
        /// </summary>
        private string CheckInput(string name, string srcDirPath, string dstDirPath)
        {
            // An empty name gets its own message here, before the pattern check that would also
            // reject it.
            if (name == string.Empty)
            {
                return ResCnvSrcEditForm.Msg_Name_Empty;
            }

            // Only ASCII letters, digits and underscore are allowed: 'Line_1' passes, while
            // 'Line-1' or a non-ASCII name fails.
            if (!Regex.IsMatch(name, "^[0-9A-Za-z_]+$"))
            {
                return ResCnvSrcEditForm.Msg_Name_Invalid;
            }

            if (name.Length > MaxNameLength)
            {
                return string.Format(ResCnvSrcEditForm.Msg_Name_OutOfRange, MaxNameLength);
            }

            // 名称は設定フォルダ名になるので大文字小文字を区別しない
            if (_cnvSrcList.Any(x => x.Name != _orgName && string.Compare(x.Name, name, true) == 0))
            {
                return string.Format(ResCnvSrcEditForm.Msg_Name_Duplicate, name);
            }

            // The destination folder is checked only when the source folder passes, so at most one
            // message comes back.
            return CheckDir(srcDirPath, ResCnvSrcEditForm.Msg_SrcDir_Empty, ResCnvSrcEditForm.Msg_SrcDir_Invalid, ResCnvSrcEditForm.Msg_SrcDir_NotExist)
                ?? CheckDir(dstDirPath, ResCnvSrcEditForm.Msg_DstDir_Empty, ResCnvSrcEditForm.Msg_DstDir_Invalid, ResCnvSrcEditForm.Msg_DstDir_NotExist);
        }

        /// <summary>
        /// フォルダのチェック。エラーメッセージを返す（問題がなければ null）
        /// </summary>
        private string CheckDir(string dirPath, string msgEmpty, string msgInvalid, string msgNotExist)
        {
            if (dirPath == string.Empty)
            {
                return msgEmpty;
            }

            if (dirPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return msgInvalid;
            }

            // The not-found message is a format string whose {0} receives the path.
            return Directory.Exists(dirPath) ? null : string.Format(msgNotExist, dirPath);
        }

        #endregion

        #endregion

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CnvSrcEditForm));
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblName_MaxLength = new Label();
            this.lblSrcDir = new Label();
            this.txtSrcDir = new TextBox();
            this.btnSrcDir = new Button();
            this.lblDstDir = new Label();
            this.txtDstDir = new TextBox();
            this.btnDstDir = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.lblName, "lblName");
            resources.ApplyResources(this.txtName, "txtName");
            resources.ApplyResources(this.lblName_MaxLength, "lblName_MaxLength");
            resources.ApplyResources(this.lblSrcDir, "lblSrcDir");
            resources.ApplyResources(this.txtSrcDir, "txtSrcDir");
            resources.ApplyResources(this.btnSrcDir, "btnSrcDir");
            this.btnSrcDir.Click += new EventHandler(this.btnDir_Click);
            resources.ApplyResources(this.lblDstDir, "lblDstDir");
            resources.ApplyResources(this.txtDstDir, "txtDstDir");
            resources.ApplyResources(this.btnDstDir, "btnDstDir");
            this.btnDstDir.Click += new EventHandler(this.btnDir_Click);
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            // 
            // CnvSrcEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.Controls.AddRange(new Control[] { this.lblName, this.txtName, this.lblName_MaxLength, this.lblSrcDir, this.txtSrcDir, this.btnSrcDir, this.lblDstDir, this.txtDstDir, this.btnDstDir, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CnvSrcEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.CnvSrcEditForm_Load);
            this.ResumeLayout(false);
        }
    }
}
