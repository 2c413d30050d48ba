// Stand-in for DirectShowLib (outside library): its helper classes DsError, DsUtils, DsFindPin,
// DsROTEntry and DirectShowLib.Utils.FilterGraphTools, working on the stand-in graph and filters
// of this assembly (see FilterGraph.cs and Filters.cs for their rules). Every filter class counts
// as installed; CreateComObjectFromClsid makes only the classes a managed stand-in COM server is
// registered for (see there). Pin look-ups make the pin when the filter lacks it.
//
// Graph files: SaveGraphFile writes, and LoadGraphFile reads, the stand-in's own text format
// (first line "STAND-IN FILTER GRAPH 1", then FILTER, PIN and CONNECT lines, tab separated).
// GraphEdit .grf files (OLE structured storage) are not read: LoadGraphFile throws for them.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace DirectShowLib
{
    public static class DsError
    {
        /// <summary>
        /// Throws a COMException carrying hr when hr is a failure (negative); success codes,
        /// S_FALSE included, pass.
        /// </summary>
        public static void ThrowExceptionForHR(int hr)
        {
            if (hr < 0)
            {
                throw new COMException(string.Format(CultureInfo.InvariantCulture,
                    "DirectShow stand-in call failed with HRESULT 0x{0:X8}.", hr), hr);
            }
        }
    }

    public static class DsUtils
    {
        /// <summary>
        /// Frees the format block and the unknown pointer of a media type that an enumerator
        /// handed out. null is allowed.
        /// </summary>
        public static void FreeAMMediaType(AMMediaType mediaType)
        {
            if (mediaType == null)
            {
                return;
            }
            if (mediaType.formatSize != 0 && mediaType.formatPtr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(mediaType.formatPtr);
            }
            mediaType.formatSize = 0;
            mediaType.formatPtr = IntPtr.Zero;
            mediaType.unkPtr = IntPtr.Zero;
        }
    }

    public static class DsFindPin
    {
        private static StandInFilter StandIn(IBaseFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }
            StandInFilter standIn = filter as StandInFilter;
            if (standIn == null)
            {
                throw new ArgumentException("Not a filter of the DirectShow stand-in.", "filter");
            }
            return standIn;
        }

        public static IPin ByDirection(IBaseFilter vSource, PinDirection vDir, int iIndex)
        {
            return StandIn(vSource).PinByDirection(vDir, iIndex);
        }

        public static IPin ByName(IBaseFilter vSource, string vPinName)
        {
            if (vPinName == null)
            {
                return null;
            }
            return StandIn(vSource).PinByName(vPinName);
        }

        public static IPin ByConnectionStatus(IBaseFilter vSource, PinConnectedStatus vStat, int iIndex)
        {
            return StandIn(vSource).PinByStatus(vStat, null, iIndex);
        }

        public static IPin ByConnectionStatus(IBaseFilter vSource, PinConnectedStatus vStat, PinDirection vDir, int iIndex)
        {
            return StandIn(vSource).PinByStatus(vStat, vDir, iIndex);
        }
    }

    /// <summary>
    /// Running Object Table entry. Mono has no ROT: the entry registers nothing.
    /// </summary>
    public class DsROTEntry : IDisposable
    {
        private object _graph;

        public DsROTEntry(IFilterGraph graph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            _graph = graph;
        }

        public void Dispose()
        {
            _graph = null;
        }
    }
}

namespace DirectShowLib.Utils
{
    public static class FilterGraphTools
    {
        private const string GraphFileHeader = "STAND-IN FILTER GRAPH 1";

        private static FilterGraph StandIn(IGraphBuilder graph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graphBuilder");
            }
            FilterGraph standIn = graph as FilterGraph;
            if (standIn == null)
            {
                throw new ArgumentException("Not a graph of the DirectShow stand-in.", "graphBuilder");
            }
            return standIn;
        }

        /// <summary>
        /// Makes the filter of that class and adds it to the graph under the name.
        /// </summary>
        public static IBaseFilter AddFilterFromClsid(IGraphBuilder graphBuilder, Guid clsid, string name)
        {
            StandIn(graphBuilder);
            StandInFilter filter = new StandInFilter(clsid, null);
            DsError.ThrowExceptionForHR(graphBuilder.AddFilter(filter, name));
            return filter;
        }

        /// <summary>
        /// Adds the device of that friendly name. The stand-in knows no class id for it
        /// (GetClassID gives Guid.Empty).
        /// </summary>
        public static IBaseFilter AddFilterByName(IGraphBuilder graphBuilder, Guid deviceCategory, string friendlyName)
        {
            StandIn(graphBuilder);
            StandInFilter filter = new StandInFilter(Guid.Empty, friendlyName);
            DsError.ThrowExceptionForHR(graphBuilder.AddFilter(filter, friendlyName));
            return filter;
        }

