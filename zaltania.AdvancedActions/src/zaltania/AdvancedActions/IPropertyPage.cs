/*
 * Declares COM interop definitions for a property page and the site that hosts it, along with the
 * Win32-style structures their methods pass. Both interfaces derive directly from IUnknown, so
 * each member's position fixes its vtable slot and must match the native order, and the Guid
 * attribute gives each interface its identity for QueryInterface. PreserveSig keeps HRESULTs from
 * being turned into exceptions: members that return uint or int hand the code to the caller, while
 * void members drop it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace zaltania.AdvancedActions
{
    /// <summary>
    /// Sequential layout with four-byte packing keeps the field order and offsets as declared,
    /// which native callers read directly; each struct below uses the same attribute.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct POINT
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct MSG
    {
        public System.IntPtr hwnd;
        public uint message;
        public System.IntPtr wParam;
        public System.IntPtr lParam;
        public uint time;
        public POINT pt;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct SIZE
    {
        public int cx;
        public int cy;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct PROPPAGEINFO
    {
        /// <summary>
        /// The string fields are marshalled as pointers to null-terminated UTF-16 strings, not as
        /// inline text.
        /// </summary>
        public uint cb;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszTitle;
        public SIZE SIZE;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszDocString;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszHelpFile;
        public uint dwHelpContext;
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B196B28C-BAB4-101A-B69C-00AA00341D07")]
    public interface IPropertyPageSite
    {
        #region IPropertyPageSite Members
        [PreserveSig()]
        uint OnStatusChange(uint dwFlags);
        [PreserveSig()]
        uint GetLocaleID(out uint pLocaleID);
        [PreserveSig()]
        uint GetPageContainer([MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);
        /// <summary>
        /// A single struct is passed as a one-element array marshalled as a C array, which gives
        /// native code a pointer to it; RECT and PROPPAGEINFO are passed the same way below.
        /// </summary>
        [PreserveSig()]
        uint TranslateAccelerator([In, MarshalAs(UnmanagedType.LPArray, SizeConst = 1)] MSG[] pMsg);
        #endregion
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B196B28D-BAB4-101A-B69C-00AA00341D07")]
    public interface IPropertyPage
    {
        #region IPropertyPage Members
        [PreserveSig()]
        void SetPageSite([In, MarshalAs(UnmanagedType.Interface)]IPropertyPageSite pPageSite);
        [PreserveSig()]
        void Activate([In]IntPtr hWndParent,
                        [In, MarshalAs(UnmanagedType.LPArray, SizeConst = 1)]RECT[] pRect,
                         [In, MarshalAs(UnmanagedType.Bool)]bool bModal);
        [PreserveSig()]
        void Deactivate();
        [PreserveSig()]
        void GetPageInfo([Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 1)]PROPPAGEINFO[] pPageInfo);
        [PreserveSig()]
        void SetObjects([In]uint cObjects, [In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.IUnknown, SizeParamIndex = 0)] object[] ppunk);
        [PreserveSig()]
        void Show([In]uint nCmdShow);
        [PreserveSig()]
        void Move([In, MarshalAs(UnmanagedType.LPArray, SizeConst = 1)]RECT[] pRect);
        /// <summary>
        /// The raw HRESULT comes back as an int, so S_FALSE and failure codes reach the caller
        /// without an exception.
        /// </summary>
        [PreserveSig()]
        [return: MarshalAs(UnmanagedType.Error)]
        int IsPageDirty();
        [PreserveSig()]
        [return: MarshalAs(UnmanagedType.Error)]
        int Apply();
        [PreserveSig()]
        void Help([In, MarshalAs(UnmanagedType.LPWStr)]string pszHelpDir);
        [PreserveSig()]
        [return: MarshalAs(UnmanagedType.Error)]
        int TranslateAccelerator([In, MarshalAs(UnmanagedType.LPArray, SizeConst = 1)]MSG[] pMsg);
        #endregion
    }

}
