/*
 * Starts the application. It first applies the saved display language, then makes sure the
 * settings folder and the conversion-source file exist. It then runs the menu form in a loop,
 * creating a fresh MenuForm whenever the closed one sets Reload.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using EapConverter.Data;
using EapConverter.UI;

namespace EapConverter
{
    /// <summary>
    /// エントリポイント
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // 保存された表示言語を適用
            ApplyLanguage();

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            // 設定ディレクトリと変換設定ファイルを作る
            Directory.CreateDirectory(Config.DirPath);
            // The file is created only when missing, so existing conversion sources are kept. The
            // CreateDirectory call above does nothing if the folder already exists.
            if (!File.Exists(Config.CnvSrcFile.FilePath))
            {
                new CnvSrcFile().Create(Config.CnvSrcFile.FilePath);
            }

            // メニューが再構築のために閉じられた間は作り直す
            bool reload = false;
            // Each pass runs a new message loop on a new MenuForm. The form is told whether this
            // pass is a reload, and the loop ends once a form closes with Reload false.
            do
            {
                using (var frm = new MenuForm(reload))
                {
                    System.Windows.Forms.Application.Run(frm);
                    reload = frm.Reload;
                }
            }
            while (reload);
        }

        /// <summary>
        /// 言語選択画面を表示する
        /// </summary>
        /// <returns>言語が変更された場合 true</returns>
        public static bool ShowLanguageForm()
        {
            using (LanguageForm frm = new LanguageForm())
            {
                // Returns true only when the dialog closes with OK.
                return frm.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// 保存された表示言語を適用する（空は日本語 = ニュートラル リソース。OS の言語によらない）
        /// </summary>
        internal static void ApplyLanguage()
        {
            // A null or empty setting gives ja-JP whatever the OS language is. Any other value
            // must be a valid culture name, or the CultureInfo constructor throws
            // CultureNotFoundException.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(string.IsNullOrEmpty(Config.Language) ? "ja-JP" : Config.Language);
        }
    }
}
