using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Wellenor.Common
{
	/// <summary>
	/// A counting semaphore shared by every process on the machine. Each of the Count slots is a
	/// file in DataPath\Semaphores\&lt;name&gt; holding the id of the process that took it; creating
	/// the file takes the slot, deleting it gives the slot back. A slot whose process has ended
	/// counts as free, so a crashed holder does not keep it.
	/// </summary>
	public class ManagedSemaphore : IDisposable
	{
		private const int POLL_INTERVAL = 100;

		private string _folder;
		private int _count;
		private string _heldSlot;

		public ManagedSemaphore(string name, int count)
		{
			_count = Math.Max(1, count);
			_folder = Path.Combine(Path.Combine(BaseSettings.DataPath, "Semaphores"), name);
			Directory.CreateDirectory(_folder);
		}

		public virtual bool WaitOne()
		{
			return WaitOne(Timeout.Infinite, false);
		}

		public virtual bool WaitOne(TimeSpan timeout, bool exitContext)
		{
			return WaitOne((int)timeout.TotalMilliseconds, exitContext);
		}

		/// <summary>
		/// Takes a free slot, waiting up to millisecondsTimeout (-1 waits for ever).
		/// </summary>
		public virtual bool WaitOne(int millisecondsTimeout, bool exitContext)
		{
			Stopwatch waited = Stopwatch.StartNew();

			while (true)
			{
				for (int slot = 0; slot < _count; slot++)
				{
					if (TryTake(SlotPath(slot)))
					{
						return true;
					}
				}

				if (millisecondsTimeout != Timeout.Infinite && waited.ElapsedMilliseconds >= millisecondsTimeout)
				{
					return false;
				}
				Thread.Sleep(POLL_INTERVAL);
			}
		}

		/// <summary>
		/// Gives back the slot this instance holds. An instance that holds none frees the slots
		/// left by processes that have ended, as a clean-up after a crashed holder.
		/// </summary>
		public virtual bool Release()
		{
			if (_heldSlot != null)
			{
				return ReleaseLock();
			}

			bool released = false;
			for (int slot = 0; slot < _count; slot++)
			{
				string path = SlotPath(slot);
				if (File.Exists(path) && !OwnerRunning(path))
				{
					File.Delete(path);
					released = true;
				}
			}
			return released;
		}

		/// <summary>
		/// Gives back the slot this instance holds; false when it holds none.
		/// </summary>
		public virtual bool ReleaseLock()
		{
			if (_heldSlot == null)
			{
				return false;
			}

			File.Delete(_heldSlot);
			_heldSlot = null;
			return true;
		}

		private string SlotPath(int slot)
		{
			return Path.Combine(_folder, string.Format("slot{0}", slot));
		}

		private bool TryTake(string path)
		{
			if (File.Exists(path) && !OwnerRunning(path))
			{
				File.Delete(path);
			}

			try
			{
				// CreateNew fails when the file exists, so only one process can create each slot.
				using (StreamWriter writer = new StreamWriter(new FileStream(path, FileMode.CreateNew, FileAccess.Write)))
				{
					using (Process p = Process.GetCurrentProcess())
					{
						writer.Write(p.Id);
					}
				}
				_heldSlot = path;
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}

		private static bool OwnerRunning(string path)
		{
			int pid;
			try
			{
				if (!int.TryParse(File.ReadAllText(path).Trim(), out pid))
				{
					// A slot file that is being written has no id yet.
					return true;
				}
			}
			catch (IOException)
			{
				return true;
			}

			try
			{
				using (Process p = Process.GetProcessById(pid))
				{
					return !p.HasExited;
				}
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && _heldSlot != null)
			{
				ReleaseLock();
			}
		}
	}
}
