using System;
using System.Text;

namespace Wellenor.Plugins.TvDB
{
    /// <summary>
    /// Class <c>Episode</c> models a TVDB episode.
    /// </summary>
    public class Episode
    {
        /// <summary>
        /// Property <c>Nbr</c> This is the episode number as denoted in the filename. Generally, no need
        /// to call the TVDB for this information.
        /// </summary>
        public string Nbr
        {
            get; set;
        }
        /// <summary>
        /// Property <c>Id</c> This episode's Id in the TVDB.
        /// </summary>
        public string Id
        {
            get; set;
        }
        /// <summary>
        /// Property <c>Name</c> TVDB episode name for this episode.
        /// </summary>
        public string Name
        {
            get; set;
        }
        /// <summary>
        /// Property <c>Season</c> This episode's season as denoted in the filename.
        /// </summary>
        public string Season
        {
            get; set;
        }
        /// <summary>
        /// Property <c>FirstAired</c> The episode date this episode first aired.
        /// </summary>
        public string FirstAired
        {
            get; set;
        }
        /// <summary>
        /// Property <c>Overview</c> The episode's overview.
        /// </summary>
        public string Overview
        {
            get; set;
        }
        /// <summary>
        /// Property <c>RecordDate</c> The episode's recorded date and time. NOT implemented.
        /// </summary>
        public string RecordDate
        {
            get; set;
        }
        /// <summary>
        /// Passes a raw XML string from the TVDB Web service and parses it out to obtain needed values.
        /// </summary>
        /// <param name="episodeXML">Returned TVDB web service episode XML.</param>
        public void parse(string episodeXML)
        {
            
                // Only these four fields come from the reply. Season and Nbr come from the file
                // name.
                Id = getXMLTagValue(episodeXML, Constants.EPISODE_ID);
                Name = removeXMLReservedCharacters(getXMLTagValue(episodeXML, Constants.EPISODE_NAME));
                FirstAired = getXMLTagValue(episodeXML, Constants.EPISODE_FIRST_AIRED);
                Overview = removeXMLReservedCharacters(getXMLTagValue(episodeXML, Constants.EPISODE_OVERVIEW));

        }

        #region Private Functions

        /// <summary>
        /// Private method to retrieve an XML tag value. 
        /// 
        /// NOT ROBUST. Really need a real XML Parser but these
        /// XML is pretty standard so not too worried.
        /// </summary>
        /// <param name="XML">The raw unparsed XML string.</param>
        /// <param name="tag">The tag to retrieve.</param>
        /// <returns>THe raw tag value.</returns>
        private string getXMLTagValue(string XML, string tag)
        {
            int startindex;
            int endindex=0;

            // Same layout as the series text; the +1 skips the '>' after the tag name.
            startindex = XML.IndexOf(tag) + tag.Length + 1;
            if (startindex > 0)
            {
                // The bare tag name next appears inside the closing tag. The 6 characters before
                // it are "\r\n", two tabs and "</" for an element at depth 2, so
                // "<EpisodeName>Pilot\r\n\t\t</EpisodeName>" yields "Pilot".
                endindex = XML.IndexOf(tag,startindex)- 6;
                // A missing closing tag gives -7, and an empty element can end before it starts,
                // so an empty string is returned.
                if (endindex >= startindex)
                {
                    return XML.Substring(startindex,endindex-startindex); // 6 removes the trailing </XMLTAG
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
            // Applied only to name and overview, the fields written into the template as free
            // text.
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
