/*
 * Enumerations of output containers, video and audio formats, encoder mode and quality settings,
 * and clock sources offered as choices for a transcoding step.
 */
namespace zaltania.AdvancedActions
{
    public enum Container
    {
        AVI,
        MKV,
        MP4,
        MPG,
        TS,
        Dump,
        WMV
    }
    
    public enum VideoFormat
    {
        Native,
        Xvid,
        x264,
        Mpeg,
        None,
        WMV,
        MSDK_H264     // Intel Media SDK H.264
    }

    /// <summary>
    /// AudioFormat values are distinct powers of two, with None as zero, so each value occupies its
    /// own bit.
    /// </summary>
    public enum AudioFormat
    {
        None = 0,
        Native = 1,
        MP3 = 2,
        AC3 = 4,
        AAC = 8,
        WMA = 16,
        MPEG = 32,
        Uncompressed = 64
    }

    public enum LameAudioMode
    {
        Stereo = 0,
        JointStereo = 1,
        DualChannel = 2,
        Mono = 3
    }

    public enum LameQuality
    {
        High = 2,
        Medium = 5,
        Low = 7,
        FastMode = 9
    }

    public enum SyncSource
    {
        None = 0,
        SystemClock = 1,
        AudioRenderer = 2
    }
}
