/*
 * Opens Windows Explorer with the given file selected, quoting the path so a path containing
 * spaces stays a single argument.
 */
using System.Diagnostics;

namespace EapConverter.Util
{
    /// <summary>
    /// プロセス起動
    /// </summary>
    public static class ProcessUtil
    {
        /// <summary>
        /// エクスプローラーでファイルを選択して表示する
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        public static void ShowExplorer_SelectFile(string filePath)
        {
            Process.Start("explorer.exe", $"/select,\"{filePath}\"");
        }
    }
}
