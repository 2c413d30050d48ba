using System;
using System.Diagnostics;
using System.Threading;

using Microsoft.Win32;

namespace Wellenor.Common
{
	/// <summary>
	/// A semaphore wrapper around the DVR-MS to MPEG executable. 
	/// For use in a multi-server network, where several servers may be polling and processing tasks simultaneously. Values larger than 1
	/// should only be used if multiple servers are sharing the same work directory, thus allowing them to process the same set of jobs.
	/// </summary>
	public class DVRMStoMpegSemaphore : ManagedSemaphore
	{
		private const string REG_KEY = @"Software\DVRMSToolbox\Semaphore";
		private const string SEMAPHORE_NAME = "DVRMSToMpeg.exe";

		private int _processId;
		private bool _canLock = true;
        
		/// <summary>
		/// Creates a new semaphore in local mode
		/// </summary>
		/// <param name="Count"></param>
		public DVRMStoMpegSemaphore(int Count) : base(SEMAPHORE_NAME, Count)
		{
			using (Process p = Process.GetCurrentProcess())
			{
				_processId = p.Id;
			}
		}

		/// <summary>
		/// Opens an existing semaphore (mainly for cleanup purposes)
		/// </summary>
		/// <param name="Count"></param>
		public DVRMStoMpegSemaphore(int Count, int processId) : base(SEMAPHORE_NAME, Count)
		{
			_processId = processId;
		}

		public override bool WaitOne()
		{
			// With an infinite timeout this call blocks until a slot is free.
			return WaitOne(Timeout.Infinite, false);
		}

		public override bool WaitOne(int millisecondsTimeout, bool exitContext)
		{
			// A second lock on the same instance returns false without waiting, so one instance
			// holds at most one slot until it is released.
			if (_canLock)
			{
				bool lockAcquired = base.WaitOne (millisecondsTimeout, exitContext);
				if (lockAcquired)
				{
					// The process ID is recorded only after the lock is actually acquired, so a
					// timed-out wait leaves no registry entry.
					ManagePid(true);
					_canLock = false;
				}
				return lockAcquired;
			}
			return false;
		}

		public override bool WaitOne(TimeSpan timeout, bool exitContext)
		{
			return WaitOne((int)timeout.TotalMilliseconds, exitContext);
		}

		public override bool Release()
		{
			bool releaseSuccess = base.Release();
			if (releaseSuccess)
			{
				this.ManagePid(false);
				_canLock = true;
			}
			return releaseSuccess;
		}

		public override bool ReleaseLock()
		{
			bool releaseSuccess = base.ReleaseLock();
			if (releaseSuccess)
			{
				this.ManagePid(false);
				_canLock = true;
			}
			return releaseSuccess;
		}

		public static bool ReleaseOne(int ProcessId)
		{
			// Built with the given process ID so that releasing it removes that process's registry
			// entry, not this process's.
			using (DVRMStoMpegSemaphore semaphore = new DVRMStoMpegSemaphore(1, ProcessId))
			{
				return semaphore.Release();
			}
		}

		/// <summary>
		/// Adds or removes the process ID from the registry. On adds, stores the time of the lock too.
		/// </summary>
		/// <param name="Add"></param>
		private void ManagePid(bool Add)
		{
			RegistryKey key = null;

			try
			{
				key = Registry.CurrentUser.OpenSubKey(REG_KEY, true);

				// Creates the key on first use.
				if (key == null)
				{
					key = Registry.CurrentUser.CreateSubKey(REG_KEY);
				}

				if (Add)
				{
					// The value name is the process ID and the data is the local lock time.
					key.SetValue(_processId.ToString(), System.DateTime.Now);
				}
				else
				{
					// Passing false means a missing entry is ignored instead of throwing.
					key.DeleteValue(_processId.ToString(), false);
				}
			}
			finally
			{
				if (key != null)
				{
					key.Close();
				}
			}
		}
	}
}
