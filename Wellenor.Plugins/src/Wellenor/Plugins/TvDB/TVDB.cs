using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Wellenor.Plugins.TvDB
{
    /// <summary>
    /// Class <c>TVDB</c> models the TVDB web service.
    /// </summary>
    public static class TVDB
    {
        /// <summary>
        /// Property <c>APIKey</c> This is the API Key to use when using TVDB.
        /// </summary>
        public static string APIKey { get; set; }
        /// <summary>
        /// Property <c>SeriesId</c> THis is the TVDB series to use.
        /// </summary>
        public static string SeriesId { get; set; }
        /// <summary>
        /// Property <c>EpisodeId</c> This is the TVDB episode Id to use.
        /// </summary>
        public static string EpisodeId { get; set; }
        /// <summary>
        /// Property <c>TemplateXMLFileName</c> THis is the Sage template XML file that contains
        /// all the parameters to stuff with values from TVDB and the episode's file.
        /// </summary>
        public static string TemplateXMLFileName { get; set; }
        /// <summary>
        /// Property <c>SeriesAliasFileName</c> THis is the file that contains all the aliases for file
        /// names to assist the TVDB.
        /// </summary>
        public static string SeriesAliasFileName { get; set; }

        /// <summary>
        /// Hash table that contains all the aliases for file names.
        /// </summary>
        private static Hashtable SeriesAlias = new Hashtable();


        /// <summary>
        /// Initializes the SeriesAlias hashtable with all the key-value pairs from the passed XML file. 
        /// </summary>
        public static void init()
        {
            // Loads the alias table from SeriesAliasFileName. Any failure is swallowed, so a
            // missing or malformed file leaves the table as it was.
            XmlDocument document = null;
            XmlTextReader reader = null;
            XmlNode node = null;
            string name;
            string alias="";

            try
            {
                reader = new XmlTextReader(SeriesAliasFileName);
                document = new XmlDocument();
                reader.WhitespaceHandling = WhitespaceHandling.None;
                // Positioning on the root first means the loaded document's FirstChild is the root
                // element and not an XML declaration.
                reader.MoveToContent();
                document.Load(reader);
                node = document.FirstChild;
                // Only direct children named "Torrent" are read. Each needs both Name and Alias
                // attributes, or the access below throws.
                for(int i=0;i<node.ChildNodes.Count;i++)
                {
                    if(node.ChildNodes[i].Name == Constants.TORRENT_NAME_XML)
                    {
                        name = node.ChildNodes[i].Attributes[Constants.SERIES_ATTRIBUTE_NAME].Value;
                        alias = node.ChildNodes[i].Attributes[Constants.SERIES_ATTRIBUTE_ALIAS].Value;
                        // Keys are upper-cased so setSeriesId can match them case-insensitively. A
                        // duplicate name makes Add throw, and the empty catch then ends loading
                        // while keeping the entries added so far.
                        SeriesAlias.Add(name.ToUpper(), alias);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }


        /// <summary>
        /// Method to call the TVDB web service and obtain the Series Id based upon series name. 
        /// </summary>
        /// <param name="seriesName">The series name, obtained from the episode name, to retrieve.</param>
        /// <returns></returns>
        public static bool setSeriesId(string seriesName)
        {
            string url = string.Empty;
            bool retValue = true;
           

            XmlTextReader reader = null;
            try
            {
                // The key is the argument as passed. Process passes the %20 form of the name, so
                // alias names must be written that way, e.g. "SOME%20SHOW" in any letter case.
                if(SeriesAlias.ContainsKey(seriesName.ToUpper()))
                {
                    seriesName = (string)SeriesAlias[seriesName.ToUpper()];
                }
                // This lookup needs no API key. It sets the static SeriesId that getSeriesXMLById
                // and getEpisodeXML read, so it must run before them.
                url = Constants.TVDB_BASE_URL + Constants.TVDB_GET_SERIES_BY_NAME;
                url = String.Format(url, seriesName);
                MemoryStream stream = getTVDBXml(url);
                reader = new XmlTextReader(stream);
                
                SeriesId = string.Empty;
                parseSeriesIdXml(reader);
                retValue = SeriesId.Length > 0;
            }
            catch (Exception )
            {
                // Returns false on an exception or when the reply holds no id element.
                retValue = false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

            }
            return retValue;
        }

        
        /// <summary>
        /// Method to obtain series data by Id. 
        /// </summary>
        /// <returns></returns>
        public static string getSeriesXMLById()
        {
            XmlTextReader reader = null;
            try
            {

                string url = Constants.TVDB_BASE_URL + Constants.TVDB_GET_SERIES_BY_ID;
                // {0} is the API key and {1} the series id, so both statics must be set before
                // this call.
                url = String.Format(url, APIKey, SeriesId);
                MemoryStream stream = getTVDBXml(url);

                reader = new XmlTextReader(stream);
                return parseSeriesXml(reader);
            }
            catch (Exception ){ }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            // Reached only after an exception, so an empty result means failure.
            return string.Empty;
        }
        
        /// <summary>
        /// Method to obtain episode data by Season and Episode Number. 
        /// </summary>
        /// <param name="season">Season Number</param>
        /// <param name="episode">Episode Number</param>
        /// <returns></returns>
        public static string getEpisodeXML(string season, string episode)
        {
            XmlTextReader reader = null;
            try
            {
                string url = Constants.TVDB_BASE_URL + Constants.TVDB_GET_EPISODE;
                // Convert.ToInt16 drops leading zeros, so "05" becomes "5". An empty or
                // non-numeric value, or one above 32767, throws and the method returns an empty
                // string.
                url = String.Format(url, APIKey, SeriesId,
                    Convert.ToInt16(season).ToString(),
                    Convert.ToInt16(episode).ToString());
                MemoryStream stream = getTVDBXml(url);

                reader = new XmlTextReader(stream);
                return parseEpisodeXml(reader);
            }
            catch (Exception ) { }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return string.Empty;
        }

        #region Helper Functions

        /// <summary>
        /// Private method to create a web request. 
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private static MemoryStream getTVDBXml(string url)
        {
            WebRequest request = WebRequest.Create(url);
            // Set compression
            request.Headers[HttpRequestHeader.AcceptEncoding] =  "gzip";
            WebResponse response = request.GetResponse();

            return CompressionHelper.decompressGZipStream(response.GetResponseStream());
        }
        #endregion

        #region XML Parsers
        /// <summary>
        /// Parses the Series Xml Base Reader to only find the point of interest, the Series Id.
        /// </summary>
        /// <param name="reader">TVDB Series Id XML</param>
        private static void parseSeriesIdXml(XmlTextReader reader)
        {

            while (reader.Read())
            {
                // Takes the first element named id. The extra Read moves to its text node, whose
                // Value is the id.
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == Constants.SERIES_ID))
                {
                    reader.Read();
                    SeriesId = reader.Value;
                    return;
                }
                
            }
        }
        /// <summary>
        /// Parses the Series XML to return a formatted string. Only returns the XML values of 
        /// interest like series name, network, genre, etc.
        /// </summary>
        /// <param name="reader">TVDB Series XML</param>
        /// <returns></returns>
        private static string parseSeriesXml(XmlTextReader reader)
        {
            // Rebuilds the reply as indented text with one tab per depth level, e.g.
            // "\t\t<Runtime>30\r\n" and "\t\t</Runtime>\r\n". Series.getXMLTagValue depends on
            // this exact layout.
            StringBuilder seriesXML = new StringBuilder();
            string spaces = String.Empty;


            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        spaces = new string('\t', reader.Depth);
                        seriesXML.Append(spaces + "<" + reader.Name + ">");
                        // Moves on to the node after the start tag so its text lands on the same
                        // line. Whatever node this is, the loop does not visit it again.
                        reader.Read();
                        if (reader.Value != null)
                        {
                            seriesXML.Append(reader.Value + "\r\n");
                        }
                        else
                        {
                            seriesXML.Append(23);
                        }
                    }
                    else
                    {
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            spaces = new string('\t', reader.Depth);
                            seriesXML.Append(spaces + "</" + reader.Name + ">" + "\r\n");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return seriesXML.ToString();
        }
        /// <summary>
        /// Parses the Episode XML to return a formatted string. Only returns the XML values of 
        /// interest like episode name, first run, etc.
        /// </summary>
        /// <param name="reader">TVDB Episode XML</param>
        /// <returns></returns>
        private static string parseEpisodeXml(XmlTextReader reader)
        {
            // Same layout as parseSeriesXml. Episode.getXMLTagValue depends on it.
            StringBuilder episodeXML = new StringBuilder();
            string spaces = String.Empty;

            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        spaces = new string('\t', reader.Depth);
                        episodeXML.Append(spaces + "<" + reader.Name + ">");
                        reader.Read();
                        if (reader.Value != null)
                        {
                            episodeXML.Append(reader.Value + "\r\n");
                        }
                        else
                        {
                            episodeXML.Append(23);
                        }
                    }
                    else
                    {
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            spaces = new string('\t', reader.Depth);
                            episodeXML.Append(spaces + "</" + reader.Name + ">" + "\r\n");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return episodeXML.ToString();
        }
        #endregion
    }
}
