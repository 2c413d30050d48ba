/*
 * Builds and runs a DirectShow conversion graph. It starts from a saved graph file at GraphPath,
 * then lets subclasses add filters and sets the output file. If ConnectXml is null, the graph
 * builder renders the input file automatically. Otherwise the source filter's pins are wired to
 * the filters that the XML names, and each "connect" node is applied. Every filter then goes
 * through the SetFilterValues hook, the reference clock is optionally removed, and the graph runs.
 * SetGraphProperties uses the same graph file to show each filter's property pages and saves the
 * result back, so it is meant to run before DoWork. COM objects are collected in a DisposalCleanup
 * and released when its using block ends.
 */
using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DirectShowLib;
using DirectShowLib.DES;
using DirectShowLib.Utils;
using Wellenor.Common;
using Wellenor.Plugins;
using zaltaNia.DvrmsToolbox.Shared;
using MediaType=DirectShowLib.MediaType;

namespace zaltania.AdvancedActions
{
	public class GraphConvertor : pConverter
	{
        protected string _grfPath;
        protected XmlDocument _connectXml;
        /// <summary>
        /// When true, DoWork clears the graph's sync source so streams are not paced by a reference
        /// clock.
        /// </summary>
        protected bool _runAsFastAsPossible = false;

        /// <summary>
        /// Expected to hold "audio" and "video" nodes with dest and destpin attributes, plus
        /// "connect" nodes with src, dest, srcpin and destpin. Each is found anywhere in the
        /// document by a "//" query. Filter names use underscores where the graph names have
        /// spaces.
        /// </summary>
        public XmlDocument ConnectXml
        {
            get { return _connectXml; }
            set { _connectXml = value; }
        }
		public string GraphPath
        {
            get
            {
                return _grfPath;
            }
            set 
            {
                _grfPath = value;
            }
        }
        public bool RunAsFastAsPossible
        {
            get { return _runAsFastAsPossible; }
            set { _runAsFastAsPossible = value; }
        }

        /// <summary>
        /// Leaves GraphPath unset, so it must be assigned before DoWork or SetGraphProperties loads
        /// the graph file.
        /// </summary>
        public GraphConvertor(string inputFile, string outputFile) :base(inputFile,outputFile)
        {
		}

        public GraphConvertor(string GraphPath)
        {
            this.GraphPath = GraphPath;
        }

