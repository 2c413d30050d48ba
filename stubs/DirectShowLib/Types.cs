// Stand-in for DirectShowLib (outside library): the structures, enumerations and small value
// wrappers the project's code uses. Layout classes follow the Windows SDK structures field for
// field, so Marshal.PtrToStructure/StructureToPtr read and write the native layout.

using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    /// <summary>
    /// AM_MEDIA_TYPE. The stand-in's pins never attach a format block: formatPtr stays
    /// IntPtr.Zero and formatSize 0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class AMMediaType
    {
        public Guid majorType;
        public Guid subType;
        [MarshalAs(UnmanagedType.Bool)]
        public bool fixedSizeSamples;
        [MarshalAs(UnmanagedType.Bool)]
        public bool temporalCompression;
        public int sampleSize;
        public Guid formatType;
        public IntPtr unkPtr;
        public int formatSize;
        public IntPtr formatPtr;
    }

    /// <summary>
    /// BITMAPINFOHEADER.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class BitmapInfoHeader
    {
        public int Size;
        public int Width;
        public int Height;
        public short Planes;
        public short BitCount;
        public int Compression;
        public int ImageSize;
        public int XPelsPerMeter;
        public int YPelsPerMeter;
        public int ClrUsed;
        public int ClrImportant;
    }

    /// <summary>
    /// RECT as used inside the video headers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DsRect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// VIDEOINFOHEADER2 (also the start of MPEG2VIDEOINFO).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader2
    {
        public DsRect SrcRect;
        public DsRect TargetRect;
        public int BitRate;
        public int BitErrorRate;
        public long AvgTimePerFrame;
        public AMInterlace InterlaceFlags;
        public int CopyProtectFlags;
        public int PictAspectRatioX;
        public int PictAspectRatioY;
        public int ControlFlags;
        public int Reserved2;
        public BitmapInfoHeader BmiHeader;
    }

    /// <summary>
    /// WAVEFORMATEX.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class WaveFormatEx
    {
        public short wFormatTag;
        public short nChannels;
        public int nSamplesPerSec;
        public int nAvgBytesPerSec;
        public short nBlockAlign;
        public short wBitsPerSample;
        public short cbSize;
    }

    /// <summary>
    /// FILTER_INFO.
    /// </summary>
    public struct FilterInfo
    {
        public string achName;
        public IFilterGraph pGraph;
    }

    /// <summary>
    /// PIN_INFO.
    /// </summary>
    public struct PinInfo
    {
        public IBaseFilter filter;
        public PinDirection dir;
        public string name;
    }

    /// <summary>
    /// CAUUID: a counted array of GUIDs in task memory (property page ids).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DsCAUUID
    {
        public int cElems;
        public IntPtr pElems;
    }

    /// <summary>
    /// A 64-bit value passed by reference (REFERENCE_TIME / LONGLONG*); a null DsLong means
    /// "no value".
    /// </summary>
    public class DsLong
    {
        private readonly long _value;

        public DsLong(long value)
        {
            _value = value;
        }

        public long ToInt64()
        {
            return _value;
        }

        public static implicit operator DsLong(long value)
        {
            return new DsLong(value);
        }

        public static implicit operator long(DsLong value)
        {
            return value._value;
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }

    /// <summary>
    /// A GUID passed by reference.
    /// </summary>
    public class DsGuid
    {
        private readonly Guid _guid;

        public DsGuid(string guid)
        {
            _guid = new Guid(guid);
        }

        public DsGuid(Guid guid)
        {
            _guid = guid;
        }

        public Guid ToGuid()
        {
            return _guid;
        }

        public static implicit operator DsGuid(Guid guid)
        {
            return new DsGuid(guid);
        }

        public static implicit operator Guid(DsGuid guid)
        {
            return guid._guid;
        }

        public override string ToString()
        {
            return _guid.ToString();
        }
    }

    public enum PinDirection
    {
        Input = 0,
        Output = 1
    }

    public enum PinConnectedStatus
    {
        Unconnected,
        Connected
    }

    /// <summary>
    /// FILTER_STATE.
    /// </summary>
    public enum FilterState
    {
        Stopped = 0,
        Paused = 1,
        Running = 2
    }

    /// <summary>
    /// Graph event codes (EC_*).
    /// </summary>
    public enum EventCode
    {
        Complete = 0x01,
        UserAbort = 0x02,
        ErrorAbort = 0x03
    }

    [Flags]
    public enum AMSeekingSeekingFlags
    {
        NoPositioning = 0x00,
        AbsolutePositioning = 0x01,
        RelativePositioning = 0x02,
        PositioningBitsMask = 0x03
    }

    /// <summary>
    /// AMINTERLACE_* flags of VIDEOINFOHEADER2.dwInterlaceFlags.
    /// </summary>
    [Flags]
    public enum AMInterlace
    {
        IsInterlaced = 0x00000001
    }

    /// <summary>
    /// InterleavingMode of IConfigInterleaving (AVI mux).
    /// </summary>
    public enum InterleavingMode
    {
        None = 0,
        Capture = 1,
        Full = 2,
        NoneBuffered = 3
    }

    /// <summary>
    /// Window styles for IVideoWindow.put_WindowStyle (WS_*).
    /// </summary>
    [Flags]
    public enum WindowStyle
    {
        ClipSiblings = 0x04000000,
        ClipChildren = 0x02000000,
        Child = 0x40000000
    }

    /// <summary>
    /// OLE Automation boolean used by IVideoWindow.
    /// </summary>
    public enum OABool
    {
        False = 0
    }
}
