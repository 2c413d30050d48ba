/*
 * Builds and runs a DirectShow graph that takes the audio stream of a .dvr-ms recording and
 * encodes it to MP3 with LAME. The constructor only validates the input. DoWork adds a source
 * filter and walks its pins until it finds the audio format, inserting a DTFilter whenever a pin
 * carries the DT format. It then chains the source (or DTFilter), a decoder, LAME and a
 * file-writing filter, and hands the graph to RunGraph. BitRate, Quality and Mode are read inside
 * DoWork, so they must be set before it runs.
 */
using System.IO;
using DirectShowLib;
using Utils = DirectShowLib.Utils;
using Wellenor.Common;
using Wellenor.Plugins;
using System;
using System.Runtime.InteropServices;
using zaltaNia.DvrmsToolbox.Shared;


namespace zaltania.AdvancedActions
{
    public class Mp3Converter : pConverter
    {
        /// <summary>
        /// _audioDecoder and _vistaAudio are the two decoder CLSIDs; DoWork picks one by OS major
        /// version.
        /// </summary>
        private System.Guid _audioDecoder = new Guid("4A2286E0-7BEF-11CE-9BD9-0000E202599C");

        protected System.Guid _lame = new Guid(AAShared.LAME_GUID);
        /// <summary>
        /// _dump is the last filter in the chain and must expose IFileSinkFilter, because DoWork
        /// casts it and gives it OutputFilePath as its file name.
        /// </summary>
        protected System.Guid _dump = new Guid("3E8868CB-5FE8-402C-AA90-CB1AC6AE3240");
        private System.Guid _vistaAudio = new Guid(AAShared.VISTA_AUDIO);

        #region Private Members
        /// <summary>
        /// Each value is cast to uint and passed to LAME's IAudioEncoderProperties, so the numeric
        /// values of the enum members are what the encoder receives.
        /// </summary>
        private int _bitRate = 128;
        private LameQuality _quality = LameQuality.Medium;
        private LameAudioMode _mode = LameAudioMode.JointStereo;
        #endregion

        #region Public Properties
        public int BitRate
        {
            get { return _bitRate; }

            set { _bitRate = value; }
        }

        public LameQuality Quality
        {
            get { return _quality; }

            set { _quality = value; }
        }

        public LameAudioMode Mode
        {
            get { return _mode; }

            set { _mode = value; }
        }
        #endregion

        /// <summary>
        /// Validation is eager, so a bad path throws here rather than inside DoWork. The extension
        /// test is case-insensitive through ToLower: "Show.DVR-MS" passes, while "Show.wtv" throws
        /// FileLoadException.
        /// </summary>
        public Mp3Converter(string inputFile, string outputFile)
            : base(inputFile, outputFile)
        {
            if (!File.Exists(inputFile))
                throw new FileNotFoundException("File not found", inputFile);
            if (Path.GetExtension(inputFile).ToLower() != ".dvr-ms")
                throw new System.IO.FileLoadException("File must be a dvr-ms", inputFile);
        }

