/*
 * Shows the Windows open-file dialog through comdlg32's GetOpenFileNameW, then reads the chosen
 * file and returns its bytes only when they start like a PNG or JPEG. OpenFileName mirrors the
 * native structure in sequential Unicode layout. PickAndPrepare fills it, lends it an unmanaged
 * buffer for the path, and frees that buffer in finally on every return path. A non-Windows
 * platform, a missing DLL or entry point, an unreadable file and a non-image each yield null with
 * a message.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TypingPro
{
    // Windows 打开文件对话框：选一张 PNG / JPEG 头像图片，读出它的字节
    public static class WinImagePicker
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class OpenFileName
        {
            /// <summary>
            /// The API requires the structure's own size here.
            /// </summary>
            public int lStructSize = Marshal.SizeOf(typeof(OpenFileName));
            public IntPtr hwndOwner;
            public IntPtr hInstance;
            public string lpstrFilter;
            public string lpstrCustomFilter;
            public int nMaxCustFilter;
            public int nFilterIndex;
            public IntPtr lpstrFile;
            /// <summary>
            /// This is counted in characters; the buffer is allocated at two bytes each for UTF-16.
            /// </summary>
            public int nMaxFile = 1024;
            public string lpstrFileTitle;
            public int nMaxFileTitle;
            public string lpstrInitialDir;
            public string lpstrTitle;
            public int Flags;
            public short nFileOffset;
            public short nFileExtension;
            public string lpstrDefExt;
            public IntPtr lCustData;
            public IntPtr lpfnHook;
            public string lpTemplateName;
            public IntPtr pvReserved;
            public int dwReserved;
            public int FlagsEx;
        }

        const int OFN_FILEMUSTEXIST = 0x00001000;
        const int OFN_PATHMUSTEXIST = 0x00000800;
        const int OFN_NOCHANGEDIR = 0x00000008;

        [DllImport("comdlg32.dll", CharSet = CharSet.Unicode)]
        static extern bool GetOpenFileNameW([In, Out] OpenFileName ofn);

        // 取消 -> null 且 err 为 null；读不了或不是图片 -> null 且 err 为提示
        public static byte[] PickAndPrepare(out string err)
        {
            err = null;
            if (!OperatingSystem.IsWindows())
            {
                err = "无法打开选择图片的窗口（仅支持 Windows）";
                return null;
            }

            var ofn = new OpenFileName();
            // The filter pairs a display name with a pattern list, each NUL-terminated, and an
            // extra NUL ends the list.
            ofn.lpstrFilter = "图片 (*.png;*.jpg;*.jpeg)\0*.png;*.jpg;*.jpeg\0\0";
            ofn.lpstrTitle = "选择头像图片";
            ofn.Flags = OFN_FILEMUSTEXIST | OFN_PATHMUSTEXIST | OFN_NOCHANGEDIR;
            ofn.lpstrFile = Marshal.AllocHGlobal(ofn.nMaxFile * 2);
            // This is an empty NUL-terminated string, so the dialog opens with no file name filled
            // in.
            Marshal.WriteInt16(ofn.lpstrFile, 0);
            try
            {
                bool picked;
                try
                {
                    // Only a missing DLL or entry point becomes a message. Other exceptions
                    // propagate after finally frees the buffer.
                    picked = GetOpenFileNameW(ofn);
                }
                catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
                {
                    err = "无法打开选择图片的窗口: " + e.Message;
                    return null;
                }
                // A false result, as on cancel, returns null with err still null.
                if (!picked)
                {
                    return null;
                }

                // This reads the UTF-16 text up to the first NUL, which is the selected path.
                string path = Marshal.PtrToStringUni(ofn.lpstrFile);
                byte[] bytes;
                try
                {
                    bytes = File.ReadAllBytes(path);
                }
                catch (Exception e)
                {
                    err = "读取图片失败: " + e.Message;
                    return null;
                }
                if (!IsPng(bytes) && !IsJpeg(bytes))
                {
                    err = "请选择 PNG 或 JPEG 格式的图片";
                    return null;
                }
                return bytes;
            }
            finally
            {
                Marshal.FreeHGlobal(ofn.lpstrFile);
            }
        }

        static bool IsPng(byte[] b)
        {
            // These check only the leading signature bytes; the rest of the file is not decoded.
            return b.Length > 8 && b[0] == 0x89 && b[1] == 0x50 && b[2] == 0x4E && b[3] == 0x47;
        }

        static bool IsJpeg(byte[] b)
        {
            return b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8 && b[2] == 0xFF;
        }
    }
}
