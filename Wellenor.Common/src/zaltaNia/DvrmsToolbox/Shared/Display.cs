using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// The machine's displays.
	/// </summary>
	public class Display
	{
		private static readonly Display _instance = new Display();

		private Display()
		{
		}

		public static Display Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// The modes the displays are in, each listed once, in screen order.
		/// </summary>
		public List<Resolution> GetResolutions()
		{
			List<Resolution> resolutions = new List<Resolution>();
			List<string> seen = new List<string>();

			foreach (Screen screen in Screen.AllScreens)
			{
				Resolution resolution = new Resolution(screen.Bounds.Width, screen.Bounds.Height, screen.BitsPerPixel);
				if (!seen.Contains(resolution.ToString()))
				{
					seen.Add(resolution.ToString());
					resolutions.Add(resolution);
				}
			}

			return resolutions;
		}
	}
}
