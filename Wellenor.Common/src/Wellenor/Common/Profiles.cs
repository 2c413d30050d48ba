using System;
using System.Collections;

namespace Wellenor.Common
{
	/// <summary>
	/// The saved profiles, profile name -> ActionCollection, in name order. Names compare without
	/// regard to case, as the profile files do on Windows.
	/// </summary>
	public class Profiles : SortedList
	{
		public Profiles()
			: base(StringComparer.OrdinalIgnoreCase)
		{
		}
	}
}
