/*
 * Shows the shell folder picker through COM interop and returns the chosen file-system path.
 * ShowDialog creates the FileOpenDialog coclass and sets folder-only options. It starts the dialog
 * at Path when that path can be parsed into a shell item, and on OK reads the result item's path
 * back into Path. The dialog object is released in finally whether Show succeeds, is cancelled or
 * throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EapConverter.UI
{
    /// <summary>
    /// モダンなフォルダ選択ダイアログ（Vista 以降の IFileDialog を COM で使う）
    /// COM の無い環境では例外となり、FolderSelection が従来のダイアログに切り替える
    /// </summary>
    public class SelectFolderModernDialog
    {
        /// <summary>
        /// FOS_PICKFOLDERS makes the dialog pick folders, FOS_FORCEFILESYSTEM limits it to
        /// file-system items, and SIGDN_FILESYSPATH asks GetDisplayName for a plain file-system
        /// path.
        /// </summary>
        private const uint FOS_PICKFOLDERS = 0x20;
        private const uint FOS_FORCEFILESYSTEM = 0x40;
        private const uint SIGDN_FILESYSPATH = 0x80058000;

        /// <summary>
        /// フォルダパス（初期フォルダ・選択結果）
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// ダイアログ表示
        /// </summary>
        /// <param name="owner">オーナー</param>
        /// <returns>OK: 選択された、Cancel: 選択されなかった</returns>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            var dialog = (IFileDialog)new FileOpenDialog();
            try
            {
                dialog.SetOptions(FOS_PICKFOLDERS | FOS_FORCEFILESYSTEM);

                // SHCreateItemFromParsingName returns an HRESULT, and only 0 sets the start
                // folder. A missing or unparsable Path therefore opens the dialog at its default
                // location.
                if (!string.IsNullOrEmpty(this.Path)
                    && SHCreateItemFromParsingName(this.Path, IntPtr.Zero, typeof(IShellItem).GUID, out IShellItem folder) == 0)
                {
                    dialog.SetFolder(folder);
                }

                // Show returns a nonzero HRESULT when the user cancels as well as on failure. Both
                // become Cancel, and Path keeps its old value.
                if (dialog.Show(owner == null ? IntPtr.Zero : owner.Handle) != 0)
                {
                    return DialogResult.Cancel;
                }

                dialog.GetResult(out IShellItem item);
                item.GetDisplayName(SIGDN_FILESYSPATH, out string path);
                this.Path = path;
                return DialogResult.OK;
            }
            finally
            {
                Marshal.ReleaseComObject(dialog);
            }
        }

        #region COM

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = true)]
        private static extern int SHCreateItemFromParsingName(string path, IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IShellItem item);

        /// <summary>
        /// An empty class whose ComImport GUID identifies the coclass: new creates the COM object,
        /// and the cast above asks it for IFileDialog.
        /// </summary>
        [ComImport, Guid("DC1C5A9C-E88A-4dde-A5A1-60F82A20AEF7")]
        private class FileOpenDialog
        {
        }

        /// <summary>IFileDialog（GetResult までの vtable 順）</summary>
        [ComImport, Guid("42f85136-db7e-439c-85f1-e4075d135fc8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IFileDialog
        {
            /// <summary>
            /// The declaration order must match the native vtable, with Show first. Inserting,
            /// removing or reordering a line shifts every later call onto the wrong method.
            /// PreserveSig keeps Show's HRESULT as a return value, so a cancel does not throw.
            /// </summary>
            [PreserveSig] int Show(IntPtr hwndOwner);
            void SetFileTypes(uint cFileTypes, IntPtr rgFilterSpec);
            void SetFileTypeIndex(uint iFileType);
            void GetFileTypeIndex(out uint piFileType);
            void Advise(IntPtr pfde, out uint pdwCookie);
            void Unadvise(uint dwCookie);
            void SetOptions(uint fos);
            void GetOptions(out uint pfos);
            void SetDefaultFolder(IShellItem psi);
            void SetFolder(IShellItem psi);
            void GetFolder(out IShellItem ppsi);
            void GetCurrentSelection(out IShellItem ppsi);
            void SetFileName([MarshalAs(UnmanagedType.LPWStr)] string pszName);
            void GetFileName([MarshalAs(UnmanagedType.LPWStr)] out string pszName);
            void SetTitle([MarshalAs(UnmanagedType.LPWStr)] string pszTitle);
            void SetOkButtonLabel([MarshalAs(UnmanagedType.LPWStr)] string pszText);
            void SetFileNameLabel([MarshalAs(UnmanagedType.LPWStr)] string pszLabel);
            void GetResult(out IShellItem ppsi);
        }

        /// <summary>IShellItem（GetDisplayName までの vtable 順）</summary>
        [ComImport, Guid("43826D1E-E718-42EE-BC55-A1E261C37BFE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItem
        {
            /// <summary>
            /// These two are declared only to keep GetDisplayName in its third slot.
            /// </summary>
            void BindToHandler(IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid bhid, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
            void GetParent(out IShellItem ppsi);
            void GetDisplayName(uint sigdnName, [MarshalAs(UnmanagedType.LPWStr)] out string ppszName);
        }

        #endregion
    }
}
