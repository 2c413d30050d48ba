using System;
using System.Runtime.InteropServices;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// Settings interface of the MPC video decoder filter (MPC.VideoDecoder). The slots before
	/// the ones the settings window calls are declared so the order matches the filter's.
	/// </summary>
	[ComImport, Guid("CDC3B5B3-A8B0-4c70-A805-9FC80CDEF262"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMPCVideoDecFilter
	{
		/// <summary>
		/// Stores the settings set so far.
		/// </summary>
		void Apply();

		void SetThreadNumber(int nValue);

		[PreserveSig]
		int GetThreadNumber();

		void SetDiscardMode(int nValue);

		[PreserveSig]
		int GetDiscardMode();

		void SetErrorRecognition(int nValue);

		[PreserveSig]
		int GetErrorRecognition();

		void SetIDCTAlgo(int nValue);

		[PreserveSig]
		int GetIDCTAlgo();

		[PreserveSig]
		IntPtr GetDXVADecoderGuid();

		void SetActiveCodecs(MPCVideoFormats nValue);

		[PreserveSig]
		MPCVideoFormats GetActiveCodecs();

		/// <summary>
		/// A string owned by the filter (platform default characters).
		/// </summary>
		[PreserveSig]
		IntPtr GetVideoCardDescription();
	}
}
