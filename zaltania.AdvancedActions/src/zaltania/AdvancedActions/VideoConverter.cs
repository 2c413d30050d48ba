/*
 * Converts one recording by building and running a single DirectShow filter graph. DoWork creates
 * the graph and adds the preferred filters. It then sorts the source's output pins into video and
 * audio, picks one of each, and passes each through its chain of filters. Each stream then goes to
 * a muxer and file sink or, when nothing is muxed, to a Dump filter of its own. The graph helpers
 * all work on the shared _graph field, and each COM object they obtain is registered with
 * DisposalCleanup from the base class. After linking, unused preferred filters are removed, a
 * blocked filter in the graph fails the run, the clock is dropped when Sync is None, and RunGraph
 * plays the graph.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DirectShowLib;
using DirectShowLib.DES;
using DirectShowLib.Utils;
using MediaFoundation;
using WindowsMediaLib;
using Wellenor.Common;
using Wellenor.Plugins;
using zaltaNia.DvrmsToolbox.Shared;

namespace zaltania.AdvancedActions
{
    /// <summary>
    /// Converts a recording with one DirectShow graph built from its settings: the source (with a
    /// decrypter for each encrypted stream of a Stream Buffer recording), one video and one audio
    /// stream, each through the commercial cutter when SkipCommercials, the crop, scale and frame
    /// rate filters, and the encoder its format chooses, into the muxer TargetContainer chooses
    /// (with the SRT stream and the metadata), or, when Mux is false, each stream into a file of
    /// its own (OutputFiles). Decoders are left to intelligent connect, which takes the
    /// PreferredFilters first. Settings reach filters that have no interface here through the
    /// media property bag (IPersistMediaPropertyBag.Save), as FfdshowConvertor hands the AVI mux
    /// its title.
    /// </summary>
    public class VideoConverter : pConverter
    {
        /// <summary>
        /// Class ids handed to Load, which creates the filter through _loader and adds it to
        /// _graph.
        /// </summary>
        private static readonly Guid MsdkH264Encoder = new Guid("{231EEC1D-ABAD-4914-A8C6-ABE5757595F2}");
        private static readonly Guid CropFilter = new Guid("{F5E69199-7AB2-40F0-BFC0-6938430F4F19}");
        private static readonly Guid ScaleFilter = new Guid("{60E0821D-9E6C-48F4-8E1C-1B25E67488F8}");
        /// <summary>
        /// Device moniker paths handed to FilterGraphTools.AddFilterByDevicePath instead of class
        /// ids.
        /// </summary>
        private const string FrameRateConverter = "@device:dmo:{01F36CE2-0907-4D8B-979D-F151BE91C883}{D990EE14-776C-4723-BE46-3DA2F56F10B9}";
        private const string XvidEncoder = "@device:cm:{33D9A760-90C8-11D0-BD43-00A0C911CE86}\\xvid";
        private const string PbdaDecrypt = "@device:sw:{4A56AF32-C21F-11DB-96FA-005056C00008}\\PBDA DTFilter";

        // Callers set the members of these in place.
        public MonogramX264Config x264Config;
        /// <summary>
        /// Used instead of x264Config when the encoder offers IMonogramX264_2; both are passed by
        /// ref to SetConfig.
        /// </summary>
        public MonogramX264Config2 x264Config2;
        /// <summary>
        /// AudioChain overwrites its bitrate before each use; its other members stay as the caller
        /// set them.
        /// </summary>
        public AACConfig AacConfig;
        /// <summary>
        /// AudioChain overwrites its bitrate, VBR bounds and joint stereo from the settings before
        /// each use; the rest stays as the caller set it.
        /// </summary>
        public MP3Config Mp3Config;

        /// <summary>
        /// Native passes a stream on without re-encoding (only the commercial cutter is added when
        /// on); None drops the stream from the graph.
        /// </summary>
        private VideoFormat _videoFormat = VideoFormat.Native;
        private AudioFormat _audioFormat = AudioFormat.Native;
        /// <summary>
        /// MKV is the default and the only container that also receives the SRT subtitle stream.
        /// </summary>
        private Container _targetContainer = Container.MKV;
        private InterleavingMode _aviInterleave;
        private SyncSource _sync;
        private bool _resize;
        private int _cropLeft;
        private int _cropRight;
        private int _cropTop;
        private int _cropBottom;
        private int _width;
        private int _height;
        private double _outFrameRate;
        /// <summary>
        /// In kbps, so the default 128 reaches an encoder as 128000 bits per second.
        /// </summary>
        private int _audioBitRate = 128;
        private int _audioVbrMin;
        private int _audioVbrMax;
        private bool _jointStereo;
        private bool _forceStereo;
        private bool _loadMatrixMixer;
        /// <summary>
        /// Both lists are split by Names on ';'; a name that is in both lists is never added as
        /// preferred.
        /// </summary>
        private string _preferredFilters = string.Empty;
        private string _blockedFilters = string.Empty;
        private string _prxPath = string.Empty;
        private bool _skipCommercials;
        private bool _mux = true;
        /// <summary>
        /// CutCommercials casts every element to double[] and reads its items 0 and 1, so each
        /// element needs at least two.
        /// </summary>
        private ArrayList _commercials;
        private int _preferredLanguage;
        private Guid _preferredAudioType = MediaSubType.Null;
        private string _srtPath = string.Empty;
        private Hashtable _metadata;
        private Dictionary<int, StreamInfo> _mediaInfo;

        /// <summary>
        /// Cleared at the start of every DoWork, so it lists only the files of the last run.
        /// </summary>
        private readonly List<string> _outputFiles = new List<string>();
        /// <summary>
        /// Only the preferred filters that were really added; RemoveUnusedPreferredFilters later
        /// takes out those left without a connection.
        /// </summary>
        private readonly List<IBaseFilter> _preferred = new List<IBaseFilter>();
        /// <summary>
        /// Creates the filters for Load by class id; disposed in Dispose.
        /// </summary>
        private readonly URCOMLoader _loader = new URCOMLoader();
        /// <summary>
        /// Created anew by each DoWork; every graph helper below uses it, so they only work during
        /// a run.
        /// </summary>
        private IGraphBuilder _graph;
        /// <summary>
        /// Keeps Dispose from disposing the loader twice.
        /// </summary>
        private bool _disposed;

        public VideoConverter(string inputFile, string outputFile)
            : base(inputFile, outputFile)
        {
        }

        #region Settings

        public VideoFormat VideoFormat { get { return _videoFormat; } set { _videoFormat = value; } }

        public AudioFormat AudioFormat { get { return _audioFormat; } set { _audioFormat = value; } }

        public Container TargetContainer { get { return _targetContainer; } set { _targetContainer = value; } }

        /// <summary>
        /// Applied only when the AVI mux exposes IConfigInterleaving; other containers ignore it.
        /// </summary>
        public InterleavingMode AviInterleaveMode { get { return _aviInterleave; } set { _aviInterleave = value; } }

        /// <summary>
        /// None runs the graph without a clock (as fast as it can); the others keep the graph's
        /// own clock.
        /// </summary>
        public SyncSource Sync { get { return _sync; } set { _sync = value; } }

        /// <summary>
        /// Turns the crop (any crop value set) and the scale (Width and Height set) on.
        /// </summary>
        public bool Resize { get { return _resize; } set { _resize = value; } }

        public int CropLeft { get { return _cropLeft; } set { _cropLeft = value; } }

        public int CropRight { get { return _cropRight; } set { _cropRight = value; } }

        public int CropTop { get { return _cropTop; } set { _cropTop = value; } }

        public int CropBottom { get { return _cropBottom; } set { _cropBottom = value; } }

        public int Width { get { return _width; } set { _width = value; } }

        public int Height { get { return _height; } set { _height = value; } }

        /// <summary>
        /// Frames per second of the output; 0 keeps the source's rate.
        /// </summary>
        public double OutFrameRate { get { return _outFrameRate; } set { _outFrameRate = value; } }

        /// <summary>
        /// Audio bitrates are in kbps; the encoders take bits per second.
        /// </summary>
        public int AudioBitRate { get { return _audioBitRate; } set { _audioBitRate = value; } }

        public int AudioVbrMin { get { return _audioVbrMin; } set { _audioVbrMin = value; } }

        public int AudioVbrMax { get { return _audioVbrMax; } set { _audioVbrMax = value; } }

        public bool JointStereo { get { return _jointStereo; } set { _jointStereo = value; } }

        /// <summary>
        /// Decodes the audio with the MPC audio decoder set to stereo output.
        /// </summary>
        public bool ForceStereo { get { return _forceStereo; } set { _forceStereo = value; } }

        public bool LoadMatrixMixer { get { return _loadMatrixMixer; } set { _loadMatrixMixer = value; } }

        /// <summary>
        /// Filter names separated by ';', added to the graph before it is connected.
        /// </summary>
        public string PreferredFilters { get { return _preferredFilters; } set { _preferredFilters = value; } }

        /// <summary>
        /// Filter names separated by ';' that the graph must not use.
        /// </summary>
        public string BlockedFilters { get { return _blockedFilters; } set { _blockedFilters = value; } }

        /// <summary>
        /// The Windows Media profile (.prx) of the WMV container.
        /// </summary>
        public string PrxPath { get { return _prxPath; } set { _prxPath = value; } }

        public bool SkipCommercials { get { return _skipCommercials; } set { _skipCommercials = value; } }

        /// <summary>
        /// False writes each stream into a file of its own (OutputFiles) instead of muxing.
        /// </summary>
        public bool Mux { get { return _mux; } set { _mux = value; } }

        /// <summary>
        /// The spans to cut, double[2] start and end in seconds.
        /// </summary>
        public ArrayList Commercials { get { return _commercials; } set { _commercials = value; } }

        /// <summary>
        /// LCID of the audio stream to take; 0 for no preference.
        /// </summary>
        public int PreferredLanguage { get { return _preferredLanguage; } set { _preferredLanguage = value; } }

        /// <summary>
        /// Media subtype of the audio stream to take; MediaSubType.Null for no preference.
        /// </summary>
        public Guid PreferredAudioType { get { return _preferredAudioType; } set { _preferredAudioType = value; } }

        public string SRTPath { get { return _srtPath; } set { _srtPath = value; } }

        public Hashtable Metadata { get { return _metadata; } set { _metadata = value; } }

        /// <summary>
        /// The recording's streams (for the audio language).
        /// </summary>
        public Dictionary<int, StreamInfo> MediaInfo { get { return _mediaInfo; } set { _mediaInfo = value; } }

        /// <summary>
        /// The stream files written when Mux is false.
        /// </summary>
        public List<string> OutputFiles { get { return _outputFiles; } }

        #endregion

        /// <summary>
        /// Order matters: preferred filters go in before any Connect so intelligent connect can
        /// pick them, and the blocked check runs only after every link, when the graph holds all
        /// filters intelligent connect pulled in.
        /// </summary>
        protected override object DoWork()
        {
            try
            {
                _outputFiles.Clear();
                // The DsROTEntry publishes the graph in the running object table so graph viewers
                // can attach; both it and the graph are registered for cleanup.
                _graph = (IGraphBuilder)new FilterGraph();
                DisposalCleanup.Add(_graph);
                DisposalCleanup.Add(new DsROTEntry(_graph));

                AddPreferredFilters();

                List<IPin> videoPins = new List<IPin>();
                List<IPin> audioPins = new List<IPin>();
                AddSource(videoPins, audioPins);
                // Only the first video pin is converted; any further video streams stay
                // unconnected.
                IPin video = VideoFormat != VideoFormat.None && videoPins.Count > 0 ? videoPins[0] : null;
                // ChooseAudio returns null for a source without audio, so only the audio branch is
                // dropped.
                IPin audio = AudioFormat != AudioFormat.None ? ChooseAudio(audioPins) : null;
                // Example: VideoFormat None on a file that has no audio leaves both pins null and
                // the run fails here.
                if (video == null && audio == null)
                {
                    throw new ApplicationException("There is no stream to convert");
                }

                IBaseFilter sink = null;
                // WMV always gets the ASF writer, even with Mux false, because the chains leave
                // the WMV and WMA encoding to it; for other containers Mux false leaves muxer null
                // and Deliver writes each stream to its own Dump file.
                IBaseFilter muxer = Mux || TargetContainer == Container.WMV ? AddMuxer(out sink) : null;
                if (video != null)
                {
                    // Video is delivered before audio, so it takes the muxer's first free input.
                    Deliver(VideoChain(video), muxer, "video", VideoExtension());
                }
                if (audio != null)
                {
                    Deliver(AudioChain(audio), muxer, "audio", AudioExtension());
                }
                if (muxer != null)
                {
                    // The subtitle goes only into MKV and only when SRTPath names an existing
                    // file; the SRT source's first output takes the next free muxer input.
                    if (TargetContainer == Container.MKV && File.Exists(SRTPath))
                    {
                        IBaseFilter srt = Load(MPC.SRTSource, "SRT source");
                        DsError.ThrowExceptionForHR(((IFileSourceFilter)srt).Load(SRTPath, null));
                        Deliver(DsFindPin.ByDirection(srt, PinDirection.Output, 0), muxer, "subtitle", null);
                    }
                    if (Metadata != null && Metadata.Count > 0)
                    {
                        // The metadata reaches the muxer through its media property bag, the same
                        // way the crop and scale settings reach their filters.
                        HandOver(muxer, Metadata);
                    }
                    // For AVI, MP4, MPG and TS the muxer feeds a separate File writer, linked
                    // after all streams are on the muxer; for MKV, Dump and WMV sink and muxer are
                    // one filter and nothing is linked.
                    if (sink != muxer)
                    {
                        Link(Pin(muxer, PinDirection.Output), Pin(sink, PinDirection.Input));
                    }
                }

                // Both run after the last link, when the graph is complete.
                RemoveUnusedPreferredFilters();
                RefuseBlockedFilters();
                if (Sync == SyncSource.None)
                {
                    // Without a reference clock the graph delivers samples as fast as the filters
                    // take them.
                    DsError.ThrowExceptionForHR(((IMediaFilter)_graph).SetSyncSource(null));
                }

                RunGraph(_graph, CompleteBehaviour.Stop);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with an "Error in Do Work - " prefix on its message, the
                // original kept as the inner exception.
                throw new Exception(string.Format("Error in Do Work - {0}", ex.Message), ex);
            }
            // The result is always null; the output is in the files and, without muxing, in
            // OutputFiles.
            return null;
        }

        #region Source and streams

        /// <summary>
        /// Adds the source and sorts its output pins into video and audio, through a decrypter
        /// where a stream is encrypted (DTFilter for DVR-MS, the PBDA DTFilter for WTV).
        /// </summary>
        private void AddSource(List<IPin> videoPins, List<IPin> audioPins)
        {
            IBaseFilter source;
            // AddSourceFilter lets DirectShow choose the source filter that reads the file.
            int hr = _graph.AddSourceFilter(InputFilePath, "Source", out source);
            DsError.ThrowExceptionForHR(hr);
            DisposalCleanup.Add(source);

            foreach (IPin sourcePin in OutputPins(source))
            {
                IPin pin = sourcePin;
                // Only the first media type a pin offers decides both whether it is encrypted and
                // which kind of stream it is.
                AMMediaType type = FirstMediaType(pin);
                if (type != null && (type.formatType == MC.BDAEncryptFormat || type.formatType == MC.PBDAEncryptFormat))
                {
                    IBaseFilter decrypt;
                    // ValidateDvrmsFile chooses between the DTFilter object and the PBDA filter
                    // loaded by device path.
                    if (BaseSettings.ValidateDvrmsFile(InputFilePath, false))
                    {
                        decrypt = (IBaseFilter)new DTFilter();
                        // The name is "Decrypt N" with N one more than the pins sorted so far;
                        // e.g. after two sorted streams the next decrypter is "Decrypt 3".
                        DsError.ThrowExceptionForHR(_graph.AddFilter(decrypt, "Decrypt " + (videoPins.Count + audioPins.Count + 1)));
                    }
                    else
                    {
                        decrypt = FilterGraphTools.AddFilterByDevicePath(_graph, PbdaDecrypt, "Decrypt " + (videoPins.Count + audioPins.Count + 1));
                    }
                    DisposalCleanup.Add(decrypt);
                    // The decrypter's output replaces the source pin, and its first media type is
                    // read again, since the encrypted type does not say whether the content is
                    // video or audio.
                    pin = Through(pin, decrypt);
                    type = FirstMediaType(pin);
                }
                // A pin with no media type, and one neither video nor audio, is ignored.
                if (type == null)
                {
                    continue;
                }
                if (type.majorType == MediaType.Video)
                {
                    videoPins.Add(pin);
                }
                else if (type.majorType == MediaType.Audio)
                {
                    audioPins.Add(pin);
                }
            }
        }

        /// <summary>
        /// The first audio stream of the preferred type and language (by the order of the audio
        /// streams in MediaInfo), else the first audio stream; null when there is none.
        /// </summary>
        private IPin ChooseAudio(List<IPin> pins)
        {
            if (pins.Count == 0)
            {
                return null;
            }
            // The audio entries of MediaInfo ordered by key; the i-th of them is taken to describe
            // the i-th audio pin.
            List<StreamInfo> streams = new List<StreamInfo>();
            if (MediaInfo != null)
            {
                List<int> keys = new List<int>(MediaInfo.Keys);
                keys.Sort();
                foreach (int key in keys)
                {
                    if (MediaInfo[key].MediaType == MediaType.Audio)
                    {
                        streams.Add(MediaInfo[key]);
                    }
                }
            }
            // Example: PreferredLanguage 1031, no preferred type, audio entries with LCIDs 1033
            // and 1031: pin 0 fails the language test and pin 1 is returned. A pin beyond the
            // MediaInfo entries never passes a language preference.
            for (int i = 0; i < pins.Count; i++)
            {
                AMMediaType type = FirstMediaType(pins[i]);
                bool typeMatches = PreferredAudioType == MediaSubType.Null || (type != null && type.subType == PreferredAudioType);
                bool languageMatches = PreferredLanguage == 0
                    || (i < streams.Count && streams[i].Language != null && streams[i].Language.LCID == PreferredLanguage);
                if (typeMatches && languageMatches)
                {
                    if (i > 0)
                    {
                        lows.Info("Using audio stream {0}", i + 1);
                    }
                    return pins[i];
                }
            }
            // When no pin passes both tests the first audio pin is used, preferences aside.
            return pins[0];
        }

        /// <summary>
        /// Chain order: commercial cutter, then for non-Native formats crop, scale, frame-rate
        /// converter and encoder, each linked by Through to the previous output.
        /// </summary>
        private IPin VideoChain(IPin pin)
        {
            pin = CutCommercials(pin, "video");
            if (VideoFormat == VideoFormat.Native)
            {
                return pin;
            }
            // The crop needs Resize too; e.g. Resize with CropTop 8 and Width 0 adds the crop but
            // no scale.
            if (Resize && (CropLeft != 0 || CropRight != 0 || CropTop != 0 || CropBottom != 0))
            {
                IBaseFilter crop = Load(CropFilter, "crop filter");
                HandOver(crop, Values("CropLeft", CropLeft, "CropRight", CropRight, "CropTop", CropTop, "CropBottom", CropBottom));
                pin = Through(pin, crop);
            }
            if (Resize && Width > 0 && Height > 0)
            {
                IBaseFilter scale = Load(ScaleFilter, "scale filter");
                HandOver(scale, Values("Width", Width, "Height", Height));
                pin = Through(pin, scale);
            }
            if (OutFrameRate > 0)
            {
                pin = Through(pin, FrameRateFilter());
            }

            IBaseFilter encoder;
            switch (VideoFormat)
            {
                case VideoFormat.x264:
                    // The encoder is configured right after loading, before Through connects it.
                    encoder = Load(MonoGram.X264Encoder, "x264 encoder");
                    ConfigureX264(encoder);
                    break;
                case VideoFormat.Xvid:
                    // Found by device path rather than Load, so its null result is checked here.
                    encoder = FilterGraphTools.AddFilterByDevicePath(_graph, XvidEncoder, "Xvid");
                    if (encoder == null)
                    {
                        throw new ApplicationException("The Xvid encoder is not installed");
                    }
                    DisposalCleanup.Add(encoder);
                    break;
                case VideoFormat.MSDK_H264:
                    encoder = Load(MsdkH264Encoder, "Intel Media SDK H.264 encoder");
                    break;
                case VideoFormat.Mpeg:
                    encoder = Load(ATI.VideoEncoder, "ATI MPEG video encoder");
                    break;
                default:
                    // WMV: the ASF writer encodes with its profile.
                    return pin;
            }
            return Through(pin, encoder);
        }

        private IPin AudioChain(IPin pin)
        {
            pin = CutCommercials(pin, "audio");
            if (AudioFormat == AudioFormat.Native)
            {
                return pin;
            }
            // The MPC decoder is added for ForceStereo or Uncompressed; its speaker settings are
            // set before Through connects it.
            if (ForceStereo || AudioFormat == AudioFormat.Uncompressed)
            {
                IBaseFilter decoder = Load(MPC.AudioDecoder, "MPC audio decoder");
                IMpaDecFilter settings = decoder as IMpaDecFilter;
                if (ForceStereo && settings != null)
                {
                    // Stereo output is set separately for AC3, DTS and AAC input.
                    settings.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_ac3, (int)MPCAudioDecoderAC3Mode.AC3_Speaker_Stereo);
                    settings.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_dts, (int)MPCAudioDecoderDTSMode.DTS_Speaker_Stereo);
                    settings.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_aac, (int)MPCAudioDecoderAACMode.MPDEAAC_Stereo);
                }
                else if (ForceStereo)
                {
                    lows.Info("The audio decoder takes no speaker setting; the audio keeps its channels");
                }
                pin = Through(pin, decoder);
            }
            if (LoadMatrixMixer)
            {
                // Looked up by friendly name in the legacy filter category and placed after the
                // decoder, when there is one.
                IBaseFilter mixer = FilterGraphTools.AddFilterByName(_graph, FilterCategory.LegacyAmFilterCategory, "Matrix Mixer");
                if (mixer == null)
                {
                    throw new ApplicationException("The Matrix Mixer is not installed");
                }
                DisposalCleanup.Add(mixer);
                pin = Through(pin, mixer);
            }

            IBaseFilter encoder;
            switch (AudioFormat)
            {
                case AudioFormat.MP3:
                    encoder = Load(MonoGram.MP3Encoder, "MP3 encoder");
                    // kbps to bits per second: AudioBitRate 128, AudioVbrMin 96 and AudioVbrMax
                    // 192 become 128000, 96000 and 192000.
                    Mp3Config.bitrate = AudioBitRate * 1000;
                    Mp3Config.vbr_min = AudioVbrMin * 1000;
                    Mp3Config.vbr_max = AudioVbrMax * 1000;
                    Mp3Config.joint_stereo = JointStereo;
                    IMonogramMP3Encoder mp3 = encoder as IMonogramMP3Encoder;
                    // An encoder without the interface yields null, which Configured logs instead
                    // of failing.
                    Configured(mp3 == null ? (int?)null : mp3.SetConfig(ref Mp3Config), "MP3 encoder");
                    break;
                case AudioFormat.AAC:
                    encoder = Load(MonoGram.AACEncoder, "AAC encoder");
                    AacConfig.bitrate = AudioBitRate * 1000;
                    IMonogramAACEncoder aac = encoder as IMonogramAACEncoder;
                    Configured(aac == null ? (int?)null : aac.SetConfig(ref AacConfig), "AAC encoder");
                    break;
                case AudioFormat.AC3:
                    encoder = Load(MonoGram.AC3Encoder, "AC3 encoder");
                    // AC3 starts from a new AC3Config on each call, so only its bitrate is set and
                    // the other members keep their defaults.
                    AC3Config ac3Config = new AC3Config();
                    ac3Config.bitrate = AudioBitRate * 1000;
                    IMonogramAC3Encoder ac3 = encoder as IMonogramAC3Encoder;
                    Configured(ac3 == null ? (int?)null : ac3.SetConfig(ref ac3Config), "AC3 encoder");
                    break;
                case AudioFormat.MPEG:
                    encoder = Load(ATI.AudioEncoder, "ATI MPEG audio encoder");
                    break;
                default:
                    // WMA: the ASF writer encodes; Uncompressed: the decoder's output as it is.
                    return pin;
            }
            return Through(pin, encoder);
        }

        /// <summary>
        /// Puts the commercial cutter into the stream when SkipCommercials and there are spans;
        /// it gets them as "Commercials": "start-end;..." in seconds.
        /// </summary>
        private IPin CutCommercials(IPin pin, string stream)
        {
            if (!SkipCommercials || Commercials == null || Commercials.Count == 0)
            {
                return pin;
            }
            // Example: spans {60, 120.5} and {900, 960} give "60-120.5;900-960;"; the invariant
            // culture keeps '.' as the decimal mark, and every span, the last too, ends in ';'.
            StringBuilder spans = new StringBuilder();
            foreach (double[] span in Commercials)
            {
                spans.AppendFormat(CultureInfo.InvariantCulture, "{0}-{1};", span[0], span[1]);
            }
            // A new cutter is loaded on each call, so video and audio each get their own, with the
            // same spans.
            IBaseFilter cutter = Load(AAShared.DSCutter, "DSCutter commercial cutter");
            HandOver(cutter, Values("Commercials", spans.ToString()));
            lows.Info("Cutting {0} spans from the {1}", Commercials.Count, stream);
            return Through(pin, cutter);
        }

        private void ConfigureX264(IBaseFilter encoder)
        {
            // The newer interface wins; x264Config is used only when IMonogramX264_2 is absent.
            IMonogramX264_2 x264v2 = encoder as IMonogramX264_2;
            if (x264v2 != null)
            {
                Configured(x264v2.SetConfig(ref x264Config2), "x264 encoder");
                return;
            }
            IMonogramX264 x264 = encoder as IMonogramX264;
            Configured(x264 == null ? (int?)null : x264.SetConfig(ref x264Config), "x264 encoder");
        }

        /// <summary>
        /// The Frame Rate Converter DSP set from the source's rate (when MediaInfo knows it) to
        /// OutFrameRate.
        /// </summary>
        private IBaseFilter FrameRateFilter()
        {
            IBaseFilter filter = FilterGraphTools.AddFilterByDevicePath(_graph, FrameRateConverter, "Frame Rate Converter");
            if (filter == null)
            {
                throw new ApplicationException("The Frame Rate Converter is not installed");
            }
            DisposalCleanup.Add(filter);
            // Settings go through IPropertyStore; without it the filter still stays in the chain,
            // unconfigured.
            IPropertyStore store = filter as IPropertyStore;
            if (store == null)
            {
                lows.Info("The Frame Rate Converter takes no rates; the video keeps its rate");
                return filter;
            }
            if (MediaInfo != null)
            {
                // The input rate comes from the first video entry with a positive rate in
                // dictionary order; without one only the output rate is set.
                foreach (StreamInfo stream in MediaInfo.Values)
                {
                    if (stream.MediaType == MediaType.Video && stream.FrameRate > 0)
                    {
                        DsError.ThrowExceptionForHR(store.SetValue(WMFConst.MFPKEY_Conv_InputFramerate, Rate(stream.FrameRate)));
                        break;
                    }
                }
            }
            DsError.ThrowExceptionForHR(store.SetValue(WMFConst.MFPKEY_Conv_OutputFramerate, Rate(OutFrameRate)));
            // The values set above are committed only here, after both rates are in the store.
            DsError.ThrowExceptionForHR(store.Commit());
            return filter;
        }

        /// <summary>
        /// A frame rate as the DSP takes it: numerator in the high 32 bits, denominator in the low.
        /// </summary>
        private static PropVariant Rate(double framesPerSecond)
        {
            int numerator, denominator;
            // The API takes the average time per frame in 100-nanosecond units; SCALE_FACTOR
            // divided by the rate is rounded to a whole value and turned back into a numerator and
            // denominator.
            DsError.ThrowExceptionForHR(MFExtern.MFAverageTimePerFrameToFrameRate((long)Math.Round(AAShared.SCALE_FACTOR / framesPerSecond), out numerator, out denominator));
            // The casts through uint keep each half's bits; e.g. 30000/1001 packs to (30000 << 32)
            // | 1001.
            return new PropVariant(((ulong)(uint)numerator << 32) | (uint)denominator);
        }

        #endregion

        #region Muxer and output

        /// <summary>
        /// The muxer of TargetContainer and the filter that writes OutputFilePath (the same filter
        /// for MKV, Dump and WMV).
        /// </summary>
        private IBaseFilter AddMuxer(out IBaseFilter sink)
        {
            IBaseFilter muxer;
            // Stays null for the muxers that need a separate File writer after them.
            sink = null;
            switch (TargetContainer)
            {
                case Container.AVI:
                    muxer = (IBaseFilter)new AviDest();
                    DisposalCleanup.Add(muxer);
                    DsError.ThrowExceptionForHR(_graph.AddFilter(muxer, "AVI Mux"));
                    IConfigInterleaving interleaving = muxer as IConfigInterleaving;
                    if (interleaving != null)
                    {
                        DsError.ThrowExceptionForHR(interleaving.put_Mode(AviInterleaveMode));
                    }
                    break;
                case Container.MKV:
                    // The Matroska muxer writes the file itself, so it is muxer and sink at once.
                    muxer = sink = Load(Haali.Muxer, "Haali Matroska muxer");
                    break;
                case Container.MP4:
                    muxer = Load(GDCL.MP4Muxer, "GDCL MP4 muxer");
                    break;
                case Container.MPG:
                    muxer = Load(ATI.MPEGMuxer, "ATI MPEG muxer");
                    break;
                case Container.TS:
                    muxer = Load(SageTV.TSMuxer, "SageTV TS muxer");
                    break;
                case Container.Dump:
                    muxer = sink = Load(AAShared.Dump, "Dump filter");
                    break;
                // WMV returns here, before the File writer step: the ASF writer is both muxer and
                // sink, and AsfWriter has already given it the file name.
                default:
                    // WMV
                    return sink = AsfWriter();
            }
            // The File writer is added for AVI, MP4, MPG and TS, whose muxers do not write the
            // file themselves.
            if (sink == null)
            {
                sink = (IBaseFilter)new FileWriter();
                DisposalCleanup.Add(sink);
                DsError.ThrowExceptionForHR(_graph.AddFilter(sink, "File writer"));
            }
            // Each sink gets OutputFilePath through IFileSinkFilter.
            DsError.ThrowExceptionForHR(((IFileSinkFilter)sink).SetFileName(OutputFilePath, null));
            return muxer;
        }

        /// <summary>
        /// The WM ASF writer for OutputFilePath with the PrxPath profile (its default profile when
        /// there is no such file).
        /// </summary>
        private IBaseFilter AsfWriter()
        {
            // SetOutputFileName with MediaSubType.Asf creates the WM ASF writer in _graph and
            // names its file in one call.
            ICaptureGraphBuilder2 builder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            DisposalCleanup.Add(builder);
            DsError.ThrowExceptionForHR(builder.SetFiltergraph(_graph));
            IBaseFilter writer;
            IFileSinkFilter fileSink;
            DsError.ThrowExceptionForHR(builder.SetOutputFileName(MediaSubType.Asf, OutputFilePath, out writer, out fileSink));
            DisposalCleanup.Add(writer);
            if (File.Exists(PrxPath))
            {
                IWMProfileManager profileManager;
                DsError.ThrowExceptionForHR(WMUtils.WMCreateProfileManager(out profileManager));
                DisposalCleanup.Add(profileManager);
                IWMProfile profile;
                // LoadProfileByData takes the profile's XML text, so the whole .prx file is read
                // into one string.
                DsError.ThrowExceptionForHR(profileManager.LoadProfileByData(File.ReadAllText(PrxPath), out profile));
                DisposalCleanup.Add(profile);
                DsError.ThrowExceptionForHR(((IConfigAsfWriter)writer).ConfigureFilterUsingProfile(profile));
            }
            else
            {
                lows.Info("No PRX file; the ASF writer uses its default profile");
            }
            return writer;
        }

        /// <summary>
        /// Connects a stream to the muxer, or, without one, to a Dump filter writing it to a file
        /// beside the output (added to OutputFiles).
        /// </summary>
        private void Deliver(IPin pin, IBaseFilter muxer, string stream, string extension)
        {
            if (muxer == null)
            {
                // Example: OutputFilePath show.mkv, stream "audio", extension ".mp3" gives
                // show.audio.mp3 in the output's directory.
                string file = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(OutputFilePath)),
                    Path.GetFileNameWithoutExtension(OutputFilePath) + "." + stream + extension);
                IBaseFilter dump = Load(AAShared.Dump, "Dump filter");
                DsError.ThrowExceptionForHR(((IFileSinkFilter)dump).SetFileName(file, null));
                Link(pin, Pin(dump, PinDirection.Input));
                _outputFiles.Add(file);
                return;
            }
            // Each stream takes the muxer's first still unconnected input, so inputs fill in the
            // order Deliver is called.
            IPin input = DsFindPin.ByConnectionStatus(muxer, PinConnectedStatus.Unconnected, PinDirection.Input, 0);
            if (input == null)
            {
                throw new ApplicationException(string.Format("The {0} container takes no {1} stream", TargetContainer, stream));
            }
            DisposalCleanup.Add(input);
            Link(pin, input);
        }

        /// <summary>
        /// Names only the per-stream Dump files; any other format, such as Native, falls back to
        /// ".video".
        /// </summary>
        private string VideoExtension()
        {
            switch (VideoFormat)
            {
                case VideoFormat.x264:
                case VideoFormat.MSDK_H264:
                    return ".h264";
                case VideoFormat.Xvid:
                    return ".m4v";
                case VideoFormat.Mpeg:
                    return ".m2v";
                default:
                    return ".video";
            }
        }

        /// <summary>
        /// Names only the per-stream Dump files; any other format, such as Native, falls back to
        /// ".audio".
        /// </summary>
        private string AudioExtension()
        {
            switch (AudioFormat)
            {
                case AudioFormat.MP3:
                    return ".mp3";
                case AudioFormat.AAC:
                    return ".aac";
                case AudioFormat.AC3:
                    return ".ac3";
                case AudioFormat.MPEG:
                    return ".mp2";
                case AudioFormat.Uncompressed:
                    return ".wav";
                default:
                    return ".audio";
            }
        }

        #endregion

        #region Preferred and blocked filters

        /// <summary>
        /// Trims each part and drops the empty ones: " a; ;b " gives "a" and "b"; null gives an
        /// empty list.
        /// </summary>
        private static List<string> Names(string list)
        {
            List<string> names = new List<string>();
            foreach (string name in (list ?? string.Empty).Split(';'))
            {
                if (name.Trim().Length > 0)
                {
                    names.Add(name.Trim());
                }
            }
            return names;
        }

        /// <summary>
        /// A preferred name that is also blocked is skipped, and one that is not installed is only
        /// logged.
        /// </summary>
        private void AddPreferredFilters()
        {
            List<string> blocked = Names(BlockedFilters);
            foreach (string name in Names(PreferredFilters))
            {
                if (blocked.Contains(name))
                {
                    continue;
                }
                IBaseFilter filter = FilterGraphTools.AddFilterByName(_graph, FilterCategory.LegacyAmFilterCategory, name);
                if (filter == null)
                {
                    lows.Info("Preferred filter {0} is not installed", name);
                    continue;
                }
                DisposalCleanup.Add(filter);
                _preferred.Add(filter);
            }
        }

        /// <summary>
        /// Takes the preferred filters that intelligent connect did not use out of the graph.
        /// </summary>
        private void RemoveUnusedPreferredFilters()
        {
            // A filter counts as used when any of its pins is connected.
            foreach (IBaseFilter filter in _preferred)
            {
                if (DsFindPin.ByConnectionStatus(filter, PinConnectedStatus.Connected, 0) == null)
                {
                    DsError.ThrowExceptionForHR(_graph.RemoveFilter(filter));
                }
            }
        }

        private void RefuseBlockedFilters()
        {
            // Compares each filter's graph name with the blocked list, exact and case-sensitive,
            // and fails on the first hit.
            List<string> blocked = Names(BlockedFilters);
            foreach (IBaseFilter filter in Filters())
            {
                string name = FilterName(filter);
                if (blocked.Contains(name))
                {
                    throw new ApplicationException(string.Format("The graph needs the blocked filter {0}", name));
                }
            }
        }

        #endregion

        #region Graph helpers

        /// <summary>
        /// The filter of that class in the graph; what names it in the error when it is not
        /// installed.
        /// </summary>
        private IBaseFilter Load(Guid clsid, string what)
        {
            // A null filter means the class is not installed; the message names it by what.
            IBaseFilter filter = _loader.LoadFilter(clsid, _graph);
            if (filter == null)
            {
                throw new ApplicationException(string.Format("The {0} is not installed", what));
            }
            DisposalCleanup.Add(filter);
            return filter;
        }

        /// <summary>
        /// Connects the pin to the filter's first free input (intelligent connect, so decoders
        /// come in as needed) and returns the filter's first free output.
        /// </summary>
        private IPin Through(IPin pin, IBaseFilter filter)
        {
            // IGraphBuilder.Connect is intelligent connect, so filters such as decoders may be
            // inserted between the two pins.
            Link(pin, Pin(filter, PinDirection.Input));
            return Pin(filter, PinDirection.Output);
        }

        private IPin Pin(IBaseFilter filter, PinDirection direction)
        {
            // The first unconnected pin of that direction; throws with the filter's name when all
            // are taken.
            IPin pin = DsFindPin.ByConnectionStatus(filter, PinConnectedStatus.Unconnected, direction, 0);
            if (pin == null)
            {
                throw new ApplicationException(string.Format("{0} has no free {1} pin", FilterName(filter), direction.ToString().ToLower()));
            }
            DisposalCleanup.Add(pin);
            return pin;
        }

        private void Link(IPin output, IPin input)
        {
            DsError.ThrowExceptionForHR(_graph.Connect(output, input));
        }

        private List<IPin> OutputPins(IBaseFilter filter)
        {
            List<IPin> pins = new List<IPin>();
            IEnumPins pinEnum;
            DsError.ThrowExceptionForHR(filter.EnumPins(out pinEnum));
            DisposalCleanup.Add(pinEnum);
            IPin[] next = new IPin[1];
            // Next returns 0 while it fetched a pin; every pin is registered for cleanup, even an
            // input that is not returned.
            while (pinEnum.Next(1, next, IntPtr.Zero) == 0 && next[0] != null)
            {
                DisposalCleanup.Add(next[0]);
                PinDirection direction;
                DsError.ThrowExceptionForHR(next[0].QueryDirection(out direction));
                if (direction == PinDirection.Output)
                {
                    pins.Add(next[0]);
                }
            }
            return pins;
        }

        /// <summary>
        /// The first media type the pin offers (its format block already freed), or null.
        /// </summary>
        private AMMediaType FirstMediaType(IPin pin)
        {
            IEnumMediaTypes typeEnum;
            DsError.ThrowExceptionForHR(pin.EnumMediaTypes(out typeEnum));
            DisposalCleanup.Add(typeEnum);
            AMMediaType[] types = new AMMediaType[1];
            if (typeEnum.Next(1, types, IntPtr.Zero) != 0 || types[0] == null)
            {
                return null;
            }
            // The format block is freed at once, so callers may read majorType, subType and
            // formatType but not the format data.
            DsUtils.FreeAMMediaType(types[0]);
            return types[0];
        }

        private List<IBaseFilter> Filters()
        {
            List<IBaseFilter> filters = new List<IBaseFilter>();
            IEnumFilters filterEnum;
            DsError.ThrowExceptionForHR(_graph.EnumFilters(out filterEnum));
            DisposalCleanup.Add(filterEnum);
            IBaseFilter[] next = new IBaseFilter[1];
            // Includes the filters intelligent connect added, not only those added by this code.
            while (filterEnum.Next(1, next, IntPtr.Zero) == 0 && next[0] != null)
            {
                DisposalCleanup.Add(next[0]);
                filters.Add(next[0]);
            }
            return filters;
        }

        private static string FilterName(IBaseFilter filter)
        {
            FilterInfo info;
            DsError.ThrowExceptionForHR(filter.QueryFilterInfo(out info));
            return info.achName;
        }

        private static Hashtable Values(params object[] namesAndValues)
        {
            Hashtable settings = new Hashtable();
            // Pairs name and value; an odd last item is dropped, e.g. Values("Width", 720,
            // "Height") holds only Width.
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
            {
                settings[namesAndValues[i]] = namesAndValues[i + 1];
            }
            return settings;
        }

        /// <summary>
        /// Hands the values to the filter through a media property bag.
        /// </summary>
        private void HandOver(IBaseFilter filter, Hashtable values)
        {
            IPersistMediaPropertyBag persist = filter as IPersistMediaPropertyBag;
            if (persist == null)
            {
                lows.Info("The {0} takes no settings", FilterName(filter));
                return;
            }
            IMediaPropertyBag bag = (IMediaPropertyBag)new MediaPropertyBag();
            DisposalCleanup.Add(bag);
            // Each key is written in its string form with its value unchanged.
            foreach (DictionaryEntry entry in values)
            {
                object value = entry.Value;
                DsError.ThrowExceptionForHR(bag.Write(entry.Key.ToString(), ref value));
            }
            DsError.ThrowExceptionForHR(persist.Save(bag, true, true));
        }

        /// <summary>
        /// Checks an encoder's SetConfig result; null when the encoder has no such interface.
        /// </summary>
        private static void Configured(int? hr, string encoder)
        {
            // A null result means the encoder had no config interface, so its own settings stay.
            if (hr == null)
            {
                lows.Info("The {0} takes no settings; it keeps its own", encoder);
                return;
            }
            // A failed HRESULT from SetConfig stops the run here.
            DsError.ThrowExceptionForHR(hr.Value);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The base Dispose runs on every call; only the loader is guarded by _disposed.
            if (disposing && !_disposed)
            {
                _loader.Dispose();
                _disposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
