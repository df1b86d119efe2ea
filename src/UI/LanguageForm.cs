/*
 * Switches the interface between Japanese and English: an empty Config.Language means Japanese and
 * 'en' means English. OK saves and applies a changed language and returns OK. An unchanged choice
 * returns Cancel without saving anything.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EapConverter.UI
{
    /// <summary>
    /// 言語選択画面（日本語・英語）。OK で言語が変わった場合だけ DialogResult.OK で閉じる
    /// </summary>
    public class LanguageForm : Form
    {
        #region フィールド

        private RadioButton rdoJapanese;
        private RadioButton rdoEnglish;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        #region コントロールイベントメソッド

        public LanguageForm()
        {
            InitializeComponent();

            // 現在の言語を選択する（空は日本語）
            this.rdoJapanese.Checked = string.IsNullOrEmpty(Config.Language);
            // The two buttons are set opposite here, so any non-empty stored value selects
            // English.
            this.rdoEnglish.Checked = !this.rdoJapanese.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string language = this.rdoEnglish.Checked ? "en" : "";

            // 同じ言語なら何もしない
            if (language == Config.Language)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            // 言語を保存して適用する
            Config.Language = language;
            // The new value is stored before ApplyLanguage switches the interface.
            Config.SaveDefaultSettings();
            Program.ApplyLanguage();

            this.DialogResult = DialogResult.OK;
        }

        #endregion

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LanguageForm));
            this.rdoJapanese = new RadioButton();
            this.rdoEnglish = new RadioButton();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // rdoJapanese
            // 
            resources.ApplyResources(this.rdoJapanese, "rdoJapanese");
            this.rdoJapanese.AutoSize = true;
            // 
            // rdoEnglish
            // 
            resources.ApplyResources(this.rdoEnglish, "rdoEnglish");
            this.rdoEnglish.AutoSize = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            // 
            // LanguageForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.rdoEnglish);
            this.Controls.Add(this.rdoJapanese);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LanguageForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
