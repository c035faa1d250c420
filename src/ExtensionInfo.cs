/*
 * Asks the Windows shell for the small icon of files with the given extension, copies it into the
 * Bitmap held by Image and frees the native icon. Any exception in the lookup is swallowed and
 * leaves Image null, so callers must check it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MSRecover
{
    /// <summary>
    /// The system's small icon for a file extension, from the Windows shell. Without a shell, as
    /// under Mono, Image stays null.
    /// </summary>
    public class ExtensionInfo
    {
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_SMALLICON = 0x1;
        /// <summary>
        /// With this flag the shell never opens a file and goes by name and attributes alone, so a
        /// bare extension such as ".txt" serves as pszPath.
        /// </summary>
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public ExtensionInfo(string extension)
        {
            try
            {
                SHFILEINFO info = new SHFILEINFO();
                SHGetFileInfo(extension, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), SHGFI_ICON | SHGFI_SMALLICON | SHGFI_USEFILEATTRIBUTES);
                if (info.hIcon != IntPtr.Zero)
                {
                    // ToBitmap makes its own copy, and Icon.FromHandle does not take ownership of
                    // the handle, so the native icon is freed here once it has been copied.
                    Image = Icon.FromHandle(info.hIcon).ToBitmap();
                    DestroyIcon(info.hIcon);
                }
            }
            catch (Exception ex)
            {
            }
        }

        public Image Image { get; private set; }
    }
}
