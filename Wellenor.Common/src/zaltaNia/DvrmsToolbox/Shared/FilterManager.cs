using System;
using Microsoft.Win32;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// DirectShow merit levels: graph building tries filters of higher merit first.
	/// </summary>
	public enum Merit
	{
		Preferred = 0x800000,
		Normal = 0x600000,
		Unlikely = 0x400000,
		DoNotUse = 0x200000,
		HWCompressor = 0x100050,
		SWCompressor = 0x100000
	}

	/// <summary>
	/// Reads and changes the merit of a registered DirectShow filter. The merit is the second DWORD
	/// of the FilterData value of the filter's registration in the DirectShow filters category.
	/// </summary>
	public static class FilterManager
	{
		private const string FILTERS_KEY = @"CLSID\{083863F1-70DE-11D0-BD40-00A0C911CE86}\Instance\";
		private const string FILTER_DATA = "FilterData";

		/// <summary>
		/// The filter's merit; a filter that is not registered gives the lowest merit.
		/// </summary>
		public static Merit GetMerit(string clsid)
		{
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(FILTERS_KEY + new Guid(clsid).ToString("B")))
			{
				byte[] data = key == null ? null : key.GetValue(FILTER_DATA) as byte[];
				if (data == null || data.Length < 8)
				{
					return Merit.SWCompressor;
				}
				return (Merit)BitConverter.ToInt32(data, 4);
			}
		}

		public static void ChangeMerit(Guid clsid, Merit merit)
		{
			ChangeMerit(clsid.ToString("B"), merit);
		}

		public static void ChangeMerit(string clsid, Merit merit)
		{
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(FILTERS_KEY + new Guid(clsid).ToString("B")))
			{
				// A filter without FilterData gets the smallest one: version 2, the merit, no pins.
				byte[] data = key.GetValue(FILTER_DATA) as byte[];
				if (data == null || data.Length < 8)
				{
					data = new byte[16];
					BitConverter.GetBytes(2).CopyTo(data, 0);
				}
				BitConverter.GetBytes((int)merit).CopyTo(data, 4);
				key.SetValue(FILTER_DATA, data, RegistryValueKind.Binary);
			}
		}
	}
}
