// Stand-in for DirectShowLib (outside library) and the DirectShow filters behind it: one generic
// filter class for every CLSID, its pins, the enumerators, and the filter coclasses the code
// creates with `new` (DTFilter, AviDest, FileWriter). DirectShow itself is not rebuilt.
//
// Rules of the stand-in filter:
// - Every CLSID makes a StandInFilter that knows its class id (GetClassID) and, once added to a
//   graph, its name (QueryFilterInfo). It implements the filter-side interfaces the callers cast
//   to (IFileSourceFilter, IFileSinkFilter, IConfigAsfWriter, IConfigAviMux, IConfigInterleaving,
//   IPersistMediaPropertyBag); they accept what is set, and nothing is encoded.
// - IFileSourceFilter.Load makes the filter a source of that file and gives it output pins by the
//   file's extension: audio files (.mp3 .mp2 .mpa .wma .wav .ac3 .aac .m4a .dts .flac) one audio
//   pin, subtitle files (.srt .sub .ssa .ass .smi) one subtitle pin, any other file a video and an
//   audio pin. The Stream Buffer Source class (.dvr-ms, .wtv) names them "DVR Out - 1",
//   "DVR Out - 2"; other sources "Video", "Audio", "Subtitle".
// - IFileSinkFilter.SetFileName makes the filter a file sink: when the graph runs it writes the
//   bytes of the source files upstream of it to that name.
// - Pins are made on demand when code looks one up by name (FindPin, DsFindPin.ByName; a name
//   containing "out" makes an output pin, any other an input pin; "video"/"audio"/"subtitle" in
//   the name gives the major type), by direction and index, by connection status, or by major
//   type; a file sink is never given an output pin that way. A pin made without a major type
//   offers, while unconnected, the type of its filter's first connected input pin (output pins)
//   or nothing.
// - Pin media types carry the major type, subtype GUID_NULL and a format type (video:
//   FORMAT_MPEG2Video, audio: FORMAT_WaveFormatEx, others FORMAT_None), never a format block:
//   files are not parsed.

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using DirectShowLib.DES;

