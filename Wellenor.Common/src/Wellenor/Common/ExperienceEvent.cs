using System;

namespace Wellenor.Common
{
	/// <summary>
	/// What happens in an experience: the program starting or ending, a move to the experience,
	/// and the playback events.
	/// </summary>
	public enum ExperienceEvent
	{
		AppLaunch,
		AppExit,
		NavigateTo,
		Play,
		Pause,
		Stop
	}
}