        protected override object DoWork()
        {
            try
            {
                // Every COM object obtained below is passed to dc.Add so this scope tracks it; its
                // Dispose runs when the using block exits, whether the graph ran or threw.
                using (DisposalCleanup dc = new DisposalCleanup())
                {
                    IEnumPins pinEnum;

                    int iCounter = 0;
                    // A one-slot array reused for every pinEnum.Next call. After the loop, pins[0]
                    // holds the pin on which the audio format was found, and it is later used
                    // directly as the decoder's source.
                    IPin[] pins = new IPin[1];
                    IBaseFilter dtFilter = null;

                    bool useDtFilter = false;

                    IFilterGraph m_graph = (IFilterGraph)new FilterGraph();
                    dc.Add(m_graph);
                    IGraphBuilder pipeline = (IGraphBuilder) m_graph;
                    // DsROTEntry registers the graph in the Running Object Table; it is disposed
                    // in the inner finally, so the registration is removed even when graph
                    // building fails.
                    DsROTEntry entry = new DsROTEntry(m_graph);

                    try
                    {
                        IBaseFilter source;

                        int hr = pipeline.AddSourceFilter(InputFilePath, null, out source);
                        DsError.ThrowExceptionForHR(hr); dc.Add(source);

                        hr = source.EnumPins(out pinEnum);
                        DsError.ThrowExceptionForHR(hr); dc.Add(pinEnum);


                        // Fetches the first pin; the loop below advances one pin per pass and
                        // stops when pins[0] is null or when the audio format is found.
                        pinEnum.Next(1, pins, IntPtr.Zero);

                        while (pins[0] != null)
                        {
                            dc.Add(pins[0]);
                            // iCounter is 1-based per visited pin and forms both the filter names
                            // and the "DVR Out - n" pin name passed to Connect; for example, the
                            // third pin yields "decrypt3" and "DVR Out - 3".
                            iCounter++;
                            string mt;

                            hr = pins[0].EnumMediaTypes(out var mediaEnum);
                            dc.Add(mediaEnum);

                            AMMediaType[] mTypes = new AMMediaType[1];
                            mt = string.Empty;
                            try
                            {
                                // Only the first media type of each pin is inspected; its
                                // formatType GUID, lower-cased, is compared with the string
                                // constants below.
                                hr = mediaEnum.Next(1, mTypes, IntPtr.Zero);
                                DsError.ThrowExceptionForHR(hr);
                                mt = mTypes[0].formatType.ToString().ToLower();
                            }
                            finally
                            {
                                // Freed right after formatType has been copied into mt, so only
                                // that string outlives this block.
                                DsUtils.FreeAMMediaType(mTypes[0]);
                            }
                            if (mt == "c4c4c4d1-0049-4e2b-98fb-9537f6ce516d")
                            {
                                // Found the DT stream.  Create a DT Filter
                                useDtFilter = true;
                                dtFilter = new DTFilter() as IBaseFilter;
                                dc.Add(dtFilter);

                                // Numbering the name by pin gives each decrypt filter that is
                                // added a distinct name in the graph.
                                string name = $"decrypt{iCounter}";

                                hr = pipeline.AddFilter(dtFilter, name);
                                DsError.ThrowExceptionForHR(hr);

                                var pinConnectName = $"DVR Out - {iCounter}";
                                // Connects the source's numbered DVR Out pin to the DT filter's
                                // input, so that the DT filter's output pin can report a media
                                // type.
                                base.Connect(pipeline, source, pinConnectName, dtFilter, "In(Enc/Tag)");

                                hr = dtFilter.FindPin("Out", out IPin outPin);
                                DsError.ThrowExceptionForHR(hr);
                                dc.Add(outPin);

                                hr = outPin.EnumMediaTypes(out var mediaTypes);
                                DsError.ThrowExceptionForHR(hr);
                                dc.Add(mediaTypes);

                                AMMediaType[] mediaTypesArray = new AMMediaType[1];

                                try
                                {
                                    // mt is replaced by the format of the DT filter's output, so
                                    // the audio test below checks the decrypted stream rather than
                                    // the tagged one.
                                    mediaTypes.Next(1, mediaTypesArray, IntPtr.Zero);
                                    mt = mediaTypesArray[0].formatType.ToString().ToLower();
                                }
                                finally
                                {
                                    DsUtils.FreeAMMediaType(mediaTypesArray[0]);
                                }
                            }
                            else
                            {
                                // Reset on every pin, so after the loop useDtFilter describes only
                                // the pin the loop stopped on.
                                useDtFilter = false;
                            }

                            // On a match the loop breaks with pins[0] still on that pin, and with
                            // useDtFilter true if the pin went through a DT filter; otherwise the
                            // next pin is fetched.
                            if (mt == "05589f81-c356-11ce-bf01-00aa0055595a")
                            {
                                // Found the audio stream
                                break;
                            }

                            pinEnum.Next(1, pins, IntPtr.Zero);
                        }

                        // The sink is added and given OutputFilePath before any connection is
                        // made; its name carries the last iCounter value.
                        IBaseFilter dump = Utils.FilterGraphTools.AddFilterFromClsid(pipeline, _dump, "dump" + iCounter);
                        dc.Add(dump);

                        IFileSinkFilter writer = dump as IFileSinkFilter;
                        writer.SetFileName(OutputFilePath, null);

                        IBaseFilter lame;

                        lame = Utils.FilterGraphTools.AddFilterFromClsid(pipeline, _lame, "lame");
                        dc.Add(lame);
                        // A null filter is reported as LAME not being installed, and the outer
                        // catch wraps this exception.
                        if (lame == null)
                            throw new System.ApplicationException("Lame is not installed");
                        var iae = lame as IAudioEncoderProperties;
                        // BitRate, Mode and Quality reach the encoder only when the filter exposes
                        // IAudioEncoderProperties; ApplyChanges commits them.
                        if (iae != null)
                        {
                            iae.Bitrate = (uint)_bitRate;
                            iae.ChannelMode = (uint)_mode;
                            iae.Quality = (uint)_quality;
                            iae.ApplyChanges();
                        }

                        // Major version 6 or higher selects _vistaAudio, lower versions select
                        // _audioDecoder; for example, a version 10.0 OS takes the first branch.
                        IBaseFilter decFilter = null;
                        // Change, dynamically ID the correct codec based on the OS
                        if (Environment.OSVersion.Version.Major >= 6)
                        {
                            decFilter = Utils.FilterGraphTools.AddFilterFromClsid(pipeline, _vistaAudio, "Microsoft Mpeg Audio");
                        }
                        else
                        {

                            decFilter = Utils.FilterGraphTools.AddFilterFromClsid(pipeline, _audioDecoder, "Mpeg Audio");
                        }
                        dc.Add(decFilter);

                        // The decoder's first input pin receives the stream found by the loop.
                        IPin dfInput = DsFindPin.ByDirection(decFilter, PinDirection.Input, 0);
                        dc.Add(dfInput);

                        IPin srcOut = null;

                        // The decoder reads from the DT filter's first output when the chosen pin
                        // went through one, and otherwise straight from the source pin found in
                        // the loop.
                        if (useDtFilter)
                        {
                            srcOut = DsFindPin.ByDirection(dtFilter, PinDirection.Output, 0);
                        }
                        else
                        {
                            srcOut = pins[0];
                        }
                        // IGraphBuilder.Connect may insert intermediate filters when the two pins
                        // cannot connect directly.
                        hr = pipeline.Connect(srcOut, dfInput);
                        DsError.ThrowExceptionForHR(hr);

                        // decOut is the decoder's output; lameIn and lameOut are LAME's input and
                        // output.
                        IPin decOut = DsFindPin.ByDirection(decFilter, PinDirection.Output, 0);
                        dc.Add(decOut);

                        IPin lameIn = DsFindPin.ByDirection(lame, PinDirection.Input, 0);
                        dc.Add(lameIn);

                        hr = pipeline.Connect(decOut, lameIn);
                        DsError.ThrowExceptionForHR(hr);

                        IPin lameOut = DsFindPin.ByDirection(lame, PinDirection.Output, 0);
                        dc.Add(lameOut);

                        IPin filterIn = DsFindPin.ByDirection(dump, PinDirection.Input, 0);
                        dc.Add(filterIn);

                        hr = pipeline.Connect(lameOut, filterIn);
                        DsError.ThrowExceptionForHR(hr);

                        // Reached only after all three Connect calls succeed; any failing HRESULT
                        // throws before this point.
                        RunGraph(pipeline, CompleteBehaviour.ImmediateExit);

                    }
                    finally
                    {
                        if (entry != null)
                            entry.Dispose();
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Every failure, including the LAME check, is rethrown with an "Error in Do Work -
                // " prefix and the original kept as the inner exception.
                throw new System.Exception(string.Format("Error in Do Work - {0}", ex.Message), ex);
            }
            // Nothing is returned; the result is the MP3 file written by the sink.
            return null;
        }
    }
}