namespace DirectShowLib
{
    /// <summary>
    /// The generic stand-in filter (see the file's top comment).
    /// </summary>
    public class StandInFilter : IBaseFilter, IFileSourceFilter, IFileSinkFilter, IConfigAsfWriter,
        IConfigAviMux, IConfigInterleaving, IPersistMediaPropertyBag
    {
        internal readonly Guid Clsid;
        internal readonly string DefaultName;
        internal readonly List<StandInPin> Pins = new List<StandInPin>();
        internal string Name;
        internal FilterGraph Graph;
        internal string SourceFile;
        internal string SinkFile;
        internal bool OldIndex;

        internal StandInFilter(Guid clsid, string defaultName)
        {
            Clsid = clsid;
            DefaultName = defaultName ?? clsid.ToString("B").ToUpperInvariant();
        }

        internal bool IsSource
        {
            get { return SourceFile != null; }
        }

        internal bool IsSink
        {
            get { return SinkFile != null; }
        }

        #region Pins

        internal StandInPin AddPin(string name, PinDirection direction, Guid majorType)
        {
            StandInPin pin = new StandInPin(this, UniquePinName(name), direction, majorType);
            Pins.Add(pin);
            return pin;
        }

        private string UniquePinName(string name)
        {
            if (FindPinNamed(name) == null)
            {
                return name;
            }
            for (int n = 2; ; n++)
            {
                string candidate = name + " " + n;
                if (FindPinNamed(candidate) == null)
                {
                    return candidate;
                }
            }
        }

        internal StandInPin FindPinNamed(string name)
        {
            foreach (StandInPin pin in Pins)
            {
                if (string.Equals(pin.Name, name, StringComparison.Ordinal))
                {
                    return pin;
                }
            }
            return null;
        }

        /// <summary>
        /// The pin of that name, made when missing.
        /// </summary>
        internal StandInPin PinByName(string name)
        {
            StandInPin pin = FindPinNamed(name);
            if (pin == null)
            {
                string lower = name.ToLowerInvariant();
                PinDirection direction = lower.Contains("out") ? PinDirection.Output : PinDirection.Input;
                if (!CanMakePin(direction))
                {
                    return null;
                }
                pin = AddPin(name, direction, MajorTypeFromName(lower));
            }
            return pin;
        }

        /// <summary>
        /// The index-th pin of that direction, made (with no major type) when missing.
        /// </summary>
        internal StandInPin PinByDirection(PinDirection direction, int index)
        {
            if (index < 0)
            {
                return null;
            }
            List<StandInPin> matching = Pins.FindAll(p => p.Direction == direction);
            if (matching.Count <= index && !CanMakePin(direction))
            {
                return null;
            }
            while (matching.Count <= index)
            {
                matching.Add(AddPin(direction == PinDirection.Output ? "Output" : "Input", direction, Guid.Empty));
            }
            return matching[index];
        }

        /// <summary>
        /// The index-th pin with that connection status (and direction, when given). Missing
        /// unconnected pins are made (output pins when no direction is given); connected pins
        /// are never made.
        /// </summary>
        internal StandInPin PinByStatus(PinConnectedStatus status, PinDirection? direction, int index)
        {
            if (index < 0)
            {
                return null;
            }
            bool wantConnected = status == PinConnectedStatus.Connected;
            List<StandInPin> matching = Pins.FindAll(p => (p.Peer != null) == wantConnected
                && (direction == null || p.Direction == direction.Value));
            if (wantConnected)
            {
                return index < matching.Count ? matching[index] : null;
            }
            PinDirection newDirection = direction ?? PinDirection.Output;
            if (matching.Count <= index && !CanMakePin(newDirection))
            {
                return null;
            }
            while (matching.Count <= index)
            {
                matching.Add(AddPin(newDirection == PinDirection.Output ? "Output" : "Input", newDirection, Guid.Empty));
            }
            return matching[index];
        }

        /// <summary>
        /// The first pin of that direction offering the major type (and subtype, unless
        /// GUID_NULL); made when missing.
        /// </summary>
        internal StandInPin PinByMajorType(PinDirection direction, Guid majorType, Guid subType)
        {
            foreach (StandInPin pin in Pins)
            {
                if (pin.Direction != direction)
                {
                    continue;
                }
                MediaKind kind = pin.CurrentKind();
                if (kind != null && kind.Major == majorType && (subType == Guid.Empty || kind.Sub == subType))
                {
                    return pin;
                }
            }
            if (!CanMakePin(direction))
            {
                return null;
            }
            StandInPin made = AddPin(PinNameForMajorType(majorType, direction), direction, majorType);
            if (subType != Guid.Empty)
            {
                made.SubType = subType;
            }
            return made;
        }

        /// <summary>
        /// A file sink writes to its file, so it is never given an output pin on demand.
        /// </summary>
        private bool CanMakePin(PinDirection direction)
        {
            return direction == PinDirection.Input || !IsSink;
        }

        private static Guid MajorTypeFromName(string lowerName)
        {
            if (lowerName.Contains("video"))
            {
                return MediaType.Video;
            }
            if (lowerName.Contains("audio"))
            {
                return MediaType.Audio;
            }
            if (lowerName.Contains("subtitle") || lowerName.Contains("srt"))
            {
                return MediaType.Subtitle;
            }
            return Guid.Empty;
        }

        internal static string PinNameForMajorType(Guid majorType, PinDirection direction)
        {
            string suffix = direction == PinDirection.Output ? string.Empty : " In";
            if (majorType == MediaType.Video)
            {
                return "Video" + suffix;
            }
            if (majorType == MediaType.Audio)
            {
                return "Audio" + suffix;
            }
            if (majorType == MediaType.Subtitle)
            {
                return "Subtitle" + suffix;
            }
            if (majorType == MediaType.Stream)
            {
                return "Stream" + suffix;
            }
            return direction == PinDirection.Output ? "Output" : "Input";
        }

        private static readonly string[] AudioExtensions =
            { ".mp3", ".mp2", ".mpa", ".wma", ".wav", ".ac3", ".aac", ".m4a", ".dts", ".flac" };

        private static readonly string[] SubtitleExtensions = { ".srt", ".sub", ".ssa", ".ass", ".smi" };

        /// <summary>
        /// Output pins of a source, by the file's extension (see the file's top comment).
        /// </summary>
        private void AddSourcePins(string file)
        {
            if (Pins.Exists(p => p.Direction == PinDirection.Output))
            {
                return;
            }
            string extension = (Path.GetExtension(file) ?? string.Empty).ToLowerInvariant();
            List<Guid> majors = new List<Guid>();
            if (Array.IndexOf(AudioExtensions, extension) >= 0)
            {
                majors.Add(MediaType.Audio);
            }
            else if (Array.IndexOf(SubtitleExtensions, extension) >= 0)
            {
                majors.Add(MediaType.Subtitle);
            }
            else
            {
                majors.Add(MediaType.Video);
                majors.Add(MediaType.Audio);
            }
            for (int i = 0; i < majors.Count; i++)
            {
                string name = Clsid == StandInClsid.StreamBufferSource
                    ? "DVR Out - " + (i + 1)
                    : PinNameForMajorType(majors[i], PinDirection.Output);
                AddPin(name, PinDirection.Output, majors[i]);
            }
        }

        #endregion

        #region IBaseFilter

        int IBaseFilter.GetClassID(out Guid pClassID)
        {
            pClassID = Clsid;
            return HResult.S_OK;
        }

        int IBaseFilter.EnumPins(out IEnumPins ppEnum)
        {
            ppEnum = new StandInEnum(Pins.ToArray());
            return HResult.S_OK;
        }

        int IBaseFilter.FindPin(string Id, out IPin ppPin)
        {
            if (Id == null)
            {
                ppPin = null;
                return HResult.E_POINTER;
            }
            ppPin = PinByName(Id);
            return ppPin != null ? HResult.S_OK : HResult.VFW_E_NOT_FOUND;
        }

        int IBaseFilter.QueryFilterInfo(out FilterInfo pInfo)
        {
            pInfo = new FilterInfo();
            pInfo.achName = Name ?? string.Empty;
            pInfo.pGraph = Graph;
            return HResult.S_OK;
        }

        #endregion

        #region File source and sink

        int IFileSourceFilter.Load(string pszFileName, AMMediaType pmt)
        {
            if (pszFileName == null)
            {
                return HResult.E_POINTER;
            }
            if (!File.Exists(pszFileName))
            {
                return HResult.FileNotFound;
            }
            SourceFile = pszFileName;
            AddSourcePins(pszFileName);
            return HResult.S_OK;
        }

        int IFileSinkFilter.SetFileName(string pszFileName, AMMediaType pmt)
        {
            if (pszFileName == null)
            {
                return HResult.E_POINTER;
            }
            SinkFile = pszFileName;
            return HResult.S_OK;
        }

        #endregion

        #region Writer and muxer settings (not used for encoding)

        int IConfigAsfWriter.ConfigureFilterUsingProfile(object pProfile)
        {
            return HResult.S_OK;
        }

        int IConfigAsfWriter.ConfigureFilterUsingProfileGuid(Guid guidProfile)
        {
            return HResult.S_OK;
        }

        int IConfigAviMux.SetOutputCompatibilityIndex(bool fOldIndex)
        {
            OldIndex = fOldIndex;
            return HResult.S_OK;
        }

        int IConfigAviMux.GetOutputCompatibilityIndex(out bool pfOldIndex)
        {
            pfOldIndex = OldIndex;
            return HResult.S_OK;
        }

        int IConfigInterleaving.put_Mode(InterleavingMode mode)
        {
            return HResult.S_OK;
        }

        int IPersistMediaPropertyBag.Save(IMediaPropertyBag pPropBag, bool fClearDirty, bool fSaveAllProperties)
        {
            return HResult.S_OK;
        }

        #endregion
    }

