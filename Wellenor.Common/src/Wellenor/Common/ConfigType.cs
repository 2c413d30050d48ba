using System;

namespace Wellenor.Common
{
	/// <summary>
	/// How the settings window shows an action's property or method. Each kind has its own bit, so
	/// Hidden and Dependant can be tested as flags. The synonyms share the value of the kind the
	/// settings window handles: a file picker, a Context key combo or an EnumMethod combo.
	/// </summary>
	[Flags]
	public enum ConfigType
	{
		None = 0,
		Text = 1,
		TextBox = Text,
		Boolean = 2,
		CheckBox = Boolean,
		Dropdown = 4,
		File = 8,
		FileOpen = File,
		InputFile = File,
		Folder = 16,
		Context = 32,
		OutputFile = Context,
		Target = Context,
		ChooseContextFile = Context,
		EnumMethod = 64,
		List = EnumMethod,
		Length = 128,
		RegEx = 256,
		Button = 512,
		Hidden = 1024,
		Dependant = 2048,
		Dependent = Dependant
	}
}
