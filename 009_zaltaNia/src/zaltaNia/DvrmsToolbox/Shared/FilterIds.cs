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
}