    /// <summary>
    /// Decrypter/tagger filter (CLSID_DTFilter).
    /// </summary>
    public class DTFilter : StandInFilter
    {
        public DTFilter()
            : base(StandInClsid.DTFilter, "Decrypt/Tag")
        {
        }
    }

    /// <summary>
    /// AVI multiplexer (CLSID_AviDest).
    /// </summary>
    public class AviDest : StandInFilter
    {
        public AviDest()
            : base(StandInClsid.AviDest, "AVI Mux")
        {
        }
    }

    /// <summary>
    /// File writer (CLSID_FileWriter).
    /// </summary>
    public class FileWriter : StandInFilter
    {
        public FileWriter()
            : base(StandInClsid.FileWriter, "File writer")
        {
        }
    }

    /// <summary>
    /// A media type as the stand-in keeps it (no format block).
    /// </summary>
    internal sealed class MediaKind
    {
        public readonly Guid Major;
        public readonly Guid Sub;
        public readonly Guid Format;

        public MediaKind(Guid major, Guid sub, Guid format)
        {
            Major = major;
            Sub = sub;
            Format = format;
        }

        public static MediaKind ForMajorType(Guid major, Guid sub)
        {
            Guid format = FormatType.None;
            if (major == MediaType.Video)
            {
                format = FormatType.Mpeg2Video;
            }
            else if (major == MediaType.Audio)
            {
                format = FormatType.WaveEx;
            }
            return new MediaKind(major, sub, format);
        }

