using System.Runtime.InteropServices;

namespace zaltaNia.DvrmsToolbox.Shared
{
	// Configuration interfaces of the Monogram encoder filters (see Monogram.cs for the structs).
	// The methods return HRESULTs; a negative value is a failure.

	/// <summary>
	/// The x264 encoder's configuration with MonogramX264Config.
	/// </summary>
	[ComImport]
	[Guid("A519B1EF-EB84-4A49-AE39-38DC4533EBC1")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMonogramX264
	{
		[PreserveSig]
		int SetBitrate(int bitrate_kbps);
		[PreserveSig]
		int GetDefaults(out MonogramX264Config config);
		[PreserveSig]
		int GetConfig(out MonogramX264Config config);
		[PreserveSig]
		int SetConfig(ref MonogramX264Config config);
	}

	/// <summary>
	/// The newer x264 encoder's configuration with MonogramX264Config2.
	/// </summary>
	[ComImport]
	[Guid("56263DF8-1782-4916-806B-56D0A2FB55F0")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMonogramX264_2
	{
		[PreserveSig]
		int SetBitrate(int bitrate_kbps);
		[PreserveSig]
		int GetDefaults(out MonogramX264Config2 config);
		[PreserveSig]
		int GetConfig(out MonogramX264Config2 config);
		[PreserveSig]
		int SetConfig(ref MonogramX264Config2 config);
	}

	[ComImport]
	[Guid("4289BDC9-571F-41DC-B508-86B512B9F90C")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMonogramAACEncoder
	{
		[PreserveSig]
		int GetConfig(out AACConfig config);
		[PreserveSig]
		int SetConfig(ref AACConfig config);
	}

	/// <summary>
	/// The interface ids of the MP3 and AC3 encoders' configuration interfaces are not known, so
	/// these two are plain declarations: a cast of the native filter to them gives null, and the
	/// callers then keep their own values.
	/// </summary>
	public interface IMonogramMP3Encoder
	{
		[PreserveSig]
		int GetConfig(out MP3Config config);
		[PreserveSig]
		int SetConfig(ref MP3Config config);
	}

	public interface IMonogramAC3Encoder
	{
		[PreserveSig]
		int GetConfig(out AC3Config config);
		[PreserveSig]
		int SetConfig(ref AC3Config config);
	}
}
