/*
 * Extracts closed captions from the file named in Context[ContextFile] into an SRT file and
 * publishes its path as Context["SRTPath"]. Inputs ending in .wtv go through WtvSrtDump
 * in-process, with its progress logged. Any other input is passed to ccextractorwin.exe under the
 * install directory. With ForConversion the SRT goes to the temp directory, otherwise next to the
 * input, and an SRT already at the target is reused.
 */
using System;
using System.Text;
using System.IO;
using Wellenor.Common;
using Wellenor.Plugins;
using zaltaNia.DvrmsToolbox.Shared;
using System.Diagnostics;

namespace zaltania.AdvancedActions
{
	[Serializable]
	public class ExtractCC : BaseAction
	{
		/// <summary>
		/// A key into Context, not a file path.
		/// </summary>
		private string _contextFile = "InputFile";

		[PluginConfigure(ConfigType.Text)]
		public String ContextFile
		{
			get
			{
				return _contextFile;
			}
			set
			{
				_contextFile = value;
			}
		}

		private bool _forConversion = true;

		[PluginConfigure("For Conversion")]
		public bool ForConversion
		{
			get { return _forConversion; }
			set { _forConversion = value; }
		}

		/// <summary>
		/// Builds a new BaseSettings on each read to locate the extractor folder.
		/// </summary>
		protected string AppPath
		{
			get
			{
				BaseSettings settings = new BaseSettings();
				return Path.Combine(settings.InstallDir, @"Applications\CCExtractor");
			}
		}

		protected override string GetDescription()
		{
			return "Extract SRT from file.";
		}

		public override void Process()
		{
			string inputFile = (string)Context[ContextFile];
			// Next to the input; kept only when ForConversion is false.
			string outputFile = Path.ChangeExtension(inputFile, ".srt");
			if (File.Exists(inputFile))
			{
				StringBuilder args = new StringBuilder();
				args.Append("-out=srt");
				// These arguments are built for every input but only passed on in the
				// external-tool branch.
				args.AppendFormat(" -utf8 \"{0}\"", inputFile);
				if (ForConversion)
				{
					outputFile = Path.Combine(mySettings.TempDirectory, BaseAction.ChangeFileExtension(inputFile, ".srt", false));
					args.AppendFormat(" -o \"{0}\"", outputFile);
				}
				// Set before the existence check, so later actions get the path whether the SRT is
				// reused, newly made or failed.
				Context["SRTPath"] = outputFile;
				// An existing SRT counts as success and nothing is extracted again.
				if (File.Exists(outputFile))
				{
					lows.Info("SRT already exists");
					Success = true;
					return;
				}
				// This comparison is case-sensitive, so ".WTV" goes to the external tool instead.
				if (Path.GetExtension(inputFile) == ".wtv")
				{
					try
					{
						using (WtvSrtDump dump = new WtvSrtDump(inputFile, outputFile))
						{
							dump.ProgressChanged += new ProgressChangedEventHandler(dump_ProgressChanged);
							dump.Convert();
						}
						Success = true;
					}
					catch (Exception ex)
					{
						lows.Info("Error: {0}", ex.Message);
						Success = false;
					}
				}
				else
				{
					string ccExtractor = Path.Combine(AppPath, "ccextractorwin.exe");
					if (File.Exists(ccExtractor))
					{
						Wellenor.Plugins.RunExternalNostatus runner = new Wellenor.Plugins.RunExternalNostatus();
						runner.Context = Context;
						Success = runner.Run(ccExtractor, args.ToString());
					}
					else
					{
						lows.Info("Could not locate ccextractorwin");
						Success = false;
					}
				}
			}
			else
			{
				lows.Info("Could not locate file: {0}", inputFile);
				Success = false;
			}
		}

		void dump_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (!(bool)Context["HideProgress"])
			{
				// Zero is printed as "0%" because the "##.##" format renders zero as an empty
				// string; 45 renders as "45%".
				if (e.ProgressPercentage == 0)
				{
					lows.Info(string.Format("{0}%", "0"));
				}
				else
					lows.Info(string.Format("{0:##.##}%", e.ProgressPercentage));
			}
		}
	}

}
