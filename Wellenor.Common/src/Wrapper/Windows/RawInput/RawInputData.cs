using System;
using System.Runtime.InteropServices;

namespace Wrapper.Windows.RawInput
{
    /// <summary>
    /// Base of the raw input data classes.
    /// </summary>
    public abstract class RawInputData
    {
    }

    /// <summary>
    /// user32 raw input calls (Windows only).
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// Size of RAWINPUTHEADER: two DWORDs and two handles.
        /// </summary>
        public static readonly UInt32 SIZEOF_RAWINPUTHEADER = (UInt32)(8 + 2 * IntPtr.Size);

        [DllImport("User32.dll", SetLastError = true)]
        public static extern UInt32 GetRawInputData(IntPtr hRawInput, UInt32 uiCommand, IntPtr pData, ref UInt32 pcbSize, UInt32 cbSizeHeader);
    }
}
