using System;

namespace zaltaNia.DvrmsToolbox.Shared
{
	// Class ids of the third-party DirectShow filters and formats the converters and the settings
	// window name.

	/// <summary>
	/// Media Player Classic filters.
	/// </summary>
	public static class MPC
	{
		public static readonly Guid VideoDecoder = new Guid("{546DB2BD-D0BB-4D78-8512-D2A685BF3B25}");
		public static readonly Guid AudioDecoder = new Guid("{E82D9138-BA00-43FD-BCF1-A69424DE5426}");
		/// <summary>
		/// The UTF-8 subtitle source (an .srt file as a subtitle stream).
		/// </summary>
		public static readonly Guid SRTSource = new Guid("{87864E0F-7073-4E39-B802-143DE0ED4964}");
	}

	/// <summary>
	/// MainConcept decoder and the format types of encrypted (tagged) broadcast streams.
	/// </summary>
	public static class MC
	{
		public static readonly Guid VideoDecoder = new Guid("{BC4EB321-771F-4E9F-AF67-37C631ECA106}");
		public static readonly Guid BDAEncryptFormat = new Guid("{C4C4C4D1-0049-4E2B-98FB-9537F6CE516D}");
		public static readonly Guid PBDAEncryptFormat = new Guid("{6739B36F-1D5F-4AC2-8192-28BB0E73D16A}");
	}

	/// <summary>
	/// Haali Matroska muxer (muxer and file sink in one).
	/// </summary>
	public static class Haali
	{
		public static readonly Guid Muxer = new Guid("{A28F324B-DDC5-4999-AA25-D3A7E25EF7A8}");
	}

	/// <summary>
	/// GDCL MPEG-4 multiplexor.
	/// </summary>
	public static class GDCL
	{
		public static readonly Guid MP4Muxer = new Guid("{5FD85181-E542-4E52-8D9D-5D613C30131B}");
	}

	/// <summary>
	/// ATI (AVIVO) MPEG multiplexer and encoders.
	/// </summary>
	public static class ATI
	{
		public static readonly Guid MPEGMuxer = new Guid("{7A10E1E1-F430-11D2-8E75-00104B93CF06}");
		public static readonly Guid VideoEncoder = new Guid("{758C0F02-DF95-11D2-8E75-00104B93CF06}");
		public static readonly Guid AudioEncoder = new Guid("{6467DD70-FBD5-11D2-B5B6-444553540000}");
	}

	/// <summary>
	/// SageTV transport stream muxer. Its class id is not known, so it is left empty; set it here
	/// once it is known.
	/// </summary>
	public static class SageTV
	{
		public static readonly Guid TSMuxer = Guid.Empty;
	}

	/// <summary>
	/// Xvid video encoder, known by the XVID FourCC media subtype of its compressor device.
	/// </summary>
	public static class Xvid
	{
		public static readonly Guid Encoder = new Guid("{44495658-0000-0010-8000-00AA00389B71}");
	}
}
