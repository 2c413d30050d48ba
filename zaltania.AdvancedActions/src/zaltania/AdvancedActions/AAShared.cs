/*
 * Shared constants for the actions: filter class identifiers as strings and parsed Guids, a scale
 * factor, Windows Media property keys and codec setting names, plus two small COM callback
 * classes. ErrorLog keeps property errors by name, and ProppageSet answers property page site
 * calls with fixed results.
 */
using System;
using System.Collections.Generic;
using zaltaNia.DvrmsToolbox.Shared;
using MediaFoundation;

namespace zaltania.AdvancedActions
{
	public sealed class AAShared
	{
		/// <summary>
		/// Unlike the other string identifiers this one keeps its braces; the Guid constructor
		/// accepts both forms.
		/// </summary>
		public const string LAME_GUID = "{B8D27088-FF5F-4B7C-98DC-0E91A1696286}";
		public const string FFDSHOW_GUID = "4DB2B5D9-4556-4340-B189-AD20110D953F";
		public const string AVIMUX_GUID = "E2510970-F137-11CE-8B67-00AA00A3F1A6";
		public const string AC3FILTER_GUID = "A753A1EC-973E-4718-AF8E-A3F554D45C44";
		public const string DUMP_GUID = "36A5F770-FE4C-11CE-A8ED-00AA002FEAB5";
		/// <summary>
		/// Parsed once at type load so callers can compare Guid values directly instead of strings.
		/// </summary>
		public static readonly Guid Dump = new Guid(DUMP_GUID);
		public static readonly Guid DSCutter = new Guid("1A21958D-8E93-45de-92DA-DD9544297B41");
		public const string VISTA_AUDIO = "E1F1A0B8-BEEE-490D-BA7C-066C40B5E2B9";
		public const long SCALE_FACTOR = 10000000;
		public static readonly Guid SRTWriter = new Guid("{38A3320E-47EB-48fd-B847-C4018423EFAE}");
	}

	public sealed class WMFConst
	{
		// Input and output frame rates - video h/w deinterlacing.
		public static PropertyKey MFPKEY_Conv_InputFramerate = new PropertyKey(new Guid(0x52F8D29B, 0x2E76, 0x43F7,
			0xA4, 0xF6, 0x17, 0x17, 0x90, 0x4E, 0x35, 0xDF), 1);
		/// <summary>
		/// Both frame-rate keys share one format id and differ only in property id, 1 for input and
		/// 2 for output.
		/// </summary>
		public static PropertyKey MFPKEY_Conv_OutputFramerate = new PropertyKey(new Guid(0x52F8D29B, 0x2E76, 0x43F7,
			0xA4, 0xF6, 0x17, 0x17, 0x90, 0x4E, 0x35, 0xDF), 2);

		public const string g_wszWMVCCompressionOptimizationType = "_COMPRESSIONOPTIMIZATIONTYPE";
		public const string g_wszWMVCVBREnabled = "_VBRENABLED";
		public const string g_wszWMVCVBRQuality = "_VBRQUALITY";
	}

	public class ErrorLog : IErrorLog
	{
		/// <summary>
		/// Keyed by property name, so a second error for the same name replaces the first.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, System.Runtime.InteropServices.EXCEPINFO> errors = new System.Collections.Generic.Dictionary<string, System.Runtime.InteropServices.EXCEPINFO>();

		public int AddError(string pszPropName, System.Runtime.InteropServices.EXCEPINFO pExcepInfo)
		{
			errors[pszPropName] = pExcepInfo;
			// Zero is the COM success code, so the caller treats every error as accepted.
			return 0;
		}
	}

	public class ProppageSet : IPropertyPageSite
	{
		public uint OnStatusChange(uint dwFlags)
		{
			return 0;
		}
		public uint GetPageContainer(out object ppUnk)
		{
			ppUnk = null;
			// No container object is given, and the call returns the same negative, failing
			// HRESULT as TranslateAccelerator.
			return unchecked((uint)-2147467263);
		}
		public uint TranslateAccelerator(MSG[] pMsg)
		{
			return unchecked((uint)-2147467263);
		}
		public uint GetLocaleID(out uint pLocaleID)
		{
			pLocaleID = 0;
			return 0;
		}
		#region Public methods
		public void ConfigFilter(DirectShowLib.IBaseFilter pFilter, IntPtr hwnd)
		{
		}
		#endregion
	}
}
