using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using DirectShowLib;
using Wellenor.Common;
using zaltaNia.DvrmsToolbox.Shared;

namespace zaltaNia.DvrmsToolbox.DTBVideoEditor
{
    /// <summary>
    /// The streams of a media file, read either from the DirectShow source filter's output pins
    /// (GetFileInfoDS) or with the MediaInfo library (GetFileInfoMI). Both give a dictionary keyed
    /// 0..Count-1 whose MediaType is the DirectShow major type and whose SimpleType is a short
    /// format name ("AC-3", "AAC", "MP3", "MPEG", "MPEG Video", "AVC", "MPEG-TS", ...).
    /// </summary>
    public class FileInformation
    {
        /// <summary>
        /// DirectShow reference time counts 100-nanosecond units, so this converts both ways: a
        /// GetDuration result of 36,000,000,000 units becomes 3600 s, and a frame rate of 25
        /// becomes 400,000 units per frame.
        /// </summary>
        private const double UnitsPerSecond = 10000000;

        /// <summary>
        /// Each key is the Count at the moment its stream is added, so keys always run 0..Count-1
        /// in pin order with no gaps, which MediaInfoDialog relies on when it indexes by position.
        /// </summary>
        private Dictionary<int, StreamInfo> _mediaTypes = new Dictionary<int, StreamInfo>();

        /// <summary>
        /// One entry per output pin of the file's source filter.
        /// </summary>
        public Dictionary<int, StreamInfo> MediaTypes
        {
            get
            {
                return _mediaTypes;
            }
        }

        #region DirectShow

        /// <summary>
        /// Loads the file into a DirectShow source filter and describes each output pin by its
        /// first media type.
        /// </summary>
        public static FileInformation GetFileInfoDS(string file)
        {
            FileInformation info = new FileInformation();

            // Each COM object below is registered with dc as soon as it is obtained, so it is
            // passed to the cleanup when the using block ends, even if a later HRESULT throws.
            using (DisposalCleanup dc = new DisposalCleanup())
            {
                IGraphBuilder graph = (IGraphBuilder)new FilterGraph();
                dc.Add(graph);

                IBaseFilter source;
                // A failing HRESULT here, such as for a file no source filter can read, throws
                // instead of returning an empty result.
                DsError.ThrowExceptionForHR(graph.AddSourceFilter(file, "Source", out source));
                dc.Add(source);

                double duration = 0;
                long units;
                // The duration is read once from the whole graph and copied into every stream. If
                // the graph has no IMediaSeeking or GetDuration fails, every stream keeps 0, which
                // MediaInfoDialog hides.
                IMediaSeeking seeking = graph as IMediaSeeking;
                if (seeking != null && seeking.GetDuration(out units) >= 0)
                {
                    duration = units / UnitsPerSecond;
                }

                IEnumPins pins;
                DsError.ThrowExceptionForHR(source.EnumPins(out pins));
                dc.Add(pins);

                // One one-element array is reused for every Next call; 0 (S_OK) means a pin was
                // returned, and anything else ends the loop.
                IPin[] pin = new IPin[1];
                while (pins.Next(1, pin, IntPtr.Zero) == 0)
                {
                    // The pin is registered before the direction test, so input pins and skipped
                    // pins are handed to the cleanup too.
                    dc.Add(pin[0]);

                    PinDirection direction;
                    // Only output pins describe streams; a pin whose direction cannot be read is
                    // skipped and takes no key.
                    if (pin[0].QueryDirection(out direction) < 0 || direction != PinDirection.Output)
                    {
                        continue;
                    }

                    IEnumMediaTypes types;
                    if (pin[0].EnumMediaTypes(out types) < 0)
                    {
                        continue;
                    }
                    dc.Add(types);

                    AMMediaType[] mt = new AMMediaType[1];
                    // Only the first media type the pin offers is used; a pin that offers none
                    // adds no stream.
                    if (types.Next(1, mt, IntPtr.Zero) == 0)
                    {
                        try
                        {
                            StreamInfo si = FromMediaType(mt[0]);
                            si.Duration = duration;
                            info._mediaTypes.Add(info._mediaTypes.Count, si);
                        }
                        finally
                        {
                            // Freeing in finally releases the format block even when FromMediaType
                            // throws while marshaling it.
                            DsUtils.FreeAMMediaType(mt[0]);
                        }
                    }
                }
            }

            return info;
        }

