/*
 * Converts the file named in the shared Context to WMV through the Windows Media Encoder COM
 * objects, using a .prx profile. Process reads the input path from Context[ContextFile], rewrites
 * Context["OutputFile"] to a .wmv name, and builds one source group that feeds both audio and
 * video from that input. It can let the content analyzer pick the video optimization, then applies
 * the duration and size limits and encodes while polling and logging progress. For .dvr-ms and
 * .wtv inputs, metadata is then migrated to the new file. Exceptions are logged and not rethrown.
 */
using System;
using Wellenor.Common;
using System.IO;
using System.Threading;
using WMEncoderLib;

namespace zaltania.AdvancedActions
{
	[Serializable]
	public class ConvertWithWMEncoder : BaseAction
	{
		#region Variables

		/// <summary>
		/// Default profile name; PrxFilePath decides whether it is used as given or looked up under
		/// the prx folder.
		/// </summary>
		private String _PrxFile = "WMVHD.prx";
		/// <summary>
		/// A key into Context, not a path; the value stored under it is the file that gets encoded.
		/// </summary>
		private String _ContextFile = "TempMpeg";
		private bool _LimitDuration;
		private bool _LimitSize;
		private Decimal _DurationLimit;
		private Decimal _SizeLimit;
		private Boolean _autoOptimize;
		/// <summary>
		/// Used as set only while AutoOptimize is off; with it on, Process overwrites this field,
		/// so the analyzer's choice stays for later runs of the same instance.
		/// </summary>
		private WMENC_VIDEO_OPTIMIZATION _optimization = WMENC_VIDEO_OPTIMIZATION.WMENC_VIDEO_DEINTERLACE;

		#endregion

		#region Properties

		[PluginConfigure(ConfigType.File, "PRX files (*.prx)|*.prx")]
		public String PrxFile
		{
			get
			{
				return _PrxFile;
			}
			// Throws when the file is found neither as given nor, through PrxFilePath, under the
			// prx folder.
			set
			{
				_PrxFile = value;
				if (!File.Exists(PrxFilePath))
				{
					throw new FileNotFoundException("File not found", _PrxFile);
				}
			}
		}

		[PluginConfigure(ConfigType.Text)]
		public String ContextFile
		{
			get
			{
				return _ContextFile;
			}
			set
			{
				_ContextFile = value;
			}
		}

		[PluginConfigure("Limit Duration")]
		public bool LimitDuration
		{
			get { return _LimitDuration; }
			set { _LimitDuration = value; }
		}

		/// <summary>
		/// Kept as a string for configuration; the setter parses with Convert.ToDecimal, so null
		/// gives 0 and non-numeric text throws.
		/// </summary>
		[PluginConfigure(ConfigType.Dependent, "LimitDuration", true)]
		public string DurationLimit
		{
			get { return _DurationLimit.ToString(); }
			set { _DurationLimit = Convert.ToDecimal(value); }
		}

		[PluginConfigure("Limit Size")]
		public bool LimitSize
		{
			get { return _LimitSize; }
			set { _LimitSize = value; }
		}

		[PluginConfigure(ConfigType.Dependent, "LimitSize", true)]
		public string SizeLimit
		{
			get { return _SizeLimit.ToString(); }
			set { _SizeLimit = Convert.ToDecimal(value); }
		}

		[PluginConfigure("Auto Optimize")]
		public Boolean AutoOptimize
		{
			get { return _autoOptimize; }
			set { _autoOptimize = value; }
		}

		[PluginConfigure(ConfigType.Dependent, "AutoOptimize", false)]
		public WMENC_VIDEO_OPTIMIZATION Optimization
		{
			get { return _optimization; }
			set { _optimization = value; }
		}

		#endregion

		#region GetName/Description Overrides

		protected override string GetDescription()
		{
			return "Convert file to wmv with WMEncoder";
		}

		#endregion

		#region Process

		/// <summary>
		/// A name that exists as given (absolute, or relative to the current directory) is returned
		/// unchanged; otherwise it is joined under AppPath\prx, e.g. "WMVHD.prx" becomes
		/// AppPath\prx\WMVHD.prx, with no check that this file exists.
		/// </summary>
		protected string PrxFilePath
		{
			get
			{
				if (!File.Exists(_PrxFile))
				{
					return Path.Combine(Path.Combine(lows.AppPath, "prx"), _PrxFile);
				}
				else
				{
					return _PrxFile;
				}
			}
		}

