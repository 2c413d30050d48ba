// Stand-in for DirectShowLib (outside library) and for DirectShow's filter graph manager and
// capture graph builder: plain managed classes (Mono has no COM). DirectShow itself is not
// rebuilt; nothing is decoded or encoded.
//
// What the stand-in graph does:
// - It keeps the filters added to it (in the order they were added) and their pin connections.
//   AddSourceFilter/RenderFile load a file into a new source filter (Stream Buffer Source class
//   for .dvr-ms/.wtv, File Source (Async) class for any other file). Render(pin) connects an
//   output pin to the first free input pin of another filter in the graph offering the same
//   major type (then one with no type), else to a new input pin of the first file sink in the
//   graph, else to a new renderer (video renderer, DirectSound renderer or null renderer by
//   major type).
// - Duration (IMediaSeeking, 100 ns units): one second per 64 KiB of the source files in the
//   graph (all of them added together, any fraction kept), at least one second; 0 when the
//   graph holds no source.
// - Run, when the graph holds a file sink (IFileSinkFilter.SetFileName, the ASF writer of
//   ICaptureGraphBuilder2.SetOutputFileName, a file writer after a muxer): a worker writes, for
//   every sink in turn, the bytes of each source file found by following the connections
//   upstream from that sink, concatenated in the order the sources were added. A sink with no
//   source upstream writes nothing. The position moves with the bytes written; at the end it is
//   the duration and EventCode.Complete is queued (EventCode.ErrorAbort with the HRESULT in
//   param 1 when writing fails). Pause holds the worker; Stop cancels it.
// - Run, when the graph holds no file sink (playback): the position advances with wall-clock
//   time from Run; Pause holds it; EventCode.Complete is queued once the position reaches the
//   duration. Nothing is shown.
// - SetPositions moves the current position (stop positions are ignored). Stop sets the state to
//   Stopped and drops queued events; the position stays.
// - GetEvent waits up to its timeout and returns E_ABORT (0x80004004) when no event came.

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace DirectShowLib
{
    /// <summary>
    /// The filter graph manager (CLSID_FilterGraph).
    /// </summary>
    public class FilterGraph : IGraphBuilder, IMediaControl, IMediaEventEx, IMediaSeeking, IMediaFilter,
        IVideoWindow, IRegisterServiceProvider
    {
        /// <summary>
        /// Bytes of source file per second of duration.
        /// </summary>
        internal const long BytesPerSecond = 64 * 1024;

        private const long UnitsPerSecond = 10000000;
        private const int CopyChunk = 1024 * 1024;

        internal readonly List<StandInFilter> Filters = new List<StandInFilter>();

        private readonly object _sync = new object();
        private readonly Queue<KeyValuePair<EventCode, int>> _events = new Queue<KeyValuePair<EventCode, int>>();
        private readonly Stopwatch _clock = Stopwatch.StartNew();

        private FilterState _state = FilterState.Stopped;
        private long _position;
        private long _anchorTicks;
        private bool _completeQueued;
        private EventCode _completion;
        private int _completionHr;
        private bool _completed;

        private Thread _worker;
        private volatile bool _cancel;
        private readonly ManualResetEvent _workerGate = new ManualResetEvent(true);
        private long _bytesDone;
        private long _bytesTotal;

        #region Filters and connections

        private StandInFilter Own(IBaseFilter filter)
        {
            StandInFilter standIn = filter as StandInFilter;
            if (standIn == null || standIn.Graph != this)
            {
                return null;
            }
            return standIn;
        }

        private bool InGraph(IPin pin)
        {
            StandInPin standIn = pin as StandInPin;
            return standIn != null && standIn.Filter.Graph == this;
        }

        /// <summary>
        /// A duplicate name gets a four-digit suffix here ("Name 0001", then "Name 0002") and the
        /// call still returns S_OK, where DirectShow returns the success code VFW_S_DUPLICATE_NAME.
        /// A filter not made by this stub gives E_POINTER, where DirectShow accepts any filter.
        /// </summary>
        public int AddFilter(IBaseFilter pFilter, string pName)
        {
            StandInFilter filter = pFilter as StandInFilter;
            if (filter == null)
            {
                return HResult.E_POINTER;
            }
            if (filter.Graph != null)
            {
                return HResult.E_INVALIDARG;
            }
            string name = string.IsNullOrEmpty(pName) ? filter.DefaultName : pName;
            if (FindByName(name) != null)
            {
                int n = 1;
                while (FindByName(string.Format("{0} {1:0000}", name, n)) != null)
                {
                    n++;
                }
                name = string.Format("{0} {1:0000}", name, n);
            }
            filter.Name = name;
            filter.Graph = this;
            Filters.Add(filter);
            return HResult.S_OK;
        }

        public int RemoveFilter(IBaseFilter pFilter)
        {
            StandInFilter filter = Own(pFilter);
            if (filter == null)
            {
                return HResult.VFW_E_NOT_FOUND;
            }
            foreach (StandInPin pin in filter.Pins)
            {
                pin.Unlink();
            }
            Filters.Remove(filter);
            filter.Graph = null;
            return HResult.S_OK;
        }

        public int EnumFilters(out IEnumFilters ppEnum)
        {
            ppEnum = new StandInEnum(Filters.ToArray());
            return HResult.S_OK;
        }

        private StandInFilter FindByName(string name)
        {
            return Filters.Find(f => string.Equals(f.Name, name, StringComparison.Ordinal));
        }

        public int FindFilterByName(string pName, out IBaseFilter ppFilter)
        {
            ppFilter = pName == null ? null : FindByName(pName);
            return ppFilter != null ? HResult.S_OK : HResult.VFW_E_NOT_FOUND;
        }

        public int ConnectDirect(IPin ppinOut, IPin ppinIn, AMMediaType pmt)
        {
            if (!InGraph(ppinOut) || !InGraph(ppinIn))
            {
                return HResult.VFW_E_NOT_IN_GRAPH;
            }
            return StandInPin.Link(ppinOut, ppinIn, pmt);
        }

        /// <summary>
        /// Only the direct connection is tried, and Link accepts any media type. DirectShow's
        /// Connect would add intermediate filters when the two pins cannot connect directly.
        /// </summary>
        public int Connect(IPin ppinOut, IPin ppinIn)
        {
            return ConnectDirect(ppinOut, ppinIn, null);
        }

        /// <summary>
        /// No decoder or other intermediate filter is ever inserted. The output pin goes straight
        /// to an existing input, a file sink or a new renderer, unlike DirectShow's Intelligent
        /// Connect, which searches registered filters by merit.
        /// </summary>
        public int Render(IPin ppinOut)
        {
            StandInPin pin = ppinOut as StandInPin;
            if (!InGraph(ppinOut))
            {
                return HResult.VFW_E_NOT_IN_GRAPH;
            }
            if (pin.Direction != PinDirection.Output)
            {
                return HResult.VFW_E_INVALID_DIRECTION;
            }
            if (pin.Peer != null)
            {
                return HResult.VFW_E_ALREADY_CONNECTED;
            }
            MediaKind kind = pin.CurrentKind();
            Guid major = kind != null ? kind.Major : Guid.Empty;
            HashSet<StandInFilter> upstream = Upstream(pin.Filter);

            StandInPin target = FreeInput(upstream, p => major != Guid.Empty && p.CurrentKind() != null && p.CurrentKind().Major == major)
                ?? FreeInput(upstream, p => p.CurrentKind() == null);
            if (target == null)
            {
                StandInFilter sink = Filters.Find(f => f.IsSink && !upstream.Contains(f));
                if (sink != null)
                {
                    target = sink.AddPin(StandInFilter.PinNameForMajorType(major, PinDirection.Input), PinDirection.Input, Guid.Empty);
                }
            }
            if (target == null)
            {
                StandInFilter renderer;
                if (major == MediaType.Video)
                {
                    renderer = new StandInFilter(StandInClsid.VideoRendererDefault, "Video Renderer");
                }
                else if (major == MediaType.Audio)
                {
                    renderer = new StandInFilter(StandInClsid.DSoundRender, "Default DirectSound Device");
                }
                else
                {
                    renderer = new StandInFilter(StandInClsid.NullRenderer, "Null Renderer");
                }
                AddFilter(renderer, null);
                target = renderer.AddPin("Input", PinDirection.Input, Guid.Empty);
            }
            return StandInPin.Link(pin, target, null);
        }

        private StandInPin FreeInput(HashSet<StandInFilter> excluded, Predicate<StandInPin> accept)
        {
            foreach (StandInFilter filter in Filters)
            {
                if (excluded.Contains(filter))
                {
                    continue;
                }
                foreach (StandInPin pin in filter.Pins)
                {
                    if (pin.Direction == PinDirection.Input && pin.Peer == null && accept(pin))
                    {
                        return pin;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The filter and every filter upstream of it.
        /// </summary>
        internal static HashSet<StandInFilter> Upstream(StandInFilter start)
        {
            HashSet<StandInFilter> seen = new HashSet<StandInFilter>();
            Stack<StandInFilter> pending = new Stack<StandInFilter>();
            pending.Push(start);
            while (pending.Count > 0)
            {
                StandInFilter filter = pending.Pop();
                if (!seen.Add(filter))
                {
                    continue;
                }
                foreach (StandInPin pin in filter.Pins)
                {
                    if (pin.Direction == PinDirection.Input && pin.Peer != null)
                    {
                        pending.Push(pin.Peer.Filter);
                    }
                }
            }
            return seen;
        }

        public int RenderFile(string lpcwstrFile, string lpcwstrPlayList)
        {
            IBaseFilter source;
            int hr = AddSourceFilter(lpcwstrFile, null, out source);
            if (hr < 0)
            {
                return hr;
            }
            foreach (StandInPin pin in ((StandInFilter)source).Pins.ToArray())
            {
                if (pin.Direction == PinDirection.Output && pin.Peer == null)
                {
                    hr = Render(pin);
                    if (hr < 0)
                    {
                        return hr;
                    }
                }
            }
            return HResult.S_OK;
        }

        public int AddSourceFilter(string lpcwstrFileName, string lpcwstrFilterName, out IBaseFilter ppFilter)
        {
            ppFilter = null;
            if (lpcwstrFileName == null)
            {
                return HResult.E_POINTER;
            }
            if (!File.Exists(lpcwstrFileName))
            {
                return HResult.FileNotFound;
            }
            string extension = (Path.GetExtension(lpcwstrFileName) ?? string.Empty).ToLowerInvariant();
            StandInFilter source = extension == ".dvr-ms" || extension == ".wtv"
                ? new StandInFilter(StandInClsid.StreamBufferSource, "Stream Buffer Source")
                : new StandInFilter(StandInClsid.AsyncReader, "File Source (Async.)");
            int hr = ((IFileSourceFilter)source).Load(lpcwstrFileName, null);
            if (hr < 0)
            {
                return hr;
            }
            hr = AddFilter(source, lpcwstrFilterName ?? lpcwstrFileName);
            if (hr < 0)
            {
                return hr;
            }
            ppFilter = source;
            return HResult.S_OK;
        }

        #endregion

        #region Running

        private bool HasSink()
        {
            return Filters.Exists(f => f.IsSink);
        }

        private long Duration()
        {
            long bytes = 0;
            bool anySource = false;
            foreach (StandInFilter filter in Filters)
            {
                if (filter.IsSource)
                {
                    anySource = true;
                    bytes += SourceLength(filter.SourceFile);
                }
            }
            if (!anySource)
            {
                return 0;
            }
            return Math.Max(UnitsPerSecond, (long)((decimal)bytes * UnitsPerSecond / BytesPerSecond));
        }

        private static long SourceLength(string file)
        {
            try
            {
                FileInfo info = new FileInfo(file);
                return info.Exists ? info.Length : 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Brings the position up to date and queues Complete when it reaches the duration.
        /// Called with _sync held.
        /// </summary>
        private void Update()
        {
            long duration = Duration();
            if (_worker != null || _completed)
            {
                if (_bytesTotal > 0)
                {
                    _position = (long)((decimal)duration * Interlocked.Read(ref _bytesDone) / _bytesTotal);
                }
                if (_completed)
                {
                    if (_completion == EventCode.Complete)
                    {
                        _position = duration;
                    }
                    if (!_completeQueued)
                    {
                        _completeQueued = true;
                        _events.Enqueue(new KeyValuePair<EventCode, int>(_completion, _completionHr));
                    }
                }
                return;
            }
            if (_state == FilterState.Running)
            {
                long now = _clock.Elapsed.Ticks;
                _position = Math.Min(duration, _position + (now - _anchorTicks));
                _anchorTicks = now;
                if (_position >= duration && !_completeQueued)
                {
                    _completeQueued = true;
                    _events.Enqueue(new KeyValuePair<EventCode, int>(EventCode.Complete, HResult.S_OK));
                }
            }
        }

        public int Run()
        {
            lock (_sync)
            {
                if (_state == FilterState.Running)
                {
                    return HResult.S_OK;
                }
                bool resume = _state == FilterState.Paused;
                _state = FilterState.Running;
                if (HasSink())
                {
                    if (resume && (_worker != null || _completed))
                    {
                        _workerGate.Set();
                        return HResult.S_OK;
                    }
                    StartWorker();
                    return HResult.S_OK;
                }
                _anchorTicks = _clock.Elapsed.Ticks;
                if (_position < Duration())
                {
                    _completeQueued = false;
                }
                Update();
                Monitor.PulseAll(_sync);
            }
            return HResult.S_OK;
        }

        public int Pause()
        {
            lock (_sync)
            {
                Update();
                _state = FilterState.Paused;
                _workerGate.Reset();
            }
            return HResult.S_OK;
        }

        public int Stop()
        {
            Thread worker;
            lock (_sync)
            {
                Update();
                worker = _worker;
                _cancel = true;
                _workerGate.Set();
            }
            if (worker != null)
            {
                worker.Join();
            }
            lock (_sync)
            {
                _worker = null;
                _cancel = false;
                _completed = false;
                _state = FilterState.Stopped;
                _events.Clear();
                Monitor.PulseAll(_sync);
            }
            return HResult.S_OK;
        }

        /// <summary>
        /// One job per sink: its file name and the source files upstream of it, in the order the
        /// sources were added to the graph.
        /// </summary>
        private List<KeyValuePair<string, List<string>>> SinkJobs()
        {
            List<KeyValuePair<string, List<string>>> jobs = new List<KeyValuePair<string, List<string>>>();
            foreach (StandInFilter sink in Filters)
            {
                if (!sink.IsSink)
                {
                    continue;
                }
                HashSet<StandInFilter> upstream = Upstream(sink);
                List<string> sources = new List<string>();
                foreach (StandInFilter filter in Filters)
                {
                    if (filter != sink && filter.IsSource && upstream.Contains(filter))
                    {
                        sources.Add(filter.SourceFile);
                    }
                }
                if (sources.Count > 0)
                {
                    jobs.Add(new KeyValuePair<string, List<string>>(sink.SinkFile, sources));
                }
            }
            return jobs;
        }

        /// <summary>
        /// Called with _sync held.
        /// </summary>
        private void StartWorker()
        {
            List<KeyValuePair<string, List<string>>> jobs = SinkJobs();
            long total = 0;
            foreach (KeyValuePair<string, List<string>> job in jobs)
            {
                foreach (string source in job.Value)
                {
                    total += SourceLength(source);
                }
            }
            _bytesTotal = total;
            _bytesDone = 0;
            _position = 0;
            _completed = false;
            _completeQueued = false;
            _cancel = false;
            _workerGate.Set();
            _worker = new Thread(() => WriteSinks(jobs));
            _worker.IsBackground = true;
            _worker.Name = "Stand-in filter graph";
            _worker.Start();
        }

        private void WriteSinks(List<KeyValuePair<string, List<string>>> jobs)
        {
            EventCode result = EventCode.Complete;
            int hr = HResult.S_OK;
            try
            {
                byte[] buffer = new byte[CopyChunk];
                foreach (KeyValuePair<string, List<string>> job in jobs)
                {
                    using (FileStream output = new FileStream(job.Key, FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        foreach (string source in job.Value)
                        {
                            using (FileStream input = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                int read;
                                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    _workerGate.WaitOne();
                                    if (_cancel)
                                    {
                                        return;
                                    }
                                    output.Write(buffer, 0, read);
                                    Interlocked.Add(ref _bytesDone, read);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = EventCode.ErrorAbort;
                hr = Marshal.GetHRForException(ex);
                if (hr >= 0)
                {
                    hr = HResult.E_FAIL;
                }
            }
            lock (_sync)
            {
                if (_cancel)
                {
                    return;
                }
                _completion = result;
                _completionHr = hr;
                _completed = true;
                _worker = null;
                Update();
                Monitor.PulseAll(_sync);
            }
        }

        #endregion

        #region Events

        public int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout)
        {
            long deadline = msTimeout < 0 ? long.MaxValue : _clock.ElapsedMilliseconds + msTimeout;
            lock (_sync)
            {
                while (true)
                {
                    Update();
                    if (_events.Count > 0)
                    {
                        KeyValuePair<EventCode, int> next = _events.Dequeue();
                        lEventCode = next.Key;
                        lParam1 = new IntPtr(next.Value);
                        lParam2 = IntPtr.Zero;
                        return HResult.S_OK;
                    }
                    long remaining = deadline - _clock.ElapsedMilliseconds;
                    if (remaining <= 0)
                    {
                        lEventCode = 0;
                        lParam1 = IntPtr.Zero;
                        lParam2 = IntPtr.Zero;
                        return HResult.E_ABORT;
                    }
                    Monitor.Wait(_sync, (int)Math.Min(remaining, WaitSlice()));
                }
            }
        }

        /// <summary>
        /// How long to sleep before the position may have reached the end (playback), in ms.
        /// </summary>
        private long WaitSlice()
        {
            if (_state == FilterState.Running && _worker == null && !_completed)
            {
                long left = (Duration() - _position) / 10000;
                return Math.Max(1, Math.Min(left + 1, int.MaxValue));
            }
            return 200;
        }

        public int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2)
        {
            return HResult.S_OK;
        }

        #endregion

        #region Seeking

        public int GetDuration(out long pDuration)
        {
            lock (_sync)
            {
                pDuration = Duration();
            }
            return HResult.S_OK;
        }

        public int GetCurrentPosition(out long pCurrent)
        {
            lock (_sync)
            {
                Update();
                pCurrent = _position;
            }
            return HResult.S_OK;
        }

        public int SetPositions(DsLong pCurrent, AMSeekingSeekingFlags dwCurrentFlags, DsLong pStop, AMSeekingSeekingFlags dwStopFlags)
        {
            AMSeekingSeekingFlags positioning = dwCurrentFlags & AMSeekingSeekingFlags.PositioningBitsMask;
            if (positioning == AMSeekingSeekingFlags.NoPositioning)
            {
                return HResult.S_OK;
            }
            if (pCurrent == null)
            {
                return HResult.E_POINTER;
            }
            lock (_sync)
            {
                Update();
                long duration = Duration();
                long target = positioning == AMSeekingSeekingFlags.AbsolutePositioning
                    ? pCurrent.ToInt64()
                    : _position + pCurrent.ToInt64();
                _position = Math.Max(0, Math.Min(duration, target));
                _anchorTicks = _clock.Elapsed.Ticks;
                if (_worker == null && !_completed && _position < duration)
                {
                    _completeQueued = false;
                }
                Monitor.PulseAll(_sync);
            }
            return HResult.S_OK;
        }

        /// <summary>
        /// The clock is ignored here, and playback position follows the internal Stopwatch.
        /// DirectShow would make the given clock the graph's reference clock.
        /// </summary>
        public int SetSyncSource(IReferenceClock pClock)
        {
            return HResult.S_OK;
        }

        #endregion

        #region Video window (nothing is drawn)

        /// <summary>
        /// All IVideoWindow calls are accepted and ignored here, even when the graph holds no video
        /// renderer. DirectShow forwards them to the renderer and fails with E_NOINTERFACE when
        /// there is none.
        /// </summary>
        public int put_Owner(IntPtr Owner)
        {
            return HResult.S_OK;
        }

        public int put_WindowStyle(WindowStyle WindowStyle)
        {
            return HResult.S_OK;
        }

        public int SetWindowPosition(int Left, int Top, int Width, int Height)
        {
            return HResult.S_OK;
        }

        public int put_Visible(OABool Visible)
        {
            return HResult.S_OK;
        }

        public int put_MessageDrain(IntPtr Drain)
        {
            return HResult.S_OK;
        }

        #endregion

        /// <summary>
        /// The service object is neither kept nor handed out in this stub, whereas DirectShow
        /// registers it so that filters can query the graph for it.
        /// </summary>
        public int RegisterService(Guid guidService, object pUnkObject)
        {
            return HResult.S_OK;
        }
    }

    /// <summary>
    /// The capture graph builder (CLSID_CaptureGraphBuilder2); only output-file setup.
    /// </summary>
    public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
    {
        private FilterGraph _graph;

        /// <summary>
        /// Only a FilterGraph from this stub is accepted, and any other graph gives E_POINTER.
        /// DirectShow accepts any IGraphBuilder.
        /// </summary>
        public int SetFiltergraph(IGraphBuilder pfg)
        {
            FilterGraph graph = pfg as FilterGraph;
            if (graph == null)
            {
                return HResult.E_POINTER;
            }
            if (_graph != null)
            {
                return HResult.E_UNEXPECTED;
            }
            _graph = graph;
            return HResult.S_OK;
        }

        public int SetOutputFileName(Guid pType, string lpstrFile, out IBaseFilter ppf, out IFileSinkFilter ppSink)
        {
            ppf = null;
            ppSink = null;
            if (lpstrFile == null)
            {
                return HResult.E_POINTER;
            }
            if (_graph == null)
            {
                _graph = new FilterGraph();
            }
            if (pType == MediaSubType.Asf)
            {
                StandInFilter writer = new StandInFilter(StandInClsid.WMAsfWriter, "WM ASF Writer");
                int hr = _graph.AddFilter(writer, null);
                if (hr < 0)
                {
                    return hr;
                }
                ((IFileSinkFilter)writer).SetFileName(lpstrFile, null);
                ppf = writer;
                ppSink = writer;
                return HResult.S_OK;
            }
            if (pType == MediaSubType.Avi)
            {
                AviDest mux = new AviDest();
                FileWriter writer = new FileWriter();
                int hr = _graph.AddFilter(mux, null);
                if (hr >= 0)
                {
                    hr = _graph.AddFilter(writer, null);
                }
                if (hr >= 0)
                {
                    hr = StandInPin.Link(mux.PinByDirection(PinDirection.Output, 0), writer.PinByDirection(PinDirection.Input, 0), null);
                }
                if (hr < 0)
                {
                    return hr;
                }
                ((IFileSinkFilter)writer).SetFileName(lpstrFile, null);
                ppf = mux;
                ppSink = writer;
                return HResult.S_OK;
            }
            // Any type other than ASF or AVI fails here with E_INVALIDARG. DirectShow treats such
            // a GUID as the class id of a multiplexer filter to create and connect to a file
            // writer.
            return HResult.E_INVALIDARG;
        }
    }
}
