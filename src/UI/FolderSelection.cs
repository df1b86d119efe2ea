/*
 * Asks the user to pick a folder and returns its path, or an empty string if the dialog is
 * cancelled. The modern dialog is tried first; if it throws an exception of any kind, the classic
 * FolderBrowserDialog is shown instead. Only the classic dialog uses the showNewFolderButton flag.
 */
using System.Windows.Forms;

namespace EapConverter.UI
{
	public class FolderSelection
	{
		/// <summary>
		/// フォルダ選択ダイアログ
		/// [新しいフォルダーの作成]ボタン非表示の省略が可能
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="defaultDirPath"></param>
		/// <returns></returns>
		public static string SelectDir(IWin32Window owner, string defaultDirPath)
		{
			// This overload hides the new-folder button when the classic dialog is used.
			return SelectDir(owner, defaultDirPath, false);
		}


		public static string SelectDir(IWin32Window owner, string defaultDirPath, bool showNewFolderButton)
		{
			try
			{
				return SelectDir_Modern(owner, defaultDirPath);
			}
			catch
			{
				// Any exception from the modern dialog sends the call to the classic dialog, with
				// the same owner and starting path.
				return SelectDir_Classic(owner, defaultDirPath, showNewFolderButton);
			}
		}


		/// <summary>
		/// モダンなフォルダ選択ダイアログ
		/// </summary>
		/// <returns>選択されたフォルダ。選択されなかった場合は空文字列</returns>
		private static string SelectDir_Modern(IWin32Window owner, string defaultDirPath)
		{
			string selectDirPath = string.Empty;

			SelectFolderModernDialog selectFolderModernDialog1 = new SelectFolderModernDialog();
			// The starting folder is set before the dialog is shown; after OK, Path holds the
			// folder the user picked.
			selectFolderModernDialog1.Path = defaultDirPath;
			if (selectFolderModernDialog1.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
			{
				selectDirPath = selectFolderModernDialog1.Path;
			}

			return selectDirPath;
		}

		/// <summary>
		/// 従来のフォルダ選択ダイアログ
		/// </summary>
		/// <returns>選択されたフォルダ。選択されなかった場合は空文字列</returns>
		private static string SelectDir_Classic(IWin32Window owner, string defaultDirPath, bool showNewFolderButton)
		{
			string selectDirPath = string.Empty;

			// The using block disposes of the classic dialog once its result has been read.
			using (System.Windows.Forms.FolderBrowserDialog folderbrowserdialog1 = new System.Windows.Forms.FolderBrowserDialog())
			{
				folderbrowserdialog1.SelectedPath = defaultDirPath;
				folderbrowserdialog1.ShowNewFolderButton = showNewFolderButton;
				if (folderbrowserdialog1.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
				{
					selectDirPath = folderbrowserdialog1.SelectedPath;
				}
			}

			return selectDirPath;
		}
	}
}
