using System;
using System.Collections;

namespace Wellenor.Common
{
	/// <summary>
	/// One step of a profile. The runner hands every action of a profile the same Context, runs
	/// them in Ordinal order and stops at the first whose Success is false after Process. Context,
	/// Success and the settings are not saved with the profile.
	/// </summary>
	[Serializable]
	public abstract class BaseAction
	{
		[NonSerialized]
		private Hashtable _context;
		[NonSerialized]
		private bool _success;
		[NonSerialized]
		private Settings _mySettings;
		private int _ordinal;

		[PluginConfigure(ConfigType.Hidden)]
		public Hashtable Context
		{
			get { return _context; }
			set { _context = value; }
		}

		[PluginConfigure(ConfigType.Hidden)]
		public bool Success
		{
			get { return _success; }
			set { _success = value; }
		}

		[PluginConfigure(ConfigType.Hidden)]
		public int Ordinal
		{
			get { return _ordinal; }
			set { _ordinal = value; }
		}

		/// <summary>
		/// Read from the registry on first use.
		/// </summary>
		protected Settings mySettings
		{
			get
			{
				if (_mySettings == null)
				{
					_mySettings = new Settings();
				}
				return _mySettings;
			}
		}

		public abstract void Process();

		protected abstract string GetDescription();

		public override string ToString()
		{
			return GetDescription();
		}

		public static string ChangeFileExtension(string inFileName, string newExtension)
		{
			return BaseSettings.ChangeFileExtension(inFileName, newExtension);
		}

		public static string ChangeFileExtension(string inFileName, string newExtension, bool retPath)
		{
			return BaseSettings.ChangeFileExtension(inFileName, newExtension, retPath);
		}
	}
}
