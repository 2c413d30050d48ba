using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DirectShowLib;
using DirectShowLib.Utils;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// Makes DirectShow filters, also ones that are not registered: such a filter is made from the
	/// DLL that the KnownFilters settings name for its class id. The DLLs it loads stay loaded
	/// until Dispose.
	/// </summary>
	public class URCOMLoader : IDisposable
	{
		private static readonly Guid IID_IBaseFilter = new Guid("56A86895-0AD4-11CE-B03A-0020AF0BA770");
		private static readonly Guid IID_IClassFactory = new Guid("00000001-0000-0000-C000-000000000046");

		private readonly List<IntPtr> _libraries = new List<IntPtr>();
		private Dictionary<Guid, KnownFilter> _knownFilters;
		private bool _disposed;

		/// <summary>
		/// The filter of that class, added to the graph when one is given (under its known name, if
		/// any); null when it cannot be made or added.
		/// </summary>
		public IBaseFilter LoadFilter(Guid clsid, IGraphBuilder graphOrNull)
		{
			try
			{
				KnownFilter known;
				KnownFilters.TryGetValue(clsid, out known);

				string name = known != null ? known.FilterName : null;
				if (FilterGraphTools.IsThisComObjectInstalled(clsid) || known == null)
				{
					return graphOrNull != null
						? FilterGraphTools.AddFilterFromClsid(graphOrNull, clsid, name)
						: FilterGraphTools.CreateComObjectFromClsid(clsid) as IBaseFilter;
				}

				IBaseFilter filter = LoadFromDll(known.FilterPath, clsid);
				if (filter != null && graphOrNull != null)
				{
					int hr = graphOrNull.AddFilter(filter, name);
					if (hr < 0)
					{
						return null;
					}
				}
				return filter;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private Dictionary<Guid, KnownFilter> KnownFilters
		{
			get
			{
				if (_knownFilters == null)
				{
					_knownFilters = new KnownFilterSettings().GetFilterList();
				}
				return _knownFilters;
			}
		}

		/// <summary>
		/// Asks the DLL's class factory for the filter, as COM would for a registered class.
		/// </summary>
		private IBaseFilter LoadFromDll(string dllPath, Guid clsid)
		{
			IntPtr library = LoadLibrary(dllPath);
			if (library == IntPtr.Zero)
			{
				return null;
			}
			_libraries.Add(library);

			IntPtr entry = GetProcAddress(library, "DllGetClassObject");
			if (entry == IntPtr.Zero)
			{
				return null;
			}
			DllGetClassObjectDelegate getClassObject = (DllGetClassObjectDelegate)Marshal.GetDelegateForFunctionPointer(entry, typeof(DllGetClassObjectDelegate));

			Guid factoryId = IID_IClassFactory;
			object factoryObject;
			if (getClassObject(ref clsid, ref factoryId, out factoryObject) < 0 || factoryObject == null)
			{
				return null;
			}
			IClassFactory factory = (IClassFactory)factoryObject;
			try
			{
				Guid filterId = IID_IBaseFilter;
				object filter;
				factory.CreateInstance(null, ref filterId, out filter);
				return filter as IBaseFilter;
			}
			finally
			{
				Marshal.ReleaseComObject(factory);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				foreach (IntPtr library in _libraries)
				{
					FreeLibrary(library);
				}
				_libraries.Clear();
				_disposed = true;
			}
		}

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		private delegate int DllGetClassObjectDelegate(ref Guid clsid, ref Guid iid, [MarshalAs(UnmanagedType.IUnknown)] out object ppv);

		[ComImport]
		[Guid("00000001-0000-0000-C000-000000000046")]
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		private interface IClassFactory
		{
			void CreateInstance([MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter, ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvObject);
			void LockServer(bool fLock);
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr LoadLibrary(string lpFileName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool FreeLibrary(IntPtr hModule);
	}
}
