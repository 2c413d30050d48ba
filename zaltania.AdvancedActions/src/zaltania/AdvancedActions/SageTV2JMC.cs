/*
 * Writes an XML sidecar file beside a recording, using metadata downloaded from the server
 * configured in Settings. Process checks that the file exists and fetches a MediaFile document for
 * its path. Only if that document has child nodes does it emit an MPL document with one Item,
 * whose Field elements are filled through GetNodeValue. Timestamps are millisecond counts, turned
 * into DateTime by ConvertSageTime and into fractional days by ConvertToJMCDate. A missing file or
 * any exception logs and sets Success false.
 */
using System;
using System.Text;
using System.IO;
using Wellenor.Common;
using Wellenor.Plugins;
using System.Xml;
using System.Net;
using System.Web;
using System.Runtime.InteropServices;

namespace zaltania.AdvancedActions
{
    [Serializable()]
    public class SageTV2JMC : BaseAction
    {
        #region Private Members
        /// <summary>
        /// Day zero for ConvertToJMCDate; both the Date and Date Recorded fields store fractional
        /// days after it.
        /// </summary>
        DateTime jmcEpoh = new DateTime(1899, 12, 31);
        private string _contextFile = "InputFile";
        #endregion

        /// <summary>
        /// Names the Context key that holds the recording path; defaults to "InputFile".
        /// </summary>
        [PluginConfigure(ConfigType.ChooseContextFile)]
        public string ContextFile
        {
            get { return _contextFile; }
            set { _contextFile = value; }
        }

        protected override string GetDescription()
        {
            return "Export JRiver MC XML Sidecar";
        }

