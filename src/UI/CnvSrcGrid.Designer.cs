namespace EapConverter.UI
{
	partial class CnvSrcGrid
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナーで生成されたコード

		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CnvSrcGrid));
			this.grdSrc = new System.Windows.Forms.DataGridView();
			this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colSrcDirPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDstDirPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colTags = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.grdSrc)).BeginInit();
			this.SuspendLayout();
			// 
			// grdSrc
			// 
			this.grdSrc.AllowUserToAddRows = false;
			this.grdSrc.AllowUserToDeleteRows = false;
			this.grdSrc.AllowUserToResizeRows = false;
			this.grdSrc.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.grdSrc.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.grdSrc.BackgroundColor = System.Drawing.Color.FromArgb(238, 238, 238);
			this.grdSrc.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grdSrc.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(117, 117, 117);
			dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(117, 117, 117);
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.grdSrc.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.grdSrc.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdSrc.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colName,
			this.colSrcDirPath,
			this.colDstDirPath,
			this.colTags});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightBlue;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.grdSrc.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.grdSrc, "grdSrc");
			this.grdSrc.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.grdSrc.EnableHeadersVisualStyles = false;
			this.grdSrc.MultiSelect = false;
			this.grdSrc.Name = "grdSrc";
			this.grdSrc.RowHeadersVisible = false;
			this.grdSrc.RowTemplate.Height = 21;
			this.grdSrc.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdSrc.StandardTab = true;
			this.grdSrc.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdSrc_CellDoubleClick);
			this.grdSrc.SelectionChanged += new System.EventHandler(this.grdSrc_SelectionChanged);
			// 
			// colName
			// 
			this.colName.FillWeight = 30F;
			resources.ApplyResources(this.colName, "colName");
			this.colName.Name = "colName";
			this.colName.ReadOnly = true;
			this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// colSrcDirPath
			// 
			this.colSrcDirPath.FillWeight = 30F;
			resources.ApplyResources(this.colSrcDirPath, "colSrcDirPath");
			this.colSrcDirPath.Name = "colSrcDirPath";
			this.colSrcDirPath.ReadOnly = true;
			this.colSrcDirPath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// colDstDirPath
			// 
			this.colDstDirPath.FillWeight = 30F;
			resources.ApplyResources(this.colDstDirPath, "colDstDirPath");
			this.colDstDirPath.Name = "colDstDirPath";
			this.colDstDirPath.ReadOnly = true;
			this.colDstDirPath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// colTags
			// 
			this.colTags.FillWeight = 10F;
			resources.ApplyResources(this.colTags, "colTags");
			this.colTags.Name = "colTags";
			this.colTags.ReadOnly = true;
			this.colTags.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// CnvSrcGrid
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.grdSrc);
			this.Name = "CnvSrcGrid";
			((System.ComponentModel.ISupportInitialize)(this.grdSrc)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.DataGridView grdSrc;
		private System.Windows.Forms.DataGridViewTextBoxColumn colName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSrcDirPath;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDstDirPath;
		private System.Windows.Forms.DataGridViewTextBoxColumn colTags;
	}
}
