/*
 * Keeps a remote host's system timer reset while a watched executable is running, using the mode
 * chosen in RemoteSettings. The constructor builds the remote client, an optional power-state
 * listener and a stopped poll timer, and then subscribes to the watched process's start and
 * terminate events. Those events start and stop the timer, and each tick of the timer calls
 * PollStatus. Dispose releases every resource that was created.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using zaltaNia.DvrmsToolbox.Shared.Win32Process;

namespace zaltaNia.DvrmsToolbox.Shared
{
	public class RemoteWorker : IDisposable
	{
		RemoteSettings rs = new RemoteSettings();
		RemoteServicesClient rsc;
		ProcessInfo pi;
		private Timer pollTimer;
		private bool disposed;
		private VistaPowerStates vps;

		public RemoteWorker(string serviceName)
		{
			// In Disabled mode the constructor returns early, so rsc, pi and pollTimer stay null,
			// and Dispose checks each of them for null.
			if (rs.Mode == ResetTimerMode.Disabled)
			{
				return;
			}
			rsc = new RemoteServicesClient(rs.RemoteHost, rs.RemotePort, false, rs.TimeOut);
			// Power notifications exist only on Windows major version 6 and up, and are used for
			// DisplayActive and AwayMode.
			if ((rs.Mode == ResetTimerMode.DisplayActive || rs.Mode == ResetTimerMode.AwayMode) && Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major > 5)
			{
				vps = new VistaPowerStates();
				if (!string.IsNullOrEmpty(serviceName))
				{
					vps.RegisterServiceForPowerNotifications(serviceName);
				}
				else
				{
					vps.RegisterForPowerNotifications();
				}
			}

			pi = new ProcessInfo(rs.WatchedExe);
			pi.Started += new ProcessInfo.StartedEventHandler(ProcessStarted);
			pi.Terminated += new ProcessInfo.TerminatedEventHandler(ProcessTerminated);
			// The timer is created stopped (Infinite due time and period) and runs only after a
			// start event or a running process is found.
			pollTimer = new Timer(new TimerCallback(PollStatus), null, Timeout.Infinite, Timeout.Infinite);
			// Watched Exe might be already running when the service starts
			Process[] procs = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(rs.WatchedExe));
			if (procs.Length > 0)
			{
				// With due time and period both set to PollTime, the first poll happens one
				// PollTime after the timer starts.
				pollTimer.Change(rs.PollTime, rs.PollTime);
				foreach (Process p in procs)
				{
					p.Dispose();
				}
			}
		}

		private void PollStatus(object notUsed)
		{
			try
			{
				switch (rs.Mode)
				{
					case ResetTimerMode.ProcessOpen:
						rsc.ResetSystemTimer();
						break;
					case ResetTimerMode.DisplayActive:
						// Vista Only
						if (vps != null && vps.DisplayOn)
						{
							rsc.ResetSystemTimer();
						}
						break;
					case ResetTimerMode.AwayMode:
						// Vista Only
						if (vps != null && !vps.AwayMode)
						{
							rsc.ResetSystemTimer();
						}
						break;
				}
			}
			catch (Exception ex)
			{
				FileLogger.Log("Error in PollStatus: {0}", ex.ToString());
			}
		}


		private void ProcessStarted(object sender, EventArgs e)
		{
			pollTimer.Change(rs.PollTime, rs.PollTime);
		}

		private void ProcessTerminated(object sender, EventArgs e)
		{
			// This only stops the timer, so a later start event can start it again.
			pollTimer.Change(Timeout.Infinite, Timeout.Infinite);
		}

		protected void Dispose(bool disposing)
		{
			if (disposing && !disposed)
			{
				if (pi != null)
				{
					pi.Dispose();
					pi = null;
				}
				if (pollTimer != null)
				{
					pollTimer.Dispose();
					pollTimer = null;
				}
				if (rsc != null)
				{
					rsc.Dispose();
					rsc = null;
				}
				if (vps != null)
				{
					vps.Dispose();
					vps = null;
				}
				disposed = true;
			}
		}
		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