        public override void Process()
        {
            string inputFile = Context[ContextFile].ToString();
            try
            {
                Settings sets = new Settings();

                //Get database info from Sagetv
                if (!File.Exists(inputFile))
                {
                    lows.Info("{0} does not exist", inputFile);
                    Success = false;
                    return;
                }
                // The full path is URL-encoded and substituted at {0} in the Settings query
                // template, which the download call then fetches with the server and credentials
                // from Settings.
                string urlFile = System.Web.HttpUtility.UrlEncode(inputFile);
                string sageXQueryUrl = string.Format(sets.SageXQueryUrl, urlFile);

                XmlDocument xdoc = lows.DownloadFromSage(sageXQueryUrl, sets.SageServer, sets.SageUsername, sets.SagePassword, false);
                // A failed or empty download returns an empty document, not null. In that case no
                // sidecar is written, and Success is set to false.
                if (xdoc != null && xdoc.HasChildNodes)
                {
                    // Dots in the file name become underscores, so "show.ts" is written as
                    // "show_ts_JRSidecar.xml" in the recording's directory.
                    string xmlFile = string.Format("{0}_JRSidecar.xml", Path.GetFileName(inputFile).Replace('.', '_'));

                    using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(Path.GetDirectoryName(inputFile), xmlFile), Encoding.UTF8))
                    {
                        writer.Formatting = System.Xml.Formatting.Indented;
                        // A standalone declaration, then an MPL root holding one Item; each
                        // WriteField adds a Field element named by its attribute.
                        writer.WriteStartDocument(true);
                        writer.WriteStartElement("MPL");
                        writer.WriteAttributeString("Version", "2.0");
                        writer.WriteAttributeString("Title", "JRSidecar");

                        writer.WriteStartElement("Item");

                        WriteField(writer, "Series", GetNodeValue(xdoc, "Airing/Show/ShowTitle"));
                        WriteField(writer, "Name", GetNodeValue(xdoc, "Airing/Show/ShowEpisode"));
                        WriteField(writer, "Description", GetNodeValue(xdoc, "Airing/Show/ShowDescription"));
                        WriteField(writer, "Genre", GetNodeValue(xdoc, "Airing/Show/ShowCategory"));
                        // Category separators " /" become ";", so "Drama / Crime" becomes "Drama;
                        // Crime".
                        WriteField(writer, "Keywords", GetNodeValue(xdoc, "Airing/Show/ShowCategoriesString").Replace(" /", ";"));
                        WriteField(writer, "TV Channel", GetNodeValue(xdoc, "Airing/Channel/ChannelNumber"));
                        WriteField(writer, "Actors", GetNodeValue(xdoc, "Airing/Show/PeopleInShow"));
                        WriteField(writer, "Access Rating", GetNodeValue(xdoc, "Airing/ParentalRating"));
                        WriteField(writer, "Episode", GetNodeValue(xdoc, "Airing/Show/ShowEpisodeNumber"));
                        WriteField(writer, "Season", GetNodeValue(xdoc, "Airing/Show/ShowSeasonNumber"));
                        string sTime = GetNodeValue(xdoc, "Airing/Show/OriginalAiringDate");
                        // Date is written only when the original airing time is present, as the
                        // day count from ConvertToJMCDate formatted by double.ToString.
                        if (!string.IsNullOrEmpty(sTime))
                        {
                            DateTime dtOriginalAiring = ConvertSageTime(sTime);
                            WriteField(writer, "Date", ConvertToJMCDate(dtOriginalAiring).ToString());
                        }
                        sTime = GetNodeValue(xdoc, "Airing/AiringStartTime");
                        string sFileTime = GetNodeValue(xdoc, "FileStartTime");
                        if (!string.IsNullOrEmpty(sTime))
                        {
                            DateTime dtAiring = ConvertSageTime(sTime);

                            if (!string.IsNullOrEmpty(sFileTime))
                            {
                                DateTime dtFile = ConvertSageTime(sFileTime);

                                // Bookmark is the absolute gap in milliseconds between airing
                                // start and file start; for example, a file that began 90 seconds
                                // after the airing gives 90000. It is written only when both times
                                // are present.
                                TimeSpan ts = dtAiring - dtFile;
                                WriteField(writer, "Bookmark", Math.Abs(ts.TotalMilliseconds).ToString());
                            }
                            WriteField(writer, "Date Recorded", ConvertToJMCDate(dtAiring).ToString());
                        }
                        // Only the exact text "true" marks the item as a TV show.
                        if (GetNodeValue(xdoc, "IsTVFile") == "true")
                        {
                            WriteField(writer, "Media Sub Type", "TV Show");
                        }

                        writer.WriteEndElement();

                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                    }
                }
                Success = xdoc != null && xdoc.HasChildNodes;

            }
            catch (Exception ex)
            {
                Success = false;
                lows.Info("Error: {0} - {1}", inputFile, ex.Message);

            }
        }


        /// <summary>
        /// Subtracts jmcEpoh and returns total days as a fraction, so a time 36 hours after it
        /// gives 1.5.
        /// </summary>
        private double ConvertToJMCDate(DateTime dt)
        {
            return (dt - jmcEpoh).TotalDays;
        }

        /// <summary>
        /// Treats the text as milliseconds added to a fixed tick base, so "1000" adds 10,000,000
        /// ticks. The result has Unspecified kind, which ToLocalTime treats as UTC. Empty or
        /// non-numeric text yields DateTime.MinValue.
        /// </summary>
        private DateTime ConvertSageTime(string sTime)
        {
            if (!string.IsNullOrEmpty(sTime))
            {
                try
                {
                    long tValue = Convert.ToInt64(sTime);
                    return new DateTime(621355968000000000 + tValue * TimeSpan.TicksPerMillisecond).ToLocalTime();
                }
                catch
                {
                    return DateTime.MinValue;
                }

            }
            else
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Evaluates the path relative to /MediaFile and returns the node's InnerText. A missing
        /// node or a logged XPath error gives an empty string, so callers can chain string methods
        /// without null checks.
        /// </summary>
        private string GetNodeValue(XmlDocument xdoc, string childNode)
        {
            string retVal = string.Empty;
            try
            {
                XmlNode node = xdoc.SelectSingleNode(string.Format("/MediaFile/{0}", childNode));
                if (node != null)
                {
                    retVal = node.InnerText;
                }
            }
            catch(Exception ex)
            {
                lows.Info("Error in : GetNodeValue{0}", ex.Message);
            }
            return retVal;
        }


        /// <summary>
        /// WriteValue escapes the text, and an empty value still yields a Field element carrying
        /// its Name attribute.
        /// </summary>
        private void WriteField(XmlTextWriter xtw, string fName, string fValue)
        {
            xtw.WriteStartElement("Field");
            xtw.WriteAttributeString("Name", fName);
            xtw.WriteValue(fValue);
            xtw.WriteEndElement();
        }
    }
}
