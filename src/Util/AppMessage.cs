/*
 * Wraps MessageBox so every message uses the product name as its caption. All overloads end in the
 * four-argument Show. The warning and error helpers fix the OK button and the icon and drop the
 * result. The exception overloads show only exception.Message.
 */
using System;
using System.Windows.Forms;

namespace EapConverter.Util
{
    /// <summary>
    /// メッセージ表示（キャプションは製品名）
    /// </summary>
    public static class AppMessage
    {
        /// <summary>
        /// 情報メッセージ
        /// </summary>
        public static DialogResult Show(string text)
        {
            return Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// メッセージ
        /// </summary>
        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The returned DialogResult tells callers that pass other buttons which one was
            // pressed.
            return MessageBox.Show(text, Resource.Application.ProductName, buttons, icon, defaultButton);
        }

        /// <summary>
        /// 警告メッセージ
        /// </summary>
        public static void ShowWarning(string text)
        {
            Show(text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public static void ShowError(string text)
        {
            Show(text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// エラーメッセージ（例外）
        /// </summary>
        public static void ShowError(Exception exception)
        {
            ShowError(exception.Message);
        }

        /// <summary>
        /// エラーメッセージ（本文と例外）
        /// </summary>
        public static void ShowError(string text, Exception exception)
        {
            // The text and the exception message are joined by a newline, so 'Save failed' with
            // 'Access denied' shows two lines.
            ShowError($"{text}\n{exception.Message}");
        }
    }
}
