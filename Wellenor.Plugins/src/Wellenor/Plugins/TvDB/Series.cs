using System;
using System.Text;

namespace Wellenor.Plugins.TvDB
{
    /// <summary>
    /// Class <c>Series</c> models a TVDB series.
    /// 
    /// </summary>
    public class Series
    {
        /// <summary>
        /// Property <c>fileName</c> This is the series part of the episode file name.
        /// </summary>
        public string fileName
        {
            get; set;
        }

        /// <summary>
        /// Property <c>Id</c> This is the series Id we obtain from TVDB.
        /// </summary>
        public string Id
        {
            get; set;
        }
        /// <summary>
        /// Property <c>DayOfWeek</c> This is the day of the week the epsiode airs on. NOT implemented.
        /// </summary>
        public string DayOfWeek
        {
            get; set;
        }
        /// <summary>
        /// Property <c>AirTime</c> This is the time the episode airs on.
        /// </summary>
        public string AirTime
        {
            get; set;
        }
        /// <summary>
        /// Property <c>ContentRating</c> This is the TV Parental Guidelines as set by the FCC. 
        /// </summary>
        public string ContentRating
        {
            get; set;
        }
        /// <summary>
        /// Property <c>Genre</c> This is the series genre.
        /// </summary>
        public string Genre
        {
            get; set;
        }
        /// <summary>
        /// Property <c>Network</c> This is the network the series was last broadcasted on.
        /// </summary>
        public string Network
        {
            get; set;
        }
        /// <summary>
        /// Property <c>RunTime</c> This is the approximate length in minutes of the episode.
        /// </summary>
        public string RunTime
        {
            get; set;
        }
        /// <summary>
        /// Property <c>Overview</c> This is the series overview.
        /// </summary>
        public string Overview
        {
            get; set;
        }
        /// <summary>
        /// Property <c>SeriesName</c> This is the series name.
        /// </summary>
        public string SeriesName { get; set; }

        /// <summary>
        /// Property <c>Name</c> This is the file name formatted for display.
        /// </summary>
        public string Name { get { return fileName.Replace(".", " "); } }

        /// <summary>
        /// Replaces every '.' to %20 for URL. 
        /// </summary>
        /// <returns></returns>
        public string getURLName()
        {
            // Dots separate words in the file name, so "Some.Show" becomes "Some%20Show" for the
            // query string.
            return fileName.Replace(".", Constants.URL_SPACE);
        }
        /// <summary>
        /// Passes a raw XML string and parses the XML tags to set the series attributes.
        /// </summary>
        /// <param name="seriesXML">The TVDB series XML data</param>
        public void parse(string seriesXML)
        {
            // Name and overview go into the template as raw text, so reserved characters are
            // rewritten first. The other fields are copied unchanged.
            SeriesName = removeXMLReservedCharacters(getXMLTagValue(seriesXML, Constants.SERIES_NAME));
            
                Id = getXMLTagValue(seriesXML, Constants.SERIES_ID);
                DayOfWeek = getXMLTagValue(seriesXML, Constants.SERIES_DAY_OF_WEEK);
                AirTime = getXMLTagValue(seriesXML, Constants.SERIES_AIR_TIME);
                ContentRating = getXMLTagValue(seriesXML, Constants.SERIES_CONTENT_RATING);
                string genre = getXMLTagValue(seriesXML, Constants.SERIES_GENRE);
                // A value such as "|Drama|Comedy|" loses its first and last character here and
                // becomes "Drama,Comedy" below. Values of two characters or fewer are kept whole.
                if (genre.Length > 2)
                {
                    genre = genre.Substring(1, genre.Length - 2);

                }
                Genre = genre.Replace(Constants.GENRE_SEPERATOR, ",");
                Network = getXMLTagValue(seriesXML, Constants.SERIES_NETWORK);
                RunTime = getXMLTagValue(seriesXML, Constants.SERIES_RUNTIME);
                Overview = removeXMLReservedCharacters(getXMLTagValue(seriesXML, Constants.SERIES_OVERVIEW));

        }

        #region Helper Functions

        /// <summary>
        /// Private method to retrieve an XML tag value. 
        /// 
        /// NOT ROBUST. 
        /// </summary>
        /// <param name="XML">The raw unparsed XML string.</param>
        /// <param name="tag">The tag to retrieve.</param>
        /// <returns>THe raw tag value.</returns>
        private string getXMLTagValue(string XML, string tag)
        {
            int startindex;
            int endindex=0;

            // Expects the layout written by TVDB.parseSeriesXml. The +1 skips the '>' after the
            // tag name, and the first occurrence of the tag text anywhere wins.
            startindex = XML.IndexOf(tag) + tag.Length + 1;
            if (startindex > 0)
            {
                                            
                    endindex = XML.IndexOf(String.Concat('/', tag),startindex);
                    // The 5 characters before '/' are "\r\n", two tabs and '<', the layout for an
                    // element at depth 2. So "<Runtime>30\r\n\t\t</Runtime>" yields "30".
                    endindex -=5;
                

                // With no closing tag, IndexOf gives -1, endindex goes negative and an empty string
                // is returned.
                if (endindex > 0)
                {
                    return XML.Substring(startindex, endindex-startindex);
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Private method to strip out XML reserved characters in a string.
        /// </summary>
        /// <param name="xmlString">The raw string.</param>
        /// <returns></returns>
        private string removeXMLReservedCharacters(string xmlString)
        {
            // Keeps the text well formed inside the template. "&" becomes "and", "%" becomes
            // "percent", and angle brackets are removed. The reader has already decoded entities,
            // so "&amp;" arrives here as "&".
            StringBuilder sb = new StringBuilder(xmlString);
            sb = sb.Replace(Constants.XMLRESERVEDCHARAMPERSAND, Constants.XML_RESERVED_STRING_AMPERSAND);
            sb = sb.Replace(Constants.XML_RESERVERED_CHAR_PERCENT, Constants.XML_RESERVED_STRING_PERCENT);
            sb = sb.Replace(Constants.XML_RESERVED_CHAR_GT, string.Empty);
            sb = sb.Replace(Constants.XML_RESERVED_CHAR_LT, string.Empty);

            return sb.ToString();
        }

        #endregion
    }

}
