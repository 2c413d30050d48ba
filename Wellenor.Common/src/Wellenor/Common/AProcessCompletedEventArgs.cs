using System;

namespace Wellenor.Common
{
	/// <summary>
	/// Result says how the program ended ("X.exe exited with code 0"), or why it could not be
	/// started. Error is null only when the program ran and exited with 0.
	/// </summary>
	public class AProcessCompletedEventArgs : EventArgs
	{
		private object _result;
		private Exception _error;

		public AProcessCompletedEventArgs(object result, Exception error)
		{
			_result = result;
			_error = error;
		}

		public object Result
		{
			get { return _result; }
		}

		public Exception Error
		{
			get { return _error; }
		}
	}
}
