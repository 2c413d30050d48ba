/*
 * Runs DVRMStoWMVHD.exe on the file named in Context[ContextFile] and writes a .wmv file next to
 * the original output name. It stores the new name back into Context["OutputFile"] before it runs.
 * Bare file names for the executable and the PRX profile are resolved by the PathToExePath and
 * PrxFilePath properties. The command line is built from input, output, an optional profile and
 * free-form extra arguments, and is then handed to RunExternal with the current Context. Success
 * reflects that run, or is false when a file check fails or an exception is thrown.
 */
using System;
using Wellenor.Common;
using Wellenor.Plugins;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace zaltania.AdvancedActions
{
    [Serializable]
    public class ConvertWithDVRMStoWMVHD : BaseAction
    {
        private string _PrxFile = "";
        private string _ContextFile = "CutDvrmsFile";
        private string _additionalArgs = "";
        private string _pathToExe = "DVRMStoWMVHD.exe";

        [PluginConfigure(ConfigType.InputFile, "PRX files (*.prx)|*.prx")]
        public string PrxFile
        {
            get { return _PrxFile; }
            set { _PrxFile = value; }
        }

        [PluginConfigure(ConfigType.OutputFile)]
        public string ContextFile
        {
            get { return _ContextFile; }
            set { _ContextFile = value; }
        }

        [PluginConfigure("Additional Args", ConfigType.TextBox)]
        public string AdditionalArgs
        {
            get { return _additionalArgs; }
            set { _additionalArgs = value; }
        }

        [PluginConfigure(ConfigType.InputFile, "EXE file (DVRMStoWMVHD.exe)|DVRMStoWMVHD.exe")]
        public string PathToExe
        {
            get { return _pathToExe; }
            set
            {
                _pathToExe = value;
                // The new value is stored before this check, so a failing path throws but still
                // stays assigned.
                if (!string.IsNullOrEmpty(_pathToExe) && !File.Exists(PathToExePath))
                    throw new FileNotFoundException("File not found", _pathToExe);
            }
        }

        /// <summary>
        /// When the configured name is not an existing file, it is taken as relative to the "prx"
        /// folder under the application path. The result may still not exist, so callers test it.
        /// </summary>
        protected string PrxFilePath
        {
            get
            {
                if (!File.Exists(_PrxFile))
                {
                    string prxDir=Path.Combine(lows.AppPath, "prx");
                    return Path.Combine(prxDir,_PrxFile);
                }
                return _PrxFile;
            }
        }

        /// <summary>
        /// Falls back to the "Applications" folder under the install directory from BaseSettings
        /// when the configured path is not itself an existing file.
        /// </summary>
        protected string PathToExePath
        {
            get
            {
                if (!File.Exists(_pathToExe))
                {
                    BaseSettings mceSettings=new BaseSettings();
                    string appDir = Path.Combine(mceSettings.InstallDir, "Applications");
                    return Path.Combine(appDir,_pathToExe);
                }
                return _pathToExe;
            }
        }

        #region BaseAction Members

        protected override string GetDescription()
        {
            return "Convert to WMV with DVRMStoWMVHD";
        }

        public override void Process()
        {
            try
            {
                string dvrmsFile = (string) Context[ContextFile];
                // The output name is switched to .wmv and written back before the checks below, so
                // the context changes even when the action then fails.
                string wmvFile = ChangeFileExtension((string)Context["OutputFile"], "wmv");
                Context["OutputFile"] = wmvFile;

                if (!File.Exists(dvrmsFile))
                {
                    Success = false;
                    lows.Info("Context[\"{0}\"]:{1} does not exist",ContextFile,dvrmsFile);
                    return;
                }

                if (!File.Exists(PathToExePath))
                {
                    lows.Info("EXE File - {0} not found", PathToExePath);
                    Success = false;
                    return;
                }
                
                StringBuilder sb=new StringBuilder();
                // Both paths are quoted so that names with spaces stay single arguments.
                sb.AppendFormat("-i \"{0}\" -o \"{1}\"",dvrmsFile, wmvFile);

                // A profile is passed only when one is configured and its resolved path exists.
                // Otherwise the executable runs without -p.
                if (!string.IsNullOrEmpty(PrxFile)&&File.Exists(PrxFilePath))
                    sb.AppendFormat(" -p \"{0}\"", PrxFilePath);

                if (!string.IsNullOrEmpty(AdditionalArgs))
                    sb.AppendFormat(" {0}", AdditionalArgs);

                RunExternal runner=new RunExternal();
                runner.Context = Context;
                // The runner's return value decides Success. A non-exception failure in the tool
                // is reported only through it.
                Success = runner.Run(PathToExePath, sb.ToString());
            }
            catch (Exception e)
            {
                lows.Info("Failed: {0}", e.Message);
                Success = false;
            }
        }

        #endregion
    }
}
