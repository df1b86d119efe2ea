/*
 * Shows the product name and the assembly version in a fixed dialog. Its Close button is both the
 * accept and the cancel button, so Enter and Esc also close it.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace EapConverter.UI
{
    /// <summary>
    /// バージョン情報画面（製品名とバージョン）
    /// </summary>
    public class VersionForm : Form
    {
        #region フィールド

        private Label lblProductName;
        private Label lblVersion;
        private Button btnClose;

        #endregion

        #region コントロールイベントメソッド

        public VersionForm()
        {
            InitializeComponent();

            // The product name comes from the Resource strings, not from the designer resources
            // applied above.
            this.lblProductName.Text = Resource.Application.ProductName;
            // lblVersion.Text は書式（{0} にアセンブリのバージョン）
            this.lblVersion.Text = string.Format(this.lblVersion.Text, Assembly.GetExecutingAssembly().GetName().Version);
        }

        #endregion

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VersionForm));
            this.lblProductName = new Label();
            this.lblVersion = new Label();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblProductName
            // 
            resources.ApplyResources(this.lblProductName, "lblProductName");
            this.lblProductName.AutoSize = true;
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.AutoSize = true;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = DialogResult.Cancel;
            // 
            // VersionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnClose;
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblProductName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
