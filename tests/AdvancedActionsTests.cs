/*
 * Runs each action end to end: a test saves a profile through EngineTests.SaveProfile, then Run
 * calls the console's non-public Main by reflection with the console output captured in log, and
 * the test checks the exit code Main leaves in Environment.ExitCode, the output files and the
 * logged lines. The constructor and Dispose bracket every test, so each one has its own temporary
 * root for profiles, tools and files. The File, Script and AviMuxGraph helpers build the inputs:
 * seeded random media files, shell scripts in place of outside programs, and a saved AVI mux
 * graph. A few tests call an action's Process or the VideoConverter directly, with a Hashtable as
 * the context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using DirectShowLib;
using DirectShowLib.Utils;
using Wellenor.Common;
using Wellenor.Plugins;
using zaltania.AdvancedActions;
using Xunit;

namespace DVRMSToolbox.Tests
{
    /// <summary>
    /// The actions of zaltania.AdvancedActions, each run from a saved profile by DVRMStoMPEG.exe's
    /// own Main (the install folder, and so the profiles, point at a folder of the test's own), and
    /// the rules they rest on. Outside programs are small shell scripts; the DirectShow and Windows
    /// Media Encoder stand-ins do the graph work.
    /// </summary>
    public class AdvancedActionsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own uniquely named
        /// folder, and no test sees another's files.
        /// </summary>
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dtb-aa-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly StringWriter log = new StringWriter();

        public AdvancedActionsTests()
        {
            BaseSettings install = new BaseSettings();
            install.InstallDir = root;
            // This has to be saved before SaveProfile runs in a test, because the profiles and the
            // Applications folder used by ExtractCC are looked up under the saved install folder.
            install.Save();
        }

        public void Dispose()
        {
            // Run reads the code Main leaves in Environment.ExitCode, so a failing action's
            // nonzero code is cleared here. Otherwise it would carry into the next test, or end up
            // as the test process's own exit code.
            Environment.ExitCode = 0;
            Directory.Delete(root, true);
        }

        [Fact]
        public void ChangeAffinitySetsTheMaskOnWindowsAndFailsCleanlyElsewhere()
        {
            EngineTests.SaveProfile("Affinity", new ChangeAffinity { Affinity = "1" });

            // On Windows the mask "1" is applied and Main exits 0. On any other platform the
            // action fails and Main exits 1 instead of throwing.
            Assert.Equal(Environment.OSVersion.Platform == PlatformID.Win32NT ? 0 : 1, Run(File("Show.ts", 10), null, "Affinity"));
        }

        [Fact]
        public void ExtraDataAndPreferredAudioFillTheContextThatDumpContextLogs()
        {
            // The second data element has no name attribute, which produces the "name attribute is
            // null" line. en-GB maps to LCID 2057, and the ordinals 0, 1 and 2 make DumpContext
            // run last, after the other two actions have filled the context.
            EngineTests.SaveProfile("Context", new ExtraData { XmlConfig = "<root><data name=\"Episode\" value=\"12\" type=\"int\"/><data value=\"no name\"/></root>" },
                new SetPreferredAudio { Language = "en-GB", AudioType = "DolbyAC3", Ordinal = 1 }, new DumpContext { Ordinal = 2 });

            Assert.Equal(0, Run(File("Show.ts", 10), null, "Context"));
            Assert.Contains("name attribute is null", log.ToString());
            Assert.Contains("Name:Episode Value:12", log.ToString());
            Assert.Contains("Name:PreferredLanguage Value:2057", log.ToString());
            Assert.Contains("Name:PreferredAudioType Value:" + MediaSubType.DolbyAC3, log.ToString());
        }

        [Fact]
        public void FoundCommercialsBecomeBookmarks()
        {
            // The script takes the --output=DIR argument as the folder and any other argument as
            // the input. It writes two spans, 10–20 and 50–60, into an .edl named after the input
            // without its extension, and those two lines give "2 commercials found".
            string analyzer = Script("comskip", "for a in \"$@\"; do case \"$a\" in --output=*) d=\"${a#--output=}\";; *) i=\"$a\";; esac; done; b=$(basename \"$i\"); printf '10 20 0\\n50 60 0\\n' > \"$d/${b%.*}.edl\"");
            EngineTests.SaveProfile("Bookmarks", new FindCommercials { AnalyzerPath = analyzer }, new ConvertComSpansToBookmarks { Ordinal = 1 });

            Assert.Equal(0, Run(File("Show.ts", 10), null, "Bookmarks"));
            Assert.Contains("2 commercials found", log.ToString());
        }

        [Fact]
        public void ConvertComSpansToBookmarksShiftsEachSpanByTheCutsBeforeIt()
        {
            // Trace: the first span (10,20) becomes (10,10) and removes 10 s. The second, (50,60),
            // shifts to 40 and brings the removed total to 20. The third, (100,130), shifts to 80.
            // Each span collapses to a point at its start minus the lengths of the spans before
            // it.
            ArrayList spans = new ArrayList { new double[] { 10, 20 }, new double[] { 50, 60 }, new double[] { 100, 130 } };
            ConvertComSpansToBookmarks action = new ConvertComSpansToBookmarks();
            action.Context = new Hashtable { { "Commercials", spans } };

            action.Process();

            Assert.True(action.Success);
            Assert.Equal(new double[] { 10, 10 }, (double[])spans[0]);
            Assert.Equal(new double[] { 40, 40 }, (double[])spans[1]);
            Assert.Equal(new double[] { 80, 80 }, (double[])spans[2]);
        }

        [Fact]
        public void ConvertToMp3WritesTheMp3BesideTheOutput()
        {
            string input = File("Show.dvr-ms", 200000);
            EngineTests.SaveProfile("Mp3", new ConvertToMp3 { BitRate = "192" });

            Assert.Equal(0, Run(input, Path.Combine(root, "Show.mpg"), "Mp3"));
            Assert.Equal(System.IO.File.ReadAllBytes(input), System.IO.File.ReadAllBytes(Path.Combine(root, "Show.mp3")));
        }

        [Fact]
        public void ConvertWithDVRMStoWMVHDRunsTheConverterWithThePrx()
        {
            System.IO.File.WriteAllText(Path.Combine(root, "HD.prx"), "<profile/>");
            // The script records its arguments in root/args and copies $2 to $4. The conversion
            // can therefore only produce Show.wmv if the converter gets the input as its second
            // argument and the output as its fourth.
            string exe = Script("DVRMStoWMVHD", "echo \"$@\" > \"" + Path.Combine(root, "args") + "\"; cp \"$2\" \"$4\"");
            EngineTests.SaveProfile("WMVHD", new ConvertWithDVRMStoWMVHD { ContextFile = "InputFile", PathToExe = exe, PrxFile = Path.Combine(root, "HD.prx") });

            Assert.Equal(0, Run(File("Show.dvr-ms", 10), Path.Combine(root, "Show.mpg"), "WMVHD"));
            Assert.True(System.IO.File.Exists(Path.Combine(root, "Show.wmv")));
            Assert.EndsWith("-p " + Path.Combine(root, "HD.prx"), System.IO.File.ReadAllText(Path.Combine(root, "args")).Trim());
        }

        [Fact]
        public void ConvertWithGraphRunsTheSavedGraphAndConfigureFiltersKeepsIt()
        {
            string graphFile = AviMuxGraph();
            ConvertWithGraph action = new ConvertWithGraph { GraphPath = graphFile };
            EngineTests.SaveProfile("Graph", action);
            string input = File("Show.ts", 100000);

            Assert.Equal(0, Run(input, Path.Combine(root, "Show.mpg"), "Graph"));
            // The saved graph's writer still points at placeholder.avi, so the output landing in
            // Show.avi shows the action renames the writer's file after the output path.
            Assert.Equal(System.IO.File.ReadAllBytes(input), System.IO.File.ReadAllBytes(Path.Combine(root, "Show.avi")));

            string before = System.IO.File.ReadAllText(graphFile);
            // ConfigFilters is invoked by name through reflection; the graph file must be left
            // byte for byte as it was.
            action.GetType().GetMethod("ConfigFilters").Invoke(action, null);
            Assert.Equal(before, System.IO.File.ReadAllText(graphFile));
        }

        [Fact]
        public void ConvertWithExplicitGraphConnectsTheRecordingsStreamsAsTheXmlSays()
        {
            ConvertWithExplicitGraph action = new ConvertWithExplicitGraph { GraphPath = AviMuxGraph(),
                ConnectionsXml = "<root><video dest=\"AVI_Mux\" destpin=\"Input 01\"/><audio dest=\"AVI_Mux\" destpin=\"Input 02\"/></root>" };
            // The setter parses the text, so an unclosed element throws at once, before the
            // profile is saved.
            Assert.Throws<XmlException>(() => action.ConnectionsXml = "<root>");
            EngineTests.SaveProfile("Explicit", action);
            string input = File("Show.dvr-ms", 100000);

            Assert.Equal(0, Run(input, Path.Combine(root, "Show.mpg"), "Explicit"));
            Assert.Equal(System.IO.File.ReadAllBytes(input), System.IO.File.ReadAllBytes(Path.Combine(root, "Show.avi")));
        }

        [Fact]
        public void ConvertWithWMEncoderEncodesAndMigratesTheMetadata()
        {
            string input = Path.Combine(root, "Show.dvr-ms");
            // The input is a real ASF header from BuildAsf, so it carries a WM/SubTitle attribute
            // for the action to copy. The "<profile/>" text passes the profile manager's XML
            // check.
            System.IO.File.WriteAllBytes(input, CommonTests.BuildAsf("A Show", "Pilot"));
            System.IO.File.WriteAllText(Path.Combine(root, "HD.prx"), "<profile/>");
            EngineTests.SaveProfile("WMEncoder", new ConvertWithWMEncoder { PrxFile = Path.Combine(root, "HD.prx"), ContextFile = "InputFile" });

            Assert.Equal(0, Run(input, Path.Combine(root, "Show.mpg"), "WMEncoder"));
            // The subtitle read back from Show.wmv shows the metadata was copied from the input
            // into the encoded file.
            Assert.Equal("Pilot", new zaltaNia.DvrmsToolbox.Shared.AsfParse(Path.Combine(root, "Show.wmv")).GetAttributes()["WM/SubTitle"].Value);
        }

        [Fact]
        public void ExtractCCRunsTheExtractorIntoTheTempFolder()
        {
            Directory.CreateDirectory(Path.Combine(root, "Applications", "CCExtractor"));
            // The tool has to sit under the install folder at Applications/CCExtractor, because
            // ExtractCC looks for it there. The script writes "subtitles" into its last argument.
            Script(Path.Combine("Applications", "CCExtractor", "ccextractorwin.exe"), "for a in \"$@\"; do o=\"$a\"; done; echo subtitles > \"$o\"");
            EngineTests.SaveProfile("CC", new ExtractCC());
            string srt = Path.Combine(new Settings().TempDirectory, "Show.srt");
            // The .srt is deleted first so that a file left from an earlier run cannot make the
            // check pass. File.Delete does not throw when the file is missing.
            System.IO.File.Delete(srt);

            Assert.Equal(0, Run(File("Show.ts", 10), null, "CC"));
            Assert.Equal("subtitles", System.IO.File.ReadAllText(srt).Trim());
        }

        [Fact]
        public void RunEac3ToRunsTheProgramAgainWithTheTracksItListed()
        {
            string args = Path.Combine(root, "args");
            // Called with one argument (the quoted input from Arguments), the script prints a
            // track list; otherwise it records its arguments. Trace: VideoRegex captures 2 and
            // AudioRegex captures 3, so "$1: v.h264 $2: a.ac3" becomes "2: v.h264 3: a.ac3". The
            // exact match shows the second run gets only that text.
            string eac3to = Script("eac3to", "if [ $# -eq 1 ]; then echo '2: h264/AVC, 1080i60'; echo '3: AC3, English'; else echo \"$@\" > '" + args + "'; fi");
            EngineTests.SaveProfile("Eac3To", new RunEac3To { ProcessName = eac3to, Arguments = "\"{0}\"", VideoRegex = @"(\d+): h264", AudioRegex = @"(\d+): AC3", ConvertArguments = "$1: v.h264 $2: a.ac3" });

            Assert.Equal(0, Run(File("Show.ts", 10), null, "Eac3To"));
            Assert.Equal("2: v.h264 3: a.ac3", System.IO.File.ReadAllText(args).Trim());
        }

        [Fact]
        public void SageTV2JMCWritesTheSidecarFromTheSageRecord()
        {
            string input = File("Show.dvr-ms", 10);
            string catalogue = Path.Combine(root, "catalogue.xml");
            // The catalogue's user and password match the settings saved below. AiringStartTime
            // minus FileStartTime is 1181340000000 - 1181339910000 = 90000, the expected Bookmark
            // value.
            System.IO.File.WriteAllText(catalogue, "<Catalogue user='sage' password='frey'><Recording path='" + input + "'><MediaFile><Airing><Show>"
                + "<ShowTitle>Doctor Who</ShowTitle><ShowCategoriesString>Drama / Science fiction</ShowCategoriesString></Show>"
                + "<AiringStartTime>1181340000000</AiringStartTime></Airing><FileStartTime>1181339910000</FileStartTime><IsTVFile>true</IsTVFile></MediaFile></Recording></Catalogue>");
            int port = CommonTests.FreePort();
            using (SageTV.SageWebServer server = new SageTV.SageWebServer(catalogue, port))
            {
                server.Start();
                Settings settings = new Settings();
                // The settings are saved before Run, so Main reads the server's address and
                // credentials. The using block keeps the server up until Main has returned.
                settings.SageServer = server.Address;
                settings.SageUsername = "sage";
                settings.SagePassword = "frey";
                settings.Save();
                EngineTests.SaveProfile("Sage", new SageTV2JMC());

                Assert.Equal(0, Run(input, null, "Sage"));
            }

            XmlDocument sidecar = new XmlDocument();
            // The sidecar name is the input's file name with the dot turned into an underscore,
            // followed by _JRSidecar.xml, in the input's folder.
            sidecar.Load(Path.Combine(root, "Show_dvr-ms_JRSidecar.xml"));
            Assert.Equal("Doctor Who", Field(sidecar, "Series"));
            // " / " between categories becomes "; ", and the show has no episode title, so Name is
            // empty.
            Assert.Equal("Drama; Science fiction", Field(sidecar, "Keywords"));
            Assert.Equal("90000", Field(sidecar, "Bookmark"));
            Assert.Equal("TV Show", Field(sidecar, "Media Sub Type"));
            Assert.Equal("", Field(sidecar, "Name"));
        }

        [Fact]
        public void ExtraDataTypesTheValuesAndFailsOnABadNumber()
        {
            ExtraData action = new ExtraData { XmlConfig = "<root><data name='a' value='3' type='int'/><data name='b' value='true' type='bool'/>"
                + "<data name='c' value='2' type='double'/><data name='d' value='5' type='long'/><data name='a' value='4' type='int'/></root>" };
            action.Context = new Hashtable();
            action.Process();

            Assert.True(action.Success);
            // "a" is given twice and the later value 4 wins. A "long" type is not converted, so
            // "d" stays the string "5", while the double 2 becomes 2.0.
            Assert.Equal(4, action.Context["a"]);
            Assert.Equal(true, action.Context["b"]);
            Assert.Equal(2.0, action.Context["c"]);
            Assert.Equal("5", action.Context["d"]);

            // A fractional double, as the video editor saves it, where the decimal separator is a comma.
            action.XmlConfig = "<root><data name='c' value='29.97' type='double'/></root>";
            // Parsed with the de-DE culture, "29.97" would read as 2997, because the dot is a
            // group separator there. Getting 29.97 shows the value is read regardless of the
            // current culture.
            CommonTests.InCulture("de-DE", action.Process);
            Assert.Equal(29.97, action.Context["c"]);

            action.XmlConfig = "<root><data name='e' value='x' type='int'/></root>";
            action.Process();
            // An int value that does not parse makes Process report failure instead of throwing.
            Assert.False(action.Success);
        }

        [Fact]
        public void SetPreferredAudioMapsNamesToLcidsAndSubtypes()
        {
            // "Default" maps to 0. A subtype with no known name gives an empty string, and an
            // unknown audio type name ("Opus") makes Process fail.
            Assert.Equal(0, SetPreferredAudio.CultureNameToLCID("Default"));
            Assert.Equal(2057, SetPreferredAudio.CultureNameToLCID("en-GB"));
            Assert.Equal(MediaSubType.Mpeg2Audio, SetPreferredAudio.NameToMediaSubType("Mpeg2Audio"));
            Assert.Equal("MPEG1Audio", SetPreferredAudio.MediaSubTypeToName(MediaSubType.MPEG1Audio));
            Assert.Equal(string.Empty, SetPreferredAudio.MediaSubTypeToName(Guid.NewGuid()));

            SetPreferredAudio action = new SetPreferredAudio { AudioType = "Opus" };
            action.Context = new Hashtable();
            action.Process();
            Assert.False(action.Success);
        }

        [Fact]
        public void ConvertVideoFileCutsTheCommercialsAndMuxesTheSubtitles()
        {
            string analyzer = Script("comskip", "for a in \"$@\"; do case \"$a\" in --output=*) d=\"${a#--output=}\";; *) i=\"$a\";; esac; done; b=$(basename \"$i\"); printf '10 20 0\\n' > \"$d/${b%.*}.edl\"");
            string input = File("Show.ts", 100000);
            string srt = Path.Combine(root, "Show.srt");
            System.IO.File.WriteAllText(srt, "1\n00:00:01,000 --> 00:00:02,000\nHello\n");
            EngineTests.SaveProfile("Video", new FindCommercials { AnalyzerPath = analyzer }, new ExtractCC { ForConversion = false, Ordinal = 1 },
                new ConvertVideoFile { TargetContainer = Container.MKV, VideoFormat = VideoFormat.x264, AudioFormat = AudioFormat.AAC, SkipCommercials = true, Ordinal = 2 });

            Assert.Equal(0, Run(input, Path.Combine(root, "Show.mpg"), "Video"));
            Assert.Equal(100000 + new FileInfo(srt).Length, new FileInfo(Path.Combine(root, "Show.mkv")).Length);
        }

        [Fact]
        public void WithoutMuxingEachStreamGoesToAFileOfItsOwn()
        {
            using (VideoConverter converter = new VideoConverter(File("Show.wtv", 1000), Path.Combine(root, "Show.mkv")))
            {
                converter.TargetContainer = Container.MKV;
                converter.VideoFormat = VideoFormat.x264;
                converter.AudioFormat = AudioFormat.AC3;
                converter.Mux = false;
                converter.Sync = SyncSource.SystemClock;
                converter.Convert();

                // With Mux off, each stream goes to a file in the output's folder, named
                // <base>.video.<ext> or <base>.audio.<ext>, with the extension taken from the
                // chosen format.
                Assert.Equal(new string[] { Path.Combine(root, "Show.video.h264"), Path.Combine(root, "Show.audio.ac3") }, converter.OutputFiles.ToArray());
                Assert.True(System.IO.File.Exists(converter.OutputFiles[0]) && System.IO.File.Exists(converter.OutputFiles[1]));
            }
        }

        /// <summary>
        /// Runs DVRMStoMPEG.exe's Main with the log captured; its exit code.
        /// </summary>
        private int Run(string input, string output, string profile)
        {
            // Main is a non-public static method, so it is reached through reflection with both
            // binding flags.
            MethodInfo main = typeof(Wellenor.DVRMStoMPEGConsole.DVRMStoMPEGConsole).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            TextWriter console = Console.Out;
            // Output goes to log so the tests can look for the messages Main prints. The finally
            // block puts the real console back even when Main throws, which Invoke wraps in a
            // TargetInvocationException.
            Console.SetOut(log);
            try
            {
                // When no output is given, /of is left out altogether, so the command line holds
                // only the input and the profile.
                main.Invoke(null, new object[] { output == null
                    ? new string[] { "/if=" + input, "/act=" + profile }
                    : new string[] { "/if=" + input, "/of=" + output, "/act=" + profile } });
            }
            finally
            {
                Console.SetOut(console);
            }
            return Environment.ExitCode;
        }

        private string File(string name, int size)
        {
            string path = Path.Combine(root, name);
            byte[] bytes = new byte[size];
            // The generator is seeded with the size, so a given size always gives the same bytes.
            // Output can then be compared byte for byte with the input.
            new Random(size).NextBytes(bytes);
            System.IO.File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// An executable shell script under the test's folder.
        /// </summary>
        private string Script(string name, string body)
        {
            string path = Path.Combine(root, name);
            System.IO.File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            // The script must be executable before an action starts it, so the test waits for
            // chmod to finish.
            System.Diagnostics.Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        /// <summary>
        /// A stand-in graph file: an AVI mux with two free inputs feeding a file writer.
        /// </summary>
        private string AviMuxGraph()
        {
            IGraphBuilder graph = (IGraphBuilder)new FilterGraph();
            IBaseFilter mux = FilterGraphTools.AddFilterFromClsid(graph, new Guid(AAShared.AVIMUX_GUID), "AVI Mux");
            DsFindPin.ByName(mux, "Input 01");
            DsFindPin.ByName(mux, "Input 02");
            IBaseFilter writer = new FileWriter();
            graph.AddFilter(writer, "File writer");
            // The mux's "AVI Out" pin is connected to the writer's first input pin.
            graph.Connect(DsFindPin.ByName(mux, "AVI Out"), DsFindPin.ByDirection(writer, PinDirection.Input, 0));
            ((IFileSinkFilter)writer).SetFileName(Path.Combine(root, "placeholder.avi"), null);
            string file = Path.Combine(root, "avimux.grf");
            FilterGraphTools.SaveGraphFile(graph, file);
            return file;
        }

        private static string Field(XmlDocument sidecar, string name)
        {
            // A missing field makes SelectSingleNode return null, and the InnerText call then
            // throws, which fails the test.
            return sidecar.SelectSingleNode("/MPL/Item/Field[@Name='" + name + "']").InnerText;
        }
    }
}
