// Stand-in for the MPC (Media Player Classic) video and audio decoder filters as COM objects: the
// settings interfaces IMPCVideoDecFilter and IMpaDecFilter that the settings window's Filters tab
// reads and writes, on plain managed classes carrying the filters' CLSIDs. Nothing is decoded.
//
// Rules:
// - Each decoder reads its settings when made and keeps changes in memory; Apply (video) and
//   SaveSettings (audio) store them under HKEY_CURRENT_USER\Software\DirectShow stand-in\<name>.
//   Unstored defaults: every codec on; 16 bit samples, AC-3 and DTS stereo, AAC as is, no DRC,
//   not all types. No caller sets the audio decoder's Normalize and Boost: Normalize stays off
//   and Boost at 1.
// - The video card description is a fixed text, since no video card is asked.
// - Registration (what regsvr32 does for the real filters): "mono bin/MPCDecoders.exe" writes
//   HKEY_CLASSES_ROOT\CLSID\{clsid}\InprocServer32 = this file for both decoders, so that
//   FilterGraphTools.CreateComObjectFromClsid makes them; "mono bin/MPCDecoders.exe /u" removes
//   it again.

using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using zaltaNia.DvrmsToolbox.Shared;

namespace MPCDecoders
{
    [Guid("546DB2BD-D0BB-4D78-8512-D2A685BF3B25")]
    public class MPCVideoDecoder : IMPCVideoDecFilter
    {
        internal const string Name = "MPC Video Decoder";
        private const MPCVideoFormats AllCodecs = (MPCVideoFormats)((int)MPCVideoFormats.VP6 * 2 - 1);
        private static readonly IntPtr videoCard = Marshal.StringToHGlobalAuto("DirectShow stand-in (no video card)");

        private MPCVideoFormats codecs;
        private int threads;
        private int discardMode;
        private int errorRecognition;
        private int idctAlgo;

        public MPCVideoDecoder()
        {
            using (RegistryKey key = Registration.SettingsKey(Name))
            {
                codecs = (MPCVideoFormats)(int)key.GetValue("ActiveCodecs", (int)AllCodecs);
            }
        }

        public void Apply()
        {
            using (RegistryKey key = Registration.SettingsKey(Name))
            {
                key.SetValue("ActiveCodecs", (int)codecs);
            }
        }

        public void SetThreadNumber(int nValue) { threads = nValue; }
        public int GetThreadNumber() { return threads; }
        public void SetDiscardMode(int nValue) { discardMode = nValue; }
        public int GetDiscardMode() { return discardMode; }
        public void SetErrorRecognition(int nValue) { errorRecognition = nValue; }
        public int GetErrorRecognition() { return errorRecognition; }
        public void SetIDCTAlgo(int nValue) { idctAlgo = nValue; }
        public int GetIDCTAlgo() { return idctAlgo; }

        /// <summary>
        /// No DXVA decoder is in use.
        /// </summary>
        public IntPtr GetDXVADecoderGuid() { return IntPtr.Zero; }

        public void SetActiveCodecs(MPCVideoFormats nValue) { codecs = nValue; }
        public MPCVideoFormats GetActiveCodecs() { return codecs; }
        public IntPtr GetVideoCardDescription() { return videoCard; }
    }

    [Guid("E82D9138-BA00-43FD-BCF1-A69424DE5426")]
    public class MPCAudioDecoder : IMpaDecFilter
    {
        internal const string Name = "MPC Audio Decoder";

        private MPCSampleFormat sampleFormat;
        private readonly int[] speakers = new int[3];
        private readonly bool[] drc = new bool[3];
        private bool allTypes;

