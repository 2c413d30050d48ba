// Stand-in for WMEncoderLib (outside library: the Windows Media Encoder 9 automation interfaces),
// with the members the project's code calls. A plain managed stand-in: nothing is encoded.
//
// Rules:
// - The encoder's active source group holds a profile (a .prx file loaded as text) and audio and
//   video sources, each naming an input file. PrepareToEncode checks that the group, its
//   profile, a source with an input and the output file name are there (COMException if not).
// - Start runs a worker: RunState is WMENC_ENCODER_STARTING, then WMENC_ENCODER_RUNNING while it
//   writes the bytes of the group's input files (each file once, in the order the sources were
//   added) to IWMEncFile.LocalFileName, then WMENC_ENCODER_STOPPED. ErrorState is 0, or the
//   HRESULT of the failure. FileSize (bytes) and FileDuration (seconds, at 64 KiB per second)
//   limits cut the output short.
// - A source's Duration (milliseconds) follows the DirectShow stand-in's rule: one second per
//   64 KiB of its input file, at least one second.
// - Statistics.EncodingTime: seconds spent running (stops growing when the encoder stops).
// - The content analyzer analyzes nothing: its "Optimization" property is the video source's
//   current Optimization.

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace WMEncoderLib
{
    /// <summary>
    /// Mimics the encoder's object model with plain classes. Groups made by
    /// SourceGroupCollection.Add hold sources whose SetInput names a file, and PrepareToEncode
    /// checks the active group together with the output name kept on EncoderFile. Start runs
    /// PrepareToEncode itself when no successful prepare is pending, then fixes the input list, the
    /// output name and a byte limit before it hands them to a background thread. For example,
    /// FileDuration 2.5 with FileSize 0 gives 2.5 × 65536 = 163840 bytes. RunState, ErrorState and
    /// the prepared flag are shared with that thread under one lock. Start throws while a run is
    /// going, and each finished run clears the prepared flag so the next Start checks again.
    /// </summary>
    public enum WMENC_SOURCE_TYPE
    {
        WMENC_AUDIO = 1,
        WMENC_VIDEO = 2
    }

    public enum WMENC_VIDEO_OPTIMIZATION
    {
        WMENC_VIDEO_STANDARD = 1,
        WMENC_VIDEO_DEINTERLACE = 2,
        WMENC_VIDEO_INVERSETELECINE = 3,
        WMENC_VIDEO_PROCESS_INTERLACED = 4
    }

    public enum WMENC_ENCODER_STATE
    {
        /// <summary>
        /// The library's state enum also has paused, stopping and other states, but this stub only
        /// ever reports starting, running and stopped.
        /// </summary>
        WMENC_ENCODER_STARTING = 1,
        WMENC_ENCODER_RUNNING = 2,
        WMENC_ENCODER_STOPPED = 5
    }

    public interface WMEncoder
    {
        IWMEncSourceGroupCollection SourceGroupCollection { get; }

        object ContentAnalyzer { get; }

        IWMEncFile File { get; }

        IWMEncStatistics Statistics { get; }

        bool AutoIndex { get; set; }

        WMENC_ENCODER_STATE RunState { get; }

        int ErrorState { get; }

        void PrepareToEncode(bool bPrepare);

        void Start();
    }

    public interface IWMEncSourceGroupCollection
    {
        IWMEncSourceGroup Active { get; set; }

        IWMEncSourceGroup Add(string bstrName);

        IWMEncSourceGroup Item(int iIndex);
    }

    public interface IWMEncSourceGroup
    {
        /// <summary>A WMEncProfile2.</summary>
        object Profile { get; set; }

        IWMEncSource AddSource(WMENC_SOURCE_TYPE enumType);
    }

    public interface IWMEncSource
    {
        /// <summary>
        /// Only the input path is kept: the scheme and stream name are ignored, so the input is
        /// always read as a file path. The library uses the scheme to choose among input kinds,
        /// such as a file or a capture device.
        /// </summary>
        void SetInput(string bstrInput, string bstrScheme, string bstrStreamName);

        /// <summary>Milliseconds (see the file's top comment).</summary>
        int Duration { get; }
    }

    public interface IWMEncAudioSource : IWMEncSource
    {
    }

    public interface IWMEncVideoSource : IWMEncSource
    {
        WMENC_VIDEO_OPTIMIZATION Optimization { get; set; }
    }

    public interface WMEncProfile2
    {
        void LoadFromFile(string bstrFileName);
    }

    public interface IWMEncContentAnalyzer
    {
        IWMEncSourceGroup SourceGroup { get; set; }

        void Start();

        void Stop();

        object Property(WMENC_SOURCE_TYPE enumType, int iIndex, string bstrProperty);
    }

    public interface IWMEncFile
    {
        string LocalFileName { get; set; }
    }

    public interface IWMEncFile2 : IWMEncFile
    {
        /// <summary>Seconds; 0 is no limit.</summary>
        decimal FileDuration { get; set; }

        /// <summary>Bytes; 0 is no limit.</summary>
        decimal FileSize { get; set; }
    }

    public interface IWMEncStatistics
    {
        /// <summary>Seconds.</summary>
        decimal EncodingTime { get; }
    }

    /// <summary>
    /// The encoder (coclass WMEncoder).
    /// </summary>
    public class WMEncoderClass : WMEncoder
    {
        internal const long BytesPerSecond = 64 * 1024;

        private readonly SourceGroupCollection _groups = new SourceGroupCollection();
        private readonly ContentAnalyzer _analyzer = new ContentAnalyzer();
        private readonly EncoderFile _file = new EncoderFile();
        private readonly Statistics _statistics = new Statistics();
        private readonly object _sync = new object();
        private WMENC_ENCODER_STATE _state = WMENC_ENCODER_STATE.WMENC_ENCODER_STOPPED;
        private int _errorState;
        private bool _prepared;

        public IWMEncSourceGroupCollection SourceGroupCollection
        {
            get { return _groups; }
        }

        public object ContentAnalyzer
        {
            get { return _analyzer; }
        }

        public IWMEncFile File
        {
            get { return _file; }
        }

        public IWMEncStatistics Statistics
        {
            get { return _statistics; }
        }

        public bool AutoIndex { get; set; }

        public WMENC_ENCODER_STATE RunState
        {
            get
            {
                lock (_sync)
                {
                    return _state;
                }
            }
        }

        public int ErrorState
        {
            get
            {
                lock (_sync)
                {
                    return _errorState;
                }
            }
        }

        public void PrepareToEncode(bool bPrepare)
        {
            if (!bPrepare)
            {
                _prepared = false;
                return;
            }
            SourceGroup group = _groups.Active as SourceGroup;
            if (group == null)
            {
                throw new COMException("No active source group.", unchecked((int)0x80004005));
            }
            if (group.Profile == null)
            {
                throw new COMException("The source group has no profile.", unchecked((int)0x80004005));
            }
            if (group.InputFiles().Count == 0)
            {
                throw new COMException("The source group has no source with an input.", unchecked((int)0x80004005));
            }
            if (string.IsNullOrEmpty(_file.LocalFileName))
            {
                throw new COMException("No output file name.", unchecked((int)0x80004005));
            }
            _prepared = true;
        }

        public void Start()
        {
            if (!_prepared)
            {
                PrepareToEncode(true);
            }
            SourceGroup group = (SourceGroup)_groups.Active;
            List<string> inputs = group.InputFiles();
            string output = _file.LocalFileName;
            long limit = long.MaxValue;
            if (_file.FileSize > 0)
            {
                limit = (long)_file.FileSize;
            }
            if (_file.FileDuration > 0)
            {
                limit = Math.Min(limit, (long)(_file.FileDuration * BytesPerSecond));
            }
            lock (_sync)
            {
                if (_state != WMENC_ENCODER_STATE.WMENC_ENCODER_STOPPED)
                {
                    throw new COMException("The encoder is already running.", unchecked((int)0x8000FFFF));
                }
                _state = WMENC_ENCODER_STATE.WMENC_ENCODER_STARTING;
                _errorState = 0;
            }
            _statistics.Begin();
            Thread worker = new Thread(() => Encode(inputs, output, limit));
            worker.IsBackground = true;
            worker.Name = "Stand-in encoder";
            worker.Start();
        }

        private void Encode(List<string> inputs, string output, long limit)
        {
            int error = 0;
            lock (_sync)
            {
                _state = WMENC_ENCODER_STATE.WMENC_ENCODER_RUNNING;
            }
            try
            {
                byte[] buffer = new byte[1024 * 1024];
                long written = 0;
                using (FileStream target = new FileStream(output, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    foreach (string input in inputs)
                    {
                        using (FileStream source = new FileStream(input, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            int read;
                            while (written < limit && (read = source.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                int count = (int)Math.Min(read, limit - written);
                                target.Write(buffer, 0, count);
                                written += count;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                error = Marshal.GetHRForException(ex);
                if (error >= 0)
                {
                    error = unchecked((int)0x80004005);
                }
            }
            _statistics.End();
            lock (_sync)
            {
                _errorState = error;
                _state = WMENC_ENCODER_STATE.WMENC_ENCODER_STOPPED;
                _prepared = false;
            }
        }

        internal static int DurationOf(string file)
        {
            long bytes = 0;
            try
            {
                FileInfo info = new FileInfo(file);
                bytes = info.Exists ? info.Length : 0;
            }
            catch (Exception)
            {
                bytes = 0;
            }
            long ms = Math.Max(1000, bytes * 1000 / BytesPerSecond);
            return (int)Math.Min(ms, int.MaxValue);
        }
    }

    /// <summary>
    /// A profile (coclass WMEncProfile2): the text of the .prx file it was loaded from.
    /// </summary>
    public class WMEncProfile2Class : WMEncProfile2
    {
        internal string Text;

        public void LoadFromFile(string bstrFileName)
        {
            if (bstrFileName == null)
            {
                throw new ArgumentNullException("bstrFileName");
            }
            Text = System.IO.File.ReadAllText(bstrFileName);
        }
    }

    internal sealed class SourceGroupCollection : IWMEncSourceGroupCollection
    {
        private readonly List<SourceGroup> _groups = new List<SourceGroup>();
        private IWMEncSourceGroup _active;

        public IWMEncSourceGroup Active
        {
            get
            {
                return _active;
            }
            set
            {
                if (!(value is SourceGroup) || !_groups.Contains((SourceGroup)value))
                {
                    throw new COMException("Not a source group of this encoder.", unchecked((int)0x80070057));
                }
                _active = value;
            }
        }

        public IWMEncSourceGroup Add(string bstrName)
        {
            SourceGroup group = new SourceGroup(bstrName);
            _groups.Add(group);
            return group;
        }

        public IWMEncSourceGroup Item(int iIndex)
        {
            if (iIndex < 0 || iIndex >= _groups.Count)
            {
                throw new COMException("No source group at that index.", unchecked((int)0x80070057));
            }
            return _groups[iIndex];
        }
    }

    internal sealed class SourceGroup : IWMEncSourceGroup
    {
        internal readonly string Name;
        internal readonly List<Source> Sources = new List<Source>();

        internal SourceGroup(string name)
        {
            Name = name;
        }

        public object Profile { get; set; }

        public IWMEncSource AddSource(WMENC_SOURCE_TYPE enumType)
        {
            Source source;
            if (enumType == WMENC_SOURCE_TYPE.WMENC_AUDIO)
            {
                source = new AudioSource();
            }
            else if (enumType == WMENC_SOURCE_TYPE.WMENC_VIDEO)
            {
                source = new VideoSource();
            }
            else
            {
                throw new COMException("Only audio and video sources are supported.", unchecked((int)0x80004001));
            }
            Sources.Add(source);
            return source;
        }

        internal List<string> InputFiles()
        {
            List<string> files = new List<string>();
            foreach (Source source in Sources)
            {
                if (!string.IsNullOrEmpty(source.Input) && !files.Contains(source.Input))
                {
                    files.Add(source.Input);
                }
            }
            return files;
        }
    }

    internal abstract class Source : IWMEncSource
    {
        internal string Input;

        public void SetInput(string bstrInput, string bstrScheme, string bstrStreamName)
        {
            if (bstrInput == null)
            {
                throw new ArgumentNullException("bstrInput");
            }
            Input = bstrInput;
        }

        public int Duration
        {
            get { return Input == null ? 0 : WMEncoderClass.DurationOf(Input); }
        }
    }

    internal sealed class AudioSource : Source, IWMEncAudioSource
    {
    }

    internal sealed class VideoSource : Source, IWMEncVideoSource
    {
        public WMENC_VIDEO_OPTIMIZATION Optimization { get; set; } = WMENC_VIDEO_OPTIMIZATION.WMENC_VIDEO_STANDARD;
    }

    internal sealed class ContentAnalyzer : IWMEncContentAnalyzer
    {
        public IWMEncSourceGroup SourceGroup { get; set; }

        public void Start()
        {
            if (SourceGroup == null)
            {
                throw new COMException("No source group to analyze.", unchecked((int)0x80004005));
            }
        }

        public void Stop()
        {
        }

        public object Property(WMENC_SOURCE_TYPE enumType, int iIndex, string bstrProperty)
        {
            SourceGroup group = SourceGroup as SourceGroup;
            if (group != null && enumType == WMENC_SOURCE_TYPE.WMENC_VIDEO && bstrProperty == "Optimization")
            {
                int index = 0;
                foreach (Source source in group.Sources)
                {
                    VideoSource video = source as VideoSource;
                    if (video != null && index++ == iIndex)
                    {
                        return video.Optimization;
                    }
                }
            }
            throw new COMException("The analyzer has no such property.", unchecked((int)0x80070057));
        }
    }

    internal sealed class EncoderFile : IWMEncFile2
    {
        public string LocalFileName { get; set; }

        public decimal FileDuration { get; set; }

        public decimal FileSize { get; set; }
    }

    internal sealed class Statistics : IWMEncStatistics
    {
        private readonly Stopwatch _running = new Stopwatch();

        internal void Begin()
        {
            _running.Reset();
            _running.Start();
        }

        internal void End()
        {
            _running.Stop();
        }

        public decimal EncodingTime
        {
            get { return (decimal)_running.Elapsed.TotalSeconds; }
        }
    }
}