        /// <summary>
        /// Copies the major and subtype GUIDs and, when a format block is present, marshals it into
        /// a managed VideoInfoHeader2 or WaveFormatEx; other format types are not read. Only the
        /// four subtypes tested below get a SimpleType here.
        /// </summary>
        private static StreamInfo FromMediaType(AMMediaType mt)
        {
            StreamInfo si = new StreamInfo();
            si.MediaType = mt.majorType;
            si.SubType = mt.subType;

            if (mt.formatPtr != IntPtr.Zero)
            {
                // MPEG2VIDEOINFO starts with a VIDEOINFOHEADER2.
                if (mt.formatType == FormatType.VideoInfo2 || mt.formatType == FormatType.Mpeg2Video)
                {
                    si.VideoInfo = (VideoInfoHeader2)Marshal.PtrToStructure(mt.formatPtr, typeof(VideoInfoHeader2));
                }
                else if (mt.formatType == FormatType.WaveEx)
                {
                    si.AudioInfo = (WaveFormatEx)Marshal.PtrToStructure(mt.formatPtr, typeof(WaveFormatEx));
                }
            }

            if (mt.subType == MediaSubType.DolbyAC3)
            {
                si.SimpleType = "AC-3";
            }
            else if (mt.subType == MediaSubType.Mpeg2Audio || mt.subType == MediaSubType.MPEG1Audio)
            {
                si.SimpleType = "MPEG";
            }
            else if (mt.subType == MediaSubType.Mpeg2Video)
            {
                si.SimpleType = "MPEG Video";
            }
            else if (mt.subType == MediaSubType.H264)
            {
                si.SimpleType = "AVC";
            }

            return si;
        }

        #endregion

        #region MediaInfo

        /// <summary>
        /// These values are passed to the native calls unchanged, so they have to match MediaInfo's
        /// own numbering of stream kinds.
        /// </summary>
        private enum StreamKind
        {
            General = 0,
            Video = 1,
            Audio = 2,
            Text = 3
        }

        /// <summary>
        /// Passed unchanged as well; ReadStream uses Options for a field's flag string, Text for
        /// its value and NameText for its display name.
        /// </summary>
        private enum InfoKind
        {
            Name = 0,
            Text = 1,
            Options = 3,
            NameText = 4
        }

        /// <summary>
        /// The narrow entry points take null-terminated byte strings built by Utf8 and return
        /// pointers to null-terminated strings that FromUtf8 copies into managed strings.
        /// </summary>
        [DllImport("MediaInfo.dll")]
        private static extern IntPtr MediaInfoA_New();

        [DllImport("MediaInfo.dll")]
        private static extern void MediaInfoA_Delete(IntPtr handle);

        [DllImport("MediaInfo.dll")]
        private static extern IntPtr MediaInfoA_Option(IntPtr handle, byte[] option, byte[] value);

        [DllImport("MediaInfo.dll")]
        private static extern IntPtr MediaInfoA_Open(IntPtr handle, byte[] fileName);

        [DllImport("MediaInfo.dll")]
        private static extern void MediaInfoA_Close(IntPtr handle);

        /// <summary>
        /// With stream number -1 it gives how many streams of a kind exist; with a stream number it
        /// gives how many fields that stream has.
        /// </summary>
        [DllImport("MediaInfo.dll")]
        private static extern IntPtr MediaInfoA_Count_Get(IntPtr handle, StreamKind streamKind, IntPtr streamNumber);

        [DllImport("MediaInfo.dll")]
        private static extern IntPtr MediaInfoA_Get(IntPtr handle, StreamKind streamKind, IntPtr streamNumber, byte[] parameter, InfoKind infoKind, InfoKind searchKind);

