/*
 * Builds a metadata XML file for one recorded episode. It reads the target path from the context
 * and pulls series, season and episode number out of its file name with a regular expression. It
 * then queries the static TVDB class and fills a copy of the template through SageXMLFile. The
 * calls share state in TVDB's static properties, so their order is fixed: API key, template and
 * alias paths, init, setSeriesId, getSeriesXMLById, getEpisodeXML, and then create. Success is set
 * to true only when the file is written.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using Wellenor.Plugins.TvDB;
using Wellenor.Common;

namespace Wellenor.Plugins
{
    [Serializable]
    public class TvDBMetaData : BaseAction
    {
        /// <summary>
        /// Default template path. A relative name is resolved against the process's working
        /// directory when SageXMLFile opens it.
        /// </summary>
        private string templateSageXMLFileName = "Template.mpg.xml";
        private string seriesAliasFileName = "SeriesAlias.xml";
        /// <summary>
        /// Name of the context entry that holds the target file path, not the path itself.
        /// </summary>
        private string targetContext = "TvDBXMLFile";
        /// <summary>
        /// Left empty so that Process falls back to Constants.EXTRACTION_REGEX.
        /// </summary>
        private string sourceRegEx = string.Empty;

        [PluginConfigure("TemplateXMLFile", ConfigType.FileOpen, @"XML|*.xml|All Files|*.*")]
        public string TemplateXMLFileName
        {
          get
          {
            return this.templateSageXMLFileName;
          }
          set
          {
            this.templateSageXMLFileName = value;
          }
        }

        [PluginConfigure("SeriesAliasFile", ConfigType.FileOpen, @"XML|*.xml|All Files|*.*")]
        public string SeriesAliasFileName
        {
          get
          {
            return this.seriesAliasFileName;
          }
          set
          {
            this.seriesAliasFileName = value;
          }
        }

        /// <summary>
        /// Only a null value is rejected in Process. An empty name passes the check and is used as
        /// the context key.
        /// </summary>
        [PluginConfigure(ConfigType.Target)]
        public string TargetContext
        {
          get
          {
            return this.targetContext;
          }
          set
          {
            this.targetContext = value;
          }
        }

        [PluginConfigure("Extraction Regex", ConfigType.RegEx)]
        public string SourceRegEx
        {
          get
          {
            return this.sourceRegEx;
          }
          set
          {
            this.sourceRegEx = value;
          }
        }

        protected override string GetDescription()
        {
          return "Read metadata from TvDB and build Sage XML file.";
        }

        public override void Process()
        {
            Match match;
            Series series;
            Episode episode;
            SageXMLFile sageFile;

            string episodeXML = string.Empty;
            string filenameIn = String.Empty;
            string seriesLongXML = String.Empty;


            // Every failure in the steps below ends in the single catch at the bottom, which logs
            // the message and sets Success to false. The TVDB methods catch most of their own
            // errors and report them through return values instead.
            try
            {
                lows.Info("Processing TvDBMetaData with " + Context.Count + " arguments.");

                // All configuration checks run only when the context holds at least one entry. An
                // empty context fails at once.
                if (Context.Count > 0)
                {
                    // A null template name throws NullReferenceException on Length. That exception
                    // still reaches the catch and sets Success to false.
                    if( TemplateXMLFileName.Length > 0)
                    {
                        lows.Info("Using following file as Template Metadata XML file: " + TemplateXMLFileName);
                    }
                    else
                    {
                        throw new Exception("Template Metadata XML filename not passed as argument.");
                    }

                    if (seriesAliasFileName.Length > 0)
                    {
                        lows.Info("Using following file as Series Alias XML file: " + SeriesAliasFileName);
                    }
                    else
                    {
                        throw new Exception("Series Alias filename not passed as argument.");
                    }

                    if (TargetContext != null)
                    {
                        // The value under TargetContext is the path of the metadata file to write.
                        // Its file name also carries the series, season and episode.
                        filenameIn = (string)Context[TargetContext];
                        lows.Info("Using following file as the target Metadata XML file: " + filenameIn);
                    }
                    else
                    {
                        throw new Exception("Target Metadata XML filename not passed as argument.");
                    }

                    if (SourceRegEx.Length > 0)
                    {
                        seriesLongXML = SourceRegEx;
                        lows.Info("Using input parameter as regular expression: " + seriesLongXML);
                    }
                    else
                    {
                        // "Some.Show.S02E05.mpg" gives series "Some.Show", season "02" and
                        // episodenbr "05". A custom pattern must define the same three group
                        // names.
                        seriesLongXML = Constants.EXTRACTION_REGEX;
                        lows.Info("Using default regular expression: " + seriesLongXML);
                    }
                }
                else
                {
                    throw new Exception("No parameters passed to process.");
                }

                lows.Info("Metadata provided by thetvdb.com");

                // An invalid stored value makes Decrypt throw, which ends in the catch below with
                // Success false.
                TVDB.APIKey = CryptographyHelper.Decrypt(Constants.API_KEY, Constants.ENCRYPTION_PASSWORD);


                // Besides throwing on bad data, Decrypt can return an empty string. That case is
                // treated as a missing key.
                if (TVDB.APIKey.Length > 0 )
                {
                    lows.Info("Found APIKey.");
                }
                else
                {
                    throw new Exception("Unable to retrieve APIKey.");
                }

                // SageXMLFile.create reads the template path from TVDB, so this must be set before
                // create is called.
                TVDB.TemplateXMLFileName = TemplateXMLFileName;
                TVDB.SeriesAliasFileName = SeriesAliasFileName;
                // The alias table is static and is never cleared, so a second Process call adds
                // into the same Hashtable. The first repeated name makes Add throw inside init,
                // which stops that reload, so the entries from the first load stay.
                TVDB.init();
                
                // A fresh Series and Episode are created on each run, so no parsed values carry
                // over between calls.
                series = new Series();
                episode = new Episode();

                // If the pattern does not match, all three groups are empty strings, the lookups
                // below fail and no file is written.
                match = Regex.Match(Path.GetFileName(filenameIn), seriesLongXML);
                series.fileName = match.Groups["series"].Value;
                episode.Season = match.Groups["season"].Value;
                episode.Nbr = match.Groups["episodenbr"].Value;


                // Order matters: setSeriesId fills TVDB.SeriesId, which both requests below use.
                if (TVDB.setSeriesId(series.getURLName()))
                {
                    lows.Info("Found Series Name");
                    // seriesLongXML held the pattern until here and now holds the series text.
                    seriesLongXML = TVDB.getSeriesXMLById();
                    // An empty string here means the request or the parse threw inside
                    // getSeriesXMLById.
                    if (seriesLongXML.Length > 0)
                    {
                        lows.Info("Retreived Series Info");
                        series.Id = TVDB.SeriesId;
                        series.parse(seriesLongXML);

                        // Season and Nbr are the raw regex groups. getEpisodeXML converts them to
                        // numbers, so an empty or non-numeric group gives an empty result and the
                        // else branch below.
                        episodeXML = TVDB.getEpisodeXML(episode.Season, episode.Nbr);
                        if (episodeXML.Length > 0)
                        {
                            lows.Info("Retreived Episode Info");
                            episode.parse(episodeXML);

                            sageFile = new SageXMLFile();
                            // The same path serves two roles. It supplies the name the regex was
                            // matched against, and create overwrites the file at that path with
                            // the filled template.
                            if (sageFile.create(filenameIn, series, episode))
                            {
                                lows.Info("Sage XML file created: " + filenameIn);
                                Success = true;
                            }
                            else
                            {
                                // errorMessage holds the full exception text from create,
                                // including the stack trace.
                                lows.Info("Error creating Sage XML file: " + filenameIn + " with error message: " + sageFile.errorMessage);
                                Success = false;
                            }
                        }
                        else
                        {
                            lows.Info("Unable to find Episode in TvDB Database.");
                            Success = false;
                        }
                    }
                    else
                    {
                        lows.Info("Unable to find Episode in TvDB Database.");
                        Success = false;
                    }
                }
            }
            catch (Exception e)
            {
                lows.Info("Error: {0}", e.Message);
                Success = false;
            }
        }
    }
}