        public static MediaKind FromMediaType(AMMediaType mt)
        {
            if (mt == null || mt.majorType == Guid.Empty)
            {
                return null;
            }
            return new MediaKind(mt.majorType, mt.subType, mt.formatType);
        }

        public AMMediaType ToMediaType()
        {
            AMMediaType mt = new AMMediaType();
            Fill(mt);
            return mt;
        }

        public void Fill(AMMediaType mt)
        {
            mt.majorType = Major;
            mt.subType = Sub;
            mt.formatType = Format;
            mt.fixedSizeSamples = false;
            mt.temporalCompression = false;
            mt.sampleSize = 0;
            mt.unkPtr = IntPtr.Zero;
            mt.formatSize = 0;
            mt.formatPtr = IntPtr.Zero;
        }
    }

    internal sealed class StandInPin : IPin
    {
        internal readonly StandInFilter Filter;
        internal readonly string Name;
        internal readonly PinDirection Direction;
        internal readonly Guid MajorType;
        internal Guid SubType;
        internal StandInPin Peer;
        internal MediaKind ConnectionKind;

        internal StandInPin(StandInFilter filter, string name, PinDirection direction, Guid majorType)
        {
            Filter = filter;
            Name = name;
            Direction = direction;
            MajorType = majorType;
        }

