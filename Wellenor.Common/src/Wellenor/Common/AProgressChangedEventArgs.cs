using System;

namespace Wellenor.Common
{
	/// <summary>
	/// One line that the running program wrote to its output or error stream.
	/// </summary>
	public class AProgressChangedEventArgs : EventArgs
	{
		private string _status;

		public AProgressChangedEventArgs(string status)
		{
			_status = status;
		}

		public string Status
		{
			get { return _status; }
		}
	}
}
