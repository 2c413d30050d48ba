using System;
using System.Collections;

namespace Wellenor.Common
{
	/// <summary>
	/// A profile: a named, ordered list of actions, saved as one file by lows.SaveProfile.
	/// </summary>
	[Serializable]
	public class ActionCollection : CollectionBase
	{
		private string _name = string.Empty;
		private string _description = string.Empty;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public BaseAction this[int index]
		{
			get { return (BaseAction)List[index]; }
		}

		public void Add(BaseAction action)
		{
			List.Add(action);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