        /// <summary>
        /// The type the pin offers now: its connection's; else its own major type; else, for an
        /// output pin, its filter's first connected input; else none.
        /// </summary>
        internal MediaKind CurrentKind()
        {
            if (Peer != null && ConnectionKind != null)
            {
                return ConnectionKind;
            }
            if (MajorType != Guid.Empty)
            {
                return MediaKind.ForMajorType(MajorType, SubType);
            }
            if (Direction == PinDirection.Output)
            {
                foreach (StandInPin pin in Filter.Pins)
                {
                    if (pin.Direction == PinDirection.Input && pin.Peer != null && pin.ConnectionKind != null)
                    {
                        return pin.ConnectionKind;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Joins an output pin to an input pin. The connection takes the given type, else the
        /// output pin's, else the input pin's (any type is accepted: every filter is installed).
        /// </summary>
        internal static int Link(IPin output, IPin input, AMMediaType mt)
        {
            StandInPin pinOut = output as StandInPin;
            StandInPin pinIn = input as StandInPin;
            if (pinOut == null || pinIn == null)
            {
                return HResult.E_POINTER;
            }
            if (pinOut.Direction != PinDirection.Output || pinIn.Direction != PinDirection.Input)
            {
                return HResult.VFW_E_INVALID_DIRECTION;
            }
            if (pinOut.Peer != null || pinIn.Peer != null)
            {
                return HResult.VFW_E_ALREADY_CONNECTED;
            }
            if (pinOut.Filter == pinIn.Filter)
            {
                return HResult.VFW_E_CANNOT_CONNECT;
            }
            MediaKind kind = MediaKind.FromMediaType(mt) ?? pinOut.CurrentKind() ?? pinIn.CurrentKind()
                ?? new MediaKind(Guid.Empty, Guid.Empty, FormatType.None);
            pinOut.Peer = pinIn;
            pinIn.Peer = pinOut;
            pinOut.ConnectionKind = kind;
            pinIn.ConnectionKind = kind;
            return HResult.S_OK;
        }

        internal void Unlink()
        {
            StandInPin peer = Peer;
            Peer = null;
            ConnectionKind = null;
            if (peer != null)
            {
                peer.Peer = null;
                peer.ConnectionKind = null;
            }
        }

        public int Connect(IPin pReceivePin, AMMediaType pmt)
        {
            return Link(this, pReceivePin, pmt);
        }

        public int ConnectedTo(out IPin ppPin)
        {
            ppPin = Peer;
            return Peer != null ? HResult.S_OK : HResult.VFW_E_NOT_CONNECTED;
        }

        public int QueryPinInfo(out PinInfo pInfo)
        {
            pInfo = new PinInfo();
            pInfo.filter = Filter;
            pInfo.dir = Direction;
            pInfo.name = Name;
            return HResult.S_OK;
        }

        public int QueryDirection(out PinDirection pPinDir)
        {
            pPinDir = Direction;
            return HResult.S_OK;
        }

        public int EnumMediaTypes(out IEnumMediaTypes ppEnum)
        {
            MediaKind kind = CurrentKind();
            ppEnum = new StandInEnum(kind == null ? new object[0] : new object[] { kind });
            return HResult.S_OK;
        }
    }

    /// <summary>
    /// Enumerator over a snapshot, for pins, filters and media types (a new AMMediaType for
    /// every media type handed out; DsUtils.FreeAMMediaType frees it).
    /// </summary>
    internal sealed class StandInEnum : IEnumPins, IEnumFilters, IEnumMediaTypes
    {
        private readonly object[] _items;
        private int _position;

        internal StandInEnum(object[] items)
        {
            _items = items;
        }

        private int Fill<T>(int count, T[] target, IntPtr fetched, Func<object, T> convert) where T : class
        {
            if (target == null)
            {
                return HResult.E_POINTER;
            }
            int filled = 0;
            for (int i = 0; i < target.Length && i < count; i++)
            {
                if (_position < _items.Length)
                {
                    target[i] = convert(_items[_position]);
                    _position++;
                    filled++;
                }
                else
                {
                    target[i] = null;
                }
            }
            if (fetched != IntPtr.Zero)
            {
                Marshal.WriteInt32(fetched, filled);
            }
            return filled == count ? HResult.S_OK : HResult.S_FALSE;
        }

        public int Next(int cPins, IPin[] ppPins, IntPtr pcFetched)
        {
            return Fill(cPins, ppPins, pcFetched, item => (IPin)item);
        }

        public int Next(int cFilters, IBaseFilter[] ppFilter, IntPtr pcFetched)
        {
            return Fill(cFilters, ppFilter, pcFetched, item => (IBaseFilter)item);
        }

        public int Next(int cMediaTypes, AMMediaType[] ppMediaTypes, IntPtr pcFetched)
        {
            return Fill(cMediaTypes, ppMediaTypes, pcFetched, item => ((MediaKind)item).ToMediaType());
        }

        public int Reset()
        {
            _position = 0;
            return HResult.S_OK;
        }
    }

    /// <summary>
    /// HRESULT values the stand-in returns.
    /// </summary>
    internal static class HResult
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        public const int E_POINTER = unchecked((int)0x80004003);
        public const int E_ABORT = unchecked((int)0x80004004);
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int FileNotFound = unchecked((int)0x80070002);
        public const int VFW_E_ALREADY_CONNECTED = unchecked((int)0x80040204);
        public const int VFW_E_INVALID_DIRECTION = unchecked((int)0x80040208);
        public const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);
        public const int VFW_E_NOT_FOUND = unchecked((int)0x80040216);
        public const int VFW_E_CANNOT_CONNECT = unchecked((int)0x80040217);
        public const int VFW_E_NOT_IN_GRAPH = unchecked((int)0x8004025F);
    }
}