        public MPCAudioDecoder()
        {
            using (RegistryKey key = Registration.SettingsKey(Name))
            {
                sampleFormat = (MPCSampleFormat)(int)key.GetValue("SampleFormat", (int)MPCSampleFormat.SampleFormat_16bit);
                speakers[(int)MPCAudioDecoderEnctype.enctype_ac3] = (int)key.GetValue("Ac3SpeakerConfig", (int)MPCAudioDecoderAC3Mode.AC3_Speaker_Stereo);
                speakers[(int)MPCAudioDecoderEnctype.enctype_dts] = (int)key.GetValue("DtsSpeakerConfig", (int)MPCAudioDecoderDTSMode.DTS_Speaker_Stereo);
                speakers[(int)MPCAudioDecoderEnctype.enctype_aac] = (int)key.GetValue("AacSpeakerConfig", (int)MPCAudioDecoderAACMode.MPDEAAC_AsIs);
                drc[(int)MPCAudioDecoderEnctype.enctype_ac3] = (int)key.GetValue("Ac3DynamicRangeControl", 0) != 0;
                drc[(int)MPCAudioDecoderEnctype.enctype_dts] = (int)key.GetValue("DtsDynamicRangeControl", 0) != 0;
                drc[(int)MPCAudioDecoderEnctype.enctype_aac] = (int)key.GetValue("AacDynamicRangeControl", 0) != 0;
                allTypes = (int)key.GetValue("AllowAllTypes", 0) != 0;
            }
        }

        public void SetSampleFormat(MPCSampleFormat sf) { sampleFormat = sf; }
        public MPCSampleFormat GetSampleFormat() { return sampleFormat; }
        public void SetNormalize(bool fNormalize) { }
        public bool GetNormalize() { return false; }
        public void SetSpeakerConfig(MPCAudioDecoderEnctype et, int sc) { speakers[(int)et] = sc; }
        public int GetSpeakerConfig(MPCAudioDecoderEnctype et) { return speakers[(int)et]; }
        public void SetDynamicRangeControl(MPCAudioDecoderEnctype et, bool fDRC) { drc[(int)et] = fDRC; }
        public bool GetDynamicRangeControl(MPCAudioDecoderEnctype et) { return drc[(int)et]; }
        public void SetBoost(float value) { }
        public float GetBoost() { return 1; }
        public void SetAllowAlltypes(bool fAllow) { allTypes = fAllow; }
        public bool GetAllowAlltypes() { return allTypes; }

        public void SaveSettings(bool fGlobal)
        {
            using (RegistryKey key = Registration.SettingsKey(Name))
            {
                key.SetValue("SampleFormat", (int)sampleFormat);
                key.SetValue("Ac3SpeakerConfig", speakers[(int)MPCAudioDecoderEnctype.enctype_ac3]);
                key.SetValue("DtsSpeakerConfig", speakers[(int)MPCAudioDecoderEnctype.enctype_dts]);
                key.SetValue("AacSpeakerConfig", speakers[(int)MPCAudioDecoderEnctype.enctype_aac]);
                key.SetValue("Ac3DynamicRangeControl", drc[(int)MPCAudioDecoderEnctype.enctype_ac3] ? 1 : 0);
                key.SetValue("DtsDynamicRangeControl", drc[(int)MPCAudioDecoderEnctype.enctype_dts] ? 1 : 0);
                key.SetValue("AacDynamicRangeControl", drc[(int)MPCAudioDecoderEnctype.enctype_aac] ? 1 : 0);
                key.SetValue("AllowAllTypes", allTypes ? 1 : 0);
            }
        }
    }

    public static class Registration
    {
        private static readonly Type[] Decoders = { typeof(MPCVideoDecoder), typeof(MPCAudioDecoder) };

        internal static RegistryKey SettingsKey(string decoder)
        {
            return Registry.CurrentUser.CreateSubKey(@"Software\DirectShow stand-in\" + decoder);
        }

        /// <summary>
        /// Registers both decoders as COM servers in this file (unregister: false removes them).
        /// </summary>
        public static void Register(bool register)
        {
            foreach (Type decoder in Decoders)
            {
                string key = @"CLSID\" + decoder.GUID.ToString("B");
                if (register)
                {
                    using (RegistryKey server = Registry.ClassesRoot.CreateSubKey(key + @"\InprocServer32"))
                    {
                        server.SetValue(string.Empty, typeof(Registration).Assembly.Location);
                    }
                }
                else
                {
                    Registry.ClassesRoot.DeleteSubKeyTree(key, false);
                }
            }
        }

        public static int Main(string[] args)
        {
            bool register = !(args.Length > 0 && args[0].Equals("/u", StringComparison.OrdinalIgnoreCase));
            Register(register);
            Console.WriteLine("MPC decoder stand-ins {0}", register ? "registered" : "unregistered");
            return 0;
        }
    }
}
