using System;

namespace Wellenor.Common
{
	/// <summary>
	/// The media experiences the commercial-skip add-in follows: the ones named in
	/// CommercialSkipSettings.WakeExperience (stored by number) and in the home-automation
	/// mappings.
	/// </summary>
	public enum WolExperience
	{
		WindowsMediaCenter = 0,
		LiveTV = 1,
		RecordedTV = 2,
		RecordedTVHD = 3,
		Video = 4,
		Music = 5,
		Pictures = 6,
		DVD = 7,
		JRiverMediaCenter = 8,
		TotalMediaTheatre = 9
	}
}
