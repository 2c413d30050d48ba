using System.Runtime.InteropServices;
using DirectShowLib;

namespace zaltania.AdvancedActions
{
    /// <summary>
    /// The COM IServiceProvider (servprov.h) that TunerEvent asks the filter graph for. Declared in
    /// this namespace so that, inside it, the name does not clash with System.IServiceProvider.
    /// </summary>
    [ComImport]
    [Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IServiceProvider
    {
        [PreserveSig]
        int QueryService([In, MarshalAs(UnmanagedType.LPStruct)] DsGuid guidService, [In, MarshalAs(UnmanagedType.LPStruct)] DsGuid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvObject);
    }
}
