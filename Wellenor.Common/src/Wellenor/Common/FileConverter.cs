using System;

using DirectShowLib;

namespace Wellenor.Common
{
    /// <summary>
    /// Base of the converters: DoWork builds and runs a DirectShow graph from InputFilePath to
    /// OutputFilePath, and RunGraph reports its progress through ProgressChanged.
    /// </summary>
    public abstract class FileConverter : IDisposable
    {
        private const int POLL_INTERVAL = 500;

        private string _inputFilePath;
        private string _outputFilePath;
        private DisposalCleanup _disposalCleanup = new DisposalCleanup();
        private bool _disposed;

        public event ProgressChangedEventHandler ProgressChanged;

        protected FileConverter()
        {
        }

        protected FileConverter(string input, string output)
        {
            _inputFilePath = input;
            _outputFilePath = output;
        }

        public string InputFilePath
        {
            get { return _inputFilePath; }
            set { _inputFilePath = value; }
        }

        public string OutputFilePath
        {
            get { return _outputFilePath; }
            set { _outputFilePath = value; }
        }

        /// <summary>
        /// Objects freed when the converter is disposed.
        /// </summary>
        protected DisposalCleanup DisposalCleanup
        {
            get { return _disposalCleanup; }
        }

        /// <summary>
        /// Runs the conversion and returns what DoWork returns.
        /// </summary>
        public object Convert()
        {
            return DoWork();
        }

        protected abstract object DoWork();

        protected void OnProgressChanged(int percent)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressChangedEventArgs(percent));
            }
        }

        protected void RunGraph(IGraphBuilder graphBuilder)
        {
            RunGraph(graphBuilder, null, CompleteBehaviour.Stop);
        }

        protected void RunGraph(IGraphBuilder graphBuilder, CompleteBehaviour behaviour)
        {
            RunGraph(graphBuilder, null, behaviour);
        }

        /// <summary>
        /// Runs the graph until it reports completion, raising ProgressChanged as the position
        /// moves. The position is read from seekableFilter when it can seek, else from the graph.
        /// </summary>
        protected void RunGraph(IGraphBuilder graphBuilder, IBaseFilter seekableFilter, CompleteBehaviour behaviour)
        {
            IMediaControl mediaControl = (IMediaControl)graphBuilder;
            IMediaEvent mediaEvent = (IMediaEvent)graphBuilder;
            IMediaSeeking mediaSeeking = (seekableFilter as IMediaSeeking) ?? (graphBuilder as IMediaSeeking);
            int lastPercent = -1;

            int hr = mediaControl.Run();
            DsError.ThrowExceptionForHR(hr);

            while (true)
            {
                EventCode code;
                IntPtr param1, param2;

                if (mediaEvent.GetEvent(out code, out param1, out param2, POLL_INTERVAL) == 0)
                {
                    mediaEvent.FreeEventParams(code, param1, param2);

                    if (code == EventCode.ErrorAbort || code == EventCode.UserAbort)
                    {
                        mediaControl.Stop();
                        throw new ApplicationException(string.Format("The graph stopped with event {0} (0x{1:X8})", code, param1.ToInt32()));
                    }

                    if (code == EventCode.Complete)
                    {
                        if (behaviour == CompleteBehaviour.ImmediateExit)
                        {
                            return;
                        }
                        if (behaviour == CompleteBehaviour.UseStatus)
                        {
                            DsError.ThrowExceptionForHR(param1.ToInt32());
                        }
                        if (behaviour != CompleteBehaviour.Nothing)
                        {
                            mediaControl.Stop();
                        }
                        OnProgressChanged(100);
                        return;
                    }
                }

                if (mediaSeeking != null)
                {
                    long duration, position;
                    if (mediaSeeking.GetDuration(out duration) == 0 && duration > 0 && mediaSeeking.GetCurrentPosition(out position) == 0)
                    {
                        int percent = (int)Math.Min(100, position * 100 / duration);
                        if (percent != lastPercent)
                        {
                            lastPercent = percent;
                            OnProgressChanged(percent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Connects the output pin srcPinName of source to the input pin dstPinName of destination.
        /// </summary>
        protected void Connect(IGraphBuilder graphBuilder, IBaseFilter source, string srcPinName, IBaseFilter destination, string dstPinName)
        {
            IPin srcPin = DsFindPin.ByName(source, srcPinName);
            if (srcPin == null)
            {
                throw new ApplicationException(string.Format("Pin {0} not found", srcPinName));
            }
            _disposalCleanup.Add(srcPin);

            IPin dstPin = DsFindPin.ByName(destination, dstPinName);
            if (dstPin == null)
            {
                throw new ApplicationException(string.Format("Pin {0} not found", dstPinName));
            }
            _disposalCleanup.Add(dstPin);

            int hr = graphBuilder.Connect(srcPin, dstPin);
            DsError.ThrowExceptionForHR(hr);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                _disposalCleanup.Dispose();
                _disposed = true;
            }
        }
    }
}
