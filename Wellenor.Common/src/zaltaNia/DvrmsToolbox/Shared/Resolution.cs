using System;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// A display mode. ToString is the text the settings window saves and restores it by.
	/// </summary>
	public class Resolution
	{
		public Resolution(int width, int height, int bitsPerPixel)
		{
			this.Width = width;
			this.Height = height;
			this.BitsPerPixel = bitsPerPixel;
		}

		public int Width { get; private set; }

		public int Height { get; private set; }

		public int BitsPerPixel { get; private set; }

		public override string ToString()
		{
			return string.Format("{0} x {1}, {2} bit", this.Width, this.Height, this.BitsPerPixel);
		}
	}
}