        [DllImport("MediaInfo.dll")]
        private static extern IntPtr MediaInfoA_GetI(IntPtr handle, StreamKind streamKind, IntPtr streamNumber, IntPtr parameter, InfoKind infoKind);

        /// <summary>
        /// The streams MediaInfo finds: the container first (MediaType.Stream), then the video,
        /// audio and text (MediaType.Subtitle) streams. OtherInfo holds every field MediaInfo
        /// shows for the stream, by its display name. Empty when MediaInfo cannot open the file.
        /// </summary>
        public static Dictionary<int, StreamInfo> GetFileInfoMI(string file)
        {
            Dictionary<int, StreamInfo> streams = new Dictionary<int, StreamInfo>();

            IntPtr handle = MediaInfoA_New();
            try
            {
                // The narrow-character API is used on every system; its strings are UTF-8.
                MediaInfoA_Option(handle, Utf8("CharSet"), Utf8("UTF-8"));

                // On a zero return the empty dictionary goes back at once; only the outer finally
                // runs, so the handle is deleted without Close.
                if (MediaInfoA_Open(handle, Utf8(file)) == IntPtr.Zero)
                {
                    return streams;
                }

                try
                {
                    // Kinds are read in this fixed order, so the container is key 0 whenever
                    // MediaInfo reports one, followed by video, audio and text streams.
                    foreach (StreamKind kind in new StreamKind[] { StreamKind.General, StreamKind.Video, StreamKind.Audio, StreamKind.Text })
                    {
                        int count = MediaInfoA_Count_Get(handle, kind, new IntPtr(-1)).ToInt32();
                        for (int i = 0; i < count; i++)
                        {
                            // Keys continue across kinds: one general, one video and two audio
                            // streams get keys 0, 1, 2 and 3.
                            streams.Add(streams.Count, ReadStream(handle, kind, i));
                        }
                    }
                }
                finally
                {
                    MediaInfoA_Close(handle);
                }
            }
            finally
            {
                MediaInfoA_Delete(handle);
            }

            return streams;
        }

