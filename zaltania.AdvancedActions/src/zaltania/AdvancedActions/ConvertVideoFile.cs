/*
 * Converts the file named by the context's ContextFile entry into the chosen container and reports
 * the outcome through Success. Settings live in private fields; the string properties parse text
 * into those int fields, and Process reads the ints directly. Process first rewrites the
 * "OutputFile" context entry with the container's extension, then checks the input file and the
 * output directory, and only then configures and runs a VideoConverter. When the converter leaves
 * separate stream files, a VideoMuxer combines them into the output path and the intermediates are
 * deleted. Exceptions raised during conversion, muxing or cleanup are logged and set Success to
 * false instead of propagating.
 */
using System;
using System.IO;
using DC = DirectShowLib;
using zaltaNia.DvrmsToolbox.Shared;
using Wellenor.Common;
using Wellenor.Plugins;
using System.Collections;
using System.Collections.Generic;
namespace zaltania.AdvancedActions {
    /// <summary>
    /// Plug-in action that converts the current context file into TargetContainer, then muxes and
    /// deletes any intermediate stream files. Numeric settings are held as ints but exposed as
    /// strings for text-box configuration.
    /// </summary>
    [Serializable]
    public class ConvertVideoFile : BaseConvertor {
        /// <summary>
        /// Defaults to MKV. Process uses this value three ways: its lower-case name becomes the
        /// output extension, MPG forces the converter to mux, and it is passed to both the
        /// converter and the muxer.
        /// </summary>
        private Container _targetContainer = Container.MKV;
        [PluginConfigure("Target Container", ConfigType.Dropdown)]
        public Container TargetContainer {
            get { return _targetContainer; }
            set { _targetContainer = value; }
        }

        /// <summary>
        /// Defaults to Xvid. Every x264 setting below carries VideoFormat and MSDK_H264 as its
        /// attribute condition, so those settings are grouped under this choice.
        /// </summary>
        private VideoFormat _videoFormat = zaltania.AdvancedActions.VideoFormat.Xvid;
        [PluginConfigure("Video Format", ConfigType.Dropdown)]
        public VideoFormat VideoFormat {
            get { return _videoFormat; }
            set { _videoFormat = value; }
        }

        /// <summary>
        /// Defaults to MP3. Process hands every audio setting to the converter whichever format is
        /// selected, so the attribute conditions only group the settings for configuration.
        /// </summary>
        private AudioFormat _audioFormat = zaltania.AdvancedActions.AudioFormat.MP3;
        [PluginConfigure("Audio Format", ConfigType.Dropdown)]
        public AudioFormat AudioFormat {
            get { return _audioFormat; }
            set { _audioFormat = value; }
        }

        /// <summary>
        /// Process copies the crop and size values to the converter even when this flag is false.
        /// </summary>
        private bool _resize = false;
        [PluginConfigure("Resize", ConfigType.CheckBox)]
        public bool Resize {
            get { return _resize; }
            set { _resize = value; }
        }

        /// <summary>
        /// Crop values are in pixels and are passed straight to the converter; the "Resize"
        /// argument ties these fields to the Resize checkbox in the UI. Setting a non-numeric
        /// string throws FormatException from Convert.ToInt32, while null becomes 0.
        /// </summary>
        private int _cropLeft = 0;
        [PluginConfigure("Crop Left", ConfigType.TextBox, "Resize", true)]
        public string CropLeft {
            get { return _cropLeft.ToString(); }
            // Convert.ToInt32 accepts leading and trailing spaces, so " 12 " is stored as 12 and
            // read back as "12". A value beyond the int range, such as "3000000000", throws
            // OverflowException and leaves the field unchanged.
            set { _cropLeft = Convert.ToInt32(value); }
        }

        private int _cropRight = 0;
        [PluginConfigure("Crop Right", ConfigType.TextBox, "Resize", true)]
        public string CropRight {
            get { return _cropRight.ToString(); }
            set { _cropRight = Convert.ToInt32(value); }
        }