        /// <summary>
        /// Returns null on success; every failure is rethrown wrapped, as shown at the end of this
        /// method.
        /// </summary>
        protected override object DoWork()
        {
            try
            {
                using(DisposalCleanup dc = new DisposalCleanup())
                {
                    int hr;
                    IEnumFilters ppEnum;
                    IBaseFilter[] filters = new IBaseFilter[1];
                    IFilterGraph fg = (IFilterGraph)new FilterGraph();
                    dc.Add(fg);
                    // Registers the graph in the running object table so external graph tools can
                    // attach to it while it runs; dc disposes the entry afterwards.
                    DsROTEntry deRot = new DsROTEntry(fg);
                    dc.Add(deRot);
                    IGraphBuilder gb = (IGraphBuilder) fg;
                    // The file is loaded first so that the filters it holds, and those added by
                    // AddAdditionalFilters, already exist when the output file is set and when
                    // connections look filters up by name.
                    FilterGraphTools.LoadGraphFile(gb, GraphPath);
                    AddAdditionalFilters(dc, gb);
                    FilterGraphTools.SetGraphOutputFile(gb, OutputFilePath);
                    if(ConnectXml != null)
                    {
                        //connecting directly
                        int pincount = 0;
                        IPin[] pins = new IPin[1];
                        IBaseFilter decryptfilter = null;
                        string destpin = string.Empty;
                        string srcpin = string.Empty;
                        string destfilter = string.Empty;
                        string srcfilter = string.Empty;
                        bool decrypt = false;
                        // The source filter for the input file is added explicitly here; only the
                        // automatic path below leaves this to RenderFile.
                        hr = gb.AddSourceFilter(InputFilePath, null, out var privsource);
                        DsError.ThrowExceptionForHR(hr);
                        dc.Add(privsource);
                        hr = privsource.GetClassID(out var clsid);
                        DsError.ThrowExceptionForHR(hr);
                        // For this one source class ID the pins are walked one by one; any other
                        // source goes to the media-type search in the else branch.
                        if (clsid == new Guid("C9F5FE02-F851-4EB5-99EE-AD602AF1E619"))
                        {
                            hr = privsource.EnumPins(out var pipPins);
                            DsError.ThrowExceptionForHR(hr);
                            dc.Add(pipPins);
                            // Next fills pins[0], and the loop ends once Next leaves the slot
                            // null.
                            hr = pipPins.Next(1, pins, IntPtr.Zero);
                            DsError.ThrowExceptionForHR(hr);
                            while(pins[0] != null)
                            {
                                dc.Add(pins[0]);
                                // 1-based index that ties each enumerated pin to the source output
                                // named "DVR Out - n" and to the decrypt filter "decryptn". For
                                // example, the second pin uses "DVR Out - 2" and "decrypt2".
                                pincount++;
                                hr = pins[0].EnumMediaTypes(out var pipMediatypes);
                                DsError.ThrowExceptionForHR(hr);
                                dc.Add(pipMediatypes);
                                //get the formattype of the pin
                                var ptypes = new AMMediaType[1];
                                var formatType = string.Empty;
                                try
                                {
                                    // Only the pin's first media type is read, and its format type
                                    // GUID is lowercased so it can be compared with the string
                                    // literals below.
                                    hr = pipMediatypes.Next(1, ptypes, IntPtr.Zero);
                                    DsError.ThrowExceptionForHR(hr);
                                    formatType = ptypes[0].formatType.ToString().ToLower();
                                }
                                finally
                                {
                                    // Frees the media type's format block even when Next or the
                                    // read above throws.
                                    DsUtils.FreeAMMediaType(ptypes[0]);
                                }
                                //check if the pin is to be decrypted
                                if (formatType == "c4c4c4d1-0049-4e2b-98fb-9537f6ce516d")
                                {
                                    //find decrypt filter
                                    decrypt = true;
                                    // Each matching pin gets its own DTFilter, named per pin and
                                    // fed from that source pin through its "In(Enc/Tag)" input.
                                    // The filter's "Out" pin then supplies a new formatType, so
                                    // the audio or video choice below is made on the DTFilter
                                    // output rather than on the source pin.
                                    decryptfilter = (IBaseFilter)new DTFilter();
                                    dc.Add(decryptfilter);
                                    var fname = string.Format("decrypt{0}", pincount);
                                    gb.AddFilter(decryptfilter, fname);
                                    var dvrOutName = string.Format("DVR Out - {0}", pincount);
                                    Connect(gb, privsource, dvrOutName, decryptfilter, "In(Enc/Tag)");
                                    hr = decryptfilter.FindPin("Out",out var pin);
                                    DsError.ThrowExceptionForHR(hr);
                                    dc.Add(pin);
                                    hr = pin.EnumMediaTypes(out var penum);
                                    DsError.ThrowExceptionForHR(hr);
                                    dc.Add(penum);
                                    var pmediatypes = new AMMediaType[1];
                                    try
                                    {
                                        hr = penum.Next(1, pmediatypes, IntPtr.Zero);
                                        DsError.ThrowExceptionForHR(hr);
                                        formatType = pmediatypes[0].formatType.ToString().ToLower();
                                    }
                                    finally
                                    {
                                        DsUtils.FreeAMMediaType(pmediatypes[0]);
                                    }
                                }
                                else decrypt = false;

                                // Stays null for any format type not listed in the switch, and
                                // then the pin is left unconnected.
                                XmlNode formatnode = null;
                                //audio or video
                                switch (formatType)
                                {
                                    // This format type is routed through the "audio" node; a
                                    // missing node throws, because explicit wiring is requested.
                                    case "05589f81-c356-11ce-bf01-00aa0055595a":
                                        formatnode = ConnectXml.SelectSingleNode("//audio");
                                        if(formatnode == null) 
                                            throw new ApplicationException(
                                                "audio node cannot be null when explicitly building connections");
                                        break;
                                    // This format type is routed through the "video" node, under
                                    // the same rule.
                                    case "e06d80e3-db46-11cf-b4d1-00805f6cbbea":
                                        formatnode = ConnectXml.SelectSingleNode("//video");
                                        if(formatnode == null) 
                                            throw new ApplicationException(
                                                "video node cannot be null when explicitly building connections");
                                        break;
                                }
                                if(formatnode != null)
                                {
                                    // Underscores in the attribute become spaces to match the
                                    // graph's filter names, so "My_Filter" is looked up as "My
                                    // Filter".
                                    destfilter = formatnode.Attributes["dest"].InnerText.Replace('_',' ');
                                    destpin = formatnode.Attributes["destpin"].InnerText;
                                    gb.FindFilterByName(destfilter, out var pipDestfilter);
                                    dc.Add(pipDestfilter);
                                    if(pipDestfilter == null)
                                        throw new ApplicationException(
                                            string.Format("destination filter {0} cannot be found", destfilter));
                                    // A decrypted pin connects from the DTFilter's "Out" pin;
                                    // otherwise the source's own "DVR Out - n" pin connects
                                    // straight to the destination pin.
                                    if (decrypt)
                                    {
                                        Connect(gb, decryptfilter, "Out", pipDestfilter, destpin);
                                    }
                                    else
                                    {
                                        
                                        Connect(gb, privsource, string.Format("DVR Out - {0}", pincount), pipDestfilter,
                                            destpin);
                                    }
                                    // Only the local reference is dropped here; dc releases
                                    // pipDestfilter when the using block ends.
                                    pipDestfilter = null;
                                }
                                // Fetches the next source pin, whose null slot ends the loop.
                                hr = pipPins.Next(1, pins, IntPtr.Zero);
                            }
                            
                        }
                        else
                        {
                            //check the output pins
                            IPin privvideo = null;
                            IPin privaudio = null;
                            try
                            {
                                // A pin of major type Stream is preferred, and a Video pin is the
                                // fallback. Either is connected to the video node's destination
                                // pin with IGraphBuilder.Connect, which may insert intermediate
                                // filters. If there is no video node, nothing is connected.
                                privvideo =
                                    FilterGraphTools.FindPinByMediaType(privsource, PinDirection.Output,
                                                                        MediaType.Stream,
                                                                        MediaSubType.Null);
                                if (privvideo == null)
                                {
                                    privvideo =
                                        FilterGraphTools.FindPinByMediaType(privsource, PinDirection.Output,
                                                                            MediaType.Video,
                                                                            MediaSubType.Null);
                                }
                                if (privvideo != null)
                                {
                                    XmlNode formatnode = ConnectXml.SelectSingleNode("//video");
                                    if (formatnode != null)
                                    {
                                        destfilter = formatnode.Attributes["dest"].InnerText.Replace('_', ' ');
                                        destpin = formatnode.Attributes["destpin"].InnerText;
                                        hr = gb.FindFilterByName(destfilter, out var pipDestfilter);
                                        DsError.ThrowExceptionForHR(hr);
                                        dc.Add(pipDestfilter);
                                        IPin pipinDest = null;
                                        try
                                        {
                                            // The destination pin is looked up by name, and a
                                            // missing pin throws ApplicationException. The pin is
                                            // released in the finally block whether or not Connect
                                            // succeeds.
                                            pipinDest = DsFindPin.ByName(pipDestfilter, destpin);
                                            if (pipinDest != null)
                                            {
                                                hr = gb.Connect(privvideo, pipinDest);
                                                DsError.ThrowExceptionForHR(hr);
                                            }
                                            else
                                            {
                                                throw new ApplicationException(
                                                    string.Format("Could not find pin: {0}", destpin));
                                            }
                                        }
                                        finally
                                        {
                                            if (pipinDest != null)
                                            {
                                                Marshal.ReleaseComObject(pipinDest);
                                            }
                                            pipinDest = null;
                                        }
                                    }
                                }
                                // An audio output is first sought directly on the source filter;
                                // the walk below runs only when the source has none.
                                privaudio =
                                    FilterGraphTools.FindPinByMediaType(privsource, PinDirection.Output,
                                                                        MediaType.Audio,
                                                                        MediaSubType.Null);
                                if (privaudio == null)
                                {
                                    //this isnt terribly safe, walks downstream to find at least one audio pin using the connectedto  method
                                    while (privaudio == null)
                                    {
                                        IPin pipinConnected = null;
                                        IBaseFilter source = null;
                                        try
                                        {
                                            // This step relies on privvideo having been connected
                                            // above, since ConnectedTo on an unconnected pin
                                            // returns a failure code that throws. For example, if
                                            // source Stream pin feeds a splitter with an audio
                                            // output, that output is found on the first pass.
                                            hr = privvideo.ConnectedTo(out pipinConnected);
                                            DsError.ThrowExceptionForHR(hr);
                                            source = FilterGraphTools.GetFilterFromPin(pipinConnected);
                                            privaudio =
                                                FilterGraphTools.FindPinByMediaType(source, PinDirection.Output,
                                                                                    MediaType.Audio, MediaSubType.Null);
                                            if (privaudio != null) break;
                                            // The previous pin is released before privvideo is
                                            // replaced by the downstream filter's pin.
                                            if (privvideo != null) Marshal.ReleaseComObject(privvideo);
                                            privvideo = null;
                                            // The walk continues from the first connected output pin
                                            // of the downstream filter; when there is none, the loop
                                            // ends with privaudio still null.
                                            privvideo =
                                                DsFindPin.ByConnectionStatus(source, PinConnectedStatus.Connected, PinDirection.Output, 0);
                                            if (privvideo == null) break;
                                        }
                                        finally
                                        {
                                            if (pipinConnected != null)
                                            {
                                                Marshal.ReleaseComObject(pipinConnected);
                                            }
                                            pipinConnected = null;
                                            // The downstream filter returned from the pin is
                                            // released on each pass, so only the pins kept in
                                            // privvideo and privaudio stay held.
                                            if (source != null)
                                            {
                                                Marshal.ReleaseComObject(source);
                                            }
                                            source = null;
                                        }
                                    }
                                }
                                if (privaudio != null)
                                {
                                    // Audio wiring mirrors the video case: the node's dest filter
                                    // and destpin are found, Connect is called, and a missing pin
                                    // throws.
                                    XmlNode formatnode = ConnectXml.SelectSingleNode("//audio");
                                    if (formatnode != null)
                                    {
                                        destfilter = formatnode.Attributes["dest"].InnerText.Replace('_', ' ');
                                        destpin = formatnode.Attributes["destpin"].InnerText;
                                        hr = gb.FindFilterByName(destfilter, out var pipDestfilter);
                                        DsError.ThrowExceptionForHR(hr);
                                        dc.Add(pipDestfilter);
                                        IPin pipinDest = null;
                                        try
                                        {
                                            pipinDest = DsFindPin.ByName(pipDestfilter, destpin);
                                            if (pipinDest != null)
                                            {
                                                hr = gb.Connect(privaudio, pipinDest);
                                                DsError.ThrowExceptionForHR(hr);
                                            }
                                            else
                                            {
                                                throw new ApplicationException(
                                                    string.Format("Could not find pin: {0}", destpin));
                                            }
                                        }
                                        finally
                                        {
                                            if (pipinDest != null)
                                            {
                                                Marshal.ReleaseComObject(pipinDest);
                                            }
                                            pipinDest = null;
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                // Both source-side pins are released here on every exit, including
                                // after a throw during wiring.
                                if (privvideo != null)
                                {
                                    Marshal.ReleaseComObject(privvideo);
                                }
                                privvideo = null;
                                if (privaudio != null)
                                {
                                    Marshal.ReleaseComObject(privaudio);
                                }
                                privaudio = null;
                            }
                        }
                        //connect remaining filters
                        foreach(XmlNode connectionNode in ConnectXml.SelectNodes("//connect"))
                        {
                            // These connections run after the source wiring, in document order.
                            // Each names a source and destination filter and pin, and a missing
                            // filter throws ApplicationException.
                            IBaseFilter srcF = null;
                            IBaseFilter destF = null;
                            try
                            {
                                srcfilter = connectionNode.Attributes["src"].InnerText.Replace('_', ' ');
                                destfilter = connectionNode.Attributes["dest"].InnerText.Replace('_', ' ');
                                srcpin = connectionNode.Attributes["srcpin"].InnerText;
                                destpin = connectionNode.Attributes["destpin"].InnerText;
                                hr = gb.FindFilterByName(srcfilter, out srcF);
                                DsError.ThrowExceptionForHR(hr);
                                hr = gb.FindFilterByName(destfilter, out destF);
                                DsError.ThrowExceptionForHR(hr);
                                if(srcF == null) 
                                    throw new ApplicationException(
                                        string.Format("source filter {0} cannot be found", srcfilter));

                                if(destF == null) 
                                    throw new ApplicationException(
                                        string.Format("destination filter {0} cannot be found", destfilter));
                                FilterGraphTools.ConnectFilters(gb, srcF, srcpin, destF, destpin, false, true);
                            }
                            finally
                            {
                                // FindFilterByName hands back references that are released here on
                                // each pass instead of being added to dc.
                                if(srcF != null)
                                {
                                    Marshal.ReleaseComObject(srcF);
                                }
                                if(destF != null)
                                {
                                    Marshal.ReleaseComObject(destF);
                                }
                                srcF = null;
                                destF = null;
                            }
                        }
                    }
                    else
                    {
                        // With no ConnectXml, RenderFile builds the paths from the input file,
                        // reusing filters already in the loaded graph where it can.
                        hr = gb.RenderFile(InputFilePath, null);
                        DsError.ThrowExceptionForHR(hr);
                    }
                    // Every filter in the finished graph is added to dc and handed to
                    // SetFilterValues once, after all connections exist, so subclasses see the
                    // final graph.
                    hr = gb.EnumFilters(out ppEnum);
                    DsError.ThrowExceptionForHR(hr);
                    dc.Add(ppEnum);
                    hr = ppEnum.Next(1, filters, IntPtr.Zero);
                    DsError.ThrowExceptionForHR(hr);
                    while(filters[0] != null)
                    {
                        dc.Add(filters[0]);
                        SetFilterValues(dc, filters[0]);
                        hr = ppEnum.Next(1, filters, IntPtr.Zero);
                        DsError.ThrowExceptionForHR(hr);
                    }
                    if(RunAsFastAsPossible)
                    {
                        // With no sync source the graph processes samples as fast as its filters
                        // allow, instead of in real time.
                        var mf = (IMediaFilter) gb;
                        hr = mf.SetSyncSource(null);
                        DsError.ThrowExceptionForHR(hr);
                    }
                    // Runs while dc still holds every COM object; they are all released only after
                    // RunGraph returns.
                    RunGraph(gb);
                }
            }
            catch(Exception ex)
            {
                // The original exception is kept as the inner exception, and its message is
                // prefixed with "Error in Do Work - ".
                throw new Exception(string.Format("Error in Do Work - {0}", ex.Message),ex);
            }
            return null;
        }

        /// <summary>
        /// Called right after the graph file loads and before the output file is set and any
        /// connection is made; the base version adds nothing.
        /// </summary>
        protected virtual void AddAdditionalFilters(DisposalCleanup dc, IGraphBuilder graph)
        {
            //nothing
        }
        /// <summary>
        /// Called once per filter after the graph is fully connected and before it runs; the base
        /// version changes nothing.
        /// </summary>
        protected virtual void SetFilterValues(DisposalCleanup dc, IBaseFilter bFilter)
        {
            //nothing
        }
        /// <summary>
        /// Shows a filter's property pages when it implements ISpecifyPropertyPages and GetPages
        /// returns S_OK. Filters without pages are skipped.
        /// </summary>
        protected virtual void SetFilterProperties(DisposalCleanup dc, IBaseFilter bFilter)
        {
            DsCAUUID caGUID = new DsCAUUID();
            try
            {
                if (bFilter is ISpecifyPropertyPages pSpecify)
                {
                    int hr = pSpecify.GetPages(out caGUID);
                    if (hr == 0)
                    {
                        using Process thisProc = Process.GetCurrentProcess();
                        // Parents the dialog to the process main window; OleCreatePropertyFrame
                        // shows it modally, so this call blocks until the user closes it.
                        nint hParent = thisProc.MainWindowHandle;
                        PropertyFrame.OleCreatePropertyFrame(hParent, 10, 10, "Frame", 1, new object[] { bFilter }, caGUID.cElems, caGUID.pElems, 0, 0, IntPtr.Zero);
                    }
                }
            }
            finally
            {
                // The page GUID array returned by GetPages is freed with FreeCoTaskMem only when
                // it holds at least one entry.
                if (caGUID.cElems > 0)
                    Marshal.FreeCoTaskMem(caGUID.pElems);
            }
        }
        /// <summary>
        /// Loads the graph from GraphPath and passes each filter to SetFilterProperties. It then
        /// saves the graph back to the same path, so settings chosen in the dialogs become part of
        /// the file that DoWork later loads. Failures are rethrown with the message prefixed by
        /// "Error in SetGraphValues - ".
        /// </summary>
        public void SetGraphProperties()
        {
            try
            {
                using (DisposalCleanup dc = new DisposalCleanup())
                {
                    IFilterGraph fg = (IFilterGraph)new FilterGraph();
                    dc.Add(fg);
                    IGraphBuilder gb = (IGraphBuilder)fg;
                    // Not added to dc here, so the inner finally disposes it even when loading or
                    // saving throws.
                    DsROTEntry deRot = new DsROTEntry(fg);
                    try
                    {
                        FilterGraphTools.LoadGraphFile(gb, GraphPath);
                        int hr = gb.EnumFilters(out IEnumFilters ienumFilters);
                        DsError.ThrowExceptionForHR(hr);
                        dc.Add(ienumFilters);
                        IBaseFilter[] filters = new IBaseFilter[1];
                        hr = ienumFilters.Next(1, filters, IntPtr.Zero);
                        DsError.ThrowExceptionForHR(hr);
                        while (filters[0] != null)
                        {
                            dc.Add(filters[0]);
                            SetFilterProperties(dc, filters[0]);
                            ienumFilters.Next(1, filters, IntPtr.Zero);
                        }

                        // Overwrites the file at GraphPath.
                        FilterGraphTools.SaveGraphFile(gb, GraphPath);
                    }
                    finally
                    {
                        deRot?.Dispose();
                    }
                }
            }
            catch(Exception ex)
            {
                throw new Exception(string.Format("Error in SetGraphValues - {0}",ex.Message),ex);
            }
        }
    }
}
