using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Wellenor.Common.DVRMSFileWatcher;
using zaltaNia.DvrmsToolbox.Shared;

namespace Wellenor.Common
{
	/// <summary>
	/// Frame of a console program that runs a profile on one recording: /if= input, /of= output
	/// (default: the input with .mpg), /p= priority (a ProcessPriorityClass number, default
	/// Settings.DefaultPriority) and /act= profile (default: the profile of the first processing
	/// condition that matches the input). The derived program adds its own Context entries in
	/// ConsoleFunction. The exit code is 0 only when every action succeeded.
	/// </summary>
	public abstract class ConsoleBase
	{
		public abstract void ConsoleFunction(CommandLine cl, Hashtable Context);

		public abstract void SpecificHelp();

		/// <summary>
		/// Returns the exit code and sets it as the process's exit code.
		/// </summary>
		public int ConsoleMain(string[] args, string title, string extra)
		{
			int exitCode = 1;

			// The log file goes to DataPath from the first line logged, so the folder must exist
			// before that.
			BaseSettings.CreateDirectory(BaseSettings.DataPath);

			Console.WriteLine("{0}v{1}", title, GetType().Assembly.GetName().Version);
			if (!string.IsNullOrEmpty(extra))
			{
				Console.WriteLine(extra);
			}

			try
			{
				CommandLine cl = new CommandLine(args);
				if (cl.Length == 0 || cl.Exists("/?"))
				{
					Help();
				}
				else
				{
					exitCode = ProcessFile(cl);
				}
			}
			catch (Exception ex)
			{
				lows.Info("Error: {0}", ex.Message);
			}

			FileLogger.Flush();
			Environment.ExitCode = exitCode;
			return exitCode;
		}

		private int ProcessFile(CommandLine cl)
		{
			string input = cl.Value("/if=");
			if (input == string.Empty)
			{
				lows.Info("No input file given (/if=).");
				return 1;
			}

			input = lows.MapPath(input);
			if (!File.Exists(input))
			{
				lows.Info("Input file {0} does not exist.", input);
				return 1;
			}

			string output = cl.Value("/of=");
			output = output == string.Empty ? Path.ChangeExtension(input, "mpg") : lows.MapPath(output);

			Settings settings = new Settings();
			ProcessPriorityClass priority = settings.DefaultPriority;
			string p = cl.Value("/p=");
			if (p != string.Empty)
			{
				priority = (ProcessPriorityClass)Convert.ToInt32(p);
			}

			try
			{
				using (Process current = Process.GetCurrentProcess())
				{
					current.PriorityClass = priority;
				}
				lows.Info("Setting Priority = {0}", priority);
			}
			catch
			{
				lows.Info("Setting Priority Failed");
			}

			Hashtable context = new Hashtable();
			context["InputFile"] = input;
			context["OutputFile"] = output;
			context["HideProgress"] = false;

			ConsoleFunction(cl, context);

			ActionCollection profile = FindProfile(cl.Value("/act="), input);
			if (profile == null)
			{
				return 1;
			}

			FWSettings fws = new FWSettings();
			using (DVRMStoMpegSemaphore semaphore = new DVRMStoMpegSemaphore(fws.MaxIntances))
			{
				if (!semaphore.WaitOne(0, false))
				{
					lows.Info("Waiting for one of the {0} processing slots.", fws.MaxIntances);
					semaphore.WaitOne();
				}

				try
				{
					return RunActions(profile, context);
				}
				finally
				{
					semaphore.Release();
				}
			}
		}

		/// <summary>
		/// Null, after a message, when the profile is unknown or no condition matches.
		/// </summary>
		private static ActionCollection FindProfile(string name, string input)
		{
			if (name == string.Empty)
			{
				foreach (ProcessingCondition condition in lows.GetConditions())
				{
					if (condition.IsMatch(input))
					{
						lows.Info("Processing condition {0} matches.", condition);
						name = condition.Profile;
						break;
					}
				}

				if (name == string.Empty)
				{
					lows.Info("No processing condition matches {0}.", input);
					return null;
				}
			}

			ActionCollection profile = (ActionCollection)lows.GetProfiles()[name];
			if (profile == null)
			{
				lows.Info("Profile {0} does not exist.", name);
			}
			return profile;
		}

		/// <summary>
		/// Actions with the same Ordinal keep their order in the profile.
		/// </summary>
		private static int RunActions(ActionCollection profile, Hashtable context)
		{
			List<BaseAction> actions = new List<BaseAction>();
			foreach (BaseAction action in profile)
			{
				actions.Add(action);
			}

			lows.Info("Running profile {0}", profile.Name);
			foreach (BaseAction action in actions.OrderBy(a => a.Ordinal))
			{
				lows.Info("Action {0}: {1}", action.Ordinal, action);
				action.Context = context;
				try
				{
					action.Process();
				}
				catch (Exception ex)
				{
					lows.Info("Error: {0}", ex.Message);
					action.Success = false;
				}

				if (!action.Success)
				{
					lows.Info("{0} failed; the profile stops here.", action);
					return 1;
				}
			}

			lows.Info("Profile {0} complete.", profile.Name);
			return 0;
		}

		private void Help()
		{
			string name = AppDomain.CurrentDomain.FriendlyName;
			Console.WriteLine("{0} /if=\"input\" [/of=\"output\"] [/act=\"profile\"] [/p=priority]", name);
			Console.WriteLine();
			Console.WriteLine("  /if=   the recording to process");
			Console.WriteLine("  /of=   the output file; default: the input with the extension .mpg");
			Console.WriteLine("  /act=  the profile to run; without it the first processing condition");
			Console.WriteLine("         that matches the input chooses the profile");
			Console.WriteLine("  /p=    the process priority as a number: 64 Idle, 16384 BelowNormal,");
			Console.WriteLine("         32 Normal, 32768 AboveNormal, 128 High; default from the settings");
			SpecificHelp();
		}
	}
}
