using System;
using System.Runtime.InteropServices;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// Calls into the Windows display settings. Windows only: under Mono user32 is not there and
	/// the call throws.
	/// </summary>
	public static class DSShim
	{
		private const int DM_PELSWIDTH = 0x80000;
		private const int DM_PELSHEIGHT = 0x100000;
		private const int DM_DISPLAYFREQUENCY = 0x400000;

		/// <summary>
		/// Switches the primary display to width x height at hz; flags are ChangeDisplaySettings'
		/// (0 changes the mode now, for this session). Returns its DISP_CHANGE code (0 = done).
		/// </summary>
		public static int ChangeResolution(int width, int height, int hz, int flags)
		{
			DEVMODE mode = new DEVMODE();
			mode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
			mode.dmPelsWidth = width;
			mode.dmPelsHeight = height;
			mode.dmDisplayFrequency = hz;
			mode.dmFields = DM_PELSWIDTH | DM_PELSHEIGHT | DM_DISPLAYFREQUENCY;
			return ChangeDisplaySettings(ref mode, flags);
		}

		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "ChangeDisplaySettingsW")]
		private static extern int ChangeDisplaySettings(ref DEVMODE devMode, int flags);

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct DEVMODE
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string dmDeviceName;
			public short dmSpecVersion;
			public short dmDriverVersion;
			public short dmSize;
			public short dmDriverExtra;
			public int dmFields;
			public int dmPositionX;
			public int dmPositionY;
			public int dmDisplayOrientation;
			public int dmDisplayFixedOutput;
			public short dmColor;
			public short dmDuplex;
			public short dmYResolution;
			public short dmTTOption;
			public short dmCollate;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string dmFormName;
			public short dmLogPixels;
			public int dmBitsPerPel;
			public int dmPelsWidth;
			public int dmPelsHeight;
			public int dmDisplayFlags;
			public int dmDisplayFrequency;
			public int dmICMMethod;
			public int dmICMIntent;
			public int dmMediaType;
			public int dmDitherType;
			public int dmReserved1;
			public int dmReserved2;
			public int dmPanningWidth;
			public int dmPanningHeight;
		}
	}
}
