/*
 * Declares the value types that the Monogram encoder configuration interfaces pass by out and ref
 * through GetConfig, GetDefaults and SetConfig. Each struct is read and written as raw native
 * memory, so the declared field order, the Pack = 4 layout and every MarshalAs width must match
 * the filter's own struct. The enums give names to the numeric codes stored in those fields.
 */
using System;
using System.Runtime.InteropServices;

namespace zaltaNia.DvrmsToolbox.Shared
{
	// Settings of the Monogram x264, AAC, MP3 and AC3 encoder filters. The enums are int based
	// because the native filters read them as 4-byte values.

	public enum MonoAVCLevel
	{
		/// <summary>
		/// Each value is the level times ten, so 3.1 is 31 and 5.1 is 51. Level 1b is 9, which
		/// sorts below level 1.
		/// </summary>
		_1 = 10, _1b = 9, _1_1 = 11, _1_2 = 12, _1_3 = 13, _2 = 20, _2_1 = 21, _2_2 = 22,
		_3 = 30, _3_1 = 31, _3_2 = 32, _4 = 40, _4_1 = 41, _4_2 = 42, _5 = 50, _5_1 = 51
	}

	public enum MonoDeblockStrength
	{
		/// <summary>
		/// These are signed offsets around 0 and are sent as a 4-byte int in deblock_strength.
		/// </summary>
		Weakest = -2, Weak = -1, Normal = 0, Strong = 1, Strongest = 2
	}

	public enum MonoReferenceFrames
	{
		_1 = 1, _2 = 2, _3 = 3, _4 = 4, _5 = 5, _6 = 6, _7 = 7, _8 = 8,
		_9 = 9, _10 = 10, _11 = 11, _12 = 12, _13 = 13, _14 = 14, _15 = 15, _16 = 16
	}

	public enum MonoBFrames
	{
		_0 = 0, _1 = 1, _2 = 2, _3 = 3, _4 = 4, _5 = 5, _6 = 6, _7 = 7, _8 = 8
	}

	public enum MonoAVCRCMode
	{
		ABR = 0, CBR = 1, ConstQP = 2, CRF = 3
	}

	public enum MonoAVCIntraPartitions
	{
		/// <summary>
		/// All is I4x4 | I8x8 (1 | 2 = 3).
		/// </summary>
		None = 0, I4x4 = 1, I8x8 = 2, All = 3
	}

	public enum MonoAVCInterPartitions
	{
		/// <summary>
		/// These are bit values: All is P8x8 | P4x4 | B8x8 (1 | 2 | 4 = 7). Combinations such as 3
		/// are valid but have no name.
		/// </summary>
		None = 0, P8x8 = 1, P4x4 = 2, B8x8 = 4, All = 7
	}

	public enum MonoAVCSubpixel
	{
		_1 = 1, _2 = 2, _3 = 3, _4 = 4, _5 = 5, _6 = 6, _7 = 7
	}

	public enum MonoAdaptiveBFrames
	{
		Off = 0, Fast = 1, Optimal = 2
	}

	public enum X264Profile
	{
		/// <summary>
		/// These numbers are the H.264 profile_idc values for the Baseline, Main and High profiles.
		/// </summary>
		Baseline = 66, Main = 77, High = 100
	}

	public enum Mp3Mode
	{
		Stereo = 0, JointStereo = 1, DualChannel = 2, Mono = 3
	}

	public enum Mp3Quality
	{
		Low = 0, Normal = 1, High = 2
	}

	public enum AACVersion
	{
		MPEG4 = 0, MPEG2 = 1
	}

	public enum AACObjectType
	{
		Main = 1, LC = 2, SSR = 3, LTP = 4
	}

	public enum AACOutput
	{
		Raw = 0, ADTS = 1
	}

