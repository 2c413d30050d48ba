/*
 * Remuxes one or more input files into a single AVI, MKV or MP4 file by building and running a
 * DirectShow filter graph. DoWork adds a source filter for each input and adds the muxer and
 * file-writing sink for TargetContainer. It connects each source's output to free muxer inputs,
 * inserting a decrypt filter for encrypted streams from one source filter class, then links the
 * muxer to the sink and runs the graph. The graph, muxer and sink live in fields and are released
 * by Dispose after DoWork, while DoWork releases the per-file source filters itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using zaltaNia.DvrmsToolbox.Shared;
using Wellenor.Common;
using Wellenor.Plugins;
using DirectShowLib;
using DirectShowLib.Utils;

namespace zaltania.AdvancedActions
{
    public class VideoMuxer : pConverter
    {
        /// <summary>
        /// Defaults to the first enum member, AVI, when never set.
        /// </summary>
        private Container _targetContainer;
        /// <summary>
        /// Applied only when the target is AVI and the muxer exposes IConfigInterleaving.
        /// </summary>
        private InterleavingMode _aviInterleave;
        /// <summary>
        /// Each entry gets its own source filter, and the first one is also passed to the base
        /// constructor as the input file.
        /// </summary>
        private List<string> fileList;
        private IGraphBuilder graph;
        private IBaseFilter sink;
        private IBaseFilter muxer;
        private DsROTEntry rot;
        private bool disposed;

        /// <summary>
        /// Loads the MKV and MP4 muxers into the graph. Dispose releases the filters before it
        /// disposes the loader.
        /// </summary>
        private URCOMLoader _loader = new URCOMLoader();

        public Container TargetContainer
        {
            get { return _targetContainer; }
            set { _targetContainer = value; }
        }

        public InterleavingMode AviInterleaveMode
        {
            get { return _aviInterleave; }
            set { _aviInterleave = value; }
        }

        /// <summary>
        /// Only the first file is checked for existence. A missing later file surfaces in DoWork,
        /// when its source filter cannot be added.
        /// </summary>
        public VideoMuxer(List<string> inputFiles, string outputFile)
            : base(inputFiles[0], outputFile)
        {
            if (inputFiles.Count < 1 || !File.Exists(inputFiles[0]))
            {
                throw new FileNotFoundException("File not found", inputFiles[0]);
            }

            fileList = inputFiles;
        }

        /// <summary>
        /// Releases the graph objects that DoWork left in fields, and the disposed flag turns a
        /// second call into a no-op. The rot entry goes first, so the graph leaves the running
        /// object table before it is released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!disposed)
                {
                    if (rot != null)
                    {
                        rot.Dispose();
                    }

                    // For MKV the muxer and sink are the same filter, so the muxer is released
                    // separately only when it is a different object, and the shared reference is
                    // released once.
                    if (muxer != null && sink != muxer)
                    {
                        Marshal.ReleaseComObject(muxer);
                    }

                    if (sink != null)
                    {
                        Marshal.ReleaseComObject(sink);
                    }

                    if (_loader != null)
                    {
                        _loader.Dispose();
                    }

                    if (graph != null)
                    {
                        Marshal.ReleaseComObject(graph);
                    }
                }

                disposed = true;
            }
        }

        protected override object DoWork()
        {
            // Collects the source filters so the finally block can release them whether or not the
            // graph ran.
            List<IBaseFilter> filters = new List<IBaseFilter>();

            try
            {
                int hr = 0;

                graph = (IGraphBuilder) new FilterGraph();
                // Registers the graph in the running object table so external graph tools can
                // inspect it while it runs; Dispose removes the entry.
                rot = new DsROTEntry(graph);

                // Load source filters
                foreach (string file in fileList)
                {
                    // A .srt file gets the SRT source only when muxing to MKV; for any other
                    // target it goes through AddSourceFilter like every other file.
                    IBaseFilter src;

                    if (Path.GetExtension(file).ToLower() == ".srt" && TargetContainer == Container.MKV)
                    {
                        AMMediaType mt = new AMMediaType();
                        src = FilterGraphTools.AddFilterFromClsid(graph, MPC.SRTSource, "SRTSource");

                        hr = ((IFileSourceFilter)src).Load(file, mt);
                        DsError.ThrowExceptionForHR(hr);
                    }
                    else
                    {
                        // DirectShow picks a source filter for the file, and a failing HRESULT
                        // throws here, which ends DoWork.
                        hr = graph.AddSourceFilter(file, "Source", out src);
                        DsError.ThrowExceptionForHR(hr);
                    }

                    filters.Add(src);
                }
                
                // Add muxer
                switch (TargetContainer)
                {
                    // A Container value with no case here (MPG, TS, Dump, WMV) leaves muxer and
                    // sink null, so the SetFileName call below fails and DoWork throws.
                    case Container.AVI:
                        muxer = (IBaseFilter) new AviDest();
                        hr = graph.AddFilter(muxer, "AVI Muxer");
                        DsError.ThrowExceptionForHR(hr);

                        // The AVI muxer's optional configuration interfaces are queried with as,
                        // so a muxer that lacks one skips that setting.
                        var compatIndex = muxer as IConfigAviMux;
                        if (compatIndex != null)
                        {
                            bool currValue;
                            hr = compatIndex.GetOutputCompatibilityIndex(out currValue);
                            DsError.ThrowExceptionForHR(hr);
                            // The compatibility index is turned on when the value read is off.
                            if (!currValue)
                            {
                                hr = compatIndex.SetOutputCompatibilityIndex(true);
                                DsError.ThrowExceptionForHR(hr);
                            }
                        }

                        var interleaveMode = muxer as IConfigInterleaving;
                        if (interleaveMode != null)
                        {
                            hr = interleaveMode.put_Mode(AviInterleaveMode);
                            DsError.ThrowExceptionForHR(hr);
                        }

                        sink = (IBaseFilter) new FileWriter();
                        hr = graph.AddFilter(sink, "File Sink");
                        DsError.ThrowExceptionForHR(hr);
                        break;

                    case Container.MKV:
                        // The filter loaded here writes the file itself, so it serves as both
                        // muxer and sink.
                        sink = _loader.LoadFilter(Haali.Muxer, graph);
                        muxer = sink;
                        break;

                    case Container.MP4:
                        muxer = _loader.LoadFilter(GDCL.MP4Muxer, graph);
                        sink = (IBaseFilter) new FileWriter();
                        hr = graph.AddFilter(sink, "File Sink");
                        DsError.ThrowExceptionForHR(hr);
                        break;
                }
                
                // Set output filename
                hr = ((IFileSinkFilter)sink).SetFileName(OutputFilePath, null);
                // Each case must provide a sink that implements IFileSinkFilter, and the output
                // path is set before any pin is connected.
                DsError.ThrowExceptionForHR(hr);

                // Connect filters
                foreach (IBaseFilter filter in filters)
                {
                    // The class ID decides whether this source takes the pin-by-pin path with
                    // optional decryption or the simpler first-output-pin path further down.
                    hr = filter.GetClassID(out var classId);
                    DsError.ThrowExceptionForHR(hr);

                    // Use decryption filter if MC format
                    if (classId == new Guid("C9F5FE02-F851-4EB5-99EE-AD602AF1E619"))
                    {
                        // Pins and media types are fetched one at a time, and the enumerator
                        // writes the fetched count into a four-byte CoTaskMem block that is read
                        // back and freed after each Next call. A count of zero ends the loop:
                        // ThrowExceptionForHR throws only on failure codes, so the S_FALSE that
                        // ends enumeration passes through.
                        IEnumPins pinEnum = null;
                        IPin[] pinList = new IPin[1];
                        int iFetched = 0;

                        try
                        {
                            filter.EnumPins(out pinEnum);
                            pinEnum.Reset();

                            IntPtr fetched = Marshal.AllocCoTaskMem(4);

                            try
                            {
                                hr = pinEnum.Next(1, pinList, fetched);
                                DsError.ThrowExceptionForHR(hr);
                                iFetched = Marshal.ReadInt32(fetched);
                            }
                            finally
                            {
                                Marshal.FreeCoTaskMem(fetched);
                            }
                            
                            while (iFetched != 0)
                            {
                                // Every pin the enumerator yields is handled here, input or
                                // output, since EnumPins does not filter by direction.
                                IPin pDemuxOut = pinList[0];
                                IEnumMediaTypes pMediaTypeEnum = null;

                                try
                                {
                                    int iMediaTypes = 0;
                                    pDemuxOut.EnumMediaTypes(out pMediaTypeEnum);
                                    AMMediaType[] mediatypes = new AMMediaType[1];
                                    IntPtr fetchedMT = Marshal.AllocCoTaskMem(4);

                                    try
                                    {
                                        hr = pMediaTypeEnum.Next(1, mediatypes, fetchedMT);
                                        DsError.ThrowExceptionForHR(hr);
                                        iMediaTypes = Marshal.ReadInt32(fetchedMT);
                                    }
                                    finally
                                    {
                                        Marshal.FreeCoTaskMem(fetchedMT);
                                    }
                                    
                                    // For each media type the pin offers, the stream may be routed
                                    // through a decrypt filter and is then offered to the first
                                    // unconnected muxer input.
                                    while (iMediaTypes != 0)
                                    {
                                        AMMediaType mediatype = mediatypes[0];
                                        IBaseFilter pDecrypt = null;
                                        IPin pDecryptIn = null;
                                        IPin pMuxIn = null;

                                        try
                                        {
                                            Guid type = mediatype.formatType;

                                            // Either encrypted format type triggers decryption.
                                            // The filter chosen depends on whether InputFilePath,
                                            // the first input file, validates as DVR-MS, not on
                                            // the file behind the current source.
                                            if (type == MC.BDAEncryptFormat ||
                                                type == MC.PBDAEncryptFormat)
                                            {
                                                pDecrypt = null;
                                                lows.Info("File needs decrypt filters");

                                                if (BaseSettings.ValidateDvrmsFile(InputFilePath, false))
                                                {
                                                    lows.Info("DVR-MS file, add BDA Decrypt");
                                                    //Add decryption
                                                    pDecrypt = new DTFilter() as IBaseFilter;
                                                    hr = graph.AddFilter(pDecrypt, Guid.NewGuid().ToString());
                                                    DsError.ThrowExceptionForHR(hr);
                                                }
                                                else
                                                {
                                                    lows.Info("WTV file, add PBDA Decrypt");
                                                    //Add decryption
                                                    pDecrypt = FilterGraphTools.AddFilterByDevicePath(graph, "@device:sw:{4A56AF32-C21F-11DB-96FA-005056C00008}\\PBDA DTFilter", "Decrypt");
                                                }
                                               
                                                pDecryptIn = DsFindPin.ByDirection(pDecrypt, PinDirection.Input, 0);
                                                    
                                                // The source pin is connected to the decrypt input,
                                                // then released and replaced by the decrypt output,
                                                // so the muxer connection below starts from
                                                // decrypted data.
                                                hr = graph.Connect(pDemuxOut, pDecryptIn);
                                                DsError.ThrowExceptionForHR(hr);

                                                Marshal.ReleaseComObject(pDemuxOut);
                                                pDemuxOut = null;
                                                pDemuxOut = DsFindPin.ByDirection(pDecrypt, PinDirection.Output, 0);
                                            }

                                            // Connect to muxer
                                            pMuxIn = DsFindPin.ByConnectionStatus(
                                                muxer, PinConnectedStatus.Unconnected, PinDirection.Input, 0);

                                            // When the muxer has no free input, the stream stays
                                            // unconnected and no error is raised.
                                            if (pMuxIn != null)
                                            {
                                                hr = graph.Connect(pDemuxOut, pMuxIn);
                                                DsError.ThrowExceptionForHR(hr);
                                            }
                                        }
                                        finally
                                        {
                                            // These release only the local references; the graph
                                            // keeps its own reference to the decrypt filter it was
                                            // given, so the filter stays in the graph.
                                            if (pDecrypt != null)
                                            {
                                                Marshal.ReleaseComObject(pDecrypt);
                                            }

                                            if (pDecryptIn != null)
                                            {
                                                Marshal.ReleaseComObject(pDecryptIn);
                                            }

                                            if (pMuxIn != null)
                                            {
                                                Marshal.ReleaseComObject(pMuxIn);
                                            }

                                            // Frees the format block of the media type the
                                            // enumerator returned and clears the slot before the
                                            // next Next call reuses the array.
                                            DsUtils.FreeAMMediaType(mediatypes[0]);
                                            mediatypes[0] = null;
                                        }

                                        fetchedMT = Marshal.AllocCoTaskMem(4);

                                        try
                                        {
                                            hr = pMediaTypeEnum.Next(1, mediatypes, fetchedMT);
                                            DsError.ThrowExceptionForHR(hr);
                                            iMediaTypes = Marshal.ReadInt32(fetchedMT);
                                        }
                                        finally
                                        {
                                            Marshal.FreeCoTaskMem(fetchedMT);
                                        }
                                    }
                                }
                                finally
                                {
                                    using (DisposalCleanup dc = new DisposalCleanup())
                                    {
                                        dc.Add(pMediaTypeEnum);
                                    }

                                    // By now pDemuxOut may hold the decrypt output pin rather than
                                    // the source pin; either way it is the one reference still
                                    // held for this pin.
                                    if (pDemuxOut != null)
                                    {
                                        Marshal.ReleaseComObject(pDemuxOut);
                                    }

                                    pDemuxOut = null;
                                }

                                fetched = Marshal.AllocCoTaskMem(4);

                                try
                                {
                                    hr = pinEnum.Next(1, pinList, fetched);
                                    DsError.ThrowExceptionForHR(hr);
                                    iFetched = Marshal.ReadInt32(fetched);
                                }
                                finally
                                {
                                    Marshal.FreeCoTaskMem(fetched);
                                }
                            }
                        }
                        finally
                        {
                            if (pinEnum != null)
                            {
                                Marshal.ReleaseComObject(pinEnum);
                            }
                        }

                        // Skips the generic connection below, which would otherwise try to connect
                        // this source a second time.
                        continue;
                    }

                    // Connect to muxer
                    IPin filterOut = null;
                    IPin muxIn = null;
                    
                    // Only the source's first output pin is connected, to the first unconnected
                    // muxer input. Any further output pins stay unconnected, and a source with no
                    // output pin or a muxer with no free input is passed over without an error.
                    try
                    {
                        filterOut = DsFindPin.ByDirection(filter, PinDirection.Output, 0);

                        if (filterOut != null)
                        {
                            muxIn = DsFindPin.ByConnectionStatus(
                                muxer, PinConnectedStatus.Unconnected, PinDirection.Input, 0);
                        }

                        if (filterOut != null && muxIn != null)
                        {
                            hr = graph.Connect(filterOut, muxIn);
                            DsError.ThrowExceptionForHR(hr);
                        }
                    }
                    finally
                    {
                        if (filterOut != null)
                        {
                            Marshal.ReleaseComObject(filterOut);
                        }

                        filterOut = null;
                        
                        if (muxIn != null)
                        {
                            Marshal.ReleaseComObject(muxIn);
                        }

                        muxIn = null;
                    }
                }

                // Connect muxer to sink
                IPin muxOut = DsFindPin.ByConnectionStatus(
                    muxer, PinConnectedStatus.Unconnected, PinDirection.Output, 0);

                // Skipped when the muxer has no unconnected output pin. If the muxer has one but
                // the sink has no free input, sinkIn is null, Connect fails and DoWork throws.
                if (muxOut != null)
                {
                    IPin sinkIn = DsFindPin.ByConnectionStatus(
                        sink, PinConnectedStatus.Unconnected, PinDirection.Input, 0);

                    try
                    {
                        hr = graph.Connect(muxOut, sinkIn);
                        DsError.ThrowExceptionForHR(hr);
                    }
                    finally
                    {
                        if (muxOut != null)
                        {
                            Marshal.ReleaseComObject(muxOut);
                        }

                        if (sinkIn != null)
                        {
                            Marshal.ReleaseComObject(sinkIn);
                        }
                    }
                }

                // Add rendering to watch progress
                IBaseFilter audioRender = null;

                // The renderer is only added to the graph here, not connected. The local reference
                // is released at once because the graph keeps its own.
                try
                {
                    audioRender = FilterGraphTools.AddFilterByDevicePath(graph,
                                                                         "@device:cm:{E0F158E1-CB04-11D0-BD4E-00A0C911CE86}\\Default DirectSound Device",
                                                                         "Audio Render");
                }
                catch (Exception)
                {
                    // Ignore, file might not have audio
                }
                finally
                {
                    if (audioRender != null)
                    {
                        Marshal.ReleaseComObject(audioRender);
                    }
                }

                // Reached only after every earlier step succeeded. The sink is passed along with
                // the graph, with CompleteBehaviour.Stop as the completion setting.
                RunGraph(graph, sink, CompleteBehaviour.Stop); // Start capture
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with a message prefix and the original kept as
                // InnerException; graph, muxer and sink are left for Dispose.
                throw new Exception(string.Format("Error in Do Work - {0}", ex.Message), ex);
            }
            finally
            {
                // Free filters
                foreach (IBaseFilter filter in filters)
                {
                    // Only the source filters are released here; the graph keeps its own
                    // references until Dispose releases it.
                    if (filter != null)
                    {
                        Marshal.ReleaseComObject(filter);
                    }
                }
            }

            // Always returns null; the result is the file the sink writes.
            return null;
        }
    }
}
