using System;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// Levels of FileLogger output. A message is written when every bit of its level is set in
	/// the LogLevel setting.
	/// </summary>
	[Flags]
	public enum FileLoggerLevel
	{
		None = 0,
		Important = 1,
		Information = 2,
		Debug = 4,
		All = Important | Information | Debug
	}

	/// <summary>
	/// When RemoteWorker resets the remote system's standby timer.
	/// </summary>
	public enum ResetTimerMode
	{
		None,
		Disabled,
		ProcessOpen,
		DisplayActive,
		AwayMode
	}

	/// <summary>
	/// ASF attribute data types, with their codes in the file format.
	/// </summary>
	public enum AsfMetadataItemType
	{
		String = 0,
		Binary = 1,
		Boolean = 2,
		Dword = 3,
		Qword = 4,
		Word = 5,
		Guid = 6
	}
}