	/// <summary>
	/// Four 4-byte fields give 16 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct AACConfig
	{
		[MarshalAs(UnmanagedType.I4)] public AACVersion version;
		[MarshalAs(UnmanagedType.I4)] public AACObjectType object_type;
		[MarshalAs(UnmanagedType.I4)] public AACOutput output_type;
		[MarshalAs(UnmanagedType.I4)] public int bitrate;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct MP3Config
	{
		[MarshalAs(UnmanagedType.I4)] public Mp3Mode mode;
		[MarshalAs(UnmanagedType.I4)] public Mp3Quality quality;
		/// <summary>
		/// This bool is one byte. With Pack = 4, bitrate is padded up to offset 12, so mode is at
		/// 0, quality at 4 and joint_stereo at 8, and the struct is 24 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)] public bool joint_stereo;
		[MarshalAs(UnmanagedType.I4)] public int bitrate;
		[MarshalAs(UnmanagedType.I4)] public int vbr_min;
		[MarshalAs(UnmanagedType.I4)] public int vbr_max;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct AC3Config
	{
		[MarshalAs(UnmanagedType.I4)] public int bitrate;
	}

	/// <summary>
	/// MonogramX264Config without bframes_pyramid and weighted_prediction, for the newer encoder.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct MonogramX264Config2
	{
		[MarshalAs(UnmanagedType.I4)] public MonoAVCLevel level;
		/// <summary>
		/// The one-byte bools sit next to each other at offsets 4 to 7 after level, and
		/// deblock_strength follows at 8. Moving a bool to another position changes the offsets of
		/// every field after it.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)] public bool parallel;
		[MarshalAs(UnmanagedType.I1)] public bool cabac;
		[MarshalAs(UnmanagedType.I1)] public bool interlaced;
		[MarshalAs(UnmanagedType.I1)] public bool deblocking;
		[MarshalAs(UnmanagedType.I4)] public MonoDeblockStrength deblock_strength;
		[MarshalAs(UnmanagedType.I1)] public bool au_delimiters;
		[MarshalAs(UnmanagedType.I1)] public bool annexb;
		[MarshalAs(UnmanagedType.I4)] public MonoReferenceFrames reference_frames;
		[MarshalAs(UnmanagedType.I4)] public int key_int_min;
		[MarshalAs(UnmanagedType.I4)] public int key_int_max;
		[MarshalAs(UnmanagedType.I4)] public MonoBFrames bframes;
		[MarshalAs(UnmanagedType.I4)] public MonoAVCRCMode rcmethod;
		[MarshalAs(UnmanagedType.I4)] public int bitrate_kbps;
		[MarshalAs(UnmanagedType.I4)] public int tolerance_percent;
		[MarshalAs(UnmanagedType.I4)] public int qp_min;
		[MarshalAs(UnmanagedType.I4)] public int qp_max;
		[MarshalAs(UnmanagedType.I4)] public int const_qp;
		[MarshalAs(UnmanagedType.I4)] public MonoAVCIntraPartitions partitions_intra;
		[MarshalAs(UnmanagedType.I4)] public MonoAVCInterPartitions partitions_inter;
		[MarshalAs(UnmanagedType.I4)] public MonoAVCSubpixel subpixel_refine;
		[MarshalAs(UnmanagedType.I4)] public MonoAdaptiveBFrames adaptive_b_frames;
		[MarshalAs(UnmanagedType.I1)] public bool mixed_references;
		[MarshalAs(UnmanagedType.I4)] public X264Profile profile;
	}

	/// <summary>
	/// Class ids of the Monogram encoder filters and the audio bitrates (kbps) they offer.
	/// </summary>
	public static class MonoGram
	{
		public static readonly Guid X264Encoder = new Guid("{1FB0F046-623C-40A7-B439-41E4BFCB8BAB}");
		public static readonly Guid AACEncoder = new Guid("{88F36DB6-D898-40B5-B409-466A0EECC26A}");
		public static readonly Guid AC3Encoder = new Guid("{7C8503D5-7148-434D-82A7-2808CF7DE74A}");
		public static readonly Guid MP3Encoder = new Guid("{470C932A-D017-4748-AC0B-73841FFCBB2D}");

		/// <summary>
		/// Bitrates in kbps, in ascending order, with 14 entries from 32 to 640.
		/// </summary>
		public static readonly int[] AudioBitrate = new int[] { 32, 48, 64, 96, 128, 160, 192, 224, 256, 320, 384, 448, 512, 640 };
	}
}
