/*
 * Converts the recording named in the action's Context to an MP3 by handing the settings held here
 * (bit rate, quality, mode) to an Mp3Converter just before calling Convert. Context's OutputFile
 * entry is rewritten to the .mp3 path first, and the outcome ends up in Success, with failures
 * only logged.
 */
using System;
using System.Text;
using System.IO;
using Wellenor.Common;
using Wellenor.Plugins;

namespace zaltania.AdvancedActions
{
    [Serializable()]
    public class ConvertToMp3 : BaseConvertor
    {
        #region Private Members

        private int _bitRate = 128;
        private LameQuality _quality = LameQuality.Medium;
        private LameAudioMode _mode = LameAudioMode.JointStereo;

        #endregion

        #region Public Properties
        /// <summary>
        /// Exposed as a string for configuration; the setter parses with Convert.ToInt32, so "192"
        /// stores 192, null stores 0 and non-numeric text throws FormatException.
        /// </summary>
        public string BitRate
        {
            get { return _bitRate.ToString(); }
            set
            {
                _bitRate = Convert.ToInt32(value);
            }
        }

        public LameQuality Quality
        {
            get { return _quality; }

            set { _quality = value; }
        }

        public LameAudioMode Mode
        {
            get { return _mode; }

            set { _mode = value; }
        }
        #endregion

        protected override string GetDescription()
        {
            return "Convert DVR-MS to MP3";
        }

        public override void Process()
        {
            string inputFile = (string)Context[ContextFile];
            string outputFile = ChangeFileExtension((string)Context["OutputFile"],"mp3");

            // Written back before the input check, so later actions see the .mp3 path even when
            // this conversion fails.
            Context["OutputFile"] = outputFile;

            Mp3Converter mc = null;
            if (!File.Exists(inputFile))
            {
                Success = false;
                lows.Info("{0} does not exist",inputFile);
                return;
            }
            try
            {
                lows.Info("Begin conversion of {0} to {1}", inputFile, outputFile);

                mc = new Mp3Converter(inputFile, outputFile);
                mc.BitRate = _bitRate;
                mc.Mode = Mode;
                mc.Quality = Quality;
                mc.ProgressChanged += new Wellenor.Common.ProgressChangedEventHandler(wc_ProgressChanged);
                mc.Convert();

                lows.Info("MP3 conversion complete");
                Success = true;
            }
            catch (System.Exception ex)
            {
                // Constructor and conversion failures, such as a non-.dvr-ms input, end here with
                // only the message logged.
                lows.Info(ex.Message);
                Success = false;
            }
        }
    }
}
