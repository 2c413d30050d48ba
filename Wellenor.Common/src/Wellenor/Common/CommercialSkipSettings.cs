using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace Wellenor.Common
{
	/// <summary>
	/// Settings of the Media Center commercial-skip add-in, stored under the "CommercialSkip"
	/// key. ComXmlPath and StoreXmlWithFiles come from the parent key (BaseSettings). The statics
	/// read and write a recording's commercials files: the .edl (start, end, type per line) and
	/// the XML commercials file beside it (&lt;commercials&gt;&lt;commercial start="s" end="s"/&gt;,
	/// spans in seconds).
	/// </summary>
	[Serializable]
	public class CommercialSkipSettings : BaseSettings
	{
		private const string MEDIA_CENTER_ENTRY_POINTS = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Media Center\Extensibility\Entry Points";
		private const string DONT_HANDLE = "Don't Handle";

		public CommercialSkipSettings()
			: base("CommercialSkip")
		{
		}

		#region Statics

		/// <summary>
		/// True when an add-in of this product (a class in the DvrmsToolbox namespaces) is
		/// registered as a Media Center entry point.
		/// </summary>
		public static bool IsRegistered
		{
			get
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(MEDIA_CENTER_ENTRY_POINTS, false))
				{
					if (key == null)
					{
						return false;
					}

					foreach (string name in key.GetSubKeyNames())
					{
						using (RegistryKey entry = key.OpenSubKey(name, false))
						{
							string addIn = entry == null ? null : entry.GetValue("AddIn") as string;
							if (addIn != null && addIn.IndexOf("DvrmsToolbox", StringComparison.OrdinalIgnoreCase) >= 0)
							{
								return true;
							}
						}
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Name of the user running this program, as BaseSettings.GetUserNames lists it.
		/// </summary>
		public static string GetCurrentUsername()
		{
			return Environment.UserName;
		}

		/// <summary>
		/// Spans of an XML commercials file, each double[2] start and end seconds.
		/// </summary>
		public static List<double[]> ReadCommercials(string xml)
		{
			List<double[]> spans = new List<double[]>();
			XmlDocument doc = new XmlDocument();

			doc.Load(xml);
			foreach (XmlElement commercial in doc.SelectNodes("/commercials/commercial"))
			{
				spans.Add(new double[] { double.Parse(commercial.GetAttribute("start"), CultureInfo.InvariantCulture), double.Parse(commercial.GetAttribute("end"), CultureInfo.InvariantCulture) });
			}

			return spans;
		}

		/// <summary>
		/// Spans of an .edl file: each line holds start, end and type in seconds, separated by
		/// white space.
		/// </summary>
		public static List<double[]> ReadEdlCommercials(string edl)
		{
			List<double[]> spans = new List<double[]>();

			foreach (string line in File.ReadAllLines(edl))
			{
				string[] fields = line.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (fields.Length >= 2)
				{
					spans.Add(new double[] { double.Parse(fields[0], CultureInfo.InvariantCulture), double.Parse(fields[1], CultureInfo.InvariantCulture) });
				}
			}

			return spans;
		}

		/// <summary>
		/// Writes the XML commercials file beside the given file (same name, .xml), replacing it.
		/// </summary>
		public static void WriteCommercials(string file, List<double[]> commercials)
		{
			XmlWriterSettings xmlSettings = new XmlWriterSettings();
			xmlSettings.Indent = true;

			using (XmlWriter writer = XmlWriter.Create(Path.ChangeExtension(file, "xml"), xmlSettings))
			{
				writer.WriteStartElement("commercials");
				foreach (double[] span in commercials)
				{
					writer.WriteStartElement("commercial");
					writer.WriteAttributeString("start", span[0].ToString(CultureInfo.InvariantCulture));
					writer.WriteAttributeString("end", span[1].ToString(CultureInfo.InvariantCulture));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		#endregion

		#region Skipping

		[SaveInRegistry(true, true)]
		public bool AutoSkip { get; set; }

		[SaveInRegistry(true, true)]
		public bool SkipCommericals { get; set; }

		[SaveInRegistry(true, false)]
		public bool DisableAutoSkipOnBack { get; set; }

		[SaveInRegistry(true, false)]
		public bool ForwardOnly { get; set; }

		[SaveInRegistry(true, false)]
		public bool SuppressNotFound { get; set; }

		[SaveInRegistry(true, false)]
		public bool SupressSkipDialog { get; set; }

		[SaveInRegistry(true, 10)]
		public int SkipMaxMinutes { get; set; }

		[SaveInRegistry(true, 0)]
		public int SkipBoxMinMinutes { get; set; }

		[SaveInRegistry(true, ScanChoice.Prompt)]
		public ScanChoice PromptScan { get; set; }

		[SaveInRegistry(true, SkipDisplayType.Dialog)]
		public SkipDisplayType SkipDisplayType { get; set; }

		[SaveInRegistry(true, "")]
		public string ProcessProfile { get; set; }

		[SaveInRegistry(true, false)]
		public bool UseGraphForDetection { get; set; }

		[SaveInRegistry(true, true)]
		public bool ProppageNag { get; set; }

		#endregion

		#region Logging and reload

		[SaveInRegistry(true, false)]
		public bool WriteEvents { get; set; }

		[SaveInRegistry(true, false)]
		public bool WriteOnMceStateChangeEvents { get; set; }

		[SaveInRegistry(true, false)]
		public bool AutoReloadSettings { get; set; }

		[SaveInRegistry(true, false)]
		public bool Debug { get; set; }

		[SaveInRegistry(true, false)]
		public bool KeepDisplayActive { get; set; }

		#endregion

		#region DVDs and bookmarks

		[SaveInRegistry(true, false)]
		public bool TrackDvds { get; set; }

		[SaveInRegistry(true, false)]
		public bool TrackDvdPerUser { get; set; }

		[SaveInRegistry(true, "")]
		public string BookmarkPath { get; set; }

		[SaveInRegistry(true, false)]
		public bool AlwaysUseBookmarks { get; set; }

		[SaveInRegistry(true, false)]
		public bool WriteBookMarksOnChange { get; set; }

		[SaveInRegistry(true, 0)]
		public int IgnoreBookmarkFromEnd { get; set; }

		#endregion

		#region Keys

		[SaveInRegistry(true, false)]
		public bool HandleKeys { get; set; }

		[SaveInRegistry(true, 0)]
		public int KeyHandleDisableTime { get; set; }

		[SaveInRegistry(true, Keys.None)]
		public Keys DisableKey { get; set; }

		[SaveInRegistry(true, Keys.None)]
		public Keys ForwardKey { get; set; }

		[SaveInRegistry(true, Keys.None)]
		public Keys BackKey { get; set; }

		[SaveInRegistry(true, Keys.None)]
		public Keys SkipOnKey { get; set; }

		[SaveInRegistry(true, Keys.None)]
		public Keys SkipOffKey { get; set; }

		[SaveInRegistry(true, Keys.None)]
		public Keys CCToggle { get; set; }

		[SaveInRegistry(true, Keys.None)]
		public Keys ReprocessShow { get; set; }

		[SaveInRegistry(true, Keys.None)]
		public Keys ToggleZoom { get; set; }

		[SaveInRegistry(true, Keys.None)]
		public Keys TerminateAddin { get; set; }

		#endregion

		#region Zoom

		[SaveInRegistry(true, false)]
		public bool AutoZoom { get; set; }

		[SaveInRegistry(true, false)]
		public bool TreatAsTv { get; set; }

		[SaveInRegistry(true, ZoomOption.None)]
		public ZoomOption ATSC169 { get; set; }

		[SaveInRegistry(true, ZoomOption.None)]
		public ZoomOption ATSC43 { get; set; }

		[SaveInRegistry(true, ZoomOption.None)]
		public ZoomOption TV169 { get; set; }

		[SaveInRegistry(true, ZoomOption.None)]
		public ZoomOption TV43 { get; set; }

		#endregion

		#region Resolution

		[SaveInRegistry(true, false)]
		public bool ChangeResolution { get; set; }

		[SaveInRegistry(true, false)]
		public bool ChangeResolutionBackOnStop { get; set; }

		[SaveInRegistry(true, false)]
		public bool PromptToChangeResolution { get; set; }

		[SaveInRegistry(true, DONT_HANDLE)]
		public string Res1080i30 { get; set; }

		[SaveInRegistry(true, DONT_HANDLE)]
		public string Res1080p60 { get; set; }

		[SaveInRegistry(true, DONT_HANDLE)]
		public string Res1080p24 { get; set; }

		[SaveInRegistry(true, DONT_HANDLE)]
		public string Res720p60 { get; set; }

		[SaveInRegistry(true, DONT_HANDLE)]
		public string Res480i30 { get; set; }

		[SaveInRegistry(true, DONT_HANDLE)]
		public string Res480p60 { get; set; }

		#endregion

		#region Wake-on-LAN

		/// <summary>
		/// MAC addresses to wake, one per entry; empty when none were saved.
		/// </summary>
		[SaveInRegistry(true, new string[0])]
		public string[] WolMac { get; set; }

		/// <summary>
		/// WolExperience values (as numbers) on which to wake; empty when none were saved.
		/// </summary>
		[SaveInRegistry(true, new string[0])]
		public string[] WakeExperience { get; set; }

		#endregion
	}
}
