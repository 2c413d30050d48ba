/*
 * Lays out encoder settings as a blittable-style block for passing to unmanaged code. Field order
 * and marshaling attributes fix the native byte layout, so fields must not be reordered. Bools go
 * out as single bytes and enums and ints as four-byte values.
 */
using System.Runtime.InteropServices;

namespace zaltaNia.DvrmsToolbox.Shared
{
    /// <summary>
    /// With Pack = 4, the four bools after level share one four-byte slot: level sits at bytes 0 to
    /// 3, the bools at 4 to 7, and deblock_strength at 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct MonogramX264Config
    {
		[MarshalAs(UnmanagedType.I4)] public MonoAVCLevel level;
		[MarshalAs(UnmanagedType.I1)]
		public bool parallel;
		[MarshalAs(UnmanagedType.I1)]
		public bool cabac;
		[MarshalAs(UnmanagedType.I1)]
		public bool interlaced;
		[MarshalAs(UnmanagedType.I1)]
		public bool deblocking;

		[MarshalAs(UnmanagedType.I4)] public MonoDeblockStrength deblock_strength;

		[MarshalAs(UnmanagedType.I1)]
		public bool au_delimiters;
		[MarshalAs(UnmanagedType.I1)]
		public bool annexb;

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

		/// <summary>
		/// The one-byte bframes_pyramid is followed by three padding bytes, so adaptive_b_frames
		/// starts on the next four-byte boundary.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool bframes_pyramid;
		[MarshalAs(UnmanagedType.I4)] public MonoAdaptiveBFrames adaptive_b_frames;
		[MarshalAs(UnmanagedType.I1)]
		public bool mixed_references;
		[MarshalAs(UnmanagedType.I1)]
		public bool weighted_prediction;
		/// <summary>
		/// As the last field, profile sets where the struct ends, including any trailing padding.
		/// </summary>
		[MarshalAs(UnmanagedType.I4)] public X264Profile profile;
    }
}
