using System;
using System.IO;
using Wellenor.Common;

namespace Wellenor.Plugins
{
    /// <summary>
    /// Base of the actions that convert the file in Context[ContextFile] with a pConverter.
    /// </summary>
    [Serializable]
    public abstract class BaseConvertor : BaseAction
    {
        private string _contextFile = "InputFile";

        [PluginConfigure(ConfigType.ChooseContextFile)]
        public string ContextFile
        {
            get { return _contextFile; }
            set { _contextFile = value; }
        }

        /// <summary>
        /// True when the folder of Context["OutputFile"] exists.
        /// </summary>
        protected bool ValidateOutputPath()
        {
            string outputFile = (string)Context["OutputFile"];
            return !string.IsNullOrEmpty(outputFile) && Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(outputFile)));
        }

        /// <summary>
        /// Runs the converter with its progress logged and disposes it. When it finishes,
        /// completePercent is logged as the last progress value; false when it throws.
        /// </summary>
        protected bool ConvertFile(pConverter converter, int completePercent)
        {
            try
            {
                converter.ProgressChanged += new ProgressChangedEventHandler(wc_ProgressChanged);
                converter.Convert();
                if (!(bool)Context["HideProgress"])
                {
                    lows.Info("{0}%", completePercent);
                }
                return true;
            }
            catch (Exception ex)
            {
                lows.Info("Error: {0}", ex.Message);
                return false;
            }
            finally
            {
                converter.Dispose();
            }
        }

        protected void wc_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!(bool)Context["HideProgress"])
            {
                // Zero is printed explicitly because the "##.##" format writes nothing for zero.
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
