using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace zaltaNia.DvrmsToolbox.Shared.Win32Process
{
	/// <summary>
	/// Watches for a program by name and raises Started when a process of that name appears and
	/// Terminated when the last one ends. The process list is polled once a second.
	/// </summary>
	public class ProcessInfo : IDisposable
	{
		public delegate void StartedEventHandler(object sender, EventArgs e);
		public delegate void TerminatedEventHandler(object sender, EventArgs e);

		public event StartedEventHandler Started;
		public event TerminatedEventHandler Terminated;

		private const int POLL_INTERVAL = 1000;
		private string _processName;
		private bool _running;
		private Timer _pollTimer;

		public ProcessInfo(string exeName)
		{
			// Process names carry no extension, so "ehshell.exe" and "ehshell" watch the same program.
			_processName = Path.GetFileNameWithoutExtension(exeName);
			_running = IsRunning();
			_pollTimer = new Timer(new TimerCallback(Poll), null, POLL_INTERVAL, POLL_INTERVAL);
		}

		private bool IsRunning()
		{
			foreach (Process p in Process.GetProcesses())
			{
				using (p)
				{
					try
					{
						if (string.Equals(p.ProcessName, _processName, StringComparison.OrdinalIgnoreCase))
						{
							return true;
						}
					}
					catch (InvalidOperationException)
					{
						// The process ended while the list was read.
					}
				}
			}
			return false;
		}

		private void Poll(object notUsed)
		{
			bool running = IsRunning();

			if (running && !_running)
			{
				_running = true;
				if (Started != null)
				{
					Started(this, EventArgs.Empty);
				}
			}
			else if (!running && _running)
			{
				_running = false;
				if (Terminated != null)
				{
					Terminated(this, EventArgs.Empty);
				}
			}
		}

		public void Dispose()
		{
			if (_pollTimer != null)
			{
				_pollTimer.Dispose();
				_pollTimer = null;
			}
		}
	}
}
