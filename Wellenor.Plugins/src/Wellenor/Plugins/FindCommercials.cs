using System;
using System.Collections;
using System.IO;
using Wellenor.Common;

namespace Wellenor.Plugins
{
    /// <summary>
    /// Runs the commercial analyzer that Settings.CommercialAnalyzer names on the file in
    /// Context[ContextFile], with the commercials folder as its output folder (beside the file when
    /// StoreXmlWithFiles, else ComXmlPath). The spans of the .edl it writes there go into
    /// Context["Commercials"] as double[2] start and end seconds.
    /// </summary>
    [Serializable]
    public class FindCommercials : BaseAction
    {
        private string _contextFile = "InputFile";
        private string _analyzerPath = string.Empty;

        [PluginConfigure(ConfigType.ChooseContextFile)]
        public string ContextFile
        {
            get { return _contextFile; }
            set { _contextFile = value; }
        }

        /// <summary>
        /// Empty means Applications\&lt;analyzer&gt;\&lt;analyzer&gt;.exe under the install folder.
        /// </summary>
        [PluginConfigure("Analyzer Program", ConfigType.File, "Programs|*.exe|All Files|*.*")]
        public string AnalyzerPath
        {
            get { return _analyzerPath; }
            set { _analyzerPath = value; }
        }

        /// <summary>
        /// Name of the commercials XML file of a recording, without its folder.
        /// </summary>
        public static string GetXmlFilename(string mediaFile)
        {
            return Path.GetFileName(Path.ChangeExtension(mediaFile, "xml"));
        }

        /// <summary>
        /// Folder of a recording's commercials files.
        /// </summary>
        internal static string GetCommercialsFolder(Settings settings, string mediaFile)
        {
            return settings.StoreXmlWithFiles ? Path.GetDirectoryName(mediaFile) : settings.ComXmlPath;
        }

        protected override string GetDescription()
        {
            return "Find commercials";
        }

        public override void Process()
        {
            try
            {
                string inputFile = (string)Context[ContextFile];
                if (!File.Exists(inputFile))
                {
                    lows.Info("{0} does not exist", inputFile);
                    Success = false;
                    return;
                }

                string analyzer = AnalyzerPath;
                if (string.IsNullOrEmpty(analyzer))
                {
                    analyzer = Path.Combine(mySettings.InstallDir, string.Format(@"Applications\{0}\{0}.exe", mySettings.CommercialAnalyzer));
                }
                if (!File.Exists(analyzer))
                {
                    lows.Info("Commercial analyzer {0} not found", analyzer);
                    Success = false;
                    return;
                }

                string folder = GetCommercialsFolder(mySettings, inputFile);
                RunExternal runner = new RunExternal();
                runner.Context = Context;
                Success = runner.Run(analyzer, string.Format("--output=\"{0}\" \"{1}\"", folder, inputFile));

                string edlFile = Path.Combine(folder, Path.GetFileName(Path.ChangeExtension(inputFile, "edl")));
                if (Success && File.Exists(edlFile))
                {
                    ArrayList commercials = new ArrayList(CommercialSkipSettings.ReadEdlCommercials(edlFile));
                    Context["Commercials"] = commercials;
                    lows.Info("{0} commercials found", commercials.Count);
                }
            }
            catch (Exception ex)
            {
                lows.Info("Error: {0}", ex.Message);
                Success = false;
            }
        }
    }
}
