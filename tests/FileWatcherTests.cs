/*
 * Each test fills an FWSettings with its own temp folders, the script and a fixed port, saves it
 * and starts a FileProcess. It then drops files or sends remote requests and waits, with
 * Eventually, for outputs, runs.log lines and the "fileprocess" markers in the log folder. Exact
 * run counts are checked after a sleep, so a late extra run would show. The constructor snapshots
 * the FileWatcher and RemoteSettings subkeys under both registry views. Dispose stops the watcher
 * first, then restores the keys and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using Wellenor.Common;
using Wellenor.Common.DVRMSFileWatcher;
using Wellenor.DVRMSFileWatcher;
using zaltaNia.DvrmsToolbox.Net;
using zaltaNia.DvrmsToolbox.Shared;
using Xunit;
using static DVRMSToolbox.Tests.CommonTests;

namespace DVRMSToolbox.Tests
{
    /// <summary>
    /// The file watcher with a shell script as ProcessExe: it copies the input to the output,
    /// keeps its arguments in output.args and adds a line to runs.log for each run.
    /// </summary>
    public class FileWatcherTests : IDisposable
    {
        /// <summary>
        /// FWSettings, RemoteSettings and the ipc URL below all use this port, so the service, the
        /// clients and the remote worker meet on it.
        /// </summary>
        private const int Port = 9391;
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dtb-fw-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string watch;
        private readonly string output;
        private readonly string logs;
        /// <summary>
        /// Pairs of a full subkey path and its values; the values are empty when the subkey was
        /// absent.
        /// </summary>
        private readonly List<KeyValuePair<string, Dictionary<string, object>>> savedKeys = new List<KeyValuePair<string, Dictionary<string, object>>>();
        private readonly FWSettings settings;
        /// <summary>
        /// Set only by StartWatcher, so it stays null in a test that fails before that call.
        /// </summary>
        private FileProcess fp;

        public FileWatcherTests()
        {
            watch = Directory.CreateDirectory(Path.Combine(root, "watch")).FullName;
            output = Directory.CreateDirectory(Path.Combine(root, "out")).FullName;
            logs = Directory.CreateDirectory(Path.Combine(root, "logs")).FullName;
            string script = Path.Combine(root, "process.sh");
            // "$@" writes both arguments to the output's .args file. The log line goes to the
            // output's folder, OutputDir, where Runs counts it. Because of the && chain, a failed
            // copy adds no log line.
            File.WriteAllText(script, "#!/bin/sh\ncp \"$1\" \"$2\" && echo \"$@\" > \"$2.args\" && echo \"$1\" >> \"$(dirname \"$2\")/runs.log\"\n");
            // Waited for, so the script is executable before the watcher first runs it as
            // ProcessExe.
            Process.Start("chmod", "+x " + script).WaitForExit();

            // The settings keys are put back as they were when the test ends.
            foreach (string key in new string[] { @"SOFTWARE\DvrmsToolbox\", @"SOFTWARE\Wow6432Node\DvrmsToolbox\" })
            {
                foreach (string name in new string[] { "FileWatcher", "RemoteSettings" })
                {
                    Dictionary<string, object> values = new Dictionary<string, object>();
                    using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(key + name))
                    {
                        foreach (string value in rk == null ? new string[0] : rk.GetValueNames())
                        {
                            values[value] = rk.GetValue(value);
                        }
                    }
                    savedKeys.Add(new KeyValuePair<string, Dictionary<string, object>>(key + name, values));
                }
            }

            settings = new FWSettings();
            settings.ProcessDir = new string[] { watch };
            settings.OutputDir = output;
            settings.LogPath = logs;
            settings.ProcessExe = script;
            // {0} and {1} become the script's $1 and $2.
            settings.ProcessArg = "\"{0}\" \"{1}\"";
            settings.WaitTime = 0;
            settings.PollTime = 1;
            settings.Port = Port;
            settings.CleanupDays = 0;
            settings.ProcessFilesMissingArtifacts = false;
        }

        public void Dispose()
        {
            if (fp != null)
            {
                fp.Stop();
            }

            foreach (KeyValuePair<string, Dictionary<string, object>> saved in savedKeys)
            {
                // The whole subkey is deleted, without throwing if it is absent, and recreated
                // only when it had values, so a subkey absent before the test stays absent.
                Registry.LocalMachine.DeleteSubKeyTree(saved.Key, false);
                if (saved.Value.Count > 0)
                {
                    using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(saved.Key))
                    {
                        foreach (KeyValuePair<string, object> value in saved.Value)
                        {
                            rk.SetValue(value.Key, value.Value);
                        }
                    }
                }
            }

            Directory.Delete(root, true);
        }

        private void StartWatcher()
        {
            // Settings are saved only here, so each test sets its fields before calling.
            settings.Save();
            fp = new FileProcess("Test");
            fp.Start();
        }

        /// <summary>
        /// Writes a file beside the watched folder and moves it in, as a finished recording arrives.
        /// </summary>
        private string Drop(string name)
        {
            string temp = Path.Combine(root, name);
            File.WriteAllText(temp, "recording " + name);
            File.Move(temp, Path.Combine(watch, name));
            return Path.Combine(watch, name);
        }

        private int Runs()
        {
            string runs = Path.Combine(output, "runs.log");
            // Zero when the script has not run yet.
            return File.Exists(runs) ? File.ReadAllLines(runs).Length : 0;
        }

        [Fact]
        public void WatcherProcessesEachNewRecordingOnceAndSkipsOtherExtensions()
        {
            // The filter uses mixed case, spaces and a missing dot, yet the test expects both a
            // show.dvr-ms and b.ts to be processed and c.avi to be ignored.
            settings.WatchFilter = ".DVR-MS; ts";
            settings.NumWorkers = 2;
            StartWatcher();

            Drop("a show.dvr-ms");
            Drop("b.ts");
            Drop("c.avi");

            // Each processed file leaves a marker in the log folder, named "fileprocess" plus the
            // file name.
            Assert.True(Eventually(() => File.Exists(Path.Combine(output, "a show.dvr-ms")) && File.Exists(Path.Combine(logs, "fileprocessb.ts"))));
            Assert.Equal("recording a show.dvr-ms", File.ReadAllText(Path.Combine(output, "a show.dvr-ms")));
            Assert.Contains("Exit code: 0", File.ReadAllText(Path.Combine(logs, "fileprocessa show.dvr-ms")));
            // The pause gives a duplicate run time to appear before the exact count of 2 is
            // checked.
            Thread.Sleep(2500);
            Assert.Equal(2, Runs());
            Assert.False(File.Exists(Path.Combine(output, "c.avi")));
            Assert.False(File.Exists(Path.Combine(logs, "fileprocessc.avi")));
        }

        [Fact]
        public void MarkerKeepsAFileDoneUntilTheFileIsDeleted()
        {
            settings.QueueUpdates = true;
            StartWatcher();

            string file = Drop("d.ts");
            string marker = Path.Combine(logs, "fileprocessd.ts");
            Assert.True(Eventually(() => File.Exists(marker)));
            // Growing the file after its marker exists must not cause a second run, which is
            // checked after the pause.
            File.AppendAllText(file, " more");
            Thread.Sleep(2500);
            Assert.Equal(1, Runs());

            // Deleting the recording removes its marker; the same name dropped again is then
            // processed a second time.
            File.Delete(file);
            Assert.True(Eventually(() => !File.Exists(marker)));
            Drop("d.ts");
            Assert.True(Eventually(() => Runs() == 2));
        }

        [Fact]
        public void RemoteClientQueuesFilesIntoTheRunningWatcher()
        {
            StartWatcher();
            string elsewhere = Directory.CreateDirectory(Path.Combine(root, "elsewhere")).FullName;
            string recording = Path.Combine(elsewhere, "e.mpg");
            string notes = Path.Combine(elsewhere, "notes.txt");
            File.WriteAllText(recording, "recording e");
            File.WriteAllText(notes, "notes");

            using (RemoteServicesClient client = new RemoteServicesClient())
            {
                // e.mpg is accepted. The first request for notes.txt must not run the script,
                // while the one with an output, a profile and true must.
                client.ProcessFile(recording);
                // Not a video type, so only the request that skips the check takes it.
                client.ProcessFile(notes);
                client.ProcessFile(notes, Path.Combine(output, "notes copy.txt"), "My Profile", true);
                // The service takes plain values only: an object sent by reference is refused.
                AddinRemoteServices service = (AddinRemoteServices)Activator.GetObject(typeof(AddinRemoteServices), string.Format("ipc://{0}:{1}/AddinRemoteServices.rem", Environment.MachineName, Port));
                Assert.ThrowsAny<Exception>(() => service.UnregisterClient(client));
            }

            Assert.True(Eventually(() => File.Exists(Path.Combine(output, "e.mpg")) && File.Exists(Path.Combine(output, "notes copy.txt.args"))));
            // The profile name reaches the script among its arguments as /act=My Profile.
            Assert.Contains("/act=My Profile", File.ReadAllText(Path.Combine(output, "notes copy.txt.args")));
            Thread.Sleep(1500);
            // Two runs means e.mpg and notes copy.txt only, so the plain notes.txt request made
            // none.
            Assert.Equal(2, Runs());
        }

        [Fact]
        public void RemoteWorkerPollsTheServiceWhileTheWatchedProgramRuns()
        {
            // A copy of sleep under a name no other process has.
            string program = Path.Combine(root, "dtbw" + new Random().Next(100000, 999999));
            File.Copy("/bin/sleep", program);
            Process.Start("chmod", "+x " + program).WaitForExit();
            RemoteSettings rs = new RemoteSettings();
            rs.Mode = ResetTimerMode.ProcessOpen;
            rs.WatchedExe = Path.GetFileName(program);
            rs.RemoteHost = "127.0.0.1";
            rs.RemotePort = Port;
            rs.PollTime = 200;
            rs.TimeOut = 5;
            rs.Save();
            StartWatcher();

            string log;
            using (Process self = Process.GetCurrentProcess())
            {
                // The worker runs in this process, so the log checked is the one named after this
                // process's name and id under BaseSettings.DataPath.
                log = Path.Combine(BaseSettings.DataPath, string.Format("{0}_{1}.log", self.ProcessName, self.Id));
            }
            // Each poll reaches the service, whose standby timer reset is a Windows call that fails
            // here; the client logs that answer.
            Func<int> polls = () =>
            {
                // Flushed first, so buffered lines are counted.
                FileLogger.Flush();
                return File.Exists(log) ? Regex.Matches(ReadShared(log), "ResetSystemTimer: SetThreadExecutionState").Count : 0;
            };

            using (RemoteWorker rw = new RemoteWorker(null))
            {
                // While the watched program is not running, the count must stay flat for a second.
                int before = polls();
                Thread.Sleep(1000);
                Assert.Equal(before, polls());

                Process watched = Process.Start(program, "30");
                try
                {
                    // With PollTime at 200, at least two new polls must appear while the program
                    // runs.
                    Assert.True(Eventually(() => polls() >= before + 2));
                }
                finally
                {
                    // The worker must see the end before it is disposed.
                    watched.Kill();
                    watched.WaitForExit();
                    Thread.Sleep(2500);
                }

                // After the program has ended, no further polls may appear over another second.
                int after = polls();
                Thread.Sleep(1000);
                Assert.Equal(after, polls());
            }

            // The power modes, whose notifications this system lacks, poll without an error.
            int seen = ReadShared(log).Length;
            foreach (ResetTimerMode mode in new ResetTimerMode[] { ResetTimerMode.DisplayActive, ResetTimerMode.AwayMode })
            {
                rs.Mode = mode;
                rs.Save();
                using (Process watched = Process.Start(program, "30"))
                {
                    using (RemoteWorker rw = new RemoteWorker(null))
                    {
                        // Each mode gets 2.5 seconds of polling while the program runs.
                        Thread.Sleep(2500);
                    }
                    watched.Kill();
                }
            }
            FileLogger.Flush();
            Assert.DoesNotContain("Error in PollStatus", ReadShared(log).Substring(seen));
        }

        [Fact]
        public void CleanupDeletesOldSidecarFilesWhoseRecordingIsGone()
        {
            // CleanupDays is 7 and the old files are dated 8 days back; IncludeWatchedFolders
            // brings the watched folder into the sweep, which is where gone.txt lies.
            settings.CleanupDays = 7;
            settings.IncludeWatchedFolders = true;
            DateTime old = DateTime.Now.AddDays(-8);
            string[] gone = { Path.Combine(output, "gone.edl"), Path.Combine(watch, "gone.txt") };
            // fresh.edl is new; kept.edl is old, but kept.mpg exists beside it; other.xml is old
            // with no recording beside it. The test expects all four to remain.
            string[] kept = { Path.Combine(output, "fresh.edl"), Path.Combine(output, "kept.edl"), Path.Combine(output, "kept.mpg"), Path.Combine(output, "other.xml") };
            foreach (string file in gone)
            {
                File.WriteAllText(file, "");
                File.SetLastWriteTime(file, old);
            }
            foreach (string file in kept)
            {
                File.WriteAllText(file, "");
                File.SetLastWriteTime(file, file.Contains("fresh") ? DateTime.Now : old);
            }

            StartWatcher();

            Assert.True(Eventually(() => !File.Exists(gone[0]) && !File.Exists(gone[1])));
            // The file name is the failure message, so a failure names the file that vanished.
            Assert.All(kept, file => Assert.True(File.Exists(file), file));
        }
    }
}
