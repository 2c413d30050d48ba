using System;
using System.Runtime.InteropServices;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// The OLE property frame that shows a filter's property pages (Windows only).
	/// </summary>
	public static class PropertyFrame
	{
		[DllImport("oleaut32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
		public static extern int OleCreatePropertyFrame(IntPtr hwndOwner, int x, int y,
			[MarshalAs(UnmanagedType.LPWStr)] string lpszCaption, int cObjects,
			[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.IUnknown)] object[] ppUnk,
			int cPages, IntPtr lpPageClsID, int lcid, int dwReserved, IntPtr lpvReserved);
	}
}
