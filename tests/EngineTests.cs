/*
 * Each test saves profiles of RunExternal actions that run /bin/sh commands, writes small text
 * files under root/recordings, and then calls a program's non-public Main through reflection.
 * DVRMStoMPEG's result is read from Environment.ExitCode, while ToolRunner.Main returns its result
 * directly. The constructor snapshots the values under both settings keys before BaseSettings.Save
 * writes InstallDir, and Dispose clears each key and writes the snapshot back. Profiles and
 * conditions are stored through the static lows, and the programs' Main calls then look them up.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.Win32;
using Wellenor.Common;
using Wellenor.Plugins;
using Wellenor.Plugins.TvDB;
using Xunit;

namespace DVRMSToolbox.Tests
{
    /// <summary>
    /// The processing engine through DVRMStoMPEG.exe's and DVRMSToolbox.exe's own Main. The
    /// install folder (and so Settings.ProfilePath) points at a folder of the test's own; the
    /// settings root key is put back as it was when the test ends.
    /// </summary>
    public class EngineTests : IDisposable
    {
        /// <summary>
        /// Both the native and the Wow6432Node path are snapshotted and restored, so a write
        /// through either view does not outlast the test.
        /// </summary>
        private static readonly string[] SettingsKeys = new string[] { @"SOFTWARE\DvrmsToolbox", @"SOFTWARE\Wow6432Node\DvrmsToolbox" };

        /// <summary>
        /// The GUID in "N" form gives each test instance its own folder, which Dispose deletes
        /// recursively.
        /// </summary>
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dtb-engine-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string recordings;
        private readonly Dictionary<string, Dictionary<string, object>> savedValues = new Dictionary<string, Dictionary<string, object>>();

        public EngineTests()
        {
            recordings = Directory.CreateDirectory(Path.Combine(root, "recordings")).FullName;

            foreach (string key in SettingsKeys)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(key))
                {
                    // A null rk means the key does not exist yet, so nothing is recorded for it;
                    // Dispose then creates it and leaves it empty.
                    foreach (string value in rk == null ? new string[0] : rk.GetValueNames())
                    {
                        values[value] = rk.GetValue(value);
                    }
                }
                savedValues[key] = values;
            }

            // Written after the snapshot, so the install folder it records is among the changes
            // Dispose undoes.
            BaseSettings install = new BaseSettings();
            install.InstallDir = root;
            install.Save();
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, Dictionary<string, object>> saved in savedValues)
            {
                using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(saved.Key))
                {
                    // Every current value is deleted first, so values the test added are removed
                    // as well as those it changed, before the snapshot is written back.
                    foreach (string value in rk.GetValueNames())
                    {
                        rk.DeleteValue(value);
                    }
                    foreach (KeyValuePair<string, object> value in saved.Value)
                    {
                        rk.SetValue(value.Key, value.Value);
                    }
                }
            }
            // RunDVRMStoMPEG leaves its result in the process-wide Environment.ExitCode; resetting
            // it stops a failing run from becoming the test host's exit code.
            Environment.ExitCode = 0;
            Directory.Delete(root, true);
        }

        [Fact]
        public void DVRMStoMPEGRunsTheNamedProfileOnTheInput()
        {
            string input = Recording("Show.dvr-ms");
            string output = Path.Combine(root, "Show.mpg");
            SaveProfile("Copy", Shell(0, "cp \"$1\" \"$2\""));

            // The values are wrapped in quotes, which CommandLine strips, as the CommandLine test
            // below shows.
            Assert.Equal(0, RunDVRMStoMPEG("/if=\"" + input + "\"", "/of=\"" + output + "\"", "/act=\"Copy\"", "/p=32"));
            Assert.Equal(File.ReadAllText(input), File.ReadAllText(output));
        }

        [Fact]
        public void DVRMSToolboxRunsDVRMStoMPEGOnEachFileOfTheFolder()
        {
            string outDir = Directory.CreateDirectory(Path.Combine(root, "out")).FullName;
            Recording("One.ts");
            Recording("Two.ts");
            Recording("Skipped.mkv");
            SaveProfile("Copy", Shell(0, "cp \"$1\" \"$2\""));

            // throwOnError true makes a missing type fail here rather than yield null.
            Type toolRunner = Type.GetType("Wellenor.DVRMSToolbox.ToolRunner, DVRMSToolbox", true);
            MethodInfo main = toolRunner.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            int exitCode = (int)main.Invoke(null, new object[] { new string[] { "/pd=" + recordings, "/od=" + outDir, "/act=Copy", "/ext=.ts", "/p=32" } });

            Assert.Equal(0, exitCode);
            // Only the two .ts files arrive, because /ext=.ts leaves Skipped.mkv out; FileNames
            // sorts the names, so processing order does not matter.
            Assert.Equal(new string[] { "One.ts", "Two.ts" }, FileNames(outDir));

            // One failed file fails the run, whichever file came first.
            SaveProfile("CopyButTwo", Shell(0, "case \"$1\" in *Two*) exit 1;; esac; cp \"$1\" \"$2\""));
            // The case pattern makes the action exit 1 for Two.ts only, while One.ts is still
            // copied.
            Assert.Equal(1, (int)main.Invoke(null, new object[] { new string[] { "/pd=" + recordings, "/od=" + outDir, "/act=CopyButTwo", "/ext=.ts" } }));
        }

        [Fact]
        public void CommandLineMatchesWholeKeysWithOrWithoutTheEqualsSign()
        {
            CommandLine cl = new CommandLine(new string[] { "/pd=\"C:\\TV\\a b\"", "/MFG={1234}", "/?" });

            Assert.Equal(3, cl.Length);
            Assert.Equal("C:\\TV\\a b", cl.Value("/pd"));
            Assert.Equal("C:\\TV\\a b", cl.Value("/pd="));
            // "/MFG" is found with "/mfg=", so keys match without regard to case.
            Assert.Equal("{1234}", cl.Value("/mfg="));
            Assert.True(cl.Exists("/?"));
            // "/p" does not match "/pd". A missing key gives an empty string from Value and false
            // from the out overload.
            Assert.False(cl.Exists("/p"));
            Assert.Equal(string.Empty, cl.Value("/p="));
            string value;
            Assert.False(cl.Value(out value, "/od"));
            Assert.Equal(string.Empty, value);
        }

        [Fact]
        public void ProfilesAreFoundWithoutRegardToCase()
        {
            SaveProfile("Night: news", Shell(0, "true"));

            // The lookup key differs in case from the saved name, yet ToString still returns the
            // name as it was saved.
            Assert.Equal("Night: news", lows.GetProfiles()["night: NEWS"].ToString());
        }

        [Fact]
        public void WithoutAProfileTheFirstMatchingConditionChooses()
        {
            SaveProfile("Copy", Shell(0, "cp \"$1\" \"$2\""));
            SaveProfile("Fail", Shell(0, "exit 1"));
            // A pattern holds several globs split by ';', and conditions are tried in list order.
            // "News at Ten.TS" matches "news*.ts" without regard to case and gets Copy. "Film.ts"
            // misses it and falls to "*.ts", whose Fail profile exits 1. "Film.mkv" matches
            // neither and also ends with 1.
            lows.SaveConditions(new List<ProcessingCondition> { Condition("news*.ts;*.wtv", "Copy"), Condition("*.ts", "Fail") });

            string news = Recording("News at Ten.TS");
            // No /act is given, so the conditions choose the profile.
            Assert.Equal(0, RunDVRMStoMPEG("/if=" + news, "/of=" + news + ".out"));
            Assert.True(File.Exists(news + ".out"));
            Assert.Equal(1, RunDVRMStoMPEG("/if=" + Recording("Film.ts")));
            Assert.Equal(1, RunDVRMStoMPEG("/if=" + Recording("Film.mkv")));
        }

        [Fact]
        public void ActionsRunInOrdinalOrderAndStopAtTheFirstFailure()
        {
            string log = Path.Combine(root, "ran.log");
            // The actions are added with ordinals 3, 1, 2, 0. Sorted, 0 logs "zero" and 1 logs
            // "one"; 2 exits with 2 and stops the run, so 3 never logs. The program's exit code is
            // 1, not the action's 2.
            SaveProfile("Steps", Shell(3, "echo three >> '" + log + "'"), Shell(1, "echo one >> '" + log + "'"), Shell(2, "exit 2"), Shell(0, "echo zero >> '" + log + "'"));

            Assert.Equal(1, RunDVRMStoMPEG("/if=" + Recording("Show.ts"), "/act=Steps"));
            Assert.Equal(new string[] { "zero", "one" }, File.ReadAllLines(log));
        }

        [Fact]
        public void SageXmlFileFillsTheTemplateFromTheTvDBReplies()
        {
            // The replies go through TVDB's own reformatting, as the action's lookups do.
            Func<string, string, string> reply = (parser, xml) => (string)typeof(TVDB).GetMethod(parser, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new XmlTextReader(new StringReader(xml)) });
            Series series = new Series();
            // The genre arrives as "|Action &amp; Adventure|"; the filled template shows it
            // without the pipes and with a plain ampersand.
            series.parse(reply("parseSeriesXml", "<Data><Series><Airs_Time>9:00 PM</Airs_Time><ContentRating>TV-14</ContentRating><Genre>|Action &amp; Adventure|</Genre><Network>A&amp;E</Network><Runtime>30</Runtime></Series></Data>"));
            Episode episode = new Episode();
            episode.parse(reply("parseEpisodeXml", "<Data><Episode><id>7</id><EpisodeName>Pilot</EpisodeName><FirstAired>2008-01-20</FirstAired><Overview>Both</Overview></Episode></Data>"));
            // TemplateXMLFileName is static, so it is pointed at this test's own template before
            // create.
            TVDB.TemplateXMLFileName = Path.Combine(root, "Template.mpg.xml");
            File.WriteAllText(TVDB.TemplateXMLFileName, "<show><network>SERIES_NETWORK</network><genre>SERIES_GENRE</genre><aired>EPISODE_RECORD_DATETIME</aired><file>EPISODE_FILENAME</file></show>");
            // The '&' in the name checks that the file name is escaped when written into XML. The
            // expected file text drops the last 8 characters, ".mpg.xml", which leaves the path
            // without its extensions.
            string target = Path.Combine(root, "Tom.&.Jerry.S01E01.mpg.xml");

            SageXMLFile sage = new SageXMLFile();
            Assert.True(sage.create(target, series, episode), sage.errorMessage);
            XmlDocument written = new XmlDocument();
            written.Load(target);
            Assert.Equal("A&E", written.SelectSingleNode("/show/network").InnerText);
            Assert.Equal("Action & Adventure", written.SelectSingleNode("/show/genre").InnerText);
            Assert.Equal(target.Substring(0, target.Length - 8), written.SelectSingleNode("/show/file").InnerText);
            // tests/run sets a time zone other than UTC, so a second shift by the offset shows.
            Assert.Equal(new DateTime(2008, 1, 20, 21, 0, 0, DateTimeKind.Local).ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'.000Z'"), written.SelectSingleNode("/show/aired").InnerText);
        }

        private static int RunDVRMStoMPEG(params string[] args)
        {
            // Main is non-public, so it is reached through reflection; its return is ignored, and
            // the outcome comes back through Environment.ExitCode.
            MethodInfo main = typeof(Wellenor.DVRMStoMPEGConsole.DVRMStoMPEGConsole).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            main.Invoke(null, new object[] { args });
            return Environment.ExitCode;
        }

        /// <summary>
        /// A RunExternal action running the shell command with the input as $1 and the output as $2.
        /// </summary>
        private static RunExternal Shell(int ordinal, string command)
        {
            RunExternal action = new RunExternal();
            action.Ordinal = ordinal;
            action.ProcessName = "/bin/sh";
            // Embedded double quotes are escaped for the -c string. For cp "$1" "$2" the arguments
            // become -c "cp \"$1\" \"$2\"" sh "{0}" "{1}", where "sh" fills $0, so the two
            // placeholders land in $1 and $2.
            action.Arguments = "-c \"" + command.Replace("\"", "\\\"") + "\" sh \"{0}\" \"{1}\"";
            return action;
        }

        internal static ActionCollection SaveProfile(string name, params BaseAction[] actions)
        {
            ActionCollection profile = new ActionCollection();
            profile.Name = name;
            foreach (BaseAction action in actions)
            {
                profile.Add(action);
            }
            // The profile is stored through lows.SaveProfile, so a later Main call finds it by the
            // name given in /act.
            lows.SaveProfile(profile);
            return profile;
        }

        private static ProcessingCondition Condition(string pattern, string profile)
        {
            ProcessingCondition condition = new ProcessingCondition();
            condition.Pattern = pattern;
            condition.Profile = profile;
            return condition;
        }

        private string Recording(string name)
        {
            string path = Path.Combine(recordings, name);
            File.WriteAllText(path, "recording " + name);
            return path;
        }

        private static string[] FileNames(string folder)
        {
            string[] names = Directory.GetFiles(folder);
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = Path.GetFileName(names[i]);
            }
            // Directory.GetFiles gives no set order, so names are sorted ordinally before
            // comparison.
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }

        [Fact]
        public void MigrateMetaDataCopiesEachRecordingsAttributesIntoItsOutput()
        {
            string converted = Path.Combine(root, "converted.wmv");
            // The converted file carries its own "Converted" and "Unknown" values, so the
            // assertions pass only if MigrateMetaData replaced them with the source's.
            File.WriteAllBytes(converted, CommonTests.BuildAsf("Converted", "Unknown"));
            // Ordinal 0 copies the converted file to the output ($2), then ordinal 1 migrates the
            // source's attributes into it.
            SaveProfile("Migrate", Shell(0, "cp '" + converted + "' \"$2\""), new MigrateMetaData { Ordinal = 1 });

            // Two different shows check that the attributes come from each run's own input and not
            // from an earlier run.
            foreach (string show in new string[] { "A Show", "Another Show" })
            {
                string source = Path.Combine(recordings, show + ".dvr-ms");
                string target = Path.Combine(root, show + ".wmv");
                File.WriteAllBytes(source, CommonTests.BuildAsf(show, "Pilot"));

                Assert.Equal(0, RunDVRMStoMPEG("/if=" + source, "/of=" + target, "/act=Migrate"));
                Dictionary<string, zaltaNia.DvrmsToolbox.Shared.AsfMetadataItem> attributes = new zaltaNia.DvrmsToolbox.Shared.AsfParse(target).GetAttributes();
                Assert.Equal(show, attributes["Title"].Value);
                Assert.Equal("Pilot", attributes["WM/SubTitle"].Value);
                Assert.Equal(7u, Convert.ToUInt32(attributes["WM/MediaOriginalChannel"].Value));
            }
        }
    }
}
