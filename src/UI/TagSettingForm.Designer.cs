namespace EapConverter.UI
{
    partial class TagSettingForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblCnvSrcName;
        private System.Windows.Forms.Button btnCreateTagFile;
        private System.Windows.Forms.Button btnEditTagFile;
        private System.Windows.Forms.Button btnCreateEchTypeFile;
        private System.Windows.Forms.Button btnEditEchTypeFile;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblCreateTagFile;
        private System.Windows.Forms.FlowLayoutPanel pnlMain;
        private System.Windows.Forms.Label lblEditTagFile;
        private System.Windows.Forms.Label lblCreateEchTypeFile;
        private System.Windows.Forms.Label lblEditEchTypeFile;

        /// <summary>
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagSettingForm));
            this.lblCnvSrcName = new System.Windows.Forms.Label();
            this.btnCreateTagFile = new System.Windows.Forms.Button();
            this.btnEditTagFile = new System.Windows.Forms.Button();
            this.btnCreateEchTypeFile = new System.Windows.Forms.Button();
            this.btnEditEchTypeFile = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblCreateTagFile = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.FlowLayoutPanel();
            this.lblEditTagFile = new System.Windows.Forms.Label();
            this.lblCreateEchTypeFile = new System.Windows.Forms.Label();
            this.lblEditEchTypeFile = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCnvSrcName
            // 
            resources.ApplyResources(this.lblCnvSrcName, "lblCnvSrcName");
            this.lblCnvSrcName.Name = "lblCnvSrcName";
            this.lblCnvSrcName.UseMnemonic = false;
            // 
            // btnCreateTagFile
            // 
            resources.ApplyResources(this.btnCreateTagFile, "btnCreateTagFile");
            this.btnCreateTagFile.Name = "btnCreateTagFile";
            this.btnCreateTagFile.UseVisualStyleBackColor = true;
            this.btnCreateTagFile.Click += new System.EventHandler(this.btnCreateTagFile_Click);
            // 
            // btnEditTagFile
            // 
            resources.ApplyResources(this.btnEditTagFile, "btnEditTagFile");
            this.btnEditTagFile.Name = "btnEditTagFile";
            this.btnEditTagFile.UseVisualStyleBackColor = true;
            this.btnEditTagFile.Click += new System.EventHandler(this.btnEditTagFile_Click);
            // 
            // btnCreateEchTypeFile
            // 
            resources.ApplyResources(this.btnCreateEchTypeFile, "btnCreateEchTypeFile");
            this.btnCreateEchTypeFile.Name = "btnCreateEchTypeFile";
            this.btnCreateEchTypeFile.UseVisualStyleBackColor = true;
            this.btnCreateEchTypeFile.Click += new System.EventHandler(this.btnCreateEchTypeFile_Click);
            // 
            // btnEditEchTypeFile
            // 
            resources.ApplyResources(this.btnEditEchTypeFile, "btnEditEchTypeFile");
            this.btnEditEchTypeFile.Name = "btnEditEchTypeFile";
            this.btnEditEchTypeFile.UseVisualStyleBackColor = true;
            this.btnEditEchTypeFile.Click += new System.EventHandler(this.btnEditEchTypeFile_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblCreateTagFile
            // 
            resources.ApplyResources(this.lblCreateTagFile, "lblCreateTagFile");
            this.lblCreateTagFile.Name = "lblCreateTagFile";
            // 
            // pnlMain
            // 
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Controls.Add(this.lblCnvSrcName);
            this.pnlMain.Controls.Add(this.btnCreateTagFile);
            this.pnlMain.Controls.Add(this.lblCreateTagFile);
            this.pnlMain.Controls.Add(this.btnEditTagFile);
            this.pnlMain.Controls.Add(this.lblEditTagFile);
            this.pnlMain.Controls.Add(this.btnCreateEchTypeFile);
            this.pnlMain.Controls.Add(this.lblCreateEchTypeFile);
            this.pnlMain.Controls.Add(this.btnEditEchTypeFile);
            this.pnlMain.Controls.Add(this.lblEditEchTypeFile);
            this.pnlMain.Controls.Add(this.btnClose);
            this.pnlMain.Name = "pnlMain";
            // 
            // lblEditTagFile
            // 
            resources.ApplyResources(this.lblEditTagFile, "lblEditTagFile");
            this.lblEditTagFile.Name = "lblEditTagFile";
            // 
            // lblCreateEchTypeFile
            // 
            resources.ApplyResources(this.lblCreateEchTypeFile, "lblCreateEchTypeFile");
            this.lblCreateEchTypeFile.Name = "lblCreateEchTypeFile";
            // 
            // lblEditEchTypeFile
            // 
            resources.ApplyResources(this.lblEditEchTypeFile, "lblEditEchTypeFile");
            this.lblEditEchTypeFile.Name = "lblEditEchTypeFile";
            // 
            // TagSettingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TagSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.TagSettingForm_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
