using System;

namespace Wellenor.Common
{
	/// <summary>
	/// Error is null when the action ran and succeeded.
	/// </summary>
	public class ConversionCompletedEventArgs : EventArgs
	{
		private Exception _error;

		public ConversionCompletedEventArgs(Exception error)
		{
			_error = error;
		}

		public Exception Error
		{
			get { return _error; }
		}
	}
}
