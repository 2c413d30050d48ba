using System;
using System.Runtime.InteropServices;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// Settings interface of the MPC audio decoder filter (MPC.AudioDecoder). A negative speaker
	/// configuration means S/PDIF output.
	/// </summary>
	[ComImport, Guid("2067C60F-752F-4EBD-B0B1-4CBC5E00741C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMpaDecFilter
	{
		void SetSampleFormat(MPCSampleFormat sf);

		[PreserveSig]
		MPCSampleFormat GetSampleFormat();

		void SetNormalize([MarshalAs(UnmanagedType.Bool)] bool fNormalize);

		[PreserveSig]
		[return: MarshalAs(UnmanagedType.Bool)]
		bool GetNormalize();

		void SetSpeakerConfig(MPCAudioDecoderEnctype et, int sc);

		[PreserveSig]
		int GetSpeakerConfig(MPCAudioDecoderEnctype et);

		void SetDynamicRangeControl(MPCAudioDecoderEnctype et, [MarshalAs(UnmanagedType.Bool)] bool fDRC);

		[PreserveSig]
		[return: MarshalAs(UnmanagedType.Bool)]
		bool GetDynamicRangeControl(MPCAudioDecoderEnctype et);

		void SetBoost(float boost);

		[PreserveSig]
		float GetBoost();

		void SetAllowAlltypes([MarshalAs(UnmanagedType.Bool)] bool fAllow);

		[PreserveSig]
		[return: MarshalAs(UnmanagedType.Bool)]
		bool GetAllowAlltypes();

		/// <summary>
		/// Stores the settings set so far.
		/// </summary>
		void SaveSettings([MarshalAs(UnmanagedType.Bool)] bool fGlobal);
	}
}
