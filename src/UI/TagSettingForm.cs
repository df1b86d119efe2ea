/*
 * Dialog that, for one conversion source, builds a TAG file and a variable type definition file
 * from a CSV the user picks, and opens Explorer on either file. Both create handlers first reload
 * CnvSrc.TagList from the TAG file through ReadTagFile, so decisions rest on what is on disk. The
 * TAG handler uses that list to decide whether to ask before overwriting. The type-file handler
 * refuses when the list is empty and otherwise passes it to the converter. Load and both path
 * properties read CnvSrc, so it must not be null, and errors from reading, converting or creating
 * folders are shown as messages that end the handler.
 */
using System;
using System.IO;
using System.Windows.Forms;

using EapConverter.Data;
using EapConverter.Resource;
using EapConverter.Util;

using ResTagSettingForm = EapConverter.Resource.TagSettingForm;

namespace EapConverter.UI
{
    public partial class TagSettingForm : Form
    {
        // ************************************************************************************************
        #region フィールド

        /// <summary>変換元データ</summary>
        public CnvSrcData CnvSrc { get; set; }

        /// <summary>TAGファイルのパス</summary>
        public string TagFilePath => Config.TagFile.FilePath(CnvSrc.Name);

        /// <summary>変数型定義ファイルのパス</summary>
        public string EchTypeFilePath => Path.Combine(CnvSrc.DstDirPath, Config.EchDataTypeFile.DirName, Config.EchDataTypeFile.FileName);

        #endregion

        // ************************************************************************************************
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cnvSrc">変換元データ</param>
        public TagSettingForm(CnvSrcData cnvSrc)
        {
            // Load fires only when the form is shown, so setting CnvSrc after InitializeComponent
            // still comes before TagSettingForm_Load reads it.
            this.InitializeComponent();

            this.CnvSrc = cnvSrc;
        }

        #endregion

        // ************************************************************************************************
        #region イベントハンドラ

        /// <summary>
        /// フォーム読み込み
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void TagSettingForm_Load(object sender, EventArgs e)
        {
            // The label has UseMnemonic off, so an ampersand in the name is shown as written
            // rather than as an access key.
            this.lblCnvSrcName.Text = this.CnvSrc.Name;
        }

        /// <summary>
        /// TAGファイル新規作成ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnCreateTagFile_Click(object sender, EventArgs e)
        {
            // 現在のTAGファイル読込
            if (!this.ReadTagFile())
            {
                // ReadTagFile has already shown the error, so the handler only stops here.
                return;
            }

            // 変換対象TAGが存在する場合は上書き確認
            if (this.CnvSrc.TagList.Count > 0)
            {
                // The default button is No, so pressing Enter keeps the existing TAG file, and any
                // answer other than Yes aborts.
                if (AppMessage.Show(ResTagSettingForm.Msg_ConfirmOverwriteTagFile, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            }

            // 元ファイル選択
            string srcFilePath = this.SelectSrcFile();
            // Cancelling the dialog leaves srcFilePath empty, so an empty result means the user
            // backed out and nothing is written.
            if (string.IsNullOrEmpty(srcFilePath))
            {
                return;
            }

            // TAGファイル作成
            try
            {
                var conv = new GdeFileConverter();
                // The result goes to TagFilePath, which is derived from CnvSrc.Name; the TagList
                // just read is used only for the overwrite check, not passed to the converter.
                conv.ConvertToTagFile(srcFilePath, this.TagFilePath);
            }
            catch (Exception ex)
            {
                // Any exception from conversion is reported, and the success message is skipped.
                AppMessage.ShowError(ResTagSettingForm.Err_CreateTagFile, ex);
                return;
            }

            AppMessage.Show(ResTagSettingForm.Msg_TagFileCreated);
        }

        /// <summary>
        /// TAGファイル編集ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnEditTagFile_Click(object sender, EventArgs e)
        {
            // TAGファイルのパスを開く
            ProcessUtil.ShowExplorer_SelectFile(this.TagFilePath);
        }

        /// <summary>
        /// 変数型定義ファイル新規作成ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnCreateEchTypeFile_Click(object sender, EventArgs e)
        {
            // 現在のTAGファイル読込
            if (!this.ReadTagFile())
            {
                return;
            }

            // TAGファイルが空白の場合
            if (this.CnvSrc.TagList.Count == 0)
            {
                // With no tags there is nothing to type, so the user is warned before being asked
                // for a CSV.
                AppMessage.ShowWarning(ResTagSettingForm.Msg_NoTags);
                return;
            }

            // 元ファイル選択
            string srcFilePath = this.SelectSrcFile();
            if (string.IsNullOrEmpty(srcFilePath))
            {
                return;
            }

            // 変数型定義ファイル出力先フォルダの作成
            string outDir = Path.GetDirectoryName(this.EchTypeFilePath);
            // The folder is DstDirPath joined with EchDataTypeFile.DirName and is created only
            // when absent, since the converter writes the file into it.
            if (!Directory.Exists(outDir))
            {
                try
                {
                    Directory.CreateDirectory(outDir);
                }
                catch (Exception ex)
                {
                    AppMessage.ShowError(ResTagSettingForm.Err_CreateEchTypeFileDir, ex);
                    return;
                }
            }

            // 変数型定義ファイル
            try
            {
                var conv = new GdeFileConverter();
                // The TagList passed here is the one just reloaded from disk, so tags edited
                // outside the app are used.
                conv.ConvertToEchTypeFile(srcFilePath, this.EchTypeFilePath, this.CnvSrc.TagList);
            }
            catch (Exception ex)
            {
                AppMessage.ShowError(ResTagSettingForm.Err_CreateEchTypeFile, ex);
                return;
            }

            AppMessage.Show(ResTagSettingForm.Msg_EchTypeFileCreated);
        }

        /// <summary>
        /// 変数型定義ファイル編集ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnEditEchTypeFile_Click(object sender, EventArgs e)
        {
            // Explorer is opened only when the type file exists; otherwise the user gets a
            // warning.
            if (!File.Exists(this.EchTypeFilePath))
            {
                AppMessage.ShowWarning(ResTagSettingForm.Msg_EchTypeFileNotExist);
                return;
            }

            ProcessUtil.ShowExplorer_SelectFile(this.EchTypeFilePath);
        }

        /// <summary>
        /// 閉じるボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        // ************************************************************************************************
        #region プライベートメソッド

        /// <summary>
        /// TAGファイルを読み込む
        /// </summary>
        private bool ReadTagFile()
        {
            try
            {
                var tagFile = new TagFile();
                // This replaces TagList on the same CnvSrc object the constructor received, so
                // whoever holds that object also sees the reloaded list.
                this.CnvSrc.TagList = tagFile.Read(this.TagFilePath);
                return true;
            }
            catch (Exception ex)
            {
                // Returning false makes the calling handler stop without further prompts.
                AppMessage.ShowError(ResTagSettingForm.Err_ReadTagFile, ex);
                return false;
            }
        }

        /// <summary>
        /// 元ファイル(GDE CSV)を選択する
        /// </summary>
        /// <returns>元ファイルパス</returns>
        private string SelectSrcFile()
        {
            // The path stays empty when the dialog is cancelled, which callers take as a cancel.
            string filePath = string.Empty;
            using (var dlg = new OpenFileDialog())
            {
                // The dialog opens in the source folder of this conversion source.
                dlg.InitialDirectory = this.CnvSrc.SrcDirPath;
                // Only .csv files are listed.
                dlg.Filter = "CSV(*.csv)|*.csv";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    filePath = dlg.FileName;
                }
            }

            return filePath;
        }

        #endregion
    }
}
