/*
 * Reads and writes commercial-break ranges for a media file as lists of start/end pairs.
 * GetCommercialsFilename chooses the list's location, either beside the media file or in a
 * configured folder. ReadCommercials parses by extension, and WriteCommercials saves an .edl copy
 * before handing the list to CommercialSkipSettings.
 */
using System.Collections.Generic;
using System.IO;
using Wellenor.Common;
using Wellenor.Plugins;

namespace zaltaNia.DvrmsToolbox.DTBVideoEditor
{
    public class Commercials
    {
        public static List<double[]> ReadCommercials(string commFile)
        {
            // Stays empty when the file is missing or its extension is neither ".xml" nor ".edl",
            // matched exactly.
            var range = new List<double[]>();

            if (File.Exists(commFile))
            {
                switch (Path.GetExtension(commFile))
                {
                    case ".xml":
                        range = CommercialSkipSettings.ReadCommercials(commFile);
                        break;

                    case ".edl":
                        range = CommercialSkipSettings.ReadEdlCommercials(commFile);
                        break;
                }
            }
            return range;
        }

        public static string GetXmlFilename(string mediaFile)
        {
            return Path.GetFileName(Path.ChangeExtension(mediaFile, "xml"));
        }

        public static string GetCommercialsFilename(string mediaFile)
        {
            return GetCommercialsFilename(mediaFile, false);
        }

        public static string GetCommercialsFilename(string mediaFile, bool includePath)
        {
            var settings = new CommercialSkipSettings();

            string xmlFile = string.Empty;

            if (settings.StoreXmlWithFiles)
                xmlFile = Path.ChangeExtension(mediaFile, "xml");
            else
                xmlFile = Path.Combine(settings.ComXmlPath, FindCommercials.GetXmlFilename(mediaFile));

            // The .xml path is preferred; for "show.dvr-ms" with only "show.edl" present, the .edl
            // is returned instead.
            if (!File.Exists(xmlFile) && File.Exists(Path.ChangeExtension(xmlFile, "edl")))
                xmlFile = Path.ChangeExtension(xmlFile, "edl");

            return xmlFile;
        }

        internal static void WriteCommercials(string edlFile, List<double[]> comms)
        {
            // Overwrites the file; each range needs at least two entries and becomes one
            // tab-separated line "start end 0".
            using (var sw = new StreamWriter(Path.ChangeExtension(edlFile, "edl"), false))
            {
                foreach (double[] range in comms)
                    sw.WriteLine("{0}\t{1}\t0", range[0], range[1]);
            }
            CommercialSkipSettings.WriteCommercials(edlFile, comms);
        }
    }
}