        private int _cropTop = 0;
        [PluginConfigure("Crop Top", ConfigType.TextBox, "Resize", true)]
        public string CropTop {
            get { return _cropTop.ToString(); }
            set { _cropTop = Convert.ToInt32(value); }
        }

        private int _cropBottom = 0;
        [PluginConfigure("Crop Bottom", ConfigType.TextBox, "Resize", true)]
        public string CropBottom {
            get { return _cropBottom.ToString(); }
            set { _cropBottom = Convert.ToInt32(value); }
        }

        /// <summary>
        /// Width and Height default to 0 and are passed to the converter unchanged, with no check
        /// against the crop values.
        /// </summary>
        private int _width = 0;
        [PluginConfigure("Width", ConfigType.TextBox, "Resize", true)]
        public string Width {
            get { return _width.ToString(); }
            set { _width = Convert.ToInt32(value); }
        }

        private int _height = 0;
        [PluginConfigure("Height", ConfigType.TextBox, "Resize", true)]
        public string Height {
            get { return _height.ToString(); }
            set { _height = Convert.ToInt32(value); }
        }

        /// <summary>
        /// Audio bitrate in kbps. This field is tied to the Uncompressed choice in the UI, while
        /// the VBR min and max fields below apply to MP3.
        /// </summary>
        private int _bitRate = 128;
        [PluginConfigure("Audio Bitrate (kbps)", ConfigType.TextBox, "AudioFormat", zaltania.AdvancedActions.AudioFormat.Uncompressed)]
        public string BitRate {
            get { return _bitRate.ToString(); }
            // Process sends this value as AudioBitRate whatever AudioFormat is chosen, even though
            // the attribute ties it to Uncompressed.
            set { _bitRate = Convert.ToInt32(value); }
        }

        /// <summary>
        /// The minimum (default 64) and maximum (default 256) are never compared, so a minimum
        /// above the maximum reaches the converter unchanged.
        /// </summary>
        private int _audioVbrMin = 64;
        [PluginConfigure("Audio VBR Min (kbps)", ConfigType.TextBox, "AudioFormat", zaltania.AdvancedActions.AudioFormat.MP3)]
        public string AudioVBRMin {
            get { return _audioVbrMin.ToString(); }
            set { _audioVbrMin = Convert.ToInt32(value); }
        }
        private int _audioVbrMax = 256;
        [PluginConfigure("Audio VBR Max (kbps)", ConfigType.TextBox, "AudioFormat", zaltania.AdvancedActions.AudioFormat.MP3)]
        public string AudioVBRMax {
            get { return _audioVbrMax.ToString(); }
            set { _audioVbrMax = Convert.ToInt32(value); }
        }

        private bool _jointStereo = false;
        /// <summary>
        /// The config type combines two ConfigType values with a bitwise or. The same combination
        /// recurs on most of the settings below.
        /// </summary>
        [PluginConfigure("Joint Stereo", ConfigType.Dropdown | ConfigType.TextBox, "AudioFormat", zaltania.AdvancedActions.AudioFormat.MP3)]
        public bool JointStereo {
            get { return _jointStereo; }
            set { _jointStereo = value; }
        }

        /// <summary>
        /// Starts at Low. Process copies it into the converter's MP3 configuration together with
        /// Mp3Mode.
        /// </summary>
        private Mp3Quality _mp3Quality = zaltaNia.DvrmsToolbox.Shared.Mp3Quality.Low;
        [PluginConfigure("MP3 Quality", ConfigType.Dropdown | ConfigType.TextBox, "AudioFormat", zaltania.AdvancedActions.AudioFormat.MP3)]
        public Mp3Quality Mp3Quality {
            get { return _mp3Quality; }
            set { _mp3Quality = value; }
        }

        /// <summary>
        /// With no initializer, the mode starts at the enum's default (zero) value until it is
        /// configured.
        /// </summary>
        private Mp3Mode _mp3Mode;
        [PluginConfigure("MP3 Mode", ConfigType.Dropdown | ConfigType.TextBox, "AudioFormat", zaltania.AdvancedActions.AudioFormat.MP3)]
        public Mp3Mode Mp3Mode {
            get { return _mp3Mode; }
            set { _mp3Mode = value; }
        }