        private static StreamInfo ReadStream(IntPtr handle, StreamKind kind, int number)
        {
            StreamInfo si = new StreamInfo();
            string format = Get(handle, kind, number, "Format");

            si.SimpleType = format;
            // Dividing by 1000 turns "5400000" into 5400 seconds; a missing duration gives 0.
            si.Duration = ToDouble(Get(handle, kind, number, "Duration")) / 1000;

            switch (kind)
            {
                case StreamKind.General:
                    si.MediaType = MediaType.Stream;
                    break;

                case StreamKind.Video:
                    si.MediaType = MediaType.Video;
                    si.VideoInfo = new VideoInfoHeader2();
                    si.VideoInfo.BmiHeader = new BitmapInfoHeader();
                    // Each value is parsed as a double so texts such as "1920" or "25.000" both
                    // work, then truncated toward zero by the cast.
                    si.VideoInfo.BmiHeader.Width = (int)ToDouble(Get(handle, kind, number, "Width"));
                    si.VideoInfo.BmiHeader.Height = (int)ToDouble(Get(handle, kind, number, "Height"));
                    si.VideoInfo.BitRate = (int)ToDouble(Get(handle, kind, number, "BitRate"));
                    double frameRate = ToDouble(Get(handle, kind, number, "FrameRate"));
                    if (frameRate > 0)
                    {
                        // A frame rate of 29.97 gives 10,000,000 / 29.97 = 333,667.0003, rounded
                        // to 333,667 units per frame. A zero or missing rate leaves
                        // AvgTimePerFrame untouched.
                        si.VideoInfo.AvgTimePerFrame = (long)Math.Round(UnitsPerSecond / frameRate);
                    }
                    // Only the exact text "Interlaced" sets the flag; any other scan type leaves
                    // InterlaceFlags as created.
                    if (Get(handle, kind, number, "ScanType") == "Interlaced")
                    {
                        si.VideoInfo.InterlaceFlags = AMInterlace.IsInterlaced;
                    }
                    break;

                case StreamKind.Audio:
                    si.MediaType = MediaType.Audio;
                    // MPEG audio is named by its layer: layer 3 is MP3, layers 1 and 2 are MPEG.
                    if (format == "MPEG Audio")
                    {
                        si.SimpleType = Get(handle, kind, number, "Format_Profile") == "Layer 3" ? "MP3" : "MPEG";
                    }
                    si.AudioInfo = new WaveFormatEx();
                    si.AudioInfo.nChannels = (short)ToDouble(Get(handle, kind, number, "Channel(s)"));
                    si.AudioInfo.nSamplesPerSec = (int)ToDouble(Get(handle, kind, number, "SamplingRate"));
                    si.AudioInfo.wBitsPerSample = (short)ToDouble(Get(handle, kind, number, "BitDepth"));
                    // BitRate is in bits per second, so 384000 gives 48000 bytes per second.
                    si.AudioInfo.nAvgBytesPerSec = (int)(ToDouble(Get(handle, kind, number, "BitRate")) / 8);
                    break;

                case StreamKind.Text:
                    si.MediaType = MediaType.Subtitle;
                    break;
            }

            // The language text is handed to CultureInfo. An unknown name throws
            // ArgumentException, which is swallowed so Language stays unset rather than failing
            // the whole read.
            string language = Get(handle, kind, number, "Language");
            if (!string.IsNullOrEmpty(language))
            {
                try
                {
                    si.Language = new CultureInfo(language);
                }
                catch (ArgumentException)
                {
                }
            }

            // Every field that MediaInfo's own report shows (its options start with 'Y').
            int fields = MediaInfoA_Count_Get(handle, kind, new IntPtr(number)).ToInt32();
            // Walks the field count read above. Three GetI calls per field fetch its flags, value
            // and display name, and only shown fields with a non-empty value are kept, as string
            // items.
            for (int f = 0; f < fields; f++)
            {
                string options = GetI(handle, kind, number, f, InfoKind.Options);
                string value = GetI(handle, kind, number, f, InfoKind.Text);
                if (options.StartsWith("Y") && !string.IsNullOrEmpty(value))
                {
                    si.OtherInfo.Add(new AsfMetadataItem(GetI(handle, kind, number, f, InfoKind.NameText), value, AsfMetadataItemType.String));
                }
            }

            return si;
        }

        private static string Get(IntPtr handle, StreamKind kind, int number, string parameter)
        {
            // Searches by field name because searchKind is Name. The result passes through
            // FromUtf8, so a null pointer reads as an empty string.
            return FromUtf8(MediaInfoA_Get(handle, kind, new IntPtr(number), Utf8(parameter), InfoKind.Text, InfoKind.Name));
        }

        private static string GetI(IntPtr handle, StreamKind kind, int number, int parameter, InfoKind infoKind)
        {
            // Fetches a field by its index, which lets ReadStream visit every field without
            // knowing the names.
            return FromUtf8(MediaInfoA_GetI(handle, kind, new IntPtr(number), new IntPtr(parameter), infoKind));
        }

        /// <summary>
        /// MediaInfo writes numbers with a '.' decimal point; an empty or other text gives 0.
        /// </summary>
        private static double ToDouble(string text)
        {
            double value;
            // Parsing uses the invariant culture, so "23.976" gives 23.976 whatever the user's
            // locale, while "" or "N/A" gives 0.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return 0;
        }

        private static byte[] Utf8(string text)
        {
            // The appended "\0" is the terminator the native side reads up to; "UTF-8" becomes 6
            // bytes.
            return Encoding.UTF8.GetBytes(text + "\0");
        }

        private static string FromUtf8(IntPtr text)
        {
            if (text == IntPtr.Zero)
            {
                return string.Empty;
            }
            int length = 0;
            // Counts bytes up to the terminating zero, copies exactly that many and decodes them
            // as UTF-8, matching the CharSet option set in GetFileInfoMI.
            while (Marshal.ReadByte(text, length) != 0)
            {
                length++;
            }
            byte[] bytes = new byte[length];
            Marshal.Copy(text, bytes, 0, length);
            return Encoding.UTF8.GetString(bytes);
        }

        #endregion
    }
}
