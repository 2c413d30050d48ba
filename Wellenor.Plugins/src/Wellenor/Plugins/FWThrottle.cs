using System;
using System.IO;
using System.Threading;
using Wellenor.Common;

namespace Wellenor.Plugins
{
    /// <summary>
    /// Holds processing back as Settings.DelayProcessing says. With FindCommercials it waits until
    /// the commercials file (.xml or .edl) of the file in Context[ContextFile] exists, looking
    /// every ScanWait minutes (at least one) until MaxWait minutes have passed, and then lets
    /// processing go on.
    /// </summary>
    [Serializable]
    public class FWThrottle : BaseAction
    {
        private string _contextFile = "InputFile";

        [PluginConfigure(ConfigType.ChooseContextFile)]
        public string ContextFile
        {
            get { return _contextFile; }
            set { _contextFile = value; }
        }

        protected override string GetDescription()
        {
            return "Wait for the commercials file";
        }

        public override void Process()
        {
            Success = true;
            if (mySettings.DelayProcessing != ProcessingDelayType.FindCommercials)
            {
                return;
            }

            string inputFile = (string)Context[ContextFile];
            string xmlFile = Path.Combine(FindCommercials.GetCommercialsFolder(mySettings, inputFile), FindCommercials.GetXmlFilename(inputFile));
            DateTime giveUp = DateTime.Now.AddMinutes(mySettings.MaxWait);

            while (!File.Exists(xmlFile) && !File.Exists(Path.ChangeExtension(xmlFile, "edl")))
            {
                if (DateTime.Now >= giveUp)
                {
                    lows.Info("No commercials file for {0} after {1} minutes; going on", inputFile, mySettings.MaxWait);
                    return;
                }

                lows.Info("Waiting for the commercials file {0}", xmlFile);
                Thread.Sleep(TimeSpan.FromMinutes(Math.Max(1, mySettings.ScanWait)));
            }

            lows.Info("Commercials file of {0} found", inputFile);
        }
    }
}