        /// <summary>
        /// Starts at the enum's default (zero) value. It goes into the converter's AAC
        /// configuration as the version.
        /// </summary>
        private AACVersion _aacVersion;
        [PluginConfigure("AAC Version", ConfigType.Dropdown | ConfigType.TextBox, "AudioFormat", zaltania.AdvancedActions.AudioFormat.AAC)]
        public AACVersion AacVersion {
            get { return _aacVersion; }
            set { _aacVersion = value; }
        }

        /// <summary>
        /// LC is the starting object type. Process copies it to the converter as object_type.
        /// </summary>
        private AACObjectType _aacObject = AACObjectType.LC;
        [PluginConfigure("AAC Object Type", ConfigType.Dropdown | ConfigType.TextBox, "AudioFormat", zaltania.AdvancedActions.AudioFormat.AAC)]
        public AACObjectType AacObject {
            get { return _aacObject; }
            set { _aacObject = value; }
        }

        /// <summary>
        /// Starts at the enum's default (zero) value and becomes the AAC configuration's
        /// output_type.
        /// </summary>
        private AACOutput _aacOutput;
        [PluginConfigure("AAC Output", ConfigType.Dropdown | ConfigType.TextBox, "AudioFormat", zaltania.AdvancedActions.AudioFormat.AAC)]
        public AACOutput AacOutput {
            get { return _aacOutput; }
            set { _aacOutput = value; }
        }


        /// <summary>
        /// Starts at the enum's default (zero) value. Although the attribute ties it to AVI,
        /// Process passes it to the converter and to the muxer for every container.
        /// </summary>
        private DC.InterleavingMode _aviInterleave;
        [PluginConfigure("AVI Interleave Mode", ConfigType.Dropdown | ConfigType.TextBox, "TargetContainer", Container.AVI)]
        public DC.InterleavingMode AviInterleaveMode {
            get { return _aviInterleave; }
            set { _aviInterleave = value; }
        }