		public override void Process()
		{
			try
			{
				string input = (string)Context[ContextFile];
				// The new name is written back before any check, so even a run that fails leaves
				// Context["OutputFile"] ending in .wmv.
				string output = BaseAction.ChangeFileExtension((string)Context["OutputFile"], "wmv");
				Context["OutputFile"] = output;
				if (File.Exists(input))
				{
					if (File.Exists(PrxFilePath))
					{
						// Every COM object below is added to cleanup as it is created, so all are
						// disposed when this block ends, before metadata migration starts.
						using (DisposalCleanup cleanup = new DisposalCleanup())
						{
							{
								// Create a new encoder
								WMEncoder mEncoder = new WMEncoderClass();
								cleanup.Add(mEncoder);

								// Get the default source group for the encoder
								IWMEncSourceGroupCollection mSGroups = mEncoder.SourceGroupCollection;
								cleanup.Add(mSGroups);

								// The source group is named after the output file name; it is the
								// only group added, which is why the analyzer later uses Item(0).
								IWMEncSourceGroup mSGroup = mSGroups.Add(Path.GetFileName(output));
								cleanup.Add(mSGroup);
								mSGroups.Active = mSGroup;

								// Load a session from a .prx file
								// Set the encoder profile for the default source group
								// This requires you to know the profile you would like to load
								WMEncProfile2 mProf = new WMEncProfile2Class();
								cleanup.Add(mProf);
								// The profile is loaded from the resolved path before it is
								// attached to the group.
								mProf.LoadFromFile(PrxFilePath);
								mSGroup.Profile = mProf;

								//Setup Audio
								IWMEncAudioSource mAudio = (IWMEncAudioSource)mSGroup.AddSource(WMENC_SOURCE_TYPE.WMENC_AUDIO);
								cleanup.Add(mAudio);
								mAudio.SetInput(input, "", "");

								//Setup Video
								IWMEncVideoSource mVideo = (IWMEncVideoSource)mSGroup.AddSource(WMENC_SOURCE_TYPE.WMENC_VIDEO);
								cleanup.Add(mVideo);
								mVideo.SetInput(input, "", "");

								if (AutoOptimize)
								{
									// AutoOptimize
									IWMEncContentAnalyzer contAnalyzer = (IWMEncContentAnalyzer)mEncoder.ContentAnalyzer;
									cleanup.Add(contAnalyzer);
									contAnalyzer.SourceGroup = mSGroups.Item(0);

									Wellenor.Common.lows.Info("Analyzing Video");
									contAnalyzer.Start();
									// The analyzer gets a fixed five seconds before its result is
									// read; if the result cannot be cast to the enum, the outer
									// catch logs it.
									System.Threading.Thread.Sleep(5000);
									Object res = contAnalyzer.Property(WMENC_SOURCE_TYPE.WMENC_VIDEO, 0, "Optimization");
									contAnalyzer.Stop();
									_optimization = (WMENC_VIDEO_OPTIMIZATION)res;
								}

								lows.Info("Optimization: {0}", Enum.GetName(typeof(WMENC_VIDEO_OPTIMIZATION), _optimization));
								mVideo.Optimization = _optimization;

								//Prepare File
								IWMEncFile2 mOutputFile = (IWMEncFile2)mEncoder.File;
								cleanup.Add(mOutputFile);
								mOutputFile.LocalFileName = output;
								if (LimitDuration)
								{
									mOutputFile.FileDuration = _DurationLimit;
								}
								if (LimitSize)
								{
									mOutputFile.FileSize = _SizeLimit;
								}

								mEncoder.AutoIndex = true;
								mEncoder.PrepareToEncode(true);
								// Read after PrepareToEncode and before Start; it is the
								// denominator of the progress percentage.
								int duration = mAudio.Duration;
								mEncoder.Start();
								// Process blocks here until the encoder leaves the starting and
								// running states, checking every 30 seconds, so it can return up
								// to 30 seconds after encoding ends.
								while (mEncoder.RunState == WMENC_ENCODER_STATE.WMENC_ENCODER_STARTING
									|| mEncoder.RunState == WMENC_ENCODER_STATE.WMENC_ENCODER_RUNNING)
								{
									//Monitoring encoding process here.
									if (!(bool)Context["HideProgress"])
									{
										// EncodingTime is scaled by 10000 and then treated as
										// milliseconds below; the percentage is that value divided
										// by the audio duration times 100. Example: milliseconds
										// = 90500 gives seconds 90, minutes 1, hours 0, shown as
										// 0:1:30.
										int milliseconds = (int)(mEncoder.Statistics.EncodingTime * 10000);
										int percent = (int)(((float)milliseconds / (float)duration) * 100);
										int seconds = milliseconds / 1000;
										int minutes = seconds / 60;
										int hours = minutes / 60;
										minutes = minutes % 60;
										seconds = seconds % 60;
										Wellenor.Common.lows.Info("{1}:{2}:{3} {0}% Complete", percent, hours, minutes, seconds);
									}
									Thread.Sleep(30000);
								}
								// A non-zero ErrorState marks failure even though the loop ended
								// normally.
								if (mEncoder.ErrorState != 0)
								{
									Success = false;
								}
								else
								{
									Success = true;
								}
							}
						}
						// Metadata is copied from Context["InputFile"], not from the encoded
						// source, and only after a successful encode; a failed migration fails
						// the action too.
						string inputFile = (string)Context["InputFile"];
						// If no input file is present, migration is skipped and Success keeps the
						// encoder's result.
						if (File.Exists(inputFile))
						{
							// Extensions are lowered before comparing, so .WTV and .DVR-MS also
							// qualify.
							if (Path.GetExtension(inputFile).ToLower() == ".dvr-ms" || Path.GetExtension(inputFile).ToLower() == ".wtv")
							{
								Wellenor.Plugins.MigrateMetaData migrater = new Wellenor.Plugins.MigrateMetaData();
								migrater.Context = Context;
								Success = Success && migrater.Migrate(inputFile, output, true);
							}
						}
						Wellenor.Common.lows.Info("Conversion Complete");
					}
					else
					{
						Wellenor.Common.lows.Info("Prx File - {0} not found", PrxFilePath);
						Success = false;
					}
				}
				else
				{
					Success = false;
					Wellenor.Common.lows.Info("Context[\"{0}\"]:{1} does not exist", ContextFile, input);
				}
			}
			catch (Exception ex)
			{
				// Success is not assigned here, so it keeps whatever value it had when the
				// exception was thrown.
				Wellenor.Common.lows.Info("Error in ConvertWithWMEncoder: {0}", ex.Message);
			}
		}
		#endregion
	}
}
