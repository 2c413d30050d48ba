using System;

namespace Wellenor.Common
{
	/// <summary>
	/// Commercial detection program named by Settings.CommercialAnalyzer.
	/// </summary>
	public enum AnalyzerPreference
	{
		Comskip,
		ShowAnalyzer
	}

	/// <summary>
	/// What processing waits for before it starts (Settings.DelayProcessing).
	/// </summary>
	public enum ProcessingDelayType
	{
		None,
		FindCommercials
	}

	/// <summary>
	/// Zoom applied per broadcast and aspect ratio (CommercialSkipSettings).
	/// </summary>
	public enum ZoomOption
	{
		None,
		Zoom,
		Stretch,
		Wide
	}

	/// <summary>
	/// How the add-in queues files that have no commercials file.
	/// </summary>
	public enum ScanChoice
	{
		Never,
		Prompt,
		Always
	}

	/// <summary>
	/// How a skip is shown.
	/// </summary>
	public enum SkipDisplayType
	{
		None,
		Dialog,
		Notification
	}
}