        /// <summary>
        /// Adds the device of that moniker path ("@device:sw:{category}\{clsid}" or
        /// "...\name"). The class id is the path's last part when that is a GUID, else
        /// Guid.Empty.
        /// </summary>
        public static IBaseFilter AddFilterByDevicePath(IGraphBuilder graphBuilder, string devicePath, string name)
        {
            StandIn(graphBuilder);
            if (devicePath == null)
            {
                throw new ArgumentNullException("devicePath");
            }
            string tail = devicePath.Substring(devicePath.LastIndexOf('\\') + 1);
            Guid clsid;
            if (!Guid.TryParse(tail, out clsid))
            {
                clsid = Guid.Empty;
            }
            StandInFilter filter = new StandInFilter(clsid, tail);
            DsError.ThrowExceptionForHR(graphBuilder.AddFilter(filter, name));
            return filter;
        }

        /// <summary>
        /// The first pin of that direction offering the major type (and subtype unless
        /// MediaSubType.Null); the stand-in makes one when the filter lacks it.
        /// </summary>
        public static IPin FindPinByMediaType(IBaseFilter filter, PinDirection direction, Guid majorType, Guid subType)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }
            StandInFilter standIn = filter as StandInFilter;
            if (standIn == null)
            {
                return null;
            }
            return standIn.PinByMajorType(direction, majorType, subType);
        }

        public static IBaseFilter GetFilterFromPin(IPin pin)
        {
            if (pin == null)
            {
                throw new ArgumentNullException("pin");
            }
            PinInfo info;
            DsError.ThrowExceptionForHR(pin.QueryPinInfo(out info));
            return info.filter;
        }

        /// <summary>
        /// Connects the named output pin of upFilter to the named input pin of downFilter (pins
        /// are made when missing). With throwOnError false a failed connection is ignored.
        /// </summary>
        public static void ConnectFilters(IGraphBuilder graphBuilder, IBaseFilter upFilter, string sourcePinName,
            IBaseFilter downFilter, string destPinName, bool useIntelligentConnect, bool throwOnError = true)
        {
            StandIn(graphBuilder);
            if (upFilter == null)
            {
                throw new ArgumentNullException("upFilter");
            }
            if (downFilter == null)
            {
                throw new ArgumentNullException("downFilter");
            }
            IPin sourcePin = DsFindPin.ByName(upFilter, sourcePinName);
            IPin destPin = DsFindPin.ByName(downFilter, destPinName);
            if (sourcePin == null || destPin == null)
            {
                if (throwOnError)
                {
                    throw new ArgumentException("Pin name missing.");
                }
                return;
            }
            int hr = useIntelligentConnect
                ? graphBuilder.Connect(sourcePin, destPin)
                : graphBuilder.ConnectDirect(sourcePin, destPin, null);
            if (throwOnError)
            {
                DsError.ThrowExceptionForHR(hr);
            }
        }

        /// <summary>
        /// Makes the COM object of a class outside any graph; null when the class is missing.
        /// Mono has no COM, so a class is there only when a managed stand-in server is registered
        /// for it: HKEY_CLASSES_ROOT\CLSID\{clsid}\InprocServer32 names the server's file (as
        /// regsvr32 leaves it) and the server has a public class carrying that Guid. Any other
        /// class is missing as a COM object (a plain stand-in filter is no COM object: callers
        /// that release what they get with Marshal.ReleaseComObject would throw). Filters made
        /// in graphs and IsThisComObjectInstalled keep the rule that every class is installed.
        /// </summary>
        public static object CreateComObjectFromClsid(Guid clsid)
        {
            string server;
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid.ToString("B") + @"\InprocServer32"))
            {
                server = key == null ? null : key.GetValue(string.Empty) as string;
            }
            if (string.IsNullOrEmpty(server) || !File.Exists(server))
            {
                return null;
            }
            foreach (Type type in Assembly.LoadFrom(server).GetExportedTypes())
            {
                GuidAttribute guid = (GuidAttribute)Attribute.GetCustomAttribute(type, typeof(GuidAttribute));
                if (type.IsClass && !type.IsAbstract && guid != null && new Guid(guid.Value) == clsid)
                {
                    return Activator.CreateInstance(type);
                }
            }
            return null;
        }

        /// <summary>
        /// Every class counts as installed.
        /// </summary>
        public static bool IsThisComObjectInstalled(Guid clsid)
        {
            return true;
        }

        /// <summary>
        /// Every device counts as installed.
        /// </summary>
        public static bool IsThisDeviceInstalled(Guid clsid)
        {
            return true;
        }

        /// <summary>
        /// Sets the output file name on the graph's file sinks: the filters that already have a
        /// sink file name, else the file writers and ASF writers. Throws when there is none.
        /// </summary>
        public static void SetGraphOutputFile(IGraphBuilder graphBuilder, string fileName)
        {
            FilterGraph graph = StandIn(graphBuilder);
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            List<StandInFilter> sinks = graph.Filters.FindAll(f => f.IsSink);
            if (sinks.Count == 0)
            {
                sinks = graph.Filters.FindAll(f => f.Clsid == StandInClsid.FileWriter || f.Clsid == StandInClsid.WMAsfWriter);
            }
            if (sinks.Count == 0)
            {
                throw new InvalidOperationException("The graph holds no file sink to take the output file name.");
            }
            foreach (StandInFilter sink in sinks)
            {
                DsError.ThrowExceptionForHR(((IFileSinkFilter)sink).SetFileName(fileName, null));
            }
        }

        /// <summary>
        /// Writes the graph in the stand-in's text format: filters (class id, name, source and
        /// sink file), their pins, and the connections.
        /// </summary>
        public static void SaveGraphFile(IGraphBuilder graphBuilder, string fileName)
        {
            FilterGraph graph = StandIn(graphBuilder);
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            StringBuilder text = new StringBuilder();
            text.AppendLine(GraphFileHeader);
            List<StandInFilter> filters = graph.Filters;
            for (int i = 0; i < filters.Count; i++)
            {
                StandInFilter filter = filters[i];
                text.AppendLine(string.Join("\t", "FILTER", i.ToString(CultureInfo.InvariantCulture),
                    filter.Clsid.ToString("B"), filter.Name, filter.SourceFile ?? string.Empty, filter.SinkFile ?? string.Empty));
                foreach (StandInPin pin in filter.Pins)
                {
                    text.AppendLine(string.Join("\t", "PIN", i.ToString(CultureInfo.InvariantCulture),
                        pin.Direction.ToString(), pin.MajorType.ToString("B"), pin.Name));
                }
            }
            for (int i = 0; i < filters.Count; i++)
            {
                foreach (StandInPin pin in filters[i].Pins)
                {
                    if (pin.Direction == PinDirection.Output && pin.Peer != null)
                    {
                        int downstream = filters.IndexOf(pin.Peer.Filter);
                        text.AppendLine(string.Join("\t", "CONNECT", i.ToString(CultureInfo.InvariantCulture), pin.Name,
                            downstream.ToString(CultureInfo.InvariantCulture), pin.Peer.Name));
                    }
                }
            }
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Adds the filters and connections of a file written by SaveGraphFile to the graph.
        /// </summary>
        public static void LoadGraphFile(IGraphBuilder graphBuilder, string fileName)
        {
            FilterGraph graph = StandIn(graphBuilder);
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            string[] lines = File.ReadAllLines(fileName, Encoding.UTF8);
            if (lines.Length == 0 || lines[0].Trim() != GraphFileHeader)
            {
                throw new FormatException(string.Format(
                    "{0} is not a graph file of the DirectShow stand-in (it reads only files written by SaveGraphFile).", fileName));
            }
            Dictionary<int, StandInFilter> byIndex = new Dictionary<int, StandInFilter>();
            for (int l = 1; l < lines.Length; l++)
            {
                string[] parts = lines[l].Split('\t');
                if (parts.Length == 0 || parts[0].Length == 0)
                {
                    continue;
                }
                switch (parts[0])
                {
                    case "FILTER":
                        if (parts.Length >= 6)
                        {
                            StandInFilter filter = new StandInFilter(new Guid(parts[2]), null);
                            DsError.ThrowExceptionForHR(graph.AddFilter(filter, parts[3]));
                            if (parts[4].Length > 0)
                            {
                                filter.SourceFile = parts[4];
                            }
                            if (parts[5].Length > 0)
                            {
                                filter.SinkFile = parts[5];
                            }
                            byIndex[int.Parse(parts[1], CultureInfo.InvariantCulture)] = filter;
                            continue;
                        }
                        break;
                    case "PIN":
                        if (parts.Length >= 5)
                        {
                            StandInFilter owner = byIndex[int.Parse(parts[1], CultureInfo.InvariantCulture)];
                            PinDirection direction = (PinDirection)Enum.Parse(typeof(PinDirection), parts[2]);
                            owner.AddPin(parts[4], direction, new Guid(parts[3]));
                            continue;
                        }
                        break;
                    case "CONNECT":
                        if (parts.Length >= 5)
                        {
                            StandInFilter up = byIndex[int.Parse(parts[1], CultureInfo.InvariantCulture)];
                            StandInFilter down = byIndex[int.Parse(parts[3], CultureInfo.InvariantCulture)];
                            DsError.ThrowExceptionForHR(graph.ConnectDirect(up.PinByName(parts[2]), down.PinByName(parts[4]), null));
                            continue;
                        }
                        break;
                }
                throw new FormatException(string.Format("{0}, line {1}: not understood.", fileName, l + 1));
            }
        }
    }
}
