/*
 * Converts the file named in Context[ContextFile] through a saved filter graph using
 * GraphConvertor. It writes the result to the name in Context[OutContext] with its extension
 * replaced by OutputExt. Graph files inside the application folder are stored by bare name, and
 * GraphPath resolves them against that folder again. After the standard setup, the
 * ConfigGraphConvertor hook lets a derived class add more settings before the conversion runs.
 * Unlike the other actions here, Process has no try/catch, so exceptions reach the caller.
 */
using System;
using Wellenor.Common;
using Wellenor.Plugins;
using System.IO;
namespace zaltania.AdvancedActions
{
    [Serializable]
    public class ConvertWithGraph : BaseConvertor
    {
        private string _grfPath = "";
        private string _outputExt = "avi";
        private string _outContext = "OutputFile";
        protected bool _runAsFastAsPossible;

        [PluginConfigure(ConfigType.OutputFile)]
        public string OutContext
        {
            get { return _outContext; }
            set { _outContext = value; }
        }

        public string OutputExt
        {
            get { return _outputExt; }
            set { _outputExt = value; }
        }

        [PluginConfigure("Graph Path", ConfigType.InputFile, "Graph files (*.grf)|*.grf")]
        public string GraphPath
        {
            get
            {
                if (File.Exists(_grfPath))
                    return _grfPath;
                else
                    return Path.Combine(lows.AppPath, _grfPath);
            }
            set
            {
                // Example: with AppPath "C:\App", the value "C:\app\x.grf" is stored as "x.grf".
                // The comparison ignores case.
                if (Path.GetDirectoryName(value).ToLower() == lows.AppPath.ToLower())
                {
                    _grfPath = Path.GetFileName(value);
                }
                else
                {
                    _grfPath = value;
                }
            }
        }

        [PluginConfigure("Run as fast as possible", ConfigType.Boolean)]
        public bool RunAsFastAsPossible
        {
            get { return _runAsFastAsPossible; }
            set { _runAsFastAsPossible = value; }
        }

        #region BaseAction Members

        protected override string GetDescription()
        {
            return String.Format("Convert the Windows Media Center file in Context[\"{0}\"] using the specified graph", ContextFile);
        }

        /// <summary>
        /// Opens the graph's filter property settings for the resolved graph file, separately from
        /// any conversion.
        /// </summary>
        [PluginConfigure("Configure Filters", ConfigType.Button)]
        public void ConfigFilters()
        {
            GraphConvertor gc = new GraphConvertor(GraphPath);
            gc.SetGraphProperties();
        }

        public override void Process()
        {
            string inFile = Context[ContextFile].ToString();
            // The context entry is overwritten with the new extension before the input check, so
            // it changes even if the input is missing.
            string outFile = ChangeFileExtension((string)Context[OutContext], OutputExt);
            Context[OutContext] = outFile;
            if (!File.Exists(inFile))
            {
                Success = false;
                lows.Info("{0} does not exist", inFile);
                return;
            }
            GraphConvertor fileConverter = new GraphConvertor(inFile,outFile);
            fileConverter.GraphPath = GraphPath;
            fileConverter.RunAsFastAsPossible = RunAsFastAsPossible;

            //Allow derived class to pass additional parameters
            ConfigGraphConvertor(fileConverter);

            // ConvertFile's result alone sets Success and picks the log message.
            if (ConvertFile(fileConverter, 100))
            {
                lows.Info("Converted file");
                Success = true;
            }
            else
            {
                Success = false;
                lows.Info("Failed to convert file");
            }
        }

        /// <summary>
        /// Hook to allow derived class to further configure the GraphConvertor (passes 
        /// configuration info read from XML or whatever)
        /// </summary>
        /// <param name="gc"></param>
        protected virtual void ConfigGraphConvertor(GraphConvertor gc)
        {
            
        }
        #endregion
    }

}
