/*
 * Checks the language dialog. Choosing English with OK sets Config.Language to "en", switches the
 * thread's UI culture and the resource strings, and choosing it again returns Cancel. Choosing
 * Japanese restores the empty language value and the Japanese strings. Choose ticks a radio button
 * by its field name, invokes btnOK_Click and returns the form's DialogResult.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using EapConverter.UI;
using Xunit;
using static EapConverter.Tests.TestDir;

namespace EapConverter.Tests
{
    public class LanguageTests
    {
        /// <summary>
        /// 言語選択画面の OK で英語に切り替え（同じ言語は変更なし）、日本語に戻す
        /// </summary>
        [Fact]
        public void SwitchToEnglishAndBack()
        {
            // The original UI culture is kept so the finally block can restore it for later tests.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            using (new TestDir())
            {
                try
                {
                    // Starts from the empty value, which the test treats as Japanese.
                    Config.Language = "";
                    Assert.Equal(DialogResult.OK, Choose("rdoEnglish"));
                    Assert.Equal("en", Config.Language);
                    Assert.Equal("en", Thread.CurrentThread.CurrentUICulture.Name);
                    Assert.Equal("Failed to read the tag file.", Resource.MenuForm.Err_ReadTagFile);
                    using (VersionForm frm = new VersionForm())
                    {
                        // The version label is "Version " plus the assembly version.
                        Assert.Equal("Version " + typeof(VersionForm).Assembly.GetName().Version, Field<Label>(frm, "lblVersion").Text);
                    }

                    // Picking the language already in use yields Cancel.
                    Assert.Equal(DialogResult.Cancel, Choose("rdoEnglish"));
                    Assert.Equal(DialogResult.OK, Choose("rdoJapanese"));
                    Assert.Equal("", Config.Language);
                    Assert.Equal("タグファイルの読込みに失敗しました。", Resource.MenuForm.Err_ReadTagFile);
                }
                finally
                {
                    // Runs even if an assertion fails, so later tests start in Japanese.
                    Config.Language = "";
                    Thread.CurrentThread.CurrentUICulture = culture;
                }
            }
        }

        private static DialogResult Choose(string radio)
        {
            using (LanguageForm frm = new LanguageForm())
            {
                Field<RadioButton>(frm, radio).Checked = true;
                Call(frm, "btnOK_Click", null, EventArgs.Empty);
                return frm.DialogResult;
            }
        }
    }
}
