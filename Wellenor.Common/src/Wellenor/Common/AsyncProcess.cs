using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Wellenor.Common
{
	/// <summary>
	/// Runs a program with its output and error streams read line by line: each line raises
	/// ProgressChanged, and ProcessComplete follows once the program has exited and every line is
	/// reported. Exited is the process's own event, raised with the Process as sender.
	/// </summary>
	public class AsyncProcess
	{
		private string _exe;
		private string _args;
		private Process _process;
		private object _reportLock = new object();
		private volatile bool _cancelled;

		public event AProgressChangedEventHandler ProgressChanged;
		public event AProcessCompletedEventHandler ProcessComplete;
		public event EventHandler Exited;

		/// <summary>
		/// A bare program name is looked for in lows.AppPath first, with or without ".exe"; when it
		/// is not there it is started as given.
		/// </summary>
		public AsyncProcess(string exe, string args)
		{
			_exe = FindExe(exe);
			_args = args == null ? string.Empty : args;
		}

		/// <summary>
		/// Returns when the program has exited and ProcessComplete has been raised.
		/// </summary>
		public void Run()
		{
			Complete(Start());
		}

		/// <summary>
		/// Starts the program and returns; the events arrive on other threads.
		/// </summary>
		public void RunAsync()
		{
			Exception startError = Start();
			Thread waiter = new Thread(delegate() { Complete(startError); });
			waiter.IsBackground = true;
			waiter.Start();
		}

		/// <summary>
		/// No ProgressChanged or ProcessComplete is raised after this call. Exited still is.
		/// </summary>
		public void CancelAsync()
		{
			_cancelled = true;
		}

		public void Kill()
		{
			try
			{
				if (_process != null && !_process.HasExited)
				{
					_process.Kill();
				}
			}
			catch (InvalidOperationException)
			{
				// The process ended or never started.
			}
		}

		private Exception Start()
		{
			ProcessStartInfo info = new ProcessStartInfo(_exe, _args);
			info.UseShellExecute = false;
			info.CreateNoWindow = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;

			_process = new Process();
			_process.StartInfo = info;
			_process.EnableRaisingEvents = true;
			_process.OutputDataReceived += new DataReceivedEventHandler(process_DataReceived);
			_process.ErrorDataReceived += new DataReceivedEventHandler(process_DataReceived);
			_process.Exited += new EventHandler(process_Exited);

			try
			{
				_process.Start();
			}
			catch (Exception ex)
			{
				return new Exception(string.Format("{0} could not be started: {1}", _exe, ex.Message), ex);
			}

			_process.BeginOutputReadLine();
			_process.BeginErrorReadLine();
			return null;
		}

		private void Complete(Exception startError)
		{
			string result;
			Exception error = startError;

			if (startError == null)
			{
				// Without a timeout this also waits until both streams are read to their end.
				_process.WaitForExit();
				result = string.Format("{0} exited with code {1}", Path.GetFileName(_exe), _process.ExitCode);
				if (_process.ExitCode != 0)
				{
					error = new Exception(result);
				}
			}
			else
			{
				result = startError.Message;
			}

			AProcessCompletedEventHandler handler = ProcessComplete;
			if (!_cancelled && handler != null)
			{
				handler(this, new AProcessCompletedEventArgs(result, error));
			}
		}

		private void process_DataReceived(object sender, DataReceivedEventArgs e)
		{
			// Output and error lines arrive on two threads; one at a time is reported.
			lock (_reportLock)
			{
				AProgressChangedEventHandler handler = ProgressChanged;
				if (e.Data != null && !_cancelled && handler != null)
				{
					handler(this, new AProgressChangedEventArgs(e.Data));
				}
			}
		}

		private void process_Exited(object sender, EventArgs e)
		{
			EventHandler handler = Exited;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		private static string FindExe(string exe)
		{
			if (!Path.IsPathRooted(exe))
			{
				string local = Path.Combine(lows.AppPath, exe);
				if (File.Exists(local))
				{
					return local;
				}
				if (Path.GetExtension(exe) == string.Empty && File.Exists(local + ".exe"))
				{
					return local + ".exe";
				}
			}
			return exe;
		}
	}
}
