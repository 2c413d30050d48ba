/*
 * Shared string literals for the TVDB library. The TVDB class joins the URL fragments and fills
 * them with String.Format. Series.parse and Episode.parse search reply text for the element names.
 * SageXMLFile.create swaps the upper-case tokens in the template for values, and
 * removeXMLReservedCharacters uses the character/word pairs.
 */
namespace Wellenor.Plugins.TvDB
{
    /// <summary>
    /// Class <c>Constants</c> contains all the constants for this library.
    /// </summary>
    public static class Constants
    {
        public const string TVDB_BASE_URL = "http://thetvdb.com/";
        public const string URL_SPACE = "%20";
        /// <summary>
        /// {0} is the series name, inserted as given after any alias lookup. Series.getURLName
        /// turns its dots into URL_SPACE, so "Show.Name" becomes "Show%20Name".
        /// </summary>
        public const string TVDB_GET_SERIES_BY_NAME = "api/GetSeries.php?seriesname={0}";
        public const string TVDB_GET_SERIES_BY_ID = "api/{0}/series/{1}/en.xml";
        /// <summary>
        /// {0} API key, {1} series id, {2} season, {3} episode. Season and episode pass through
        /// Convert.ToInt16 first, so "05" is sent as "5".
        /// </summary>
        public const string TVDB_GET_EPISODE = "api/{0}/series/{1}/default/{2}/{3}/en.xml";
        /// <summary>
        /// "Show.Name.S02E05.avi" gives series "Show.Name", season "02" and episodenbr "05". The
        /// greedy series group takes the last SxxEyy match followed by a dot.
        /// </summary>
        public const string EXTRACTION_REGEX = @"(?<series>.+)\.[s,S](?<season>\d+)[e,E](?<episodenbr>\d+)\.";
        public const string MPG_FILE_EXT = ".mpg";
        public const string XML_FILE_EXT = ".xml";
        public const string DVRMS_FILE_EXT = ".dvr-ms";
        public const string FILE_DIALOG_FILTER = "AVI Files|*.avi|MKV Files|*.mkv|MPEG Files|*.mpg|All Files|*.*";



        // XML Series Attributes
        public const string SERIES_ATTRIBUTE_NAME = "Name";
        public const string SERIES_ATTRIBUTE_ALIAS = "Alias";
        /// <summary>
        /// Name and Alias attributes are read from each element with this name. Names are stored
        /// upper-cased, so lookups ignore case.
        /// </summary>
        public const string TORRENT_NAME_XML = "Torrent";
        public const string SERIES_ID = "id";
        public const string SERIES_NAME = "SeriesName";
        public const string SERIES_NAME_XML = "SERIES_NAME";
        
        public const string SERIES_DAY_OF_WEEK = "Airs_DayOfWeek";
        public const string SERIES_AIR_TIME = "Airs_Time";
        public const string SERIES_NETWORK = "Network";
        public const string SERIES_NETWORK_XML = "SERIES_NETWORK";
        public const string SERIES_CONTENT_RATING = "ContentRating";
        public const string SERIES_CONTENT_RATING_XML = "SERIES_CONTENT_RATING";
        public const string SERIES_RUNTIME = "Runtime";
        public const string SERIES_RUNTIME_XML = "SERIES_RUNTIME";
        public const string SERIES_GENRE = "Genre";
        public const string SERIES_GENRE_XML = "SERIES_GENRE";
        public const string SERIES_OVERVIEW= "Overview";

        // XML Episode Attributes
        public const string EPISODE_ID= "id";
        public const string EPISODE_NAME = "EpisodeName";
        public const string EPISODE_NAME_XML = "EPISODE_NAME";
        public const string EPISODE_FIRST_AIRED = "FirstAired";
        public const string EPISODE_FIRST_AIRED_XML = "EPISODE_FIRST_AIRED";
        public const string EPISODE_OVERVIEW = "Overview";
        public const string EPISODE_OVERVIEW_XML = "EPISODE_OVERVIEW";
        public const string EPISODE_FILENAME_XML = "EPISODE_FILENAME";
        public const string EPISODE_RECORD_DATETIME_XML = "EPISODE_RECORD_DATETIME";

        // XML Constants
        public const string XMLRESERVEDCHARAMPERSAND = "&";
        /// <summary>
        /// The ampersand is replaced before the percent sign; neither word brings back a reserved
        /// character.
        /// </summary>
        public const string XML_RESERVERED_CHAR_PERCENT = "%";
        public const string XML_RESERVED_STRING_AMPERSAND = "and";
        public const string XML_RESERVED_STRING_PERCENT = "percent";
        public const string XML_RESERVED_CHAR_GT = ">";
        public const string XML_RESERVED_CHAR_LT = "<";

        // Paramaters
        public const string AM = "AM";
        public const string PM = "PM";
        /// <summary>
        /// Series.parse drops the first and last characters, then swaps this separator for commas:
        /// "|Drama|Comedy|" becomes "Drama,Comedy".
        /// </summary>
        public const string GENRE_SEPERATOR = "|";
        public const string API_KEY = "YOUR-ENCRYPTED-TVDB-API-KEY";
        public const string ENCRYPTION_PASSWORD = "YOUR-ENCRYPTION-PASSWORD";
        public const string SALT = "YOUR-ENCRYPTION-SALT";
    }
}
