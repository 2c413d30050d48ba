using System;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.Utils;
using Wellenor.Common;

namespace zaltaNia.DvrmsToolbox.Shared
{
    /// <summary>
    /// Plays a file in a control through a DirectShow graph: the graph renders the file (after
    /// adding the preferred filters, so that intelligent connect takes them first) and its video
    /// window is made a child of the owner control. Positions are in seconds.
    /// </summary>
    public class DxPlay : IDisposable
    {
        public delegate void DxPlayEvent(object sender);

        /// <summary>
        /// Raised on the owner's thread when the graph reports that playback completed or aborted.
        /// </summary>
        public event DxPlayEvent StopPlay;

        private const double UnitsPerSecond = 10000000;

        private Control _owner;
        private IGraphBuilder _graph;
        private IMediaControl _mediaControl;
        private IMediaEventEx _mediaEvent;
        private IMediaSeeking _mediaSeeking;
        private IVideoWindow _videoWindow;
        private Timer _eventTimer;
        private DisposalCleanup _cleanup = new DisposalCleanup();

        /// <param name="owner">The control the video is shown in</param>
        /// <param name="file">The file to play</param>
        /// <param name="preferredFilters">Filters to add before rendering, separated by ';': each a
        /// filter CLSID or the friendly name of a DirectShow filter</param>
        public DxPlay(Control owner, string file, string preferredFilters)
        {
            _owner = owner;

            try
            {
                _graph = (IGraphBuilder)new FilterGraph();
                _cleanup.Add(_graph);

                AddPreferredFilters(preferredFilters);

                DsError.ThrowExceptionForHR(_graph.RenderFile(file, null));

                _mediaControl = (IMediaControl)_graph;
                _mediaEvent = (IMediaEventEx)_graph;
                _mediaSeeking = (IMediaSeeking)_graph;

                // A file without video has no video window; the window calls then fail and are
                // not needed.
                _videoWindow = _graph as IVideoWindow;
                if (_videoWindow != null)
                {
                    _videoWindow.put_Owner(owner.Handle);
                    _videoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipSiblings | WindowStyle.ClipChildren);
                    _videoWindow.put_MessageDrain(owner.Handle);
                    PlaceVideoWindow();
                    _owner.Resize += new EventHandler(owner_Resize);
                }

                // IMediaEventEx has no window notification here, so the events are polled.
                _eventTimer = new Timer();
                _eventTimer.Interval = 100;
                _eventTimer.Tick += new EventHandler(eventTimer_Tick);
                _eventTimer.Enabled = true;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Length of the file in seconds.
        /// </summary>
        public double Duration
        {
            get
            {
                long duration;
                DsError.ThrowExceptionForHR(_mediaSeeking.GetDuration(out duration));
                return duration / UnitsPerSecond;
            }
        }

        /// <summary>
        /// Current playback position in seconds.
        /// </summary>
        public double Position
        {
            get
            {
                long position;
                DsError.ThrowExceptionForHR(_mediaSeeking.GetCurrentPosition(out position));
                return position / UnitsPerSecond;
            }
        }

        public void Start()
        {
            DsError.ThrowExceptionForHR(_mediaControl.Run());
        }

        public void Pause()
        {
            DsError.ThrowExceptionForHR(_mediaControl.Pause());
        }

        public void Stop()
        {
            DsError.ThrowExceptionForHR(_mediaControl.Stop());
        }

        /// <summary>
        /// Stops playback and goes back to the start of the file.
        /// </summary>
        public void Rewind()
        {
            Stop();
            GotoPosition(0);
        }

        /// <summary>
        /// Moves playback to the given second.
        /// </summary>
        public void GotoPosition(double seconds)
        {
            DsError.ThrowExceptionForHR(_mediaSeeking.SetPositions(new DsLong((long)(seconds * UnitsPerSecond)), AMSeekingSeekingFlags.AbsolutePositioning,
                null, AMSeekingSeekingFlags.NoPositioning));
        }

        /// <summary>
        /// Moves playback by the given seconds (negative goes back).
        /// </summary>
        public void ChangePosition(double seconds)
        {
            DsError.ThrowExceptionForHR(_mediaSeeking.SetPositions(new DsLong((long)(seconds * UnitsPerSecond)), AMSeekingSeekingFlags.RelativePositioning,
                null, AMSeekingSeekingFlags.NoPositioning));
        }

        public void Dispose()
        {
            if (_eventTimer != null)
            {
                _eventTimer.Enabled = false;
                _eventTimer.Dispose();
                _eventTimer = null;
            }

            if (_mediaControl != null)
            {
                _mediaControl.Stop();
                _mediaControl = null;
            }

            if (_videoWindow != null)
            {
                _owner.Resize -= new EventHandler(owner_Resize);
                _videoWindow.put_Visible(OABool.False);
                _videoWindow.put_Owner(IntPtr.Zero);
                _videoWindow = null;
            }

            _mediaEvent = null;
            _mediaSeeking = null;
            _graph = null;
            _cleanup.Dispose();
        }

        /// <summary>
        /// Adds each preferred filter to the graph. A CLSID makes the filter of that class; any
        /// other entry is looked up by friendly name among the DirectShow filters.
        /// </summary>
        private void AddPreferredFilters(string preferredFilters)
        {
            if (string.IsNullOrEmpty(preferredFilters))
            {
                return;
            }

            foreach (string filter in preferredFilters.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Guid clsid;
                IBaseFilter added;
                if (Guid.TryParse(filter, out clsid))
                {
                    added = FilterGraphTools.AddFilterFromClsid(_graph, clsid, filter);
                }
                else
                {
                    added = FilterGraphTools.AddFilterByName(_graph, FilterCategory.LegacyAmFilterCategory, filter);
                }
                _cleanup.Add(added);
            }
        }

        private void PlaceVideoWindow()
        {
            _videoWindow.SetWindowPosition(0, 0, _owner.ClientSize.Width, _owner.ClientSize.Height);
        }

        private void owner_Resize(object sender, EventArgs e)
        {
            if (_videoWindow != null)
            {
                PlaceVideoWindow();
            }
        }

        /// <summary>
        /// Takes the queued graph events; completion or an abort raises StopPlay.
        /// </summary>
        private void eventTimer_Tick(object sender, EventArgs e)
        {
            EventCode code;
            IntPtr param1, param2;

            while (_mediaEvent != null && _mediaEvent.GetEvent(out code, out param1, out param2, 0) == 0)
            {
                _mediaEvent.FreeEventParams(code, param1, param2);

                if (code == EventCode.Complete || code == EventCode.UserAbort || code == EventCode.ErrorAbort)
                {
                    if (StopPlay != null)
                    {
                        StopPlay(this);
                    }
                }
            }
        }
    }
}