        /// <summary>
        /// Target bitrate in kbps for H.264 output. The same value goes into both x264
        /// configurations.
        /// </summary>
        private int _x264Bitrate = 1200;
        [PluginConfigure("Video Bitrate (kbps)", ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public string x264Bitrate {
            get { return _x264Bitrate.ToString(); }
            // Parsed like the other numeric settings. For example, "1500" stores 1500, and Process
            // then writes it as bitrate_kbps into both x264 configurations.
            set { _x264Bitrate = Convert.ToInt32(value); }
        }

        /// <summary>
        /// Level 4 is the default level, and it is applied to both x264 configurations.
        /// </summary>
        private MonoAVCLevel _x264Level = MonoAVCLevel._4;
        [PluginConfigure("x264 Level", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public MonoAVCLevel x264Level {
            get { return _x264Level; }
            set { _x264Level = value; }
        }

        /// <summary>
        /// This flag and the flags below default as written and are copied unchanged into both x264
        /// configurations.
        /// </summary>
        private bool _x264ParallelEncoding = true;
        [PluginConfigure("x264 Parallel Encoding", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public bool x264ParallelEncoding {
            get { return _x264ParallelEncoding; }
            set { _x264ParallelEncoding = value; }
        }

        private bool _x264CABAC = true;
        [PluginConfigure("x264 CABAC", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public bool x264CABAC {
            get { return _x264CABAC; }
            set { _x264CABAC = value; }
        }

        private bool _x264InterlacedCoding = false;
        [PluginConfigure("x264 Interlaced Coding", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public bool x264InterlacedCoding {
            get { return _x264InterlacedCoding; }
            set { _x264InterlacedCoding = value; }
        }

        private bool _x264DeblockingFilter = true;
        [PluginConfigure("x264 Deblocking Filter", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public bool x264DeblockingFilter {
            get { return _x264DeblockingFilter; }
            set { _x264DeblockingFilter = value; }
        }

        /// <summary>
        /// With no initializer, the strength is the enum's default (zero) value.
        /// </summary>
        private MonoDeblockStrength _x264DeblockStrengh;
        [PluginConfigure("x264 Deblock Strengh", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public MonoDeblockStrength x264DeblockStrengh {
            get { return _x264DeblockStrengh; }
            set { _x264DeblockStrengh = value; }
        }

        private bool _x264AUDelimiters = false;
        [PluginConfigure("x264 AU Delimiters", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public bool x264AUDelimiters {
            get { return _x264AUDelimiters; }
            set { _x264AUDelimiters = value; }
        }

        private bool _x264AnnexBOutput = false;
        [PluginConfigure("x264 Annex B Output", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public bool x264AnnexBOutput {
            get { return _x264AnnexBOutput; }
            set { _x264AnnexBOutput = value; }
        }

        /// <summary>
        /// One reference frame is the default. It is copied as reference_frames to both
        /// configurations.
        /// </summary>
        private MonoReferenceFrames _x264ReferenceFrames = MonoReferenceFrames._1;
        [PluginConfigure("x264 Reference Frames", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public MonoReferenceFrames x264ReferenceFrames {
            get { return _x264ReferenceFrames; }
            set { _x264ReferenceFrames = value; }
        }

        /// <summary>
        /// Keyframe interval bounds are passed through unchecked, so the minimum (default 15)
        /// should not exceed the maximum (default 125).
        /// </summary>
        private int _x264MinKeyFrameInterval = 15;
        [PluginConfigure("x264 Min KeyFrame Interval", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public string x264MinKeyFrameInterval {
            get { return _x264MinKeyFrameInterval.ToString(); }
            // Stored as typed. For example, setting min to "200" while max stays 125 passes 200
            // and 125 to the encoder configuration.
            set { _x264MinKeyFrameInterval = Convert.ToInt32(value); }
        }

        private int _x264MaxKeyFrameInterval = 125;
        [PluginConfigure("x264 Max KeyFrame Interval", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public string x264MaxKeyFrameInterval {
            get { return _x264MaxKeyFrameInterval.ToString(); }
            set { _x264MaxKeyFrameInterval = Convert.ToInt32(value); }
        }

        /// <summary>
        /// The B-frame setting has no initializer, so it starts at the enum's default (zero) value.
        /// </summary>
        private MonoBFrames _x264BFrames;
        [PluginConfigure("x264 B Frames", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public MonoBFrames x264BFrames {
            get { return _x264BFrames; }
            set { _x264BFrames = value; }
        }

        /// <summary>
        /// The rate control method also starts at the enum's default (zero) value. It decides
        /// nothing here, because bitrate, tolerance and all three QP values are copied whatever
        /// method is chosen.
        /// </summary>
        private MonoAVCRCMode _x264RateControlMethod;
        [PluginConfigure("x264 Rate Control Method", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public MonoAVCRCMode x264RateControlMethod {
            get { return _x264RateControlMethod; }
            set { _x264RateControlMethod = value; }
        }

        /// <summary>
        /// Percentage tolerance, with an expected range of 0 to 100; the value is not clamped here.
        /// </summary>
        private int _x264TolerancePct = 10;
        [PluginConfigure("x264 Tolerance (0-100)", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public string x264TolerancePct {
            get { return _x264TolerancePct.ToString(); }
            // Setting "150" stores 150 unchanged. No range check happens here or in Process.
            set { _x264TolerancePct = Convert.ToInt32(value); }
        }

        /// <summary>
        /// QP bounds default to 6 through 51, and the constant QP (default 23) is expected to fall
        /// between them. None of these values are validated here.
        /// </summary>
        private int _x264QPMin = 6;
        [PluginConfigure("x264 QP Min", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public string x264QPMin {
            get { return _x264QPMin.ToString(); }
            // The QP values go unchanged into qp_min, qp_max and const_qp of both x264
            // configurations.
            set { _x264QPMin = Convert.ToInt32(value); }
        }

        private int _x264QPMax = 51;
        [PluginConfigure("x264 QP Max", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public string x264QPMax {
            get { return _x264QPMax.ToString(); }
            set { _x264QPMax = Convert.ToInt32(value); }
        }

        private int _x264QPConstant = 23;
        [PluginConfigure("x264 QP Constant", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public string x264QPConstant {
            get { return _x264QPConstant.ToString(); }
            set { _x264QPConstant = Convert.ToInt32(value); }
        }

        /// <summary>
        /// Intra partitions default to I4x4, inter partitions to P8x8 and subpixel refinement to
        /// level 3. All three are copied into both configurations.
        /// </summary>
        private MonoAVCIntraPartitions _x264IntraPartitions = MonoAVCIntraPartitions.I4x4;
        [PluginConfigure("x264 Intra Partitions", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public MonoAVCIntraPartitions x264IntraPartitions {
            get { return _x264IntraPartitions; }
            set { _x264IntraPartitions = value; }
        }

        private MonoAVCInterPartitions _x264InterPartitions = MonoAVCInterPartitions.P8x8;
        [PluginConfigure("x264 Inter Partitions", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public MonoAVCInterPartitions x264InterPartitions {
            get { return _x264InterPartitions; }
            set { _x264InterPartitions = value; }
        }

        private MonoAVCSubpixel _x264SubpixelRefine = MonoAVCSubpixel._3;
        [PluginConfigure("x264 Subpixel Refine", ConfigType.Dropdown | ConfigType.TextBox, "VideoFormat", zaltania.AdvancedActions.VideoFormat.MSDK_H264)]
        public MonoAVCSubpixel x264SubpixelRefine {
            get { return _x264SubpixelRefine; }
            set { _x264SubpixelRefine = value; }
        }

        /// <summary>
        /// A semicolon-separated list of filter names handed to the converter as is.
        /// </summary>
        private string _preferredFilters = "MPC - Mpeg Source (Gabest);MPC - MPEG-2 Video Decoder (Gabest);MPC - Video decoder (zaltania);MPC - Audio Decoder Filter (zaltania)";
        [PluginConfigure("Preferred Filters", ConfigType.TextBox)]
        public string PreferredFilters {
            get { return _preferredFilters; }
            set { _preferredFilters = value; }
        }

        /// <summary>
        /// Process passes this flag to the converter as LoadMatrixMixer. It has no effect in this
        /// class.
        /// </summary>
        private bool _loadMatrixMixer = false;
        [PluginConfigure("Load Matrix Mixer", ConfigType.CheckBox)]
        public bool LoadMatrixMixer {
            get { return _loadMatrixMixer; }
            set { _loadMatrixMixer = value; }
        }

        /// <summary>
        /// With the default of true, the converter muxes itself and intFiles stays empty. With
        /// false, and a container other than MPG, the separate stream files go through the second
        /// muxing pass.
        /// </summary>
        private bool _singleMux = true;
        [PluginConfigure("Single Mux Step", ConfigType.CheckBox)]
        public bool SingleMux {
            get { return _singleMux; }
            set { _singleMux = value; }
        }

        /// <summary>
        /// Only turns commercial skipping on. The actual commercial list comes from the
        /// "Commercials" context entry, if there is one.
        /// </summary>
        private bool _skipCommercials =false;
        [PluginConfigure("Skip Commercials", ConfigType.CheckBox)]
        public bool SkipCommercials {
            get { return _skipCommercials; }
            set { _skipCommercials = value; }
        }

        /// <summary>
        /// Returns a fixed description, whatever the settings are.
        /// </summary>
        protected override string GetDescription() {
            return "Convert a Video File";
        }

        public override void Process() {
            // This lookup and cast run before the try block, so a non-string value throws to the
            // caller instead of setting Success. A null entry reaches File.Exists, which returns
            // false, so the action logs and fails.
            string inputFile = (string)this.Context[this.ContextFile];
            string outputFile = string.Empty;
            // The output extension always comes from the container name in lower case, for example
            // MKV gives ".mkv". The context is updated so later actions see the real output path.
            outputFile = ChangeFileExtension((string)this.Context["OutputFile"], this.TargetContainer.ToString().ToLower());
            // The context is written before any check, so a run that fails on a missing input
            // still leaves the rewritten path in the context.
            this.Context["OutputFile"] = outputFile;
            List<string> intFiles;
            VideoConverter vc;
            VideoMuxer vm;
            // A missing input or output directory fails the action without throwing, and nothing
            // is converted.
            if (!File.Exists(inputFile)) {
                this.Success = false;
                lows.Info("{0} does not exist", inputFile);
                return;
            }
            // ValidateOutputPath comes from the base class. The log line reports only the
            // directory part of the rewritten output path.
            if (!this.ValidateOutputPath()) {
                this.Success = false;
                lows.Info("Output directory {0} does not exist", Path.GetDirectoryName(outputFile));
                return;
            }
            try {
                // Only the converter block fills this list. Its count later decides whether muxing
                // and deletion happen at all.
                intFiles = new List<string>();
                lows.Info("Begin conversion of {0} to {1}", inputFile, outputFile);
                // The using block disposes the converter before muxing starts, so its outputs are
                // closed by the time the muxer opens them.
                using (vc = new VideoConverter(inputFile, outputFile)) {
                    // Placeholder {9} is the video format, which is written first in the message
                    // but passed last. The crop and size values are logged through their string
                    // properties.
                    lows.Info("VideoFormat: {9} AudioFormat: {0} TargetContainer: {1} Resize: {2} CL: {3} CR: {4} CT: {5} CB: {6} W: {7} H: {8}", Enum.GetName(typeof(AudioFormat), this.AudioFormat), Enum.GetName(typeof(Container), this.TargetContainer), this.Resize, this.CropLeft, this.CropRight, this.CropTop, this.CropBottom, this.Width, this.Height, Enum.GetName(typeof(VideoFormat), this.VideoFormat));
                    vc.VideoFormat = this.VideoFormat;
                    vc.AudioFormat = this.AudioFormat;
                    vc.Resize = this.Resize;
                    // The int fields are used directly, so nothing is parsed again here. Any bad
                    // text already failed when the property was set.
                    vc.CropLeft = _cropLeft;
                    vc.CropRight = _cropRight;
                    vc.CropTop = _cropTop;
                    vc.CropBottom = _cropBottom;
                    vc.Width = _width;
                    vc.Height = _height;
                    vc.AudioBitRate = _bitRate;
                    vc.JointStereo = _jointStereo;
                    vc.AudioVbrMin = _audioVbrMin;
                    vc.AudioVbrMax = _audioVbrMax;
                    vc.PreferredFilters = PreferredFilters;
                    vc.LoadMatrixMixer = LoadMatrixMixer;
                    // Every H.264 setting is copied whatever VideoFormat is chosen.
                    vc.x264Config.level = x264Level;
                    vc.x264Config.parallel = x264ParallelEncoding;
                    vc.x264Config.cabac = x264CABAC;
                    vc.x264Config.interlaced = x264InterlacedCoding;
                    vc.x264Config.deblocking = x264DeblockingFilter;
                    vc.x264Config.deblock_strength = x264DeblockStrengh;
                    vc.x264Config.au_delimiters = x264AUDelimiters;
                    vc.x264Config.annexb = x264AnnexBOutput;
                    vc.x264Config.reference_frames = x264ReferenceFrames;
                    vc.x264Config.key_int_min = _x264MinKeyFrameInterval;
                    vc.x264Config.key_int_max = _x264MaxKeyFrameInterval;
                    vc.x264Config.bframes = x264BFrames;
                    vc.x264Config.rcmethod = x264RateControlMethod;
                    vc.x264Config.bitrate_kbps = _x264Bitrate;
                    vc.x264Config.tolerance_percent = _x264TolerancePct;
                    vc.x264Config.qp_min = _x264QPMin;
                    vc.x264Config.qp_max = _x264QPMax;
                    vc.x264Config.const_qp = _x264QPConstant;
                    vc.x264Config.partitions_intra = x264IntraPartitions;
                    vc.x264Config.partitions_inter = x264InterPartitions;
                    vc.x264Config.subpixel_refine = x264SubpixelRefine;

                    // The second configuration gets exactly the same x264 settings as the first.
                    // Change both blocks together or the two configurations will disagree.
                    vc.x264Config2.level = x264Level;
                    vc.x264Config2.parallel = x264ParallelEncoding;
                    vc.x264Config2.cabac = x264CABAC;
                    vc.x264Config2.interlaced = x264InterlacedCoding;
                    vc.x264Config2.deblocking = x264DeblockingFilter;
                    vc.x264Config2.deblock_strength = x264DeblockStrengh;
                    vc.x264Config2.au_delimiters = x264AUDelimiters;
                    vc.x264Config2.annexb = x264AnnexBOutput;
                    vc.x264Config2.reference_frames = x264ReferenceFrames;
                    vc.x264Config2.key_int_min = _x264MinKeyFrameInterval;
                    vc.x264Config2.key_int_max = _x264MaxKeyFrameInterval;
                    vc.x264Config2.bframes = x264BFrames;
                    vc.x264Config2.rcmethod = x264RateControlMethod;
                    vc.x264Config2.bitrate_kbps = _x264Bitrate;
                    vc.x264Config2.tolerance_percent = _x264TolerancePct;
                    vc.x264Config2.qp_min = _x264QPMin;
                    vc.x264Config2.qp_max = _x264QPMax;
                    vc.x264Config2.const_qp = _x264QPConstant;
                    vc.x264Config2.partitions_intra = x264IntraPartitions;
                    vc.x264Config2.partitions_inter = x264InterPartitions;
                    vc.x264Config2.subpixel_refine = x264SubpixelRefine;
                    
                    // The AAC and MP3 configuration objects are filled whatever AudioFormat is
                    // chosen.
                    vc.AacConfig.version = AacVersion;
                    vc.AacConfig.object_type = AacObject;
                    vc.AacConfig.output_type = AacOutput;
                    vc.Mp3Config.mode = Mp3Mode;
                    vc.Mp3Config.quality = Mp3Quality;

                    // The flag and the list travel separately: the Commercials context entry below
                    // is copied whenever it exists, whether this flag is on or off.
                    vc.SkipCommercials = this.SkipCommercials;

                    // MPG output always muxes inside the converter, so SingleMux is ignored for
                    // it. For other containers, turning SingleMux off leaves separate stream files
                    // that the second muxing pass below combines.
                    if (TargetContainer != Container.MPG) {
                        vc.Mux = SingleMux;
                    } else {
                        // For example, TargetContainer MPG with SingleMux false still sets Mux to
                        // true, so no intermediate files are collected.
                        vc.Mux = true;
                    }
                    vc.TargetContainer = TargetContainer;
                    vc.AviInterleaveMode = AviInterleaveMode;
                    // The sync source is fixed to the system clock and cannot be configured.
                    vc.Sync = SyncSource.SystemClock;

                    // A frame rate of 0 is passed when the context supplies none. The optional
                    // context keys below are copied only when present; otherwise the converter
                    // keeps its own defaults.
                    if (this.Context.ContainsKey("OutFrameRate")) {
                        vc.OutFrameRate = Convert.ToDouble(this.Context["OutFrameRate"]);
                    } else {
                        vc.OutFrameRate = 0;
                    }
                    if (this.Context.ContainsKey("ForceStereo")) {
                        // These are direct casts and unboxings, so the entry must hold exactly the
                        // expected type. A boxed int 1 under ForceStereo, or a long under
                        // PreferredLanguage, throws InvalidCastException, which the catch turns
                        // into a failed action.
                        vc.ForceStereo = (bool)Context["ForceStereo"];
                    }
                    if (this.Context.ContainsKey("PrxPath"))
                    {
                        vc.PrxPath = (string)Context["PrxPath"];
                    }
                    if (this.Context.ContainsKey("Commercials")) {
                        vc.Commercials = (ArrayList)Context["Commercials"];
                    }
                    if (this.Context.ContainsKey("PreferredLanguage")) {
                        vc.PreferredLanguage = (int)Context["PreferredLanguage"];
                    }
                    if (this.Context.ContainsKey("PreferredAudioType"))
                    {
                        vc.PreferredAudioType = (Guid)Context["PreferredAudioType"];
                    }
                    if (this.Context.ContainsKey("SRTPath"))
                    {
                        // Whatever vc.SRTPath holds after conversion is later added to the
                        // intermediate list, so when the converter does not mux, this subtitle
                        // file is deleted after muxing.
                        vc.SRTPath = (string)Context["SRTPath"];
                    }

                    // Uses the indexer rather than ContainsKey. This assumes the context returns
                    // null for a missing key, as a Hashtable does.
                    if(this.Context["MetaData"] != null)
                        vc.Metadata = (Hashtable)this.Context["MetaData"];

                    // A profile in the context overrides the default Main profile, and it is
                    // applied to both x264 configurations alike.
                    if (this.Context.ContainsKey("X264Profile"))
                    {
                        // The entry must be a boxed X264Profile. The same value is cast again for
                        // the second configuration.
                        vc.x264Config.profile = (X264Profile)this.Context["X264Profile"];
                        vc.x264Config2.profile = (X264Profile)this.Context["X264Profile"];
                    }
                    else
                    {
                        vc.x264Config.profile = X264Profile.Main;
                        vc.x264Config2.profile = X264Profile.Main;
                    }
                    
                    // Both the converter and the muxer report progress to the same handler, so
                    // progress from both passes arrives through one method.
                    vc.ProgressChanged += new ProgressChangedEventHandler(wc_ProgressChanged);
                    // Every setting is assigned before this call. Mux, OutputFiles and SRTPath are
                    // read only after it returns.
                    vc.Convert();

                    // When the converter did not mux, its output files and any subtitle file
                    // become inputs to the muxer and are deleted after it finishes. When it did
                    // mux, the list stays empty and the muxing pass is skipped.
                    if (!vc.Mux) {
                        // For example, two stream files plus a subtitle path give three muxer
                        // inputs, and all three are deleted once muxing ends.
                        intFiles.AddRange(vc.OutputFiles);
                        if (!string.IsNullOrEmpty(vc.SRTPath))
                            intFiles.Add(vc.SRTPath);
                    }
                }
                // An empty list means either that the converter muxed or that it produced no files
                // and no subtitle. In both cases the converter's result is left as it is.
                if (intFiles.Count > 0) {
                    // The muxer gets the same output path the converter was given, with the same
                    // container and interleave mode.
                    using (vm = new VideoMuxer(intFiles, outputFile)) {
                        vm.TargetContainer = TargetContainer;
                        vm.AviInterleaveMode = AviInterleaveMode;
                        vm.ProgressChanged += new ProgressChangedEventHandler(wc_ProgressChanged);
                        vm.Convert();
                    }
                    // Runs before the deletes so that objects from the converter and muxer still
                    // holding the intermediate files are collected first. Without it, File.Delete
                    // can fail on a file that is still open.
                    GC.Collect();
                    // Any delete failure throws into the catch below and marks the action failed,
                    // even though the output file was already written.
                    foreach (string s in intFiles) {
                        // File.Delete does not throw for a file that is already gone. It does
                        // throw for an open file, a missing directory or a denied path.
                        File.Delete(s);
                    }
                }
                lows.Info("Video file conversion complete");
                // Success becomes true only after conversion, the optional muxing pass and every
                // delete have finished.
                this.Success = true;
            } catch (Exception ex) {
                // Only the exception message is logged. Any intermediate files not yet deleted
                // stay on disk on this path.
                lows.Info(ex.Message);
                this.Success = false;
            }
        }
    }
}
