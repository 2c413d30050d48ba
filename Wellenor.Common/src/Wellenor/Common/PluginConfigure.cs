using System;

namespace Wellenor.Common
{
	/// <summary>
	/// Tells the settings window how to show an action's property, or that a method is a button.
	/// The constructors that name a dependant property add the Dependant bit, so the window enables
	/// the field only while that property holds EnableWhen.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public class PluginConfigure : Attribute
	{
		public static readonly PluginConfigure Empty = new PluginConfigure(ConfigType.None);

		private ConfigType _configType = ConfigType.None;
		private string _displayName = string.Empty;
		private string _fileFilter = string.Empty;
		private string _enumMethod = string.Empty;
		private string _dependantProperty = string.Empty;
		private object _enableWhen;

		public PluginConfigure(ConfigType configType)
		{
			_configType = configType;
		}

		public PluginConfigure(string displayName)
		{
			_displayName = displayName;
		}

		public PluginConfigure(string displayName, ConfigType configType)
			: this(configType)
		{
			_displayName = displayName;
		}

		public PluginConfigure(ConfigType configType, string fileFilter)
			: this(configType)
		{
			_fileFilter = fileFilter;
		}

		public PluginConfigure(string displayName, ConfigType configType, string fileFilter)
			: this(displayName, configType)
		{
			_fileFilter = fileFilter;
		}

		public PluginConfigure(ConfigType configType, string dependantProperty, object enableWhen)
			: this(configType | ConfigType.Dependant)
		{
			_dependantProperty = dependantProperty;
			_enableWhen = enableWhen;
		}

		public PluginConfigure(string displayName, ConfigType configType, string dependantProperty, object enableWhen)
			: this(configType, dependantProperty, enableWhen)
		{
			_displayName = displayName;
		}

		public PluginConfigure(string displayName, string enumMethod, ConfigType configType)
			: this(displayName, configType)
		{
			_enumMethod = enumMethod;
		}

		public ConfigType ConfigType
		{
			get { return _configType; }
		}

		public string DisplayName
		{
			get { return _displayName; }
		}

		public string FileFilter
		{
			get { return _fileFilter; }
		}

		/// <summary>
		/// Name of a public parameterless method of the action that returns the combo's entries.
		/// </summary>
		public string EnumMethod
		{
			get { return _enumMethod; }
		}

		public string DependantProperty
		{
			get { return _dependantProperty; }
		}

		public object EnableWhen
		{
			get { return _enableWhen; }
		}
	}
}
