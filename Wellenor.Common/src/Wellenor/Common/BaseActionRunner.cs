using System;
using System.Threading;

namespace Wellenor.Common
{
	/// <summary>
	/// Runs one action on a worker thread and raises ConversionComplete on that thread when it is
	/// done.
	/// </summary>
	public class BaseActionRunner
	{
		private BaseAction _action;

		public event ConversionCompletedEventHandler ConversionComplete;

		public BaseActionRunner(BaseAction action)
		{
			_action = action;
		}

		public void RunAsync()
		{
			Thread worker = new Thread(new ThreadStart(Run));
			worker.IsBackground = true;
			worker.Start();
		}

		private void Run()
		{
			Exception error = null;

			try
			{
				_action.Process();
				if (!_action.Success)
				{
					error = new Exception(string.Format("{0} failed.", _action));
				}
			}
			catch (Exception ex)
			{
				error = ex;
			}

			ConversionCompletedEventHandler handler = ConversionComplete;
			if (handler != null)
			{
				handler(this, new ConversionCompletedEventArgs(error));
			}
		}
	}
}
