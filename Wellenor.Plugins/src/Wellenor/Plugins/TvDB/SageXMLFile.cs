using System;
using System.IO;
using System.Security;
using System.Text;

namespace Wellenor.Plugins.TvDB
{
    /// <summary>
    /// Class <c>SageXMLFile</c> represents the XML file used by Sage to pass along metadata to its
    /// scheduler metadata framework.
    /// </summary>
    public class SageXMLFile
    {

        /// <summary>
        /// Property <c>errorMessage</c> This is the error from the last failed file creation.
        /// </summary>
        public string errorMessage { get; set ; }

        /// <summary>
        /// Meethod to create a Sage XML file wiht needed metadata from TVDB.
        /// </summary>
        /// <param name="fileName">The file associated with this metadata.</param>
        /// <param name="series">This series to be stored in the metadata.</param>
        /// <param name="episode">This episode name to be stored inthe metadata.</param>
        /// <returns>True if the XML file creation is successful; false ,otherwise.</returns>
        public bool create(string fileName, Series series, Episode episode)
        {
            StringBuilder sb=null;
            StreamReader reader=null;
            StreamWriter writer=null;
            bool success = false;

            errorMessage = string.Empty;

            try
            {
                reader = new StreamReader(TVDB.TemplateXMLFileName);
                File.Copy(TVDB.TemplateXMLFileName, fileName, true);

                writer = new StreamWriter(fileName);

                sb = new StringBuilder(reader.ReadToEnd());

                // Each Replace scans the whole text, including values already inserted. A value
                // that contains a later placeholder name gets that name replaced too.
                sb = sb.Replace(Constants.SERIES_NETWORK_XML, SecurityElement.Escape(series.Network));
                sb = sb.Replace(Constants.SERIES_NAME_XML, series.SeriesName);
                sb = sb.Replace(Constants.EPISODE_NAME_XML, episode.Name);
                sb = sb.Replace(Constants.SERIES_GENRE_XML, SecurityElement.Escape(series.Genre));
                sb = sb.Replace(Constants.EPISODE_OVERVIEW_XML, episode.Overview);
                sb = sb.Replace(Constants.EPISODE_FIRST_AIRED_XML, episode.FirstAired);
                sb = sb.Replace(Constants.SERIES_CONTENT_RATING_XML, SecurityElement.Escape(series.ContentRating));
                // An empty runtime is written empty. A non-numeric one throws here, and the catch
                // turns it into a false result with errorMessage set.
                sb = sb.Replace(Constants.SERIES_RUNTIME_XML, convertRunTime(series.RunTime));
                sb = sb.Replace(Constants.EPISODE_RECORD_DATETIME_XML, convertRecordTime(series.AirTime,episode));
                // Drops the last 8 characters, so "Some.Show.S02E05.mpg.xml" becomes
                // "Some.Show.S02E05". A name shorter than 8 characters throws.
                fileName = fileName.Substring(0, fileName.Length - 8);
                sb = sb.Replace(Constants.EPISODE_FILENAME_XML, SecurityElement.Escape(fileName));

                writer.Write(sb.ToString());
                success = true;
            }
            catch(Exception e)
            {
                errorMessage = e.ToString();
                success = false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (writer != null)
                {
                    writer.Close();
                }
            }
            return success;
        }

        /// <summary>
        /// Method to convert the TVDB runtime to something viable for the Sage framwework.
        /// </summary>
        /// <param name="runTime">TVDB runtime value.</param>
        /// <returns>Formatted runtime value.</returns>
        private string convertRunTime(string runTime)
        {
            // "30" becomes 180 and "" stays "". Convert.ToInt32 throws on non-numeric text.
            if (String.IsNullOrEmpty(runTime))
            {
                return string.Empty;
            }
            int runTimeMin = Convert.ToInt32(runTime);
            runTimeMin = runTimeMin * 6;
            return runTimeMin.ToString();
        }

        /// <summary>
        /// Method to convert the TVDB air time to something viable for the Sage framework.
        /// </summary>
        /// <param name="recordTime">The TVDB air time.</param>
        /// <param name="episode">TVDB episode name parsed from the file name.</param>
        /// <returns>Formatted record time.</returns>
        private string convertRecordTime(string recordTime, Episode episode)
        {
            DateTime date = new DateTime();

            // First-aired date and air time are joined and parsed with the current culture as local
            // time, then made universal with that date's offset. Either part in an unparsable form
            // throws into create's catch.
            date = Convert.ToDateTime(episode.FirstAired + " " + recordTime);
            date = date.ToUniversalTime();

            // Output has the form yyyy-MM-ddTHH:mm:ss.000Z, with milliseconds always written as
            // zero.
            return (date.ToString("yyyy-MM-dd") + "T" + date.ToString("HH:mm:ss") + ".000Z");

        }
    }
}
