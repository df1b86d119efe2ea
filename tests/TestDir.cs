/*
 * Per-test temporary folder that also redirects configuration. The constructor creates a unique
 * folder, points XDG_CONFIG_HOME at it and XDG_DATA_HOME at a per-run folder, then creates
 * Config.DirPath. File builds paths under the folder and can write text, while Field and Call
 * reach private members by reflection. Parallel test runs are disabled, since these environment
 * variables are shared by the whole process.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EapConverter.Tests
{
    /// <summary>
    /// テスト用の一時フォルダ。設定フォルダもこの下に向ける
    /// </summary>
    public sealed class TestDir : IDisposable
    {
        /// <summary>
        /// ユーザー設定の保存先（最初の保存で決まるため、テスト実行ごとに1つ）
        /// </summary>
        private static readonly string DataHome = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eap-test-settings-" + Guid.NewGuid().ToString("N"));

        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eap-test-" + Guid.NewGuid().ToString("N"));

        public TestDir()
        {
            Directory.CreateDirectory(this.Path);
            // Set before Config.DirPath is used on the next line, so each test gets its own config
            // folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.Path);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            Directory.CreateDirectory(Config.DirPath);
        }

        public string File(string name, string text = null)
        {
            string path = System.IO.Path.Combine(this.Path, name);
            // The parent folder is created even when text is null, so dir.File("ech/x") yields an
            // existing folder for a file that has not been written.
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            if (text != null)
            {
                System.IO.File.WriteAllText(path, text);
            }
            return path;
        }

        /// <summary>
        /// 画面の private フィールド
        /// </summary>
        public static T Field<T>(object obj, string name)
        {
            // GetField returns null for an unknown name, which then throws NullReferenceException.
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        /// <summary>
        /// 画面の private メソッド（イベントハンドラ）呼出し
        /// </summary>
        public static object Call(object obj, string name, params object[] args)
        {
            // An exception thrown inside the handler surfaces wrapped in
            // TargetInvocationException.
            return obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
        }

        public void Dispose()
        {
            // Deletes recursively, including every file the test wrote.
            Directory.Delete(this.Path, true);
        }
    }
}
