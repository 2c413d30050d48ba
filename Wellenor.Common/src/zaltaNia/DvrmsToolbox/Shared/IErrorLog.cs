using System.Runtime.InteropServices;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// OLE IErrorLog: receives the errors of a property bag load.
	/// </summary>
	[ComImport]
	[Guid("3127CA40-446E-11CE-8135-00AA004BB851")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IErrorLog
	{
		[PreserveSig]
		int AddError([In, MarshalAs(UnmanagedType.LPWStr)] string pszPropName, [In] EXCEPINFO pExcepInfo);
	}
}
